// Stand-in for the ERiC wrapper Dorrinex.Business.Global.EricMtApiWrapper (outside code) over the
// ELSTER ERiC library: certificate handles on keystore files, the transfer header, sending a
// Vorgang to the tax authority's server (ElsterServer, a local mailbox folder), the download
// certificate, decoding of downloaded data and the tax number in notice format.
// Written from the callers in part 006.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace Dorrinex.Business.Global.EricMtApiWrapper
{
    /// <summary>ERiC return codes.</summary>
    public enum eric_fehlercode
    {
        ERIC_OK = 0,
        ERIC_GLOBAL_UNKNOWN = 610001001,
        ERIC_GLOBAL_PRUEF_FEHLER = 610001002,
        ERIC_GLOBAL_HINWEISE = 610001003,
        ERIC_GLOBAL_NULL_PARAMETER = 610001013,
        ERIC_GLOBAL_UNGUELTIGER_PARAMETER = 610001034,
        ERIC_GLOBAL_DATENARTVERSION_UNBEKANNT = 610001040,
        ERIC_IO_PARSE_FEHLER = 610201200,
        ERIC_TRANSFER_ERR_CONNECTSERVER = 610101200,
        ERIC_TRANSFER_ERR_XML_THEADER = 610101251,
        ERIC_CRYPT_E_INVALID_HANDLE = 610201101,
        ERIC_CRYPT_E_PSE_PATH = 610201016,
        ERIC_CRYPT_E_DECODE = 610201120
    }

    /// <summary>Proxy settings for the connection to ELSTER (not used by the local server).</summary>
    public partial class ProxyInformation
    {
    }

    /// <summary>Values of an ELSTER transfer header.</summary>
    public partial class TransferHeaderData
    {
        public string Verfahren { get; set; }
        public string Datenart { get; set; }
        public string DatenartVersion { get; set; }
        public string Vorgang { get; set; }
        public string Testmerker { get; set; }
        public string HerstellerId { get; set; }
        public string DatenLieferant { get; set; }
        public string VersionClient { get; set; }
        public string PublicKey { get; set; }
    }

    public static partial class ElsterFormatHelper
    {
        /// <summary>A value as ELSTER takes it: trimmed, no control characters, at most maxLen characters.</summary>
        public static string ElsterValue(string value, int maxLen)
        {
            if (value == null)
                return string.Empty;
            var s = new string(value.Where(c => !char.IsControl(c)).ToArray()).Trim();
            return s.Length > maxLen ? s.Substring(0, maxLen) : s;
        }
    }

    /// <summary>The process-wide ERiC instance: log folder and open certificate handles.</summary>
    public sealed partial class EricInstanceManager
    {
        public static EricInstanceManager Instance { get; } = new EricInstanceManager();

        private readonly Dictionary<uint, string> _handles = new Dictionary<uint, string>();
        private uint _nextHandle = 1;

        public string LogDir { get; private set; }

        public void SetLogDir(string logDir) { LogDir = logDir; }

        internal uint OpenHandle(string keystore)
        {
            lock (_handles)
            {
                var handle = _nextHandle++;
                _handles[handle] = keystore;
                return handle;
            }
        }

        internal bool CloseHandle(uint handle)
        {
            lock (_handles)
                return _handles.Remove(handle);
        }

        /// <summary>The keystore of an open handle, or null.</summary>
        internal string Keystore(uint handle)
        {
            lock (_handles)
                return _handles.TryGetValue(handle, out var keystore) ? keystore : null;
        }

        internal void Log(string text)
        {
            if (string.IsNullOrEmpty(LogDir))
                return;
            try
            {
                Directory.CreateDirectory(LogDir);
                File.AppendAllText(Path.Combine(LogDir, "eric.log"), $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {text}{Environment.NewLine}");
            }
            catch (IOException)
            {
            }
        }
    }

    public partial class EricMt : IDisposable
    {
        public enum Eric_Bearbeitung_Flag
        {
            ERIC_VALIDIERE = 2,
            ERIC_SENDE = 4,
            ERIC_DRUCKE = 32,
            ERIC_PRUEFE_HINWEISE = 128
        }

        /// <summary>Encryption parameters (eric_verschluesselungs_parameter_t).</summary>
        public class Eric_Verschluesselungs_Parameter
        {
            public uint version;
            public uint zertifikatHandle;
            public string pin;
        }

        /// <summary>Print parameters (not used: nothing is printed).</summary>
        public class Eric_Druck_Parameter
        {
        }

        internal const string ElsterNs = "http://www.elster.de/elsterxml/schema/v11";

        private readonly ProxyInformation _proxy;

        public EricMt(ProxyInformation proxyInformation) { _proxy = proxyInformation; }

        public void Dispose() { }

        /// <summary>Opens a handle on a keystore file; iInfoPinSupport is 1 (PIN supported) for a keystore file.</summary>
        public eric_fehlercode GetHandleToCertificate(out uint hToken, out int iInfoPinSupport, string pathToKeystore)
        {
            hToken = 0;
            iInfoPinSupport = 0;
            if (string.IsNullOrEmpty(pathToKeystore))
                return eric_fehlercode.ERIC_GLOBAL_NULL_PARAMETER;
            if (!File.Exists(pathToKeystore))
                return eric_fehlercode.ERIC_CRYPT_E_PSE_PATH;
            hToken = EricInstanceManager.Instance.OpenHandle(pathToKeystore);
            iInfoPinSupport = 1;
            return eric_fehlercode.ERIC_OK;
        }

        public eric_fehlercode CloseHandleToCertificate(uint hToken)
        {
            return EricInstanceManager.Instance.CloseHandle(hToken) ? eric_fehlercode.ERIC_OK : eric_fehlercode.ERIC_CRYPT_E_INVALID_HANDLE;
        }

        public string HoleFehlerText(eric_fehlercode fehlerkode)
        {
            switch (fehlerkode)
            {
                case eric_fehlercode.ERIC_OK: return "Verarbeitung fehlerfrei.";
                case eric_fehlercode.ERIC_GLOBAL_PRUEF_FEHLER: return "Der Datensatz enthält Fehler (Plausibilitätsprüfung).";
                case eric_fehlercode.ERIC_GLOBAL_HINWEISE: return "Der Datensatz enthält Hinweise.";
                case eric_fehlercode.ERIC_GLOBAL_NULL_PARAMETER: return "Ein Parameter darf nicht leer sein.";
                case eric_fehlercode.ERIC_GLOBAL_UNGUELTIGER_PARAMETER: return "Ein Parameter ist ungültig.";
                case eric_fehlercode.ERIC_GLOBAL_DATENARTVERSION_UNBEKANNT: return "Die Datenartversion passt nicht zu den Daten.";
                case eric_fehlercode.ERIC_IO_PARSE_FEHLER: return "Die Daten sind kein wohlgeformtes XML.";
                case eric_fehlercode.ERIC_TRANSFER_ERR_CONNECTSERVER: return "Keine Verbindung zum ELSTER-Server.";
                case eric_fehlercode.ERIC_TRANSFER_ERR_XML_THEADER: return "Der TransferHeader fehlt oder ist fehlerhaft.";
                case eric_fehlercode.ERIC_CRYPT_E_INVALID_HANDLE: return "Das Zertifikat-Handle ist ungültig.";
                case eric_fehlercode.ERIC_CRYPT_E_PSE_PATH: return "Der Pfad zum Sicherheitstoken (Keystore) ist ungültig.";
                case eric_fehlercode.ERIC_CRYPT_E_DECODE: return "Die Daten konnten nicht entschlüsselt werden.";
                default: return "Unbekannter Fehler " + (int)fehlerkode + ".";
            }
        }

        /// <summary>
        /// Puts a TransferHeader built from the arguments in front of the DatenTeil of the given
        /// Elster document. The data must be well-formed XML with the root Elster.
        /// </summary>
        public eric_fehlercode CreateTH(string xml, string verfahren, string datenart, string vorgang, string testmerker,
            string herstellerId, string datenLieferant, string versionClient, string publicKey, out string th)
        {
            th = null;
            if (xml == null || string.IsNullOrEmpty(verfahren) || string.IsNullOrEmpty(datenart) || string.IsNullOrEmpty(vorgang))
                return eric_fehlercode.ERIC_GLOBAL_NULL_PARAMETER;
            XDocument doc;
            try
            {
                doc = XDocument.Parse(xml);
            }
            catch (XmlException)
            {
                return eric_fehlercode.ERIC_IO_PARSE_FEHLER;
            }
            XNamespace ns = ElsterNs;
            if (doc.Root.Name != ns + "Elster")
                return eric_fehlercode.ERIC_IO_PARSE_FEHLER;
            doc.Root.Element(ns + "TransferHeader")?.Remove();
            doc.Root.AddFirst(new XElement(ns + "TransferHeader", new XAttribute("version", "11"),
                new XElement(ns + "Verfahren", verfahren),
                new XElement(ns + "DatenArt", datenart),
                new XElement(ns + "Vorgang", vorgang),
                string.IsNullOrEmpty(testmerker) ? null : new XElement(ns + "Testmerker", testmerker),
                new XElement(ns + "HerstellerID", herstellerId),
                new XElement(ns + "DatenLieferant", datenLieferant),
                new XElement(ns + "Datei",
                    new XElement(ns + "Verschluesselung", "CMSEncryptedData"),
                    new XElement(ns + "Kompression", "GZIP"),
                    string.IsNullOrEmpty(publicKey) ? null : new XElement(ns + "TransportSchluessel", publicKey)),
                string.IsNullOrEmpty(versionClient) ? null : new XElement(ns + "VersionClient", versionClient)));
            th = doc.ToString();
            return eric_fehlercode.ERIC_OK;
        }

        /// <summary>
        /// Checks the data (well-formed Elster XML with TransferHeader, Datenart and version as
        /// given by datenartVersion, an open certificate handle) and, with ERIC_SENDE, sends it to
        /// the server, whose answer comes back in serverantwortXml.
        /// </summary>
        public eric_fehlercode BearbeiteVorgang(string daten, string datenartVersion, Eric_Bearbeitung_Flag flags,
            Eric_Druck_Parameter druckParameter, Eric_Verschluesselungs_Parameter evp, out string rueckgabeXml, out string serverantwortXml)
        {
            serverantwortXml = null;
            var result = Pruefe(daten, datenartVersion, evp, out var doc, out var fehler);
            if (result != eric_fehlercode.ERIC_OK)
            {
                rueckgabeXml = Rueckgabe(fehler);
                EricInstanceManager.Instance.Log($"BearbeiteVorgang {datenartVersion}: {result} {fehler}");
                return result;
            }
            if ((flags & Eric_Bearbeitung_Flag.ERIC_SENDE) == 0)
            {
                rueckgabeXml = Rueckgabe(null);
                return eric_fehlercode.ERIC_OK;
            }
            result = ElsterServer.Bearbeite(doc, EricInstanceManager.Instance.Keystore(evp.zertifikatHandle), out serverantwortXml, out fehler);
            rueckgabeXml = Rueckgabe(fehler);
            EricInstanceManager.Instance.Log($"BearbeiteVorgang {datenartVersion}: {result} {fehler}");
            return result;
        }

        /// <summary>
        /// Only the structure is checked here: the Elster root, the TransferHeader with DatenArt,
        /// the name and version of the Nutzdaten, and an open handle. ERiC also checks the data
        /// against its schemas and plausibility rules, so data that passes this stub can still be
        /// rejected by the library.
        /// </summary>
        private static eric_fehlercode Pruefe(string daten, string datenartVersion, Eric_Verschluesselungs_Parameter evp, out XDocument doc, out string fehler)
        {
            doc = null;
            fehler = null;
            if (daten == null || string.IsNullOrEmpty(datenartVersion) || evp == null)
                return eric_fehlercode.ERIC_GLOBAL_NULL_PARAMETER;
            try
            {
                doc = XDocument.Parse(daten);
            }
            catch (XmlException ex)
            {
                fehler = ex.Message;
                return eric_fehlercode.ERIC_IO_PARSE_FEHLER;
            }
            XNamespace ns = ElsterNs;
            var th = doc.Root.Element(ns + "TransferHeader");
            if (doc.Root.Name != ns + "Elster" || th == null || th.Element(ns + "DatenArt") == null)
            {
                fehler = "Elster/TransferHeader/DatenArt fehlt.";
                return eric_fehlercode.ERIC_TRANSFER_ERR_XML_THEADER;
            }
            var datenart = (string)th.Element(ns + "DatenArt");
            var trenner = datenartVersion.LastIndexOf('_');
            if (trenner < 0 || datenartVersion.Substring(0, trenner) != datenart)
            {
                fehler = $"Datenart '{datenart}' passt nicht zur Datenartversion '{datenartVersion}'.";
                return eric_fehlercode.ERIC_GLOBAL_DATENARTVERSION_UNBEKANNT;
            }
            var version = datenartVersion.Substring(trenner + 1);
            var nutzdaten = doc.Root.Descendants(ns + "Nutzdaten").ToList();
            if (nutzdaten.Count == 0 || nutzdaten.Any(n => !n.Elements().Any()))
            {
                fehler = "DatenTeil/Nutzdatenblock/Nutzdaten fehlt oder ist leer.";
                return eric_fehlercode.ERIC_GLOBAL_PRUEF_FEHLER;
            }
            foreach (var n in nutzdaten)
            {
                // Die Nutzdaten tragen die Datenart (bei der Datenabholung deren Unterelement) und die Version.
                var wurzel = n.Elements().First();
                var inhalt = wurzel.Name.LocalName == "Datenabholung" ? wurzel.Elements().FirstOrDefault() : wurzel;
                if (inhalt == null || inhalt.Name.LocalName != datenart || (string)wurzel.Attribute("version") != version)
                {
                    fehler = $"Die Nutzdaten ({wurzel.Name.LocalName}, Version {(string)wurzel.Attribute("version")}) entsprechen nicht der Datenart {datenartVersion}.";
                    return eric_fehlercode.ERIC_GLOBAL_PRUEF_FEHLER;
                }
            }
            // The handle only has to be open; evp.pin is never compared with anything here, while
            // ERiC needs the correct keystore PIN to use the certificate and fails on a wrong one.
            if (EricInstanceManager.Instance.Keystore(evp.zertifikatHandle) == null)
            {
                fehler = "Zertifikat-Handle " + evp.zertifikatHandle + " ist nicht geöffnet.";
                return eric_fehlercode.ERIC_CRYPT_E_INVALID_HANDLE;
            }
            return eric_fehlercode.ERIC_OK;
        }

        private static string Rueckgabe(string fehler)
        {
            XNamespace ns = "http://www.elster.de/EricXML/1.1/EricBearbeiteVorgang";
            return new XElement(ns + "EricBearbeiteVorgang",
                fehler == null
                    ? new XElement(ns + "Erfolg", new XElement(ns + "Telenummer", "0"))
                    : new XElement(ns + "FehlerRegelpruefung", new XElement(ns + "Text", fehler))).ToString();
        }

        /// <summary>The download certificate (Abholzertifikat) of the keystore behind the handle, base64.</summary>
        public eric_fehlercode GetPublicKey(ref string pubKeyBase64, Eric_Verschluesselungs_Parameter evp)
        {
            var keystore = evp == null ? null : EricInstanceManager.Instance.Keystore(evp.zertifikatHandle);
            if (keystore == null)
                return eric_fehlercode.ERIC_CRYPT_E_INVALID_HANDLE;
            pubKeyBase64 = Abholzertifikat(keystore);
            return eric_fehlercode.ERIC_OK;
        }

        /// <summary>Decrypts data that the server encrypted for the download certificate of the keystore behind hToken.</summary>
        public eric_fehlercode DekodiereDaten(uint hToken, string pin, string base64, ref byte[] output)
        {
            // The pin argument is ignored in this stub, unlike ERiC, which needs the keystore PIN
            // to open the certificate before it can decrypt.
            var keystore = EricInstanceManager.Instance.Keystore(hToken);
            if (keystore == null)
                return eric_fehlercode.ERIC_CRYPT_E_INVALID_HANDLE;
            if (base64 == null)
                return eric_fehlercode.ERIC_GLOBAL_NULL_PARAMETER;
            try
            {
                output = Verschluesselung.Entschluessele(Convert.FromBase64String(base64), Abholzertifikat(keystore));
                return eric_fehlercode.ERIC_OK;
            }
            catch (Exception ex) when (ex is FormatException || ex is CryptographicException)
            {
                return eric_fehlercode.ERIC_CRYPT_E_DECODE;
            }
        }

        /// <summary>
        /// This stub returns a base64 SHA-256 hash of the whole keystore file, not the
        /// certificate's public key that ERiC reads from the keystore. Two keystore files with
        /// equal bytes therefore give the same value here.
        /// </summary>
        internal static string Abholzertifikat(string keystore)
        {
            using (var sha = SHA256.Create())
                return Convert.ToBase64String(sha.ComputeHash(File.ReadAllBytes(keystore)));
        }

        /// <summary>
        /// The 13-digit ELSTER tax number in the notice format of its Land (e.g. "9198012345678"
        /// gives "198/123/45678"). Throws ArgumentException on a number that is not 13 digits.
        /// </summary>
        public string MakeBescheidStNr(string elsterSteuernummer)
        {
            if (elsterSteuernummer == null || elsterSteuernummer.Length != 13 || !elsterSteuernummer.All(char.IsDigit))
                throw new ArgumentException($"'{elsterSteuernummer}' ist keine 13-stellige ELSTER-Steuernummer.");
            var s = elsterSteuernummer;
            string ff = s.Substring(2, 2), bbb = s.Substring(5, 3), rest = s.Substring(8);
            switch (s[0] == '5' || s[0] == '9' ? s.Substring(0, 1) : s.Substring(0, 2))
            {
                case "5": return $"{s.Substring(1, 3)}/{s.Substring(5, 4)}/{s.Substring(9)}";   // NW
                case "9": return $"{s.Substring(1, 3)}/{bbb}/{rest}";                             // BY
                case "28": return $"{ff}{bbb}/{rest}";                                             // BW
                case "24": case "21": return $"{ff} {bbb} {rest}";                                 // HB, SH
                case "26": return $"0{ff} {bbb} {rest}";                                           // HE
                case "27": return $"{ff}/{bbb}/{rest.Substring(0, 4)}/{rest.Substring(4)}";        // RP
                case "30": case "40": case "10": return $"0{ff}/{bbb}/{rest}";                     // BB, MV, SL
                case "32": return $"2{ff}/{bbb}/{rest}";                                           // SN
                case "31": case "41": return $"1{ff}/{bbb}/{rest}";                                // ST, TH
                default: return $"{ff}/{bbb}/{rest}";                                              // BE, HH, NI
            }
        }
    }

    /// <summary>AES encryption for a download certificate (stand-in for the CMS encryption).</summary>
    internal static class Verschluesselung
    {
        private static Aes Aes(string abholzertifikat)
        {
            var aes = System.Security.Cryptography.Aes.Create();
            using (var sha = SHA256.Create())
                aes.Key = sha.ComputeHash(Encoding.ASCII.GetBytes(abholzertifikat));
            aes.IV = new byte[16];
            return aes;
        }

        internal static byte[] Verschluessele(byte[] daten, string abholzertifikat)
        {
            using (var aes = Aes(abholzertifikat))
            using (var enc = aes.CreateEncryptor())
                return enc.TransformFinalBlock(daten, 0, daten.Length);
        }

        internal static byte[] Entschluessele(byte[] daten, string abholzertifikat)
        {
            using (var aes = Aes(abholzertifikat))
            using (var dec = aes.CreateDecryptor())
                return dec.TransformFinalBlock(daten, 0, daten.Length);
        }
    }
}
