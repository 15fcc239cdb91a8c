namespace TelroVo.OneClick.Connector.Model
{
    /// <summary>The answer to one login attempt of the login view; Error is empty on success.</summary>
    public class AuthorizationResponse
    {
        public string Error { get; set; }

        public bool IsError => !string.IsNullOrEmpty(Error);
    }
}
