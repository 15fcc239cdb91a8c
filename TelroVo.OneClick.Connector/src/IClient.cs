using System;
using System.Net.Http;
using System.Threading.Tasks;
using TelroVo.OneClick.Connector.Model;
using TelroVo.OneClick.Connector.Services;

namespace TelroVo.OneClick.Connector
{
    /// <summary>
    /// One user's connection to the portal, handed out by <see cref="ClientFactory.CreateClient"/>.
    /// </summary>
    public interface IClient
    {
        /// <summary>The signed-in user; null before sign-in.</summary>
        PortalUser User { get; }

        Task<bool> SignInAsync();

        Task<bool> SignOutAsync();

        Task<bool> SwitchProfile(Guid profileId);

        Task<HttpClient> BuildRestClientAsync();

        IWebConnector OneClick { get; }

        IWebConnector SDN { get; }

        IWebConnector Salesforce { get; }

        IWebConnector DocuWare { get; }

        IdP IdP { get; }
    }
}
