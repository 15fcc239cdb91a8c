/*
 * Builds a SyncClientTeamCommand for one client named by the MandantId action property and uploads
 * it as a protobuf temp file. ExecuteCore takes the same steps as CreateOrUpdateContactAction. It
 * requires TenantId and MandantId, parses the number as uint and builds the command inside the
 * temp file's using block. It then sends the file with a description naming the client, logs and
 * rethrows any failure, and deletes the temp file in the finally block. GetSyncClientTeamCommand
 * fills the header, the client id and the team members read from the client's master data.
 */
using Common.Foundation.Global.ConnectSDN;
using Common.Foundation.SDNFileUpload;
using ProtoBuf;
using RConnect.Definitions;
using System;
using System.IO;
using eldetec.cpm.api.proto3;

namespace Common.Business.Global.CPM2.Messages
{
    public class SyncClientTeamAction : SchedulerAction
    {
        protected override string ActionName { get { return _actionName; } }

        protected override void ExecuteCore(IBOLibrary library)
        {
            string fileName = string.Empty;
            try
            {
                // Hier wird explitzit gesagt, dass das Dokument über den Cloud-Server gesendet werden muss. Sonst nimmt DORRINEX OneClick den WCF-Weg.
                SendDataOverPortal = true;
                IsCpm2Message = true;

                // TenantId and MandantId throw when missing. OperationId and OperationTags are
                // optional, and their return values are ignored.
                if (!TryGetProperty(ActionPropertyName.TenantId.ToString(), out ActionProperty actionPropertyTenantId))
                {
                    throw new ArgumentException($"Das ActionProperty \"{ActionPropertyName.TenantId}\" fehlt!");
                }
                if (!TryGetProperty(ActionPropertyName.MandantId.ToString(), out ActionProperty actionPropertyMandantenId))
                {
                    throw new ArgumentException($"Das ActionProperty \"{ActionPropertyName.MandantId}\" fehlt!");
                }
                TryGetProperty(ActionPropertyName.OperationId.ToString(), out ActionProperty actionPropertyOperationId);
                TryGetProperty(ActionPropertyName.OperationTags.ToString(), out ActionProperty actionPropertyOperationTags);

                // "42" parses to 42, while "-1", "4.2" or an empty value end in an
                // ArithmeticException.
                if (!uint.TryParse(actionPropertyMandantenId.Value, out uint mandantId))
                {
                    throw new ArithmeticException($"Fehler bei der Konvertierung von \"{actionPropertyMandantenId.Value}\" zu einer Zahl");
                }

                string mandantKurzbezeichnung;
                // The temp file exists from here on. If the client number is unknown, the build
                // below throws inside the using block and the finally block removes the file.
                fileName = Path.GetTempFileName();                
                using (FileStream fs = File.OpenWrite(fileName))
                {
                    SyncClientTeamCommand syncClientTeamCommand = GetSyncClientTeamCommand(library, actionPropertyTenantId, actionPropertyOperationId, actionPropertyOperationTags, mandantId, out mandantKurzbezeichnung);
                    Serializer.Serialize<SyncClientTeamCommand>(fs, syncClientTeamCommand);
                    fs.Close();
                }

                MessageDescription msgDescription = CreateMessageDescription(_actionName, "", "PracticeManagementDomain", "sdn.intl.domain.cpm");
                if (msgDescription == null)
                {
                    throw new ApplicationException("Fehler beim Anlegen der MessageDescription!");
                }

                // For a client with short name "Muster" the description reads
                // "SyncClientTeamCommand Muster".
                msgDescription.Description = _actionName + " " + mandantKurzbezeichnung;
                msgDescription.messageId = FillCommandHelper.GetMessageId(msgDescription.messageId, actionPropertyOperationId);

                bool ergDateiUpload = UploadFile(fileName, msgDescription);

                if (ergDateiUpload == false)
                {
                    throw new ApplicationException($"Fehler beim Upload der Datei '{fileName}' zu DORRINEX OneClick!");
                }
            }
            catch (Exception ex)
            {
                LogError("Fehler in SyncClientTeamAction.ExecuteCore: ", ex);
                // A bare throw passes the original exception and stack trace on after logging.
                throw;
            }
            finally
            {
                if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
            }
        }

        public SyncClientTeamCommand GetSyncClientTeamCommand(IBOLibrary library, ActionProperty tenantId, ActionProperty operationId, ActionProperty operationTags, uint mandantNr, out string mandantName)
        {
            SyncClientTeamCommand result = new SyncClientTeamCommand
            {
                Header = FillCommandHelper.GetCommandHeader(tenantId, operationId, operationTags, _actionName)
            };

            // An unknown number throws an ApplicationException naming it, before any team data is
            // read.
            IMandant mandant = library.GetMandant(mandantNr, false);
            if (mandant == null)
            {
                throw new ApplicationException($"Mandant Nr. {mandantNr} existiert nicht");
            }
            mandantName = mandant.GetKurzbezeichnung();

            IMandantenDaten mandantenDaten = mandant.GetMandantenInterface();

            // The command names its client, also when the team is empty.
            result.ClientId = FillCommandHelper.GetMandantUuid(mandant);

            // Members go straight into the command's list and are keyed by the client's uuid, the
            // same call that filled ClientId.
            FillCommandHelper.GetClientTeamMembers(result.ClientTeamMembers, FillCommandHelper.GetMandantUuid(mandant), mandantenDaten);

            return result;
        }

        /// <summary>
        /// Used as ActionName, in the command header and as the start of the message description.
        /// </summary>
        private readonly string _actionName = "SyncClientTeamCommand";
    }
}
