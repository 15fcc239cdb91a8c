using System;
using System.Threading.Tasks;
using TelroVo.OneClick.Connector.Model;

namespace TelroVo.OneClick.Connector.Services
{
    /// <summary>Keeps member tokens per user id; ReadAsync returns null when there is none.</summary>
    public interface ITokenStore
    {
        Task StoreAsync(Guid userId, PortalMemberToken token);

        Task<PortalMemberToken> ReadAsync(Guid userId);

        Task DeleteAsync(Guid userId);
    }
}
