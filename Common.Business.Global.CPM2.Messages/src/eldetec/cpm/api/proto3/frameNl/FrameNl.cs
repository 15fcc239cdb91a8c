/*
 * Protobuf-net contracts for the Dutch block of a frame, mirroring the German block with an
 * on-premise flag, a business year and a calendar year, plus its own date wrapper.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace eldetec.cpm.api.proto3.frameNl
{
  /// <summary>
  /// The Dutch block of a frame (oneof case 5 of Frame).
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class FrameNl : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name = @"missing_in_on_premise")]
    public bool MissingInOnPremise { get; set; }

    /// <summary>
    /// Like field 3, this is null when absent; both may be set, since the contract does not make
    /// them exclusive.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name = @"business_year")]
    public BusinessYearNl BusinessYear { get; set; }

    [global::ProtoBuf.ProtoMember(3, Name = @"calendar_year")]
    public CalendarYearNl CalendarYear { get; set; }
  }

  /// <summary>
  /// The date type of the Dutch contracts, as "yyyy-MM-dd".
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class LocalDate : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Keeps fields this contract does not know and writes them back when the message is serialized
    /// again.
    /// </summary>
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// This type has the same shape as eldetec.cpm.api.proto3.LocalDate, and both write a string at
    /// field 1, but in C# they are separate types and cannot be assigned to each other.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name = @"value")]
    [global::System.ComponentModel.DefaultValue("")]
    public string Value { get; set; } = "";
  }
}
