using Dorrinex.Framework.Base;
using Newtonsoft.Json;

namespace Common.Business.Global.Elster.VdbVvw.Models
{
  /// <summary>
  /// Identifies one authorisation in a bulk action; only the id is serialized.
  /// </summary>
  public class BulkActionIdentifier
  {
    /// <summary>
    /// AuthorisationId of the authorisation which should be targeted by the bulk action.
    /// </summary>
    [JsonProperty("id")]
    public int Id { get; set; }
  }
}
