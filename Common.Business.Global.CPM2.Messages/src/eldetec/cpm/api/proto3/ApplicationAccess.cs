/*
 * Describes which applications a member may use. MemberAppAccess pairs a member Uuid with a list
 * of AppAccessEntry items, each an access Uuid and a granted flag. ApplicationConnections is only
 * a list of Uuids. Every list is created with its object and filled in place while decoding.
 * Fields that this code does not declare are kept in each object's extension store, so they are
 * written back out on re-encoding.
 */
namespace eldetec.cpm.api.proto3
{
  [global::ProtoBuf.ProtoContract()]
  public class MemberAppAccess : global::ProtoBuf.IExtensible
  {
    private eldetec.cpm.api.proto3.Uuid _memberId = default(eldetec.cpm.api.proto3.Uuid);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"member_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.Uuid MemberId
    {
      get { return _memberId; }
      set { _memberId = value; }
    }
    /// <summary>
    /// The property name is plural while the schema name is app_access_list. Only tag 2 matters on
    /// the wire, so renaming the property is harmless, but changing the tag is not.
    /// </summary>
    private readonly global::System.Collections.Generic.List<eldetec.cpm.api.proto3.AppAccessEntry> _appAccessLists = new global::System.Collections.Generic.List<eldetec.cpm.api.proto3.AppAccessEntry>();
    [global::ProtoBuf.ProtoMember(2, Name=@"app_access_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<eldetec.cpm.api.proto3.AppAccessEntry> AppAccessLists
    {
      get { return _appAccessLists; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  
  [global::ProtoBuf.ProtoContract()]
  public class AppAccessEntry : global::ProtoBuf.IExtensible
  {
    private eldetec.cpm.api.proto3.Uuid _appAccessId = default(eldetec.cpm.api.proto3.Uuid);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"app_access_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.Uuid AppAccessId
    {
      get { return _appAccessId; }
      set { _appAccessId = value; }
    }
    /// <summary>
    /// A bool starts as false, and a decoded entry without field 2 also holds false, so a missing
    /// flag and an explicit false read the same.
    /// </summary>
    private bool _is_access_granted = default(bool);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"is_access_granted", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool IsAccessGranted
    {
      get { return _is_access_granted; }
      set { _is_access_granted = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::ProtoBuf.ProtoContract()]
  public class ApplicationConnections : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Each element is one Uuid. Decoding keeps the entries in wire order, duplicates included,
    /// because List does no deduplication.
    /// </summary>
    private readonly global::System.Collections.Generic.List<eldetec.cpm.api.proto3.Uuid> _application_connections = new global::System.Collections.Generic.List<eldetec.cpm.api.proto3.Uuid>();
    [global::ProtoBuf.ProtoMember(1, Name=@"application_connections", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<eldetec.cpm.api.proto3.Uuid> application_connections
    {
      get { return _application_connections; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}
