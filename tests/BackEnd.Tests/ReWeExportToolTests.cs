/*
 * Provides the shared helpers for the accounting export tests and tests BWAExport, ExportTool and
 * DorrinexRConnect. ReWeExportDaten finds the repository root, loads clients from the data file,
 * makes temp folders and writes a BWA configuration. Each ReWeExportToolTests instance copies the
 * data file into its own temp folder and points RCONNECT_DATA and DORRINEX_PROFILE_ROOT there.
 * Dispose restores the earlier values and removes the folder. The tests then check the CSV files
 * written per period and the error paths.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common.Business.ReWe.ExportTool;
using Newtonsoft.Json;
using RConnect.Definitions;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>Data of the accounting export (008): stubs/RConnect/data/bwa.json.</summary>
    internal static class ReWeExportDaten
    {
        /// <summary>
        /// Walks up from the test binary's folder until one contains BackEnd.sln.
        /// </summary>
        internal static string RepoRoot()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "BackEnd.sln")))
                dir = dir.Parent;
            return dir.FullName;
        }

        internal static string DatenDatei { get { return Path.Combine(RepoRoot(), "stubs", "RConnect", "data", "bwa.json"); } }

        /// <summary>A client of the data file, read without a library connection.</summary>
        internal static Mandant Mandant(uint nr)
        {
            // The whole file is read on every call. Single throws if the number is missing or
            // appears twice.
            var daten = JsonConvert.DeserializeObject<LibraryData>(File.ReadAllText(DatenDatei));
            return daten.Mandanten.Single(m => m.MandantNr == nr);
        }

        internal static string TempOrdner()
        {
            // The first 8 characters of a GUID in "N" format give each test its own folder.
            var dir = Path.Combine(Path.GetTempPath(), "rewe-test-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(dir);
            return dir;
        }

        internal static string Konfiguration(string ordner)
        {
            var datei = Path.Combine(ordner, "bwa-config.json");
            // The one entry's Vermerk holds a semicolon, escaped quotes, umlauts and a newline.
            // The export test checks that these come out quoted in the CSV, with the inner quotes
            // doubled.
            File.WriteAllText(datei, "[{\"AuswertungsartKey\":\"BWA01\",\"Parameter\":{\"BwaRahmen\":1,\"Vermerk\":\"Zahlen; \\\"vorl\\u00e4ufig\\\"\\nStand M\\u00e4rz\"}}]");
            return datei;
        }
    }

    /// <summary>
    /// The environment variables set here are process-wide, so these tests share a named
    /// collection.
    /// </summary>
    [Collection("ReWeExportTool")]
    public class ReWeExportToolTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor, so the earlier variable values are
        /// captured before they are overwritten.
        /// </summary>
        private readonly string _ordner = ReWeExportDaten.TempOrdner();
        private readonly string _altData = Environment.GetEnvironmentVariable("RCONNECT_DATA");
        private readonly string _altProfile = Environment.GetEnvironmentVariable("DORRINEX_PROFILE_ROOT");

        public ReWeExportToolTests()
        {
            var daten = Path.Combine(_ordner, "bwa.json");
            // Tests work on a copy so that a run cannot alter the data file in the repository.
            File.Copy(ReWeExportDaten.DatenDatei, daten);
            Environment.SetEnvironmentVariable("RCONNECT_DATA", daten);
            Environment.SetEnvironmentVariable("DORRINEX_PROFILE_ROOT", Path.Combine(_ordner, "Profile"));
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("RCONNECT_DATA", _altData);
            Environment.SetEnvironmentVariable("DORRINEX_PROFILE_ROOT", _altProfile);
            // An IOException while cleaning up is swallowed so that it does not fail the test.
            try { Directory.Delete(_ordner, true); } catch (IOException) { }
        }

        [Fact]
        public void Start_MitTextArgumenten_SchreibtJePeriodeEineCsvInDenProfilordner()
        {
            var config = ReWeExportDaten.Konfiguration(_ordner);
            var export = new BWAExport();

            // This overload takes every argument as text. A period count of 3 produces one CSV
            // file per period.
            Assert.True(export.Start("dorrinex", config, "1", "10010", "false", "01.01.2024", "3", "0"));

            Assert.Equal(3, export.ExportedFiles.Count);
            // Files land under the profile root, in Profil/Controlling and a folder named after
            // the year.
            Assert.All(export.ExportedFiles, f => Assert.Equal(Path.Combine(_ordner, "Profile", "Profil", "Controlling", "2024"), Path.GetDirectoryName(f)));
            // The file at index 2 belongs to the third period. Each line starts with a record-type
            // number, and amounts use a decimal comma.
            var zeilen = File.ReadAllLines(export.ExportedFiles[2]);
            Assert.Equal(new[] { "1", "1;10010;False", "1;01.01.2024;3", "1;BWA01;1;0;0;;", "1;0c6f1e2a-7d4b-4a52-8f0e-3b9a2c1d0000;false", "2;Kurzfristige Erfolgsrechnung;" }, zeilen.Take(6));
            Assert.Contains("3;Kumuliert;seit WJ-Beginn;EUR;False;Kumuliert", zeilen);
            Assert.Contains("4;1080;Summe;False;False;True;False;False;False", zeilen);
            Assert.Contains("5;1010;Umsatzerlöse;14722,1;42078,27", zeilen);
            Assert.Contains("7;10010;8400;0;Erlöse 19 % USt;5b0f4f0e-6a53-4c1e-9a55-0f5d0e2a8400;13020;37256,17", zeilen);
            Assert.Contains("10;10010;4120;1;Tätigkeitsvergütung Gesellschafter A;5b0f4f0e-6a53-4c1e-9a55-0f5d0e2a4120;-1250;-3250", zeilen);
            Assert.Contains("5;1300;Betriebsergebnis;2112,1;5650,18", zeilen);
            // Kommentar: Zeilenumbrueche maskiert; Vermerk: in Anfuehrungszeichen, innere verdoppelt
            Assert.Contains("8;1100;\"inkl. Tätigkeitsvergütung[#r][#n]Gesellschafter A\"", zeilen);
            Assert.Equal(new[] { "9;DE;\"Zahlen; \"\"vorläufig\"\"", "Stand März\"" }, zeilen.Skip(zeilen.Length - 2));
            // In the first period both amount columns hold the same value.
            Assert.Contains("5;1010;Umsatzerlöse;13965,97;13965,97", File.ReadAllLines(export.ExportedFiles[0]));
            // debugMode ungleich 0 behaelt die Konfiguration, ein normaler Lauf (0) loescht sie nach dem Lesen
            Assert.True(File.Exists(config));
            // The same call with debug mode "0" deletes the configuration after reading it.
            Assert.True(new BWAExport().Start("dorrinex", config, "0", "10010", "false", "01.01.2024", "3", "0"));
            Assert.False(File.Exists(config));
        }

        [Fact]
        public void Start_UnbekannterMandantOderFehlendeKonfiguration_EndetImExportFehler()
        {
            var config = ReWeExportDaten.Konfiguration(_ordner);

            // An unknown client surfaces as a plain Exception with the BWA export prefix.
            var ohneMandant = Assert.Throws<Exception>(() => new BWAExport().Start("dorrinex", config, "0", "99999", "false", "01.01.2024", "3", "0"));
            Assert.StartsWith("Fehler beim BWA Export: ", ohneMandant.Message);

            var export = new BWAExport();
            // A missing configuration file is named in the message, and no file is exported.
            var ohneDatei = Assert.Throws<Exception>(() => export.Start("dorrinex", Path.Combine(_ordner, "fehlt.json"), "0", "10010", "false", "01.01.2024", "3", "0"));
            Assert.StartsWith("Fehler beim BWA Export: ", ohneDatei.Message);
            Assert.Contains("fehlt.json", ohneDatei.Message);
            Assert.Empty(export.ExportedFiles);
        }

        [Fact]
        public void Start_MitVorjahr_ExportiertAlleMonateDesVorjahresBisZumDummyWj()
        {
            // OptionalVonDate reaches back further than the data allows. The previous-year chain
            // stops at the dummy year instead.
            var export = new BWAExport() { OptionalVonDate = new DateTime(2020, 1, 1) };

            // This overload takes the client object, connection type, output folder, configuration
            // path, start date and period count directly.
            bool result = export.Start(ReWeExportDaten.Mandant(10010), ResourceConnection.ConnectionType.Dorrinex, _ordner,
                ReWeExportDaten.Konfiguration(_ordner), new DateTime(2024, 1, 1), 3, 0, true);

            Assert.True(result);
            // 3 Perioden 2024, 12 Monate 2023; 2022 ist ein Dummy-WJ und beendet die Kette
            Assert.Equal(15, export.ExportedFiles.Count);
            // Index 14 is the last file, December of the previous year.
            var dezember = File.ReadAllLines(export.ExportedFiles[14]);
            Assert.Contains("1;01.01.2023;12", dezember);
            // Die letzte Periode laedt Periode 14: Dezember mit den Abschlussperioden 13/14
            Assert.Contains("5;1060;Material-/Wareneinkauf;-8450;-77000", dezember);
            // November serves as the contrast: its cumulative values differ from December's.
            Assert.Contains("1;01.01.2023;11", File.ReadAllLines(export.ExportedFiles[13]));
            Assert.Contains("5;1060;Material-/Wareneinkauf;-6450;-68550", File.ReadAllLines(export.ExportedFiles[13]));
        }

        [Fact]
        public void ExportTool_Dateiname_UndArgumentpruefung()
        {
            // An empty folder falls back to the temp path. The name is pattern, underscore, 8
            // characters and the extension, and no file is created.
            var name = ExportTool.GetFileNameWithPatternAndExtension("", "bwa", "csv");
            Assert.Equal(Path.GetFullPath(Path.GetTempPath()), Path.GetFullPath(Path.GetDirectoryName(name) + Path.DirectorySeparatorChar));
            Assert.Matches(@"^bwa_[a-z0-9]{8}\.csv$", Path.GetFileName(name));
            Assert.False(File.Exists(name));
            // Without a pattern or extension the name is 8 characters, a dot and 3 characters.
            Assert.Matches(@"^[a-z0-9]{8}\.[a-z0-9]{3}$", Path.GetFileName(ExportTool.GetFileNameWithPatternAndExtension(_ordner, null, null)));

            // The ExportTool constructor rejects an empty argument.
            Assert.Throws<ArgumentException>(() => new ExportTool(""));
        }

        [Fact]
        public void DorrinexRConnect_VerbindetErstBeimZugriffUndSchliesstBeimDispose()
        {
            // Constructing with a missing data file does not throw. Only the first access to
            // Connector does.
            Environment.SetEnvironmentVariable("RCONNECT_DATA", Path.Combine(_ordner, "fehlt.json"));
            var ohneDaten = new DorrinexRConnect("", "");
            Assert.Throws<FileNotFoundException>(() => ohneDaten.Connector);

            Environment.SetEnvironmentVariable("RCONNECT_DATA", Path.Combine(_ordner, "bwa.json"));
            var ardata = new DorrinexRConnect("", "");
            var connector = ardata.Connector;
            // Connector is created once and then returned again on later accesses.
            Assert.Same(connector, ardata.Connector);
            Assert.Equal(10010u, connector.GetMandant(10010, false).MandantNr);
            ardata.Dispose();
            // Dispose closes the connector it handed out.
            Assert.False(connector.IsOpen());
        }
    }
}
