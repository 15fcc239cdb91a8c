namespace Common.Business.Global.Elster.VdbVvw
{
    using global::Common.Business.Global.Elster.VdbVvw.Models;
    using global::Common.UI.Global.Elster;
    using RConnect.Definitions;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Certificate holds the certificate selected for the following calls, so select it before
    /// fetching or transmitting.
    /// </summary>
    public interface IVdbVvwHelper : IDisposable
    {
        CertInfo Certificate { get; set; }

        /// <summary>
        /// Abholen des Zertifikates beim Finanzamt
        /// </summary>
        /// <param name="antraege">Abholaktionen</param>
        int AbholungPOZ(IEnumerable<IVdbVvwRecht> antraege);

        /// <summary>
        /// Abrufaktion
        /// </summary>
        /// <param name="antraege">Liste der VdbVvwRechte</param>
        int AbrufRechteListe(IEnumerable<IVdbVvwRecht> antraege);

        /// <summary>
        /// Beleganzeige (Abrufaktion)
        /// </summary>
        /// <param name="antraege">Liste der VdbVvwRechte</param>
        /// <param name="variablen">Informationen über den Vorgang</param>
        int Beleganzeige(IEnumerable<IVdbVvwRecht> antraege, Dictionary<string, string> variablen);

        /// <summary>
        /// Übertragungsaktionen VdbVvw-ERiC BRM (Abrufaktion)
        /// </summary>
        /// <param name="antraege">Liste der VdbVvwRechte</param>
        int UebertragungVdbVvwBRM(IEnumerable<IVdbVvwRecht> antraege);

        /// <summary>
        /// Returns a string built from path, client number, assessment year and subject.
        /// </summary>
        string CreateOfficeManagerEintrag(string fullPathName, string mandantNr, string veranlagungsjahr, string betreff);

        /// <summary>
        /// The list is passed by ref, so the implementation may replace it; read the caller's
        /// variable again after the call.
        /// </summary>
        string ExportVdb(ref IList<IVdbVvwRecht> listVdbVvwRecht, string fileName);

        IList<PersonDataViewModel> GenerateNegativListe();

        string GetDataPath();

        /// <summary>
        /// mandantNr is unsigned, so negative client numbers cannot be passed; steuerId and
        /// isKanzlei are passed along to the lookup.
        /// </summary>
        IMandant GetMandantByNr(uint mandantNr, string steuerId, bool isKanzlei);

        IMandant GetMandantBySteuerId(string steuerId, bool isKanzlei);

        bool LookupSteuerId(IMandant mandant, string steuerId);

        /// <summary>
        /// Reorganisieren
        /// </summary>
        /// <param name="vdbVvwRecht">Eine und ausschließlich eine Instanz von VdbVvwRecht</param>
        int Reorganisieren(IVdbVvwRecht vdbVvwRecht);

        /// <summary>
        /// This overload takes a certificate GUID, while the other overload returns the list to
        /// choose from.
        /// </summary>
        void SelectCert(string certGuid);

        /// <summary>
        /// Auswahlliste für Zertifikate
        /// </summary>
        /// <param name="userName">Hint für AuthId</param>
        /// <param name="scope">ERICAPI_CERTSCOPE_NICHTQUALIFIZIERT/ERICAPI_CERTSCOPE_QUALIFIZIERT</param>
        IList<CertInfo> SelectCert(string userName, CertScope scope);
    }
}
