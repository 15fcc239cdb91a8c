using System.Threading.Tasks;

namespace TelroVo.OneClick.Connector.Services
{
    /// <summary>Builds and opens a single sign-on URL of one web application.</summary>
    public interface IWebConnector
    {
        Task<string> BuildUrlAsync(string path = "");

        Task OpenAsync(string path = "");
    }
}
