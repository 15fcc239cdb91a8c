/*
 * Admin operations on portal users, available only to members whose type contains "_admin",
 * ignoring case. CreateUserSecretAsync issues a new alternate-credential secret for any member or
 * identity under the environment's ClientName, signing in first if needed.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using TelroVo.OneClick.Connector.Model;

namespace TelroVo.OneClick.Connector.Services
{
    public class IdP
    {
        Client _client;
        internal IdP(Client client)
        {
            _client = client;
        }

        public async Task<Secret> CreateUserSecretAsync(Guid userId, bool isIdentity = false)
        {
            this.EnsureUserAccessRights();

            // The REST client signs in if needed, and it is disposed when the request finishes.
            using (var api = await _client.BuildRestClientAsync())
            {
                // Pass isIdentity true for an identity GUID, which selects "useridentities";
                // member GUIDs use "members".
                var route = isIdentity ? "useridentities" : "members";
                var path = $"oneclick/api/network/{route}/{userId}/alternatecredentials/{_client.Environment.ClientName}";
                var value = Convert.ToBase64String(Encoding.UTF8.GetBytes(Guid.NewGuid().ToString()));
                var data = new Secret()
                {
                    Value = value,
                    ExpiresOn = DateTime.MaxValue
                };
                var content = JsonConvert.SerializeObject(data);

                // PUT replaces an existing secret and a 404 falls back to POST. The final response
                // must succeed, or EnsureSuccessStatusCode throws and no secret is returned.
                var response = await api.PutAsync(path, new StringContent(content, Encoding.UTF8, "application/json"));
                if (response.StatusCode == HttpStatusCode.NotFound)
                {
                    response = await api.PostAsync(path, new StringContent(content, Encoding.UTF8, "application/json"));
                }
                response.EnsureSuccessStatusCode();
                return data;
            }
        }

        private void EnsureUserAccessRights()
        {
            if (!_client.User.Type.ToLowerInvariant().Contains("_admin"))
            {
                throw new UnauthorizedAccessException("User does not have admin rights");
            }
        }

    }
}
