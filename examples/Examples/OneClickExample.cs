using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Servers;
using TelroVo.OneClick.Connector;
using TelroVo.OneClick.Connector.Model;
using TelroVo.OneClick.Connector.Services;

namespace Examples
{
    /// <summary>
    /// oneclick [data.json]: starts the local OneClick authority stand-in (stubs/Servers) with the
    /// users of examples/Examples/data/009/oneclick.json, points the connector (009) at it through
    /// OverrideSettings and signs in user "max" of firm "kanzlei" with a console login view
    /// (password "geheim"; a wrong one is refused and asked again). Then it reads the per-app
    /// secret over REST, creates a secret for "erika" as admin, builds the Portal and SDN sign-on
    /// URLs, switches profile and signs out. Answers can be piped in, e.g.
    /// printf 'kanzlei\n\nmax\nfalsch\nkanzlei\n\nmax\ngeheim\n' | mono Examples.exe oneclick
    /// </summary>
    internal static class OneClickExample
    {
        private const string ClientName = "OneClickBeispiel";

        public static int Run(string[] args)
        {
            var dataFile = args.Length > 0 ? args[0] : Path.Combine(RepoRoot(), "examples", "Examples", "data", "009", "oneclick.json");
            using (var server = OneClickAuthority.Start(dataFile))
            {
                server.Log = line => Console.WriteLine("    [Stand-in] " + line);
                Console.WriteLine("OneClick-Stand-in: https://services." + server.Domain + "/servicehosts/");
                try
                {
                    return RunAsync(server).GetAwaiter().GetResult();
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Fehler: " + ex.GetType().Name + ": " + ex.Message);
                    return 1;
                }
            }
        }

        private static async Task<int> RunAsync(OneClickAuthority server)
        {
            // First throws if the data file lacks either user.
            var max = server.Data.Users.First(u => u.UserName == "max");
            var erika = server.Data.Users.First(u => u.UserName == "erika");

            // ClientName here must match the last segment of the secret path below.
            var factory = ClientFactory.Prepare("local")
                .Set(services =>
                {
                    services.Add(new ConsoleDialogService());
                    services.Add(new ConsoleLoggerProvider());
                })
                .OverrideSettings(environment =>
                {
                    environment.Domain = server.Domain;
                    environment.ClientName = ClientName;
                })
                .Build();
            // Url is the firm name the login view also asks for.
            var client = factory.CreateClient(new Credentials { Url = "kanzlei", UserId = max.Id });

            Console.WriteLine("1. Anmelden");
            var valid = await client.SignInAsync();
            Console.WriteLine("   angemeldet: " + valid);
            PrintUser(client.User);

            Console.WriteLine("2. Secret dieser Anwendung (REST, Bearer-Token)");
            var secretPath = "oneclick/api/network/useridentities/" + client.User.Id + "/alternatecredentials/" + ClientName;
            using (var rest = await client.BuildRestClientAsync())
            {
                var response = await rest.GetAsync(secretPath);
                Console.WriteLine("   GET " + secretPath + " -> " + (int)response.StatusCode + " " + await response.Content.ReadAsStringAsync());
            }

            Console.WriteLine("3. Admin: neues Secret für " + erika.UserName);
            var secret = await client.IdP.CreateUserSecretAsync(erika.Id);
            Console.WriteLine("   Secret: " + secret.Value);

            Console.WriteLine("4. Anmelde-URLs");
            Console.WriteLine("   Portal: " + await client.OneClick.BuildUrlAsync("akten/4711"));
            Console.WriteLine("   SDN:    " + await client.SDN.BuildUrlAsync("dokumente"));

            // First throws if max has only one profile.
            var other = max.Profiles.First(p => p.Id != client.User.ProfileId);
            Console.WriteLine("5. Profil wechseln zu " + other.Name);
            Console.WriteLine("   gültig: " + await client.SwitchProfile(other.Id));
            PrintUser(client.User);
            // Only reading the IdP property matters here. The catch expects it to refuse the
            // switched user type, and nothing is printed if it does not.
            try
            {
                var idp = client.IdP;
            }
            catch (UnauthorizedAccessException ex)
            {
                Console.WriteLine("   IdP als " + client.User.Type + ": " + ex.Message);
            }

            Console.WriteLine("6. Abmelden");
            Console.WriteLine("   abgemeldet: " + await client.SignOutAsync());
            // The same request is repeated after sign-out to show the status returned for the old
            // token.
            using (var rest = await client.BuildRestClientAsync())
            {
                var response = await rest.GetAsync(secretPath);
                Console.WriteLine("   GET mit dem alten Token -> " + (int)response.StatusCode);
            }
            // The exit code reflects only the first sign-in.
            return valid ? 0 : 1;
        }

        private static void PrintUser(PortalUser user)
        {
            Console.WriteLine("   Benutzer: " + user.Name + " (" + user.Type + "), Id " + user.Id + ", Profil " + user.ProfileId + ", Login " + user.IdentityName);
        }

        private static string RepoRoot()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "BackEnd.sln")))
            {
                dir = dir.Parent;
            }
            return dir != null ? dir.FullName : Directory.GetCurrentDirectory();
        }

        /// <summary>The login view of this console: asks for firm, client number, user and password.</summary>
        private class ConsoleDialogService : IDialogService
        {
            public ILoginView CreateLoginView()
            {
                return new ConsoleLoginView();
            }
        }

        private class ConsoleLoginView : ILoginView
        {
            /// <summary>
            /// Asks again until validation succeeds. A null answer, i.e. end of piped input,
            /// cancels and returns false.
            /// </summary>
            public bool Show(Func<LoginData, Task<AuthorizationResponse>> validate)
            {
                Console.WriteLine("   --- OneClick-Anmeldung ---");
                while (true)
                {
                    var data = new LoginData
                    {
                        Url = Ask("Kanzlei"),
                        ClientNumber = Ask("Mandantennummer (leer: keine)"),
                        UserName = Ask("Benutzer"),
                        Password = Ask("Passwort", true)
                    };
                    if (data.Url == null || data.ClientNumber == null || data.UserName == null || data.Password == null)
                    {
                        Console.WriteLine("   Anmeldung abgebrochen.");
                        return false;
                    }
                    // Show is synchronous, so validation is awaited by blocking.
                    var result = validate(data).GetAwaiter().GetResult();
                    if (!result.IsError)
                    {
                        return true;
                    }
                    Console.WriteLine("   Anmeldung fehlgeschlagen: " + result.Error);
                }
            }

            private static string Ask(string prompt, bool secret = false)
            {
                Console.Write("   " + prompt + ": ");
                // Hidden entry only on a real console, because Console.ReadKey throws when input
                // is redirected. Backspace on empty text keeps it empty.
                if (secret && !Console.IsInputRedirected)
                {
                    var text = "";
                    for (var key = Console.ReadKey(true); key.Key != ConsoleKey.Enter; key = Console.ReadKey(true))
                    {
                        text = key.Key == ConsoleKey.Backspace ? text.Substring(0, Math.Max(0, text.Length - 1)) : text + key.KeyChar;
                    }
                    Console.WriteLine();
                    return text;
                }
                var line = Console.ReadLine();
                if (Console.IsInputRedirected)
                {
                    // Piped answers are shown, so that the run reads like a dialog.
                    Console.WriteLine(line == null ? "" : secret ? new string('*', line.Length) : line);
                }
                return line;
            }

            public void Dispose()
            {
            }
        }

        /// <summary>Shows the connector's log lines.</summary>
        private class ConsoleLoggerProvider : ILoggerProvider, ILogger
        {
            public ILogger CreateLogger(string categoryName)
            {
                return this;
            }

            public IDisposable BeginScope<TState>(TState state)
            {
                // Scopes are not supported, so null is returned.
                return null;
            }

            public bool IsEnabled(LogLevel logLevel)
            {
                // Debug and Trace lines are dropped.
                return logLevel >= LogLevel.Information;
            }

            public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
            {
                Console.WriteLine("    [Connector] " + formatter(state, exception));
            }

            public void Dispose()
            {
            }
        }
    }
}
