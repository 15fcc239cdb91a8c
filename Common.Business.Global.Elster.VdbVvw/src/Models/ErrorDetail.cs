using Newtonsoft.Json;
using System.Collections.Generic;

namespace Common.Business.Global.Elster.VdbVvw.Models
{
  /// <summary>
  /// Represents an error object.
  /// </summary>
  public class ErrorDetail
  {
    #region -- Properties

    /// <summary>
    /// Gets or sets the human-readable explanation specific to the error.
    /// </summary>
    [JsonProperty("detail")]
    public string Detail { get; set; }

    /// <summary>
    /// Values to insert into the detail text, keyed by placeholder name; may be null when the error
    /// has none.
    /// </summary>
    [JsonProperty("detailValues")]
    public Dictionary<string, string> DetailValues { get; set; }

    /// <summary>
    /// Gets or sets a JSON pointer to the offending entity (eg. /data/abc).
    /// </summary>
    [JsonProperty("pointer")]
    public string Pointer { get; set; }

    /// <summary> Gets or sets the cookie or parameter name that caused the error in cases where body pointers aren't available. </summary>
    [JsonProperty("parameter")]
    public string Parameter { get; set; }

    /// <summary> Gets or sets the  header that caused the error in cases where body pointers aren't available. </summary>
    [JsonProperty("header")]
    public string Header { get; set; }

    /// <summary>
    /// Gets or sets the error code.
    /// </summary>
    [JsonProperty("code")]
    public string Code { get; set; }

    #endregion

  }
}
