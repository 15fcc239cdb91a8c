using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Common.Business.Global.Elster.VdbVvw;
using Common.Business.Global.Elster.VdbVvw.API;
using Common.Business.Global.Elster.VdbVvw.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RConnect.Definitions;
using Servers;
using Xunit;
using VdbSettings = Common.Business.Global.Elster.VdbVvw.Properties.Settings;

namespace BackEnd.Tests
{
    /// <summary>
    /// 002: the VDB calls of VdbVvwAPIHelper against the VDB stand-in, over the rights of
    /// stubs/RConnect/data/vdbvvw.json (a copy per test, as RCONNECT_DATA). Message boxes the
    /// library shows are read and closed by a watcher (needs an X display: xvfb-run).
    /// </summary>
    [Collection("VdbVvw")]
    public class VdbVvwTests : IDisposable
    {
        private const int Org = 4711;
        private readonly string _ordner = Path.Combine(Path.GetTempPath(), "vdbvvw-test-" + Guid.NewGuid().ToString("N").Substring(0, 8));
        private readonly string _altData = Environment.GetEnvironmentVariable("RCONNECT_DATA");
        private readonly VdbServer _server = new VdbServer("berater", "geheim");
        private readonly Meldungen _meldungen = new Meldungen();
        private readonly VdbVvwAPIHelper _api = new VdbVvwAPIHelper();

        public VdbVvwTests()
        {
            Directory.CreateDirectory(_ordner);
            var daten = Path.Combine(_ordner, "vdbvvw.json");
            File.Copy(Path.Combine(RepoRoot(), "stubs", "RConnect", "data", "vdbvvw.json"), daten);
            Environment.SetEnvironmentVariable("RCONNECT_DATA", daten);

            _server.OrganisationAnlegen(Org, "Steuerkanzlei Test");
            _server.BekanntgabeadresseAnlegen(Org, 7, "Hauptstr. 1", "90402", "Nürnberg", "post@kanzlei.example");
            _server.Start();
            VdbSettings.Default.VdbBaseAddress = _server.BaseAddress;
            VdbSettings.Default.VdbBenutzer = "berater";
            VdbSettings.Default.VdbPasswort = "geheim";
            VdbSettings.Default.VdbTimeoutSekunden = 10;
        }

        public void Dispose()
        {
            _meldungen.Dispose();
            _server.Dispose();
            Environment.SetEnvironmentVariable("RCONNECT_DATA", _altData);
            try { Directory.Delete(_ordner, true); } catch (IOException) { }
        }

        private List<IVdbVvwRecht> Rechte1001()
        {
            using (var viewModel = new RechtViewModel(new Dictionary<string, string> { { "mandant", "1001" }, { "aktentype", "Mandant" } }))
                return viewModel.VdbVvwRechteListe.ToList();
        }

        private List<IVdbVvwRecht> Uebertragen()
        {
            var rechte = Rechte1001();
            _api.VDBLogInAsync(rechte, "PostBerechtigungEinzeln").GetAwaiter().GetResult();
            return rechte;
        }

        private static IVdbVvwRecht Gespeichert(string itemId)
        {
            using (var library = ResourceConnection.ConnectToLibrary(OpenMode.MODE_READ))
                return library.GetVdbVvwRechte().Single(r => r.ItemId == itemId);
        }

        // ---- Jobs ----

        [Fact]
        public void Post_UebertraegtNeueRechte_UndSpeichertIdsUndStatus()
        {
            var rechte = Uebertragen();

            var vdb = _server.Vollmachten(Org);
            Assert.Equal(2, vdb.Count);
            Assert.Equal("Erika", (string)vdb[0]["mandator"]["firstname"]);
            Assert.Equal(9198, (int)vdb[0]["taxNumbers"][0]["taxOfficeId"]);
            var gespeichert = Gespeichert("r1001a");
            Assert.Equal(rechte[0].AuthorisationId, gespeichert.AuthorisationId);
            Assert.Equal(Org, gespeichert.OrganisationId);
            Assert.Equal(AntragsStatus.Offen, gespeichert.Status);
            Assert.Equal("Übermittelbar", gespeichert.SteuernummerFinanzamtListe[0].TaxNumberStatusMessage);
            Assert.Empty(_meldungen.Texte);
        }

        [Fact]
        public void Post_AbgelehnteDaten_ZeigtDieFehlerDerVdb_UndMerktDenFehler()
        {
            var recht = Rechte1001()[0];
            recht.SteuerId = "123";
            recht.SteuernummerFinanzamtListe[0].FinanzamtsNr = "91";

            _api.VDBLogInAsync(new[] { recht }, "PostBerechtigungEinzeln").GetAwaiter().GetResult();

            var text = Assert.Single(_meldungen.Texte);
            Assert.StartsWith("Fehler 400 - Bad Request", text);
            Assert.Contains("Die Steuer-ID muss 11 Ziffern haben. (/mandator/taxId)", text);
            Assert.Contains("(/taxNumbers/0/taxOfficeId)", text);
            Assert.Equal(AuthorisationTransferStatus.Fehler, Gespeichert("r1001a").TransferStatus);
            Assert.Empty(_server.Vollmachten(Org));
        }

        [Fact]
        public void Post_VorhandeneVollmacht_WirdGeaendertStattNeuAngelegt()
        {
            var rechte = Uebertragen();
            rechte[0].AuthorisationSignaturePlace = "Fürth";

            _api.VDBLogInAsync(new[] { rechte[0] }, "PostBerechtigungEinzeln").GetAwaiter().GetResult();

            Assert.Equal(2, _server.Vollmachten(Org).Count);
            Assert.Equal("Fürth", (string)_server.Vollmachten(Org)[0]["signature"]["city"]);
            Assert.Contains("PUT organizations/4711/tax-powers-of-attorney/" + rechte[0].AuthorisationId, _server.Anfragen);
        }

        [Fact]
        public void GetListe_LiestAlleSeiten_UndUebernimmtDenStatusDerVdb()
        {
            var rechte = Enumerable.Range(0, 11).Select(i => Rechte1001()[0]).ToList();
            rechte.ForEach(r => r.ItemId = null);
            _api.VDBLogInAsync(rechte, "PostBerechtigungEinzeln").GetAwaiter().GetResult();
            var letztes = rechte.Last();
            _server.SetzeStatus(Org, letztes.AuthorisationId, "SUCCESSFULLY_TRANSMITTED");

            _api.VDBLogInAsync(new[] { letztes }, "GetBerechtigungListe").GetAwaiter().GetResult();

            Assert.Equal(2, _server.Anfragen.Count(a => a == "POST organizations/4711/tax-powers-of-attorney/search"));
            Assert.Equal(AntragsStatus.Genehmigt, letztes.Status);
            Assert.Equal(TaxReturnStatus.Genehmigt, letztes.AuthorisationOverviewPrefilled_tax_return_status);
            Assert.Equal("VDB-4711-" + letztes.AuthorisationId, letztes.Transferticket);
            Assert.Equal(AntragsStatus.Genehmigt, Gespeichert(letztes.ItemId).Status);
        }

        [Fact]
        public void GetEinzeln_HoltJedesRecht_UndUnbekannteGehenInDieFehlerbehandlung()
        {
            var rechte = Uebertragen();
            _server.SetzeStatus(Org, rechte[1].AuthorisationId, "PARTIALLY_VALID");
            rechte[0].AuthorisationId = 999;

            _api.VDBLogInAsync(rechte, "GetBerechtigungListeEinzeln").GetAwaiter().GetResult();

            Assert.Equal(AntragsStatus.Begrenzt, rechte[1].Status);
            Assert.Equal("Teilweise gültig", Gespeichert("r1001b").AuthorisationOverviewTransfer_status_message);
            Assert.Equal("Fehler 404 - Not Found  Die Vollmacht 999 ist nicht vorhanden.", Assert.Single(_meldungen.Texte).Replace("\n", " "));
        }

        [Fact]
        public void Delete_LoeschtInDerVdb_SetztDasRechtZurueck_409ZeigtSeineMeldung()
        {
            var rechte = Uebertragen();
            int uebermittelt = rechte[0].AuthorisationId;
            _server.SetzeStatus(Org, uebermittelt, "SUCCESSFULLY_TRANSMITTED");
            var ohneId = Rechte1001()[0];
            ohneId.AuthorisationId = 0;

            var ergebnis = _api.VDBLogInAsync(rechte.Concat(new[] { ohneId }).ToList(), "DeleteBerechtigungEinzeln").GetAwaiter().GetResult().ToList();

            Assert.Equal(2, ergebnis.Count);
            Assert.Equal(2, _server.Anfragen.Count(a => a.StartsWith("DELETE ")));
            var geloescht = Gespeichert("r1001b");
            Assert.Equal(0, geloescht.AuthorisationId);
            Assert.Equal(0, geloescht.OrganisationId);
            Assert.Equal(AntragsStatus.NichtBeantragt, geloescht.Status);
            Assert.Equal(TaxReturnStatus.Undefined, geloescht.AuthorisationOverviewPrefilled_tax_return_status);
            Assert.Equal("", geloescht.AuthorisationOverviewTransfer_status_message);
            Assert.Equal(1, geloescht.Aenderungstyp);
            Assert.Equal(uebermittelt, Gespeichert("r1001a").AuthorisationId);
            Assert.Equal("Meldung durch VDB - Vollmacht löschen", Assert.Single(_meldungen.Titel));
            Assert.StartsWith("Fehler 409 - StatusCode Conflict", _meldungen.Texte[0]);
            Assert.Equal(new[] { uebermittelt }, _server.Vollmachten(Org).Select(v => (int)v["id"]));
        }

        [Fact]
        public void Delete_AndererFehler_GehtInDieFehlerbehandlung()
        {
            var rechte = Uebertragen();
            rechte[1].AuthorisationId = 999;

            _api.VDBLogInAsync(new[] { rechte[1] }, "DeleteBerechtigungEinzeln").GetAwaiter().GetResult();

            Assert.Equal("Meldung durch VDB", Assert.Single(_meldungen.Titel));
            Assert.StartsWith("Fehler 404", _meldungen.Texte[0]);
            Assert.Equal(999, rechte[1].AuthorisationId);
        }

        [Fact]
        public void Bekanntgabeadressen_AktionLeer_FuelltDieErgebnisliste()
        {
            VdbVvwAPIHelper.result_getListeBekanntgabeadressen = null;

            _api.VDBLogInAsync(null, string.Empty).GetAwaiter().GetResult();

            var adresse = Assert.Single(VdbVvwAPIHelper.result_getListeBekanntgabeadressen);
            Assert.Equal(7, adresse.Id);
            Assert.Equal("90402", adresse.PostalCode);
            Assert.Equal("post@kanzlei.example", adresse.OrgContactDetail.EmailAddress);
        }

        [Fact]
        public void Bekanntgabeadressen_UnbekannteOrganisation_GibtNull_UndMeldet()
        {
            using (var client = new HttpClient())
            {
                var token = JObject.Parse(client.PostAsync(VdbVvwAPIHelper.VDBGetUriForAction("Login"),
                    new StringContent("{\"username\":\"berater\",\"password\":\"geheim\"}", Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync().Result);
                client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", (string)token["accessToken"]);

                Assert.Null(BekanntgabeadressenGet.GetBekanntgabeadressenAsync(client, "1").GetAwaiter().GetResult());
            }
            Assert.StartsWith("Fehler 404", Assert.Single(_meldungen.Texte));
        }

        [Fact]
        public void Pdf_LegtDasFormularAb_UndMerktDenPfad()
        {
            var rechte = Uebertragen();

            _api.VDBLogInAsync(new[] { rechte[0] }, "PostBerechtigungPDF").GetAwaiter().GetResult();

            var pfad = Gespeichert("r1001a").AuthorisationGeneratedDocumentLocation;
            var inhalt = File.ReadAllText(pfad, Encoding.ASCII);
            Assert.StartsWith("%PDF-1.4", inhalt);
            Assert.Contains("(Mandant: Erika Muster) Tj", inhalt);
            File.Delete(pfad);
        }

        [Fact]
        public void Anmeldung_Fehler_WerdenZuDenAusnahmenDerOberflaeche()
        {
            VdbSettings.Default.VdbPasswort = "falsch";
            var falsch = Assert.Throws<InvalidOperationException>(() => _api.VDBLogInAsync(null, "").GetAwaiter().GetResult());
            Assert.Contains("Benutzername oder Passwort ist falsch", falsch.Message);
            Assert.DoesNotContain("Error connecting to", falsch.Message);

            VdbSettings.Default.VdbPasswort = "geheim";
            VdbSettings.Default.VdbTimeoutSekunden = 1;
            _server.Anmeldeverzoegerung = TimeSpan.FromSeconds(3);
            Assert.Throws<TimeoutException>(() => _api.VDBLogInAsync(null, "").GetAwaiter().GetResult());

            _server.Stop();
            var weg = Assert.Throws<InvalidOperationException>(() => _api.VDBLogInAsync(null, "").GetAwaiter().GetResult());
            Assert.Contains("Error connecting to", weg.Message);
            Assert.Equal(new[] { "POST auth/login", "POST auth/login" }, _server.Anfragen);
        }

        // ---- Rules ----

        [Fact]
        public void UriJeAktion_FuelltOrganisationUndVollmacht_UnbekannteAktionWirft()
        {
            VdbSettings.Default.VdbBaseAddress = "http://127.0.0.1:1/vdb/api";

            Assert.Equal("http://127.0.0.1:1/vdb/api/organizations/4711/tax-powers-of-attorney/12", VdbVvwAPIHelper.VDBGetUriForAction("DeleteBerechtigungEinzeln", "4711", "12"));
            Assert.Equal("http://127.0.0.1:1/vdb/api/organizations/4%2F7/announcement-addresses", VdbVvwAPIHelper.VDBGetUriForAction("GetBekanntgabeadressenListe", "4/7"));
            Assert.Equal("http://127.0.0.1:1/vdb/api/organizations/1/tax-powers-of-attorney/2/pdf", VdbVvwAPIHelper.VDBGetUriForAction("PostBerechtigungPDF", "1", "2"));
            Assert.Throws<ArgumentException>(() => VdbVvwAPIHelper.VDBGetUriForAction("GetListeBekanntgabeadressen", "1"));
            Assert.Throws<ArgumentException>(() => _api.VDBLogInAsync(null, "Unbekannt").GetAwaiter().GetResult());
        }

        [Theory]
        [InlineData("{\"mandatorType\":\"company\",\"companyName\":\"Beispiel GmbH\"}", typeof(CompanyMandator))]
        [InlineData("{\"mandatorType\":\"NATURAL_PERSON\",\"lastname\":\"Muster\"}", typeof(NaturalMandator))]
        [InlineData("{\"lastname\":\"Muster\"}", typeof(NaturalMandator))]
        public void MandantConverter_WaehltDieArtNachMandatorType(string mandant, Type erwartet)
        {
            var vollmacht = JsonConvert.DeserializeObject<TaxPowerOfAttorney>("{\"id\":5,\"status\":\"PARTIALLY_VALID\",\"mandator\":" + mandant + ",\"taxNumbers\":[{\"taxNumber\":\"1\",\"source\":\"TAX_OFFICE\"}]}");

            Assert.IsType(erwartet, vollmacht.Mandator);
            Assert.Equal(TaxPoaStatus.PARTIALLY_VALID, vollmacht.Status);
            Assert.Equal(TaxNumberSource.TAX_OFFICE, vollmacht.TaxNumbers[0].Source);
            var wieder = JsonConvert.DeserializeObject<TaxPowerOfAttorney>(JsonConvert.SerializeObject(vollmacht));
            Assert.IsType(erwartet, wieder.Mandator);
        }

        [Theory]
        [InlineData(TaxPoaStatus.TRANSMITTABLE, AntragsStatus.Offen)]
        [InlineData(TaxPoaStatus.SUCCESSFULLY_TRANSMITTED, AntragsStatus.Genehmigt)]
        [InlineData(TaxPoaStatus.PARTIALLY_VALID, AntragsStatus.Begrenzt)]
        [InlineData(TaxPoaStatus.REJECTED, AntragsStatus.Abgelehnt)]
        [InlineData(TaxPoaStatus.CANCELLED, AntragsStatus.AbgelehntAufgehoben)]
        [InlineData(TaxPoaStatus.NOT_TRANSMITTABLE, AntragsStatus.NichtMoeglich)]
        public void Statuszuordnung_VdbZuAntragsstatus(TaxPoaStatus vdb, AntragsStatus erwartet)
        {
            Assert.Equal(erwartet, VdbVvwMapping.Antragsstatus(vdb));
        }

        [Fact]
        public void RechtViewModel_LaedtNachAnsicht_LegtAn_SpeichertUndLoescht()
        {
            var stkto = new RechtViewModel(new Dictionary<string, string> { { "StKto BRM", "1" }, { "mandant", "1001" }, { "aktentype", "Mandant" } });
            Assert.Equal(new[] { "r1001b" }, stkto.VdbVvwRechteListe.Select(r => r.ItemId));

            stkto.AddNewVdbVvwRechteStKto(new[] { new MandantOrKanzlei(1001, false), new MandantOrKanzlei(1002, false), new MandantOrKanzlei(4711, false) });
            Assert.Equal(new[] { "181/815/08155", "198/123/45678", "143/222/33344" },
                stkto.VdbVvwRechteListe.Select(r => r.SteuernummerFinanzamtListe.Single().Steuernummer));
            Assert.All(stkto.VdbVvwRechteListe, r => Assert.Equal("AbrufStKto", r.ArtdesRechts));
            var meldungen = stkto.GetMessages();
            Assert.Contains("Für Mandant 1001, Steuernummer 181/815/08155 besteht bereits ein Steuerkonto-Recht.", meldungen);
            Assert.Contains("Mandant 4711 ist nicht vorhanden.", meldungen);
            Assert.Empty(stkto.GetMessages());

            var kanzlei = new RechtViewModel(new Dictionary<string, string> { { "mandant", "1" }, { "aktentype", "Kanzlei" } });
            Assert.Equal(4, kanzlei.VdbVvwRechteListe.Count);
            kanzlei.AddNewVdbVvwRechte(new[] { new MandantOrKanzlei(1001, false), new MandantOrKanzlei(1002, false) });
            var neu = kanzlei.VdbVvwRechteListe.Last();
            Assert.Equal(5, kanzlei.VdbVvwRechteListe.Count);
            Assert.Equal("Beispiel GmbH", neu.AuthorisationCompanyName);
            Assert.Equal(RConnect.Definitions.Enums.MandantenType.Juristische, neu.AuthorisationPersonType);
            Assert.Equal("keinAbruf", neu.ArtdesRechts);

            neu.Name = "Umbenannt";
            Assert.Equal(1, kanzlei.SaveRecht(neu));
            Assert.Equal(1, kanzlei.ReorganisiereRecht(neu));
            Assert.Equal("Beispiel GmbH", Gespeichert(neu.ItemId).Name);
            Assert.Equal(1, kanzlei.DeleteRecht(neu));
            kanzlei.Refresh();
            Assert.Equal(4, kanzlei.VdbVvwRechteListe.Count);
        }

        private static string RepoRoot()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "BackEnd.sln")))
                dir = dir.Parent;
            return dir.FullName;
        }

        /// <summary>Reads and closes the message boxes and dialogs shown during a test.</summary>
        private sealed class Meldungen : IDisposable
        {
            private readonly List<string> _titel = new List<string>();
            private readonly List<string> _texte = new List<string>();
            private readonly Thread _thread;
            private volatile bool _ende;

            public Meldungen()
            {
                _thread = new Thread(() =>
                {
                    var gesehen = new HashSet<Form>();
                    while (!_ende)
                    {
                        Thread.Sleep(50);
                        List<Form> formulare;
                        try { formulare = Application.OpenForms.Cast<Form>().ToList(); }
                        catch (InvalidOperationException) { continue; }
                        foreach (var form in formulare.Where(f => f.Visible && gesehen.Add(f)))
                        {
                            var text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(form) as string
                                       ?? string.Join("\n", form.Controls.OfType<ListBox>().SelectMany(l => l.Items.Cast<object>()));
                            lock (_texte) { _titel.Add(form.Text); _texte.Add(text); }
                            form.BeginInvoke(new Action(form.Close));
                        }
                    }
                }) { IsBackground = true };
                _thread.Start();
            }

            public IList<string> Titel { get { lock (_texte) return _titel.ToList(); } }
            public IList<string> Texte { get { lock (_texte) return _texte.ToList(); } }

            public void Dispose()
            {
                _ende = true;
                _thread.Join(1000);
            }
        }
    }
}
