using System;

namespace TelroVo.OneClick.Connector.Model
{
    /// <summary>An alternate credential of the portal; sent as {"Value":…,"ExpiresOn":…}.</summary>
    public class Secret
    {
        public string Value { get; set; }

        public DateTime ExpiresOn { get; set; }
    }
}
