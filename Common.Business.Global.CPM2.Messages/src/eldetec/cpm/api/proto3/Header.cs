#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace eldetec.cpm.api.proto3
{
  /// <summary>
  /// An id in its string form ("D" format of a Guid). The wire numbers of the contracts in this
  /// file are not taken from the service's schema; they only have to match between writer and reader.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class Uuid : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name = @"value")]
    [global::System.ComponentModel.DefaultValue("")]
    public string Value { get; set; } = "";
  }

  /// <summary>
  /// A date without time and zone, as "yyyy-MM-dd".
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class LocalDate : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name = @"value")]
    [global::System.ComponentModel.DefaultValue("")]
    public string Value { get; set; } = "";
  }

  /// <summary>
  /// A local date and time without zone, as "yyyy-MM-ddTHH:mm:ss".
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class LocalDateTime : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name = @"value")]
    [global::System.ComponentModel.DefaultValue("")]
    public string Value { get; set; } = "";
  }

  [global::ProtoBuf.ProtoContract()]
  public class Url : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name = @"value")]
    [global::System.ComponentModel.DefaultValue("")]
    public string Value { get; set; } = "";
  }

  /// <summary>
  /// Field 1 of every command and request: who sends what for which tenant.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class Header : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name = @"message_id")]
    public Uuid MessageId { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name = @"tenant_id")]
    public Uuid TenantId { get; set; }

    [global::ProtoBuf.ProtoMember(3, Name = @"operation_id")]
    public Uuid OperationId { get; set; }

    [global::ProtoBuf.ProtoMember(4, Name = @"operation_tags")]
    public global::System.Collections.Generic.List<string> OperationTags { get; } = new global::System.Collections.Generic.List<string>();

    [global::ProtoBuf.ProtoMember(5, Name = @"command")]
    [global::System.ComponentModel.DefaultValue("")]
    public string Command { get; set; } = "";

    [global::ProtoBuf.ProtoMember(6, Name = @"created_at")]
    public LocalDateTime CreatedAt { get; set; }
  }
}
