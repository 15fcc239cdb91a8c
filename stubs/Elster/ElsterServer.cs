// Stand-in for the tax authority's ELSTER server (outside code) behind the ERiC and OTTO
// stand-ins: a local mailbox folder named by the environment variable ELSTER_POSTFACH.
//  - Every provision (Bereitstellung) is one XML file in that folder:
//      <Bereitstellung datenart="DivaBescheidESt" id="..." ticket="...">
//        <Meta name="steuernummer">9198012345678</Meta>
//        <Anhang bezeichnung="..." typ="pdf" referenzId="..." datei="file.pdf"/>
//        <Datenpaket referenzId="..." datei="file.xml"/>
//      </Bereitstellung>
//    the files named by "datei" lie beside it. A confirmed provision gets bestaetigt="true".
//  - Accepted BRM / power-of-attorney requests are kept in the subfolder Eingang.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Dorrinex.Business.Global.EricMtApiWrapper
{
    /// <summary>
    /// Answers ERiC transfer documents from the local mailbox folder. Bearbeite reads the transfer
    /// header's DatenArt and sends mailbox queries, confirmations and power-of-attorney lists to
    /// the provision files that Bereitstellungen reads, or checks a BRM request and stores it in
    /// Eingang. It then wraps the result through Antwort in an Elster reply document. All reads and
    /// writes of the folder run under one static lock.
    /// </summary>
    internal static class ElsterServer
    {
        private static readonly object Sync = new object();
        private static readonly XNamespace Ns = EricMt.ElsterNs;
        private static readonly XNamespace DatenabholungNs = "http://finkonsens.de/elster/elsterdatenabholung/v3";

        /// <summary>The mailbox folder, or null when no server is configured.</summary>
        internal static string Postfach
        {
            get
            {
                var dir = Environment.GetEnvironmentVariable("ELSTER_POSTFACH");
                return string.IsNullOrEmpty(dir) || !Directory.Exists(dir) ? null : dir;
            }
        }

        /// <summary>The provision files of the mailbox.</summary>
        internal static IEnumerable<(string Datei, XElement Bereitstellung)> Bereitstellungen(string postfach)
        {
            foreach (var datei in Directory.GetFiles(postfach, "*.xml").OrderBy(d => d, StringComparer.Ordinal))
            {
                XElement xml;
                try
                {
                    xml = XElement.Load(datei);
                }
                catch (System.Xml.XmlException)
                {
                    continue;
                }
                if (xml.Name.LocalName == "Bereitstellung")
                    yield return (datei, xml);
            }
        }

        /// <summary>
        /// The keystore argument is never read, so no certificate is checked, unlike the ELSTER
        /// server, which accepts a send-Auth transfer only from an authenticated sender.
        /// </summary>
        internal static eric_fehlercode Bearbeite(XDocument doc, string keystore, out string serverantwort, out string fehler)
        {
            serverantwort = null;
            fehler = null;
            var postfach = Postfach;
            if (postfach == null)
            {
                fehler = "Der ELSTER-Server (Postfachordner ELSTER_POSTFACH) ist nicht erreichbar.";
                return eric_fehlercode.ERIC_TRANSFER_ERR_CONNECTSERVER;
            }
            var th = doc.Root.Element(Ns + "TransferHeader");
            var verfahren = (string)th.Element(Ns + "Verfahren");
            var datenart = (string)th.Element(Ns + "DatenArt");
            var nutzdaten = doc.Root.Descendants(Ns + "Nutzdaten").Select(n => n.Elements().First()).ToList();
            lock (Sync)
            {
                List<XElement> antwort;
                switch (datenart)
                {
                    case "PostfachAnfrage":
                        antwort = nutzdaten.Select(n => PostfachAnfrage(postfach, n)).ToList();
                        break;
                    case "PostfachBestaetigung":
                        antwort = new List<XElement>();
                        foreach (var n in nutzdaten)
                            if (!PostfachBestaetigung(postfach, n, out fehler))
                            {
                                serverantwort = Antwort(th, 1, fehler, null);
                                return eric_fehlercode.ERIC_GLOBAL_PRUEF_FEHLER;
                            }
                        break;
                    case "VMErgebnisListeVNSicht":
                        antwort = new List<XElement> { VollmachtListe(postfach, nutzdaten[0].Name.Namespace) };
                        break;
                    default:
                        if (verfahren != "ElsterBRM")
                        {
                            fehler = $"Verfahren {verfahren} / Datenart {datenart} wird vom Server nicht angenommen.";
                            serverantwort = Antwort(th, 1, fehler, null);
                            return eric_fehlercode.ERIC_GLOBAL_PRUEF_FEHLER;
                        }
                        fehler = PruefeBrm(datenart, nutzdaten[0]);
                        if (fehler != null)
                        {
                            serverantwort = Antwort(th, 1, fehler, null);
                            return eric_fehlercode.ERIC_GLOBAL_PRUEF_FEHLER;
                        }
                        var eingang = Directory.CreateDirectory(Path.Combine(postfach, "Eingang")).FullName;
                        var nummer = Directory.GetFiles(eingang, "*.xml").Length + 1;
                        doc.Save(Path.Combine(eingang, $"{nummer:D4}_{datenart}.xml"));
                        antwort = new List<XElement>();
                        break;
                }
                serverantwort = Antwort(th, 0, "Die Daten wurden erfolgreich angenommen.", antwort);
                return eric_fehlercode.ERIC_OK;
            }
        }

        /// <summary>The required parts of a BRM request; null when it is complete.</summary>
        private static string PruefeBrm(string datenart, XElement nutzdaten)
        {
            var inhalt = nutzdaten.Elements().FirstOrDefault();
            string Wert(string name) => inhalt?.Elements().FirstOrDefault(e => e.Name.LocalName == name)?.Value;
            switch (datenart)
            {
                case "VMoVMVStBAnlage":
                case "AbrufvollmachtAnlage":
                    var geber = inhalt?.Elements().FirstOrDefault(e => e.Name.LocalName == "Vollmachtgeber");
                    var person = geber?.Elements().FirstOrDefault(e => e.Name.LocalName == "NatuerlichePerson" || e.Name.LocalName == "NichtNatuerlichePerson");
                    if (person == null || person.Elements().All(e => string.IsNullOrWhiteSpace(e.Value)))
                        return "Vollmachtgeber: Angaben zur natürlichen oder nicht natürlichen Person fehlen.";
                    return null;
                case "VMoVMVFreischaltung":
                    if (string.IsNullOrWhiteSpace(Wert("VollmachtID")) || string.IsNullOrWhiteSpace(Wert("Vollmachtcode")))
                        return "VollmachtID und Vollmachtcode sind anzugeben.";
                    return null;
                case "VMWiderruf":
                case "VMoVMVStBUpdate":
                    if (string.IsNullOrWhiteSpace(Wert("VollmachtID")))
                        return "VollmachtID ist anzugeben.";
                    return null;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Answers a mailbox query with one entry per requested Datenart (hit count, provisions),
        /// at most "max" provisions in all;
        /// einschraenkung "alle" includes confirmed provisions, otherwise they are left out.
        /// </summary>
        private static XElement PostfachAnfrage(string postfach, XElement datenabholung)
        {
            XNamespace d = datenabholung.Name.Namespace;
            var anfrage = datenabholung.Element(d + "PostfachAnfrage");
            var alle = (string)anfrage.Attribute("einschraenkung") == "alle";
            var max = int.TryParse((string)anfrage.Attribute("max"), out var m) ? m : int.MaxValue;
            var namen = anfrage.Elements(d + "DatenartBereitstellung").Select(e => (string)e.Attribute("name")).ToList();
            var treffer = Bereitstellungen(postfach)
                .Where(b => namen.Contains((string)b.Bereitstellung.Attribute("datenart")))
                .Where(b => alle || (string)b.Bereitstellung.Attribute("bestaetigt") != "true")
                .Take(max)
                .Select(b => b.Bereitstellung)
                .ToList();
            var antwort = new XElement(d + "PostfachAnfrageAntwort");
            // Je angefragter Datenart ein Eintrag mit der Trefferzahl (auch 0).
            foreach (var name in namen.Distinct())
            {
                var gruppe = treffer.Where(b => (string)b.Attribute("datenart") == name).ToList();
                antwort.Add(new XElement(d + "DatenartBereitstellung",
                    new XAttribute("name", name),
                    new XAttribute("anzahltreffer", gruppe.Count),
                    gruppe.Count == 0 ? null : new XElement(d + "Bereitstellungen", gruppe.Select(b => new XElement(d + "Bereitstellung",
                        new XAttribute("bereitstellungsticket", (string)b.Attribute("ticket") ?? ""),
                        new XAttribute("id", (string)b.Attribute("id")),
                        new XElement(d + "MetaInformationen", b.Elements("Meta").Select(meta =>
                            new XElement(d + "Meta", new XAttribute("name", (string)meta.Attribute("name")), meta.Value))),
                        b.Elements("Anhang").Any()
                            ? new XElement(d + "Anhaenge", b.Elements("Anhang").Select(a => new XElement(d + "Anhang",
                                new XElement(d + "Dateibezeichnung", (string)a.Attribute("bezeichnung")),
                                new XElement(d + "Dateityp", (string)a.Attribute("typ")),
                                new XElement(d + "DateiReferenzId", (string)a.Attribute("referenzId")))))
                            : null,
                        b.Element("Datenpaket") != null
                            ? new XElement(d + "Datenpaket", new XElement(d + "ReferenzId", (string)b.Element("Datenpaket").Attribute("referenzId")))
                            : null)))));
            }
            return new XElement(d + "Datenabholung", new XAttribute("version", "32"), antwort);
        }

        /// <summary>Marks the confirmed provisions; an unknown id fails the whole confirmation.</summary>
        private static bool PostfachBestaetigung(string postfach, XElement datenabholung, out string fehler)
        {
            fehler = null;
            var ids = datenabholung.Descendants().Where(e => e.Name.LocalName == "Bereitstellung").Select(e => (string)e.Attribute("id")).ToList();
            if (ids.Count == 0)
            {
                fehler = "PostfachBestaetigung: keine Bereitstellung angegeben.";
                return false;
            }
            var vorhanden = Bereitstellungen(postfach).ToDictionary(b => (string)b.Bereitstellung.Attribute("id"));
            var unbekannt = ids.Where(id => id == null || !vorhanden.ContainsKey(id)).ToList();
            if (unbekannt.Count > 0)
            {
                fehler = "PostfachBestaetigung: unbekannte Bereitstellung " + string.Join(", ", unbekannt);
                return false;
            }
            foreach (var id in ids)
            {
                var b = vorhanden[id];
                b.Bereitstellung.SetAttributeValue("bestaetigt", "true");
                b.Bereitstellung.Save(b.Datei);
            }
            return true;
        }

        /// <summary>The accepted power-of-attorney requests of the Eingang folder.</summary>
        private static XElement VollmachtListe(string postfach, XNamespace ns)
        {
            var eingang = Path.Combine(postfach, "Eingang");
            var liste = new XElement(ns + "VMErgebnisListeVNSicht", new XAttribute("version", "1"));
            if (!Directory.Exists(eingang))
                return liste;
            foreach (var datei in Directory.GetFiles(eingang, "*.xml").OrderBy(d => d, StringComparer.Ordinal))
            {
                var doc = XDocument.Load(datei);
                var nutzdaten = doc.Root.Descendants(Ns + "Nutzdaten").First().Elements().First();
                string Wert(string name) => nutzdaten.Descendants().FirstOrDefault(e => e.Name.LocalName == name)?.Value;
                var name = Wert("Firmenname") ?? string.Join(", ", new[] { Wert("Name"), Wert("Vorname") }.Where(s => s != null));
                liste.Add(new XElement(ns + "Vollmacht",
                    new XElement(ns + "Eingang", Path.GetFileNameWithoutExtension(datei)),
                    new XElement(ns + "Datenart", (string)doc.Root.Element(Ns + "TransferHeader").Element(Ns + "DatenArt")),
                    new XElement(ns + "Vollmachtgeber", name),
                    // a new power of attorney gets its VollmachtID from the server: "VM" and its Eingang number
                    new XElement(ns + "VollmachtID", Wert("VollmachtID") ?? "VM" + Path.GetFileName(datei).Substring(0, 4))));
            }
            return liste;
        }

        private static string Antwort(XElement th, int code, string text, List<XElement> nutzdaten)
        {
            var rc = new XElement(Ns + "RC", new XElement(Ns + "Rueckgabe", new XElement(Ns + "Code", code), new XElement(Ns + "Text", text)));
            var header = new XElement(Ns + "TransferHeader", new XAttribute("version", "11"),
                th.Element(Ns + "Verfahren"), th.Element(Ns + "DatenArt"), new XElement(Ns + "Vorgang", "send-Auth"),
                new XElement(Ns + "TransferTicket", Guid.NewGuid().ToString("N").Substring(0, 16)), new XElement(rc));
            var datenteil = new XElement(Ns + "DatenTeil",
                (nutzdaten == null || nutzdaten.Count == 0 ? new List<XElement> { null } : nutzdaten).Select((n, i) =>
                    new XElement(Ns + "Nutzdatenblock",
                        new XElement(Ns + "NutzdatenHeader", new XAttribute("version", "12"),
                            new XElement(Ns + "NutzdatenTicket", i + 1), new XElement(rc)),
                        n == null ? null : new XElement(Ns + "Nutzdaten", n))));
            return new XDocument(new XElement(Ns + "Elster", header, datenteil)).ToString();
        }
    }
}
