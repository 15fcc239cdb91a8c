namespace Common.Business.Global.Elster.VdbVvw
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Xml.Linq;
    using global::Common.Business.Global.Elster.ElsterVdb;
    using global::Common.Business.Global.Elster.ElsterVdb.Contracts;
    using global::Common.UI.Global.Elster;
    using RConnect.Definitions;

    /// <summary>
    /// ELSTER-Aufträge (BRM) für die Rechte des Vollmachtsverwalters über den IElsterBrmProvider
    /// von ElsterVdb, die Auswahl des Zertifikats und der CSV-Export für die VDB.
    /// Fehler der Aufträge zeigt der Helfer gesammelt an und vermerkt sie am Recht (Fehler).
    /// </summary>
    public class VdbVvwHelper : IVdbVvwHelper
    {
        private RechteDataProvider _rechteDataProvider;

        public VdbVvwHelper()
        {
            _rechteDataProvider = new RechteDataProvider();
        }

        /// <summary>
        /// Das Zertifikat der folgenden ELSTER-Aufträge; ohne Auswahl nimmt der erste Auftrag das
        /// erste Zertifikat der Bibliothek.
        /// </summary>
        public CertInfo Certificate { get; set; }

        private IElsterBrmProvider BrmProvider => _rechteDataProvider.ElsterBrmProvider;

        #region Zertifikat

        /// <summary>
        /// Wählt das Zertifikat mit dem Schlüssel certGuid (wie ihn ein Recht in CertGuid nennt); ohne Treffer ist Certificate null.
        /// </summary>
        public void SelectCert(string certGuid)
        {
            Certificate = AlleZertifikate().FirstOrDefault(c => !string.IsNullOrEmpty(certGuid) && c.CertGuid == certGuid);
        }

        public IList<CertInfo> SelectCert(string userName, CertScope scope)
        {
            return _rechteDataProvider.SelectCert(userName, scope);
        }

        private IEnumerable<CertInfo> AlleZertifikate()
        {
            return SelectCert(string.Empty, CertScope.ERICAPI_CERTSCOPE_NICHTQUALIFIZIERT)
                .Concat(SelectCert(string.Empty, CertScope.ERICAPI_CERTSCOPE_QUALIFIZIERT));
        }

        private bool ZertifikatVorhanden(IList<string> fehlerList)
        {
            if (Certificate == null)
            {
                Certificate = AlleZertifikate().FirstOrDefault();
            }
            if (Certificate == null)
            {
                fehlerList.Add("Es ist kein Zertifikat für ELSTER vorhanden.");
                return false;
            }
            return true;
        }

        #endregion

        #region ELSTER-Aufträge

        /// <summary>
        /// Beantragt die Rechte bei ELSTER: Rechte mit Abruf (ArtdesRechts nicht keinAbruf) als
        /// Abrufvollmacht, die übrigen als Vollmacht. Gibt die Zahl der eingereichten zurück, -1 ohne Zertifikat.
        /// </summary>
        public int UebertragungVdbVvwBRM(IEnumerable<IVdbVvwRecht> antraege)
        {
            var fehlerList = new List<string>();
            var liste = (antraege ?? new IVdbVvwRecht[0]).Where(r => r != null).ToList();
            if (!ZertifikatVorhanden(fehlerList))
            {
                ZeigeFehler("Vollmachten beantragen", fehlerList);
                return -1;
            }

            var vollmachten = liste.Where(IstVollmacht).ToList();
            var abrufvollmachten = liste.Except(vollmachten).ToList();
            if (vollmachten.Count > 0)
                BrmProvider.VMoVmvStBAnlage(vollmachten.Select(r => new VdbVvwVollmacht(r)).ToList(), fehlerList, Certificate);
            if (abrufvollmachten.Count > 0)
                BrmProvider.AbrufvollmachtAnlage(abrufvollmachten.Select(r => new VdbVvwVollmacht(r)).ToList(), fehlerList, Certificate);

            int eingereicht = 0;
            foreach (IVdbVvwRecht recht in liste)
            {
                if (recht.Status == AntragsStatus.Eingereicht)
                {
                    eingereicht++;
                    recht.Antragsdatum = recht.Antragsdatum ?? DateTime.Now;
                    recht.CertGuid = Certificate.CertGuid;
                    recht.Fehler = null;
                }
                else
                {
                    recht.Fehler = string.Join("; ", fehlerList);
                }
                recht.Store();
            }

            ZeigeFehler("Vollmachten beantragen", fehlerList);
            return eingereicht;
        }

        /// <summary>
        /// Widerruft die Rechte bei ELSTER; gibt die Zahl der stornierten zurück, -1 ohne Zertifikat.
        /// </summary>
        public int StornierungStKtoBRM(IEnumerable<IVdbVvwRecht> antraege)
        {
            var fehlerList = new List<string>();
            var liste = (antraege ?? new IVdbVvwRecht[0]).Where(r => r != null).ToList();
            if (!ZertifikatVorhanden(fehlerList))
            {
                ZeigeFehler("Vollmachten stornieren", fehlerList);
                return -1;
            }

            BrmProvider.StorniereRecht(liste.Select(r => new VdbVvwVollmacht(r)).ToList(), fehlerList, Certificate);

            foreach (IVdbVvwRecht recht in liste.Where(r => r.Status != AntragsStatus.Storniert))
            {
                recht.Fehler = string.Join("; ", fehlerList);
                recht.Store();
            }

            ZeigeFehler("Vollmachten stornieren", fehlerList);
            return liste.Count(r => r.Status == AntragsStatus.Storniert);
        }

        /// <summary>
        /// Steuerkontoabruf: holt für Rechte mit genehmigtem oder begrenztem Abruf die Steuerkonto-Bereitstellungen
        /// des Postfachs wie der DIVA-Abruf ab (herunterladen, in die Bibliothek übernehmen, quittieren) und
        /// vermerkt den Abruf (LetzterBelegabruf). Gibt die Zahl der Bereitstellungen zurück.
        /// </summary>
        public int AbholungPOZ(IEnumerable<IVdbVvwRecht> antraege)
        {
            var fehlerList = new List<string>();
            var liste = (antraege ?? new IVdbVvwRecht[0])
                .Where(r => r != null && (r.AuthorisationOverviewPrefilled_tax_return_status == TaxReturnStatus.Genehmigt
                                       || r.AuthorisationOverviewPrefilled_tax_return_status == TaxReturnStatus.Begrenzt))
                .ToList();
            if (liste.Count == 0)
                return 0;
            if (!ZertifikatVorhanden(fehlerList))
            {
                ZeigeFehler("Steuerkonto abrufen", fehlerList);
                return -1;
            }

            var bescheide = new List<DivaBescheid>();
            int anzahl = _rechteDataProvider.SendPostfachAnfrage(new List<string> { "Steuerkonto" }, Certificate, bescheide, fehlerList, null);
            if (anzahl >= 0)
            {
                BrmProvider.GetDivaDatenOtto(Certificate, null, bescheide, fehlerList, CancellationToken.None);
                foreach (DivaBescheid bescheid in bescheide.Where(b => b.ReturnCode == DivaBescheidReturnCode.Downloaded))
                    _rechteDataProvider.BescheidVerarbeiten(bescheid, fehlerList);
                _rechteDataProvider.SendDivaEmpfangsbestaetigung(Certificate, bescheide, fehlerList, null);
                fehlerList.AddRange(_rechteDataProvider.GetSystemMessages() ?? new List<string>());
                foreach (IVdbVvwRecht recht in liste)
                {
                    recht.LetzterBelegabruf = DateTime.Now;
                    recht.Store();
                }
            }

            ZeigeFehler("Steuerkonto abrufen", fehlerList);
            return anzahl;
        }

        /// <summary>
        /// Holt die Vollmachtenliste (VN-Sicht) von ELSTER und gleicht die Rechte über die VollmachtID (AntragsId) ab,
        /// beantragte Rechte ohne Treffer über Vollmachtgeber und Art (Datenart des Antrags); jeder Eintrag geht an
        /// höchstens ein Recht. Die VollmachtID wird zur AntragsId, nicht beantragte gelten als offen.
        /// Gibt die Zahl der gefundenen Rechte zurück, -1 bei einem Fehler.
        /// </summary>
        public int AbrufRechteListe(IEnumerable<IVdbVvwRecht> antraege)
        {
            var fehlerList = new List<string>();
            var liste = (antraege ?? new IVdbVvwRecht[0]).Where(r => r != null).ToList();
            if (!ZertifikatVorhanden(fehlerList))
            {
                ZeigeFehler("Status abrufen", fehlerList);
                return -1;
            }

            string xml = BrmProvider.GetVMErgebnisListeVNSicht(Certificate, fehlerList);
            if (string.IsNullOrEmpty(xml))
            {
                ZeigeFehler("Status abrufen", fehlerList);
                return -1;
            }

            var eintraege = XDocument.Parse(xml).Descendants().Where(e => e.Name.LocalName == "Vollmacht")
                .Select(e => new
                {
                    Vollmachtgeber = e.Elements().FirstOrDefault(x => x.Name.LocalName == "Vollmachtgeber")?.Value,
                    VollmachtId = e.Elements().FirstOrDefault(x => x.Name.LocalName == "VollmachtID")?.Value,
                    Datenart = e.Elements().FirstOrDefault(x => x.Name.LocalName == "Datenart")?.Value
                })
                .ToList();

            // Einträge, die ein Recht schon über seine VollmachtID hält, gehen an kein anderes
            var vergeben = new HashSet<string>(liste.Select(r => r.AntragsId).Where(id => !string.IsNullOrEmpty(id)));
            int gefunden = 0;
            foreach (IVdbVvwRecht recht in liste)
            {
                string vollmachtgeber = string.IsNullOrEmpty(recht.AuthorisationCompanyName)
                    ? string.Join(", ", new[] { recht.Name, recht.Vorname }.Where(s => !string.IsNullOrEmpty(s)))
                    : recht.AuthorisationCompanyName;
                string datenart = IstVollmacht(recht) ? "VMoVMVStBAnlage" : "AbrufvollmachtAnlage";
                var eintrag = eintraege.LastOrDefault(e => !string.IsNullOrEmpty(recht.AntragsId) && e.VollmachtId == recht.AntragsId)
                              ?? eintraege.LastOrDefault(e => recht.Status != AntragsStatus.NichtBeantragt && e.Datenart == datenart && !vergeben.Contains(e.VollmachtId)
                                                              && string.Equals(e.Vollmachtgeber, vollmachtgeber, StringComparison.OrdinalIgnoreCase));
                if (eintrag == null)
                    continue;
                vergeben.Add(eintrag.VollmachtId);

                gefunden++;
                if (!string.IsNullOrEmpty(eintrag.VollmachtId))
                    recht.AntragsId = eintrag.VollmachtId;
                if (recht.Status == AntragsStatus.NichtBeantragt)
                    recht.Status = AntragsStatus.Offen;
                recht.LastSynchronisationAt = DateTime.Now;
                recht.Store();
            }

            ZeigeFehler("Status abrufen", fehlerList);
            return gefunden;
        }

        /// <summary>
        /// Zeigt die Belege (DIVA-Bescheide der Bibliothek) des Mandanten des ersten Rechts; gibt ihre Zahl zurück.
        /// </summary>
        public int Beleganzeige(IEnumerable<IVdbVvwRecht> antraege, Dictionary<string, string> variablen)
        {
            IVdbVvwRecht recht = (antraege ?? new IVdbVvwRecht[0]).FirstOrDefault(r => r != null);
            if (recht == null)
                return 0;

            IList<DivaBescheid> bescheide;
            using (IBOLibrary library = ResourceConnection.ConnectToLibrary(OpenMode.MODE_READ))
            {
                bescheide = library.GetDivaBescheide();
            }

            var zeilen = new List<string>();
            foreach (DivaBescheid bescheid in bescheide)
            {
                var meta = bescheid.MetaInformationen ?? new Dictionary<string, string>();
                string steuernummer;
                if (!meta.TryGetValue("bescheidsteuernummer", out steuernummer) && !meta.TryGetValue("steuernummer", out steuernummer))
                    continue;
                IMandant mandant = _rechteDataProvider.GetMandantBySteuerNummer(steuernummer, recht.IsKanzlei);
                if (mandant == null || mandant.MandantNr != recht.MandantNr)
                    continue;
                zeilen.Add(string.Format("{0} ({1}): {2}", bescheid.Steuerart, bescheid.IdAbholung,
                    string.Join(", ", (bescheid.Anhaenge ?? new List<DivaAnhang>()).Select(a => a.DateinameMitErweiterung ?? a.DateiBezeichnung))));
            }

            int anzahl = zeilen.Count;
            if (anzahl == 0)
                zeilen.Add(string.Format("Für {0} ({1}) liegen keine Belege vor.", recht.Name, recht.MandantNr));
            Zeige("Beleganzeige " + recht.Name, zeilen);

            recht.LetzterBelegabruf = DateTime.Now;
            recht.Store();
            return anzahl;
        }

        /// <summary>
        /// DIVA-Belegabruf: fragt mit dem Zertifikat (dem gewählten, sonst dem ersten) das Postfach ab und füllt
        /// bescheide; Fehler der Anfrage bleiben in fehlerList. false ohne Zertifikat (der Fehler wird gezeigt).
        /// </summary>
        public bool DivaPostfachAnfrage(IList<DivaBescheid> bescheide, IList<string> fehlerList)
        {
            if (!ZertifikatVorhanden(fehlerList))
            {
                ZeigeFehler("DIVA Belegabruf", fehlerList);
                return false;
            }
            _rechteDataProvider.SendPostfachAnfrage(Certificate, bescheide, fehlerList, null);
            return true;
        }

        /// <summary>
        /// Rechte ohne Abruf (ArtdesRechts keinAbruf oder leer) werden als Vollmacht beantragt, die übrigen als Abrufvollmacht.
        /// </summary>
        private static bool IstVollmacht(IVdbVvwRecht recht)
        {
            return recht.ArtdesRechts == nameof(AntragsTyp.keinAbruf) || string.IsNullOrEmpty(recht.ArtdesRechts);
        }

        #endregion

        #region Export

        /// <summary>
        /// Schreibt die Rechte als CSV für den Import in die VDB (je Recht und Steuernummer eine
        /// Zeile). Rechte ohne Steuernummer oder, bei Personen, ohne Steuer-ID fehlen in der Datei
        /// und in listVdbVvwRecht; die Rückgabe nennt sie (leer, wenn alle exportiert sind).
        /// </summary>
        public string ExportVdb(ref IList<IVdbVvwRecht> listVdbVvwRecht, string fileName)
        {
            var fehler = new List<string>();
            var exportiert = new List<IVdbVvwRecht>();
            var csv = new StringBuilder();
            csv.AppendLine("Mandantennummer;Art;Name;Vorname;Firmenname;Steuer-ID;Geburtsdatum;Finanzamt;Steuernummer;Art des Rechts;Gültig ab;Gültig bis;Untervollmacht;Steuerbescheide;Mahnungen;Ausschlüsse;Änderungstyp");

            foreach (IVdbVvwRecht recht in listVdbVvwRecht ?? new List<IVdbVvwRecht>())
            {
                bool person = VdbVvwMapping.IstPerson(recht);
                var steuernummern = recht.SteuernummerFinanzamtListe ?? new List<SteuernummerFinanzamtDaten>();
                if (steuernummern.Count == 0)
                {
                    fehler.Add(string.Format("{0} ({1}): keine Steuernummer", recht.Name, recht.MandantNr));
                    continue;
                }
                if (person && string.IsNullOrEmpty(recht.SteuerId))
                {
                    fehler.Add(string.Format("{0} ({1}): keine Steuer-ID", recht.Name, recht.MandantNr));
                    continue;
                }

                foreach (SteuernummerFinanzamtDaten stnr in steuernummern)
                {
                    csv.AppendLine(string.Join(";", new[]
                    {
                        recht.MandantNr.ToString(CultureInfo.InvariantCulture),
                        person ? "Person" : "Unternehmen",
                        CsvFeld(person ? recht.Name : recht.AuthorisationCompanyName ?? recht.Name),
                        CsvFeld(person ? recht.Vorname : string.Empty),
                        CsvFeld(person ? string.Empty : recht.AuthorisationCompanyName ?? recht.Name),
                        CsvFeld(recht.SteuerId),
                        person && recht.Geburtstag != DateTime.MinValue ? recht.Geburtstag.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture) : string.Empty,
                        CsvFeld(stnr.FinanzamtsNr),
                        CsvFeld(stnr.Steuernummer),
                        CsvFeld(recht.ArtdesRechts),
                        recht.AuthorisationGültigVon?.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture) ?? string.Empty,
                        recht.Gueltigkeitsdauer?.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture) ?? string.Empty,
                        recht.AuthorisationIsSubauthorisation ? "ja" : "nein",
                        recht.AuthorisationIsTaxAssessment ? "ja" : "nein",
                        recht.AuthorisationIsEnforcement ? "ja" : "nein",
                        CsvFeld(recht.AuthorisationExclusion),
                        ((enumAenderungTyp)Math.Max(recht.Aenderungstyp, (int)enumAenderungTyp.KEINE)).ToString()
                    }));
                }
                exportiert.Add(recht);
            }

            try
            {
                if (exportiert.Count > 0)
                    File.WriteAllText(fileName, csv.ToString(), new UTF8Encoding(true));
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                listVdbVvwRecht = new List<IVdbVvwRecht>();
                return "Die Exportdatei konnte nicht geschrieben werden: " + ex.Message;
            }

            listVdbVvwRecht = exportiert;
            return fehler.Count == 0 ? string.Empty : "Nicht exportiert:\n" + string.Join("\n", fehler);
        }

        private static string CsvFeld(string wert)
        {
            if (string.IsNullOrEmpty(wert))
                return string.Empty;
            return wert.IndexOfAny(new[] { ';', '"', '\n', '\r' }) >= 0 ? "\"" + wert.Replace("\"", "\"\"") + "\"" : wert;
        }

        #endregion

        #region Mandanten und Sonstiges

        /// <summary>
        /// Eintrag für die Dokumentablage: Mandant, Veranlagungsjahr, Betreff und Datei, durch ";" getrennt.
        /// </summary>
        public string CreateOfficeManagerEintrag(string fullPathName, string mandantNr, string veranlagungsjahr, string betreff)
        {
            return string.Join(";", mandantNr, veranlagungsjahr, betreff, fullPathName);
        }

        /// <summary>
        /// Die Mandanten, für die es schon ein Recht gibt (für neue Rechte zu übergehen).
        /// </summary>
        public IList<PersonDataViewModel> GenerateNegativListe()
        {
            using (IBOLibrary library = ResourceConnection.ConnectToLibrary(OpenMode.MODE_READ))
            {
                return library.GetVdbVvwRechte()
                    .GroupBy(r => new { r.MandantNr, r.IsKanzlei })
                    .Select(g => g.First())
                    .Select(r => new PersonDataViewModel
                    {
                        MandantNr = r.MandantNr,
                        IsKanzlei = r.IsKanzlei,
                        MandantenType = r.AuthorisationPersonType,
                        Name = r.Name,
                        Vorname = r.Vorname,
                        Firmenname = r.AuthorisationCompanyName,
                        SteuerId = r.SteuerId,
                        Geburtstag = r.Geburtstag == DateTime.MinValue ? (DateTime?)null : r.Geburtstag
                    })
                    .ToList();
            }
        }

        /// <summary>
        /// Das Verzeichnis der Daten (der RConnect-Bibliothek).
        /// </summary>
        public string GetDataPath()
        {
            return Path.GetDirectoryName(Path.GetFullPath(ResourceConnection.DataFile));
        }

        public IMandant GetMandantByNr(uint mandantNr, string steuerId, bool isKanzlei)
        {
            return _rechteDataProvider.GetMandantByNr(mandantNr, steuerId, isKanzlei);
        }

        public IMandant GetMandantBySteuerId(string steuerId, bool isKanzlei)
        {
            return _rechteDataProvider.GetMandantBySteuerId(steuerId, isKanzlei);
        }

        /// <summary>
        /// true, wenn der Mandant die Steuer-ID hat (nur die Ziffern verglichen).
        /// </summary>
        public bool LookupSteuerId(IMandant mandant, string steuerId)
        {
            var mandantDaten = mandant as Mandant;
            if (mandantDaten == null || string.IsNullOrEmpty(mandantDaten.SteuerId) || string.IsNullOrEmpty(steuerId))
                return false;
            return new string(mandantDaten.SteuerId.Where(char.IsDigit).ToArray()) == new string(steuerId.Where(char.IsDigit).ToArray());
        }

        public int Reorganisieren(IVdbVvwRecht vdbVvwRecht)
        {
            return vdbVvwRecht.Reorganize();
        }

        #endregion

        private static void ZeigeFehler(string titel, IList<string> fehlerList)
        {
            if (fehlerList.Count > 0)
                Zeige(titel, fehlerList);
        }

        private static void Zeige(string titel, IList<string> zeilen)
        {
            // Mono's forms leave a WinForms SynchronizationContext on a thread without message loop: restore the caller's.
            SynchronizationContext kontext = SynchronizationContext.Current;
            using (var dialog = new FehlerDialog(titel, zeilen))
            {
                dialog.ShowDialog();
            }
            SynchronizationContext.SetSynchronizationContext(kontext);
        }

        public void Dispose()
        {
            _rechteDataProvider?.Dispose();
            _rechteDataProvider = null;
        }
    }
}
