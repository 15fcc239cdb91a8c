// Stand-in for the event arguments and options of the DevExpress grid
// (DevExpress.XtraGrid.Views.Base / .Views.Grid / .Views.Grid.ViewInfo / .Columns).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.Data
{
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }

    /// <summary>Kept for callers that switch off the threading check of the data controller.</summary>
    public static partial class CurrencyDataController
    {
        public static bool DisableThreadingProblemsDetection { get; set; }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public partial class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool ReadOnly { get; set; }
    }

    public partial class GridColumn
    {
        private bool _visible;
        private int _visibleIndex = -1;
        private string _fieldName;

        public string Name { get; set; }
        public string Caption { get; set; }
        public int Width { get; set; } = 75;
        public RepositoryItem ColumnEdit { get; set; }
        public DevExpress.Data.UnboundColumnType UnboundType { get; set; }
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public Views.Base.BaseView View { get; internal set; }

        public string FieldName
        {
            get { return _fieldName ?? string.Empty; }
            set { _fieldName = value; Changed(); }
        }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                if (_visible == value) return;
                _visible = value;
                if (value && _visibleIndex < 0 && View != null)
                    _visibleIndex = View.NextVisibleIndex();
                Changed();
            }
        }

        /// <summary>Position among the shown columns; a negative value hides the column.</summary>
        public int VisibleIndex
        {
            get { return _visible ? _visibleIndex : -1; }
            set { _visibleIndex = value; _visible = value >= 0; Changed(); }
        }

        private void Changed()
        {
            View?.ColumnsChanged();
        }

        public override string ToString() { return Caption ?? FieldName; }
    }

    public partial class GridColumnCollection : List<GridColumn>
    {
        private readonly Views.Base.BaseView _view;
        internal GridColumnCollection(Views.Base.BaseView view) { _view = view; }

        public new void Add(GridColumn column)
        {
            column.View = _view;
            base.Add(column);
            _view.ColumnsChanged();
        }

        public void AddRange(GridColumn[] columns)
        {
            foreach (var c in columns)
                Add(c);
        }

        public GridColumn this[string fieldName]
        {
            get { return this.FirstOrDefault(c => c.FieldName == fieldName); }
        }

        public GridColumn ColumnByFieldName(string fieldName) { return this[fieldName]; }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public partial class CustomColumnDisplayTextEventArgs : EventArgs
    {
        public CustomColumnDisplayTextEventArgs(GridColumn column, int listSourceRowIndex, object value, string displayText)
        {
            Column = column; ListSourceRowIndex = listSourceRowIndex; Value = value; DisplayText = displayText;
        }
        public GridColumn Column { get; }
        public int ListSourceRowIndex { get; }
        public object Value { get; }
        public string DisplayText { get; set; }
    }
    public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);

    public partial class CustomColumnDataEventArgs : EventArgs
    {
        public CustomColumnDataEventArgs(GridColumn column, int listSourceRowIndex, object row, object value, bool isGetData)
        {
            Column = column; ListSourceRowIndex = listSourceRowIndex; Row = row; Value = value; IsGetData = isGetData;
        }
        public GridColumn Column { get; }
        public int ListSourceRowIndex { get; }
        public object Row { get; }
        public object Value { get; set; }
        public bool IsGetData { get; }
        public bool IsSetData { get { return !IsGetData; } }
    }
    public delegate void CustomColumnDataEventHandler(object sender, CustomColumnDataEventArgs e);

    public partial class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(int rowHandle, GridColumn column, object value)
        {
            RowHandle = rowHandle; Column = column; Value = value;
        }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object Value { get; }
    }
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public partial class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle)
        {
            PrevFocusedRowHandle = prevFocusedRowHandle; FocusedRowHandle = focusedRowHandle;
        }
        public int PrevFocusedRowHandle { get; }
        public int FocusedRowHandle { get; }
    }
    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridOptionsSelection
    {
        public bool MultiSelect { get; set; }
    }

    public partial class GridOptionsBehavior
    {
        public bool Editable { get; set; } = true;
    }

    public partial class GridOptionsView
    {
        public bool ShowGroupPanel { get; set; } = true;
        public bool ColumnAutoWidth { get; set; } = true;
    }

    public partial class RowCellStyleEventArgs : EventArgs
    {
        public RowCellStyleEventArgs(int rowHandle, GridColumn column, object cellValue)
        {
            RowHandle = rowHandle; Column = column; CellValue = cellValue;
        }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object CellValue { get; }
        /// <summary>
        /// The colors are set right on these arguments here, whereas in DevExpress a handler sets
        /// them through the Appearance object of the arguments, as e.Appearance.BackColor.
        /// </summary>
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
    }
    public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);

    public partial class RowStyleEventArgs : EventArgs
    {
        public RowStyleEventArgs(int rowHandle) { RowHandle = rowHandle; }
        public int RowHandle { get; }
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
    }
    public delegate void RowStyleEventHandler(object sender, RowStyleEventArgs e);

    public partial class PopupMenuShowingEventArgs : EventArgs
    {
        public PopupMenuShowingEventArgs(Point point, ViewInfo.GridHitInfo hitInfo) { Point = point; HitInfo = hitInfo; }
        public Point Point { get; }
        public ViewInfo.GridHitInfo HitInfo { get; }
        public bool Allow { get; set; } = true;
    }
    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public partial class GridHitInfo
    {
        public bool InRow { get; internal set; }
        public int RowHandle { get; internal set; } = GridControl.InvalidRowHandle;
        public GridColumn Column { get; internal set; }
        public Point HitPoint { get; internal set; }
    }
}
