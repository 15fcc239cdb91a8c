using System;
using System.Xml.Linq;

namespace Common.Business.Global.Elster.ElsterVdb {
    /// <summary>
    /// Abfrage der Vollmachten aus Sicht des Vollmachtnehmers (ElsterVollmachtDB,
    /// VMErgebnisListeVNSicht). Die Abfrage trägt nur ihre Version.
    /// </summary>
    internal class VMErgebnisListeVNSicht : VollmachtDatensatz {

        /// <summary>Version der Datenart (DatenartVersion = "VMErgebnisListeVNSicht_" + Version).</summary>
        public const string Version = "1";

        public VMErgebnisListeVNSicht()
            : base(null) {}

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
                XNamespace ns = "http://finkonsens.de/elster/elstervollmachtdb/vmergebnislistevnsicht/v" + Version;
                return new XElement(_xmlns + "Nutzdaten",
                       new XElement(ns + "VMErgebnisListeVNSicht", new XAttribute("version", Version)));
            }
        }
    }
}
