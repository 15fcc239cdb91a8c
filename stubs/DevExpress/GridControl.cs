// Stand-in for the DevExpress grid (DevExpress.XtraGrid.GridControl with its GridView): the
// control hosts a WinForms DataGridView; the view fills it from its data source (a list or a
// BindingSource), keeps row handles as positions among the shown (filtered) rows, shows and
// parses cell values through the columns' repository editors, and raises the grid's events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid
{
    public partial class GridControl : UserControl, ISupportInitialize
    {
        public const int InvalidRowHandle = int.MinValue;

        private object _dataSource;
        private BaseView _mainView;

        /// <summary>The WinForms grid that shows the main view.</summary>
        public DataGridView Grid { get; }

        public GridControl()
        {
            Grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false,
                RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                AutoGenerateColumns = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                BackgroundColor = SystemColors.Window,
                EditMode = DataGridViewEditMode.EditOnEnter
            };
            Controls.Add(Grid);
        }

        public object DataSource
        {
            get { return _dataSource; }
            set
            {
                _dataSource = value;
                (_mainView as Views.Grid.GridView)?.SetDataSource(value);
            }
        }

        public BaseView MainView
        {
            get { return _mainView; }
            set
            {
                _mainView = value;
                if (value != null)
                {
                    if (!ViewCollection.Contains(value))
                        ViewCollection.Add(value);
                    value.GridControl = this;
                }
            }
        }

        public List<BaseView> ViewCollection { get; } = new List<BaseView>();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public object MenuManager { get; set; }

        public void RefreshDataSource() { (_mainView as Views.Grid.GridView)?.RefreshData(); }

        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public abstract partial class BaseView : Component, ISupportInitialize
    {
        private GridControl _gridControl;

        public string Name { get; set; }

        public GridControl GridControl
        {
            get { return _gridControl; }
            set
            {
                if (_gridControl == value) return;
                if (_gridControl != null) Detach(_gridControl);
                _gridControl = value;
                if (value != null)
                {
                    if (value.MainView != this) value.MainView = this;
                    Attach(value);
                }
            }
        }

        protected virtual void Attach(GridControl control) { }
        protected virtual void Detach(GridControl control) { }
        internal virtual void ColumnsChanged() { }
        internal virtual int NextVisibleIndex() { return 0; }

        public virtual void BeginInit() { }
        public virtual void EndInit() { }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridView : BaseView
    {
        private IList _list;
        private IBindingList _bindingList;
        private readonly List<object> _rows = new List<object>();
        private int _updateCount;
        private bool _filling;
        private bool _columnsDirty = true;
        private string _filter = string.Empty;
        private int _focused = GridControl.InvalidRowHandle;

        public GridView() { Columns = new GridColumnCollection(this); }
        public GridView(IContainer container) : this() { container?.Add(this); }

        public GridColumnCollection Columns { get; }
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();

        public event CellValueChangedEventHandler CellValueChanged;
        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
        public event CustomColumnDataEventHandler CustomUnboundColumnData;
        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event PopupMenuShowingEventHandler PopupMenuShowing;
        public event RowCellStyleEventHandler RowCellStyle;
        public event RowStyleEventHandler RowStyle;

        private DataGridView Grid { get { return GridControl?.Grid; } }

        #region data

        internal void SetDataSource(object dataSource)
        {
            if (_bindingList != null)
                _bindingList.ListChanged -= OnListChanged;
            _list = dataSource as IList ?? (dataSource as IListSource)?.GetList();
            _bindingList = _list as IBindingList;
            if (_bindingList != null)
                _bindingList.ListChanged += OnListChanged;
            RefreshData();
        }

        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemChanged && e.NewIndex >= 0 && e.NewIndex < (_list?.Count ?? 0))
            {
                UpdateRow(_rows.IndexOf(_list[e.NewIndex]));
                return;
            }
            RefreshData();
        }

        /// <summary>Reads the data source again and fills the grid with the rows that pass the filter.</summary>
        public void RefreshData()
        {
            if (_updateCount > 0) return;
            var selected = GetSelectedRows().Select(GetRow).Where(r => r != null).ToList();
            var focused = GetRow(FocusedRowHandle);
            _rows.Clear();
            if (_list != null)
                foreach (var row in _list)
                    if (row != null && PassesFilter(row))
                        _rows.Add(row);
            Fill(selected, focused);
        }

        public int RowCount { get { return _rows.Count; } }

        public object GetRow(int rowHandle)
        {
            return rowHandle >= 0 && rowHandle < _rows.Count ? _rows[rowHandle] : null;
        }

        public object GetFocusedRow() { return GetRow(FocusedRowHandle); }

        /// <summary>The handle of the row at a position of the data source.</summary>
        public int GetRowHandle(int dataSourceIndex)
        {
            if (_list == null || dataSourceIndex < 0 || dataSourceIndex >= _list.Count)
                return GridControl.InvalidRowHandle;
            var i = _rows.IndexOf(_list[dataSourceIndex]);
            return i >= 0 ? i : GridControl.InvalidRowHandle;
        }

        public int GetDataSourceRowIndex(int rowHandle)
        {
            var row = GetRow(rowHandle);
            return row == null || _list == null ? -1 : _list.IndexOf(row);
        }

        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            var row = GetRow(rowHandle);
            return row == null ? null : CellValue(row, column);
        }

        public object GetRowCellValue(int rowHandle, string fieldName)
        {
            return GetRowCellValue(rowHandle, Columns[fieldName]);
        }

        public string GetRowCellDisplayText(int rowHandle, GridColumn column)
        {
            var row = GetRow(rowHandle);
            return row == null ? string.Empty : DisplayText(row, column);
        }

        /// <summary>Writes a value into the row's field and raises CellValueChanged, as an edit in the grid does.</summary>
        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            var row = GetRow(rowHandle);
            if (row == null || column == null) return;
            var prop = TypeDescriptor.GetProperties(row)[column.FieldName];
            if (prop == null || prop.IsReadOnly) return;
            prop.SetValue(row, ConvertTo(value, prop.PropertyType));
            UpdateRow(rowHandle);
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(rowHandle, column, prop.GetValue(row)));
        }

        public void SetFocusedRowCellValue(GridColumn column, object value) { SetRowCellValue(FocusedRowHandle, column, value); }

        public void BeginDataUpdate() { _updateCount++; }

        public void EndDataUpdate()
        {
            if (_updateCount > 0) _updateCount--;
            if (_updateCount == 0) RefreshData();
        }

        public override void BeginInit() { _updateCount++; }
        public override void EndInit() { EndDataUpdate(); }

        public void DeleteRow(int rowHandle)
        {
            var row = GetRow(rowHandle);
            if (row == null || _list == null) return;
            _list.Remove(row);
            if (_bindingList == null) RefreshData();
        }

        public void DeleteSelectedRows()
        {
            if (_list == null) return;
            var rows = GetSelectedRows().Select(GetRow).Where(r => r != null).ToList();
            _updateCount++;
            try
            {
                foreach (var row in rows)
                    _list.Remove(row);
            }
            finally
            {
                _updateCount--;
            }
            RefreshData();
        }

        /// <summary>Commits the value of the cell being edited.</summary>
        public bool PostEditor()
        {
            return Grid == null || !Grid.IsCurrentCellInEditMode || Grid.EndEdit();
        }

        public void CloseEditor() { PostEditor(); }

        #endregion

        #region selection and focus

        public int FocusedRowHandle
        {
            get { return _focused >= 0 && _focused < _rows.Count ? _focused : GridControl.InvalidRowHandle; }
            set
            {
                var old = FocusedRowHandle;
                _focused = value >= 0 && value < _rows.Count ? value : GridControl.InvalidRowHandle;
                if (Grid != null && !_filling)
                {
                    _filling = true;
                    try
                    {
                        var col = Grid.Columns.Cast<DataGridViewColumn>().FirstOrDefault(c => c.Visible);
                        Grid.CurrentCell = _focused >= 0 && col != null ? Grid.Rows[_focused].Cells[col.Index] : null;
                        if (_focused >= 0 && !OptionsSelection.MultiSelect)
                        {
                            Grid.ClearSelection();
                            Grid.Rows[_focused].Selected = true;
                        }
                    }
                    finally
                    {
                        _filling = false;
                    }
                }
                if (old != FocusedRowHandle)
                    FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(old, FocusedRowHandle));
            }
        }

        /// <summary>The handles of the selected rows, in ascending order.</summary>
        public int[] GetSelectedRows()
        {
            if (Grid == null || Grid.Rows.Count != _rows.Count)
                return new int[0];
            return Grid.SelectedCells.Cast<DataGridViewCell>().Select(c => c.RowIndex)
                .Concat(Grid.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index))
                .Distinct().OrderBy(i => i).ToArray();
        }

        public int SelectedRowsCount { get { return GetSelectedRows().Length; } }

        public void SelectRow(int rowHandle)
        {
            if (Grid != null && rowHandle >= 0 && rowHandle < Grid.Rows.Count)
            {
                if (!OptionsSelection.MultiSelect)
                    Grid.ClearSelection();
                Grid.Rows[rowHandle].Selected = true;
            }
        }

        public void UnselectRow(int rowHandle)
        {
            if (Grid != null && rowHandle >= 0 && rowHandle < Grid.Rows.Count)
                Grid.Rows[rowHandle].Selected = false;
        }

        public void SelectAll()
        {
            if (Grid == null) return;
            if (OptionsSelection.MultiSelect)
                foreach (DataGridViewRow r in Grid.Rows)
                    r.Selected = true;
            else
                SelectRow(FocusedRowHandle);
        }

        public void ClearSelection() { Grid?.ClearSelection(); }

        public GridHitInfo CalcHitInfo(Point point)
        {
            var info = new GridHitInfo { HitPoint = point };
            if (Grid == null) return info;
            var hit = Grid.HitTest(point.X, point.Y);
            if (hit.RowIndex >= 0 && (hit.Type == DataGridViewHitTestType.Cell || hit.Type == DataGridViewHitTestType.RowHeader))
            {
                info.InRow = true;
                info.RowHandle = hit.RowIndex;
            }
            if (hit.ColumnIndex >= 0)
                info.Column = Grid.Columns[hit.ColumnIndex].Tag as GridColumn;
            return info;
        }

        #endregion

        #region filter

        /// <summary>A filter of the form "[Field] = value"; an empty string shows all rows.</summary>
        public string ActiveFilterString
        {
            get { return _filter; }
            set { _filter = value ?? string.Empty; RefreshData(); }
        }

        public void ClearColumnsFilter() { ActiveFilterString = string.Empty; }

        private bool PassesFilter(object row)
        {
            if (string.IsNullOrWhiteSpace(_filter)) return true;
            // Only a single condition of the form [Field] = value is understood here, and it is
            // compared as text without regard to case. Any other string, such as "[Age] > 5" or
            // two conditions joined by And, fails to match and shows every row. DevExpress parses
            // its full criteria language instead.
            var m = Regex.Match(_filter, @"^\s*\[(?<f>[^\]]+)\]\s*=\s*(?<v>.+?)\s*$");
            if (!m.Success) return true;
            var literal = m.Groups["v"].Value;
            if (literal.StartsWith("'") && literal.EndsWith("'") && literal.Length >= 2)
                literal = literal.Substring(1, literal.Length - 2);
            else if (literal.StartsWith("#"))
                literal = literal.Split(new[] { '#' }, StringSplitOptions.RemoveEmptyEntries).LastOrDefault() ?? string.Empty;
            var prop = TypeDescriptor.GetProperties(row)[m.Groups["f"].Value];
            var value = prop == null ? null : prop.GetValue(row);
            return string.Equals(Convert.ToString(value), literal, StringComparison.OrdinalIgnoreCase);
        }

        #endregion

        #region cells

        private object CellValue(object row, GridColumn column)
        {
            if (column == null) return null;
            if (column.UnboundType != DevExpress.Data.UnboundColumnType.Bound)
            {
                var args = new CustomColumnDataEventArgs(column, _list?.IndexOf(row) ?? -1, row, null, true);
                CustomUnboundColumnData?.Invoke(this, args);
                return args.Value;
            }
            var prop = TypeDescriptor.GetProperties(row)[column.FieldName];
            return prop == null ? null : prop.GetValue(row);
        }

        private string DisplayText(object row, GridColumn column)
        {
            var value = CellValue(row, column);
            string text;
            if (column.ColumnEdit != null)
                text = column.ColumnEdit.GetDisplayText(value);
            else if (value is DateTime)
                text = ((DateTime)value).ToShortDateString();
            else
                text = value == null ? string.Empty : value.ToString();
            var args = new CustomColumnDisplayTextEventArgs(column, _list?.IndexOf(row) ?? -1, value, text);
            CustomColumnDisplayText?.Invoke(this, args);
            return args.DisplayText ?? string.Empty;
        }

        private static object ConvertTo(object value, Type type)
        {
            if (value == null) return null;
            var target = Nullable.GetUnderlyingType(type) ?? type;
            if (target.IsInstanceOfType(value)) return value;
            if (target.IsEnum)
                return value is string ? Enum.Parse(target, (string)value) : Enum.ToObject(target, value);
            if (value is string)
                return TypeDescriptor.GetConverter(target).ConvertFromString((string)value);
            return Convert.ChangeType(value, target);
        }

        #endregion

        #region the WinForms grid

        internal override int NextVisibleIndex()
        {
            return Columns.Count(c => c.Visible);
        }

        internal override void ColumnsChanged()
        {
            _columnsDirty = true;
            if (_updateCount == 0 && Grid != null)
                Fill(GetSelectedRows().Select(GetRow).Where(r => r != null).ToList(), GetRow(FocusedRowHandle));
        }

        protected override void Attach(GridControl control)
        {
            var g = control.Grid;
            g.CellValueChanged += Grid_CellValueChanged;
            g.CurrentCellDirtyStateChanged += Grid_CurrentCellDirtyStateChanged;
            g.CurrentCellChanged += Grid_CurrentCellChanged;
            g.CellFormatting += Grid_CellFormatting;
            g.DataError += Grid_DataError;
            g.MouseUp += Grid_MouseUp;
            _columnsDirty = true;
            SetDataSource(control.DataSource);
        }

        protected override void Detach(GridControl control)
        {
            var g = control.Grid;
            g.CellValueChanged -= Grid_CellValueChanged;
            g.CurrentCellDirtyStateChanged -= Grid_CurrentCellDirtyStateChanged;
            g.CurrentCellChanged -= Grid_CurrentCellChanged;
            g.CellFormatting -= Grid_CellFormatting;
            g.DataError -= Grid_DataError;
            g.MouseUp -= Grid_MouseUp;
        }

        private bool IsEditable(GridColumn column)
        {
            return OptionsBehavior.Editable && column.OptionsColumn.AllowEdit && !column.OptionsColumn.ReadOnly
                && column.UnboundType == DevExpress.Data.UnboundColumnType.Bound;
        }

        private void BuildColumns()
        {
            var g = Grid;
            g.Columns.Clear();
            g.MultiSelect = OptionsSelection.MultiSelect;
            foreach (var column in Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex))
            {
                DataGridViewColumn gc;
                var lookUp = column.ColumnEdit as RepositoryItemLookUpEdit;
                if (lookUp != null && IsEditable(column))
                {
                    var cb = new DataGridViewComboBoxColumn { DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing, FlatStyle = FlatStyle.Flat };
                    cb.Items.Add(lookUp.NullText ?? string.Empty);
                    foreach (var item in lookUp.GetItems())
                        if (!cb.Items.Contains(item.Value ?? string.Empty))
                            cb.Items.Add(item.Value ?? string.Empty);
                    gc = cb;
                }
                else
                {
                    gc = new DataGridViewTextBoxColumn();
                }
                gc.HeaderText = column.Caption ?? column.FieldName;
                gc.Name = column.Name ?? column.FieldName;
                gc.ReadOnly = !IsEditable(column);
                gc.MinimumWidth = 40;
                gc.FillWeight = Math.Max(1, column.Width);
                // Clicking a header never sorts the rows here, so a row handle always follows the
                // order of the data source, minus the filtered-out rows. DevExpress sorts a column
                // on a header click unless sorting is turned off.
                gc.SortMode = DataGridViewColumnSortMode.NotSortable;
                gc.Tag = column;
                g.Columns.Add(gc);
            }
            _columnsDirty = false;
        }

        private object[] RowTexts(object row)
        {
            var g = Grid;
            var texts = new object[g.Columns.Count];
            for (int i = 0; i < texts.Length; i++)
            {
                var text = DisplayText(row, (GridColumn)g.Columns[i].Tag);
                var cb = g.Columns[i] as DataGridViewComboBoxColumn;
                if (cb != null && !cb.Items.Contains(text))
                    cb.Items.Add(text);
                texts[i] = text;
            }
            return texts;
        }

        private void Fill(IList<object> selected, object focused)
        {
            var g = Grid;
            if (g == null) return;
            var oldFocus = FocusedRowHandle;
            _filling = true;
            try
            {
                if (_columnsDirty)
                    BuildColumns();
                g.Rows.Clear();
                if (g.Columns.Count > 0)
                    foreach (var row in _rows)
                        g.Rows.Add(RowTexts(row));
                g.ClearSelection();
                _focused = focused != null && _rows.Contains(focused) ? _rows.IndexOf(focused) : (_rows.Count > 0 ? 0 : GridControl.InvalidRowHandle);
                var col = g.Columns.Cast<DataGridViewColumn>().FirstOrDefault(c => c.Visible);
                g.CurrentCell = _focused >= 0 && col != null ? g.Rows[_focused].Cells[col.Index] : null;
                g.ClearSelection();
                var keep = selected.Where(r => _rows.Contains(r)).ToList();
                if (keep.Count == 0 && _focused >= 0)
                    keep.Add(_rows[_focused]);
                if (g.Rows.Count == _rows.Count)
                    foreach (var r in keep)
                        g.Rows[_rows.IndexOf(r)].Selected = true;
            }
            finally
            {
                _filling = false;
            }
            if (oldFocus != FocusedRowHandle || (FocusedRowHandle >= 0 && !ReferenceEquals(focused, GetRow(FocusedRowHandle))))
                FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(oldFocus, FocusedRowHandle));
        }

        private void UpdateRow(int rowHandle)
        {
            var g = Grid;
            if (g == null || rowHandle < 0 || rowHandle >= _rows.Count || rowHandle >= g.Rows.Count) return;
            var texts = RowTexts(_rows[rowHandle]);
            _filling = true;
            try
            {
                for (int i = 0; i < texts.Length; i++)
                    g.Rows[rowHandle].Cells[i].Value = texts[i];
            }
            finally
            {
                _filling = false;
            }
        }

        private void Grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (_filling || e.RowIndex < 0 || e.ColumnIndex < 0 || e.RowIndex >= _rows.Count) return;
            var column = Grid.Columns[e.ColumnIndex].Tag as GridColumn;
            var row = _rows[e.RowIndex];
            var prop = column == null ? null : TypeDescriptor.GetProperties(row)[column.FieldName];
            if (prop == null) return;
            var text = Convert.ToString(Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
            object value;
            try
            {
                value = column.ColumnEdit != null
                    ? column.ColumnEdit.ParseEditValue(text, prop.PropertyType)
                    : new RepositoryItemTextEdit().ParseEditValue(text, prop.PropertyType);
            }
            catch (Exception)
            {
                UpdateRow(e.RowIndex);
                return;
            }
            // Once the grid's handle exists, the new value reaches the row's field, and
            // CellValueChanged is raised, only when the posted delegate runs later. So right after
            // PostEditor or EndEdit returns, the data object still holds its old value. DevExpress
            // PostEditor saves the value to the data source before it returns.
            BeginInvokeSafe(() => SetRowCellValue(e.RowIndex, column, value));
        }

        /// <summary>Runs after the grid has left its cell-change handler, so the row may be rebuilt.</summary>
        private void BeginInvokeSafe(Action action)
        {
            if (Grid.IsHandleCreated)
                Grid.BeginInvoke(action);
            else
                action();
        }

        private void Grid_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (!_filling && Grid.IsCurrentCellDirty && Grid.CurrentCell is DataGridViewComboBoxCell)
                Grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        private void Grid_CurrentCellChanged(object sender, EventArgs e)
        {
            if (_filling) return;
            var old = FocusedRowHandle;
            _focused = Grid.CurrentCell != null ? Grid.CurrentCell.RowIndex : GridControl.InvalidRowHandle;
            if (old != FocusedRowHandle)
                FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(old, FocusedRowHandle));
        }

        /// <summary>Shows the current display text (lookups and handlers may have changed since the fill).</summary>
        private void Grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || e.RowIndex >= _rows.Count) return;
            var gridColumn = Grid.Columns[e.ColumnIndex].Tag as GridColumn;
            if (gridColumn != null && !Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].IsInEditMode)
            {
                var text = DisplayText(_rows[e.RowIndex], gridColumn);
                var cb = Grid.Columns[e.ColumnIndex] as DataGridViewComboBoxColumn;
                if (cb != null && !cb.Items.Contains(text))
                    cb.Items.Add(text);
                e.Value = text;
                e.FormattingApplied = true;
            }
            // RowStyle is raised here only while the cell in the first column is formatted, and
            // its colors go into that cell's style alone. The other cells of the row keep their
            // own colors. DevExpress applies RowStyle colors across the whole row.
            if (e.ColumnIndex == 0 && RowStyle != null)
            {
                var rs = new RowStyleEventArgs(e.RowIndex);
                RowStyle(this, rs);
                Apply(e.CellStyle, rs.BackColor, rs.ForeColor);
            }
            if (RowCellStyle != null)
            {
                var column = Grid.Columns[e.ColumnIndex].Tag as GridColumn;
                var cs = new RowCellStyleEventArgs(e.RowIndex, column, GetRowCellValue(e.RowIndex, column));
                RowCellStyle(this, cs);
                Apply(e.CellStyle, cs.BackColor, cs.ForeColor);
            }
        }

        private static void Apply(DataGridViewCellStyle style, Color back, Color fore)
        {
            if (!back.IsEmpty) style.BackColor = back;
            if (!fore.IsEmpty) style.ForeColor = fore;
        }

        private void Grid_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            e.ThrowException = false;
        }

        private void Grid_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right || PopupMenuShowing == null) return;
            PopupMenuShowing(this, new PopupMenuShowingEventArgs(e.Location, CalcHitInfo(e.Location)));
        }

        #endregion
    }
}
