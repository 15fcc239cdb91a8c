/*
 * Builds and opens a browser sign-in URL for the Salesforce page of the portal, asking for an ID
 * token only. It signs in through the Client when the member token is missing or invalid. The
 * redirect goes to the Salesforce path under the credentials' portal subdomain, with no trailing
 * slash.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using TelroVo.OneClick.Connector.Model;

namespace TelroVo.OneClick.Connector.Services
{
	internal class SalesforceWebConnector : IWebConnector
	{
		private Client _client;

		internal SalesforceWebConnector(Client client)
		{
			_client = client;
		}

		public async Task<string> BuildUrlAsync(string path = "")
		{
			if (_client.MemberToken == null || !_client.MemberToken.IsValid())
			{
				await _client.SignInAsync();
			}

			var server = _client.Environment.SsoUrl();
			var clientId = _client.Environment.Salesforce.ClientId;
			var url = _client.Credentials.Url;
			var domain = _client.Environment.Domain;
			var salesforce = _client.Environment.Salesforce;
			// The raw path is base64-encoded into state, unlike the JSON state that the SDN
			// connector uses.
			var state = Convert.ToBase64String(Encoding.UTF8.GetBytes(path));
			var nonce = CreateNonce();
			// pr carries the base64 of the profile id's decimal text only for identity logins and
			// is empty otherwise.
			var profileId = _client.MemberToken.IsIdentityLogin() ? Convert.ToBase64String(Encoding.ASCII.GetBytes(_client.MemberToken.ProfileId.Value.ToString())) : "";

			var req = new Dictionary<string, string>
			{
				{ "un", "Secret:" + _client.MemberToken.ClientSecret.Value },
				{ "pw", _client.Environment.ClientName },
				{ "pr", profileId }
			};

			var hint = WebUtility.UrlEncode(JsonConvert.SerializeObject(req));

			return $"{server}?client_id={clientId}&redirect_uri=https://{url}.{domain}/{salesforce.Path}&response_type=id_token&scope={string.Join(" ", salesforce.Scopes)}&state={WebUtility.UrlEncode(state)}&nonce={nonce}&login_hint={hint}";
		}

		public async Task OpenAsync(string path = "")
		{
			ProcessHelper.OpenBrowser(await BuildUrlAsync(path));
		}

		private static string CreateNonce()
		{
			var bytes = new byte[16];
			using (var rng = RandomNumberGenerator.Create())
			{
				rng.GetBytes(bytes);
			}
			return BitConverter.ToString(bytes).Replace("-", "");
		}
	}

}
