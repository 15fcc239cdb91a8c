// Stand-in for the DevExpress bars (DevExpress.XtraBars: BarManager, Bar, BarItem and its button
// and static kinds, LinkPersistInfo, BarDockControl, PopupMenu, item click events), built on
// ToolStrip: each bar becomes a ToolStrip in the manager's dock control of its side; each item a
// ToolStripItem that follows the item's caption, enabled state, visibility, image and colour.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars
{
    public enum BarDockStyle
    {
        None,
        Left,
        Top,
        Right,
        Bottom,
        Standalone
    }

    public enum BarItemVisibility
    {
        Always,
        Never,
        OnlyInCustomizing,
        OnlyInRuntime
    }

    public enum BarItemPaintStyle
    {
        Standard,
        Caption,
        CaptionInMenu,
        CaptionGlyph
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public partial class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item, object link)
        {
            Item = item;
            Link = link;
        }

        public BarItem Item { get; private set; }
        public object Link { get; private set; }
    }

    public partial class BarItemImageOptions
    {
        private int _imageIndex = -1;
        private Image _image;
        internal event EventHandler Changed;

        public int ImageIndex { get { return _imageIndex; } set { _imageIndex = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public Image Image { get { return _image; } set { _image = value; Changed?.Invoke(this, EventArgs.Empty); } }
    }

    public abstract partial class BarItem : Component
    {
        private string _caption = "";
        private bool _enabled = true;
        private BarItemVisibility _visibility = BarItemVisibility.Always;
        private SuperToolTip _superTip;
        private readonly List<ToolStripItem> _anzeigen = new List<ToolStripItem>();

        protected BarItem()
        {
            ImageOptions.Changed += (s, e) => Aktualisieren();
            Appearance.Changed += (s, e) => Aktualisieren();
        }

        public BarManager Manager { get; internal set; }
        public string Name { get; set; }
        public int Id { get; set; }
        public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public BarItemPaintStyle PaintStyle { get; set; }

        public string Caption { get { return _caption; } set { _caption = value ?? ""; Aktualisieren(); } }
        public bool Enabled { get { return _enabled; } set { _enabled = value; Aktualisieren(); } }
        public BarItemVisibility Visibility { get { return _visibility; } set { _visibility = value; Aktualisieren(); } }
        public SuperToolTip SuperTip { get { return _superTip; } set { _superTip = value; Aktualisieren(); } }

        public event ItemClickEventHandler ItemClick;

        /// <summary>Löst ItemClick aus, wie ein Klick auf das Element; nicht bei gesperrtem oder verstecktem Element.</summary>
        public void PerformClick()
        {
            if (Enabled && Visibility != BarItemVisibility.Never)
            {
                OnClick();
            }
        }

        protected virtual void OnClick()
        {
            ItemClick?.Invoke(this, new ItemClickEventArgs(this, null));
            Manager?.RaiseItemClick(this);
        }

        /// <summary>Das ToolStrip-Element, das dieses Element in einer Leiste zeigt.</summary>
        protected internal virtual ToolStripItem CreateToolStripItem()
        {
            return new ToolStripButton();
        }

        internal ToolStripItem Anzeige()
        {
            var item = CreateToolStripItem();
            item.Name = Name;
            item.Tag = this;
            item.Click += (s, e) => PerformClick();
            _anzeigen.Add(item);
            Aktualisieren();
            return item;
        }

        /// <summary>Überträgt den Zustand auf die angezeigten ToolStrip-Elemente.</summary>
        protected void Aktualisieren()
        {
            foreach (var item in _anzeigen)
            {
                UpdateToolStripItem(item);
            }
        }

        protected virtual void UpdateToolStripItem(ToolStripItem item)
        {
            item.Text = Caption;
            item.Enabled = Enabled;
            // Only Never hides the item here, so OnlyInCustomizing items also show at run time;
            // DevExpress shows those only while the bars are being customized.
            item.Visible = Visibility != BarItemVisibility.Never;
            item.ToolTipText = SuperTip?.ToString() ?? "";
            // Appearance.ForeColor and PaintStyle are not read here, so text keeps the default
            // colour and layout; in DevExpress, ForeColor tints the caption and PaintStyle decides
            // between caption and glyph.
            item.BackColor = Appearance.Options.UseBackColor && !Appearance.BackColor.IsEmpty && Appearance.BackColor != Color.Transparent
                ? Appearance.BackColor : SystemColors.Control;
            var bild = ImageOptions.Image;
            if (bild == null && ImageOptions.ImageIndex >= 0)
            {
                bild = (Manager?.Images as ImageCollection)?.Images[ImageOptions.ImageIndex];
            }
            item.Image = bild;
        }
    }

    public partial class BarButtonItem : BarItem
    {
    }

    public partial class BarLargeButtonItem : BarButtonItem
    {
        protected internal override ToolStripItem CreateToolStripItem()
        {
            return new ToolStripButton { DisplayStyle = ToolStripItemDisplayStyle.ImageAndText, TextImageRelation = TextImageRelation.ImageAboveText };
        }
    }

    public partial class BarStaticItem : BarItem
    {
        protected internal override ToolStripItem CreateToolStripItem()
        {
            return new ToolStripLabel { Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold) };
        }
    }

    public partial class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item)
            : this(item, false)
        {
        }

        public LinkPersistInfo(BarItem item, bool beginGroup)
        {
            Item = item;
            BeginGroup = beginGroup;
        }

        public BarItem Item { get; private set; }
        public bool BeginGroup { get; set; }
    }

    public partial class LinksInfo : List<LinkPersistInfo>
    {
        public new void AddRange(IEnumerable<LinkPersistInfo> links)
        {
            base.AddRange(links);
        }
    }

    public partial class BarOptions
    {
        /// <summary>
        /// Of these options only MultiLine has an effect in this stub; DevExpress uses the others
        /// for dragging, closing and customizing the bar.
        /// </summary>
        public bool AllowQuickCustomization { get; set; } = true;
        public bool DisableClose { get; set; }
        public bool DisableCustomization { get; set; }
        public bool DrawDragBorder { get; set; } = true;
        public bool MultiLine { get; set; }
        public bool UseWholeRow { get; set; }
    }

    public partial class Bar
    {
        private bool _visible = true;

        public string BarName { get; set; }
        public string Text { get; set; }
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; } = BarDockStyle.Top;
        public LinksInfo LinksPersistInfo { get; } = new LinksInfo();
        public BarOptions OptionsBar { get; } = new BarOptions();
        public BarManager Manager { get; internal set; }

        /// <summary>Die angezeigte Leiste (nach dem Aufbau durch den BarManager).</summary>
        public ToolStrip ToolStrip { get; internal set; }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                _visible = value;
                if (ToolStrip != null) ToolStrip.Visible = value;
            }
        }

        /// <summary>
        /// The bar becomes a fixed ToolStrip with a hidden grip that cannot be dragged, floated or
        /// customized, unlike a DevExpress bar.
        /// </summary>
        internal ToolStrip Aufbauen()
        {
            var strip = new ToolStrip
            {
                Name = BarName,
                Text = Text,
                GripStyle = ToolStripGripStyle.Hidden,
                Dock = System.Windows.Forms.DockStyle.Top,
                ImageScalingSize = new Size(16, 16),
                LayoutStyle = OptionsBar.MultiLine ? ToolStripLayoutStyle.Flow : ToolStripLayoutStyle.HorizontalStackWithOverflow,
                Visible = _visible
            };
            bool erstes = true;
            foreach (var link in LinksPersistInfo)
            {
                if (link.BeginGroup && !erstes) strip.Items.Add(new ToolStripSeparator());
                strip.Items.Add(link.Item.Anzeige());
                erstes = false;
            }
            ToolStrip = strip;
            return strip;
        }
    }

    public partial class Bars : List<Bar>
    {
        public new void AddRange(IEnumerable<Bar> bars)
        {
            base.AddRange(bars);
        }
    }

    public partial class BarItems : List<BarItem>
    {
        public new void AddRange(IEnumerable<BarItem> items)
        {
            base.AddRange(items);
        }
    }

    public partial class BarDockControls : List<BarDockControl>
    {
    }

    public partial class BarDockControl : Panel
    {
        public BarDockControl()
        {
            Size = new Size(0, 0);
        }

        public BarManager Manager { get; set; }

        internal void Aufnehmen(ToolStrip strip)
        {
            Controls.Add(strip);
            strip.SizeChanged += (s, e) => Anpassen();
            strip.VisibleChanged += (s, e) => Anpassen();
            Anpassen();
        }

        private void Anpassen()
        {
            var strips = Controls.OfType<ToolStrip>().Where(t => t.Visible).ToList();
            if (Dock == DockStyle.Top || Dock == DockStyle.Bottom)
            {
                Height = strips.Sum(t => t.Height);
            }
            else
            {
                Width = strips.Sum(t => t.Width);
            }
        }
    }

    public partial class BarManager : Component, ISupportInitialize
    {
        private bool _aufgebaut;

        public BarManager()
        {
        }

        public BarManager(IContainer container)
        {
            container?.Add(this);
        }

        /// <summary>
        /// These flags are only stored; no customization window or toolbar popup exists in this
        /// stub, unlike DevExpress.
        /// </summary>
        public bool AllowCustomization { get; set; } = true;
        public bool AllowQuickCustomization { get; set; } = true;
        public bool AllowShowToolbarsPopup { get; set; } = true;
        public Bars Bars { get; } = new Bars();
        public BarDockControls DockControls { get; } = new BarDockControls();
        public BarItems Items { get; } = new BarItems();
        public Control Form { get; set; }
        public object Images { get; set; }
        public int MaxItemId { get; set; }

        /// <summary>Wird bei jedem Klick auf ein Element des Managers ausgelöst.</summary>
        public event ItemClickEventHandler ItemClick;

        internal void RaiseItemClick(BarItem item)
        {
            ItemClick?.Invoke(this, new ItemClickEventArgs(item, null));
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            Aufbauen();
        }

        /// <summary>Baut die Leisten als ToolStrips in die Dock-Controls des Formulars.</summary>
        private void Aufbauen()
        {
            if (_aufgebaut || Form == null) return;
            _aufgebaut = true;
            foreach (var item in Items) item.Manager = this;
            foreach (var bar in Bars.OrderBy(b => b.DockRow).ThenBy(b => b.DockCol))
            {
                bar.Manager = this;
                foreach (var link in bar.LinksPersistInfo) link.Item.Manager = this;
                // None and Standalone both end up at the top here; in DevExpress, None floats the
                // bar and Standalone puts it in a standalone dock control.
                var seite = bar.DockStyle == BarDockStyle.Bottom ? DockStyle.Bottom
                    : bar.DockStyle == BarDockStyle.Left ? DockStyle.Left
                    : bar.DockStyle == BarDockStyle.Right ? DockStyle.Right : DockStyle.Top;
                var strip = bar.Aufbauen();
                var dock = DockControls.FirstOrDefault(d => d.Dock == seite);
                if (dock != null)
                {
                    dock.Aufnehmen(strip);
                }
                else
                {
                    strip.Dock = seite;
                    Form.Controls.Add(strip);
                }
            }
        }
    }

    public partial class PopupMenu : Component, ISupportInitialize
    {
        /// <summary>
        /// This stub holds no item links and cannot be shown, unlike the DevExpress PopupMenu,
        /// which has links and ShowPopup.
        /// </summary>
        public PopupMenu()
        {
        }

        public PopupMenu(IContainer container)
        {
            container?.Add(this);
        }

        public string Name { get; set; }
        public BarManager Manager { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
