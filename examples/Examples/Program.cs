using System;
using System.Linq;

namespace Examples
{
    /// <summary>
    /// Runs one example: the first argument names it ("ustva" runs UstvaExample,
    /// "bwa-export" runs BwaExportExample). Each example is a class with
    /// a static Run(string[] args) that returns the exit code.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            var examples = typeof(Program).Assembly.GetTypes().Where(t => t.Name.EndsWith("Example")).ToList();
            var name = args.Length > 0 ? args[0].Replace("-", "") + "Example" : "";
            var type = examples.FirstOrDefault(t => string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase));
            if (type == null)
            {
                Console.Error.WriteLine("Beispiele: " + string.Join(", ", examples.Select(t => t.Name.Substring(0, t.Name.Length - 7).ToLowerInvariant())));
                return 2;
            }
            return (int)type.GetMethod("Run").Invoke(null, new object[] { args.Skip(1).ToArray() });
        }
    }
}
