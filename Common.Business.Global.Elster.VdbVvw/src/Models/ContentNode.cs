using Newtonsoft.Json;
using System.Collections.Generic;

namespace Common.Business.Global.Elster.VdbVvw.Models
{
  /// <summary>
  /// Represents a node in the display content
  /// </summary>
  public class ContentNode
  {
    /// <summary>
    /// Gets or sets the type of the node
    /// </summary>
    [JsonProperty("type")]
    public ContentNodeType Type { get; set; }

    /// <summary>
    /// Gets or sets the text contained in the node. Either this or the href must be provided
    /// </summary>
    [JsonProperty("text")]
    public string Text { get; set; }

    /// <summary>
    /// Gets or sets the href (link) contained in the node. Either this or the text must be provided
    /// </summary>
    [JsonProperty("href")]
    public string Href { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the items are ordered
    /// </summary>
    [JsonProperty("ordered")]
    public bool? Ordered { get; set; }

    /// <summary>
    /// Gets or sets the child nodes
    /// </summary>
    [JsonProperty("children")]
    public List<ContentNode> Children { get; set; }
  }
}
