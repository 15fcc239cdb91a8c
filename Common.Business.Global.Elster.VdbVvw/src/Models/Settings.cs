using Dorrinex.Framework.Base;
using Newtonsoft.Json;
using System;

namespace Common.Business.Global.Elster.VdbVvw.Models
{
  /// <summary>
  /// Settings as returned by the registry; both values may be null when nothing has been stored
  /// yet.
  /// </summary>
  public class Settings
  {
    /// <summary>
    /// Gets or sets the (nullable) integer identifier of the last selected Organisation
    /// </summary>
    [JsonProperty("lastOrganizationId")]
    public int? LastOrganizationId { get; set; }

    /// <summary>
    /// Gets or sets the (nullable) timestamp, whether the information content is dismissed
    /// Muss String sein, da der Anwender das anzeigt. Ist kein sauberer Datentyp (Timestamp), wird debei erkannt.
    /// </summary>
    [JsonProperty("informationDismissedAt")]
    public string InformationDismissedAt { get; set; }
  }

  /// <summary>
  /// Modell class for the partial update settings
  /// </summary>
  public class UpdateSettings
  {
    /// <summary>
    /// Gets or sets the integer identifier of the last selected Organisation
    /// </summary>
    [JsonProperty("lastOrganizationId")]
    public int? LastOrganizationId { get; set; }

    /// <summary>
    /// Gets or sets the (nullable) timestamp, whether the information content is dismissed
    /// Muss String sein, da der Anwender das anzeigt. Ist kein sauberer Datentyp (Timestamp), wird debei erkannt.
    /// </summary>
    [JsonProperty("informationDismissedAt")]
    public string InformationDismissedAt { get; set; }
  }
}
