using System.Collections.Generic;

namespace TelroVo.OneClick.Connector.Configuration
{
    /// <summary>Single sign-on settings of the SDN web application.</summary>
    public class SDNConfiguration
    {
        public string ServerUrl { get; set; }

        public string Path { get; set; }

        public string ClientId { get; set; }

        public List<string> Scopes { get; set; }
    }
}
