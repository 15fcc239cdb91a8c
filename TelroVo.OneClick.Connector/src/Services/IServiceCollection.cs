using Microsoft.Extensions.Logging;

namespace TelroVo.OneClick.Connector.Services
{
    /// <summary>
    /// The services a host can plug into the factory: the login dialog, the token store and
    /// logger providers.
    /// </summary>
    public interface IServiceCollection
    {
        void Add(IDialogService dialogService);

        void Add(ITokenStore tokenStore);

        void Add(ILoggerProvider loggerProvider);
    }
}
