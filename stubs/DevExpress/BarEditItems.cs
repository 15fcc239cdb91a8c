// Stand-in for more DevExpress bar items (DevExpress.XtraBars): the sub menu (BarSubItem), the
// check button (BarCheckItem), the item with an editor (BarEditItem, here a text box that takes
// values within the editor's range and mask), ItemCancelEventArgs and BarAndDockingController.
// They join the ToolStrip-based bars of Bars.cs.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public partial class ItemCancelEventArgs : CancelEventArgs
    {
        public ItemCancelEventArgs(BarItem item) { Item = item; }
        public BarItem Item { get; }
    }

    public delegate void ItemCancelEventHandler(object sender, ItemCancelEventArgs e);

    public abstract partial class BarItem
    {
        /// <summary>The item as an entry of a drop-down menu.</summary>
        internal virtual ToolStripItem MenueAnzeige()
        {
            var item = new ToolStripMenuItem { Name = Name, Tag = this };
            item.Click += (s, e) => PerformClick();
            Registriere(item);
            return item;
        }

        /// <summary>Lets the item follow the item's state from now on.</summary>
        internal void Registriere(ToolStripItem item)
        {
            _anzeigen.Add(item);
            Aktualisieren();
        }
    }

    /// <summary>A drop-down menu of items.</summary>
    public partial class BarSubItem : BarItem
    {
        public LinksInfo LinksPersistInfo { get; } = new LinksInfo();

        protected internal override ToolStripItem CreateToolStripItem()
        {
            var button = new ToolStripDropDownButton();
            FillMenu(button.DropDownItems);
            return button;
        }

        internal override ToolStripItem MenueAnzeige()
        {
            var item = new ToolStripMenuItem { Name = Name, Tag = this };
            FillMenu(item.DropDownItems);
            Registriere(item);
            return item;
        }

        private void FillMenu(ToolStripItemCollection items)
        {
            foreach (var link in LinksPersistInfo)
            {
                if (link.BeginGroup && items.Count > 0)
                    items.Add(new ToolStripSeparator());
                link.Item.Manager = Manager;
                items.Add(link.Item.MenueAnzeige());
            }
        }

        protected override void OnClick() { }
    }

    /// <summary>A button that stays pressed; a click toggles Checked and raises ItemClick.</summary>
    public partial class BarCheckItem : BarItem
    {
        private bool _checked;

        public bool Checked
        {
            get { return _checked; }
            set
            {
                if (_checked == value) return;
                _checked = value;
                Aktualisieren();
                CheckedChanged?.Invoke(this, new ItemClickEventArgs(this, null));
            }
        }

        public event ItemClickEventHandler CheckedChanged;

        protected override void OnClick()
        {
            Checked = !Checked;
            base.OnClick();
        }

        protected override void UpdateToolStripItem(ToolStripItem item)
        {
            base.UpdateToolStripItem(item);
            var button = item as ToolStripButton;
            if (button != null) button.Checked = Checked;
            var menu = item as ToolStripMenuItem;
            if (menu != null) menu.Checked = Checked;
        }
    }

    /// <summary>An item with an editor (e.g. a spin edit for the year).</summary>
    public partial class BarEditItem : BarItem
    {
        private object _editValue;

        public RepositoryItem Edit { get; set; }
        public int EditWidth { get; set; } = 60;

        public object EditValue
        {
            get { return _editValue; }
            set
            {
                _editValue = value;
                Aktualisieren();
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler EditValueChanged;

        /// <summary>Raised before the editor takes input; Cancel keeps it closed.</summary>
        public event ItemCancelEventHandler ShowingEditor;

        /// <summary>
        /// Every repository item gets a plain text box here, so a spin edit shows no spin buttons;
        /// DevExpress shows the editor that the repository item describes.
        /// </summary>
        protected internal override ToolStripItem CreateToolStripItem()
        {
            var panel = new FlowLayoutPanel { AutoSize = true, WrapContents = false, BackColor = SystemColors.Control, Margin = Padding.Empty };
            var label = new Label { Name = "caption", AutoSize = true, Margin = new Padding(3, 5, 3, 0) };
            var box = new TextBox { Name = "editor", Width = EditWidth };
            box.Enter += (s, e) =>
            {
                var args = new ItemCancelEventArgs(this);
                ShowingEditor?.Invoke(this, args);
                // A cancelled ShowingEditor only makes the box read-only, so it still takes focus;
                // in DevExpress the cancel keeps the editor from being activated at all.
                box.ReadOnly = args.Cancel;
            };
            box.Validating += (s, e) =>
            {
                if (!box.ReadOnly && !TakeText(box.Text))
                    box.Text = Convert.ToString(EditValue);
            };
            panel.Controls.Add(label);
            panel.Controls.Add(box);
            return new ToolStripControlHost(panel);
        }

        internal override ToolStripItem MenueAnzeige()
        {
            return base.Anzeige();
        }

        /// <summary>Takes a typed text as value when it fits the editor; false otherwise.</summary>
        public bool TakeText(string text)
        {
            var spin = Edit as RepositoryItemSpinEdit;
            if (spin != null)
            {
                decimal d;
                if (!spin.Mask.IsMatch(text) || !decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out d))
                    return false;
                if ((spin.MinValue != 0 || spin.MaxValue != 0) && (d < spin.MinValue || d > spin.MaxValue))
                    return false;
                EditValue = spin.IsFloatValue ? (object)d : (int)d;
                return true;
            }
            var textEdit = Edit as RepositoryItemTextEdit;
            if (textEdit != null && !textEdit.Mask.IsMatch(text))
                return false;
            EditValue = text;
            return true;
        }

        protected override void UpdateToolStripItem(ToolStripItem item)
        {
            var host = item as ToolStripControlHost;
            if (host == null)
            {
                base.UpdateToolStripItem(item);
                return;
            }
            host.Enabled = Enabled;
            host.Visible = Visibility != BarItemVisibility.Never;
            host.ToolTipText = SuperTip?.ToString() ?? "";
            host.Control.Controls["caption"].Text = Caption;
            var box = (TextBox)host.Control.Controls["editor"];
            box.Width = EditWidth;
            box.Text = Convert.ToString(EditValue);
        }
    }

    public partial class BarAndDockingController : Component, ISupportInitialize
    {
        /// <summary>
        /// This stub keeps no look-and-feel or bar appearance settings, unlike the DevExpress
        /// BarAndDockingController, which holds them for the managers that use it.
        /// </summary>
        public BarAndDockingController() { }
        public BarAndDockingController(IContainer container) { container?.Add(this); }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public partial class BarManager
    {
        public BarAndDockingController Controller { get; set; }
    }
}
