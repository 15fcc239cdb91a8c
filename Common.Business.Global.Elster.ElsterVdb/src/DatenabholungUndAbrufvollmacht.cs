/*
 * Builds the XML payloads for four kinds of ELSTER records, each a VollmachtDatensatz: a mailbox
 * query, a retrieval of the items that query lists, a confirmation of fetched notices, and an
 * Abrufvollmacht attachment. DatenabholungAnfrage and AbrufvollmachtAnlage supply a typed payload
 * object plus its Type, while DatenabholungAbholung and DatenabholungBestaetigung assemble
 * XElement trees directly, override Datensatz, and throw on the typed members.
 * DatenabholungAbholung takes the same NutzdatenCType_Datenabholung type that the query builds,
 * and reads the list of provided items from it. Only AbrufvollmachtAnlage passes a real IVollmacht
 * to the base; the other three pass null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml.Linq;

using RConnect.Definitions;
using Dorrinex.Steuern.Types;

using Dorrinex.ModelSystem.Contracts.Elster;
using Dorrinex.ModelSystem.Contracts.Elster.AbrufvollmachtAnlage1;

using Dorrinex.ModelSystem.Contracts.Elster.Datenabholung32;
using Common.Business.Global.Elster.ElsterVdb.Properties;
using RConnect.Definitions.Enums;

namespace Common.Business.Global.Elster.ElsterVdb
{
    /// <summary>
    /// Confirms fetched notices in one payload block; the null passed to the base means no
    /// IVollmacht exists, and nothing in this class reads it.
    /// </summary>
    internal class DatenabholungBestaetigung : VollmachtDatensatz
    {
        /// <summary>
        /// Enumerated again on every read of NutzdatenElement, so a lazy sequence is re-evaluated
        /// each time.
        /// </summary>
        private readonly IEnumerable<DivaBescheid> _Bescheide;
        private readonly string _DatenLieferant;

        public DatenabholungBestaetigung (IEnumerable<DivaBescheid> bescheide, string datenLieferant) : base (null)
        {
            _Bescheide = bescheide;
            _DatenLieferant = datenLieferant;
        }

        /// <summary>
        /// Unsupported because this record's payload is built only as XML in NutzdatenElement;
        /// calling this throws.
        /// </summary>
        protected override object NutzdatenCType
        {
            get { throw new NotSupportedException (); }
        }

        protected override Type TypeOfNutzdaten
        {
            get { throw new NotSupportedException (); }
        }

        protected override XElement NutzdatenElement
        {
            get
            {
                XNamespace ns = "http://finkonsens.de/elster/elsterdatenabholung/v3";

                // Holds one Bereitstellung element per confirmed notice; if no notice qualifies,
                // Bereitstellungen is sent empty.
                List<XElement> bestaetigungen = new List<XElement>();
                foreach (DivaBescheid bescheid in _Bescheide)
                {
                    // Only notices with return code OK_MitNutzdaten or OK_ohneNutzdaten are
                    // confirmed; every other return code is skipped.
                    if (bescheid.ReturnCode != DivaBescheidReturnCode.OK_MitNutzdaten &&
                        bescheid.ReturnCode != DivaBescheidReturnCode.OK_ohneNutzdaten)
                        continue;

                    bestaetigungen.Add (
                        new XElement (ns + "Bereitstellung",
                            new XAttribute ("id", bescheid.IdAbholung)));
                }

                // All confirmations go into a single Nutzdatenblock, which is why the ticket is
                // the fixed value "1".
                return new XElement (_xmlns + "DatenTeil",
                    new XElement (_xmlns + "Nutzdatenblock",
                        new XElement (_xmlns + "NutzdatenHeader",
                            new XAttribute ("version", headerVersionSType.Item12.XmlEnumToString()),
                            new XElement (_xmlns + "NutzdatenTicket", "1"),
                            new XElement (_xmlns + "Empfaenger", new XAttribute ("id", "L"), "CS"),
                            new XElement (_xmlns + "Hersteller",
                                new XElement (_xmlns + "ProduktName", "CS+"),
                                new XElement (_xmlns + "ProduktVersion", "1.0")),
                            new XElement (_xmlns + "DatenLieferant", _DatenLieferant)),
                        new XElement (_xmlns + "Nutzdaten",
                            new XElement (
                                new XElement (ns + "Datenabholung",
                                    new XAttribute ("version", "32"),
                                    new XElement (ns + "PostfachBestaetigung",
                                        new XElement (ns + "Bereitstellungen",
                                            bestaetigungen)))))));
            }
        }

        /// <summary>
        /// Wraps the DatenTeil directly in an Elster root in the _xmlns namespace, with no further
        /// element at this level.
        /// </summary>
        public override XElement Datensatz => new XElement (_xmlns + "Elster", NutzdatenElement);
    }

    internal class DatenabholungAbholung : VollmachtDatensatz
    {
        /// <summary>
        /// Answer to an earlier query; only its first DatenartBereitstellung entry is read.
        /// </summary>
        private readonly NutzdatenCType_Datenabholung _AnfrageResponse;
        private readonly string _DatenLieferant;
        /// <summary>
        /// Optional; when null, no Abholzertifikat element is written.
        /// </summary>
        private readonly string _publicKey;

        public DatenabholungAbholung (NutzdatenCType_Datenabholung anfrageResponse, string datenLieferant, string publicKey) : base (null)
        {
            _AnfrageResponse = anfrageResponse;
            _DatenLieferant = datenLieferant;
            _publicKey = publicKey;
        }

        protected override object NutzdatenCType
        {
            get { throw new NotSupportedException (); }
        }

        protected override Type TypeOfNutzdaten
        {
            get { throw new NotSupportedException (); }
        }

        protected override XElement NutzdatenElement
        {
            get
            {
                XNamespace ns = "http://finkonsens.de/elster/elsterdatenabholung/v3";

                // Collects one Nutzdatenblock per item to fetch, so zero items yield an empty
                // DatenTeil.
                XElement datenSatz = new XElement (_xmlns + "DatenTeil");
                // Numbers the blocks in order: the first gets ticket 1, the second 2, and so on.
                int ticket = 1;

                // Caps the batch at 100 whatever the setting says: MaxReceive 250 gives 100, 30
                // gives 30, and a negative value makes Take return nothing.
                int count = Math.Min (100, Settings.Default.MaxReceive);

                // Logs the cap, not the number of blocks built; fewer blocks result when fewer
                // items are provided.
                Static.Trace.TraceInformation ($"Anzahl abgeholte Bescheide: {count}");

                // Throws if DatenartBereitstellung is null or empty, since index 0 is read without
                // a check.
                foreach (PAAntwortBereitstellungCType bereitstellung in _AnfrageResponse.Datenabholung.PostfachAnfrageAntwort.DatenartBereitstellung[0].Bereitstellungen.Take (count))
                {
                    // A null public key is passed as null content, which XElement ignores, so
                    // Abholzertifikat is left out; each block asks for exactly one item by its
                    // bereitstellungsticket.
                    datenSatz.Add (
                        new XElement (_xmlns + "Nutzdatenblock",
                            new XElement (_xmlns + "NutzdatenHeader",
                                new XAttribute ("version", headerVersionSType.Item12.XmlEnumToString()),
                                new XElement (_xmlns + "NutzdatenTicket", ticket++),
                                new XElement (_xmlns + "Empfaenger",
                                    new XAttribute ("id", "L"),
                                    "CS"),
                                new XElement (_xmlns + "Hersteller",
                                    new XElement (_xmlns + "ProduktName", "Telrovo Tax and Accounting Deutschland"),
                                    new XElement (_xmlns + "ProduktVersion", "1.0")),
                                new XElement (_xmlns + "DatenLieferant", _DatenLieferant)),
                            new XElement (_xmlns + "Nutzdaten",
                                new XElement (
                                    new XElement (ns + "Datenabholung",
                                        new XAttribute ("version", "32"),
                                        _publicKey == null ? null : new XElement (ns + "Abholzertifikat", _publicKey),
                                        new XElement (ns + "Abholung",
                                            new XAttribute ("id", bereitstellung.bereitstellungsticket)))))));
                }

                // Returns the bare DatenTeil; Datensatz adds the Elster root around it.
                return datenSatz;
            }
        }

        public override XElement Datensatz => new XElement (_xmlns + "Elster", NutzdatenElement);
    }

    internal class DatenabholungAnfrage : VollmachtDatensatz
    {
        /// <summary>
        /// Sent as the max attribute, as a string, e.g. 50 becomes "50".
        /// </summary>
        private readonly int _count;
        /// <summary>
        /// Each name becomes one DatenartBereitstellung entry in the query, in list order.
        /// </summary>
        private readonly IList<string> _datenArt;

        public DatenabholungAnfrage (int count, IList<string> datenArt) : base (null)
        {
            _count = count;
            _datenArt = datenArt;
        }

        protected override object NutzdatenCType
        {
            get
            {
                // Builds a fresh object on every read, so the Einschraenkung setting is read anew
                // each time.
                NutzdatenCType_Datenabholung data =
                    new NutzdatenCType_Datenabholung
                    {
                        Datenabholung = new Datenabholung
                        {
                            version = DatenabholungVersion.Item32,
                            PostfachAnfrage = new PostfachAnfrageRequestCType
                            {
                                einschraenkung = Einschraenkung,
                                max = _count.ToString()
                            },
                        },
                    };

                // An empty name list gives an empty array rather than null.
                List<PostfachAnfrageDatenartBereitstellungCType> datenartListe =
                    new List<PostfachAnfrageDatenartBereitstellungCType>();

                foreach (string datenArt in _datenArt)
                {
                    datenartListe.Add(new PostfachAnfrageDatenartBereitstellungCType
                        {
                            name = datenArt,
                        });
                }

                data.Datenabholung.PostfachAnfrage.DatenartBereitstellung = datenartListe.ToArray();

                return data;
            }
        }

        /// <summary>
        /// Tells the base which type the object from NutzdatenCType is.
        /// </summary>
        protected override Type TypeOfNutzdaten => typeof (NutzdatenCType_Datenabholung);

        /// <summary>
        /// Defaults to "neue". Only the exact setting value "alle" widens the query, and a
        /// failure while reading the setting falls back to the default after tracing it.
        /// </summary>
        private PostfachAnfrageRequestCTypeEinschraenkung Einschraenkung
        {
            get
            {
                PostfachAnfrageRequestCTypeEinschraenkung einschraenkung = PostfachAnfrageRequestCTypeEinschraenkung.neue;

                try
                {
                    if (Settings.Default.Einschraenkung == "alle")
                        einschraenkung = PostfachAnfrageRequestCTypeEinschraenkung.alle;
                }
                catch (Exception ex)
                {
                    Static.Trace.TraceInformation(ex.Message);
                }

                return einschraenkung;
            }
        }
    }

    /// <summary>
    /// Builds the Abrufvollmacht attachment from the IVollmacht held by the base in _recht.
    /// </summary>
    internal class AbrufvollmachtAnlage : VollmachtDatensatz
    {
        public AbrufvollmachtAnlage (IVollmacht recht) : base (recht)
        {
        }

        protected override Type TypeOfNutzdaten => typeof (NutzdatenCType_AbrufvollmachtAnlage);

        protected override object NutzdatenCType
        {
            get
            {
                // Both start as null; at most one is set, and if MandantenType matches no case
                // below, both stay null.
                NatuerlichePerson_m28186450_CType naturlichePerson = null;
                NichtNatuerlichePerson_m28186450_CType nichtNaturlichePerson = null;

                // Natuerliche and Vewaltung are both sent as a natural person with tax ID, birth
                // date, name and first name.
                if (_recht.MandantenType == MandantenType.Natuerliche ||
                    _recht.MandantenType == MandantenType.Vewaltung)
                    naturlichePerson = new NatuerlichePerson_m28186450_CType
                    {
                        Identifikationsnummer = _recht.SteuerId,
                        Geburtsdatum = $"{_recht.Geburtstag:dd}.{_recht.Geburtstag:MM}.{_recht.Geburtstag:yyyy}",
                        Name = _recht.Name,
                        Vorname = _recht.Vorname,
                    };

                // Juristische is sent as a non-natural person carrying only the company name.
                if (_recht.MandantenType == MandantenType.Juristische)
                    nichtNaturlichePerson = new NichtNatuerlichePerson_m28186450_CType
                    {
                        Firmenname = _recht.Firmenname,
                    };

                // The tax number block is null when no tax number entry exists, so it may be
                // absent.
                return new NutzdatenCType_AbrufvollmachtAnlage
                {
                    AbrufvollmachtAnlage = new AbrufvollmachtAnlage_CType
                    {
                        AbrufvollmachtAnlage = new AbrufvollmachtAnlage_m147720481_CType
                        {
                            Vollmachtgeber = new Vollmachtgeber_m432088127_CType
                            {
                                NatuerlichePerson = naturlichePerson,
                                NichtNatuerlichePerson = nichtNaturlichePerson,
                            },
                            Steuernummern = GetSteuernummern(),
                        }
                    }
                };
            }
        }

        /// <summary>
        /// Reads only the first entry of SteuernummerFinanzamtListe; a null or empty list gives
        /// null. The list method is called again on every access.
        /// </summary>
        private Steuernummern_m432088127_CType GetSteuernummern()
        {
            if (_recht.SteuernummerFinanzamtListe() == null || !_recht.SteuernummerFinanzamtListe().Any())
                return null;

            NeuaufnahmeSteuernummer_m86997349_CType neuaufnahmeSteuernummer = null;
            BekannteSteuernummer_m86997349_CType bekannteSteuernummer = null;

            // An empty tax number, or one ending in "/NEU" such as "123/456/NEU", is sent as a new
            // registration holding only the FinanzamtsNr; any other is combined with the
            // FinanzamtsNr by BuildElsterSteuernummer.
            if (string.IsNullOrEmpty(_recht.SteuernummerFinanzamtListe()[0].Steuernummer) ||
                _recht.SteuernummerFinanzamtListe()[0].Steuernummer.EndsWith("/NEU"))
                neuaufnahmeSteuernummer = new NeuaufnahmeSteuernummer_m86997349_CType
                {
                    Finanzamt = $"{_recht.SteuernummerFinanzamtListe()[0].FinanzamtsNr}"
                };
            else
                bekannteSteuernummer = new BekannteSteuernummer_m86997349_CType
                {
                    Steuernummer = ElsterSteuernummer.BuildElsterSteuernummer($"{_recht.SteuernummerFinanzamtListe()[0].FinanzamtsNr}",
                        _recht.SteuernummerFinanzamtListe()[0].Steuernummer),
                };

            // Exactly one of the two members is non-null, chosen by the check above.
            return new Steuernummern_m432088127_CType
            {
                BekannteSteuernummer = bekannteSteuernummer,
                NeuaufnahmeSteuernummer = neuaufnahmeSteuernummer,
            };
        }
    }
}
