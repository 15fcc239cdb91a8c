using DevExpress.XtraEditors;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dorrinex.EnterpriseManager.Plugins.AutoInstallation
{
    /// <summary>
    /// Übersicht über die vorhandene Installation dieses Clients: Installationsvariante,
    /// Hauptinstallation, lokale Installation und Bereitstellungsverzeichnis, wie sie
    /// InstallationManager.LoadOverview ermittelt. Nur Anzeige; "Ändern" in der Leiste führt weiter.
    /// </summary>
    public class QuickOverviewUserControl : XtraUserControl
    {
        private readonly TableLayoutPanel _tabelle;

        public QuickOverviewUserControl()
        {
            Name = "QuickOverviewUserControl";
            _tabelle = new TableLayoutPanel
            {
                Dock = DockStyle.Top,
                AutoSize = true,
                ColumnCount = 2,
                Padding = new Padding(10)
            };
            _tabelle.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 200f));
            _tabelle.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            Controls.Add(_tabelle);

            var manager = InstallationManager.Instance;
            manager.LoadOverview();

            Zeile("Installationsvariante", manager.OriginalModeName, "");
            Zeile("Hauptinstallation", manager.MainInstallation.Path, manager.MainInstallation.ErrorMsg);
            Zeile("Lokale Installation", manager.LocalInstallation.Path, manager.LocalInstallation.ErrorMsg);
            Zeile("Bereitstellungsverzeichnis", manager.Deployment.Path, manager.Deployment.ErrorMsg);
        }

        private void Zeile(string titel, string wert, string fehler)
        {
            _tabelle.RowCount++;
            _tabelle.Controls.Add(new LabelControl { Text = titel + ":", Font = new Font(Font, FontStyle.Bold), Margin = new Padding(3, 6, 3, 6) });
            var label = new LabelControl { Name = "label" + titel.Replace(" ", ""), Text = string.IsNullOrEmpty(wert) ? "-" : wert, Margin = new Padding(3, 6, 3, 6) };
            _tabelle.Controls.Add(label);
            if (!string.IsNullOrEmpty(fehler))
            {
                label.ForeColor = Color.Red;
                label.Text += " (" + fehler + ")";
            }
        }
    }
}
