/*
 * Runs the export task analysis for five prepared clients and prints the planned account and
 * posting tasks. Each case pairs a client number and a label with a scheduler setting that selects
 * the targets, the onboarding flags and the shared reference date. For each case, the client and
 * its bookkeeping project are opened, and the analyzer is asked first for account tasks and then
 * for posting tasks.
 */
using System;
using System.Collections.Generic;
using Common.Business.ReWe.ExportTool.Accounting;
using RConnect.Definitions;
using RConnect.Definitions.Fibu;

namespace Examples
{
    /// <summary>
    /// export-tasks [Stichtag]: plans the account and posting exports to SmartConnect and
    /// SmartBox (008's ExportTaskAnalyzerForOnboardingAndNormal) for the clients 20001..20005
    /// of stubs/RConnect/data/bwa.json, whose action journals hold the sync states of the main
    /// cases, and prints the tasks. Reference date: 15.09.2024 unless given.
    /// </summary>
    internal static class ExportTasksExample
    {
        public static int Run(string[] args)
        {
            // Only the side effect is used: unless RCONNECT_DATA is already set, it now points at
            // a temp copy of the data. The returned folder is ignored.
            BwaExportExample.Prepare();
            // A given argument is parsed with German culture, so it is read day before month.
            DateTime stichtag = args.Length > 0 ? DateTime.Parse(args[0], new System.Globalization.CultureInfo("de-DE")) : new DateTime(2024, 9, 15);
            var faelle = new List<Tuple<uint, string, ReweSchedulerSetting>>
            {
                Tuple.Create(20001u, "Onboarding SmartConnect und SmartBox", new ReweSchedulerSetting { SdnTargetSmartConnect = true, SdnTargetSmartBox = true, OnboardingSmartConnect = true, OnboardingSmartBox = true, Stichtag = stichtag }),
                Tuple.Create(20002u, "Update beide, Luecke zwischen den Staenden", new ReweSchedulerSetting { SdnTargetSmartConnect = true, SdnTargetSmartBox = true, Stichtag = stichtag }),
                Tuple.Create(20003u, "Update beide, Staende ohne Luecke", new ReweSchedulerSetting { SdnTargetSmartConnect = true, SdnTargetSmartBox = true, Stichtag = stichtag }),
                Tuple.Create(20004u, "Update nur SmartConnect", new ReweSchedulerSetting { SdnTargetSmartConnect = true, Stichtag = stichtag }),
                Tuple.Create(20005u, "Update nur SmartBox", new ReweSchedulerSetting { SdnTargetSmartBox = true, Stichtag = stichtag }),
            };
            using (var library = ResourceConnection.ConnectToLibrary(ResourceConnection.ConnectionType.Dorrinex, "", ""))
            {
                foreach (var fall in faelle)
                {
                    // The client and its project are opened and disposed separately for each case.
                    using (var mandant = library.GetMandant(fall.Item1, false))
                    using (var fibu = mandant.GetProject(ProjektSachgebiet.Buchfuehrung, 0) as IFibuProject)
                    {
                        Console.WriteLine("Mandant {0}: {1} (Stichtag {2:dd.MM.yyyy})", mandant.MandantNr, fall.Item2, stichtag);
                        var analyzer = new ExportTaskAnalyzerForOnboardingAndNormal(mandant, fibu, fibu.GetActionJournalManager(), fall.Item3);
                        List<ExportTask> tasks;
                        // Each analysis returns the sync flag and hands its task list back through
                        // the out variable, which is reused for both calls.
                        bool sync = analyzer.AnalyzeExportTasksForKonten(out tasks);
                        Print("Konten", sync, tasks);
                        sync = analyzer.AnalyzeExportTasksForBuchungen(out tasks);
                        Print("Buchungen", sync, tasks);
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Prints one header line with "ja" or "nein" and the task count, then each task's ToString
        /// text, indented.
        /// </summary>
        private static void Print(string art, bool sync, List<ExportTask> tasks)
        {
            Console.WriteLine("  {0}: Sync {1}, {2} Aufgabe(n)", art, sync ? "ja" : "nein", tasks.Count);
            foreach (var task in tasks)
                Console.WriteLine("    " + task);
        }
    }
}
