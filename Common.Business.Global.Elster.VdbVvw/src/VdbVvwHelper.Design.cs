/*
 * Provides implementations of IVdbVvwHelper and IVdbVvwRecht that keep data but do no work, plus a
 * static class holding a string extension and one trace source for the assembly.
 * VdbVvwHelperDesign holds only a Certificate property. Its lookups answer null or false, and the
 * remaining interface methods throw NotImplementedException, so any caller that reaches them fails
 * at once. VdbVvwRechtDesign is a plain property bag whose Delete, Store and Reorganize report 0
 * without touching any storage. The two classes share no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Reflection;
using RConnect.Definitions;

namespace Common.Business.Global.Elster.VdbVvw
{
    /// <summary>
    /// Internal helpers for the assembly; the class is not marked static, but both members are.
    /// </summary>
    static class Static
    {
        // Diese Extension können wir wegen https://msdn.microsoft.com/en-us/library/mt781424.aspx nicht so verwenden.
        // Urspraungsfunktion: https://stackoverflow.com/a/7209010/4712694
        internal static string TruncateLongString(this string str, int maxLength)
        {
            // Math.Min caps the length so Substring never runs past the end: "abcdef" with
            // maxLength 4 gives "abcd", and "ab" with 4 gives "ab" unchanged. A null string throws
            // NullReferenceException when Length is read, and a negative maxLength makes Substring
            // throw ArgumentOutOfRangeException.
            return str.Substring(0, Math.Min(str.Length, maxLength));
        }

        /// <summary>
        /// Created once, when the class is first used, and named after the executing assembly, so
        /// trace listeners configured under that assembly name receive its output.
        /// </summary>
        internal static TraceSource Trace = new TraceSource(Assembly.GetExecutingAssembly().GetName().Name);
    }

    #region VdbVvwHelper .... (Design)

    /// <summary>
    /// Satisfies IVdbVvwHelper without any Elster or VDB connection, so code typed against the
    /// interface can be given this class where no real transfer is wanted.
    /// </summary>
    public class VdbVvwHelperDesign : IDisposable, IVdbVvwHelper
    {
        /// <summary>
        /// Only held for callers; no method in this class reads or sets it.
        /// </summary>
        public CertInfo Certificate { get; set; }

        /// <summary>
        /// Konstruktor der VDB/VVW-Hilfsklasse.
        /// </summary>
        public VdbVvwHelperDesign()
        {
        }
        /// <summary>
        /// Destruktor
        /// </summary>
        ~VdbVvwHelperDesign()
        {}
        #region IDisposable Members
        /// <summary>
        /// Holds no resources, so disposing has nothing to release and can be called any number of
        /// times.
        /// </summary>
        public void Dispose()
        {
        }
        #endregion
        /// <summary>
        /// Every transfer, export, retrieval and document method below throws, so code that may
        /// receive this class must not invoke them.
        /// </summary>
        public int ElsterVdbVvw(int options, IEnumerable<IVdbVvwRecht> antraege, IList<string> fehlerList, string datenart)
        {
            throw new NotImplementedException();
        }
        public void SelectCert(string certGuid)
        {
            throw new NotImplementedException();
        }
        public IList<CertInfo> SelectCert(string userName, CertScope scope)
        {
            throw new NotImplementedException();
        }
        public string ExportVdb(ref IList<IVdbVvwRecht> listVdbVvwRecht, string fileName)
        {
            throw new NotImplementedException();
        }
        public int AbholungPOZ(IEnumerable<IVdbVvwRecht> antraege)
        {
            throw new NotImplementedException();
        }
        public int Beleganzeige(IEnumerable<IVdbVvwRecht> antraege, Dictionary<string, string> variablen)
        {
            throw new NotImplementedException();
        }
        public int UebertragungVdbVvwBRM(IEnumerable<IVdbVvwRecht> antraege)
        {
            throw new NotImplementedException();
        }
        public int Beleganzeige(IEnumerable<IVdbVvwRecht> antraege, int veranlagungsjahr)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Returns null for any number, tax ID or office flag, so callers have to treat a missing
        /// client as the normal result.
        /// </summary>
        public IMandant GetMandantByNr(uint mandantNr, string steuerId, bool isKanzlei)
        {
            return null;
        }
        public IMandant GetMandantBySteuerId(string steuerId, bool isKanzlei)
        {
            return null;
        }
        /// <summary>
        /// Always false, meaning no tax ID is ever matched to the given client and the client
        /// object is left unchanged.
        /// </summary>
        public bool LookupSteuerId(IMandant mandant, string steuerId)
        {
            return false;
        }
        public int AbrufRechteListe(IEnumerable<IVdbVvwRecht> antraege)
        {
            throw new NotImplementedException();
        }
        public string GetDataPath()
        {
            throw new NotImplementedException();
        }
        public string CreateOfficeManagerEintrag(string fullPathName, string mandantNr, string veranlagungsjahr, string betreff)
        {
            throw new NotImplementedException();
        }
        private string FaNummer(IVdbVvwRecht vdbVvwRecht, out string steuerNummer, out string titel, out string wer)
        {
            throw new NotImplementedException();
        }
        public IList<PersonDataViewModel> GenerateNegativListe()
        {
            throw new NotImplementedException();
        }
        public int Reorganisieren(IVdbVvwRecht vdbVvwRecht)
        {
            throw new NotImplementedException();
        }
    }
    #endregion

    #region VdbVvwRecht .... (Design)

    /// <summary>
    /// Im Klassendesigner können wir die Vererbung nicht finden. Wir machen es deshalb ohne Vererbung.
    /// </summary>
    public class VdbVvwRechtDesign : IVdbVvwRecht, IDisposable
    {
        /// <summary>
        /// nameof turns the enum member into the string "keinAbruf", so a new record starts with
        /// that kind of right rather than null.
        /// </summary>
        public VdbVvwRechtDesign()
        {
            ArtdesRechts = nameof(AntragsTyp.keinAbruf);
        }

        public string Name { get; set; }
        public string Vorname { get; set; }
        public string SteuerId { get; set; }
        public uint MandantNr { get; set; }
        public DateTime Geburtstag { get; set; }
        public AntragsStatus Status { get; set; }
        public DateTime? Antragsdatum { get; set; }
        public string ArtdesRechts { get; set; }
        public DateTime? Gueltigkeitsdauer { get; set; }
        public string Ordnungsbegriff { get; set; }
        public string Transferticket { get; set; }
        public string Fehler { get; set; }
        public string AntragsId { get; set; }
        public string Freischaltcode { get; set; }
        public string BearbeitetVon { get; set; }
        public DateTime BearbeitetAm { get; set; }
        public string CertGuid { get; set; }
        public int Aenderungstyp { get; set; }
        public string ItemId { get; set; }
        public DateTime LetzterBelegabruf { get; set; }
        public bool IsKanzlei { get; set; }
        public int OrganisationId { get; set; }
        public int AuthorisationId { get; set; }
        public string AuthorisationCompanyName { get; set; }
        public RConnect.Definitions.Enums.MandantenType AuthorisationPersonType { get; set; }
        public RConnect.Definitions.Enums.Rechtsform AuthorisationRechtsform { get; set; }
        public string AuthorisationUStId { get; set; }
        public DateTime? AuthorisationGültigVon { get; set; }
        public int AuthorisationAnnouncementId { get; set; }
        public string AuthorisationExclusion { get; set; }
        public AuthorisationTransferStatus TransferStatus { get; set; }
        public DateTime? AuthorisationTransferDate { get; set; }
        public bool AuthorisationIsSubauthorisation { get; set; }
        public bool AuthorisationIsEnforcement { get; set; }
        public bool AuthorisationIsTaxAssessment { get; set; }
        public bool AuthorisationIsDigitalNotification { get; set; }
        public bool AuthorisationIsDeletePreviousAuthorisation { get; set; }
        public bool AuthorisationIsUnlimitedDataRetrieval { get; set; }
        public DateTime? AuthorisationSignatureDate { get; set; }
        public string AuthorisationSignaturePlace { get; set; }
        public string AuthorisationOverviewTransfer_status_message { get; set; }
        public TaxReturnStatus AuthorisationOverviewPrefilled_tax_return_status { get; set; }
        public string AuthorisationOverviewPrefilled_tax_return_status_message { get; set; }
        public DateTime? AuthorisationOverviewChanged { get; set; }
        public VDBVersion VdbVersion { get; set; }
        public int TransferStatusToVdb { get; set; }
        public System.DateTime? LastSynchronisationAt { get; set; }
        public string LastSynchronisationBy { get; set; }
        public long RefMandantNr1 { get; set; }
        public long RefMandantNr2 { get; set; }
        public string AuthorisationOriginalDocumentLocation { get; set; }
        public string AuthorisationGeneratedDocumentLocation { get; set; }
        /// <summary>
        /// Starts out null; nothing in this class creates the list, so callers must allocate it
        /// before adding entries.
        /// </summary>
        public List<SteuernummerFinanzamtDaten> SteuernummerFinanzamtListe { get; set; }
        public string Titel { get; set; }

        public DateTime? AuthorisationSignatureDateAtt { get; set; }
        public string AuthorisationSignaturePlaceAtt { get; set; }
        public string WirtschaftsId { get; set; }

        /// <summary>
        /// Returns 0 without removing anything.
        /// </summary>
        public int Delete() { return 0; }

        /// <summary>
        /// Returns 0 without saving anything, so edits made to the properties exist only in this
        /// object.
        /// </summary>
        public int Store() { return 0; }

        public int Reorganize()
        {
            return 0;
        }

        /// <summary>
        /// Declared as an explicit interface member, so it can only be reached through an
        /// IDisposable reference, such as the one a using statement holds; it does nothing.
        /// </summary>
        void IDisposable.Dispose()
        {
        }
    }
    #endregion
}
