/*
 * Tests the VDB calls of VdbVvwAPIHelper against a local VdbServer, plus RechtViewModel, the
 * status mapping and the ELSTER-side VdbVvwHelper. The constructor prepares each test: it copies
 * vdbvvw.json into a temp folder with the keystore path rewritten, sets RCONNECT_DATA and
 * ELSTER_POSTFACH, and creates organisation 4711 with one announcement address. It then starts the
 * server and points the static VDB settings at it. Meldungen runs from construction on and
 * collects the title and text of every dialog shown, so tests assert on what the library
 * displayed. Dispose stops the watcher and the server, then restores both variables.
 */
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
        /// <summary>
        /// Matches the organisation created on the server. It appears in the expected request paths
        /// such as "organizations/4711/...".
        /// </summary>
        private const int Org = 4711;
        private readonly string _ordner = Path.Combine(Path.GetTempPath(), "vdbvvw-test-" + Guid.NewGuid().ToString("N").Substring(0, 8));
        private readonly string _altData = Environment.GetEnvironmentVariable("RCONNECT_DATA");
        private readonly string _altPostfach = Environment.GetEnvironmentVariable("ELSTER_POSTFACH");
        private readonly string _postfach;
        /// <summary>
        /// These credentials must match the ones written to the settings in the constructor. The
        /// login test breaks them on purpose.
        /// </summary>
        private readonly VdbServer _server = new VdbServer("berater", "geheim");
        /// <summary>
        /// Started as a field so it is already polling before the first API call.
        /// </summary>
        private readonly Meldungen _meldungen = new Meldungen();
        private readonly VdbVvwAPIHelper _api = new VdbVvwAPIHelper();

        public VdbVvwTests()
        {
            Directory.CreateDirectory(_ordner);
            var daten = Path.Combine(_ordner, "vdbvvw.json");
            // The first certificate's keystore path is moved into the temp folder and a file is
            // written there, so the path exists. One test later points it at a missing file to
            // check failure.
            var json = JObject.Parse(File.ReadAllText(Path.Combine(RepoRoot(), "stubs", "RConnect", "data", "vdbvvw.json")));
            var zertifikat = json["Zertifikate"][0];
            zertifikat["PathToKeystore"] = Path.Combine(_ordner, "keystore.pfx");
            File.WriteAllText((string)zertifikat["PathToKeystore"], "Stand-in-Keystore");
            File.WriteAllText(daten, json.ToString());
            Environment.SetEnvironmentVariable("RCONNECT_DATA", daten);
            // ELSTER submissions are expected in an "Eingang" subfolder of this mailbox.
            _postfach = Directory.CreateDirectory(Path.Combine(_ordner, "postfach")).FullName;
            Environment.SetEnvironmentVariable("ELSTER_POSTFACH", _postfach);

            _server.OrganisationAnlegen(Org, "Steuerkanzlei Test");
            _server.BekanntgabeadresseAnlegen(Org, 7, "Hauptstr. 1", "90402", "Nürnberg", "post@kanzlei.example");
            _server.Start();
            // The settings are a static Default instance shared by all tests. Each constructor
            // sets them again because tests change the password, timeout and base address.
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
            Environment.SetEnvironmentVariable("ELSTER_POSTFACH", _altPostfach);
            try { Directory.Delete(_ordner, true); } catch (IOException) { }
        }

        /// <summary>
        /// Blocks on the async call and returns the list the helper hands back.
        /// </summary>
        private IEnumerable<IVdbVvwRecht> Ausfuehren(IEnumerable<IVdbVvwRecht> liste, string aktion)
        {
            return _api.VDBLogInAsync(liste, aktion).GetAwaiter().GetResult();
        }

        private List<IVdbVvwRecht> Rechte1001()
        {
            // Loads the rights of client 1001 in client view. The later asserts expect two, r1001a
            // and r1001b. The list is copied before the view model is disposed.
            using (var viewModel = new RechtViewModel(new Dictionary<string, string> { { "mandant", "1001" }, { "aktentype", "Mandant" } }))
                return viewModel.VdbVvwRechteListe.ToList();
        }

        private List<IVdbVvwRecht> Uebertragen()
        {
            // Posting the rights first gives them an AuthorisationId and OrganisationId. Update,
            // get, delete and PDF tests depend on that.
            var rechte = Rechte1001();
            Ausfuehren(rechte, "PostBerechtigungEinzeln");
            return rechte;
        }

        private static IVdbVvwRecht Gespeichert(string itemId)
        {
            // Reads from a fresh library connection, so the asserts see persisted state rather
            // than the in-memory objects.
            using (var library = ResourceConnection.ConnectToLibrary(OpenMode.MODE_READ))
                return library.GetVdbVvwRechte().Single(r => r.ItemId == itemId);
        }

        // ---- Jobs ----

        [Fact]
        public void Post_UebertraegtNeueRechte_UndSpeichertIdsUndStatus()
        {
            var rechte = Uebertragen();

            // Both rights become authorisations on the server. The stored copy carries the same
            // id, the organisation and status Offen, and no dialog is shown.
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
            // A tax id of 3 digits and an invalid office number are rejected by the server with
            // 400. The message lists each field path, TransferStatus becomes Fehler, and nothing
            // is created.
            recht.SteuerId = "123";
            recht.SteuernummerFinanzamtListe[0].FinanzamtsNr = "91";

            Ausfuehren(new[] { recht }, "PostBerechtigungEinzeln");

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

            // The right already has an id, so it is sent as PUT, and the server count stays at 2.
            Ausfuehren(new[] { rechte[0] }, "PostBerechtigungEinzeln");

            Assert.Equal(2, _server.Vollmachten(Org).Count);
            Assert.Equal("Fürth", (string)_server.Vollmachten(Org)[0]["signature"]["city"]);
            Assert.Contains("PUT organizations/4711/tax-powers-of-attorney/" + rechte[0].AuthorisationId, _server.Anfragen);
        }

        [Fact]
        public void GetListe_LiestAlleSeiten_UndUebernimmtDenStatusDerVdb()
        {
            // Eleven copies with ItemId null are posted as separate authorisations. The two
            // expected search requests show that listing them spans more than one page.
            var rechte = Enumerable.Range(0, 11).Select(i => Rechte1001()[0]).ToList();
            rechte.ForEach(r => r.ItemId = null);
            Ausfuehren(rechte, "PostBerechtigungEinzeln");
            var letztes = rechte.Last();
            _server.SetzeStatus(Org, letztes.AuthorisationId, "SUCCESSFULLY_TRANSMITTED");

            Ausfuehren(new[] { letztes }, "GetBerechtigungListe");

            Assert.Equal(2, _server.Anfragen.Count(a => a == "POST organizations/4711/tax-powers-of-attorney/search"));
            Assert.Equal(AntragsStatus.Genehmigt, letztes.Status);
            Assert.Equal(TaxReturnStatus.Genehmigt, letztes.AuthorisationOverviewPrefilled_tax_return_status);
            // The transfer ticket is built from the organisation and the authorisation id.
            Assert.Equal("VDB-4711-" + letztes.AuthorisationId, letztes.Transferticket);
            Assert.Equal(AntragsStatus.Genehmigt, Gespeichert(letztes.ItemId).Status);
        }

        [Fact]
        public void GetEinzeln_HoltJedesRecht_UndUnbekannteGehenInDieFehlerbehandlung()
        {
            var rechte = Uebertragen();
            _server.SetzeStatus(Org, rechte[1].AuthorisationId, "PARTIALLY_VALID");
            // Id 999 is unknown to the server. Its 404 is reported in a dialog, while the other
            // right is still fetched and mapped (PARTIALLY_VALID to Begrenzt).
            rechte[0].AuthorisationId = 999;

            Ausfuehren(rechte, "GetBerechtigungListeEinzeln");

            Assert.Equal(AntragsStatus.Begrenzt, rechte[1].Status);
            Assert.Equal("Teilweise gültig", Gespeichert("r1001b").AuthorisationOverviewTransfer_status_message);
            // Newlines are replaced so the multi-line dialog text compares as one line, which
            // leaves the double space.
            Assert.Equal("Fehler 404 - Not Found  Die Vollmacht 999 ist nicht vorhanden.", Assert.Single(_meldungen.Texte).Replace("\n", " "));
        }

        [Fact]
        public void Delete_LoeschtInDerVdb_SetztDasRechtZurueck_409ZeigtSeineMeldung()
        {
            var rechte = Uebertragen();
            // The first right is marked transmitted, so deleting it meets 409. The second is
            // deleted and reset. The right with id 0 sends no request, which explains two DELETEs
            // and a result of 2 for 3 inputs.
            int uebermittelt = rechte[0].AuthorisationId;
            _server.SetzeStatus(Org, uebermittelt, "SUCCESSFULLY_TRANSMITTED");
            var ohneId = Rechte1001()[0];
            ohneId.AuthorisationId = 0;

            var ergebnis = Ausfuehren(rechte.Concat(new[] { ohneId }).ToList(), "DeleteBerechtigungEinzeln").ToList();

            Assert.Equal(2, ergebnis.Count);
            Assert.Equal(2, _server.Anfragen.Count(a => a.StartsWith("DELETE ")));
            var geloescht = Gespeichert("r1001b");
            Assert.Equal(0, geloescht.AuthorisationId);
            Assert.Equal(0, geloescht.OrganisationId);
            Assert.Equal(AntragsStatus.NichtBeantragt, geloescht.Status);
            Assert.Equal(TaxReturnStatus.Undefined, geloescht.AuthorisationOverviewPrefilled_tax_return_status);
            Assert.Equal("", geloescht.AuthorisationOverviewTransfer_status_message);
            Assert.Equal(1, geloescht.Aenderungstyp);
            // The right whose deletion failed keeps its id in storage.
            Assert.Equal(uebermittelt, Gespeichert("r1001a").AuthorisationId);
            Assert.Equal("Meldung durch VDB - Vollmacht löschen", Assert.Single(_meldungen.Titel));
            Assert.StartsWith("Fehler 409 - StatusCode Conflict", _meldungen.Texte[0]);
            Assert.Equal(new[] { uebermittelt }, _server.Vollmachten(Org).Select(v => (int)v["id"]));
        }

        [Fact]
        public void Delete_AndererFehler_GehtInDieFehlerbehandlung()
        {
            var rechte = Uebertragen();
            // A 404 on delete gets the generic title instead of the delete-specific one, and the
            // id stays unchanged.
            rechte[1].AuthorisationId = 999;

            Ausfuehren(new[] { rechte[1] }, "DeleteBerechtigungEinzeln");

            Assert.Equal("Meldung durch VDB", Assert.Single(_meldungen.Titel));
            Assert.StartsWith("Fehler 404", _meldungen.Texte[0]);
            Assert.Equal(999, rechte[1].AuthorisationId);
        }

        [Fact]
        public void Bekanntgabeadressen_AktionLeer_FuelltDieErgebnisliste()
        {
            // The result field is static, so it is cleared first. The assert then sees only this
            // run's output, and a null list with an empty action loads the announcement addresses.
            VdbVvwAPIHelper.result_getListeBekanntgabeadressen = null;

            Ausfuehren(null, string.Empty);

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
                // Logs in by hand for a bearer token, then asks for organisation "1", which the
                // server does not know. The call returns null and shows a 404.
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

            // The PDF is saved and its path stored on the right. The test deletes the file after
            // checking its header and text.
            Ausfuehren(new[] { rechte[0] }, "PostBerechtigungPDF");

            var pfad = Gespeichert("r1001a").AuthorisationGeneratedDocumentLocation;
            var inhalt = File.ReadAllText(pfad, Encoding.ASCII);
            Assert.StartsWith("%PDF-1.4", inhalt);
            Assert.Contains("(Mandant: Erika Muster) Tj", inhalt);
            File.Delete(pfad);
        }

        [Fact]
        public void Anmeldung_Fehler_WerdenZuDenAusnahmenDerOberflaeche()
        {
            // A wrong password becomes an InvalidOperationException with the login text and
            // without the connection text.
            VdbSettings.Default.VdbPasswort = "falsch";
            var falsch = Assert.Throws<InvalidOperationException>(() => Ausfuehren(null, ""));
            Assert.Contains("Benutzername oder Passwort ist falsch", falsch.Message);
            Assert.DoesNotContain("Error connecting to", falsch.Message);

            VdbSettings.Default.VdbPasswort = "geheim";
            // A 1-second timeout against a 3-second login delay gives a TimeoutException.
            VdbSettings.Default.VdbTimeoutSekunden = 1;
            _server.Anmeldeverzoegerung = TimeSpan.FromSeconds(3);
            Assert.Throws<TimeoutException>(() => Ausfuehren(null, ""));

            // Once the server is stopped, the connection error is wrapped in
            // InvalidOperationException. Only the two earlier logins reach the request log.
            _server.Stop();
            var weg = Assert.Throws<InvalidOperationException>(() => Ausfuehren(null, ""));
            Assert.Contains("Error connecting to", weg.Message);
            Assert.Equal(new[] { "POST auth/login", "POST auth/login" }, _server.Anfragen);
        }

        // ---- Rules ----

        [Fact]
        public void UriJeAktion_FuelltOrganisationUndVollmacht_UnbekannteAktionWirft()
        {
            // An unknown action throws before any request. The base address then points at port 1
            // only to build URIs.
            Assert.Throws<ArgumentException>(() => Ausfuehren(null, "Unbekannt"));
            VdbSettings.Default.VdbBaseAddress = "http://127.0.0.1:1/vdb/api";

            Assert.Equal("http://127.0.0.1:1/vdb/api/organizations/4711/tax-powers-of-attorney/12", VdbVvwAPIHelper.VDBGetUriForAction("DeleteBerechtigungEinzeln", "4711", "12"));
            // The organisation value is escaped, so "/" becomes %2F.
            Assert.Equal("http://127.0.0.1:1/vdb/api/organizations/4%2F7/announcement-addresses", VdbVvwAPIHelper.VDBGetUriForAction("GetBekanntgabeadressenListe", "4/7"));
            Assert.Equal("http://127.0.0.1:1/vdb/api/organizations/1/tax-powers-of-attorney/2/pdf", VdbVvwAPIHelper.VDBGetUriForAction("PostBerechtigungPDF", "1", "2"));
            // This name, unlike the announcement-address actions above, is not a URI action and is
            // rejected.
            Assert.Throws<ArgumentException>(() => VdbVvwAPIHelper.VDBGetUriForAction("GetListeBekanntgabeadressen", "1"));
        }

        [Theory]
        [InlineData("{\"mandatorType\":\"company\",\"companyName\":\"Beispiel GmbH\"}", typeof(CompanyMandator))]
        [InlineData("{\"mandatorType\":\"NATURAL_PERSON\",\"lastname\":\"Muster\"}", typeof(NaturalMandator))]
        [InlineData("{\"lastname\":\"Muster\"}", typeof(NaturalMandator))]
        public void MandantConverter_WaehltDieArtNachMandatorType(string mandant, Type erwartet)
        {
            // The mandator type picks the class: "company" gives CompanyMandator, "NATURAL_PERSON"
            // or a missing type gives NaturalMandator. Serializing and reading again keeps that
            // type.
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
            // Each server status maps to exactly one application status, one case per InlineData
            // row.
            Assert.Equal(erwartet, VdbVvwMapping.Antragsstatus(vdb));
        }

        [Fact]
        public void RechtViewModel_LaedtNachAnsicht_LegtAn_SpeichertUndLoescht()
        {
            // The "StKto BRM" key limits the view to tax-account rights, so only r1001b is listed.
            var stkto = new RechtViewModel(new Dictionary<string, string> { { "StKto BRM", "1" }, { "mandant", "1001" }, { "aktentype", "Mandant" } });
            Assert.Equal(new[] { "r1001b" }, stkto.VdbVvwRechteListe.Select(r => r.ItemId));

            // A client that already has a tax-account right, or that does not exist, produces a
            // message instead of a new right. The list ends with one entry per tax number.
            stkto.AddNewVdbVvwRechteStKto(new[] { new MandantOrKanzlei(1001, false), new MandantOrKanzlei(1002, false), new MandantOrKanzlei(4711, false) });
            Assert.Equal(new[] { "181/815/08155", "198/123/45678", "143/222/33344" },
                stkto.VdbVvwRechteListe.Select(r => r.SteuernummerFinanzamtListe.Single().Steuernummer));
            Assert.All(stkto.VdbVvwRechteListe, r => Assert.Equal("AbrufStKto", r.ArtdesRechts));
            var meldungen = stkto.GetMessages();
            Assert.Contains("Für Mandant 1001, Steuernummer 181/815/08155 besteht bereits ein Steuerkonto-Recht.", meldungen);
            Assert.Contains("Mandant 4711 ist nicht vorhanden.", meldungen);
            // GetMessages empties its buffer, so a second call returns nothing.
            Assert.Empty(stkto.GetMessages());

            // The firm view lists all four stored rights. Adding two clients adds one right,
            // filled from the company client's data.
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
            // After reorganising, the stored name is the client's company name again, not the
            // edited one.
            Assert.Equal(1, kanzlei.ReorganisiereRecht(neu));
            Assert.Equal("Beispiel GmbH", Gespeichert(neu.ItemId).Name);
            // After the delete and a refresh, the list is back to four rights.
            Assert.Equal(1, kanzlei.DeleteRecht(neu));
            kanzlei.Refresh();
            Assert.Equal(4, kanzlei.VdbVvwRechteListe.Count);
        }

        // ---- ELSTER side and export (VdbVvwHelper) ----

        [Fact]
        public void Elster_Beantragen_SendetJeArtDenAuftrag_UndSpeichertDenStatus()
        {
            var rechte = Rechte1001();
            using (var helper = new VdbVvwHelper())
                Assert.Equal(2, helper.UebertragungVdbVvwBRM(rechte));

            var gesendet = Directory.GetFiles(Path.Combine(_postfach, "Eingang")).Select(Path.GetFileName).OrderBy(n => n);
            Assert.Equal(new[] { "0001_VMoVMVStBAnlage.xml", "0002_AbrufvollmachtAnlage.xml" }, gesendet);
            var gespeichert = Gespeichert("r1001b");
            Assert.Equal(AntragsStatus.Eingereicht, gespeichert.Status);
            Assert.NotNull(gespeichert.Antragsdatum);
            Assert.Equal("a1b2c3d4", gespeichert.CertGuid);
            Assert.Empty(_meldungen.Texte);
        }

        [Fact]
        public void Elster_Stornieren_OhneVollmachtId_ZeigtDenFehler_MitIdStorniert()
        {
            var rechte = Rechte1001();
            using (var helper = new VdbVvwHelper())
            {
                // Without an AntragsId, cancelling sends nothing and returns 0. The error is shown
                // and also stored in the right's Fehler field.
                Assert.Equal(0, helper.StornierungStKtoBRM(new[] { rechte[1] }));
                Assert.Contains("VollmachtID ist anzugeben.", Assert.Single(_meldungen.Texte));
                Assert.Contains("VollmachtID ist anzugeben.", Gespeichert("r1001b").Fehler);

                rechte[1].AntragsId = "VM-0815";
                // With an id, the cancellation counts 1 and the stored status becomes Storniert.
                // The untouched right stays NichtBeantragt.
                Assert.Equal(1, helper.StornierungStKtoBRM(new[] { rechte[1] }));
                Assert.Equal(1, helper.AbrufRechteListe(rechte));
            }
            Assert.Equal(AntragsStatus.Storniert, Gespeichert("r1001b").Status);
            Assert.Equal("VM-0815", Gespeichert("r1001b").AntragsId);
            Assert.Equal(AntragsStatus.NichtBeantragt, Gespeichert("r1001a").Status);
        }

        [Fact]
        public void Elster_OhneZertifikat_MeldetUndSendetNichts()
        {
            using (var helper = new VdbVvwHelper())
            {
                // An unknown certificate id leaves Certificate null, while a known one selects it.
                helper.SelectCert("unbekannt");
                Assert.Null(helper.Certificate);
                helper.SelectCert("a1b2c3d4");
                Assert.Equal("Kanzlei Beispiel", helper.Certificate.Owner);
                helper.Certificate.PathToKeystore = Path.Combine(_ordner, "fehlt.pfx");

                // With the keystore file missing, nothing is sent, so no Eingang folder is
                // created. One dialog appears and the status stays unchanged.
                Assert.Equal(0, helper.UebertragungVdbVvwBRM(Rechte1001().Take(1)));
            }
            Assert.False(Directory.Exists(Path.Combine(_postfach, "Eingang")));
            Assert.Single(_meldungen.Texte);
            Assert.Equal(AntragsStatus.NichtBeantragt, Gespeichert("r1001a").Status);
        }

        [Fact]
        public void ExportVdb_SchreibtJeSteuernummerEineZeile_UndNenntWasFehlt()
        {
            var rechte = Rechte1001();
            // The tax number contains a semicolon, so its CSV field must be quoted.
            rechte[0].SteuernummerFinanzamtListe.Add(new SteuernummerFinanzamtDaten { FinanzamtsNr = "9143", Steuernummer = "143/1;2" });
            // Without a SteuerId the right is dropped from the list passed by ref and named in the
            // returned message.
            rechte[1].SteuerId = null;
            IList<IVdbVvwRecht> liste = rechte.Cast<IVdbVvwRecht>().ToList();
            var datei = Path.Combine(_ordner, "export.csv");

            string meldung;
            using (var helper = new VdbVvwHelper())
                meldung = helper.ExportVdb(ref liste, datei);

            Assert.Equal(new[] { "r1001a" }, liste.Select(r => r.ItemId));
            Assert.Equal("Nicht exportiert:\nMuster (1001): keine Steuer-ID", meldung);
            var zeilen = File.ReadAllLines(datei, Encoding.UTF8);
            // A first line, then one line per tax number of the remaining right: two tax numbers
            // give three lines.
            Assert.Equal(3, zeilen.Length);
            Assert.Equal("1001;Person;Muster;Erika;;12345678901;17.05.1970;9198;198/123/45678;keinAbruf;01.01.2025;;ja;ja;ja;TRADE_TAX;KEINE", zeilen[1]);
            Assert.Contains(";9143;\"143/1;2\";", zeilen[2]);
        }

        private static string RepoRoot()
        {
            // Walks up from the test binary's folder until one contains BackEnd.sln.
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
            /// <summary>
            /// volatile so the polling thread sees the stop request set by Dispose.
            /// </summary>
            private volatile bool _ende;

            public Meldungen()
            {
                // Polls every 50 ms. The gesehen set records each visible form only once, even
                // while its close is still pending.
                _thread = new Thread(() =>
                {
                    var gesehen = new HashSet<Form>();
                    while (!_ende)
                    {
                        Thread.Sleep(50);
                        List<Form> formulare;
                        // Enumerating OpenForms can throw while the collection changes, so that
                        // round is skipped and retried.
                        try { formulare = Application.OpenForms.Cast<Form>().ToList(); }
                        catch (InvalidOperationException) { continue; }
                        foreach (var form in formulare.Where(f => f.Visible && gesehen.Add(f)))
                        {
                            // Takes the box text from the private msgbox_text field when the form
                            // has one. Otherwise it joins the items of the form's list boxes.
                            var text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(form) as string
                                       ?? string.Join("\n", form.Controls.OfType<ListBox>().SelectMany(l => l.Items.Cast<object>()));
                            // One lock on _texte guards both lists, so a title and its text are
                            // added and read together.
                            lock (_texte) { _titel.Add(form.Text); _texte.Add(text); }
                            // Close is posted to the form's own thread with BeginInvoke instead of
                            // being called from this thread.
                            form.BeginInvoke(new Action(form.Close));
                        }
                    }
                }) { IsBackground = true };
                _thread.Start();
            }

            /// <summary>
            /// Returns a copy, so asserts work on a snapshot while the thread keeps adding.
            /// </summary>
            public IList<string> Titel { get { lock (_texte) return _titel.ToList(); } }
            public IList<string> Texte { get { lock (_texte) return _texte.ToList(); } }

            public void Dispose()
            {
                _ende = true;
                // Waits at most one second. The thread is a background thread, so it cannot keep
                // the process alive.
                _thread.Join(1000);
            }
        }
    }
}
