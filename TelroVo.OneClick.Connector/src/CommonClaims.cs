/*
 * Claim type URIs found in portal tokens and user-info responses. TokenResponseExtensions looks
 * claims up by these exact strings, so changing a value makes those lookups miss.
 */
namespace TelroVo.OneClick.Connector
{
    internal class CommonClaims
    {
        public const string MemberGuid = "http://claims.dorrinex.de/memberguid";

        public const string IdentityGuid = "http://claims.dorrinex.de/identityguid";

        public const string OrganizationGuid = "http://claims.dorrinex.de/organizationguid";

        public const string MemberType = "http://claims.dorrinex.de/membertype";

        public const string MemberName = "http://claims.dorrinex.de/membername";

        public const string IdentityName = "http://claims.dorrinex.de/identityname";

    }
}
