/*
 * Lists one member's domain access per organization. DomainAccess holds a member Uuid and a list
 * of OrganizationDomainAccess entries, and each entry names an organization, a domain group and
 * whether access is granted. Nothing here checks for duplicates, so the same organization may
 * appear in several entries, and readers get every entry in decoded order.
 */
namespace eldetec.cpm.api.proto3
{
  [global::ProtoBuf.ProtoContract()]
  public class DomainAccess : global::ProtoBuf.IExtensible
  {
    private eldetec.cpm.api.proto3.Uuid _memberId = default(eldetec.cpm.api.proto3.Uuid);
    /// <summary>
    /// The schema name here is camel-case memberId, while MemberAppAccess uses member_id for its
    /// tag 1. Names do not affect the binary form, so only the tag has to stay fixed.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"memberId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.Uuid memberId
    {
      get { return _memberId; }
      set { _memberId = value; }
    }
    private readonly global::System.Collections.Generic.List<eldetec.cpm.api.proto3.OrganizationDomainAccess> _organizationAccessLists = new global::System.Collections.Generic.List<eldetec.cpm.api.proto3.OrganizationDomainAccess>();
    [global::ProtoBuf.ProtoMember(2, Name=@"organizationAccessList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<eldetec.cpm.api.proto3.OrganizationDomainAccess> organizationAccessLists
    {
      get { return _organizationAccessLists; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::ProtoBuf.ProtoContract()]
  public class OrganizationDomainAccess : global::ProtoBuf.IExtensible
  {
    private eldetec.cpm.api.proto3.Uuid _organizationId = default(eldetec.cpm.api.proto3.Uuid);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"organizationId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.Uuid organizationId
    {
      get { return _organizationId; }
      set { _organizationId = value; }
    }
    private eldetec.cpm.api.proto3.Uuid _domainGroupId = default(eldetec.cpm.api.proto3.Uuid);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"domainGroupId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.Uuid domainGroupId
    {
      get { return _domainGroupId; }
      set { _domainGroupId = value; }
    }
    /// <summary>
    /// This field has no initializer, but a bool still starts false, which matches a decoded entry
    /// without field 3.
    /// </summary>
    private bool _isAccessGranted;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"isAccessGranted", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isAccessGranted
    {
      get { return _isAccessGranted; }
      set { _isAccessGranted = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}
