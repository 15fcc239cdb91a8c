/*
 * Turns one client, named by the MandantId action property, into a CreateOrUpdateContactCommand
 * and uploads it as a protobuf file. ExecuteCore checks the required properties and parses the
 * client number. It then lets GetCreateOrUpdateContactCommand build the command from a header and
 * the client's own contact, and writes the command to a temp file. That file is sent with a
 * message description carrying the client's short name. Any failure is logged and rethrown, and
 * the temp file is removed whether the run succeeds or fails.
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
    public class CreateOrUpdateContactAction : SchedulerAction
    {
        protected override string ActionName { get { return _actionName; } }

        protected override void ExecuteCore(IBOLibrary library)
        {
            string fileName = string.Empty;
            try
            {
                // Hier wird explizit gesagt, dass das Dokument über den Cloud-Server gesendet werden muss. Sonst nimmt DORRINEX OneClick den WCF-Weg.
                SendDataOverPortal = true;
                IsCpm2Message = true;

                // TenantId and MandantId are required and throw when absent. OperationId and
                // OperationTags on the next lines are optional: their return values are ignored,
                // and whatever comes back goes on to the header and the message id.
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

                // The client number must parse as uint, so "42" gives 42, while "-1", "4.2" or an
                // empty value end in an ArithmeticException.
                if (!uint.TryParse(actionPropertyMandantenId.Value, out uint mandantId))
                {
                    throw new ArithmeticException($"Fehler bei der Konvertierung von \"{actionPropertyMandantenId.Value}\" zu einer Zahl");
                }

                string mandantKurzbezeichnung;
                // The temp file exists from here on, so a failure while building the command below
                // still leaves a file, which the finally block deletes.
                fileName = Path.GetTempFileName();
                using (FileStream fs = File.OpenWrite(fileName))
                {
                    // This call also fills mandantKurzbezeichnung through its out parameter, which
                    // the description below needs. It throws when the client number is unknown.
                    CreateOrUpdateContactCommand createOrUpdateContactCommand = GetCreateOrUpdateContactCommand(library, actionPropertyTenantId, actionPropertyOperationId, actionPropertyOperationTags, mandantId, out mandantKurzbezeichnung);
                    Serializer.Serialize<CreateOrUpdateContactCommand>(fs, createOrUpdateContactCommand);
                    fs.Close();
                }

                MessageDescription msgDescription = CreateMessageDescription(_actionName, "", "PracticeManagementDomain", "sdn.intl.domain.cpm");
                if (msgDescription == null)
                {
                    throw new ApplicationException("Fehler beim Anlegen der MessageDescription!");
                }

                // For a client with short name "Muster" the description reads
                // "CreateOrUpdateContactCommand Muster".
                msgDescription.Description = _actionName + " " + mandantKurzbezeichnung;
                // The id set by CreateMessageDescription is passed with the optional operation
                // property to GetMessageId, and the result replaces it.
                msgDescription.messageId = FillCommandHelper.GetMessageId(msgDescription.messageId, actionPropertyOperationId);

                bool ergDateiUpload = UploadFile(fileName, msgDescription);

                if (ergDateiUpload == false)
                {
                    throw new ApplicationException($"Fehler beim Upload der Datei '{fileName}' zu DORRINEX OneClick!");
                }
            }
            catch (Exception ex)
            {
                LogError("Fehler in CreateOrUpdateContactAction.ExecuteCore: ", ex);
                // A bare throw hands the original exception and stack trace to the caller after
                // logging.
                throw;
            }
            finally
            {
                // The empty check covers failures before the temp file was created, when fileName
                // is still string.Empty.
                if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
            }
        }

        /// <summary>
        /// Throws when the client does not exist; otherwise the command carries the client's contact.
        /// </summary>
        public CreateOrUpdateContactCommand GetCreateOrUpdateContactCommand(IBOLibrary library, ActionProperty tenantId, ActionProperty operationId, ActionProperty operationTags, uint mandantNr, out string mandantName)
        {
            CreateOrUpdateContactCommand result = new CreateOrUpdateContactCommand
            {
                Header = FillCommandHelper.GetCommandHeader(tenantId, operationId, operationTags, _actionName)
            };

            IMandant mandant = library.GetMandant(mandantNr, false);
            if (mandant == null)
            {
                throw new ApplicationException($"Mandant Nr. {mandantNr} existiert nicht");
            }
            // The short name is read only after the null check, so the out value is set whenever
            // the method returns normally.
            mandantName = mandant.GetKurzbezeichnung();

            // The client's own contact, mapped from its master data as in the full sync.
            result.Contact = FillCpmClientContacts.GetMandantContact(mandant, mandant.GetMandantenInterface());

            return result;
        }

        /// <summary>
        /// Used as ActionName, as the action name in the command header and as the start of the
        /// message description.
        /// </summary>
        private readonly string _actionName = "CreateOrUpdateContactCommand";
    }
}
