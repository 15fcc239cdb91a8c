// Stand-in for the DevExpress super tooltips (DevExpress.Utils.SuperToolTip and its items):
// a list of title and text items; ToString gives the text a plain WinForms ToolTip shows.
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Utils
{
    public abstract partial class BaseToolTipItem
    {
        public string Text { get; set; }
    }

    public partial class ToolTipItem : BaseToolTipItem { }

    public partial class ToolTipTitleItem : BaseToolTipItem { }

    public partial class ToolTipSeparatorItem : BaseToolTipItem { }

    public partial class ToolTipItemCollection : List<BaseToolTipItem> { }

    public partial class SuperToolTip
    {
        public ToolTipItemCollection Items { get; } = new ToolTipItemCollection();

        /// <summary>Title lines first, then the text lines, separated by line breaks.</summary>
        public override string ToString()
        {
            return string.Join("\n", Items.Where(i => !string.IsNullOrEmpty(i.Text)).Select(i => i.Text));
        }
    }
}
