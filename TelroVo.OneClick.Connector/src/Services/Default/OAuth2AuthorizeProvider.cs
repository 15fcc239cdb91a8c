/*
 * Obtains and refreshes portal member tokens from the environment's token endpoint. SignInAsync
 * tries a passwordless attempt by user id, then a user-secret grant, then an interactive login
 * view whose callback validates each entry. ValidateAsync wraps the password grant and returns a
 * (response, token) pair instead of throwing, so both the passwordless path and the dialog
 * callback can read the error. The Build*Request methods fill IdentityModel requests from the
 * EnvironmentConfiguration, and the public methods send them over a new HttpClient and either map
 * the result with ToPortalMemberToken or copy it onto an existing token.
 */
using IdentityModel.Client;
using Microsoft.Extensions.Logging;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using TelroVo.OneClick.Connector.Configuration;
using TelroVo.OneClick.Connector.Exceptions;
using TelroVo.OneClick.Connector.Model;

namespace TelroVo.OneClick.Connector.Services.Default
{
	internal class OAuth2AuthorizeProvider : IAuthorizeProvider
	{
		private EnvironmentConfiguration _environment;
		private ServiceCollection _services;

		private ILogger _logger;

		public OAuth2AuthorizeProvider(EnvironmentConfiguration environment, ServiceCollection services)
		{
			_environment = environment;
			_services = services;

			_logger = _services.LoggerFactory.CreateLogger<OAuth2AuthorizeProvider>();
		}

		/// <summary>
		/// Returns as soon as one method yields a token. An error reported by the passwordless or
		/// user-secret attempt ends sign-in with a PortalException instead of moving on to the next
		/// method. Closing the login view without success also throws.
		/// </summary>
		public async Task<PortalMemberToken> SignInAsync(Credentials credentials)
		{
			PortalMemberToken portalMemberToken = null;

			if (credentials.TryPasswordLess)
			{
				_logger.LogInformation("Trying password less login.");

				// The passwordless attempt uses the user id as the user name and sets no
				// ClientNumber, so ValidateAsync builds the identity from Url and user id alone.
				var data = new LoginData()
				{
					Url = credentials.Url,
					UserName = credentials.UserId.ToString(),
					Password = "null"
				};

				var result = await ValidateAsync(data, credentials);

				// A returned token ends sign-in at once. Otherwise only a response flagged as an
				// error throws, and any other outcome falls through to the user-secret attempt.
				if (result.Item2 != null)
				{
					return result.Item2;
				}

				if(result.Item1 != null && result.Item1.IsError)
				{
					_logger.LogInformation("Authorization process error: " + result.Item1.Error);
					throw new PortalException("Authorization process error: " + result.Item1.Error);
				}
			}

			// The user-secret grant runs only for a non-blank secret value. A null response skips
			// both branches below and leads on to the login view.
			if (!string.IsNullOrWhiteSpace(credentials.UserSecret?.Value))
			{
				_logger.LogInformation("Trying login with user secret.");
				var client = new HttpClient();
				var request = BuildUserSecretTokenRequest(_environment, credentials);

				var response = await client.RequestTokenAsync(request);

				if (response != null && !response.IsError)
				{
					return response.ToPortalMemberToken();
				}

				if(response != null && response.IsError)
				{
					_logger.LogInformation("Authorization process error: " + response.Error);
					throw new PortalException("Authorization process error: " + response.Error);
				}
			}

			// DefaultDialogService throws from CreateLoginView, so unless another dialog service
			// is registered, sign-in ends here with a PortalException.
			using (var dialog = _services.DialogService.CreateLoginView())
			{
				_logger.LogInformation("Showing LoginDialog to fetch credentials from user.");
				// The callback validates each entry and stores its token in the captured
				// portalMemberToken. When Show returns true, the token from the last callback run
				// is returned, and it is null if that run failed.
				if (dialog.Show(async loginData =>
				{
					var result = await ValidateAsync(loginData, credentials);
					portalMemberToken = result.Item2;

					return result.Item1;
				}))
				{
					return portalMemberToken;
				}
			}

			_logger.LogInformation("Authorization process was cancelled.");
			throw new PortalException("Authorization process was cancelled.");
		}

		/// <summary>
		/// Exchanges the current credentials for a token of another identity through the
		/// identityprofile grant. A server error becomes a PortalException carrying the error text.
		/// </summary>
		public async Task<PortalMemberToken> SwitchProfile(string identityName, Credentials credentials)
		{
			var client = new HttpClient();
			var request = BuildProfileTokenRequest(_environment, identityName, credentials);
			var response = await client.RequestTokenAsync(request);

			if (response.IsError)
			{
				throw new PortalException(response.Error);
			}

			return response.ToPortalMemberToken();
		}

		/// <summary>
		/// Updates the given token in place rather than returning a new one, so every holder of
		/// that instance sees the new values. On error it throws before any field changes.
		/// ExpiresOn is counted from now: for example, an ExpiresIn of 3600 gives a time one hour
		/// after the refresh.
		/// </summary>
		public async Task RefreshTokenAsync(PortalMemberToken memberToken)
		{
			var client = new HttpClient();
			var request = BuildRefreshTokenRequest(_environment, memberToken.RefreshToken);
			var response = await client.RequestRefreshTokenAsync(request);

			if (response.IsError)
			{
				throw new PortalException(response.Error);
			}

			memberToken.CreatedOn = DateTime.UtcNow;
			memberToken.RefreshToken = response.RefreshToken;
			memberToken.AccessToken = response.AccessToken;
			memberToken.ExpiresOn = DateTime.UtcNow.AddSeconds(response.ExpiresIn);
		}

		/// <summary>
		/// The access token is appended to the end-session URL as a query value. The response is
		/// discarded, so only transport failures from GetAsync reach the caller.
		/// </summary>
		public async Task SignOutAsync(PortalMemberToken memberToken)
		{
			var client = new HttpClient();
			var sessionUrl = _environment.EndSessionEndpoint() + "?access_token_hint=" + memberToken.AccessToken;

			await client.GetAsync(sessionUrl);
		}

		/// <summary>
		/// Never throws. Any failure, including a server error or an id mismatch raised inside the
		/// try, comes back as an AuthorizationResponse whose Error holds the message, paired with a
		/// null token.
		/// </summary>
		private async Task<Tuple<AuthorizationResponse, PortalMemberToken>> ValidateAsync(LoginData loginData, Credentials credentials)
		{
            try
            {
                var identityName = credentials.ProfileId != null ? $"{credentials.ProfileId}@@{loginData.UserName}" : loginData.UserName;
                // The parts are joined with backslashes, and a doubled backslash left by an empty
                // part is collapsed. For example, Url acme, ClientNumber null and name jdoe first
                // give acme\\jdoe and then acme\jdoe. With ProfileId 7, the name part becomes
                // 7@@jdoe.
                var identityUrl = (loginData.Url + "\\" + loginData.ClientNumber + "\\" + identityName).Replace("\\\\", "\\");
                var password = loginData.Password;

                var client = new HttpClient();
                var request = BuildPasswordTokenRequest(_environment, identityUrl, password);

                _logger.LogInformation($"Request starting for {loginData.UserName}.");

                var response = await client.RequestPasswordTokenAsync(request);

                if (response.IsError)
                {
                    throw new PortalException($"Request error for {loginData.UserName} with info: {response.Error}:{response.ErrorDescription}.");
                }

                _logger.LogInformation($"Request starting UserInfo from Server for {loginData.UserName}.");

                var portalMemberToken = response.ToPortalMemberToken();

                // The token is accepted when either its Id or its ProfileId equals the
                // credential's UserId.
                if(portalMemberToken.Id != credentials.UserId)
                {
                    if(portalMemberToken.ProfileId != credentials.UserId)
                    {
                        throw new PortalException($"UserId is not matching credentials id.");
                    }
                }

                return Tuple.Create(new AuthorizationResponse(), portalMemberToken);
            }
            catch(Exception ex)
            {
                return Tuple.Create(new AuthorizationResponse()
                {
                    Error = ex.Message
                }, (PortalMemberToken)null);
            }
        }

		private TokenRequest BuildProfileTokenRequest(EnvironmentConfiguration environment, string identityName, Credentials credentials)
		{
			return new TokenRequest()
			{
				Address = environment.TokenEndpoint() ?? "",
				GrantType = "identityprofile",
				ClientId = "customportal",
				ClientSecret = "<profile-client-secret>",
				Parameters = 
				{
					{ "scope", string.Join(" ", environment.Scopes) },
					{ "username", identityName },
					{ "profileid", credentials.ProfileId.ToString() },
					{ "userid", credentials.UserId.ToString() },
					{ "url", credentials.Url }
				}
			};
		}

		/// <summary>
		/// Scopes are joined with spaces for the scope parameter, so oneclick and offline_access
		/// become oneclick offline_access. A missing token endpoint makes Address fall back to an
		/// empty string.
		/// </summary>
		private TokenRequest BuildUserSecretTokenRequest(EnvironmentConfiguration environment, Credentials credentials)
		{
			return new TokenRequest()
			{
				Address = environment.TokenEndpoint() ?? "",
				GrantType = "usersecret",
				ClientId = environment.ClientId,
				ClientSecret = environment.ClientSecret,
				Parameters = 
				{
					{ "url", credentials.Url },
					{ "usersecret", credentials.UserSecret.Value },
					{ "system", environment.ClientName},
					{ "profileid", credentials.ProfileId.ToString() },
					{ "scope", string.Join(" ", environment.Scopes) }
				}
			};
		}

		private PasswordTokenRequest BuildPasswordTokenRequest(EnvironmentConfiguration environment, string userName, string password)
		{
			return new PasswordTokenRequest()
			{
				Address = environment.TokenEndpoint() ?? "",
				GrantType = "password",
				Scope = string.Join(" ", environment.Scopes),
				ClientId = environment.ClientId,
				ClientSecret = environment.ClientSecret,
				UserName = userName,
				Password = password
			};
		}

		private RefreshTokenRequest BuildRefreshTokenRequest(EnvironmentConfiguration environment, string refreshToken)
		{
			return new RefreshTokenRequest()
			{
				Address = environment.TokenEndpoint() ?? "",
				GrantType = "refresh_token",
				Scope = string.Join(" ", environment.Scopes),
				ClientId = environment.ClientId,
				ClientSecret = environment.ClientSecret,
				RefreshToken = refreshToken
			};
		}

		private TokenRevocationRequest BuildTokenRevocationRequest(EnvironmentConfiguration environment, string token)
		{
			return new TokenRevocationRequest()
			{
				Address = environment.EndSessionEndpoint() ?? "",
				ClientId = environment.ClientId,
				ClientSecret = environment.ClientSecret,
				TokenTypeHint = "AccessToken",
				Token = token
			};
		}

		private ProtocolRequest BuildEndSessionRequest(EnvironmentConfiguration environment, string token)
		{
			return new ProtocolRequest()
			{
				Address = environment.EndSessionEndpoint() ?? "",
				ClientId = environment.ClientId,
				ClientSecret = environment.ClientSecret,
				Parameters = 
				{
					{ "TokenTypeHint", "AccessToken" },
					{ "Token", token }
				}
			};
		}

		private UserInfoRequest BuildUserInfoRequest(EnvironmentConfiguration environment, TokenResponse tokenResponse)
		{
			return new UserInfoRequest()
			{
				Address = environment.UserInfoEndpoint() ?? "",
				Token = tokenResponse.AccessToken
			};
		}
	}
}
