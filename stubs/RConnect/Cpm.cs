// Stand-in for the RConnect data API (outside code): the members that the CPM2 message actions
// (part 004) read: clients with their master data, staff and users, roles (Fachbereiche),
// business units and the CPM help URLs. The data comes from the same JSON file as Library.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using RConnect.Definitions.Enums;

namespace RConnect.Definitions.Enums
{
    public enum CpmHelpUrlTypes { ReadOnlyRoles, ReadWriteClientTeam }
}

namespace RConnect.Definitions
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum Implementierung { ADWIN, DORRINEX, VCARD, Implementierung_Hosted }

    /// <summary>Zeitraum einer wiederkehrenden Arbeit (Buchführung, Voranmeldung).</summary>
    public enum Periode { Keine, Monatlich, Vierteljaehrlich, Jaehrlich }

    public enum Gewinnermittlung { Bilanz, EUeR }

    public partial interface IBOLibrary
    {
        Implementierung SourceType { get; }
        string SourceName { get; }
        IMandanten GetMandanten(bool isKanzlei);
        IUser GetUser(string name);
        List<IUser> GetUsers();
        IMitarbeiter GetMitarbeiterOrAspMandantUser(uint kanzleiNr, uint mitarbeiterNr);
        List<IMitarbeiter> GetMitarbeiterListe(uint kanzleiNr);
        List<IMitarbeiter> GetAspMandantenUserListe(uint kanzleiNr);
        List<Fachbereich> GetFachbereiche();
        List<CPMBusinessUnit> GetCPMBusinessUnits();
        List<CPMBusinessUnitGroup> GetCPMBusinessUnitGroups();
    }

    public partial interface IMandant
    {
        Guid GUID { get; }
        IMandantenDaten GetMandantenInterface(IContext context = null);
    }

    public partial interface IMandanten : IEnumerable<IMandant>
    {
        int Count { get; }
    }

    /// <summary>Stammdaten eines Mandanten bzw. einer Kanzlei.</summary>
    public partial interface IMandantenDaten
    {
        bool IstNatuerlichePerson { get; }
        bool Aktiv { get; }
        string Vorname { get; }
        string Nachname { get; }
        string Firmenname { get; }
        DateTime? Geburtsdatum { get; }
        string Strasse { get; }
        string Plz { get; }
        string Ort { get; }
        string Land { get; }
        string Email { get; }
        string Telefon { get; }
        DateTime? Mandatsbeginn { get; }
        DateTime? Mandatsende { get; }
        string Beendigungsgrund { get; }
        List<Beziehung> Beziehungen { get; }
        List<Zustaendigkeit> Zustaendigkeiten { get; }
        List<Zugriffsrecht> Zugriffsliste { get; }
        List<MandantWirtschaftsjahr> Wirtschaftsjahre { get; }
        List<MandantKalenderjahr> Kalenderjahre { get; }
    }

    public partial interface IMitarbeiter
    {
        Guid GUID { get; }
        uint MitarbeiterNr { get; }
        uint KanzleiNr { get; }
        uint? NetworkmemberId { get; }
        string Kurzbezeichnung { get; }
        string Vorname { get; }
        string Nachname { get; }
        string Email { get; }
        bool IsAspMandantUser { get; }
        bool IsExtern { get; }
        bool Ausgeschieden { get; }
    }

    public partial interface IUser
    {
        string Name { get; }
        bool IsDeactivated { get; }
        IMitarbeiter GetMitarbeiter();
    }

    /// <summary>Eine Zuständigkeit (Rolle) in der Kanzlei.</summary>
    public partial class Fachbereich
    {
        public Guid GUID { get; set; }
        public string Name { get; set; }
        public string Beschreibung { get; set; }
        public bool IstHauptansprechpartner { get; set; }
    }

    public partial class CPMBusinessUnit
    {
        public Guid GUID { get; set; }
        public string Name { get; set; }
        public string Beschreibung { get; set; }
        public string Email { get; set; }
        public string Telefon { get; set; }
        public string Fax { get; set; }
        public string Strasse { get; set; }
        public string Plz { get; set; }
        public string Ort { get; set; }
        public string Land { get; set; }
    }

    public partial class CPMBusinessUnitGroup
    {
        public Guid GUID { get; set; }
        public string Name { get; set; }
        public string Beschreibung { get; set; }
        public List<Guid> BusinessUnits { get; set; } = new List<Guid>();
    }

    /// <summary>Angehöriger eines Mandanten (Art "Ehegatte" oder "Kind").</summary>
    public partial class Beziehung
    {
        public Guid GUID { get; set; }
        public string Art { get; set; }
        public string Vorname { get; set; }
        public string Nachname { get; set; }
        public DateTime? Geburtsdatum { get; set; }
    }

    /// <summary>Mitarbeiter im Mandantenteam mit seiner Zuständigkeit (Fachbereich).</summary>
    public partial class Zustaendigkeit
    {
        public Guid MitarbeiterGUID { get; set; }
        public Guid FachbereichGUID { get; set; }
    }

    public partial class Zugriffsrecht
    {
        public Guid MitarbeiterGUID { get; set; }
        public bool Zugriff { get; set; }
    }

    public partial class MandantWirtschaftsjahr
    {
        public Guid GUID { get; set; }
        public DateTime Beginn { get; set; }
        public DateTime Ende { get; set; }
        public Periode Buchfuehrung { get; set; }
        public Gewinnermittlung Gewinnermittlung { get; set; }
    }

    public partial class MandantKalenderjahr
    {
        public Guid GUID { get; set; }
        public DateTime Beginn { get; set; }
        public DateTime Ende { get; set; }
        public Periode Voranmeldung { get; set; }
    }

    public partial class MandantenDaten : IMandantenDaten
    {
        public bool IstNatuerlichePerson { get; set; }
        public bool Aktiv { get; set; } = true;
        public string Vorname { get; set; }
        public string Nachname { get; set; }
        public string Firmenname { get; set; }
        public DateTime? Geburtsdatum { get; set; }
        public string Strasse { get; set; }
        public string Plz { get; set; }
        public string Ort { get; set; }
        public string Land { get; set; }
        public string Email { get; set; }
        public string Telefon { get; set; }
        public DateTime? Mandatsbeginn { get; set; }
        public DateTime? Mandatsende { get; set; }
        public string Beendigungsgrund { get; set; }
        public List<Beziehung> Beziehungen { get; set; } = new List<Beziehung>();
        public List<Zustaendigkeit> Zustaendigkeiten { get; set; } = new List<Zustaendigkeit>();
        public List<Zugriffsrecht> Zugriffsliste { get; set; } = new List<Zugriffsrecht>();
        public List<MandantWirtschaftsjahr> Wirtschaftsjahre { get; set; } = new List<MandantWirtschaftsjahr>();
        public List<MandantKalenderjahr> Kalenderjahre { get; set; } = new List<MandantKalenderjahr>();
    }

    public partial class MitarbeiterDaten : IMitarbeiter
    {
        public Guid GUID { get; set; }
        public uint MitarbeiterNr { get; set; }
        public uint KanzleiNr { get; set; }
        public uint? NetworkmemberId { get; set; }
        public string Kurzbezeichnung { get; set; }
        public string Vorname { get; set; }
        public string Nachname { get; set; }
        public string Email { get; set; }
        public bool IsAspMandantUser { get; set; }
        public bool IsExtern { get; set; }
        public bool Ausgeschieden { get; set; }
    }

    public partial class BenutzerDaten : IUser
    {
        [JsonIgnore] internal BOLibrary Library;
        public string Name { get; set; }
        public bool IsDeactivated { get; set; }
        /// <summary>GUID des zugeordneten Mitarbeiters (leer: keiner).</summary>
        public Guid MitarbeiterGUID { get; set; }

        public IMitarbeiter GetMitarbeiter()
        {
            return Library.Data.Mitarbeiter.FirstOrDefault(m => m.GUID == MitarbeiterGUID && MitarbeiterGUID != Guid.Empty);
        }
    }

    internal sealed class MandantenListe : IMandanten
    {
        private readonly List<IMandant> _mandanten;
        internal MandantenListe(IEnumerable<IMandant> mandanten) { _mandanten = mandanten.ToList(); }
        public int Count { get { return _mandanten.Count; } }
        public IEnumerator<IMandant> GetEnumerator() { return _mandanten.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public partial class Mandant
    {
        public Guid GUID { get; set; }
        /// <summary>Stammdaten; null, wenn der Datenbestand keine führt.</summary>
        public MandantenDaten Daten { get; set; }

        public IMandantenDaten GetMandantenInterface(IContext context = null) { return Daten; }
    }

    public partial class LibraryData
    {
        public Implementierung SourceType { get; set; } = Implementierung.DORRINEX;
        public string SourceName { get; set; } = "";
        public List<MitarbeiterDaten> Mitarbeiter { get; set; } = new List<MitarbeiterDaten>();
        public List<BenutzerDaten> Benutzer { get; set; } = new List<BenutzerDaten>();
        public List<Fachbereich> Fachbereiche { get; set; } = new List<Fachbereich>();
        public List<CPMBusinessUnit> CpmBusinessUnits { get; set; } = new List<CPMBusinessUnit>();
        public List<CPMBusinessUnitGroup> CpmBusinessUnitGroups { get; set; } = new List<CPMBusinessUnitGroup>();
        public Dictionary<CpmHelpUrlTypes, string> CpmHelpUrls { get; set; } = new Dictionary<CpmHelpUrlTypes, string>();
    }

    public partial class GlobalDataFactory
    {
        public Dictionary<CpmHelpUrlTypes, string> GetCpmHelpUrls()
        {
            return new Dictionary<CpmHelpUrlTypes, string>(Library.Data.CpmHelpUrls);
        }
    }

    internal partial class BOLibrary
    {
        public Implementierung SourceType { get { return Data.SourceType; } }

        public string SourceName { get { return Data.SourceName; } }

        public IMandanten GetMandanten(bool isKanzlei)
        {
            return new MandantenListe(Data.Mandanten.Where(m => m.IsKanzlei == isKanzlei).OrderBy(m => m.MandantNr));
        }

        public IUser GetUser(string name)
        {
            return GetUsers().FirstOrDefault(u => string.Equals(u.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public List<IUser> GetUsers()
        {
            foreach (var u in Data.Benutzer)
                u.Library = this;
            return Data.Benutzer.Cast<IUser>().ToList();
        }

        public IMitarbeiter GetMitarbeiterOrAspMandantUser(uint kanzleiNr, uint mitarbeiterNr)
        {
            return Data.Mitarbeiter.FirstOrDefault(m => m.KanzleiNr == kanzleiNr && m.MitarbeiterNr == mitarbeiterNr);
        }

        public List<IMitarbeiter> GetMitarbeiterListe(uint kanzleiNr)
        {
            return Data.Mitarbeiter.Where(m => m.KanzleiNr == kanzleiNr && !m.IsAspMandantUser).Cast<IMitarbeiter>().ToList();
        }

        public List<IMitarbeiter> GetAspMandantenUserListe(uint kanzleiNr)
        {
            return Data.Mitarbeiter.Where(m => m.KanzleiNr == kanzleiNr && m.IsAspMandantUser).Cast<IMitarbeiter>().ToList();
        }

        public List<Fachbereich> GetFachbereiche() { return Data.Fachbereiche.ToList(); }

        public List<CPMBusinessUnit> GetCPMBusinessUnits() { return Data.CpmBusinessUnits.ToList(); }

        public List<CPMBusinessUnitGroup> GetCPMBusinessUnitGroups() { return Data.CpmBusinessUnitGroups.ToList(); }
    }
}
