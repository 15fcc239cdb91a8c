/*
 * Test implementation of the ELSTER provider interface. Rights-management (BRM) requests are
 * really sent through the EricMt wrapper, while mailbox queries, attachment contents and the
 * power-of-attorney result list are read from files in Settings.Default.TestDir. Each public
 * operation first writes Verfahren, Datenart and DatenartVersion into the shared header object
 * _thd. BearbeiteVorgang then reads those fields to build the transfer header, so a send always
 * uses the values set by the operation that ran last. Sending operations open a certificate
 * handle, build encryption parameters from it, send one XML document per request, and append
 * readable error text to the caller's fehlerList.
 */
using Dorrinex.Business.Global.EricMtApiWrapper;
using Dorrinex.Business.Global.OttoApi;
using Dorrinex.Configuration;
using Dorrinex.ModelSystem.Contracts.Elster;
using Dorrinex.ModelSystem.Contracts.Elster.Datenabholung32;
using Common.Business.Global.Elster.Common;
using Common.Business.Global.Elster.ElsterVdb;
using Common.Business.Global.Elster.ElsterVdb.Contracts;
using Common.Business.Global.Elster.ElsterVdb.Properties;
using RConnect.Definitions;
using Serilog;
using Serilog.Core;
using Serilog.Events;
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
using static Dorrinex.Business.Global.EricMtApiWrapper.EricMt;

namespace Common.Business.Global.Elster.ElsterVdb
{
  internal class ElsterBrmProviderTest : IElsterBrmProvider, IDisposable
  {
    /// <summary>
    /// Data supplier name as given to the constructor; used unformatted when building the mailbox
    /// confirmation XML.
    /// </summary>
    private readonly string _datenLieferant;
    private readonly ProxyInformation _proxyInformation;

    public NutzdatenCType_Datenabholung Nutzdaten => _nutzDaten;

    /// <summary>
    /// Deserialized payload of the most recent mailbox response, exposed through Nutzdaten; null
    /// until PostfachAnfrage has run or when the response holds no Nutzdaten element.
    /// </summary>
    private NutzdatenCType_Datenabholung _nutzDaten;
    /// <summary>
    /// Transfer header values shared by every send; Verfahren, Datenart and DatenartVersion are
    /// overwritten per operation.
    /// </summary>
    private TransferHeaderData _thd;

    public ElsterBrmProviderTest(string datenLieferant, string logDir, ProxyInformation proxyInformation)
    {
      _datenLieferant = datenLieferant;
      _proxyInformation = proxyInformation;
      // Sets the log directory on the shared EricInstanceManager.Instance before any EricMt is
      // created by this class.
      EricInstanceManager.Instance.SetLogDir(logDir);
      // Only DatenLieferant, HerstellerId and Vorgang are fixed here; the fields that depend on
      // the operation are filled in just before each send. DatenLieferant is passed through
      // ElsterValue with 256 as its length argument.
      _thd = new TransferHeaderData()
      {
        DatenLieferant = ElsterFormatHelper.ElsterValue(datenLieferant, 256),
        HerstellerId = "00000",
        Vorgang = "send-Auth"
      };
    }

    #region Rechteverwaltung (BRM-Antrag)

    /// <summary>
    /// DatenartVersion is the Datenart plus a suffix, so here it becomes "VMoVMVStBAnlage_10". Each
    /// right that is sent successfully is set to AntragsStatus.Antrag and stored.
    /// </summary>
    public bool VMoVmvStBAnlage(IEnumerable<IVollmacht> rechte, IList<string> fehlerList, CertInfo certInfo)
    {
      _thd.Verfahren = "ElsterBRM";
      _thd.Datenart = "VMoVMVStBAnlage";
      _thd.DatenartVersion = _thd.Datenart + "_10";
      return VollmachtBearbeiten(rechte, recht => new VollmachtDatensatzAnlage(recht).XmlAsString, fehlerList, certInfo, recht => UpdateStatus(recht, AntragsStatus.Antrag));
    }

    public bool VMoVmvStBUpdate(IEnumerable<IVollmacht> rechte, IList<string> fehlerList, CertInfo certInfo)
    {
      _thd.Verfahren = "ElsterBRM";
      _thd.Datenart = "VMoVMVStBUpdate";
      _thd.DatenartVersion = _thd.Datenart + "_10";
      // The empty callback leaves the status of updated rights unchanged.
      return VollmachtBearbeiten(rechte, recht => new VollmachtDatensatzUpdate(recht).XmlAsString, fehlerList, certInfo, recht => {});
    }

    public bool VMoVmvFreischaltung(IEnumerable<IVollmacht> rechte, IList<string> fehlerList, CertInfo certInfo)
    {
      _thd.Verfahren = "ElsterBRM";
      _thd.Datenart = "VMoVMVFreischaltung";
      _thd.DatenartVersion = _thd.Datenart + "_1";
      // Uses the "_1" suffix, and successfully sent rights move to
      // AntragsStatus.Vertretungsmanagement.
      return VollmachtBearbeiten(rechte, recht => new VollmachtDatensatzFreischaltung(recht).XmlAsString, fehlerList, certInfo, recht => UpdateStatus(recht, AntragsStatus.Vertretungsmanagement));
    }

    public bool AbrufvollmachtAnlage(IEnumerable<IVollmacht> rechte, IList<string> fehlerList, CertInfo certInfo)
    {
      _thd.Verfahren = "ElsterBRM";
      _thd.Datenart = "AbrufvollmachtAnlage";
      _thd.DatenartVersion = _thd.Datenart + "_1";
      return VollmachtBearbeiten(rechte, recht => new AbrufvollmachtAnlage(recht).XmlAsString, fehlerList, certInfo, recht => UpdateStatus(recht, AntragsStatus.Antrag));
    }

    public bool StorniereRecht(IEnumerable<IVollmacht> rechte, IList<string> fehlerList, CertInfo certInfo)
    {
      _thd.Verfahren = "ElsterBRM";
      _thd.Datenart = "VMWiderruf";
      _thd.DatenartVersion = _thd.Datenart + "_1";
      // A withdrawal is sent as Datenart "VMWiderruf", and each successfully sent right is marked
      // AntragsStatus.Storno.
      return VollmachtBearbeiten(rechte, recht => new VollmachtDatensatzWiderruf(recht).XmlAsString, fehlerList, certInfo, recht => UpdateStatus(recht, AntragsStatus.Storno));
    }

    #endregion Rechteverwaltung (BRM-Antrag)

    #region Datenabholung

    public int PostfachAnfrage(IList<string> datenArtBereitstellungen, CertInfo certInfo, IList<string> fehlerList)
    {
      // Nothing is sent: a prepared server response is loaded from the test directory and mapped
      // exactly as a live answer would be.
      var serverantwortBuf = File.ReadAllText(Path.Combine(Settings.Default.TestDir, "PostfachAnfrage_Response.xml"));
      _nutzDaten = GetNutzdaten(serverantwortBuf); //serverantwortBuf nur in den Dateityp mappend und dann Lesen
      // The result is the sum of anzahltreffer over all DatenartBereitstellung entries, so counts
      // of "3" and "2" give 5. int.Parse throws if a count is not numeric.
      return _nutzDaten.Datenabholung.PostfachAnfrageAntwort.DatenartBereitstellung.Sum(db => int.Parse(db.anzahltreffer));
    }

    /// <summary>
    /// Live variant of the mailbox query. It returns -1 and fills fehlerList on failure, otherwise
    /// the total hit count.
    /// </summary>
    internal int PostfachAnfrage_Old(IList<string> datenArtBereitstellungen, CertInfo certInfo,
      IList<string> fehlerList)
    {
      _thd.Verfahren = "ElsterDatenabholung";
      _thd.Datenart = "PostfachAnfrage";
      _thd.DatenartVersion = _thd.Datenart + "_32";
      uint hToken = 0;
      var logFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Dorrinex", "VDB.log");
      using (EricMt eric = new EricMt(_proxyInformation))
      {
        try
        {
          // Serilog file logger that rolls daily and also rolls once a file reaches 10485760 bytes
          // (10 MiB). It is disposed when the using block ends.
          using (var logger = new LoggerConfiguration()
            .WriteTo.File(logFile, LogEventLevel.Verbose, outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}",
              fileSizeLimitBytes: 10485760, rollingInterval: RollingInterval.Day, rollOnFileSizeLimit: true)
            .CreateLogger())
          {
            eric_fehlercode resultGetHandleToCertificate;

            int pinSupport;
            resultGetHandleToCertificate =
              eric.GetHandleToCertificate(out hToken, out pinSupport, certInfo.PathToKeystore);
            // Any nonzero code means the certificate could not be opened; the finally block still
            // runs on this early return.
            if (resultGetHandleToCertificate != 0)
            {
              TraceInformation(TraceEventType.Error, logger, $"GetHandleToCertificate:{resultGetHandleToCertificate} - {eric.HoleFehlerText(resultGetHandleToCertificate)}");
              fehlerList.Add(eric.HoleFehlerText(resultGetHandleToCertificate));
              return -1;
            }
            Eric_Verschluesselungs_Parameter evp = CreateEricVerschluesselungsParameter(certInfo, hToken);
            // Asks for one record more than MaxReceive; with MaxReceive 50 the request covers 51
            // IDs.
            var anzahlAngeforderterBescheide = Settings.Default.MaxReceive + 1;  //Anfrage von einem Datensatz mehr
            TraceInformation(TraceEventType.Information, logger, $"Anzahl angefragte Bescheid.IDs: {anzahlAngeforderterBescheide}");
            var xmlAsString = new DatenabholungAnfrage(anzahlAngeforderterBescheide, datenArtBereitstellungen).XmlAsString;
            TraceInformation(TraceEventType.Information, logger, "DatenabholungAnfrage Xml:" + xmlAsString);
            string rueckgabeXml;
            string serverantwortBuf;
            var error = BearbeiteVorgang(eric, xmlAsString, evp, out rueckgabeXml, out serverantwortBuf);
            TraceInformation(TraceEventType.Information, logger, $"BearbeiteVorgang-Anfrage - Ergebnis:{error}");
            TraceInformation(TraceEventType.Information, logger, "RueckgabeXml:" + rueckgabeXml + " - ServerXml:" + serverantwortBuf);

            switch (error)
            {
              case eric_fehlercode.ERIC_OK:
              // Notices from the server are treated like success, so the payload is parsed in both
              // cases.
              case eric_fehlercode.ERIC_GLOBAL_HINWEISE: // z.b.: Objekt ist bereits anderen Steuerberater zugeordnet                          

                _nutzDaten = GetNutzdaten(serverantwortBuf);
                // The public key is only fetched while the INI value is 0, which is also the
                // default when the key is absent.
                var dontUsePublicKey = IniAccess.GetKonfigurationsWert("Elster", "DontUsePublicKey", 0, "dorrinexconfig.ini");
                TraceInformation(TraceEventType.Information, logger, $"dontUsePublicKey is {dontUsePublicKey}");
                if (dontUsePublicKey == 0)
                {
                  // Case-insensitive check of the keystore path for that DLL name.
                  var isK_VDB = certInfo.PathToKeystore.ToLower().Contains("dvccsap11002.dll");
                  TraceInformation(TraceEventType.Information, logger, $"certInfo.PublicKey is {certInfo.PublicKey is null}");
                  TraceInformation(TraceEventType.Information, logger, $"certInfo.PathToKeystore contains dvccsap11002 is {isK_VDB}");
                  // The key is fetched only when none is stored yet and the path matches. If
                  // GetPublicKey fails, PublicKey stays null, so the next query tries again. The
                  // hit count returned below does not depend on this result.
                  if (certInfo.PublicKey is null & isK_VDB)
                  {
                    var publicKey = string.Empty;
                    error = eric.GetPublicKey(ref publicKey, evp);
                    if (error == eric_fehlercode.ERIC_OK)
                    {
                      certInfo.PublicKey = publicKey;
                    }
                    TraceInformation(TraceEventType.Error, logger, $"K-VDB GetPublicKey() - Ergebnis:{error}");
                  }
                }

                return _nutzDaten.Datenabholung.PostfachAnfrageAntwort.DatenartBereitstellung.Sum(db => int.Parse(db.anzahltreffer));

              default:
                TraceInformation(TraceEventType.Error, logger, $"BearbeiteVorgang:{error} - {eric.HoleFehlerText(error)}");
                StringBuilder fehlertext = new StringBuilder();
                fehlertext.AppendLine(GetFehlertext(error, eric.HoleFehlerText(error), rueckgabeXml, serverantwortBuf));
                fehlerList.Add(fehlertext.ToString());
                return -1;
            }
          }
        }
        finally
        {
          eric.CloseHandleToCertificate(hToken);
        }
      }
    }
   
    /// <summary>
    /// Does not download anything. For each notice it loads the attachment bytes from the test
    /// directory and hands the notice to the queue. It stops early when cancellation is requested
    /// and returns the number of notices handled.
    /// </summary>
    public int GetDivaDatenOtto(CertInfo certInfo, SimpleProducerConsumerQueue<DivaBescheid> bescheidQueue, IList<DivaBescheid> bescheide, IList<string> fehlerList, CancellationToken cancellationToken)
    {
      var count = 0;
      foreach (DivaBescheid divaBescheid in bescheide)
      {
        if (cancellationToken.IsCancellationRequested)
        {
          break;
        }
        divaBescheid.ReturnCode = DivaBescheidReturnCode.Unknown;
        count += 1;
        var DirForTestFile =  Settings.Default.TestDir; 
        foreach (var divaAnhang in divaBescheid.Anhaenge)
        {
          string testFile = string.Empty;
          // DateinameMitErweiterung takes precedence over DateiBezeichnung. If both are empty,
          // testFile stays empty and becomes just ".pdf" below.
          if (!string.IsNullOrEmpty(divaAnhang.DateinameMitErweiterung))
          {
            testFile = Path.Combine(DirForTestFile, divaAnhang.DateinameMitErweiterung);
          }
          else if (!string.IsNullOrEmpty(divaAnhang.DateiBezeichnung))
          {
            testFile = Path.Combine(DirForTestFile, divaAnhang.DateiBezeichnung);
          }

          // A name without an extension gets ".pdf", so "Bescheid" is looked up as "Bescheid.pdf".
          if (Path.GetExtension(testFile) == String.Empty)
          {
            testFile += ".pdf";
          }
          
          if (File.Exists(testFile))
          {
            divaAnhang.Dateiinhalt = File.ReadAllBytes(testFile);
          }
          else
          {
            // A missing file ends the whole method with an exception; notices queued before that
            // point stay queued.
            throw new FileNotFoundException("Die Testdatei " + testFile + " für den Anhang wurde nicht gefunden.");
          }
        }
        if (divaBescheid.ReturnCode == DivaBescheidReturnCode.Unknown)
        {
          // With a null queue the notice is still counted but not handed on.
          bescheidQueue?.ProduceItem(divaBescheid);
          Static.Trace.TraceInformation("divaBescheid downloaded, calling ProduceItem");
        }
      }
      return count;
    }

    public bool SendDivaEmpfangsbestaetigung(CertInfo certInfo, IList<string> fehlerList,
      IEnumerable<DivaBescheid> bescheide)
    {
      // Only notices marked Success or BescheidNeuPaket need confirming. When there are none, the
      // method reports success without opening a certificate or sending.
      if (!bescheide.Any(b =>
        b.ReturnCode == DivaBescheidReturnCode.Success || b.ReturnCode == DivaBescheidReturnCode.BescheidNeuPaket))
      {
        return true;
      }

      _thd.Verfahren = "ElsterDatenabholung";
      _thd.Datenart = "PostfachBestaetigung";
      _thd.DatenartVersion = _thd.Datenart + "_32";
      uint hToken = 0;
      using (EricMt eric = new EricMt(_proxyInformation))
      {
        try
        {
          var resultGetHandleToCertificate = eric.GetHandleToCertificate(out hToken, out var pinSupport, certInfo.PathToKeystore);
          if (resultGetHandleToCertificate != 0)
          {
            fehlerList.Add(eric.HoleFehlerText(resultGetHandleToCertificate));
            return false;
          }
          Eric_Verschluesselungs_Parameter evp = CreateEricVerschluesselungsParameter(certInfo, hToken);
          // One confirmation document covers all the given notices.
          var xmlAsString = new DatenabholungBestaetigung(bescheide, _datenLieferant).XmlAsString;
          Static.Trace.TraceInformation("XmlAsString:" + xmlAsString);
          var error = BearbeiteVorgang(eric, xmlAsString, evp, out var rueckgabeXml, out var serverantwortBuf);
          Static.Trace.TraceInformation($"BearbeiteVorgang-Anfrage - Ergebnis:{error}");
          Static.Trace.TraceInformation("RueckgabeXml:" + rueckgabeXml + " - ServerXml:" + serverantwortBuf);
          switch (error)
          {
            case eric_fehlercode.ERIC_OK:
            case eric_fehlercode.ERIC_GLOBAL_HINWEISE:
              return true;
            default:
              StringBuilder fehlertext = new StringBuilder();
              fehlertext.AppendLine(GetFehlertext(error, eric.HoleFehlerText(error), rueckgabeXml, serverantwortBuf));

              // Without a server answer (header or send failed) there is nothing to read.
              if (serverantwortBuf != null)
              {
                XmlSerializer xmlSer = new XmlSerializer(typeof(Dorrinex.ModelSystem.Contracts.Elster.Elster));
                var dteil = ((Dorrinex.ModelSystem.Contracts.Elster.Elster)xmlSer.Deserialize(new StringReader(serverantwortBuf))).DatenTeil;
                foreach (NutzdatenblockCType blockCtype in dteil.Nutzdatenblock)
                {
                }
              }
              fehlerList.Add(fehlertext.ToString());
              return false;
          }
        }
        finally
        {
          eric.CloseHandleToCertificate(hToken);
        }
      }
    }

    /// <summary>
    /// Returns the prepared result list from the test directory unchanged; certInfo and fehlerList
    /// are not touched.
    /// </summary>
    public string GetVMErgebnisListeVNSicht(CertInfo certInfo, IList<string> fehlerList)
    {
      var file = Path.Combine(Settings.Default.TestDir, "VMErgebnisListeVNSicht.xml");
      return File.ReadAllText(file);
    }

    #endregion Datenabholung

    private bool GetVollmachtDetails(IEnumerable<IVollmacht> rechte, CertInfo certInfo, IList<string> fehlerList)
    {
      _thd.Verfahren = "ElsterBRM";
      _thd.Datenart = "VollmachtDetails";
      _thd.DatenartVersion = _thd.Datenart + "_10";
      return VollmachtBearbeiten(rechte, recht => new VollmachtDetails(recht).XmlAsString, fehlerList, certInfo, recht => {});
    }

    public int GetCertInfoPinSupport(CertInfo certInfo)
    {
      using (EricMt eric = new EricMt(_proxyInformation))
      {
        uint hToken;
        // Opens the certificate only to read its PIN support value.
        var resultGetHandleToCertificate = eric.GetHandleToCertificate(out hToken, out var pinSupport, certInfo.PathToKeystore);
        if (resultGetHandleToCertificate != 0)
        {
          // 0 is returned both when the certificate cannot be opened and when the PIN support value
          // itself is 0.
          return 0;
        }
        return pinSupport;
      }
    }

    /// <summary>
    /// Delegates the conversion to EricMt and returns null if it throws; the exception is only
    /// traced, not rethrown.
    /// </summary>
    public string MakeBescheidStNr(string elsterSteuernummer)
    {
      string elsterBescheidStNr = null;
      Static.Trace.TraceInformation("ElsterStNr:"+ elsterSteuernummer);
        try
        {
          using (EricMt eric = new EricMt(_proxyInformation))
          {
            elsterBescheidStNr = eric.MakeBescheidStNr(elsterSteuernummer);
          }
        }
        catch (Exception e)
        {
          //Fehler in der unmanaged Dll nichts weiter machen. Es wurde aber versucht die falsche FormatID zu konvertiren. Siehe git #8683
          Static.Trace.TraceInformation("ElsterStNr:" + elsterSteuernummer +" konnte nicht konvertiert werden. Es ist ein Fehler aufgetreten");
          Static.Trace.TraceInformation(e.Message +" - " + e.StackTrace);
        }
      return elsterBescheidStNr;
    }

    #region IDispose

    public void Dispose()
    {
    }

    #endregion IDispose

    #region protected

    /// <summary>
    /// Sends one request per right over a single certificate handle. It stops at the first failed
    /// send and adds the error text, prefixed with that right's Ordnungsbegriff, to fehlerList.
    /// Rights sent before the failure have already been passed to UpdateRecht, but the failed right
    /// and all later ones are not. An empty sequence sends nothing and returns true.
    /// </summary>
    protected bool VollmachtBearbeiten(IEnumerable<IVollmacht> rechte, Func<IVollmacht, string> GetxmlAsString, IList<string> fehlerList, CertInfo certInfo, Action<IVollmacht> UpdateRecht)
    {
      var retVal = true;
      using (EricMt eric = new EricMt(_proxyInformation))
      {
        uint hToken;
        var resultGetHandleToCertificate = eric.GetHandleToCertificate(out hToken, out var pinSupport, certInfo.PathToKeystore);
        if (resultGetHandleToCertificate != 0)
        {
          fehlerList.Add(eric.HoleFehlerText(resultGetHandleToCertificate));
          return false;
        }
        var evp = CreateEricVerschluesselungsParameter(certInfo, hToken);
        foreach (var recht in rechte)
        {
          var xmlAsString = GetxmlAsString(recht);
          // The same encryption parameters, and so the same certificate handle, are reused for
          // every right.
          var resultBearbeiteVorgang = BearbeiteVorgang(eric, xmlAsString, evp, out var rueckgabeXml, out var serverantwortBuf);
          switch (resultBearbeiteVorgang)
          {
            case eric_fehlercode.ERIC_OK:
            case eric_fehlercode.ERIC_GLOBAL_HINWEISE: // z.b.: Objekt ist bereits anderen Steuerberater zugeordnet
              break;
            default:
              StringBuilder fehlertext = new StringBuilder();
              fehlertext.AppendLine("Ordnungsbegriff:" + recht.Ordnungsbegriff);
              fehlertext.AppendLine(GetFehlertext(resultBearbeiteVorgang, eric.HoleFehlerText(resultBearbeiteVorgang), rueckgabeXml, serverantwortBuf));
              fehlerList.Add(fehlertext.ToString());
              retVal = false;
              break;
          }
          if (!retVal)
          {
            break;
          }
          // Runs only after a successful send, so stored status changes match what the server
          // accepted.
          UpdateRecht(recht);
        }
        eric.CloseHandleToCertificate(hToken);
      }
      return retVal;
    }
    
    /// <summary>
    /// First builds the transfer header from _thd and the test marker, then sends the prepared
    /// handle with ERIC_SENDE. If building the header fails, both out strings are null, and
    /// GetFehlertext then leaves out those sections.
    /// </summary>
    private eric_fehlercode BearbeiteVorgang(EricMt eric, string xmlAsString, Eric_Verschluesselungs_Parameter evp,
    out string rueckgabeXml, out string serverantwortBuf)
    {
      var testkenner = GetTestkenner(_thd.Datenart);
      var resultErstelleEricVorgang = eric.CreateTH(xmlAsString, _thd.Verfahren, _thd.Datenart, _thd.Vorgang, testkenner, _thd.HerstellerId, _thd.DatenLieferant, _thd.VersionClient, _thd.PublicKey, out var eingabeHandle);
      if (resultErstelleEricVorgang != 0)
      {
        rueckgabeXml = null;
        serverantwortBuf = null;
        return resultErstelleEricVorgang;
      }
      return eric.BearbeiteVorgang(eingabeHandle, _thd.DatenartVersion, Eric_Bearbeitung_Flag.ERIC_SENDE, null, evp, out rueckgabeXml, out serverantwortBuf);

    }

    /// <summary>
    /// The PIN comes from certInfo and the handle from GetHandleToCertificate; the version field is
    /// set to the literal 3.
    /// </summary>
    private static Eric_Verschluesselungs_Parameter CreateEricVerschluesselungsParameter(CertInfo certInfo, uint hToken)
    {
      return new Eric_Verschluesselungs_Parameter()
      {
        pin = certInfo.Pin,
        version = 3,
        zertifikatHandle = hToken
      };
    }

    /// <summary>
    /// Combines error code, error text and, when they are not empty, the return XML and server
    /// answer into one block, each section starting on its own line.
    /// </summary>
    private string GetFehlertext(eric_fehlercode error, string fehlertext, string returnXml, string serverantwort)
    {
      var builder = new StringBuilder();
      builder.AppendLine($"Ergebnis:{error} - {fehlertext}");
      if (!string.IsNullOrEmpty(returnXml))
      {
        builder.AppendLine("RückgabeXml:");
        builder.AppendLine(returnXml ?? "");
      }
      if (!string.IsNullOrEmpty(serverantwort))
      {
        builder.AppendLine("Serverantwort:");
        builder.AppendLine(serverantwort ?? "");
      }
      return builder.ToString();
    }

    /// <summary>
    /// Returns null when Settings.Default.Testkenner is off, so no test marker is passed to
    /// CreateTH. When it is on, "PostfachAnfrage" gives "700000001" and an unlisted Datenart such
    /// as "VMWiderruf" falls through to "370000001".
    /// </summary>
    private string GetTestkenner(string datenart)
    {
      if (Settings.Default.Testkenner)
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
            return "370000001"; // status quo
        }
      }
      return null;
    }

    /// <summary>
    /// Finds the first element named "Nutzdaten" by local name, ignoring its namespace, and
    /// deserializes only that subtree. Returns null when there is no such element; a response that
    /// is not well-formed XML makes XElement.Parse throw.
    /// </summary>
    private NutzdatenCType_Datenabholung GetNutzdaten(string serverantwortBuf)
    {
      XmlSerializer xmlSer = new XmlSerializer(typeof(NutzdatenCType_Datenabholung));
      var nutzdaten = XElement.Parse(serverantwortBuf).Descendants().FirstOrDefault(p => p.Name.LocalName == "Nutzdaten");
      if (nutzdaten == null)
      {
        return null;
      }
      return (NutzdatenCType_Datenabholung)xmlSer.Deserialize(new StringReader(nutzdaten.ToString()));
    }

    /// <summary>
    /// The status is set before Store so that the stored record carries the new status.
    /// </summary>
    private void UpdateStatus(IVollmacht recht, AntragsStatus antragsStatus)
    {
      recht.Status = antragsStatus;
      recht.Store();
    }

    #endregion protected

    #region private

    private void LogServerantwortBuffer(Logger logger, string serverantwortBuffer)
    {
      XDocument document = XDocument.Parse(serverantwortBuffer);
      foreach (XElement xElement in document.Descendants().Where(p => p.Name.LocalName == "Datenpaket" || p.Name.LocalName == "Dateiinhalt").ToList())
        xElement.Remove();
      logger.Information($"Serverantwort:{document}");
    }

    private void LogRueckgabe(Logger logger, string xml)
    {
      logger.Information("RueckgabeXml:" + xml);
    }

    /// <summary>
    /// Error and Warning messages go only to the Serilog logger. Every other event type is written
    /// to both Static.Trace and the logger at information level.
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

    #endregion private
  }
}
