/*
 * Batches frame changes into one message: a list of frame Uuids to delete and a list of full Frame
 * objects to create or update. Both lists start empty and are filled in place, so either one may
 * stay empty. Nothing here relates the two lists, so the same frame id may appear in both, and the
 * class sets no order between deleting and updating.
 */
namespace eldetec.cpm.api.proto3
{
  [global::ProtoBuf.ProtoContract()]
  public class FramesUpdate : global::ProtoBuf.IExtensible
  {
    private readonly global::System.Collections.Generic.List<eldetec.cpm.api.proto3.Uuid> _framesToDeletes = new global::System.Collections.Generic.List<eldetec.cpm.api.proto3.Uuid>();
    [global::ProtoBuf.ProtoMember(1, Name=@"frames_to_delete", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<eldetec.cpm.api.proto3.Uuid> FramesToDeletes
    {
      get { return _framesToDeletes; }
    }

    private readonly global::System.Collections.Generic.List<eldetec.cpm.api.proto3.Frame> _framesToCreateOrUpdates = new global::System.Collections.Generic.List<eldetec.cpm.api.proto3.Frame>();
    [global::ProtoBuf.ProtoMember(2, Name=@"frames_to_create_or_update", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<eldetec.cpm.api.proto3.Frame> FramesToCreateOrUpdates
    {
      get { return _framesToCreateOrUpdates; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}
