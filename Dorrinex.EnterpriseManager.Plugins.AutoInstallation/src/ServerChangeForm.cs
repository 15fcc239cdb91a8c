/*
 * Edits a host and port as text and enables OK only while IsInputValid holds. Every text change
 * reruns ValidateInput, which sets the OK button and a port error message. With checkInput false
 * the check always passes. Callers read the trimmed Host and Port after the dialog closes.
 */
using DevExpress.XtraEditors;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dorrinex.EnterpriseManager.Plugins.AutoInstallation
{
    /// <summary>
    /// Dialog zum Ändern von Host und Port eines Servers (Wiki-Hilfe, Kanzlei Cockpit).
    /// </summary>
    public class ServerChangeForm : Form
    {
        private readonly TextEdit _textEditHost;
        private readonly TextEdit _textEditPort;
        private readonly SimpleButton _buttonOk;
        /// <summary>
        /// Fixed at construction; when false, any host and port are accepted, even empty ones.
        /// </summary>
        private readonly bool _checkInput;

        /// <param name="title">Name des Servers im Titel.</param>
        /// <param name="host">bisheriger Host.</param>
        /// <param name="port">bisheriger Port.</param>
        /// <param name="checkInput">OK erst mit Host und gültigem Port (1-65535).</param>
        public ServerChangeForm(string title, string host, string port, bool checkInput)
        {
            _checkInput = checkInput;
            Text = title + " ändern";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 110);

            Controls.Add(new LabelControl { Text = "Host:", Location = new Point(12, 15) });
            _textEditHost = new TextEdit { Name = "textEditHost", Location = new Point(80, 12), Size = new Size(268, 20), Text = host ?? "" };
            Controls.Add(_textEditHost);
            Controls.Add(new LabelControl { Text = "Port:", Location = new Point(12, 45) });
            _textEditPort = new TextEdit { Name = "textEditPort", Location = new Point(80, 42), Size = new Size(80, 20), Text = port ?? "" };
            Controls.Add(_textEditPort);

            _buttonOk = new SimpleButton { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(192, 75), Size = new Size(75, 25) };
            var buttonCancel = new SimpleButton { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Location = new Point(273, 75), Size = new Size(75, 25) };
            Controls.Add(_buttonOk);
            Controls.Add(buttonCancel);
            AcceptButton = _buttonOk;
            CancelButton = buttonCancel;

            // Handlers are attached after both boxes exist, then run once, so OK starts disabled
            // when the initial values fail the check.
            _textEditHost.TextChanged += (s, e) => ValidateInput();
            _textEditPort.TextChanged += (s, e) => ValidateInput();
            ValidateInput();
        }

        public string Host
        {
            get { return _textEditHost.Text.Trim(); }
            // Setting the text raises TextChanged, so the OK state is recomputed.
            set { _textEditHost.Text = value ?? ""; }
        }

        public string Port
        {
            get { return _textEditPort.Text.Trim(); }
            set { _textEditPort.Text = value ?? ""; }
        }

        /// <summary>True, wenn die Eingaben übernommen werden können.</summary>
        public bool IsInputValid
        {
            get
            {
                if (!_checkInput)
                {
                    return true;
                }
                int port;
                // Both values are trimmed first: " 8080 " passes, while "0", "65536" and "abc"
                // fail, as does an empty host.
                return !string.IsNullOrEmpty(Host) && int.TryParse(Port, out port) && port > 0 && port <= 65535;
            }
        }

        private void ValidateInput()
        {
            _buttonOk.Enabled = IsInputValid;
            // The message is cleared while input is valid or the port box is empty, so an empty
            // port disables OK without showing the message.
            _textEditPort.ErrorText = IsInputValid || string.IsNullOrEmpty(Port) ? "" : "Bitte geben Sie einen Port zwischen 1 und 65535 an.";
        }
    }
}
