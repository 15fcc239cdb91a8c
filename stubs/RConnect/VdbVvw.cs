// Stand-in for the RConnect data API (outside code), power-of-attorney manager (VVW) part:
// the VDB/VVW right records (IVdbVvwRecht) kept in the JSON data file of Library.cs, their status
// enums, the tax-number rows of a record and the client/firm key of the pickers.
// Written from the callers in parts 002 and 003.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace RConnect.Definitions.Enums
{
    /// <summary>Rechtsform eines Unternehmens.</summary>
    public enum Rechtsform
    {
        Unbekannt = 0,
        Einzelunternehmen,
        GbR,
        KG,
        OHG,
        GmbH,
        AG
    }
}

namespace RConnect.Definitions
{
    /// <summary>
    /// Status des vorausgefüllten Steuerkonto-Abrufs. Names the callers use for one state share a
    /// value: not requested (Undefined, NichtBeantragt), granted (Genehmigt, TaxReturnStatus_yes).
    /// </summary>
    public enum TaxReturnStatus
    {
        Undefined = 0,
        NichtBeantragt = 0,
        Offen = 1,
        InPruefung = 2,
        Genehmigt = 3,
        TaxReturnStatus_yes = 3,
        Begrenzt = 4,
        Abgelehnt = 5
    }

    /// <summary>Art des Rechts; the record keeps the name as text (ArtdesRechts).</summary>
    public enum AntragsTyp
    {
        keinAbruf,
        AbrufEBelege,
        AbrufStKto,
        AbrufEBelegeStKto
    }

    /// <summary>Übertragungsstatus einer Vollmacht zur VDB.</summary>
    public enum AuthorisationTransferStatus
    {
        NichtUebertragen = 0,
        Uebertragen = 1,
        Fehler = 2
    }

    /// <summary>Revision of the VDB interface a record was synchronised with.</summary>
    public enum VDBVersion
    {
        Unbekannt = 0,
        VDB2026 = 2026
    }

    /// <summary>Änderungstyp of a record for the VDB export; the callers step through it with ++.</summary>
    public enum enumAenderungTyp
    {
        KEINE = 0,
        NEU = 1,
        AENDERUNG = 2,
        LOESCHUNG = 3
    }

    /// <summary>Bekanntgabeart (announcement) of a power of attorney.</summary>
    public enum EnumBekanntgabetyp
    {
        NA = 0,
        FEHLT = 1,
        ELSTER = 2,
        POSTALISCH = 3
    }

    /// <summary>Kind of file (Akte) a view is opened for.</summary>
    public enum AktenType
    {
        Mandant,
        Kanzlei
    }

    /// <summary>One tax number of a record with its tax office.</summary>
    public partial class SteuernummerFinanzamtDaten
    {
        public string Steuerart { get; set; }
        public string FinanzamtsNr { get; set; }
        public string FinanzamtsName { get; set; }
        public string Steuernummer { get; set; }
        /// <summary>"import", "financial_administration" or "manually".</summary>
        public string Quelle { get; set; }
        public string TaxNumberStatusMessage { get; set; }
    }

    /// <summary>A client or firm number as the pickers hand it out.</summary>
    public partial class MandantOrKanzlei
    {
        public MandantOrKanzlei(uint mandantNr, bool isKanzlei)
        {
            this.mandantNr = mandantNr;
            IsKanzlei = isKanzlei;
        }

        public uint mandantNr { get; set; }
        public bool IsKanzlei { get; set; }
    }

    /// <summary>A right (power of attorney) of the VVW with its VDB state.</summary>
    public partial interface IVdbVvwRecht : IDisposable
    {
        string Name { get; set; }
        string Vorname { get; set; }
        string SteuerId { get; set; }
        uint MandantNr { get; set; }
        DateTime Geburtstag { get; set; }
        AntragsStatus Status { get; set; }
        DateTime? Antragsdatum { get; set; }
        string ArtdesRechts { get; set; }
        DateTime? Gueltigkeitsdauer { get; set; }
        string Ordnungsbegriff { get; set; }
        string Transferticket { get; set; }
        string Fehler { get; set; }
        string AntragsId { get; set; }
        string Freischaltcode { get; set; }
        string BearbeitetVon { get; set; }
        DateTime BearbeitetAm { get; set; }
        string CertGuid { get; set; }
        int Aenderungstyp { get; set; }
        string ItemId { get; set; }
        DateTime LetzterBelegabruf { get; set; }
        bool IsKanzlei { get; set; }
        int OrganisationId { get; set; }
        int AuthorisationId { get; set; }
        string AuthorisationCompanyName { get; set; }
        Enums.MandantenType AuthorisationPersonType { get; set; }
        Enums.Rechtsform AuthorisationRechtsform { get; set; }
        string AuthorisationUStId { get; set; }
        DateTime? AuthorisationGültigVon { get; set; }
        int AuthorisationAnnouncementId { get; set; }
        string AuthorisationExclusion { get; set; }
        AuthorisationTransferStatus TransferStatus { get; set; }
        DateTime? AuthorisationTransferDate { get; set; }
        bool AuthorisationIsSubauthorisation { get; set; }
        bool AuthorisationIsEnforcement { get; set; }
        bool AuthorisationIsTaxAssessment { get; set; }
        bool AuthorisationIsDigitalNotification { get; set; }
        bool AuthorisationIsDeletePreviousAuthorisation { get; set; }
        bool AuthorisationIsUnlimitedDataRetrieval { get; set; }
        DateTime? AuthorisationSignatureDate { get; set; }
        string AuthorisationSignaturePlace { get; set; }
        string AuthorisationOverviewTransfer_status_message { get; set; }
        TaxReturnStatus AuthorisationOverviewPrefilled_tax_return_status { get; set; }
        string AuthorisationOverviewPrefilled_tax_return_status_message { get; set; }
        DateTime? AuthorisationOverviewChanged { get; set; }
        VDBVersion VdbVersion { get; set; }
        int TransferStatusToVdb { get; set; }
        DateTime? LastSynchronisationAt { get; set; }
        string LastSynchronisationBy { get; set; }
        long RefMandantNr1 { get; set; }
        long RefMandantNr2 { get; set; }
        string AuthorisationOriginalDocumentLocation { get; set; }
        string AuthorisationGeneratedDocumentLocation { get; set; }
        List<SteuernummerFinanzamtDaten> SteuernummerFinanzamtListe { get; set; }
        string Titel { get; set; }
        DateTime? AuthorisationSignatureDateAtt { get; set; }
        string AuthorisationSignaturePlaceAtt { get; set; }
        string WirtschaftsId { get; set; }

        /// <summary>Removes the record from the library; 1 on success, 0 when it was not there, -1 on error.</summary>
        int Delete();

        /// <summary>Inserts or replaces the record in the library; 1 on success, -1 on error.</summary>
        int Store();

        /// <summary>Takes the client's master data (names, tax id, tax numbers) into the record again and stores it.</summary>
        int Reorganize();
    }

    /// <summary>A VVW right as the library's data file keeps it (keyed by ItemId).</summary>
    public partial class VdbVvwRecht : IVdbVvwRecht
    {
        public VdbVvwRecht()
        {
            ArtdesRechts = nameof(AntragsTyp.keinAbruf);
            SteuernummerFinanzamtListe = new List<SteuernummerFinanzamtDaten>();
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
        public Enums.MandantenType AuthorisationPersonType { get; set; }
        public Enums.Rechtsform AuthorisationRechtsform { get; set; }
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
        public DateTime? LastSynchronisationAt { get; set; }
        public string LastSynchronisationBy { get; set; }
        public long RefMandantNr1 { get; set; }
        public long RefMandantNr2 { get; set; }
        public string AuthorisationOriginalDocumentLocation { get; set; }
        public string AuthorisationGeneratedDocumentLocation { get; set; }
        public List<SteuernummerFinanzamtDaten> SteuernummerFinanzamtListe { get; set; }
        public string Titel { get; set; }
        public DateTime? AuthorisationSignatureDateAtt { get; set; }
        public string AuthorisationSignaturePlaceAtt { get; set; }
        public string WirtschaftsId { get; set; }

        public int Store()
        {
            try
            {
                using (var library = (BOLibrary)ResourceConnection.ConnectToLibrary(OpenMode.MODE_WRITE))
                {
                    library.StoreVdbVvwRecht(this);
                }
                return 1;
            }
            catch (IOException)
            {
                return -1;
            }
        }

        public int Delete()
        {
            try
            {
                using (var library = (BOLibrary)ResourceConnection.ConnectToLibrary(OpenMode.MODE_WRITE))
                {
                    return library.DeleteVdbVvwRecht(ItemId) ? 1 : 0;
                }
            }
            catch (IOException)
            {
                return -1;
            }
        }

        public int Reorganize()
        {
            try
            {
                using (var library = (BOLibrary)ResourceConnection.ConnectToLibrary(OpenMode.MODE_WRITE))
                {
                    var mandant = library.GetMandant(MandantNr, IsKanzlei) as Mandant;
                    if (mandant == null)
                        return 0;
                    mandant.UebernehmeStammdaten(this);
                    library.StoreVdbVvwRecht(this);
                }
                return 1;
            }
            catch (IOException)
            {
                return -1;
            }
        }

        public void Dispose() { }
    }

    public partial interface IBOLibrary
    {
        /// <summary>All VVW rights of the library (copies; change them through Store/Delete).</summary>
        IList<IVdbVvwRecht> GetVdbVvwRechte();

        /// <summary>A new (unsaved) right filled from the client's master data; null when there is no such client.</summary>
        IVdbVvwRecht NewVdbVvwRecht(uint mandantNr, bool isKanzlei);

        /// <summary>The DIVA notices the library holds.</summary>
        IList<DivaBescheid> GetDivaBescheide();
    }

    public partial class CertInfo
    {
        /// <summary>Key of the certificate that a right (IVdbVvwRecht.CertGuid) names.</summary>
        public string CertGuid { get; set; }
    }

    public partial class LibraryData
    {
        public List<VdbVvwRecht> VdbVvwRechte { get; set; } = new List<VdbVvwRecht>();
    }

    public partial class Mandant
    {
        public string Name { get; set; }
        public string Vorname { get; set; }
        public string Firmenname { get; set; }
        public DateTime? Geburtstag { get; set; }
        public Enums.MandantenType MandantenType { get; set; }

        /// <summary>Writes the client's master data into a VVW right.</summary>
        internal void UebernehmeStammdaten(IVdbVvwRecht recht)
        {
            recht.MandantNr = MandantNr;
            recht.IsKanzlei = IsKanzlei;
            recht.Name = string.IsNullOrEmpty(Name) ? Firmenname ?? Kurzbezeichnung : Name;
            recht.Vorname = Vorname;
            recht.SteuerId = SteuerId;
            recht.Geburtstag = Geburtstag ?? DateTime.MinValue;
            recht.AuthorisationPersonType = MandantenType;
            recht.AuthorisationCompanyName = Firmenname;
            var alte = recht.SteuernummerFinanzamtListe ?? new List<SteuernummerFinanzamtDaten>();
            recht.SteuernummerFinanzamtListe = Steuernummern.Select(s =>
                alte.FirstOrDefault(a => a.Steuernummer == s.Steuernummer && a.FinanzamtsNr == s.FinanzamtsNr)
                ?? new SteuernummerFinanzamtDaten { FinanzamtsNr = s.FinanzamtsNr, Steuernummer = s.Steuernummer, Quelle = "import" }).ToList();
        }
    }

    internal partial class BOLibrary
    {
        public IList<IVdbVvwRecht> GetVdbVvwRechte()
        {
            // Copies, so that a caller's unsaved changes stay out of the library until Store.
            var kopie = JsonConvert.DeserializeObject<List<VdbVvwRecht>>(JsonConvert.SerializeObject(Data.VdbVvwRechte));
            return kopie.Cast<IVdbVvwRecht>().ToList();
        }

        public IList<DivaBescheid> GetDivaBescheide() { return Data.DivaBescheide.ToList(); }

        public IVdbVvwRecht NewVdbVvwRecht(uint mandantNr, bool isKanzlei)
        {
            var mandant = GetMandant(mandantNr, isKanzlei) as Mandant;
            if (mandant == null)
                return null;
            var recht = new VdbVvwRecht { Status = AntragsStatus.NichtBeantragt, Aenderungstyp = (int)enumAenderungTyp.KEINE };
            mandant.UebernehmeStammdaten(recht);
            return recht;
        }

        /// <summary>Inserts or replaces a right by ItemId (a new one gets one) and saves.</summary>
        internal void StoreVdbVvwRecht(IVdbVvwRecht recht)
        {
            if (string.IsNullOrEmpty(recht.ItemId))
                recht.ItemId = Guid.NewGuid().ToString("N");
            var kopie = JsonConvert.DeserializeObject<VdbVvwRecht>(JsonConvert.SerializeObject(recht));
            var index = Data.VdbVvwRechte.FindIndex(r => r.ItemId == recht.ItemId);
            if (index >= 0)
                Data.VdbVvwRechte[index] = kopie;
            else
                Data.VdbVvwRechte.Add(kopie);
            Save();
        }

        internal bool DeleteVdbVvwRecht(string itemId)
        {
            if (Data.VdbVvwRechte.RemoveAll(r => r.ItemId == itemId) == 0)
                return false;
            Save();
            return true;
        }
    }
}
