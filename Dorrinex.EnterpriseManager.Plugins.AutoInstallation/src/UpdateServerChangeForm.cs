/*
 * Edits three update settings, a download folder and two independent check boxes, and hands them
 * back through properties. The constructor takes the current values, and the browse button can
 * replace the folder text. OK and Cancel only close the dialog with their result. Nothing is
 * checked or saved here, so the caller applies the properties after OK.
 */
using DevExpress.XtraEditors;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dorrinex.EnterpriseManager.Plugins.AutoInstallation
{
    /// <summary>
    /// Dialog für die Einstellungen des lokalen Update Servers: Download-Verzeichnis, automatische
    /// Installation der Updates, lokaler Update Server.
    /// </summary>
    public class UpdateServerChangeForm : Form
    {
        private readonly TextEdit _textEditDownloadPath;
        private readonly CheckEdit _checkEditInstallAuto;
        private readonly CheckEdit _checkEditInstallLocal;

        public UpdateServerChangeForm(bool installAuto, bool installLocal, string downloadPath)
        {
            Text = "Lokaler DORRINEX Update Server";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(470, 140);

            Controls.Add(new LabelControl { Text = "Download-Verzeichnis:", Location = new Point(12, 15) });
            // A null path shows as empty text; the box stays editable, so the path may also be
            // typed.
            _textEditDownloadPath = new TextEdit { Name = "textEditDownloadPath", Location = new Point(150, 12), Size = new Size(270, 20), Text = downloadPath ?? "" };
            Controls.Add(_textEditDownloadPath);
            var buttonBrowse = new SimpleButton { Text = "...", Location = new Point(426, 10), Size = new Size(32, 24) };
            buttonBrowse.Click += buttonBrowse_Click;
            Controls.Add(buttonBrowse);

            // The two check boxes are not linked; any combination of checked states can be
            // returned.
            _checkEditInstallAuto = new CheckEdit { Name = "checkEditInstallAuto", Location = new Point(12, 45), Size = new Size(440, 20) };
            _checkEditInstallAuto.Properties.Caption = "Updates automatisch installieren";
            _checkEditInstallAuto.Checked = installAuto;
            Controls.Add(_checkEditInstallAuto);
            _checkEditInstallLocal = new CheckEdit { Name = "checkEditInstallLocal", Location = new Point(12, 70), Size = new Size(440, 20) };
            _checkEditInstallLocal.Properties.Caption = "Dieser Client ist lokaler Update Server";
            _checkEditInstallLocal.Checked = installLocal;
            Controls.Add(_checkEditInstallLocal);

            // Neither button validates; an empty or nonexistent folder is returned as typed.
            var buttonOk = new SimpleButton { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(302, 105), Size = new Size(75, 25) };
            var buttonCancel = new SimpleButton { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Location = new Point(383, 105), Size = new Size(75, 25) };
            Controls.Add(buttonOk);
            Controls.Add(buttonCancel);
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
        }

        public string DownloadPath
        {
            // Trimmed on read, so surrounding spaces typed by the user never reach the caller; the
            // setter maps null to empty text.
            get { return _textEditDownloadPath.Text.Trim(); }
            set { _textEditDownloadPath.Text = value ?? ""; }
        }

        public bool InstallAuto
        {
            // Reads the check box directly, so the value always matches its current state.
            get { return _checkEditInstallAuto.Checked; }
            set { _checkEditInstallAuto.Checked = value; }
        }

        public bool InstallLocal
        {
            get { return _checkEditInstallLocal.Checked; }
            set { _checkEditInstallLocal.Checked = value; }
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            // The browser opens at the current trimmed path; only OK replaces the text, so
            // cancelling keeps what was typed.
            using (var dialog = new FolderBrowserDialog { SelectedPath = DownloadPath })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    DownloadPath = dialog.SelectedPath;
                }
            }
        }
    }
}
