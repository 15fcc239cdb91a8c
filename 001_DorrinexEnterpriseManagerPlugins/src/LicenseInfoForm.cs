using DevExpress.XtraEditors;
using Dorrinex.EnterpriseManager.Foundation.Framework.Tools;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Dorrinex.EnterpriseManager.Plugins.AutoInstallation
{
    /// <summary>
    /// Zeigt die Lizenzdaten (Name, Installationsdatum, PLZ, Ort, Kundennummer, Schlüssel, Setup).
    /// Im Bearbeitungsmodus lassen sie sich aus einer vorhandenen lizenz.ini übernehmen; von Hand
    /// geändert wird nichts. Ohne Bearbeitung bleibt das übergebene Element unverändert.
    /// </summary>
    public class LicenseInfoForm : Form
    {
        private readonly LicenseItem _license;
        private readonly bool _editable;
        private readonly TextEdit[] _felder = new TextEdit[7];
        private static readonly string[] Beschriftungen = { "Name", "Installationsdatum", "PLZ", "Ort", "Kundennummer", "Schlüssel", "Setup" };

        public LicenseInfoForm(ref LicenseItem license, bool editable)
        {
            if (license == null)
            {
                license = new LicenseItem();
            }
            _license = license;
            _editable = editable;

            Text = "Lizenzinformationen";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(460, 300);

            for (int i = 0; i < _felder.Length; i++)
            {
                Controls.Add(new LabelControl { Text = Beschriftungen[i] + ":", Location = new Point(12, 15 + i * 30) });
                _felder[i] = new TextEdit { Location = new Point(140, 12 + i * 30), Size = new Size(305, 20), Name = "textEdit" + i };
                _felder[i].Properties.ReadOnly = true;
                Controls.Add(_felder[i]);
            }
            Anzeigen(_license);

            var buttonOk = new SimpleButton { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(370, 262), Size = new Size(75, 25) };
            Controls.Add(buttonOk);
            AcceptButton = buttonOk;
            if (_editable)
            {
                var buttonLaden = new SimpleButton { Text = "Lizenzdatei laden...", Location = new Point(12, 262), Size = new Size(140, 25) };
                buttonLaden.Click += buttonLaden_Click;
                Controls.Add(buttonLaden);
                var buttonAbbrechen = new SimpleButton { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Location = new Point(289, 262), Size = new Size(75, 25) };
                Controls.Add(buttonAbbrechen);
                CancelButton = buttonAbbrechen;
            }
        }

        /// <summary>Die angezeigten Werte.</summary>
        public string[] Werte
        {
            get { return Array.ConvertAll(_felder, f => f.Text); }
        }

        private void Anzeigen(LicenseItem item)
        {
            _felder[0].Text = item.Name ?? "";
            _felder[1].Text = item.InstallDate ?? "";
            _felder[2].Text = item.PLZ ?? "";
            _felder[3].Text = item.Ort ?? "";
            _felder[4].Text = item.KundenNr ?? "";
            _felder[5].Text = item.Key ?? "";
            _felder[6].Text = item.Setup ?? "";
        }

        /// <summary>Liest die Lizenzdaten aus einer ausgewählten lizenz.ini.</summary>
        private void buttonLaden_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = "Lizenzdatei (lizenz.ini)|lizenz.ini|INI-Dateien (*.ini)|*.ini", Title = "Lizenzdatei laden" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK && File.Exists(dialog.FileName))
                {
                    var datei = dialog.FileName;
                    var gelesen = new LicenseItem
                    {
                        Name = WinApi.GetPrivateProfileString("License", "Name", "", datei),
                        InstallDate = WinApi.GetPrivateProfileString("License", "InstallDate", "", datei),
                        PLZ = WinApi.GetPrivateProfileString("License", "PLZ", "", datei),
                        Ort = WinApi.GetPrivateProfileString("License", "Ort", "", datei),
                        KundenNr = WinApi.GetPrivateProfileString("License", "KundenNr", "", datei),
                        Key = WinApi.GetPrivateProfileString("License", "Key", "", datei),
                        Setup = WinApi.GetPrivateProfileString("License", "Setup", "", datei)
                    };
                    Anzeigen(gelesen);
                }
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Nur im Bearbeitungsmodus und mit OK werden die geladenen Werte übernommen.
            if (_editable && DialogResult == DialogResult.OK)
            {
                _license.Name = _felder[0].Text;
                _license.InstallDate = _felder[1].Text;
                _license.PLZ = _felder[2].Text;
                _license.Ort = _felder[3].Text;
                _license.KundenNr = _felder[4].Text;
                _license.Key = _felder[5].Text;
                _license.Setup = _felder[6].Text;
            }
            base.OnFormClosing(e);
        }
    }
}
