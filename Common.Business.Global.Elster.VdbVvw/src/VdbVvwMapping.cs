/*
 * Translates a right (IVdbVvwRecht) into the VDB request models and writes the VDB's answer back
 * into the right. Outbound, NeueVollmacht and GeaenderteVollmacht build the mandator with Mandant
 * and the tax-number list, then let Umfang fill the scope fields both models share. Inbound,
 * Uebernehmen copies ids and texts and maps the VDB statuses through Antragsstatus and
 * Steuerkontostatus. It then merges the tax numbers into the right's list and stamps the sync
 * fields. Every member is static and keeps no state, so calls can come in any order.
 */
using Common.Business.Global.Elster.VdbVvw.Models;
using RConnect.Definitions;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Common.Business.Global.Elster.VdbVvw
{
  /// <summary>
  /// Übersetzt zwischen einem Recht des Vollmachtsverwalters und den JSON-Modellen der VDB.
  /// </summary>
  internal static class VdbVvwMapping
  {
    #region -- Recht >> VDB

    /// <summary>
    /// Builds the create payload. A null tax-number list gives an empty TaxNumbers list, and an
    /// office number that does not parse becomes 0 through FinanzamtsNr.
    /// </summary>
    internal static NewTaxPowerOfAttorney NeueVollmacht(IVdbVvwRecht recht)
    {
      var vollmacht = new NewTaxPowerOfAttorney
      {
        Mandator = Mandant(recht),
        TaxNumbers = (recht.SteuernummerFinanzamtListe ?? new List<SteuernummerFinanzamtDaten>())
          .Select(s => new NewTaxNumberData { TaxOfficeId = FinanzamtsNr(s), TaxNumber = s.Steuernummer }).ToList()
      };
      Umfang(recht, vollmacht);
      return vollmacht;
    }

    /// <summary>
    /// Mirrors NeueVollmacht with the update types. Both go through Mandant and Umfang, so a change
    /// to either helper affects create and update alike.
    /// </summary>
    internal static UpdateTaxPowerOfAttorney GeaenderteVollmacht(IVdbVvwRecht recht)
    {
      var vollmacht = new UpdateTaxPowerOfAttorney
      {
        Mandator = Mandant(recht),
        TaxNumbers = (recht.SteuernummerFinanzamtListe ?? new List<SteuernummerFinanzamtDaten>())
          .Select(s => new UpdateTaxNumberData { TaxOfficeId = FinanzamtsNr(s), TaxNumber = s.Steuernummer }).ToList()
      };
      Umfang(recht, vollmacht);
      return vollmacht;
    }

    private static BaseMandator Mandant(IVdbVvwRecht recht)
    {
      // IstPerson rejects only the two legal-entity types, so a right with any other or default
      // person type is sent as NATURAL_PERSON.
      if (IstPerson(recht))
      {
        // DateTime.MinValue on Geburtstag stands for no birth date and is sent as a null
        // DateOfBirth rather than year 1.
        return new NaturalMandator
        {
          MandatorType = "NATURAL_PERSON",
          MandatorNumberInOrganization = (int)recht.MandantNr,
          EconomyId = recht.WirtschaftsId,
          Firstname = recht.Vorname,
          Lastname = recht.Name,
          Title = recht.Titel,
          DateOfBirth = recht.Geburtstag == DateTime.MinValue
            ? null
            : new PartialDate { Year = recht.Geburtstag.Year, Month = recht.Geburtstag.Month, Day = recht.Geburtstag.Day },
          TaxId = recht.SteuerId
        };
      }

      // An empty AuthorisationCompanyName falls back to Name, so the company mandator always gets
      // a name if the right has one.
      return new CompanyMandator
      {
        MandatorType = "COMPANY",
        MandatorNumberInOrganization = (int)recht.MandantNr,
        EconomyId = recht.WirtschaftsId,
        CompanyName = string.IsNullOrEmpty(recht.AuthorisationCompanyName) ? recht.Name : recht.AuthorisationCompanyName,
        VatId = recht.AuthorisationUStId
      };
    }

    /// <summary>
    /// Natürliche Person, außer bei juristischen Personen (Unternehmen) und Verwaltungen.
    /// </summary>
    internal static bool IstPerson(IVdbVvwRecht recht)
    {
      return recht.AuthorisationPersonType != RConnect.Definitions.Enums.MandantenType.Juristische
          && recht.AuthorisationPersonType != RConnect.Definitions.Enums.MandantenType.Vewaltung;
    }

    private static void Umfang(IVdbVvwRecht recht, BaseTaxPowerOfAttorney vollmacht)
    {
      // An AnnouncementAddressId of 0 means no address and goes out as null. Uebernehmen maps null
      // back to 0, so the value survives a round trip.
      vollmacht.AnnouncementScope = new TaxPoaAnnouncementScope
      {
        AcceptanceOfTaxAssessmentNotices = recht.AuthorisationIsTaxAssessment,
        AcceptanceOfEnforcementNotices = recht.AuthorisationIsEnforcement,
        DigitalAnnouncementEnabled = recht.AuthorisationIsDigitalNotification,
        AnnouncementAddressId = recht.AuthorisationAnnouncementId == 0 ? (int?)null : recht.AuthorisationAnnouncementId
      };
      vollmacht.DelegatedAuthorities = recht.AuthorisationIsSubauthorisation;
      vollmacht.DeleteCurrentAuthorizations = recht.AuthorisationIsDeletePreviousAuthorisation;
      vollmacht.UnrestrictedDataRetrievalAllowed = recht.AuthorisationIsUnlimitedDataRetrieval;
      vollmacht.Exclusions = Ausschluesse(recht.AuthorisationExclusion);
      // The signature date is sent as yyyy-MM-dd in the invariant culture, and a missing date
      // stays null.
      vollmacht.Signature = new Signature
      {
        City = recht.AuthorisationSignaturePlace,
        Date = recht.AuthorisationSignatureDate?.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)
      };
      // StartYear takes the first set value of AuthorisationGültigVon, then Antragsdatum, then
      // today. With both unset it is the current year. EndYear stays null for an open-ended right.
      vollmacht.ValidityPeriod = new ValidityPeriod
      {
        StartYear = (recht.AuthorisationGültigVon ?? recht.Antragsdatum ?? DateTime.Today).Year,
        EndYear = recht.Gueltigkeitsdauer?.Year
      };
    }

    /// <summary>
    /// AuthorisationExclusion: Komma-Liste der Namen von TaxPowerOfAttorneyExclusion; Unbekanntes wird übergangen.
    /// </summary>
    internal static List<TaxPowerOfAttorneyExclusion> Ausschluesse(string ausschluss)
    {
      var liste = new List<TaxPowerOfAttorneyExclusion>();
      // Accepts commas or semicolons as separators, so the text "A; B" gives the parts "A" and "
      // B". Each part is trimmed and matched case-insensitively.
      foreach (string teil in (ausschluss ?? string.Empty).Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
      {
        TaxPowerOfAttorneyExclusion wert;
        if (Enum.TryParse(teil.Trim(), true, out wert))
          liste.Add(wert);
      }
      return liste;
    }

    private static int FinanzamtsNr(SteuernummerFinanzamtDaten stnr)
    {
      int nr;
      // An empty or non-numeric office number yields 0 instead of throwing.
      return int.TryParse(stnr.FinanzamtsNr, out nr) ? nr : 0;
    }

    #endregion

    #region -- VDB >> Recht

    /// <summary>
    /// Übernimmt den Stand der VDB (Ids, Status, Steuernummern, Übertragung) in das Recht.
    /// </summary>
    internal static void Uebernehmen(TaxPowerOfAttorney vollmacht, IVdbVvwRecht recht, string benutzer)
    {
      recht.AuthorisationId = vollmacht.Id;
      recht.OrganisationId = vollmacht.OrganizationId;
      recht.Status = Antragsstatus(vollmacht.Status);
      recht.AuthorisationOverviewTransfer_status_message = vollmacht.StatusText;
      recht.AuthorisationOverviewPrefilled_tax_return_status = Steuerkontostatus(vollmacht.PrepopulatedTaxReturnCall);
      // Only CREATION_REJECTED, REJECTED and NOT_TRANSMITTABLE set Fehler. Every other status,
      // including those still pending, counts as transferred.
      recht.TransferStatus = vollmacht.Status == TaxPoaStatus.CREATION_REJECTED || vollmacht.Status == TaxPoaStatus.REJECTED || vollmacht.Status == TaxPoaStatus.NOT_TRANSMITTABLE
        ? AuthorisationTransferStatus.Fehler
        : AuthorisationTransferStatus.Uebertragen;
      recht.Transferticket = vollmacht.ReferenceNumber;

      DateTime uebertragen;
      // The transmission date is read as UTC. If the text is missing or cannot be parsed, the date
      // already stored on the right is kept.
      if (DateTime.TryParse(vollmacht.TransmissionDate, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out uebertragen))
        recht.AuthorisationTransferDate = uebertragen;

      // Without a scope in the answer, the four notification fields keep their current values.
      // Missing nullable flags become false, and a missing address id becomes 0.
      if (vollmacht.AnnouncementScope != null)
      {
        recht.AuthorisationIsTaxAssessment = vollmacht.AnnouncementScope.AcceptanceOfTaxAssessmentNotices;
        recht.AuthorisationIsEnforcement = vollmacht.AnnouncementScope.AcceptanceOfEnforcementNotices;
        recht.AuthorisationIsDigitalNotification = vollmacht.AnnouncementScope.DigitalAnnouncementEnabled ?? false;
        recht.AuthorisationAnnouncementId = vollmacht.AnnouncementScope.AnnouncementAddressId ?? 0;
      }

      if (vollmacht.TaxNumbers != null)
      {
        // Entries are matched by exact tax-number text. Matches keep their office number, and new
        // ones take TaxOfficeId as text. Numbers the VDB no longer lists stay in the list
        // untouched.
        var liste = recht.SteuernummerFinanzamtListe ?? new List<SteuernummerFinanzamtDaten>();
        foreach (TaxNumberData stnr in vollmacht.TaxNumbers)
        {
          SteuernummerFinanzamtDaten eintrag = liste.FirstOrDefault(s => s.Steuernummer == stnr.TaxNumber);
          if (eintrag == null)
          {
            eintrag = new SteuernummerFinanzamtDaten { Steuernummer = stnr.TaxNumber, FinanzamtsNr = stnr.TaxOfficeId.ToString() };
            liste.Add(eintrag);
          }
          eintrag.TaxNumberStatusMessage = stnr.StatusText;
          eintrag.Quelle = Quelle(stnr.Source);
        }
        recht.SteuernummerFinanzamtListe = liste;
      }

      // These stamps are set on every call, whatever the status, marking the right as synchronised
      // with the VDB.
      recht.VdbVersion = VDBVersion.VDB2026;
      recht.TransferStatusToVdb = 1;
      recht.LastSynchronisationAt = DateTime.Now;
      recht.LastSynchronisationBy = benutzer;
      recht.AuthorisationOverviewChanged = DateTime.Now;
    }

    internal static AntragsStatus Antragsstatus(TaxPoaStatus status)
    {
      // Unlisted statuses fall to InArbeit, so a new VDB status value shows as in progress instead
      // of failing.
      switch (status)
      {
        case TaxPoaStatus.SUCCESSFULLY_TRANSMITTED:
          return AntragsStatus.Genehmigt;
        case TaxPoaStatus.PARTIALLY_VALID:
          return AntragsStatus.Begrenzt;
        case TaxPoaStatus.CREATION_REJECTED:
        case TaxPoaStatus.REJECTED:
          return AntragsStatus.Abgelehnt;
        case TaxPoaStatus.CANCELLED:
        case TaxPoaStatus.MARKED_FOR_DELETION:
          return AntragsStatus.AbgelehntAufgehoben;
        case TaxPoaStatus.NOT_TRANSMITTABLE:
          return AntragsStatus.NichtMoeglich;
        default:
          // MARKED_FOR_TRANSMISSION, TRANSMITTABLE, MARKED_FOR_RETRANSMISSION: liegt der VDB vor
          return AntragsStatus.InArbeit;
      }
    }

    internal static TaxReturnStatus Steuerkontostatus(PrepopulatedTaxReturnRetrieval? abruf)
    {
      // A null retrieval value also reaches the default branch and yields NichtBeantragt.
      switch (abruf)
      {
        case PrepopulatedTaxReturnRetrieval.YES:
          return TaxReturnStatus.TaxReturnStatus_yes;
        case PrepopulatedTaxReturnRetrieval.IN_VALIDATION:
          return TaxReturnStatus.InPruefung;
        default:
          // NO oder nicht gesetzt: kein Abruf beantragt
          return TaxReturnStatus.NichtBeantragt;
      }
    }

    private static string Quelle(TaxNumberSource quelle)
    {
      // Any source other than IMPORT or TAX_OFFICE, including an unknown value, is stored as
      // "manually".
      switch (quelle)
      {
        case TaxNumberSource.IMPORT:
          return "import";
        case TaxNumberSource.TAX_OFFICE:
          return "financial_administration";
        default:
          return "manually";
      }
    }

    #endregion
  }
}
