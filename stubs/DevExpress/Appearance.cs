// Stand-in for DevExpress.Utils.AppearanceObject and its options/text options as the editors,
// labels and bar items use them (colours, word wrap); controls repaint when it changes.
using System;
using System.Drawing;

namespace DevExpress.Utils
{
    public enum WordWrap
    {
        Default,
        Wrap,
        NoWrap
    }

    public partial class AppearanceOptions
    {
        private bool _useBackColor, _useTextOptions, _useForeColor;
        internal event EventHandler Changed;

        public bool UseBackColor { get { return _useBackColor; } set { _useBackColor = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public bool UseForeColor { get { return _useForeColor; } set { _useForeColor = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public bool UseTextOptions { get { return _useTextOptions; } set { _useTextOptions = value; Changed?.Invoke(this, EventArgs.Empty); } }
    }

    public partial class TextOptions
    {
        private WordWrap _wordWrap;
        internal event EventHandler Changed;

        public WordWrap WordWrap { get { return _wordWrap; } set { _wordWrap = value; Changed?.Invoke(this, EventArgs.Empty); } }
    }

    public partial class AppearanceObject
    {
        /// <summary>
        /// Only colours and word wrap are kept here, whereas the DevExpress AppearanceObject also
        /// carries font, border colour and gradient settings.
        /// </summary>
        private Color _backColor = Color.Empty, _foreColor = Color.Empty;

        /// <summary>Meldet jede Änderung, damit das Steuerelement sie übernimmt.</summary>
        public event EventHandler Changed;

        public AppearanceObject()
        {
            Options.Changed += (s, e) => OnChanged();
            TextOptions.Changed += (s, e) => OnChanged();
        }

        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();

        public Color BackColor
        {
            get { return _backColor; }
            set { _backColor = value; Options.UseBackColor = !value.IsEmpty; }
        }

        public Color ForeColor
        {
            get { return _foreColor; }
            set { _foreColor = value; Options.UseForeColor = !value.IsEmpty; }
        }

        private void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}
