using TelroVo.OneClick.Connector.Exceptions;
namespace TelroVo.OneClick.Connector.Services.Default
{
	/// <summary>
	/// Always throws exceptions that indicate that
	/// no dialog is available.
	/// </summary>
	internal class DefaultDialogService : IDialogService
	{
		public ILoginView CreateLoginView()
		{
			// Any request for a login view fails with PortalException until another dialog service
			// replaces this default.
			throw new PortalException("no login view available!");
		}
	}
}
