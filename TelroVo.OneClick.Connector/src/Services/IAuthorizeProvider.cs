using System.Threading.Tasks;
using TelroVo.OneClick.Connector.Model;

namespace TelroVo.OneClick.Connector.Services
{
    /// <summary>Talks to the authentication server on behalf of a client.</summary>
    internal interface IAuthorizeProvider
    {
        Task<PortalMemberToken> SignInAsync(Credentials credentials);

        Task<PortalMemberToken> SwitchProfile(string identityName, Credentials credentials);

        Task RefreshTokenAsync(PortalMemberToken memberToken);

        Task SignOutAsync(PortalMemberToken memberToken);
    }
}
