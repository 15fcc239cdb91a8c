// Stand-in for Dorrinex.EnterpriseManager.Foundation.Plugin of the Enterprise Manager: the plug-in
// contract (IEnterpriseManagerPlugin and its data classes), the control notification, and the
// host services a plug-in calls: StandardMessageBox and PluginEventProvider progress events.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Dorrinex.EnterpriseManager.Foundation.Plugin
{
    public interface IEnterpriseManagerPlugin
    {
        UserControl CreateUserControl(PluginStartData startData = null);
        void Initialize(PluginInitData initData = null);
        bool TryDestroyUserControl();
        string Execute(object[] parameters);
        bool HasGUI { get; }
        PluginSettings GetSettings();
        List<PluginFunction> GetFunctions();
    }

    public partial interface IPluginControlNotification
    {
        void BuildUp();
        bool CanClose();
        void TearDown();
    }

    public partial class PluginSettings
    {
        public string Name { get; private set; }

        public PluginSettings(string name)
        {
            Name = name;
        }
    }

    public partial class PluginStartData
    {
    }

    public partial class PluginInitData
    {
    }

    public partial class PluginFunction
    {
    }

    public static partial class PluginEnums
    {
        public enum Properties
        {
            MainMenu
        }

        public enum FeatureLevel
        {
            Medium
        }

        public enum Prerequisites
        {
            AdministratorMode
        }
    }

    /// <summary>Die Anfrage eines Plug-ins an die Meldungsanzeige des Hosts.</summary>
    public partial class StandardMessageBoxEventArgs : EventArgs
    {
        public IWin32Window Owner { get; set; }
        public string Text { get; set; }
        public string Caption { get; set; }
        public MessageBoxButtons Buttons { get; set; }
        public MessageBoxIcon Icon { get; set; }
        public MessageBoxDefaultButton DefaultButton { get; set; }
        /// <summary>Setzt der Host, wenn er die Meldung selbst angezeigt hat.</summary>
        public bool Handled { get; set; }
        public DialogResult Result { get; set; }
    }

    /// <summary>Meldungsfenster des EMT. Der Host kann die Anzeige über <see cref="Showing"/> übernehmen.</summary>
    public static partial class StandardMessageBox
    {
        public static event EventHandler<StandardMessageBoxEventArgs> Showing;

        private static DialogResult Anzeigen(IWin32Window owner, string text, string caption, MessageBoxButtons buttons,
            MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxOptions options)
        {
            var e = new StandardMessageBoxEventArgs
            {
                Owner = owner, Text = text, Caption = caption, Buttons = buttons, Icon = icon, DefaultButton = defaultButton,
                Result = DialogResult.None
            };
            Showing?.Invoke(null, e);
            if (e.Handled) return e.Result;
            return owner != null
                ? MessageBox.Show(owner, text, caption, buttons, icon, defaultButton, options)
                : MessageBox.Show(text, caption, buttons, icon, defaultButton, options);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Anzeigen(owner, text, caption, buttons, icon, MessageBoxDefaultButton.Button1, 0);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon,
            MessageBoxDefaultButton defaultButton, MessageBoxOptions options)
        {
            return Anzeigen(owner, text, caption, buttons, icon, defaultButton, options);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Anzeigen(null, text, caption, buttons, icon, MessageBoxDefaultButton.Button1, 0);
        }
    }

    /// <summary>Fortschrittsmeldung an den Host; -1 als Wert heißt unbestimmt.</summary>
    public partial class ProgressValueEventArgs : EventArgs
    {
        public partial class ProgressInfo
        {
            public enum ProgressType
            {
                OK,
                Warning,
                Error
            }

            public ProgressType Type { get; private set; }
            public string Text { get; private set; }

            public ProgressInfo(ProgressType type, string text)
            {
                Type = type;
                Text = text;
            }
        }

        public int Value { get; private set; }
        public int Value2 { get; private set; }
        public string Message { get; private set; }
        public ProgressInfo Info { get; private set; }
        public int MaxValue { get; set; }
        public string Zusatzinfo { get; set; }
        public bool ShowBar { get; set; }

        public ProgressValueEventArgs(int value, string message)
        {
            Value = value;
            Message = message;
            MaxValue = 100;
            ShowBar = true;
        }

        public ProgressValueEventArgs(int value, ProgressInfo info, int value2, string text)
            : this(value, text)
        {
            Info = info;
            Value2 = value2;
        }
    }

    /// <summary>Leitet Fortschrittsmeldungen der Plug-ins an den Host; null löscht die Anzeige.</summary>
    public partial class PluginEventProvider
    {
        private static readonly PluginEventProvider _instance = new PluginEventProvider();

        public static PluginEventProvider Instance
        {
            get { return _instance; }
        }

        public event EventHandler<ProgressValueEventArgs> RaiseProgressEvent;

        public void OnRaiseProgressEvent(ProgressValueEventArgs e)
        {
            RaiseProgressEvent?.Invoke(this, e);
        }
    }
}
