/*
 * Builds an UpdateFrameSettingsCommand from the Kalenderjahre and Wirtschaftsjahre lists set by
 * the caller, writes it into a temporary file with protobuf-net and uploads that file as a message
 * for one Mandant. ExecuteCore checks the action properties and then calls
 * GetUpdateFrameSettingsCommand. That method builds the header, looks up the Mandant short name
 * and fills the update list through GetFrameSettingsUpdates, calendar years first and fiscal years
 * after. Both lists must be set before execution. A null list adds no updates. Once the temporary
 * file exists, it is deleted whether the upload succeeds or throws.
 */
using Common.Foundation.Global.ConnectSDN;
using Common.Foundation.SDNFileUpload;
using ProtoBuf;
using RConnect.Definitions;
using System;
using System.Collections.Generic;
using System.IO;
using eldetec.cpm.api.proto3;
using eldetec.cpm.api.proto3.frameDe;

namespace Common.Business.Global.CPM2.Messages
{
    /// <summary>
    /// Aktion zur Aktualisierung der Rahmeneinstellungen (Kalender- und Wirtschaftsjahre) in CPM.
    /// </summary>
    public class UpdateFrameSettingsAction : SchedulerAction
    {
        #region Private Members

        /// <summary>
        /// This single name is used as the ActionName, as the command header name, as the message
        /// type passed to CreateMessageDescription and as the start of the message description
        /// text.
        /// </summary>
        private readonly String _actionName = "UpdateFrameSettingsCommand";

        #endregion Private Members

        #region Properties

        protected override string ActionName
        {
            get { return _actionName; }
        }

        /// <summary>
        /// Set by the caller before the action runs. Each entry becomes exactly one update, even
        /// when it carries no period changes.
        /// </summary>
        public List<KalenderjahrSettings> Kalenderjahre { get; set; }

        /// <summary>
        /// Handled like Kalenderjahre. Its updates are appended after all calendar-year updates.
        /// </summary>
        public List<WirtschaftsjahrSettings> Wirtschaftsjahre { get; set; }
        #endregion Properties

        #region ExecuteCore

        /// <summary>
        /// Runs these steps in order: check the properties, build the command, serialize it to a
        /// temporary file, describe the message and upload it. Any failure throws, and the finally
        /// block still removes the temporary file.
        /// </summary>
        protected override void ExecuteCore(IBOLibrary library)
        {
            // Stays empty until the temporary file is created, so the finally block only deletes a
            // file this call created.
            var tempFileName = String.Empty;
            try
            {
                // Set before any check, so these flags are already changed even if a property
                // check throws.
                this.SendDataOverPortal = true;
                this.IsCpm2Message = true;

                // TenantId and MandantId are required. A missing one throws an ArgumentException
                // naming the property.
                ActionProperty tenantId;
                if (!TryGetProperty(ActionPropertyName.TenantId.ToString(), out tenantId))
                {
                    throw new ArgumentException(
                        string.Format("Das ActionProperty \"{0}\" fehlt.", ActionPropertyName.TenantId));
                }

                ActionProperty mandantId;
                if (!TryGetProperty(ActionPropertyName.MandantId.ToString(), out mandantId))
                {
                    throw new ArgumentException(string.Format("Das ActionProperty \"{0}\" fehlt.",
                        ActionPropertyName.MandantId));
                }

                // MandantId has to parse as an unsigned 32-bit number: "42" gives 42, while "-1",
                // "abc" or an empty value throw an ArithmeticException.
                uint mandantNr;
                if (!UInt32.TryParse(mandantId.Value, out mandantNr))
                {
                    throw new ArithmeticException("Fehler bei der Konvertierung von \"" + mandantId.Value + "\" zu einer Zahl.");
                }

                // OperationId and OperationTags are optional. The result of TryGetProperty is
                // ignored, so whatever the out variable holds is passed on to the header and
                // message-id helpers.
                ActionProperty operationId;
                TryGetProperty(ActionPropertyName.OperationId.ToString(), out operationId);

                ActionProperty operationTags;
                TryGetProperty(ActionPropertyName.OperationTags.ToString(), out operationTags);

                var mandantName = "";
                var cmd = GetUpdateFrameSettingsCommand(library, tenantId, operationId, operationTags, mandantNr, out mandantName);
                if (cmd == null)
                {
                    return;
                }

                // Path.GetTempFileName creates an empty file. That is why File.OpenWrite, which
                // does not truncate, leaves no stale bytes after the serialized command.
                tempFileName = Path.GetTempFileName();

                using (var stream = File.OpenWrite(tempFileName))
                {
                    Serializer.Serialize(stream, cmd);

                    // The stream is closed before the upload so all serialized bytes are written
                    // to the file that UploadFile reads.
                    stream.Close();
                }

                MessageDescription messageDescription = this.CreateMessageDescription(this._actionName, "",
                   "PracticeManagementDomain", "sdn.intl.domain.cpm");

                // A null description throws an ApplicationException. The finally block then
                // deletes the file already written.
                if (messageDescription == null)
                {
                    throw new ApplicationException("Fehler beim Anlegen der MessageDescription.");
                }

                // For a Mandant whose short name is ABC, the description reads
                // "UpdateFrameSettingsCommand ABC".
                messageDescription.Description = this._actionName + " " + mandantName;
                messageDescription.ClientNo = mandantNr;
                // The message id from the new description goes to FillCommandHelper.GetMessageId
                // together with the optional operation id, and the returned value replaces it.
                messageDescription.messageId = FillCommandHelper.GetMessageId(messageDescription.messageId, operationId);

                // A failed upload throws, with this.Exception attached as the inner exception so
                // the cause of the upload failure is kept.
                if (!this.UploadFile(tempFileName, messageDescription))
                {
                    throw new ApplicationException("Fehler beim Upload der Datei '" + tempFileName + "' zu " +
                       "DORRINEX Online.", this.Exception);
                }
            }
            finally
            {
                // Runs whether the method succeeded, returned early or threw. The empty-name check
                // covers an exception raised before the temporary file was created.
                if (!String.IsNullOrEmpty(tempFileName) && File.Exists(tempFileName))
                {
                    File.Delete(tempFileName);
                }
            }
        }

        /// <summary>
        /// Builds the header from the tenant, the optional operation id and tags, and the action
        /// name. It then resolves the Mandant and fills the update list. Throws when the Mandant
        /// does not exist, and otherwise returns the command, even when the update list is empty.
        /// </summary>
        public UpdateFrameSettingsCommand GetUpdateFrameSettingsCommand(
            IBOLibrary library,
            ActionProperty tenantId,
            ActionProperty operationId,
            ActionProperty operationTags,
            UInt32 mandantNr,
            out String mandantName)
        {
            // Set first so the out parameter has a value even when the Mandant lookup throws.
            mandantName = "";

            var cmd = new UpdateFrameSettingsCommand()
            {
                Header = FillCommandHelper.GetCommandHeader(tenantId,
                                                            operationId,
                                                            operationTags,
                                                            _actionName)
            };

            IMandant mandant = library.GetMandant(mandantNr, false);
            if (mandant == null)
            {
                throw new ApplicationException(string.Format("Mandant Nr. {0} existiert nicht", mandantNr));
            }
            // The short name goes back through the out parameter. ExecuteCore puts it into the
            // message description.
            mandantName = mandant.GetKurzbezeichnung();

            // Appends to the list the command already holds, so the command has to create that
            // list itself.
            GetFrameSettingsUpdates(cmd.FrameSettingsUpdates);

            return cmd;
        }

        /// <summary>
        /// Übernimmt Kalender- und Wirtschaftsjahre in die Update-Liste.
        /// </summary>
        /// <param name="frameSettingsUpdates"></param>
        private void GetFrameSettingsUpdates(List<FrameSettingsUpdate> frameSettingsUpdates)
        {
            // The order of these two calls fixes the order in the command: all calendar-year
            // updates first, then all fiscal-year updates.
            GetFrameSettingsUpdatesKalenderjahr(frameSettingsUpdates);
            GetFrameSettingsUpdatesWirtschaftsjahr(frameSettingsUpdates);
        }

        /// <summary>
        /// Übernimmt Kalenderjahre in die Update-Liste
        /// </summary>
        /// <param name="frameSettingsUpdates"></param>
        private void GetFrameSettingsUpdatesKalenderjahr(List<FrameSettingsUpdate> frameSettingsUpdates)
        {
            if (Kalenderjahre == null) return;

            foreach (var kalenderjahr in Kalenderjahre)
            {
                // Starts as an empty CalendarYear. Without period changes,
                // recurring_tax_consulting_settings is left unset.
                var kj = new CalendarYear();
                // A null or empty list both skip the settings block, so an empty list cannot be
                // used to send an empty rule set.
                if (kalenderjahr.NewRecurringTaxConsultingPeriods != null && kalenderjahr.NewRecurringTaxConsultingPeriods.Count > 0)
                {
                    // Steuerberatungszeitraum-Regelung einbinden, falls Änderungen vorliegen.
                    var steuerberatungszeitraum = new CalendarYear.RecurringTaxConsultingSettings();
                    // Periods are copied in list order. A From value never set stays
                    // DateTime.MinValue and is still converted by DateTimeToCPMDate.
                    foreach (var periodUpdate in kalenderjahr.NewRecurringTaxConsultingPeriods)
                    {
                        var periodEntry = new CalendarYear.RecurringTaxConsultingSettings.TaxConsultingPeriodEntry()
                        {
                            From = FillCommandHelper.DateTimeToCPMDate(periodUpdate.From),
                            tax_consulting_period = periodUpdate.Period
                        };
                        steuerberatungszeitraum.TaxConsultingPeriodLists.Add(periodEntry);
                    }
                    kj.recurring_tax_consulting_settings = steuerberatungszeitraum;
                }
                // The frame id is the GUID in its default lowercase hyphenated string form.
                // MissingInOnPremise is always sent as false.
                frameSettingsUpdates.Add(new FrameSettingsUpdate()
                {
                    FrameId = new Uuid { Value = kalenderjahr.GUID.ToString() },
                    FrameDe = new eldetec.cpm.api.proto3.frameDe.FrameDe()
                    {
                        MissingInOnPremise = false,
                        CalendarYear = kj
                    }
                });
            }
        }

        /// <summary>
        /// Übernimmt Wirtschaftsjahre in die Update-Liste
        /// </summary>
        /// <param name="frameSettingsUpdates"></param>
        private void GetFrameSettingsUpdatesWirtschaftsjahr(List<FrameSettingsUpdate> frameSettingsUpdates)
        {
            if (Wirtschaftsjahre == null) return;

            foreach (var wirtschaftsjahr in Wirtschaftsjahre)
            {
                var wj = new FiscalYear();

                // Works like the calendar-year loop. Bookkeeping settings are attached only when
                // at least one period change is present.
                if (wirtschaftsjahr.NewBookKeepingPeriods != null && wirtschaftsjahr.NewBookKeepingPeriods.Count > 0)
                {
                    // Dauerbuchungszeitraum-Regelung einbinden, falls Änderungen vorliegen.
                    var dauerbuchungszeitraum = new FiscalYear.BookkeepingSettings();
                    foreach (var periodUpdate in wirtschaftsjahr.NewBookKeepingPeriods)
                    {
                        dauerbuchungszeitraum.BookkeepingPeriods.Add(new FiscalYear.BookkeepingSettings.BookkeepingPeriodEntry()
                        {
                            bookkeepingPeriod = periodUpdate.Period,
                            From = FillCommandHelper.DateTimeToCPMDate(periodUpdate.From)
                        });
                    }
                    wj.bookkeeping_settings = dauerbuchungszeitraum;
                }
                // The annual-accounts rule is attached only when the object is non-null. In that
                // case both the type and the deadline are copied.
                if (wirtschaftsjahr.NewAnnualAccountsSettings != null)
                {
                    // Regelung einbinden, falls Änderungen vorliegen.
                    wj.annual_accounts_settings = new FiscalYear.AnnualAccountsSettings()
                    {
                        TypeOfAnnualAccounts = wirtschaftsjahr.NewAnnualAccountsSettings.TypeOfAnnualAccounts,
                        annual_accounts_deadline = wirtschaftsjahr.NewAnnualAccountsSettings.AnnualAccountsDeadline
                    };
                }
                // Exactly one update is created per Wirtschaftsjahr entry, whether or not any
                // settings were attached.
                var item = new FrameSettingsUpdate()
                {
                    FrameId = new Uuid { Value = wirtschaftsjahr.GUID.ToString() },
                    FrameDe = new eldetec.cpm.api.proto3.frameDe.FrameDe()
                    {
                        MissingInOnPremise = false,
                        FiscalYear = wj
                    }
                };
                frameSettingsUpdates.Add(item);
            }
        }

        #endregion ExecuteCore

        #region Support classes

        /// <summary>
        /// Informationen über Änderungen im Kalenderjahr
        /// </summary>
        public class KalenderjahrSettings
        {
            public Guid GUID { get; set; }
            public List<TaxConsultingPeriodUpdate> NewRecurringTaxConsultingPeriods { get; set; }

            /// <summary>
            /// One period change for a calendar year. The Period value goes into the entry's
            /// tax_consulting_period field.
            /// </summary>
            public class TaxConsultingPeriodUpdate
            {
                public CalendarYear.RecurringTaxConsultingSettings.TaxConsultingPeriodEntry.TaxConsultingPeriod Period { get; set; }
                /// <summary>
                /// Defaults to DateTime.MinValue, so an entry without an explicit date is still
                /// sent with that converted minimum date.
                /// </summary>
                public DateTime From { get; set; } = DateTime.MinValue;
            }
        }

        /// <summary>
        /// Informationen über Änderungen im Wirtschaftsjahr
        /// </summary>
        public class WirtschaftsjahrSettings
        {
            /// <summary>
            /// The GUID becomes the FrameId of the fiscal-year update.
            /// </summary>
            public Guid GUID { get; set; }
            public List<BookKeepingPeriodUpdate> NewBookKeepingPeriods { get; set; }
            public AnnualAccountsSettingsUpdate NewAnnualAccountsSettings { get; set; }

            public class BookKeepingPeriodUpdate
            {
                public FiscalYear.BookkeepingSettings.BookkeepingPeriodEntry.BookkeepingPeriod Period { get; set; }
                /// <summary>
                /// Defaults to DateTime.MinValue, just like TaxConsultingPeriodUpdate.From.
                /// </summary>
                public DateTime From { get; set; } = DateTime.MinValue;
            }

            /// <summary>
            /// Both properties are always copied together, so setting this object sends the type
            /// and the deadline as a pair.
            /// </summary>
            public class AnnualAccountsSettingsUpdate
            {
                public FiscalYear.AnnualAccountsType TypeOfAnnualAccounts { get; set; }
                public FiscalYear.AnnualAccountsSettings.AnnualAccountsDeadline AnnualAccountsDeadline { get; set; }
            }
        }

        #endregion
    }
}
