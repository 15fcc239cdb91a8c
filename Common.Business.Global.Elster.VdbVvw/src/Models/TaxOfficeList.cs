using Newtonsoft.Json;
using System.Collections.Generic;

namespace Common.Business.Global.Elster.VdbVvw.Models
{
  /// <summary>
  /// Represents a collection of TaxOffice objects.
  /// </summary>
  public class TaxOfficeList
  {
    /// <summary>
    /// Gets or sets the list of tax offices.
    /// </summary>
    [JsonProperty("taxOffices")]
    public List<TaxOffice2026> TaxOffices { get; set; }
  }
}
