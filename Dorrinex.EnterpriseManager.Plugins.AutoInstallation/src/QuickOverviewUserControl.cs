/*
 * Shows the installation mode and the paths of the main, local and deployment installations from
 * the shared InstallationManager, as a two-column table of labels. The constructor loads the
 * overview once and adds one row per value; nothing refreshes afterwards.
 */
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
        private readonly TableLayoutPanel _table;

        public QuickOverviewUserControl()
        {
            Name = "QuickOverviewUserControl";
            _table = new TableLayoutPanel
            {
                Dock = DockStyle.Top,
                AutoSize = true,
                ColumnCount = 2,
                Padding = new Padding(10)
            };
            // The first column is fixed at 200 pixels for titles; the second takes the remaining
            // width.
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 200f));
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            Controls.Add(_table);

            var manager = InstallationManager.Instance;
            // Runs before any row reads the manager's values.
            manager.LoadOverview();

            AddRow("Installationsvariante", manager.OriginalModeName, "");
            AddRow("Hauptinstallation", manager.MainInstallation.Path, manager.MainInstallation.ErrorMsg);
            AddRow("Lokale Installation", manager.LocalInstallation.Path, manager.LocalInstallation.ErrorMsg);
            AddRow("Bereitstellungsverzeichnis", manager.Deployment.Path, manager.Deployment.ErrorMsg);
        }

        private void AddRow(string title, string value, string error)
        {
            // Growing RowCount first gives the two controls added next a fresh row, with the title
            // in the left cell and the value in the right.
            _table.RowCount++;
            _table.Controls.Add(new LabelControl { Text = title + ":", Font = new Font(Font, FontStyle.Bold), Margin = new Padding(3, 6, 3, 6) });
            // An empty value shows as "-"; the name drops spaces, e.g. "Lokale Installation" gives
            // "labelLokaleInstallation".
            var label = new LabelControl { Name = "label" + title.Replace(" ", ""), Text = string.IsNullOrEmpty(value) ? "-" : value, Margin = new Padding(3, 6, 3, 6) };
            _table.Controls.Add(label);
            if (!string.IsNullOrEmpty(error))
            {
                // A non-empty error turns the value red and is appended, e.g. "- (message)" when
                // the path is empty.
                label.ForeColor = Color.Red;
                label.Text += " (" + error + ")";
            }
        }
    }
}
