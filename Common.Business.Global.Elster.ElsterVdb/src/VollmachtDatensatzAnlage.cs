/*
 * Builds the typed payload object for the VMoVMVStBAnlage record from the _recht data held by the
 * base class. The NutzdatenCType getter splits the tax-number list into known and new entries,
 * chooses a natural-person or company block from MandantenType, and nests everything into the
 * generated contract types. Optional sections come from four helpers, and each returns null when
 * none of its inputs is set. Every X flag is written together with its Specified property set to
 * true, the usual pairing for optional value fields in XmlSerializer-style contract classes.
 */
using System;

using Dorrinex.ModelSystem.Contracts.Elster.VMoVMVStBAnlage10;
using Dorrinex.Steuern.Types;

namespace Common.Business.Global.Elster.ElsterVdb {
    internal class VollmachtDatensatzAnlage : VollmachtDatensatz {

        public VollmachtDatensatzAnlage(RConnect.Definitions.IVollmacht recht)
            : base(recht) {
        }

        /// <summary>
        /// Reports the runtime type of the object NutzdatenCType returns, so the two overrides have
        /// to be kept in step.
        /// </summary>
        protected override Type TypeOfNutzdaten {
            get {return typeof (NutzdatenCType_VMoVMVStBAnlage);}
        }

        protected override object NutzdatenCType {
            get {
                int anzahlBekannte = 0;
                NeuaufnahmeSteuernummer_m666268197_CType neueSteuernummer = null;
                // The array is sized for the whole list, though only entries that are not new take
                // a slot.
                BekannteSteuernummer_m666268197_CType[] bekannteSteuernummern = new BekannteSteuernummer_m666268197_CType[_recht.SteuernummerFinanzamtListe().Count];
                foreach (RConnect.Definitions.SteuernummerFinanzamt stnr in _recht.SteuernummerFinanzamtListe()) {
                    // An empty number or one ending in "/NEU" marks a tax number still to be
                    // assigned; if several entries match, each overwrites neueSteuernummer and
                    // only the last one in the list is sent.
                    if (string.IsNullOrEmpty(stnr.Steuernummer) || stnr.Steuernummer.EndsWith("/NEU")) {
                        // A new entry carries only the tax office number, rendered as text; the
                        // known-number branch instead passes both values to
                        // ElsterSteuernummer.BuildElsterSteuernummer.
                        neueSteuernummer = new NeuaufnahmeSteuernummer_m666268197_CType() {Finanzamt = string.Format("{0}", stnr.FinanzamtsNr)};
                    }
                    else {
                        // Known numbers are packed from index 0 upward, in list order. anzahlBekannte counts
                        // only the entries that were actually filled.
                        bekannteSteuernummern[anzahlBekannte++] =
                            new BekannteSteuernummer_m666268197_CType() {
                                Steuernummer = ElsterSteuernummer.BuildElsterSteuernummer(string.Format("{0}", stnr.FinanzamtsNr), stnr.Steuernummer)
                            };
                    }
                }

                // At most one of these two is set; for any MandantenType other than the three
                // tested below, both stay null and Vollmachtgeber is sent empty.
                NatuerlichePerson_m607457298_CType person = null;
                NichtNatuerlichePerson_m607457298_CType unternehmer = null;
                // Arbeitnehmer and FreierBerufler both map to the natural-person block.
                if (_recht.MandantenType == RConnect.Definitions.Enums.MandantenType.Arbeitnehmer || _recht.MandantenType == RConnect.Definitions.Enums.MandantenType.FreierBerufler) {
                    // The birth date is written as a two-digit day, a two-digit month and a
                    // four-digit year, separated by dots (dd.MM.yyyy).
                    person = new NatuerlichePerson_m607457298_CType {
                        Identifikationsnummer = _recht.SteuerId,
                        Geburtsdatum = string.Format("{0:dd}.{0:MM}.{0:yyyy}", _recht.Geburtstag),
                        Name = _recht.Name,
                        Vorname = _recht.Vorname
                    };
                    
                }
                else if (_recht.MandantenType == RConnect.Definitions.Enums.MandantenType.Unternehmer) {
                    // Companies supply only Firmenname; no tax identifier or birth date is sent
                    // for them.
                    unternehmer = new NichtNatuerlichePerson_m607457298_CType {
                        Firmenname = _recht.Firmenname
                    };
                }

                // Untervollmachten and Diva appear only when their flags are true, while
                // ErloeschenVollmacht is always present with an explicit yes or no value.
                return new NutzdatenCType_VMoVMVStBAnlage() {
                    VMoVMVStBAnlage = new VMoVMVStBAnlage_CType() {
                        VMoVMVStBAnlage = new VMoVMVStBAnlage_907919129_CType() {
                            Vollmachtgeber = new Vollmachtgeber_m1011358975_CType() {NatuerlichePerson = person, NichtNatuerlichePerson = unternehmer},
                            Untervollmachten = _recht.UntervollmachtenMoeglich ? new Untervollmachten_m1011358975_CType() {UntervollmachtenMoeglich = JaXBaseSType.X, UntervollmachtenMoeglichSpecified = true} : null,
                            Ausschluss = GetAusschluss(),
                            Bekanntgabevollmacht = GetBekanntgabevollmacht(),
                            ZeitlicheVertretung = GetZeitlicheVertretung(),
                            ErloeschenVollmacht = new ErloeschenVollmacht_m1011358975_CType() {VollmachtErloeschen = _recht.ErloeschenVollmacht ? Enum_VMoVMVStBAnlage_ErloeschenVollmacht_VollmachtErloeschen_SType.JaDieVollmachtErloescht : Enum_VMoVMVStBAnlage_ErloeschenVollmacht_VollmachtErloeschen_SType.NeinDieVollmachtErloeschtNicht, VollmachtErloeschenSpecified = true},
                            Abrufbefugnis = GetAbrufbefugnis(),
                            Steuernummern = new Steuernummern_m1011358975_CType() {
                                BekannteSteuernummer = bekannteSteuernummern,
                                NeuaufnahmeSteuernummer = neueSteuernummer
                            },
                            Diva = _recht.DivaTeilnahme ? new Diva_m1011358975_CType() {DivaTeilnahme = JaXBaseSType.X, DivaTeilnahmeSpecified = true} : null
                        }
                    }
                };
            }
        }

        /// <summary>
        /// Turns the comma-separated _recht.Ausschluss text into parsed enum entries, one per
        /// token, or returns null when the text is null or empty.
        /// </summary>
        private SteuerartenUndVerfahren_m2069678751_CType[] GetAusschluss() {
            if (string.IsNullOrEmpty(_recht.Ausschluss)) {
                return null;
            }

            string[] ausschluesse = _recht.Ausschluss.Split(',');
            SteuerartenUndVerfahren_m2069678751_CType[] result = new SteuerartenUndVerfahren_m2069678751_CType[ausschluesse.Length];
            int i = 0;
            foreach (string ausschluss in ausschluesse) {
                Enum_VMoVMVStBAnlage_Ausschluss_SteuerartenUndVerfahren_SteuerartOderVerfahren_SType steuerart;
                // Tokens that fail to parse are skipped without error, and the next parsed token
                // takes the next free index; for "A,?,B" with A and B valid, A lands at 0 and B at
                // 1.
                if (Enum.TryParse(ausschluss, out steuerart)) {
                    result[i++] = new SteuerartenUndVerfahren_m2069678751_CType() { SteuerartOderVerfahren = steuerart, SteuerartOderVerfahrenSpecified=true };
                }
            }
            return result;
        }

        /// <summary>
        /// Returns null when neither receipt flag is set; otherwise only the flags that are true
        /// are marked X, and any other stays unset.
        /// </summary>
        private Bekanntgabevollmacht_m1011358975_CType GetBekanntgabevollmacht() {
            if (!_recht.EntgegennahmeMahnungen && !_recht.EntgegennahmeSteuerbescheide) {
                return null;
            }
            Bekanntgabevollmacht_m1011358975_CType result = new Bekanntgabevollmacht_m1011358975_CType();
            if (_recht.EntgegennahmeMahnungen) {
                result.EntgegennahmeMahnungen = JaXBaseSType.X;
                result.EntgegennahmeMahnungenSpecified = true;
            }
            if (_recht.EntgegennahmeSteuerbescheide) {
                result.EntgegennahmeSteuerbescheide = JaXBaseSType.X;
                result.EntgegennahmeSteuerbescheideSpecified = true;
            }
            return result;
        }

        /// <summary>
        /// Treats a null or DateTime.MinValue bound as unset, and returns null only when both
        /// bounds are unset.
        /// </summary>
        private ZeitlicheVertretung_m1011358975_CType GetZeitlicheVertretung() {
            if ((_recht.GueltigVon == null || _recht.GueltigVon == DateTime.MinValue)
                && (_recht.Gueltigkeitsdauer == null || _recht.Gueltigkeitsdauer == DateTime.MinValue)) {
                return null;
            }
            string von = null;
            if (_recht.GueltigVon != null && _recht.GueltigVon != DateTime.MinValue) {
                // Only the four-digit year is sent as AbVZ; month and day are dropped.
                von = string.Format("{0:yyyy}", _recht.GueltigVon);
            }
            string bis = null;
            if (_recht.Gueltigkeitsdauer != null && _recht.Gueltigkeitsdauer != DateTime.MinValue) {
                // Gueltigkeitsdauer is likewise reduced to its year and sent as BisVZ, so either
                // bound can be present alone.
                bis = string.Format("{0:yyyy}", _recht.Gueltigkeitsdauer);
            }
            return new ZeitlicheVertretung_m1011358975_CType { Vollmachtsdauer = new Vollmachtsdauer_1657308138_CType { AbVZ = von, BisVZ = bis } };
        }

        /// <summary>
        /// Follows the same pattern as GetBekanntgabevollmacht: it returns null when both flags are
        /// false, and otherwise sets an X for each flag that is true.
        /// </summary>
        private Abrufbefugnis_m1011358975_CType GetAbrufbefugnis() {
            if (!_recht.AbrufbefugnisNichtErteilt && !_recht.UnbeschraenkteAbrufbefugnis) {
                return null;
            }
            var result = new Abrufbefugnis_m1011358975_CType();
            if (_recht.AbrufbefugnisNichtErteilt) {
                result.AbrufbefugnisNichtErteilt = JaXBaseSType.X;
                result.AbrufbefugnisNichtErteiltSpecified = true;
            }
            if (_recht.UnbeschraenkteAbrufbefugnis) {
                result.UnbeschraenkteAbrufbefugnis = JaXBaseSType.X;
                result.UnbeschraenkteAbrufbefugnisSpecified = true;
            }
            return result;
        }
    }
}
