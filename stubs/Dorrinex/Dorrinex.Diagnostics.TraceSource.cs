// Stand-in for the shell framework's Dorrinex.Diagnostics.TraceSource (outside code):
// a named trace source over System.Diagnostics. With the environment variable
// DORRINEX_TRACE=1 the messages are also written to standard error.
using System;

namespace Dorrinex.Diagnostics
{
    public partial class TraceSource
    {
        private readonly System.Diagnostics.TraceSource _source;

        public TraceSource(string name)
        {
            Name = name;
            _source = new System.Diagnostics.TraceSource(name, System.Diagnostics.SourceLevels.All);
        }

        public string Name { get; }

        public void TraceInformation(string message)
        {
            _source.TraceInformation(message);
            if (Environment.GetEnvironmentVariable("DORRINEX_TRACE") == "1")
                Console.Error.WriteLine("[{0}] {1}", Name, message);
        }

        public void TraceInformation(string format, params object[] args)
        {
            TraceInformation(args == null || args.Length == 0 ? format : string.Format(format, args));
        }

        /// <summary>
        /// Traces the text with the milliseconds since the last call (null: first call) and sets
        /// <paramref name="last"/> to now.
        /// </summary>
        public void TracePerformance(ref DateTime? last, string text)
        {
            var now = DateTime.Now;
            TraceInformation(last.HasValue
                ? string.Format("{0} ({1:0} ms)", text, (now - last.Value).TotalMilliseconds)
                : text);
            last = now;
        }
    }
}
