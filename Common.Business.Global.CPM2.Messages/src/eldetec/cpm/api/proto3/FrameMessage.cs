/*
 * Defines a Data message holding only a name, and a Frame with an id, a start date, an end date
 * and one country-specific settings block. The settings block is a protobuf oneof: FrameDe at tag
 * 4 and FrameNl at tag 5 share the single _frame_country slot, so setting one discards the other.
 * The ShouldSerialize methods let the serializer write only the case currently held.
 */
namespace eldetec.cpm.api.proto3
{
  [global::ProtoBuf.ProtoContract()]
  public class Data : global::ProtoBuf.IExtensible
  {
    private string _name = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Name
    {
      get { return _name; }
      set { _name = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  [global::ProtoBuf.ProtoContract()]
  public class Frame : global::ProtoBuf.IExtensible
  {
    private eldetec.cpm.api.proto3.Uuid _id = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.Uuid Id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// Start and End are independent LocalDate references that both start null. Nothing here checks
    /// that either is set or that End is not before Start.
    /// </summary>
    private eldetec.cpm.api.proto3.LocalDate _start = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"start", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.LocalDate Start
    {
      get { return _start; }
      set { _start = value; }
    }
    private eldetec.cpm.api.proto3.LocalDate _end = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"end", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.LocalDate End
    {
      get { return _end; }
      set { _end = value; }
    }
    /// <summary>
    /// Holds the oneof discriminator and its object together. A fresh slot matches neither 4 nor 5,
    /// so both getters return null until one of them is set.
    /// </summary>
    private global::ProtoBuf.DiscriminatedUnionObject _frame_country;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"frame_de", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.frameDe.FrameDe FrameDe
    {
      get { return _frame_country.Is(4) ? (eldetec.cpm.api.proto3.frameDe.FrameDe)_frame_country.Object : null; }
      // Assigning null still records case 4, now with a null object, and it replaces any FrameNl
      // value that was held.
      set { _frame_country = new global::ProtoBuf.DiscriminatedUnionObject(4, value); }
    }
    public bool ShouldSerializeFrameDe() => _frame_country.Is(4);
    /// <summary>
    /// Clears the slot only while it holds case 4. If FrameNl is set, the slot is left untouched.
    /// </summary>
    public void ResetFrameDe() => global::ProtoBuf.DiscriminatedUnionObject.Reset(ref _frame_country, 4);
    /// <summary>
    /// XmlIgnore affects only XmlSerializer. The protobuf encoding of tag 5 is unchanged.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"frame_nl", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.Xml.Serialization.XmlIgnore]
    public eldetec.cpm.api.proto3.frameNl.FrameNl FrameNl
    {
      get { return _frame_country.Is(5) ? (eldetec.cpm.api.proto3.frameNl.FrameNl)_frame_country.Object : null; }
      set { _frame_country = new global::ProtoBuf.DiscriminatedUnionObject(5, value); }
    }
    public bool ShouldSerializeFrameNl() => _frame_country.Is(5);
    public void ResetFrameNl() => global::ProtoBuf.DiscriminatedUnionObject.Reset(ref _frame_country, 5);
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}
