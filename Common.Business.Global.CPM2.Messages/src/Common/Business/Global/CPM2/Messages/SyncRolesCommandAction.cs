/*
 * Sends a SyncRolesCommand holding the full role list to the practice management domain.
 * ExecuteCore requires a TenantId property. It builds the command through GetSyncRolesCommand
 * while writing it to a temp file, then creates and fills a MessageDescription and uploads the
 * file. Errors are logged and rethrown, and the finally block deletes the temp file.
 */
using Common.Foundation.SDNFileUpload;
using ProtoBuf;
using RConnect.Definitions;
using System;
using System.IO;
using eldetec.cpm.api.proto3;

namespace Common.Business.Global.CPM2.Messages
{
    public class SyncRolesCommandAction : SchedulerAction
    {
        private readonly string _actionName = "SyncRolesCommand";
        protected override string ActionName
        {
            get
            {
                return _actionName;
            }
        }
        protected override void ExecuteCore(IBOLibrary library)
        {
            string filename = string.Empty;
            try
            {
                SendDataOverPortal = true;
                IsCpm2Message = true;

                if (!TryGetProperty(ActionPropertyName.TenantId.ToString(), out ActionProperty apTenantId))
                    throw new ArgumentException($"Das ActionProperty \"{ActionPropertyName.TenantId}\" fehlt!");
                TryGetProperty(ActionPropertyName.OperationId.ToString(), out ActionProperty apOperationId);
                TryGetProperty(ActionPropertyName.OperationTags.ToString(), out ActionProperty apOperationTags);

                // The temp file is created before the command is built. So if collecting the roles
                // fails, a file still exists for the finally block to delete.
                filename = Path.GetTempFileName();
                using (FileStream stream = File.OpenWrite(filename))
                {
                    SyncRolesCommand syncRolesCommand = GetSyncRolesCommand(library, apTenantId, apOperationId, apOperationTags);
                    Serializer.Serialize(stream, syncRolesCommand);
                    stream.Close();
                }
                Foundation.Global.ConnectSDN.MessageDescription msg = CreateMessageDescription(_actionName, "", "PracticeManagementDomain", "sdn.intl.domain.cpm");
                if (msg == null)
                {
                    throw new ApplicationException("Fehler beim Anlegen der MessageDescription!");
                }
                msg.Description = _actionName;
                msg.messageId = FillCommandHelper.GetMessageId(msg.messageId, apOperationId);
                // A false result from UploadFile is turned into an exception, so the catch below
                // logs it as well.
                if (!UploadFile(filename, msg)) { throw new ApplicationException($"Fehler beim Upload der Datei '{filename}' zu DORRINEX OneClick!"); }
            }
            catch (Exception ex)
            {
                LogError("Fehler in SyncRolesCommandAction.ExecuteCore: ", ex);
                throw;
            }
            finally
            {
                if (!string.IsNullOrEmpty(filename) && File.Exists(filename))
                {
                    File.Delete(filename);
                }
            }
        }

        public SyncRolesCommand GetSyncRolesCommand(IBOLibrary library, ActionProperty tenantId, ActionProperty operationId, ActionProperty operationTags)
        {
            SyncRolesCommand syncRolesCommand = new SyncRolesCommand
            {
                Header = FillCommandHelper.GetCommandHeader(tenantId, operationId, operationTags, _actionName)
            };
            // FillRolesList adds the roles into the command's Roles collection, and its out value
            // is discarded.
            FillCommandHelper.FillRolesList(library, syncRolesCommand.Roles, out _);
            return syncRolesCommand;
        }
    }
}
