using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Common.Business.Global.Elster.VdbVvw.Models
{
  /// <summary>
  /// Represents a problem detail object.
  /// </summary>
  public class ProblemDetail
  {

    #region -- Properties

    /// <summary>
    /// Gets or sets the reference to document or section describing the problem type.
    /// </summary>
    [JsonProperty("type")]
    public string Type { get; set; }

    /// <summary>
    /// Gets or sets the HTTP status (for convenience).
    /// </summary>
    [JsonProperty("status")]
    public int? Status { get; set; }

    /// <summary>
    /// Gets or sets the short, human-readable summary of the problem type.
    /// </summary>
    [JsonProperty("title")]
    public string Title { get; set; }

    /// <summary>
    /// Gets or sets the human-readable explanation specific to the occurrence of the problem.
    /// </summary>
    [JsonProperty("detail")]
    public string Detail { get; set; }

    /// <summary>
    /// Gets or sets the URI specific to the occurrence of the problem (REQUIRED if multiple elements are returned).
    /// </summary>
    [JsonProperty("instance")]
    public string Instance { get; set; }

    /// <summary>
    /// Gets or sets the application specific code.
    /// </summary>
    [JsonProperty("code")]
    public string Code { get; set; }

    /// <summary>
    /// Gets or sets the errors in the request.
    /// </summary>
    [JsonProperty("errors")]
    public List<ErrorDetail> Errors { get; set; }

    #endregion

  }
}
