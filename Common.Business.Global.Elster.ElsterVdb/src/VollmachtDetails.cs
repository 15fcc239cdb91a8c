/*
 * Supplies the VollmachtDetails payload as hand-built XML; the typed members throw
 * NotSupportedException.
 */
using System;
using System.Xml.Linq;

namespace Common.Business.Global.Elster.ElsterVdb {
    internal class VollmachtDetails : VollmachtDatensatz {

        public VollmachtDetails(RConnect.Definitions.IVollmacht recht)
            : base(recht) {}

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
                XNamespace ns = "http://finkonsens.de/elster/elsterbrm/vollmachtdetails/v10";
                // The payload is only an empty VollmachtDetails element with version "10" inside
                // Nutzdaten, so no field of _recht is read here.
                return new XElement(_xmlns + "Nutzdaten",
                       new XElement(ns + "VollmachtDetails", new XAttribute("version", "10")));
            }
        }
    }
}
