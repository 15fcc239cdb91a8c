using System.Collections.Generic;

namespace TelroVo.OneClick.Connector.Configuration
{
    /// <summary>Single sign-on settings of the Portal web application.</summary>
    public class PortalConfiguration
    {
        public string Path { get; set; }

        public string ClientId { get; set; }

        public List<string> Scopes { get; set; }
    }
}
