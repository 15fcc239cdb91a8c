/*
 * Defines fixed identifier strings as public constants, each written as a lowercase GUID in the
 * hyphenated 8-4-4-4-12 form, grouped into the regions Fibu, Lohn and CP-Data. The class has no
 * members other than these constants, so it is only a naming point for the values. Because they
 * are const, the C# compiler copies each value into every place that uses it. Other assemblies
 * therefore keep the old value after a change here until they are recompiled themselves.
 */
namespace Common.Business.Global.CPM2.Messages
{
   /// <summary>
   /// Holds only const fields, so members are read as CheckpointIds.Name, and the values can appear
   /// in switch case labels and attribute arguments. A caller holding a Guid must parse these
   /// strings, for example with Guid.Parse, or compare against Guid.ToString(), whose default
   /// format matches this lowercase hyphenated layout.
   /// </summary>
   public class CheckpointIds
   {
      #region Fibu

      /// <summary>
      /// The Fibu, AbschlussUndStE, Lohn, SteuernESt and SteuernBetrieblich groups each have the
      /// same three stages, BelegeImHaus, InBearbeitung and Fertiggestellt, with a separate value
      /// per group and stage. Code that walks through the stages has to pick the triple for its own
      /// group.
      /// </summary>
      public const string Fibu_BelegeImHaus = "491a2ce7-20dc-4727-baeb-bf03eae98579";
      public const string Fibu_InBearbeitung = "3dac124d-8dbb-442e-84cd-04c9ae4e0a2e";
      public const string Fibu_Fertiggestellt = "c78fc6cd-b7bb-4439-8c25-799a67faa89f";

      public const string AbschlussUndStE_BelegeImHaus = "128ec9c3-2768-47aa-b2a1-68e973efa4c1";
      public const string AbschlussUndStE_InBearbeitung = "ab28482f-3a28-440f-b2fa-087f7bd35c27";
      public const string AbschlussUndStE_Fertiggestellt = "406294c0-9864-4bb2-a899-e466748a7310";

      public const string Lohn_BelegeImHaus = "d424ad4f-4911-4ef3-aa50-e96e507b2954";
      public const string Lohn_InBearbeitung = "4a931b89-cc8b-45b4-9a6a-79dc8f15ab55";
      public const string Lohn_Fertiggestellt = "e4d56c36-b32a-4983-969d-66fc7d391ed0";

      public const string SteuernESt_BelegeImHaus = "2d518be2-8ce6-456c-ac44-156cd006d48a";
      public const string SteuernESt_InBearbeitung = "b5f220d7-1a03-4b65-96a8-c575a7bc0604";
      public const string SteuernESt_Fertiggestellt = "cff9f8f1-3a9c-498c-a9d3-90436a6f710d";

      public const string SteuernBetrieblich_BelegeImHaus = "5700d139-fd99-4b6e-809c-1ae3415fbad9";
      public const string SteuernBetrieblich_InBearbeitung = "9e80de90-b676-4b08-a7a5-86e9c18b8814";
      public const string SteuernBetrieblich_Fertiggestellt = "0570cec3-f0f6-45f6-80b1-f4c54cbc0690";

      /// <summary>
      /// The ELSTER_ constants carry only the form name after the prefix, while the ESt_ELSTER_ and
      /// Fibu_ELSTER_ constants further down end in Erstellen and have their own values. Two names
      /// that differ only in prefix do not share an identifier.
      /// </summary>
      public const string ELSTER_ESt = "9f54d1a5-0362-4bcd-accb-003340406af9";
      public const string ELSTER_EUER = "299ef89a-b350-472a-bf70-b80038e4c586";
      public const string ELSTER_EGF = "939b0347-cf92-47c5-9ac5-56b061b400a7";
      public const string ELSTER_KSt = "d8ecf006-303a-4384-936c-3d1e9041556a";
      public const string ELSTER_GewSt = "e1e7943d-8e3b-4d5f-9e10-39f0847798f7";
      public const string ELSTER_USt = "cdbf93a3-8ebb-4546-9958-a1409c378eea";
      public const string ELSTER_UStVA = "d5233187-d2ef-4aef-9998-25b2e763517b";
      public const string ELSTER_UStSV = "24298a3d-0c5c-4230-acdc-7b8a24cd7d8d";
      public const string ELSTER_ZM = "9dec2c3e-3e54-440a-b816-27d07ca1fa18";
      public const string ELSTER_EBilanz = "7345dede-9524-4006-aac5-b8f2894b89a9";
      public const string ELSTER_Offenlegung = "7d46be98-e71a-400f-94bd-6b633fb408ef";
      public const string ELSTER_LStA = "5b1cb048-c5f0-41d6-a38a-eb5ab852dc21";

      /// <summary>
      /// Wirtschaftsjahr and Anlagenbuchhaltung constants each name a single step, and every step
      /// has its own value.
      /// </summary>
      public const string Fibu_Wirtschaftsjahr_Monatswechsel = "08c71c70-4a3e-4e24-8e4e-d6c5ec6a9b5b";
      public const string Fibu_Wirtschaftsjahr_VorläufigerJahreswechsel = "0c97ddf4-9594-460f-b2f2-5af7ca5268b8";
      public const string Fibu_Wirtschaftsjahr_EndgültigerJahreswechsel = "b676860e-fa53-43ad-8989-6ed334ad92cc";
      public const string Fibu_Wirtschaftsjahr_WechselBilanzjahr = "552eeac3-60d9-4df5-8555-c4e90ae0f751";
      public const string Fibu_Wirtschaftsjahr_BilanzFestschreiben = "e21ce05e-baa9-4f94-acfb-ae3ce0de4de5";
      public const string Fibu_Anlagenbuchhaltung_WirtschaftsjahrAnlegen = "86ca2039-08e0-4271-934f-613304fbb77e";
      public const string Fibu_Anlagenbuchhaltung_Jahreswechsel = "30badc2c-b4d3-43ca-983a-a3cb02690930";
      public const string Fibu_Anlagenbuchhaltung_WirtschaftsjahrFestschreiben = "5e6ff317-4142-4fa3-b320-6b32f8762af2";
      /// <summary>
      /// Identifier names in this file mix umlaut spellings such as ÜbernahmeBanking with
      /// transliterated ones such as UebernahmeAOCErfassungsbuecher and UebernameSMARTConnect. A
      /// text search for a constant should therefore try both spellings.
      /// </summary>
      public const string Fibu_Erfassung_Buchen = "2e611655-1481-4575-99ec-160cad016b98";
      public const string Fibu_Erfassung_ÜbernahmeBanking = "b4827953-32af-47d4-a1d3-c158c000b667";
      public const string Fibu_Erfassung_UebernahmeAOCErfassungsbuecher = "9054275f-6cea-41d7-9bf9-0ca1af0d54fd";
      public const string Fibu_Erfassung_UebernameSMARTConnect = "79d265ce-8c00-450f-8eb1-a3a1481bbcfb";
      public const string Fibu_Erfassung_ÜbernahmeWeitere = "30243e76-3a58-4fff-a80b-c94d37cc9cbc";
      public const string Fibu_Erfassung_AbschreibungBuchen = "163ad378-f02a-466b-afd7-8f22d0299d4c";
      public const string Fibu_Erfassung_Dauerbuchungen = "b28bd17c-ee9c-4f60-a647-01cde1e1dc67";
      public const string Fibu_Erfassung_ÜbergabeControlling = "9bfc36a6-4ae5-4d70-9ea0-908aa6a0bfc8";
      public const string Fibu_Erfassung_EBBuchungenVorjahr = "1586f29f-da48-479b-9838-554c0c599a79";

      /// <summary>
      /// ESt_Veranlagungsjahr_ entries are spread over two places, Neuanlage and Löschen here and
      /// Abschließen further down among the ELSTER steps, so all three need to be looked up when
      /// handling that group.
      /// </summary>
      public const string ESt_Veranlagungsjahr_Neuanlage = "2c8433b9-25ca-46dd-bb8a-34fad4cf847c";
      public const string ESt_Veranlagungsjahr_Löschen = "39ccca34-f9e6-4985-a4c2-54e2d08c4a39";

      /// <summary>
      /// The suffixes AOCDokumente, AOCKommunikation and Archiv come back under several prefixes
      /// (ESt_Auswertungen, Fibu_Auswertungen, Fibu_Jobkette and Fibu_Abschluss_Auswertungen). Each
      /// combination has a distinct value, so the prefix decides which one applies.
      /// </summary>
      public const string ESt_Auswertungen_AOCDokumente = "c768ceec-4b63-47a4-972f-c509c3dd5b1a";
      public const string ESt_Auswertungen_AOCKommunikation = "1eb57bdd-bc58-46f6-8271-82b6faba59b8";
      public const string ESt_Auswertungen_Archiv = "772fe466-c82c-400b-aeb7-cc9319dd298e";
      public const string ESt_Auswertungen_OfficeManager = "5b8e2672-fd99-43e6-874a-6aa970008b05";

      public const string ESt_ELSTER_EStErstellen = "f6c6574d-65c9-4869-884f-e3caec3d085b";
      public const string ESt_ELSTER_EUERErstellen = "c5a4991e-6710-49b5-82fe-3dd030b1b5e2";
      public const string ESt_ELSTER_34aErstellen = "58515b33-462e-4622-bb86-c5c5abbd9f3f";
      public const string ESt_ELSTER_13aErstellen = "d808ac70-52eb-49cf-a4c9-c3f948ae674b";
      public const string ESt_Veranlagungsjahr_Abschließen = "33208d91-f4fa-4875-9640-099944de9575";
      public const string ESt_Übernahme_Gewerbesteuer = "9af0ca2e-8c17-4fc7-9e52-314e1a25001e";
      public const string ESt_Übernahme_ESteuerbelege = "006bff0f-c449-4969-9d90-2b1c1604c4d4";
      public const string ESt_Übergabe_Gegenstandswerte = "a0c1066a-deb9-49e4-b8e4-6b1bcee5dcf3";

      /// <summary>
      /// DigitaleSteuerakte spells its deletion step Loeschen, while the Veranlagungsjahr group
      /// above uses Löschen.
      /// </summary>
      public const string ESt_DigitaleSteuerakte_Neuanlage = "4a9489bf-74db-46d0-9cf6-9c7e27332166";
      public const string ESt_DigitaleSteuerakte_Loeschen = "195b74eb-0e72-496c-8305-bf1ecada34e3";

      public const string Fibu_Auswertungen_Buchungsjournal = "15e83425-2ab0-4f49-af49-bbcf25381289";

      public const string Fibu_ELSTER_UStVAErstellen = "56046073-955f-439e-a444-e0b0db895b4e";
      public const string Fibu_ELSTER_ZMErstellen = "7c6203d8-0c33-4dd4-89e5-de715d2d631d";
      public const string Fibu_ELSTER_UStSVErstellen = "16c7b42f-2bf8-4b84-8e01-3cd85d37bc17";

      public const string Fibu_Auswertungen_OSSErstellen = "add1c8f1-95b8-4724-aacb-d7fbe7b4ba4a";
      public const string Fibu_Auswertungen_OSSÜbermittlung = "51ef02e7-4913-4cda-b745-92fc42ecdc37";

      /// <summary>
      /// The Anlagenbuchhaltung variants of these pairs are separate constants with their own
      /// values, both for Auswertungen and for Jobkette.
      /// </summary>
      public const string Fibu_Auswertungen_AOCDokumente = "4f9636ac-6b43-4e87-9775-976e4582710f";
      public const string Fibu_Auswertungen_AOCKommunikation = "2d1013e4-b887-48ec-b49c-6849da612886";

      public const string Fibu_AuswertungenAnlagenbuchhaltung_AOCDokumente = "bccab1e1-7943-4598-9cd7-9b2cb4e399f5";
      public const string Fibu_AuswertungenAnlagenbuchhaltung_AOCKommunikation = "529b3b6f-bc58-47bd-a5a3-f6277847b9c0";

      public const string Fibu_Jobkette_AOCDokumente = "6279c24e-7de8-4790-ad23-e24dfd47152f";
      public const string Fibu_Jobkette_AOCKommunikation = "28f12a11-545b-441e-a6d6-01ba30ba0379";

      public const string Fibu_JobketteAnlagenbuchhaltung_AOCDokumente = "3f4c9a62-64ed-4475-93e8-e8eb511c7b57";
      public const string Fibu_JobketteAnlagenbuchhaltung_AOCKommunikation = "99b157eb-902d-47a9-9292-8fb5eba68275";

      /// <summary>
      /// Import and Export each cover the same three data kinds, Buchungen, Dauerbuchungen and
      /// Wirtschaftsgueter. That gives six separate values, one per direction and kind.
      /// </summary>
      public const string Fibu_Import_BuchungenDORRINEX = "9f6afd38-b242-46c3-8571-679094fc6c0f";
      public const string Fibu_Import_DauerbuchungenDORRINEX = "b36a7c0d-5c27-41cb-9022-1e801cee8e7f";
      public const string Fibu_Import_WirtschaftsgueterDORRINEX = "1f787de8-64e7-4fa9-ae9e-d82d0600bf0b";
      public const string Fibu_Export_BuchungenDORRINEX = "60e4cc96-fde6-4be1-abe4-3c82ee08d11a";
      public const string Fibu_Export_DauerbuchungenDORRINEX = "ff4c0eb7-7f6b-45a3-9890-acd9fb9fcf87";
      public const string Fibu_Export_WirtschaftsgueterDORRINEX = "8607a4c5-2cc8-4a42-b79f-09688ca49f06";

      public const string Fibu_Abschluss_Auswertungen_AOCDokumente = "6068a031-6dbb-47dd-bcc5-4bcd7e5fa5e2";
      public const string Fibu_Abschluss_Auswertungen_AOCKommunikation = "41832fc1-b23c-4968-8760-d7fddcfcdf69";
      public const string Fibu_Abschluss_Auswertungen_Archiv = "bbefd362-bd7e-4142-baca-a29a911138f8";
      /// <summary>
      /// Fibu_Abschluss_Bearbeitungsstatus has three stages, Fertiggestellt, Geprueft and
      /// InBearbeitung. The plain Fibu_Bearbeitungsstatus constants below use the same stage names
      /// with different values, so the two sets cannot be swapped for each other.
      /// </summary>
      public const string Fibu_Abschluss_Bearbeitungsstatus_Fertiggestellt = "67cf75a0-ab2e-11f0-bbb7-95619dc0f28f";
      public const string Fibu_Abschluss_Bearbeitungsstatus_Geprueft = "65061c70-ab2e-11f0-bbb7-95619dc0f28f";
      public const string Fibu_Abschluss_Bearbeitungsstatus_InBearbeitung = "6c3037b0-ab2e-11f0-bbb7-95619dc0f28f";
      public const string Fibu_Abschluss_BerichtAnlegen = "2e46fc0b-30de-49ba-afb3-532d86ae5d29";
      public const string Fibu_Abschluss_DigitalenFinanzberichtAnlegen = "911ecdfa-0467-44b0-a3fc-2fb2d1537274";
      public const string Fibu_Abschluss_EBilanzAnlegen = "238ec033-0d1f-4c5d-9000-b9b6cfb80151";
      public const string Fibu_Abschluss_EUERElsterErstellen = "70f4c4a0-ab2e-11f0-bbb7-95619dc0f28f";
      public const string Fibu_Abschluss_OffenlegungAnlegen = "6558d103-8dbb-425d-9b37-f2c06b541758";
      public const string Fibu_Abschluss_SonderErgaenzungsbilanzAnlegen = "a69cd3f8-b094-4891-9103-a7290bf93a3c";
      public const string Fibu_Abschluss_VerfahrensdokumentationAnlegen = "b54f648f-b354-4006-8e83-239e4d3edf9d";

      /// <summary>
      /// Fibu_Auswertungen_Archiv sits apart from the other Fibu_Auswertungen constants, so anyone
      /// collecting that group by name has to include it too.
      /// </summary>
      public const string Fibu_Auswertungen_Archiv = "b61c2781-1ffb-43ce-bc87-dbb6aaa7ed7d";
      public const string Fibu_Bearbeitungsstatus_Fertiggestellt = "33514767-b7aa-43f0-b2a4-dc03b6237739";
      public const string Fibu_Bearbeitungsstatus_Geprueft = "2a504a10-78ea-4ba4-8af5-a3729875fd2c";
      public const string Fibu_Bearbeitungsstatus_InBearbeitung = "c7ec4eaa-576a-4b56-ba37-cdbd65d62f36";
      public const string Fibu_Belege_Bereitstellen = "bd793e51-9ad1-47e6-a30e-cf57708d6e9e";
      public const string Fibu_Belegeingang_SmartConnect = "1491302b-ee42-40a3-93e9-80e0c96b88e3";
      public const string Fibu_Belegeingang_BuchenNachBeleg = "9641d062-4ea0-468b-aaa2-d044ea68768b";
      #endregion Fibu

      #region Lohn

      /// <summary>
      /// Lohn constants in this region have no stage suffix, apart from Abrechnungsmonat_Offen and
      /// Abrechnung_Durchgefuehrt. They are different from the three Lohn_ stage constants at the
      /// top of the Fibu region.
      /// </summary>
      public const string Lohn_Abrechnungsmonat_Offen = "2a95527c-ab33-4658-8f50-3bd97879642b";
      public const string Lohn_Abrechnung_Durchgefuehrt = "9d8a7017-fabf-45cb-bd12-068a563a6032";
      public const string Lohn_Lohnsteuerbescheinigung = "ebad9977-e8ad-470d-946f-ec91d88be4f8";
      public const string Lohn_Beitragsnachweis = "6b8e20be-f5e6-4091-8f46-87a245d4c9eb";
      public const string Lohn_DEUEV = "17bc1a8e-d3c6-4ee1-a150-9057bfde2ae4";
      public const string Lohn_ElStAM = "2f93746a-204a-4d31-a5c7-419ab6865113";
      public const string Lohn_Lohnsteueranmeldung = "c3a092bc-60c2-46e8-a68e-4e1330a96b87";
      public const string Lohn_Lohnnachweis = "161e5ae3-c9b0-4d55-9d84-d81677db0123";
      public const string Lohn_Buchungsbeleg = "ef772bd1-e533-4a1e-b479-bc8f8ae03a35";
      public const string Lohn_Verdiensterhebung = "b9858c44-b3a0-4303-a614-70741773bb66";
      public const string Lohn_BeitragsnachweisVBez = "3cca6d0c-b6c4-46cc-8ea9-de56e8c809bb";
      public const string Lohn_BeitragsnachweisVersWerk = "a140d46b-4203-40a4-92d4-47aba309c00d";
      public const string Lohn_Zahlstellenmeldung = "91552afb-5791-4856-a6a2-71778a3f757a";
      public const string Lohn_AAG = "4b020749-65cd-472c-add1-dfbca3fd0d89";
      public const string Lohn_SokaBau = "8073493b-dc0a-4559-b879-2c2c7ee7e4c4";
      #endregion Lohn

      #region CP-Data
      // Global
      public const string KORG_Beratung_InBearbeitung = "6a4472e1-87b8-4dc2-a8a2-e6bd81f6af3f";
      /// <summary>
      /// Only Beratung has InBearbeitung and Fertiggestellt stages in this region. The other KORG
      /// areas appear only with Fakturiert or UnterlagenZurueck.
      /// </summary>
      public const string KORG_Beratung_Fertiggestellt = "73ea212d-fe78-44bd-9220-a40c5336ba4e";

      // fakturiert
      public const string KORG_Fibu_Fakturiert = "92bd1f28-1d6a-4454-8d4e-6e8b7fcda824";
      /// <summary>
      /// Fakturiert has one constant for each of six areas: Fibu, Abschluss, Lohn, ESt, betrSteuern
      /// and Beratung.
      /// </summary>
      public const string KORG_Abschluss_Fakturiert = "4805699e-dfa3-4395-a56f-393e226a5fa7";
      public const string KORG_Lohn_Fakturiert = "5e1f77e5-53e6-4e7b-b79b-0c65f2784162";
      public const string KORG_ESt_Fakturiert = "1d54f0a7-6860-4673-94a0-5ba1683b0c4a";
      public const string KORG_betrSteuern_Fakturiert = "9929f0b9-fa45-48a0-9735-d4c0c9d1bf9e";
      public const string KORG_Beratung_Fakturiert = "3ad455dc-8c08-4b6c-b24d-7e28e4eed24b";

      /// <summary>
      /// UnterlagenZurueck covers five of those areas and has no Beratung entry. A lookup by area
      /// name for Beratung in this set finds no constant.
      /// </summary>
      public const string KORG_Fibu_UnterlagenZurueck = "e04676a0-6899-4730-babc-dee0aadf4e9c";
      public const string KORG_Lohn_UnterlagenZurueck = "abc2720b-28be-4d4e-887f-7eb17bf68b64";
      public const string KORG_Abschluss_UnterlagenZurueck = "99dfa454-3faf-43da-bd7d-4bc986c628e3";
      public const string KORG_betrSteuern_UnterlagenZurueck = "1a0bf70d-d0fa-4a2c-a060-87a7da872609";
      public const string KORG_ESt_UnterlagenZurueck = "574cdd50-f591-4b48-b0c6-97893b1d67cf";

      #endregion CP-Data
   }
}
