/*
 * Runs RechteDataProvider and its ElsterBrmProvider against per-test copies of the rights data and
 * an example mailbox folder. Tests then inspect the requests stored in the mailbox's Eingang
 * folder, the statuses saved back, and the shared error list. The constructor copies the mailbox
 * files, keystore and JSON into a fresh temp folder and points RCONNECT_DATA and ELSTER_POSTFACH
 * at them before building the provider. Dispose disposes the provider, restores both variables and
 * deletes the folder. Job tests chain query, download into a producer-consumer queue, processing
 * and receipt; rule tests build request XML directly and check the envelope, payloads and error
 * handling.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Common.Business.Global.Elster.ElsterVdb;
using Common.Business.Global.Elster.ElsterVdb.Mock;
using Common.Business.Global.Elster.ElsterVdb.XmlToHtml;
using RConnect.Definitions;
using Xunit;
using ElsterVdbSettings = Common.Business.Global.Elster.ElsterVdb.Properties.Settings;

namespace BackEnd.Tests
{
    /// <summary>
    /// 006: the ELSTER provider and RechteDataProvider over the ERiC/OTTO stand-in. Each test works
    /// on a copy of stubs/RConnect/data/elster.json (RCONNECT_DATA) and of the example mailbox
    /// examples/Examples/data/elster/postfach (ELSTER_POSTFACH) with two notices.
    /// </summary>
    [Collection("ElsterVdb")]
    public class ElsterVdbTests : IDisposable
    {
        /// <summary>
        /// Namespace of the outer envelope. Gesendet and Payload use it to reach Nutzdaten, whose
        /// payload element may carry a different namespace.
        /// </summary>
        private static readonly XNamespace Elster = "http://www.elster.de/elsterxml/schema/v11";
        /// <summary>
        /// Short random suffix, so each test instance works in its own folder.
        /// </summary>
        private readonly string _ordner = Path.Combine(Path.GetTempPath(), "elstervdb-test-" + Guid.NewGuid().ToString("N").Substring(0, 8));
        /// <summary>
        /// Previous values of both variables, restored in Dispose; null removes the variable again.
        /// </summary>
        private readonly string _altData = Environment.GetEnvironmentVariable("RCONNECT_DATA");
        private readonly string _altPostfach = Environment.GetEnvironmentVariable("ELSTER_POSTFACH");
        private readonly string _postfach;
        private readonly RechteDataProvider _provider;
        private readonly CertInfo _cert;
        /// <summary>
        /// Error list that the provider calls append to. Tests expect it empty or with one entry,
        /// and clear it between phases.
        /// </summary>
        private readonly List<string> _fehler = new List<string>();

        public ElsterVdbTests()
        {
            var root = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walks up from the test binary folder to the folder holding BackEnd.sln.
            while (!File.Exists(Path.Combine(root.FullName, "BackEnd.sln")))
                root = root.Parent;
            var beispiel = Path.Combine(root.FullName, "examples", "Examples", "data", "elster");
            // CreateDirectory also creates _ordner as the parent of postfach.
            _postfach = Directory.CreateDirectory(Path.Combine(_ordner, "postfach")).FullName;
            foreach (var datei in Directory.GetFiles(Path.Combine(beispiel, "postfach")))
                File.Copy(datei, Path.Combine(_postfach, Path.GetFileName(datei)));
            File.Copy(Path.Combine(beispiel, "keystore.pfx"), Path.Combine(_ordner, "keystore.pfx"));
            File.Copy(Path.Combine(root.FullName, "stubs", "RConnect", "data", "elster.json"), Path.Combine(_ordner, "elster.json"));
            // Both variables are set before the provider is constructed, so it sees the copies.
            Environment.SetEnvironmentVariable("RCONNECT_DATA", Path.Combine(_ordner, "elster.json"));
            Environment.SetEnvironmentVariable("ELSTER_POSTFACH", _postfach);
            _provider = new RechteDataProvider();
            // Certificate pointing at the copied keystore. Several tests build a second one on a
            // missing file to provoke certificate errors.
            _cert = new CertInfo(Path.Combine(_ordner, "keystore.pfx"), "123456", "Kanzlei Beispiel");
        }

        public void Dispose()
        {
            // The provider is disposed before the folder holding its data is deleted.
            _provider.Dispose();
            Environment.SetEnvironmentVariable("RCONNECT_DATA", _altData);
            Environment.SetEnvironmentVariable("ELSTER_POSTFACH", _altPostfach);
            try { Directory.Delete(_ordner, true); } catch (IOException) { }
        }

        /// <summary>
        /// Loads the rights filtered by MandantNr, and Single fails unless exactly one matches.
        /// Calling it again after a provider call shows the status that was saved.
        /// </summary>
        private IVollmacht Recht(uint mandantNr) =>
            _provider.LoadBerechtigungen(new Dictionary<string, string> { { "MandantNr", mandantNr.ToString() } }).Single();

        /// <summary>The payload (first child of Nutzdaten) of the requests the server accepted, in order.</summary>
        private List<XElement> Gesendet() =>
            Directory.GetFiles(Path.Combine(_postfach, "Eingang")).OrderBy(d => d)
                .Select(d => XDocument.Load(d).Descendants(Elster + "Nutzdaten").Single().Elements().Single()).ToList();

        /// <summary>
        /// Returns the first descendant with the given local name, whatever its namespace, or null
        /// if there is none. Tests use null to show that a field was not written.
        /// </summary>
        private static string Wert(XElement e, string name) => e.Descendants().FirstOrDefault(d => d.Name.LocalName == name)?.Value;

        /// <summary>
        /// Parses an envelope built in memory and returns its single payload element, failing if
        /// there are none or several.
        /// </summary>
        private static XElement Payload(string xml) => XElement.Parse(xml).Element(Elster + "DatenTeil").Element(Elster + "Nutzdatenblock").Element(Elster + "Nutzdaten").Elements().Single();

        // ---- Jobs ----

        [Fact]
        public void ElsterVdb_Anlage_SendetJeVollmachtUndSpeichertStatusEingereicht()
        {
            // A null filter loads every right.
            var rechte = _provider.LoadBerechtigungen(null).ToList();

            // Joining the error list into the failure message shows why the call failed.
            Assert.True(_provider.ElsterBrmProvider.VMoVmvStBAnlage(rechte, _fehler, _cert), string.Join("\n", _fehler));

            // Person payloads carry Name and company payloads Firmenname, so the fallback yields
            // one name per request.
            Assert.Equal(new[] { "Mustermann", "Muster GmbH" }, Gesendet().Select(p => Wert(p, "Name") ?? Wert(p, "Firmenname")));
            // After the call every right is expected to be saved as Eingereicht.
            Assert.All(_provider.LoadBerechtigungen(null), r => Assert.Equal(AntragsStatus.Eingereicht, r.Status));
        }

        [Fact]
        public void ElsterVdb_UpdateFreischaltungAbrufvollmachtWiderruf_SetzenIhrenStatus()
        {
            // Cast to the concrete Vollmacht to set the unlock code that the Freischaltung request
            // sends.
            var firma = (Vollmacht)Recht(10002);
            firma.Freischaltcode = "FC-1234";
            var brm = _provider.ElsterBrmProvider;

            // Each call is followed by a reload: Update leaves NichtBeantragt, Freischaltung sets
            // Aktiv, Abrufvollmacht sets Eingereicht and the revocation sets Storniert.
            Assert.True(brm.VMoVmvStBUpdate(new[] { firma }, _fehler, _cert));
            Assert.Equal(AntragsStatus.NichtBeantragt, Recht(10002).Status);
            Assert.True(brm.VMoVmvFreischaltung(new[] { firma }, _fehler, _cert));
            Assert.Equal(AntragsStatus.Aktiv, Recht(10002).Status);
            Assert.True(brm.AbrufvollmachtAnlage(new[] { firma }, _fehler, _cert));
            Assert.Equal(AntragsStatus.Eingereicht, Recht(10002).Status);
            Assert.True(brm.StorniereRecht(new[] { firma }, _fehler, _cert), string.Join("\n", _fehler));
            Assert.Equal(AntragsStatus.Storniert, Recht(10002).Status);

            var gesendet = Gesendet();
            // The test expects the sorted Eingang file names to follow the call order, so payload
            // index 1 is the Freischaltung.
            Assert.Equal(new[] { "VMoVMVStBUpdate", "VMoVMVFreischaltung", "AbrufvollmachtAnlage", "VMWiderruf" }, gesendet.Select(p => p.Name.LocalName));
            Assert.Equal("VM-2024-000815", Wert(gesendet[0], "VollmachtID"));
            Assert.Equal("FC-1234", Wert(gesendet[1], "Vollmachtcode"));
            Assert.Equal("VM-2024-000815", Wert(gesendet[3], "VollmachtID"));
        }

        [Fact]
        public void ElsterVdb_Postfachanfrage_ZaehltUndLiefertDieBereitstellungen()
        {
            // Three data types are asked for, and the returned count is the number of provisions
            // found.
            var anzahl = _provider.ElsterBrmProvider.PostfachAnfrage(new[] { "DivaBescheidESt", "DivaBescheidGewSt", "DivaBescheidUSt" }, _cert, _fehler);

            Assert.Equal(2, anzahl);
            var antwort = _provider.ElsterBrmProvider.Nutzdaten.Datenabholung.PostfachAnfrageAntwort.DatenartBereitstellung;
            // Hit counts per data type, in the order requested; the third type finds nothing.
            Assert.Equal(new[] { "1", "1", "0" }, antwort.Select(d => d.anzahltreffer));
            var gewSt = antwort[1].Bereitstellungen.Single();
            Assert.Equal("be02gewst2023", gewSt.id);
            Assert.Equal("ref-gewst-2023-pdf", gewSt.Anhaenge.Anhang.Single().DateiReferenzId);
            Assert.Equal("ref-gewst-2023-xml", gewSt.Datenpaket.ReferenzId);
            // The tax number is read from the provision's named meta entry.
            Assert.Equal("5133081508159", gewSt.MetaInformationen.Meta.Single(m => m.name == "steuernummer").Value);
        }

        [Fact]
        public void ElsterVdb_DivaAbruf_AnfrageDownloadVerarbeitungQuittung()
        {
            var bescheide = new List<DivaBescheid>();
            // The query fills bescheide and returns their count; a null callback is accepted.
            Assert.Equal(2, _provider.SendPostfachAnfrage(_cert, bescheide, _fehler, null));
            Assert.Equal("198/123/45678", bescheide[0].MetaInformationen["bescheidsteuernummer"]);
            // The notice's tax number leads back to client 10001.
            Assert.Equal(10001u, _provider.GetMandantBySteuerNummer(bescheide[0].MetaInformationen["bescheidsteuernummer"], false).MandantNr);

            // The download produces into the queue while the processing task consumes from it.
            // Both tasks are started before either result is read.
            var queue = new SimpleProducerConsumerQueue<DivaBescheid>();
            var download = _provider.GetDivaDatenOttoAsync(_cert, queue, bescheide, _fehler, CancellationToken.None);
            var verarbeitung = _provider.BescheideVerarbeitenAsync(queue, _fehler, CancellationToken.None);
            // The download result is expected to be 3 and the processing result 2 for these two
            // notices.
            Assert.Equal(3, download.Result);
            Assert.Equal(2, verarbeitung.Result);
            Assert.Empty(_fehler);
            Assert.All(bescheide, b => Assert.Equal(DivaBescheidReturnCode.Success, b.ReturnCode));
            // The first notice's attachment must equal the example PDF byte for byte.
            Assert.Equal(File.ReadAllBytes(Path.Combine(_postfach, "est2023.pdf")), bescheide[0].Anhaenge.Single().Dateiinhalt);
            Assert.Equal(2, _provider.GetSystemMessages().Count);

            // The receipt is sent only after processing, so it covers the notices marked Success.
            _provider.SendDivaEmpfangsbestaetigung(_cert, bescheide, _fehler, null);

            Assert.Empty(_fehler);
            // The mailbox marks confirmed provisions with a bestaetigt attribute in their
            // Bereitstellung files.
            Assert.All(Directory.GetFiles(_postfach, "*.xml").Select(XElement.Load).Where(x => x.Name == "Bereitstellung"),
                b => Assert.Equal("true", (string)b.Attribute("bestaetigt")));
            // Once everything is confirmed, a new query finds nothing and returns 0.
            Assert.Equal(0, _provider.SendPostfachAnfrage(_cert, new List<DivaBescheid>(), _fehler, null));
        }

        [Fact]
        public void ElsterVdb_VollmachtListe_EnthaeltDieEingereichten()
        {
            // Submitting all rights first gives the list query something to return.
            _provider.ElsterBrmProvider.VMoVmvStBAnlage(_provider.LoadBerechtigungen(null), _fehler, _cert);

            var liste = XElement.Parse(_provider.ElsterBrmProvider.GetVMErgebnisListeVNSicht(_cert, _fehler));

            // Givers are listed in the stored order, with persons as "last name, first name".
            Assert.Equal(new[] { "Mustermann, Erika", "Muster GmbH" }, liste.Descendants().Where(e => e.Name.LocalName == "Vollmachtgeber").Select(e => e.Value));
        }

        [Fact]
        public void ElsterVdb_PinSupportUndBescheidSteuernummer()
        {
            // 1 for the copied keystore and 0 for a path that does not exist.
            Assert.Equal(1, _provider.ElsterBrmProvider.GetCertInfoPinSupport(_cert));
            Assert.Equal(0, _provider.ElsterBrmProvider.GetCertInfoPinSupport(new CertInfo(Path.Combine(_ordner, "fehlt.pfx"), "1", "x")));
            // A digit-only tax number is turned into the slash form used in notices; input already
            // in slash form gives null.
            Assert.Equal("133/8150/8159", _provider.ElsterBrmProvider.MakeBescheidStNr("5133081508159"));
            Assert.Null(_provider.ElsterBrmProvider.MakeBescheidStNr("198/123/45678"));
        }

        [Fact]
        public void ElsterVdb_Steuerkonto_WirdZurHtmlTabelle()
        {
            // The second booking has its children in the opposite order, yet the rows are expected
            // as Datum|Soll, so cells follow the header, not the source order.
            var html = new BieneToHtml().TransformXmlToHtml(
                "<Steuerkonto><Steuernummer>198/123/45678</Steuernummer><Buchungen>" +
                "<Buchung><Datum>2025-01-10</Datum><Soll>1250.00</Soll></Buchung>" +
                "<Buchung><Soll>68.75</Soll><Datum>2025-03-10</Datum></Buchung></Buchungen></Steuerkonto>");

            // The output may begin with a byte order mark, which is trimmed so XElement can parse
            // it.
            var body = XElement.Parse(html.TrimStart('\uFEFF')).Element("body");
            // The last table holds the bookings with a header row; the first table is expected to
            // contain the tax number.
            var zeilen = body.Elements("table").Last().Elements("tr").Select(tr => string.Join("|", tr.Elements().Select(c => c.Value))).ToList();
            Assert.Equal(new[] { "Datum|Soll", "2025-01-10|1250.00", "2025-03-10|68.75" }, zeilen);
            Assert.Contains("198/123/45678", body.Elements("table").First().Value);
        }

        [Fact]
        public void ElsterVdb_MockProvider_LiestAntwortUndAnhaengeAusTestDir()
        {
            // A real query fills Nutzdaten, which is then serialized into the response file that
            // RechteDataProviderTest reads from TestDir, next to a PDF under the notice's
            // attachment name.
            var testDir = Directory.CreateDirectory(Path.Combine(_ordner, "DivaTest")).FullName;
            // TestDir is a shared settings value, so it is put back in the finally block.
            var alt = ElsterVdbSettings.Default.TestDir;
            _provider.ElsterBrmProvider.PostfachAnfrage(new[] { "DivaBescheidESt" }, _cert, _fehler);
            var nutzdaten = new XDocument();
            using (var w = nutzdaten.CreateWriter())
                new System.Xml.Serialization.XmlSerializer(typeof(Dorrinex.ModelSystem.Contracts.Elster.Datenabholung32.NutzdatenCType_Datenabholung)).Serialize(w, _provider.ElsterBrmProvider.Nutzdaten);
            // The serialized payload is wrapped in an Elster root element in the envelope
            // namespace.
            new XElement(Elster + "Elster", nutzdaten.Root).Save(Path.Combine(testDir, "PostfachAnfrage_Response.xml"));
            File.Copy(Path.Combine(_postfach, "est2023.pdf"), Path.Combine(testDir, "ESt-Bescheid 2023.pdf"));
            try
            {
                ElsterVdbSettings.Default.TestDir = testDir;
                using (var mock = new RechteDataProviderTest())
                {
                    var bescheide = new List<DivaBescheid>();
                    // Only one data type was asked for, so one notice is expected.
                    Assert.Equal(1, mock.SendPostfachAnfrage(_cert, bescheide, _fehler, _ => { }));
                    var queue = new SimpleProducerConsumerQueue<DivaBescheid>();
                    // Here the consumer is started before the producer, the reverse of the earlier
                    // download test.
                    var verarbeitung = mock.BescheideVerarbeitenAsync(queue, _fehler, CancellationToken.None);
                    Assert.Equal(1, mock.GetDivaDatenOttoAsync(_cert, queue, bescheide, _fehler, CancellationToken.None).Result);
                    // A bounded wait, so a missing end marker shows up as a failed assert instead
                    // of a hang.
                    Assert.True(verarbeitung.Wait(10000));
                    Assert.Equal(DivaBescheidReturnCode.Success, bescheide[0].ReturnCode);
                    Assert.Single(mock.GetSystemMessages());
                }
            }
            finally
            {
                ElsterVdbSettings.Default.TestDir = alt;
            }
        }

        // ---- Rules ----

        [Fact]
        public void ElsterVdb_Umschlag_TraegtDatenartUndVersion()
        {
            // By default only new provisions are asked for.
            Assert.Equal("neue", (string)XElement.Parse(new DatenabholungAnfrage(1, new[] { "DivaBescheidESt" }).XmlAsString)
                .Descendants().Single(e => e.Name.LocalName == "PostfachAnfrage").Attribute("einschraenkung"));
            // Einschraenkung is a shared setting, reset to "neue" in finally so later tests see
            // the default again.
            ElsterVdbSettings.Default.Einschraenkung = "alle";
            try
            {
                // The max attribute comes from the first constructor argument, and each data type
                // becomes one child with a name attribute.
                var xml = XElement.Parse(new DatenabholungAnfrage(101, new[] { "DivaBescheidESt", "EPBescheid" }).XmlAsString);

                var block = xml.Element(Elster + "DatenTeil").Element(Elster + "Nutzdatenblock");
                // Header version and payload version are separate attributes on different
                // elements.
                Assert.Equal("12", (string)block.Element(Elster + "NutzdatenHeader").Attribute("version"));
                var datenabholung = block.Element(Elster + "Nutzdaten").Elements().Single();
                Assert.Equal("{http://finkonsens.de/elster/elsterdatenabholung/v3}Datenabholung", datenabholung.Name.ToString());
                Assert.Equal("32", (string)datenabholung.Attribute("version"));
                var anfrage = datenabholung.Elements().Single();
                Assert.Equal("PostfachAnfrage", anfrage.Name.LocalName);
                Assert.Equal(new[] { "alle", "101" }, new[] { (string)anfrage.Attribute("einschraenkung"), (string)anfrage.Attribute("max") });
                Assert.Equal(new[] { "DivaBescheidESt", "EPBescheid" }, anfrage.Elements().Select(e => (string)e.Attribute("name")));
            }
            finally
            {
                ElsterVdbSettings.Default.Einschraenkung = "neue";
            }
        }

        [Fact]
        public void ElsterVdb_AnlageXml_PersonUndUnternehmen()
        {
            // Right 10001 is a person and 10002 a company. The company right drives both the
            // Anlage and the Abrufvollmacht payload.
            var person = Payload(new VollmachtDatensatzAnlage(Recht(10001)).XmlAsString);
            var firma = Payload(new VollmachtDatensatzAnlage(Recht(10002)).XmlAsString);
            var abruf = Payload(new AbrufvollmachtAnlage(Recht(10002)).XmlAsString);

            Assert.Equal("12.04.1970", Wert(person, "Geburtsdatum"));
            Assert.Equal("12345678903", Wert(person, "Identifikationsnummer"));
            // The person payload carries no Firmenname.
            Assert.Null(Wert(person, "Firmenname"));
            Assert.Equal("9198012345678", Wert(person, "Steuernummer"));
            Assert.Equal(new[] { "Erbschaftsteuer", "Schenkungsteuer" }, person.Descendants().Where(e => e.Name.LocalName == "SteuerartOderVerfahren").Select(e => e.Value));
            Assert.Equal("2024", Wert(person, "AbVZ"));
            Assert.Equal("Muster GmbH", Wert(firma, "Firmenname"));
            // The company payload carries no personal Name.
            Assert.Null(Wert(firma, "Name"));
            Assert.Equal("5133081508159", Wert(firma, "Steuernummer"));
            Assert.Equal("5117", Wert(firma, "Finanzamt"));
            Assert.Equal("JaDieVollmachtErloescht", Wert(firma, "VollmachtErloeschen"));
            Assert.Equal("Muster GmbH", Wert(abruf, "Firmenname"));
            Assert.Equal("5133081508159", Wert(abruf, "Steuernummer"));
        }

        [Fact]
        public void ElsterVdb_Quittung_BestaetigtNurVerarbeiteteBescheide()
        {
            // Success and CollectError are expected to be confirmed; Downloaded and SecurityError
            // are not.
            var bescheide = new[]
            {
                new DivaBescheid { IdAbholung = "a", ReturnCode = DivaBescheidReturnCode.Success },
                new DivaBescheid { IdAbholung = "b", ReturnCode = DivaBescheidReturnCode.CollectError },
                new DivaBescheid { IdAbholung = "c", ReturnCode = DivaBescheidReturnCode.Downloaded },
                new DivaBescheid { IdAbholung = "d", ReturnCode = DivaBescheidReturnCode.SecurityError },
            };

            var xml = XElement.Parse(new DatenabholungBestaetigung(bescheide, "Kanzlei").XmlAsString);

            Assert.Equal(new[] { "a", "b" }, xml.Descendants().Where(e => e.Name.LocalName == "Bereitstellung").Select(e => (string)e.Attribute("id")));
            // Without processed notices no receipt is sent (the mailbox stays unconfirmed).
            Assert.True(_provider.ElsterBrmProvider.SendDivaEmpfangsbestaetigung(_cert, _fehler, bescheide.Skip(2)));
            // Passing only the two unconfirmable notices still returns true, but no mailbox file
            // gains the marker.
            Assert.DoesNotContain(Directory.GetFiles(_postfach, "*.xml"), d => File.ReadAllText(d).Contains("bestaetigt"));
        }

        [Fact]
        public void ElsterVdb_Queue_EndeMarkierungAuchBeiFehlgeschlagenemDownload()
        {
            var bescheide = new List<DivaBescheid>();
            // The query fills the notice list for the failing download below.
            _provider.SendPostfachAnfrage(_cert, bescheide, _fehler, null);
            var queue = new SimpleProducerConsumerQueue<DivaBescheid>();

            // The keystore does not exist, so the download fails with -1. It still ends the queue,
            // and the consumer finishes with 0.
            var download = _provider.GetDivaDatenOttoAsync(new CertInfo(Path.Combine(_ordner, "fehlt.pfx"), "1", "x"), queue, bescheide, _fehler, CancellationToken.None);
            var verarbeitung = _provider.BescheideVerarbeitenAsync(queue, _fehler, CancellationToken.None);

            // A bounded wait, so a missing end marker shows as a failed wait rather than a hang.
            Assert.True(Task.WaitAll(new Task[] { download, verarbeitung }, 10000));
            Assert.Equal(-1, download.Result);
            Assert.Equal(0, verarbeitung.Result);
            Assert.Contains("Fehler beim Setzen des Zertifikats", _fehler.Single());

            // The mock's producer fails (its TestDir is missing) and still ends the queue.
            var alt = ElsterVdbSettings.Default.TestDir;
            // A TestDir that does not exist makes the test provider's download throw.
            ElsterVdbSettings.Default.TestDir = Path.Combine(_ordner, "fehlt");
            try
            {
                using (var mock = new RechteDataProviderTest())
                {
                    queue = new SimpleProducerConsumerQueue<DivaBescheid>();
                    download = mock.GetDivaDatenOttoAsync(_cert, queue, bescheide, _fehler, CancellationToken.None);
                    verarbeitung = mock.BescheideVerarbeitenAsync(queue, _fehler, CancellationToken.None);

                    // The consumer finishes even though the producer faulted.
                    Assert.True(verarbeitung.Wait(10000));
                    // Wait wraps the task's DirectoryNotFoundException in an AggregateException.
                    Assert.IsType<DirectoryNotFoundException>(Assert.Throws<AggregateException>(() => download.Wait()).InnerException);
                }
            }
            finally
            {
                ElsterVdbSettings.Default.TestDir = alt;
            }
        }

        [Fact]
        public void ElsterVdb_Download_EntschluesseltMitAbholzertifikatUndMeldetFehlendeAnhaenge()
        {
            // A K-VDB keystore makes the mailbox query fetch the download certificate; the
            // attachments then come encrypted and are decoded through ERiC.
            var kvdb = new CertInfo(Path.Combine(_ordner, "dvccsap11002.dll"), "123456", "x");
            // The same keystore content is stored under the K-VDB file name.
            File.Copy(_cert.PathToKeystore, kvdb.PathToKeystore);
            var bescheide = new List<DivaBescheid>();
            _provider.SendPostfachAnfrage(kvdb, bescheide, _fehler, null);
            // The query stores the download certificate's public key on the CertInfo.
            Assert.NotNull(kvdb.PublicKey);
            // Overwriting the second notice's second attachment with plain bytes makes its
            // decoding fail.
            bescheide[1].Anhaenge[1].Dateiinhalt = System.Text.Encoding.UTF8.GetBytes("unbekannt");
            var queue = new SimpleProducerConsumerQueue<DivaBescheid>();

            // The synchronous variant is called directly, and it returns 2.
            Assert.Equal(2, _provider.ElsterBrmProvider.GetDivaDatenOtto(kvdb, queue, bescheide, _fehler, CancellationToken.None));

            Assert.Equal(File.ReadAllBytes(Path.Combine(_postfach, "est2023.pdf")), bescheide[0].Anhaenge[0].Dateiinhalt);
            Assert.Equal(DivaBescheidReturnCode.Downloaded, bescheide[0].ReturnCode);
            // The corrupted notice gets SecurityError, and the single error names it by its title.
            Assert.Equal(DivaBescheidReturnCode.SecurityError, bescheide[1].ReturnCode);
            Assert.Contains("GewSt-Messbescheid 2023", _fehler.Single());
            // The test adds the null end marker itself; the first queued item must be the
            // successfully downloaded notice.
            queue.ProduceItem(null);
            Assert.Same(bescheide[0], queue.ConsumeItem());
            Assert.Null(queue.ConsumeItem());
        }

        [Fact]
        public void ElsterVdb_Postfachanfrage_OhneAbholzertifikatWennDontUsePublicKey()
        {
            var altIni = Environment.GetEnvironmentVariable("DORRINEX_INI_DIR");
            // DontUsePublicKey=0 sits in another section, while [elster] sets dontusepublickey = 1
            // with a lowercase key, spaces and a trailing comment. The test expects the [elster]
            // value to apply.
            File.WriteAllText(Path.Combine(_ordner, "dorrinexconfig.ini"), "[Allgemein]\r\nDontUsePublicKey=0\r\n\r\n[elster]\r\n dontusepublickey = 1 ; aus\r\n");
            var kvdb = new CertInfo(Path.Combine(_ordner, "dvccsap11002.dll"), "123456", "x");
            File.Copy(_cert.PathToKeystore, kvdb.PathToKeystore);
            try
            {
                // Points the ini lookup at the temp folder only inside this try block.
                Environment.SetEnvironmentVariable("DORRINEX_INI_DIR", _ordner);
                Assert.Equal(2, _provider.ElsterBrmProvider.PostfachAnfrage(new[] { "DivaBescheidESt", "DivaBescheidGewSt" }, kvdb, _fehler));
                // With the flag read as on, no public key is fetched even for the K-VDB keystore.
                Assert.Null(kvdb.PublicKey);
            }
            finally
            {
                Environment.SetEnvironmentVariable("DORRINEX_INI_DIR", altIni);
            }
        }

        [Fact]
        public void ElsterVdb_Abgelehnt_StopptBeimErstenFehlerMitFehlertext()
        {
            var person = Recht(10001);
            var firma = Recht(10002);

            // The person right has no VollmachtID, so the first request is rejected and the batch
            // stops. The company right keeps its status, and no request reaches Eingang.
            Assert.False(_provider.ElsterBrmProvider.StorniereRecht(new[] { person, firma }, _fehler, _cert));

            // The single error names the rejected right's reference and quotes the server's text.
            Assert.Contains("Ordnungsbegriff:10001-ESt", _fehler.Single());
            Assert.Contains("VollmachtID ist anzugeben.", _fehler.Single());
            Assert.Equal(AntragsStatus.NichtBeantragt, Recht(10002).Status);
            Assert.False(Directory.Exists(Path.Combine(_postfach, "Eingang")));
        }

        [Fact]
        public void ElsterVdb_Abgelehnt_OhneKeystoreOderServer()
        {
            // A keystore path that does not exist fails before anything is sent, with the given
            // message.
            Assert.False(_provider.ElsterBrmProvider.VMoVmvStBAnlage(new[] { Recht(10001) }, _fehler, new CertInfo(Path.Combine(_ordner, "fehlt.pfx"), "1", "x")));
            Assert.Equal("Der Pfad zum Sicherheitstoken (Keystore) ist ungültig.", _fehler.Single());
            _fehler.Clear();
            // Without the mailbox variable the transfer cannot reach the server, which is reported
            // as a connect error.
            Environment.SetEnvironmentVariable("ELSTER_POSTFACH", null);

            Assert.Equal(-1, _provider.ElsterBrmProvider.PostfachAnfrage(new[] { "DivaBescheidESt" }, _cert, _fehler));
            Assert.Contains("ERIC_TRANSFER_ERR_CONNECTSERVER", _fehler.Single());

            // A receipt that never reached the server is no success, in both providers.
            _fehler.Clear();
            // A notice marked Success, so the receipt would normally be sent.
            var bescheid = new[] { new DivaBescheid { IdAbholung = "be01est2023", ReturnCode = DivaBescheidReturnCode.Success } };
            Assert.False(_provider.ElsterBrmProvider.SendDivaEmpfangsbestaetigung(_cert, _fehler, bescheid));
            using (var mock = new RechteDataProviderTest())
                Assert.False(mock.ElsterBrmProvider.SendDivaEmpfangsbestaetigung(_cert, _fehler, bescheid));
            // Each provider records its own connect error, giving two entries.
            Assert.Equal(2, _fehler.Count(f => f.Contains("ERIC_TRANSFER_ERR_CONNECTSERVER")));
        }
    }
}
