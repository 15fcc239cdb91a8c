using System;
using System.Collections.Generic;
using System.Linq;
using RConnect.Definitions.Fibu;

namespace Common.Business.ReWe.ExportTool.Accounting
{
    /// <summary>
    /// Date arithmetic over the fiscal years (Wirtschaftsjahre) of the accounting project and
    /// access to the sync states of the action journal. Dummy fiscal years hold no data and are
    /// left out.
    /// </summary>
    internal static class AccountingTools
    {
        /// <summary>
        /// Begin and end of the fiscal years, oldest first.
        /// </summary>
        private static List<Tuple<DateTime, DateTime>> GetWjs(IFibuProject fibuProject)
        {
            var wjs = new List<Tuple<DateTime, DateTime>>();
            foreach (IWirtschaftsjahr wj in fibuProject.GetWirtschaftsjahre())
            {
                using (wj)
                {
                    if (!wj.DummyWj)
                    {
                        wjs.Add(Tuple.Create(wj.Beginn.Date, wj.Ende.Date));
                    }
                }
            }
            return wjs.OrderBy(w => w.Item1).ToList();
        }

        internal static List<Tuple<DateTime, DateTime>> GetLastWjs(IFibuProject fibuProject, int anzahl)
        {
            var wjs = GetWjs(fibuProject);
            return wjs.Skip(Math.Max(0, wjs.Count - anzahl)).ToList();
        }

        internal static bool IsAnyAccountingOnboardingRequested(ReweSchedulerSetting setting)
        {
            return setting.IsOnboardingSmartConnect() || setting.IsOnboardingSmartBox();
        }

        internal static bool IsAnyAccountingUpdateRequested(ReweSchedulerSetting setting)
        {
            return setting.SdnTargetSmartConnect || setting.SdnTargetSmartBox;
        }

        /// <summary>
        /// End of the youngest fiscal year; DateTime.MaxValue when there is none.
        /// </summary>
        internal static DateTime GetEndOfYoungestWj(IFibuProject fibuProject)
        {
            var wjs = GetWjs(fibuProject);
            return wjs.Any() ? wjs.Max(w => w.Item2) : DateTime.MaxValue;
        }

        /// <summary>
        /// The reference date (today when not set), but not after the end of the youngest fiscal
        /// year. False when no fiscal year holds that date.
        /// </summary>
        internal static bool GetCorrectedBisDateForKonten(IFibuProject fibuProject, ReweSchedulerSetting setting, out DateTime bis)
        {
            bis = GetOlderDate((setting.Stichtag ?? DateTime.Today).Date, GetEndOfYoungestWj(fibuProject));
            return GetWjEnde(fibuProject, bis).HasValue;
        }

        /// <summary>
        /// The last day of the month of the reference date (today when not set), but not after the
        /// end of the youngest fiscal year.
        /// </summary>
        internal static DateTime GetCorrectedBisDateForBuchungen(IFibuProject fibuProject, ReweSchedulerSetting setting)
        {
            DateTime monatsEnde = GetLastDayOfPrevMonth(GetFirstDayOfNextMonth((setting.Stichtag ?? DateTime.Today).Date));
            return GetOlderDate(monatsEnde, GetEndOfYoungestWj(fibuProject));
        }

        /// <summary>
        /// The newest sync state of the partner for the object type; null when there is none.
        /// </summary>
        internal static SynchronizationState GetLastSyncState(IFibuActionJournalManager actionJournalManager, SynchronizationPartner partner, ActionJournalCriteria.ObjectType objectType)
        {
            List<SynchronizationState> states = actionJournalManager.GetSynchronizationStates(new ActionJournalCriteria() { Partner = partner, Objekt = objectType });
            return states.OrderBy(s => s.TimeStamp).ThenBy(s => s.TimeStampNanoSecondsPart).LastOrDefault();
        }

        /// <summary>
        /// Begin of the first fiscal year that begins after the date; null when there is none.
        /// </summary>
        internal static DateTime? GetWjBeginOfNextWj(IFibuProject fibuProject, DateTime date)
        {
            var next = GetWjs(fibuProject).FirstOrDefault(w => w.Item1 > date.Date);
            return next?.Item1;
        }

        /// <summary>
        /// End of the last fiscal year that ends before the date; null when there is none.
        /// </summary>
        internal static DateTime? GetWjEndOfPrevWj(IFibuProject fibuProject, DateTime date)
        {
            var prev = GetWjs(fibuProject).LastOrDefault(w => w.Item2 < date.Date);
            return prev?.Item2;
        }

        /// <summary>
        /// End of the fiscal year that holds the date; null when there is none.
        /// </summary>
        internal static DateTime? GetWjEnde(IFibuProject fibuProject, DateTime date)
        {
            var wj = GetWjs(fibuProject).FirstOrDefault(w => w.Item1 <= date.Date && date.Date <= w.Item2);
            return wj?.Item2;
        }

        internal static DateTime GetOlderDate(DateTime date1, DateTime date2)
        {
            return date1 <= date2 ? date1 : date2;
        }

        /// <summary>
        /// The older of the two sync time stamps, nanoseconds included.
        /// </summary>
        internal static void GetOlderSyncTimeStamp(SynchronizationState state1, SynchronizationState state2, out DateTime timeStamp, out int timeStampNanoSecondsPart)
        {
            bool ersterIstAelter = state1.TimeStamp < state2.TimeStamp
                || (state1.TimeStamp == state2.TimeStamp && state1.TimeStampNanoSecondsPart <= state2.TimeStampNanoSecondsPart);
            SynchronizationState older = ersterIstAelter ? state1 : state2;
            timeStamp = older.TimeStamp;
            timeStampNanoSecondsPart = older.TimeStampNanoSecondsPart;
        }

        internal static DateTime GetFirstDayOfNextMonth(DateTime date)
        {
            return new DateTime(date.Year, date.Month, 1).AddMonths(1);
        }

        internal static DateTime GetLastDayOfPrevMonth(DateTime date)
        {
            return new DateTime(date.Year, date.Month, 1).AddDays(-1);
        }

        /// <summary>
        /// Two sync states whose ranges overlap or adjoin are joined into one action journal
        /// task over both ranges (capped at bis), read since the older time stamp; the fiscal
        /// years after it up to bis come from the database.
        /// </summary>
        internal static bool CreateKontenExportTasksForJoinedSyncStatesPreferingActionJournal(IFibuProject fibuProject, DateTime bis, SynchronizationState stateSc, SynchronizationState stateSb, out List<ExportTask> exportTasks)
        {
            exportTasks = new List<ExportTask>();

            DateTime from = GetOlderDate(stateSc.PeriodStart, stateSb.PeriodStart);
            DateTime to = stateSc.PeriodEnd > stateSb.PeriodEnd ? stateSc.PeriodEnd : stateSb.PeriodEnd;
            DateTime timeStamp;
            int timeStampNanos;
            GetOlderSyncTimeStamp(stateSc, stateSb, out timeStamp, out timeStampNanos);

            ExportTask actionJournalTask = new ExportTask()
            {
                DataAccess = ExportTask.DataAccessMode.ActionJournal,
                PeriodFrom = from,
                PeriodTo = GetOlderDate(to, bis),
                TimeStamp = timeStamp,
                TimeStampNanoSecondsPart = timeStampNanos
            };
            exportTasks.Add(actionJournalTask);

            if (to < bis)
            {
                DateTime? begin = GetWjBeginOfNextWj(fibuProject, to);
                if (begin.HasValue && begin.Value < bis)
                {
                    exportTasks.Add(new ExportTask()
                    {
                        DataAccess = ExportTask.DataAccessMode.Project,
                        PeriodFrom = begin.Value,
                        PeriodTo = bis
                    });
                }
            }
            return true;
        }
    }
}
