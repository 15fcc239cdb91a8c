// Stand-in for the RConnect data API (outside code), ELSTER part: powers of attorney
// (IVollmacht), certificates (CertInfo), DIVA notices (DivaBescheid/DivaAnhang), the
// producer/consumer queue, the status enums, system messages and the DIVA handler that
// takes a fetched notice into the library. Everything is kept in the JSON data file of
// Library.cs. Written from the callers in parts 002, 003 and 006.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Newtonsoft.Json;

namespace RConnect.Definitions.Enums
{
    /// <summary>
    /// Art des Mandanten. Names the callers use for one kind share a value:
    /// natural person (Person, Natuerliche, Arbeitnehmer), company (Juristische, Unternehmer).
    /// </summary>
    public enum MandantenType
    {
        Person = 0,
        Natuerliche = 0,
        Arbeitnehmer = 0,
        Juristische = 1,
        Unternehmer = 1,
        FreierBerufler = 2,
        Vewaltung = 3,
        mt_Zertifikat = 4
    }
}

namespace RConnect.Definitions
{
    /// <summary>
    /// Status of a power of attorney. Names the callers use for one state share a value:
    /// submitted/open (InArbeit, Offen, asBeantragt, Antrag, Eingereicht),
    /// active (Genehmigt, Aktiv, Vertretungsmanagement), revoked (Storniert, Storno).
    /// </summary>
    public enum AntragsStatus
    {
        NichtBeantragt = 0,
        InArbeit = 1,
        Offen = 1,
        asBeantragt = 1,
        Antrag = 1,
        Eingereicht = 1,
        Genehmigt = 2,
        Aktiv = 2,
        Vertretungsmanagement = 2,
        Abgelehnt = 3,
        Begrenzt = 4,
        InPrufung = 5,
        NichtMoeglich = 6,
        AbgelehntAufgehoben = 7,
        Storniert = 8,
        Storno = 8,
        asVerfuegbar = 9,
        asManuell = 10
    }

    /// <summary>
    /// Life cycle of a DIVA notice. Names the callers use for one state share a value:
    /// found in the mailbox (RC_OK), downloaded and queued (Downloaded, Unknown, RC_BBESCHEID_ABGEHOLT),
    /// processed with payload (Success, OK_MitNutzdaten), processed without payload
    /// (CollectError, BescheidNeuPaket, OK_ohneNutzdaten); the last two are confirmed to the mailbox.
    /// </summary>
    public enum DivaBescheidReturnCode
    {
        RC_OK = 0,
        Downloaded = 1,
        Unknown = 1,
        RC_BBESCHEID_ABGEHOLT = 1,
        Success = 2,
        OK_MitNutzdaten = 2,
        CollectError = 3,
        BescheidNeuPaket = 3,
        OK_ohneNutzdaten = 3,
        SecurityError = 4
    }

    /// <summary>Scope of a certificate (ERICAPI_CERTSCOPE_*).</summary>
    public enum CertScope
    {
        ERICAPI_CERTSCOPE_NICHTQUALIFIZIERT = 0,
        ERICAPI_CERTSCOPE_QUALIFIZIERT = 1
    }

    /// <summary>Tax number of a client at one tax office.</summary>
    public partial class SteuernummerFinanzamt
    {
        public string FinanzamtsNr { get; set; }
        public string Steuernummer { get; set; }
    }

    /// <summary>A power of attorney (Vollmacht) as the ELSTER requests read it.</summary>
    public partial interface IVollmacht
    {
        AntragsStatus Status { get; set; }
        /// <summary>Writes the Vollmacht back to the library; 1 on success, -1 otherwise.</summary>
        int Store();
        string Ordnungsbegriff { get; }
        Enums.MandantenType MandantenType { get; }
        string SteuerId { get; }
        string Name { get; }
        string Vorname { get; }
        string Firmenname { get; }
        DateTime? Geburtstag { get; }
        IList<SteuernummerFinanzamt> SteuernummerFinanzamtListe();
        bool UntervollmachtenMoeglich { get; }
        bool EntgegennahmeMahnungen { get; }
        bool EntgegennahmeSteuerbescheide { get; }
        bool ErloeschenVollmacht { get; }
        bool AbrufbefugnisNichtErteilt { get; }
        bool UnbeschraenkteAbrufbefugnis { get; }
        bool DivaTeilnahme { get; }
        /// <summary>Comma list of excluded tax kinds / procedures.</summary>
        string Ausschluss { get; }
        DateTime? GueltigVon { get; }
        DateTime? Gueltigkeitsdauer { get; }
        string AntragsId { get; }
        string Freischaltcode { get; }
    }

    /// <summary>Holds Vollmachten (type only for the callers).</summary>
    public partial interface IVollmachtContainer
    {
    }

    /// <summary>A Vollmacht record of the library's data file.</summary>
    public partial class Vollmacht : IVollmacht
    {
        public int Id { get; set; }
        public uint MandantNr { get; set; }
        public bool IsKanzlei { get; set; }
        public AntragsStatus Status { get; set; }
        public string Ordnungsbegriff { get; set; }
        public Enums.MandantenType MandantenType { get; set; }
        public string SteuerId { get; set; }
        public string Name { get; set; }
        public string Vorname { get; set; }
        public string Firmenname { get; set; }
        public DateTime? Geburtstag { get; set; }
        public List<SteuernummerFinanzamt> Steuernummern { get; set; } = new List<SteuernummerFinanzamt>();
        public bool UntervollmachtenMoeglich { get; set; }
        public bool EntgegennahmeMahnungen { get; set; }
        public bool EntgegennahmeSteuerbescheide { get; set; }
        public bool ErloeschenVollmacht { get; set; }
        public bool AbrufbefugnisNichtErteilt { get; set; }
        public bool UnbeschraenkteAbrufbefugnis { get; set; }
        public bool DivaTeilnahme { get; set; }
        public string Ausschluss { get; set; }
        public DateTime? GueltigVon { get; set; }
        public DateTime? Gueltigkeitsdauer { get; set; }
        public string AntragsId { get; set; }
        public string Freischaltcode { get; set; }

        public IList<SteuernummerFinanzamt> SteuernummerFinanzamtListe() { return Steuernummern; }

        /// <summary>Inserts or replaces this record (by Id) in the data file.</summary>
        public int Store()
        {
            try
            {
                using (var library = (BOLibrary)ResourceConnection.ConnectToLibrary(OpenMode.MODE_WRITE))
                {
                    library.StoreVollmacht(this);
                }
                return 1;
            }
            catch (IOException)
            {
                return -1;
            }
        }
    }

    /// <summary>A certificate / keystore the ELSTER calls sign with.</summary>
    public partial class CertInfo : IDisposable
    {
        public CertInfo() { }

        public CertInfo(string pathToKeystore, string pin, string owner)
        {
            PathToKeystore = pathToKeystore;
            Pin = pin;
            Owner = owner;
        }

        public string Owner { get; set; }
        public string PathToKeystore { get; set; }
        public string Pin { get; set; }
        /// <summary>Download certificate (Abholzertifikat), set after the mailbox query.</summary>
        public string PublicKey { get; set; }
        public string PinStoragefile { get; set; }
        public CertScope Scope { get; set; }

        /// <summary>Forgets the PIN.</summary>
        public void Dispose() { Pin = null; }
    }

    /// <summary>A notice (Bescheid) of the DIVA mailbox.</summary>
    public partial class DivaBescheid
    {
        public string Bereitstellungsticket { get; set; }
        public string IdAbholung { get; set; }
        public string Steuerart { get; set; }
        public DivaBescheidReturnCode ReturnCode { get; set; }
        public Dictionary<string, string> MetaInformationen { get; set; } = new Dictionary<string, string>();
        public List<DivaAnhang> Anhaenge { get; set; } = new List<DivaAnhang>();
    }

    /// <summary>An attachment of a notice.</summary>
    public partial class DivaAnhang
    {
        public string DateiBezeichnung { get; set; }
        /// <summary>File type, e.g. "pdf" or "application/pdf".</summary>
        public string Dateityp { get; set; }
        public byte[] Dateiinhalt { get; set; }
        public Dictionary<string, string> MetaInformationen { get; set; } = new Dictionary<string, string>();

        /// <summary>DateiBezeichnung with the extension of Dateityp unless it has one; null without a name.</summary>
        [JsonIgnore]
        public string DateinameMitErweiterung
        {
            get
            {
                if (string.IsNullOrEmpty(DateiBezeichnung))
                    return null;
                if (Path.HasExtension(DateiBezeichnung) || string.IsNullOrEmpty(Dateityp))
                    return DateiBezeichnung;
                var typ = Dateityp.Substring(Dateityp.LastIndexOf('/') + 1).ToLowerInvariant();
                return DateiBezeichnung + "." + typ;
            }
        }
    }

    /// <summary>
    /// Blocking queue between one producer and one consumer. ConsumeItem waits until an item
    /// (which may be null, the callers' end marker) is there.
    /// </summary>
    public partial class SimpleProducerConsumerQueue<T>
    {
        private readonly Queue<T> _queue = new Queue<T>();
        private readonly object _sync = new object();

        public void ProduceItem(T item)
        {
            lock (_sync)
            {
                _queue.Enqueue(item);
                Monitor.Pulse(_sync);
            }
        }

        public T ConsumeItem()
        {
            lock (_sync)
            {
                while (_queue.Count == 0)
                    Monitor.Wait(_sync);
                return _queue.Dequeue();
            }
        }
    }

    /// <summary>The library's system messages.</summary>
    public partial interface ISystemMessages
    {
        /// <summary>The messages since the last call (they are handed out once).</summary>
        IList<string> GetMessageList();
    }

    /// <summary>Takes fetched notices into the library.</summary>
    public partial interface IDivaHandler : IDisposable
    {
        void BescheidVerarbeiten(DivaBescheid bescheid);
    }

    public partial interface IBOLibrary
    {
        ISystemMessages GetSystemMessages();
        /// <summary>The Vollmachten of the data file (a copy of the list).</summary>
        IList<Vollmacht> GetVollmachten();
        /// <summary>Removes a Vollmacht by Id and saves; false when there is none.</summary>
        bool DeleteVollmacht(int id);
        /// <summary>The certificates (keystores) known to the library.</summary>
        IList<CertInfo> GetZertifikate();
    }

    public partial class LibraryData
    {
        public List<Vollmacht> Vollmachten { get; set; } = new List<Vollmacht>();
        public List<CertInfo> Zertifikate { get; set; } = new List<CertInfo>();
        public List<DivaBescheid> DivaBescheide { get; set; } = new List<DivaBescheid>();
        public List<string> SystemMessages { get; set; } = new List<string>();
    }

    public partial class Mandant
    {
        public string SteuerId { get; set; }
        public List<SteuernummerFinanzamt> Steuernummern { get; set; } = new List<SteuernummerFinanzamt>();
    }

    public partial class GlobalDataFactory
    {
        public IDivaHandler GetDivaHandler() { return new DivaHandler(Library); }
    }

    internal partial class BOLibrary
    {
        public ISystemMessages GetSystemMessages() { return new SystemMessages(this); }

        public IList<Vollmacht> GetVollmachten() { return Data.Vollmachten.ToList(); }

        public bool DeleteVollmacht(int id)
        {
            if (Data.Vollmachten.RemoveAll(v => v.Id == id) == 0)
                return false;
            Save();
            return true;
        }

        public IList<CertInfo> GetZertifikate() { return Data.Zertifikate.ToList(); }

        /// <summary>Inserts or replaces a Vollmacht by Id (a new one gets the next Id) and saves.</summary>
        internal void StoreVollmacht(Vollmacht vollmacht)
        {
            if (vollmacht.Id == 0)
                vollmacht.Id = Data.Vollmachten.Count == 0 ? 1 : Data.Vollmachten.Max(v => v.Id) + 1;
            var index = Data.Vollmachten.FindIndex(v => v.Id == vollmacht.Id);
            if (index >= 0)
                Data.Vollmachten[index] = vollmacht;
            else
                Data.Vollmachten.Add(vollmacht);
            Save();
        }
    }

    internal sealed class SystemMessages : ISystemMessages
    {
        private readonly BOLibrary _library;
        internal SystemMessages(BOLibrary library) { _library = library; }

        public IList<string> GetMessageList()
        {
            var list = _library.Data.SystemMessages.ToList();
            if (list.Count > 0)
            {
                _library.Data.SystemMessages.Clear();
                _library.Save();
            }
            return list;
        }
    }

    /// <summary>
    /// Stores a notice in the library (a notice with the same IdAbholung is replaced) and marks it
    /// processed: Success when every attachment has content, otherwise CollectError. Writes a
    /// system message for it.
    /// </summary>
    internal sealed class DivaHandler : IDivaHandler
    {
        private readonly BOLibrary _library;
        internal DivaHandler(BOLibrary library) { _library = library; }

        public void BescheidVerarbeiten(DivaBescheid bescheid)
        {
            if (bescheid == null)
                throw new ArgumentNullException(nameof(bescheid));
            bool vollstaendig = bescheid.Anhaenge != null && bescheid.Anhaenge.Count > 0
                && bescheid.Anhaenge.All(a => a.Dateiinhalt != null && a.Dateiinhalt.Length > 0);
            bescheid.ReturnCode = vollstaendig ? DivaBescheidReturnCode.Success : DivaBescheidReturnCode.CollectError;

            var index = _library.Data.DivaBescheide.FindIndex(b => b.IdAbholung == bescheid.IdAbholung);
            if (index >= 0)
                _library.Data.DivaBescheide[index] = bescheid;
            else
                _library.Data.DivaBescheide.Add(bescheid);
            _library.Data.SystemMessages.Add(string.Format("Bescheid {0} ({1}) übernommen: {2} Anhang/Anhänge{3}",
                bescheid.Steuerart, bescheid.IdAbholung, bescheid.Anhaenge?.Count ?? 0, vollstaendig ? "" : ", unvollständig"));
            _library.Save();
        }

        public void Dispose() { }
    }
}

namespace RConnect.Definitions
{
    /// <summary>A client (person or company) offered for new Vollmachten.</summary>
    public partial class PersonDataViewModel
    {
        public uint MandantNr { get; set; }
        public bool IsKanzlei { get; set; }
        public Enums.MandantenType MandantenType { get; set; }
        public string Name { get; set; }
        public string Vorname { get; set; }
        public string Firmenname { get; set; }
        public string SteuerId { get; set; }
        public DateTime? Geburtstag { get; set; }
    }
}
