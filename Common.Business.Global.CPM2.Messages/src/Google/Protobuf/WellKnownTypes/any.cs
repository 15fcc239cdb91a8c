/*
 * Carries any serialized protobuf message as raw bytes, together with a type URL string that names
 * the message type, in the shape of the standard google.protobuf.Any. Packing bytes into it and
 * unpacking them are left to the caller.
 */
namespace Google.Protobuf.WellKnownTypes {
  [global::ProtoBuf.ProtoContract()]
  public class Any : global::ProtoBuf.IExtensible {
    private string _type_url = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type_url", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string TypeUrl
    {
      get { return _type_url; }
      set { _type_url = value; }
    }
    /// <summary>
    /// This field has no initializer, so Value stays null until it is set, and it is still null
    /// after decoding a message that lacks field 2.
    /// </summary>
    private byte[] _value;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public byte[] Value
    {
      get { return _value; }
      set { _value = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

}
