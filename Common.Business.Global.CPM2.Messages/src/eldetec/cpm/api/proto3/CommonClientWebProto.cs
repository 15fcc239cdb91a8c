/*
 * Defines protobuf-net message contracts for addresses, bank accounts, clients, team members and
 * the commands that carry them. Each command puts a Header at tag 1 and, at tag 2, either a full
 * payload object or a single Uuid naming the record to deactivate, reactivate or delete. Client
 * nests Contact, Authorization, Frames, application connections, anti-money-laundering data and an
 * access list. Every class implements IExtensible, so fields this contract does not declare
 * survive a read followed by a write. The classes hold no logic, and protobuf-net fills and reads
 * them by tag number.
 */
using ProtoBuf;
using System.Collections.Generic;

namespace eldetec.cpm.api.proto3
{
  /// <summary>
  /// The wire format is fixed by the tag numbers 1 to 10, not by property order or CLR names. A
  /// property can be renamed safely, but changing or reusing a number breaks peers that already
  /// exchange this message.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class Address : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// UUID of the address
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name = "id")]
    public Uuid Id { get; set; }

    /// <summary>
    /// The Uuid members have no initializer, so they stay null when the field is absent, unlike the
    /// string members below.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name = "tag")]
    public Uuid Tag { get; set; }

    /// <summary>
    /// DefaultValue("") makes protobuf-net skip writing the string when it equals "". On read, an
    /// absent field leaves the property untouched, so the "" initializer is what makes a missing
    /// line come back as empty rather than null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name = "address_line_1", IsRequired = false)]
    [global::System.ComponentModel.DefaultValue("")]
    public string AddressLine1 { get; set; } = "";

    [global::ProtoBuf.ProtoMember(4, Name = "address_line_2", IsRequired = false)]
    [global::System.ComponentModel.DefaultValue("")]
    public string AddressLine2 { get; set; } = "";

    [global::ProtoBuf.ProtoMember(5, Name = "address_line_3", IsRequired = false)]
    [global::System.ComponentModel.DefaultValue("")]
    public string AddressLine3 { get; set; } = "";

    [global::ProtoBuf.ProtoMember(6, Name = "postal_code", IsRequired = false)]
    [global::System.ComponentModel.DefaultValue("")]
    public string PostalCode { get; set; } = "";

    [global::ProtoBuf.ProtoMember(7, Name = "city", IsRequired = false)]
    [global::System.ComponentModel.DefaultValue("")]
    public string City { get; set; } = "";
   
    [global::ProtoBuf.ProtoMember(8, Name = "country", IsRequired = false)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Country { get; set; } = "";

    [global::ProtoBuf.ProtoMember(9, Name = "state", IsRequired = false)]
    [global::System.ComponentModel.DefaultValue("")]
    public string State { get; set; } = "";


    [global::ProtoBuf.ProtoMember(10, Name = "attention", IsRequired = false)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Attention { get; set; } = "";

    /// <summary>
    /// Holds fields read from the wire whose tag numbers this class does not declare.
    /// GetExtensionObject creates it only when createIfMissing is true, so it stays null for
    /// messages that carry no unknown fields.
    /// </summary>
    private global::ProtoBuf.IExtension __pbn__extensionData;
    /// <summary>
    /// protobuf-net calls this explicit IExtensible member while reading and writing. Unknown tags
    /// captured here are written back out, so a message that is read and then reserialized keeps
    /// fields it does not understand.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  /// <summary>
  /// The only field is a repeated BankAccount at tag 1, so a whole list can travel as one message.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class BankAccounts : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The property is get-only with an initializer, so protobuf-net adds decoded items to the
    /// existing list instead of assigning a new one. The list is therefore never null, and an empty
    /// list means no accounts were sent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1)]
    public List<BankAccount> bank_accounts { get; } = new List<BankAccount>();

    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  /// <summary>
  /// Id and Tag are Uuid messages that stay null when absent, while the four strings read as ""
  /// when missing, for the same reason as in Address.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class BankAccount : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name = "id", IsRequired = false)]
    public Uuid Id { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name = "tag", IsRequired = false)]
    public Uuid Tag { get; set; }

    [global::ProtoBuf.ProtoMember(3, Name = "owner", IsRequired = false)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Owner { get; set; } = "";

    [global::ProtoBuf.ProtoMember(4, Name = "bank", IsRequired = false)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Bank { get; set; } = "";

    [global::ProtoBuf.ProtoMember(5, Name = "bic", IsRequired = false)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Bic { get; set; } = "";

    [global::ProtoBuf.ProtoMember(6, Name = "iban", IsRequired = false)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Iban { get; set; } = "";

    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  /// <summary>
  /// The client as defined in `CreateOrUpdateClient`
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class Client : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Common client code
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name = "client_code", IsRequired = false)]
    [global::System.ComponentModel.DefaultValue("")]
    public string ClientCode { get; set; } = "";

    /// <summary>
    /// Contact uses tag 1 even though ClientCode, declared above it, uses tag 2. Declaration order
    /// has no effect on the wire; only the numbers matter.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name = "contact", IsRequired = false)]
    public Contact Contact { get; set; }

    [global::ProtoBuf.ProtoMember(3, Name = "authorization", IsRequired = false)]
    public Authorization Authorization { get; set; }

    [global::ProtoBuf.ProtoMember(4, Name = "frames", IsRequired = false)]
    public Frames Frames { get; set; }

    /// <summary>
    /// The bool has no DefaultValue and no initializer, so an absent field reads as false.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, Name = "isFirm", IsRequired = false)]
    public bool isFirm { get; set; }

    [global::ProtoBuf.ProtoMember(6, Name = "orgStructure", IsRequired = false)]
    public Uuid orgStructure { get; set; }

    [global::ProtoBuf.ProtoMember(7, Name = "application_connections", IsRequired = false)]
    public ApplicationConnections ApplicationConnections { get; set; }

    [global::ProtoBuf.ProtoMember(8, Name = "anti_money_laundering_data", IsRequired = false)]
    public AntiMoneyLaunderingData AntiMoneyLaunderingData { get; set; }

    /// <summary>
    /// This is a repeated field at tag 9 with wire name clientAccessList. Entries are added to the
    /// pre-created list, which is empty rather than null when none arrive.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, Name = "clientAccessList", IsRequired = false)]
    public List<ClientAccessList> clientAccessLists { get; } = new List<ClientAccessList>();

    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  /// <summary>
  /// Neither member sets Name, so tags 1 and 2 alone identify them. An absent hasAccess reads as
  /// false.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class ClientAccessList : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1)]
    public Uuid memberId { get; set; }

    [global::ProtoBuf.ProtoMember(2)]
    public bool hasAccess { get; set; }

    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  /// <summary>
  /// The single list uses tag 4. Data sent under tags 1 to 3 has no matching member here and ends
  /// up in the extension data.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class Frames : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(4, Name = "frames_list", IsRequired = false)]
    public List<Frame> FramesLists { get; } = new List<Frame>();

    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  /// <summary>
  /// Start and End are LocalDate messages left null when not sent. ReasonForEnd falls back to ""
  /// like the other optional strings.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class Authorization : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name = "start", IsRequired = false)]
    public LocalDate Start { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name = "end", IsRequired = false)]
    public LocalDate End { get; set; }

    [global::ProtoBuf.ProtoMember(3, Name = "reason_for_end", IsRequired = false)]
    [global::System.ComponentModel.DefaultValue("")]
    public string ReasonForEnd { get; set; } = "";

    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  /// <summary>
  /// All three Uuid members are marked IsRequired = true, unlike the optional members elsewhere in
  /// this file, and they set Name with verbatim strings that hold the same text plain strings
  /// would.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class ClientTeamMember : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name = @"client_id", IsRequired = true)]
    public Uuid ClientId { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name = @"employee_id", IsRequired = true)]
    public Uuid EmployeeId { get; set; }

    [global::ProtoBuf.ProtoMember(3, Name = @"role_id", IsRequired = true)]
    public Uuid RoleId { get; set; }

    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  /// <summary>
  /// Every command below follows the same layout, with Header at tag 1 and the subject at tag 2, so
  /// the header always sits at the same tag.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class CreateOrUpdateContactCommand : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name = "header")]
    public Header Header { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name = "contact")]
    public Contact Contact { get; set; }

    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  /// <summary>
  /// Only the contact's Uuid is carried here, not the contact body.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class DeactivateContactCommand : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name = "header")]
    public Header Header { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name = "contact_id")]
    public Uuid ContactId { get; set; }

    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  /// <summary>
  /// This has the same fields and tags as DeactivateContactCommand, so equal values encode to
  /// identical bytes. The two messages are told apart only by the CLR type used to read or write
  /// them.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class ReactivateContactCommand : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name = "header")]
    public Header Header { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name = "contact_id")]
    public Uuid ContactId { get; set; }

    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  /// <summary>
  /// Carries the full Client, including its nested contact, authorization and access list, under
  /// tag 2.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class CreateOrUpdateClientCommand : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name = "header")]
    public Header Header { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name = "client")]
    public Client Client { get; set; }

    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  [global::ProtoBuf.ProtoContract()]
  public class DeactivateClientCommand : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name = "header")]
    public Header Header { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name = "client_id")]
    public Uuid ClientId { get; set; }
    /// <summary>
    /// This flag has no Name and no DefaultValue. A sender that omits tag 3 is read as false.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3)]
    public bool suppressMissingIdError { get; set;}

    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  /// <summary>
  /// Unlike DeactivateClientCommand, this command has no tag 3 flag. A tag 3 value sent to it would
  /// be kept only as extension data.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class ReactivateClientCommand : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name = "header")]
    public Header Header { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name = "client_id")]
    public Uuid ClientId { get; set; }
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  /// <summary>
  /// This has the same shape as DeactivateContactCommand and ReactivateContactCommand, so only the
  /// message type decides which operation is meant.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class DeleteContactCommand : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name = "header")]
    public Header Header { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name = "contact_id")]
    public Uuid ContactId { get; set; }

    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  /// <summary>
  /// Carries the Employee payload at tag 2, mirroring CreateOrUpdateClientCommand and
  /// CreateOrUpdateContactCommand.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class CreateOrUpdateEmployeeCommand : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name = "header")]
    public Header Header { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name = "employee")]
    public Employee Employee { get; set; }

    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  [global::ProtoBuf.ProtoContract()]
  public class DeactivateEmployeeCommand : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name = "header")]
    public Header Header { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name = "employee_id")]
    public Uuid EmployeeId { get; set; }
    /// <summary>
    /// This works the same way as the flag on DeactivateClientCommand: tag 3, unnamed, and false
    /// when absent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3)]
    public bool suppressMissingIdError { get; set; }

    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  [global::ProtoBuf.ProtoContract()]
  public class ReactivateEmployeeCommand : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name = "header")]
    public Header Header { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name = "employee_id")]
    public Uuid EmployeeId { get; set; }

    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  /// <summary>
  /// Identifies the employee by Uuid only, with the same bytes as the deactivate and reactivate
  /// employee commands for equal values.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class DeleteEmployeeCommand : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name = "header")]
    public Header Header { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name = "employee_id")]
    public Uuid EmployeeId { get; set; }

    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  /// <summary>
  /// The specific tax advisor firm data as defined in 'CreateOrUpdateTaxAdvisorFirm'
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class UpdateTaxAdvisorFirmCommand : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, Name = "header")]
    public Header Header { get; set; }

    /// <summary>
    /// TaxAdvisorFirm stays null when tag 2 is missing, so code reading this command cannot assume
    /// a payload is present.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name = "tax_advisor_firm")]
    public TaxAdvisorFirm TaxAdvisorFirm { get; set; }

    private global::ProtoBuf.IExtension __pbn__extensionData;
    /// <summary>
    /// As in every class here, this explicit member routes unknown fields into __pbn__extensionData
    /// so they round-trip unchanged.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }
}
