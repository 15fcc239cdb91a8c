using System.Collections.Generic;

namespace TelroVo.OneClick.Connector.Configuration
{
    /// <summary>
    /// One portal environment: its domain (the servers are services.{Domain}), the authentication
    /// server's path, this application's client and name, and the web applications' settings.
    /// </summary>
    public class EnvironmentConfiguration
    {
        public string Key { get; set; }

        public string Domain { get; set; }

        public string AuthenticationServerPath { get; set; }

        public string ClientId { get; set; }

        public string ClientSecret { get; set; }

        /// <summary>Name of this application; its alternate credentials are kept under it.</summary>
        public string ClientName { get; set; }

        public List<string> Scopes { get; set; }

        public PortalConfiguration Portal { get; set; }

        public SDNConfiguration SDN { get; set; }

        public SalesforceConfiguration Salesforce { get; set; }

        public DocuWareConfiguration DocuWare { get; set; }
    }
}
