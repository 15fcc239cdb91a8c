/*
 * Shows the seven license fields of a LicenseItem in read-only text boxes and, in edit mode, lets
 * the user replace them all from a chosen INI file. The constructor builds the layout and fills
 * the boxes through ShowLicense. The load button refills them from the file's License section.
 * OnFormClosing copies the boxes back into the item only when the form is editable and closed with
 * OK. Loading alone never touches the item, so Cancel discards a loaded file.
 */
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
        /// <summary>
        /// Indexes 0 to 6 follow Captions and the property order in ShowLicense and OnFormClosing;
        /// changing one order without the others shows or stores values under the wrong caption.
        /// </summary>
        private readonly TextEdit[] _fields = new TextEdit[7];
        private static readonly string[] Captions = { "Name", "Installationsdatum", "PLZ", "Ort", "Kundennummer", "Schlüssel", "Setup" };

        public LicenseInfoForm(ref LicenseItem license, bool editable)
        {
            // Because license is passed by ref, a null argument is replaced, and the caller's
            // variable receives the new empty item that the form edits.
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

            // Rows are 30 pixels apart, so the last field (i = 6) sits at y = 192, above the
            // buttons at y = 262.
            for (int i = 0; i < _fields.Length; i++)
            {
                Controls.Add(new LabelControl { Text = Captions[i] + ":", Location = new Point(12, 15 + i * 30) });
                _fields[i] = new TextEdit { Location = new Point(140, 12 + i * 30), Size = new Size(305, 20), Name = "textEdit" + i };
                // The boxes stay read-only even in edit mode; loading a file is the only way their
                // values change.
                _fields[i].Properties.ReadOnly = true;
                Controls.Add(_fields[i]);
            }
            ShowLicense(_license);

            var buttonOk = new SimpleButton { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(370, 262), Size = new Size(75, 25) };
            Controls.Add(buttonOk);
            AcceptButton = buttonOk;
            // Without edit mode the form has only OK, and closing writes nothing back.
            if (_editable)
            {
                var buttonLoad = new SimpleButton { Text = "Lizenzdatei laden...", Location = new Point(12, 262), Size = new Size(140, 25) };
                buttonLoad.Click += buttonLoad_Click;
                Controls.Add(buttonLoad);
                var buttonCancel = new SimpleButton { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Location = new Point(289, 262), Size = new Size(75, 25) };
                Controls.Add(buttonCancel);
                CancelButton = buttonCancel;
            }
        }

        /// <summary>Die angezeigten Werte.</summary>
        public string[] Values
        {
            // Reads the box texts at call time, in Captions order, so it reflects a loaded file
            // even before OK.
            get { return Array.ConvertAll(_fields, f => f.Text); }
        }

        private void ShowLicense(LicenseItem item)
        {
            // Null properties are shown as empty text, so after a write-back with OK they come
            // back as empty strings rather than null.
            _fields[0].Text = item.Name ?? "";
            _fields[1].Text = item.InstallDate ?? "";
            _fields[2].Text = item.PLZ ?? "";
            _fields[3].Text = item.Ort ?? "";
            _fields[4].Text = item.KundenNr ?? "";
            _fields[5].Text = item.Key ?? "";
            _fields[6].Text = item.Setup ?? "";
        }

        /// <summary>Liest die Lizenzdaten aus einer ausgewählten lizenz.ini.</summary>
        private void buttonLoad_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = "Lizenzdatei (lizenz.ini)|lizenz.ini|INI-Dateien (*.ini)|*.ini", Title = "Lizenzdatei laden" })
            {
                // Nothing happens if the dialog is cancelled or the chosen file no longer exists.
                if (dialog.ShowDialog(this) == DialogResult.OK && File.Exists(dialog.FileName))
                {
                    var file = dialog.FileName;
                    // Each key is read from the License section with an empty default; the result
                    // replaces what is shown, not the edited item.
                    var loaded = new LicenseItem
                    {
                        Name = WinApi.GetPrivateProfileString("License", "Name", "", file),
                        InstallDate = WinApi.GetPrivateProfileString("License", "InstallDate", "", file),
                        PLZ = WinApi.GetPrivateProfileString("License", "PLZ", "", file),
                        Ort = WinApi.GetPrivateProfileString("License", "Ort", "", file),
                        KundenNr = WinApi.GetPrivateProfileString("License", "KundenNr", "", file),
                        Key = WinApi.GetPrivateProfileString("License", "Key", "", file),
                        Setup = WinApi.GetPrivateProfileString("License", "Setup", "", file)
                    };
                    ShowLicense(loaded);
                }
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Nur im Bearbeitungsmodus und mit OK werden die geladenen Werte übernommen.
            if (_editable && DialogResult == DialogResult.OK)
            {
                // Copied before base.OnFormClosing runs, so FormClosing handlers already see the
                // updated item.
                _license.Name = _fields[0].Text;
                _license.InstallDate = _fields[1].Text;
                _license.PLZ = _fields[2].Text;
                _license.Ort = _fields[3].Text;
                _license.KundenNr = _fields[4].Text;
                _license.Key = _fields[5].Text;
                _license.Setup = _fields[6].Text;
            }
            base.OnFormClosing(e);
        }
    }
}
