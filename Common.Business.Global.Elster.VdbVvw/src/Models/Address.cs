using Newtonsoft.Json;

namespace Common.Business.Global.Elster.VdbVvw.Models
{
  /// <summary>
  /// Represents a postal address.
  /// </summary>
  public class Address
  {
    /// <summary>
    /// Gets or sets the street of the address.
    /// </summary>
    [JsonProperty("street")]
    public string Street { get; set; }

    /// <summary>
    /// Gets or sets the city of the address.
    /// </summary>
    [JsonProperty("city")]
    public string City { get; set; }

    /// <summary>
    /// Gets or sets the postal code of the address.
    /// </summary>
    [JsonProperty("postalCode")]
    public string PostalCode { get; set; }

    /// <summary>
    /// Gets or sets the country of the address.
    /// </summary>
    [JsonProperty("country")]
    public string Country { get; set; }
  }
}
