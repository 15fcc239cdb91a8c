/*
 * Presents a power-of-attorney right as an IVollmacht, reading every value straight from the
 * wrapped right at each access, so later changes to the right show through. Status is the only
 * property that writes back, and Store saves the wrapped right itself.
 */
namespace Common.Business.Global.Elster.VdbVvw
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using RConnect.Definitions;

    /// <summary>
    /// Ein Recht des Vollmachtsverwalters, wie es die ELSTER-Aufträge (IElsterBrmProvider) als
    /// Vollmacht lesen; Status und Store gehen an das Recht.
    /// </summary>
    internal class VdbVvwVollmacht : IVollmacht
    {
        private readonly IVdbVvwRecht _recht;

        internal VdbVvwVollmacht(IVdbVvwRecht recht)
        {
            _recht = recht;
        }

        internal IVdbVvwRecht Recht => _recht;

        public AntragsStatus Status
        {
            get { return _recht.Status; }
            set { _recht.Status = value; }
        }

        public int Store() => _recht.Store();

        public string Ordnungsbegriff => _recht.Ordnungsbegriff;
        public RConnect.Definitions.Enums.MandantenType MandantenType => _recht.AuthorisationPersonType;
        public string SteuerId => _recht.SteuerId;
        public string Name => _recht.Name;
        public string Vorname => _recht.Vorname;
        public string Firmenname => _recht.AuthorisationCompanyName;
        /// <summary>
        /// DateTime.MinValue is the stored "no birthday" (see AddNewVdbVvwRechte) and becomes null
        /// here.
        /// </summary>
        public DateTime? Geburtstag => _recht.Geburtstag == DateTime.MinValue ? (DateTime?)null : _recht.Geburtstag;

        /// <summary>
        /// Builds a new list of copies with office number and tax number at each call; a missing
        /// list gives an empty one.
        /// </summary>
        public IList<SteuernummerFinanzamt> SteuernummerFinanzamtListe()
        {
            return (_recht.SteuernummerFinanzamtListe ?? new List<SteuernummerFinanzamtDaten>())
                .Select(s => new SteuernummerFinanzamt { FinanzamtsNr = s.FinanzamtsNr, Steuernummer = s.Steuernummer })
                .ToList();
        }

        public bool UntervollmachtenMoeglich => _recht.AuthorisationIsSubauthorisation;
        public bool EntgegennahmeMahnungen => _recht.AuthorisationIsEnforcement;
        public bool EntgegennahmeSteuerbescheide => _recht.AuthorisationIsTaxAssessment;
        public bool ErloeschenVollmacht => _recht.AuthorisationIsDeletePreviousAuthorisation;
        /// <summary>
        /// True only when the right's type is exactly the name of AntragsTyp.keinAbruf.
        /// </summary>
        public bool AbrufbefugnisNichtErteilt => _recht.ArtdesRechts == nameof(AntragsTyp.keinAbruf);
        public bool UnbeschraenkteAbrufbefugnis => _recht.AuthorisationIsUnlimitedDataRetrieval;
        public bool DivaTeilnahme => _recht.AuthorisationIsDigitalNotification;
        public string Ausschluss => _recht.AuthorisationExclusion;
        public DateTime? GueltigVon => _recht.AuthorisationGültigVon;
        public DateTime? Gueltigkeitsdauer => _recht.Gueltigkeitsdauer;
        public string AntragsId => _recht.AntragsId;
        public string Freischaltcode => _recht.Freischaltcode;
    }
}
