/*
 * Checks how ExportTaskAnalyzerForOnboardingAndNormal plans export tasks for clients read from the
 * shared data file, all against one fixed cutoff date. Analyze loads a fresh client, can change it
 * first, then runs the account analysis and the posting analysis on one analyzer. It returns both
 * result flags and the task lists turned into strings, so each test compares plain text such as
 * source, period, since-timestamp and target suffix. The last tests check the AccountingTools date
 * helpers directly and how partner versions are merged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Business.ReWe.ExportTool.Accounting;
using RConnect.Definitions;
using RConnect.Definitions.Fibu;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// Export task planning (008) on the clients 20001..20005 of stubs/RConnect/data/bwa.json
    /// (fiscal years 2016..2024; 20002..20005 with the sync states of the update cases).
    /// </summary>
    public class ReWeExportTaskAnalyzerTests
    {
        /// <summary>
        /// Every expected period end in this file comes from this cutoff. Account tasks end at the
        /// fiscal-year end (31.12.2024) or at the cutoff itself (15.09.2024). Posting tasks end at
        /// the last day of the cutoff's month (30.09.2024).
        /// </summary>
        private static readonly DateTime Stichtag = new DateTime(2024, 9, 15);

        /// <summary>
        /// The single onboarding flag sets OnboardingSmartConnect and OnboardingSmartBox together.
        /// A test that needs only one target in onboarding builds its setting inline.
        /// </summary>
        private static ReweSchedulerSetting Setting(bool sc, bool sb, bool onboarding = false)
        {
            return new ReweSchedulerSetting { SdnTargetSmartConnect = sc, SdnTargetSmartBox = sb, OnboardingSmartConnect = onboarding, OnboardingSmartBox = onboarding, Stichtag = Stichtag };
        }

        /// <summary>
        /// Item1 and Item2 hold the account result flag and account tasks, Item3 and Item4 the
        /// posting flag and posting tasks. With mitJournal false the analyzer gets a null journal
        /// manager. aendern runs before the project is fetched, so changes to sync states are seen
        /// by both analyses.
        /// </summary>
        private static Tuple<bool, string[], bool, string[]> Analyze(uint mandantNr, ReweSchedulerSetting setting, bool mitJournal = true, Action<Mandant> aendern = null)
        {
            // Each call deserializes the client again from the file, so a change made through
            // aendern stays within that one call.
            var mandant = ReWeExportDaten.Mandant(mandantNr);
            aendern?.Invoke(mandant);
            var fibu = (IFibuProject)mandant.GetProject(ProjektSachgebiet.Buchfuehrung, 0);
            var analyzer = new ExportTaskAnalyzerForOnboardingAndNormal(mandant, fibu, mitJournal ? fibu.GetActionJournalManager() : null, setting);
            List<ExportTask> konten, buchungen;
            bool k = analyzer.AnalyzeExportTasksForKonten(out konten);
            bool b = analyzer.AnalyzeExportTasksForBuchungen(out buchungen);
            // Tasks are compared through ToString, which gives text such as "ActionJournal
            // <period> seit <timestamp> (nur SmartConnect)".
            return Tuple.Create(k, konten.Select(t => t.ToString()).ToArray(), b, buchungen.Select(t => t.ToString()).ToArray());
        }

        [Fact]
        public void Onboarding_BeideZiele_KontenLetzte3WjsBuchungenLetzte2Wjs()
        {
            // Onboarding with both targets expects accounts for the last three fiscal years (2022
            // to 2024) and postings for the last two (2023 to 2024).
            var r = Analyze(20001, Setting(true, true, onboarding: true));
            Assert.True(r.Item1);
            Assert.Equal(new[] { "Project 01.01.2022-31.12.2024" }, r.Item2);
            Assert.True(r.Item3);
            Assert.Equal(new[] { "Project 01.01.2023-31.12.2024" }, r.Item4);

            // nur SmartConnect im Onboarding: keine Buchungsaufgabe, aber Sync angefordert
            var nurSc = Analyze(20001, new ReweSchedulerSetting { SdnTargetSmartConnect = true, OnboardingSmartConnect = true, Stichtag = Stichtag });
            Assert.Equal(new[] { "Project 01.01.2022-31.12.2024" }, nurSc.Item2);
            // The flag is true while the list is empty: a sync is requested, but without a posting
            // task.
            Assert.True(nurSc.Item3);
            Assert.Empty(nurSc.Item4);
        }

        [Fact]
        public void Onboarding_OhneWirtschaftsjahre_KeinSync()
        {
            // With empty FibuDaten the client has no fiscal years. Both analyses then return
            // false, and the account list comes back empty rather than null.
            var mandant = new Mandant { MandantNr = 30000, Fibu = new FibuDaten() };
            var fibu = (IFibuProject)mandant.GetProject(ProjektSachgebiet.Buchfuehrung, 0);
            var analyzer = new ExportTaskAnalyzerForOnboardingAndNormal(mandant, fibu, fibu.GetActionJournalManager(), Setting(true, true, onboarding: true));
            List<ExportTask> tasks;
            Assert.False(analyzer.AnalyzeExportTasksForKonten(out tasks));
            Assert.Empty(tasks);
            Assert.False(analyzer.AnalyzeExportTasksForBuchungen(out tasks));
        }

        [Fact]
        public void Update_OhneJournalOderOhneZiel_KeinSync()
        {
            // Client 20002 has sync states, yet without a journal manager neither analysis asks
            // for a sync.
            var ohneJournal = Analyze(20002, Setting(true, true), mitJournal: false);
            Assert.False(ohneJournal.Item1);
            Assert.False(ohneJournal.Item3);
            // With neither SmartConnect nor SmartBox as a target, nothing is requested either.
            var ohneZiel = Analyze(20002, Setting(false, false));
            Assert.False(ohneZiel.Item1);
            Assert.False(ohneZiel.Item3);
        }

        [Fact]
        public void Update_BeideZieleOhneStaende_AllesSeit2018AusDerDatenbank()
        {
            // Client 20001 has no sync states, so everything since 2018 is read from the project.
            // Postings go to SmartConnect only and end at the cutoff's month end, while accounts
            // run to the fiscal-year end.
            var r = Analyze(20001, Setting(true, true));
            Assert.Equal(new[] { "Project 01.01.2018-31.12.2024" }, r.Item2);
            Assert.Equal(new[] { "Project 01.01.2018-30.09.2024 (nur SmartConnect)" }, r.Item4);
        }

        [Fact]
        public void Update_BeideZieleMitLuecke_LueckeUndRestAusDerDatenbank()
        {
            // Client 20002 has a gap between its account sync states. Journal segments keep their
            // own since-timestamps, a project segment fills the gap, and the last segment ends at
            // the cutoff.
            var r = Analyze(20002, Setting(true, true));
            Assert.True(r.Item1);
            Assert.Equal(new[]
            {
                "ActionJournal 01.01.2018-31.12.2019 seit 01.05.2024 10:00:00.500",
                "Project 01.01.2020-31.12.2021",
                "ActionJournal 01.01.2022-31.12.2023 seit 01.06.2024 10:00:00.0",
                "Project 01.01.2024-15.09.2024",
            }, r.Item2);
            // Buchungen ueberlappen (Fall 2.a.2): SmartConnect-Teil endet vor dem SmartBox-Beginn, aelterer Zeitstempel
            Assert.Equal(new[]
            {
                "ActionJournal 01.01.2018-31.12.2022 seit 01.05.2024 10:00:00.500 (nur SmartConnect)",
                "ActionJournal 01.01.2023-30.06.2024 seit 01.05.2024 10:00:00.500",
                "Project 01.07.2024-30.09.2024",
            }, r.Item4);

            // Fall 2b: SmartBox beginnt nicht spaeter (letzter Stand = SmartBox-Buchungen), liest aber seit dem aelteren Zeitstempel
            var sbZuerst = Analyze(20002, Setting(true, true), aendern: m => m.Fibu.SyncStates.Last().PeriodStart = new DateTime(2018, 1, 1));
            // Moving the last sync state's PeriodStart back to 2018 means SmartBox no longer
            // starts later. The two posting journal parts then merge into one task that reads
            // since the older timestamp.
            Assert.Equal(new[] { "ActionJournal 01.01.2018-30.06.2024 seit 01.05.2024 10:00:00.500", "Project 01.07.2024-30.09.2024" }, sbZuerst.Item4);
        }

        [Fact]
        public void Update_BeideZieleOhneLuecke_StaendeWerdenZusammengefasst()
        {
            // Client 20003 has no gap, so its account states collapse into one journal task. Its
            // postings have a month gap that a SmartConnect-only project task fills.
            var r = Analyze(20003, Setting(true, true));
            Assert.True(r.Item1);
            Assert.Equal(new[] { "ActionJournal 01.01.2018-30.06.2024 seit 01.07.2024 08:00:00.0" }, r.Item2);
            // Buchungen mit Monatsluecke (Fall 2.a.1)
            Assert.Equal(new[]
            {
                "ActionJournal 01.01.2018-31.01.2024 seit 15.02.2024 08:00:00.0 (nur SmartConnect)",
                "Project 01.02.2024-31.03.2024 (nur SmartConnect)",
                "ActionJournal 01.04.2024-30.06.2024 seit 15.02.2024 08:00:00.0",
                "Project 01.07.2024-30.09.2024",
            }, r.Item4);
        }

        [Fact]
        public void Update_NurEinZiel_JournalUndRestBisWjEndeBzwMonatsende()
        {
            // With SmartConnect only, every posting task carries the SmartConnect suffix. The
            // account project task runs to the fiscal-year end, the posting project task to the
            // cutoff's month end.
            var sc = Analyze(20004, Setting(true, false));
            Assert.Equal(new[] { "ActionJournal 01.01.2018-31.12.2023 seit 01.03.2024 12:00:00.0", "Project 01.01.2024-31.12.2024" }, sc.Item2);
            Assert.Equal(new[] { "ActionJournal 01.01.2018-31.05.2024 seit 03.06.2024 12:00:00.0 (nur SmartConnect)", "Project 01.06.2024-30.09.2024 (nur SmartConnect)" }, sc.Item4);

            // With SmartBox only (client 20005) the same split appears, but the tasks carry no
            // suffix.
            var sb = Analyze(20005, Setting(false, true));
            Assert.Equal(new[] { "ActionJournal 01.01.2023-31.12.2023 seit 01.03.2024 12:00:00.0", "Project 01.01.2024-31.12.2024" }, sb.Item2);
            Assert.Equal(new[] { "ActionJournal 01.01.2023-31.05.2024 seit 03.06.2024 12:00:00.0", "Project 01.06.2024-30.09.2024" }, sb.Item4);

            // SmartBox ohne Stand: Sync angefordert, aber keine Aufgabe
            var sbOhneStand = Analyze(20004, Setting(false, true));
            // Client 20004 has no SmartBox state. A sync is still requested, but no account task
            // is planned.
            Assert.True(sbOhneStand.Item1);
            Assert.Empty(sbOhneStand.Item2);
        }

        [Fact]
        public void Datumsrechnung_UeberWirtschaftsjahreUndMonate()
        {
            // Client 10010 is used for the date helpers. Its 2022 fiscal year is a dummy year,
            // which the asserts below depend on.
            var fibu = (IFibuProject)ReWeExportDaten.Mandant(10010).GetProject(ProjektSachgebiet.Buchfuehrung, 0);

            // The month helpers cross a year boundary and land on a leap-year February.
            Assert.Equal(new DateTime(2024, 1, 1), AccountingTools.GetFirstDayOfNextMonth(new DateTime(2023, 12, 31)));
            Assert.Equal(new DateTime(2024, 2, 29), AccountingTools.GetLastDayOfPrevMonth(new DateTime(2024, 3, 15)));
            // 2022 ist ein Dummy-WJ und zaehlt nicht
            Assert.Equal(new DateTime(2024, 1, 1), AccountingTools.GetWjBeginOfNextWj(fibu, new DateTime(2023, 6, 30)));
            // There is no fiscal year after 2024, so the helper returns null.
            Assert.Null(AccountingTools.GetWjBeginOfNextWj(fibu, new DateTime(2024, 6, 30)));
            Assert.Equal(new DateTime(2023, 12, 31), AccountingTools.GetWjEndOfPrevWj(fibu, new DateTime(2024, 1, 1)));
            // A date in 2023 has no earlier real fiscal year, because the 2022 dummy year is
            // skipped.
            Assert.Null(AccountingTools.GetWjEndOfPrevWj(fibu, new DateTime(2023, 5, 1)));
            // A date inside the dummy year has no fiscal-year end either.
            Assert.Null(AccountingTools.GetWjEnde(fibu, new DateTime(2022, 5, 1)));
            Assert.Equal(new DateTime(2023, 1, 1), SmartConnectTool.GetPeriodFromSince2018(fibu));

            DateTime bis;
            // A cutoff after the last fiscal year is corrected to that year's end. A cutoff that
            // falls before 2023, the first real year, yields false.
            Assert.True(AccountingTools.GetCorrectedBisDateForKonten(fibu, new ReweSchedulerSetting { Stichtag = new DateTime(2025, 3, 1) }, out bis));
            Assert.Equal(new DateTime(2024, 12, 31), bis);
            Assert.False(AccountingTools.GetCorrectedBisDateForKonten(fibu, new ReweSchedulerSetting { Stichtag = new DateTime(2022, 3, 1) }, out bis));
            // For postings, a cutoff of 10.02.2024 becomes 29.02.2024, the last day of the
            // cutoff's month.
            Assert.Equal(new DateTime(2024, 2, 29), AccountingTools.GetCorrectedBisDateForBuchungen(fibu, new ReweSchedulerSetting { Stichtag = new DateTime(2024, 2, 10) }));
        }

        [Fact]
        public void Gesellschafter_NeueVersionNurBeiAnderemStand_2015GiltVonAnfangAn()
        {
            var gesellschafter = new GesellschafterForExport();
            var v2015 = new GesellschafterReweVersion(new Gesellschafter { Vollhafter = true, Unterkonto = 1 }, new DateTime(2015, 7, 1));
            // The 2019 version has the same content as the 2015 one and is not added. The 2021
            // version differs and is added.
            gesellschafter.AddVersionIfDifferent(v2015);
            gesellschafter.AddVersionIfDifferent(new GesellschafterReweVersion(new Gesellschafter { Vollhafter = true, Unterkonto = 1 }, new DateTime(2019, 1, 1)));
            gesellschafter.AddVersionIfDifferent(new GesellschafterReweVersion(new Gesellschafter { Vollhafter = false, Unterkonto = 1 }, new DateTime(2021, 1, 1)));

            // The first version's GueltigAb is expected as DateTime.MinValue, not its 2015 date,
            // so it applies from the start.
            Assert.Equal(new[] { DateTime.MinValue, new DateTime(2021, 1, 1) }, gesellschafter.GesellschafterReweVersions.Select(v => v.GueltigAb));
        }
    }
}
