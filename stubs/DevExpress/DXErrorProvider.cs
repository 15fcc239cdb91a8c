// Stand-in for DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider: collects the errors
// that the rows of its data source report through IDataErrorInfo.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.DXErrorProvider
{
    public partial class DXErrorProvider : Component
    {
        public DXErrorProvider() { }
        public DXErrorProvider(IContainer container) { container?.Add(this); }

        public object DataSource { get; set; }
        public ContainerControl ContainerControl { get; set; }

        public bool HasErrors { get { return GetErrors().Count > 0; } }

        /// <summary>The error texts of the rows of the data source.</summary>
        public IList<string> GetErrors()
        {
            var errors = new List<string>();
            var list = DataSource as IEnumerable ?? (DataSource as IListSource)?.GetList();
            if (list == null) return errors;
            foreach (var row in list)
            {
                var info = row as IDataErrorInfo;
                if (info != null && !string.IsNullOrEmpty(info.Error))
                    errors.Add(info.Error);
            }
            return errors;
        }
    }
}
