using System;

namespace TelroVo.OneClick.Connector.Model
{
    /// <summary>
    /// The signed-in user as the token's claims describe it. For an identity login Id is the
    /// identity and ProfileId the member acting; otherwise Id is the member and ProfileId null.
    /// </summary>
    public class PortalUser
    {
        public Guid Id { get; set; }

        public Guid? ProfileId { get; set; }

        public string Name { get; set; }

        public string Type { get; set; }

        public string IdentityName { get; set; }
    }
}
