/*
 * Exercises the ELSTER power-of-attorney and mailbox workflow end to end against file-based data.
 * Run finds the solution root, copies the mailbox, keystore and JSON data into a fresh temp
 * folder, and points RCONNECT_DATA and ELSTER_POSTFACH at the copies before RechteDataProvider is
 * created. It then runs four sections in order: submission and revocation; mailbox query with
 * concurrent download, processing and receipt; HTML rendering; and two rejected requests. All
 * sections share one error list, which Fehler prints and clears after each section.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Common.Business.Global.Elster.ElsterVdb;
using Common.Business.Global.Elster.ElsterVdb.XmlToHtml;
using RConnect.Definitions;

namespace Examples
{
    /// <summary>
    /// 006 through its ERiC/OTTO stand-in: submits two powers of attorney (a person and a company)
    /// and revokes the company's, queries the mailbox (two notices), downloads and processes them
    /// through RechteDataProvider, sends the receipt and renders a tax account as HTML; then two
    /// rejected requests (incomplete data, missing keystore). Works on a temp copy of
    /// stubs/RConnect/data/elster.json (RCONNECT_DATA) and examples/Examples/data/elster/postfach
    /// (ELSTER_POSTFACH).
    /// </summary>
    public static class ElsterExample
    {
        public static int Run(string[] args)
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "BackEnd.sln")))
                dir = dir.Parent;
            // Without the solution root there is no data to copy, so the run ends with exit code
            // 1.
            if (dir == null)
            {
                Console.Error.WriteLine("BackEnd.sln nicht gefunden");
                return 1;
            }
            var data = Path.Combine(dir.FullName, "examples", "Examples", "data", "elster");
            var work = Path.Combine(Path.GetTempPath(), "elster-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            var postfach = Path.Combine(work, "postfach");
            Directory.CreateDirectory(postfach);
            // The mailbox files are copied into the work folder, so the run operates on the copies
            // rather than on the repository data.
            foreach (var datei in Directory.GetFiles(Path.Combine(data, "postfach")))
                File.Copy(datei, Path.Combine(postfach, Path.GetFileName(datei)));
            File.Copy(Path.Combine(data, "keystore.pfx"), Path.Combine(work, "keystore.pfx"));
            File.Copy(Path.Combine(dir.FullName, "stubs", "RConnect", "data", "elster.json"), Path.Combine(work, "elster.json"));
            // Both variables are set before the provider is constructed below.
            Environment.SetEnvironmentVariable("RCONNECT_DATA", Path.Combine(work, "elster.json"));
            Environment.SetEnvironmentVariable("ELSTER_POSTFACH", postfach);
            Console.WriteLine("Arbeitsordner: " + work);

            using (var provider = new RechteDataProvider())
            {
                // First throws if no certificate matches the name and scope.
                var cert = provider.SelectCert("Kanzlei Beispiel", CertScope.ERICAPI_CERTSCOPE_NICHTQUALIFIZIERT).First();
                // Path.Combine returns an absolute keystore path unchanged and resolves a relative
                // one against the work folder, where keystore.pfx was copied.
                cert.PathToKeystore = Path.Combine(work, cert.PathToKeystore);
                var brm = provider.ElsterBrmProvider;

                // 1. Vollmachten einreichen (Person und Unternehmen), dann die des Unternehmens widerrufen
                var rechte = provider.LoadBerechtigungen(new Dictionary<string, string>()).ToList();
                // Collects the error texts of every call. Fehler prints and empties the list at
                // the end of each section.
                var fehler = new List<string>();
                Console.WriteLine($"\n== VMoVMVStBAnlage für {rechte.Count} Vollmachten: {brm.VMoVmvStBAnlage(rechte, fehler, cert)}");
                // The files in the Eingang subfolder of the mailbox copy are listed in name order.
                foreach (var datei in Directory.GetFiles(Path.Combine(postfach, "Eingang")).OrderBy(d => d))
                    Console.WriteLine($"-- gesendet ({Path.GetFileName(datei)}):\n{File.ReadAllText(datei)}");
                // Single throws unless exactly one power of attorney names this company.
                var firma = rechte.Single(r => r.Firmenname == "Muster GmbH");
                Console.WriteLine($"\n== VMWiderruf {firma.Ordnungsbegriff}: {brm.StorniereRecht(new[] { firma }, fehler, cert)}");
                foreach (var r in provider.LoadBerechtigungen(null))
                    Console.WriteLine($"Status {r.Ordnungsbegriff}: {Name(r.Status)}");
                Fehler(fehler);

                // 2. Postfachanfrage, Download (Erzeuger) und Verarbeitung (Verbraucher), Empfangsbestätigung
                var bescheide = new List<DivaBescheid>();
                // Fills bescheide with the notices found and returns their count.
                // Console.WriteLine serves as the log callback.
                Console.WriteLine($"\n== Postfachanfrage: {provider.SendPostfachAnfrage(cert, bescheide, fehler, Console.WriteLine)} Bescheide");
                foreach (var b in bescheide)
                    Console.WriteLine($"{b.Steuerart} {b.IdAbholung}: StNr {b.MetaInformationen["bescheidsteuernummer"]}, Mandant {provider.GetMandantBySteuerNummer(b.MetaInformationen["bescheidsteuernummer"], false)?.GetKurzbezeichnung()}, {b.Anhaenge.Count} Anhang/Anhänge");
                // The download is the producer and the processing the consumer on this queue. Both
                // tasks are started before either Result is read, so they run together, and
                // reading download.Result first blocks until the producer is done.
                var queue = new SimpleProducerConsumerQueue<DivaBescheid>();
                var download = provider.GetDivaDatenOttoAsync(cert, queue, bescheide, fehler, CancellationToken.None);
                var verarbeitung = provider.BescheideVerarbeitenAsync(queue, fehler, CancellationToken.None);
                Console.WriteLine($"\n== Download: {download.Result} Anhänge, verarbeitet: {verarbeitung.Result} Bescheide");
                foreach (var b in bescheide)
                    Console.WriteLine($"{b.Steuerart}: {b.ReturnCode}, " + string.Join(", ", b.Anhaenge.Select(a => $"{a.DateinameMitErweiterung} ({a.Dateiinhalt.Length} Bytes)")));
                // A null result is treated as no messages.
                foreach (var meldung in provider.GetSystemMessages() ?? new List<string>())
                    Console.WriteLine("Systemmeldung: " + meldung);
                provider.SendDivaEmpfangsbestaetigung(cert, bescheide, fehler, Console.WriteLine);
                var offen = new List<DivaBescheid>();
                // A fresh list and a no-op logger show how many notices the mailbox still reports
                // after the receipt.
                Console.WriteLine($"Postfachanfrage nach der Bestätigung: {provider.SendPostfachAnfrage(cert, offen, fehler, _ => { })} Bescheide");
                Fehler(fehler);

                // 3. Steuerkonto als HTML
                Console.WriteLine("\n== Steuerkonto als HTML:");
                Console.WriteLine(new BieneToHtml().TransformXmlToHtml(File.ReadAllText(Path.Combine(data, "steuerkonto.xml"))));

                // 4. Abgelehnte Aufträge
                var person = provider.LoadBerechtigungen(new Dictionary<string, string> { { "MandantNr", "10001" } }).Single();
                Console.WriteLine($"\n== VMWiderruf ohne VollmachtID: {brm.StorniereRecht(new[] { person }, fehler, cert)}");
                Fehler(fehler);
                // Points at a keystore file that was never copied into the work folder.
                var ohneKeystore = new CertInfo(Path.Combine(work, "fehlt.pfx"), "123456", "Kanzlei Beispiel");
                Console.WriteLine($"\n== VMoVMVStBAnlage ohne Keystore: {brm.VMoVmvStBAnlage(new[] { person }, fehler, ohneKeystore)}");
                Fehler(fehler);
            }
            return 0;
        }

        /// <summary>The provider's name of a status (the enum has several names per state).</summary>
        private static string Name(AntragsStatus status)
        {
            // Maps each of the three states to one fixed name. Any other value falls back to the
            // enum's own text.
            switch (status)
            {
                case AntragsStatus.Eingereicht: return "Eingereicht";
                case AntragsStatus.Aktiv: return "Aktiv";
                case AntragsStatus.Storniert: return "Storniert";
                default: return status.ToString();
            }
        }

        private static void Fehler(List<string> fehler)
        {
            // TrimEnd strips trailing whitespace and line breaks from each text. Clearing the list
            // keeps errors from being printed again in the next section.
            foreach (var f in fehler)
                Console.WriteLine("Fehler: " + f.TrimEnd());
            fehler.Clear();
        }
    }
}
