/*
 * Supplies a fixed ConnectorConfiguration holding five environment entries: local, development,
 * test, staging and production, each built by its own static method. Every entry has the same
 * shape. The top-level client id, secret and scopes are read by the authorize provider for its
 * token requests. Each web target (Portal, SDN, Salesforce, DocuWare) has its own section, and the
 * web connectors read its client id, path or server and scopes when they build sign-in URLs. Apart
 * from Key, Domain and the SDN server, the values match across environments, so a change to a
 * shared setting has to be made in all five builders.
 */
using System.Collections.Generic;
using TelroVo.OneClick.Connector.Configuration;

namespace TelroVo.OneClick.Connector.Services
{
    /// <summary>
    /// Has no state. Get creates new configuration objects and new lists on every call, so changing
    /// one result does not affect later calls.
    /// </summary>
    internal class InMemoryConfiguration
    {
        /// <summary>
        /// Builds the list in a fixed order, local first and production last, and each entry has a
        /// distinct Key.
        /// </summary>
        public static ConnectorConfiguration Get()
        {
            return new ConnectorConfiguration()
            {
                Environments = new List<EnvironmentConfiguration>()
                {
                    BuildLocalEnvironment(),
                    BuildDevelopmentEnvironment(),
                    BuildTestEnvironment(),
                    BuildStagingEnvironment(),
                    BuildProductionEnvironment()
                }
            };
        }

        /// <summary>
        /// Local settings. The top-level Scopes are joined into oneclick offline_access for token
        /// requests; offline_access is the OpenID Connect scope that asks for a refresh token,
        /// which RefreshTokenAsync needs. The Portal scopes become oneclick openid profile in the
        /// portal sign-in URL. Unlike the other four environments, the SDN section here points at a
        /// server address that includes a port and uses a separate SDN client id.
        /// </summary>
        private static EnvironmentConfiguration BuildLocalEnvironment()
        {
            return new EnvironmentConfiguration()
            {
                Key = "local",
                Domain = "local-portal.example",
                AuthenticationServerPath = "authority",
                ClientId = "Windows",
                ClientSecret = "<client-secret>",
                Scopes = new List<string>()
                {
                    "oneclick",
                    "offline_access"
                },
                Portal = new PortalConfiguration()
                {
                    Path = "html",
                    ClientId = "implicitportal",
                    Scopes = new List<string>()
                    {
                        "oneclick",
                        "openid",
                        "profile"
                    }
                },
                SDN = new SDNConfiguration()
                {
                    ServerUrl = "localhost:8210",
                    ClientId = "sdnlocaldev",
                    Scopes = new List<string>()
                    {
                        "oneclick",
                        "openid",
                        "profile"
                    }
                },
                Salesforce = new SalesforceConfiguration()
                {
                    Path = "html/salesforce.html",
                    ClientId = "salesforce_aaa",
                    Scopes = new List<string>()
                    {
                        "openid",
                        "salesforce"
                    }
                },
                DocuWare = new DocuWareConfiguration()
                {
                    Path = "html/docuware.html",
                    ClientId = "docuware",
                    Scopes = new List<string>()
                    {
                        "openid",
                        "profile"
                    }
                }
            };
        }

        /// <summary>
        /// Development settings. The portal and Salesforce connectors put the credentials' Url in
        /// front of Domain as a subdomain when they build the redirect host, so changing Domain
        /// moves those redirects. For Url acme, the portal redirect becomes acme, a dot, this
        /// Domain and then /html/. The SDN redirect uses SDN.ServerUrl directly instead.
        /// AuthenticationServerPath and Domain are also the inputs for environment helpers such as
        /// SsoUrl and TokenEndpoint.
        /// </summary>
        private static EnvironmentConfiguration BuildDevelopmentEnvironment()
        {
            return new EnvironmentConfiguration()
            {
                Key = "development",
                Domain = "dev-portal.example",
                AuthenticationServerPath = "authority",
                ClientId = "Windows",
                ClientSecret = "<client-secret>",
                Scopes = new List<string>()
                {
                    "oneclick",
                    "offline_access"
                },
                Portal = new PortalConfiguration()
                {
                    Path = "html",
                    ClientId = "implicitportal",
                    Scopes = new List<string>()
                    {
                        "oneclick",
                        "openid",
                        "profile"
                    }
                },
                SDN = new SDNConfiguration()
                {
                    ServerUrl = "docs-dev.example",
                    ClientId = "sdn",
                    Scopes = new List<string>()
                    {
                        "oneclick",
                        "openid",
                        "profile"
                    }
                },
                Salesforce = new SalesforceConfiguration()
                {
                    Path = "html/salesforce.html",
                    ClientId = "salesforce_aaa",
                    Scopes = new List<string>()
                    {
                        "openid",
                        "salesforce"
                    }
                },
                DocuWare = new DocuWareConfiguration()
                {
                    Path = "html/docuware.html",
                    ClientId = "docuware",
                    Scopes = new List<string>()
                    {
                        "openid",
                        "profile"
                    }
                }
            };
        }

        /// <summary>
        /// Test settings. They differ from development only in Key, Domain and the SDN server. The
        /// Salesforce Path names an HTML file and is added to the redirect without a trailing
        /// slash, whereas the Portal Path gets one.
        /// </summary>
        private static EnvironmentConfiguration BuildTestEnvironment()
        {
            return new EnvironmentConfiguration()
            {
                Key = "test",
                Domain = "test-portal.example",
                AuthenticationServerPath = "authority",
                ClientId = "Windows",
                ClientSecret = "<client-secret>",
                Scopes = new List<string>()
                {
                    "oneclick",
                    "offline_access"
                },
                Portal = new PortalConfiguration()
                {
                    Path = "html",
                    ClientId = "implicitportal",
                    Scopes = new List<string>()
                    {
                        "oneclick",
                        "openid",
                        "profile"
                    }
                },
                SDN = new SDNConfiguration()
                {
                    ServerUrl = "docs-test.example",
                    ClientId = "sdn",
                    Scopes = new List<string>()
                    {
                        "oneclick",
                        "openid",
                        "profile"
                    }
                },
                Salesforce = new SalesforceConfiguration()
                {
                    Path = "html/salesforce.html",
                    ClientId = "salesforce_aaa",
                    Scopes = new List<string>()
                    {
                        "openid",
                        "salesforce"
                    }
                },
                DocuWare = new DocuWareConfiguration()
                {
                    Path = "html/docuware.html",
                    ClientId = "docuware",
                    Scopes = new List<string>()
                    {
                        "openid",
                        "profile"
                    }
                }
            };
        }

        /// <summary>
        /// Staging settings. They have the same shape and client ids as test, with their own Key,
        /// Domain and SDN server. DocuWare carries a path, a client id and the openid and profile
        /// scopes, like the other web targets.
        /// </summary>
        private static EnvironmentConfiguration BuildStagingEnvironment()
        {
            return new EnvironmentConfiguration()
            {
                Key = "staging",
                Domain = "staging-portal.example",
                AuthenticationServerPath = "authority",
                ClientId = "Windows",
                ClientSecret = "<client-secret>",
                Scopes = new List<string>()
                {
                    "oneclick",
                    "offline_access"
                },
                Portal = new PortalConfiguration()
                {
                    Path = "html",
                    ClientId = "implicitportal",
                    Scopes = new List<string>()
                    {
                        "oneclick",
                        "openid",
                        "profile"
                    }
                },
                SDN = new SDNConfiguration()
                {
                    ServerUrl = "docs-integration.example",
                    ClientId = "sdn",
                    Scopes = new List<string>()
                    {
                        "oneclick",
                        "openid",
                        "profile"
                    }
                },
                Salesforce = new SalesforceConfiguration()
                {
                    Path = "html/salesforce.html",
                    ClientId = "salesforce_aaa",
                    Scopes = new List<string>()
                    {
                        "openid",
                        "salesforce"
                    }
                },
                DocuWare = new DocuWareConfiguration()
                {
                    Path = "html/docuware.html",
                    ClientId = "docuware",
                    Scopes = new List<string>()
                    {
                        "openid",
                        "profile"
                    }
                }
            };
        }

        /// <summary>
        /// Production settings. Again, only Key, Domain and the SDN server differ from the other
        /// non-local entries. Salesforce asks only for the openid and salesforce scopes, so its
        /// sign-in URL carries no profile scope.
        /// </summary>
        private static EnvironmentConfiguration BuildProductionEnvironment()
        {
            return new EnvironmentConfiguration()
            {
                Key = "production",
                Domain = "portal.example",
                AuthenticationServerPath = "authority",
                ClientId = "Windows",
                ClientSecret = "<client-secret>",
                Scopes = new List<string>()
                {
                    "oneclick",
                    "offline_access"
                },
                Portal = new PortalConfiguration()
                {
                    Path = "html",
                    ClientId = "implicitportal",
                    Scopes = new List<string>()
                    {
                        "oneclick",
                        "openid",
                        "profile"
                    }
                },
                SDN = new SDNConfiguration()
                {
                    ServerUrl = "docs.example",
                    ClientId = "sdn",
                    Scopes = new List<string>()
                    {
                        "oneclick",
                        "openid",
                        "profile"
                    }
                },
                Salesforce = new SalesforceConfiguration()
                {
                    Path = "html/salesforce.html",
                    ClientId = "salesforce_aaa",
                    Scopes = new List<string>()
                    {
                        "openid",
                        "salesforce"
                    }
                },
                DocuWare = new DocuWareConfiguration()
                {
                    Path = "html/docuware.html",
                    ClientId = "docuware",
                    Scopes = new List<string>()
                    {
                        "openid",
                        "profile"
                    }
                }
            };
        }
    }
}
