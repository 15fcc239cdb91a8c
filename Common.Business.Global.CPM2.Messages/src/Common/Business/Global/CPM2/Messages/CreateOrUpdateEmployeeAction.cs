/*
 * Builds a protobuf CreateOrUpdateEmployeeCommand for one employee and uploads it as a message.
 * ExecuteCore checks and parses the action properties, then hands them to
 * GetCreateOrUpdateEmployeeCommand, which finds the employee record and fills the command's header
 * and employee data. The command is serialized to a temp file. A MessageDescription for the
 * practice management domain is created and given a description and message id, and the file is
 * uploaded. The finally block deletes the temp file whether the upload succeeds or throws.
 */
using Common.Foundation.SDNFileUpload;
using ProtoBuf;
using RConnect.Definitions;
using System;
using System.IO;
using eldetec.cpm.api.proto3;

namespace Common.Business.Global.CPM2.Messages
{
    public class CreateOrUpdateEmployeeAction : SchedulerAction
    {
        /// <summary>
        /// One value serves as ActionName, as the command name in the header, as the message name
        /// and as the prefix of the message description.
        /// </summary>
        private readonly string _actionName = "CreateOrUpdateEmployeeCommand";
        protected override string ActionName
        {
            get
            {
                return _actionName;
            }
        }
        protected override void ExecuteCore(IBOLibrary library)
        {
            // Stays empty until a temp file exists, so the finally block deletes only a file this
            // call created. An early throw or return leaves nothing to delete.
            string filename = string.Empty;
            try
            {
                // Both flags are set before any property check, so they are already set even when
                // a check below throws.
                SendDataOverPortal = true;
                IsCpm2Message = true;

                if (!TryGetProperty(ActionPropertyName.TenantId.ToString(), out ActionProperty apTenantId))
                    throw new ArgumentException($"Das ActionProperty \"{ActionPropertyName.TenantId}\" fehlt!");
                // KanzleiId and MitarbeiterId are required even when DorrinexUser will be used for
                // the lookup.
                if (!TryGetProperty(ActionPropertyName.KanzleiId.ToString(), out ActionProperty apKanzleiId))
                    throw new ArgumentException($"Das ActionProperty {ActionPropertyName.KanzleiId} fehlt!");
                if (!TryGetProperty(ActionPropertyName.MitarbeiterId.ToString(), out ActionProperty apMitarbeiterId))
                    throw new ArgumentException($"Das ActionProperty {ActionPropertyName.MitarbeiterId} fehlt!");
                // uint.TryParse fails on empty text, negatives and values above uint.MaxValue,
                // such as "-1" or "4294967296". Each of these becomes an ArithmeticException.
                if (!uint.TryParse(apKanzleiId.Value, out uint kanzleiNr))
                    throw new ArithmeticException($"Fehler bei der Konvertierung von \"{apKanzleiId.Value}\" zu einer Zahl");
                if (!uint.TryParse(apMitarbeiterId.Value, out uint mitarbeiterNr))
                    throw new ArithmeticException($"Fehler bei der Konvertierung von \"{apMitarbeiterId.Value}\" zu einer Zahl");
                // These optional properties may stay null and are passed on as they are. A null
                // DorrinexUser makes the lookup use the numeric ids.
                TryGetProperty(ActionPropertyName.OperationId.ToString(), out ActionProperty apOperationId);
                TryGetProperty(ActionPropertyName.OperationTags.ToString(), out ActionProperty apOperationTags);
                TryGetProperty(ActionPropertyName.DorrinexUser.ToString(), out ActionProperty apDorrinexUserName);

                CreateOrUpdateEmployeeCommand cmd = GetCreateOrUpdateEmployeeCommand(library, apTenantId, apOperationId, apOperationTags, apDorrinexUserName, kanzleiNr, mitarbeiterNr, out string mitarbeiterNachname, out string mitKurzname);
                // Employee is null here only if GetCpmEmployee returned null. In that case nothing
                // is written or uploaded, and the action ends without error.
                if (cmd.Employee == null)
                    return;

                filename = Path.GetTempFileName();
                using (FileStream stream = File.OpenWrite(filename))
                {
                    // protobuf-net writes the command as binary protobuf, and the file holds only
                    // this one message.
                    Serializer.Serialize(stream, cmd);
                    stream.Close();
                }

                Foundation.Global.ConnectSDN.MessageDescription msg = CreateMessageDescription(_actionName, "", "PracticeManagementDomain", "sdn.intl.domain.cpm");
                if (msg == null)
                    throw new ApplicationException("Fehler beim Anlegen der MessageDescription.");
                // The description joins the action name and the employee's short name with a
                // space, so a short name "ABC" gives "CreateOrUpdateEmployeeCommand ABC".
                msg.Description = $"{_actionName} {mitKurzname}";
                // GetMessageId receives the generated id and the OperationId property, which may
                // be null. Its result replaces the message id.
                msg.messageId = FillCommandHelper.GetMessageId(msg.messageId, apOperationId);
                if (!UploadFile(filename, msg))
                    throw new ApplicationException($"Fehler beim Upload der Datei '{filename}' zu DORRINEX Online.");
                
                return;
            }
            catch (Exception ex)
            {
                // The exception is logged and rethrown with a bare throw, so the caller still gets
                // the original exception and its stack trace.
                LogError("Fehler in CreateOrUpdateEmployeeAction.ExecuteCore: ", ex);
                throw;
            }
            finally
            {
                // The File.Exists check means no delete is tried when the file is already gone.
                if (!string.IsNullOrEmpty(filename) && File.Exists(filename))
                {
                    File.Delete(filename);
                }
            }
        }

        /// <summary>
        /// A non-empty DorrinexUser takes priority over the numeric ids. A lookup that finds nobody
        /// throws instead of returning an empty command.
        /// </summary>
        public CreateOrUpdateEmployeeCommand GetCreateOrUpdateEmployeeCommand(IBOLibrary library, ActionProperty tenantId, ActionProperty operationId, ActionProperty operationTags, ActionProperty dorrinexUser, uint kanzleiNr, uint mitarbeiterNr, out string mitarbeiterNachname, out string mitKurzname)
        {
            // The header is built from the raw properties before the lookup. If the lookup throws,
            // the partly filled command is discarded.
            CreateOrUpdateEmployeeCommand cmd = new CreateOrUpdateEmployeeCommand
            {
                Header = FillCommandHelper.GetCommandHeader(tenantId, operationId, operationTags, _actionName)
            };

            // Each branch below either assigns a non-null mitarbeiter or throws, so the code after
            // the branches never sees null.
            IMitarbeiter mitarbeiter;
            // An DorrinexUser property with an empty value is treated as absent.
            if (dorrinexUser != null && dorrinexUser.Value.Length > 0)
            {
                // Through the null-conditional, an unknown user name ends at the null check below
                // instead of throwing a NullReferenceException.
                mitarbeiter = library.GetUser(dorrinexUser.Value)?.GetMitarbeiter();
                if (mitarbeiter == null)
                    throw new ApplicationException($"Keine Daten zu DorrinexUser {dorrinexUser.Value} geladen");
            }
            else
            {
                // This branch runs when DorrinexUser is missing or empty. The parsed office and
                // employee numbers select the record.
                mitarbeiter = library.GetMitarbeiterOrAspMandantUser(kanzleiNr, mitarbeiterNr);
                if (mitarbeiter == null)
                    throw new ApplicationException($"Keine Daten zu Mitarbeiter Nr. {mitarbeiterNr} gefunden.");
            }

            mitKurzname = mitarbeiter.Kurzbezeichnung;
            mitarbeiterNachname = mitarbeiter.Nachname;
            // An empty or null surname falls back to the short name. For example, Nachname "" with
            // Kurzbezeichnung "ABC" gives "ABC" for both outputs.
            if (string.IsNullOrEmpty(mitarbeiterNachname))
                mitarbeiterNachname = mitKurzname;

            cmd.Employee = FillCpmEmployee.GetCpmEmployee(mitarbeiter, false, library);
            return cmd;
        }
    }
}
