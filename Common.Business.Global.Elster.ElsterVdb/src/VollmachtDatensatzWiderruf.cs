/*
 * Supplies the Widerruf payload as hand-built XML, identifying the record only by its AntragsId.
 */
using System;
using System.Xml.Linq;

namespace Common.Business.Global.Elster.ElsterVdb {
    internal class VollmachtDatensatzWiderruf : VollmachtDatensatz {

        public VollmachtDatensatzWiderruf(RConnect.Definitions.IVollmacht recht)
            : base(recht) {}	

        /// <summary>
        /// No typed payload exists here; both typed members throw NotSupportedException.
        /// </summary>
        protected override object NutzdatenCType {
            get {
                throw new NotSupportedException();
            }
        }

        protected override Type TypeOfNutzdaten {
            get {
                throw new NotSupportedException();
            }
        }

        protected override XElement NutzdatenElement {
            get {
                XNamespace ns = "http://finkonsens.de/elster/elsterbrm/vmwiderruf/v1";
                // The payload has the same shape as the Freischaltung one: Nutzdaten in _xmlns, an
                // outer VMWiderruf with version "1" and an inner VMWiderruf holding VollmachtID,
                // but with no code element.
                return new XElement(_xmlns + "Nutzdaten",
                       new XElement(ns + "VMWiderruf", new XAttribute("version", "1"),
                            new XElement(ns + "VMWiderruf",
                                new XElement(ns + "VollmachtID", _recht.AntragsId)
                            )
                        )
                   );
                
            }
        }
    }
}
