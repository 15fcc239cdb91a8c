/*
 * Exercises the sign-on client built by ClientFactory against a local OneClickAuthority server
 * that is loaded from a JSON user file and shared by all tests through OneClickAuthorityFixture.
 * Each test builds a client with the Client helper, which registers a ScriptedDialog as both
 * dialog service and login view, optionally adds a TestTokenStore, and points the client at the
 * fixture server's domain. Results are read back from the client's User and from the login_hint
 * and state parameters of generated URLs, parsed by Query and LoginHint. Secrets the server holds
 * are read through StoredSecret. The fixture's Requests queue collects server log lines across
 * every test in the class, so a test that inspects it drains it first.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Servers;
using TelroVo.OneClick.Connector;
using TelroVo.OneClick.Connector.Exceptions;
using TelroVo.OneClick.Connector.Model;
using TelroVo.OneClick.Connector.Services;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>The local OneClick authority stand-in with the users of data/009/oneclick.json.</summary>
    public class OneClickAuthorityFixture : IDisposable
    {
        public OneClickAuthorityFixture()
        {
            // Walks up from the test binary folder until one holds BackEnd.sln. If no ancestor
            // holds it, dir becomes null and the next statement fails when it reads dir.FullName.
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "BackEnd.sln")))
            {
                dir = dir.Parent;
            }
            Server = OneClickAuthority.Start(Path.Combine(dir.FullName, "tests", "BackEnd.Tests", "data", "009", "oneclick.json"));
            // Requests is a ConcurrentQueue, so lines enqueued from the server's Log callback and
            // dequeues made by tests can interleave without a lock.
            Server.Log = line => Requests.Enqueue(line);
        }

        public OneClickAuthority Server { get; }

        public ConcurrentQueue<string> Requests { get; } = new ConcurrentQueue<string>();

        public void Dispose()
        {
            // xUnit creates one fixture per test class, so the server is disposed after the last
            // test of the class has run.
            Server.Dispose();
        }
    }

    /// <summary>Sign-on client (009) against the local authority stand-in.</summary>
    [Collection("OneClick")]
    public class OneClickConnectorTests : IClassFixture<OneClickAuthorityFixture>
    {
        /// <summary>
        /// These ids must match users and profiles in the JSON data file. MaxKanzlei and MaxLohn
        /// are profiles of the identity Max, and an identity login lands on MaxKanzlei.
        /// </summary>
        private static readonly Guid Max = Guid.Parse("6f1c2a9e-3b7d-4c55-9a0e-1d2f3a4b5c01");
        private static readonly Guid MaxKanzlei = Guid.Parse("a1b2c3d4-0001-4e5f-8a9b-0c1d2e3f4a01");
        private static readonly Guid MaxLohn = Guid.Parse("a1b2c3d4-0002-4e5f-8a9b-0c1d2e3f4a02");
        private static readonly Guid Erika = Guid.Parse("0b3e8f21-7c4a-4d9e-b1f2-5a6c7d8e9f03");
        private static readonly Guid Paul = Guid.Parse("5d4c3b2a-1908-4f7e-8d6c-5b4a39281706");

        private readonly OneClickAuthorityFixture _fixture;

        public OneClickConnectorTests(OneClickAuthorityFixture fixture)
        {
            _fixture = fixture;
        }

        /// <summary>
        /// By default the dialog has no answers, so any login view it shows cancels at once. The
        /// token store is added only when one is passed. Every client uses Url "kanzlei", and
        /// settings are overridden after Prepare and before Build.
        /// </summary>
        private IClient Client(Guid userId, string clientName, ScriptedDialog dialog = null, ITokenStore store = null, bool passwordLess = false, Secret userSecret = null)
        {
            return ClientFactory.Prepare("local")
                .Set(s =>
                {
                    s.Add(dialog ?? new ScriptedDialog());
                    if (store != null)
                    {
                        s.Add(store);
                    }
                })
                .OverrideSettings(e =>
                {
                    e.Domain = _fixture.Server.Domain;
                    e.ClientName = clientName;
                })
                .Build()
                .CreateClient(new Credentials { Url = "kanzlei", UserId = userId, TryPasswordLess = passwordLess, UserSecret = userSecret });
        }

        /// <summary>
        /// Single throws unless exactly one stored credential matches route, id and system, so a
        /// missing or duplicated secret fails the test.
        /// </summary>
        private string StoredSecret(string route, Guid id, string clientName)
        {
            return _fixture.Server.Data.AlternateCredentials.Single(e => e.Route == route && e.Id == id && e.System == clientName).Value;
        }

        /// <summary>
        /// Splits the text after the first '?' at each '&amp;', then each pair at its first '=';
        /// values stay URL-encoded. For example, "a?x=1&amp;y=b=c" gives x→"1" and y→"b=c". A
        /// repeated key makes ToDictionary throw, and a pair without '=' makes Substring throw.
        /// </summary>
        private static Dictionary<string, string> Query(string url)
        {
            return url.Substring(url.IndexOf('?') + 1).Split('&')
                .ToDictionary(p => p.Substring(0, p.IndexOf('=')), p => p.Substring(p.IndexOf('=') + 1));
        }

        /// <summary>
        /// login_hint is URL-decoded and parsed as a flat JSON object of strings; tests read its
        /// "un", "pw" and "pr" keys.
        /// </summary>
        private static Dictionary<string, string> LoginHint(string url)
        {
            return JsonConvert.DeserializeObject<Dictionary<string, string>>(WebUtility.UrlDecode(Query(url)["login_hint"]));
        }

        [Fact]
        public void Factory_PreparesEveryEnvironment_AndRejectsAnUnknownKey()
        {
            // Every known key must yield a domain ending in ".example", and a new client has a
            // null User until it signs in.
            foreach (var key in new[] { "local", "development", "test", "staging", "production" })
            {
                string domain = null;
                var factory = ClientFactory.Prepare(key).OverrideSettings(e => domain = e.Domain).Build();
                Assert.EndsWith(".example", domain);
                Assert.Null(factory.CreateClient(new Credentials { Url = "kanzlei", UserId = Max }).User);
            }
            // An unknown key fails in Prepare itself, before any settings are overridden or built.
            var ex = Assert.Throws<ApplicationException>(() => ClientFactory.Prepare("qa"));
            Assert.Equal("Environment unknown", ex.Message);
        }

        [Fact]
        public async Task SignIn_LoginView_RefusesAWrongPasswordThenSignsInAndCreatesTheSecret()
        {
            // The first answer is refused and recorded as the single error; the second succeeds,
            // so Show returns true after two validations.
            var dialog = new ScriptedDialog(Login("max", "falsch"), Login("max", "geheim"));
            var client = Client(Max, "T-Login", dialog);

            Assert.True(await client.SignInAsync());

            Assert.Single(dialog.Errors);
            Assert.Contains("invalid_grant", dialog.Errors[0]);
            // An identity login: Id is the identity, ProfileId its first profile.
            Assert.Equal(Max, client.User.Id);
            Assert.Equal(MaxKanzlei, client.User.ProfileId);
            Assert.Equal("Kanzlei Mustermann", client.User.Name);
            Assert.Equal("Member_Admin", client.User.Type);
            Assert.Equal("max", client.User.IdentityName);
            // No secret existed: it was created under useridentities and is the one the URL carries.
            var created = StoredSecret("useridentities", Max, "T-Login");
            // The un value is "Secret:" followed by the secret the server stored during this
            // sign-in.
            Assert.Equal("Secret:" + created, LoginHint(await client.OneClick.BuildUrlAsync())["un"]);
        }

        [Fact]
        public async Task SignIn_CancelledOrMissingLoginView_Throws()
        {
            // After the one wrong answer the queue is empty, Show returns false, and the client
            // reports that as cancellation.
            var cancelled = Client(Max, "T-Cancel", new ScriptedDialog(Login("max", "falsch")));
            var ex = await Assert.ThrowsAsync<PortalException>(() => cancelled.SignInAsync());
            Assert.Equal("Authorization process was cancelled.", ex.Message);

            // No Set call registers a dialog service here, so sign-in has no login view to show.
            var noView = ClientFactory.Prepare("local").OverrideSettings(e => e.Domain = _fixture.Server.Domain).Build()
                .CreateClient(new Credentials { Url = "kanzlei", UserId = Max });
            ex = await Assert.ThrowsAsync<PortalException>(() => noView.SignInAsync());
            Assert.Equal("no login view available!", ex.Message);
        }

        [Fact]
        public async Task SignIn_PasswordLess_ReadsTheStoredSecret_AndFailsForAUserWithoutIt()
        {
            // With TryPasswordLess and client name BackEndTests, the secret already stored for
            // this user in the data file is used and no answers are needed. Max has no secret
            // under T-PwLess, so the same path is refused.
            var client = Client(Erika, "BackEndTests", passwordLess: true);

            Assert.True(await client.SignInAsync());
            Assert.Equal(Erika, client.User.Id);
            Assert.Null(client.User.ProfileId);
            Assert.Equal("Member_User", client.User.Type);
            Assert.Equal("Secret:ZXUcc9Okp8SfreO3", LoginHint(await client.OneClick.BuildUrlAsync())["un"]);

            var ex = await Assert.ThrowsAsync<PortalException>(() => Client(Max, "T-PwLess", passwordLess: true).SignInAsync());
            Assert.Contains("Password-less sign-in is not allowed", ex.Message);
        }

        [Fact]
        public async Task SignIn_ReturnsFalse_WhenEvenTheRefreshedTokenHasExpired()
        {
            // Paul's tokens live 0 seconds; he signs in with his client number.
            string line;
            // Empties the shared queue so the check below sees only this test's requests.
            while (_fixture.Requests.TryDequeue(out line))
            {
            }
            var client = Client(Paul, "T-Expired", new ScriptedDialog(Login("paul", "winter", "12345")));

            // Sign-in yields false rather than throwing when even the refreshed token is expired.
            // The log shows that a refresh_token grant was answered with 200.
            Assert.False(await client.SignInAsync());
            Assert.Equal(Paul, client.User.Id);
            Assert.Contains(_fixture.Requests, r => r == "POST token refresh_token -> 200");
        }

        [Fact]
        public async Task SignIn_RefreshesAnExpiredStoredToken_AndSignsInAgainWhenTheRefreshFails()
        {
            var store = new TestTokenStore();
            Assert.True(await Client(Max, "T-Refresh", new ScriptedDialog(Login("max", "geheim")), store).SignInAsync());
            var stored = store.Tokens[Max];
            var oldAccessToken = stored.AccessToken;
            // The indexer returns the object the store holds, so backdating it here is what the
            // next client reads.
            stored.ExpiresOn = DateTime.UtcNow.AddMinutes(-1);

            // With an empty dialog, showing a login view would cancel; success therefore comes
            // from refreshing the stored token.
            var client = Client(Max, "T-Refresh", new ScriptedDialog(), store);
            Assert.True(await client.SignInAsync());
            Assert.NotEqual(oldAccessToken, store.Tokens[Max].AccessToken);
            Assert.True(store.Tokens[Max].IsValid());

            // An expired token with an unusable refresh token makes the refresh fail, so the
            // client falls back to the login view, shown exactly once.
            store.Tokens[Max].ExpiresOn = DateTime.UtcNow.AddMinutes(-1);
            store.Tokens[Max].RefreshToken = "abgelaufen";
            var dialog = new ScriptedDialog(Login("max", "geheim"));
            Assert.True(await Client(Max, "T-Refresh", dialog, store).SignInAsync());
            Assert.Equal(1, dialog.Shown);
        }

        [Fact]
        public async Task SignIn_StoredTokenOfAnotherUser_Throws()
        {
            var store = new TestTokenStore();
            Assert.True(await Client(Erika, "T-Foreign", store: store, passwordLess: true).SignInAsync());
            // The same token object is stored under Paul, so the client for Paul reads a token
            // whose user does not match its credentials.
            store.Tokens[Paul] = store.Tokens[Erika];

            var ex = await Assert.ThrowsAsync<PortalException>(() => Client(Paul, "T-Foreign", store: store).SignInAsync());
            Assert.Equal("UserId is not matching credentials id.", ex.Message);
        }

        [Fact]
        public async Task IdP_AdminCreatesAUserSecret_WithWhichThatUserSignsIn()
        {
            var admin = Client(Max, "T-IdP", new ScriptedDialog(Login("max", "geheim")));
            Assert.True(await admin.SignInAsync());

            // The admin's new secret is stored under route "members" for the target user and this
            // client name. An unknown member id surfaces as HttpRequestException.
            var secret = await admin.IdP.CreateUserSecretAsync(Erika);
            Assert.Equal(secret.Value, StoredSecret("members", Erika, "T-IdP"));
            await Assert.ThrowsAsync<HttpRequestException>(() => admin.IdP.CreateUserSecretAsync(Guid.NewGuid()));

            // Erika signs in with the secret alone (usersecret grant); no login view is shown.
            var dialog = new ScriptedDialog();
            // With a UserSecret in the credentials, sign-in succeeds without the login view, so
            // Shown stays 0.
            var erika = Client(Erika, "T-IdP", dialog, userSecret: secret);
            Assert.True(await erika.SignInAsync());
            Assert.Equal(Erika, erika.User.Id);
            Assert.Equal(0, dialog.Shown);
        }

        [Fact]
        public async Task IdP_RefusesAUserWithoutAdminRights()
        {
            var client = Client(Erika, "T-NoAdmin", passwordLess: true);
            Assert.True(await client.SignInAsync());

            // IdP is a property whose getter throws for this Member_User account.
            var ex = Assert.Throws<UnauthorizedAccessException>(() => client.IdP);
            Assert.Equal("User does not have admin rights", ex.Message);
        }

        [Fact]
        public async Task SwitchProfile_GivesTheTokenOfTheOtherProfile()
        {
            var client = Client(Max, "T-Switch", new ScriptedDialog(Login("max", "geheim")));
            Assert.True(await client.SignInAsync());

            // After the switch, Id stays the identity while ProfileId and Type follow the new
            // profile. pr carries Base64 of the ASCII bytes of the profile guid's default
            // 36-character string.
            Assert.True(await client.SwitchProfile(MaxLohn));

            Assert.Equal(Max, client.User.Id);
            Assert.Equal(MaxLohn, client.User.ProfileId);
            Assert.Equal("Member_User", client.User.Type);
            var hint = LoginHint(await client.OneClick.BuildUrlAsync());
            Assert.Equal(Convert.ToBase64String(Encoding.ASCII.GetBytes(MaxLohn.ToString())), hint["pr"]);
            Assert.Throws<UnauthorizedAccessException>(() => client.IdP);

            // A profile the user lacks is refused, and the client stays on its profile.
            var ex = await Assert.ThrowsAsync<PortalException>(() => client.SwitchProfile(Guid.NewGuid()));
            Assert.Equal("invalid_grant", ex.Message);
            Assert.Equal(MaxLohn, client.User.ProfileId);
        }

        [Fact]
        public async Task RestClient_CarriesTheToken_UntilSignOutEndsTheSession()
        {
            var client = Client(Erika, "BackEndTests", passwordLess: true);
            // The response body is a JSON string literal, so the expected text includes its
            // quotes.
            var path = "oneclick/api/network/members/" + Erika + "/alternatecredentials/BackEndTests";
            using (var rest = await client.BuildRestClientAsync())
            {
                Assert.Equal("\"ZXUcc9Okp8SfreO3\"", await rest.GetStringAsync(path));
            }

            // After sign-out, a rest client built from the same client gets 401 on the same path.
            Assert.True(await client.SignOutAsync());

            using (var rest = await client.BuildRestClientAsync())
            {
                Assert.Equal(HttpStatusCode.Unauthorized, (await rest.GetAsync(path)).StatusCode);
            }
        }

        [Fact]
        public async Task WebConnectors_BuildTheirSignOnUrls_AndOpenThemAsOneArgument()
        {
            var client = Client(Erika, "BackEndTests", passwordLess: true);
            // Each tuple holds a connector and its expected client_id, redirect_uri and
            // response_type; the SDN redirect keeps its double slash.
            var expected = new[]
            {
                Tuple.Create(client.OneClick, "implicitportal", "https://kanzlei." + _fixture.Server.Domain + "/html/", "id_token token"),
                Tuple.Create(client.SDN, "sdnlocaldev", "https://localhost:8210//", "code"),
                Tuple.Create(client.Salesforce, "salesforce_aaa", "https://kanzlei." + _fixture.Server.Domain + "/html/salesforce.html", "id_token"),
                Tuple.Create(client.DocuWare, "docuware", "https://kanzlei." + _fixture.Server.Domain + "/html/docuware.html", "id_token token")
            };
            foreach (var e in expected)
            {
                // The path's Base64 holds a '+', which the query must carry encoded.
                var url = await e.Item1.BuildUrlAsync("akte/~entwurf");
                Assert.StartsWith("https://services." + _fixture.Server.Domain + "/servicehosts/authority/connect/authorize?", url);
                var query = Query(url);
                Assert.Equal(e.Item2, query["client_id"]);
                Assert.Equal(e.Item3, query["redirect_uri"]);
                Assert.Equal(e.Item4, query["response_type"]);
                // state is URL-encoded Base64 of UTF-8 text holding either the plain path or a
                // JSON object with redirectPath, and both forms are accepted.
                var state = Encoding.UTF8.GetString(Convert.FromBase64String(WebUtility.UrlDecode(query["state"])));
                Assert.Equal("akte/~entwurf", state.StartsWith("{") ? JsonConvert.DeserializeObject<Dictionary<string, string>>(state)["redirectPath"] : state);
                Assert.Equal("Secret:ZXUcc9Okp8SfreO3", LoginHint(url)["un"]);
                Assert.Equal("BackEndTests", LoginHint(url)["pw"]);
            }

            // The launch check needs a shell and PATH lookup of xdg-open, so it runs only on
            // Unix-like platforms.
            if (Environment.OSVersion.Platform != PlatformID.Unix)
            {
                return;
            }
            var bin = Path.Combine(Path.GetTempPath(), "oneclick-open-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(bin);
            var log = Path.Combine(bin, "args.txt");
            // The script writes each argument on its own line to a .tmp file, then renames it, so
            // the log appears only once it is complete.
            File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\nfor a in \"$@\"; do echo \"$a\"; done > \"" + log + ".tmp\"\nmv \"" + log + ".tmp\" \"" + log + "\"\n");
            var path = Environment.GetEnvironmentVariable("PATH");
            try
            {
                RunTool("chmod", "+x " + Path.Combine(bin, "xdg-open"));
                // Prepending the folder makes this script shadow any system xdg-open. PATH is
                // process-wide, so the finally block restores it.
                Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
                await client.OneClick.OpenAsync("akte/1");
                // Polls up to 100 × 50 ms = 5 s, since the launched script may finish after
                // OpenAsync returns. If the log never appears, ReadAllLines throws.
                for (var i = 0; i < 100 && !File.Exists(log); i++)
                {
                    Thread.Sleep(50);
                }
                var args = File.ReadAllLines(log);
                // One line means the whole URL reached the opener as a single argument, even
                // though it holds raw spaces in response_type and scope.
                Assert.Single(args);
                Assert.Contains("response_type=id_token token&scope=oneclick openid profile", args[0]);
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
                Directory.Delete(bin, true);
            }
        }

        /// <summary>
        /// Starts the tool directly, without a shell, and blocks until it exits; the exit code is
        /// not checked.
        /// </summary>
        private static void RunTool(string file, string arguments)
        {
            using (var p = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(file, arguments) { UseShellExecute = false }))
            {
                p.WaitForExit();
            }
        }

        /// <summary>
        /// clientNumber defaults to empty; only the Paul login passes one.
        /// </summary>
        private static LoginData Login(string user, string password, string clientNumber = "")
        {
            return new LoginData { Url = "kanzlei", ClientNumber = clientNumber, UserName = user, Password = password };
        }

        /// <summary>A login view that enters the given answers in turn and cancels when they run out.</summary>
        private class ScriptedDialog : IDialogService, ILoginView
        {
            private readonly Queue<LoginData> _answers;

            public ScriptedDialog(params LoginData[] answers)
            {
                _answers = new Queue<LoginData>(answers);
            }

            public List<string> Errors { get; } = new List<string>();

            public int Shown { get; private set; }

            public ILoginView CreateLoginView()
            {
                return this;
            }

            /// <summary>
            /// Counts each showing, then tries the queued answers in order. It returns true at the
            /// first answer that validates and records the error of each refused one. An empty
            /// queue returns false, which the client treats as cancellation. Consumed answers stay
            /// consumed across later showings.
            /// </summary>
            public bool Show(Func<LoginData, Task<AuthorizationResponse>> validate)
            {
                Shown++;
                while (_answers.Count > 0)
                {
                    var answer = _answers.Dequeue();
                    // validate is run through Task.Run and waited on synchronously, so its
                    // continuations do not need the caller's synchronization context while Show
                    // blocks.
                    var result = Task.Run(() => validate(answer)).GetAwaiter().GetResult();
                    if (!result.IsError)
                    {
                        return true;
                    }
                    Errors.Add(result.Error);
                }
                return false;
            }

            public void Dispose()
            {
            }
        }

        private class TestTokenStore : ITokenStore
        {
            /// <summary>
            /// Stored token objects are exposed directly, so tests can edit or alias them between
            /// clients.
            /// </summary>
            public Dictionary<Guid, PortalMemberToken> Tokens { get; } = new Dictionary<Guid, PortalMemberToken>();

            public Task StoreAsync(Guid userId, PortalMemberToken token)
            {
                Tokens[userId] = token;
                return Task.CompletedTask;
            }

            public Task<PortalMemberToken> ReadAsync(Guid userId)
            {
                PortalMemberToken token;
                // For an unknown user, TryGetValue leaves token null, so ReadAsync yields null.
                Tokens.TryGetValue(userId, out token);
                return Task.FromResult(token);
            }

            public Task DeleteAsync(Guid userId)
            {
                Tokens.Remove(userId);
                return Task.CompletedTask;
            }
        }
    }
}
