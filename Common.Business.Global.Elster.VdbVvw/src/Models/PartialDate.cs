using Newtonsoft.Json;

namespace Common.Business.Global.Elster.VdbVvw.Models
{
  /// <summary>
  /// Represents a date where not all components are known.
  /// </summary>
  public class PartialDate
  {
    /// <summary>
    /// Gets or sets the year.
    /// </summary>
    [JsonProperty("year")]
    public int Year { get; set; }

    /// <summary>
    /// Gets or sets the month (1-12), nullable.
    /// </summary>
    [JsonProperty("month")]
    public int? Month { get; set; }

    /// <summary>
    /// Gets or sets the day of the month (1-31), nullable.
    /// </summary>
    [JsonProperty("day")]
    public int? Day { get; set; }
  }
}
