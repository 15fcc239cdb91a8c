/*
 * Serves powers of attorney, clients, certificates and system messages from the library and drives
 * fetching tax notices from the ELSTER mailbox. Each operation opens its own library connection
 * through Connect, which first reapplies the connection type detected in the constructor. One
 * static lock shared by all instances serializes writes and the lock, relock and unlock cycle on
 * the instance's _Context. For the notice workflow, SendPostfachAnfrage builds the notices whose
 * attachments still hold only reference ids. GetDivaDatenOttoAsync then downloads them into a
 * queue, while BescheideVerarbeitenAsync consumes that queue in parallel.
 * SendDivaEmpfangsbestaetigung confirms receipt at the end.
 */
using RConnect.Definitions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Common.Business.Global.Elster.ElsterVdb
{
    /// <summary>
    /// Datenprovider der VDB: Vollmachten, Mandanten, Zertifikate und Systemmeldungen aus der
    /// RConnect-Bibliothek, die ELSTER-Aufträge über den <see cref="ElsterBrmProvider"/>.
    /// Der DIVA-Abruf läuft als Postfachanfrage, dann Download (Erzeuger, Ende mit null in der
    /// Queue) und Verarbeitung (Verbraucher), zuletzt die Empfangsbestätigung.
    /// </summary>
    public class RechteDataProvider : Contracts.IRechteDataProvider, IDisposable
    {
        #region Fields

        /// <summary>
        /// This stays null until the first locked call. Later calls relock it instead of locking
        /// again, and Dispose releases it.
        /// </summary>
        private IContext _Context;
        private readonly Lazy<Contracts.IElsterBrmProvider> _ElsterBrmProvider;
        /// <summary>
        /// This is static, so all instances in the process share one lock, not just the calls on
        /// one provider.
        /// </summary>
        private static readonly object _lockObject = new object();
        private readonly ResourceConnection.ConnectionType _ConnectionType;

        /// <summary>Die Datenarten (Bescheidarten), die im Postfach abgefragt werden.</summary>
        internal static readonly IList<string> DivaDatenarten = new List<string>() { "DivaAdvMitteilung", "DivaAdvVA", "DivaAdvZinsVA", "DivaBescheidErbSt", "DivaBescheidESt", "DivaBescheidFEIN", "DivaBescheidGewSt", "DivaBescheidKSt", "DivaBescheidSchenkSt", "DivaBescheidUSt", "DIVABuchmachersteuer", "DivaErlassMitteilung", "DivaErlassVA", "DIVAInvStG51Feststellung", "DIVALotteriesteuerEinmal", "DIVALotteriesteuerMehr", "DIVAOnlinePokerStB", "DivaSonstigeMitteilung", "DivaSonstigerVA", "DIVASpielbankabgabe", "DIVASportwettensteuer", "DivaStundungMitteilung", "DivaStundungVA", "DivaStundungZinsVA", "DIVATotalisator", "DIVAVirtuelleAutomatenStB", "EBilanzRueckmeldung", "EPAntwort", "EPBescheid", "EPKurzmitteilung", "EPMitteilung", "Gewerbesteuerbescheid", "GlueckspielF", "VerbindlicheAuskunft", "VerbindlicheAuskunftInfoF", "VerbindlicheZusage", "WIdNrVA" };

        #endregion

        #region Constructors

        public RechteDataProvider()
        {
            // The type is detected once here and reapplied in Connect before every connection.
            this._ConnectionType = ResourceConnection.DetectConnectionType();
            // Der Datenlieferant ist die Kanzlei der Bibliothek; der Provider entsteht erst beim ersten Gebrauch.
            this._ElsterBrmProvider = new Lazy<Contracts.IElsterBrmProvider>(() =>
                new ElsterBrmProvider(GetDatenLieferant(), System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Dorrinex"), null));
        }

        #endregion

        #region Properties

        /// <summary>
        /// The first access creates the provider, which opens a library connection in
        /// GetDatenLieferant.
        /// </summary>
        public Contracts.IElsterBrmProvider ElsterBrmProvider => this._ElsterBrmProvider.Value;

        #endregion

        #region Bibliothek

        private IBOLibrary Connect()
        {
            // CurrentConnectionType is set on the type itself, so it is process-wide state;
            // setting it every time means the connection uses this instance's detected type even
            // if something else changed it.
            ResourceConnection.CurrentConnectionType = this._ConnectionType;
            return ResourceConnection.ConnectToLibrary(OpenMode.MODE_WRITE);
        }

        private string GetDatenLieferant()
        {
            // This uses the first entry of GetMandanten(true); with no entry, or with no short
            // name, it falls back to the fixed name.
            using (var library = Connect())
            {
                var kanzlei = library.GetMandanten(true).FirstOrDefault();
                return kanzlei?.GetKurzbezeichnung() ?? "Dorrinex";
            }
        }

        /// <summary>
        /// Filtert die Vollmachten der Bibliothek: jeder Eintrag von <paramref name="variablen"/>
        /// nennt eine Eigenschaft der Vollmacht (etwa "MandantNr" oder "Status") und ihren Wert.
        /// </summary>
        public IEnumerable<IVollmacht> LoadBerechtigungen(Dictionary<string, string> variablen)
        {
            using (var library = Connect())
            {
                // Each key that matches a Vollmacht property narrows the list. For example
                // {"Status": "NichtBeantragt"} keeps only those whose Status, as a string, equals
                // that text ignoring case. Unknown keys are skipped, and a null or empty
                // dictionary returns all.
                IEnumerable<Vollmacht> liste = library.GetVollmachten();
                foreach (var variable in variablen ?? new Dictionary<string, string>())
                {
                    var property = typeof(Vollmacht).GetProperty(variable.Key);
                    if (property == null)
                        continue;
                    // ToList evaluates each filter at once, so the reflection reads run while the
                    // library connection is still open; the final ToList does the same for the
                    // result.
                    liste = liste.Where(v => string.Equals(Convert.ToString(property.GetValue(v)), variable.Value, StringComparison.OrdinalIgnoreCase)).ToList();
                }
                return liste.Cast<IVollmacht>().ToList();
            }
        }

        public IVollmacht AddNewRecht()
        {
            // The new Vollmacht is not stored; SaveRecht has to be called for that.
            return new Vollmacht { Status = AntragsStatus.NichtBeantragt };
        }

        public int DeleteRecht(IVollmacht recht)
        {
            // Returns -1 for any IVollmacht that is not a Vollmacht, and also when the library
            // does not delete it; 1 means deleted.
            if (!(recht is Vollmacht vollmacht))
                return -1;
            lock (_lockObject)
            {
                using (var library = Connect())
                    return library.DeleteVollmacht(vollmacht.Id) ? 1 : -1;
            }
        }

        public int SaveRecht(IVollmacht recht)
        {
            // The result of Store is returned as is; AddNewRechte treats only 1 as success.
            lock (_lockObject)
                return recht.Store();
        }

        /// <summary>
        /// Legt für jede Person eine Vollmacht an, außer für Mandanten, die schon eine Vollmacht in
        /// <paramref name="ignoreList"/> haben.
        /// </summary>
        public IList<IVollmacht> AddNewRechte(IEnumerable<PersonDataViewModel> personenListe, IEnumerable<IVollmacht> ignoreList, bool isKanzlei)
        {
            // The set holds only the client numbers of Vollmacht entries in ignoreList, so other
            // IVollmacht types are not skipped. The set is not updated in the loop, so two persons
            // with the same number each get their own Vollmacht.
            var vorhanden = new HashSet<uint>((ignoreList ?? Enumerable.Empty<IVollmacht>()).OfType<Vollmacht>().Select(v => v.MandantNr));
            var result = new List<IVollmacht>();
            foreach (var person in personenListe.Where(p => !vorhanden.Contains(p.MandantNr)))
            {
                Mandant mandant;
                // Each person opens its own connection to load the client; a null client leaves
                // SteuerId as the person's value and Steuernummern as an empty list.
                using (var library = Connect())
                    mandant = (Mandant)library.GetMandant(person.MandantNr, isKanzlei);
                var vollmacht = new Vollmacht
                {
                    MandantNr = person.MandantNr,
                    IsKanzlei = isKanzlei,
                    Status = AntragsStatus.NichtBeantragt,
                    MandantenType = person.MandantenType,
                    Name = person.Name,
                    Vorname = person.Vorname,
                    Firmenname = person.Firmenname,
                    SteuerId = person.SteuerId ?? mandant?.SteuerId,
                    Geburtstag = person.Geburtstag,
                    Steuernummern = mandant?.Steuernummern?.ToList() ?? new List<SteuernummerFinanzamt>(),
                };
                // Only Vollmachten stored with result 1 are returned; the others are left out
                // without an error.
                if (SaveRecht(vollmacht) == 1)
                    result.Add(vollmacht);
            }
            return result;
        }

        public IEnumerable<SteuernummerFinanzamt> GetSteuernummerFinanzamtListe(IVollmacht recht)
        {
            return recht.SteuernummerFinanzamtListe();
        }

        /// <summary>Same Lock/ReLock/UnLock pattern as the test provider; null without a context.</summary>
        public IList<string> GetSystemMessages()
        {
            // Stays null when no context can be obtained or the library returns no message object.
            IList<string> res = null;
            lock (_lockObject) // gleichzeitiges Zugreifen auf _Context führt zu Fehlern
            {
                using (IBOLibrary iLibrary = Connect())
                {
                    // The first call locks and keeps the context; later calls relock the kept one,
                    // and UnLock in finally releases the lock after each use.
                    this._Context = this._Context == null ? iLibrary.Lock() : iLibrary.ReLock(this._Context);
                    if (this._Context != null)
                    {
                        try
                        {
                            ISystemMessages systemMessages = iLibrary.GetSystemMessages();
                            if (systemMessages != null)
                                res = systemMessages.GetMessageList();
                        }
                        finally
                        {
                            iLibrary.UnLock();
                        }
                    }
                }
            }
            Static.Trace.TraceInformation("Ende {0}", System.Reflection.MethodInfo.GetCurrentMethod());
            return res;
        }

        /// <summary>Die Zertifikate des Benutzers (alle bei leerem Namen) mit dem gegebenen Geltungsbereich.</summary>
        public IList<CertInfo> SelectCert(string userName, CertScope scope)
        {
            // An empty or null userName matches every owner, and the scope must match exactly in
            // all cases.
            using (var library = Connect())
            {
                return library.GetZertifikate()
                    .Where(c => (string.IsNullOrEmpty(userName) || string.Equals(c.Owner, userName, StringComparison.OrdinalIgnoreCase)) && c.Scope == scope)
                    .ToList();
            }
        }

        public IMandant GetMandantByNr(uint mandantNr, string steuerId, bool isKanzlei)
        {
            // Looks up by number first and falls back to the tax id only when the number finds
            // nothing and a tax id is given; otherwise the result is null.
            using (var library = Connect())
                return library.GetMandant(mandantNr, isKanzlei) ?? (string.IsNullOrEmpty(steuerId) ? null : GetMandantBySteuerId(steuerId, isKanzlei));
        }

        public IMandant GetMandantBySteuerId(string steuerId, bool isKanzlei)
        {
            // This is an exact, case-sensitive comparison of the tax id; the first match wins.
            using (var library = Connect())
                return library.GetMandanten(isKanzlei).OfType<Mandant>().FirstOrDefault(m => m.SteuerId == steuerId);
        }

        /// <summary>Der Mandant, dessen Steuernummer (nur die Ziffern verglichen) die des Bescheids ist.</summary>
        public IMandant GetMandantBySteuerNummer(string bescheidSteuernummer, bool isKanzlei)
        {
            // Keeps only the digits, so "12/345/67890" and "1234567890" compare equal; null
            // becomes an empty string.
            string Ziffern(string s) => new string((s ?? string.Empty).Where(char.IsDigit).ToArray());
            var gesucht = Ziffern(bescheidSteuernummer);
            // An input with no digits would otherwise match any client whose tax number also has
            // no digits, so it returns null at once.
            if (gesucht.Length == 0)
                return null;
            using (var library = Connect())
                return library.GetMandanten(isKanzlei).OfType<Mandant>().FirstOrDefault(m => m.Steuernummern.Any(s => Ziffern(s.Steuernummer) == gesucht));
        }

        #endregion

        #region DIVA

        public int SendPostfachAnfrage(CertInfo certInfo, IList<DivaBescheid> bescheide, IList<string> fehlerList, Action<string> notifyAction)
        {
            // Asks for the full list of notice data types in DivaDatenarten.
            return SendPostfachAnfrage(DivaDatenarten, certInfo, bescheide, fehlerList, notifyAction);
        }

        /// <summary>
        /// Fragt das Postfach nach den Datenarten ab (DIVA-Bescheide oder etwa "Steuerkonto") und legt je
        /// Bereitstellung einen DivaBescheid an (Anhänge mit der Referenz-Id als Inhalt). Gibt die Zahl der
        /// Bescheide zurück, oder das Ergebnis der Anfrage, wenn es kleiner 1 ist.
        /// </summary>
        public int SendPostfachAnfrage(IList<string> datenarten, CertInfo certInfo, IList<DivaBescheid> bescheide, IList<string> fehlerList, Action<string> notifyAction)
        {
            // notifyAction may be null, and the null-conditional call then skips the status text.
            notifyAction?.Invoke("Sende Anfrage...");

            int result = this.ElsterBrmProvider.PostfachAnfrage(datenarten, certInfo, fehlerList);
            // A result below 1 is returned unchanged; only 0 adds the "nothing to fetch" message,
            // and a negative result relies on the provider having filled fehlerList.
            if (result < 1)
            {
                if (result == 0)
                    fehlerList.Add("Es stehen keine neuen Bescheide zur Abholung bereit.");
                return result;
            }

            foreach (var datenArtBereitstellung in this.ElsterBrmProvider.Nutzdaten.Datenabholung.PostfachAnfrageAntwort.DatenartBereitstellung)
            {
                // Null collections are replaced by empty arrays here and below, so a missing part
                // yields no entries instead of an exception.
                foreach (var bereitstellung in datenArtBereitstellung.Bereitstellungen ?? new Dorrinex.ModelSystem.Contracts.Elster.Datenabholung32.PAAntwortBereitstellungCType[0])
                {
                    // A delivery with neither attachments nor a data package has nothing to
                    // download, so it is reported and skipped, and no notice is built for it.
                    if (bereitstellung.Anhaenge == null && bereitstellung.Datenpaket == null)
                    {
                        string msgBescheidOhneAnhaenge = "Bescheid " + datenArtBereitstellung.name + " hat keinen Anhang und kein Datenpaket!";
                        fehlerList.Add(msgBescheidOhneAnhaenge);
                        Static.Trace.TraceInformation(msgBescheidOhneAnhaenge);
                        continue;
                    }

                    var bescheid = new DivaBescheid()
                    {
                        Bereitstellungsticket = bereitstellung.bereitstellungsticket,
                        IdAbholung = bereitstellung.id,
                        Steuerart = datenArtBereitstellung.name,
                        ReturnCode = DivaBescheidReturnCode.RC_OK,
                        MetaInformationen = new Dictionary<string, string>(),
                        Anhaenge = new List<DivaAnhang>()
                    };

                    // A meta name that appears twice keeps its last value.
                    foreach (var meta in bereitstellung.MetaInformationen?.Meta ?? new Dorrinex.ModelSystem.Contracts.Elster.Datenabholung32.MetaCType[0])
                        bescheid.MetaInformationen[meta.name] = meta.Value;

                    // Steuernummer im Bescheidformat, für die Zuordnung zum Mandanten
                    if (bescheid.MetaInformationen.TryGetValue("steuernummer", out string steuerNr))
                    {
                        // The converted number is stored under an extra key, and the original
                        // "steuernummer" entry is kept.
                        string bescheidStNr = this.ElsterBrmProvider.MakeBescheidStNr(steuerNr);
                        bescheid.MetaInformationen["bescheidsteuernummer"] = bescheidStNr;
                        Static.Trace.TraceInformation("BescheidSteuernummer:" + bescheidStNr);
                    }

                    if (bereitstellung.Datenpaket != null)
                    {
                        // The content is the UTF-8 bytes of the reference id, not the data itself;
                        // the download step uses this id to fetch the package.
                        bescheid.Anhaenge.Add(new DivaAnhang()
                        {
                            DateiBezeichnung = "Ohne Dateibezeichnung",
                            Dateityp = "xml",
                            Dateiinhalt = System.Text.Encoding.UTF8.GetBytes(bereitstellung.Datenpaket.ReferenzId),
                            MetaInformationen = new Dictionary<string, string>() { { "DateibezeichnungID", "0" } }
                        });
                    }

                    foreach (var anhang in bereitstellung.Anhaenge?.Anhang ?? new Dorrinex.ModelSystem.Contracts.Elster.Datenabholung32.PAAntwortBereitstellungCTypeAnhaengeAnhang[0])
                    {
                        var da = new DivaAnhang()
                        {
                            DateiBezeichnung = GetValidDateibezeichnung(anhang.Dateibezeichnung ?? string.Empty),
                            Dateityp = anhang.Dateityp,
                            Dateiinhalt = System.Text.Encoding.UTF8.GetBytes(anhang.DateiReferenzId),
                            MetaInformationen = new Dictionary<string, string>()
                        };
                        // A repeated key keeps the last value.
                        foreach (var metaAnhang in anhang.MetadatenAnhang ?? new Dorrinex.ModelSystem.Contracts.Elster.Datenabholung32.MetadatumAnhangCType[0])
                            da.MetaInformationen[metaAnhang.SchluesselAnhang] = metaAnhang.WertAnhang;
                        bescheid.Anhaenge.Add(da);
                    }

                    bescheide.Add(bescheid);
                }
            }

            // This counts the whole list, so notices the caller had already put in it are
            // included.
            return bescheide.Count;
        }

        /// <summary>
        /// Erzeuger: lädt die Anhänge der Bescheide herunter und stellt jeden geladenen Bescheid in
        /// die Queue; danach (auch bei Fehler oder Abbruch) null als Ende-Markierung.
        /// Gibt die Zahl der Anhänge zurück, oder -1.
        /// </summary>
        public async Task<int> GetDivaDatenOttoAsync(CertInfo certInfo, SimpleProducerConsumerQueue<DivaBescheid> bescheidQueue, IList<DivaBescheid> bescheide, IList<string> fehlerList, CancellationToken cancellationToken)
        {
            // The download runs on a pool thread so the caller can start the consumer alongside
            // it.
            var returnValue = await Task.Run(() =>
            {
                try
                {
                    return this.ElsterBrmProvider.GetDivaDatenOtto(certInfo, bescheidQueue, bescheide, fehlerList, cancellationToken);
                }
                finally
                {
                    // The null marker is added in finally, so the consumer stops even when the
                    // download throws or is cancelled; the consumer ends at the first null, so
                    // this must be the last item.
                    bescheidQueue.ProduceItem(null);
                }
            });
            Static.Trace.TraceInformation("GetDivaDatenOttoAsync finished");
            return returnValue;
        }

        /// <summary>Verbraucher: verarbeitet die Bescheide der Queue bis zur Ende-Markierung null oder zum Abbruch.</summary>
        public async Task<int> BescheideVerarbeitenAsync(SimpleProducerConsumerQueue<DivaBescheid> bescheidQueue, IList<string> fehlerList, CancellationToken cancellationToken)
        {
            var anzahl = await Task.Run(() =>
            {
                var verarbeitet = 0;
                // Cancellation is checked only before each ConsumeItem call, not while that call
                // is running.
                while (!cancellationToken.IsCancellationRequested)
                {
                    var divaBescheid = bescheidQueue.ConsumeItem();
                    if (divaBescheid == null)
                        break;
                    Static.Trace.TraceInformation("Consuming BescheideVerarbeitenAsync");
                    // BescheidVerarbeiten catches its own errors, so a notice that failed, or that
                    // was skipped for lack of a context, is still counted.
                    BescheidVerarbeiten(divaBescheid, fehlerList);
                    verarbeitet++;
                }
                return verarbeitet;
            });
            Static.Trace.TraceInformation("BescheideVerarbeitenAsync finished");
            return anzahl;
        }

        /// <summary>Übergibt den Bescheid unter Sperre der Bibliothek ihrem DIVA-Handler; ein Fehler kommt in die Fehlerliste.</summary>
        public void BescheidVerarbeiten(DivaBescheid bescheid, IList<string> fehlerList)
        {
            lock (_lockObject) // gleichzeitiges Zugreifen auf _Context führt zu Fehlern
            {
                using (var iLibrary = Connect())
                {
                    // Uses the same context handling as GetSystemMessages; without a context the
                    // notice is left unprocessed and nothing is added to fehlerList.
                    this._Context = this._Context == null ? iLibrary.Lock() : iLibrary.ReLock(this._Context);
                    if (this._Context == null)
                        return;
                    try
                    {
                        using (IDivaHandler iDivaHandler = iLibrary.GetGlobalDataFactory().GetDivaHandler())
                        {
                            // Bescheide werden hier verarbeitet und geloescht falls erforderlich
                            iDivaHandler?.BescheidVerarbeiten(bescheid);
                        }
                    }
                    catch (Exception ex)
                    {
                        // The list may be shared with the download task running on another thread,
                        // so writes here take the list's own lock.
                        lock (fehlerList)
                            fehlerList.Add($"Bescheid {bescheid.Steuerart} ({bescheid.IdAbholung}) konnte nicht verarbeitet werden: {ex.Message}");
                        Static.Trace.TraceInformation(ex.ToString());
                    }
                    finally
                    {
                        // This runs after the handler is disposed and after any error is logged,
                        // so the library lock is always released.
                        iLibrary.UnLock();
                    }
                }
            }
        }

        public void SendDivaEmpfangsbestaetigung(CertInfo certInfo, IEnumerable<DivaBescheid> bescheide, IList<string> fehlerList, Action<string> notifyAction)
        {
            notifyAction?.Invoke("Sende Empfangsbestätigung...");
            // The provider's bool result is ignored here; any error reaches the caller only
            // through fehlerList.
            this.ElsterBrmProvider.SendDivaEmpfangsbestaetigung(certInfo, fehlerList, bescheide);
        }

        /// <summary>Bestätigt den Empfang ohne Fehlerliste; Fehler werden nur protokolliert.</summary>
        public void SetDivaEmpfangsbestaetigung(CertInfo certInfo, IEnumerable<DivaBescheid> bescheide)
        {
            var fehlerList = new List<string>();
            // The errors are traced only when the provider reports failure; otherwise the local
            // list is dropped.
            if (!this.ElsterBrmProvider.SendDivaEmpfangsbestaetigung(certInfo, fehlerList, bescheide))
                foreach (var fehler in fehlerList)
                    Static.Trace.TraceInformation(fehler);
        }

        private static string GetValidDateibezeichnung(string dateibezeichnung)
        {
            // Each character that is invalid in a file name on this platform becomes '_', so
            // "Bescheid/2" turns into "Bescheid_2".
            foreach (char invalidFileNameChar in System.IO.Path.GetInvalidFileNameChars())
                dateibezeichnung = dateibezeichnung.Replace(invalidFileNameChar, '_');
            return dateibezeichnung;
        }

        #endregion

        public void Dispose()
        {
            // A context exists only after a locked call succeeded; it is relocked on a new
            // connection before it is disposed.
            if (this._Context != null)
            {
                using (IBOLibrary iLibrary = Connect())
                {
                    this._Context = iLibrary.ReLock(this._Context);
                    this._Context.Dispose();
                    this._Context = null;
                }
            }

            // IsValueCreated avoids creating the provider, and the library connection that
            // creation opens, just to dispose of it.
            if (this._ElsterBrmProvider.IsValueCreated)
                this._ElsterBrmProvider.Value.Dispose();
        }
    }
}
