// Stand-in for the dialogs of Common.UI.Global.Elster (outside code) that the power-of-attorney
// control opens: FreischaltDialog (activation codes per right), VDBDeleteDialog (where to
// delete: at the VDB and/or in the VVW) and VdbAnzeigeBerechtigungDialog (shows and edits one
// right and its announcement address). Small working forms written from the callers
// (003 VdbVvwControl); FehlerDialog is in FehlerDialog.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using RConnect.Definitions;

namespace Common.UI.Global.Elster
{
    /// <summary>Enter the activation codes (Freischaltcodes) that ELSTER sent by letter for the rights.</summary>
    public partial class FreischaltDialog : Form
    {
        private readonly List<IVdbVvwRecht> _rechte;
        private readonly DataGridView _grid;

        public FreischaltDialog(List<IVdbVvwRecht> rechte)
        {
            _rechte = rechte ?? new List<IVdbVvwRecht>();
            Text = "Anträge freischalten";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(520, 280);

            _grid = new DataGridView
            {
                Name = "dataGridViewFreischaltcodes",
                Dock = DockStyle.Fill,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
            };
            _grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "MandantNr", HeaderText = "Nr.", ReadOnly = true });
            _grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Name", HeaderText = "Name", ReadOnly = true });
            _grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Freischaltcode", HeaderText = "Freischaltcode" });
            foreach (var recht in _rechte)
                _grid.Rows.Add(recht.MandantNr, recht.Name + (string.IsNullOrEmpty(recht.Vorname) ? "" : ", " + recht.Vorname), recht.Freischaltcode);

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            var abbrechen = new Button { Name = "buttonAbbrechen", Text = "Abbrechen", DialogResult = DialogResult.Cancel };
            var ok = new Button { Name = "buttonOk", Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.Add(abbrechen);
            buttons.Controls.Add(ok);
            AcceptButton = ok;
            CancelButton = abbrechen;
            Controls.Add(_grid);
            Controls.Add(buttons);
            FormClosing += OnFormClosing;
        }

        /// <summary>The rights whose activation code the user changed (after OK).</summary>
        public IEnumerable<IVdbVvwRecht> AntragsListe { get; private set; } = new List<IVdbVvwRecht>();

        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult != DialogResult.OK)
                return;
            _grid.EndEdit();
            var geaendert = new List<IVdbVvwRecht>();
            for (int i = 0; i < _rechte.Count; i++)
            {
                var code = Convert.ToString(_grid.Rows[i].Cells["Freischaltcode"].Value)?.Trim() ?? string.Empty;
                if (code != (_rechte[i].Freischaltcode ?? string.Empty))
                {
                    _rechte[i].Freischaltcode = code;
                    geaendert.Add(_rechte[i]);
                }
            }
            AntragsListe = geaendert;
        }
    }

    /// <summary>Asks where the selected rights are deleted; the choice is kept in the static flags.</summary>
    public partial class VDBDeleteDialog : Form
    {
        /// <summary>Delete the rights at the power-of-attorney database (VDB).</summary>
        public static bool deleteflagVDB;
        /// <summary>Delete the rights in the local power-of-attorney manager (VVW).</summary>
        public static bool deleteflagVVW;

        private readonly CheckBox _vdb;
        private readonly CheckBox _vvw;

        public VDBDeleteDialog(IEnumerable<IVdbVvwRecht> rechte)
        {
            Text = "Vollmachten löschen";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 260);

            var liste = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
            foreach (var recht in rechte ?? Enumerable.Empty<IVdbVvwRecht>())
                liste.Items.Add(recht.MandantNr + "  " + recht.Name + (string.IsNullOrEmpty(recht.Vorname) ? "" : ", " + recht.Vorname));
            _vdb = new CheckBox { Name = "checkBoxVDB", Text = "In der Vollmachtsdatenbank (VDB) löschen", Dock = DockStyle.Bottom, Checked = true };
            _vvw = new CheckBox { Name = "checkBoxVVW", Text = "Im Vollmachtsverwalter (VVW) löschen", Dock = DockStyle.Bottom, Checked = true };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            var abbrechen = new Button { Name = "buttonAbbrechen", Text = "Abbrechen", DialogResult = DialogResult.Cancel };
            var ok = new Button { Name = "buttonOk", Text = "Löschen", DialogResult = DialogResult.OK };
            buttons.Controls.Add(abbrechen);
            buttons.Controls.Add(ok);
            AcceptButton = ok;
            CancelButton = abbrechen;
            Controls.Add(liste);
            Controls.Add(_vvw);
            Controls.Add(_vdb);
            Controls.Add(buttons);
            FormClosing += (s, e) =>
            {
                deleteflagVDB = DialogResult == DialogResult.OK && _vdb.Checked;
                deleteflagVVW = DialogResult == DialogResult.OK && _vvw.Checked;
            };
        }
    }

    /// <summary>Shows one right with its fields for editing and lets the user choose its announcement address.</summary>
    public partial class VdbAnzeigeBerechtigungDialog : Form
    {
        private readonly List<IVdbVvwRecht> _rechte;
        private readonly ComboBox _adressen;
        private readonly List<object> _adressListe;

        /// <param name="rechte">The right to show (the first of the list).</param>
        /// <param name="bekanntgabeadressen">The organisation's announcement addresses (objects with an Id).</param>
        public VdbAnzeigeBerechtigungDialog(List<IVdbVvwRecht> rechte, IEnumerable bekanntgabeadressen)
        {
            _rechte = rechte ?? new List<IVdbVvwRecht>();
            _adressListe = (bekanntgabeadressen ?? new object[0]).Cast<object>().ToList();
            var recht = _rechte.FirstOrDefault();
            Text = "Vollmacht anzeigen" + (recht == null ? "" : " - " + recht.MandantNr + " " + recht.Name);
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(560, 480);

            var eigenschaften = new PropertyGrid { Name = "propertyGridVollmacht", Dock = DockStyle.Fill, ToolbarVisible = false, SelectedObject = recht };
            _adressen = new ComboBox { Name = "comboBoxBekanntgabeadresse", Dock = DockStyle.Bottom, DropDownStyle = ComboBoxStyle.DropDownList };
            foreach (var adresse in _adressListe)
                _adressen.Items.Add(AdressText(adresse));
            if (recht != null)
            {
                var index = _adressListe.FindIndex(a => Convert.ToString(Member(a, "Id")) == recht.AuthorisationAnnouncementId.ToString());
                if (index >= 0)
                    _adressen.SelectedIndex = index;
            }
            var label = new Label { Text = "Bekanntgabeadresse:", Dock = DockStyle.Bottom, Height = 18 };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            var abbrechen = new Button { Name = "buttonAbbrechen", Text = "Abbrechen", DialogResult = DialogResult.Cancel };
            var ok = new Button { Name = "buttonOk", Text = "Speichern", DialogResult = DialogResult.OK };
            buttons.Controls.Add(abbrechen);
            buttons.Controls.Add(ok);
            AcceptButton = ok;
            CancelButton = abbrechen;
            Controls.Add(eigenschaften);
            Controls.Add(label);
            Controls.Add(_adressen);
            Controls.Add(buttons);
            FormClosing += OnFormClosing;
        }

        /// <summary>The shown right, with the chosen address (after OK).</summary>
        public IEnumerable<IVdbVvwRecht> AntragsListe { get { return _rechte.Take(1); } }

        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            var recht = _rechte.FirstOrDefault();
            if (DialogResult != DialogResult.OK || recht == null || _adressen.SelectedIndex < 0)
                return;
            int id;
            if (int.TryParse(Convert.ToString(Member(_adressListe[_adressen.SelectedIndex], "Id")), out id))
                recht.AuthorisationAnnouncementId = id;
        }

        private static string AdressText(object adresse)
        {
            var teile = new[] { "Id", "ShortAddressStreet", "PostalCode", "ShortCity" }
                .Select(n => Convert.ToString(Member(adresse, n))).Where(t => !string.IsNullOrEmpty(t));
            var text = string.Join(" ", teile);
            return string.IsNullOrEmpty(text) ? Convert.ToString(adresse) : text;
        }

        private static object Member(object o, string name)
        {
            var prop = o == null ? null : TypeDescriptor.GetProperties(o).Find(name, true);
            return prop == null ? null : prop.GetValue(o);
        }
    }
}

namespace Common.App.Global.Elster.Common
{
    /// <summary>The result list of a running ELSTER action; it can be closed once the work is finished.</summary>
    public partial class ErgebnisListe : Form
    {
        private readonly ListBox _liste = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        private readonly Button _schliessen = new Button { Text = "Schließen", Dock = DockStyle.Bottom, Height = 28, Enabled = false, DialogResult = DialogResult.OK };
        private bool _workFinished;

        public ErgebnisListe()
        {
            Text = "Ergebnisliste";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(480, 300);
            Controls.Add(_liste);
            Controls.Add(_schliessen);
            FormClosing += (s, e) => { if (!_workFinished && e.CloseReason == CloseReason.UserClosing) e.Cancel = true; };
        }

        /// <summary>True once the action has finished; only then can the list be closed.</summary>
        public bool WorkFinished
        {
            get { return _workFinished; }
            set { _workFinished = value; _schliessen.Enabled = value; }
        }

        public void AddErgebnis(string text) { _liste.Items.Add(text ?? string.Empty); }
    }
}
