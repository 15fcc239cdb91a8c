/*
 * Defines two protobuf-net contracts: a per-client record with two bool flags and a list of
 * activities, and the Activity entry held in that list, which is a Uuid plus an active flag.
 * Decoding appends one Activity for each field 4 entry on the wire. The tag numbers in ProtoMember
 * identify fields in the binary encoding; property names and Name strings do not. Changing or
 * reusing a tag therefore breaks messages that were already written.
 */
namespace eldetec.cpm.api.proto3
{
  [global::ProtoBuf.ProtoContract()]
  public class AntiMoneyLaunderingData : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Uuid must be a reference type, because other fields assign it a literal null. So
    /// default(Uuid) here is null until a value is set or decoded.
    /// </summary>
    private eldetec.cpm.api.proto3.Uuid _clientId = default(eldetec.cpm.api.proto3.Uuid);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"clientId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.Uuid clientId
    {
      get { return _clientId; }
      set { _clientId = value; }
    }
    private bool _pep = default(bool);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"pep", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool Pep
    {
      get { return _pep; }
      set { _pep = value; }
    }
    private bool _highRiskCountry = default(bool);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"highRiskCountry", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool highRiskCountry
    {
      get { return _highRiskCountry; }
      set { _highRiskCountry = value; }
    }
    /// <summary>
    /// The list is readonly and has only a getter, so it is never null. Callers add to it in place,
    /// and an absent field 4 leaves it empty.
    /// </summary>
    private readonly global::System.Collections.Generic.List<eldetec.cpm.api.proto3.Activity> _activities = new global::System.Collections.Generic.List<eldetec.cpm.api.proto3.Activity>();
    [global::ProtoBuf.ProtoMember(4, Name=@"activities", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<eldetec.cpm.api.proto3.Activity> Activities
    {
      get { return _activities; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// This is an explicit interface implementation, so it stays off the class's public members.
    /// protobuf-net keeps undeclared fields in this store so they survive a round trip, and it
    /// creates the store only when createIfMissing is true.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::ProtoBuf.ProtoContract()]
  public class Activity : global::ProtoBuf.IExtensible
  {
    private eldetec.cpm.api.proto3.Uuid _activityId = default(eldetec.cpm.api.proto3.Uuid);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"activityId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.Uuid activityId
    {
      get { return _activityId; }
      set { _activityId = value; }
    }
    private bool _active;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"active", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool Active
    {
      get { return _active; }
      set { _active = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}
