/*
 * Builds a protobuf command that deletes one service agreement with its processes for a client,
 * writes it to a temporary file and uploads it with a message description, deleting the file in
 * every case. ExecuteCore reads and checks the action properties, and
 * GetServiceAgreementWithProcessesDeleteCommand looks up the client and fills the command. The
 * serialization and upload then follow the same steps as the create action.
 */
using System;
using Common.Foundation.SDNFileUpload;
using eldetec.cpm.api.proto3;
using RConnect.Definitions;
using ProtoBuf;
using Common.Foundation.Global.ConnectSDN;
using IOFile = System.IO.File;
using System.IO;

namespace Common.Business.Global.CPM2.Messages
{
  public class ServiceAgreementWithProcessesDeleteAction : SchedulerAction
  {
    private readonly string _actionName = "ServiceAgreementWithProcessesDeleteCommand";
    protected override string ActionName { get { return _actionName; } }

    protected override void ExecuteCore(IBOLibrary library)
    {
      // Stays empty until the temp file is created, so the finally block only deletes a file that
      // this call made.
      var tempFile = String.Empty;
      try
      {
        SendDataOverPortal = true;
        IsCpm2Message = true;

        ActionProperty tenantId;
        if (!TryGetProperty(ActionPropertyName.TenantId.ToString(), out tenantId))
        {
          throw new ArgumentException(String.Format("Das ActionProperty \"{0}\" fehlt.", ActionPropertyName.TenantId));
        }

        ActionProperty mandantId;
        if (!TryGetProperty(ActionPropertyName.MandantId.ToString(), out mandantId))
        {
          throw new ArgumentException(String.Format("Das ActionProperty \"{0}\" fehlt.", ActionPropertyName.MandantId));
        }

        uint mandantNr;
        // The client number must parse as an unsigned 32-bit integer: "7" passes, while "-7" or an
        // empty value throws.
        if (!UInt32.TryParse(mandantId.Value, out mandantNr))
        {
          throw new ArithmeticException("Fehler bei der Konvertierung von \"" + mandantId.Value + "\" zu einer Zahl.");
        }

        ActionProperty serviceAgreementId;
        // ServiceAgreementId and MandantOrgId are required too; their raw string values become the
        // ids in the command.
        if (!TryGetProperty(ActionPropertyName.ServiceAgreementId.ToString(), out serviceAgreementId))
        {
          throw new ArgumentException(String.Format("Das ActionProperty \"{0}\" fehlt.", ActionPropertyName.ServiceAgreementId));
        }

        ActionProperty mandantOrgId;
        if (!TryGetProperty(ActionPropertyName.MandantOrgId.ToString(), out mandantOrgId))
        {
          throw new ArgumentException(String.Format("Das ActionProperty \"{0}\" fehlt.", ActionPropertyName.MandantOrgId));
        }

        ActionProperty operationId;
        // OperationId and OperationTags may be missing; whatever the lookups return is passed on.
        TryGetProperty(ActionPropertyName.OperationId.ToString(), out operationId);

        ActionProperty operationTags;
        TryGetProperty(ActionPropertyName.OperationTags.ToString(), out operationTags);

        // Befehl füllen.
        string mandantName;
        var command = GetServiceAgreementWithProcessesDeleteCommand(library, tenantId, operationId, operationTags, mandantNr, mandantOrgId.Value, serviceAgreementId.Value, out mandantName);
        if (command == null) { return; }

        tempFile = Path.GetTempFileName();

        using (var stream = IOFile.OpenWrite(tempFile))
        {
          Serializer.Serialize(stream, command);
          stream.Close();
        }

        var messageDescription = CreateMessageDescription(_actionName, "", "PracticeManagementDomain", "sdn.intl.domain.cpm");
        if (messageDescription == null)
        {
          throw new ApplicationException("Fehler beim Anlegen der MessageDescription.");
        }

        // The description is the command name followed by the client's short designation.
        messageDescription.Description = _actionName + " " + mandantName;
        messageDescription.ClientNo = mandantNr;
        messageDescription.messageId = FillCommandHelper.GetMessageId(messageDescription.messageId, operationId);

        // An upload reported as failed becomes an exception, and the temp file is still removed.
        if (!UploadFile(tempFile, messageDescription))
        {
          throw new ApplicationException("Fehler beim Upload der Datei '" + tempFile + "' zu DORRINEX Online.", Exception);
        }
      }
      finally
      {
        if (!String.IsNullOrEmpty(tempFile) && IOFile.Exists(tempFile))
        {
          IOFile.Delete(tempFile);
        }
      }
    }

    /// <summary>
    /// Fills the header from tenant and operation data, then looks up the client only to check that
    /// it exists and to get its short name; an unknown client number throws.
    /// </summary>
    public eldetec.cpm.api.proto3.ServiceAgreementWithProcessesDeleteCommand GetServiceAgreementWithProcessesDeleteCommand(IBOLibrary library, ActionProperty tenantId, ActionProperty operationId, ActionProperty operationTags, uint mandantNr, string mandantOrgId, string serviceAgreementId, out string mandantName)
    {
      mandantName = "";
      var command = new ServiceAgreementWithProcessesDeleteCommand
      {
        Header = FillCommandHelper.GetCommandHeader(tenantId, operationId, operationTags, _actionName)
      };

      var rcMandant = library.GetMandant(mandantNr, false);
      if (rcMandant == null)
      {
        throw new ApplicationException($"Mandant Nr. {mandantNr} existiert nicht");
      }
      mandantName = rcMandant.GetKurzbezeichnung();

      // The organization id goes into ClientId, and both ids are wrapped as Uuid values without
      // checking their format.
      command.ServiceAgreementDelete = new ServiceAgreementDelete
      {
        ClientId = new Uuid { Value = mandantOrgId },
        ServiceAgreementId = new Uuid { Value = serviceAgreementId },
      };

      return command;
    }
  }
}
