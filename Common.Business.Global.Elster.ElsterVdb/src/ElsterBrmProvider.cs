/*
 * Sends ELSTER authorization records and mailbox requests through the ERiC wrapper EricMt, and
 * downloads and decodes notice attachments through OttoHelper. Each public operation first writes
 * Verfahren, Datenart and DatenartVersion into the shared transfer-header field _thd. It then
 * opens its own EricMt, gets a certificate handle from the keystore path and builds encryption
 * parameters from that handle and the PIN. The XML goes out through BearbeiteVorgang, which builds
 * the transfer header from the current _thd values. Since _thd is one mutable object, calls on the
 * same instance must not overlap, and failures are reported as text in the caller's fehlerList
 * rather than thrown.
 */
using RConnect.Definitions;
using Serilog;
using Serilog.Core;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Common.Business.Global.Elster.ElsterVdb.Contracts;
using Dorrinex.Business.Global.EricMtApiWrapper;
using Dorrinex.Business.Global.OttoApi;
using Dorrinex.Configuration;
using Dorrinex.Diagnostics;
using Dorrinex.ModelSystem.Contracts.Elster;
using Dorrinex.ModelSystem.Contracts.Elster.AbrufvollmachtAnlage1;
using Dorrinex.ModelSystem.Contracts.Elster.Datenabholung32;
using Dorrinex.ModelSystem.Contracts.Elster.VMoVMVStBAnlage10;
using Dorrinex.ModelSystem.Contracts.Elster.VMoVMVStBUpdate10;
using Serilog.Events;

namespace Common.Business.Global.Elster.ElsterVdb
{
    /// <summary>
    /// No member keeps an ERiC or Otto object between calls: each method creates and disposes its
    /// own EricMt or OttoHelper, which is why Dispose below has nothing to release.
    /// </summary>
    internal class ElsterBrmProvider : IElsterBrmProvider, IDisposable
    {
        #region Felder 

        /// <summary>
        /// Unshortened supplier name, used as given for the receipt XML in
        /// SendDivaEmpfangsbestaetigung; the copy in _thd is passed through ElsterValue with 256 as
        /// its length argument.
        /// </summary>
        private readonly string _datenLieferant;
        private readonly ProxyInformation _proxyInformation;
        /// <summary>
        /// Written only by PostfachAnfrage after a reply coded ERIC_OK or ERIC_GLOBAL_HINWEISE; it
        /// stays null before that, and GetNutzdaten also yields null when the reply has no
        /// Nutzdaten element.
        /// </summary>
        private NutzdatenCType_Datenabholung _nutzDaten;
        /// <summary>
        /// Shared transfer header. The constructor fixes DatenLieferant, HerstellerId and Vorgang;
        /// each send method then overwrites Verfahren, Datenart and DatenartVersion, so values stay
        /// from one call to the next until replaced. Testmerker is set only by
        /// GetVMErgebnisListeVNSicht, while the private BearbeiteVorgang works out its own test
        /// marker instead of reading this field.
        /// </summary>
        private TransferHeaderData _thd;

        #endregion

        #region Properties

        /// <summary>
        /// Holds the parsed reply of the latest PostfachAnfrage, so it is only meaningful after
        /// that method has returned a count of zero or more.
        /// </summary>
        public NutzdatenCType_Datenabholung Nutzdaten => _nutzDaten;

        #endregion

        #region Konstruktoren

        /// <summary>
        /// Erstellt eine Instanz von ElsterBrmProvider
        /// </summary>
        /// <param name="datenLieferant">Sichtbarer Datenlieferant der VDB ELSTER eigenen Rückantworten</param>
        /// <param name="logDir">Logverzeichnis von EricMtApiWrapper</param>
        /// <param name="proxyInformation">Proxyinformation</param>
        public ElsterBrmProvider(string datenLieferant, string logDir, ProxyInformation proxyInformation)
        {
            _datenLieferant = datenLieferant;
            _proxyInformation = proxyInformation;
            // The log directory goes to the process-wide EricInstanceManager.Instance, not to this
            // object, so the setting is not held per provider.
            EricInstanceManager.Instance.SetLogDir(logDir);
            // HerstellerId and Vorgang are set once here and no method of this class changes them
            // afterwards.
            _thd = new TransferHeaderData
                       {
                           DatenLieferant = ElsterFormatHelper.ElsterValue(datenLieferant, 256),
                           HerstellerId = "20102",
                           Vorgang = "send-Auth"
                       };
        }
        #endregion
        #region Methoden

        #region facade echte Brm

        /// <summary>
        /// Sends one VMoVMVStBAnlage_10 record per right. Each right the server accepts gets status
        /// Eingereicht and is stored, and the first rejection ends the batch with false.
        /// </summary>
        public Boolean VMoVmvStBAnlage(
            IEnumerable<IVollmacht> rechte,
            IList<String> fehlerList,
            CertInfo certInfo)
        {
            _thd.Verfahren = "ElsterBRM";
            _thd.Datenart = "VMoVMVStBAnlage";
            // The version string is the Datenart plus a suffix, here giving VMoVMVStBAnlage_10.
            _thd.DatenartVersion = _thd.Datenart + "_10";
            return VollmachtBearbeiten(rechte, recht => new VollmachtDatensatzAnlage(recht).XmlAsString, fehlerList, certInfo, recht => UpdateStatus(recht, AntragsStatus.Eingereicht));
        }

       /// <summary>
       /// Same flow as VMoVmvStBAnlage with VMoVMVStBUpdate_10, but the callback is empty, so an
       /// accepted update neither changes the right's status nor stores it.
       /// </summary>
       public Boolean VMoVmvStBUpdate(
            IEnumerable<IVollmacht> rechte,
            IList<String> fehlerList,
            CertInfo certInfo)
        {
            _thd.Verfahren = "ElsterBRM";
            _thd.Datenart = "VMoVMVStBUpdate";
            _thd.DatenartVersion = _thd.Datenart + "_10";
            return VollmachtBearbeiten(rechte, recht => new VollmachtDatensatzUpdate(recht).XmlAsString, fehlerList, certInfo, recht => { });
        }

        /// <summary>
        /// Activation uses the version suffix _1, and each right the server accepts is set to Aktiv
        /// and stored.
        /// </summary>
        public Boolean VMoVmvFreischaltung(
            IEnumerable<IVollmacht> rechte,
            IList<String> fehlerList,
            CertInfo certInfo)
        {
            _thd.Verfahren = "ElsterBRM";
            _thd.Datenart = "VMoVMVFreischaltung";
            _thd.DatenartVersion = _thd.Datenart + "_1";
            return VollmachtBearbeiten(rechte, recht => new VollmachtDatensatzFreischaltung(recht).XmlAsString, fehlerList, certInfo, recht => UpdateStatus(recht, AntragsStatus.Aktiv));
        }

        /// <summary>
        /// Sends AbrufvollmachtAnlage_1 records and marks accepted rights Eingereicht, like the
        /// VMoVMVStBAnlage path.
        /// </summary>
        public Boolean AbrufvollmachtAnlage(
            IEnumerable<IVollmacht> rechte,
            IList<String> fehlerList,
            CertInfo certInfo)
        {
            _thd.Verfahren = "ElsterBRM";
            _thd.Datenart = "AbrufvollmachtAnlage";
            _thd.DatenartVersion = _thd.Datenart + "_1";
            return VollmachtBearbeiten(rechte, recht => new AbrufvollmachtAnlage(recht).XmlAsString, fehlerList, certInfo, recht => UpdateStatus(recht, AntragsStatus.Eingereicht));
        }

        /// <summary>
        /// Revocation goes out as Datenart VMWiderruf with version VMWiderruf_1, and each accepted
        /// right is set to Storniert and stored.
        /// </summary>
        public Boolean StorniereRecht(
            IEnumerable<IVollmacht> rechte,
            IList<String> fehlerList,
            CertInfo certInfo)
        {
            _thd.Verfahren = "ElsterBRM";
            _thd.Datenart = "VMWiderruf";
            _thd.DatenartVersion = _thd.Datenart + "_1";
            return VollmachtBearbeiten(rechte, recht => new VollmachtDatensatzWiderruf(recht).XmlAsString, fehlerList, certInfo, recht => UpdateStatus(recht, AntragsStatus.Storniert));
        }

        /// <summary>
        /// Holt eine Liste der verfügbaren Bescheide ab.
        /// </summary>
        /// <param name="datenArtBereitstellungen">Liste von `BereitstellungDatenart`(D-Nummern ohne 'D-'), die abgefragt werden sollen, etwa '1000001'-'Einkommensteuer'. Die Daten dafür haben die Namen 'D-{datenart}-Nutzdaten.xml'.</param>
        /// <param name="certInfo">Zertifikatsinformation das Zertifikat was für die Verschlüsselung verwendet werden soll</param>
        /// <param name="fehlerList">Liste mit Fehlermeldungen</param>
        /// <returns>Zahl>=0 = Anzahl der abrufbaren Bescheide, -1 = Es sind Fehler aufgetreten</returns>
        public Int32 PostfachAnfrage(
            IList<String> datenArtBereitstellungen,
            CertInfo certInfo,
            IList<String> fehlerList)
        {
            // Switches the shared header to the data-collection procedure. When test mode is on,
            // GetTestkenner gives PostfachAnfrage its own test marker.
            _thd.Verfahren = "ElsterDatenabholung";
            _thd.Datenart = "PostfachAnfrage";
            _thd.DatenartVersion = _thd.Datenart + "_32";

            // Starts at 0 so the finally block has a value to close even when no handle was ever
            // obtained.
            uint hToken = 0;
            eric_fehlercode error;
            int pinSupport;
            string serverantwortBuf;
            string rueckgabeXml;
            
            // The log file sits under the user's roaming application-data folder; GetDivaDatenOtto
            // builds the same path again.
            var logFilePath = System.IO.Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                "Dorrinex",
                "VDB.log");

            using (var eric = new EricMt(_proxyInformation))
            {
                try
                {
                    // The file logger rolls daily and at 10485760 bytes (10 MiB) and keeps at most
                    // 31 files. It exists only for this call and is disposed when the using block
                    // ends.
                    using (
                        var logger = new LoggerConfiguration().WriteTo.File(
                                logFilePath,
                                LogEventLevel.Verbose,
                                outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}",
                                fileSizeLimitBytes: 10485760,
                                rollingInterval: RollingInterval.Day,
                                rollOnFileSizeLimit: true,
                                retainedFileCountLimit: 31)
                            .CreateLogger())
                    {
                        //Handle auf Zertifikat abrufen
                        error = eric.GetHandleToCertificate(out hToken, out pinSupport, certInfo.PathToKeystore);
                        // A failed handle is logged, its text goes into fehlerList and -1 is
                        // returned; the finally block still runs and closes hToken.
                        if (error != eric_fehlercode.ERIC_OK)
                        {
                            TraceInformation(TraceEventType.Error, logger, $"GetHandleToCertificate:{error} - {eric.HoleFehlerText(error)}");
                            fehlerList.Add(eric.HoleFehlerText(error));
                            return -1;
                        }

                        // The parameters carry the handle just obtained, so they are only usable
                        // while that handle is open, which is until the finally block.
                        var evp = CreateEricVerschluesselungsParameter(certInfo, hToken);

                        //Request absetzen
                        var anzahlAngeforderterBescheide = Properties.Settings.Default.MaxReceive + 1;
                        // The request asks for one more notice ID than the MaxReceive setting,
                        // e.g. MaxReceive 50 gives 51.
                        TraceInformation(TraceEventType.Information, logger, $"Anzahl angefragte Bescheid.IDs: {anzahlAngeforderterBescheide}");
                        // The request XML combines that count with the requested Datenart numbers,
                        // given without the 'D-' prefix.
                        var xmlAsString = new DatenabholungAnfrage(anzahlAngeforderterBescheide, datenArtBereitstellungen).XmlAsString;
                        TraceInformation(TraceEventType.Information, logger, $"DatenabholungAnfrage Xml:{xmlAsString}");
                        // BearbeiteVorgang builds the transfer header from _thd and sends it. If
                        // the header cannot be built, both out strings are null and nothing is
                        // sent.
                        error = BearbeiteVorgang(eric, xmlAsString, evp, out rueckgabeXml, out serverantwortBuf);
                        TraceInformation(TraceEventType.Information, logger, $"BearbeiteVorgang-Anfrage - Ergebnis:{error}");
                        TraceInformation(TraceEventType.Information, logger, $"RueckgabeXml:{rueckgabeXml} - ServerXml:{serverantwortBuf}");
                        // Only ERIC_OK and ERIC_GLOBAL_HINWEISE count as success. Any other code
                        // leaves the switch and reaches the error path below.
                        switch (error)
                        {
                            case eric_fehlercode.ERIC_OK:
                            case eric_fehlercode.ERIC_GLOBAL_HINWEISE:
                                // Parses the reply's Nutzdaten element into _nutzDaten, which the
                                // Nutzdaten property exposes once the method returns.
                                _nutzDaten = GetNutzdaten(serverantwortBuf);
                                // Reads Elster/DontUsePublicKey from the ini file with default 0;
                                // any nonzero value skips fetching a public key.
                                var dontUsePublicKey = IniAccess.GetKonfigurationsWert("Elster", "DontUsePublicKey", 0, "dorrinexconfig.ini");
                                TraceInformation(TraceEventType.Information, logger, $"dontUsePublicKey is {dontUsePublicKey}");
                                if (dontUsePublicKey == 0)
                                {
                                    // The keystore path is lowercased before the search, so the
                                    // module-name check ignores case.
                                    var usedK_VDBKeystore = certInfo.PathToKeystore.ToLower().Contains("dvccsap11002.dll");
                                    // This logs whether the key is missing (true means null), not
                                    // the key itself.
                                    TraceInformation(TraceEventType.Information, logger, $"certInfo.PublicKey is {certInfo.PublicKey == null}");
                                    TraceInformation(TraceEventType.Information, logger, $"certInfo.PathToKeystore contains dvccsap11002 is {usedK_VDBKeystore}");
                                    // A public key is fetched only when the CertInfo has none yet
                                    // and the keystore path names that module. It is written back
                                    // into the caller's CertInfo, where GetDivaDatenOtto later
                                    // reads it to decide whether to decode.
                                    if (certInfo.PublicKey == null && usedK_VDBKeystore)
                                    {
                                        var pubKeyBase64 = string.Empty;
                                        // If GetPublicKey does not return ERIC_OK,
                                        // certInfo.PublicKey stays null; the result code is logged
                                        // either way.
                                        var result = eric.GetPublicKey(ref pubKeyBase64, evp);
                                        if (result == eric_fehlercode.ERIC_OK)
                                        {
                                            certInfo.PublicKey = pubKeyBase64;
                                        }

                                        TraceInformation(TraceEventType.Error, logger, $"K-VDB GetPublicKey() - Ergebnis:{result}");
                                    }
                                }

                                // The count is the sum of anzahltreffer over all
                                // DatenartBereitstellung entries, e.g. entries with 2 and 3 hits
                                // give 5. int.Parse throws on a value that is not a number.
                                return _nutzDaten.Datenabholung.PostfachAnfrageAntwort.DatenartBereitstellung.Sum(db => int.Parse(db.anzahltreffer));
                        }

                        // Error path: the code and its text are logged, and GetFehlertext joins
                        // them with any returned XML and server answer into one fehlerList entry.
                        TraceInformation(TraceEventType.Error, logger, $"BearbeiteVorgang:{error} - {eric.HoleFehlerText(error)}");
                        var sb = new StringBuilder();
                        sb.AppendLine(GetFehlertext(error, eric.HoleFehlerText(error), rueckgabeXml, serverantwortBuf));
                        fehlerList.Add(sb.ToString());
                        return -1;
                    }
                }
                finally
                {
                    // Closes the handle on every way out of the try, including both early returns.
                    eric.CloseHandleToCertificate(hToken);
                }
            }
        }
        
       /// <summary>
       /// Downloads each attachment of each notice through Otto, decodes it with ERiC when a public
       /// key is present, and replaces Dateiinhalt with the result. Fully downloaded notices are
       /// handed to the queue. It returns the number of attachments processed, or -1 when the
       /// certificate cannot be set.
       /// </summary>
       public Int32 GetDivaDatenOtto(
            CertInfo certInfo,
            SimpleProducerConsumerQueue<DivaBescheid> bescheidQueue,
            IList<DivaBescheid> divaBescheide,
            IList<String> fehlerList,
            CancellationToken cancellationToken)
        {
            // Counts attachments, not notices: two notices with three attachments each, all
            // successful, give 6.
            var count = 0;
            using (var otto = new OttoHelper(_proxyInformation))
            {
                // A nonzero code from SetZertifikat returns before any notice is touched.
                var returnCode = otto.SetZertifikat(certInfo.PathToKeystore, certInfo.Pin);
                if (returnCode != 0)
                {
                    fehlerList.Add($"Fehler beim Setzen des Zertifikats: {returnCode}");
                    return -1;
                }

                foreach (var divaBescheid in divaBescheide)
                {
                    // Cancellation is checked only between notices, so a notice already started
                    // runs through all its attachments; the count reached so far is returned.
                    if (cancellationToken.IsCancellationRequested)
                    {
                        break;
                    }

                    // The status starts as Downloaded and becomes SecurityError at the first
                    // failing attachment. That notice then skips its remaining attachments and is
                    // not queued.
                    divaBescheid.ReturnCode = DivaBescheidReturnCode.Downloaded;
                    foreach (var divaAnhang in divaBescheid.Anhaenge)
                    {
                        // Empty buffer passed by ref, which EmpfangenRaw fills with the downloaded
                        // content.
                        var dateiinhalt = new byte[0];

                        // The stored Dateiinhalt bytes are read back as UTF-8 text and passed as a
                        // string argument, together with the file type and the public key.
                        returnCode = otto.EmpfangenRaw(
                            Encoding.UTF8.GetString(divaAnhang.Dateiinhalt),
                            divaAnhang.Dateityp,
                            certInfo.PublicKey,
                            ref dateiinhalt);
                        // A failed download leaves Dateiinhalt as it was for this attachment,
                        // because the assignment further down is skipped by the break.
                        if (returnCode != 0)
                        {
                            fehlerList.Add(
                                $"Fehler beim Abholen des Bescheiddatensatz '{divaAnhang.DateiBezeichnung}': {returnCode}");
                            divaBescheid.ReturnCode = DivaBescheidReturnCode.SecurityError;
                            break;
                        }

                        // Decoding runs only when a public key is present, e.g. one stored by
                        // PostfachAnfrage; otherwise the downloaded bytes are kept as received.
                        if (!string.IsNullOrEmpty(certInfo.PublicKey))
                        {
                            var logFilePath = System.IO.Path.Combine(
                                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                                "Dorrinex",
                                "VDB.log");

                            // A fresh EricMt, logger and certificate handle are created for each
                            // attachment and released before the next one.
                            using (var eric = new EricMt(_proxyInformation))
                            {
                                uint hToken = 0;
                                try
                                {
                                    using (
                                        var logger = new LoggerConfiguration().WriteTo.File(
                                                logFilePath,
                                                LogEventLevel.Verbose,
                                                outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}",
                                                fileSizeLimitBytes: 10485760,
                                                rollingInterval: RollingInterval.Day,
                                                rollOnFileSizeLimit: true,
                                                retainedFileCountLimit: 31)
                                            .CreateLogger())
                                    {
                                        // Receives the PIN-support value, which this path does not
                                        // use.
                                        int dummy;
                                        // The ERiC code is cast to int so that the same variable
                                        // and the zero checks below serve both Otto and ERiC
                                        // results.
                                        returnCode =
                                            (int)
                                            eric.GetHandleToCertificate(
                                                out hToken,
                                                out dummy,
                                                certInfo.PathToKeystore);
                                        if (returnCode == 0)
                                        {
                                            // The downloaded bytes are Base64-encoded first, and
                                            // DekodiereDaten then overwrites dateiinhalt with the
                                            // decoded result.
                                            var base64Encoded =
                                                Convert.ToBase64String(dateiinhalt);
                                            returnCode =
                                                (int)
                                                eric.DekodiereDaten(hToken, certInfo.Pin, base64Encoded, ref dateiinhalt);
                                        }

                                        // Catches both a failed handle and a failed decode. The
                                        // break leaves the attachment loop, and the finally block
                                        // closes the handle on the way out.
                                        if (returnCode != 0)
                                        {
                                            fehlerList.Add(
                                                $"Fehler beim Dekodieren des Bescheiddatensatz '{divaAnhang.DateiBezeichnung}': {returnCode}");
                                            divaBescheid.ReturnCode = DivaBescheidReturnCode.SecurityError;
                                            break;
                                        }
                                    }
                                }
                                finally
                                {
                                    eric.CloseHandleToCertificate(hToken);
                                }
                            }
                        }
                        
                        // On success the content is replaced in place, so the caller's
                        // DivaBescheid objects end up holding the decoded data.
                        divaAnhang.Dateiinhalt = dateiinhalt;

                        // Incremented only after an attachment has been downloaded and, if needed,
                        // decoded.
                        count++;
                    }

                    if (divaBescheid.ReturnCode == DivaBescheidReturnCode.Downloaded)
                    {
                        // Only notices whose status is still Downloaded are queued, and a null
                        // queue simply means nothing is queued.
                        bescheidQueue?.ProduceItem(divaBescheid);
                        Static.Trace.TraceInformation("divaBescheid downloaded, calling ProduceItem");
                    }
                }
            }

            Static.Trace.TraceInformation("GetDivaDatenOtto() finished!");
            return count;
        }


        /// <summary>
        /// Sendet für eine Liste von Bescheiden jeweils eine Empfangsbestätigung an ERiC.
        /// </summary>
        /// <param name="certInfo">Zertifikatsinformation das Zertifikat was für die Verschlüsselung verwendet werden soll</param>
        /// <param name="fehlerList">Liste mit Fehlermeldungen</param>
        /// <param name="bescheide">Datenreferenzen des Datenbereitstellung</param>
        public Boolean SendDivaEmpfangsbestaetigung(
            CertInfo certInfo,
            IList<String> fehlerList,
            IEnumerable<DivaBescheid> bescheide)
        {
            // Returns true without contacting ERiC when no notice has status Success or
            // CollectError, which includes an empty sequence.
            if (!bescheide.Any(b => b.ReturnCode == DivaBescheidReturnCode.Success || b.ReturnCode == DivaBescheidReturnCode.CollectError))
            {
                return true;
            }

            // Points the shared header at the receipt Datenart PostfachBestaetigung_32 before the
            // send below.
            _thd.Verfahren = "ElsterDatenabholung";
            _thd.Datenart = "PostfachBestaetigung";
            _thd.DatenartVersion = _thd.Datenart + "_32";

            uint hToken = 0;
            eric_fehlercode error;
            EricMt.Eric_Verschluesselungs_Parameter evp;
            int pinSupport;
            string serverantwortBuf;
            string rueckgabeXml;

            using (var eric = new EricMt(_proxyInformation))
            {
                try
                {
                    // A failed handle adds the error text and returns false; the finally block
                    // still closes hToken.
                    error = eric.GetHandleToCertificate(out hToken,  out pinSupport, certInfo.PathToKeystore);
                    if (error != eric_fehlercode.ERIC_OK)
                    {
                        fehlerList.Add(eric.HoleFehlerText(error));
                        return false;
                    }

                    evp = CreateEricVerschluesselungsParameter(certInfo, hToken);

                    // The receipt XML is built from all the notices passed in and the unshortened
                    // supplier name; which of them it includes is left to
                    // DatenabholungBestaetigung.
                    var xmlAsString = new DatenabholungBestaetigung(bescheide, _datenLieferant).XmlAsString;
                    Static.Trace.TraceInformation("XmlAsString:" + xmlAsString);
                    error = BearbeiteVorgang(eric, xmlAsString, evp, out rueckgabeXml, out serverantwortBuf);
                    Static.Trace.TraceInformation($"BearbeiteVorgang-Anfrage - Ergebnis:{error}");
                    Static.Trace.TraceInformation("RueckgabeXml:" + rueckgabeXml + " - ServerXml:" + serverantwortBuf);

                    // Success codes break out and reach the final return true. Any other code adds
                    // the composed error text and returns false.
                    switch (error)
                    {
                        case eric_fehlercode.ERIC_OK:
                        case eric_fehlercode.ERIC_GLOBAL_HINWEISE:
                            break;
                        default:
                            var sb = new StringBuilder();
                            sb.AppendLine(GetFehlertext(error, eric.HoleFehlerText(error), rueckgabeXml, serverantwortBuf));
                            // Without a server answer (header or send failed) there is nothing to read.
                            if (serverantwortBuf != null)
                            {
                                // A server answer that cannot be deserialized as Elster throws,
                                // and the catch below turns that into a true result.
                                var xs = new XmlSerializer(typeof(Dorrinex.ModelSystem.Contracts.Elster.Elster));
                                var elster = (Dorrinex.ModelSystem.Contracts.Elster.Elster)xs.Deserialize(new StringReader(serverantwortBuf));
                                foreach (var datenteil in elster.DatenTeil.Nutzdatenblock)
                                {
                                }
                            }

                            fehlerList.Add(sb.ToString());
                            return false;
                    }
                }
                catch (Exception ex)
                {
                    Static.Trace.TraceInformation("xs.Deserialize failed: " + ex.Message);
                    return true; //Empfangsbestätigung wurde zwar fehlerhaft verbucht, vorgang ist jedoch abgeschlossen
                }
                finally
                {
                    // Closes the handle on every path, including the early return and the catch.
                    eric.CloseHandleToCertificate(hToken);
                }
            }
            return true;
        }

        /// <summary>
        /// Requests the result list and returns the raw server reply unparsed, or an empty string
        /// with the reason added to fehlerList. It calls CreateTH and BearbeiteVorgang on EricMt
        /// directly rather than through the private helper, so the test marker sent is the one
        /// stored in _thd.Testmerker.
        /// </summary>
        public String GetVMErgebnisListeVNSicht(CertInfo certInfo, IList<String> fehlerList)
        {
            _thd.Verfahren = "ElsterVollmachtDB";
            _thd.Datenart = "VMErgebnisListeVNSicht";
            // The version suffix comes from VMErgebnisListeVNSicht.Version instead of a fixed
            // number.
            _thd.DatenartVersion = _thd.Datenart + "_" + VMErgebnisListeVNSicht.Version;
            // With test mode on, the empty Datenart falls to the default marker; with it off,
            // Testmerker becomes null. The value stays in _thd after the call.
            _thd.Testmerker = GetTestkenner(string.Empty);

            using (var eric = new EricMt(_proxyInformation))
            {
                var error = eric.GetHandleToCertificate(out var hToken, out _, certInfo.PathToKeystore);
                if (error != eric_fehlercode.ERIC_OK)
                {
                    fehlerList.Add(eric.HoleFehlerText(error));
                    return string.Empty;
                }

                var evp = CreateEricVerschluesselungsParameter(certInfo, hToken);
                var xmlAsString = new VMErgebnisListeVNSicht().XmlAsString;

                error = eric.CreateTH(xmlAsString, _thd.Verfahren, _thd.Datenart, _thd.Vorgang, _thd.Testmerker, _thd.HerstellerId, _thd.DatenLieferant, _thd.VersionClient, _thd.PublicKey, out var transferHeader);
                if (error != eric_fehlercode.ERIC_OK)
                {
                    fehlerList.Add(eric.HoleFehlerText(error));
                    return string.Empty;
                }

                error = eric.BearbeiteVorgang(
                    transferHeader,
                    _thd.DatenartVersion,
                    EricMt.Eric_Bearbeitung_Flag.ERIC_SENDE,
                    null,
                    evp,
                    out var rueckgabeXml,
                    out var serverantwortBuf);
                // On ERIC_OK or ERIC_GLOBAL_HINWEISE the handle is closed and the server reply is
                // returned as it came.
                switch (error)
                {
                    case eric_fehlercode.ERIC_OK:
                    case eric_fehlercode.ERIC_GLOBAL_HINWEISE:
                        eric.CloseHandleToCertificate(hToken);
                        return serverantwortBuf;
                }

                fehlerList.Add(GetFehlertext(error, eric.HoleFehlerText(error), rueckgabeXml, serverantwortBuf));
                return string.Empty;
            }
        }


        #endregion

        #region private Brm Mappings

        /// <summary>
        /// Ab VDB Anforderung 36.0.0 / KONSOLIDIERUNG, sollen jetzt alle Rechte einzeln abgefragt werden.
        /// </summary>
        private Boolean GetVollmachtDetails(IEnumerable<IVollmacht> rechte, CertInfo certInfo, IList<String> fehlerList)
        {
            // Sends VollmachtDetails_10 for each right with an empty callback, so no status
            // changes; the batch stops at the first error like the other Vollmacht methods.
            _thd.Verfahren = "ElsterBRM";
            _thd.Datenart = "VollmachtDetails";
            _thd.DatenartVersion = _thd.Datenart + "_10";
            return VollmachtBearbeiten(rechte, recht => new VollmachtDetails(recht).XmlAsString, fehlerList, certInfo, recht => { });
        }

        #endregion

        #region private Mappings

        /// <summary>
        /// Returns the PIN support value reported by GetHandleToCertificate, or 0 if the handle
        /// cannot be obtained.
        /// </summary>
        public Int32 GetCertInfoPinSupport(CertInfo certInfo)
        {
            // Opens an EricMt only for this lookup and disposes it on return.
            using (var eric = new EricMt(_proxyInformation))
            {
                var error = eric.GetHandleToCertificate(out _, out var pinSupport, certInfo.PathToKeystore);
                if (error != eric_fehlercode.ERIC_OK)
                {
                    return 0;
                }

                return pinSupport;
            }
        }

        /// <summary>
        /// Converts an ELSTER tax number through ERiC. Any exception is traced with its stack, and
        /// null is returned.
        /// </summary>
        public string MakeBescheidStNr(string elsterSteuernummer)
        {
            string stNr = null;

            Static.Trace.TraceInformation($"ElsterStNr:{elsterSteuernummer}");

            try
            {
                using (var eric = new EricMt(_proxyInformation))
                {
                    stNr = eric.MakeBescheidStNr(elsterSteuernummer);
                }
            }
            catch (Exception ex)
            {
                Static.Trace.TraceInformation($"ElsterStNr:{elsterSteuernummer} konnte nicht konvertiert werden. Es ist ein Fehler aufgetreten");
                Static.Trace.TraceInformation(ex.Message + " - " + ex.StackTrace);
            }

            return stNr;
        }


        /// <summary>
        /// Nothing to release, because each ERiC and Otto object is scoped to a single method call.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion

        #region protected

        /// <summary>
        /// Shared loop for all Vollmacht sends: one certificate handle for the whole batch, one XML
        /// per right from GetxmlAsString, and UpdateRecht only for rights the server accepted. It
        /// stops at the first failure, so earlier rights are already updated and later ones are not
        /// sent. With three rights and the second rejected, only the first is updated and false is
        /// returned.
        /// </summary>
        protected Boolean VollmachtBearbeiten(
            IEnumerable<IVollmacht> rechte,
            Func<IVollmacht, String> GetxmlAsString,
            IList<String> fehlerList,
            CertInfo certInfo,
            Action<IVollmacht> UpdateRecht)
        {
            var success = true;
            uint hToken;
            eric_fehlercode error;
            int pinSupport;
            string rueckgabeXml;
            string serverantwortBuf;

            using (var eric = new EricMt(_proxyInformation))
            {
                // If no handle can be obtained, the method returns false before any right is
                // processed.
                error = eric.GetHandleToCertificate(out hToken, out pinSupport, certInfo.PathToKeystore);
                if (error != eric_fehlercode.ERIC_OK)
                {
                    fehlerList.Add(eric.HoleFehlerText(error));
                    return false;
                }

                var evp = CreateEricVerschluesselungsParameter(certInfo, hToken);

                foreach (var recht in rechte)
                {
                    var xmlAsString = GetxmlAsString(recht);

                    error = BearbeiteVorgang(eric, xmlAsString, evp, out rueckgabeXml, out serverantwortBuf);
                    switch (error)
                    {
                        case eric_fehlercode.ERIC_OK:
                        case eric_fehlercode.ERIC_GLOBAL_HINWEISE:
                            UpdateRecht(recht);
                            break;
                        default:
                            var sb = new StringBuilder();
                            // Each error entry begins with the right's Ordnungsbegriff, so the
                            // caller can tell which right failed.
                            sb.AppendLine("Ordnungsbegriff:" + recht.Ordnungsbegriff);
                            sb.AppendLine(GetFehlertext(error, eric.HoleFehlerText(error), rueckgabeXml, serverantwortBuf));
                            fehlerList.Add(sb.ToString());
                            success = false;
                            break;
                    }

                    // Ends the loop after the first failed right; the rest are not sent.
                    if (!success)
                    {
                        break;
                    }
                }

                // Reached after the loop, whether it ran to the end or stopped at a failure.
                eric.CloseHandleToCertificate(hToken);
            }

            return success;
        }

        /// <summary>
        /// Builds the transfer header from the current _thd values plus the test marker for
        /// _thd.Datenart, then sends it. If CreateTH fails, both out values are null, nothing is
        /// sent and its error code is returned.
        /// </summary>
        private eric_fehlercode BearbeiteVorgang(
            EricMt eric,
            string xmlAsString,
            EricMt.Eric_Verschluesselungs_Parameter evp,
            out String rueckgabeXml,
            out String serverantwortBuf)
        {
            var testkenner = GetTestkenner(_thd.Datenart);

            var error = eric.CreateTH(xmlAsString, _thd.Verfahren, _thd.Datenart, _thd.Vorgang, testkenner, _thd.HerstellerId, _thd.DatenLieferant, _thd.VersionClient, _thd.PublicKey, out var transferHeader);
            if (error != eric_fehlercode.ERIC_OK)
            {
                rueckgabeXml = null;
                serverantwortBuf = null;
                return error;
            }

            // Sends with ERIC_SENDE and null as the fourth argument, and returns the code
            // unchanged for the caller's switch.
            return eric.BearbeiteVorgang(
                transferHeader,
                _thd.DatenartVersion,
                EricMt.Eric_Bearbeitung_Flag.ERIC_SENDE,
                null,
                evp,
                out rueckgabeXml,
                out serverantwortBuf);
        }


        /// <summary>
        /// Pairs the open certificate handle with the PIN, with version set to 3. Each caller
        /// builds these right after getting the handle and uses them before closing it.
        /// </summary>
        private static EricMt.Eric_Verschluesselungs_Parameter CreateEricVerschluesselungsParameter(
            CertInfo certInfo,
            uint hToken)
        {
            return new EricMt.Eric_Verschluesselungs_Parameter
            {
                pin = certInfo.Pin, version = 3, zertifikatHandle = hToken
            };
        }

        /// <summary>
        /// Builds a multi-line error text: the code and its text first, then the returned XML and
        /// the server answer, each only when non-empty. After a failed CreateTH both XML values are
        /// null, so only the first line appears.
        /// </summary>
        private string GetFehlertext(eric_fehlercode error, string fehlertext, string returnXml, string serverantwort)
        {
            var sb = new StringBuilder();
            sb.AppendLine($"Ergebnis:{error} - {fehlertext}");

            if (!string.IsNullOrEmpty(returnXml))
            {
                sb.AppendLine("RückgabeXml:");
                sb.AppendLine(returnXml ?? string.Empty);
            }

            if (!string.IsNullOrEmpty(serverantwort))
            {
                sb.AppendLine("Serverantwort:");
                sb.AppendLine(serverantwort ?? string.Empty);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Returns null when the Testkenner setting is off, so no test marker is sent. Otherwise it
        /// picks a marker by Datenart, and every Datenart not listed, the Vollmacht ones included,
        /// gets the default.
        /// </summary>
        private string GetTestkenner(string datenart)
        {
            if (Properties.Settings.Default.Testkenner)
            {
                switch (datenart)
                {
                    case "ElsterDIVADaten":
                        return "700000004";
                    case "MitteilungAbholung":
                    case "EPStBescheidAbholung":
                    case "EPStMitteilungAbholung":
                    case "PostfachAnfrage":
                    case "PostfachBestaetigung":
                        return "700000001";
                    default:
                        return "370000001";
                }
            }

            return null;
        }

        /// <summary>
        /// Finds the first descendant whose local name is Nutzdaten, ignoring namespaces, and
        /// deserializes only that element; returns null when there is none. XElement.Parse throws
        /// on a null or malformed reply.
        /// </summary>
        private NutzdatenCType_Datenabholung GetNutzdaten(string serverantwortBuf)
        {
            var xs = new XmlSerializer(typeof(NutzdatenCType_Datenabholung));
            var nutzdaten = XElement.Parse(serverantwortBuf).Descendants().FirstOrDefault(p => p.Name.LocalName == "Nutzdaten");
            if (nutzdaten == null)
            {
                return null;
            }

            return (NutzdatenCType_Datenabholung)xs.Deserialize(new StringReader(nutzdaten.ToString()));
        }

        /// <summary>
        /// The status is set first so that Store persists the new value.
        /// </summary>
        private void UpdateStatus(IVollmacht recht, AntragsStatus antragsStatus)
        {
            recht.Status = antragsStatus;
            recht.Store();
        }

        /// <summary>
        /// Logs the server answer without its Datenpaket and Dateiinhalt elements, which are
        /// removed from a parsed copy, so the input string is untouched. The matches are collected
        /// into a list first because removing elements while Descendants is being enumerated would
        /// disturb that enumeration.
        /// </summary>
        private void LogServerantwortBuffer(Logger logger, string serverantwortBuffer)
        {
            var xDocument = XDocument.Parse(serverantwortBuffer);
            var ignore = xDocument.Descendants().Where(p => p.Name.LocalName == "Datenpaket" || p.Name.LocalName == "Dateiinhalt").ToList();
            foreach (var xElement in ignore)
            {
                xElement.Remove();
            }

            logger.Information($"Serverantwort:{xDocument}");
        }

        private void LogRueckgabe(Logger logger, string xml)
        {
            logger.Information("RueckgabeXml:" + xml);
        }

        /// <summary>
        /// Error and Warning go only to the file logger; every other event type, Information
        /// included, goes to both Static.Trace and the file logger.
        /// </summary>
        private void TraceInformation(TraceEventType eventType, ILogger logger, string message)
        {
            switch (eventType)
            {
                case TraceEventType.Error:
                    logger.Error(message);
                    break;
                case TraceEventType.Warning:
                    logger.Warning(message);
                    break;
                default:
                    Static.Trace.TraceInformation(message);
                    logger.Information(message);
                    break;
            }
        }

        #endregion

        #endregion
    }
}
