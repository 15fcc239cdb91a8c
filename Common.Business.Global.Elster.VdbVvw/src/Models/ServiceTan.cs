/*
 * Request or response body holding a single TAN string under the key "tan".
 */
using Dorrinex.Framework.Base;
using Common.Business.Global.Elster.VdbVvw.Models;
using Newtonsoft.Json;

namespace Common.Business.Global.Elster.VdbVvw.Models
{
  public class ServiceTan
  {
    [JsonProperty("tan")]
    public string Tan { get; set; }
  }
}
