/*
 * Shows two radio-style check edits, one for a stationary and one for a mobile client, and keeps
 * the chosen kind in Mode. The constructor sets Mode to Stationary and hides the third panel. Both
 * visible check edits share one CheckedChanged handler, which sets the other box to the opposite
 * value and then recomputes Mode from checkEditStation. Moving the mouse off the control
 * recomputes Mode the same way. Callers read Mode once the user has chosen.
 */
using Dorrinex.EnterpriseManager.Framework;
using DevExpress.XtraEditors;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Dorrinex.EnterpriseManager.Plugins.AutoInstallation
{
    /// <summary>
    /// Wizard page for choosing a stationary or mobile client; Mode holds the result.
    /// </summary>
    public class ChooseTypeUserControl : XtraUserControl
    {
        /// <summary>
        /// Released in Dispose when not null; InitializeComponent never assigns it.
        /// </summary>
        private IContainer components;

        private TableLayoutPanel tableLayoutPanelTypes;

        private PanelControl panelControl3;

        private LabelControl labelControl5;

        /// <summary>
        /// Sits in the hidden panelControl3 and has no CheckedChanged handler, so Mode never
        /// depends on it.
        /// </summary>
        private CheckEdit checkEditOther;

        private PanelControl panelControlMobile;

        private LabelControl labelControl2;

        private CheckEdit checkEditMobile;

        private PanelControl panelControlStation;

        private LabelControl labelControl3;

        private CheckEdit checkEditStation;

        /// <summary>
        /// Set only inside this control: Stationary when checkEditStation is checked, otherwise
        /// Mobile.
        /// </summary>
        public InstallationManager.InstallationMode Mode { get; private set; }

        public ChooseTypeUserControl()
        {
            InitializeComponent();
            // Matches checkEditStation starting checked in the designer.
            Mode = InstallationManager.InstallationMode.Stationary;
            // Hides the third option and collapses its row (index 2) so that only two choices
            // show.
            panelControl3.Visible = false;
            // Rows 0 and 1 keep their absolute heights of 89 and 105, so the two visible panels
            // keep their designer sizes.
            tableLayoutPanelTypes.RowStyles[2].Height = 0f;
        }

        private void ChooseTypeUserControl_MouseLeave(object sender, EventArgs e)
        {
            // Any state other than the station box being checked counts as Mobile.
            Mode = checkEditStation.Checked ? InstallationManager.InstallationMode.Stationary : InstallationManager.InstallationMode.Mobile;
        }

        /// <summary>
        /// Shared by both check edits; keeps exactly one of them checked.
        /// </summary>
        private void checkEditStation_CheckedChanged(object sender, EventArgs e)
        {
            CheckEdit btn = sender as CheckEdit;
            if (btn != null)
            {
                if (btn.Equals(checkEditStation))
                {
                    // Setting the other box re-enters this handler for it, which gives this box
                    // the value it already has.
                    checkEditMobile.Checked = !checkEditStation.Checked;
                }
                else if (btn.Equals(checkEditMobile))
                {
                    // Example: checking Mobile sets Station to false; the nested call for Station
                    // then sets Mobile to true, which it already is, and Mode ends as Mobile.
                    checkEditStation.Checked = !checkEditMobile.Checked;
                }
            }

            // Runs even when sender is not a CheckEdit.
            Mode = checkEditStation.Checked ? InstallationManager.InstallationMode.Stationary : InstallationManager.InstallationMode.Mobile;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChooseTypeUserControl));
            tableLayoutPanelTypes = new System.Windows.Forms.TableLayoutPanel();
            panelControl3 = new DevExpress.XtraEditors.PanelControl();
            labelControl5 = new DevExpress.XtraEditors.LabelControl();
            checkEditOther = new DevExpress.XtraEditors.CheckEdit();
            panelControlMobile = new DevExpress.XtraEditors.PanelControl();
            labelControl2 = new DevExpress.XtraEditors.LabelControl();
            checkEditMobile = new DevExpress.XtraEditors.CheckEdit();
            panelControlStation = new DevExpress.XtraEditors.PanelControl();
            labelControl3 = new DevExpress.XtraEditors.LabelControl();
            checkEditStation = new DevExpress.XtraEditors.CheckEdit();
            tableLayoutPanelTypes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)panelControl3).BeginInit();
            panelControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)checkEditOther.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)panelControlMobile).BeginInit();
            panelControlMobile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)checkEditMobile.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)panelControlStation).BeginInit();
            panelControlStation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)checkEditStation.Properties).BeginInit();
            SuspendLayout();
            // 
            // tableLayoutPanelTypes
            // 
            tableLayoutPanelTypes.AutoScroll = true;
            tableLayoutPanelTypes.ColumnCount = 1;
            tableLayoutPanelTypes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanelTypes.Controls.Add(panelControl3, 0, 2);
            tableLayoutPanelTypes.Controls.Add(panelControlMobile, 0, 1);
            tableLayoutPanelTypes.Controls.Add(panelControlStation, 0, 0);
            tableLayoutPanelTypes.Location = new System.Drawing.Point(3, 3);
            tableLayoutPanelTypes.MinimumSize = new System.Drawing.Size(836, 297);
            tableLayoutPanelTypes.Name = "tableLayoutPanelTypes";
            tableLayoutPanelTypes.RowCount = 3;
            tableLayoutPanelTypes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 89F));
            tableLayoutPanelTypes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 105F));
            tableLayoutPanelTypes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            tableLayoutPanelTypes.Size = new System.Drawing.Size(836, 297);
            tableLayoutPanelTypes.TabIndex = 5;
            // 
            // panelControl3
            // 
            panelControl3.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            panelControl3.Controls.Add(labelControl5);
            panelControl3.Controls.Add(checkEditOther);
            panelControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            panelControl3.Location = new System.Drawing.Point(3, 197);
            panelControl3.Name = "panelControl3";
            panelControl3.Size = new System.Drawing.Size(830, 97);
            panelControl3.TabIndex = 2;
            // 
            // labelControl5
            // 
            labelControl5.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            labelControl5.Appearance.Options.UseTextOptions = true;
            labelControl5.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            labelControl5.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            labelControl5.Location = new System.Drawing.Point(19, 27);
            labelControl5.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            labelControl5.Name = "labelControl5";
            labelControl5.Size = new System.Drawing.Size(806, 52);
            labelControl5.TabIndex = 12;
            labelControl5.Text = resources.GetString("labelControl5.Text");
            // 
            // checkEditOther
            // 
            checkEditOther.Location = new System.Drawing.Point(6, 5);
            checkEditOther.Name = "checkEditOther";
            checkEditOther.Properties.Caption = "checkEdit5";
            checkEditOther.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            checkEditOther.Properties.RadioGroupIndex = 1;
            checkEditOther.Size = new System.Drawing.Size(484, 19);
            checkEditOther.TabIndex = 11;
            checkEditOther.TabStop = false;
            // 
            // panelControlMobile
            // 
            panelControlMobile.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            panelControlMobile.Controls.Add(labelControl2);
            panelControlMobile.Controls.Add(checkEditMobile);
            panelControlMobile.Dock = System.Windows.Forms.DockStyle.Fill;
            panelControlMobile.Location = new System.Drawing.Point(3, 92);
            panelControlMobile.Name = "panelControlMobile";
            panelControlMobile.Size = new System.Drawing.Size(830, 99);
            panelControlMobile.TabIndex = 1;
            // 
            // labelControl2
            // 
            labelControl2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            labelControl2.Appearance.Options.UseTextOptions = true;
            labelControl2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            labelControl2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            labelControl2.Location = new System.Drawing.Point(19, 25);
            labelControl2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            labelControl2.Name = "labelControl2";
            labelControl2.Size = new System.Drawing.Size(808, 64);
            labelControl2.TabIndex = 10;
            labelControl2.Text = resources.GetString("labelControl2.Text");
            // 
            // checkEditMobile
            // 
            checkEditMobile.Location = new System.Drawing.Point(5, 4);
            checkEditMobile.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            checkEditMobile.Name = "checkEditMobile";
            checkEditMobile.Properties.Caption = "Mobilen Client einrichten";
            checkEditMobile.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            checkEditMobile.Size = new System.Drawing.Size(484, 19);
            checkEditMobile.TabIndex = 9;
            checkEditMobile.TabStop = false;
            checkEditMobile.CheckedChanged += checkEditStation_CheckedChanged;
            // 
            // panelControlStation
            // 
            panelControlStation.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            panelControlStation.Controls.Add(labelControl3);
            panelControlStation.Controls.Add(checkEditStation);
            panelControlStation.Dock = System.Windows.Forms.DockStyle.Fill;
            panelControlStation.Location = new System.Drawing.Point(3, 3);
            panelControlStation.Name = "panelControlStation";
            panelControlStation.Size = new System.Drawing.Size(830, 83);
            panelControlStation.TabIndex = 0;
            // 
            // labelControl3
            // 
            labelControl3.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            labelControl3.Appearance.Options.UseTextOptions = true;
            labelControl3.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            labelControl3.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            labelControl3.Location = new System.Drawing.Point(19, 25);
            labelControl3.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            labelControl3.Name = "labelControl3";
            labelControl3.Size = new System.Drawing.Size(808, 51);
            labelControl3.TabIndex = 9;
            labelControl3.Text = resources.GetString("labelControl3.Text");
            // 
            // checkEditStation
            // 
            checkEditStation.EditValue = true;
            checkEditStation.Location = new System.Drawing.Point(5, 4);
            checkEditStation.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            checkEditStation.Name = "checkEditStation";
            checkEditStation.Properties.Caption = "Stationären Netzwerk-Client einrichten";
            checkEditStation.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            checkEditStation.Size = new System.Drawing.Size(485, 19);
            checkEditStation.TabIndex = 8;
            checkEditStation.CheckedChanged += checkEditStation_CheckedChanged;
            // 
            // ChooseTypeUserControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            AutoScroll = true;
            Controls.Add(tableLayoutPanelTypes);
            Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            Name = "ChooseTypeUserControl";
            Size = new System.Drawing.Size(852, 338);
            MouseLeave += ChooseTypeUserControl_MouseLeave;
            tableLayoutPanelTypes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)panelControl3).EndInit();
            panelControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)checkEditOther.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)panelControlMobile).EndInit();
            panelControlMobile.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)checkEditMobile.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)panelControlStation).EndInit();
            panelControlStation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)checkEditStation.Properties).EndInit();
            ResumeLayout(false);
        }


        #endregion Component Designer generated code
    }
}
