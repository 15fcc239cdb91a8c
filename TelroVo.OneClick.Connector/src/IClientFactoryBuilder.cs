using System;
using TelroVo.OneClick.Connector.Configuration;
using TelroVo.OneClick.Connector.Services;

namespace TelroVo.OneClick.Connector
{
    /// <summary>
    /// Returned by <see cref="ClientFactory.Prepare"/>: plugs in services, changes the selected
    /// environment and builds the factory.
    /// </summary>
    public interface IClientFactoryBuilder
    {
        IClientFactoryBuilder Set(Action<IServiceCollection> services);

        IClientFactoryBuilder OverrideSettings(Action<EnvironmentConfiguration> options);

        ClientFactory Build();
    }
}
