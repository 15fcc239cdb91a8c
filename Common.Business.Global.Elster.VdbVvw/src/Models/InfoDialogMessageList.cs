using Newtonsoft.Json;
using System.Collections.Generic;

namespace Common.Business.Global.Elster.VdbVvw.Models
{
  /// <summary>
  /// Represents a list of info messages to be displayed to the user
  /// </summary>
  public class InfoDialogMessageList
  {
    /// <summary>
    /// Gets or sets the list of info messages
    /// </summary>
    [JsonProperty("infoDialogMessages")]
    public List<InfoDialogMessage> InfoDialogMessages { get; set; }
  }
}
