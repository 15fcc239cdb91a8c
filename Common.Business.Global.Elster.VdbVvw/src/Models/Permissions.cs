using Newtonsoft.Json;

namespace Common.Business.Global.Elster.VdbVvw.Models
{
  /// <summary>
  /// Represents the permissions of the user accessing the API.
  /// </summary>
  public class Permissions
  {
    /// <summary>
    /// Gets or sets the user type of the user making the request to the VDB.
    /// </summary>
    [JsonProperty("userType")]
    public UserType UserType { get; set; }
  }
}
