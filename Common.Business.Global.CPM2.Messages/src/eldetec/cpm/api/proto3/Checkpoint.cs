/*
 * Describes one checkpoint as a flat protobuf-net contract of twelve fields. There are four
 * strings, three bools, a LocalDate, a LocalDateTime, two Uuids and a CheckpointType. The class
 * enforces no relation among them: for example, Done can be true while ModificationDate is null,
 * and SenderId can be null while SendTime is set. Each field is set and read on its own, and a
 * field missing from the encoded data keeps its initial value.
 */
namespace eldetec.cpm.api.proto3
{
  [global::ProtoBuf.ProtoContract()]
  public class Checkpoint : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// This is the string field named like the class. It is separate from CheckpointId, the Uuid at
    /// tag 4. An empty value is not written because it equals the DefaultValue.
    /// </summary>
    private string _checkpoint = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"checkpoint", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string checkpoint
    {
      get { return _checkpoint; }
      set { _checkpoint = value; }
    }
    /// <summary>
    /// ModificationDate is a LocalDate without a time of day, while SendTime at tag 7 is a
    /// LocalDateTime. Both start null.
    /// </summary>
    private eldetec.cpm.api.proto3.LocalDate _modification_date = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"modification_date", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.LocalDate ModificationDate
    {
      get { return _modification_date; }
      set { _modification_date = value; }
    }
    /// <summary>
    /// Done, Confirmed and CheckpointStatus are three independent bools. All start false, and any
    /// combination of them can be encoded.
    /// </summary>
    private bool _done = default(bool);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"done", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool Done
    {
      get { return _done; }
      set { _done = value; }
    }
    private eldetec.cpm.api.proto3.Uuid _checkpoint_id = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"checkpoint_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.Uuid CheckpointId
    {
      get { return _checkpoint_id; }
      set { _checkpoint_id = value; }
    }
    private string _detailed_info = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"detailed_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string DetailedInfo
    {
      get { return _detailed_info; }
      set { _detailed_info = value; }
    }
    private bool _confirmed = default(bool);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"confirmed", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool Confirmed
    {
      get { return _confirmed; }
      set { _confirmed = value; }
    }
    private eldetec.cpm.api.proto3.LocalDateTime _send_time = null;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"send_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.LocalDateTime SendTime
    {
      get { return _send_time; }
      set { _send_time = value; }
    }
    private string _comment = "";
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"comment", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Comment
    {
      get { return _comment; }
      set { _comment = value; }
    }
    /// <summary>
    /// default(CheckpointType) is that type's zero or null value, and a decoded message without
    /// field 9 keeps it.
    /// </summary>
    private eldetec.cpm.api.proto3.CheckpointType _checkpoint_type = default(eldetec.cpm.api.proto3.CheckpointType);
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"checkpoint_type", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.CheckpointType CheckpointType
    {
      get { return _checkpoint_type; }
      set { _checkpoint_type = value; }
    }
    private eldetec.cpm.api.proto3.Uuid _sender_id = null;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"sender_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public eldetec.cpm.api.proto3.Uuid SenderId
    {
      get { return _sender_id; }
      set { _sender_id = value; }
    }
    /// <summary>
    /// Stays false when field 11 is absent. DetailedStatus at tag 12 is a separate string and is
    /// not derived from this flag.
    /// </summary>
    private bool _checkpoint_status = default(bool);
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"checkpoint_status", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool CheckpointStatus
    {
      get { return _checkpoint_status; }
      set { _checkpoint_status = value; }
    }
    private string _detailed_status = "";
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"detailed_status", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string DetailedStatus
    {
      get { return _detailed_status; }
      set { _detailed_status = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}
