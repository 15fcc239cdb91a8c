/*
 * Carries a tax office ID and a tax number as JSON, under the keys taxOfficeId and taxNumber.
 */
using Dorrinex.Framework.Base;
using Common.Business.Global.Elster.VdbVvw.Models;
using Newtonsoft.Json;

namespace Common.Business.Global.Elster.VdbVvw.Models
{
  public class ValidationTaxNumberData
  {
    [JsonProperty("taxOfficeId")]
    public int TaxOfficeId { get; set; }

    [JsonProperty("taxNumber")]
    public string TaxNumber { get; set; }
  }
}
