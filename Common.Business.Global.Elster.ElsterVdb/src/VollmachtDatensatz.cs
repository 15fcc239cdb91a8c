using System;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

using RConnect.Definitions;

namespace Common.Business.Global.Elster.ElsterVdb
{
    /// <summary>
    /// Basis der ELSTER-Datensätze: verpackt die Nutzdaten in den Elster-Umschlag
    /// (Elster/DatenTeil/Nutzdatenblock mit NutzdatenHeader und Nutzdaten) und liefert ihn als
    /// Text für CreateTH. Die Nutzdaten kommen entweder typisiert (NutzdatenCType, per
    /// XmlSerializer) oder direkt als XML (überschriebenes NutzdatenElement).
    /// </summary>
    internal abstract class VollmachtDatensatz
    {
        /// <summary>Namensraum des Elster-Umschlags.</summary>
        protected readonly XNamespace _xmlns = "http://www.elster.de/elsterxml/schema/v11";

        protected readonly IVollmacht _recht;

        protected VollmachtDatensatz(IVollmacht recht)
        {
            _recht = recht;
        }

        protected abstract object NutzdatenCType { get; }

        protected abstract Type TypeOfNutzdaten { get; }

        /// <summary>Das Element Nutzdaten: die typisierten Nutzdaten, mit dem XmlSerializer geschrieben.</summary>
        protected virtual XElement NutzdatenElement
        {
            get
            {
                var namespaces = new XmlSerializerNamespaces();
                namespaces.Add(string.Empty, _xmlns.NamespaceName);
                var doc = new XDocument();
                using (XmlWriter writer = doc.CreateWriter())
                {
                    new XmlSerializer(TypeOfNutzdaten).Serialize(writer, NutzdatenCType, namespaces);
                }
                // Die Namensraum-Deklaration erbt das Element vom Umschlag.
                doc.Root.Attributes().Where(a => a.IsNamespaceDeclaration).Remove();
                return doc.Root;
            }
        }

        protected virtual XElement NutzdatenHeader =>
            new XElement(_xmlns + "NutzdatenHeader",
                new XAttribute("version", "12"),
                new XElement(_xmlns + "NutzdatenTicket", "1"),
                new XElement(_xmlns + "Empfaenger", new XAttribute("id", "L"), "CS"),
                new XElement(_xmlns + "Hersteller",
                    new XElement(_xmlns + "ProduktName", "CS+"),
                    new XElement(_xmlns + "ProduktVersion", "1.0")));

        /// <summary>Der ganze Datensatz: Elster/DatenTeil/Nutzdatenblock/(NutzdatenHeader, Nutzdaten).</summary>
        public virtual XElement Datensatz =>
            new XElement(_xmlns + "Elster",
                new XElement(_xmlns + "DatenTeil",
                    new XElement(_xmlns + "Nutzdatenblock",
                        NutzdatenHeader,
                        NutzdatenElement)));

        /// <summary>Der Datensatz als XML-Text (ohne TransferHeader; den setzt CreateTH).</summary>
        public string XmlAsString => Datensatz.ToString();
    }
}
