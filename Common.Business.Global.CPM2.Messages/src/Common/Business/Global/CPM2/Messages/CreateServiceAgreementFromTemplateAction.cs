/*
 * Builds a protobuf command that creates a service agreement from a template for one client,
 * serializes it to a temporary file and uploads it with a message description, deleting the file
 * afterwards. ExecuteCore checks the action properties and the ServiceAgreement property, then
 * GetCreateServiceAgreementFromTemplateCommand fills the header, the agreement with its process
 * starts, and a frames update. The frames update starts from the client's current frames and is
 * edited in place. UpdateWirtschaftsjahr sets bookkeeping and annual-accounts settings on
 * fiscal-year frames, then UpdateKalenderjahr sets recurring tax-consulting periods on
 * calendar-year frames. Without a Wirtschaftsjahr the fiscal-year step is skipped, and without a
 * Serienmuster the calendar-year step is skipped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using RConnect.Definitions;
using eldetec.cpm.api.proto3;
using Common.Foundation.SDNFileUpload;
using IOFile = System.IO.File;
using frameDe = eldetec.cpm.api.proto3.frameDe;
using ProtoBuf;
using Common.Foundation.Global.ConnectSDN;

namespace Common.Business.Global.CPM2.Messages {
    public class CreateServiceAgreementFromTemplateAction : SchedulerAction {
        /// <summary>
        /// One name serves as the command name in the header, as the message type in the
        /// description and at the start of the description text.
        /// </summary>
        private readonly string _actionName = "CreateServiceAgreementFromTemplateCommand";
        protected override string ActionName { get { return _actionName; } }

        public ServiceAgreement ServiceAgreement {
            get;
            set;
        }

        public Wirtschaftsjahr Wirtschaftsjahr {
            get;
            set;
        }

        public SerienmusterCpm Serienmuster {
            get;
            set;
        }


        /// <summary>
        /// Runs inside a try/finally so the temporary file is removed whether serialization or
        /// upload succeeds or throws; tempFile stays empty until the file is created, so an earlier
        /// failure skips the delete.
        /// </summary>
        protected override void ExecuteCore(IBOLibrary library) {
            var tempFile = String.Empty;
            try {
                SendDataOverPortal = true;
                IsCpm2Message = true;

                ActionProperty tenantId;
                // TenantId and MandantId are required; a missing one throws before any command is
                // built.
                if (!TryGetProperty(ActionPropertyName.TenantId.ToString(), out tenantId)) {
                    throw new ArgumentException(String.Format("Das ActionProperty \"{0}\" fehlt.", ActionPropertyName.TenantId));
                }

                ActionProperty mandantId;
                if (!TryGetProperty(ActionPropertyName.MandantId.ToString(), out mandantId)) {
                    throw new ArgumentException(String.Format("Das ActionProperty \"{0}\" fehlt.", ActionPropertyName.MandantId));
                }

                uint mandantNr;
                // The client number must parse as an unsigned 32-bit integer, e.g. "42" passes
                // while "-1" or "abc" throws.
                if (!UInt32.TryParse(mandantId.Value, out mandantNr)) {
                    throw new ArithmeticException("Fehler bei der Konvertierung von \"" + mandantId.Value + "\" zu einer Zahl.");
                }

                ActionProperty operationId;
                // OperationId and OperationTags are optional: the lookup result is ignored and the
                // out values go on to the header and message-id helpers as they came back.
                TryGetProperty(ActionPropertyName.OperationId.ToString(), out operationId);

                ActionProperty operationTags;
                TryGetProperty(ActionPropertyName.OperationTags.ToString(), out operationTags);

                // ServiceAgreement!!
                if (ServiceAgreement == null) {
                    throw new ArithmeticException("Fehler: Die Property 'ServiceAgreement' ist null. Sie muss aber gefüllt sein.");
                }


                // Throws if no client has this number; the out name is the client's short
                // designation, used in the message description.
                var command = GetCreateServiceAgreementFromTemplateCommand(library, tenantId, operationId, operationTags, mandantNr, out string mandantName);
                if (command == null) { return; }

                tempFile = Path.GetTempFileName();

                // The command is written with protobuf-net into the temp file, and that file is
                // what gets uploaded.
                using (var stream = IOFile.OpenWrite(tempFile)) {
                    Serializer.Serialize(stream, command);
                    stream.Close();
                }

                var messageDescription = CreateMessageDescription(_actionName, "", "PracticeManagementDomain", "sdn.intl.domain.cpm");
                if (messageDescription == null) {
                    throw new ApplicationException("Fehler beim Anlegen der MessageDescription.");
                }

                messageDescription.Description = _actionName + " " + mandantName;
                messageDescription.ClientNo = mandantNr;
                // The message id is passed through the helper together with the optional operation
                // id.
                messageDescription.messageId = FillCommandHelper.GetMessageId(messageDescription.messageId, operationId);

                // A failed upload is turned into an exception, and the finally block still deletes
                // the temp file.
                if (!UploadFile(tempFile, messageDescription)) {
                    throw new ApplicationException("Fehler beim Upload der Datei '" + tempFile + "' zu DORRINEX Online.", Exception);
                }
            } finally {
                if (!String.IsNullOrEmpty(tempFile) && IOFile.Exists(tempFile)) {
                    IOFile.Delete(tempFile);
                }
            }
        }

        /// <summary>
        /// Builds the whole command in a fixed order: header from tenant and operation data, then
        /// the client lookup, then the agreement and the frames update. mandantName is set to empty
        /// first and only gets the short designation once the client is found.
        /// </summary>
        public eldetec.cpm.api.proto3.CreateServiceAgreementFromTemplateCommand GetCreateServiceAgreementFromTemplateCommand(IBOLibrary library, ActionProperty tenantId, ActionProperty operationId, ActionProperty operationTags, uint mandantNr, out string mandantName) {
            mandantName = "";
            var command = new CreateServiceAgreementFromTemplateCommand {
                Header = FillCommandHelper.GetCommandHeader(tenantId, operationId, operationTags, _actionName)
            };

            var rcMandant = library.GetMandant(mandantNr, false);
            if (rcMandant == null) {
                throw new ApplicationException($"Mandant Nr. {mandantNr} existiert nicht");
            }
            mandantName = rcMandant.GetKurzbezeichnung();

            command.ServiceAgreement = GetServiceAgreement();
            command.FramesUpdate = GetFramesUpdate(rcMandant);

            return command;
        }

        /// <summary>
        /// Maps the ServiceAgreement property onto the protobuf type, wrapping the string ids in
        /// Uuid values as given. Virtual, so a subclass can supply its own mapping.
        /// </summary>
        protected virtual ServiceAgreementFromTemplate GetServiceAgreement() {
            var serviceAgreement = new ServiceAgreementFromTemplate {
                ClientId = new Uuid { Value = ServiceAgreement.ClientId },
                ServiceAgreementId = new Uuid { Value = ServiceAgreement.Id },
                TemplateId = new Uuid { Value = ServiceAgreement.TemplateId }
            };

            // Zweiter Schritt (Geschäfsfeld in den BP übernehmen)
            if (ServiceAgreement.BusinessUnitId.HasValue) {
                // The business unit is only sent when one is set; otherwise the field stays
                // unassigned.
                serviceAgreement.BusinessUnitId = new Uuid { Value = ServiceAgreement.BusinessUnitId.Value.ToString() };
            }

            // Adds one ProcessStart per process, in list order. A date equal to DateTime.MinValue,
            // which the model's default new DateTime() holds, is sent as null; any other date is
            // converted with DateTimeToCPMDate.
            foreach (var item in ServiceAgreement.Processes) {
                serviceAgreement.ProcessStarts.Add(
                    new ServiceAgreementFromTemplate.ProcessStart {
                        ProcessId = new Uuid { Value = item.Id },
                        ProcessName = item.Name,
                        startDate = item.StartDate != DateTime.MinValue ? FillCommandHelper.DateTimeToCPMDate(item.StartDate) : null,
                        firmDeliveryDate = item.FirmDeliveryDate != DateTime.MinValue ? FillCommandHelper.DateTimeToCPMDate(item.FirmDeliveryDate) : null,
                        clientDeliveryDate = item.ClientDeliveryDate != DateTime.MinValue ? FillCommandHelper.DateTimeToCPMDate(item.ClientDeliveryDate) : null
                    }
                );
            }

            return serviceAgreement;
        }

        /// <summary>
        /// Loads the client's frames and edits them in place, fiscal-year settings first and
        /// calendar-year settings second. The frame lists are copied into the FramesUpdate only
        /// after both steps, so the edits and any frame appended for the fiscal year are included.
        /// </summary>
        private FramesUpdate GetFramesUpdate(RConnect.Definitions.IMandant rcMandant) {
            var mandantenDaten = rcMandant.GetMandantenInterface(null);
            var clientFrames = FillCpmClientFrames.GetClientFrames(rcMandant, mandantenDaten, true);

            UpdateWirtschaftsjahr(clientFrames);
            UpdateKalenderjahr(clientFrames);

            var framesUpdate = new FramesUpdate();
            framesUpdate.FramesToCreateOrUpdates.AddRange(clientFrames.FramesLists);

            return framesUpdate;
        }

        /// <summary>
        /// Gives each calendar-year frame that ends on or after the series start a single recurring
        /// tax-consulting period. Nothing happens without a series pattern, with an Unspecified
        /// period or with a series start of DateTime.MinValue. Frames whose End doesn't parse, or
        /// that end before the series start, keep their settings.
        /// </summary>
        private void UpdateKalenderjahr(Frames frames) {
            if (Serienmuster == null) { return; }
            if (Serienmuster.TaxConsultingPeriod == frameDe.CalendarYear.RecurringTaxConsultingSettings.TaxConsultingPeriodEntry.TaxConsultingPeriod.Unspecified) { return; }
            if (Serienmuster.Serienstart == DateTime.MinValue || frames == null) { return; }

            foreach (var frame in frames.FramesLists) {
                if (frame.FrameDe.CalendarYear != null) {
                    if (DateTime.TryParse(frame.End.Value, out DateTime ende)) {
                        if (ende >= Serienmuster.Serienstart) {
                            // zeiträume bis ende
                            var calendarYearSettings = new frameDe.CalendarYear.RecurringTaxConsultingSettings();

                            var taxPeriod = new frameDe.CalendarYear.RecurringTaxConsultingSettings.TaxConsultingPeriodEntry {
                                tax_consulting_period = Serienmuster.TaxConsultingPeriod,
                            };

                            // The period starts at the series start only in the series start's own
                            // year, and later years start on January 1. E.g. a series starting in
                            // April of year Y gives the frame ending in Y a start in April, and
                            // the frame ending in Y+1 a start on January 1 of Y+1.
                            if (ende.Year == Serienmuster.Serienstart.Year) {
                                taxPeriod.From = FillCommandHelper.DateTimeToCPMDate(Serienmuster.Serienstart);
                            } else {
                                taxPeriod.From = FillCommandHelper.DateTimeToCPMDate(new DateTime(ende.Year, 1, 1));
                            }

                            calendarYearSettings.TaxConsultingPeriodLists.Add(taxPeriod);
                            // Replaces any recurring settings the frame already had rather than
                            // adding to them.
                            frame.FrameDe.CalendarYear.recurring_tax_consulting_settings = calendarYearSettings;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Finds the frame whose Id matches the fiscal year's GUID, sets its bookkeeping and
        /// annual-accounts settings, and carries the bookkeeping period on to later fiscal-year
        /// frames. With no fiscal year nothing changes. If no frame matches, a new fiscal-year
        /// frame is built from the fiscal year's start and end and appended.
        /// </summary>
        private void UpdateWirtschaftsjahr(Frames frames) {
            if (Wirtschaftsjahr == null) { return; }
            if (frames == null) {
                frames = new Frames();
            }

            // Wirtschaftsjahr des Frames bestimmen.
            bool gefunden = false;
            Frame frameWirtschaftsjahr = null;

            var index = 0;
            var wjIndex = 0;
            // index counts every frame, so wjIndex is the found frame's place in FramesLists.
            foreach (var frame in frames.FramesLists) {
                // Frames whose Id is not a GUID are skipped entirely, so they are neither matched
                // nor cleared. Every other fiscal-year frame loses its annual-accounts settings,
                // whether it comes before or after the match.
                if (Guid.TryParse(frame.Id.Value, out Guid guid)) {
                    if (guid == Wirtschaftsjahr.GUID) {
                        gefunden = true;
                        frameWirtschaftsjahr = frame;
                        wjIndex = index;
                    } else {
                        if (frame.FrameDe.FiscalYear != null) {
                            // Erstaufstellungsfrist nur für das erste Wirtschaftsjahr. Dieses Wirtschaftsjahr hat entweder keine ES-Frist (ohne Frist) oder eine eigene Zusatzfrist + und entsprechender SettingsData (Frist). Alle anderen Wirtschaftsjahre anschließend, werden deshalb auf ohne Frist gesetzt.
                            frame.FrameDe.FiscalYear.annual_accounts_settings = null;
                        }
                    }
                }
                index++;
            }

            // Zeiträume bis fibuende
            var nextBookkeeping = Wirtschaftsjahr.FibuPeriode;
            // A series pattern with a specified bookkeeping period overrides the fiscal year's own
            // period, both for the matched frame and for the frames after it.
            bool hasSerienmuster = false;
            if (Serienmuster != null) {
                if (Serienmuster.BookkeepingPeriod != frameDe.FiscalYear.BookkeepingSettings.BookkeepingPeriodEntry.BookkeepingPeriod.Unspecified) {
                    nextBookkeeping = Serienmuster.BookkeepingPeriod;
                    hasSerienmuster = true;
                }
            }
            if (gefunden) {
                // WJ gefunden und FrameEntry zu FY vorhanden
                for (int i = wjIndex + 1; i < frames.FramesLists.Count; i++) {
                    Frame followingFrame = frames.FramesLists[i];
                    if (followingFrame.FrameDe.FiscalYear != null) {
                        // Walks the frames after the match in list order. Without a series
                        // pattern, the walk stops at the first fiscal-year frame that exists on
                        // premise; with a series pattern, every later fiscal-year frame is
                        // updated.
                        if (!followingFrame.FrameDe.MissingInOnPremise && !hasSerienmuster) {
                            // keine wj und kein serienmuster das wj gilt
                            break;
                        }

                        if (DateTime.TryParse(followingFrame.Start.Value, out DateTime start)) {
                            // Each updated frame gets one bookkeeping entry starting at its own
                            // Start; a frame whose Start doesn't parse is left as it is.
                            followingFrame.FrameDe.FiscalYear.bookkeeping_settings = GetFibuPeriode(nextBookkeeping, start);

                            // Only frames missing on premise also get annual-accounts settings.
                            // These are derived from the matched frame's settings as they stand
                            // before the matched frame itself is updated below.
                            if (followingFrame.FrameDe.MissingInOnPremise) {
                                // wj für den folge FrameEntry gilt
                                var annualAccountsSettings = GetAnnualAccountsSettings(frameWirtschaftsjahr.FrameDe.FiscalYear.annual_accounts_settings);
                                followingFrame.FrameDe.FiscalYear.annual_accounts_settings = annualAccountsSettings;
                            }
                        }
                    }
                }
            }

            // The new frame is appended at the end of the list and marked as present on premise.
            if (!gefunden) {
                // WJ nicht gefunden
                frameWirtschaftsjahr = new Frame {
                    Id = new Uuid { Value = Wirtschaftsjahr.GUID.ToString() },
                    Start = FillCommandHelper.DateTimeToCPMDate(Wirtschaftsjahr.Start),
                    End = FillCommandHelper.DateTimeToCPMDate(Wirtschaftsjahr.End),
                };
                frameWirtschaftsjahr.FrameDe = new frameDe.FrameDe
                {
                    MissingInOnPremise = false,
                    FiscalYear = new frameDe.FiscalYear()
                };
                frames.FramesLists.Add(frameWirtschaftsjahr);
            }

            if (hasSerienmuster) {
                var fibuStart = Serienmuster.Serienstart;
                // The bookkeeping start is the later of the series start and the fiscal-year
                // start, e.g. a series starting before the fiscal year begins uses the fiscal-year
                // start.
                if (fibuStart < Wirtschaftsjahr.Start) {
                    fibuStart = Wirtschaftsjahr.Start;
                }
                frameWirtschaftsjahr.FrameDe.FiscalYear.bookkeeping_settings = GetFibuPeriode(nextBookkeeping, fibuStart);
            } else {
                // Without a series pattern, the fiscal year's own period and period start are
                // used.
                frameWirtschaftsjahr.FrameDe.FiscalYear.bookkeeping_settings = GetFibuPeriode(Wirtschaftsjahr.FibuPeriode, Wirtschaftsjahr.FibuPeriodeStart);
            }

            frameWirtschaftsjahr.FrameDe.FiscalYear.annual_accounts_settings = GetAnnualAccountsSettings(frameWirtschaftsjahr.FrameDe.FiscalYear.annual_accounts_settings);
        }

        /// <summary>
        /// Computes annual-accounts settings from the current ones. With
        /// SetFristAufstellungHandelsbilanz, it returns a new object with that deadline and the
        /// current type, or trade-and-tax balance when there were no settings. Without it, the
        /// current object is kept only if its type is cash basis, and null is returned otherwise.
        /// E.g. null in with the flag off gives the default type, which is not cash basis, so null
        /// comes back.
        /// </summary>
        private frameDe.FiscalYear.AnnualAccountsSettings GetAnnualAccountsSettings(frameDe.FiscalYear.AnnualAccountsSettings currentAnnualAccountsSettings) {
            frameDe.FiscalYear.AnnualAccountsSettings result = currentAnnualAccountsSettings;
            var typeOfAnnualAccounts = frameDe.FiscalYear.AnnualAccountsType.AnnualAccountTypeTradeNTaxBalance;
            if (currentAnnualAccountsSettings != null) {
                typeOfAnnualAccounts = currentAnnualAccountsSettings.TypeOfAnnualAccounts;
            }

            if (Wirtschaftsjahr.SetFristAufstellungHandelsbilanz) {
                result = new frameDe.FiscalYear.AnnualAccountsSettings {
                    annual_accounts_deadline = Wirtschaftsjahr.FristAufstellungHandelsbilanz,
                    TypeOfAnnualAccounts = typeOfAnnualAccounts
                };
            } else
            {
                if ((typeOfAnnualAccounts != frameDe.FiscalYear.AnnualAccountsType.AnnualAccountTypeCashBasis))
                {
                    result = null;
                }
            }

            return result;
        }

        /// <summary>
        /// Achtung. Hier landet man im "Kalendertechnischen Jahr" bzw. im FibuPeriode-Bereich!!! Der ES-Bereich nennt sich auch "annual_accounts!!!
        /// </summary>
        private frameDe.FiscalYear.BookkeepingSettings GetFibuPeriode(frameDe.FiscalYear.BookkeepingSettings.BookkeepingPeriodEntry.BookkeepingPeriod fibuPeriode, DateTime fibuPeriodeStart) {
            // Wraps one period and its start date in a new settings object, which the callers
            // assign over whatever bookkeeping settings the frame had.
            var periodEntry =
              new frameDe.FiscalYear.BookkeepingSettings.BookkeepingPeriodEntry {
                  bookkeepingPeriod = fibuPeriode,
                  From = FillCommandHelper.DateTimeToCPMDate(fibuPeriodeStart)
              };

            return new frameDe.FiscalYear.BookkeepingSettings {
                BookkeepingPeriods = { periodEntry }
            };
        }
    }
}
