// Stand-in for the RConnect accounting API (outside code): RConnect.Definitions.Fibu
// (accounting project, fiscal years, accounts, BWA evaluations, action journal and sync
// states) and the members of IMandant/IContext that the accounting export (008) calls.
// The data of a client's accounting lives in the data file under "Fibu" of the client:
// fiscal years with account master data and monthly balances, evaluation types (BWA
// layouts: columns and positions), evaluation circles and the sync states of the action
// journal. The library computes the BWA of a period from those balances.
using System;
using System.Collections.Generic;
using System.Linq;
using RConnect.Definitions.Fibu;

namespace RConnect.Definitions
{
    public enum ProjektSachgebiet { Buchfuehrung }

    public partial interface IProject : IDisposable { }

    public partial interface IContext
    {
        /// <summary>Releases every object handed out by the library (projects, ...).</summary>
        void ReleaseAll();
    }

    internal sealed partial class LibraryContext
    {
        public void ReleaseAll() { _library.ReleaseAll(); }
    }

    public partial interface IMandant
    {
        bool IsKanzlei();
        IProject GetProject(ProjektSachgebiet sachgebiet, int nummer);
    }

    public partial class Mandant
    {
        /// <summary>Accounting data of the client; null when it keeps no accounting.</summary>
        public FibuDaten Fibu { get; set; }

        bool IMandant.IsKanzlei() { return IsKanzlei; }

        /// <summary>Opens the project of the subject; null when the client has none.</summary>
        public IProject GetProject(ProjektSachgebiet sachgebiet, int nummer)
        {
            if (sachgebiet != ProjektSachgebiet.Buchfuehrung || Fibu == null || nummer != 0)
                return null;
            return new FibuProject(this);
        }
    }

    /// <summary>A partner (Gesellschafter) of a partnership client.</summary>
    public partial class Gesellschafter
    {
        public bool Vollhafter { get; set; }
        public uint Unterkonto { get; set; }
    }

    internal partial class BOLibrary
    {
        private readonly List<IDisposable> _offeneObjekte = new List<IDisposable>();

        internal void Oeffnen(IDisposable objekt) { _offeneObjekte.Add(objekt); }

        internal void Schliessen(IDisposable objekt) { _offeneObjekte.Remove(objekt); }

        internal void ReleaseAll()
        {
            foreach (var objekt in _offeneObjekte.ToList())
                objekt.Dispose();
            _offeneObjekte.Clear();
        }
    }
}

namespace RConnect.Definitions.Fibu
{
    #region Data (data file)

    public partial class FibuDaten
    {
        public List<WirtschaftsjahrDaten> Wirtschaftsjahre { get; set; } = new List<WirtschaftsjahrDaten>();
        public List<Auswertungsart> Auswertungsarten { get; set; } = new List<Auswertungsart>();
        public List<Auswertungskreis> Auswertungskreise { get; set; } = new List<Auswertungskreis>();
        public List<SynchronizationState> SyncStates { get; set; } = new List<SynchronizationState>();
    }

    public partial class WirtschaftsjahrDaten
    {
        public DateTime Beginn { get; set; }
        public DateTime Ende { get; set; }
        public bool DummyWj { get; set; }
        public List<KontoDaten> Konten { get; set; } = new List<KontoDaten>();
    }

    /// <summary>An account of a fiscal year with its balance per period (1..12, 13/14 closing).</summary>
    public partial class KontoDaten
    {
        public uint Konto { get; set; }
        public uint Unterkonto { get; set; }
        public string Bezeichnung { get; set; }
        public Guid? KontoGuid { get; set; }
        public List<decimal> Monatswerte { get; set; } = new List<decimal>();
    }

    public partial class Auswertungskreis
    {
        public int Nummer { get; set; }
        public Guid AuswertungskreisID { get; set; }
        public string Bezeichnung { get; set; }
    }

    public enum BwaWertArt { Monat, Kumuliert }

    public partial class BwaSpalte
    {
        public string Ueberschrift1 { get; set; }
        public string Ueberschrift2 { get; set; }
        public string Ueberschrift3 { get; set; }
        public bool Grafik { get; set; }
        public BwaWertArt WertArt { get; set; }
    }

    public enum PositionsArt { Zeile, Summe, Ueberschrift }

    /// <summary>A row of an evaluation: the sum of its accounts, or of other rows (Summe).</summary>
    public partial class BwaZeile
    {
        public int Position { get; set; }
        public PositionsArt PositionsArt { get; set; }
        public string Bezeichnung { get; set; }
        public bool BalkenGrafik { get; set; }
        public bool GrafikVZUmkehren { get; set; }
        public bool FormatBold { get; set; }
        public bool FormatShaded { get; set; }
        public bool ZeileNichtAndrucken { get; set; }
        public bool IsProzentZeile { get; set; }
        public string Kommentar { get; set; }
        public List<uint> Konten { get; set; } = new List<uint>();
        public List<int> Summe { get; set; } = new List<int>();
    }

    public partial class Auswertungsart
    {
        public string Key { get; set; }
        public string Bezeichnung { get; set; }
        public List<BwaSpalte> Spalten { get; set; } = new List<BwaSpalte>();
        public List<BwaZeile> Zeilen { get; set; } = new List<BwaZeile>();
    }

    public partial class SynchronizationState
    {
        public SynchronizationPartner Partner { get; set; }
        public ActionJournalCriteria.ObjectType Objekt { get; set; }
        public DateTime PeriodStart { get; set; }
        public DateTime PeriodEnd { get; set; }
        public DateTime TimeStamp { get; set; }
        public int TimeStampNanoSecondsPart { get; set; }
    }

    #endregion

    #region API

    public enum SynchronizationPartner { SmartConnect, SmartBox }

    public partial class ActionJournalCriteria
    {
        public enum ObjectType { Account, Posting }

        public SynchronizationPartner Partner { get; set; }
        public ObjectType Objekt { get; set; }
    }

    public partial interface IFibuActionJournalManager
    {
        /// <summary>The sync states recorded for partner and object type, oldest first.</summary>
        List<SynchronizationState> GetSynchronizationStates(ActionJournalCriteria criteria);
    }

    public partial interface IFibuProject : IProject
    {
        /// <summary>The fiscal year that holds the date; null when there is none.</summary>
        IWirtschaftsjahr GetWJ(DateTime dateInWj);
        /// <summary>All fiscal years, oldest first.</summary>
        List<IWirtschaftsjahr> GetWirtschaftsjahre();
        Auswertungskreis GetAuswertungskreis(int nummer);
        IFibuActionJournalManager GetActionJournalManager();
    }

    public partial interface IInfo : IDisposable { }

    public partial interface IWirtschaftsjahr : IDisposable
    {
        DateTime Beginn { get; }
        DateTime Ende { get; }
        bool DummyWj { get; }
        IInfo LoadInfo(BwaInfoParameter parameter);
        IKonto GetKonto(uint konto);
    }

    public partial interface IKonto : IDisposable
    {
        Guid GetCreateKontoGuid(bool create);
    }

    public class PositionsWert
    {
        public decimal Betrag { get; set; }
    }

    public partial interface IBwaPosition
    {
        int Position { get; }
        PositionsArt PositionsArt { get; }
        string Bezeichnung { get; }
        bool BalkenGrafik { get; }
        bool GrafikVZUmkehren { get; }
        bool FormatBold { get; }
        bool FormatShaded { get; }
        bool ZeileNichtAndrucken { get; }
        bool IsProzentZeile { get; }
        string Kommentar { get; }
        IEnumerable<PositionsWert> Bilanzwerte { get; }
    }

    public partial interface IBwaKonto
    {
        bool IsUnterkonto { get; }
        uint MandantNummer { get; }
        uint Konto { get; }
        uint Unterkonto { get; }
        string Bezeichnung { get; }
        IEnumerable<PositionsWert> Werte { get; }
    }

    public partial interface IBwaInfo : IInfo
    {
        Auswertungsart GetAuswertungsart(string key);
        List<IBwaPosition> GetBwaPositionen(Auswertungsart art);
        IEnumerable<IBwaKonto> GetKontenZurPosition(IBwaPosition position, Auswertungsart art);
    }

    public partial class BwaInfoParameter
    {
        public int Periode { get; set; }
        public Auswertungskreis Auswertungskreis { get; set; }
        public List<uint> KumulierungsMandanten { get; set; } = new List<uint>();
        public int BwaRahmen { get; set; }
        public int BwaDichte { get; set; }
        public int BwaSchemaEbene { get; set; }
        public string BwaZeilenschemaName { get; set; }
        public string BwaSpaltenschemaName { get; set; }
        public string Vermerk { get; set; }
        public string VermerkEnglisch { get; set; }
    }

    #endregion

    #region Implementation

    internal sealed class FibuProject : IFibuProject
    {
        internal readonly Mandant Mandant;

        internal FibuProject(Mandant mandant)
        {
            Mandant = mandant;
            mandant.Library?.Oeffnen(this);
        }

        public IWirtschaftsjahr GetWJ(DateTime dateInWj)
        {
            var daten = Mandant.Fibu.Wirtschaftsjahre.FirstOrDefault(w => w.Beginn <= dateInWj.Date && dateInWj.Date <= w.Ende);
            return daten == null ? null : new Wirtschaftsjahr(this, daten);
        }

        public List<IWirtschaftsjahr> GetWirtschaftsjahre()
        {
            return Mandant.Fibu.Wirtschaftsjahre.OrderBy(w => w.Beginn).Select(w => (IWirtschaftsjahr)new Wirtschaftsjahr(this, w)).ToList();
        }

        public Auswertungskreis GetAuswertungskreis(int nummer)
        {
            return Mandant.Fibu.Auswertungskreise.FirstOrDefault(a => a.Nummer == nummer);
        }

        public IFibuActionJournalManager GetActionJournalManager() { return new FibuActionJournalManager(Mandant.Fibu); }

        public void Dispose() { Mandant.Library?.Schliessen(this); }
    }

    internal sealed class FibuActionJournalManager : IFibuActionJournalManager
    {
        private readonly FibuDaten _fibu;
        internal FibuActionJournalManager(FibuDaten fibu) { _fibu = fibu; }

        public List<SynchronizationState> GetSynchronizationStates(ActionJournalCriteria criteria)
        {
            return _fibu.SyncStates.Where(s => s.Partner == criteria.Partner && s.Objekt == criteria.Objekt)
                .OrderBy(s => s.TimeStamp).ThenBy(s => s.TimeStampNanoSecondsPart).ToList();
        }
    }

    internal sealed class Wirtschaftsjahr : IWirtschaftsjahr
    {
        internal readonly FibuProject Project;
        internal readonly WirtschaftsjahrDaten Daten;

        internal Wirtschaftsjahr(FibuProject project, WirtschaftsjahrDaten daten) { Project = project; Daten = daten; }

        public DateTime Beginn { get { return Daten.Beginn; } }
        public DateTime Ende { get { return Daten.Ende; } }
        public bool DummyWj { get { return Daten.DummyWj; } }

        /// <summary>Number of months of the year, e.g. 12, or 6 for a short year.</summary>
        internal int Monate
        {
            get { return (Ende.Year - Beginn.Year) * 12 + Ende.Month - Beginn.Month + 1; }
        }

        public IInfo LoadInfo(BwaInfoParameter parameter)
        {
            return new BwaInfo(this, parameter);
        }

        public IKonto GetKonto(uint konto)
        {
            var daten = Daten.Konten.FirstOrDefault(k => k.Konto == konto && k.Unterkonto == 0);
            return daten == null ? null : new Konto(Project.Mandant, daten);
        }

        public void Dispose() { }
    }

    internal sealed class Konto : IKonto
    {
        private readonly Mandant _mandant;
        private readonly KontoDaten _daten;
        internal Konto(Mandant mandant, KontoDaten daten) { _mandant = mandant; _daten = daten; }

        /// <summary>The account's GUID; with create a missing one is made and saved.</summary>
        public Guid GetCreateKontoGuid(bool create)
        {
            if ((!_daten.KontoGuid.HasValue || _daten.KontoGuid == Guid.Empty) && create)
            {
                _daten.KontoGuid = Guid.NewGuid();
                _mandant.Library?.Save();
            }
            return _daten.KontoGuid ?? Guid.Empty;
        }

        public void Dispose() { }
    }

    internal sealed class BwaPosition : IBwaPosition
    {
        internal BwaZeile Zeile;
        internal List<PositionsWert> Werte;
        public int Position { get { return Zeile.Position; } }
        public PositionsArt PositionsArt { get { return Zeile.PositionsArt; } }
        public string Bezeichnung { get { return Zeile.Bezeichnung; } }
        public bool BalkenGrafik { get { return Zeile.BalkenGrafik; } }
        public bool GrafikVZUmkehren { get { return Zeile.GrafikVZUmkehren; } }
        public bool FormatBold { get { return Zeile.FormatBold; } }
        public bool FormatShaded { get { return Zeile.FormatShaded; } }
        public bool ZeileNichtAndrucken { get { return Zeile.ZeileNichtAndrucken; } }
        public bool IsProzentZeile { get { return Zeile.IsProzentZeile; } }
        public string Kommentar { get { return Zeile.Kommentar; } }
        public IEnumerable<PositionsWert> Bilanzwerte { get { return Werte; } }
    }

    internal sealed class BwaKonto : IBwaKonto
    {
        public bool IsUnterkonto { get { return Unterkonto != 0; } }
        public uint MandantNummer { get; internal set; }
        public uint Konto { get; internal set; }
        public uint Unterkonto { get; internal set; }
        public string Bezeichnung { get; internal set; }
        public IEnumerable<PositionsWert> Werte { get; internal set; }
    }

    /// <summary>
    /// The BWA of one period: per column the month value (periods past the last month of the
    /// year add the closing periods 13/14) or the sum of the periods 1..Periode.
    /// </summary>
    internal sealed class BwaInfo : IBwaInfo
    {
        private readonly Wirtschaftsjahr _wj;
        private readonly BwaInfoParameter _parameter;

        internal BwaInfo(Wirtschaftsjahr wj, BwaInfoParameter parameter) { _wj = wj; _parameter = parameter; }

        public Auswertungsart GetAuswertungsart(string key)
        {
            return _wj.Project.Mandant.Fibu.Auswertungsarten.FirstOrDefault(a => a.Key == key);
        }

        private decimal Wert(KontoDaten konto, BwaWertArt art)
        {
            int periode = _parameter.Periode;
            int von = art == BwaWertArt.Kumuliert ? 1 : Math.Min(periode, _wj.Monate);
            return konto.Monatswerte.Skip(von - 1).Take(Math.Max(0, periode - von + 1)).Sum();
        }

        private List<PositionsWert> Werte(IEnumerable<KontoDaten> konten, Auswertungsart art)
        {
            return art.Spalten.Select(s => new PositionsWert { Betrag = konten.Sum(k => Wert(k, s.WertArt)) }).ToList();
        }

        private IEnumerable<KontoDaten> Konten(BwaZeile zeile)
        {
            return _wj.Daten.Konten.Where(k => zeile.Konten.Contains(k.Konto));
        }

        public List<IBwaPosition> GetBwaPositionen(Auswertungsart art)
        {
            var positionen = new List<IBwaPosition>();
            foreach (var zeile in art.Zeilen.OrderBy(z => z.Position))
            {
                List<PositionsWert> werte;
                if (zeile.PositionsArt == PositionsArt.Summe)
                {
                    var summanden = positionen.Cast<BwaPosition>().Where(p => zeile.Summe.Contains(p.Position)).ToList();
                    werte = art.Spalten.Select((s, i) => new PositionsWert { Betrag = summanden.Sum(p => p.Werte[i].Betrag) }).ToList();
                }
                else
                {
                    werte = Werte(Konten(zeile), art);
                }
                positionen.Add(new BwaPosition { Zeile = zeile, Werte = werte });
            }
            return positionen;
        }

        public IEnumerable<IBwaKonto> GetKontenZurPosition(IBwaPosition position, Auswertungsart art)
        {
            var zeile = ((BwaPosition)position).Zeile;
            return Konten(zeile).OrderBy(k => k.Konto).ThenBy(k => k.Unterkonto).Select(k => (IBwaKonto)new BwaKonto
            {
                MandantNummer = _wj.Project.Mandant.MandantNr,
                Konto = k.Konto,
                Unterkonto = k.Unterkonto,
                Bezeichnung = k.Bezeichnung,
                Werte = Werte(new[] { k }, art)
            }).ToList();
        }

        public void Dispose() { }
    }

    #endregion
}
