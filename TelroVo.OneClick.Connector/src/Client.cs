/*
 * Keeps one session with the portal: a member token, the credentials it was obtained for, and the
 * environment that every endpoint is built from. SignInAsync first tries a token from the service
 * collection's token store, falls back to a full OAuth2 sign-in when none is stored, and refreshes
 * the token when it is no longer valid. Every token obtained by sign-in, refresh or profile switch
 * is given a client secret and written back to the store under the credentials' UserId.
 * BuildRestClientAsync signs in only when needed and then hands out an HttpClient carrying the
 * current bearer token.
 */
using IdentityModel.Client;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using TelroVo.OneClick.Connector.Configuration;
using TelroVo.OneClick.Connector.Model;
using TelroVo.OneClick.Connector.Services;
using TelroVo.OneClick.Connector.Services.Default;

namespace TelroVo.OneClick.Connector
{
    internal class Client : IClient
    {
        private readonly EnvironmentConfiguration _environment;

        private readonly ServiceCollection _services;

        private ILogger _logger;

        /// <summary>
        /// Null until SignInAsync or SwitchProfile assigns it, so User returns null before the
        /// first sign-in.
        /// </summary>
        private PortalMemberToken _currentMemberToken;

        /// <summary>
        /// SwitchProfile replaces this with new credentials that hold only Url, UserId and the new
        /// ProfileId.
        /// </summary>
        private Credentials _credentials;

        public Client(EnvironmentConfiguration environment, ServiceCollection services, Credentials credentials)
        {
            this._services = services;
            this._environment = environment;
            this._credentials = credentials;

            _logger = _services.LoggerFactory.CreateLogger<Client>();
            _logger.LogInformation($"Creating new Client for {this._credentials.Url}.{this._environment.Domain}.");
        }

        internal PortalMemberToken MemberToken => this._currentMemberToken;

        internal Credentials Credentials => this._credentials;

        internal EnvironmentConfiguration Environment => this._environment;

        public PortalUser User => this._currentMemberToken;

        /// <summary>
        /// Steps run in a fixed order: reuse a held token, else a stored one, else sign in; then
        /// refresh if invalid. The result is the validity of whatever token is held after those
        /// steps.
        /// </summary>
        public async Task<bool> SignInAsync()
        {
            // A token already held skips the store and goes straight to the validity check.
            if (this._currentMemberToken == null)
            {
                var token = await ReadTokenAsync(_credentials);
                // No stored entry for this UserId means a full provider sign-in.
                if (token == null)
                {
                    token = await this.InternalSignInAsync();
                }

                this._currentMemberToken = token;
            }

            // Applies to a held, stored or freshly issued token alike; InternalRefreshAsync may
            // replace the field with a new sign-in when the refresh is rejected.
            if (!this._currentMemberToken.IsValid())
            {
                await InternalRefreshAsync();
            }

            return this._currentMemberToken.IsValid();
        }

        public async Task<bool> SignOutAsync()
        {
            // This method does not clear the field or the store entry.
            var authProvider = BuildProvider(this._environment, this._services);
            await authProvider.SignOutAsync(this._currentMemberToken);
            return true;
        }

        /// <summary>
        /// The new credentials replace the field only after the switch returns, so if the switch
        /// throws, the old profile and token stay in place.
        /// </summary>
        public async Task<bool> SwitchProfile(Guid profileId)
        {
            var credentials = new Credentials()
            {
                Url = this._credentials.Url,
                UserId = this._credentials.UserId,
                ProfileId = profileId
            };

            this._currentMemberToken = await this.InternalSwitchProfile(this._currentMemberToken, credentials);
            this._credentials = credentials;
            return this._currentMemberToken.IsValid();
        }

        public async Task<HttpClient> BuildRestClientAsync()
        {
            // SignInAsync's result is not checked, so the returned client carries whatever token
            // sign-in left in the field.
            if (this._currentMemberToken == null || !this._currentMemberToken.IsValid())
            {
                await SignInAsync();
            }
            return BuildHttpClient(this._currentMemberToken, this._environment);
        }

        /// <summary>
        /// Each access creates a new connector over this client, and connectors read the token,
        /// credentials and environment through the internal properties, so they see later sign-ins
        /// and profile switches.
        /// </summary>
        public IWebConnector OneClick => new PortalWebConnector(this);

        public IWebConnector SDN => new SDNWebConnector(this);

        public IWebConnector Salesforce => new SalesforceWebConnector(this);

        public IWebConnector DocuWare => new DocuWareWebConnector(this);

        public IdP IdP
        {
            get
            {
                // The lowercased member type must contain "_admin": for example "Org_Admin" passes
                // and "Admin" does not. The check runs on every access to this property.
                if (!this.User.Type.ToLowerInvariant().Contains("_admin"))
                {
                    throw new UnauthorizedAccessException("User does not have admin rights");
                }
                return new IdP(this);
            }
        }

        private async Task<PortalMemberToken> InternalSignInAsync()
        {
            var provider = BuildProvider(this._environment, this._services);
            var token = await provider.SignInAsync(this._credentials);
            // A UserSecret given in the credentials takes precedence; otherwise the secret is read
            // from, or created through, the portal API using the new token.
            token.ClientSecret = this._credentials.UserSecret ?? await GetClientSecretAsync(token, this._environment);
            // Storing under UserId lets a later Client with the same credentials pick this token
            // up in ReadTokenAsync.
            await this._services.TokenStore.StoreAsync(this._credentials.UserId, token);
            return token;
        }

        /// <summary>
        /// The provider updates the held token object in place; its secret is then derived again
        /// and the token is stored. A PortalException from any of these steps leads to a full
        /// sign-in, while other exception types propagate.
        /// </summary>
        private async Task InternalRefreshAsync()
        {
            var provider = BuildProvider(this._environment, this._services);
            try
            {
                await provider.RefreshTokenAsync(this._currentMemberToken);
                this._currentMemberToken.ClientSecret = this._credentials.UserSecret ?? await GetClientSecretAsync(this._currentMemberToken, this._environment);
                await this._services.TokenStore.StoreAsync(this._credentials.UserId, this._currentMemberToken);
            }
            catch (Exceptions.PortalException ex)
            {
                _logger.LogInformation($"Error fetching Token from RefreshToken ({ex.Message}).");

                // The entry is removed before the new sign-in, so if that sign-in also fails, the
                // store is left with no stale token.
                await this._services.TokenStore.DeleteAsync(this._credentials.UserId);

                this._currentMemberToken = await InternalSignInAsync();
            }
        }

        /// <summary>
        /// With no token passed in, the stored token supplies the IdentityName for the switch;
        /// without a stored token the switch cannot start and a PortalException is thrown.
        /// </summary>
        private async Task<PortalMemberToken> InternalSwitchProfile(PortalMemberToken memberToken, Credentials credentials)
        {
            if (memberToken == null)
            {
                memberToken = await _services.TokenStore.ReadAsync(credentials.UserId);
                if (memberToken == null)
                {
                    throw new Exceptions.PortalException("No token stored for this user; sign in first.");
                }
            }
            var provider = BuildProvider(this._environment, this._services);
            var token = await provider.SwitchProfile(memberToken.IdentityName, credentials);
            token.ClientSecret = credentials.UserSecret ?? await GetClientSecretAsync(token, this._environment);
            // Stored under the field's UserId, which SwitchProfile keeps equal to the UserId of
            // the new credentials.
            await this._services.TokenStore.StoreAsync(this._credentials.UserId, token);
            return token;
        }

        /// <summary>
        /// Looks up the store by the field's UserId. A stored token is accepted when its Id or its
        /// ProfileId equals credentials.UserId, and otherwise a PortalException is thrown. When the
        /// credentials ask for a ProfileId that differs from the token's, for example a request for
        /// profile X against a token with no profile, the profile is switched at once, and the
        /// switch also stores the result.
        /// </summary>
        private async Task<PortalMemberToken> ReadTokenAsync(Credentials credentials)
        {
            var memberToken = await this._services.TokenStore.ReadAsync(this._credentials.UserId);
            if (memberToken != null)
            {
                if (memberToken.Id != credentials.UserId)
                {
                    if (memberToken.ProfileId != credentials.UserId)
                    {
                        throw new Exceptions.PortalException("UserId is not matching credentials id.");
                    }
                }
                if (credentials.ProfileId.HasValue)
                {
                    if (!credentials.ProfileId.Equals(memberToken.ProfileId))
                    {
                        memberToken = await this.InternalSwitchProfile(memberToken, this._credentials);
                    }
                }
                if (memberToken.ProfileId == null)
                {
                    var tokenHandler = new JwtSecurityTokenHandler();
                    var jwtToken = tokenHandler.ReadToken(memberToken.AccessToken) as JwtSecurityToken;
                    var claims = jwtToken.Claims;
                }
            }
            return memberToken;
        }

        private async Task<Secret> GetClientSecretAsync(PortalMemberToken memberToken, EnvironmentConfiguration environment)
        {
            using (var client = BuildHttpClient(memberToken, environment))
            {
                // Tokens with a ProfileId use the "useridentities" route and all others use
                // "members".
                var route = memberToken.IsIdentityLogin() ? "useridentities" : "members";
                var path = $"oneclick/api/network/{route}/{memberToken.Id}/alternatecredentials/{environment.ClientName}";
                try
                {
                    // GetStringAsync throws HttpRequestException on a non-success status. The body
                    // is a JSON string literal, so deserializing it removes the surrounding
                    // quotes.
                    var value = JsonConvert.DeserializeObject<string>(await client.GetStringAsync(path));
                    return new Secret()
                    {
                        Value = value,
                        ExpiresOn = DateTime.MaxValue
                    };
                }
                catch (HttpRequestException)
                {
                    // Any HttpRequestException, including a missing secret, leads to generating
                    // and uploading a new one.
                    return await CreateClientSecretAsync(memberToken, environment);
                }
            }
        }

        private async Task<Secret> CreateClientSecretAsync(PortalMemberToken memberToken, EnvironmentConfiguration environment)
        {
            var route = memberToken.IsIdentityLogin() ? "useridentities" : "members";
            var path = $"oneclick/api/network/{route}/{memberToken.Id}/alternatecredentials/{environment.ClientName}";

            using (var client = BuildHttpClient(memberToken, environment))
            {
                // The 36-character text of a new GUID is encoded as UTF-8, giving 36 bytes and
                // therefore 48 Base64 characters.
                var value = Convert.ToBase64String(Encoding.UTF8.GetBytes(Guid.NewGuid().ToString()));
                var data = new Secret()
                {
                    Value = value,
                    ExpiresOn = DateTime.MaxValue
                };
                var content = JsonConvert.SerializeObject(data);

                // PUT replaces an existing secret; only a 404 response leads to a POST that
                // creates it.
                var response = await client.PutAsync(path, new StringContent(content, Encoding.UTF8, "application/json"));
                if (response.StatusCode == HttpStatusCode.NotFound)
                {
                    await client.PostAsync(path, new StringContent(content, Encoding.UTF8, "application/json"));
                }

                return data;
            }
        }

        private IAuthorizeProvider BuildProvider(EnvironmentConfiguration environment, ServiceCollection services)
        {
            return new OAuth2AuthorizeProvider(environment, services);
        }

        /// <summary>
        /// BaseUrl ends in "/", so relative paths such as "oneclick/api/..." resolve beneath
        /// servicehosts/. The caller owns and disposes the returned client.
        /// </summary>
        private HttpClient BuildHttpClient(PortalMemberToken memberToken, EnvironmentConfiguration environment)
        {
            var client = new HttpClient()
            {
                BaseAddress = new Uri(environment.BaseUrl() ?? "")
            };
            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            client.SetBearerToken(memberToken.AccessToken);
            return client;
        }
    }
}
