using Newtonsoft.Json;

namespace Common.Business.Global.Elster.VdbVvw.Models
{
  /// <summary>
  /// Represents a GET User result.
  /// </summary>
  public class User2026
  {
    /// <summary>
    /// Gets or sets the unique identifier of the user.
    /// </summary>
    [JsonProperty("id")]
    public string Id { get; set; }

    /// <summary>
    /// Gets or sets the user type of the user.
    /// </summary>
    [JsonProperty("userType")]
    public UserType UserType { get; set; }

    /// <summary>
    /// Gets or sets the login type of the user.
    /// </summary>
    [JsonProperty("loginType")]
    public LoginType LoginType { get; set; }

    /// <summary>
    /// Gets or sets the first name of the user.
    /// </summary>
    [JsonProperty("firstName")]
    public string FirstName { get; set; }

    /// <summary>
    /// Gets or sets the optional last name of the user.
    /// </summary>
    [JsonProperty("lastName")]
    public string LastName { get; set; }
  }
}
