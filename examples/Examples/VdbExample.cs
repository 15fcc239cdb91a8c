using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Common.Business.Global.Elster.VdbVvw;
using RConnect.Definitions;
using Newtonsoft.Json.Linq;
using Servers;
using VdbSettings = Common.Business.Global.Elster.VdbVvw.Properties.Settings;

namespace Examples
{
    /// <summary>
    /// vdb: the power-of-attorney manager (002) against the VDB stand-in on 127.0.0.1. Loads the two
    /// rights of client 1001 from stubs/RConnect/data/vdbvvw.json (a copy, as RCONNECT_DATA),
    /// transmits them, fetches the list and one right, the announcement addresses and the PDF,
    /// deletes both (the transmitted one is refused with 409), exports them to CSV, then signs in
    /// with a wrong password, against a slow server and against a stopped one.
    /// Message boxes the library shows are printed and closed; run it under xvfb-run.
    /// </summary>
    internal static class VdbExample
    {
        private const int Organisation = 4711;

        public static int Run(string[] args)
        {
            // Each run gets its own folder, named from the first eight hex digits of a new GUID,
            // so runs never share data or keystores.
            var work = Path.Combine(Path.GetTempPath(), "vdb-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(work);
            var daten = Path.Combine(work, "vdbvvw.json");
            // The copy's certificate names its keystore in the work folder; ELSTER's mailbox is a folder there too.
            var json = JObject.Parse(File.ReadAllText(Path.Combine(RepoRoot(), "stubs", "RConnect", "data", "vdbvvw.json")));
            // Each certificate's PathToKeystore becomes a path inside work. A file is written
            // there so that the path exists.
            foreach (var zertifikat in json["Zertifikate"])
            {
                zertifikat["PathToKeystore"] = Path.Combine(work, (string)zertifikat["PathToKeystore"]);
                File.WriteAllText((string)zertifikat["PathToKeystore"], "Stand-in-Keystore");
            }
            // Only the copy is changed; the file under stubs stays as it is.
            File.WriteAllText(daten, json.ToString());
            var postfach = Directory.CreateDirectory(Path.Combine(work, "postfach")).FullName;
            // Both variables are set before the server, the view model and the helpers are
            // created.
            Environment.SetEnvironmentVariable("RCONNECT_DATA", daten);
            Environment.SetEnvironmentVariable("ELSTER_POSTFACH", postfach);
            Console.WriteLine("RConnect-Daten: " + daten + ", ELSTER-Postfach: " + postfach);

            // Disposal runs in reverse order: the watcher stops first, then the server.
            using (var server = new VdbServer("berater", "geheim"))
            using (new MeldungsWaechter())
            {
                // The organisation and its two addresses are created before Start, so the address
                // call below has two entries to list.
                server.OrganisationAnlegen(Organisation, "Steuerkanzlei Beispiel");
                server.BekanntgabeadresseAnlegen(Organisation, 1, "Hauptstr. 1", "90402", "Nürnberg", "post@kanzlei.example");
                server.BekanntgabeadresseAnlegen(Organisation, 2, "Postfach 12 34", "90001", "Nürnberg", "fristen@kanzlei.example");
                server.Start();
                Console.WriteLine("VDB-Stand-in: " + server.BaseAddress);

                // This is one shared Default instance. It is changed again below between sign-ins,
                // while the same api object is reused.
                var settings = VdbSettings.Default;
                settings.VdbBaseAddress = server.BaseAddress;
                settings.VdbBenutzer = "berater";
                settings.VdbPasswort = "geheim";
                settings.VdbTimeoutSekunden = 5;

                var api = new VdbVvwAPIHelper();
                using (var viewModel = new RechtViewModel(new Dictionary<string, string> { { "mandant", "1001" }, { "aktentype", "Mandant" } }))
                {
                    // The same right objects are printed after each call, to show what the call
                    // changed on them.
                    var rechte = viewModel.VdbVvwRechteListe.ToList();
                    Console.WriteLine();
                    Console.WriteLine("Geladen: " + rechte.Count + " Recht/e für Mandant 1001");
                    Zeige(rechte);

                    Console.WriteLine();
                    Console.WriteLine("PostBerechtigungEinzeln:");
                    // GetAwaiter().GetResult() blocks until the call ends and rethrows its
                    // exception unwrapped, not as an AggregateException.
                    api.VDBLogInAsync(rechte, "PostBerechtigungEinzeln").GetAwaiter().GetResult();
                    Zeige(rechte);

                    // Die VDB übermittelt die erste Vollmacht an das Finanzamt.
                    server.SetzeStatus(Organisation, rechte[0].AuthorisationId, "SUCCESSFULLY_TRANSMITTED");

                    Console.WriteLine();
                    Console.WriteLine("GetBerechtigungListe (nachdem die VDB die erste übermittelt hat):");
                    api.VDBLogInAsync(rechte, "GetBerechtigungListe").GetAwaiter().GetResult();
                    Zeige(rechte);

                    Console.WriteLine();
                    Console.WriteLine("GetBerechtigungListeEinzeln (zweites Recht):");
                    api.VDBLogInAsync(new[] { rechte[1] }, "GetBerechtigungListeEinzeln").GetAwaiter().GetResult();
                    Zeige(new[] { rechte[1] });

                    Console.WriteLine();
                    Console.WriteLine("Bekanntgabeadressen (Aktion \"\"):");
                    // The result is read from a static field, so it holds the addresses of the
                    // last call.
                    api.VDBLogInAsync(null, string.Empty).GetAwaiter().GetResult();
                    foreach (var adresse in VdbVvwAPIHelper.result_getListeBekanntgabeadressen)
                        Console.WriteLine("  {0}: {1}, {2} {3} ({4})", adresse.Id, adresse.ShortAddressStreet, adresse.PostalCode, adresse.ShortCity, adresse.OrgContactDetail?.EmailAddress);

                    Console.WriteLine();
                    Console.WriteLine("PostBerechtigungPDF (erstes Recht):");
                    api.VDBLogInAsync(new[] { rechte[0] }, "PostBerechtigungPDF").GetAwaiter().GetResult();
                    var pdf = rechte[0].AuthorisationGeneratedDocumentLocation;
                    // The file must have at least eight bytes; GetString throws on a shorter one.
                    var bytes = File.ReadAllBytes(pdf);
                    Console.WriteLine("  {0}: {1} Bytes, beginnt mit {2}", pdf, bytes.Length, System.Text.Encoding.ASCII.GetString(bytes, 0, 8));

                    Console.WriteLine();
                    Console.WriteLine("DeleteBerechtigungEinzeln (beide; das übermittelte verweigert die VDB):");
                    api.VDBLogInAsync(rechte, "DeleteBerechtigungEinzeln").GetAwaiter().GetResult();
                    Zeige(rechte);
                    Console.WriteLine("  in der VDB verbleiben: " + string.Join(", ", server.Vollmachten(Organisation).Select(v => (string)v["id"] + " " + (string)v["status"])));

                    Console.WriteLine();
                    Console.WriteLine("Gespeichert in der RConnect-Bibliothek:");
                    // Refresh reloads from the library, so this list shows what was stored rather
                    // than the in-memory objects.
                    viewModel.Refresh();
                    rechte = viewModel.VdbVvwRechteListe.ToList();
                    Zeige(rechte);

                    Elster(rechte, postfach);

                    Console.WriteLine();
                    Console.WriteLine("ExportVdb (CSV für die VDB):");
                    // ExportVdb takes the list by ref, and the count printed is the list's count
                    // after the call.
                    IList<IVdbVvwRecht> export = viewModel.VdbVvwRechteListe.ToList();
                    var csv = Path.Combine(work, "VDB Export.csv");
                    using (var helper = new VdbVvwHelper())
                    {
                        var meldung = helper.ExportVdb(ref export, csv);
                        // Newlines in the message are flattened so it stays on one output line.
                        Console.WriteLine("  {0} Recht/e exportiert{1}", export.Count, string.IsNullOrEmpty(meldung) ? "" : ", Meldung: " + meldung.Replace("\n", " "));
                    }
                    foreach (var zeile in File.ReadAllLines(csv))
                        Console.WriteLine("  | " + zeile);

                }

                // The three failures run in this order because the last one stops the server, and
                // nothing restarts it.
                Console.WriteLine();
                Console.WriteLine("Anmeldung mit falschem Passwort:");
                settings.VdbPasswort = "falsch";
                Anmelden(api);

                Console.WriteLine();
                Console.WriteLine("VDB antwortet nicht innerhalb von 1 s:");
                // The password is restored so that only the delay fails: the 3 s sign-in delay
                // exceeds the 1 s timeout.
                settings.VdbPasswort = "geheim";
                settings.VdbTimeoutSekunden = 1;
                server.Anmeldeverzoegerung = TimeSpan.FromSeconds(3);
                Anmelden(api);

                Console.WriteLine();
                Console.WriteLine("VDB nicht erreichbar:");
                server.Stop();
                Anmelden(api);
            }

            Console.WriteLine();
            Console.WriteLine("Log: " + VdbVvwAPIHelper.LogDatei);
            return 0;
        }

        /// <summary>The ELSTER side: request both rights, revoke the tax-account right, fetch the rights list, tax account and receipts.</summary>
        private static void Elster(List<IVdbVvwRecht> rechte, string postfach)
        {
            using (var helper = new VdbVvwHelper())
            {
                Console.WriteLine();
                Console.WriteLine("ELSTER UebertragungVdbVvwBRM (beide): {0} eingereicht", helper.UebertragungVdbVvwBRM(rechte));
                // Sorted because Directory.GetFiles gives no fixed order. This throws if no
                // Eingang folder was created.
                foreach (var datei in Directory.GetFiles(Path.Combine(postfach, "Eingang")).OrderBy(d => d))
                    Console.WriteLine("  gesendet: " + Path.GetFileName(datei));
                Zeige(rechte);

                // The VollmachtID comes with ELSTER's letter; the user enters it (FreischaltDialog).
                rechte[1].AntragsId = "VM-0815";
                rechte[1].Store();
                Console.WriteLine("ELSTER StornierungStKtoBRM (Steuerkonto-Recht VM-0815): {0} storniert", helper.StornierungStKtoBRM(new[] { rechte[1] }));
                Zeige(new[] { rechte[1] });
                Console.WriteLine("ELSTER AbrufRechteListe: {0} Recht/e in der Liste gefunden", helper.AbrufRechteListe(rechte));

                helper.SelectCert(rechte[0].CertGuid);
                // Certificate may be null after SelectCert, hence the ?. operator.
                Console.WriteLine("Zertifikat des ersten Rechts ({0}): {1}", rechte[0].CertGuid, helper.Certificate?.Owner);
                Console.WriteLine("ELSTER AbholungPOZ (Steuerkonto genehmigt): {0} Bereitstellung/en", helper.AbholungPOZ(rechte));
                Console.WriteLine("Beleganzeige: {0} Beleg/e", helper.Beleganzeige(new[] { rechte[0] }, new Dictionary<string, string>()));
            }
        }

        /// <summary>Signs in and shows the messages the control shows for the errors of the sign-in.</summary>
        private static void Anmelden(VdbVvwAPIHelper api)
        {
            try
            {
                // The catches below rely on the unwrapped exception that GetResult rethrows.
                api.VDBLogInAsync(null, string.Empty).GetAwaiter().GetResult();
                Console.WriteLine("  angemeldet");
            }
            catch (TimeoutException)
            {
                Console.WriteLine("  VDB Login: Zeitüberschreitung beim Login! Die Aufgabe wird beendet.");
            }
            catch (InvalidOperationException ex)
            {
                // Either text marks a name-resolution or connection failure. Any other message
                // goes into the general text.
                if (ex.Message.Contains("Der Remotename konnte nicht aufgelöst werden") || ex.Message.Contains("Error connecting to"))
                    Console.WriteLine("  VDB Login: Beim Login ist ein Problem aufgetreten! Bitte prüfen Sie Ihre Internetverbindung. Die Aufgabe wird beendet.");
                else
                    Console.WriteLine("  VDB Login: Beim Login ist ein Problem aufgetreten!  Die Aufgabe wird beendet. [{0}]", ex.Message);
                // The raw message is printed as well, under either text.
                Console.WriteLine("    ({0})", ex.Message);
            }
        }

        private static void Zeige(IEnumerable<IVdbVvwRecht> rechte)
        {
            foreach (var r in rechte)
                Console.WriteLine("  {0,-10} {1} {2}, {3}: Id {4}, Org {5}, Status {6}, StKto {7}, Änderungstyp {8}, VDB '{9}', StNr {10}",
                    r.ItemId, r.MandantNr, r.Name, r.ArtdesRechts, r.AuthorisationId, r.OrganisationId, Status(r.Status),
                    r.AuthorisationOverviewPrefilled_tax_return_status == TaxReturnStatus.Genehmigt ? "genehmigt" : r.AuthorisationOverviewPrefilled_tax_return_status.ToString(), r.Aenderungstyp, r.AuthorisationOverviewTransfer_status_message,
                    string.Join("; ", (r.SteuernummerFinanzamtListe ?? new List<SteuernummerFinanzamtDaten>()).Select(s => s.Steuernummer + " " + s.TaxNumberStatusMessage)));
        }

        /// <summary>The names the control shows for a status (several enum names share one value).</summary>
        private static string Status(AntragsStatus status)
        {
            // There is one case per value. A second case for another name of a value already
            // listed would be a duplicate label and would not compile.
            switch (status)
            {
                case AntragsStatus.NichtBeantragt: return "Nicht beantragt";
                case AntragsStatus.Offen: return "Offen/Eingereicht";
                case AntragsStatus.Genehmigt: return "Genehmigt";
                case AntragsStatus.Storniert: return "Storniert";
                default: return status.ToString();
            }
        }

        private static string RepoRoot()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walks up from the base directory to the folder holding BackEnd.sln. If none is
            // found, the current directory is used.
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "BackEnd.sln")))
                dir = dir.Parent;
            return dir?.FullName ?? Directory.GetCurrentDirectory();
        }

        /// <summary>
        /// Prints and closes the message boxes and dialogs the library shows (a user would read and
        /// confirm them).
        /// </summary>
        private sealed class MeldungsWaechter : IDisposable
        {
            private readonly Thread _thread;
            /// <summary>
            /// The field is volatile so the loop sees the write made in Dispose.
            /// </summary>
            private volatile bool _ende;

            public MeldungsWaechter()
            {
                // A background thread never keeps the process alive, even if Dispose is skipped.
                _thread = new Thread(Beobachten) { IsBackground = true };
                _thread.Start();
            }

            private void Beobachten()
            {
                var gesehen = new HashSet<Form>();
                while (!_ende)
                {
                    // Polls every 100 ms.
                    Thread.Sleep(100);
                    List<Form> formulare;
                    try
                    {
                        // Enumerating OpenForms while a form opens or closes can throw; that poll
                        // is then skipped.
                        formulare = Application.OpenForms.Cast<Form>().ToList();
                    }
                    catch (InvalidOperationException)
                    {
                        continue;
                    }
                    // gesehen.Add is false for a form already handled, so a form that is still
                    // closing is not printed again.
                    foreach (var form in formulare.Where(f => f.Visible && gesehen.Add(f)))
                    {
                        // Message boxes keep their text in the private field msgbox_text. For
                        // other dialogs, the items of their list boxes are shown.
                        var text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(form) as string
                                   ?? string.Join(" | ", form.Controls.OfType<ListBox>().SelectMany(l => l.Items.Cast<object>()));
                        Console.WriteLine("  [Meldung '{0}'] {1}", form.Text, text.Replace("\n", " "));
                        // Close goes through BeginInvoke because the form belongs to the UI
                        // thread, not to this one.
                        form.BeginInvoke(new Action(form.Close));
                    }
                }
            }

            public void Dispose()
            {
                _ende = true;
                // Waits at most one second for the loop to end.
                _thread.Join(1000);
            }
        }
    }
}
