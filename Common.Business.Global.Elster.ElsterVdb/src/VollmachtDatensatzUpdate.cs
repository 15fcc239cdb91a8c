/*
 * Builds the typed payload for changing an existing power of attorney. NutzdatenCType reads the
 * IVollmacht passed to the constructor and assembles a NutzdatenCType_VMoVMVStBUpdate graph, and
 * TypeOfNutzdaten names that type so the base class's XmlSerializer can write it into the
 * Nutzdaten element of the envelope. Tax numbers are split into known numbers and a new
 * registration at a tax office. Disclosure rights and DIVA participation become optional blocks
 * that stay null when they are not granted.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Dorrinex.ModelSystem.Contracts.Elster.VMoVMVStBUpdate10;
using Dorrinex.Steuern.Types;

namespace Common.Business.Global.Elster.ElsterVdb {
    /// <summary>
    /// Änderung einer bestehenden Vollmacht (VMoVMVStBUpdate): die VollmachtID (AntragsId) mit
    /// Bekanntgabevollmacht, Steuernummern und DIVA-Teilnahme.
    /// </summary>
    internal class VollmachtDatensatzUpdate : VollmachtDatensatz {

        public VollmachtDatensatzUpdate(RConnect.Definitions.IVollmacht recht)
            : base(recht) {
        }

        /// <summary>
        /// This must be the runtime type of the object returned by NutzdatenCType, because the base
        /// class creates its XmlSerializer from this type and then serializes that object.
        /// </summary>
        protected override Type TypeOfNutzdaten {
            get { return typeof(NutzdatenCType_VMoVMVStBUpdate); }
        }

        protected override object NutzdatenCType {
            get {
                var bekannte = new List<BekannteSteuernummer_m1822733925_CType>();
                NeuaufnahmeSteuernummer_m1822733925_CType neue = null;
                // A null list is treated as empty, which leads to no Steuernummern block. Only one
                // new registration is kept: each empty number or number ending in "/NEU"
                // overwrites the previous one, so the last tax office wins. For example, entries
                // ("", office 2166) and ("123/456/NEU", office 3101) leave neue with Finanzamt
                // "3101".
                foreach (var stnr in _recht.SteuernummerFinanzamtListe() ?? new List<RConnect.Definitions.SteuernummerFinanzamt>()) {
                    // Wie bei der Anlage: leere oder auf "/NEU" endende Steuernummer = Neuaufnahme beim Finanzamt.
                    if (string.IsNullOrEmpty(stnr.Steuernummer) || stnr.Steuernummer.EndsWith("/NEU"))
                        neue = new NeuaufnahmeSteuernummer_m1822733925_CType { Finanzamt = string.Format("{0}", stnr.FinanzamtsNr) };
                    else
                        bekannte.Add(new BekannteSteuernummer_m1822733925_CType {
                            Steuernummer = ElsterSteuernummer.BuildElsterSteuernummer(string.Format("{0}", stnr.FinanzamtsNr), stnr.Steuernummer)
                        });
                }

                Bekanntgabevollmacht_m1822733925_CType bekanntgabe = null;
                // The block is created only when at least one right is granted. Both values are
                // always X, but each one is written only when its Specified flag is true. For
                // example, Mahnungen true and Steuerbescheide false yields only
                // EntgegennahmeMahnungen.
                if (_recht.EntgegennahmeMahnungen || _recht.EntgegennahmeSteuerbescheide) {
                    bekanntgabe = new Bekanntgabevollmacht_m1822733925_CType {
                        EntgegennahmeMahnungen = JaXBaseSType.X, EntgegennahmeMahnungenSpecified = _recht.EntgegennahmeMahnungen,
                        EntgegennahmeSteuerbescheide = JaXBaseSType.X, EntgegennahmeSteuerbescheideSpecified = _recht.EntgegennahmeSteuerbescheide
                    };
                }

                // VollmachtID is taken from AntragsId. Steuernummern stays null when there is
                // neither a known nor a new number, and Diva stays null unless DivaTeilnahme is
                // set.
                return new NutzdatenCType_VMoVMVStBUpdate {
                    VMoVMVStBUpdate = new VMoVMVStBUpdate_CType {
                        VMoVMVStBUpdate = new VMoVMVStBUpdate_m1822733925_CType {
                            VollmachtID = _recht.AntragsId,
                            Bekanntgabevollmacht = bekanntgabe,
                            Steuernummern = bekannte.Any() || neue != null
                                ? new Steuernummern_m1822733925_CType { BekannteSteuernummer = bekannte.ToArray(), NeuaufnahmeSteuernummer = neue }
                                : null,
                            Diva = _recht.DivaTeilnahme ? new Diva_m1822733925_CType { DivaTeilnahme = JaXBaseSType.X, DivaTeilnahmeSpecified = true } : null
                        }
                    }
                };
            }
        }
    }
}
