using System;
using System.Collections.Generic;
using System.IO;
using Common.Business.ReWe.ExportTool;

namespace Examples
{
    /// <summary>
    /// bwa-export [connectionType configFile debugMode mandantNr kanzleiMandant wjBegin periodeNr awkNr]:
    /// runs the BWA export (008) with string arguments, as the export tool does, and prints the
    /// CSV files it writes. Without arguments: client 10010 of stubs/RConnect/data/bwa.json,
    /// fiscal year 01.01.2024, periods 1..3, config examples/Examples/data/008/bwa-config.json.
    /// RCONNECT_DATA and DORRINEX_PROFILE_ROOT, when unset, point at a copy of the data and a
    /// profile folder in a temp folder.
    /// </summary>
    internal static class BwaExportExample
    {
        internal static string RepoRoot()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "BackEnd.sln")))
                dir = dir.Parent;
            return dir != null ? dir.FullName : Directory.GetCurrentDirectory();
        }

        /// <summary>A temp work folder with a copy of the RConnect data, set as RCONNECT_DATA unless set.</summary>
        internal static string Prepare()
        {
            var root = RepoRoot();
            var work = Path.Combine(Path.GetTempPath(), "bwa-export-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(work);
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("RCONNECT_DATA")))
            {
                var data = Path.Combine(work, "bwa.json");
                File.Copy(Path.Combine(root, "stubs", "RConnect", "data", "bwa.json"), data);
                Environment.SetEnvironmentVariable("RCONNECT_DATA", data);
            }
            return work;
        }

        public static int Run(string[] args)
        {
            var work = Prepare();
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DORRINEX_PROFILE_ROOT")))
                Environment.SetEnvironmentVariable("DORRINEX_PROFILE_ROOT", Path.Combine(work, "Profile"));

            string[] a = args;
            if (a.Length != 8)
            {
                var config = Path.Combine(work, "bwa-config.json");
                File.Copy(Path.Combine(RepoRoot(), "examples", "Examples", "data", "008", "bwa-config.json"), config);
                a = new[] { "dorrinex", config, "0", "10010", "false", "01.01.2024", "3", "0" };
            }
            Console.WriteLine("BWAExport.Start({0})", string.Join(", ", a));
            Console.WriteLine("Daten: {0}", Environment.GetEnvironmentVariable("RCONNECT_DATA"));

            var export = new BWAExport();
            try
            {
                bool result = export.Start(a[0], a[1], a[2], a[3], a[4], a[5], a[6], a[7]);
                Console.WriteLine("Ergebnis: {0}, {1} Datei(en)", result, export.ExportedFiles.Count);
                foreach (var file in export.ExportedFiles)
                {
                    Console.WriteLine();
                    Console.WriteLine("== " + file);
                    Console.Write(File.ReadAllText(file));
                }
                return result ? 0 : 1;
            }
            catch (Exception exc)
            {
                Console.WriteLine("Fehler: " + exc.Message);
                return 1;
            }
        }
    }
}
