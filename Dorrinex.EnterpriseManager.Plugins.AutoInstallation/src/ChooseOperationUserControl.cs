/*
 * Shows three radio-style boxes, for new setup, repair and reset, stacked one per row in a
 * single-column table, and keeps the public Type in step with whichever is checked. The
 * constructor builds the controls, then calls the sync handler once; after that the handler reruns
 * on pointer leave and on each box's check change.
 */
namespace Dorrinex.EnterpriseManager.Plugins.AutoInstallation
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    
    using DevExpress.XtraEditors;

    public class ChooseOperationUserControl : XtraUserControl
    {
        private IContainer components;
        private CheckEdit checkEditNew;
        private CheckEdit checkEditReset;
        private CheckEdit checkEditRepair;
        private LabelControl labelControl1;
        private LabelControl labelControl2;
        private LabelControl labelControl3;
        private PanelControl panelControl3;
        private PanelControl panelControlRepair;
        private PanelControl panelControlNew;
        private TableLayoutPanel tableLayoutPanelTypes;

        public ChooseOperationUserControl()
        {
            InitializeComponent();
            // The new-setup box is checked before any handler is attached, so without this call
            // Type would hold its default value until the first event.
            ChooseOperationUserControl_MouseLeave(this, EventArgs.Empty);
        }

        /// <summary>
        /// Set by the handler below, from the check boxes as they are now.
        /// </summary>
        public InstallationManager.Operation Type { get; set; }

        /// <summary>
        /// Runs when the pointer leaves this control and whenever one of the three boxes changes,
        /// by mouse or keyboard. If none is checked, Type is left unchanged; if several are, the
        /// last of them below wins.
        /// </summary>
        private void ChooseOperationUserControl_MouseLeave(object sender, EventArgs e)
        {
            if (checkEditNew.Checked)
            {
                Type = InstallationManager.Operation.NewSetup;
            }
            if (checkEditRepair.Checked)
            {
                Type = InstallationManager.Operation.Repair;
            }
            if (checkEditReset.Checked)
            {
                Type = InstallationManager.Operation.Reset;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// All three boxes share radio group 1, so checking one clears the others.
        /// </summary>
        private void InitializeComponent()
        {
            tableLayoutPanelTypes = new TableLayoutPanel();
            panelControl3 = new PanelControl();
            checkEditReset = new CheckEdit();
            labelControl1 = new LabelControl();
            panelControlRepair = new PanelControl();
            checkEditRepair = new CheckEdit();
            labelControl2 = new LabelControl();
            panelControlNew = new PanelControl();
            checkEditNew = new CheckEdit();
            labelControl3 = new LabelControl();
            tableLayoutPanelTypes.SuspendLayout();
            panelControl3.BeginInit();
            panelControl3.SuspendLayout();
            checkEditReset.Properties.BeginInit();
            panelControlRepair.BeginInit();
            panelControlRepair.SuspendLayout();
            checkEditRepair.Properties.BeginInit();
            panelControlNew.BeginInit();
            panelControlNew.SuspendLayout();
            checkEditNew.Properties.BeginInit();
            SuspendLayout();
            tableLayoutPanelTypes.AutoScroll = true;
            tableLayoutPanelTypes.ColumnCount = 1;
            tableLayoutPanelTypes.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanelTypes.Controls.Add(panelControl3, 0, 2);
            tableLayoutPanelTypes.Controls.Add(panelControlRepair, 0, 1);
            tableLayoutPanelTypes.Controls.Add(panelControlNew, 0, 0);
            tableLayoutPanelTypes.Location = new System.Drawing.Point(3, 3);
            tableLayoutPanelTypes.MinimumSize = new System.Drawing.Size(836, 297);
            tableLayoutPanelTypes.Name = "tableLayoutPanelTypes";
            tableLayoutPanelTypes.RowCount = 3;
            tableLayoutPanelTypes.RowStyles.Add(new RowStyle(SizeType.Absolute, 89F));
            tableLayoutPanelTypes.RowStyles.Add(new RowStyle(SizeType.Absolute, 105F));
            tableLayoutPanelTypes.RowStyles.Add(new RowStyle(SizeType.Absolute, 12F));
            tableLayoutPanelTypes.Size = new System.Drawing.Size(836, 297);
            tableLayoutPanelTypes.TabIndex = 6;
            panelControl3.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            panelControl3.Controls.Add(checkEditReset);
            panelControl3.Controls.Add(labelControl1);
            panelControl3.Dock = DockStyle.Fill;
            panelControl3.Location = new System.Drawing.Point(3, 197);
            panelControl3.Name = "panelControl3";
            panelControl3.Size = new System.Drawing.Size(830, 97);
            panelControl3.TabIndex = 2;
            checkEditReset.Location = new System.Drawing.Point(3, 4);
            checkEditReset.Margin = new Padding(3, 2, 3, 2);
            checkEditReset.Name = "checkEditReset";
            checkEditReset.Properties.Caption = "Zurücksetzen";
            checkEditReset.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            checkEditReset.Properties.RadioGroupIndex = 1;
            checkEditReset.Size = new System.Drawing.Size(573, 19);
            checkEditReset.TabIndex = 13;
            checkEditReset.TabStop = false;
            labelControl1.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
            labelControl1.Appearance.Options.UseTextOptions = true;
            labelControl1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            labelControl1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            labelControl1.Location = new System.Drawing.Point(19, 27);
            labelControl1.Margin = new Padding(3, 2, 3, 2);
            labelControl1.Name = "labelControl1";
            labelControl1.Size = new System.Drawing.Size(806, 52);
            labelControl1.TabIndex = 12;
            labelControl1.Text = "Text";
            panelControlRepair.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            panelControlRepair.Controls.Add(checkEditRepair);
            panelControlRepair.Controls.Add(labelControl2);
            panelControlRepair.Dock = DockStyle.Fill;
            panelControlRepair.Location = new System.Drawing.Point(3, 92);
            panelControlRepair.Name = "panelControlRepair";
            panelControlRepair.Size = new System.Drawing.Size(830, 99);
            panelControlRepair.TabIndex = 1;
            checkEditRepair.Location = new System.Drawing.Point(3, 2);
            checkEditRepair.Margin = new Padding(3, 2, 3, 2);
            checkEditRepair.Name = "checkEditRepair";
            checkEditRepair.Properties.Caption = "Reparieren";
            checkEditRepair.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            checkEditRepair.Properties.RadioGroupIndex = 1;
            checkEditRepair.Size = new System.Drawing.Size(573, 19);
            checkEditRepair.TabIndex = 11;
            checkEditRepair.TabStop = false;
            labelControl2.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
            labelControl2.Appearance.Options.UseTextOptions = true;
            labelControl2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            labelControl2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            labelControl2.Location = new System.Drawing.Point(19, 25);
            labelControl2.Margin = new Padding(3, 2, 3, 2);
            labelControl2.Name = "labelControl2";
            labelControl2.Size = new System.Drawing.Size(808, 64);
            labelControl2.TabIndex = 10;
            labelControl2.Text = "Text";
            panelControlNew.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            panelControlNew.Controls.Add(checkEditNew);
            panelControlNew.Controls.Add(labelControl3);
            panelControlNew.Dock = DockStyle.Fill;
            panelControlNew.Location = new System.Drawing.Point(3, 3);
            panelControlNew.Name = "panelControlNew";
            panelControlNew.Size = new System.Drawing.Size(830, 83);
            panelControlNew.TabIndex = 0;
            checkEditNew.EditValue = true;
            checkEditNew.Location = new System.Drawing.Point(3, 2);
            checkEditNew.Margin = new Padding(3, 2, 3, 2);
            checkEditNew.Name = "checkEditNew";
            checkEditNew.Properties.Caption = "Neu einrichten";
            checkEditNew.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            checkEditNew.Properties.RadioGroupIndex = 1;
            checkEditNew.Size = new System.Drawing.Size(573, 19);
            checkEditNew.TabIndex = 10;
            labelControl3.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
            labelControl3.Appearance.Options.UseTextOptions = true;
            labelControl3.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            labelControl3.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            labelControl3.Location = new System.Drawing.Point(19, 25);
            labelControl3.Margin = new Padding(3, 2, 3, 2);
            labelControl3.Name = "labelControl3";
            labelControl3.Size = new System.Drawing.Size(808, 51);
            labelControl3.TabIndex = 9;
            labelControl3.Text = "Text";
            base.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            base.AutoScaleMode = AutoScaleMode.Font;
            AutoScroll = true;
            base.Controls.Add(tableLayoutPanelTypes);
            base.Margin = new Padding(3, 2, 3, 2);
            base.Name = "ChooseOperationUserControl";
            base.Size = new System.Drawing.Size(847, 315);
            MouseLeave += new EventHandler(ChooseOperationUserControl_MouseLeave);
            checkEditNew.CheckedChanged += new EventHandler(ChooseOperationUserControl_MouseLeave);
            checkEditRepair.CheckedChanged += new EventHandler(ChooseOperationUserControl_MouseLeave);
            checkEditReset.CheckedChanged += new EventHandler(ChooseOperationUserControl_MouseLeave);
            tableLayoutPanelTypes.ResumeLayout(false);
            panelControl3.EndInit();
            panelControl3.ResumeLayout(false);
            checkEditReset.Properties.EndInit();
            panelControlRepair.EndInit();
            panelControlRepair.ResumeLayout(false);
            checkEditRepair.Properties.EndInit();
            panelControlNew.EndInit();
            panelControlNew.ResumeLayout(false);
            checkEditNew.Properties.EndInit();
            ResumeLayout(false);
        }
    }
}
