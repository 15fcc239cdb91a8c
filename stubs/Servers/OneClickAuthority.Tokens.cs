// Stand-in for the OneClick authority's token endpoint (outside server): checks the client
// (Basic header or form fields) and the grant, and issues HS256-signed JWT access tokens with
// the portal's member claims (memberguid, membername, membertype; for identities also id and
// username), refresh tokens (with scope offline_access) and sessions that end on endsession.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Servers
{
    public partial class OneClickAuthority
    {
        public const string MemberGuidClaim = "http://claims.dorrinex.de/memberguid";
        public const string MemberNameClaim = "http://claims.dorrinex.de/membername";
        public const string MemberTypeClaim = "http://claims.dorrinex.de/membertype";

        private readonly byte[] _signingKey = NewKey();
        private readonly Dictionary<string, OneClickRefreshEntry> _refreshTokens = new Dictionary<string, OneClickRefreshEntry>();
        private readonly HashSet<string> _endedSessions = new HashSet<string>();

        private OneClickResponse Token(OneClickRequest request)
        {
            var form = OneClickRequest.ParseForm(request.Body);
            string clientId, clientSecret;
            form.TryGetValue("client_id", out clientId);
            form.TryGetValue("client_secret", out clientSecret);
            string authorization;
            if (request.Headers.TryGetValue("Authorization", out authorization) && authorization.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
            {
                var pair = Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Substring(6).Trim()));
                var colon = pair.IndexOf(':');
                clientId = Uri.UnescapeDataString(colon < 0 ? pair : pair.Substring(0, colon));
                clientSecret = colon < 0 ? "" : Uri.UnescapeDataString(pair.Substring(colon + 1));
            }
            var client = _data.Clients.FirstOrDefault(c => c.Id == clientId && c.Secret == clientSecret);
            if (client == null)
            {
                return TokenError(401, "invalid_client", "Unknown client or wrong client secret");
            }
            var grant = Field(form, "grant_type");
            if (!client.Grants.Contains(grant))
            {
                return TokenError(400, "unauthorized_client", "The client may not use the grant '" + grant + "'");
            }

            string error = null;
            string sid = null;
            var scope = Field(form, "scope");
            OneClickSubject subject;
            switch (grant)
            {
                case "password":
                    subject = PasswordGrant(form, out error);
                    break;
                case "usersecret":
                    subject = UserSecretGrant(form, out error);
                    break;
                case "identityprofile":
                    subject = IdentityProfileGrant(form, out error);
                    break;
                case "refresh_token":
                    OneClickRefreshEntry entry;
                    var refreshToken = Field(form, "refresh_token");
                    if (!_refreshTokens.TryGetValue(refreshToken, out entry) || entry.ClientId != client.Id || _endedSessions.Contains(entry.Sid))
                    {
                        return TokenError(400, "invalid_grant", "The refresh token is unknown or its session has ended");
                    }
                    // Each refresh token is used once; the answer carries the next one.
                    _refreshTokens.Remove(refreshToken);
                    subject = entry.Subject;
                    sid = entry.Sid;
                    scope = entry.Scope;
                    break;
                default:
                    return TokenError(400, "unsupported_grant_type", "Unknown grant '" + grant + "'");
            }
            if (subject == null)
            {
                return TokenError(400, "invalid_grant", error);
            }
            return Issue(subject, client.Id, scope, sid ?? Guid.NewGuid().ToString("N"));
        }

        /// <summary>
        /// User name "url\name", "url\clientnumber\name", with "profile@@name" for an identity's
        /// profile; "url\userid" with password "null" is a password-less sign-in.
        /// </summary>
        private OneClickSubject PasswordGrant(Dictionary<string, string> form, out string error)
        {
            var parts = Field(form, "username").Split('\\');
            var password = Field(form, "password");
            if (parts.Length < 2)
            {
                error = "Invalid user name or password";
                return null;
            }
            var url = parts[0];
            var clientNumber = parts.Length > 2 ? parts[parts.Length - 2] : "";
            var name = parts[parts.Length - 1];
            Guid? profileId = null;
            var at = name.IndexOf("@@", StringComparison.Ordinal);
            Guid parsed;
            if (at >= 0 && Guid.TryParse(name.Substring(0, at), out parsed))
            {
                profileId = parsed;
                name = name.Substring(at + 2);
            }

            Guid id;
            if (password == "null" && Guid.TryParse(name, out id))
            {
                var owner = _data.Users.FirstOrDefault(u => SameText(u.Url, url) && (u.Id == id || u.Profiles.Any(p => p.Id == id)));
                if (owner == null || !owner.PasswordLess)
                {
                    error = "Password-less sign-in is not allowed for this user";
                    return null;
                }
                return Subject(owner, profileId ?? (owner.Id == id ? (Guid?)null : id), out error);
            }
            var user = _data.Users.FirstOrDefault(u => SameText(u.Url, url) && SameText(u.ClientNumber ?? "", clientNumber) && SameText(u.UserName, name));
            if (user == null || user.Password != password)
            {
                error = "Invalid user name or password";
                return null;
            }
            return Subject(user, profileId, out error);
        }

        /// <summary>Signs in the owner of an alternate credential of the given system.</summary>
        private OneClickSubject UserSecretGrant(Dictionary<string, string> form, out string error)
        {
            var entry = _data.AlternateCredentials.FirstOrDefault(e => e.Value == Field(form, "usersecret")
                && SameText(e.System, Field(form, "system")) && e.ExpiresOn > DateTime.UtcNow);
            OneClickUser user = null;
            Guid? profileId = ParseGuid(Field(form, "profileid"));
            if (entry != null && entry.Route == "useridentities")
            {
                user = _data.Users.FirstOrDefault(u => u.Id == entry.Id && u.Profiles.Count > 0);
            }
            else if (entry != null)
            {
                user = _data.Users.FirstOrDefault(u => u.Id == entry.Id && u.Profiles.Count == 0);
                if (user == null)
                {
                    user = _data.Users.FirstOrDefault(u => u.Profiles.Any(p => p.Id == entry.Id));
                    profileId = entry.Id;
                }
            }
            if (user == null || !SameText(user.Url, Field(form, "url")))
            {
                error = "Unknown user secret";
                return null;
            }
            return Subject(user, profileId, out error);
        }

        /// <summary>An identity, named by its login name or its id, switches to one of its profiles.</summary>
        private OneClickSubject IdentityProfileGrant(Dictionary<string, string> form, out string error)
        {
            var userName = Field(form, "username");
            var userId = ParseGuid(Field(form, "userid"));
            var user = _data.Users.FirstOrDefault(u => SameText(u.Url, Field(form, "url")) && u.Profiles.Count > 0
                && (userName.Length > 0 ? SameText(u.UserName, userName) : u.Id == userId));
            if (user == null || (userId.HasValue && userId != user.Id && user.Profiles.All(p => p.Id != userId)))
            {
                error = "Unknown identity";
                return null;
            }
            var profileId = ParseGuid(Field(form, "profileid"));
            if (!profileId.HasValue)
            {
                error = "profileid is missing";
                return null;
            }
            return Subject(user, profileId, out error);
        }

        private static OneClickSubject Subject(OneClickUser user, Guid? profileId, out string error)
        {
            error = null;
            if (user.Profiles.Count == 0)
            {
                if (profileId.HasValue && profileId != user.Id)
                {
                    error = "The user has no profile " + profileId;
                    return null;
                }
                return new OneClickSubject { User = user };
            }
            var profile = profileId.HasValue ? user.Profiles.FirstOrDefault(p => p.Id == profileId) : user.Profiles[0];
            if (profile == null)
            {
                error = "The user has no profile " + profileId;
                return null;
            }
            return new OneClickSubject { User = user, Profile = profile };
        }

        private OneClickResponse Issue(OneClickSubject subject, string clientId, string scope, string sid)
        {
            var lifetime = subject.User.TokenLifetime ?? _data.TokenLifetime;
            var now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            var payload = new JObject
            {
                ["iss"] = "oneclick-stand-in",
                ["sub"] = subject.User.Id.ToString(),
                ["client_id"] = clientId,
                ["scope"] = scope,
                ["sid"] = sid,
                ["jti"] = Guid.NewGuid().ToString("N"),
                ["iat"] = now,
                ["nbf"] = now,
                ["exp"] = now + lifetime,
                [MemberGuidClaim] = (subject.Profile?.Id ?? subject.User.Id).ToString(),
                [MemberNameClaim] = subject.Profile?.Name ?? subject.User.Name,
                [MemberTypeClaim] = subject.Profile?.Type ?? subject.User.Type
            };
            if (subject.Profile != null)
            {
                payload["id"] = subject.User.Id.ToString();
                payload["username"] = subject.User.UserName;
            }
            var response = new JObject
            {
                ["access_token"] = Sign(payload),
                ["expires_in"] = lifetime,
                ["token_type"] = "Bearer",
                ["scope"] = scope
            };
            if ((" " + scope + " ").Contains(" offline_access "))
            {
                var refreshToken = Convert.ToBase64String(NewKey()).TrimEnd('=').Replace('+', '-').Replace('/', '_');
                _refreshTokens[refreshToken] = new OneClickRefreshEntry { Subject = subject, ClientId = clientId, Scope = scope, Sid = sid };
                response["refresh_token"] = refreshToken;
            }
            return OneClickResponse.Json(200, response);
        }

        private string Sign(JObject payload)
        {
            var header = Base64Url(Encoding.UTF8.GetBytes("{\"alg\":\"HS256\",\"typ\":\"JWT\"}"));
            var body = Base64Url(Encoding.UTF8.GetBytes(payload.ToString(Formatting.None)));
            using (var hmac = new HMACSHA256(_signingKey))
            {
                return header + "." + body + "." + Base64Url(hmac.ComputeHash(Encoding.ASCII.GetBytes(header + "." + body)));
            }
        }

        /// <summary>The claims of an access token of this stand-in that is signed, current and of a live session; else null.</summary>
        private JObject ReadAccessToken(string token)
        {
            var parts = (token ?? "").Split('.');
            if (parts.Length != 3)
            {
                return null;
            }
            using (var hmac = new HMACSHA256(_signingKey))
            {
                if (Base64Url(hmac.ComputeHash(Encoding.ASCII.GetBytes(parts[0] + "." + parts[1]))) != parts[2])
                {
                    return null;
                }
            }
            var padded = parts[1].Replace('-', '+').Replace('_', '/');
            padded += new string('=', (4 - padded.Length % 4) % 4);
            var claims = JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(padded)));
            if ((long)claims["exp"] <= DateTimeOffset.UtcNow.ToUnixTimeSeconds() || _endedSessions.Contains((string)claims["sid"]))
            {
                return null;
            }
            return claims;
        }

        private static OneClickResponse TokenError(int status, string error, string description)
        {
            return OneClickResponse.Json(status, new JObject { ["error"] = error, ["error_description"] = description });
        }

        private static string Field(Dictionary<string, string> form, string name)
        {
            string value;
            return form.TryGetValue(name, out value) && value != null ? value : "";
        }

        private static Guid? ParseGuid(string text)
        {
            Guid id;
            return Guid.TryParse(text, out id) ? id : (Guid?)null;
        }

        private static bool SameText(string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }

        private static byte[] NewKey()
        {
            var key = new byte[32];
            using (var random = RandomNumberGenerator.Create())
            {
                random.GetBytes(key);
            }
            return key;
        }

        private static string Base64Url(byte[] bytes)
        {
            return Convert.ToBase64String(bytes).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }
    }

    internal partial class OneClickSubject
    {
        public OneClickUser User { get; set; }

        /// <summary>The profile an identity acts as; null for a member login.</summary>
        public OneClickProfile Profile { get; set; }
    }

    internal partial class OneClickRefreshEntry
    {
        public OneClickSubject Subject { get; set; }

        public string ClientId { get; set; }

        public string Scope { get; set; }

        public string Sid { get; set; }
    }
}
