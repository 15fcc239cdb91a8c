using Newtonsoft.Json;

namespace Common.Business.Global.Elster.VdbVvw.Models
{
  /// <summary>
  /// Represents a tax office with its main attributes.
  /// </summary>
  public class TaxOffice2026
  {
    /// <summary>
    /// Gets or sets the unique identifier of the tax office.
    /// </summary>
    [JsonProperty("id")]
    public int Id { get; set; }

    /// <summary>
    /// Gets or sets the descriptive name of the tax office.
    /// </summary>
    [JsonProperty("description")]
    public string Description { get; set; }

    /// <summary>
    /// Gets or sets the short code for the federal state where the tax office is located.
    /// </summary>
    [JsonProperty("federalStateShortCode")]
    public FederalStateShortCode FederalStateShortCode { get; set; }

    /// <summary>
    /// Gets or sets the date since when the tax office is inactive (nullable).
    /// </summary>
    [JsonProperty("inactiveSince")]
    public string InactiveSince { get; set; }
  }
}
