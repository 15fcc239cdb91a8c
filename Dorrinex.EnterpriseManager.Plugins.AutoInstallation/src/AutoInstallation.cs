using Dorrinex.EnterpriseManager.Foundation.Plugin;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows.Forms;

namespace Dorrinex.EnterpriseManager.Plugins.AutoInstallation
{
    [ExportMetadata("Properties", PluginEnums.Properties.MainMenu)]
    [ExportMetadata("Level", PluginEnums.FeatureLevel.Medium)]
    [ExportMetadata("Prerequisite", PluginEnums.Prerequisites.AdministratorMode)]
    [ExportMetadata("Name", "DORRINEX-Installation\\Gesonderte Installationsvarianten")]
    [ExportMetadata("Type", "AutoInstallation")]
    [ExportMetadata("Info", "")]
    [ExportMetadata("Order", 3)]
    [Export(typeof(IEnterpriseManagerPlugin))]
    class AutoInstallation : IEnterpriseManagerPlugin
    {
        private PluginSettings _settings;
        private const string _settingName = "Installationsvarianten";

        private PluginUserControl _userControl;

        /// <summary>Creates the UserControl (Control-Part) of the plugin.</summary>
        public UserControl CreateUserControl(PluginStartData startData = null)
        {
            _settings = new PluginSettings(_settingName);
            // Passing by ref lets the control reassign _settings, which changes the object
            // GetSettings hands out.
            _userControl = new PluginUserControl(ref _settings);
            return _userControl;
        }

        /// <summary>Initializes the plugin. Let this method return immediately. 
        /// Use separate threads for time-consuming tasks.</summary>
        public void Initialize(PluginInitData initData = null)
        {
            // Initialize before CreateUserControl does nothing.
            if (_userControl != null)
                _userControl.BuildUp();
        }

        /// <summary>Destroys the UserControl (Control-Part) of the plugin or 
        /// returns false, if destroying shouldn't be performed at the moment 
        /// (because it's important to do some task uninterrupted).
        /// May be called without having started a plugin or, when activated, at any arbitrary time 
        /// -> all initiated, running tasks should be stopped according to the state of "is started = true/false").</summary>
        public bool TryDestroyUserControl()
        {
            // A control that was never created or is already destroyed counts as closed, so
            // repeated calls return true.
            if (_userControl != null)
            {
                // When the control reports it cannot close, it is kept as is and false tells the
                // host not to close now, so the host has to ask again later.
                if (_userControl.CanClose())
                {
                    _userControl.TearDown();
                    _userControl.Dispose();
                    // Clearing the field also makes a later Initialize do nothing until
                    // CreateUserControl runs again.
                    _userControl = null;
                }
                else
                    return false;
            }
            return true;
        }

        /// <summary>Performs an action. 
        /// May be called without having called UserControl() (-> no references to _userControl).</summary>
        public string Execute(object[] parameters)
        {
            return string.Empty;
        }

        /// <summary>Determines, whether a plugin has GUI -> otherwise it's called by execute() and its GUI-related properties are automatically null.</summary>        
        public bool HasGUI
        {
            get { return true; }
        }

        /// <summary>Returns the settings to be stored.</summary>
        public PluginSettings GetSettings()
        {
            // This is null until CreateUserControl has run, and each new control starts from fresh
            // settings.
            return _settings;
        }

        /// <summary>Returns the list of subfunctions of the plugin (to be displayed in the ToolTipTrees).</summary>
        public List<PluginFunction> GetFunctions()
        {
            return null;
        }
    }
}
