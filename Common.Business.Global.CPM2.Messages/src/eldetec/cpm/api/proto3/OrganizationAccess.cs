/*
 * Expresses organization access as two independent lists, an allowed list and a denied list. Each
 * has its own active flag and its own list of organization Uuids. OrganizationAccess only holds
 * the two. Which list wins when both are active, or when an organization appears in both, is not
 * decided in these classes.
 */
namespace eldetec.cpm.api.proto3
{
  [global::ProtoBuf.ProtoContract()]
  public class OrganizationAccess : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// AllowedList is a class, so this starts null. An OrganizationAccess decoded without field 1
    /// therefore has no allowed list at all, rather than an inactive empty one, and readers must
    /// test for null before reading Active.
    /// </summary>
    private eldetec.cpm.api.proto3.AllowedList _allowed_list = default(eldetec.cpm.api.proto3.AllowedList);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"allowed_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.AllowedList AllowedList
    {
      get { return _allowed_list; }
      set { _allowed_list = value; }
    }
    private eldetec.cpm.api.proto3.DeniedList _denied_list = default(eldetec.cpm.api.proto3.DeniedList);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"denied_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.DeniedList DeniedList
    {
      get { return _denied_list; }
      set { _denied_list = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  
  [global::ProtoBuf.ProtoContract()]
  public class AllowedList : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// This field has no initializer, so it starts false, and decoding leaves it false when field 1
    /// is absent. Organizations can still hold entries while Active is false.
    /// </summary>
    private bool _active;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"active", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool Active
    {
      get { return _active; }
      set { _active = value; }
    }
    private readonly global::System.Collections.Generic.List<eldetec.cpm.api.proto3.Uuid> _organizations = new global::System.Collections.Generic.List<eldetec.cpm.api.proto3.Uuid>();
    [global::ProtoBuf.ProtoMember(2, Name=@"organizations", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<eldetec.cpm.api.proto3.Uuid> Organizations
    {
      get { return _organizations; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::ProtoBuf.ProtoContract()]
  public class DeniedList : global::ProtoBuf.IExtensible
  {
    private bool _active;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"active", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool Active
    {
      get { return _active; }
      set { _active = value; }
    }
    /// <summary>
    /// This matches AllowedList.Organizations in shape and tag. AllowedList and DeniedList differ
    /// only by type name, so equal content encodes to identical bytes.
    /// </summary>
    private readonly global::System.Collections.Generic.List<eldetec.cpm.api.proto3.Uuid> _organizations = new global::System.Collections.Generic.List<eldetec.cpm.api.proto3.Uuid>();
    [global::ProtoBuf.ProtoMember(2, Name=@"organizations", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<eldetec.cpm.api.proto3.Uuid> Organizations
    {
      get { return _organizations; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}
