/*
 * Supplies the Freischaltung payload as hand-built XML rather than through the typed contract path
 * used by VollmachtDatensatzAnlage.
 */
using System;
using System.Xml.Linq;

namespace Common.Business.Global.Elster.ElsterVdb {
    internal class VollmachtDatensatzFreischaltung : VollmachtDatensatz {

        public VollmachtDatensatzFreischaltung(RConnect.Definitions.IVollmacht recht)
            : base(recht) {}	

        /// <summary>
        /// This class provides no typed payload; both typed members throw NotSupportedException.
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
                XNamespace ns = "http://finkonsens.de/elster/elsterbrm/vmovmvfreischaltung/v1";
                // The Nutzdaten wrapper uses the base _xmlns, while the nested elements use this
                // form's own namespace; an outer element with version "1" holds an inner element
                // of the same name, carrying AntragsId as VollmachtID and Freischaltcode as
                // Vollmachtcode.
                return new XElement(_xmlns + "Nutzdaten",
                       new XElement(ns + "VMoVMVFreischaltung", new XAttribute("version", "1"),
                            new XElement(ns + "VMoVMVFreischaltung",
                                new XElement(ns + "VollmachtID", _recht.AntragsId),
                                new XElement(ns + "Vollmachtcode", _recht.Freischaltcode)
                            )
                        )
                   );
                
            }
        }
    }
}
