/*
 * Defines a business unit, a group of business units, and the reference the group uses to list its
 * members. BusinessUnit and BusinessUnitGroup use tags 1 to 5 with the same types and names. They
 * differ after that: the unit puts its external Uuid at tag 6, while the group puts its member
 * list at tag 6 and its external Uuid at tag 7. A group refers to its units only through
 * SelectedBusinessUnit entries, each holding a single Uuid, not by embedding BusinessUnit objects.
 * So a unit's name, address and other data are never part of a group message.
 */
namespace eldetec.cpm.api.proto3
{
  [global::ProtoBuf.ProtoContract()]
  public class BusinessUnit : global::ProtoBuf.IExtensible
  {
    private eldetec.cpm.api.proto3.Uuid _id = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.Uuid Id
    {
      get { return _id; }
      set { _id = value; }
    }
    private string _name = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Name
    {
      get { return _name; }
      set { _name = value; }
    }
    private string _description = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"description", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Description
    {
      get { return _description; }
      set { _description = value; }
    }
    /// <summary>
    /// The legal entity type is a Uuid reference, not text, so it starts null and stays null when
    /// field 4 is absent.
    /// </summary>
    private eldetec.cpm.api.proto3.Uuid _legal_entity_type = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"legal_entity_type", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.Uuid LegalEntityType
    {
      get { return _legal_entity_type; }
      set { _legal_entity_type = value; }
    }
    /// <summary>
    /// The property is named Address but its type is BusinessUnitCommunication, so it carries
    /// email, phone and fax as well as the nested postal address. It is null until set.
    /// </summary>
    private eldetec.cpm.api.proto3.BusinessUnitCommunication _address = null;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"address", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.BusinessUnitCommunication Address
    {
      get { return _address; }
      set { _address = value; }
    }
    private eldetec.cpm.api.proto3.Uuid _external_id = null;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"external_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.Uuid ExternalId
    {
      get { return _external_id; }
      set { _external_id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  
  [global::ProtoBuf.ProtoContract()]
  public class BusinessUnitGroup : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Null until set. Unlike the string fields beside it, a Uuid has no empty default, so readers
    /// must check it for null.
    /// </summary>
    private eldetec.cpm.api.proto3.Uuid _id = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.Uuid Id
    {
      get { return _id; }
      set { _id = value; }
    }
    private string _name = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Name
    {
      get { return _name; }
      set { _name = value; }
    }
    private string _description = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"description", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Description
    {
      get { return _description; }
      set { _description = value; }
    }
    private eldetec.cpm.api.proto3.Uuid _legal_entity_type = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"legal_entity_type", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.Uuid LegalEntityType
    {
      get { return _legal_entity_type; }
      set { _legal_entity_type = value; }
    }
    private eldetec.cpm.api.proto3.BusinessUnitCommunication _address = null;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"address", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.BusinessUnitCommunication Address
    {
      get { return _address; }
      set { _address = value; }
    }
    /// <summary>
    /// Decoding a group appends one SelectedBusinessUnit per field 6 entry, in wire order. The list
    /// is never null and is empty for a group without members.
    /// </summary>
    private readonly global::System.Collections.Generic.List<eldetec.cpm.api.proto3.SelectedBusinessUnit> _businessUnits = new global::System.Collections.Generic.List<eldetec.cpm.api.proto3.SelectedBusinessUnit>();
    [global::ProtoBuf.ProtoMember(6, Name=@"business_units", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<eldetec.cpm.api.proto3.SelectedBusinessUnit> BusinessUnits
    {
      get { return _businessUnits; }
    }

    /// <summary>
    /// external_id is tag 7 here but tag 6 in BusinessUnit. So even though tags 1 to 5 match, the
    /// two types are not interchangeable on the wire.
    /// </summary>
    private eldetec.cpm.api.proto3.Uuid _external_id = null;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"external_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.Uuid ExternalId
    {
      get { return _external_id; }
      set { _external_id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::ProtoBuf.ProtoContract()]
  public class SelectedBusinessUnit : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// This is the only field. Since default(Uuid) is null, an entry decoded without field 1 holds
    /// a null id.
    /// </summary>
    private eldetec.cpm.api.proto3.Uuid _businessUnitId = default(eldetec.cpm.api.proto3.Uuid);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"business_unit_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.Uuid BusinessUnitId
    {
      get { return _businessUnitId; }
      set { _businessUnitId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}
