using System;

namespace TelroVo.OneClick.Connector.Model
{
    /// <summary>
    /// The user's tokens with their times (UTC) and the secret of this application.
    /// </summary>
    public class PortalMemberToken : PortalUser
    {
        public string AccessToken { get; set; }

        public string RefreshToken { get; set; }

        public string IdentityToken { get; set; }

        public DateTime CreatedOn { get; set; }

        public DateTime ExpiresOn { get; set; }

        public Secret ClientSecret { get; set; }

        /// <summary>True while there is an access token that has not expired.</summary>
        public bool IsValid()
        {
            return !string.IsNullOrEmpty(AccessToken) && ExpiresOn > DateTime.UtcNow;
        }
    }
}
