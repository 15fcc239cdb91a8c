// Stand-in for the DevExpress panels (DevExpress.XtraEditors.PanelControl, GroupControl,
// XtraScrollableControl), built on Panel and GroupBox. Like the real ones, the panel and the group
// scale their size limits with their size (Mono's ScaleControl leaves MaximumSize/MinimumSize as they are).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public partial class PanelControl : Panel, ISupportInitialize
    {
        private BorderStyles _borderStyle = BorderStyles.Default;

        public PanelControl()
        {
            base.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        }

        public new BorderStyles BorderStyle
        {
            get { return _borderStyle; }
            set
            {
                _borderStyle = value;
                base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);
            ScaleSizeLimits(this, factor);
        }

        // Called after the base has scaled the size: raising the limits first would scale the raised size again.
        internal static void ScaleSizeLimits(Control control, SizeF factor)
        {
            Func<Size, Size> scale = s => new Size((int)Math.Round(s.Width * factor.Width), (int)Math.Round(s.Height * factor.Height));
            control.MaximumSize = scale(control.MaximumSize);
            control.MinimumSize = scale(control.MinimumSize);
        }
    }

    public partial class GroupControl : GroupBox, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);
            PanelControl.ScaleSizeLimits(this, factor);
        }
    }

    public partial class XtraScrollableControl : Panel
    {
        public XtraScrollableControl()
        {
            AutoScroll = true;
        }
    }
}
