/*
 * Declares the shared enumerations for the CPM proto3 messages, marked for protobuf-net. The
 * number of each member is what goes on the wire, and ProtoEnum names, where given, set the schema
 * spelling. In proto3 the zero member is also what a reader sees when a field is absent, so
 * renumbering or reordering members breaks agreement with the other side.
 */
namespace eldetec.cpm.api.proto3
{
  using System;
  using ProtoBuf;

  /// <summary>
  /// Encodes a boolean as three states: zero means no value was given, so False and True stay
  /// distinct from an absent field.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute()]
  public enum BooleanValue
  {
    [global::ProtoBuf.ProtoEnumAttribute(Name = "BooleanValue_NOT_SET")]
    BooleanValueNOTSET = 0,
    False = 1,
    True = 2
  }

  [global::ProtoBuf.ProtoContractAttribute()]
  public enum CheckpointType
  {
    /// <summary>
    /// Claim is zero, so a message that carries no checkpoint type reads as Claim.
    /// </summary>
    [global::ProtoBuf.ProtoEnumAttribute(Name = @"claim")]
    Claim = 0,
    [global::ProtoBuf.ProtoEnumAttribute(Name = @"confirm")]
    Confirm = 1
  }

  [global::ProtoBuf.ProtoContractAttribute()]
  public enum CompanionApp
  {
    [global::ProtoBuf.ProtoEnumAttribute(Name = @"akte")]
    Akte = 0,
    [global::ProtoBuf.ProtoEnumAttribute(Name = @"dorrinex")]
    Dorrinex = 1,
    [global::ProtoBuf.ProtoEnumAttribute(Name = @"alure")]
    Alure = 2
  }

  [global::ProtoBuf.ProtoContractAttribute()]
  public enum ContactType
  {
    /// <summary>
    /// An unset contact type reads as LegalEntity, not Person.
    /// </summary>
    [global::ProtoBuf.ProtoEnumAttribute(Name = @"legal_entity")]
    LegalEntity = 0,
    [global::ProtoBuf.ProtoEnumAttribute(Name = @"person")]
    Person = 1,
    [global::ProtoBuf.ProtoEnumAttribute(Name = @"person_legal_entity")]
    PersonLegalEntity = 2
  }

  [global::ProtoBuf.ProtoContractAttribute()]
  public enum DateUnit
  {
    /// <summary>
    /// Workday is the zero value and so the unit a reader assumes when none is sent.
    /// </summary>
    [global::ProtoBuf.ProtoEnumAttribute(Name = @"workday")]
    Workday = 0,
    [global::ProtoBuf.ProtoEnumAttribute(Name = @"bankday")]
    Bankday = 1,
    [global::ProtoBuf.ProtoEnumAttribute(Name = @"week")]
    Week = 2,
    [global::ProtoBuf.ProtoEnumAttribute(Name = @"month")]
    Month = 3,
    [global::ProtoBuf.ProtoEnumAttribute(Name = @"weekday")]
    Weekday = 4,
    [global::ProtoBuf.ProtoEnumAttribute(Name = @"weekday_move_on_holiday")]
    WeekdayMoveOnHoliday = 5
  }

  /// <summary>
  /// The contract name Delivery_date_option differs from the C# type name, and schema output uses
  /// the contract name.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute(Name = @"Delivery_date_option")]
  public enum Deliverydateoption
  {
    [global::ProtoBuf.ProtoEnumAttribute(Name = @"delivery_date_modify")]
    DeliveryDateModify = 0,
    [global::ProtoBuf.ProtoEnumAttribute(Name = @"delivery_date_revert_to_original")]
    DeliveryDateRevertToOriginal = 1
  }

  [global::ProtoBuf.ProtoContractAttribute()]
  public enum EmployeeType
  {
    [global::ProtoBuf.ProtoEnumAttribute(Name = @"regular")]
    Regular = 0,
    [global::ProtoBuf.ProtoEnumAttribute(Name = @"external")]
    External = 1,
    [global::ProtoBuf.ProtoEnumAttribute(Name = @"asp_client_employee")]
    AspClientEmployee = 2
  }

  [global::ProtoBuf.ProtoContractAttribute()]
  public enum FreeFieldType
  {
    /// <summary>
    /// String is zero, so a free field with no type sent is read as a string field.
    /// </summary>
    [global::ProtoBuf.ProtoEnumAttribute(Name = @"string")]
    String = 0,
    [global::ProtoBuf.ProtoEnumAttribute(Name = @"integer")]
    Integer = 1,
    [global::ProtoBuf.ProtoEnumAttribute(Name = @"local_date")]
    LocalDate = 2,
    [global::ProtoBuf.ProtoEnumAttribute(Name = @"number")]
    Number = 3,
    [global::ProtoBuf.ProtoEnumAttribute(Name = @"currency")]
    Currency = 4,
    [global::ProtoBuf.ProtoEnumAttribute(Name = @"bool")]
    Bool = 5,
    [global::ProtoBuf.ProtoEnumAttribute(Name = @"selection")]
    Selection = 6,
    [global::ProtoBuf.ProtoEnumAttribute(Name = @"group")]
    Group = 7
  }

  [global::ProtoBuf.ProtoContractAttribute()]
  public enum Gender
  {
    /// <summary>
    /// Male is zero, so an unset gender field cannot be told apart from an explicit Male.
    /// </summary>
    [global::ProtoBuf.ProtoEnumAttribute(Name = @"male")]
    Male = 0,
    [global::ProtoBuf.ProtoEnumAttribute(Name = @"female")]
    Female = 1,
    [global::ProtoBuf.ProtoEnumAttribute(Name = @"other")]
    Other = 2
  }

  [global::ProtoBuf.ProtoContractAttribute()]
  public enum Periodicity
  {
    [global::ProtoBuf.ProtoEnumAttribute(Name = @"monthly")]
    Monthly = 0,
    [global::ProtoBuf.ProtoEnumAttribute(Name = @"quarterly")]
    Quarterly = 1,
    [global::ProtoBuf.ProtoEnumAttribute(Name = @"yearly")]
    Yearly = 2
  }

  [global::ProtoBuf.ProtoContractAttribute()]
  public enum ReferenceDateCalculationMode
  {
    [global::ProtoBuf.ProtoEnumAttribute(Name = @"before")]
    Before = 0,
    [global::ProtoBuf.ProtoEnumAttribute(Name = @"on")]
    On = 1,
    [global::ProtoBuf.ProtoEnumAttribute(Name = @"after")]
    After = 2
  }

  [global::ProtoBuf.ProtoContractAttribute()]
  public enum TenantType
  {
    /// <summary>
    /// The number is what is sent, so a new tenant type needs a new number rather than a reused or
    /// shifted one.
    /// </summary>
    [global::ProtoBuf.ProtoEnumAttribute(Name = @"cpm_de")]
    CpmDe = 0,
    [global::ProtoBuf.ProtoEnumAttribute(Name = @"cpm_nl")]
    CpmNl = 1,
    [global::ProtoBuf.ProtoEnumAttribute(Name = @"cpm_dk")]
    CpmDk = 2,
    [global::ProtoBuf.ProtoEnumAttribute(Name = @"cpm_ocde")]
    CpmOcde = 3,
    [global::ProtoBuf.ProtoEnumAttribute(Name = @"cpm_se")]
    CpmSe = 4
  }

  [global::ProtoBuf.ProtoContractAttribute()]
  public enum TimesLocalization
  {
    /// <summary>
    /// PeriodEnd is the default when a message leaves this field out.
    /// </summary>
    [global::ProtoBuf.ProtoEnumAttribute(Name = @"period_end")]
    PeriodEnd = 0,
    [global::ProtoBuf.ProtoEnumAttribute(Name = @"official_deadline")]
    OfficialDeadline = 1,
    [global::ProtoBuf.ProtoEnumAttribute(Name = @"firm_delivery_date")]
    FirmDeliveryDate = 2,
    [global::ProtoBuf.ProtoEnumAttribute(Name = @"client_delivery_date")]
    ClientDeliveryDate = 3
  }

  [global::ProtoBuf.ProtoContractAttribute()]
  public enum Usage
  {
    [global::ProtoBuf.ProtoEnumAttribute(Name = @"contact")]
    Contact = 0,
    [global::ProtoBuf.ProtoEnumAttribute(Name = @"employee")]
    Employee = 1
  }
}
