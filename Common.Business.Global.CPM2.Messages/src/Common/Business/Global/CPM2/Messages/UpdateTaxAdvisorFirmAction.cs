/*
 * Builds an update command for one tax advisor firm from the scheduler action's properties. It
 * serializes the command with protobuf into a temporary file and uploads that file as a portal
 * message. ExecuteCore checks the required tenant and firm properties, then
 * GetUpdateTaxAdvisorFirmCommand fills the header, looks up the firm and returns its name for the
 * message description. The temporary file lives only for the run of ExecuteCore and is deleted in
 * its finally block.
 */
namespace Common.Business.Global.CPM2.Messages
{
  using Common.Foundation.SDNFileUpload;
  using Common.Foundation.Global.ConnectSDN;
  using ProtoBuf;
  using RConnect.Definitions;
  using System;
  using System.IO;
  using System.Linq;
  using eldetec.cpm.api.proto3;

  /// <summary>
  /// Aktualisiert die Daten einer TaxAdvisorFirm
  /// </summary>
  public class UpdateTaxAdvisorFirmAction : SchedulerAction
  {
    #region Fields

    /// <summary>
    /// The same text serves as ActionName, as the name passed into the command header and the
    /// message description, and as the start of the description text.
    /// </summary>
    private readonly string _actionName = "UpdateTaxAdvisorFirmCommand";

    #endregion

    #region Properties

    protected override string ActionName => _actionName;

    #endregion

    #region Methoden

    protected override void ExecuteCore(IBOLibrary library)
    {
      // Starts empty so the finally block can tell whether a temporary file was created; a failure
      // before GetTempFileName leaves nothing to delete.
      string filePath = string.Empty;

      try
      {
        this.SendDataOverPortal = true;
        this.IsCpm2Message = true;

        // Pflichtfelder
        ActionProperty apTenantId;
        if (!this.TryGetProperty(ActionPropertyName.TenantId.ToString(), out apTenantId))
        {
          throw new ArgumentException(string.Format("Das ActionProperty \"{0}\" fehlt!", ActionPropertyName.TenantId));
        }

        ActionProperty apKanzleiId;
        if (!this.TryGetProperty(ActionPropertyName.KanzleiId.ToString(), out apKanzleiId))
        {
          throw new ArgumentException(string.Format("Das ActionProperty {0} fehlt!", ActionPropertyName.KanzleiId));
        }

        uint kanzleiId;
        // With default styles, "42" and " 42 " parse, but "-1", "4.2", "4294967296" and a null
        // value fail and end in the exception below.
        if (!uint.TryParse(apKanzleiId.Value, out kanzleiId))
        {
          throw new ArithmeticException("Fehler bei der Konvertierung von \"" + apKanzleiId.Value + "\" zu einer Zahl");
        }

        // Optionale Felder
        ActionProperty apOperationId;
        // The results of these two lookups are not checked; whatever the out values hold goes on
        // to the header and message id helpers.
        this.TryGetProperty(ActionPropertyName.OperationId.ToString(), out apOperationId);

        ActionProperty apOperationTags;
        this.TryGetProperty(ActionPropertyName.OperationTags.ToString(), out apOperationTags);

        var updateTaxAdvisorFirmCommand = GetUpdateTaxAdvisorFirmCommand(library, apTenantId, apOperationId, apOperationTags, kanzleiId, out string kanzleiName);

        // GetTempFileName creates an empty file, so OpenWrite writes from offset zero with no
        // leftover bytes after the message.
        filePath = System.IO.Path.GetTempFileName();
        using (var file = System.IO.File.OpenWrite(filePath))
        {
          Serializer.Serialize(file, updateTaxAdvisorFirmCommand);
          file.Close();
        }

        var msg = CreateMessageDescription(_actionName, string.Empty, "PracticeManagementDomain", "sdn.intl.domain.cpm");
        if (msg == null)
          throw new ApplicationException("Fehler beim Anlegen der MessageDescription!");

        msg.Description = _actionName + " " + kanzleiName;
        msg.messageId = FillCommandHelper.GetMessageId(msg.messageId, apOperationId);
        if (!this.UploadFile(filePath, msg))
          throw new ApplicationException("Fehler beim Upload der Datei '" + filePath + "' zu DORRINEX OneClick!");
      }
      catch (Exception ex)
      {
        // Logs with the class and method name, then rethrows with the original stack, so the
        // caller still sees the failure after the temporary file is removed.
        LogError("Fehler in " + nameof(UpdateTaxAdvisorFirmAction) + string.Concat(".", nameof(ExecuteCore), ": "), ex);
        throw;
      }
      finally
      {
        if (!string.IsNullOrEmpty(filePath) && System.IO.File.Exists(filePath))
          System.IO.File.Delete(filePath);
      }
    }

    public UpdateTaxAdvisorFirmCommand GetUpdateTaxAdvisorFirmCommand(
      IBOLibrary library,
      ActionProperty tenantId,
      ActionProperty operationId,
      ActionProperty operationTags,
      uint kanzleiNr,
      out string kanzleiName)
    {
      UpdateTaxAdvisorFirmCommand updateTaxAdvisorFirmCommand = new UpdateTaxAdvisorFirmCommand()
      {
        Header = FillCommandHelper.GetCommandHeader(tenantId, operationId, operationTags, _actionName)
      };

      uint? kanzleiNrGefunden;
      updateTaxAdvisorFirmCommand.TaxAdvisorFirm = FillCpmTaxAdvisorFirm.GetTaxAdvisorFirm(library, kanzleiNr, out kanzleiNrGefunden, out kanzleiName);

      // A missing firm number is the only "firm not found" signal, checked after the lookup.
      if (!kanzleiNrGefunden.HasValue)
        throw new ApplicationException(string.Format("Kanzlei Nr. {0} existiert nicht", kanzleiNr));

      // Uses the name on the returned firm when the lookup gave none; this is reached only after
      // the firm number was found.
      if (string.IsNullOrEmpty(kanzleiName))
        kanzleiName = updateTaxAdvisorFirmCommand.TaxAdvisorFirm.Name;

      return updateTaxAdvisorFirmCommand;
    }

    #endregion
  }

  /// <summary>
  /// Members become property keys through ToString(), so the member name is the key text and
  /// renaming one changes which property is read.
  /// </summary>
  internal enum ActionPropertyName
  {
    TenantId,
    MandantId,
    OperationId,
    KanzleiId,
    MitarbeiterId,
    OperationTags,
    ServiceAgreementId,
    MandantOrgId,
    VorgangsId,
    EndeDatum,
    LicenseId,
    LicenseValue,
    FileNames,
    IsKanzlei,
    BusinessUnitGuid,
    BusinessUnitGroupGuid,
    ProcessStartDate,
    CompanionInfo,
    DorrinexUser,
    SendClientAccessList,
    SendAllObjects,
  }

  internal enum Kontoart
  {
    Unternehmen,
    Privat,
    Alle,
  }
}
