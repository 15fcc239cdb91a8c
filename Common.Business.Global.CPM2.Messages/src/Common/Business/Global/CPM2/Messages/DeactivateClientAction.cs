/*
 * Builds a DeactivateClientCommand for one client number, writes it with protobuf to a temp file
 * and uploads it with a message description. The finally block deletes the temp file whether the
 * upload succeeds or throws. Unlike the full sync, only a single number is accepted, with no
 * ranges or lists.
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
    public class DeactivateClientAction : SchedulerAction
    {
        /// <summary>
        /// Defaults to true and is copied into every command that GetDeactivateClientCommand
        /// builds.
        /// </summary>
        public bool SuppressMissingIdError { get; set; } = true;

        readonly string _actionName = "DeactivateClientCommand";

        protected override string ActionName
        {
            get { return _actionName; }
        }

        protected override void ExecuteCore(IBOLibrary library)
        {
            string tempFileName = string.Empty;
            try
            {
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
                // Only Value is parsed, so a range such as "3-5" or a list property fails and
                // throws ArithmeticException.
                if (!uint.TryParse(mandantId.Value, out mandantNr))
                {
                    throw new ArithmeticException("Fehler bei der Konvertierung von \"" + mandantId.Value + "\" zu einer Zahl.");
                }

                bool isKanzlei = false;
                ActionProperty kanzleiPropertyValue;
                if (base.TryGetProperty(ActionPropertyName.IsKanzlei.ToString(), out kanzleiPropertyValue))
                {
                    // Only the exact value "1" selects the other lookup kind.
                    isKanzlei = kanzleiPropertyValue.Value == "1";
                }

                ActionProperty operationId;
                base.TryGetProperty(ActionPropertyName.OperationId.ToString(), out operationId);

                ActionProperty operationTags;
                base.TryGetProperty(ActionPropertyName.OperationTags.ToString(), out operationTags);

                string mandantName;
                // The out name becomes part of the message description.
                DeactivateClientCommand clientCommand = GetDeactivateClientCommand(library, tenantId, operationId, operationTags, mandantNr, isKanzlei, out mandantName);

                // The temp file is created only after the command is built, so a lookup failure
                // leaves nothing to delete.
                tempFileName = Path.GetTempFileName();

                using (FileStream stream = File.OpenWrite(tempFileName))
                {
                    Serializer.Serialize(stream, clientCommand);
                    stream.Close();
                }

                // CPM-Meldung anlegen
                MessageDescription msg = base.CreateMessageDescription(_actionName, "", "PracticeManagementDomain", "sdn.intl.domain.cpm");
                if (msg == null)
                    throw new ApplicationException("Fehler beim Anlegen der MessageDescription.");

                msg.Description = _actionName + " " + mandantName;
                msg.messageId = FillCommandHelper.GetMessageId(msg.messageId, operationId);

                // Nachricht zu diesem Mandant hochladen
                if (!base.UploadFile(tempFileName, msg))
                    throw new ApplicationException("Fehler beim Upload der Datei '" + tempFileName + "' zu DORRINEX Online.", base.Exception);
            }
            catch (Exception ex)
            {
                LogError("Fehler in DeactivateClientAction.ExecuteCore: ", ex);
                throw;
            }
            finally
            {
                if (!string.IsNullOrEmpty(tempFileName) && File.Exists(tempFileName))
                    File.Delete(tempFileName);
            }
        }

        /// <summary>
        /// Throws when the lookup returns null. Otherwise it sets the client id from the helper's
        /// UUID for that client and returns the client's short name.
        /// </summary>
        public DeactivateClientCommand GetDeactivateClientCommand(IBOLibrary library, ActionProperty tenantId, ActionProperty operationId,
            ActionProperty operationTags, uint mandantNr, bool isKanzlei, out string mandantName)
        {
            var clientCommand = new DeactivateClientCommand()
            {
                Header = FillCommandHelper.GetCommandHeader(tenantId, operationId, operationTags, _actionName),
                suppressMissingIdError = SuppressMissingIdError,
            };

            IMandant rcMandant = library.GetMandant(mandantNr, isKanzlei);
            if (rcMandant == null)
            {
                string mandantKanzlei = isKanzlei ? "Kanzlei" : "Mandant";
                throw new ApplicationException($"{mandantKanzlei} Nr. {mandantNr} existiert nicht");
            }
            mandantName = rcMandant.GetKurzbezeichnung();
            clientCommand.ClientId = FillCommandHelper.GetMandantUuid(rcMandant);
            return clientCommand;
        }
    }
}
