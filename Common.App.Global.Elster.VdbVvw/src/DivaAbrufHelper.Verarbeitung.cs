/*
 * Runs the Diva retrieval as a producer and a consumer sharing one queue. The provider downloads
 * notices into the queue while a second task processes them, and both write to the same error
 * list. Notify and WerteFehlerlisteAus are the UI helpers the completion code uses to update the
 * wait form and to report the outcome.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Common.Business.Global.Elster.ElsterVdb.Contracts;
using Common.UI.Global.Elster;
using DevExpress.Data.Filtering;
using DevExpress.Utils.Helpers;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using RConnect.Definitions;

namespace Common.App.Global.Elster.VdbVvw
{
    internal partial class DivaAbrufHelper
    {
        private readonly IRechteDataProvider _RechteDataProvider;
        IList<CertInfo> _CertInfos;

        public DivaAbrufHelper()
        {
            _RechteDataProvider = new global::Common.Business.Global.Elster.ElsterVdb.RechteDataProvider();
        }

        /// <summary>
        /// Both tasks start before either is awaited, so processing runs while the download is
        /// still filling the queue.
        /// </summary>
        public async Task<int> GetDivaDatenAsync(CertInfo certInfo, List<DivaBescheid> bescheide, List<string> fehlerliste, CancellationToken cancellationToken)
        {
            var queue = new SimpleProducerConsumerQueue<DivaBescheid>();

            // First start the producer / subscriber.
            var downloadTask = _RechteDataProvider.GetDivaDatenOttoAsync(certInfo, queue, bescheide, fehlerliste, cancellationToken);

            // Then the consumer.
            var verarbeitung = _RechteDataProvider.BescheideVerarbeitenAsync(queue, fehlerliste, cancellationToken);

            var anzahlAnhaenge = await downloadTask;
            // Awaiting processing after the download means the count is returned only once the
            // consumer task has finished.
            await verarbeitung;

            Static.Trace.TraceInformation("GetDivaDatenAsync finished!");

            return anzahlAnhaenge;
        }

        private void Notify(string text)
        {
            // Used as a callback while the caller's wait form is showing.
            SplashScreenManager.Default.SetWaitFormCaption(text);
        }

        private void WerteFehlerlisteAus(IList<string> fehlerliste)
        {
            // A null or empty list counts as success; any entry opens the error dialog instead.
            if (fehlerliste == null || !fehlerliste.Any())
            {
                MessageBox.Show("Die Aktion wurde erfolgreich ausgeführt");
            }
            else
            {
                var dlg = new FehlerDialog("Elster Aktion", fehlerliste);
                dlg.ShowDialog();
            }
        }
    }
}
