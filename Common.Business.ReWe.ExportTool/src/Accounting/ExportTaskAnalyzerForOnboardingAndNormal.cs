/*
 * Turns the scheduler setting and the last recorded SmartConnect and SmartBox synchronization
 * states into ordered lists of ExportTask objects for Konten and for Buchungen, each task reading
 * either from an action journal or from the project over a date range. The two internal overrides
 * are the entry points: each checks that the journal manager and scheduler setting exist, then
 * routes to an onboarding analysis if any onboarding is requested and otherwise to an update
 * analysis. The update analyses pick a case from the enabled targets and from which partners
 * already have a sync state, then chain journal tasks with project tasks up to a corrected end
 * date named bis. Konten ranges are cut at Wj boundaries, Buchungen ranges at month boundaries.
 * Each analysis method returns a newSyncRequested flag and hands the task list back through an out
 * parameter.
 */
using RConnect.Definitions;
using RConnect.Definitions.Fibu;
using System;
using System.Collections.Generic;

namespace Common.Business.ReWe.ExportTool.Accounting
{
    /// <summary>
    /// Declares no fields of its own; the four values given to the constructor go to the base
    /// constructor unchanged, and the analysis methods read _mandant, _fibuProject,
    /// _actionJournalManager and _reweSchedulerSetting.
    /// </summary>
    class ExportTaskAnalyzerForOnboardingAndNormal : ExportTaskAnalyzer
    {
        public ExportTaskAnalyzerForOnboardingAndNormal(IMandant mandant, IFibuProject fibuProject, IFibuActionJournalManager actionJournalManager, ReweSchedulerSetting reweSchedulerSetting)
            : base(mandant, fibuProject, actionJournalManager, reweSchedulerSetting)
        {
            // do nothing
        }

        /// <summary>
        /// Entry point for Konten tasks. Onboarding takes precedence: when any onboarding is
        /// requested, update requests are not looked at in this run. With a null journal manager or
        /// scheduler setting, or with neither kind of request, the result is false with an empty
        /// list.
        /// </summary>
        internal override bool AnalyzeExportTasksForKonten(out List<ExportTask> exportTasksKonten)
        {
            bool newSyncRequested = false;
            // Assigned first because an out parameter must be set on every path; each helper
            // called below replaces this list with its own.
            exportTasksKonten = new List<ExportTask>();

            // The helpers dereference _reweSchedulerSetting and pass _actionJournalManager on
            // without checking them again, so this guard must stay in front of both calls.
            if (_actionJournalManager != null && _reweSchedulerSetting != null)
            {
                // Behandlung der Onboarding-Fälle
                if (AccountingTools.IsAnyAccountingOnboardingRequested(_reweSchedulerSetting))
                {
                    // The callee fills exportTasksKonten through its own out parameter and its
                    // flag becomes this method's result.
                    newSyncRequested = AnalyzeOnboardingExportTasksForKonten(ActionJournalCriteria.ObjectType.Account, out exportTasksKonten);
                }
                // Behandlung der normalen Updatefälle
                else if (AccountingTools.IsAnyAccountingUpdateRequested(_reweSchedulerSetting))
                {
                    newSyncRequested = AnalyzeUpdateExportTasksForKonten(ActionJournalCriteria.ObjectType.Account, out exportTasksKonten);
                }
            }

            return newSyncRequested;
        }

        /// <summary>
        /// Onboarding for Konten yields at most one project task. When SmartConnect and SmartBox
        /// onboarding are both requested, the single SmartConnectTool task serves both and no
        /// separate SmartBox task is built; SmartBox alone uses SmartBoxTool. A null task from the
        /// tool is only traced at information level and leaves the result false with an empty list,
        /// as does a setting that requests neither partner.
        /// </summary>
        private bool AnalyzeOnboardingExportTasksForKonten(ActionJournalCriteria.ObjectType objectType, out List<ExportTask> exportTasksKonten)
        {
            bool newSyncRequested = false;
            exportTasksKonten = new List<ExportTask>();

            // Wenn keine Wirtschaftsjahre vorhanden sind, konnte der entsprechende Fall noch nicht bearbeitet werden.
            // Der naechste Versuch startet bei dem naechsten Vorgang im Export Tool.
            if (AccountingTools.GetEndOfYoungestWj(_fibuProject).Equals(DateTime.MaxValue))
            {
                // Reached when GetEndOfYoungestWj returned DateTime.MaxValue, which this code
                // treats as no Wj present; the label only switches between Kanzlei and Mandant for
                // the critical trace, and false is returned before any task is built.
                string dataOwner = _mandant.IsKanzlei() ? "Kanzlei" : "Mandant";
                Static.Trace.TraceEvent(System.Diagnostics.TraceEventType.Critical, 0,
                    $"{dataOwner} Nr: {_mandant.MandantNr}: " + "SmartConnect/SmartBox (Onboarding Konten): Keine Wirtschaftsjahre in vorhanden!");
                return false;
            }

            // The combined case must be tested before the single SmartConnect case; both branches
            // call the same tool method and differ only in their trace text.
            if (_reweSchedulerSetting.IsOnboardingSmartConnect() && _reweSchedulerSetting.IsOnboardingSmartBox())
            {
                // Kopierung fuer SmartConnect und SmartBox im Onboarding-Betrieb in einem Arbeitsgang
                ExportTask exportTask = SmartConnectTool.CreateProjectExportTaskKontenForLast3Wjs(_fibuProject);
                if (exportTask != null)
                {
                    exportTasksKonten.Add(exportTask);
                    newSyncRequested = true;
                }
                else
                {
                    string dataOwner = _mandant.IsKanzlei() ? "Kanzlei" : "Mandant";
                    Static.Trace.TraceInformation($"{dataOwner} Nr: {_mandant.MandantNr}: SmartConnect/SmartBox onboarding export task for Konten cannot be created.");
                }
            }
            else if (_reweSchedulerSetting.IsOnboardingSmartConnect())
            {
                // Kopierung fuer SmartConnect im Onboarding-Betrieb
                ExportTask exportTask = SmartConnectTool.CreateProjectExportTaskKontenForLast3Wjs(_fibuProject);
                if (exportTask != null)
                {
                    exportTasksKonten.Add(exportTask);
                    newSyncRequested = true;
                }
                else
                {
                    string dataOwner = _mandant.IsKanzlei() ? "Kanzlei" : "Mandant";
                    Static.Trace.TraceInformation($"{dataOwner} Nr: {_mandant.MandantNr}: SmartConnect onboarding export task for Konten cannot be created.");
                }
            }
            else if (_reweSchedulerSetting.IsOnboardingSmartBox())
            {
                // SmartBox-only onboarding calls
                // SmartBoxTool.CreateProjectExportTaskKontenLast2Wjs instead of the SmartConnect
                // tool.
                ExportTask exportTask = SmartBoxTool.CreateProjectExportTaskKontenLast2Wjs(_fibuProject);
                if (exportTask != null)
                {
                    exportTasksKonten.Add(exportTask);
                    newSyncRequested = true;
                }
                else
                {
                    string dataOwner = _mandant.IsKanzlei() ? "Kanzlei" : "Mandant";
                    Static.Trace.TraceInformation($"{dataOwner} Nr: {_mandant.MandantNr}: SmartBox onboarding export task for Konten cannot be created.");
                }
            }

            return newSyncRequested;
        }

        /// <summary>
        /// Builds Konten tasks for normal updates. If GetCorrectedBisDateForKonten cannot supply
        /// bis, it returns false with an empty list. Both partners' last states are fetched
        /// whatever the target flags are; with both targets set, one of four cases is chosen from
        /// which states are null, otherwise a shorter single-target path runs. In the
        /// single-partner paths the project remainder starts at the Wj after a journal period and
        /// ends at GetWjEnde(bis). objectType is only used for the state lookup.
        /// </summary>
        private bool AnalyzeUpdateExportTasksForKonten(ActionJournalCriteria.ObjectType objectType, out List<ExportTask> exportTasksKonten)
        {
            bool newSyncRequested = false;
            exportTasksKonten = new List<ExportTask>();

            DateTime bis;
            if (!AccountingTools.GetCorrectedBisDateForKonten(_fibuProject, _reweSchedulerSetting, out bis))
            {
                return false;
            }

            // A null state means no tracking exists for that partner and object type; the case
            // selection below depends only on which of the two are null.
            SynchronizationState lastSynchronizationStateSc = AccountingTools.GetLastSyncState(_actionJournalManager, SynchronizationPartner.SmartConnect, objectType);
            SynchronizationState lastSynchronizationStateSb = AccountingTools.GetLastSyncState(_actionJournalManager, SynchronizationPartner.SmartBox, objectType);

            if (_reweSchedulerSetting.SdnTargetSmartConnect && _reweSchedulerSetting.SdnTargetSmartBox)
            {
                // Fall 1: Bisher wurden noch in keinem Action Journal Export Tasks ausgefuehrt!
                if (lastSynchronizationStateSc == null && lastSynchronizationStateSb == null)
                {
                    // Fall 1: with no tracking anywhere, the range from
                    // CreateProjectExportTaskKontenSince2018 is read from the project.
                    ExportTask exportTask = SmartConnectTool.CreateProjectExportTaskKontenSince2018(_fibuProject);
                    if (exportTask != null)
                    {
                        exportTasksKonten.Add(exportTask);
                    }

                    // Set outside the null check, so a null tool result still reports a requested
                    // sync with an empty list.
                    newSyncRequested = true;
                }
                // Fall 2: In beiden Action-Journals (SmartConnect und SmartBox) sind Trackings vorhanden.
                else if (lastSynchronizationStateSc != null && lastSynchronizationStateSb != null)
                {
                    SynchronizationState first = null;
                    SynchronizationState second = null;
                    // Orders the two states by PeriodStart; on a tie the else branch runs and the
                    // SmartBox state becomes first.
                    if (lastSynchronizationStateSc.PeriodStart < lastSynchronizationStateSb.PeriodStart)
                    {
                        first = lastSynchronizationStateSc;
                        second = lastSynchronizationStateSb;
                    }
                    else
                    {
                        first = lastSynchronizationStateSb;
                        second = lastSynchronizationStateSc;
                    }

                    // Touching periods count as contiguous: if first ends on the last day of a
                    // month and second starts the next day, oneDayAfterFirstEndDate equals
                    // second.PeriodStart, so Fall 2b is taken; if second starts one day later than
                    // that, Fall 2a is taken.
                    DateTime oneDayAfterFirstEndDate = first.PeriodEnd.AddDays(1);

                    // Fall 2a: Zwischen first.PeriodEnd und second.PeriodStart liegt eine Luecke
                    if (oneDayAfterFirstEndDate < second.PeriodStart)
                    {
                        // Set before any task is built, so a gap case reports a sync even when
                        // only firstTask ends up in the list.
                        newSyncRequested = true;

                        // The first journal task spans first's whole period without a cap at bis
                        // and carries first's own timestamp parts.
                        ExportTask firstTask = new ExportTask()
                        {
                            DataAccess = ExportTask.DataAccessMode.ActionJournal,
                            PeriodFrom = first.PeriodStart,
                            PeriodTo = first.PeriodEnd,
                            TimeStamp = first.TimeStamp,
                            TimeStampNanoSecondsPart = first.TimeStampNanoSecondsPart
                        };
                        exportTasksKonten.Add(firstTask);

                        // The gap is snapped to Wj limits: from the start of the Wj after
                        // first.PeriodEnd to the end of the Wj before second.PeriodStart.
                        DateTime? gapBegin = AccountingTools.GetWjBeginOfNextWj(_fibuProject, first.PeriodEnd);
                        DateTime? gapEnd = AccountingTools.GetWjEndOfPrevWj(_fibuProject, second.PeriodStart);
                        // If either limit is unknown or the gap does not start before bis, nothing
                        // more is added, so the list holds only firstTask and second's period gets
                        // no task.
                        if (gapBegin.HasValue && gapEnd.HasValue && gapBegin.Value < bis)
                        {
                            // Luecke aus Datenbank
                            ExportTask projectTask = new ExportTask()
                            {
                                DataAccess = ExportTask.DataAccessMode.Project,
                                PeriodFrom = gapBegin.Value,
                                PeriodTo = AccountingTools.GetOlderDate(gapEnd.Value, bis)
                            };
                            // PeriodTo is GetOlderDate of gapEnd and bis, which keeps the project
                            // read within the corrected end date.
                            exportTasksKonten.Add(projectTask);

                            // Second's journal task is built only when its period starts before
                            // bis, and its end is again limited through GetOlderDate with bis.
                            if (second.PeriodStart < bis)
                            {
                                // Despite the name sbTask, second can be either partner's state
                                // depending on the ordering above; the task takes second's
                                // timestamp parts.
                                ExportTask sbTask = new ExportTask()
                                {
                                    DataAccess = ExportTask.DataAccessMode.ActionJournal,
                                    PeriodFrom = second.PeriodStart,
                                    PeriodTo = AccountingTools.GetOlderDate(second.PeriodEnd, bis),
                                    TimeStamp = second.TimeStamp,
                                    TimeStampNanoSecondsPart = second.TimeStampNanoSecondsPart
                                };
                                // Added after the gap task so the list runs in date order: first's
                                // journal, the gap from the project, second's journal, then the
                                // tail.
                                exportTasksKonten.Add(sbTask);

                                // und uebrige Zeit bis Ende noch uebertragen
                                DateTime? begin = AccountingTools.GetWjBeginOfNextWj(_fibuProject, sbTask.PeriodTo);
                                // The tail starts at the Wj after sbTask.PeriodTo and ends at bis
                                // itself, not at GetWjEnde(bis) as in the single-partner cases.
                                if (begin.HasValue && begin.Value < bis)
                                {
                                    ExportTask project2Task = new ExportTask()
                                    {
                                        DataAccess = ExportTask.DataAccessMode.Project,
                                        PeriodFrom = begin.Value,
                                        PeriodTo = bis
                                    };
                                    exportTasksKonten.Add(project2Task);
                                }
                            }
                        }
                    }
                    // Fall 2b: second.PeriodStart ist nicht nach first.PeriodEnd
                    else if (oneDayAfterFirstEndDate >= second.PeriodStart)
                    {
                        // This condition is the complement of Fall 2a's, so one of the two always
                        // runs. Overlapping or touching periods go to
                        // CreateKontenExportTasksForJoinedSyncStatesPreferingActionJournal with
                        // the SmartConnect and SmartBox states themselves rather than first and
                        // second; it replaces exportTasksKonten through its out parameter, and
                        // only its true result sets newSyncRequested.
                        if (AccountingTools.CreateKontenExportTasksForJoinedSyncStatesPreferingActionJournal(_fibuProject, bis, lastSynchronizationStateSc, lastSynchronizationStateSb, out exportTasksKonten))
                        {
                            newSyncRequested = true;
                        }
                    }
                }
                // Fall 3: In SmartConnect gibt es bereits ein Export-Tracking
                else if (lastSynchronizationStateSc != null && lastSynchronizationStateSb == null)
                {
                    // Fall 3: SmartBox has no tracking, so SmartConnect's journal covers its whole
                    // period, uncapped and with its own timestamp, and the time after it is filled
                    // from the project.
                    newSyncRequested = true;

                    // Schritt 1: Action Journal mit Datenexport anwenden
                    ExportTask firstTask = new ExportTask()
                    {
                        DataAccess = ExportTask.DataAccessMode.ActionJournal,
                        PeriodFrom = lastSynchronizationStateSc.PeriodStart,
                        PeriodTo = lastSynchronizationStateSc.PeriodEnd,
                        TimeStamp = lastSynchronizationStateSc.TimeStamp,
                        TimeStampNanoSecondsPart = lastSynchronizationStateSc.TimeStampNanoSecondsPart
                    };
                    exportTasksKonten.Add(firstTask);

                    // No project remainder when the journal period already reaches bis.
                    if (lastSynchronizationStateSc.PeriodEnd < bis)
                    {
                        // Schritt 2: Rest aus Datenbank
                        DateTime? begin = AccountingTools.GetWjBeginOfNextWj(_fibuProject, lastSynchronizationStateSc.PeriodEnd);
                        // The remainder runs from the start of the Wj after the journal period to
                        // GetWjEnde(bis); if either boundary is unknown it is skipped and only the
                        // journal task remains.
                        if (begin.HasValue)
                        {
                            DateTime? end = AccountingTools.GetWjEnde(_fibuProject, bis);
                            if (end.HasValue)
                            {
                                ExportTask projectTask = new ExportTask()
                                {
                                    DataAccess = ExportTask.DataAccessMode.Project,
                                    PeriodFrom = begin.Value,
                                    PeriodTo = end.Value
                                };
                                exportTasksKonten.Add(projectTask);
                            }
                        }
                    }
                }
                // Fall 4: In SmartBox gibt es bereits ein Export-Tracking
                else if (lastSynchronizationStateSc == null && lastSynchronizationStateSb != null)
                {
                    // Fall 4: only SmartBox has tracking. Time from GetPeriodFromSince2018 up to
                    // the SmartBox period is backfilled from the project first, then SmartBox's
                    // journal and the remainder follow, so the list stays in date order.
                    newSyncRequested = true;

                    DateTime onlySmartBoxSince = SmartConnectTool.GetPeriodFromSince2018(_fibuProject);
                    // Backfill only when the SmartBox period starts after onlySmartBoxSince; it
                    // ends at the end of the Wj before that start and is dropped if that end is
                    // unknown.
                    if (onlySmartBoxSince < lastSynchronizationStateSb.PeriodStart)
                    {
                        // Schritt 0: von onlySmartBox.PeriodStart bis lastSynchronizationStateSb.PeriodStart-1 muessen die Daten noch
                        //            aus der Datenbank nachgezogen werden
                        DateTime? end = AccountingTools.GetWjEndOfPrevWj(_fibuProject, lastSynchronizationStateSb.PeriodStart);
                        if (end.HasValue)
                        {
                            // The only Konten task in this class with OnlySmartConnectBuchungen
                            // set.
                            ExportTask projectNachtrag = new ExportTask()
                            {
                                DataAccess = ExportTask.DataAccessMode.Project,
                                PeriodFrom = onlySmartBoxSince,
                                PeriodTo = end.Value,
                                OnlySmartConnectBuchungen = true
                            };
                            exportTasksKonten.Add(projectNachtrag);
                        }
                    }

                    // Schritt 1: Action Journal mit Datenexport anwenden
                    ExportTask firstTask = new ExportTask()
                    {
                        DataAccess = ExportTask.DataAccessMode.ActionJournal,
                        PeriodFrom = lastSynchronizationStateSb.PeriodStart,
                        PeriodTo = lastSynchronizationStateSb.PeriodEnd,
                        TimeStamp = lastSynchronizationStateSb.TimeStamp,
                        TimeStampNanoSecondsPart = lastSynchronizationStateSb.TimeStampNanoSecondsPart
                    };
                    exportTasksKonten.Add(firstTask);

                    // Same remainder rule as Fall 3, measured from SmartBox's period end.
                    if (lastSynchronizationStateSb.PeriodEnd < bis)
                    {
                        // Schritt 2: Rest aus Datenbank
                        DateTime? begin = AccountingTools.GetWjBeginOfNextWj(_fibuProject, lastSynchronizationStateSb.PeriodEnd);
                        if (begin.HasValue)
                        {
                            DateTime? end = AccountingTools.GetWjEnde(_fibuProject, bis);
                            if (end.HasValue)
                            {
                                ExportTask projectTask = new ExportTask()
                                {
                                    DataAccess = ExportTask.DataAccessMode.Project,
                                    PeriodFrom = begin.Value,
                                    PeriodTo = end.Value
                                };
                                exportTasksKonten.Add(projectTask);
                            }
                        }
                    }
                }
            }
            else if (_reweSchedulerSetting.SdnTargetSmartConnect)
            {
                /* Synchro für SmartConnect */
                newSyncRequested = true;

                // Single SmartConnect target: newSyncRequested is already true, so a null tool
                // task still reports a sync. Without a state the
                // CreateProjectExportTaskKontenSince2018 range is used; with one, the steps match
                // Fall 3.
                if (lastSynchronizationStateSc == null)
                {
                    ExportTask exportTask = SmartConnectTool.CreateProjectExportTaskKontenSince2018(_fibuProject);
                    if (exportTask != null)
                    {
                        exportTasksKonten.Add(exportTask);
                    }
                }
                else
                {
                    // Schritt 1: Action Journal mit Datenexport anwenden
                    ExportTask firstTask = new ExportTask()
                    {
                        DataAccess = ExportTask.DataAccessMode.ActionJournal,
                        PeriodFrom = lastSynchronizationStateSc.PeriodStart,
                        PeriodTo = lastSynchronizationStateSc.PeriodEnd,
                        TimeStamp = lastSynchronizationStateSc.TimeStamp,
                        TimeStampNanoSecondsPart = lastSynchronizationStateSc.TimeStampNanoSecondsPart
                    };
                    exportTasksKonten.Add(firstTask);

                    // Schritt 2: Rest aus Datenbank
                    if (lastSynchronizationStateSc.PeriodEnd < bis)
                    {
                        DateTime? begin = AccountingTools.GetWjBeginOfNextWj(_fibuProject, lastSynchronizationStateSc.PeriodEnd);
                        if (begin.HasValue)
                        {
                            DateTime? end = AccountingTools.GetWjEnde(_fibuProject, bis);
                            if (end.HasValue)
                            {
                                ExportTask projectTask = new ExportTask()
                                {
                                    DataAccess = ExportTask.DataAccessMode.Project,
                                    PeriodFrom = begin.Value,
                                    PeriodTo = end.Value
                                };
                                exportTasksKonten.Add(projectTask);
                            }
                        }
                    }
                }
            }
            else if (_reweSchedulerSetting.SdnTargetSmartBox)
            {
                /* Synchro für SmartBox */
                newSyncRequested = true;

                // Single SmartBox target: without a SmartBox state no task is added, yet true is
                // returned, and there is no project fallback as on the SmartConnect side.
                if (lastSynchronizationStateSb != null)
                {
                    // Schritt 1: Action Journal mit Datenexport anwenden
                    ExportTask firstTask = new ExportTask()
                    {
                        DataAccess = ExportTask.DataAccessMode.ActionJournal,
                        PeriodFrom = lastSynchronizationStateSb.PeriodStart,
                        PeriodTo = lastSynchronizationStateSb.PeriodEnd,
                        TimeStamp = lastSynchronizationStateSb.TimeStamp,
                        TimeStampNanoSecondsPart = lastSynchronizationStateSb.TimeStampNanoSecondsPart
                    };
                    exportTasksKonten.Add(firstTask);

                    // Schritt 2: Rest aus Datenbank
                    if (lastSynchronizationStateSb.PeriodEnd < bis)
                    {
                        DateTime? begin = AccountingTools.GetWjBeginOfNextWj(_fibuProject, lastSynchronizationStateSb.PeriodEnd);
                        if (begin.HasValue)
                        {
                            DateTime? end = AccountingTools.GetWjEnde(_fibuProject, bis);
                            if (end.HasValue)
                            {
                                ExportTask projectTask = new ExportTask()
                                {
                                    DataAccess = ExportTask.DataAccessMode.Project,
                                    PeriodFrom = begin.Value,
                                    PeriodTo = end.Value
                                };
                                exportTasksKonten.Add(projectTask);
                            }
                        }
                    }
                }
            }

            // False here only when neither target flag is set or when the joined-state helper in
            // Fall 2b returns false.
            return newSyncRequested;
        }

        /// <summary>
        /// Entry point for Buchungen tasks, with the same null guard and onboarding-first order as
        /// AnalyzeExportTasksForKonten; the helpers here take no object type.
        /// </summary>
        internal override bool AnalyzeExportTasksForBuchungen(out List<ExportTask> exportTasksBuchungen)
        {
            bool newSyncRequested = false;
            exportTasksBuchungen = new List<ExportTask>();

            if ((_actionJournalManager != null) && (_reweSchedulerSetting != null))
            {
                // Behandlung der Onboarding-Faelle
                if (AccountingTools.IsAnyAccountingOnboardingRequested(_reweSchedulerSetting))
                {
                    newSyncRequested = AnalyzeOnboardingExportTasksForBuchungen(out exportTasksBuchungen);
                }
                // Behandlung der normalen Updatefaelle
                else if (AccountingTools.IsAnyAccountingUpdateRequested(_reweSchedulerSetting))
                {
                    newSyncRequested = AnalyzeUpdateExportTasksForBuchungen(out exportTasksBuchungen);
                }
            }

            return newSyncRequested;
        }

        /// <summary>
        /// Onboarding for Buchungen checks SmartBox first, so when both are requested only the
        /// SmartBox task is built. The same guard on GetEndOfYoungestWj returning DateTime.MaxValue
        /// applies as for Konten.
        /// </summary>
        private bool AnalyzeOnboardingExportTasksForBuchungen(out List<ExportTask> exportTasksBuchungen)
        {
            bool newSyncRequested = false;
            exportTasksBuchungen = new List<ExportTask>();

            // Wenn keine Wirtschaftsjahre vorhanden sind, konnte der entsprechende Fall noch nicht bearbeitet werden.
            // Der naechste Versuch startet bei dem naechsten Vorgang im Export Tool.
            if (AccountingTools.GetEndOfYoungestWj(_fibuProject).Equals(DateTime.MaxValue))
            {
                string dataOwner = _mandant.IsKanzlei() ? "Kanzlei" : "Mandant";
                Static.Trace.TraceEvent(System.Diagnostics.TraceEventType.Critical, 0,
                    $"{dataOwner} Nr: {_mandant.MandantNr}: " + "SmartConnect/SmartBox (Onboarding Buchunngen): Keine Wirtschaftsjahre in vorhanden!");
                return false;
            }

            if (_reweSchedulerSetting.IsOnboardingSmartBox())
            {
                // A null result is traced at information level and leaves the result false.
                ExportTask exportTask = SmartBoxTool.CreateProjectExportTaskBuchungenLast2Wjs(_fibuProject);
                if (exportTask != null)
                {
                    exportTasksBuchungen.Add(exportTask);
                    newSyncRequested = true;
                }
                else
                {
                    string dataOwner = _mandant.IsKanzlei() ? "Kanzlei" : "Mandant";
                    Static.Trace.TraceInformation($"{dataOwner} Nr: {_mandant.MandantNr}: SmartBox onboarding export task for Buchungen cannot be created.");
                }
            }
            else if (_reweSchedulerSetting.IsOnboardingSmartConnect())
            {
                // SmartConnect-only onboarding creates no Buchungen task; only the flag is raised,
                // so true comes back with an empty list.
                newSyncRequested = true;
            }

            return newSyncRequested;
        }

        /// <summary>
        /// Update analysis for Buchungen. Follow-up project ranges begin on the first day of the
        /// month after a journal period and end at bis itself, and journal periods are capped at
        /// bis through GetOlderDate except in Fall 2b. In the two-target cases, tasks covering time
        /// before the SmartBox period carry OnlySmartConnectBuchungen and tasks from that period
        /// onward do not.
        /// </summary>
        private bool AnalyzeUpdateExportTasksForBuchungen(out List<ExportTask> exportTasksBuchungen)
        {
            bool newSyncRequested = false;
            exportTasksBuchungen = new List<ExportTask>();

            // Posting states are looked up with ObjectType.Posting; as for Konten, both are
            // fetched whatever the target flags are.
            SynchronizationState lastSynchronizationStateSc = AccountingTools.GetLastSyncState(_actionJournalManager, SynchronizationPartner.SmartConnect, ActionJournalCriteria.ObjectType.Posting);
            SynchronizationState lastSynchronizationStateSb = AccountingTools.GetLastSyncState(_actionJournalManager, SynchronizationPartner.SmartBox, ActionJournalCriteria.ObjectType.Posting);
            // Unlike the Konten variant, the end date is taken as returned, with no success check.
            DateTime bis = AccountingTools.GetCorrectedBisDateForBuchungen(_fibuProject, _reweSchedulerSetting);

            if (_reweSchedulerSetting.SdnTargetSmartConnect && _reweSchedulerSetting.SdnTargetSmartBox)
            {
                // Fall 1: Bisher wurden noch in keinem Action Journal Export Tasks ausgefuehrt!
                if (lastSynchronizationStateSc == null && lastSynchronizationStateSb == null)
                {
                    // Fall 1: one flagged project task from GetPeriodFromSince2018 to bis; unlike
                    // the single-SmartConnect path, it is added without checking that the start
                    // lies before bis.
                    ExportTask projectTask = new ExportTask()
                    {
                        DataAccess = ExportTask.DataAccessMode.Project,
                        PeriodFrom = SmartConnectTool.GetPeriodFromSince2018(_fibuProject),
                        PeriodTo = bis,
                        OnlySmartConnectBuchungen = true
                    };

                    exportTasksBuchungen.Add(projectTask);
                    newSyncRequested = true;
                }
                // Fall 2: In beiden Action-Journals (SmartConnect und SmartBox) sind Trackings vorhanden.
                else if (lastSynchronizationStateSc != null && lastSynchronizationStateSb != null)
                {
                    DateTime olderTimeStamp;
                    int olderTimeStampNanos;
                    // Every Fall 2 journal task carries this one TimeStamp and
                    // TimeStampNanoSecondsPart pair from GetOlderSyncTimeStamp instead of each
                    // state's own.
                    AccountingTools.GetOlderSyncTimeStamp(lastSynchronizationStateSc, lastSynchronizationStateSb, out olderTimeStamp, out olderTimeStampNanos);

                    // Fall 2a
                    if (lastSynchronizationStateSc.PeriodStart < lastSynchronizationStateSb.PeriodStart)
                    {
                        // Fall 2.a.1
                        //      sc.from---sc.bis--+---sb.from--------sb.bis
                        if (lastSynchronizationStateSc.PeriodEnd < lastSynchronizationStateSb.PeriodStart)
                        {
                            // Fall 2.a.1, with a gap between the SmartConnect and SmartBox
                            // periods: SmartConnect's journal task is capped at bis and flagged.
                            DateTime olderDateTime = AccountingTools.GetOlderDate(lastSynchronizationStateSc.PeriodEnd, bis);
                            ExportTask actionJournalTask1 = new ExportTask()
                            {
                                DataAccess = ExportTask.DataAccessMode.ActionJournal,
                                PeriodFrom = lastSynchronizationStateSc.PeriodStart,
                                PeriodTo = olderDateTime,
                                TimeStamp = olderTimeStamp,
                                TimeStampNanoSecondsPart = olderTimeStampNanos,
                                OnlySmartConnectBuchungen = true
                            };
                            exportTasksBuchungen.Add(actionJournalTask1);

                            // The gap is filled month-aligned: if SmartConnect's period ends in
                            // March and SmartBox's starts on the first of July, actionJournal1bis
                            // is the first of April and projectBis the last day of June, or bis if
                            // earlier, giving an April to June project task. If SmartBox started
                            // mid-April, projectBis would be the end of March, not after
                            // actionJournal1bis, and no gap task is added.
                            DateTime actionJournal1bis = AccountingTools.GetFirstDayOfNextMonth(lastSynchronizationStateSc.PeriodEnd);
                            DateTime projectBis = AccountingTools.GetOlderDate(AccountingTools.GetLastDayOfPrevMonth(lastSynchronizationStateSb.PeriodStart), bis);
                            if (actionJournal1bis < projectBis)
                            {
                                ExportTask projectTask = new ExportTask()
                                {
                                    DataAccess = ExportTask.DataAccessMode.Project,
                                    PeriodFrom = actionJournal1bis,
                                    PeriodTo = projectBis,
                                    OnlySmartConnectBuchungen = true
                                };
                                exportTasksBuchungen.Add(projectTask);
                            }

                            // SmartBox's journal task, capped at bis and not flagged.
                            DateTime olderDateTime3 = AccountingTools.GetOlderDate(lastSynchronizationStateSb.PeriodEnd, bis);
                            ExportTask actionJournalTask2 = new ExportTask()
                            {
                                DataAccess = ExportTask.DataAccessMode.ActionJournal,
                                PeriodFrom = lastSynchronizationStateSb.PeriodStart,
                                PeriodTo = olderDateTime3,
                                TimeStamp = olderTimeStamp,
                                TimeStampNanoSecondsPart = olderTimeStampNanos
                            };
                            exportTasksBuchungen.Add(actionJournalTask2);

                            // If the capped end lies before bis, the tail runs from the first of
                            // the following month to bis; when the end was capped to bis the
                            // condition is false and nothing more is added.
                            if (actionJournalTask2.PeriodTo < bis)
                            {
                                DateTime actionJournal2bis = AccountingTools.GetFirstDayOfNextMonth(actionJournalTask2.PeriodTo);
                                ExportTask projectTask2 = new ExportTask()
                                {
                                    DataAccess = ExportTask.DataAccessMode.Project,
                                    PeriodFrom = actionJournal2bis,
                                    PeriodTo = bis
                                };
                                exportTasksBuchungen.Add(projectTask2);
                            }

                            newSyncRequested = true;
                        }
                        // Fall 2.a.2 
                        //      sc.from--------sc.bis--+---sb.from---------sb.bis
                        else if (lastSynchronizationStateSc.PeriodEnd >= lastSynchronizationStateSb.PeriodStart)
                        {
                            // Fall 2.a.2: the periods overlap or touch, so SmartConnect's journal
                            // task is cut at the last day of the month before SmartBox's period
                            // starts, or bis if earlier, and SmartBox's journal takes over from
                            // its start. This branch's condition is the complement of 2.a.1's, so
                            // one of them always runs.
                            DateTime olderDateTime = AccountingTools.GetOlderDate(AccountingTools.GetLastDayOfPrevMonth(lastSynchronizationStateSb.PeriodStart), bis);
                            ExportTask actionJournalTask = new ExportTask()
                            {
                                DataAccess = ExportTask.DataAccessMode.ActionJournal,
                                PeriodFrom = lastSynchronizationStateSc.PeriodStart,
                                PeriodTo = olderDateTime,
                                TimeStamp = olderTimeStamp,
                                TimeStampNanoSecondsPart = olderTimeStampNanos,
                                OnlySmartConnectBuchungen = true
                            };
                            // Flagged like 2.a.1's first task, since it ends before the SmartBox
                            // period begins.
                            exportTasksBuchungen.Add(actionJournalTask);

                            DateTime olderDateTime2 = AccountingTools.GetOlderDate(lastSynchronizationStateSb.PeriodEnd, bis);
                            ExportTask actionJournalTask2 = new ExportTask()
                            {
                                DataAccess = ExportTask.DataAccessMode.ActionJournal,
                                PeriodFrom = lastSynchronizationStateSb.PeriodStart,
                                PeriodTo = olderDateTime2,
                                TimeStamp = olderTimeStamp,
                                TimeStampNanoSecondsPart = olderTimeStampNanos
                            };
                            exportTasksBuchungen.Add(actionJournalTask2);

                            if (actionJournalTask2.PeriodTo < bis)
                            {
                                DateTime actionJournal2bis = AccountingTools.GetFirstDayOfNextMonth(actionJournalTask2.PeriodTo);
                                ExportTask projectTask2 = new ExportTask()
                                {
                                    DataAccess = ExportTask.DataAccessMode.Project,
                                    PeriodFrom = actionJournal2bis,
                                    PeriodTo = bis
                                };
                                exportTasksBuchungen.Add(projectTask2);
                            }

                            newSyncRequested = true;
                        }
                    }
                    // Fall 2b
                    else
                    {
                        // Fall 2b, SmartConnect's period not starting before SmartBox's: only
                        // SmartBox's journal is read, over its full period with no cap at bis, and
                        // SmartConnect's state contributes only through the shared timestamp.
                        ExportTask actionJournalTask = new ExportTask()
                        {
                            DataAccess = ExportTask.DataAccessMode.ActionJournal,
                            PeriodFrom = lastSynchronizationStateSb.PeriodStart,
                            PeriodTo = lastSynchronizationStateSb.PeriodEnd,
                            TimeStamp = olderTimeStamp,
                            TimeStampNanoSecondsPart = olderTimeStampNanos
                        };
                        exportTasksBuchungen.Add(actionJournalTask);

                        // The tail starts on the first of the month after SmartBox's period end
                        // and is added only if that day lies before bis.
                        DateTime actionJournalbis = AccountingTools.GetFirstDayOfNextMonth(actionJournalTask.PeriodTo);
                        if (actionJournalbis < bis)
                        {
                            ExportTask projectTask = new ExportTask()
                            {
                                DataAccess = ExportTask.DataAccessMode.Project,
                                PeriodFrom = actionJournalbis,
                                PeriodTo = bis
                            };
                            exportTasksBuchungen.Add(projectTask);
                        }

                        newSyncRequested = true;
                    }
                }
                // Fall 3: In SmartConnect gibt es bereits ein Export-Tracking
                else if (lastSynchronizationStateSc != null && lastSynchronizationStateSb == null)
                {
                    // Fall 3: with no SmartBox state, every task here is flagged; the journal
                    // period is capped at bis and uses SmartConnect's own timestamp.
                    newSyncRequested = true;

                    DateTime exportTasksPeriodTo = AccountingTools.GetOlderDate(lastSynchronizationStateSc.PeriodEnd, bis);
                    // Schritt 1: Action Journal mit Datenexport anwenden
                    ExportTask firstTask = new ExportTask()
                    {
                        DataAccess = ExportTask.DataAccessMode.ActionJournal,
                        PeriodFrom = lastSynchronizationStateSc.PeriodStart,
                        PeriodTo = exportTasksPeriodTo,
                        TimeStamp = lastSynchronizationStateSc.TimeStamp,
                        TimeStampNanoSecondsPart = lastSynchronizationStateSc.TimeStampNanoSecondsPart,
                        OnlySmartConnectBuchungen = true
                    };
                    exportTasksBuchungen.Add(firstTask);

                    // Tail only when the journal period ends before bis; it starts on the first
                    // day of the next month.
                    if (lastSynchronizationStateSc.PeriodEnd < bis)
                    {
                        // Schritt 2: Rest aus Datenbank
                        var begin = AccountingTools.GetFirstDayOfNextMonth(lastSynchronizationStateSc.PeriodEnd);
                        ExportTask projectTask = new ExportTask()
                        {
                            DataAccess = ExportTask.DataAccessMode.Project,
                            PeriodFrom = begin,
                            PeriodTo = bis,
                            OnlySmartConnectBuchungen = true
                        };
                        exportTasksBuchungen.Add(projectTask);
                    }
                }
                // Fall 4: In SmartBox gibt es bereits ein Export-Tracking
                else if (lastSynchronizationStateSc == null && lastSynchronizationStateSb != null)
                {
                    // Fall 4: the month-aligned form of the Konten Fall 4. The backfill from
                    // GetPeriodFromSince2018 ends on the last day of the month before SmartBox's
                    // period and is flagged; the SmartBox journal task and the tail are not.
                    newSyncRequested = true;

                    DateTime onlySmartBoxSince = SmartConnectTool.GetPeriodFromSince2018(_fibuProject);
                    // No backfill when SmartBox's period starts on or before onlySmartBoxSince.
                    if (onlySmartBoxSince < lastSynchronizationStateSb.PeriodStart)
                    {
                        // Schritt 0: von onlySmartBox.PeriodStart bis lastSynchronizationStateSb.PeriodStart-1 muessen die Daten noch
                        //            aus der Datenbank nachgezogen werden
                        DateTime end = AccountingTools.GetLastDayOfPrevMonth(lastSynchronizationStateSb.PeriodStart);
                        ExportTask projectNachtrag = new ExportTask()
                        {
                            DataAccess = ExportTask.DataAccessMode.Project,
                            PeriodFrom = onlySmartBoxSince,
                            PeriodTo = end,
                            OnlySmartConnectBuchungen = true
                        };
                        exportTasksBuchungen.Add(projectNachtrag);
                    }

                    // Capped at bis and carries SmartBox's own timestamp rather than a shared one.
                    DateTime olderDateTime = AccountingTools.GetOlderDate(lastSynchronizationStateSb.PeriodEnd, bis);
                    ExportTask firstTask = new ExportTask()
                    {
                        DataAccess = ExportTask.DataAccessMode.ActionJournal,
                        PeriodFrom = lastSynchronizationStateSb.PeriodStart,
                        PeriodTo = olderDateTime,
                        TimeStamp = lastSynchronizationStateSb.TimeStamp,
                        TimeStampNanoSecondsPart = lastSynchronizationStateSb.TimeStampNanoSecondsPart
                    };
                    exportTasksBuchungen.Add(firstTask);

                    if (lastSynchronizationStateSb.PeriodEnd < bis)
                    {
                        // Schritt 2: Rest aus Datenbank
                        DateTime begin = AccountingTools.GetFirstDayOfNextMonth(lastSynchronizationStateSb.PeriodEnd);
                        ExportTask projectTask = new ExportTask()
                        {
                            DataAccess = ExportTask.DataAccessMode.Project,
                            PeriodFrom = begin,
                            PeriodTo = bis
                        };
                        exportTasksBuchungen.Add(projectTask);
                    }
                }
            }
            else if (_reweSchedulerSetting.SdnTargetSmartConnect)
            {
                // Single SmartConnect target: every task is flagged. Without a state, the range
                // from GetPeriodFromSince2018 is added only if it starts before bis; otherwise the
                // list stays empty while true is still returned.
                newSyncRequested = true;
                if (lastSynchronizationStateSc == null)
                {
                    DateTime from = SmartConnectTool.GetPeriodFromSince2018(_fibuProject);
                    if (from < bis)
                    {
                        ExportTask projectTask = new ExportTask()
                        {
                            DataAccess = ExportTask.DataAccessMode.Project,
                            PeriodFrom = from,
                            PeriodTo = bis,
                            OnlySmartConnectBuchungen = true
                        };
                        exportTasksBuchungen.Add(projectTask);
                    }
                }
                else
                {
                    // With a state the steps match Fall 3: capped journal task, then a flagged
                    // tail from the next month's first day.
                    DateTime olderDateTime = AccountingTools.GetOlderDate(lastSynchronizationStateSc.PeriodEnd, bis);
                    ExportTask firstTask = new ExportTask()
                    {
                        DataAccess = ExportTask.DataAccessMode.ActionJournal,
                        PeriodFrom = lastSynchronizationStateSc.PeriodStart,
                        PeriodTo = olderDateTime,
                        TimeStamp = lastSynchronizationStateSc.TimeStamp,
                        TimeStampNanoSecondsPart = lastSynchronizationStateSc.TimeStampNanoSecondsPart,
                        OnlySmartConnectBuchungen = true
                    };
                    exportTasksBuchungen.Add(firstTask);

                    if (lastSynchronizationStateSc.PeriodEnd < bis)
                    {
                        // Schritt 2: Rest aus Datenbank
                        DateTime begin = AccountingTools.GetFirstDayOfNextMonth(lastSynchronizationStateSc.PeriodEnd);
                        ExportTask projectTask = new ExportTask()
                        {
                            DataAccess = ExportTask.DataAccessMode.Project,
                            PeriodFrom = begin,
                            PeriodTo = bis,
                            OnlySmartConnectBuchungen = true
                        };
                        exportTasksBuchungen.Add(projectTask);
                    }
                }
            }
            else if (_reweSchedulerSetting.SdnTargetSmartBox)
            {
                // Single SmartBox target: tasks are not flagged, and without a SmartBox state no
                // task is added while true is still returned.
                newSyncRequested = true;
                if (lastSynchronizationStateSb != null)
                {
                    // Capped at bis like the other Buchungen journal tasks, with SmartBox's own
                    // timestamp.
                    DateTime olderDateTime = AccountingTools.GetOlderDate(lastSynchronizationStateSb.PeriodEnd, bis);
                    ExportTask firstTask = new ExportTask()
                    {
                        DataAccess = ExportTask.DataAccessMode.ActionJournal,
                        PeriodFrom = lastSynchronizationStateSb.PeriodStart,
                        PeriodTo = olderDateTime,
                        TimeStamp = lastSynchronizationStateSb.TimeStamp,
                        TimeStampNanoSecondsPart = lastSynchronizationStateSb.TimeStampNanoSecondsPart
                    };
                    exportTasksBuchungen.Add(firstTask);

                    if (lastSynchronizationStateSb.PeriodEnd < bis)
                    {
                        // Schritt 2: Rest aus Datenbank
                        DateTime begin = AccountingTools.GetFirstDayOfNextMonth(lastSynchronizationStateSb.PeriodEnd);
                        ExportTask projectTask = new ExportTask()
                        {
                            DataAccess = ExportTask.DataAccessMode.Project,
                            PeriodFrom = begin,
                            PeriodTo = bis
                        };
                        exportTasksBuchungen.Add(projectTask);
                    }
                }
            }

            // False only when neither target flag is set, since every target branch sets
            // newSyncRequested to true.
            return newSyncRequested;
        }
    }
}
