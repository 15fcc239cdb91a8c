/*
 * Defines protobuf-net wire contracts for command messages. Each class only holds data:
 * protobuf-net writes and reads its tagged properties, and the class has no behavior beyond
 * construction. Every command carries a Header at tag 1, followed by a payload of nested messages,
 * ids, strings or collections. Each class implements IExtensible, so fields it does not declare
 * are kept in a private store and written back out instead of being dropped. Collection properties
 * are created empty in constructors and have private setters, so code fills them by adding items
 * rather than assigning new collections.
 */
namespace eldetec.cpm.api.proto3 {
  /// <summary>
  /// Full snapshot command with three single messages (header, tax advisor firm, companion
  /// configuration) and eleven lists, using tags 1 through 14 with none skipped. The tag identifies
  /// a field on the wire, not the property name. Renumbering an existing tag would change how bytes
  /// from other senders decode, so a new field needs an unused number.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute()]
  public class FullSyncCommand : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Holds wire fields whose tags this class does not declare. It stays null until protobuf-net
    /// requests it with createIfMissing set, and its contents are emitted again on serialization.
    /// </summary>
    private global::ProtoBuf.IExtension __pbn__extensionData;
    /// <summary>
    /// Explicit interface implementation, so it is reachable only through IExtensible, which is the
    /// path protobuf-net uses. Extensible.GetExtensionObject creates the store in the field passed
    /// by ref when createIfMissing is true; otherwise it returns what is already there, which may
    /// be null.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// Creates all eleven lists up front, so none is null after construction or after decoding a
    /// message that has no entries for a list. protobuf-net appends decoded items to these existing
    /// instances. The private setters mean callers also add to them instead of replacing them.
    /// </summary>
    public FullSyncCommand() {
      this.Clients = new global::System.Collections.Generic.List<eldetec.cpm.api.proto3.Client>();
      this.Contacts = new global::System.Collections.Generic.List<eldetec.cpm.api.proto3.Contact>();
      this.Employees = new global::System.Collections.Generic.List<eldetec.cpm.api.proto3.Employee>();
      this.ClientTeamMembers = new global::System.Collections.Generic.List<eldetec.cpm.api.proto3.ClientTeamMember>();
      this.Roles = new global::System.Collections.Generic.List<eldetec.cpm.api.proto3.Role>();
      this.FreeFieldDefinitions = new global::System.Collections.Generic.List<eldetec.cpm.api.proto3.FreeFieldDefinition>();
      this.Relationships = new global::System.Collections.Generic.List<eldetec.cpm.api.proto3.Relationship>();
      this.RelationshipTypes = new global::System.Collections.Generic.List<eldetec.cpm.api.proto3.RelationshipType>();
      this.timeFrames = new global::System.Collections.Generic.List<eldetec.cpm.api.proto3.Frame>();
      this.BusinessUnits = new global::System.Collections.Generic.List<eldetec.cpm.api.proto3.BusinessUnit>();
      this.BusinessUnitGroups = new global::System.Collections.Generic.List<eldetec.cpm.api.proto3.BusinessUnitGroup>();
    }
    
    /// <summary>
    /// Message-typed member: it is null until assigned, and a null value is left out of the output
    /// rather than written as an empty message.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"header")]
    public Header Header { get; set; }
    
    /// <summary>
    /// Single nested message that the constructor does not create, so code reading a decoded
    /// command must allow for it being null.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(2, Name=@"tax_advisor_firm")]
    public TaxAdvisorFirm TaxAdvisorFirm { get; set; }

    /// <summary>
    /// Repeated field: each Client is written as its own tag-3 entry, and an empty list writes
    /// nothing. An empty list and an absent field therefore decode to the same empty list.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(3, Name=@"clients")]
    public global::System.Collections.Generic.List<eldetec.cpm.api.proto3.Client> Clients { get; private set; }

    [global::ProtoBuf.ProtoMemberAttribute(4, Name=@"contacts")]
    public global::System.Collections.Generic.List<eldetec.cpm.api.proto3.Contact> Contacts { get; private set; }

    [global::ProtoBuf.ProtoMemberAttribute(5, Name=@"employees")]
    public global::System.Collections.Generic.List<eldetec.cpm.api.proto3.Employee> Employees { get; private set; }

    [global::ProtoBuf.ProtoMemberAttribute(6, Name=@"client_team_members")]
    public global::System.Collections.Generic.List<eldetec.cpm.api.proto3.ClientTeamMember> ClientTeamMembers { get; private set; }

    [global::ProtoBuf.ProtoMemberAttribute(7, Name=@"roles")]
    public global::System.Collections.Generic.List<eldetec.cpm.api.proto3.Role> Roles { get; private set; }
    
    /// <summary>
    /// Single message placed between list tags. Like TaxAdvisorFirm, it starts null and is omitted
    /// when unset.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(8, Name=@"companion_configuration")]
    public CompanionConfiguration CompanionConfiguration { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(9, Name=@"free_field_definitions")]
    public global::System.Collections.Generic.List<eldetec.cpm.api.proto3.FreeFieldDefinition> FreeFieldDefinitions { get; private set; }

    /// <summary>
    /// The schema name is Relationship rather than a snake_case plural. Names affect only generated
    /// schema and name-based output; binary encoding depends on tag 10 alone, so the name can be
    /// changed without breaking existing bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(10, Name=@"Relationship")]
    public global::System.Collections.Generic.List<eldetec.cpm.api.proto3.Relationship> Relationships { get; private set; }

    [global::ProtoBuf.ProtoMemberAttribute(11, Name=@"relationship_types")]
    public global::System.Collections.Generic.List<eldetec.cpm.api.proto3.RelationshipType> RelationshipTypes { get; private set; }

    /// <summary>
    /// No Name is given, so protobuf-net falls back to the property name timeFrames for schema
    /// output. On the wire only tag 12 matters.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(12)]
    public global::System.Collections.Generic.List<eldetec.cpm.api.proto3.Frame> timeFrames { get; private set; }

    /// <summary>
    /// Schema name is singular although the field is repeated; each BusinessUnit is written as a
    /// separate tag-13 entry.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(13, Name=@"business_unit")]
    public global::System.Collections.Generic.List<eldetec.cpm.api.proto3.BusinessUnit> BusinessUnits { get; private set; }
    /// <summary>
    /// Tag 14 is the highest tag in this class.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(14, Name=@"business_unit_group")]
    public global::System.Collections.Generic.List<eldetec.cpm.api.proto3.BusinessUnitGroup> BusinessUnitGroups { get; private set; }
  }

  /// <summary>
  /// Narrower sync payload with five lists and no single messages apart from the header. Tags for
  /// same-named fields differ from FullSyncCommand: clients is 2 here and 3 there, contacts 3
  /// versus 4, employees 6 versus 5. Bytes from one class decoded as the other would put fields in
  /// the wrong members or in the extension store.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute()]
  public class ClientFullSyncCommand : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Per-instance store for undeclared fields, handled the same way as in FullSyncCommand.
    /// </summary>
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// Same pattern as FullSyncCommand: all five lists exist from construction, so both the decoder
    /// and callers always have a list to add to.
    /// </summary>
    public ClientFullSyncCommand() {
      this.Clients = new global::System.Collections.Generic.List<eldetec.cpm.api.proto3.Client>();
      this.Contacts = new global::System.Collections.Generic.List<eldetec.cpm.api.proto3.Contact>();
      this.ClientTeamMembers = new global::System.Collections.Generic.List<eldetec.cpm.api.proto3.ClientTeamMember>();
      this.Relationships = new global::System.Collections.Generic.List<eldetec.cpm.api.proto3.Relationship>();
      this.Employees = new global::System.Collections.Generic.List<eldetec.cpm.api.proto3.Employee>();
    }
    
    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"header")]
    public Header Header { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(2, Name=@"clients")]
    public global::System.Collections.Generic.List<eldetec.cpm.api.proto3.Client> Clients { get; private set; }

    [global::ProtoBuf.ProtoMemberAttribute(3, Name=@"contacts")]
    public global::System.Collections.Generic.List<eldetec.cpm.api.proto3.Contact> Contacts { get; private set; }

    [global::ProtoBuf.ProtoMemberAttribute(4, Name=@"client_team_members")]
    public global::System.Collections.Generic.List<eldetec.cpm.api.proto3.ClientTeamMember> ClientTeamMembers { get; private set; }

    /// <summary>
    /// Repeated field with the capitalized schema name Relationship, matching FullSyncCommand even
    /// though the tag is 5 here rather than 10.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(5, Name=@"Relationship")]
    public global::System.Collections.Generic.List<eldetec.cpm.api.proto3.Relationship> Relationships { get; private set; }

    [global::ProtoBuf.ProtoMemberAttribute(6, Name=@"employees")]
    public global::System.Collections.Generic.List<eldetec.cpm.api.proto3.Employee> Employees { get; private set; }
  }

  /// <summary>
  /// Has no constructor, so Header and CompanionConfiguration both start null. A decoded message
  /// without field 2 leaves CompanionConfiguration null.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute()]
  public class UpdateCompanionConfigurationCommand : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    
    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"header")]
    public Header Header { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(2, Name=@"companion_configuration")]
    public CompanionConfiguration CompanionConfiguration { get; set; }
  }

  /// <summary>
  /// AddToClientTeamCommand and RemoveFromClientTeamCommand declare identical members and tags.
  /// Their encoded bytes cannot be told apart, so a receiver has to choose the class from context
  /// outside the payload.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute()]
  public class AddToClientTeamCommand : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    
    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"header")]
    public Header Header { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(2, Name=@"client_team_member")]
    public ClientTeamMember ClientTeamMember { get; set; }
  }

  /// <summary>
  /// Mirror of AddToClientTeamCommand: one ClientTeamMember at tag 2 after the header.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute()]
  public class RemoveFromClientTeamCommand : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"header")]
    public Header Header { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(2, Name=@"client_team_member")]
    public ClientTeamMember ClientTeamMember { get; set; }
  }

  /// <summary>
  /// Carries a whole list of team members together with a client id at tag 3, so the list and the
  /// id travel in one message.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute()]
  public class SyncClientTeamCommand : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// Only the list is created here; Header and ClientId stay null until assigned.
    /// </summary>
    public SyncClientTeamCommand() {
      this.ClientTeamMembers = new global::System.Collections.Generic.List<eldetec.cpm.api.proto3.ClientTeamMember>();
    }
    
    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"header")]
    public Header Header { get; set; }

    /// <summary>
    /// The schema name client_team_member is singular even though this is a repeated field. Each
    /// member is written as its own tag-2 entry.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(2, Name=@"client_team_member")]
    public global::System.Collections.Generic.List<eldetec.cpm.api.proto3.ClientTeamMember> ClientTeamMembers { get; private set; }

    [global::ProtoBuf.ProtoMemberAttribute(3, Name=@"client_id")]
    public Uuid ClientId { get; set; }
  }

  /// <summary>
  /// Single-relationship counterpart of the Relationships lists in the two sync commands. The
  /// Relationship member starts null.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute()]
  public class CreateOrUpdateRelationship : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"header")]
    public Header Header { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(2, Name=@"relationship")]
    public Relationship Relationship { get; set; }
  }

  /// <summary>
  /// Carries two contact ids at tags 2 and 3 and no Relationship message. Both Uuid members start
  /// null and are omitted when unset.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute()]
  public class DeleteRelationship : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    
    
    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"header")]
    public Header Header { get; set; }

    /// <summary>
    /// Source and target are distinct tags of the same type. Assigning them the other way round
    /// still encodes and decodes without error but changes the meaning of the message.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(2, Name=@"source_contact")]
    public Uuid SourceContact { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(3, Name=@"target_contact")]
    public Uuid TargetContact { get; set; }
  }

  /// <summary>
  /// Property name relationshipTypes and schema name relationshipType break the snake_case pattern
  /// used elsewhere. Only tag 2 affects the binary encoding.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute()]
  public class SyncRelationshipTypeCommand : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// Creates the list so decoding and callers never meet a null collection.
    /// </summary>
    public SyncRelationshipTypeCommand() {
      this.relationshipTypes = new global::System.Collections.Generic.List<eldetec.cpm.api.proto3.RelationshipType>();
    }
    
    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"header")]
    public Header Header { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(2, Name=@"relationshipType")]
    public global::System.Collections.Generic.List<eldetec.cpm.api.proto3.RelationshipType> relationshipTypes { get; private set; }
  }

  /// <summary>
  /// Declares tags 1, 2 and 4 only. A field 3 arriving on the wire is not mapped to any property
  /// and is kept in the extension store instead.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute()]
  public class CreateServiceAgreementFromTemplateCommand : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"header")]
    public Header Header { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(2, Name=@"service_agreement")]
    public ServiceAgreementFromTemplate ServiceAgreement { get; set; }

    /// <summary>
    /// Tag 4, not 3, follows the service agreement. Adding a member at tag 3 would claim any field
    /// 3 data currently held in the extension store.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(4, Name=@"frames_update")]
    public FramesUpdate FramesUpdate { get; set; }
  }

  /// <summary>
  /// Same layout as ServiceAgreementDeleteAllProcessCommand and
  /// ServiceAgreementRestartProcessCommand: a header plus one nested message at tag 2. Only the
  /// nested type differs between them, so the receiver selects the class by context.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute()]
  public class ServiceAgreementStopProcessCommand : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"header")]
    public Header Header { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(2, Name=@"processes_to_stop")]
    public StopProcess ProcessesToStop { get; set; }
  }

  /// <summary>
  /// Header plus one DeleteProcess at tag 2; the nested message starts null.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute()]
  public class ServiceAgreementDeleteAllProcessCommand : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"header")]
    public Header Header { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(2, Name=@"processes_to_delete")]
    public DeleteProcess ProcessesToDelete { get; set; }
  }

  /// <summary>
  /// Header plus one deactivation payload at tag 2.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute()]
  public class ServiceAgreementDeactivateCommand : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"header")]
    public Header Header { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(2, Name=@"service_agreement_deactivate")]
    public ServiceAgreementDeactivate ServiceAgreementDeactivate { get; set; }
  }

  /// <summary>
  /// Header plus one RestartProcess at tag 2, with the same layout as the stop and delete-all
  /// commands.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute()]
  public class ServiceAgreementRestartProcessCommand : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"header")]
    public Header Header { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(2, Name=@"processes_to_restart")]
    public RestartProcess ProcessesToRestart { get; set; }
  }

  /// <summary>
  /// Header plus one deletion payload at tag 2; the nested message starts null.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute()]
  public class ServiceAgreementWithProcessesDeleteCommand : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"header")]
    public Header Header { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(2, Name=@"service_agreement_delete")]
    public ServiceAgreementDelete ServiceAgreementDelete { get; set; }
  }

  /// <summary>
  /// Targets one process id and carries two date/option pairs: firm at tags 3 and 4, client at tags
  /// 5 and 6. Each member is independent, so a message can set one pair and leave the other out.
  /// Unset LocalDate members are null and not written.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute()]
  public class AdjustProcessDeliveryDatesCommand : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"header")]
    public Header Header { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(2, Name=@"process_id")]
    public Uuid ProcessId { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(3, Name=@"firm_delivery_date")]
    public LocalDate FirmDeliveryDate { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(4, Name=@"firm_delivery_date_option")]
    public Deliverydateoption FirmDeliveryDateOption { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(5, Name=@"client_delivery_date")]
    public LocalDate ClientDeliveryDate { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(6, Name=@"client_delivery_date_option")]
    public Deliverydateoption ClientDeliveryDateOption { get; set; }
  }

  /// <summary>
  /// The four deactivate and reactivate commands each carry only a header and one Uuid at tag 2.
  /// The business-unit pair shares tags and types, as does the group pair, so the action is known
  /// only from which class is used.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute()]
  public class DeactivateBusinessUnitCommand : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"header")]
    public Header Header { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(2, Name=@"business_unit_id")]
    public Uuid BusinessUnitId { get; set; }
  }
  
  /// <summary>
  /// Same layout as DeactivateBusinessUnitCommand, but the schema name of tag 2 is
  /// business_unit_group_id.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute()]
  public class DeactivateBusinessUnitGroupCommand : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"header")]
    public Header Header { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(2, Name=@"business_unit_group_id")]
    public Uuid BusinessUnitGroupId { get; set; }
  }

  /// <summary>
  /// Encodes identically to DeactivateBusinessUnitCommand.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute()]
  public class ReactivateBusinessUnitCommand : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"header")]
    public Header Header { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(2, Name=@"business_unit_id")]
    public Uuid BusinessUnitId { get; set; }

  }

  /// <summary>
  /// Encodes identically to DeactivateBusinessUnitGroupCommand.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute()]
  public class ReactivateBusinessUnitGroupCommand : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"header")]
    public Header Header { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(2, Name=@"business_unit_group_id")]
    public Uuid BusinessUnitGroupId { get; set; }
  }

  /// <summary>
  /// Header plus one BusinessUnit message; an unset unit is null and omitted.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute()]
  public class CreateOrUpdateBusinessUnitCommand : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"header")]
    public Header Header { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(2, Name=@"business_unit")]
    public BusinessUnit BusinessUnit { get; set; }
  }
  
  /// <summary>
  /// Header plus one BusinessUnitGroup message, the group counterpart of
  /// CreateOrUpdateBusinessUnitCommand.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute()]
  public class CreateOrUpdateBusinessUnitGroupCommand : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"header")]
    public Header Header { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(2, Name=@"business_unit_group")]
    public BusinessUnitGroup BusinessUnitGroup { get; set; }
  }

  /// <summary>
  /// Pairs a business unit id at tag 2 with a service agreement id at tag 3. Both Uuid members
  /// start null.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute()]
  public class UpdateBusinessUnitForServiceAgreementCommand : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    
    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"header")]
    public Header Header { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(2, Name=@"business_unit_id")]
    public Uuid BusinessUnitId { get; set; }

    /// <summary>
    /// No Name is given, so schema output uses the property name serviceAgreementId; the wire uses
    /// tag 3.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(3)]
    public Uuid serviceAgreementId { get; set; }
  }

  /// <summary>
  /// Header plus a free-form State string; this class does not validate its contents.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute()]
  public class ReadyForFullSyncCommand : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"header")]
    public Header Header { get; set; }

    /// <summary>
    /// The DefaultValue attribute and the initializer match. protobuf-net skips writing State while
    /// it equals that default, and a message without field 2 decodes with the initializer's value
    /// rather than null.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(2, Name=@"state")]
    [global::System.ComponentModel.DefaultValue("")]
    public string State { get; set; } = "";
  }

  /// <summary>
  /// Three string fields with no Name, so schema output uses the property names.
  /// lastFailedMsgReceivedAt is carried as text, and no time format is checked here.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute()]
  public class NotifyFailedMigrationStateCommand : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"header")]
    public Header Header { get; set; }
    
    
    /// <summary>
    /// Same default handling as State in ReadyForFullSyncCommand: a value equal to the default is
    /// not written and reads back as the initializer value.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(2)]
    [global::System.ComponentModel.DefaultValue("")]
    public string companionSystem { get; set; } = "";

    /// <summary>
    /// Plain string with the same default handling as companionSystem.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(3)]
    [global::System.ComponentModel.DefaultValue("")]
    public string lastFailedMsgReceivedAt { get; set; } = "";

    /// <summary>
    /// Plain string with the same default handling as the other two fields.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(4)]
    [global::System.ComponentModel.DefaultValue("")]
    public string failedReason { get; set; } = "";

  }

  /// <summary>
  /// Groups a list of checkpoints under one application id and one client id. Both ids are separate
  /// Uuid messages that start null.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute()]
  public class SetCheckpointCommand : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// Creates the checkpoint list so it is never null, even when a decoded message has no tag-4
    /// entries.
    /// </summary>
    public SetCheckpointCommand() {
      this.Checkpoints = new global::System.Collections.Generic.List<eldetec.cpm.api.proto3.Checkpoint>();
    }
    
    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"header")]
    public Header Header { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(2, Name=@"application_id")]
    public Uuid ApplicationId { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(3, Name=@"client_id")]
    public Uuid ClientId { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(4, Name=@"checkpoints")]
    public global::System.Collections.Generic.List<eldetec.cpm.api.proto3.Checkpoint> Checkpoints { get; private set; }
  }

  /// <summary>
  /// Header-only command: the message type carries its meaning, and the body encodes at most field
  /// 1.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute()]
  public class SendCpmSyncRequestCommand : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"header")]
    public Header Header { get; set; }
  }

  /// <summary>
  /// Sends string key/value pairs after the header.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute()]
  public class CompanionInfoCommand : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    public CompanionInfoCommand() {
      // Creates the dictionary up front; because the setter is private, decoding and callers fill
      // this instance.
      this.CompanionInfos = new global::System.Collections.Generic.Dictionary<string, string>();

    }

    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"header")]
    public Header Header { get; set; }

    /// <summary>
    /// ProtoMap encodes each entry as a key/value pair under tag 2. XmlIgnore keeps XmlSerializer
    /// away from the Dictionary, which it cannot handle, and does not affect protobuf encoding.
    /// </summary>
    [global::System.Xml.Serialization.XmlIgnore]
    [global::ProtoBuf.ProtoMemberAttribute(2, Name=@"companion_infos")]
    [global::ProtoBuf.ProtoMap]
    public global::System.Collections.Generic.Dictionary<string, string> CompanionInfos { get; private set; }

  }

  /// <summary>
  /// Header plus a repeated list of DomainAccess entries at tag 2.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute()]
  public class DomainAccessCommand : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    public DomainAccessCommand() {
    // Creates the list so it is non-null after construction and after decoding.
    this.domainAccessLists = new global::System.Collections.Generic.List<eldetec.cpm.api.proto3.DomainAccess>();
    }
    
    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"header")]
    public Header Header { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(2, Name=@"domainAccessList")]
    public global::System.Collections.Generic.List<eldetec.cpm.api.proto3.DomainAccess> domainAccessLists { get; private set; }
  }
  
  
  /// <summary>
  /// Header plus a repeated list of MemberAppAccess entries; the schema name is snake_case, unlike
  /// DomainAccessCommand.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute()]
  public class MemberAppAccessCommand : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    public MemberAppAccessCommand() {
      this.MemberAppAccessLists = new global::System.Collections.Generic.List<eldetec.cpm.api.proto3.MemberAppAccess>();
    }
    
    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"header")]
    public Header Header { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(2, Name=@"member_app_access_list")]
    public global::System.Collections.Generic.List<eldetec.cpm.api.proto3.MemberAppAccess> MemberAppAccessLists { get; private set; }
  }
  

  /// <summary>
  /// Header plus one nested message at tag 2. Its schema name mixes camelCase and snake_case, which
  /// matters only for name-based output.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute()]
  public class ServiceAgreementDeliveryDateConfigurationChangeCommand : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    
    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"header")]
    public Header Header { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(2, Name=@"change_serviceAgreement_deliveryDate")]
    public ChangeServiceAgreementDeliveryDateConfiguration changeserviceAgreementdeliveryDate { get; set; }
  }

  /// <summary>
  /// Header plus a repeated list of AntiMoneyLaunderingData at tag 2. The constructor creates the
  /// list empty.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute()]
  public class AntiMoneyLaunderingDataSyncCommand : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    public AntiMoneyLaunderingDataSyncCommand() {
      this.AntiMoneyLaunderingDatas = new global::System.Collections.Generic.List<eldetec.cpm.api.proto3.AntiMoneyLaunderingData>();
    }
    
    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"header")]
    public Header Header { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(2, Name=@"anti_money_laundering_data")]
    public global::System.Collections.Generic.List<eldetec.cpm.api.proto3.AntiMoneyLaunderingData> AntiMoneyLaunderingDatas { get; private set; }
  }

  /// <summary>
  /// Header plus a repeated list of FrameSettingsUpdate at tag 2. An empty list writes nothing and
  /// decodes back as an empty list.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute()]
  public class UpdateFrameSettingsCommand : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    public UpdateFrameSettingsCommand() {
      this.FrameSettingsUpdates = new global::System.Collections.Generic.List<eldetec.cpm.api.proto3.FrameSettingsUpdate>();
    }

    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"header")]
    public Header Header { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(2, Name=@"frame_settings_updates")]
    public global::System.Collections.Generic.List<eldetec.cpm.api.proto3.FrameSettingsUpdate> FrameSettingsUpdates { get; private set; }
  }

}
