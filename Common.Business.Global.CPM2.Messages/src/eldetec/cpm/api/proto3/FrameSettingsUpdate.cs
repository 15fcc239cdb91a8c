/*
 * Carries a FrameDe settings block for the frame named by FrameId. In Frame, FrameDe is one case
 * of a oneof at tag 4; here it is a plain field at tag 2 with no FrameNl alternative. So this
 * message and Frame are not interchangeable on the wire, and both fields here start null.
 */
namespace eldetec.cpm.api.proto3
{
  [global::ProtoBuf.ProtoContract()]
  public class FrameSettingsUpdate : global::ProtoBuf.IExtensible
  {
    private eldetec.cpm.api.proto3.Uuid _frameId = default(eldetec.cpm.api.proto3.Uuid);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"frame_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.Uuid FrameId
    {
      get { return _frameId; }
      set { _frameId = value; }
    }
    private eldetec.cpm.api.proto3.frameDe.FrameDe _frame_de = default(eldetec.cpm.api.proto3.frameDe.FrameDe);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"frame_de", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.frameDe.FrameDe FrameDe
    {
      get { return _frame_de; }
      set { _frame_de = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}
