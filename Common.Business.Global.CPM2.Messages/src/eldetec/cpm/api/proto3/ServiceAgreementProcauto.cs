/*
 * Defines the command messages for service agreements and their processes. They cover creating an
 * agreement from a template with a list of processes to start, starting one process or the next
 * one in a chain, stopping, deleting or restarting a process, and deactivating or deleting an
 * agreement. Each is a flat protobuf-net contract of Uuids, dates, strings and flags with no
 * behavior, and nothing here validates ids or dates. Six of the eight top-level messages put the
 * service agreement Uuid at tag 1. StartNextProcess puts it at tag 2, StartProcess at tag 7, and
 * the nested ProcessStart has none of its own.
 */
namespace eldetec.cpm.api.proto3
{
  [global::ProtoBuf.ProtoContract()]
  public class ServiceAgreementFromTemplate : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// default(Uuid) is null, because Uuid is a reference type. The other Uuid fields in this class
    /// use a literal null, which is the same value.
    /// </summary>
    private eldetec.cpm.api.proto3.Uuid _serviceAgreementId = default(eldetec.cpm.api.proto3.Uuid);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"service_agreement_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.Uuid ServiceAgreementId
    {
      get { return _serviceAgreementId; }
      set { _serviceAgreementId = value; }
    }
    private eldetec.cpm.api.proto3.Uuid _clientId = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"client_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.Uuid ClientId
    {
      get { return _clientId; }
      set { _clientId = value; }
    }
    /// <summary>
    /// Null when field 3 is absent, so a decoded message may carry process starts without a
    /// template id. Nothing here rejects that case.
    /// </summary>
    private eldetec.cpm.api.proto3.Uuid _templateId = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"template_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.Uuid TemplateId
    {
      get { return _templateId; }
      set { _templateId = value; }
    }
    /// <summary>
    /// The element type is the nested ProcessStart, referred to by its full name. Decoding appends
    /// one entry per field 4 occurrence in wire order, and a message with no processes to start
    /// leaves the list empty.
    /// </summary>
    private readonly global::System.Collections.Generic.List<eldetec.cpm.api.proto3.ServiceAgreementFromTemplate.ProcessStart> _processStarts = new global::System.Collections.Generic.List<eldetec.cpm.api.proto3.ServiceAgreementFromTemplate.ProcessStart>();
    [global::ProtoBuf.ProtoMember(4, Name=@"process_starts", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<eldetec.cpm.api.proto3.ServiceAgreementFromTemplate.ProcessStart> ProcessStarts
    {
      get { return _processStarts; }
    }

    private eldetec.cpm.api.proto3.Uuid _business_unit_id = null;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"business_unit_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.Uuid BusinessUnitId
    {
      get { return _business_unit_id; }
      set { _business_unit_id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Unknown fields of this message are kept here. Unknown fields inside a ProcessStart entry go
    /// to that entry's own extension store.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  
    /// <summary>
    /// One process to start within the agreement, made of a process Uuid, its name, three dates and
    /// a flag. The tags do not follow declaration order: ProcessName is tag 5 though it is declared
    /// second, the three dates are tags 2 to 4, and CloseAfterLastProcess is tag 6.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class ProcessStart : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// Since default(Uuid) is null, an entry decoded without field 1 has no process id.
      /// </summary>
      private eldetec.cpm.api.proto3.Uuid _processId = default(eldetec.cpm.api.proto3.Uuid);
      [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"process_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public eldetec.cpm.api.proto3.Uuid ProcessId
      {
        get { return _processId; }
        set { _processId = value; }
      }
      /// <summary>
      /// Declared second but given tag 5. An empty name is not written because it equals the
      /// DefaultValue, so an empty name cannot be told apart from a missing one.
      /// </summary>
      private string _process_name = "";
      [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"process_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string ProcessName
      {
        get { return _process_name; }
        set { _process_name = value; }
      }
      private eldetec.cpm.api.proto3.LocalDate _startDate = null;
      /// <summary>
      /// No Name is given, so protobuf-net uses the member name startDate as the field name, and
      /// the same holds for tags 3 and 4. Only the tag numbers affect the binary form.
      /// </summary>
      [global::ProtoBuf.ProtoMember(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
      public eldetec.cpm.api.proto3.LocalDate startDate
      {
        get { return _startDate; }
        set { _startDate = value; }
      }
      private eldetec.cpm.api.proto3.LocalDate _firmDeliveryDate = null;
      /// <summary>
      /// firmDeliveryDate and clientDeliveryDate are two separate dates. Nothing here relates them
      /// to startDate or to each other, and each stays null when its field is absent.
      /// </summary>
      [global::ProtoBuf.ProtoMember(3, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
      public eldetec.cpm.api.proto3.LocalDate firmDeliveryDate
      {
        get { return _firmDeliveryDate; }
        set { _firmDeliveryDate = value; }
      }
      private eldetec.cpm.api.proto3.LocalDate _clientDeliveryDate = null;
      [global::ProtoBuf.ProtoMember(4, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
      public eldetec.cpm.api.proto3.LocalDate clientDeliveryDate
      {
        get { return _clientDeliveryDate; }
        set { _clientDeliveryDate = value; }
      }
      /// <summary>
      /// False both for a new instance and for a decoded entry without field 6.
      /// </summary>
      private bool _closeAfterLastProcess = default(bool);
      [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"close_after_last_process", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public bool CloseAfterLastProcess
      {
        get { return _closeAfterLastProcess; }
        set { _closeAfterLastProcess = value; }
      }
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
  
  /// <summary>
  /// Starts one process from a process template. ProcessTemplateId is the only field initialized
  /// with default(Uuid) while the rest use null, and both give null. The agreement appears twice,
  /// as ServiceAgreementId at tag 7 and ServiceAgreementTemplateId at tag 8, and either may be
  /// null.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class StartProcess : global::ProtoBuf.IExtensible
  {
    private eldetec.cpm.api.proto3.Uuid _processTemplateId = default(eldetec.cpm.api.proto3.Uuid);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"process_template_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.Uuid ProcessTemplateId
    {
      get { return _processTemplateId; }
      set { _processTemplateId = value; }
    }
    /// <summary>
    /// PeriodId, FrameId and ClientId are each optional: they are null by default and stay null
    /// when their field is absent.
    /// </summary>
    private eldetec.cpm.api.proto3.Uuid _periodId = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"period_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.Uuid PeriodId
    {
      get { return _periodId; }
      set { _periodId = value; }
    }
    private eldetec.cpm.api.proto3.Uuid _frameId = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"frame_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.Uuid FrameId
    {
      get { return _frameId; }
      set { _frameId = value; }
    }
    private eldetec.cpm.api.proto3.Uuid _clientId = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"client_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.Uuid ClientId
    {
      get { return _clientId; }
      set { _clientId = value; }
    }
    /// <summary>
    /// A LocalDate, so it holds a date with no time of day. It is null when field 5 is absent.
    /// </summary>
    private eldetec.cpm.api.proto3.LocalDate _processValidFrom = null;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"process_valid_from", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.LocalDate ProcessValidFrom
    {
      get { return _processValidFrom; }
      set { _processValidFrom = value; }
    }
    /// <summary>
    /// Empty by default. With DefaultValue("") an empty name is not written, so a receiver sees an
    /// empty name and a missing one the same way.
    /// </summary>
    private string _instance_name = "";
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"instance_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string InstanceName
    {
      get { return _instance_name; }
      set { _instance_name = value; }
    }
    /// <summary>
    /// Tag 7 here, while most messages in this file put the agreement id at tag 1. Tags are scoped
    /// to each message, so this causes no clash.
    /// </summary>
    private eldetec.cpm.api.proto3.Uuid _serviceAgreementId = null;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"service_agreement_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.Uuid ServiceAgreementId
    {
      get { return _serviceAgreementId; }
      set { _serviceAgreementId = value; }
    }
    private eldetec.cpm.api.proto3.Uuid _service_agreement_template_id = null;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"service_agreement_template_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.Uuid ServiceAgreementTemplateId
    {
      get { return _service_agreement_template_id; }
      set { _service_agreement_template_id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  /// <summary>
  /// Advances a process chain within a service agreement. Both ids default to null, and nothing
  /// here requires either one to be set.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class StartNextProcess : global::ProtoBuf.IExtensible
  {
    private eldetec.cpm.api.proto3.Uuid _processChainId = default(eldetec.cpm.api.proto3.Uuid);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"process_chain_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.Uuid ProcessChainId
    {
      get { return _processChainId; }
      set { _processChainId = value; }
    }
    private eldetec.cpm.api.proto3.Uuid _serviceAgreementId = default(eldetec.cpm.api.proto3.Uuid);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"service_agreement_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.Uuid ServiceAgreementId
    {
      get { return _serviceAgreementId; }
      set { _serviceAgreementId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  /// <summary>
  /// Names a process by its master Uuid within a service agreement, plus the date the stop takes
  /// effect. EffectiveDate is null when field 3 is absent.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class StopProcess : global::ProtoBuf.IExtensible
  {
    private eldetec.cpm.api.proto3.Uuid _service_agreement_id = default(eldetec.cpm.api.proto3.Uuid);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"service_agreement_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.Uuid ServiceAgreementId
    {
      get { return _service_agreement_id; }
      set { _service_agreement_id = value; }
    }
    private eldetec.cpm.api.proto3.Uuid _process_master_id = default(eldetec.cpm.api.proto3.Uuid);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"process_master_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.Uuid ProcessMasterId
    {
      get { return _process_master_id; }
      set { _process_master_id = value; }
    }
    private eldetec.cpm.api.proto3.LocalDate _effective_date = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"effective_date", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.LocalDate EffectiveDate
    {
      get { return _effective_date; }
      set { _effective_date = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  /// <summary>
  /// Has the same fields at tags 1 and 2 as StopProcess, but no effective date. So a StopProcess
  /// without field 3 encodes to the same bytes as a DeleteProcess with equal ids, and only the
  /// message type chosen on decoding tells them apart.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class DeleteProcess : global::ProtoBuf.IExtensible
  {
    private eldetec.cpm.api.proto3.Uuid _service_agreement_id = default(eldetec.cpm.api.proto3.Uuid);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"service_agreement_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.Uuid ServiceAgreementId
    {
      get { return _service_agreement_id; }
      set { _service_agreement_id = value; }
    }
    private eldetec.cpm.api.proto3.Uuid _process_master_id = default(eldetec.cpm.api.proto3.Uuid);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"process_master_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.Uuid ProcessMasterId
    {
      get { return _process_master_id; }
      set { _process_master_id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  /// <summary>
  /// Identifies an agreement and its client by Uuid. Its tags and field types match
  /// ServiceAgreementDelete exactly, so equal values encode identically and only the message type
  /// distinguishes the two.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class ServiceAgreementDeactivate : global::ProtoBuf.IExtensible
  {
    private eldetec.cpm.api.proto3.Uuid _serviceAgreementId = default(eldetec.cpm.api.proto3.Uuid);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"service_agreement_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.Uuid ServiceAgreementId
    {
      get { return _serviceAgreementId; }
      set { _serviceAgreementId = value; }
    }
    private eldetec.cpm.api.proto3.Uuid _clientId = default(eldetec.cpm.api.proto3.Uuid);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"client_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.Uuid ClientId
    {
      get { return _clientId; }
      set { _clientId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  
  /// <summary>
  /// Unlike StopProcess and DeleteProcess, this names the process by ProcessId rather than by a
  /// process master id. It carries the restart date at tag 3.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class RestartProcess : global::ProtoBuf.IExtensible
  {
    private eldetec.cpm.api.proto3.Uuid _service_agreement_id = default(eldetec.cpm.api.proto3.Uuid);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"service_agreement_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.Uuid ServiceAgreementId
    {
      get { return _service_agreement_id; }
      set { _service_agreement_id = value; }
    }
    private eldetec.cpm.api.proto3.Uuid _process_id = default(eldetec.cpm.api.proto3.Uuid);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"process_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.Uuid ProcessId
    {
      get { return _process_id; }
      set { _process_id = value; }
    }
    /// <summary>
    /// default(LocalDate) is null, the same value that LocalDate fields elsewhere get from a
    /// literal null.
    /// </summary>
    private eldetec.cpm.api.proto3.LocalDate _restart_date = default(eldetec.cpm.api.proto3.LocalDate);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"restart_date", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.LocalDate RestartDate
    {
      get { return _restart_date; }
      set { _restart_date = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  /// <summary>
  /// Carries the same agreement and client Uuids, at the same tags, as ServiceAgreementDeactivate.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class ServiceAgreementDelete : global::ProtoBuf.IExtensible
  {
    private eldetec.cpm.api.proto3.Uuid _serviceAgreementId = default(eldetec.cpm.api.proto3.Uuid);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"service_agreement_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.Uuid ServiceAgreementId
    {
      get { return _serviceAgreementId; }
      set { _serviceAgreementId = value; }
    }
    private eldetec.cpm.api.proto3.Uuid _clientId = default(eldetec.cpm.api.proto3.Uuid);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"client_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.Uuid ClientId
    {
      get { return _clientId; }
      set { _clientId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}
