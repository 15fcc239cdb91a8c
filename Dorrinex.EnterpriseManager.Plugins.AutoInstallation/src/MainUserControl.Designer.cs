using System.Windows.Forms;

namespace Dorrinex.EnterpriseManager.Plugins.AutoInstallation
{
    partial class MainUserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainUserControl));
            textEditDeployPath = new DevExpress.XtraEditors.TextEdit();
            pictureEditSdnServer = new DevExpress.XtraEditors.PictureEdit();
            textEditSdnServerPort = new DevExpress.XtraEditors.TextEdit();
            textEditSdnServerHost = new DevExpress.XtraEditors.TextEdit();
            pictureEditWikiServer = new DevExpress.XtraEditors.PictureEdit();
            pictureEditUpdateServer = new DevExpress.XtraEditors.PictureEdit();
            pictureEditScheduler = new DevExpress.XtraEditors.PictureEdit();
            pictureEditLicense = new DevExpress.XtraEditors.PictureEdit();
            textEditWikiPort = new DevExpress.XtraEditors.TextEdit();
            textEditWikiHost = new DevExpress.XtraEditors.TextEdit();
            textEditDownloadPath = new DevExpress.XtraEditors.TextEdit();
            labelControlSchedulerInfo = new DevExpress.XtraEditors.LabelControl();
            simpleButtonLicenseInfo = new DevExpress.XtraEditors.SimpleButton();
            textEditSchedulerPort = new DevExpress.XtraEditors.TextEdit();
            textEditSchedulerName = new DevExpress.XtraEditors.TextEdit();
            textEditLicenseName = new DevExpress.XtraEditors.TextEdit();
            textEditInstallation = new DevExpress.XtraEditors.TextEdit();
            textEditMainInstallation = new DevExpress.XtraEditors.TextEdit();
            checkEditDeployActivated = new DevExpress.XtraEditors.CheckEdit();
            pictureEditInstallationDir = new DevExpress.XtraEditors.PictureEdit();
            pictureEditMainInstallation = new DevExpress.XtraEditors.PictureEdit();
            pictureEditDeploy = new DevExpress.XtraEditors.PictureEdit();
            imageCollectionStatus = new DevExpress.Utils.ImageCollection(components);
            popupMenu1 = new DevExpress.XtraBars.PopupMenu(components);
            backgroundWorkerPrepareInstallation = new System.ComponentModel.BackgroundWorker();
            tableLayoutPanel1 = new TableLayoutPanel();
            panelControlSdn = new DevExpress.XtraEditors.PanelControl();
            groupControlSdn = new DevExpress.XtraEditors.GroupControl();
            simpleButtonEditSdn = new DevExpress.XtraEditors.SimpleButton();
            labelControl8 = new DevExpress.XtraEditors.LabelControl();
            labelControl9 = new DevExpress.XtraEditors.LabelControl();
            panelControlWiki = new DevExpress.XtraEditors.PanelControl();
            groupControlWiki = new DevExpress.XtraEditors.GroupControl();
            simpleButtonEditWiki = new DevExpress.XtraEditors.SimpleButton();
            labelControl5 = new DevExpress.XtraEditors.LabelControl();
            labelControl6 = new DevExpress.XtraEditors.LabelControl();
            panelControlUpdate = new DevExpress.XtraEditors.PanelControl();
            groupControlUpdate = new DevExpress.XtraEditors.GroupControl();
            simpleButtonEditUpdate = new DevExpress.XtraEditors.SimpleButton();
            labelControl7 = new DevExpress.XtraEditors.LabelControl();
            panelControlLocalInstallation = new DevExpress.XtraEditors.PanelControl();
            groupControlLocalInstallation = new DevExpress.XtraEditors.GroupControl();
            panelControlScheduler = new DevExpress.XtraEditors.PanelControl();
            groupControlScheduler = new DevExpress.XtraEditors.GroupControl();
            labelControl2 = new DevExpress.XtraEditors.LabelControl();
            labelControl1 = new DevExpress.XtraEditors.LabelControl();
            panelControlLicense = new DevExpress.XtraEditors.PanelControl();
            groupControlLicense = new DevExpress.XtraEditors.GroupControl();
            panelControlMainInstallation = new DevExpress.XtraEditors.PanelControl();
            groupControlMainInstallation = new DevExpress.XtraEditors.GroupControl();
            simpleButtonChangeMainInstallation = new DevExpress.XtraEditors.SimpleButton();
            panelControlDeployment = new DevExpress.XtraEditors.PanelControl();
            groupControlDeployment = new DevExpress.XtraEditors.GroupControl();
            simpleButtonChangeDeployment = new DevExpress.XtraEditors.SimpleButton();
            simpleButtonChangeInstallation = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(textEditDeployPath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureEditSdnServer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(textEditSdnServerPort.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(textEditSdnServerHost.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureEditWikiServer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureEditUpdateServer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureEditScheduler.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureEditLicense.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(textEditWikiPort.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(textEditWikiHost.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(textEditDownloadPath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(textEditSchedulerPort.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(textEditSchedulerName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(textEditLicenseName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(textEditInstallation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(textEditMainInstallation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(checkEditDeployActivated.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureEditInstallationDir.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureEditMainInstallation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureEditDeploy.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)imageCollectionStatus).BeginInit();
            ((System.ComponentModel.ISupportInitialize)popupMenu1).BeginInit();
            tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)panelControlSdn).BeginInit();
            panelControlSdn.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)groupControlSdn).BeginInit();
            groupControlSdn.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)panelControlWiki).BeginInit();
            panelControlWiki.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)groupControlWiki).BeginInit();
            groupControlWiki.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)panelControlUpdate).BeginInit();
            panelControlUpdate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)groupControlUpdate).BeginInit();
            groupControlUpdate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)panelControlLocalInstallation).BeginInit();
            panelControlLocalInstallation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)groupControlLocalInstallation).BeginInit();
            groupControlLocalInstallation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)panelControlScheduler).BeginInit();
            panelControlScheduler.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)groupControlScheduler).BeginInit();
            groupControlScheduler.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)panelControlLicense).BeginInit();
            panelControlLicense.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)groupControlLicense).BeginInit();
            groupControlLicense.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)panelControlMainInstallation).BeginInit();
            panelControlMainInstallation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)groupControlMainInstallation).BeginInit();
            groupControlMainInstallation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)panelControlDeployment).BeginInit();
            panelControlDeployment.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)groupControlDeployment).BeginInit();
            groupControlDeployment.SuspendLayout();
            SuspendLayout();
            // 
            // textEditDeployPath
            // 
            textEditDeployPath.Location = new System.Drawing.Point(5, 23);
            textEditDeployPath.Name = "textEditDeployPath";
            textEditDeployPath.Size = new System.Drawing.Size(416, 20);
            textEditDeployPath.TabIndex = 5;
            textEditDeployPath.Validated += new System.EventHandler(textEditDeployPath_Validated);
            // 
            // pictureEditSdnServer
            // 
            pictureEditSdnServer.Cursor = System.Windows.Forms.Cursors.Default;
            pictureEditSdnServer.Location = new System.Drawing.Point(3, 478);
            pictureEditSdnServer.MaximumSize = new System.Drawing.Size(23, 59);
            pictureEditSdnServer.MinimumSize = new System.Drawing.Size(23, 59);
            pictureEditSdnServer.Name = "pictureEditSdnServer";
            pictureEditSdnServer.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            pictureEditSdnServer.Properties.Appearance.Options.UseBackColor = true;
            pictureEditSdnServer.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pictureEditSdnServer.Size = new System.Drawing.Size(23, 59);
            pictureEditSdnServer.TabIndex = 22;
            // 
            // textEditSdnServerPort
            // 
            textEditSdnServerPort.EditValue = "";
            textEditSdnServerPort.Location = new System.Drawing.Point(257, 23);
            textEditSdnServerPort.Name = "textEditSdnServerPort";
            textEditSdnServerPort.Properties.ReadOnly = true;
            textEditSdnServerPort.Size = new System.Drawing.Size(54, 20);
            textEditSdnServerPort.TabIndex = 14;
            // 
            // textEditSdnServerHost
            // 
            textEditSdnServerHost.EditValue = "";
            textEditSdnServerHost.Location = new System.Drawing.Point(73, 23);
            textEditSdnServerHost.Name = "textEditSdnServerHost";
            textEditSdnServerHost.Properties.ReadOnly = true;
            textEditSdnServerHost.Size = new System.Drawing.Size(148, 20);
            textEditSdnServerHost.TabIndex = 15;
            // 
            // pictureEditWikiServer
            // 
            pictureEditWikiServer.Cursor = System.Windows.Forms.Cursors.Default;
            pictureEditWikiServer.Location = new System.Drawing.Point(3, 413);
            pictureEditWikiServer.MaximumSize = new System.Drawing.Size(23, 59);
            pictureEditWikiServer.MinimumSize = new System.Drawing.Size(23, 59);
            pictureEditWikiServer.Name = "pictureEditWikiServer";
            pictureEditWikiServer.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            pictureEditWikiServer.Properties.Appearance.Options.UseBackColor = true;
            pictureEditWikiServer.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pictureEditWikiServer.Size = new System.Drawing.Size(23, 59);
            pictureEditWikiServer.TabIndex = 20;
            // 
            // pictureEditUpdateServer
            // 
            pictureEditUpdateServer.Cursor = System.Windows.Forms.Cursors.Default;
            pictureEditUpdateServer.Location = new System.Drawing.Point(3, 348);
            pictureEditUpdateServer.MaximumSize = new System.Drawing.Size(23, 59);
            pictureEditUpdateServer.MinimumSize = new System.Drawing.Size(23, 59);
            pictureEditUpdateServer.Name = "pictureEditUpdateServer";
            pictureEditUpdateServer.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            pictureEditUpdateServer.Properties.Appearance.Options.UseBackColor = true;
            pictureEditUpdateServer.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pictureEditUpdateServer.Size = new System.Drawing.Size(23, 59);
            pictureEditUpdateServer.TabIndex = 18;
            // 
            // pictureEditScheduler
            // 
            pictureEditScheduler.Cursor = System.Windows.Forms.Cursors.Default;
            pictureEditScheduler.Location = new System.Drawing.Point(3, 283);
            pictureEditScheduler.MaximumSize = new System.Drawing.Size(23, 59);
            pictureEditScheduler.MinimumSize = new System.Drawing.Size(23, 59);
            pictureEditScheduler.Name = "pictureEditScheduler";
            pictureEditScheduler.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            pictureEditScheduler.Properties.Appearance.Options.UseBackColor = true;
            pictureEditScheduler.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pictureEditScheduler.Size = new System.Drawing.Size(23, 59);
            pictureEditScheduler.TabIndex = 17;
            // 
            // pictureEditLicense
            // 
            pictureEditLicense.Cursor = System.Windows.Forms.Cursors.Default;
            pictureEditLicense.Location = new System.Drawing.Point(3, 218);
            pictureEditLicense.MaximumSize = new System.Drawing.Size(23, 59);
            pictureEditLicense.MinimumSize = new System.Drawing.Size(23, 59);
            pictureEditLicense.Name = "pictureEditLicense";
            pictureEditLicense.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            pictureEditLicense.Properties.Appearance.Options.UseBackColor = true;
            pictureEditLicense.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pictureEditLicense.Size = new System.Drawing.Size(23, 59);
            pictureEditLicense.TabIndex = 16;
            // 
            // textEditWikiPort
            // 
            textEditWikiPort.EditValue = "";
            textEditWikiPort.Location = new System.Drawing.Point(257, 23);
            textEditWikiPort.Name = "textEditWikiPort";
            textEditWikiPort.Properties.ReadOnly = true;
            textEditWikiPort.Size = new System.Drawing.Size(54, 20);
            textEditWikiPort.TabIndex = 14;
            // 
            // textEditWikiHost
            // 
            textEditWikiHost.EditValue = "";
            textEditWikiHost.Location = new System.Drawing.Point(73, 23);
            textEditWikiHost.Name = "textEditWikiHost";
            textEditWikiHost.Properties.ReadOnly = true;
            textEditWikiHost.Size = new System.Drawing.Size(148, 20);
            textEditWikiHost.TabIndex = 15;
            // 
            // textEditDownloadPath
            // 
            textEditDownloadPath.EditValue = "";
            textEditDownloadPath.Location = new System.Drawing.Point(119, 23);
            textEditDownloadPath.Name = "textEditDownloadPath";
            textEditDownloadPath.Properties.ReadOnly = true;
            textEditDownloadPath.Size = new System.Drawing.Size(302, 20);
            textEditDownloadPath.TabIndex = 15;
            // 
            // labelControlSchedulerInfo
            // 
            labelControlSchedulerInfo.Appearance.Options.UseTextOptions = true;
            labelControlSchedulerInfo.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            labelControlSchedulerInfo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            labelControlSchedulerInfo.Location = new System.Drawing.Point(506, 3);
            labelControlSchedulerInfo.Name = "labelControlSchedulerInfo";
            labelControlSchedulerInfo.Size = new System.Drawing.Size(195, 48);
            labelControlSchedulerInfo.TabIndex = 16;
            labelControlSchedulerInfo.Text = "Der DORRINEX Scheduler Server wurde schon lokal installiert, darum ist eine " +
    "automatische Installation nicht möglich.";
            labelControlSchedulerInfo.Visible = false;
            // 
            // simpleButtonLicenseInfo
            // 
            simpleButtonLicenseInfo.Location = new System.Drawing.Point(427, 22);
            simpleButtonLicenseInfo.Name = "simpleButtonLicenseInfo";
            simpleButtonLicenseInfo.Size = new System.Drawing.Size(61, 22);
            simpleButtonLicenseInfo.TabIndex = 8;
            simpleButtonLicenseInfo.Text = "Lizenzinfo";
            simpleButtonLicenseInfo.Click += new System.EventHandler(simpleButtonLicenseInfo_Click);
            // 
            // textEditSchedulerPort
            // 
            textEditSchedulerPort.EditValue = "";
            textEditSchedulerPort.Location = new System.Drawing.Point(257, 23);
            textEditSchedulerPort.Name = "textEditSchedulerPort";
            textEditSchedulerPort.Properties.ReadOnly = true;
            textEditSchedulerPort.Size = new System.Drawing.Size(54, 20);
            textEditSchedulerPort.TabIndex = 14;
            // 
            // textEditSchedulerName
            // 
            textEditSchedulerName.EditValue = "";
            textEditSchedulerName.Location = new System.Drawing.Point(73, 23);
            textEditSchedulerName.Name = "textEditSchedulerName";
            textEditSchedulerName.Properties.ReadOnly = true;
            textEditSchedulerName.Size = new System.Drawing.Size(148, 20);
            textEditSchedulerName.TabIndex = 15;
            // 
            // textEditLicenseName
            // 
            textEditLicenseName.EditValue = "";
            textEditLicenseName.Location = new System.Drawing.Point(5, 23);
            textEditLicenseName.Name = "textEditLicenseName";
            textEditLicenseName.Properties.ReadOnly = true;
            textEditLicenseName.Size = new System.Drawing.Size(416, 20);
            textEditLicenseName.TabIndex = 8;
            // 
            // textEditInstallation
            // 
            textEditInstallation.EditValue = "";
            textEditInstallation.Location = new System.Drawing.Point(5, 23);
            textEditInstallation.Name = "textEditInstallation";
            textEditInstallation.Properties.ReadOnly = true;
            textEditInstallation.Size = new System.Drawing.Size(416, 20);
            textEditInstallation.TabIndex = 6;
            textEditInstallation.Validated += new System.EventHandler(textEditInstallation_Validated);
            // 
            // textEditMainInstallation
            // 
            textEditMainInstallation.EditValue = "";
            textEditMainInstallation.Location = new System.Drawing.Point(6, 23);
            textEditMainInstallation.Name = "textEditMainInstallation";
            textEditMainInstallation.Size = new System.Drawing.Size(413, 20);
            textEditMainInstallation.TabIndex = 7;
            textEditMainInstallation.Validated += new System.EventHandler(textEditMainInstallation_Validated);
            // 
            // checkEditDeployActivated
            // 
            checkEditDeployActivated.Location = new System.Drawing.Point(3, 56);
            checkEditDeployActivated.Margin = new Padding(3, 2, 3, 2);
            checkEditDeployActivated.Name = "checkEditDeployActivated";
            checkEditDeployActivated.Properties.Caption = "Automatische Synchronisation der DORRINEX Software-Version aktivieren";
            checkEditDeployActivated.Size = new System.Drawing.Size(453, 19);
            checkEditDeployActivated.TabIndex = 19;
            checkEditDeployActivated.CheckedChanged += checkEditDeployActivated_CheckedChanged;
            // 
            // pictureEditInstallationDir
            // 
            pictureEditInstallationDir.Cursor = System.Windows.Forms.Cursors.Default;
            pictureEditInstallationDir.Location = new System.Drawing.Point(3, 153);
            pictureEditInstallationDir.MaximumSize = new System.Drawing.Size(23, 59);
            pictureEditInstallationDir.MinimumSize = new System.Drawing.Size(23, 59);
            pictureEditInstallationDir.Name = "pictureEditInstallationDir";
            pictureEditInstallationDir.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            pictureEditInstallationDir.Properties.Appearance.Options.UseBackColor = true;
            pictureEditInstallationDir.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pictureEditInstallationDir.Size = new System.Drawing.Size(23, 59);
            pictureEditInstallationDir.TabIndex = 14;
            // 
            // pictureEditMainInstallation
            // 
            pictureEditMainInstallation.Cursor = System.Windows.Forms.Cursors.Default;
            pictureEditMainInstallation.Location = new System.Drawing.Point(3, 3);
            pictureEditMainInstallation.MaximumSize = new System.Drawing.Size(23, 59);
            pictureEditMainInstallation.MinimumSize = new System.Drawing.Size(23, 59);
            pictureEditMainInstallation.Name = "pictureEditMainInstallation";
            pictureEditMainInstallation.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            pictureEditMainInstallation.Properties.Appearance.Options.UseBackColor = true;
            pictureEditMainInstallation.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pictureEditMainInstallation.Size = new System.Drawing.Size(23, 59);
            pictureEditMainInstallation.TabIndex = 15;
            // 
            // pictureEditDeploy
            // 
            pictureEditDeploy.Cursor = System.Windows.Forms.Cursors.Default;
            pictureEditDeploy.Location = new System.Drawing.Point(3, 68);
            pictureEditDeploy.MaximumSize = new System.Drawing.Size(23, 59);
            pictureEditDeploy.MinimumSize = new System.Drawing.Size(23, 59);
            pictureEditDeploy.Name = "pictureEditDeploy";
            pictureEditDeploy.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            pictureEditDeploy.Properties.Appearance.Options.UseBackColor = true;
            pictureEditDeploy.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pictureEditDeploy.Size = new System.Drawing.Size(23, 59);
            pictureEditDeploy.TabIndex = 1;
            // 
            // imageCollectionStatus
            // 
            imageCollectionStatus.ImageStream = (DevExpress.Utils.ImageCollectionStreamer)resources.GetObject("imageCollectionStatus.ImageStream");
            imageCollectionStatus.Images.SetKeyName(0, "Abgerechnet.png");
            imageCollectionStatus.Images.SetKeyName(1, "Frei.png");
            // 
            // popupMenu1
            // 
            popupMenu1.Name = "popupMenu1";
            // 
            // backgroundWorkerPrepareInstallation
            // 
            backgroundWorkerPrepareInstallation.DoWork += backgroundWorkerPrepareInstallation_DoWork;
            backgroundWorkerPrepareInstallation.ProgressChanged += backgroundWorkerPrepareInstallation_ProgressChanged;
            backgroundWorkerPrepareInstallation.RunWorkerCompleted += backgroundWorkerPrepareInstallation_RunWorkerCompleted;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 3.863636F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 96.13636F));
            tableLayoutPanel1.Controls.Add(panelControlSdn, 1, 7);
            tableLayoutPanel1.Controls.Add(panelControlWiki, 1, 6);
            tableLayoutPanel1.Controls.Add(panelControlUpdate, 1, 5);
            tableLayoutPanel1.Controls.Add(panelControlLocalInstallation, 1, 2);
            tableLayoutPanel1.Controls.Add(panelControlScheduler, 1, 4);
            tableLayoutPanel1.Controls.Add(panelControlLicense, 1, 3);
            tableLayoutPanel1.Controls.Add(panelControlMainInstallation, 1, 0);
            tableLayoutPanel1.Controls.Add(panelControlDeployment, 1, 1);
            tableLayoutPanel1.Controls.Add(pictureEditMainInstallation, 0, 0);
            tableLayoutPanel1.Controls.Add(pictureEditDeploy, 0, 1);
            tableLayoutPanel1.Controls.Add(pictureEditLicense, 0, 3);
            tableLayoutPanel1.Controls.Add(pictureEditSdnServer, 0, 7);
            tableLayoutPanel1.Controls.Add(pictureEditUpdateServer, 0, 5);
            tableLayoutPanel1.Controls.Add(pictureEditWikiServer, 0, 6);
            tableLayoutPanel1.Controls.Add(pictureEditScheduler, 0, 4);
            tableLayoutPanel1.Controls.Add(pictureEditInstallationDir, 0, 2);
            tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            tableLayoutPanel1.MinimumSize = new System.Drawing.Size(753, 549);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 8;
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.Size = new System.Drawing.Size(753, 549);
            tableLayoutPanel1.TabIndex = 20;
            // 
            // panelControlSdn
            // 
            panelControlSdn.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            panelControlSdn.Controls.Add(groupControlSdn);
            panelControlSdn.Location = new System.Drawing.Point(32, 478);
            panelControlSdn.MaximumSize = new System.Drawing.Size(711, 59);
            panelControlSdn.MinimumSize = new System.Drawing.Size(711, 59);
            panelControlSdn.Name = "panelControlSdn";
            panelControlSdn.Size = new System.Drawing.Size(711, 59);
            panelControlSdn.TabIndex = 25;
            // 
            // groupControlSdn
            // 
            groupControlSdn.Controls.Add(simpleButtonEditSdn);
            groupControlSdn.Controls.Add(labelControl8);
            groupControlSdn.Controls.Add(labelControl9);
            groupControlSdn.Controls.Add(textEditSdnServerHost);
            groupControlSdn.Controls.Add(textEditSdnServerPort);
            groupControlSdn.Location = new System.Drawing.Point(3, 3);
            groupControlSdn.MaximumSize = new System.Drawing.Size(497, 49);
            groupControlSdn.MinimumSize = new System.Drawing.Size(497, 49);
            groupControlSdn.Name = "groupControlSdn";
            groupControlSdn.Size = new System.Drawing.Size(497, 49);
            groupControlSdn.TabIndex = 31;
            groupControlSdn.Text = "Anzeige der Kanzlei Cockpit Konfiguration der DORRINEX \"Hauptinstallation\"";
            // 
            // simpleButtonEditSdn
            // 
            simpleButtonEditSdn.Location = new System.Drawing.Point(427, 22);
            simpleButtonEditSdn.Name = "simpleButtonEditSdn";
            simpleButtonEditSdn.Size = new System.Drawing.Size(61, 22);
            simpleButtonEditSdn.TabIndex = 16;
            simpleButtonEditSdn.Text = "Bearbeiten";
            simpleButtonEditSdn.Click += SdnServerStrip_Click;
            // 
            // labelControl8
            // 
            labelControl8.Location = new System.Drawing.Point(227, 26);
            labelControl8.Name = "labelControl8";
            labelControl8.Size = new System.Drawing.Size(24, 13);
            labelControl8.TabIndex = 3;
            labelControl8.Text = "Port:";
            // 
            // labelControl9
            // 
            labelControl9.Location = new System.Drawing.Point(6, 26);
            labelControl9.Name = "labelControl9";
            labelControl9.Size = new System.Drawing.Size(62, 13);
            labelControl9.TabIndex = 2;
            labelControl9.Text = "Servername:";
            // 
            // panelControlWiki
            // 
            panelControlWiki.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            panelControlWiki.Controls.Add(groupControlWiki);
            panelControlWiki.Location = new System.Drawing.Point(32, 413);
            panelControlWiki.MaximumSize = new System.Drawing.Size(711, 59);
            panelControlWiki.MinimumSize = new System.Drawing.Size(711, 59);
            panelControlWiki.Name = "panelControlWiki";
            panelControlWiki.Size = new System.Drawing.Size(711, 59);
            panelControlWiki.TabIndex = 26;
            // 
            // groupControlWiki
            // 
            groupControlWiki.Controls.Add(simpleButtonEditWiki);
            groupControlWiki.Controls.Add(labelControl5);
            groupControlWiki.Controls.Add(labelControl6);
            groupControlWiki.Controls.Add(textEditWikiHost);
            groupControlWiki.Controls.Add(textEditWikiPort);
            groupControlWiki.Location = new System.Drawing.Point(3, 3);
            groupControlWiki.MaximumSize = new System.Drawing.Size(497, 49);
            groupControlWiki.MinimumSize = new System.Drawing.Size(497, 49);
            groupControlWiki.Name = "groupControlWiki";
            groupControlWiki.Size = new System.Drawing.Size(497, 49);
            groupControlWiki.TabIndex = 29;
            groupControlWiki.Text = "Anzeige der Wiki-Server Konfiguration der DORRINEX „Hauptinstallation“ ";
            // 
            // simpleButtonEditWiki
            // 
            simpleButtonEditWiki.Location = new System.Drawing.Point(427, 22);
            simpleButtonEditWiki.Name = "simpleButtonEditWiki";
            simpleButtonEditWiki.Size = new System.Drawing.Size(61, 22);
            simpleButtonEditWiki.TabIndex = 17;
            simpleButtonEditWiki.Text = "Bearbeiten";
            simpleButtonEditWiki.Click += new System.EventHandler(WikiStrip_Click);
            // 
            // labelControl5
            // 
            labelControl5.Location = new System.Drawing.Point(227, 26);
            labelControl5.Name = "labelControl5";
            labelControl5.Size = new System.Drawing.Size(24, 13);
            labelControl5.TabIndex = 3;
            labelControl5.Text = "Port:";
            // 
            // labelControl6
            // 
            labelControl6.Location = new System.Drawing.Point(5, 26);
            labelControl6.Name = "labelControl6";
            labelControl6.Size = new System.Drawing.Size(62, 13);
            labelControl6.TabIndex = 2;
            labelControl6.Text = "Servername:";
            // 
            // panelControlUpdate
            // 
            panelControlUpdate.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            panelControlUpdate.Controls.Add(groupControlUpdate);
            panelControlUpdate.Location = new System.Drawing.Point(32, 348);
            panelControlUpdate.MaximumSize = new System.Drawing.Size(711, 59);
            panelControlUpdate.MinimumSize = new System.Drawing.Size(711, 59);
            panelControlUpdate.Name = "panelControlUpdate";
            panelControlUpdate.Size = new System.Drawing.Size(711, 59);
            panelControlUpdate.TabIndex = 26;
            // 
            // groupControlUpdate
            // 
            groupControlUpdate.Controls.Add(simpleButtonEditUpdate);
            groupControlUpdate.Controls.Add(labelControl7);
            groupControlUpdate.Controls.Add(textEditDownloadPath);
            groupControlUpdate.Location = new System.Drawing.Point(3, 3);
            groupControlUpdate.MaximumSize = new System.Drawing.Size(497, 49);
            groupControlUpdate.MinimumSize = new System.Drawing.Size(497, 49);
            groupControlUpdate.Name = "groupControlUpdate";
            groupControlUpdate.Size = new System.Drawing.Size(497, 49);
            groupControlUpdate.TabIndex = 30;
            groupControlUpdate.Text = "Konfiguration lokaler DORRINEX Update Server und Anpassung des Download-Pfads";
            // 
            // simpleButtonEditUpdate
            // 
            simpleButtonEditUpdate.Location = new System.Drawing.Point(427, 22);
            simpleButtonEditUpdate.Name = "simpleButtonEditUpdate";
            simpleButtonEditUpdate.Size = new System.Drawing.Size(61, 22);
            simpleButtonEditUpdate.TabIndex = 18;
            simpleButtonEditUpdate.Text = "Bearbeiten";
            simpleButtonEditUpdate.Click += updateServerChange_Click;
            // 
            // labelControl7
            // 
            labelControl7.Location = new System.Drawing.Point(6, 26);
            labelControl7.Name = "labelControl7";
            labelControl7.Size = new System.Drawing.Size(108, 13);
            labelControl7.TabIndex = 2;
            labelControl7.Text = "Download-Verzeichnis:";
            // 
            // panelControlLocalInstallation
            // 
            panelControlLocalInstallation.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            panelControlLocalInstallation.Controls.Add(groupControlLocalInstallation);
            panelControlLocalInstallation.Location = new System.Drawing.Point(32, 153);
            panelControlLocalInstallation.MaximumSize = new System.Drawing.Size(711, 59);
            panelControlLocalInstallation.MinimumSize = new System.Drawing.Size(711, 59);
            panelControlLocalInstallation.Name = "panelControlLocalInstallation";
            panelControlLocalInstallation.Size = new System.Drawing.Size(711, 59);
            panelControlLocalInstallation.TabIndex = 22;
            // 
            // groupControlLocalInstallation
            // 
            groupControlLocalInstallation.Controls.Add(simpleButtonChangeInstallation);
            groupControlLocalInstallation.Controls.Add(textEditInstallation);
            groupControlLocalInstallation.Location = new System.Drawing.Point(3, 3);
            groupControlLocalInstallation.MaximumSize = new System.Drawing.Size(497, 49);
            groupControlLocalInstallation.MinimumSize = new System.Drawing.Size(497, 49);
            groupControlLocalInstallation.Name = "groupControlLocalInstallation";
            groupControlLocalInstallation.Size = new System.Drawing.Size(497, 49);
            groupControlLocalInstallation.TabIndex = 21;
            groupControlLocalInstallation.Text = "Auswahl des lokalen Installationsverzeichnisses (Zielverzeichnis)";
            // 
            // panelControlScheduler
            // 
            panelControlScheduler.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            panelControlScheduler.Controls.Add(groupControlScheduler);
            panelControlScheduler.Controls.Add(labelControlSchedulerInfo);
            panelControlScheduler.Location = new System.Drawing.Point(32, 283);
            panelControlScheduler.MaximumSize = new System.Drawing.Size(711, 59);
            panelControlScheduler.MinimumSize = new System.Drawing.Size(711, 59);
            panelControlScheduler.Name = "panelControlScheduler";
            panelControlScheduler.Size = new System.Drawing.Size(711, 59);
            panelControlScheduler.TabIndex = 24;
            // 
            // groupControlScheduler
            // 
            groupControlScheduler.Controls.Add(labelControl2);
            groupControlScheduler.Controls.Add(labelControl1);
            groupControlScheduler.Controls.Add(textEditSchedulerName);
            groupControlScheduler.Controls.Add(textEditSchedulerPort);
            groupControlScheduler.Location = new System.Drawing.Point(3, 3);
            groupControlScheduler.MaximumSize = new System.Drawing.Size(497, 49);
            groupControlScheduler.MinimumSize = new System.Drawing.Size(497, 49);
            groupControlScheduler.Name = "groupControlScheduler";
            groupControlScheduler.Size = new System.Drawing.Size(497, 49);
            groupControlScheduler.TabIndex = 27;
            groupControlScheduler.Text = "Anzeige der Scheduler Konfiguration der DORRINEX „Hauptinstallation“ ";
            // 
            // labelControl2
            // 
            labelControl2.Location = new System.Drawing.Point(227, 26);
            labelControl2.Name = "labelControl2";
            labelControl2.Size = new System.Drawing.Size(24, 13);
            labelControl2.TabIndex = 3;
            labelControl2.Text = "Port:";
            // 
            // labelControl1
            // 
            labelControl1.Location = new System.Drawing.Point(6, 26);
            labelControl1.Name = "labelControl1";
            labelControl1.Size = new System.Drawing.Size(62, 13);
            labelControl1.TabIndex = 2;
            labelControl1.Text = "Servername:";
            // 
            // panelControlLicense
            // 
            panelControlLicense.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            panelControlLicense.Controls.Add(groupControlLicense);
            panelControlLicense.Location = new System.Drawing.Point(32, 218);
            panelControlLicense.MaximumSize = new System.Drawing.Size(711, 59);
            panelControlLicense.MinimumSize = new System.Drawing.Size(711, 59);
            panelControlLicense.Name = "panelControlLicense";
            panelControlLicense.Size = new System.Drawing.Size(711, 59);
            panelControlLicense.TabIndex = 23;
            // 
            // groupControlLicense
            // 
            groupControlLicense.Controls.Add(simpleButtonLicenseInfo);
            groupControlLicense.Controls.Add(textEditLicenseName);
            groupControlLicense.Location = new System.Drawing.Point(3, 3);
            groupControlLicense.MaximumSize = new System.Drawing.Size(497, 49);
            groupControlLicense.MinimumSize = new System.Drawing.Size(497, 49);
            groupControlLicense.Name = "groupControlLicense";
            groupControlLicense.Size = new System.Drawing.Size(497, 49);
            groupControlLicense.TabIndex = 25;
            groupControlLicense.Text = "Lizenzinformationen";
            // 
            // panelControlMainInstallation
            // 
            panelControlMainInstallation.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            panelControlMainInstallation.Controls.Add(groupControlMainInstallation);
            panelControlMainInstallation.Location = new System.Drawing.Point(32, 3);
            panelControlMainInstallation.MaximumSize = new System.Drawing.Size(711, 59);
            panelControlMainInstallation.MinimumSize = new System.Drawing.Size(711, 59);
            panelControlMainInstallation.Name = "panelControlMainInstallation";
            panelControlMainInstallation.Size = new System.Drawing.Size(711, 59);
            panelControlMainInstallation.TabIndex = 21;
            // 
            // groupControlMainInstallation
            // 
            groupControlMainInstallation.Controls.Add(textEditMainInstallation);
            groupControlMainInstallation.Controls.Add(simpleButtonChangeMainInstallation);
            groupControlMainInstallation.Location = new System.Drawing.Point(3, 3);
            groupControlMainInstallation.MaximumSize = new System.Drawing.Size(497, 49);
            groupControlMainInstallation.MinimumSize = new System.Drawing.Size(497, 49);
            groupControlMainInstallation.Name = "groupControlMainInstallation";
            groupControlMainInstallation.Size = new System.Drawing.Size(497, 49);
            groupControlMainInstallation.TabIndex = 17;
            groupControlMainInstallation.Text = "Auswahl der DORRINEX „Hauptinstallation“";
            // 
            // simpleButtonChangeMainInstallation
            // 
            simpleButtonChangeMainInstallation.Location = new System.Drawing.Point(425, 22);
            simpleButtonChangeMainInstallation.Name = "simpleButtonChangeMainInstallation";
            simpleButtonChangeMainInstallation.Size = new System.Drawing.Size(61, 22);
            simpleButtonChangeMainInstallation.TabIndex = 10;
            simpleButtonChangeMainInstallation.Text = "Bearbeiten";
            simpleButtonChangeMainInstallation.Click += simpleButtonChangeMainInstallation_Click;
            // 
            // panelControlDeployment
            // 
            panelControlDeployment.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            panelControlDeployment.Controls.Add(checkEditDeployActivated);
            panelControlDeployment.Controls.Add(groupControlDeployment);
            panelControlDeployment.Location = new System.Drawing.Point(32, 68);
            panelControlDeployment.MaximumSize = new System.Drawing.Size(711, 79);
            panelControlDeployment.MinimumSize = new System.Drawing.Size(711, 79);
            panelControlDeployment.Name = "panelControlDeployment";
            panelControlDeployment.Size = new System.Drawing.Size(711, 79);
            panelControlDeployment.TabIndex = 21;
            // 
            // groupControlDeployment
            // 
            groupControlDeployment.Controls.Add(simpleButtonChangeDeployment);
            groupControlDeployment.Controls.Add(textEditDeployPath);
            groupControlDeployment.Location = new System.Drawing.Point(3, 3);
            groupControlDeployment.MaximumSize = new System.Drawing.Size(497, 49);
            groupControlDeployment.MinimumSize = new System.Drawing.Size(497, 49);
            groupControlDeployment.Name = "groupControlDeployment";
            groupControlDeployment.Size = new System.Drawing.Size(497, 49);
            groupControlDeployment.TabIndex = 19;
            groupControlDeployment.Text = "Bereitstellungsverzeichnis der Setups";
            // 
            // simpleButtonChangeDeployment
            // 
            simpleButtonChangeDeployment.Location = new System.Drawing.Point(427, 22);
            simpleButtonChangeDeployment.Name = "simpleButtonChangeDeployment";
            simpleButtonChangeDeployment.Size = new System.Drawing.Size(61, 22);
            simpleButtonChangeDeployment.TabIndex = 19;
            simpleButtonChangeDeployment.Text = "Bearbeiten";
            simpleButtonChangeDeployment.Click += simpleButtonChangeDeployment_Click;
            // 
            // simpleButtonChangeInstallation
            // 
            simpleButtonChangeInstallation.Location = new System.Drawing.Point(427, 22);
            simpleButtonChangeInstallation.Name = "simpleButtonChangeInstallation";
            simpleButtonChangeInstallation.Size = new System.Drawing.Size(61, 22);
            simpleButtonChangeInstallation.TabIndex = 20;
            simpleButtonChangeInstallation.Text = "Bearbeiten";
            simpleButtonChangeInstallation.Click += simpleButtonChangeInstallation_Click;
            // 
            // MainUserControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            AutoScroll = true;
            Controls.Add(tableLayoutPanel1);
            Name = "MainUserControl";
            Size = new System.Drawing.Size(839, 605);
            Load += new System.EventHandler(this.MainUserControl_Load);
            ((System.ComponentModel.ISupportInitialize)(textEditDeployPath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureEditSdnServer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(textEditSdnServerPort.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(textEditSdnServerHost.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureEditWikiServer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureEditUpdateServer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureEditScheduler.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureEditLicense.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(textEditWikiPort.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(textEditWikiHost.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(textEditDownloadPath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(textEditSchedulerPort.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(textEditSchedulerName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(textEditLicenseName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(textEditInstallation.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(textEditMainInstallation.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(checkEditDeployActivated.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureEditInstallationDir.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureEditMainInstallation.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureEditDeploy.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)imageCollectionStatus).EndInit();
            ((System.ComponentModel.ISupportInitialize)popupMenu1).EndInit();
            tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)panelControlSdn).EndInit();
            panelControlSdn.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)groupControlSdn).EndInit();
            groupControlSdn.ResumeLayout(false);
            groupControlSdn.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)panelControlWiki).EndInit();
            panelControlWiki.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)groupControlWiki).EndInit();
            groupControlWiki.ResumeLayout(false);
            groupControlWiki.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)panelControlUpdate).EndInit();
            panelControlUpdate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)groupControlUpdate).EndInit();
            groupControlUpdate.ResumeLayout(false);
            groupControlUpdate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)panelControlLocalInstallation).EndInit();
            panelControlLocalInstallation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)groupControlLocalInstallation).EndInit();
            groupControlLocalInstallation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)panelControlScheduler).EndInit();
            panelControlScheduler.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)groupControlScheduler).EndInit();
            groupControlScheduler.ResumeLayout(false);
            groupControlScheduler.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)panelControlLicense).EndInit();
            panelControlLicense.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)groupControlLicense).EndInit();
            groupControlLicense.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)panelControlMainInstallation).EndInit();
            panelControlMainInstallation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)groupControlMainInstallation).EndInit();
            groupControlMainInstallation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)panelControlDeployment).EndInit();
            panelControlDeployment.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)groupControlDeployment).EndInit();
            groupControlDeployment.ResumeLayout(false);
            ResumeLayout(false);
        }
        private System.Windows.Forms.ToolStripMenuItem _updateServerAutoInstall;
        private System.Windows.Forms.ToolStripMenuItem _updateServerLocalInstall;
        private DevExpress.XtraEditors.PictureEdit pictureEditDeploy;
        private DevExpress.Utils.ImageCollection imageCollectionStatus;
        private DevExpress.XtraEditors.PictureEdit pictureEditInstallationDir;
        private DevExpress.XtraEditors.PictureEdit pictureEditMainInstallation;
        private DevExpress.XtraEditors.PictureEdit pictureEditLicense;
        private DevExpress.XtraEditors.PictureEdit pictureEditScheduler;
        private DevExpress.XtraEditors.PictureEdit pictureEditUpdateServer;
        private DevExpress.XtraBars.PopupMenu popupMenu1;
        private DevExpress.XtraEditors.TextEdit textEditDeployPath;
        private DevExpress.XtraEditors.TextEdit textEditInstallation;
        private DevExpress.XtraEditors.TextEdit textEditMainInstallation;
        private DevExpress.XtraEditors.SimpleButton simpleButtonLicenseInfo;
        private DevExpress.XtraEditors.TextEdit textEditLicenseName;
        private DevExpress.XtraEditors.TextEdit textEditSchedulerName;
        private DevExpress.XtraEditors.TextEdit textEditSchedulerPort;
        private DevExpress.XtraEditors.TextEdit textEditDownloadPath;
        private DevExpress.XtraEditors.LabelControl labelControlSchedulerInfo;
        private DevExpress.XtraEditors.CheckEdit checkEditDeployActivated;
        private DevExpress.XtraEditors.PictureEdit pictureEditWikiServer;
        private DevExpress.XtraEditors.TextEdit textEditWikiHost;
        private DevExpress.XtraEditors.TextEdit textEditWikiPort;
        private DevExpress.XtraEditors.PictureEdit pictureEditSdnServer;
        private DevExpress.XtraEditors.TextEdit textEditSdnServerHost;
        private DevExpress.XtraEditors.TextEdit textEditSdnServerPort;
        private System.ComponentModel.BackgroundWorker backgroundWorkerPrepareInstallation;
        private TableLayoutPanel tableLayoutPanel1;
        private DevExpress.XtraEditors.GroupControl groupControlDeployment;
        private DevExpress.XtraEditors.GroupControl groupControlMainInstallation;
        private DevExpress.XtraEditors.GroupControl groupControlLocalInstallation;
        private DevExpress.XtraEditors.GroupControl groupControlUpdate;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.GroupControl groupControlScheduler;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.GroupControl groupControlLicense;
        private DevExpress.XtraEditors.GroupControl groupControlWiki;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.GroupControl groupControlSdn;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.PanelControl panelControlMainInstallation;
        private DevExpress.XtraEditors.PanelControl panelControlLocalInstallation;
        private DevExpress.XtraEditors.PanelControl panelControlDeployment;
        private DevExpress.XtraEditors.PanelControl panelControlLicense;
        private DevExpress.XtraEditors.PanelControl panelControlScheduler;
        private DevExpress.XtraEditors.PanelControl panelControlWiki;
        private DevExpress.XtraEditors.PanelControl panelControlUpdate;
        private DevExpress.XtraEditors.PanelControl panelControlSdn;
        private DevExpress.XtraEditors.SimpleButton simpleButtonEditSdn;
        private DevExpress.XtraEditors.SimpleButton simpleButtonEditWiki;
        private DevExpress.XtraEditors.SimpleButton simpleButtonChangeMainInstallation;
        private DevExpress.XtraEditors.SimpleButton simpleButtonEditUpdate;
        private DevExpress.XtraEditors.SimpleButton simpleButtonChangeDeployment;
        private DevExpress.XtraEditors.SimpleButton simpleButtonChangeInstallation;

        #endregion
    }
}
