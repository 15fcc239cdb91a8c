/*
 * A token counts as an identity login exactly when it carries a ProfileId, and that choice selects
 * the "useridentities" API route over "members".
 */
using TelroVo.OneClick.Connector.Model;

namespace TelroVo.OneClick.Connector
{
    internal static class MemberTokenExtensions
    {
        public static bool IsIdentityLogin(this PortalMemberToken source)
        {
            return source.ProfileId.HasValue;
        }
    }
}
