using Newtonsoft.Json;
using System.Collections.Generic;

namespace Common.Business.Global.Elster.VdbVvw.Models
{
  /// <summary>
  /// Represents an info message to be displayed to the user
  /// </summary>
  public class InfoDialogMessage
  {
    /// <summary>
    /// Gets or sets the title of the info dialog
    /// </summary>
    [JsonProperty("title")]
    public string Title { get; set; }

    /// <summary>
    /// Gets or sets the content of the info dialog
    /// </summary>
    [JsonProperty("content")]
    public List<ContentNode> Content { get; set; }

    /// <summary>
    /// Gets or sets the type of the message
    /// </summary>
    [JsonProperty("type")]
    public InfoDialogMessageType Type { get; set; }
  }
}
