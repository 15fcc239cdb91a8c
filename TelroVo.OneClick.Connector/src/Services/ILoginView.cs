using System;
using System.Threading.Tasks;
using TelroVo.OneClick.Connector.Model;

namespace TelroVo.OneClick.Connector.Services
{
    /// <summary>
    /// The host's login view. Show asks the user for login data and passes each entry to
    /// validate until it succeeds (true) or the user cancels (false).
    /// </summary>
    public interface ILoginView : IDisposable
    {
        bool Show(Func<LoginData, Task<AuthorizationResponse>> validate);
    }
}
