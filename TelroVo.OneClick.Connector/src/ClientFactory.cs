/*
 * Builds Clients for one named environment. Prepare creates a factory with a new ServiceCollection
 * and the in-memory configuration, then selects the environment by key and throws if the key is
 * unknown. Set and OverrideSettings then change the service collection and the selected
 * environment, and Build returns the same instance. Clients receive the same environment object,
 * so changes made through OverrideSettings after a client exists are visible to it as well.
 */
using Newtonsoft.Json;
using System;
using System.Linq;
using TelroVo.OneClick.Connector.Configuration;
using TelroVo.OneClick.Connector.Model;
using TelroVo.OneClick.Connector.Services;
using TelroVo.OneClick.Connector.Services.Default;

namespace TelroVo.OneClick.Connector
{
    /// <summary>Creates a new instance of <see cref="Client"/>.</summary>
    public class ClientFactory : IClientFactoryBuilder
    {
        private ServiceCollection _serviceCollection;
        private ConnectorConfiguration _configuration;
        private EnvironmentConfiguration _environment;

        /// <summary>
        /// Private, so Prepare is the only way in and _environment is always selected before any
        /// client is created.
        /// </summary>
        private ClientFactory()
        {
            _serviceCollection = new ServiceCollection();
            _configuration = InMemoryConfiguration.Get();
        }

        /// <summary>
        /// Creates a new instance of <see cref="Client"/>.
        /// </summary>
        public IClient CreateClient(Credentials credentials)
        {
            return new Client(_environment, _serviceCollection, credentials);
        }

        /// <summary>
        /// Used to init the factory. Starting point to create new Clients.
        /// </summary>
        /// <param name="key">Name of the environment.</param>
        /// <returns>Gets an instance of the <see cref="IClientFactoryBuilder"/>.</returns>
        public static IClientFactoryBuilder Prepare(string key)
        {
            var instance = new ClientFactory();
            instance.Configure(key);
            return instance;
        }

        #region 'Client Factory Builder'
        IClientFactoryBuilder IClientFactoryBuilder.Set(Action<IServiceCollection> services)
        {
            services(_serviceCollection);
            return this;
        }

        IClientFactoryBuilder IClientFactoryBuilder.OverrideSettings(Action<EnvironmentConfiguration> options)
        {
            // The action receives the selected environment object itself and changes it in place.
            options(this._environment);
            return this;
        }

        ClientFactory IClientFactoryBuilder.Build()
        {
            return this;
        }

        #endregion

        private void Configure(string key)
        {
            // Keys are matched by exact, case-sensitive string equality, and the first match wins
            // when keys repeat.
            _environment = _configuration.Environments.FirstOrDefault(c => c.Key == key);
            if (_environment == null)
            {
                throw new ApplicationException("Environment unknown");
            }
        }
    }
}
