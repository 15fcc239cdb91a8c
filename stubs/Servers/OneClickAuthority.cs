// Stand-in for the OneClick portal's sign-on authority and its alternate-credential REST API
// (outside servers that the connector 009 talks to), served over HTTPS on 127.0.0.1 with a
// certificate made at run time (OneClickCertificate). Routes under /servicehosts/:
//   POST authority/connect/token       grants password, usersecret, identityprofile, refresh_token
//   GET  authority/connect/endsession  ends the session of access_token_hint
//   GET|PUT|POST oneclick/api/network/{members|useridentities}/{id}/alternatecredentials/{system}
// The users come from a JSON file (OneClickData). The client reaches the stand-in through its
// environment's Domain: it calls https://services.{Domain}/..., and with Domain = "@localhost:PORT"
// the "services." becomes the URL's user-info part, so the request goes to localhost:PORT; no
// name "services.*" resolves on this machine without changing /etc/hosts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Servers
{
    public partial class OneClickAuthority : IDisposable
    {
        private const int MaxHeader = 64 * 1024;
        private const int MaxBody = 1024 * 1024;

        private readonly OneClickData _data;
        private readonly OneClickCertificate _certificate;
        private readonly TcpListener _listener;
        private readonly Thread _acceptThread;
        private readonly object _lock = new object();
        private volatile bool _stopped;

        private OneClickAuthority(OneClickData data)
        {
            _data = data;
            _certificate = OneClickCertificate.Create();
            _listener = new TcpListener(IPAddress.Loopback, 0);
            _listener.Start();
            Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
            _acceptThread = new Thread(AcceptLoop) { IsBackground = true, Name = "OneClickAuthority" };
            _acceptThread.Start();
        }

        /// <summary>Starts the stand-in on a free port of 127.0.0.1 with the users of the data file.</summary>
        public static OneClickAuthority Start(string dataFile)
        {
            return new OneClickAuthority(OneClickData.Load(dataFile));
        }

        public int Port { get; }

        /// <summary>The value for the environment's Domain that points the client here.</summary>
        public string Domain => "@localhost:" + Port;

        /// <summary>Told one line per request and its answer, e.g. "POST token password -> 200".</summary>
        public Action<string> Log { get; set; }

        public OneClickData Data => _data;

        private void AcceptLoop()
        {
            while (!_stopped)
            {
                TcpClient connection;
                try
                {
                    connection = _listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                Task.Run(() => Serve(connection));
            }
        }

        private void Serve(TcpClient connection)
        {
            using (connection)
            {
                try
                {
                    connection.ReceiveTimeout = 10000;
                    connection.SendTimeout = 10000;
                    using (var ssl = new SslStream(connection.GetStream(), false))
                    {
                        ssl.AuthenticateAsServer(_certificate.Certificate, false, SslProtocols.Tls12, false);
                        var request = ReadRequest(ssl);
                        if (request == null)
                        {
                            return;
                        }
                        OneClickResponse response;
                        try
                        {
                            lock (_lock)
                            {
                                response = Route(request);
                            }
                        }
                        catch (Exception ex)
                        {
                            response = OneClickResponse.Json(500, new JObject { ["error"] = "server_error", ["error_description"] = ex.Message });
                        }
                        Log?.Invoke(request.Method + " " + request.Describe() + " -> " + response.Status);
                        WriteResponse(ssl, response);
                    }
                }
                catch (Exception) when (_stopped)
                {
                }
                catch (IOException)
                {
                }
                catch (AuthenticationException)
                {
                }
            }
        }

        private OneClickResponse Route(OneClickRequest request)
        {
            var path = request.Path.TrimEnd('/');
            const string authority = "/servicehosts/authority/connect/";
            if (path.Equals(authority + "token", StringComparison.OrdinalIgnoreCase) && request.Method == "POST")
            {
                return Token(request);
            }
            if (path.Equals(authority + "endsession", StringComparison.OrdinalIgnoreCase) && request.Method == "GET")
            {
                return EndSession(request);
            }
            var parts = path.Split('/');
            // "", servicehosts, oneclick, api, network, route, id, alternatecredentials, system
            if (parts.Length == 9 && parts[1] == "servicehosts" && parts[2] == "oneclick" && parts[3] == "api" && parts[4] == "network"
                && parts[7] == "alternatecredentials")
            {
                return AlternateCredential(request, parts[5], parts[6], Uri.UnescapeDataString(parts[8]));
            }
            return OneClickResponse.Json(404, new JObject { ["error"] = "not_found" });
        }

        /// <summary>The session of the token ends; its access and refresh tokens stop working.</summary>
        private OneClickResponse EndSession(OneClickRequest request)
        {
            string hint;
            request.Query.TryGetValue("access_token_hint", out hint);
            var claims = ReadAccessToken(hint);
            if (claims == null)
            {
                return OneClickResponse.Json(400, new JObject { ["error"] = "invalid_request", ["error_description"] = "access_token_hint is not a valid token." });
            }
            _endedSessions.Add((string)claims["sid"]);
            return OneClickResponse.Json(200, new JObject { ["signedOut"] = true });
        }

        private OneClickResponse AlternateCredential(OneClickRequest request, string route, string idText, string system)
        {
            var claims = ReadAccessToken(request.BearerToken);
            if (claims == null)
            {
                return OneClickResponse.Json(401, new JObject { ["error"] = "invalid_token" });
            }
            Guid id;
            if ((route != "members" && route != "useridentities") || !Guid.TryParse(idText, out id) || system.Length == 0)
            {
                return OneClickResponse.Json(404, new JObject { ["error"] = "not_found" });
            }
            // Own entries, or anyone's for an administrator.
            var own = id.ToString() == (string)claims[MemberGuidClaim] || id.ToString() == (string)claims["id"];
            if (!own && ((string)claims[MemberTypeClaim] ?? "").IndexOf("_admin", StringComparison.OrdinalIgnoreCase) < 0)
            {
                return OneClickResponse.Json(403, new JObject { ["error"] = "forbidden" });
            }
            var entry = _data.AlternateCredentials.FirstOrDefault(e => e.Route == route && e.Id == id
                && string.Equals(e.System, system, StringComparison.OrdinalIgnoreCase) && e.ExpiresOn > DateTime.UtcNow);
            if (request.Method == "GET")
            {
                return entry == null
                    ? OneClickResponse.Json(404, new JObject { ["error"] = "not_found" })
                    : OneClickResponse.Json(200, new JValue(entry.Value));
            }
            if (request.Method != "PUT" && request.Method != "POST")
            {
                return OneClickResponse.Json(405, new JObject { ["error"] = "method_not_allowed" });
            }
            JObject body;
            try
            {
                body = JObject.Parse(request.Body);
            }
            catch (JsonException)
            {
                return OneClickResponse.Json(400, new JObject { ["error"] = "invalid_json" });
            }
            var value = (string)body["Value"];
            if (string.IsNullOrEmpty(value))
            {
                return OneClickResponse.Json(400, new JObject { ["error"] = "Value is missing." });
            }
            var expiresOn = body["ExpiresOn"] != null ? (DateTime)body["ExpiresOn"] : DateTime.MaxValue;
            if (request.Method == "PUT")
            {
                if (entry == null)
                {
                    return OneClickResponse.Json(404, new JObject { ["error"] = "not_found" });
                }
                entry.Value = value;
                entry.ExpiresOn = expiresOn;
                return new OneClickResponse { Status = 204 };
            }
            if (entry != null)
            {
                return OneClickResponse.Json(409, new JObject { ["error"] = "exists" });
            }
            if (route == "members" ? !_data.IsMember(id) : !_data.IsIdentity(id))
            {
                return OneClickResponse.Json(404, new JObject { ["error"] = "unknown user" });
            }
            _data.AlternateCredentials.Add(new OneClickSecretEntry { Route = route, Id = id, System = system, Value = value, ExpiresOn = expiresOn });
            return OneClickResponse.Json(201, new JValue(value));
        }

        private static OneClickRequest ReadRequest(Stream stream)
        {
            var header = new MemoryStream();
            var last = new byte[4];
            while (true)
            {
                var b = stream.ReadByte();
                if (b < 0)
                {
                    return null;
                }
                header.WriteByte((byte)b);
                last[0] = last[1]; last[1] = last[2]; last[2] = last[3]; last[3] = (byte)b;
                if (last[0] == '\r' && last[1] == '\n' && last[2] == '\r' && last[3] == '\n')
                {
                    break;
                }
                if (header.Length > MaxHeader)
                {
                    return null;
                }
            }
            var lines = Encoding.ASCII.GetString(header.ToArray()).Split(new[] { "\r\n" }, StringSplitOptions.None);
            var first = lines[0].Split(' ');
            if (first.Length < 3)
            {
                return null;
            }
            var request = new OneClickRequest { Method = first[0].ToUpperInvariant() };
            var target = first[1];
            var q = target.IndexOf('?');
            request.Path = q < 0 ? target : target.Substring(0, q);
            request.Query = q < 0 ? new Dictionary<string, string>() : OneClickRequest.ParseForm(target.Substring(q + 1));
            foreach (var line in lines.Skip(1).Where(l => l.Length > 0))
            {
                var colon = line.IndexOf(':');
                if (colon > 0)
                {
                    request.Headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                }
            }
            string lengthText;
            // Only Content-Length sets the body here, so a chunked request body, which an HTTP/1.1
            // server has to accept, is read as empty; a client must send the length.
            var length = request.Headers.TryGetValue("Content-Length", out lengthText) ? int.Parse(lengthText) : 0;
            if (length < 0 || length > MaxBody)
            {
                return null;
            }
            var body = new byte[length];
            for (var read = 0; read < length;)
            {
                var n = stream.Read(body, read, length - read);
                if (n <= 0)
                {
                    return null;
                }
                read += n;
            }
            request.Body = Encoding.UTF8.GetString(body);
            return request;
        }

        private static void WriteResponse(Stream stream, OneClickResponse response)
        {
            var body = Encoding.UTF8.GetBytes(response.Body ?? "");
            var head = "HTTP/1.1 " + response.Status + " " + ((HttpStatusCode)response.Status) + "\r\n"
                + (body.Length > 0 ? "Content-Type: application/json; charset=utf-8\r\n" : "")
                + "Content-Length: " + body.Length + "\r\nCache-Control: no-store\r\nConnection: close\r\n\r\n";
            var bytes = Encoding.ASCII.GetBytes(head);
            stream.Write(bytes, 0, bytes.Length);
            stream.Write(body, 0, body.Length);
            stream.Flush();
        }

        public void Dispose()
        {
            _stopped = true;
            _listener.Stop();
            _acceptThread.Join(5000);
            _certificate.Dispose();
        }
    }

    public partial class OneClickRequest
    {
        public string Method { get; set; }

        public string Path { get; set; }

        public Dictionary<string, string> Query { get; set; }

        public Dictionary<string, string> Headers { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public string Body { get; set; }

        public string BearerToken
        {
            get
            {
                string value;
                return Headers.TryGetValue("Authorization", out value) && value.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase)
                    ? value.Substring(7).Trim() : null;
            }
        }

        /// <summary>The path, and for the token endpoint the grant type, for the log.</summary>
        public string Describe()
        {
            var path = Path.Replace("/servicehosts/", "");
            if (path.EndsWith("connect/token"))
            {
                string grant;
                ParseForm(Body).TryGetValue("grant_type", out grant);
                return "token " + grant;
            }
            return path;
        }

        public static Dictionary<string, string> ParseForm(string text)
        {
            var result = new Dictionary<string, string>();
            foreach (var pair in (text ?? "").Split('&').Where(p => p.Length > 0))
            {
                var eq = pair.IndexOf('=');
                var key = eq < 0 ? pair : pair.Substring(0, eq);
                var value = eq < 0 ? "" : pair.Substring(eq + 1);
                result[Decode(key)] = Decode(value);
            }
            return result;
        }

        private static string Decode(string text)
        {
            return Uri.UnescapeDataString(text.Replace('+', ' '));
        }
    }

    public partial class OneClickResponse
    {
        public int Status { get; set; }

        public string Body { get; set; }

        public static OneClickResponse Json(int status, JToken body)
        {
            return new OneClickResponse { Status = status, Body = body.ToString(Formatting.None) };
        }
    }
}
