using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Dorrinex.EnterpriseManager.Foundation.Plugin;

namespace Examples
{
    /// <summary>
    /// Host for the AutoInstallation plug-in (001), doing the Enterprise Manager's part: composes the
    /// plug-in assemblies of a folder through MEF, takes the IEnterpriseManagerPlugin export of type
    /// "AutoInstallation", shows its control, shows the plug-in's messages and progress in a status
    /// line, and asks the plug-in before closing.
    /// Arguments: [plug-in folder] (default: this program's folder).
    /// </summary>
    public static class AutoInstallationExample
    {
        public static int Run(string[] args)
        {
            var ordner = args.Length > 0 ? args[0] : AppDomain.CurrentDomain.BaseDirectory;
            Application.EnableVisualStyles();
            using (var host = new PluginHostForm(ordner))
            {
                Application.Run(host);
            }
            return 0;
        }
    }

    /// <summary>Das Hauptfenster des Hosts mit dem Plug-in und einer Statuszeile.</summary>
    public class PluginHostForm : Form
    {
        private readonly CompositionContainer _container;
        private readonly ToolStripStatusLabel _status;
        private readonly ToolStripProgressBar _fortschritt;

        public IEnterpriseManagerPlugin Plugin { get; }
        public UserControl PluginControl { get; }
        /// <summary>Alle Meldungen des Plug-ins, in der Reihenfolge ihres Erscheinens.</summary>
        public List<string> Meldungen { get; } = new List<string>();
        /// <summary>Wenn gesetzt, beantwortet sie die Meldungen statt eines Meldungsfensters (z. B. in Tests).</summary>
        public Func<StandardMessageBoxEventArgs, DialogResult> Antwort { get; set; }

        public PluginHostForm(string pluginOrdner)
        {
            Text = "Enterprise Manager - Gesonderte Installationsvarianten";
            ClientSize = new Size(900, 720);

            var statusStrip = new StatusStrip();
            _status = new ToolStripStatusLabel("Bereit") { Spring = true, TextAlign = ContentAlignment.MiddleLeft };
            _fortschritt = new ToolStripProgressBar { Visible = false, Style = ProgressBarStyle.Marquee };
            statusStrip.Items.Add(_status);
            statusStrip.Items.Add(_fortschritt);

            PluginEventProvider.Instance.RaiseProgressEvent += Fortschritt;
            StandardMessageBox.Showing += Meldung;

            // Die Plug-ins des Ordners über MEF zusammensetzen und das AutoInstallation-Plug-in nehmen.
            var katalog = new DirectoryCatalog(pluginOrdner, "Dorrinex.EnterpriseManager.Plugins.*.dll");
            _container = new CompositionContainer(katalog);
            var export = _container.GetExports<IEnterpriseManagerPlugin, IDictionary<string, object>>()
                .FirstOrDefault(e => e.Metadata.ContainsKey("Type") && "AutoInstallation".Equals(e.Metadata["Type"]));
            if (export == null)
            {
                throw new InvalidOperationException("Kein AutoInstallation-Plug-in in \"" + pluginOrdner + "\" gefunden.");
            }
            Plugin = export.Value;
            Text += " (" + export.Metadata["Name"] + ")";

            PluginControl = Plugin.CreateUserControl(new PluginStartData());
            Plugin.Initialize(new PluginInitData());
            PluginControl.Dock = DockStyle.Fill;
            Controls.Add(PluginControl);
            Controls.Add(statusStrip);
        }

        private void Fortschritt(object sender, ProgressValueEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => Fortschritt(sender, e)));
                return;
            }
            // null beendet die Anzeige.
            var text = e == null ? "Bereit" : (e.Message ?? "") + (string.IsNullOrEmpty(e.Zusatzinfo) ? "" : " " + e.Zusatzinfo);
            _status.Text = string.IsNullOrWhiteSpace(text) ? "Bereit" : text;
            _fortschritt.Visible = e != null && e.ShowBar && e.Value < 0;
            Console.WriteLine("[Fortschritt] " + _status.Text);
        }

        private void Meldung(object sender, StandardMessageBoxEventArgs e)
        {
            Meldungen.Add(e.Caption + ": " + e.Text);
            Console.WriteLine("[Meldung] " + e.Caption + ": " + e.Text);
            _status.Text = e.Text;
            if (Antwort != null)
            {
                e.Result = Antwort(e);
                e.Handled = true;
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Das Plug-in entscheidet, ob es jetzt geschlossen werden darf.
            if (Plugin != null && !Plugin.TryDestroyUserControl())
            {
                e.Cancel = true;
                _status.Text = "Das Plug-in kann gerade nicht geschlossen werden.";
            }
            base.OnFormClosing(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                PluginEventProvider.Instance.RaiseProgressEvent -= Fortschritt;
                StandardMessageBox.Showing -= Meldung;
                _container?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
