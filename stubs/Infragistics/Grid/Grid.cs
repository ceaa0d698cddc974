// Stand-in for Infragistics.Win.UltraWinGrid: UltraGrid as a read-only, full-row-select DataGridView bound to a
// DataTable, with the designer's band layout (column order, widths, hidden columns), ActiveRow, Cells[key].Value,
// Selected.Rows, DeleteSelectedRows and its two events; the layout's look is plain storage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    public class UltraGrid : DataGridView, ISupportInitialize
    {
        private readonly UltraGridLayout m_layout;
        private readonly Selected m_selected;
        private bool m_hideNewColumns;
        private DataGridViewRow m_activeRow;
        private bool m_binding;

        public event EventHandler AfterRowActivate;
        public event AfterSelectChangeEventHandler AfterSelectChange;

        public UltraGrid()
        {
            m_layout = new UltraGridLayout(this);
            m_selected = new Selected(this);
            // This stub makes the grid read-only with full-row selection whatever the Override
            // settings, while in Infragistics CellClickAction decides whether clicking a cell
            // edits it.
            ReadOnly = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            MultiSelect = true;
            BackgroundColor = System.Drawing.SystemColors.Window;
        }

        public UltraGridLayout DisplayLayout { get { return m_layout; } }
        public Selected Selected { get { return m_selected; } }

        // Null until a row is made current by the user.
        public UltraGridRow ActiveRow
        {
            get { return CurrentRow == null ? null : new UltraGridRow(CurrentRow); }
        }

        public void SetDataBinding(object dataSource, string dataMember, bool hideNewColumns)
        {
            m_hideNewColumns = hideNewColumns;
            m_binding = true;
            try
            {
                DataMember = dataMember ?? "";
                DataSource = dataSource;
            }
            finally
            {
                m_binding = false;
            }
            foreach (DataGridViewColumn c in Columns)
                ApplyLayout(c);
            ClearActive();
        }

        // Removes the selected rows from the bound table.
        public void DeleteSelectedRows(bool displayPrompt)
        {
            // displayPrompt is ignored and the rows go without asking; in Infragistics a true
            // value shows a confirmation prompt first.
            List<DataRowView> rows = new List<DataRowView>();
            foreach (DataGridViewRow r in SelectedRows)
                if (r.DataBoundItem is DataRowView)
                    rows.Add((DataRowView)r.DataBoundItem);
            foreach (DataRowView rv in rows)
                rv.Delete();
        }

        internal void ApplyLayout(DataGridViewColumn c)
        {
            string key = string.IsNullOrEmpty(c.DataPropertyName) ? c.Name : c.DataPropertyName;
            UltraGridColumn lc = m_layout.FindColumn(key);
            if (lc == null)
            {
                c.Visible = !m_hideNewColumns;
                return;
            }
            c.Visible = !lc.Hidden;
            if (lc.Width > 0)
                c.Width = lc.Width;
            c.FillWeight = Math.Max(1, lc.Width);
            if (lc.Header.VisiblePosition >= 0 && lc.Header.VisiblePosition < Columns.Count)
                c.DisplayIndex = lc.Header.VisiblePosition;
        }

        private void ClearActive()
        {
            if (Columns.Count == 0)
                return;
            ClearSelection();
            CurrentCell = null;
            m_activeRow = null;
        }

        protected override void OnColumnAdded(DataGridViewColumnEventArgs e)
        {
            base.OnColumnAdded(e);
            ApplyLayout(e.Column);
        }

        protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
        {
            base.OnDataBindingComplete(e);
            foreach (DataGridViewColumn c in Columns)
                ApplyLayout(c);
        }

        // A DataGridView makes the first row current when it binds (on Mono also when its handle is
        // made); a freshly bound grid has no active row until the user picks one.
        protected override void OnHandleCreated(EventArgs e)
        {
            bool none = m_activeRow == null;
            m_binding = true;
            try
            {
                base.OnHandleCreated(e);
            }
            finally
            {
                m_binding = false;
            }
            if (none)
                ClearActive();
        }

        protected override void OnCurrentCellChanged(EventArgs e)
        {
            base.OnCurrentCellChanged(e);
            if (!m_binding && CurrentRow != m_activeRow)
            {
                m_activeRow = CurrentRow;
                if (m_activeRow != null && AfterRowActivate != null)
                    AfterRowActivate(this, EventArgs.Empty);
            }
        }

        protected override void OnSelectionChanged(EventArgs e)
        {
            base.OnSelectionChanged(e);
            if (!m_binding && AfterSelectChange != null)
                AfterSelectChange(this, new AfterSelectChangeEventArgs());
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class UltraGridLayout
    {
        private readonly UltraGrid m_grid;
        private readonly BandsSerializer m_bands = new BandsSerializer();
        private readonly GroupByBox m_groupByBox = new GroupByBox();
        private readonly UltraGridOverride m_override;
        private AutoFitStyle m_autoFitStyle;

        internal UltraGridLayout(UltraGrid grid)
        {
            m_grid = grid;
            m_override = new UltraGridOverride(grid);
        }

        internal UltraGridColumn FindColumn(string key)
        {
            foreach (UltraGridBand b in m_bands.Bands)
                foreach (UltraGridColumn c in b.Columns.Items)
                    if (c.Key == key)
                        return c;
            return null;
        }

        /// <summary>
        /// Appearance, border, caption, group-by box and scroll settings are plain storage here
        /// with no effect on the DataGridView, whereas Infragistics applies them to the grid's
        /// look; only AutoFitStyle and the band layout change anything in this stub.
        /// </summary>
        public Appearance Appearance { get; set; }
        public AutoFitStyle AutoFitStyle
        {
            get { return m_autoFitStyle; }
            set
            {
                m_autoFitStyle = value;
                m_grid.AutoSizeColumnsMode = value == AutoFitStyle.ResizeAllColumns ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
            }
        }
        public BandsSerializer BandsSerializer { get { return m_bands; } }
        public UIElementBorderStyle BorderStyle { get; set; }
        public DefaultableBoolean CaptionVisible { get; set; }
        public GroupByBox GroupByBox { get { return m_groupByBox; } }
        public UltraGridOverride Override { get { return m_override; } }
        public int MaxColScrollRegions { get; set; }
        public int MaxRowScrollRegions { get; set; }
        public ScrollBounds ScrollBounds { get; set; }
        public ScrollStyle ScrollStyle { get; set; }
    }

    public class GroupByBox
    {
        public bool Hidden { get; set; }
        public Appearance Appearance { get; set; }
        public Appearance BandLabelAppearance { get; set; }
        public UIElementBorderStyle BorderStyle { get; set; }
        public Appearance PromptAppearance { get; set; }
    }

    public class UltraGridOverride
    {
        private readonly UltraGrid m_grid;
        internal UltraGridOverride(UltraGrid grid) { m_grid = grid; }

        /// <summary>
        /// These appearance, border, padding and click settings are stored only, and RowSelectors
        /// is the one mapped onto the DataGridView; Infragistics applies them all to its cells,
        /// rows and headers.
        /// </summary>
        public Appearance ActiveCellAppearance { get; set; }
        public Appearance ActiveRowAppearance { get; set; }
        public UIElementBorderStyle BorderStyleCell { get; set; }
        public UIElementBorderStyle BorderStyleRow { get; set; }
        public Appearance CardAreaAppearance { get; set; }
        public Appearance CellAppearance { get; set; }
        public CellClickAction CellClickAction { get; set; }
        public int CellPadding { get; set; }
        public Appearance GroupByRowAppearance { get; set; }
        public Appearance HeaderAppearance { get; set; }
        public HeaderClickAction HeaderClickAction { get; set; }
        public HeaderStyle HeaderStyle { get; set; }
        public Appearance RowAppearance { get; set; }
        public Appearance TemplateAddRowAppearance { get; set; }
        public DefaultableBoolean RowSelectors
        {
            get { return m_grid.RowHeadersVisible ? DefaultableBoolean.True : DefaultableBoolean.False; }
            set { m_grid.RowHeadersVisible = value != DefaultableBoolean.False; }
        }
    }

    public class Selected
    {
        private readonly SelectedRowsCollection m_rows;
        internal Selected(UltraGrid grid) { m_rows = new SelectedRowsCollection(grid); }
        public SelectedRowsCollection Rows { get { return m_rows; } }
    }

    public class SelectedRowsCollection : IEnumerable
    {
        private readonly UltraGrid m_grid;
        internal SelectedRowsCollection(UltraGrid grid) { m_grid = grid; }

        public int Count { get { return m_grid.SelectedRows.Count; } }

        public void Add(UltraGridRow row)
        {
            if (row != null)
                row.Row.Selected = true;
        }

        public IEnumerator GetEnumerator()
        {
            List<UltraGridRow> rows = new List<UltraGridRow>();
            foreach (DataGridViewRow r in m_grid.SelectedRows)
                rows.Add(new UltraGridRow(r));
            rows.Sort((a, b) => a.Row.Index.CompareTo(b.Row.Index));
            return rows.GetEnumerator();
        }
    }

    public class UltraGridRow
    {
        internal readonly DataGridViewRow Row;
        internal UltraGridRow(DataGridViewRow row) { Row = row; }
        public CellsCollection Cells { get { return new CellsCollection(this); } }
    }

    public class CellsCollection
    {
        private readonly UltraGridRow m_row;
        internal CellsCollection(UltraGridRow row) { m_row = row; }
        public UltraGridCell this[string key] { get { return new UltraGridCell(m_row.Row, key); } }
    }

    // The bound row's value, hidden columns included.
    public class UltraGridCell
    {
        private readonly DataGridViewRow m_row;
        private readonly string m_key;
        internal UltraGridCell(DataGridViewRow row, string key) { m_row = row; m_key = key; }

        public object Value
        {
            get
            {
                DataRowView rv = m_row.DataBoundItem as DataRowView;
                return rv != null ? rv[m_key] : m_row.Cells[m_key].Value;
            }
        }
    }

    public class BandsSerializer
    {
        internal readonly List<UltraGridBand> Bands = new List<UltraGridBand>();
        public void Add(UltraGridBand band) { Bands.Add(band); }
    }

    public class UltraGridBand
    {
        private readonly ColumnsCollection m_columns = new ColumnsCollection();
        /// <summary>
        /// The key and parentIndex are dropped in this stub, while an Infragistics band keeps its
        /// key.
        /// </summary>
        public UltraGridBand(string key, int parentIndex) { }
        public ColumnsCollection Columns { get { return m_columns; } }
    }

    public class ColumnsCollection
    {
        internal readonly List<UltraGridColumn> Items = new List<UltraGridColumn>();
        public void AddRange(object[] columns)
        {
            foreach (object c in columns)
                Items.Add((UltraGridColumn)c);
        }
    }

    public class UltraGridColumn
    {
        private readonly ColumnHeader m_header = new ColumnHeader();
        internal readonly string Key;

        public UltraGridColumn(string key) { Key = key; }
        /// <summary>
        /// index, valueList and the sort settings are dropped in this stub, whereas in Infragistics
        /// the rows are sorted on the column as its sort indicator says.
        /// </summary>
        public UltraGridColumn(string key, int index, object valueList, int sortIndicatorPosition, SortIndicator sortIndicator, bool hidden)
        {
            Key = key;
            Hidden = hidden;
        }

        public ColumnHeader Header { get { return m_header; } }
        public bool Hidden { get; set; }
        public int Width { get; set; }
    }

    public class ColumnHeader
    {
        internal ColumnHeader() { VisiblePosition = -1; }
        public int VisiblePosition { get; set; }
    }

    public class AfterSelectChangeEventArgs : EventArgs
    {
    }

    public delegate void AfterSelectChangeEventHandler(object sender, AfterSelectChangeEventArgs e);

    public enum AutoFitStyle { None, ResizeAllColumns }
    public enum CellClickAction { RowSelect, EditAndSelectText }
    public enum HeaderClickAction { SortMulti }
    public enum ScrollBounds { ScrollToFill }
    public enum ScrollStyle { Immediate }
    public enum SortIndicator { Ascending }
}
