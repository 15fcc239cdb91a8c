/*
 * Builds an OpenID Connect authorize URL for the implicit flow (response type id_token token) and
 * opens it in the browser. It signs in first when the token is missing or invalid, because the URL
 * embeds the token's client secret and profile. The requested path is carried in state and the
 * target address is passed as redirect_uri.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace TelroVo.OneClick.Connector.Services
{
    internal class DocuWareWebConnector : IWebConnector
    {
        private Client _client;

        internal DocuWareWebConnector(Client client)
        {
            _client = client;
        }

        public async Task<string> BuildUrlAsync(string path = "")
        {
            if (_client.MemberToken == null || !_client.MemberToken.IsValid())
            {
                await _client.SignInAsync();
            }

            // The 16 random bytes become 32 uppercase hex digits once BitConverter's dashes are
            // removed.
            var nonceBytes = new byte[16];
            using (var random = RandomNumberGenerator.Create())
            {
                random.GetBytes(nonceBytes);
            }
            var redirectUri = $"https://{_client.Credentials.Url}.{_client.Environment.Domain}/{_client.Environment.DocuWare.Path}";
            var urlBase = _client.Environment.SsoUrl();
            // The requested path travels in state as Base64 of its UTF-8 bytes, URL-encoded in the
            // query, and comes back after sign-in.
            var state = Convert.ToBase64String(Encoding.UTF8.GetBytes(path));
            var nonce = BitConverter.ToString(nonceBytes).Replace("-", "");
            // For an identity login the ProfileId's GUID text is sent as Base64; a member login
            // sends an empty string.
            var profileId = _client.MemberToken.IsIdentityLogin() ? Convert.ToBase64String(Encoding.ASCII.GetBytes(_client.MemberToken.ProfileId.Value.ToString())) : "";
            // The hint is URL-encoded JSON: "un" holds "Secret:" plus the token's client secret,
            // "pw" holds the environment's ClientName, and "pr" holds the profile. It relies on
            // ClientSecret, which every sign-in path sets.
            var loginHint = WebUtility.UrlEncode(JsonConvert.SerializeObject(new Dictionary<string, string>()
            {
                {"un", $"Secret:{_client.MemberToken.ClientSecret.Value}" },
                {"pw", _client.Environment.ClientName },
                {"pr", profileId },
            }));

            return 
                $"{urlBase}?client_id={_client.Environment.DocuWare.ClientId}&" +
                $"redirect_uri={redirectUri}&" +
                $"response_type=id_token token&" +
                $"scope={string.Join(" ", _client.Environment.DocuWare.Scopes)}&" +
                $"state={WebUtility.UrlEncode(state)}&" +
                $"nonce={nonce}&" +
                $"login_hint={loginHint}"
                ;
        }

        public async Task OpenAsync(string path = "")
        {
            var url = await BuildUrlAsync(path);
            ProcessHelper.OpenBrowser(url);
        }
    }
}
