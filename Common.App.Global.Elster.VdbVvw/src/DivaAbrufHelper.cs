/*
 * Starts a Diva retrieval without blocking the UI. A BackgroundWorker waits on GetDivaDatenAsync,
 * and its completion handler then sends the receipt acknowledgement, gathers system messages, and
 * shows errors and warnings. The lambdas share captured locals, so the attachment count set in
 * DoWork is read only after the worker has completed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Dorrinex.Windows.DX;
using Common.App.Global.Elster.Common;
using DevExpress.Data.Helpers;
using DevExpress.Utils.Helpers;
using DevExpress.XtraSplashScreen;
using RConnect.Definitions;

namespace Common.App.Global.Elster.VdbVvw
{
    partial class DivaAbrufHelper
    {
        public async void GetDivaDaten(CertInfo certInfo, List<DivaBescheid> bescheide, List<string> fehlerliste)
        {
            // The notices passed in are those the mailbox query found (SendPostfachAnfrage), so the
            // limit check below counts the query's hits.
            var anzahlBescheide = bescheide.Count;
            // This only triggers a warning: for example, 5001 notices are still processed, and the
            // limit message appears afterwards.
            var maxAnzahlBescheide = 5000;
            // Passed by ref to both trace calls, so the end call sees what the start call left.
            DateTime? now = null;
            var anzahlAnhaenge = 0;
            var cancelSource = new CancellationTokenSource();
            var ergebnisListe = new ErgebnisListe();
            var worker = new BackgroundWorker();
            worker.DoWork += (sender, e) =>
            {
                Static.Trace.TracePerformance(ref now, "Start Diva");
                // Blocking on Result keeps the worker busy until processing ends. A failure
                // surfaces wrapped in an AggregateException, hence GetBaseException below.
                anzahlAnhaenge = GetDivaDatenAsync(certInfo, bescheide, fehlerliste, cancelSource.Token).Result;
            };
            worker.RunWorkerCompleted += (sender, eventArgs) =>
            {
                ergebnisListe.WorkFinished = true;
                Static.Trace.TracePerformance(ref now, "End Diva");

                // A failed retrieval (thrown in DoWork) is reported with the other errors.
                if (eventArgs.Error != null)
                    fehlerliste.Add(eventArgs.Error.GetBaseException().Message);

                // The acknowledgement is sent only when attachments were fetched. The wait form
                // stays open around the call so Notify can update its caption.
                if (anzahlAnhaenge > 0)
                {
                    SplashScreenManager.ShowForm(typeof(WaitForm1));
                    _RechteDataProvider.SendDivaEmpfangsbestaetigung(certInfo, bescheide, fehlerliste, Notify);
                    SplashScreenManager.CloseForm();
                    MessageBox.Show("Die Quittierung wurde an die Finanzverwaltung geschickt.");
                }

                fehlerliste.AddRange(_RechteDataProvider.GetSystemMessages());

                // Because of this guard, the success message in WerteFehlerlisteAus is never shown
                // from this path.
                if (fehlerliste.Any())
                {
                    WerteFehlerlisteAus(fehlerliste);
                }

                if (anzahlBescheide > maxAnzahlBescheide)
                {
                    MessageBox.Show("Die maximale Anzahl von Bescheiden wurde erreicht. Evtl. konnten nicht alle zur Verfügung stehenden Datensätze abgeholt werden. Bitte wiederholen sie den Vorgang.");
                }
            };
            worker.RunWorkerAsync();
        }
    }
}
