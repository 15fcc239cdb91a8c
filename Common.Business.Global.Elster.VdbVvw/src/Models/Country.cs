using Newtonsoft.Json;
using System.Collections.Generic;

namespace Common.Business.Global.Elster.VdbVvw.Models
{
  /// <summary>
  /// Represents a country in the German list of internationally valid abbreviation for countries (ISO 3166-1 alpha-3).
  /// </summary>
  public class Country
  {
    /// <summary>
    /// Gets or sets an abbreviation for a country in ISO 3166-1 alpha-3 format.
    /// </summary>
    [JsonProperty("code")]
    public string Code { get; set; }

    /// <summary>
    /// Gets or sets the (nullable) sorting position of the country in a list of countries.
    /// </summary>
    [JsonProperty("sort")]
    public int? Sort { get; set; }
  }

  /// <summary>
  /// Represents a collection of Country objects, in the German list of internationally valid abbreviation for countries (ISO 3166-1 alpha-3).
  /// </summary>
  public class CountryList
  {
    /// <summary>
    /// Gets or sets the list of countries.
    /// </summary>
    [JsonProperty("countries")]
    public List<Country> Countries { get; set; }
  }
}
