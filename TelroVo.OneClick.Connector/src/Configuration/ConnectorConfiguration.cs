using System.Collections.Generic;

namespace TelroVo.OneClick.Connector.Configuration
{
    /// <summary>All environments the factory can be prepared for.</summary>
    internal class ConnectorConfiguration
    {
        public List<EnvironmentConfiguration> Environments { get; set; }
    }
}
