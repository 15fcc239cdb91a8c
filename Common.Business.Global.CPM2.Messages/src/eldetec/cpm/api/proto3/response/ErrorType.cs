/*
 * Lists the protobuf error kinds; validation is the only one.
 */
namespace eldetec.cpm.api.proto3.response
{
  using ProtoBuf;

  [global::ProtoBuf.ProtoContractAttribute()]
  public enum ErrorType
  {
    [global::ProtoBuf.ProtoEnumAttribute(Name = @"validation")]
    Validation = 0
  }
}
