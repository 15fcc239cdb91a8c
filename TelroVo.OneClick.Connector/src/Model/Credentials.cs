using System;

namespace TelroVo.OneClick.Connector.Model
{
    /// <summary>
    /// Who signs in: the firm's sub-domain (Url), the user's id, optionally a profile, a per-user
    /// secret and whether a password-less sign-in is tried first.
    /// </summary>
    public class Credentials
    {
        public string Url { get; set; }

        public Guid UserId { get; set; }

        public Guid? ProfileId { get; set; }

        public Secret UserSecret { get; set; }

        public bool TryPasswordLess { get; set; }
    }
}
