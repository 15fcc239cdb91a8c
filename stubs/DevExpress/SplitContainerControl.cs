// Stand-in for DevExpress.XtraEditors.SplitContainerControl, on the WinForms SplitContainer.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public partial class SplitContainerControl : SplitContainer
    {
        public SplitContainerControl()
        {
            Orientation = Orientation.Horizontal;
        }

        /// <summary>True puts the panels side by side, false one above the other.</summary>
        public bool Horizontal
        {
            get { return Orientation == Orientation.Vertical; }
            set { Orientation = value ? Orientation.Vertical : Orientation.Horizontal; }
        }

        /// <summary>Distance of the splitter from the first panel's edge, kept within the control.</summary>
        public int SplitterPosition
        {
            get { return SplitterDistance; }
            set
            {
                var size = Orientation == Orientation.Horizontal ? Height : Width;
                var max = size - Panel2MinSize - SplitterWidth;
                if (max < Panel1MinSize) return;
                SplitterDistance = value < Panel1MinSize ? Panel1MinSize : (value > max ? max : value);
            }
        }
    }
}
