using Newtonsoft.Json;
using System.Collections.Generic;

namespace Common.Business.Global.Elster.VdbVvw.Models
{
  /// <summary>
  /// Represents the response for retrieving contract document types
  /// </summary>
  public class GetContractDocumentTypes
  {
    /// <summary>
    /// Gets or sets the list of document types
    /// </summary>
    [JsonProperty("documents")]
    public List<ContractDocumentType> Documents { get; set; }
  }
}
