/*
 * Declares the protobuf-net contracts for contacts and the links between them. A Contact is a
 * person or legal entity with names, birth date, addresses, email and phone. A Relationship joins
 * two contact ids and names its type by id. RelationshipType describes such a type with a name, a
 * description and a group id. Relationships refer to contacts and types by Uuid, not by object, so
 * the ids must match the Ids of the contacts sent alongside them.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace eldetec.cpm.api.proto3
{
  /// <summary>
  /// A person or legal entity: the client itself (Client.Contact) or one of its relatives.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class Contact : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// For the client's own contact this is the client's Uuid, and for a relative it is the
    /// relative's GUID. Relationships point at this value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name = @"id")]
    public Uuid Id { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name = @"contact_type")]
    public ContactType ContactType { get; set; }

    [global::ProtoBuf.ProtoMember(3, Name = @"first_name")]
    [global::System.ComponentModel.DefaultValue("")]
    public string FirstName { get; set; } = "";

    [global::ProtoBuf.ProtoMember(4, Name = @"last_name")]
    [global::System.ComponentModel.DefaultValue("")]
    public string LastName { get; set; } = "";

    [global::ProtoBuf.ProtoMember(5, Name = @"name")]
    [global::System.ComponentModel.DefaultValue("")]
    public string Name { get; set; } = "";

    /// <summary>
    /// A LocalDate, which may be left unset, for example for a legal entity.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, Name = @"birth_date")]
    public LocalDate BirthDate { get; set; }

    /// <summary>
    /// This is a repeated field with a getter only. Callers add to the existing list, and
    /// protobuf-net fills that same list when reading. GetMandantContact adds at most one address.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, Name = @"addresses")]
    public global::System.Collections.Generic.List<Address> Addresses { get; } = new global::System.Collections.Generic.List<Address>();

    [global::ProtoBuf.ProtoMember(8, Name = @"email")]
    [global::System.ComponentModel.DefaultValue("")]
    public string Email { get; set; } = "";

    [global::ProtoBuf.ProtoMember(9, Name = @"phone")]
    [global::System.ComponentModel.DefaultValue("")]
    public string Phone { get; set; } = "";
  }

  /// <summary>
  /// A directed link between two contacts: the target is the source's relative of the given type.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class Relationship : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// Set to the Id of the client's contact when FillContactsForClient builds the link.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name = @"source_contact")]
    public Uuid SourceContact { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name = @"target_contact")]
    public Uuid TargetContact { get; set; }

    /// <summary>
    /// Holds the Id of a RelationshipType, such as the spouse or child id from
    /// FillCpmClientContacts.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name = @"relationship_type")]
    public Uuid RelationshipType { get; set; }
  }

  [global::ProtoBuf.ProtoContract()]
  public class RelationshipType : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// Relationship.RelationshipType refers to this Id.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name = @"id")]
    public Uuid Id { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name = @"name")]
    [global::System.ComponentModel.DefaultValue("")]
    public string Name { get; set; } = "";

    [global::ProtoBuf.ProtoMember(3, Name = @"description")]
    [global::System.ComponentModel.DefaultValue("")]
    public string Description { get; set; } = "";

    /// <summary>
    /// Id of a group the type belongs to.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name = @"group")]
    public Uuid Group { get; set; }
  }
}
