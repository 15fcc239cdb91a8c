/*
 * Shows and edits the installation settings held by the InstallationManager singleton: main
 * installation, local target folder, deployment folder, license, and scheduler, update, wiki and
 * SDN servers. InitializeView binds the control to the singleton, loads the data, fills each
 * section and collapses the rows of servers that are not shown. Buttons, dialogs and validated
 * text edits pass changes to the manager's Set methods, and CheckAllStatus then refreshes the
 * status icons and raises StartStatusChanged with CanStart and the modified flag.
 * StartInstallation prepares on a background worker and then launches the setup with setup_Exited
 * as its exit callback. ReportSetupProgress reports the outcome, and after a successful setup it
 * may rebuild the singleton and the view.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Dorrinex.EnterpriseManager.CLI.Base;
using Dorrinex.EnterpriseManager.Foundation.Framework;
using Dorrinex.EnterpriseManager.Foundation.Plugin;
using DevExpress.XtraEditors.Controls;

namespace Dorrinex.EnterpriseManager.Plugins.AutoInstallation
{
    public partial class MainUserControl : XtraUserControl
    {
        #region EventHandler StartStatusChanged
        /// <summary>
        /// Payload of StartStatusChanged. Each raise site fills it differently: CheckAllStatus
        /// sends CanStart and the modified flag, the early exit in InitializeView sets Deactivate,
        /// the worker completion sends CanStart false, and ReportSetupProgress sets SetupFinished
        /// and HasSetupErrors.
        /// </summary>
        public class StartStatusChangedArgs : EventArgs
        {
            public bool CanStart { get; set; }

            public bool SetupFinished { get; set; }

            public bool HasSetupErrors { get; set; }

            public bool Deactivate { get; set; }

            public bool IsModified { get; set; }

            /// <summary>
            /// The last three flags default to false, so a plain status update only needs CanStart
            /// and the modified flag.
            /// </summary>
            public StartStatusChangedArgs(bool canStart, bool modified, bool setupFinished = false, bool hasSetupErrors = false, bool deactivate = false)
            {
                this.CanStart = canStart;
                this.IsModified = modified;
                this.SetupFinished = setupFinished;
                this.HasSetupErrors = hasSetupErrors;
                this.Deactivate = deactivate;
            }
        }
        /// <summary>
        /// Every raise is guarded by a null check, so with no subscriber nothing is reported.
        /// ReportSetupProgress also uses the presence of a subscriber to decide whether to show the
        /// success message and reset the view.
        /// </summary>
        public event EventHandler<StartStatusChangedArgs> StartStatusChanged;
        #endregion

        #region EventHandler ModifiedStatusChanged
        /// <summary>
        /// Carries a single modified flag in an EventArgs wrapper.
        /// </summary>
        public class ModifiedStatusChangedArgs : EventArgs
        {
            public bool IsModified { get; set; }

            public ModifiedStatusChangedArgs(bool isModified)
            {
                this.IsModified = isModified;
            }
        }
        #endregion

        private bool _isModified = false;
        /// <summary>
        /// Set to true by every user edit path and cleared only after a successful setup.
        /// CheckAllStatus forwards it to the host, and CanClose asks before closing while it is
        /// true.
        /// </summary>
        private bool IsModified
        {
            get { return _isModified;  }
            set
            {
                _isModified = value;
            }
        }

        /// <summary>
        /// True while InitializeView loads data. The Validated and CheckedChanged handlers still
        /// apply their values to the manager, but they do not mark the control as modified while
        /// this is set.
        /// </summary>
        private bool _internalRefresh = false;
        /// <summary>
        /// Stays null until InitializeView runs. Every status and fill method dereferences it, so
        /// InitializeView must be called before any of them.
        /// </summary>
        private InstallationManager _manager = null;

        #region UI Updates

        /// <summary>
        /// The status methods all follow one pattern: they set the row's icon to "Frei.png" when
        /// the manager item is valid and to the other key otherwise, then return the same IsValid
        /// value. They can therefore be called either for the icon update or for the answer.
        /// </summary>
        public bool IsLocalInstallDirOk()
        {
            pictureEditInstallationDir.Image = _manager.LocalInstallation.IsValid ? imageCollectionStatus.Images["Frei.png"] : imageCollectionStatus.Images["abgerechnet.png"];

            return _manager.LocalInstallation.IsValid;
        }


        /// <summary>
        /// Reflects the deployment folder's validity in the deployment row icon.
        /// </summary>
        public bool IsDeployDirOk()
        {
            pictureEditDeploy.Image = _manager.Deployment.IsValid ? imageCollectionStatus.Images["Frei.png"] : imageCollectionStatus.Images["abgerechnet.png"];

            return _manager.Deployment.IsValid;
        }

        /// <summary>
        /// Reflects the main installation's validity in the top row icon.
        /// </summary>
        public bool IsMainInstallDirOk()
        {
            pictureEditMainInstallation.Image = _manager.MainInstallation.IsValid ? imageCollectionStatus.Images["Frei.png"] : imageCollectionStatus.Images["abgerechnet.png"];

            return _manager.MainInstallation.IsValid;
        }


        /// <summary>
        /// The license icon is refreshed here and from the license paths only. CheckAllStatus does
        /// not call this method.
        /// </summary>
        public bool IsLicenseOk()
        {
            pictureEditLicense.Image = _manager.LicenseItem.IsValid ? imageCollectionStatus.Images["Frei.png"] : imageCollectionStatus.Images["abgerechnet.png"];

            return _manager.LicenseItem.IsValid;
        }

        /// <summary>
        /// Reflects the scheduler server's validity in row 4's icon.
        /// </summary>
        public bool IsSchedulerOk()
        {
            pictureEditScheduler.Image = _manager.SchedulerServer.IsValid ? imageCollectionStatus.Images["Frei.png"] : imageCollectionStatus.Images["abgerechnet.png"];

            return _manager.SchedulerServer.IsValid;
        }

        /// <summary>
        /// Reflects the wiki server's validity in row 6's icon.
        /// </summary>
        public bool IsWikiOk()
        {
            pictureEditWikiServer.Image = _manager.WikiServer.IsValid ? imageCollectionStatus.Images["Frei.png"] : imageCollectionStatus.Images["abgerechnet.png"];

            return _manager.WikiServer.IsValid;
        }

        /// <summary>
        /// Reflects the SDN server's validity in row 7's icon.
        /// </summary>
        public bool IsSdnServerOk()
        {
            pictureEditSdnServer.Image = _manager.SdnServer.IsValid ? imageCollectionStatus.Images["Frei.png"] : imageCollectionStatus.Images["abgerechnet.png"];

            return _manager.SdnServer.IsValid;
        }

        /// <summary>
        /// Reflects the update server's validity in row 5's icon.
        /// </summary>
        public bool IsUpdateServerOk()
        {
            pictureEditUpdateServer.Image = _manager.UpdateServer.IsValid ? imageCollectionStatus.Images["Frei.png"] : imageCollectionStatus.Images["abgerechnet.png"];

            return _manager.UpdateServer.IsValid;
        }
        #endregion

        /// <summary>
        /// False from the moment the worker starts preparing until the setup ends or fails. While
        /// it is false, CanClose refuses to close.
        /// </summary>
        private bool _canClose = true;

        /// <summary>
        /// Every status icon starts out in the invalid state. Real states appear only after
        /// InitializeView has evaluated the manager.
        /// </summary>
        public MainUserControl()
        {
            _canClose = true;

            InitializeComponent();

            // The icons are assigned after InitializeComponent, because the image collection is
            // only loaded from resources there.
            pictureEditDeploy.Image = imageCollectionStatus.Images["abgerechnet.png"];
            pictureEditInstallationDir.Image = imageCollectionStatus.Images["abgerechnet.png"];
            pictureEditMainInstallation.Image = imageCollectionStatus.Images["abgerechnet.png"];
            pictureEditLicense.Image = imageCollectionStatus.Images["abgerechnet.png"];
            pictureEditScheduler.Image = imageCollectionStatus.Images["abgerechnet.png"];
            pictureEditUpdateServer.Image = imageCollectionStatus.Images["abgerechnet.png"];
            pictureEditWikiServer.Image = imageCollectionStatus.Images["abgerechnet.png"];
            pictureEditSdnServer.Image = imageCollectionStatus.Images["abgerechnet.png"];
        }

        #region Dispose
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed cleanup runs only when disposing is true. The unmanaged path goes straight
            // to the base class.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                // The singleton outlives this control, so its subscription is removed first.
                if (_manager != null)
                {
                    _manager.SetupStatusChanged -= _manager_SetupStatusChanged;
                }
                _manager = null;
            }
            
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Can be called again on the same control: ReportSetupProgress calls it after disposing
        /// the singleton, so the fetch below then picks up a fresh instance. Sections that were
        /// hidden on an earlier pass stay hidden, because nothing here makes them visible again.
        /// </summary>
        public void InitializeView()
        {
            _internalRefresh = true;
            this.Cursor = Cursors.WaitCursor;

            _manager = InstallationManager.Instance;
            // The handler is added on every call, including the re-initialisation after a
            // successful setup; removing it first keeps one subscription per instance. A fresh
            // singleton instance only starts getting a handler then.
            _manager.SetupStatusChanged -= _manager_SetupStatusChanged;
            _manager.SetupStatusChanged += _manager_SetupStatusChanged;

            // With no mode set, the original mode is adopted. If that is still None or
            // UndefinedVariant an error is shown. Either way the method returns without loading
            // any settings and asks the host to deactivate the plugin.
            if (_manager.Mode == InstallationManager.InstallationMode.None)
            {
                _manager.Mode = _manager.OriginalMode;

                var mode = _manager.Mode;
                if (mode == InstallationManager.InstallationMode.None || mode == InstallationManager.InstallationMode.UndefinedVariant)
                {
                    StandardMessageBox.Show(this, "Es trat ein Fehler auf, die Installationsvariante kann nicht ermittelt werden. Die Software ist dadurch nicht lauffähig.", "EMT: Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // The early return must restore the cursor and the refresh flag itself, because
                // the normal ending below is skipped.
                this.Cursor = Cursors.Default;
                _internalRefresh = false;
                if (StartStatusChanged != null)
                {
                    // The last argument asks the host to deactivate the plugin.
                    StartStatusChanged(this, new StartStatusChangedArgs(_manager.CanStart, false, false, false, true));
                }

                return;
            }

            // Jetzt alle Einstellungen laden.
            _manager.InitializeInstallationData();

            // The main installation is filled first because, if it does not exist, it disables the
            // license, scheduler, update, wiki and SDN groups that the later fills populate.
            FillMainInstallationControls();
            FillInstallationControls();
            FillDeployControls();
            FillLicenseControls();

            // Row indices match the layout: scheduler is row 4, update server 5, wiki 6 and SDN 7.
            // Hiding a section sets its row height to 0 so the rows below move up.
            if (_manager.SchedulerServer.Show)
            {
                FillSchedulerControls();
            }
            else
            {
                pictureEditScheduler.Visible = panelControlScheduler.Visible = false;
                tableLayoutPanel1.RowStyles[4].Height = 0;
            }


            if (_manager.UpdateServer.Show)
            {
                FillUpdateServerControls();
            }
            else
            {
                pictureEditUpdateServer.Visible = panelControlUpdate.Visible = false;
                tableLayoutPanel1.RowStyles[5].Height = 0;
            }

            if (_manager.WikiServer.Show)
            {
                FillWikiServerControls();
            }
            else
            {
                pictureEditWikiServer.Visible = panelControlWiki.Visible = false;
                tableLayoutPanel1.RowStyles[6].Height = 0;
            }

            if (_manager.SdnServer.Show)
            {
                FillSdnServerControls();
            }
            else
            {
                pictureEditSdnServer.Visible = panelControlSdn.Visible = false;
                tableLayoutPanel1.RowStyles[7].Height = 0;
            }

            // Runs while _internalRefresh is still true, so the event it raises carries the
            // modified flag as it stood before loading.
            CheckAllStatus();


            this.Cursor = Cursors.Default;
            _internalRefresh = false;
            // A null progress event clears whatever progress display the host was showing.
            PluginEventProvider.Instance.OnRaiseProgressEvent(null);
        }


        /// <summary>
        /// Forwards the manager's setup messages to the host's progress display while the setup is
        /// in progress, and sends null to clear it otherwise.
        /// </summary>
        private void _manager_SetupStatusChanged(object sender, InstallationManager.SetupStatusChangedArgs e)
        {
            ProgressValueEventArgs args = new ProgressValueEventArgs(-1, e.Message);
            PluginEventProvider.Instance.OnRaiseProgressEvent(e.IsInProgress ? args : null);
        }

        #region Filldata

        /// <summary>
        /// AllowEdit controls the browse button, the read-only state and the activation checkbox
        /// together. The path and checkbox are written only when the folder is valid; otherwise
        /// only the error text is set.
        /// </summary>
        void FillDeployControls()
        {
            simpleButtonChangeDeployment.Visible = _manager.Deployment.AllowEdit;
            textEditDeployPath.Properties.ReadOnly = !_manager.Deployment.AllowEdit;
            checkEditDeployActivated.Enabled = _manager.Deployment.AllowEdit;

            if (IsDeployDirOk())
            {
                textEditDeployPath.Text = _manager.Deployment.Path;
                // Setting Checked can raise CheckedChanged, which writes the value back to the
                // manager. During InitializeView the refresh flag keeps that from counting as a
                // user change.
                checkEditDeployActivated.Checked = _manager.DeploymentActivated.Activated;
            }
            else
            {
                textEditDeployPath.ErrorText = _manager.Deployment.ErrorMsg;
            }
        }

        /// <summary>
        /// The path is shown even when invalid, with the manager's error message added as error
        /// text.
        /// </summary>
        void FillInstallationControls()
        {
            simpleButtonChangeInstallation.Visible = _manager.LocalInstallation.AllowEdit;
            textEditInstallation.ReadOnly = !_manager.LocalInstallation.AllowEdit;
            textEditInstallation.Text = _manager.LocalInstallation.Path;
            if (!IsLocalInstallDirOk())
            {
                textEditInstallation.ErrorText = _manager.LocalInstallation.ErrorMsg;
            }
        }


        /// <summary>
        /// A main installation that is invalid but still exists keeps the other groups enabled.
        /// Only a missing one disables all five.
        /// </summary>
        void FillMainInstallationControls()
        {
            textEditMainInstallation.Text = _manager.MainInstallation.Path;
            if (!IsMainInstallDirOk())
            {
                textEditMainInstallation.ErrorText = _manager.MainInstallation.ErrorMsg;

                if (!_manager.MainInstallation.Exists)
                {
                    groupControlWiki.Enabled =
                    groupControlSdn.Enabled =
                    groupControlUpdate.Enabled =
                    groupControlScheduler.Enabled =
                    groupControlLicense.Enabled = false;
                }
            }

            // AllowEdit only decides whether the path can be typed in. The button's visibility is
            // set twice in each branch, and the second assignment is the one that takes effect.
            if (_manager.MainInstallation.AllowEdit)
            {
                textEditMainInstallation.Properties.ReadOnly = false;
                simpleButtonChangeMainInstallation.Visible = true;
                simpleButtonChangeMainInstallation.Visible = false;
            }
            else
            {
                textEditMainInstallation.Properties.ReadOnly = true;
                simpleButtonChangeMainInstallation.Visible = false;
                simpleButtonChangeMainInstallation.Visible = true;
            }
        }

        /// <summary>
        /// The error text is assigned whether or not the license is valid, so a valid license shows
        /// whatever message the manager holds.
        /// </summary>
        void FillLicenseControls()
        {
            textEditLicenseName.Text = _manager.LicenseItem.Name;
            IsLicenseOk();

            textEditLicenseName.ErrorText = _manager.LicenseItem.ErrorMsg;
        }

        /// <summary>
        /// The license is passed by ref to the dialog and handed to SetLicense whatever the dialog
        /// result. The control is marked modified even if nothing was changed.
        /// </summary>
        void changeLicense_Click(object sender, EventArgs e)
        {
            LicenseItem newLicense = _manager.LicenseItem;

            using (var form = new LicenseInfoForm(ref newLicense, true))
            {
                form.ShowDialog();

                _manager.SetLicense(newLicense);

                textEditLicenseName.Text = _manager.LicenseItem.Name;
                IsLicenseOk();
                this.IsModified = true;
            }

            CheckAllStatus();
        }

        /// <summary>
        /// While a scheduler service is running, the scheduler group is disabled. In Stationary
        /// mode the hidden info label is also shown next to it.
        /// </summary>
        void FillSchedulerControls()
        {
            textEditSchedulerName.Text = _manager.SchedulerServer.ServerName;
            textEditSchedulerPort.Text = _manager.SchedulerServer.Port;

            textEditSchedulerName.ErrorText = _manager.SchedulerServer.ErrorMsg;
            IsSchedulerOk();

            if (_manager.HasSchedulerServiceRunning())
            {
                groupControlScheduler.Enabled = false;

                if (_manager.Mode == InstallationManager.InstallationMode.Stationary)
                {
                    labelControlSchedulerInfo.Visible = true;
                }
            }
        }

        /// <summary>
        /// Only re-evaluates all statuses; it changes no scheduler data.
        /// </summary>
        void scheduler_Click(object sender, EventArgs e)
        {
            CheckAllStatus();
        }

        /// <summary>
        /// Sets the icon before the text fields. The edit button appears only when the manager
        /// allows editing this server.
        /// </summary>
        void FillWikiServerControls()
        {
            IsWikiOk();

            textEditWikiHost.Text = _manager.WikiServer.ServerName;
            textEditWikiPort.Text = _manager.WikiServer.Port;

            simpleButtonEditWiki.Visible = _manager.WikiServer.AllowEdit;
        }

        /// <summary>
        /// Nothing changes on Cancel. On OK, each chained assignment writes the dialog value to the
        /// manager first and then to the read-only text box.
        /// </summary>
        void WikiStrip_Click(object sender, EventArgs e)
        {
            using (ServerChangeForm form = new ServerChangeForm("WikiHelpServer", _manager.WikiServer.ServerName, _manager.WikiServer.Port, true)) 
            { 
                
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    textEditWikiHost.Text = _manager.WikiServer.ServerName = form.Host;
                    textEditWikiPort.Text = _manager.WikiServer.Port = form.Port;

                    IsWikiOk();
                    CheckAllStatus();

                    this.IsModified = true;
                }
            }
        }

        /// <summary>
        /// The error text goes on the host field only; the port field gets none.
        /// </summary>
        void FillSdnServerControls()
        {
            textEditSdnServerHost.Text = _manager.SdnServer.ServerName;
            textEditSdnServerPort.Text = _manager.SdnServer.Port;
            textEditSdnServerHost.ErrorText = _manager.SdnServer.ErrorMsg;

            simpleButtonEditSdn.Visible = _manager.SdnServer.AllowEdit;
            IsSdnServerOk();
        }

        /// <summary>
        /// Same flow as the wiki dialog, but for the SDN server and under a different display
        /// title.
        /// </summary>
        void SdnServerStrip_Click(object sender, EventArgs e)
        {
            using (ServerChangeForm form = new ServerChangeForm("Kanzlei Cockpit", _manager.SdnServer.ServerName, _manager.SdnServer.Port, true))
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    textEditSdnServerHost.Text = _manager.SdnServer.ServerName = form.Host;
                    textEditSdnServerPort.Text = _manager.SdnServer.Port = form.Port;

                    IsSdnServerOk();
                    CheckAllStatus();

                    this.IsModified = true;
                }
            }
        }

        /// <summary>
        /// Only the download path is shown here. The install flags are visible only inside the
        /// change dialog.
        /// </summary>
        void FillUpdateServerControls()
        {
            textEditDownloadPath.Text = _manager.UpdateServer.DownloadPath;
            textEditDownloadPath.ErrorText = _manager.UpdateServer.ErrorMsg;

            IsUpdateServerOk();

            simpleButtonEditUpdate.Visible = _manager.UpdateServer.AllowEdit;
        }

        #region popup
        /// <summary>
        /// Ignores senders that are not menu items. Otherwise it stores the checked state as the
        /// update server's local-install flag and recomputes the start status.
        /// </summary>
        void updateServerLocalInstall_CheckedChanged(object sender, EventArgs e)
        {
            var menuItem = sender as ToolStripMenuItem;
            if (menuItem != null)
            {
                _manager.UpdateServer.InstallLocal = menuItem.Checked;
                CheckAllStatus();
            }

        }

        /// <summary>
        /// Same as the local-install handler, but for the automatic-install flag.
        /// </summary>
        void  updateServerAutoInstall_CheckedChanged(object sender, EventArgs e)
        {
            var menuItem = sender as ToolStripMenuItem;
            if (menuItem != null)
            {
                _manager.UpdateServer.InstallAuto = menuItem.Checked;
                CheckAllStatus();
            }   
        }

        /// <summary>
        /// The dialog starts from the manager's two install flags and from the path in the text
        /// box, not the manager's path. On OK all three values go to SetUpdateServer together.
        /// </summary>
        void updateServerChange_Click(object sender, EventArgs e)
        {
            using (UpdateServerChangeForm form = new UpdateServerChangeForm(_manager.UpdateServer.InstallAuto,
                                                                            _manager.UpdateServer.InstallLocal,
                                                                            textEditDownloadPath.Text)) 
            { 
                if (form.ShowDialog() == DialogResult.OK)
                {
                    _manager.SetUpdateServer(form.DownloadPath, form.InstallAuto, form.InstallLocal, false);
                    textEditDownloadPath.Text = _manager.UpdateServer.DownloadPath;
                    IsUpdateServerOk();
                    CheckAllStatus();

                    this.IsModified = true;
                }
            }
        }
        #endregion
        
        #endregion

        #region Settings Logik
        /// <summary>
        /// Re-evaluates seven status icons (not the license) and then reports to the host. Moving
        /// focus to the deployment button makes a text edit that had focus validate, which can run
        /// its Validated handler and change settings before the event is raised.
        /// </summary>
        bool CheckAllStatus()
        {
            IsMainInstallDirOk();
            IsLocalInstallDirOk();
            IsDeployDirOk();
            IsSchedulerOk();
            IsUpdateServerOk();
            IsSdnServerOk();
            IsWikiOk();

            simpleButtonChangeDeployment.Focus();

            if (StartStatusChanged != null)
            {
                StartStatusChanged(this, new StartStatusChangedArgs(_manager.CanStart, this.IsModified));
            }

            // Returns the same CanStart value that was just sent to the host.
            return _manager.CanStart;
        }

        /// <summary>
        /// The preparation runs off the UI thread. RunWorkerAsync throws if the worker is still
        /// busy, so a second call while one is running fails.
        /// </summary>
        public void StartInstallation()
        {
            backgroundWorkerPrepareInstallation.RunWorkerAsync();
        }


        /// <summary>
        /// Runs tsetup.exe from the local installation folder. It polls WaitForExit(0) with
        /// DoEvents so the UI keeps processing messages while it waits. Any exception makes the
        /// control closable and returns -1; otherwise the process exit code is returned.
        /// </summary>
        int StartTSetupExe()
        {
            string exe = System.IO.Path.Combine(_manager.LocalInstallation.Path, "tsetup.exe");
            Process tsetupProc = new Process();

            tsetupProc.StartInfo = new ProcessStartInfo(exe);

            try
            {
                tsetupProc.Start();

                PluginEventProvider.Instance.OnRaiseProgressEvent(new ProgressValueEventArgs(-1, "Das Workstation Setup ist jetzt aufgerufen worden..."));

                while (!tsetupProc.WaitForExit(0))
                {
                    Application.DoEvents();
                }
            }
            catch
            {
                _canClose = true;
                return -1;
            }

            return tsetupProc.ExitCode;
        }



        /// <summary>
        /// Decides whether the host may close the panel. A running installation keeps _canClose
        /// false, and then closing is refused without any prompt. Unsaved changes lead to a yes/no
        /// question whose text depends on whether the original mode is None or
        /// UndefinedVariant.
        /// </summary>
        public bool CanClose()
        {
            // Moving focus away from the editors makes any pending text edit validate, so its
            // change is counted before IsModified is checked.
            pictureEditMainInstallation.Focus();

            if (_canClose && this.IsModified)
            {
                string message = "";
                // The question asked depends on the original mode: for None or UndefinedVariant it
                // says the changes are saved for the next opening, otherwise it says they are
                // discarded.
                bool notStarted = _manager.OriginalMode == InstallationManager.InstallationMode.None ||
                                  _manager.OriginalMode == InstallationManager.InstallationMode.UndefinedVariant;
                if (notStarted)
                {
                    message = "Die Änderungen wurden noch nicht auf die Installation angewendet und werden gespeichert, um sie beim nächsten Öffnen des Plugins an zu zeigen. Soll das Plugin wirklich geschlossen werden?";
                }
                else
                {
                    message =
                       "Wenn Sie das Plugin verlassen, ohne die Aktion \"Automatische Installation starten\" ausgeführt zu haben, werden die durchgeführten Änderungen verworfen und auf die vorherige Konfiguration zurück gesetzt.Wollen Sie das Plugin verlassen?";
                }

                var result = StandardMessageBox.Show(this, message, "EMT: Ungespeicherte Änderungen", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                // In that case the settings are saved before the answer is checked, so they are
                // written even when the user chooses not to close. A non-empty return from SaveXml
                // is treated as an error text and shown.
                if (notStarted)
                {
                    var savingMessage = _manager.SaveXml();
                    if (!string.IsNullOrEmpty(savingMessage))
                    {
                        StandardMessageBox.Show(this, savingMessage, "Fehler beim Speichern", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }

                if (result == DialogResult.No)
                {
                    return false;
                }
            }

            // When no question was asked, or the answer was Yes, the result is the current
            // _canClose value.
            return _canClose;
        }
        #endregion

        /// <summary>
        /// Exited can arrive on a thread other than the UI thread. The result is worked out here
        /// and then marshalled with Invoke before any control is touched. A nonzero exit code, or
        /// an existing master error file, counts as a failure.
        /// </summary>
        void setup_Exited(object sender, EventArgs e)
        {
            var proc = sender as Process;
            if (proc != null)
            {
                bool isError = false;
                string error = "";

                if (proc.ExitCode != 0 || File.Exists(InstallationManager.GetMasterErrPath()))
                {
                    isError = true;
                    error = "FEHLER bei der Installation";
                }

                if (this.InvokeRequired)
                {
                    ReportSetupProgressCallback progressCallback = new ReportSetupProgressCallback(ReportSetupProgress);
                    Invoke(progressCallback, new Object[] { isError, error });
                }
                else
                {
                    this.ReportSetupProgress(isError, error);
                }
            }
        }

        /// <summary>
        /// Matches ReportSetupProgress so it can be passed to Invoke.
        /// </summary>
        private delegate void ReportSetupProgressCallback(bool error, string message);

        /// <summary>
        /// Must run on the UI thread. It sends a final progress event with value 100 and the
        /// message as extra info, showing the bar only when there was an error.
        /// </summary>
        private void ReportSetupProgress(bool error, string message)
        {
            // Zielstand übermitteln
            PluginEventProvider.Instance.OnRaiseProgressEvent(new ProgressValueEventArgs(100, new ProgressValueEventArgs.ProgressInfo(ProgressValueEventArgs.ProgressInfo.ProgressType.OK, ""), 100, "") { MaxValue = 100, Zusatzinfo = message, ShowBar = error});

            // On failure the destination is deleted. On success the local installation becomes the
            // destination and the global path. That happens before the host-dependent steps, so it
            // also happens without a subscriber.
            if (error)
            {
                _manager.DeleteZmisDestination();
            }
            else
            {
                // Erfolg den Bedarfsstellen mitteilen
                _manager.SetLocalInstallationAsDest();
                DestinationManager.SetCurrentGlobalZmisPath(_manager.LocalInstallation.Path);
                
                if (this.StartStatusChanged != null)
                {
                    StandardMessageBox.Show(this, "Installation der DORRINEX Software erfolgreich beendet.", "Setup beendet", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    
                    // The modified flag is cleared before the saved settings file is deleted, so a
                    // later close does not prompt for changes that have already been applied.
                    IsModified = false;

                    _manager.DeleteXml();

                    // Only when the main installation is the root is the singleton disposed and
                    // the view rebuilt. InitializeView then fetches a new instance and subscribes
                    // to it.
                    if (_manager.IsMainInstallationRoot)
                    {
                        _ = InstallationManager.Instance.Mode;
                        InstallationManager.DisposeSingleton();

                        this.InitializeView();
                    }
                }
            }

            // CanStart is reported as true here regardless of the manager's state, together with
            // the setup-finished flag and the error flag.
            if (this.StartStatusChanged != null)
            {
                StartStatusChanged(this, new StartStatusChangedArgs(true, false, true, error));
            }

            _canClose = true;
        }

        /// <summary>
        /// Only makes the control closable again; no result is examined.
        /// </summary>
        void tsetupProc_Exited(object sender, EventArgs e)
        {
            _canClose = true;
        }


        #region Deployment funcs

        /// <summary>
        /// The manager validates the new folder. Its error text and the status icons are refreshed,
        /// and the host gets a new start status. A wait cursor is shown throughout.
        /// </summary>
        void SetDeployment(string newPath)
        {
            this.Cursor = Cursors.WaitCursor;
            _manager.SetDeploymentFolder(newPath);

            textEditDeployPath.Text = newPath;
            textEditDeployPath.ErrorText = _manager.Deployment.ErrorMsg;

            IsDeployDirOk();
            CheckAllStatus();

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// The dialog opens on the current text. Only OK applies the folder and marks the control
        /// modified.
        /// </summary>
        void simpleButtonChangeDeployment_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog folderBrowserDialog1 = new FolderBrowserDialog())
            {
                folderBrowserDialog1.SelectedPath = textEditDeployPath.Text;
                folderBrowserDialog1.ShowNewFolderButton = true;

                if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                {
                    textEditDeployPath.Text = folderBrowserDialog1.SelectedPath;

                    SetDeployment(folderBrowserDialog1.SelectedPath);
                    IsModified = true;
                }
            }
        }
        #endregion

        #region Installation funcs

        /// <summary>
        /// Paths are compared after normalising to upper case, so "c:\data" and "C:\DATA" count as
        /// the same. For the same folder only CheckInstallDir re-validates it, and no start status
        /// is raised.
        /// </summary>
        void SetInstallation(string newPath)
        {
            this.Cursor = Cursors.WaitCursor;
            bool isDifferent = AppTools.NormalizePathUpper(newPath) != AppTools.NormalizePathUpper(_manager.LocalInstallation.Path);
            bool validInstallDir = true;

            if (isDifferent)
            {
                _manager.SetLocalInstallation(newPath);

                textEditInstallation.Text = _manager.LocalInstallation.Path;
            }
            else
            {
                _manager.CheckInstallDir();
            }
            textEditInstallation.ErrorText = _manager.LocalInstallation.ErrorMsg;


            validInstallDir = IsLocalInstallDirOk();

            if (isDifferent)
            {
                CheckAllStatus();
            }

            // When the main installation is not the root, the license, scheduler and update groups
            // follow the local folder's validity.
            if (!_manager.IsMainInstallationRoot)
            {
                groupControlLicense.Enabled =
                groupControlScheduler.Enabled =
                groupControlUpdate.Enabled = validInstallDir;
            }

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Cancel leaves everything unchanged. OK shows the chosen folder, applies it and marks the
        /// control modified.
        /// </summary>
        void simpleButtonChangeInstallation_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog folderBrowserDialog1 = new FolderBrowserDialog())
            {
                folderBrowserDialog1.SelectedPath = textEditInstallation.Text;
                folderBrowserDialog1.ShowNewFolderButton = true;

                if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                {
                    textEditInstallation.Text = folderBrowserDialog1.SelectedPath;
                    SetInstallation(folderBrowserDialog1.SelectedPath);
                    IsModified = true;
                }
            }
        }

        #endregion

        #region MainInstallation funcs
        /// <summary>
        /// After a valid main installation is set, the root switches to it and its destinations are
        /// reset. If it is the root, every section's text is reloaded from the manager. An invalid
        /// path resets the root data instead.
        /// </summary>
        void SetMainInstallation(string newPath, bool changeRoot = true)
        {
            this.Cursor = Cursors.WaitCursor;
            bool validMainInstall = true;


            _manager.SetMainInstallation(newPath);
            textEditMainInstallation.Text = newPath;

            if (IsMainInstallDirOk())
            {
                _manager.SetRootToMainInstallation(true);

                _manager.ResetMainInstallationDestinations();

                if (_manager.IsMainInstallationRoot)
                {
                    textEditLicenseName.Text = _manager.LicenseItem.Name;
                    textEditLicenseName.ErrorText = _manager.LicenseItem.ErrorMsg;
                    
                    textEditSchedulerName.Text = _manager.SchedulerServer.ServerName;
                    textEditSchedulerPort.Text = _manager.SchedulerServer.Port;
                    textEditSchedulerName.ErrorText = _manager.SchedulerServer.ErrorMsg;

                    textEditDownloadPath.Text = _manager.UpdateServer.DownloadPath;
                    textEditDownloadPath.ErrorText = _manager.UpdateServer.ErrorMsg;

                    // Wiki and SDN fields are refreshed only for sections that are shown, because
                    // hidden rows were never filled.
                    if (_manager.WikiServer.Show)
                    {
                        textEditWikiHost.Text = _manager.WikiServer.ServerName;
                        textEditWikiPort.Text = _manager.WikiServer.Port;
                        textEditWikiHost.ErrorText = _manager.WikiServer.ErrorMsg;
                    }

                    if (_manager.SdnServer.Show)
                    {
                        textEditSdnServerHost.Text = _manager.SdnServer.ServerName;
                        textEditSdnServerPort.Text = _manager.SdnServer.Port;
                        textEditSdnServerHost.ErrorText = _manager.SdnServer.ErrorMsg;
                    }

                    textEditDeployPath.Text = _manager.Deployment.Path;
                    textEditDeployPath.ErrorText = _manager.Deployment.ErrorMsg;
                }
            }
            else
            {
                _manager.ResetRootData();
                validMainInstall = false;
            }
            textEditMainInstallation.ErrorText = _manager.MainInstallation.ErrorMsg;

            // CheckInstallDir returns an error text, which is shown on the local folder field. The
            // icon is then evaluated again, because the check may have changed the result.
            if (!IsLocalInstallDirOk())
            {
                textEditInstallation.ErrorText = _manager.CheckInstallDir();

                IsLocalInstallDirOk();
            }

            CheckAllStatus();

            // Only when the main installation is the root do these three groups follow its
            // validity. Otherwise SetInstallation controls them.
            if (_manager.IsMainInstallationRoot)
            {
                groupControlLicense.Enabled =
                groupControlScheduler.Enabled =
                groupControlUpdate.Enabled = validMainInstall;
            }

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// While editing is not allowed, a warning is shown first and editing is then unlocked on
        /// the manager's item, so the warning appears only once.
        /// </summary>
        void simpleButtonChangeMainInstallation_Click(object sender, EventArgs e)
        {
            if (!_manager.MainInstallation.AllowEdit)
            {
                StandardMessageBox.Show(this, @"Sie sind im Begriff dieses System an eine andere DORRINEX Hauptinstallation anzubinden. Dies ist in der Regel nur nötig, wenn der sog. DORRINEX Hauptserver ausgetauscht wird. Wenn Sie fortfahren, überprüfen Sie bitte auch alle anderen Eingabefelder auf Richtigkeit. Damit die Anbindungsumstellung wirksam wird, starten Sie am Ende bitte die Installation über den Button ""Automatische Installation starten"".", "EMT: Änderung Hauptinstallation", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                _manager.MainInstallation.AllowEdit = true;
                textEditMainInstallation.Properties.ReadOnly = false;
            }

            using (FolderBrowserDialog folderBrowserDialog1 = new FolderBrowserDialog())
            {
                folderBrowserDialog1.SelectedPath = textEditMainInstallation.Text;
                folderBrowserDialog1.ShowNewFolderButton = true;

                if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                {
                    textEditMainInstallation.Text = folderBrowserDialog1.SelectedPath;
                    SetMainInstallation(folderBrowserDialog1.SelectedPath);
                    IsModified = true;
                }
            }
        }
        #endregion
        #region LicenseInformation funcs
        /// <summary>
        /// Opens the license dialog with false as its second argument, unlike the changeLicense
        /// path. The license is applied whatever the dialog result, but the control is not marked
        /// modified and no status is recomputed.
        /// </summary>
        void simpleButtonLicenseInfo_Click(object sender, EventArgs e)
        {
            LicenseItem newLicense = _manager.LicenseItem;

            using (var form = new LicenseInfoForm(ref newLicense, false))
            {
                form.ShowDialog();

                _manager.SetLicense(newLicense);    
            }

        }
        #endregion

        #region EventHandling funcs
        /// <summary>
        /// Equals is an ordinal, case-sensitive comparison, so a change only in letter case still
        /// triggers SetDeployment.
        /// </summary>
        void textEditDeployPath_Validated(object sender, EventArgs e)
        {
            if (!textEditDeployPath.Text.Equals(_manager.Deployment.Path))
            {
                SetDeployment(textEditDeployPath.Text);
                if (!_internalRefresh)
                {
                    IsModified = true;
                }
            }
        }

        /// <summary>
        /// Runs when the main installation text loses focus with a value different from the
        /// manager's path, using the same case-sensitive comparison.
        /// </summary>
        void textEditMainInstallation_Validated(object sender, EventArgs e)
        {
            var txtBox = sender as TextEdit;
            if (txtBox != null && !txtBox.Text.Equals(_manager.MainInstallation.Path))
            {
                SetMainInstallation(txtBox.Text);
                if (!_internalRefresh)
                {
                    IsModified = true;
                }
            }
        }

        /// <summary>
        /// Re-applies the local folder only when the typed text differs from the manager's path.
        /// SetInstallation then compares the two again, case-insensitively.
        /// </summary>
        void textEditInstallation_Validated(object sender, EventArgs e)
        {
            var txtBox = sender as TextEdit;
            if (txtBox != null && !txtBox.Text.Equals(_manager.LocalInstallation.Path))
            {
                SetInstallation(txtBox.Text);
                if (!_internalRefresh)
                {
                    IsModified = true;
                }
            }
        }

        /// <summary>
        /// The manager's flag is always updated. Only the modified mark depends on the refresh
        /// flag.
        /// </summary>
        private void checkEditDeployActivated_CheckedChanged(object sender, EventArgs e)
        {
            _manager.DeploymentActivated.Activated = checkEditDeployActivated.Checked;
            if (!_internalRefresh)
            {
                IsModified = true;
            }
        }

        /// <summary>
        /// Runs on a worker thread, so it touches no controls. The manager's result string becomes
        /// e.Result for the completion handler, where an empty string means success.
        /// </summary>
        void backgroundWorkerPrepareInstallation_DoWork(object sender, DoWorkEventArgs e)
        {
            _canClose = false;

            e.Result = _manager.StartInstallation();
        }

        /// <summary>
        /// Runs on the UI thread. A non-empty result, or an error thrown by the preparation, aborts
        /// before the setup starts and makes the control closable again. Otherwise the host is told
        /// starting is no longer possible while the setup runs.
        /// </summary>
        private void backgroundWorkerPrepareInstallation_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // e.Result rethrows the worker's error, so the error's message is taken instead.
            string msg = e.Error != null ? e.Error.Message : Convert.ToString(e.Result);
            if (!string.IsNullOrEmpty(msg))
            {
                StandardMessageBox.Show(this, msg, "Fehler beim Speichern der Einstellungsdateien", MessageBoxButtons.OK, MessageBoxIcon.Error);
                PluginEventProvider.Instance.OnRaiseProgressEvent(null);
                _canClose = true;
                return;
            }

            // From here on the setup is starting, so the host is told that starting is no longer
            // possible and that there are no unsaved changes.
            if (this.StartStatusChanged != null)
            {
                StartStatusChanged(this, new StartStatusChangedArgs(false, false));
            }

            ProgressValueEventArgs valueEventArgs = new ProgressValueEventArgs(-1, "Installationsroutine wird gestartet.");
            PluginEventProvider.Instance.OnRaiseProgressEvent(valueEventArgs);

            string logMessage = "";

            // A nonzero return means the setup did not start. The control becomes closable and the
            // log text is shown. On zero, _canClose stays false until setup_Exited reports the
            // outcome.
            if (_manager.StartSetupExe(this.setup_Exited, out logMessage) != 0)
            {
                _canClose = true;

                StandardMessageBox.Show(this, logMessage, "Abbruch", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void backgroundWorkerPrepareInstallation_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {

        }
        #endregion

        private void MainUserControl_Load(object sender, EventArgs e)
        {

        }
    }
}
