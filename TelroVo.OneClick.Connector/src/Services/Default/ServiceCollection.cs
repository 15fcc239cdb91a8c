/*
 * Holds the dialog service, token store and logger factory that the connector shares. It starts
 * from defaults, and the default dialog service throws on use.
 */
using Microsoft.Extensions.Logging;

namespace TelroVo.OneClick.Connector.Services.Default
{
	internal class ServiceCollection : IServiceCollection
	{
		public ServiceCollection()
		{
			DialogService = new DefaultDialogService();
			TokenStore = new TransientTokenStore();
			LoggerFactory = new LoggerFactory();
		}

		public IDialogService DialogService { get; private set; }
		public ITokenStore TokenStore { get; private set; }
		public ILoggerFactory LoggerFactory { get; private set; }

		public void Add(IDialogService dialogService)
		{
			DialogService = dialogService;
		}

		public void Add(ITokenStore tokenStore)
		{
			TokenStore = tokenStore;
		}

		/// <summary>
		/// Logger providers are added to the existing factory, while the other Add overloads
		/// replace their service outright.
		/// </summary>
		public void Add(ILoggerProvider loggerProvider)
		{
			LoggerFactory.AddProvider(loggerProvider);
		}
	}
}
