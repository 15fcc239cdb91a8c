/*
 * Creates the SmartBox export task that reads the database over the last two fiscal years, the
 * same range for accounts and postings.
 */
using System.Linq;
using RConnect.Definitions.Fibu;

namespace Common.Business.ReWe.ExportTool.Accounting
{
    /// <summary>
    /// Project (database) export tasks of SmartBox: on onboarding it takes the last two fiscal
    /// years.
    /// </summary>
    internal static class SmartBoxTool
    {
        private static ExportTask CreateProjectExportTaskLast2Wjs(IFibuProject fibuProject)
        {
            // Up to two non-dummy fiscal years, oldest first: with 2020, 2021 and 2022 it yields
            // 2021 and 2022, giving 2021's begin to 2022's end. With one year, the task covers
            // only that year.
            var wjs = AccountingTools.GetLastWjs(fibuProject, 2);
            if (!wjs.Any())
            {
                // Without a non-dummy fiscal year there is no task, and callers receive null.
                return null;
            }
            return new ExportTask() { DataAccess = ExportTask.DataAccessMode.Project, PeriodFrom = wjs.First().Item1, PeriodTo = wjs.Last().Item2 };
        }

        internal static ExportTask CreateProjectExportTaskKontenLast2Wjs(IFibuProject fibuProject)
        {
            return CreateProjectExportTaskLast2Wjs(fibuProject);
        }

        internal static ExportTask CreateProjectExportTaskBuchungenLast2Wjs(IFibuProject fibuProject)
        {
            return CreateProjectExportTaskLast2Wjs(fibuProject);
        }
    }
}
