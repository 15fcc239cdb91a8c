#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace eldetec.cpm.api.proto3
{
  /// <summary>
  /// How the on-premise companion presents itself to the service.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class CompanionConfiguration : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// protobuf-net keeps fields it cannot match to a member here. GetExtensionObject creates the
    /// slot only when createIfMissing is true.
    /// </summary>
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// The number in ProtoMember is the field number on the wire. Changing it breaks compatibility
    /// with messages already written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name = @"client_manager")]
    public ClientManager ClientManager { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name = @"companion_app")]
    public CompanionApp CompanionApp { get; set; }

    /// <summary>
    /// Together with the "" initializer, DefaultValue("") makes protobuf-net skip an empty name
    /// when writing and read a missing name back as "" rather than null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name = @"companion_name")]
    [global::System.ComponentModel.DefaultValue("")]
    public string CompanionName { get; set; } = "";

    [global::ProtoBuf.ProtoMember(4, Name = @"help_urls")]
    public HelpUrls HelpUrls { get; set; }
  }

  /// <summary>
  /// Holds two help links for read-only views: one for roles and one for the client team. Either
  /// may be null if not sent.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class HelpUrls : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name = @"read_only_roles")]
    public Url ReadOnlyRoles { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name = @"read_only_client_team")]
    public Url ReadOnlyClientTeam { get; set; }
  }

  /// <summary>
  /// The role that marks the client's main contact in the firm.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class ClientManager : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// Id of the role that marks the client manager.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name = @"id")]
    public Uuid Id { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name = @"name")]
    [global::System.ComponentModel.DefaultValue("")]
    public string Name { get; set; } = "";

    [global::ProtoBuf.ProtoMember(3, Name = @"description")]
    [global::System.ComponentModel.DefaultValue("")]
    public string Description { get; set; } = "";
  }

  /// <summary>
  /// Describes a free field by id, name, value type and usage.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class FreeFieldDefinition : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name = @"id")]
    public Uuid Id { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name = @"name")]
    [global::System.ComponentModel.DefaultValue("")]
    public string Name { get; set; } = "";

    [global::ProtoBuf.ProtoMember(3, Name = @"type")]
    public FreeFieldType Type { get; set; }

    [global::ProtoBuf.ProtoMember(4, Name = @"usage")]
    public Usage Usage { get; set; }
  }

  /// <summary>
  /// States, per service agreement, whether its delivery date may be changed.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class ChangeServiceAgreementDeliveryDateConfiguration : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name = @"service_agreement_id")]
    public Uuid ServiceAgreementId { get; set; }

    /// <summary>
    /// A bool defaults to false, so an absent field reads as not allowed.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name = @"allowed")]
    public bool Allowed { get; set; }
  }
}
