namespace TelroVo.OneClick.Connector.Model
{
    /// <summary>What the login view asks for: firm (Url), optional client number, user and password.</summary>
    public class LoginData
    {
        public string Url { get; set; }

        public string ClientNumber { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }
    }
}
