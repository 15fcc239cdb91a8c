/*
 * Holds the client, accounting project, action journal and scheduler settings that subclasses use
 * to plan the account and posting exports.
 */
using System.Collections.Generic;
using RConnect.Definitions;
using RConnect.Definitions.Fibu;

namespace Common.Business.ReWe.ExportTool.Accounting
{
    /// <summary>
    /// Base of the planners that decide which account and posting ranges are exported.
    /// </summary>
    internal abstract class ExportTaskAnalyzer
    {
        /// <summary>
        /// Set once by the constructor and shared by both planning methods of a subclass.
        /// </summary>
        protected IMandant _mandant;
        protected IFibuProject _fibuProject;
        protected IFibuActionJournalManager _actionJournalManager;
        protected ReweSchedulerSetting _reweSchedulerSetting;

        protected ExportTaskAnalyzer(IMandant mandant, IFibuProject fibuProject, IFibuActionJournalManager actionJournalManager, ReweSchedulerSetting reweSchedulerSetting)
        {
            _mandant = mandant;
            _fibuProject = fibuProject;
            _actionJournalManager = actionJournalManager;
            _reweSchedulerSetting = reweSchedulerSetting;
        }

        /// <summary>
        /// Each subclass fills the out list with the planned tasks and returns a flag.
        /// </summary>
        internal abstract bool AnalyzeExportTasksForKonten(out List<ExportTask> exportTasksKonten);

        internal abstract bool AnalyzeExportTasksForBuchungen(out List<ExportTask> exportTasksBuchungen);
    }
}
