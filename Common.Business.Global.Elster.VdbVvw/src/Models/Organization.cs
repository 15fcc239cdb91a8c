using Newtonsoft.Json;
using System.Collections.Generic;

namespace Common.Business.Global.Elster.VdbVvw.Models
{
  /// <summary>
  /// Represents an organization.
  /// </summary>
  public class Organization
  {
    #region -- Properties

    /// <summary>
    /// Gets or sets the identifier of the organization.
    /// </summary>
    [JsonProperty("id")]
    public int Id { get; set; }

    /// <summary>
    /// Gets or sets the name of the organization.
    /// </summary>
    [JsonProperty("name")]
    public string Name { get; set; }

    /// <summary>
    /// Gets or sets the name of the organization as used by the chamber (if chamber membership exists).
    /// </summary>
    [JsonProperty("nameByChamber1")]
    public string NameByChamber1 { get; set; }

    /// <summary>
    /// Gets or sets the name of the organization as used by the chamber (if chamber membership exists).
    /// </summary>
    [JsonProperty("nameByChamber2")]
    public string NameByChamber2 { get; set; }

    /// <summary>
    /// Gets or sets the name of the organization as used by the chamber (if chamber membership exists).
    /// </summary>
    [JsonProperty("nameByChamber3")]
    public string NameByChamber3 { get; set; }

    /// <summary>
    /// Gets or sets the name of the organization as used by the chamber (if chamber membership exists).
    /// </summary>
    [JsonProperty("nameByChamber4")]
    public string NameByChamber4 { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the organization is self-employed.
    /// </summary>
    [JsonProperty("selfEmployed")]
    public bool SelfEmployed { get; set; }

    /// <summary>
    /// Gets or sets the title of the organization.
    /// </summary>
    [JsonProperty("title1")]
    public string Title1 { get; set; }

    /// <summary>
    /// Gets or sets the title of the organization.
    /// </summary>
    [JsonProperty("title2")]
    public string Title2 { get; set; }

    /// <summary>
    /// Gets or sets the title of the organization.
    /// </summary>
    [JsonProperty("title3")]
    public string Title3 { get; set; }

    /// <summary>
    /// Gets or sets the title of the organization.
    /// </summary>
    [JsonProperty("title4")]
    public string Title4 { get; set; }

    /// <summary>
    /// Gets or sets the title of the organization.
    /// </summary>
    [JsonProperty("title5")]
    public string Title5 { get; set; }

    /// <summary>
    /// Gets or sets the chamber membership identifier.
    /// </summary>
    [JsonProperty("chamberMembershipId")]
    public string ChamberMembershipId { get; set; }

    /// <summary>
    /// Gets or sets the participant number.
    /// </summary>
    [JsonProperty("participantNumber")]
    public long ParticipantNumber { get; set; }

    /// <summary>
    /// Gets or sets the participant number of the delegated authority, if any.
    /// </summary>
    [JsonProperty("participantNumberDelegatedAuthority")]
    public long? ParticipantNumberDelegatedAuthority { get; set; }

    /// <summary>
    /// Gets or sets the address of the organization.
    /// </summary>
    [JsonProperty("address")]
    public Address Address { get; set; }

    /// <summary>
    /// Gets or sets the national chamber type.
    /// </summary>
    [JsonProperty("chamberType")]
    public ChamberType ChamberType { get; set; }

    /// <summary>
    /// Gets or sets the permissions of the attached user account.
    /// </summary>
    [JsonProperty("permissions")]
    public Permissions Permissions { get; set; }
    #endregion
  }

  /// <summary>
  /// Represents a collection of organizations.
  /// </summary>
  public class OrganizationList
  {
    /// <summary>
    /// Gets or sets the organization list.
    /// </summary>
    [JsonProperty("organizations")]
    public List<Organization> Organizations { get; set; }
  }
}
