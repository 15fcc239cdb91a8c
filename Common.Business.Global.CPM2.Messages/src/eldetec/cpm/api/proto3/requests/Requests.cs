/*
 * Protobuf-net request contracts that all carry the shared Header at field 1. A full sync names
 * the parts of the master data it wants. The client and employee requests list the ids they ask
 * for, each wrapped in SyncRequestData. The anti-money-laundering request lists bare Uuid values
 * instead, so its id is one nesting level shallower on the wire.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace eldetec.cpm.api.proto3.requests
{
  /// <summary>
  /// The parts of the master data a full sync can be limited to.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public enum SyncSubset
  {
    /// <summary>
    /// TaxAdvisorFirm is the zero value; in the repeated Subsets field every element is written, so
    /// a 0 in the list still survives the round trip.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name = @"tax_advisor_firm")]
    TaxAdvisorFirm = 0,
    [global::ProtoBuf.ProtoEnum(Name = @"clients")]
    Clients = 1,
    [global::ProtoBuf.ProtoEnum(Name = @"employees")]
    Employees = 2,
    [global::ProtoBuf.ProtoEnum(Name = @"roles")]
    Roles = 3,
    [global::ProtoBuf.ProtoEnum(Name = @"business_units")]
    BusinessUnits = 4,
  }

  /// <summary>
  /// Asks for a full sync; no subsets means everything.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class FullSyncRequest : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name = @"header")]
    public eldetec.cpm.api.proto3.Header Header { get; set; }

    /// <summary>
    /// An empty list asks for everything, so asking for no subset at all is not possible;
    /// duplicates are kept as sent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name = @"subsets")]
    public global::System.Collections.Generic.List<SyncSubset> Subsets { get; } = new global::System.Collections.Generic.List<SyncSubset>();
  }

  [global::ProtoBuf.ProtoContract()]
  public class SyncRequestData : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// Null when field 1 is absent; the id text inside is not checked.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name = @"id")]
    public eldetec.cpm.api.proto3.Uuid Id { get; set; }
  }

  [global::ProtoBuf.ProtoContract()]
  public class ClientFullSyncRequest : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name = @"header")]
    public eldetec.cpm.api.proto3.Header Header { get; set; }

    /// <summary>
    /// Each entry wraps its id in one more message, unlike
    /// AntiMoneyLaunderingDataForClientRequest.Clients.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name = @"clients")]
    public global::System.Collections.Generic.List<SyncRequestData> Clients { get; } = new global::System.Collections.Generic.List<SyncRequestData>();
  }

  [global::ProtoBuf.ProtoContract()]
  public class EmployeeRequest : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name = @"header")]
    public eldetec.cpm.api.proto3.Header Header { get; set; }

    /// <summary>
    /// Uses the same wrapper as the client request, so both lists share one wire shape.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name = @"employees")]
    public global::System.Collections.Generic.List<SyncRequestData> Employees { get; } = new global::System.Collections.Generic.List<SyncRequestData>();
  }

  [global::ProtoBuf.ProtoContract()]
  public class AntiMoneyLaunderingDataForClientRequest : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name = @"header")]
    public eldetec.cpm.api.proto3.Header Header { get; set; }

    /// <summary>
    /// The ids sit directly in the repeated field, without the SyncRequestData wrapper.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name = @"clients")]
    public global::System.Collections.Generic.List<eldetec.cpm.api.proto3.Uuid> Clients { get; } = new global::System.Collections.Generic.List<eldetec.cpm.api.proto3.Uuid>();
  }
}
