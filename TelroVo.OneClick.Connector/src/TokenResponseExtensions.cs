/*
 * Converts token-endpoint and OIDC login results into PortalMemberToken. The first overload reads
 * its claims from the access token JWT itself, the second from a user-info response, and the third
 * from the LoginResult's user principal. Only the first sets ProfileId and IdentityName, so tokens
 * from the other two never count as identity logins. The first two compute ExpiresOn from
 * ExpiresIn seconds relative to UTC now, while the third uses local times.
 */
using IdentityModel.Client;
using IdentityModel.OidcClient;
using System;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Security.Claims;
using TelroVo.OneClick.Connector.Model;

namespace TelroVo.OneClick.Connector
{
    internal static class TokenResponseExtensions
    {
        public static PortalMemberToken ToPortalMemberToken(this TokenResponse source)
        {
            var claims = source.ExtractClaims();
            // The short "id" and "username" claims take precedence; the URI claim types are used
            // only when the short ones are absent.
            var identityGuid = claims.FirstOrDefault(x => x.Type == "id")?.Value;
            if (identityGuid == null)
            {
                identityGuid = claims.FirstOrDefault(x => x.Type == CommonClaims.IdentityGuid)?.Value;
            }
            var loginName = claims.FirstOrDefault(x => x.Type == "username")?.Value;
            if (loginName == null)
            {
                loginName = claims.FirstOrDefault(x => x.Type == CommonClaims.IdentityName)?.Value;
            }
            // Member claims are required: a missing claim makes FirstOrDefault return null and
            // reading .Value throws NullReferenceException.
            var memberGuid = claims.FirstOrDefault(x => x.Type == CommonClaims.MemberGuid).Value;
            var memberName = claims.FirstOrDefault(x => x.Type == CommonClaims.MemberName).Value;
            var memberType = claims.FirstOrDefault(x => x.Type == CommonClaims.MemberType).Value;
            // With an identity GUID, Id is that GUID and ProfileId is the member GUID; without
            // one, Id is the member GUID and ProfileId is null. IsIdentityLogin depends on this
            // split.
            var memberToken = new PortalMemberToken()
            {
                Id = String.IsNullOrEmpty(identityGuid) ? Guid.Parse(memberGuid) : Guid.Parse(identityGuid),
                ProfileId = !string.IsNullOrEmpty(identityGuid) ? Guid.Parse(memberGuid) : (Guid?)null,
                Name = memberName,
                Type = memberType,
                IdentityName = loginName,
                AccessToken = source.AccessToken,
                RefreshToken = source.RefreshToken,
                IdentityToken = source.IdentityToken,
            };
            memberToken.CreatedOn = DateTime.UtcNow;
            // For example, an ExpiresIn of 3600 gives an expiry one hour after the current UTC
            // time.
            memberToken.ExpiresOn = DateTime.UtcNow.AddSeconds(source.ExpiresIn);
            return memberToken;
        }

        public static PortalMemberToken ToPortalMemberToken(this TokenResponse source, UserInfoResponse userInfo, Guid memberId)
        {
            var memberGuid = userInfo.Claims.FirstOrDefault(x => x.Type == CommonClaims.MemberGuid).Value;
            var memberType = userInfo.Claims.FirstOrDefault(x => x.Type == CommonClaims.MemberType).Value;
            var memberName = userInfo.Claims.FirstOrDefault(x => x.Type == CommonClaims.MemberName).Value;
            return new PortalMemberToken()
            {
                Id = Guid.Parse(memberGuid),
                Name = memberName,
                Type = memberType,
                AccessToken = source.AccessToken,
                RefreshToken = source.RefreshToken,
                IdentityToken = source.IdentityToken,
                CreatedOn = DateTime.UtcNow,
                ExpiresOn = DateTime.UtcNow.AddSeconds(source.ExpiresIn)
            };
        }

        /// <summary>
        /// Name comes from the principal's Identity.Name rather than the member-name claim.
        /// CreatedOn falls back to the local current time when AuthenticationTime is null.
        /// </summary>
        public static PortalMemberToken ToPortalMemberToken(this LoginResult source, Guid memberId)
        {
            var memberGuid = source.User.Claims.FirstOrDefault(x => x.Type == CommonClaims.MemberGuid).Value;
            var memberType = source.User.Claims.FirstOrDefault(x => x.Type == CommonClaims.MemberType).Value;
            var identityName = source.User.Identity.Name;
            return new PortalMemberToken()
            {
                Id = Guid.Parse(memberGuid),
                Name = identityName,
                Type = memberType,
                AccessToken = source.AccessToken,
                IdentityToken = source.IdentityToken,
                RefreshToken = source.RefreshToken,
                CreatedOn = source.AuthenticationTime?.LocalDateTime ?? DateTime.Now,
                ExpiresOn = source.AccessTokenExpiration.LocalDateTime
            };
        }

        /// <summary>
        /// ReadToken only decodes the JWT; no signature or lifetime check is made here.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<Claim> ExtractClaims(this TokenResponse source)
        {
            var tokenHandler = new JwtSecurityTokenHandler();
            var jwtToken = tokenHandler.ReadToken(source.AccessToken) as JwtSecurityToken;
            return jwtToken.Claims;
        }
    }
}
