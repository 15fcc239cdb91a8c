/*
 * Acts as a test rights data provider that talks to the library and the BRM provider for a few
 * operations. GetSystemMessages and BescheidVerarbeiten open a library connection, take or renew
 * the context kept in _Context, do their work and unlock, all under one static lock.
 * SendPostfachAnfrage asks the lazily created BRM provider for mailbox deliveries and turns them
 * into DivaBescheid objects holding metadata and attachment references, while
 * SendPostfachAnfrageTest builds one such object from settings and a local file.
 * GetDivaDatenOttoAsync fills a SimpleProducerConsumerQueue that BescheideVerarbeitenAsync drains,
 * with null as the end marker, so the two are run side by side. Dispose releases the context and,
 * if it was created, the provider.
 */
using RConnect.Definitions;
using RConnect.Definitions.Enums;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace Common.Business.Global.Elster.ElsterVdb.Mock
{
    public class RechteDataProviderTest : Contracts.IRechteDataProvider, IDisposable
    {
        #region Fields (4) 

        /// <summary>
        /// Library context shared by GetSystemMessages, BescheidVerarbeiten and Dispose. It starts
        /// as null, is set by the first Lock and is renewed by ReLock on every later call, so one
        /// context is reused for the lifetime of the instance.
        /// </summary>
        private IContext _Context;
        /// <summary>
        /// Wrapped in Lazy so the provider and its folder are only set up when a mailbox request or
        /// Dispose actually needs it.
        /// </summary>
        private Lazy<Contracts.IElsterBrmProvider> _ElsterBrmProvider;
        /// <summary>
        /// Static, so all instances share this one lock and every library access in the process
        /// through this class is serialized, not only access per instance.
        /// </summary>
        private static object _lockObject = new object();
        /// <summary>
        /// Detected once in the constructor and copied into the global
        /// ResourceConnection.CurrentConnectionType before each connection, because that static
        /// value may have been changed by other code in the meantime.
        /// </summary>
        readonly ResourceConnection.ConnectionType _ConnectionType;

        #endregion Fields 

        #region Constructors (1) 

        public RechteDataProviderTest()
        {
            this._ConnectionType = ResourceConnection.DetectConnectionType();
            this._ElsterBrmProvider = new Lazy<Contracts.IElsterBrmProvider>(() =>
            {
                // The provider works in a folder below the current user's roaming application-data
                // directory; it is not created until the Lazy value is first read.
                return new ElsterBrmProviderTest("TestDatenLieferant", System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DORRINEX"), null);
            });
        }

        #endregion Constructors 

        #region Properties (2) 

        /// <summary>
        /// Reading this property creates the provider on first use, which also makes Dispose
        /// dispose it later.
        /// </summary>
        public Contracts.IElsterBrmProvider ElsterBrmProvider
        {
            get { return this._ElsterBrmProvider.Value; }
        }

        public IVollmachtContainer VollmachtContainer { get; }

        #endregion Properties 

        #region Methods (34) 

        public IList<IVollmacht> AddNewRechte(IEnumerable<RConnect.Definitions.PersonDataViewModel> personenListe, IEnumerable<IVollmacht> ignoreList, bool isKanzlei)
        {
            throw new NotImplementedException();
        }

        public IList<IVollmacht> AddNewVastRechte(IEnumerable<RConnect.Definitions.PersonDataViewModel> mandantNrListe, IEnumerable<IVollmacht> ignoreList)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns the library's message list, or null when no context could be obtained or the
        /// library returns no system messages object.
        /// </summary>
        public IList<string> GetSystemMessages()
        {
            IList<string> res = null;
            lock (_lockObject) // gleichzeitiges Zugreifen auf _Context führt zu Fehlern
            {
                // Must be set before ConnectToLibrary, since the connection call reads this static
                // value.
                ResourceConnection.CurrentConnectionType = this._ConnectionType;
                using (IBOLibrary iLibrary = ResourceConnection.ConnectToLibrary(OpenMode.MODE_WRITE))
                {
                    // On the first call a fresh lock is taken; later calls hand back the stored
                    // context so the library can renew it, and the result replaces the stored one.
                    if (this._Context == null)
                    {
                        this._Context = iLibrary.Lock();
                    }
                    else
                    {
                        this._Context = iLibrary.ReLock(this._Context);
                    }

                    // A null context after Lock or ReLock means the library could not be locked;
                    // the method then returns null without reading messages.
                    if (this._Context != null)
                    {
                        try
                        {
                            ISystemMessages systemMessages = iLibrary.GetSystemMessages();
                            if (systemMessages != null)
                            {
                                res = systemMessages.GetMessageList();
                            }
                        }
                        finally
                        {
                            // Unlock runs in finally so a failure while reading messages does not
                            // leave the library locked for the next caller holding the static
                            // lock.
                            iLibrary.UnLock();
                        }
                    }
                }
            }
            // Traced after the lock is released, so the trace line does not extend the time other
            // callers wait.
            Static.Trace.TraceInformation("Ende {0}", System.Reflection.MethodInfo.GetCurrentMethod());
            return res;
        }

        public IList<IVollmacht> LoadRechteListe(Dictionary<string, string> variablen)
        {
            throw new NotImplementedException();
        }

        public IEnumerable<IVollmacht> LoadBerechtigungen(Dictionary<string, string> variablen)
        {
            throw new NotImplementedException();
        }

        public IVollmacht AddNewRecht()
        {
            throw new NotImplementedException();
        }

        public IMandant GetMandantByNr(uint mandantNr, string steuerId, bool isKanzlei)
        {
            throw new NotImplementedException();
        }

        public IMandant GetMandantBySteuerId(string steuerId, bool isKanzlei)
        {
            throw new NotImplementedException();
        }

        public IMandant GetMandantBySteuerNummer(string bescheidSteuernummer, bool isKanzlei)
        {
            throw new NotImplementedException();
        }

        public int DeleteRecht(IVollmacht recht)
        {
            throw new NotImplementedException();
        }

        public int SaveRecht(IVollmacht recht)
        {
            throw new NotImplementedException();
        }

        public int GetDivaDaten(CertInfo certInfo, IList<DivaBescheid> bescheide, IList<string> fehlerList, Action<string> notifyAction)
        {
            throw new NotImplementedException();
        }

        public int UpdateRecht(IVollmacht recht)
        {
            throw new NotImplementedException();
        }

        public bool VMoVmvStBAnlage(IEnumerable<IVollmacht> rechte, IList<string> fehlerList)
        {
            throw new NotImplementedException();
        }

        public bool VMoVmvStBUpdate(IVollmacht recht, IList<string> fehlerList)
        {
            throw new NotImplementedException();
        }

        public bool VMoVmvFreischaltung(IEnumerable<IVollmacht> recht, IList<string> fehlerList)
        {
            throw new NotImplementedException();
        }

        public bool VMoVmvFreischaltung(IVollmacht recht, IList<string> fehlerList)
        {
            throw new NotImplementedException();
        }

        public bool AbrufvollmachtAnlage(List<IVollmacht> rechte, IList<string> fehlerList)
        {
            throw new NotImplementedException();
        }

        public bool StorniereRecht(IEnumerable<IVollmacht> rechte, IList<string> fehlerList)
        {
            throw new NotImplementedException();
        }

        public string GetStatusRechteListe()
        {
            throw new NotImplementedException();
        }

        public IEnumerable<SteuernummerFinanzamt> GetSteuernummerFinanzamtListe(IVollmacht recht)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Releases the stored context through a fresh connection and ReLock, then disposes the BRM
        /// provider only if it was ever created, so disposing does not create it. This runs without
        /// taking the static lock.
        /// </summary>
        public void Dispose()
        {
            if (this._Context != null)
            {
                ResourceConnection.CurrentConnectionType = this._ConnectionType;
                using (IBOLibrary iLibrary = ResourceConnection.ConnectToLibrary(OpenMode.MODE_WRITE))
                {
                    // The context is renewed first and the renewed one is disposed; a null result
                    // from ReLock leaves nothing to dispose.
                    this._Context = iLibrary.ReLock(this._Context);
                    this._Context?.Dispose();
                }
            }

            if (this._ElsterBrmProvider.IsValueCreated)
                this._ElsterBrmProvider.Value.Dispose();
        }

        public IList<CertInfo> SelectCert(string userName, CertScope scope)
        {
            throw new NotImplementedException();
        }

        public void SetDivaEmpfangsbestaetigung(CertInfo certInfo, IEnumerable<DivaBescheid> bescheide)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Delegates to SendPostfachAnfrage_Ori; SendPostfachAnfrageTest has the same signature and
        /// can be called instead to get a fixed test result.
        /// </summary>
        public int SendPostfachAnfrage(CertInfo certInfo, IList<DivaBescheid> bescheide, IList<string> fehlerList, Action<string> notifyAction)
        {
            return SendPostfachAnfrage_Ori(certInfo, bescheide, fehlerList, notifyAction);
        }

        /// <summary>
        /// Sends a mailbox request for the listed document types and appends one DivaBescheid per
        /// usable delivery to the caller's list. The return value is the provider's result when it
        /// is below 1, otherwise the count of the whole bescheide list, which includes items the
        /// caller had already put there.
        /// </summary>
        public int SendPostfachAnfrage_Ori(CertInfo certInfo, IList<DivaBescheid> bescheide, IList<string> fehlerList, Action<string> notifyAction)
        {
            notifyAction("Sende Anfrage...");

            // Steuerarten anfordern
            var steuerartenListe = new List<string>() { "DivaAdvMitteilung", "DivaAdvVA", "DivaAdvZinsVA", "DivaBescheidErbSt", "DivaBescheidESt", "DivaBescheidFEIN", "DivaBescheidGewSt", "DivaBescheidKSt", "DivaBescheidSchenkSt", "DivaBescheidUSt", "DIVABuchmachersteuer", "DivaErlassMitteilung", "DivaErlassVA", "DIVAInvStG51Feststellung", "DIVALotteriesteuerEinmal", "DIVALotteriesteuerMehr", "DIVAOnlinePokerStB", "DivaSonstigeMitteilung", "DivaSonstigerVA", "DIVASpielbankabgabe", "DIVASportwettensteuer", "DivaStundungMitteilung", "DivaStundungVA", "DivaStundungZinsVA", "DIVATotalisator", "DIVAVirtuelleAutomatenStB", "EBilanzRueckmeldung", "EPAntwort", "EPBescheid", "EPKurzmitteilung", "EPMitteilung", "Gewerbesteuerbescheid", "GlueckspielF", "VerbindlicheAuskunft", "VerbindlicheAuskunftInfoF", "VerbindlicheZusage", "WIdNrVA" };

            // The provider fills its Nutzdaten with the answer; the loop below reads that answer
            // from the same provider instance, so the request must come first.
            int result = this._ElsterBrmProvider.Value.PostfachAnfrage(steuerartenListe, certInfo, fehlerList);
            // Zero or negative results are passed straight back; in that case bescheide and the
            // answer are not touched here.
            if (result < 1)
                return result;

            // geben die Bescheide als Ergebnis zurück
            foreach (var datenArtBereitstellung in this._ElsterBrmProvider.Value.Nutzdaten.Datenabholung.PostfachAnfrageAntwort.DatenartBereitstellung)
            {
                // Document types without deliveries are skipped; a null list and an empty list are
                // treated alike.
                if (datenArtBereitstellung.Bereitstellungen != null && datenArtBereitstellung.Bereitstellungen.Any())
                {
                    foreach (var bereitstellung in datenArtBereitstellung.Bereitstellungen)
                    {
                        // A delivery with neither attachments nor a data package gives nothing to
                        // fetch later, so it is reported in fehlerList and left out rather than
                        // added as an empty bescheid.
                        if (bereitstellung.Anhaenge == null && bereitstellung.Datenpaket == null)
                        {
                            string msgBescheidOhneAnhaenge = "Bescheid " + datenArtBereitstellung.name + " hat keinen Anhang und kein Datenpaket!";
                            fehlerList.Add(msgBescheidOhneAnhaenge);
                            Static.Trace.TraceInformation(msgBescheidOhneAnhaenge);
                            continue;
                        }

                        // The ticket and id are kept so later calls can fetch and confirm this
                        // delivery; ReturnCode starts as RC_OK and the metadata and attachment
                        // collections start empty so the steps below can add to them.
                        var bescheid = new DivaBescheid()
                        {
                            Bereitstellungsticket = bereitstellung.bereitstellungsticket,
                            IdAbholung = bereitstellung.id,
                            Steuerart = datenArtBereitstellung.name,
                            ReturnCode = DivaBescheidReturnCode.RC_OK,
                            MetaInformationen = new Dictionary<string, string>(),
                            Anhaenge = new List<DivaAnhang>()
                        };

                        // Metadaten über Bescheid
                        foreach (Dorrinex.ModelSystem.Contracts.Elster.Datenabholung32.MetaCType meta in bereitstellung.MetaInformationen.Meta)
                        {
                            // Dictionary.Add throws if the answer holds the same meta name twice
                            // for one delivery, which aborts the whole request.
                            bescheid.MetaInformationen.Add(meta.name, meta.Value);
                        }

                        // Formatierte Steuernummer mit Bindestrich berechenen und als Meta übergeben
                        if (bescheid.MetaInformationen.TryGetValue("steuernummer", out string steuerNr))
                        {
                            // When the metadata holds steuernummer, its formatted form is stored
                            // under the extra key bescheidsteuernummer next to the raw value.
                            string bescheidStNr = this._ElsterBrmProvider.Value.MakeBescheidStNr(steuerNr);
                            bescheid.MetaInformationen.Add("bescheidsteuernummer", bescheidStNr);
                            Static.Trace.TraceInformation("BescheidSteuernummer:" + bescheidStNr);
                        }

                        // Datenpaket
                        if (bereitstellung.Datenpaket != null)
                        {
                            // A data package becomes a pseudo attachment whose content is the
                            // UTF-8 bytes of its reference id, not the data itself, with
                            // DateibezeichnungID set to 0.
                            bescheid.Anhaenge.Add(new DivaAnhang()
                            {
                                DateiBezeichnung = "Ohne Dateibezeichnung",
                                Dateiinhalt = System.Text.Encoding.UTF8.GetBytes(bereitstellung.Datenpaket.ReferenzId),
                                MetaInformationen = new Dictionary<string, string>() { { "DateibezeichnungID", "0" } }
                            });
                            Static.Trace.TraceInformation("Bescheid mit Datenpaket: {0}", bereitstellung.Datenpaket.ReferenzId);
                        }

                        // Anhänge
                        if (bereitstellung.Anhaenge != null)
                        {
                            // As with the data package, each attachment stores the UTF-8 bytes of
                            // its DateiReferenzId as content; the actual file is not downloaded
                            // here.
                            foreach (Dorrinex.ModelSystem.Contracts.Elster.Datenabholung32.PAAntwortBereitstellungCTypeAnhaengeAnhang anhang in bereitstellung.Anhaenge.Anhang)
                            {
                                // The file name is made usable on disk first, and the attachment's
                                // own metadata is copied only when present.
                                var da = new DivaAnhang()
                                {
                                    DateiBezeichnung = GetValidDateibezeichnung(anhang.Dateibezeichnung),
                                    Dateityp = anhang.Dateityp,
                                    Dateiinhalt = System.Text.Encoding.UTF8.GetBytes(anhang.DateiReferenzId),
                                    MetaInformationen = new Dictionary<string, string>()
                                };
                                if (anhang.MetadatenAnhang != null)
                                {
                                    foreach (Dorrinex.ModelSystem.Contracts.Elster.Datenabholung32.MetadatumAnhangCType metaAnhang in anhang.MetadatenAnhang)
                                    {
                                        // Add throws on a repeated SchluesselAnhang within one
                                        // attachment.
                                        da.MetaInformationen.Add(metaAnhang.SchluesselAnhang, metaAnhang.WertAnhang);
                                    }
                                }
                                bescheid.Anhaenge.Add(da);
                            }
                        }

                        // A delivery that has both a data package and attachments yields one
                        // bescheid holding the package entry first and then the attachments.
                        bescheide.Add(bescheid);
                    }
                }
            }

            // The message is added only when the list is empty overall, so a caller that passed a
            // non-empty list never sees it.
            if (bescheide.Count == 0)
                fehlerList.Add("Es stehen keine neuen Bescheide zur Abholung bereit.");

            return bescheide.Count;
        }

        /// <summary>
        /// Produces one fixed bescheid without contacting the provider and always returns 1.
        /// Metadata comes from metaInfo.txt in the TestDir setting when that file exists, otherwise
        /// from a built-in set of values; Steuerart comes from the settings.
        /// </summary>
        public int SendPostfachAnfrageTest(CertInfo certInfo, IList<DivaBescheid> bescheide, IList<string> fehlerList, Action<string> notifyAction)
        {
            var bescheid = new DivaBescheid()
            {
                Bereitstellungsticket = "et0486zogzahty50ymn5kbnb637riebq",
                IdAbholung = "be0486kgoe22vj142ew1bri6g71m7tan",
                Steuerart = Properties.Settings.Default.Steuerart,
                ReturnCode = DivaBescheidReturnCode.RC_OK,
                MetaInformationen = new Dictionary<string, string>(),
                Anhaenge = new List<DivaAnhang>()
            };

            // The path is joined with a backslash, so TestDir must not end with one.
            string filename = Properties.Settings.Default.TestDir + @"\metaInfo.txt";
            if (System.IO.File.Exists(filename))
            {
                using (var reader = new System.IO.StreamReader(filename, System.Text.Encoding.UTF8))
                {
                    while (reader.ReadLine() is string metaEntry)
                    {
                        // Each line is split at ": ", for example "sendername: X" gives the key
                        // sendername and the value X.
                        var metaePartList = metaEntry.Split(new string[] { ": " }, StringSplitOptions.RemoveEmptyEntries);
                        // Lines without exactly two parts are ignored, so "a: b: c" or a line
                        // lacking the separator adds nothing; the indexer lets a later line
                        // overwrite an earlier key.
                        if (metaePartList.Length == 2)
                            bescheid.MetaInformationen[metaePartList[0]] = metaePartList[1];
                    }
                }
            }
            else
            {
                // Metadaten über Bescheid
                bescheid.MetaInformationen.Add("accountId", "1121202980");
                bescheid.MetaInformationen.Add("bekanntgabevorgangsid", "c391e474897ebd20e7c1477df3535fb690a696bcead626d7ffc2a846d3a474af");
                bescheid.MetaInformationen.Add("bescheiddatum", "20250224");
                bescheid.MetaInformationen.Add("bezeichnungnachricht", "Gewerbesteuerbescheid");
                bescheid.MetaInformationen.Add("geschaeftszeichen", "5111050602656");
                bescheid.MetaInformationen.Add("sendername", "Stadt Essen");
                bescheid.MetaInformationen.Add("verfuegbarbis", "20290224");
            }

            // Appended to the caller's list; existing items are kept.
            bescheide.Add(bescheid);

            return 1;
        }

        public int GetDivaDatenOtto(CertInfo certInfo, IList<DivaBescheid> bescheide, IList<string> fehlerList, Action<string> notifyAction)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Runs the producer on the thread pool, then enqueues null as the end marker that stops
        /// the loop in BescheideVerarbeitenAsync. The marker is also sent after cancellation or a
        /// failure of the producer.
        /// </summary>
        public async Task<int> GetDivaDatenOttoAsync(CertInfo certInfo, SimpleProducerConsumerQueue<DivaBescheid> bescheidQueue, IList<DivaBescheid> bescheide, IList<string> fehlerList, CancellationToken cancellationToken)
        {
            // The producer runs on the thread pool so the caller can start the consumer at the
            // same time; an exception from the producer is rethrown here after the finally block
            // has queued the end marker.
            var returnValue = await Task.Run(() =>
            {
                try
                {
                    return GetDivaDatenOtto(certInfo, bescheidQueue, bescheide, fehlerList, cancellationToken);
                }
                finally
                {
                    bescheidQueue.ProduceItem(null);
                }
            });
            Static.Trace.TraceInformation("GetDivaDatenOttoAsync finished");
            return returnValue;
        }

        /// <summary>
        /// Marks each given bescheid as fetched, attaches every PDF in the TestDir setting to it
        /// and queues it, stopping early on cancellation. It returns how many bescheide were
        /// handled before the stop; with three bescheide and a cancel after the first, it returns
        /// 1.
        /// </summary>
        private int GetDivaDatenOtto(CertInfo certInfo, SimpleProducerConsumerQueue<DivaBescheid> bescheidQueue, IList<DivaBescheid> bescheide, IList<string> fehlerList, CancellationToken cancellationToken)
        {
            int returnValue = 0;
            // Works on the bescheide already in the list; it does not add any.
            foreach (var divaBescheid in bescheide)
            {
                // Cancellation is only checked between bescheide, so one already started is
                // finished and queued.
                if (cancellationToken.IsCancellationRequested)
                    break;
                divaBescheid.ReturnCode = DivaBescheidReturnCode.RC_BBESCHEID_ABGEHOLT;
                returnValue++;
                // Each PDF is read fully into memory and added to every bescheid, so n bescheide
                // and m files give n times m attachments; a missing TestDir makes GetFiles throw.
                foreach (string file in System.IO.Directory.GetFiles(Properties.Settings.Default.TestDir, "*.pdf"))
                {
                    divaBescheid.Anhaenge.Add(new DivaAnhang()
                    {
                        DateiBezeichnung = System.IO.Path.GetFileName(file),
                        Dateityp = "application/pdf",
                        Dateiinhalt = System.IO.File.ReadAllBytes(file),
                        MetaInformationen = new Dictionary<string, string>()
                    });
                }
 
                if (divaBescheid.ReturnCode == DivaBescheidReturnCode.RC_BBESCHEID_ABGEHOLT)
                {
                    // A null queue is allowed; the bescheid is then only marked and counted.
                    bescheidQueue?.ProduceItem(divaBescheid);
                    Static.Trace.TraceInformation("divaBescheid downloaded, calling ProduceItem");
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Takes bescheide from the queue and passes each to BescheidVerarbeiten until null arrives
        /// or cancellation is requested, then returns 0 regardless of how many were handled.
        /// </summary>
        public async Task<int> BescheideVerarbeitenAsync(SimpleProducerConsumerQueue<DivaBescheid> bescheidQueue, IList<string> fehlerList, CancellationToken cancellationToken)
        {
            // warten, bis GetDivaDatenOttoAsync seine Bescheide downgeloadet hat
            await Task.Delay(1000).ContinueWith(_ =>
            {
                // The one-second delay itself does not watch the token; cancellation is only seen
                // here, before each take from the queue.
                while (!cancellationToken.IsCancellationRequested)
                {
                    // A null item is the end marker queued by GetDivaDatenOttoAsync in its finally
                    // block, so the loop also ends when the producer failed.
                    var divaBescheid = bescheidQueue.ConsumeItem();
                    if (divaBescheid == null)
                        break;
                    Static.Trace.TraceInformation("Consuming BescheideVerarbeitenAsync");
                    // Each bescheid is handled one after another on this thread;
                    // BescheidVerarbeiten takes the static lock for every single item.
                    BescheidVerarbeiten(divaBescheid, fehlerList);
                }
                Static.Trace.TraceInformation("awaiting BescheideVerarbeitenAsync");
            });

            Static.Trace.TraceInformation("BescheideVerarbeitenAsync finished");
            return 0;
        }

        /// <summary>
        /// Hands one bescheid to the library's DIVA handler under the static lock, using the same
        /// lock, relock and unlock sequence as GetSystemMessages. If no context or no handler is
        /// available, the bescheid is left unprocessed and nothing is written to fehlerList.
        /// </summary>
        public void BescheidVerarbeiten(DivaBescheid bescheid, IList<string> fehlerList)
        {
            lock (_lockObject) // gleichzeitiges Zugreifen auf _Context führt zu Fehlern
            {
                // The static connection type is set again inside the lock, since another instance
                // may have changed it.
                ResourceConnection.CurrentConnectionType = this._ConnectionType;
                using (var iLibrary = ResourceConnection.ConnectToLibrary(OpenMode.MODE_WRITE))
                {
                    // The first call takes a new lock, later ones renew the stored context, so a
                    // single context serves the whole consumer loop.
                    if (this._Context == null)
                    {
                        this._Context = iLibrary.Lock();
                    }
                    else
                    {
                        this._Context = iLibrary.ReLock(this._Context);
                    }

                    if (this._Context != null)
                    {
                        try
                        {
                            // The handler is disposed after each bescheid and fetched anew for the
                            // next one.
                            using (IDivaHandler iDivaHandler = iLibrary.GetGlobalDataFactory().GetDivaHandler())
                            {
                                // Bescheide werden hier verarbeitet und geloescht falls erforderlich
                                if (iDivaHandler != null)
                                    iDivaHandler.BescheidVerarbeiten(bescheid);
                            }
                        }
                        finally
                        {
                            // Runs even when the handler throws, so the library does not stay
                            // locked for the next queued bescheid.
                            iLibrary.UnLock();
                        }
                    }
                }
            }
        }

        public void SendDivaEmpfangsbestaetigung(CertInfo certInfo, IEnumerable<DivaBescheid> bescheide, IList<string> fehlerList, Action<string> notifyAction)
        {
        }

        /// <summary>
        /// Replaces every character the platform forbids in file names with an underscore; on
        /// Windows, for example, "a/b:c.pdf" becomes "a_b_c.pdf". A null name throws on the first
        /// Replace.
        /// </summary>
        private string GetValidDateibezeichnung(string dateibezeichnung)
        {
            foreach (char invalidFileNameChar in System.IO.Path.GetInvalidFileNameChars())
            {
                dateibezeichnung = dateibezeichnung.Replace(invalidFileNameChar, '_');
            }
            return dateibezeichnung;
        }

        #endregion Methods 
    }
}
