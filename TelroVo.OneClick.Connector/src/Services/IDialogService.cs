namespace TelroVo.OneClick.Connector.Services
{
    /// <summary>Creates the host's login view for an interactive sign-in.</summary>
    public interface IDialogService
    {
        ILoginView CreateLoginView();
    }
}
