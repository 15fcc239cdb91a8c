/*
 * Declares the protobuf-net contracts for staff and the firm: Employee, Role, TaxAdvisorFirm and
 * SyncRolesCommand, which carries a header and a list of roles. FillCpmEmployee and
 * FillCpmTaxAdvisorFirm fill Employee and TaxAdvisorFirm, and every string they set falls back to
 * "" rather than null. Each class keeps unknown wire fields in its extension slot for round trips.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace eldetec.cpm.api.proto3
{
  /// <summary>
  /// Employee is keyed by the staff member's GUID. Its type separates regular, external and ASP
  /// client users.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class Employee : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name = @"id")]
    public Uuid Id { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name = @"short_name")]
    [global::System.ComponentModel.DefaultValue("")]
    public string ShortName { get; set; } = "";

    [global::ProtoBuf.ProtoMember(3, Name = @"first_name")]
    [global::System.ComponentModel.DefaultValue("")]
    public string FirstName { get; set; } = "";

    /// <summary>
    /// FillCpmEmployee uses the Kurzbezeichnung here when Nachname is empty, so a last name is
    /// present whenever a short name exists.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name = @"last_name")]
    [global::System.ComponentModel.DefaultValue("")]
    public string LastName { get; set; } = "";

    [global::ProtoBuf.ProtoMember(5, Name = @"email")]
    [global::System.ComponentModel.DefaultValue("")]
    public string Email { get; set; } = "";

    /// <summary>
    /// FillCpmEmployee checks the ASP client flag before the external flag, so an ASP user who is
    /// also external is sent as AspClientEmployee.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, Name = @"employee_type")]
    public EmployeeType EmployeeType { get; set; }

    /// <summary>
    /// Taken from the user linked to this employee. It stays "" when no such user is found.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, Name = @"user_name")]
    [global::System.ComponentModel.DefaultValue("")]
    public string UserName { get; set; } = "";

    /// <summary>
    /// False for an employee who has left; a full sync leaves such employees out instead.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, Name = @"active")]
    public bool Active { get; set; }
  }

  /// <summary>
  /// A role a team member holds for a client (on premise: Fachbereich).
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class Role : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name = @"id")]
    public Uuid Id { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name = @"name")]
    [global::System.ComponentModel.DefaultValue("")]
    public string Name { get; set; } = "";

    [global::ProtoBuf.ProtoMember(3, Name = @"description")]
    [global::System.ComponentModel.DefaultValue("")]
    public string Description { get; set; } = "";
  }

  /// <summary>
  /// Id is the firm's client Uuid. Name holds the Firmenname when one is set, and otherwise the
  /// Kurzbezeichnung.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class TaxAdvisorFirm : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name = @"id")]
    public Uuid Id { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name = @"name")]
    [global::System.ComponentModel.DefaultValue("")]
    public string Name { get; set; } = "";

    [global::ProtoBuf.ProtoMember(3, Name = @"short_name")]
    [global::System.ComponentModel.DefaultValue("")]
    public string ShortName { get; set; } = "";

    /// <summary>
    /// Stays null when the firm's master data is missing or has no street, postcode or city.
    /// protobuf-net then writes no address field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name = @"address")]
    public Address Address { get; set; }

    [global::ProtoBuf.ProtoMember(5, Name = @"email")]
    [global::System.ComponentModel.DefaultValue("")]
    public string Email { get; set; } = "";

    [global::ProtoBuf.ProtoMember(6, Name = @"phone")]
    [global::System.ComponentModel.DefaultValue("")]
    public string Phone { get; set; } = "";
  }

  /// <summary>
  /// Carries a full set of roles with its header.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class SyncRolesCommand : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name = @"header")]
    public Header Header { get; set; }

    /// <summary>
    /// A repeated field with a getter only. Roles are added to the existing list, which is never
    /// replaced.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name = @"roles")]
    public global::System.Collections.Generic.List<Role> Roles { get; } = new global::System.Collections.Generic.List<Role>();
  }
}
