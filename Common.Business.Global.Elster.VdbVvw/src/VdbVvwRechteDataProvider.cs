/*
 * Reads, creates, saves, deletes and reorganises the power-of-attorney rights of the library
 * opened through ResourceConnection, and records failures and skipped entries as German messages
 * in one shared list. LoadVdbVvwRechte reads every right and narrows the result by the given
 * variables. The AddNewVdbVvwRechte overloads and NeueRechte build new rights, pass over those
 * already in the ignore list, and store each one through SaveRecht, which stamps editor and time
 * first. GetSystemMessages hands out the collected messages together with the library's own and
 * empties the list, so callers read it after the other calls.
 */
namespace Common.Business.Global.Elster.VdbVvw
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using RConnect.Definitions;

    /// <summary>
    /// Hält die Rechte des Vollmachtsverwalters in der RConnect-Bibliothek.
    /// Meldungen (nicht gefundene Mandanten, Fehler beim Speichern) sammelt GetSystemMessages.
    /// </summary>
    public class VdbVvwRechteDataProvider : IRechteDataProvider
    {
        /// <summary>
        /// Filled by every method that skips or fails, and emptied only by GetSystemMessages and
        /// Dispose.
        /// </summary>
        private readonly List<string> _meldungen = new List<string>();

        /// <summary>
        /// variablen: "mandant" (Mandantennummer) mit "aktentype" Mandant beschränkt auf den Mandanten;
        /// "StKto BRM" beschränkt auf die Steuerkonto-Rechte.
        /// </summary>
        public IList<IVdbVvwRecht> LoadVdbVvwRechte(Dictionary<string, string> variablen)
        {
            // A null dictionary counts as empty, so neither filter below applies and all rights
            // are returned.
            variablen = variablen ?? new Dictionary<string, string>();
            IEnumerable<IVdbVvwRecht> rechte;
            try
            {
                using (IBOLibrary library = ResourceConnection.ConnectToLibrary(OpenMode.MODE_READ))
                {
                    rechte = library.GetVdbVvwRechte();
                }
            }
            catch (IOException ex)
            {
                // An IOException while opening or reading the library gives an empty list; the
                // reason is kept for GetSystemMessages.
                _meldungen.Add("Die Vollmachten konnten nicht geladen werden: " + ex.Message);
                return new List<IVdbVvwRecht>();
            }

            string mandant, aktentype;
            uint mandantNr;
            // A missing "aktentype" counts as a client file; any other aktentype turns the client
            // filter off.
            bool mandantenakte = !variablen.TryGetValue("aktentype", out aktentype) || aktentype == nameof(AktenType.Mandant);
            // The filter applies only to a number above zero: "0" or "abc" leave all rights. With
            // {"mandant": "12"} only the non-office rights of client 12 remain.
            if (mandantenakte && variablen.TryGetValue("mandant", out mandant) && uint.TryParse(mandant, out mandantNr) && mandantNr > 0)
            {
                rechte = rechte.Where(r => r.MandantNr == mandantNr && !r.IsKanzlei);
            }

            if (variablen.ContainsKey("StKto BRM"))
            {
                // Keeps only rights whose type ends in "StKto"; only the key's presence matters,
                // not its value.
                rechte = rechte.Where(IstSteuerkontoRecht);
            }

            // Sorted by name, then client number, so rights with the same name follow each other
            // by client.
            return rechte.OrderBy(r => r.Name).ThenBy(r => r.MandantNr).ToList();
        }

        public IVdbVvwRecht AddNewRecht()
        {
            // A new right starts as not applied for and with no change type; it is only created
            // here, not stored.
            return new VdbVvwRecht { Status = AntragsStatus.NichtBeantragt, Aenderungstyp = (int)enumAenderungTyp.KEINE };
        }

        public int DeleteRecht(IVdbVvwRecht vdbVvwRecht)
        {
            // The result of Delete goes back to the caller unchanged; only a negative value also
            // leaves a message.
            int ergebnis = vdbVvwRecht.Delete();
            if (ergebnis < 0)
                _meldungen.Add(string.Format("Die Vollmacht für {0} ({1}) konnte nicht gelöscht werden.", vdbVvwRecht.Name, vdbVvwRecht.MandantNr));
            return ergebnis;
        }

        public int SaveRecht(IVdbVvwRecht vdbVvwRecht)
        {
            // Editor and time are set before Store so they are saved with the right; this happens
            // on every save, including the saves of the creating methods.
            vdbVvwRecht.BearbeitetAm = DateTime.Now;
            vdbVvwRecht.BearbeitetVon = Environment.UserName;
            int ergebnis = vdbVvwRecht.Store();
            if (ergebnis < 0)
                _meldungen.Add(string.Format("Die Vollmacht für {0} ({1}) konnte nicht gespeichert werden.", vdbVvwRecht.Name, vdbVvwRecht.MandantNr));
            return ergebnis;
        }

        public int ReorganisiereRecht(IVdbVvwRecht vdbVvwRecht)
        {
            // Zero means the client is gone and leaves a note; a negative value is a failure; a
            // positive value leaves no message.
            int ergebnis = vdbVvwRecht.Reorganize();
            if (ergebnis == 0)
                _meldungen.Add(string.Format("Mandant {0} ist nicht (mehr) vorhanden; die Vollmacht bleibt unverändert.", vdbVvwRecht.MandantNr));
            else if (ergebnis < 0)
                _meldungen.Add(string.Format("Die Vollmacht für {0} ({1}) konnte nicht reorganisiert werden.", vdbVvwRecht.Name, vdbVvwRecht.MandantNr));
            return ergebnis;
        }

        public IList<IVdbVvwRecht> AddNewVdbVvwRechte(IEnumerable<PersonDataViewModel> personenListe, IEnumerable<IVdbVvwRecht> ignoreList, bool isKanzlei)
        {
            var neue = new List<IVdbVvwRecht>();
            var vorhandene = (ignoreList ?? new IVdbVvwRecht[0]).ToList();
            foreach (PersonDataViewModel person in personenListe ?? new PersonDataViewModel[0])
            {
                // Only a general right of the same client and office flag blocks a new one; a
                // tax-account right does not.
                if (vorhandene.Any(r => r.MandantNr == person.MandantNr && r.IsKanzlei == isKanzlei && !IstSteuerkontoRecht(r)))
                {
                    _meldungen.Add(string.Format("Für Mandant {0} besteht bereits eine Vollmacht.", person.MandantNr));
                    continue;
                }

                IVdbVvwRecht recht = AddNewRecht();
                recht.MandantNr = person.MandantNr;
                recht.IsKanzlei = isKanzlei;
                // Without a personal name the company name becomes the name, and it is also stored
                // as the company name below.
                recht.Name = string.IsNullOrEmpty(person.Name) ? person.Firmenname : person.Name;
                recht.Vorname = person.Vorname;
                recht.SteuerId = person.SteuerId;
                // No birthday is stored as DateTime.MinValue, which VdbVvwVollmacht.Geburtstag
                // turns back into null.
                recht.Geburtstag = person.Geburtstag ?? DateTime.MinValue;
                recht.AuthorisationPersonType = person.MandantenType;
                recht.AuthorisationCompanyName = person.Firmenname;
                // Only a right whose save returns above zero is returned; a failed one is dropped,
                // and SaveRecht has recorded why.
                if (SaveRecht(recht) > 0)
                    neue.Add(recht);
            }
            return neue;
        }

        public IList<IVdbVvwRecht> AddNewVdbVvwRechte(IEnumerable<MandantOrKanzlei> mandantNrListe, IEnumerable<IVdbVvwRecht> ignoreList)
        {
            // Creates general rights only, never tax-account rights.
            return NeueRechte(mandantNrListe, ignoreList, false);
        }

        /// <summary>
        /// Legt die Rechte der Mandanten aus ihren Stammdaten an und speichert sie. Steuerkonto-Rechte
        /// (AbrufStKto) entstehen je Paar aus Mandant und Steuernummer, die übrigen je Mandant.
        /// Was in ignoreList schon besteht, wird übergangen.
        /// </summary>
        public IList<IVdbVvwRecht> NeueRechte(IEnumerable<MandantOrKanzlei> mandantNrListe, IEnumerable<IVdbVvwRecht> ignoreList, bool steuerkonto)
        {
            var neue = new List<IVdbVvwRecht>();
            var vorhandene = (ignoreList ?? new IVdbVvwRecht[0]).ToList();
            try
            {
                // One write connection serves the whole list; an IOException ends the loop, but
                // rights already saved are still returned.
                using (IBOLibrary library = ResourceConnection.ConnectToLibrary(OpenMode.MODE_WRITE))
                {
                    foreach (MandantOrKanzlei mandant in mandantNrListe ?? new MandantOrKanzlei[0])
                    {
                        // Asked again inside the loop below for each tax number, so every
                        // tax-account right is its own record.
                        IVdbVvwRecht vorlage = library.NewVdbVvwRecht(mandant.mandantNr, mandant.IsKanzlei);
                        if (vorlage == null)
                        {
                            _meldungen.Add(string.Format("{0} {1} ist nicht vorhanden.", mandant.IsKanzlei ? "Kanzlei" : "Mandant", mandant.mandantNr));
                            continue;
                        }

                        // Existing rights count as the same client only with both the same number
                        // and the same office flag.
                        var gleicheMandanten = vorhandene.Where(r => r.MandantNr == mandant.mandantNr && r.IsKanzlei == mandant.IsKanzlei).ToList();
                        if (!steuerkonto)
                        {
                            if (gleicheMandanten.Any(r => !IstSteuerkontoRecht(r)))
                            {
                                _meldungen.Add(string.Format("Für Mandant {0} besteht bereits eine Vollmacht.", mandant.mandantNr));
                                continue;
                            }
                            // On the general path the template itself is the new right.
                            if (SaveRecht(vorlage) > 0)
                                neue.Add(vorlage);
                            continue;
                        }

                        // On the tax-account path the template only supplies the tax numbers and
                        // is never saved.
                        if (vorlage.SteuernummerFinanzamtListe == null || vorlage.SteuernummerFinanzamtListe.Count == 0)
                        {
                            _meldungen.Add(string.Format("Mandant {0} hat keine Steuernummer für den Steuerkontoabruf.", mandant.mandantNr));
                            continue;
                        }

                        foreach (SteuernummerFinanzamtDaten stnr in vorlage.SteuernummerFinanzamtListe)
                        {
                            // A tax number is skipped when an existing tax-account right of this
                            // client already holds it.
                            if (gleicheMandanten.Any(r => IstSteuerkontoRecht(r) && (r.SteuernummerFinanzamtListe ?? new List<SteuernummerFinanzamtDaten>()).Any(s => s.Steuernummer == stnr.Steuernummer)))
                            {
                                _meldungen.Add(string.Format("Für Mandant {0}, Steuernummer {1} besteht bereits ein Steuerkonto-Recht.", mandant.mandantNr, stnr.Steuernummer));
                                continue;
                            }

                            IVdbVvwRecht recht = library.NewVdbVvwRecht(mandant.mandantNr, mandant.IsKanzlei);
                            recht.ArtdesRechts = nameof(AntragsTyp.AbrufStKto);
                            // Each right keeps only the first entry with its tax number: a client
                            // with numbers A and B gets two rights, one for A and one for B.
                            recht.SteuernummerFinanzamtListe = recht.SteuernummerFinanzamtListe.Where(s => s.Steuernummer == stnr.Steuernummer).Take(1).ToList();
                            if (SaveRecht(recht) > 0)
                                neue.Add(recht);
                        }
                    }
                }
            }
            catch (IOException ex)
            {
                _meldungen.Add("Die Vollmachten konnten nicht angelegt werden: " + ex.Message);
            }
            return neue;
        }

        /// <summary>
        /// Die gesammelten Meldungen und die Systemmeldungen der Bibliothek; danach ist die Liste leer.
        /// </summary>
        public IList<string> GetSystemMessages()
        {
            // Copied, then cleared, so each message is handed out only once.
            var meldungen = _meldungen.ToList();
            _meldungen.Clear();
            try
            {
                using (IBOLibrary library = ResourceConnection.ConnectToLibrary(OpenMode.MODE_READ))
                {
                    // The library's messages come after the own ones; if the library cannot be
                    // opened, only the own ones are returned.
                    meldungen.AddRange(library.GetSystemMessages().GetMessageList() ?? new List<string>());
                }
            }
            catch (IOException)
            {
                // ohne Bibliothek nur die eigenen Meldungen
            }
            return meldungen;
        }

        internal static bool IstSteuerkontoRecht(IVdbVvwRecht recht)
        {
            // Ordinal and case-sensitive: "AbrufStKto" matches, "abrufstkto" and a null type do
            // not.
            return recht.ArtdesRechts != null && recht.ArtdesRechts.EndsWith("StKto", StringComparison.Ordinal);
        }

        public void Dispose()
        {
            // Only drops the collected messages; no library connection is held between calls.
            _meldungen.Clear();
        }
    }
}
