/*
 * Builds a protobuf command from per-client anti-money-laundering flags and activity states,
 * writes it to a temporary file and uploads it as a message. ExecuteCore checks the input list and
 * the TenantId property. It then has GetAntiMoneyLaunderingDataSyncCommand map each client entry
 * and its activities, and serializes, describes and uploads the result. The temporary file is
 * removed in a finally block whether or not the upload succeeds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Common.Foundation.Global.ConnectSDN;
using Common.Foundation.SDNFileUpload;
using ProtoBuf;
using RConnect.Definitions;
using eldetec.cpm.api.proto3;

namespace Common.Business.Global.CPM2.Messages
{
    public class AntiMoneyLaunderingDataSyncAction : SchedulerAction
    {
        /// <summary>
        /// Must hold at least one entry before execution, or ExecuteCore throws; assigning null
        /// here is caught by the same check.
        /// </summary>
        public List<GeldwaeschedatenProMandant> GeldwaeschedatenProMandantListe { get; set; } = new List<GeldwaeschedatenProMandant>();

        private readonly string _actionName = "AntiMoneyLaunderingDataSyncCommand";

        protected override string ActionName => _actionName;

        /// <summary>
        /// Validation runs before any file is created, so invalid input leaves nothing to clean up,
        /// while any failure after Path.GetTempFileName still reaches the finally delete.
        /// </summary>
        protected override void ExecuteCore(IBOLibrary library)
        {
            string tempFilePath = string.Empty;

            try
            {
                SendDataOverPortal = true;

                IsCpm2Message = true;

                if (GeldwaeschedatenProMandantListe == null || GeldwaeschedatenProMandantListe.Count == 0)
                {
                    throw new ArgumentException("Es wurden keine Daten übergeben.");
                }

                ActionProperty tenantIdActionProperty;
                if (!TryGetProperty(ActionPropertyName.TenantId.ToString(), out tenantIdActionProperty))
                {
                    throw new ArgumentException($"Das ActionProperty \"{ActionPropertyName.TenantId}\" fehlt.");
                }

                ActionProperty operationId;
                // The boolean result is not checked, so a missing OperationId or OperationTags is
                // passed on as whatever the lookup left in the out variable.
                TryGetProperty(ActionPropertyName.OperationId.ToString(), out operationId);

                ActionProperty operationTags;
                TryGetProperty(ActionPropertyName.OperationTags.ToString(), out operationTags);

                AntiMoneyLaunderingDataSyncCommand antiMoneyLaunderingDataSyncCommand = GetAntiMoneyLaunderingDataSyncCommand(tenantIdActionProperty, operationId, operationTags);

                // GetTempFileName creates an empty file, so OpenWrite writes from offset zero and
                // no stale bytes follow the serialized command.
                tempFilePath = Path.GetTempFileName();

                using (FileStream stream = File.OpenWrite(tempFilePath))
                {
                    Serializer.Serialize(stream, antiMoneyLaunderingDataSyncCommand);

                    stream.Close();
                }

                MessageDescription md = CreateMessageDescription(_actionName, "", "PracticeManagementDomain", "sdn.intl.domain.cpm");
                if (md == null)
                {
                    throw new ApplicationException("Fehler beim Anlegen der MessageDescription.");
                }

                md.Description = _actionName ?? "";
                md.ClientNo = 0;
                // The id is derived by the helper from the id already on the description and the
                // optional OperationId.
                md.messageId = FillCommandHelper.GetMessageId(md.messageId, operationId);

                if (!UploadFile(tempFilePath, md))
                {
                    throw new ApplicationException($"Fehler beim Upload der Datei '{tempFilePath}' zu DORRINEX Online.", Exception);
                }
            }
            finally
            {
                // tempFilePath stays empty when a check fails before the file exists, so nothing
                // is deleted in that case.
                if (!string.IsNullOrEmpty(tempFilePath) && File.Exists(tempFilePath))
                {
                    File.Delete(tempFilePath);
                }
            }
        }

        private AntiMoneyLaunderingDataSyncCommand GetAntiMoneyLaunderingDataSyncCommand(
            ActionProperty tenantIdActionProperty,
            ActionProperty operationId,
            ActionProperty operationTags)
        {
            AntiMoneyLaunderingDataSyncCommand antiMoneyLaunderingDataSyncCommand = new AntiMoneyLaunderingDataSyncCommand
            {
                Header = FillCommandHelper.GetCommandHeader(tenantIdActionProperty, operationId, operationTags, _actionName)
            };

            // Produces one AntiMoneyLaunderingData per entry in list order, with no merging of
            // repeated MandantGuid values. For example, two entries, one with three activities and
            // one with null Aktivitaeten, give two items holding three and zero activities.
            foreach (GeldwaeschedatenProMandant geldwaeschedatenProMandant in GeldwaeschedatenProMandantListe)
            {
                AntiMoneyLaunderingData antiMoneyLaunderingData = new AntiMoneyLaunderingData
                {
                    clientId = new Uuid {Value = geldwaeschedatenProMandant.MandantGuid.ToString()},
                    Pep = geldwaeschedatenProMandant.PolitischExponiertePerson,
                    highRiskCountry = geldwaeschedatenProMandant.Hochrisikoland
                };

                // Aktivitaeten is a public field, not a property, so a caller can set it to null;
                // this check skips activities for such entries.
                if (geldwaeschedatenProMandant.Aktivitaeten != null)
                {
                    foreach (Aktivitaet aktivitaet in geldwaeschedatenProMandant.Aktivitaeten)
                    {
                        antiMoneyLaunderingData.Activities.Add(new Activity
                        {
                            activityId = new Uuid
                            {
                                Value = aktivitaet.Id.ToString()
                            },
                            Active = aktivitaet.IstAktiv
                        });
                    }
                }

                antiMoneyLaunderingDataSyncCommand.AntiMoneyLaunderingDatas.Add(antiMoneyLaunderingData);
            }

            return antiMoneyLaunderingDataSyncCommand;
        }

        public class GeldwaeschedatenProMandant
        {
            public Guid MandantGuid { get; set; }

            public bool PolitischExponiertePerson { get; set; }

            public bool Hochrisikoland { get; set; }

            public List<Aktivitaet> Aktivitaeten = new List<Aktivitaet>();
        }

        public class Aktivitaet
        {
            public Guid Id { get; set; }

            public bool IstAktiv { get; set; }
        }
    }
}
