// Stand-in for the DevExpress editors (DevExpress.XtraEditors: XtraUserControl, TextEdit,
// CheckEdit, PictureEdit, SimpleButton, LabelControl, their repository settings and enums), each
// built on the matching WinForms control: TextEdit on TextBox (EditValue, ReadOnly both ways,
// ErrorText through an error icon), CheckEdit on CheckBox (radio groups by RadioGroupIndex within
// one container), PictureEdit on PictureBox, SimpleButton on Button, LabelControl on Label.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles
    {
        Default,
        NoBorder,
        Simple,
        Flat,
        HotFlat,
        UltraFlat,
        Style3D,
        Office2003
    }

    public enum CheckStyles
    {
        Standard,
        Radio
    }
}

namespace DevExpress.XtraEditors.Repository
{
    // BeginInit/EndInit are public on the repository items (the designer calls them directly).
    public abstract partial class RepositoryItem : ISupportInitialize
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();

        public virtual void BeginInit()
        {
        }

        public virtual void EndInit()
        {
        }
    }

    public partial class RepositoryItemCheckEdit : RepositoryItem
    {
        private string _caption = "";
        private CheckStyles _checkStyle;
        internal event EventHandler Changed;

        public string Caption { get { return _caption; } set { _caption = value ?? ""; Changed?.Invoke(this, EventArgs.Empty); } }
        public CheckStyles CheckStyle { get { return _checkStyle; } set { _checkStyle = value; Changed?.Invoke(this, EventArgs.Empty); } }
        /// <summary>Gruppe der Optionsfelder innerhalb desselben Containers; -1 = keine Gruppe.</summary>
        public int RadioGroupIndex { get; set; } = -1;
    }

    public partial class RepositoryItemPictureEdit : RepositoryItem
    {
        public BorderStyles BorderStyle { get; set; }
    }
}

namespace DevExpress.XtraEditors
{
    public enum LabelAutoSizeMode
    {
        Default,
        None,
        Horizontal,
        Vertical
    }

    public partial class XtraUserControl : UserControl
    {
    }

    public partial class TextEdit : TextBox
    {
        private ErrorProvider _errorProvider;
        private string _errorText = "";

        public TextEdit()
        {
            Properties = new RepositoryItemTextEdit();
        }

        public RepositoryItemTextEdit Properties { get; private set; }

        /// <summary>Der Wert des Editors; als Text angezeigt.</summary>
        public object EditValue
        {
            // The editor's value is kept only as its text here, so reading it back gives a string:
            // setting 5 reads "5" and setting null reads "". The DevExpress TextEdit returns the
            // object that was assigned.
            get { return Text; }
            set { Text = value?.ToString() ?? ""; }
        }

        /// <summary>Wie Properties.ReadOnly.</summary>
        public new bool ReadOnly
        {
            get { return Properties.ReadOnly; }
            set { Properties.ReadOnly = value; SyncReadOnly(); }
        }

        /// <summary>Fehlertext, als Fehlersymbol mit Tooltip neben dem Editor angezeigt.</summary>
        public string ErrorText
        {
            get { return _errorText; }
            set
            {
                // The error is shown here by a WinForms ErrorProvider, which places its icon
                // beside the control. DevExpress draws the error icon inside the editor's own box.
                _errorText = value ?? "";
                if (_errorProvider == null && _errorText.Length > 0)
                {
                    _errorProvider = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };
                }
                _errorProvider?.SetError(this, _errorText);
            }
        }

        private void SyncReadOnly()
        {
            if (base.ReadOnly != Properties.ReadOnly)
            {
                base.ReadOnly = Properties.ReadOnly;
            }
        }

        protected override void WndProc(ref Message m)
        {
            // Properties.ReadOnly kann jederzeit gesetzt werden; vor jeder Nachricht übernehmen.
            SyncReadOnly();
            base.WndProc(ref m);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            SyncReadOnly();
            base.OnKeyPress(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _errorProvider?.Dispose();
                _errorProvider = null;
            }
            base.Dispose(disposing);
        }
    }

    public partial class CheckEdit : CheckBox
    {
        public CheckEdit()
        {
            Properties = new RepositoryItemCheckEdit();
            Properties.Changed += (s, e) => Text = Properties.Caption;
            AutoCheck = true;
        }

        public RepositoryItemCheckEdit Properties { get; private set; }

        public object EditValue
        {
            get { return Checked; }
            set { Checked = value is bool ? (bool)value : Convert.ToBoolean(value ?? false); }
        }

        protected override void OnClick(EventArgs e)
        {
            // Ein gewähltes Optionsfeld bleibt beim Klick gewählt.
            if (Properties.CheckStyle == CheckStyles.Radio && Checked)
            {
                return;
            }
            base.OnClick(e);
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            // Optionsfelder derselben Gruppe im selben Container schließen sich gegenseitig aus.
            if (Checked && Properties.CheckStyle == CheckStyles.Radio && Properties.RadioGroupIndex >= 0 && Parent != null)
            {
                foreach (var andere in Parent.Controls.OfType<CheckEdit>().Where(c => c != this && c.Checked
                    && c.Properties.CheckStyle == CheckStyles.Radio && c.Properties.RadioGroupIndex == Properties.RadioGroupIndex).ToList())
                {
                    andere.Checked = false;
                }
            }
            base.OnCheckedChanged(e);
        }
    }

    public partial class PictureEdit : PictureBox
    {
        public PictureEdit()
        {
            Properties = new RepositoryItemPictureEdit();
            Properties.Appearance.Changed += (s, e) => ApplyAppearance();
            SizeMode = PictureBoxSizeMode.CenterImage;
        }

        public RepositoryItemPictureEdit Properties { get; private set; }

        private void ApplyAppearance()
        {
            if (Properties.Appearance.Options.UseBackColor && !Properties.Appearance.BackColor.IsEmpty)
            {
                BackColor = Properties.Appearance.BackColor;
            }
            BorderStyle = Properties.BorderStyle == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
        }

        protected override void OnCreateControl()
        {
            ApplyAppearance();
            base.OnCreateControl();
        }
    }

    public partial class SimpleButton : Button
    {
    }

    public partial class LabelControl : Label
    {
        private LabelAutoSizeMode _autoSizeMode = LabelAutoSizeMode.Default;

        public LabelControl()
        {
            AutoSize = true;
            Appearance.Changed += (s, e) => Anpassen();
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();

        /// <summary>Vertical: feste Breite, die Höhe folgt dem umbrochenen Text.</summary>
        public new LabelAutoSizeMode AutoSizeMode
        {
            get { return _autoSizeMode; }
            set { _autoSizeMode = value; Anpassen(); }
        }

        private void Anpassen()
        {
            AutoSize = _autoSizeMode == LabelAutoSizeMode.Default || _autoSizeMode == LabelAutoSizeMode.Horizontal;
            if (_autoSizeMode == LabelAutoSizeMode.Vertical && Width > 0)
            {
                var flags = TextFormatFlags.WordBreak;
                var hoehe = TextRenderer.MeasureText(Text ?? "", Font, new Size(Width, 0), flags).Height;
                if (hoehe > 0 && hoehe != Height) Height = hoehe;
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Anpassen();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (_autoSizeMode == LabelAutoSizeMode.Vertical) Anpassen();
        }
    }
}
