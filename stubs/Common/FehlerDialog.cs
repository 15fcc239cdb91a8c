// Stand-in for the Elster dialogs of Common.UI.Global.Elster (outside code): FehlerDialog shows a
// title and a list of messages with an OK button. Written from the callers (003 VdbVvwControl,
// DivaAbrufHelper; 002 imports the namespace).
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Common.UI.Global.Elster
{
    /// <summary>Zeigt eine Liste von Meldungen (Fehler, Hinweise) unter einem Titel.</summary>
    public partial class FehlerDialog : Form
    {
        private readonly ListBox _listBoxMeldungen;

        public FehlerDialog(string titel, IEnumerable<string> meldungen)
        {
            Text = titel;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(560, 300);
            MinimizeBox = false;
            MaximizeBox = false;

            _listBoxMeldungen = new ListBox { Dock = DockStyle.Fill, HorizontalScrollbar = true };
            if (meldungen != null)
                foreach (var meldung in meldungen)
                    _listBoxMeldungen.Items.Add(meldung ?? string.Empty);

            var buttonOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom, Height = 30 };
            AcceptButton = buttonOk;
            CancelButton = buttonOk;

            Controls.Add(_listBoxMeldungen);
            Controls.Add(buttonOk);
        }
    }
}
