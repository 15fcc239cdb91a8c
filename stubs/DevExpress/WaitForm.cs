// Stand-in for the DevExpress wait indicators: DevExpress.XtraWaitForm.ProgressPanel (a
// caption and description with a running bar), DevExpress.XtraWaitForm.WaitForm and
// DevExpress.XtraSplashScreen.SplashScreenManager, which shows one wait form at a time.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraWaitForm
{
    public partial class ProgressPanel : UserControl
    {
        private readonly Label _caption = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 20, Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold) };
        private readonly Label _description = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 18 };
        private readonly ProgressBar _bar = new ProgressBar { Dock = DockStyle.Top, Style = ProgressBarStyle.Marquee, Height = 14 };

        public ProgressPanel()
        {
            BorderStyle = BorderStyle.FixedSingle;
            Padding = new Padding(6);
            Controls.Add(_bar);
            Controls.Add(_description);
            Controls.Add(_caption);
            Caption = "Loading";
            Description = "Loading ...";
        }

        public string Caption
        {
            get { return _caption.Text; }
            set { _caption.Text = value; }
        }

        public string Description
        {
            get { return _description.Text; }
            set { _description.Text = value; }
        }

        public bool ShowDescription
        {
            get { return _description.Visible; }
            set { _description.Visible = value; }
        }

        /// <summary>
        /// These two are only stored, and the panel's layout above ignores them, while in
        /// DevExpress they set the gap between animation and text and fit the height.
        /// </summary>
        public int AnimationToTextDistance { get; set; }
        public bool AutoHeight { get; set; }
    }

    public partial class WaitForm : Form
    {
        public WaitForm()
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            ControlBox = false;
            ClientSize = new Size(260, 70);
        }

        public virtual void SetCaption(string caption) { Text = caption; }
        public virtual void SetDescription(string description) { }
        public virtual void ProcessCommand(Enum cmd, object arg) { }
    }
}

namespace DevExpress.XtraSplashScreen
{
    public partial class SplashScreenManager
    {
        private static readonly SplashScreenManager _default = new SplashScreenManager();
        private XtraWaitForm.WaitForm _form;

        /// <summary>The manager of the form that ShowForm opened; null when none is open.</summary>
        public static SplashScreenManager Default
        {
            get { return _default._form != null ? _default : null; }
        }

        public static bool IsSplashFormVisible { get { return _default._form != null; } }

        /// <summary>Creates and shows a wait form of the given type (it must derive from WaitForm).</summary>
        public static void ShowForm(Type formType)
        {
            CloseForm();
            var form = (XtraWaitForm.WaitForm)Activator.CreateInstance(formType);
            _default._form = form;
            // The form opens on the calling thread and is painted once, so it stays still while
            // that thread works, whereas DevExpress runs wait forms on a thread of their own.
            form.Show();
            form.Refresh();
        }

        public static void CloseForm()
        {
            var form = _default._form;
            _default._form = null;
            if (form != null)
            {
                form.Close();
                form.Dispose();
            }
        }

        public void SetWaitFormCaption(string caption)
        {
            _form?.SetCaption(caption);
            _form?.Refresh();
        }

        public void SetWaitFormDescription(string description)
        {
            _form?.SetDescription(description);
            _form?.Refresh();
        }
    }
}
