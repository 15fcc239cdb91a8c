/*
 * Holds contact details for a business unit. BusinessUnitCommunication has email, phone and fax
 * strings plus an optional nested BusinessUnitAddress; that address has a country, three address
 * lines, a postal code, a town and a county. Every string starts as an empty string and is marked
 * DefaultValue(""), so protobuf-net does not write an empty value, and an empty string reads back
 * the same as an absent field. The nested address and the county are references that start null
 * and stay null unless the encoded message contains them, so readers must check for null first.
 */
namespace eldetec.cpm.api.proto3
{
  [global::ProtoBuf.ProtoContract()]
  public class BusinessUnitCommunication : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Email, phone and fax are plain strings. No format is checked here, so any text, including an
    /// empty string, is accepted.
    /// </summary>
    private string _emailAddress = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"emailAddress", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string emailAddress
    {
      get { return _emailAddress; }
      set { _emailAddress = value; }
    }
    private string _phoneNumber = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"phoneNumber", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string phoneNumber
    {
      get { return _phoneNumber; }
      set { _phoneNumber = value; }
    }
    private string _faxNumber = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"faxNumber", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string faxNumber
    {
      get { return _faxNumber; }
      set { _faxNumber = value; }
    }
    /// <summary>
    /// Tag 4 is a nested message. Encoded data without it leaves this null, not an empty
    /// BusinessUnitAddress.
    /// </summary>
    private eldetec.cpm.api.proto3.BusinessUnitAddress _address = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"address", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.BusinessUnitAddress Address
    {
      get { return _address; }
      set { _address = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::ProtoBuf.ProtoContract()]
  public class BusinessUnitAddress : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Country is free text, unlike County at tag 7, which is a Uuid reference.
    /// </summary>
    private string _country = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"country", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Country
    {
      get { return _country; }
      set { _country = value; }
    }
    private string _address_line_1 = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"address_line_1", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string AddressLine1
    {
      get { return _address_line_1; }
      set { _address_line_1 = value; }
    }
    private string _address_line_2 = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"address_line_2", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string AddressLine2
    {
      get { return _address_line_2; }
      set { _address_line_2 = value; }
    }
    private string _address_line_3 = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"address_line_3", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string AddressLine3
    {
      get { return _address_line_3; }
      set { _address_line_3 = value; }
    }
    private string _postal_code = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"postal_code", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string PostalCode
    {
      get { return _postal_code; }
      set { _postal_code = value; }
    }
    private string _town = "";
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"town", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Town
    {
      get { return _town; }
      set { _town = value; }
    }
    /// <summary>
    /// This literal null is the same value that default(Uuid) gives elsewhere. Because County is a
    /// Uuid and not text, a missing county is null rather than an empty string.
    /// </summary>
    private eldetec.cpm.api.proto3.Uuid _county = null;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"county", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.Uuid County
    {
      get { return _county; }
      set { _county = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}
