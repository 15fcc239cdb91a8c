/*
 * Shows one installation step at a time inside a scrollable panel and drives it from a toolbar.
 * The constructor hands the settings to the shared InstallationManager instance and picks the
 * first view from its OriginalMode. SetupGUI then replaces the panel's single child control
 * according to _showNext. The Edit button moves from a selection view to the setup view. Start,
 * Log and Export act on the setup control, whose StartStatusChanged events refresh the toolbar,
 * report setup errors or switch to the deactivation view. TearDown disposes the current control
 * and then the manager singleton.
 */
using Dorrinex.EnterpriseManager.Foundation.Framework;
using Dorrinex.EnterpriseManager.Foundation.Plugin;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace Dorrinex.EnterpriseManager.Plugins.AutoInstallation
{
    /// <summary>
    /// Das UserControl der Maske.
    /// </summary>
    public class PluginUserControl : XtraUserControl, IPluginControlNotification
    {
        /// <summary>
        /// Die möglichen Ansichten.
        /// </summary>
        private enum View
        {
            None,
            Overview,
            Type,
            Operation,
            Setup,
            Deactivation
        }

        /// <summary>
        /// The one child control currently in the panel; it stays null in the Deactivation view,
        /// because that view shows only the designer label.
        /// </summary>
        private XtraUserControl _content;
        private bool _setupHasError;

        /// <summary>
        /// The view that the next SetupGUI call builds; callers set this field first and then call
        /// SetupGUI.
        /// </summary>
        private View _showNext;

        /// <summary>
        /// Initialisiert eine neue Instanz von <see cref="Dorrinex.EnterpriseManager.Plugins.AutoInstallation.PluginUserControl" />.
        /// </summary>
        public PluginUserControl(ref PluginSettings settings)
        {
            this.InitializeComponent();
            this.timerCloseMessageBox.Stop();

            // Must run before SetupGUI, because every view reads OriginalMode or ModeName from
            // this same singleton instance.
            InstallationManager.Instance.Settings = settings;

            // Original mode None starts at variant selection; every other original mode starts at the
            // overview.
            if (InstallationManager.Instance.OriginalMode == InstallationManager.InstallationMode.None)
            {
                this._showNext = View.Type;
                this.SetupGUI();
            }
            else
            {
                this._showNext = View.Overview;
                this.SetupGUI();
            }
        }

        /// <summary>
        /// Window title of the last error box, which timerCloseMessageBox_Tick uses to find that
        /// box on screen; it stays blank until an error box is shown.
        /// </summary>
        private string _messageBoxCaption = "";
        /// <summary>
        /// Asks whether to open the error log and, on Yes, passes the log path to Process.Start;
        /// the caption is stored first so the timer can locate the box by its title.
        /// </summary>
        private void ShowSetupError(string masterErrPath)
        {
            this._messageBoxCaption = "Fehler bei DORRINEX Installation";
            DialogResult res = StandardMessageBox.Show(this, "Auf dem aktuellen Client trat bei der Installation der DORRINEX Software ein Fehler auf. Bitte starten Sie die Installation erneut." + System.Environment.NewLine + "Soll das Fehlerprotokoll jetzt angezeigt werden ?",
                                              this._messageBoxCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, (MessageBoxOptions)0);

            // Runs only after the modal box has returned, so a close-timer tick can no longer fire
            // for a box that is already gone.
            this.timerCloseMessageBox.Stop();
            if (res == DialogResult.Yes)
            {
                Process.Start(masterErrPath);
            }
        }

        #region IPluginControlNotification Member

        /// <summary>
        ///  Wird aufgerufen, wenn die UI aufgebaut wird.
        /// </summary>
        public void BuildUp()
        {
        }

        /// <summary>
        /// Wird aufgerufen, wenn der Benutzer oder das System die Maske schließen möchte. Falls sich die Maske schließen läßt, muss true zurückgegeben
        /// werden. Ansonsten ist false zurückzugeben (z.B. falls noch ungespeicherte Änderungen vorhanden sind).
        /// </summary>
        public bool CanClose()
        {
            // Returns true for every view except the setup view, where MainUserControl makes the
            // decision (for example, while work is pending).
            return !(this._content is MainUserControl) || ((MainUserControl)this._content).CanClose();
        }

        /// <summary>
        ///  Wird aufgerufen, wenn die UI abgebaut wird.
        /// </summary>
        public void TearDown()
        {
            // Checks Disposing rather than IsDisposed, so a control already in the middle of
            // disposal is not disposed a second time.
            if (this._content != null && !this._content.Disposing)
            {
                this._content.Dispose();
                this._content = null;
            }

            // Runs after the content control is released, so that control no longer exists by the
            // time the shared manager state goes.
            InstallationManager.DisposeSingleton();
        }

        #endregion

        /// <summary>
        /// Setzt die Maske auf.
        /// </summary>
        private void SetupGUI()
        {
            // The old view is taken out of the panel and disposed before the new one is built, so
            // the panel never holds two step controls at once.
            if (this._content != null && !this._content.IsDisposed)
            {
                this.xtraScrollableControlContent.Controls.Remove(this._content);
                this._content.Dispose();
                this._content = null;
            }

            // None, and any value without a case here, creates no content and leaves the toolbar
            // exactly as it was.
            switch (this._showNext)
            {
                case View.Type:
                    this.barStaticItemModeTitle.Caption = "Variantenauswahl";
                    this._content = new ChooseTypeUserControl();
                    this.barButtonItemLog.Visibility = this.barButtonItemStart.Visibility = this.barLargeButtonItemExportSettings.Visibility = BarItemVisibility.Never;
                    this.barLargeButtonItemEdit.Visibility = BarItemVisibility.Always;
                    this.barLargeButtonItemEdit.Caption = "Wählen";
                    this.barStaticItemModeTitle.Visibility = BarItemVisibility.Never;
                    break;

                case View.Overview:
                    this.barStaticItemModeTitle.Caption = "Übersicht";
                    this._content = new QuickOverviewUserControl();
                    this.barButtonItemLog.Visibility = this.barButtonItemStart.Visibility = this.barLargeButtonItemExportSettings.Visibility = BarItemVisibility.Never;
                    // For UndefinedVariant the overview is read-only: the whole toolbar is hidden,
                    // so Edit cannot lead anywhere.
                    if (InstallationManager.Instance.OriginalMode == InstallationManager.InstallationMode.UndefinedVariant)
                    {
                        this.bar2.Visible = false;
                    }
                    else
                    {
                        this.barLargeButtonItemEdit.Visibility = BarItemVisibility.Always;
                        this.barLargeButtonItemEdit.Caption = "Ändern";
                        this.barStaticItemModeTitle.Visibility = BarItemVisibility.Never;
                    }

                    break;

                case View.Operation:
                    this.barStaticItemModeTitle.Caption = "Änderungsoptionen";
                    this._content = new ChooseOperationUserControl();
                    this.barButtonItemLog.Visibility = this.barButtonItemStart.Visibility = this.barLargeButtonItemExportSettings.Visibility = BarItemVisibility.Never;
                    this.barLargeButtonItemEdit.Visibility = BarItemVisibility.Always;
                    this.barLargeButtonItemEdit.Caption = "Wählen";
                    this.barStaticItemModeTitle.Visibility = BarItemVisibility.Never;
                    break;

                case View.Setup:
                    this.barStaticItemModeTitle.Caption = "Einrichtung " + InstallationManager.Instance.ModeName;
                    // Posts a progress message, and DoEvents lets it paint before the setup
                    // control is built; elsewhere the code sends a null progress argument in the
                    // Deactivation view and after an error-free finish.
                    PluginEventProvider.Instance.OnRaiseProgressEvent(new ProgressValueEventArgs(-1, "Daten werden geladen."));
                    Application.DoEvents();
                    if (this._setupHasError)
                    {
                        InstallationManager.Instance.DeleteZmisDestination();
                    }
                    this._content = new MainUserControl();
                    ((MainUserControl)this._content).StartStatusChanged += new EventHandler<MainUserControl.StartStatusChangedArgs>(this.PluginUserControl_StartStatusChanged);
                    // Only the setup view shows Start, Log and Export and hides Edit; Start and
                    // Export stay disabled until a status event enables them.
                    this.barButtonItemLog.Visibility = this.barButtonItemStart.Visibility = this.barLargeButtonItemExportSettings.Visibility = BarItemVisibility.Always;
                    this.barLargeButtonItemEdit.Visibility = BarItemVisibility.Never;
                    this.barStaticItemModeTitle.Visibility = BarItemVisibility.Always;
                    ((MainUserControl)this._content).InitializeView();
                    break;

                case View.Deactivation:
                    PluginEventProvider.Instance.OnRaiseProgressEvent(null);
                    this.barStaticItemModeTitle.Caption = "Plugin deaktiviert";
                    this.barButtonItemLog.Visibility = this.barButtonItemStart.Visibility = this.barLargeButtonItemEdit.Visibility = BarItemVisibility.Never;
                    this.barStaticItemModeTitle.Visibility = BarItemVisibility.Always;
                    this.labelDeactivatedText.Visible = true;
                    this.labelDeactivatedText.Text = "Die Installationsvariante konnte nach dem abgeschlossenen Setup nicht ermittelt werden, weshalb die Software nicht lauffähig ist.";
                    break;
            }

            // Deactivation leaves _content null, so nothing is added and the red label already
            // placed in the panel shows instead.
            if (this._content != null)
            {
                this._content.Dock = DockStyle.Fill;
                this.xtraScrollableControlContent.Controls.Add(this._content);
            }
        }

        private void PluginUserControl_StartStatusChanged(object sender, MainUserControl.StartStatusChangedArgs e)
        {
            // The event can arrive from another thread; Invoke waits until this handler has run
            // on the UI thread.
            if (this.InvokeRequired)
            {
                // Invoke re-enters this same handler on the UI thread with the original sender and
                // arguments; there InvokeRequired is false, so one of the branches below runs.
                this.Invoke(new EventHandler<MainUserControl.StartStatusChangedArgs>(this.PluginUserControl_StartStatusChanged), new object[] { sender, e });
            }
            else if (e.Deactivate)
            {
                // A deactivate request takes priority over all other flags in the event; the
                // remaining status fields are ignored.
                this._showNext = View.Deactivation;
                this.SetupGUI();
            }
            else
            {
                this.EnableStartButton(e);
            }
        }

        private void EnableStartButton(MainUserControl.StartStatusChangedArgs args)
        {
            // Start and Export share one enabled state taken from CanStart.
            this.barLargeButtonItemExportSettings.Enabled = this.barButtonItemStart.Enabled = args.CanStart;

            // With CanStart true and IsModified true, the Export button turns gold. With CanStart
            // false it is transparent whatever IsModified says, because the button was just
            // disabled.
            if (this.barLargeButtonItemExportSettings.Enabled && args.IsModified)
            {
                this.barLargeButtonItemExportSettings.Appearance.BackColor = System.Drawing.Color.Gold;
            }
            else
            {
                this.barLargeButtonItemExportSettings.Appearance.BackColor = System.Drawing.Color.Transparent;
            }

            // Once setup has finished, a clean run clears the progress display. A run with errors
            // shows the dialog only if the master error file path is non-blank and the file
            // exists; otherwise nothing is shown.
            if (args.SetupFinished)
            {
                if (!args.HasSetupErrors)
                {
                    PluginEventProvider.Instance.OnRaiseProgressEvent(null);
                }
                else
                {
                    string masterErrPath = InstallationManager.GetMasterErrPath();
                    if (!string.IsNullOrWhiteSpace(masterErrPath) && File.Exists(masterErrPath))
                    {
                        this.ShowSetupError(masterErrPath);
                    }
                }
            }
        }

        private void barButtonItemStart_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The wait cursor covers the synchronous StartInstallation call; any other view
            // ignores the click.
            this.Cursor = Cursors.WaitCursor;
            if (this._content is MainUserControl)
            {
                ((MainUserControl)this._content).StartInstallation();
            }
            this.Cursor = Cursors.Default;
        }

        private void barButtonItemLog_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Opens the quiet-install log in Notepad if the file exists; otherwise a plain notice
            // is shown.
            string quietLogPath = InstallationManager.GetQuietLogPath();

            if (File.Exists(quietLogPath))
            {
                Process.Start("notepad.exe", quietLogPath);
            }
            else
            {
                StandardMessageBox.Show(this, "Kein Protokoll vorhanden.", "Protokoll", MessageBoxButtons.OK,
                                        MessageBoxIcon.None, MessageBoxDefaultButton.Button1, (MessageBoxOptions)0);
            }
        }

        private void barLargeButtonItemEdit_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (this._content is ChooseTypeUserControl)
            {
                // The variant chosen in the selection view is stored on the manager before the
                // setup view is built, and that view reads it through ModeName.
                InstallationManager.Instance.Mode = ((ChooseTypeUserControl)this._content).Mode;
                this._showNext = View.Setup;
            }
            else if (this._content is QuickOverviewUserControl)
            {
                // Mobile and Stationary go straight to setup and Remote goes back to variant
                // selection. Any other mode leaves _showNext at Overview, so the overview is
                // simply rebuilt.
                if (InstallationManager.Instance.OriginalMode == InstallationManager.InstallationMode.Mobile ||
                    InstallationManager.Instance.OriginalMode == InstallationManager.InstallationMode.Stationary)
                {
                    this._showNext = View.Setup;
                }
                else if (InstallationManager.Instance.OriginalMode == InstallationManager.InstallationMode.Remote)
                {
                    this._showNext = View.Type;
                }
            }
            else if (this._content is ChooseOperationUserControl)
            {
                // The chosen operation is stored on the manager before the setup view is built
                // from it.
                InstallationManager.Instance.OperationType = ((ChooseOperationUserControl)this._content).Type;
                this._showNext = View.Setup;
            }

            // The current view is released here in addition to SetupGUI's own check, so SetupGUI
            // finds _content null.
            if (this._content != null && !this._content.IsDisposed)
            {
                this.xtraScrollableControlContent.Controls.Remove(this._content);
                this._content.Dispose();
                this._content = null;
            }

            this.SetupGUI();

            if (this._content != null)
            {
                this.xtraScrollableControlContent.Controls.Add(this._content);
            }
        }

        private void timerCloseMessageBox_Tick(object sender, EventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(this._messageBoxCaption))
            {
                // Looks up a top-level window by the stored caption and, if one is found, asks it
                // to close with WM_CLOSE, which dismisses the error box as if the user had closed
                // it.
                IntPtr messageBoxWindow = DllImport.FindWindow(null, this._messageBoxCaption);
                if (messageBoxWindow != IntPtr.Zero)
                {
                    DllImport.SendMessage(messageBoxWindow, DllImport.WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
                }
            }

            // The timer stops, unhooks and disposes itself after its first tick, so it fires at
            // most once for this control.
            this.timerCloseMessageBox.Stop();
            this.timerCloseMessageBox.Tick -= new EventHandler(this.timerCloseMessageBox_Tick);
            this.timerCloseMessageBox.Dispose();
        }

        private void barLargeButtonItemExportSettings_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            if (this._content is MainUserControl)
            {
                // Export is acted on only in the setup view; clicks in other views do nothing
                // apart from the cursor change.
                string settingsPath = string.Empty;
                // SaveSettings returns an error text, empty on success, and gives the written file
                // name in settingsPath.
                string exportResult = InstallationManager.Instance.SaveSettings(out settingsPath);
                // A non-empty result is the error text and is shown as is; settingsPath is used
                // only on success.
                if (!string.IsNullOrEmpty(exportResult))
                {
                    StandardMessageBox.Show("Fehler beim Exportieren: " + exportResult, string.Empty,
                                    MessageBoxButtons.OK, MessageBoxIcon.None);
                }
                else
                {
                    StandardMessageBox.Show(this, "Die Einstellungen wurden exportiert nach: \"" + settingsPath + "\"", "Export der Einstellungen",
                                   MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, (MessageBoxOptions)0);
                    // Feeds a fresh status through the normal handler, with sender null, so that
                    // the Start/Export enabled state and the gold highlight are recomputed after a
                    // successful export.
                    PluginUserControl_StartStatusChanged(null, new MainUserControl.StartStatusChangedArgs(true, false, false, false, false));
                }
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container owns the timer, image collection and bar manager created in
            // InitializeComponent, so disposing it releases all of them.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PluginUserControl));
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            this.imageCollectionStatus = new DevExpress.Utils.ImageCollection(this.components);
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar2 = new DevExpress.XtraBars.Bar();
            this.barStaticItemModeTitle = new DevExpress.XtraBars.BarStaticItem();
            this.barButtonItemStart = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemLog = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barLargeButtonItemEdit = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barLargeButtonItemExportSettings = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.xtraScrollableControlContent = new DevExpress.XtraEditors.XtraScrollableControl();
            this.labelDeactivatedText = new System.Windows.Forms.Label();
            this.timerCloseMessageBox = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.imageCollectionStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.xtraScrollableControlContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageCollectionStatus
            // 
            this.imageCollectionStatus.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollectionStatus.ImageStream")));
            this.imageCollectionStatus.Images.SetKeyName(0, "error.png");
            this.imageCollectionStatus.Images.SetKeyName(1, "Frei.png");
            this.imageCollectionStatus.Images.SetKeyName(2, "in-bearbeitung.png");
            this.imageCollectionStatus.Images.SetKeyName(3, "Protokoll.png");
            this.imageCollectionStatus.Images.SetKeyName(4, "Bearbeiten.png");
            this.imageCollectionStatus.Images.SetKeyName(5, "Export.png");
            // 
            // barManager1
            // 
            this.barManager1.AllowCustomization = false;
            this.barManager1.AllowQuickCustomization = false;
            this.barManager1.AllowShowToolbarsPopup = false;
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar2});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Images = this.imageCollectionStatus;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItemStart,
            this.barButtonItemLog,
            this.barLargeButtonItemEdit,
            this.barStaticItemModeTitle,
            this.barLargeButtonItemExportSettings});
            this.barManager1.MaxItemId = 8;
            // 
            // bar2
            // 
            this.bar2.BarName = "Toolbar";
            this.bar2.DockCol = 0;
            this.bar2.DockRow = 0;
            this.bar2.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
            this.bar2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItemModeTitle, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemStart),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemLog),
            new DevExpress.XtraBars.LinkPersistInfo(this.barLargeButtonItemEdit),
            new DevExpress.XtraBars.LinkPersistInfo(this.barLargeButtonItemExportSettings)});
            this.bar2.OptionsBar.AllowQuickCustomization = false;
            this.bar2.OptionsBar.DisableClose = true;
            this.bar2.OptionsBar.DisableCustomization = true;
            this.bar2.OptionsBar.DrawDragBorder = false;
            this.bar2.OptionsBar.MultiLine = true;
            this.bar2.OptionsBar.UseWholeRow = true;
            this.bar2.Text = "Custom 3";
            // 
            // barStaticItemModeTitle
            // 
            this.barStaticItemModeTitle.Caption = "Modus";
            this.barStaticItemModeTitle.Id = 6;
            this.barStaticItemModeTitle.Name = "barStaticItemModeTitle";
            // 
            // barButtonItemStart
            // 
            this.barButtonItemStart.Caption = "Automatische Installation starten";
            this.barButtonItemStart.Enabled = false;
            this.barButtonItemStart.Id = 2;
            this.barButtonItemStart.ImageOptions.ImageIndex = 2;
            this.barButtonItemStart.Name = "barButtonItemStart";
            this.barButtonItemStart.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonItemStart.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemStart_ItemClick);
            // 
            // barButtonItemLog
            // 
            this.barButtonItemLog.Caption = "Protokoll";
            this.barButtonItemLog.Id = 3;
            this.barButtonItemLog.ImageOptions.ImageIndex = 3;
            this.barButtonItemLog.Name = "barButtonItemLog";
            this.barButtonItemLog.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonItemLog.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemLog_ItemClick);
            // 
            // barLargeButtonItemEdit
            // 
            this.barLargeButtonItemEdit.Caption = "Bearbeiten";
            this.barLargeButtonItemEdit.Id = 4;
            this.barLargeButtonItemEdit.ImageOptions.ImageIndex = 4;
            this.barLargeButtonItemEdit.Name = "barLargeButtonItemEdit";
            this.barLargeButtonItemEdit.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barLargeButtonItemEdit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barLargeButtonItemEdit_ItemClick);
            // 
            // barLargeButtonItemExportSettings
            // 
            this.barLargeButtonItemExportSettings.Caption = "Einstellungen exportieren";
            this.barLargeButtonItemExportSettings.Id = 7;
            this.barLargeButtonItemExportSettings.ImageOptions.ImageIndex = 5;
            this.barLargeButtonItemExportSettings.Name = "barLargeButtonItemExportSettings";
            this.barLargeButtonItemExportSettings.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipItem1.Text = "Einstellungen exportieren um andere Clients damit aufzusetzen";
            superToolTip1.Items.Add(toolTipItem1);
            this.barLargeButtonItemExportSettings.SuperTip = superToolTip1;
            this.barLargeButtonItemExportSettings.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barLargeButtonItemExportSettings_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Size = new System.Drawing.Size(799, 49);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 382);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Size = new System.Drawing.Size(799, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 49);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 333);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(799, 49);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 333);
            // 
            // xtraScrollableControlContent
            // 
            this.xtraScrollableControlContent.Controls.Add(this.labelDeactivatedText);
            this.xtraScrollableControlContent.Dock = DockStyle.Fill;
            this.xtraScrollableControlContent.Location = new System.Drawing.Point(0, 49);
            this.xtraScrollableControlContent.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.xtraScrollableControlContent.Name = "xtraScrollableControlContent";
            this.xtraScrollableControlContent.Size = new System.Drawing.Size(799, 333);
            this.xtraScrollableControlContent.TabIndex = 4;
            // 
            // labelDeactivatedText
            // 
            this.labelDeactivatedText.AutoSize = true;
            this.labelDeactivatedText.ForeColor = System.Drawing.Color.Red;
            this.labelDeactivatedText.Location = new System.Drawing.Point(3, 3);
            this.labelDeactivatedText.Name = "labelDeactivatedText";
            this.labelDeactivatedText.Size = new System.Drawing.Size(497, 13);
            this.labelDeactivatedText.TabIndex = 9;
            this.labelDeactivatedText.Text = "Es ist schon eine lokale Installation der DORRINEX Software vorhanden, die nicht g" +
    "eändert werden soll.";
            this.labelDeactivatedText.Visible = false;
            // 
            // timerCloseMessageBox
            // 
            this.timerCloseMessageBox.Interval = 10000;
            this.timerCloseMessageBox.Tick += new System.EventHandler(this.timerCloseMessageBox_Tick);
            // 
            // PluginUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.xtraScrollableControlContent);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "PluginUserControl";
            this.Size = new System.Drawing.Size(799, 382);
            ((System.ComponentModel.ISupportInitialize)(this.imageCollectionStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.xtraScrollableControlContent.ResumeLayout(false);
            this.xtraScrollableControlContent.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private DevExpress.Utils.ImageCollection imageCollectionStatus;
        private DevExpress.XtraBars.BarManager barManager1;
        /// <summary>
        /// The only toolbar; it holds the mode title and all four buttons, in the order given by
        /// LinksPersistInfo.
        /// </summary>
        private DevExpress.XtraBars.Bar bar2;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemStart;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemLog;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private BarLargeButtonItem barLargeButtonItemEdit;
        /// <summary>
        /// Host for the swapped step controls and for the designer-placed deactivation label.
        /// </summary>
        private DevExpress.XtraEditors.XtraScrollableControl xtraScrollableControlContent;
        private System.Windows.Forms.Label labelDeactivatedText;
        private BarStaticItem barStaticItemModeTitle;
        /// <summary>
        /// Runs on the UI thread with a 10000 ms interval, so the first tick comes 10 seconds after
        /// the timer is started.
        /// </summary>
        private System.Windows.Forms.Timer timerCloseMessageBox;
        private BarLargeButtonItem barLargeButtonItemExportSettings;
    }
}
