/*
 * Exports BWA evaluations of a Mandant's bookkeeping as semicolon-separated CSV files, one file
 * per period. The string overload of Start parses command-line values, opens and locks a library
 * connection, resolves the Mandant and profile folder, and hands over to the typed Start. The
 * typed Start picks a helper by connection type, reads a list of BWAConfig entries through it, and
 * exports each entry for the current fiscal year and, on request, for earlier ones. ExportBWA
 * walks the periods, and WriteBWAInfo writes each file and appends its path to ExportedFiles. The
 * typed Start stores the Mandant, output path, helper and base config in fields that the later
 * calls read.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

using Dorrinex.Framework.Base;
using Dorrinex.Definitions;
using Dorrinex.Definitions.WinForms;

using RConnect.Definitions;
using RConnect.Definitions.Fibu;

using Newtonsoft.Json;
#endregion

namespace Common.Business.ReWe.ExportTool
{
    public class BWAExport
    {
        #region PrivateMembers
        private IMandant _mandant;
        private ResourceConnection.ConnectionType _connectionType;
        private string _outputPath;
        private int _debugMode;
        private IExportToolHelper _helper;

        /// <summary>
        /// Built from the Mandant and the Start arguments; only the Dorrinex helper receives it.
        /// </summary>
        BWAConfig _baseConfig;
        #endregion

        #region Properties

        /// <summary>
        /// Paths of every CSV written, in write order. It grows with each written file, and Start
        /// does not clear it.
        /// </summary>
        public List<string> ExportedFiles { get; private set; }

        /// <summary>
        /// Earliest date for walking back through older fiscal years. MinValue, the default, turns
        /// that walk off, and it is only used when prevYear is true.
        /// </summary>
        public DateTime OptionalVonDate { get; set; }

        #endregion

        public BWAExport()
        {
            ExportedFiles = new List<string>();
            OptionalVonDate = DateTime.MinValue;
        }

        /// <summary>
        /// Entry point for string arguments. wjBegin is parsed as a German date (dd.MM.yyyy), and
        /// the numbers and the bool go through Parse, so bad input throws before any connection is
        /// opened. Returns false when the connector yields no lock context.
        /// </summary>
        public bool Start(string connectionType, string configFile, string debugMode, string mandantNr, string kanzleiMandant, string wjBegin, string periodeNr, string awkNr)
        {
            bool result = false;
            // An unparsable debug mode leaves zero, so the configuration file is deleted as in a
            // normal run.
            int.TryParse(debugMode, out _debugMode);

            BWAConfig baseConfig = new BWAConfig();

            baseConfig.MandantNummer = uint.Parse(mandantNr);
            baseConfig.KanzleiMandant = bool.Parse(kanzleiMandant);
            baseConfig.WJBegin = DateTime.Parse(wjBegin, CultureInfo.CreateSpecificCulture("de-DE"));
            baseConfig.PeriodeNr = Int32.Parse(periodeNr);
            baseConfig.AuswertungskreisNummer = Int32.Parse(awkNr);

            // Only "akte", in any casing, selects the SOA connection; every other value falls back
            // to Dorrinex.
            if (connectionType.ToLower() == "akte")
            {
                _connectionType = ResourceConnection.ConnectionType.DorrinexSOA;
            }
            else
            {
                _connectionType = ResourceConnection.ConnectionType.Dorrinex;
            }

            // Declared outside the try so that finally can release whatever was acquired, even
            // after a failure partway.
            DorrinexRConnect ardata = null;
            IContext context = null;
            try
            {
                ardata = new DorrinexRConnect("", "");
                context = ardata.Connector.Lock();
                if (context != null)
                {
                    using (var mandant = ardata.Connector.GetMandant(baseConfig.MandantNummer, baseConfig.KanzleiMandant))
                    {
                        // The profile folder for the Controlling module and this fiscal year
                        // becomes the output folder for the CSV files.
                        ProfileContext profileContext = new ProfileContext(ProfileType.Profil, Dorrinex.Configuration.ModuleNumber.Controlling, baseConfig.WJBegin, this.GetType());
                        string profileLocation = new FileSystemProfileProvider().GetProfileLocation(profileContext);
                        // prevYear is false, so this entry point exports only the fiscal year that
                        // starts at wjBegin.
                        result = Start(mandant, _connectionType, profileLocation, configFile, baseConfig.WJBegin, baseConfig.PeriodeNr, baseConfig.AuswertungskreisNummer, false);
                    }
                }
            }
            catch (Exception exc)
            {
                Static.Trace.TraceInformation("Fehler beim BWA Export: {0}.", exc.Message);
                // Traces the failure and rethrows it wrapped, with the original message behind a
                // German prefix.
                throw new Exception("Fehler beim BWA Export: " + exc.Message, exc.InnerException);
            }
            finally
            {
                // Release order: the lock context is released and disposed before the connector is
                // unlocked and the connection disposed.
                if (context != null)
                {
                    context.ReleaseAll();
                    context.Dispose();
                    context = null;
                }
                if (ardata != null)
                {
                    ardata.Connector.UnLock();
                    ardata.Dispose();
                    ardata = null;
                }
            }
            return result;
        }

        /// <summary>
        /// Exports every configuration read from configFile. It returns true only when at least one
        /// configuration was read and every configuration ended with a true result.
        /// lastAuswertPeriodeOfAuswertWj is the last period of the current fiscal year; earlier
        /// years get 14, which ExportBWA turns into the whole year.
        /// </summary>
        public bool Start(IMandant mandant, ResourceConnection.ConnectionType connectionType, string outputPath, string configFile, DateTime wjBeginnOfAuswertWj, int lastAuswertPeriodeOfAuswertWj, int awkNr, bool prevYear)
        {
            bool result = false;
            _mandant = mandant;
            _connectionType = connectionType;
            _outputPath = outputPath;

            _baseConfig = new BWAConfig();
            _baseConfig.MandantNummer = mandant.MandantNr;
            _baseConfig.KanzleiMandant = mandant.IsKanzlei();
            _baseConfig.WJBegin = wjBeginnOfAuswertWj;
            _baseConfig.PeriodeNr = lastAuswertPeriodeOfAuswertWj;
            _baseConfig.AuswertungskreisNummer = awkNr;

            // The helper is created before the configuration is read because reading goes through
            // it; _baseConfig must already be set for the Dorrinex helper.
            _helper = GetExportToolHelper(connectionType);

            // The list is empty when no helper exists for the connection type, and result then
            // stays false.
            List<BWAConfig> configs = ReadInfoParams(configFile);
            if (configs != null && configs.Any())
            {
                // Stays false when no configurations are read; afterwards each configuration's
                // result overwrites it, so only the last configuration's current-year export sets
                // the start value for the prior-year chain. alleErfolgreich keeps a failure of any
                // configuration.
                result = true;
                bool alleErfolgreich = true;
                foreach (var config in configs)
                {
                    // When the Mandant, the bookkeeping project or the fiscal year is missing, the
                    // configuration is skipped without export, and result keeps its previous
                    // value.
                    if (_mandant != null)
                    {
                        using (var fibu = _mandant.GetProject(ProjektSachgebiet.Buchfuehrung, 0) as IFibuProject)
                        {
                            if (fibu != null)
                            {
                                // The fiscal year is looked up by the WJBegin the helper read for
                                // this configuration.
                                using (IWirtschaftsjahr wj = fibu.GetWJ(config.WJBegin))
                                {
                                    if (wj != null)
                                    {
                                        // ExportBWA overwrites config.WJBegin and PeriodeNr, so
                                        // the code below works from the wj object rather than from
                                        // the config.
                                        result = ExportBWA(wj, lastAuswertPeriodeOfAuswertWj, config);
                                        if (prevYear)
                                        {
                                            // The day before this year's start lies in the
                                            // previous fiscal year.
                                            using (IWirtschaftsjahr prevWj = fibu.GetWJ(wj.Beginn.AddDays(-1)))
                                            {
                                                if (prevWj != null)
                                                {
                                                    // Because of &&, the prior-year export is skipped
                                                    // when the current year already returned false.
                                                    result = result && ExportBWA(prevWj, 14, config);

                                                    if (OptionalVonDate != DateTime.MinValue)
                                                    {
                                                        bool go = true;
                                                        // Walks back one fiscal year per pass: each pass
                                                        // exports the year containing nextWJ and moves
                                                        // nextWJ to the day before that year's start.
                                                        // Example: with prevWj as year N-1 and
                                                        // OptionalVonDate in the middle of year N-3, years
                                                        // N-2 and N-3 are exported, then the last day of N-4
                                                        // is before the date and the loop ends.
                                                        DateTime nextWJ = prevWj.Beginn.AddDays(-1);
                                                        while (go && OptionalVonDate < nextWJ)
                                                        {
                                                            using (IWirtschaftsjahr wjOptional = fibu.GetWJ(nextWJ))
                                                            {
                                                                // A missing fiscal year or a dummy fiscal year ends
                                                                // the chain. When result is already false, && skips
                                                                // the export, but nextWJ still moves back.
                                                                if (wjOptional != null && !wjOptional.DummyWj)
                                                                {
                                                                    result = result && ExportBWA(wjOptional, 14, config);
                                                                    nextWJ = wjOptional.Beginn.AddDays(-1);
                                                                }
                                                                else
                                                                {
                                                                    go = false;
                                                                }
                                                            }
                                                        }
                                                    }

                                                }
                                            }
                                        }
                                    }
                                }
                                    
                            }
                        }
                    }
                    alleErfolgreich = alleErfolgreich && result;
                }
                result = alleErfolgreich;
            }

            return result;
        }

        /// <summary>
        /// Loads and writes one file for each period from 1 to the last period of wj, reusing the
        /// shared config. Once a write returns false, later periods are still loaded but no longer
        /// written, because &amp;&amp; short-circuits. Errors while reading or writing an
        /// evaluation are traced and rethrown wrapped.
        /// </summary>
        private bool ExportBWA(IWirtschaftsjahr wj, int lastAuswertPeriodeOfWj, BWAConfig config)
        {
            bool result = true;
            // config is shared between calls, so afterwards its WJBegin and PeriodeNr hold the
            // last exported year and period.
            config.WJBegin = wj.Beginn;

            var origPeriode = lastAuswertPeriodeOfWj;
            // A period above 12, such as the 14 passed for earlier years, stands for the whole
            // fiscal year, and the count becomes its number of calendar months. Example: begin
            // month 7 and end month 6 give 6+12=18 and 18-7+1=12 periods; a short year from month
            // 4 to month 12 gives 9.
            if (lastAuswertPeriodeOfWj > 12)
            {
                int beginMonth = wj.Beginn.Month;
                int endMonth = wj.Ende.Month;
                if (endMonth < beginMonth)
                {
                    endMonth += 12;
                }
                lastAuswertPeriodeOfWj = (endMonth - beginMonth) + 1;
            }

            for (int periode = 1; periode <= lastAuswertPeriodeOfWj; periode++)
            {
                config.PeriodeNr = periode;

                // Earlier periods load their own number. The last period loads the original value,
                // so a 14 reaches LoadInfo for the final file while the header's PeriodeNr shows
                // the month count.
                if (periode < lastAuswertPeriodeOfWj)
                {
                    config.Parameter.Periode = periode;
                }
                else
                {
                    config.Parameter.Periode = origPeriode;
                }
                using (var bwa = wj.LoadInfo(config.Parameter) as IBwaInfo)
                {
                    if (bwa != null)
                    {
                        try
                        {
                            // A period whose evaluation or Auswertungsart is missing writes
                            // nothing and leaves result unchanged.
                            var art = bwa.GetAuswertungsart(config.AuswertungsartKey);
                            if (art != null)
                            {
                                result = result && WriteBWAInfo(wj, bwa, art, config);
                            }
                        }
                        catch (Exception exc)
                        {
                            Static.Trace.TraceInformation("Fehler beim Schreiben der BWAInfo: {0}.", exc.Message);
                            throw new Exception("Fehler beim Schreiben der BWAInfo: " + exc.Message, exc.InnerException);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns an empty list when no helper exists. Reading errors from the helper propagate to
        /// the caller.
        /// </summary>
        private List<BWAConfig> ReadInfoParams(string configFile)
        {
            List<BWAConfig> configs = new List<BWAConfig>();
            if (_helper == null)
            {
                return configs;
            }

            try
            {
                configs = _helper.ReadBwaInfoParams(configFile);
            }
            catch (Exception exc)
            {
                throw exc;
            }

            try
            {
                // A normal run (debug mode zero) deletes the configuration file after reading; a
                // debug run keeps it. Failures to delete are ignored.
                if (_debugMode == 0)
                {
                    File.Delete(configFile);
                }
            }
            catch (Exception)
            {
                // error if file cannot be deleted
            }

            return configs;
        }

        /// <summary>
        /// Writes one CSV file for a single period to a new random name in the output folder. Every
        /// line starts with its record type number. Returns true after a complete write and false
        /// only when no file name was produced. Any exception is printed to the console and
        /// rethrown.
        /// </summary>
        private bool WriteBWAInfo(IWirtschaftsjahr wj, IBwaInfo info, Auswertungsart art, BWAConfig config)
        {
            try
            {
                string fileName = ExportTool.GetFileNameWithPatternAndExtension(_outputPath, "bwa", "csv");
                if (!string.IsNullOrEmpty(fileName))
                {
                    // Filling the heading changes the shared config, so later files of the same
                    // configuration keep this first Auswertungsart's Bezeichnung.
                    if (string.IsNullOrEmpty(config.Ueberschrift1))
                    {
                        config.Ueberschrift1 = art.Bezeichnung;
                    }

                    string auswUid = "";
                    string konsIgnoreEli = "";
                    // auswUid is the Auswertungskreis ID. konsIgnoreEli is "true" whenever any
                    // KumulierungsMandanten are set.
                    auswUid = config.Parameter.Auswertungskreis.AuswertungskreisID.ToString();
                    konsIgnoreEli = config.Parameter.KumulierungsMandanten.Any() ? "true" : "false";

                    using (StreamWriter writer = new StreamWriter(fileName, false, ExportToolExport.UTF8WITHOUTBOM))
                    {
                        // Record layout: type 1 header lines (a lone 1, then Mandant, fiscal year
                        // with period, BWA settings and Auswertungskreis), type 2 headings, type 3
                        // one line per column. Each position then gets type 4 attributes, type 5
                        // name and amounts, types 6, 7 and 10 for its accounts, and type 8 for a
                        // comment. Type 9 notes close the file.
                        writer.WriteLine("1");
                        writer.WriteLine(string.Format("1;{0};{1}", config.MandantNummer, config.KanzleiMandant));
                        writer.WriteLine(string.Format("1;{0};{1}", config.WJBegin.ToString("dd.MM.yyyy"), config.PeriodeNr));
                        writer.WriteLine(string.Format("1;{0};{1};{2};{3};{4};{5}", config.AuswertungsartKey, config.Parameter.BwaRahmen, config.Parameter.BwaDichte, config.Parameter.BwaSchemaEbene, config.Parameter.BwaZeilenschemaName, config.Parameter.BwaSpaltenschemaName));
                        writer.WriteLine(string.Format("1;{0};{1}", auswUid, konsIgnoreEli));
                        writer.WriteLine(string.Format("2;{0};{1}", config.Ueberschrift1, config.Ueberschrift2));

                        List<IBwaPosition> positionen = info.GetBwaPositionen(art);

                        foreach (var spalte in art.Spalten)
                        {
                            string line = string.Format("3;{0};{1};{2};{3};{4}", spalte.Ueberschrift1, spalte.Ueberschrift2, spalte.Ueberschrift3, spalte.Grafik, spalte.WertArt);
                            writer.WriteLine(line);
                        }

                        foreach (IBwaPosition item in positionen)
                        {
                            bool balkenGrafik = item.BalkenGrafik;

                            // PositionsArt is written as the enum member's name rather than its
                            // number.
                            string positionsArt = typeof(PositionsArt).GetEnumName(item.PositionsArt);
                            string line = string.Format("4;{0};{1};{2};{3};{4};{5};{6};{7}", item.Position, positionsArt, balkenGrafik,
                                item.GrafikVZUmkehren, item.FormatBold, item.FormatShaded, item.ZeileNichtAndrucken, item.IsProzentZeile);
                            writer.WriteLine(line);

                            line = string.Format("5;{0};{1}", item.Position, item.Bezeichnung);
                            foreach (PositionsWert wert in item.Bilanzwerte)
                            {
                                // Amounts use German number formatting, so a value of 1234.5 is
                                // written as 1234,5.
                                line += string.Format(";{0}", wert.Betrag.ToString(CultureInfo.CreateSpecificCulture("de-DE")));
                            }
                            writer.WriteLine(line);

                            foreach (var bwaKonto in info.GetKontenZurPosition(item, art))
                            {
                                // An account that is not a sub account produces two lines with the
                                // same amounts: type 6 without the account Guid and type 7 with
                                // it. A sub account produces only a type 10 line with the Guid.
                                if (!bwaKonto.IsUnterkonto)
                                {
                                    line = string.Format("6;{0};{1};{2};{3}", bwaKonto.MandantNummer, bwaKonto.Konto, bwaKonto.Unterkonto, bwaKonto.Bezeichnung);
                                    foreach (PositionsWert value in bwaKonto.Werte)
                                    {
                                        line += string.Format(";{0}", value.Betrag.ToString(CultureInfo.CreateSpecificCulture("de-DE")));
                                    }
                                    writer.WriteLine(line);

                                    {
                                        // Guid.Empty is written when the fiscal year has no
                                        // account with that number.
                                        Guid kontoid = Guid.Empty;
                                        using (IKonto konto = wj.GetKonto(bwaKonto.Konto))
                                        {
                                            if (konto != null)
                                            {
                                                kontoid = konto.GetCreateKontoGuid(true);
                                            }
                                        }

                                        line = string.Format("7;{0};{1};{2};{3};{4}", bwaKonto.MandantNummer, bwaKonto.Konto, bwaKonto.Unterkonto, bwaKonto.Bezeichnung, kontoid);
                                        foreach (PositionsWert wert in bwaKonto.Werte)
                                        {
                                            line += ";" + wert.Betrag.ToString(CultureInfo.CreateSpecificCulture("de-DE"));
                                        }
                                        writer.WriteLine(line);
                                    }
                                }
                                else
                                {
                                    Guid kontoid = Guid.Empty;
                                    using (IKonto konto = wj.GetKonto(bwaKonto.Konto))
                                    {
                                        if (konto != null)
                                        {
                                            kontoid = konto.GetCreateKontoGuid(true);
                                        }
                                    }

                                    line = string.Format("10;{0};{1};{2};{3};{4}", bwaKonto.MandantNummer, bwaKonto.Konto, bwaKonto.Unterkonto, bwaKonto.Bezeichnung, kontoid);
                                    foreach (PositionsWert value in bwaKonto.Werte)
                                    {
                                        line += ";" + value.Betrag.ToString(CultureInfo.CreateSpecificCulture("de-DE"));
                                    }
                                    writer.WriteLine(line);
                                }
                            }

                            if (!string.IsNullOrEmpty(item.Kommentar))
                            {
                                // Carriage returns and line feeds become [#r] and [#n] markers, so
                                // the comment stays on one CSV line.
                                string kommentar = item.Kommentar?.Replace("\r", "[#r]").Replace("\n", "[#n]");
                                line = string.Format("8;{0};{1}", item.Position, ExportToolExport.PrepareStringForCSVOutput(kommentar));
                                writer.WriteLine(line);
                            }
                        }

                        // The German and English notes each get their own type 9 line, tagged DE
                        // or EN, and only when set.
                        if (!string.IsNullOrEmpty(config.Parameter.Vermerk))
                        {
                            writer.WriteLine("9;DE;" + ExportToolExport.PrepareStringForCSVOutput(config.Parameter.Vermerk));
                        }
                        if (!string.IsNullOrEmpty(config.Parameter.VermerkEnglisch))
                        {
                            writer.WriteLine("9;EN;" + ExportToolExport.PrepareStringForCSVOutput(config.Parameter.VermerkEnglisch));
                        }
                        writer.Flush();
                        // Added only after a complete write; a file whose writing throws is not
                        // listed.
                        ExportedFiles.Add(fileName);
                        return true;
                    }
                }
            }
            catch (Exception exc)
            {
                Console.WriteLine(exc.ToString());
                throw;
            }
            return false;
        }

        /// <summary>
        /// Returns null for any other connection type, which makes ReadInfoParams return an empty
        /// list.
        /// </summary>
        private IExportToolHelper GetExportToolHelper(ResourceConnection.ConnectionType connectionType)
        {
            if (connectionType == ResourceConnection.ConnectionType.Dorrinex)
            {
                return new ExportToolHelperDorrinex(_mandant, _baseConfig);
            }

            if (connectionType == ResourceConnection.ConnectionType.DorrinexSOA)
            {
                return GetAkteHelperByReflection();
            }

            return null;
        }

        private IExportToolHelper GetAkteHelperByReflection()
        {
            // The install folder is read from the App Paths registry key: first the 32-bit view
            // under Wow6432Node, then the native key when the first is missing or empty.
            var itDir = Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\App Paths\10it.exe", "Path", "");
            if (itDir == null || string.IsNullOrEmpty(itDir.ToString()))
            {
                itDir = Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\10it.exe", "Path", "");
            }

            // Loads the helper assembly from the Assemblies subfolder and creates the helper by
            // type name. The as cast gives null when nothing is created or the object is no
            // IExportToolHelper.
            Assembly assembly = Assembly.LoadFile(Path.Combine(itDir.ToString(), @"Assemblies\DRAVABEX.Business.Common.ReweExportTool.dll"));
            return assembly.CreateInstance("DRAVABEX.Business.Common.ReweExportTool.ExportToolHelper") as IExportToolHelper;
        }


    }
}
