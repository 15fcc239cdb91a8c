// Stand-in for the OTTO wrapper Dorrinex.Business.Global.OttoApi (outside code) over the ELSTER
// OTTO library: fetches an attachment by its reference id from the tax authority's server (the
// local mailbox folder of ElsterServer), encrypted for the download certificate when one is given.
using System;
using System.IO;
using System.Linq;
using Dorrinex.Business.Global.EricMtApiWrapper;

namespace Dorrinex.Business.Global.OttoApi
{
    public partial class OttoHelper : IDisposable
    {
        public const int OTTO_OK = 0;
        public const int OTTO_ZERTIFIKAT_FEHLT = 610701001;
        public const int OTTO_TRANSFER_VERBINDUNG = 610701002;
        public const int OTTO_OBJEKT_UNBEKANNT = 610701003;

        private readonly ProxyInformation _proxy;
        private string _keystore;

        public OttoHelper(ProxyInformation proxyInformation) { _proxy = proxyInformation; }

        /// <summary>Sets the certificate for the download; the keystore file must exist.</summary>
        public int SetZertifikat(string pathToKeystore, string pin)
        {
            if (string.IsNullOrEmpty(pathToKeystore) || !File.Exists(pathToKeystore))
                return OTTO_ZERTIFIKAT_FEHLT;
            _keystore = pathToKeystore;
            return OTTO_OK;
        }

        /// <summary>
        /// Fetches the object stored under objektId. With an Abholzertifikat the data comes
        /// encrypted for it (ERiC DekodiereDaten decrypts it).
        /// </summary>
        public int EmpfangenRaw(string objektId, string dateityp, string abholzertifikat, ref byte[] data)
        {
            if (_keystore == null)
                return OTTO_ZERTIFIKAT_FEHLT;
            var postfach = ElsterServer.Postfach;
            if (postfach == null)
                return OTTO_TRANSFER_VERBINDUNG;
            var eintrag = ElsterServer.Bereitstellungen(postfach)
                .SelectMany(b => b.Bereitstellung.Elements().Where(e => e.Name.LocalName == "Anhang" || e.Name.LocalName == "Datenpaket"))
                .FirstOrDefault(e => (string)e.Attribute("referenzId") == objektId);
            var datei = eintrag == null ? null : Path.Combine(postfach, (string)eintrag.Attribute("datei") ?? "");
            if (datei == null || !File.Exists(datei))
                return OTTO_OBJEKT_UNBEKANNT;
            var inhalt = File.ReadAllBytes(datei);
            data = string.IsNullOrEmpty(abholzertifikat) ? inhalt : Verschluesselung.Verschluessele(inhalt, abholzertifikat);
            return OTTO_OK;
        }

        public void Dispose() { _keystore = null; }
    }
}
