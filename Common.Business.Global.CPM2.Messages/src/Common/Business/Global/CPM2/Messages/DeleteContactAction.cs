/*
 * Reads the tenant, the client number and the optional Kanzlei flag from the action properties.
 * GetDeleteContactCommand turns them into a DeleteContactCommand, which is written to a temp file
 * as protobuf and uploaded with a message description addressed to the practice-management domain.
 * A missing TenantId or MandantId, an unparsable number, a null client, a null message description
 * or a failed upload each throw. ExecuteCore logs the exception and rethrows it, and the finally
 * block removes the temp file however the run ends.
 */
using Common.Foundation.SDNFileUpload;
using Common.Foundation.Global.ConnectSDN;
using System;
using System.IO;
using eldetec.cpm.api.proto3;
using RConnect.Definitions;
using ProtoBuf;

namespace Common.Business.Global.CPM2.Messages
{
    /// <summary>
    /// Builds a DeleteContactCommand for the contact of one client number and uploads it as a
    /// protobuf file.
    /// </summary>
    public class DeleteContactAction : SchedulerAction
    {
        readonly string _actionName = "DeleteContactCommand";

        protected override string ActionName
        {
            get { return _actionName; }
        }

        protected override void ExecuteCore(IBOLibrary library)
        {
            string tempFileName = string.Empty;
            try
            {
                // Both flags are set before any property is checked, so they are already in place
                // when the action fails early on a missing or bad property.
                base.SendDataOverPortal = true;
                base.IsCpm2Message = true;

                ActionProperty tenantId;
                if (!base.TryGetProperty(ActionPropertyName.TenantId.ToString(), out tenantId))
                {
                    throw new ArgumentException(string.Format("Das ActionProperty \"{0}\" fehlt.", ActionPropertyName.TenantId));
                }

                ActionProperty mandantId;
                if (!base.TryGetProperty(ActionPropertyName.MandantId.ToString(), out mandantId))
                {
                    throw new ArgumentException(string.Format("Das ActionProperty \"{0}\" fehlt.", ActionPropertyName.MandantId));
                }

                uint mandantNr;
                // Only a single number is accepted; a range such as "1-2" fails to parse and
                // throws.
                if (!uint.TryParse(mandantId.Value, out mandantNr))
                {
                    throw new ArithmeticException("Fehler bei der Konvertierung von \"" + mandantId.Value + "\" zu einer Zahl.");
                }

                bool isKanzlei = false;
                ActionProperty kanzleiPropertyValue;
                if (base.TryGetProperty(ActionPropertyName.IsKanzlei.ToString(), out kanzleiPropertyValue))
                {
                    // The exact value "1" is required to look up a Kanzlei instead of a Mandant.
                    isKanzlei = kanzleiPropertyValue.Value == "1";
                }

                // OperationId and OperationTags are optional, and their results are not checked.
                // Either may stay null and is passed on unchanged to the header and message id
                // helpers.
                ActionProperty operationId;
                base.TryGetProperty(ActionPropertyName.OperationId.ToString(), out operationId);

                ActionProperty operationTags;
                base.TryGetProperty(ActionPropertyName.OperationTags.ToString(), out operationTags);

                string mandantName;
                // The client lookup happens before the temp file is created, so an unknown client
                // throws while tempFileName is still empty.
                DeleteContactCommand deleteContactCommand = GetDeleteContactCommand(library, tenantId, operationId, operationTags, mandantNr, isKanzlei, out mandantName);

                // Deleted again in the finally block, including when serializing or uploading
                // fails.
                tempFileName = Path.GetTempFileName();

                using (FileStream stream = File.OpenWrite(tempFileName))
                {
                    Serializer.Serialize(stream, deleteContactCommand);
                    stream.Close();
                }

                // CPM-Meldung anlegen
                MessageDescription msg = base.CreateMessageDescription(_actionName, "", "PracticeManagementDomain", "sdn.intl.domain.cpm");
                if (msg == null)
                    throw new ApplicationException("Fehler beim Anlegen der MessageDescription.");

                msg.Description = _actionName + " " + mandantName;
                // The message id is computed by the helper from the id CreateMessageDescription
                // assigned and from the optional OperationId.
                msg.messageId = FillCommandHelper.GetMessageId(msg.messageId, operationId);

                // Nachricht zu diesem Mandant hochladen
                if (!base.UploadFile(tempFileName, msg))
                    throw new ApplicationException("Fehler beim Upload der Datei '" + tempFileName + "' zu DORRINEX Online.", base.Exception);
            }
            catch (Exception ex)
            {
                // Rethrown after logging so the scheduler still sees the run as failed.
                LogError("Fehler in DeleteContactAction.ExecuteCore: ", ex);
                throw;
            }
            finally
            {
                // The empty check covers failures that happen before the temp file name is
                // assigned; in that case there is nothing to delete.
                if (!string.IsNullOrEmpty(tempFileName) && File.Exists(tempFileName))
                    File.Delete(tempFileName);
            }
        }

        /// <summary>
        /// The contact id is the client's own uuid, the same value DeactivateClientAction sends as
        /// ClientId. Only a null client is rejected.
        /// </summary>
        public DeleteContactCommand GetDeleteContactCommand(IBOLibrary library, ActionProperty tenantId, ActionProperty operationId,
            ActionProperty operationTags, uint mandantNr, bool isKanzlei, out string mandantName)
        {
            var deleteContactCommand = new DeleteContactCommand()
            {
                Header = FillCommandHelper.GetCommandHeader(tenantId, operationId, operationTags, _actionName),
            };

            // Only a null result is rejected here, so a client returned with number 0 is still
            // used.
            IMandant rcMandant = library.GetMandant(mandantNr, isKanzlei);
            if (rcMandant == null)
            {
                string mandantKanzlei = isKanzlei ? "Kanzlei" : "Mandant";
                throw new ApplicationException($"{mandantKanzlei} Nr. {mandantNr} existiert nicht");
            }
            // mandantName is assigned only after the null check, because the throw above is the
            // only path that leaves it unset.
            mandantName = rcMandant.GetKurzbezeichnung();
            deleteContactCommand.ContactId = FillCommandHelper.GetMandantUuid(rcMandant);
            return deleteContactCommand;
        }
    }
}
