using System;
using System.Linq;
using RConnect.Definitions.Fibu;

namespace Common.Business.ReWe.ExportTool.Accounting
{
    /// <summary>
    /// Project (database) export tasks of SmartConnect: SmartConnect takes the accounting since
    /// 2018, on onboarding the last three fiscal years.
    /// </summary>
    internal static class SmartConnectTool
    {
        private static readonly DateTime Start2018 = new DateTime(2018, 1, 1);

        /// <summary>
        /// Begin of the fiscal year that holds 01.01.2018, or of the oldest fiscal year when that
        /// begins later; 01.01.2018 when no fiscal year reaches 2018.
        /// </summary>
        internal static DateTime GetPeriodFromSince2018(IFibuProject fibuProject)
        {
            var wj = AccountingTools.GetLastWjs(fibuProject, int.MaxValue).FirstOrDefault(w => w.Item2 >= Start2018);
            if (wj == null)
            {
                return Start2018;
            }
            return wj.Item1;
        }

        /// <summary>
        /// Accounts from the since-2018 begin to the end of the youngest fiscal year; null when
        /// there is no fiscal year since 2018.
        /// </summary>
        internal static ExportTask CreateProjectExportTaskKontenSince2018(IFibuProject fibuProject)
        {
            DateTime bis = AccountingTools.GetEndOfYoungestWj(fibuProject);
            DateTime von = GetPeriodFromSince2018(fibuProject);
            if (bis == DateTime.MaxValue || von > bis)
            {
                return null;
            }
            return new ExportTask() { DataAccess = ExportTask.DataAccessMode.Project, PeriodFrom = von, PeriodTo = bis };
        }

        /// <summary>
        /// Accounts of the last three fiscal years; null when there is none.
        /// </summary>
        internal static ExportTask CreateProjectExportTaskKontenForLast3Wjs(IFibuProject fibuProject)
        {
            var wjs = AccountingTools.GetLastWjs(fibuProject, 3);
            if (!wjs.Any())
            {
                return null;
            }
            return new ExportTask() { DataAccess = ExportTask.DataAccessMode.Project, PeriodFrom = wjs.First().Item1, PeriodTo = wjs.Last().Item2 };
        }
    }
}
