// Stand-in for ComponentOne C1.Win.C1TrueDBGrid (not served here), as far as FormFakture and
// IzvestajiFlex and FormAmort / FormStampaOsLabela use it: a bound DataGridView (the WinForms
// binding does the work) with the grid's row-index selection, the column model that the report
// builder reads, and the print/preview settings kept as plain values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

namespace C1.Win.C1TrueDBGrid
{
    public enum VisualStyle { Office2010Black, Office2010Silver, Office2016Colorful }

    public enum MultiSelectEnum { None, Simple }

    public enum AlignHorzEnum { General, Near, Center, Far }

    public delegate void CancelEventHandler(object sender, CancelEventArgs e);

    public class CancelEventArgs : System.ComponentModel.CancelEventArgs
    {
    }

    public class C1TrueDBGrid : DataGridView
    {
        public C1TrueDBGrid()
        {
            ReadOnly = false;
            AllowUserToAddRows = false;
            SelectedRows = new SelectedRowCollection(this);
            Images = new List<Image>();
            PreviewInfo = new PreviewInfo();
            PrintInfo = new PrintInfo();
            Splits = new SplitCollection(this);
            // SelChange is raised after the selection has already changed, so setting Cancel has
            // no effect here; the library raises it before the change and lets Cancel keep the old
            // selection.
            SelectionChanged += (s, e) => SelChange?.Invoke(this, new CancelEventArgs());
            DataError += (s, e) => e.ThrowException = false;
        }

        public event CancelEventHandler SelChange;

        public bool AllowUpdate
        {
            get => !ReadOnly;
            set => ReadOnly = !value;
        }

        /// <summary>
        /// Caption, FilterBar, PropBag and VisualStyle are only stored here: Caption shows no
        /// caption bar and FilterBar shows no filter row, as they do in the library.
        /// </summary>
        public string Caption { get; set; }
        public bool FilterBar { get; set; }
        public string GroupByCaption { get; set; }
        public List<Image> Images { get; }
        public PreviewInfo PreviewInfo { get; }
        public PrintInfo PrintInfo { get; }
        public string PropBag { get; set; }
        public bool UseCompatibleTextRendering { get; set; }
        public VisualStyle VisualStyle { get; set; }

        public new MultiSelectEnum MultiSelect
        {
            get => base.MultiSelect ? MultiSelectEnum.Simple : MultiSelectEnum.None;
            set
            {
                base.MultiSelect = value != MultiSelectEnum.None;
                if (value != MultiSelectEnum.None) SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            }
        }

        /// <summary>Indexes of the selected rows.</summary>
        public new SelectedRowCollection SelectedRows { get; }

        /// <summary>The value of column colName in row row.</summary>
        public object this[int row, string colName]
        {
            get
            {
                if (row < 0 || row >= Rows.Count) return null;
                var col = base.Columns.Cast<DataGridViewColumn>()
                    .FirstOrDefault(c => string.Equals(c.DataPropertyName, colName, StringComparison.OrdinalIgnoreCase)
                                         || string.Equals(c.Name, colName, StringComparison.OrdinalIgnoreCase));
                return col == null ? null : Rows[row].Cells[col.Index].Value;
            }
        }

        public void Rebind(bool holdFields)
        {
            var izvor = DataSource;
            if (izvor is BindingSource bs) bs.ResetBindings(!holdFields);
            else
            {
                DataSource = null;
                DataSource = izvor;
            }
        }

        public SplitCollection Splits { get; }
    }

    public class SelectedRowCollection : IEnumerable
    {
        private readonly C1TrueDBGrid _grid;

        internal SelectedRowCollection(C1TrueDBGrid grid) => _grid = grid;

        private List<int> Indeksi()
        {
            var redovi = ((DataGridView)_grid).SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).ToList();
            if (redovi.Count == 0)
                redovi = _grid.SelectedCells.Cast<DataGridViewCell>().Select(c => c.RowIndex).Distinct().ToList();
            redovi.Sort();
            return redovi;
        }

        public int Count => Indeksi().Count;

        public void Add(int row)
        {
            if (row >= 0 && row < _grid.Rows.Count) _grid.Rows[row].Selected = true;
        }

        public IEnumerator GetEnumerator() => Indeksi().GetEnumerator();
    }

    public class PreviewInfo
    {
        public Point Location { get; set; }
        public Size Size { get; set; }
        public double ZoomFactor { get; set; }
    }

    public class PrintInfo
    {
        public enum MeasurementDeviceEnum { Screen, Printer }

        public PageSettings PageSettings { get; set; }
        public MeasurementDeviceEnum MeasurementDevice { get; set; }
        public string MeasurementPrinterName { get; set; }
    }

    /// <summary>A column of the grid as the report builder reads it.</summary>
    public class C1DataColumn
    {
        internal C1DataColumn(DataGridViewColumn kolona) => Kolona = kolona;

        internal DataGridViewColumn Kolona { get; }

        public string Caption => Kolona.HeaderText;
        public string DataField => string.IsNullOrEmpty(Kolona.DataPropertyName) ? Kolona.Name : Kolona.DataPropertyName;
        public Type DataType => Kolona.ValueType ?? typeof(object);

        public string NumberFormat
        {
            get => Kolona.DefaultCellStyle.Format;
            set => Kolona.DefaultCellStyle.Format = value;
        }
    }

    public class Style
    {
        internal Style(DataGridViewColumn kolona) => Kolona = kolona;

        private DataGridViewColumn Kolona { get; }

        /// <summary>
        /// Alignment can only be read here; the library's Style also lets it be set.
        /// </summary>
        public AlignHorzEnum HorizontalAlignment
        {
            get
            {
                var a = Kolona.DefaultCellStyle.Alignment;
                if (a == DataGridViewContentAlignment.NotSet) return AlignHorzEnum.General;
                if (a == DataGridViewContentAlignment.MiddleRight || a == DataGridViewContentAlignment.TopRight || a == DataGridViewContentAlignment.BottomRight) return AlignHorzEnum.Far;
                if (a == DataGridViewContentAlignment.MiddleCenter || a == DataGridViewContentAlignment.TopCenter || a == DataGridViewContentAlignment.BottomCenter) return AlignHorzEnum.Center;
                return AlignHorzEnum.Near;
            }
        }

        public Font Font => Kolona.DefaultCellStyle.Font ?? Kolona.DataGridView?.Font ?? Control.DefaultFont;
    }

    public class C1DisplayColumn
    {
        internal C1DisplayColumn(C1DataColumn dc)
        {
            DataColumn = dc;
            Style = new Style(dc.Kolona);
        }

        public C1DataColumn DataColumn { get; }
        /// <summary>
        /// Visible and Width are read-only here and come straight from the DataGridView column,
        /// whereas the library lets them be set on the display column.
        /// </summary>
        public bool Visible => DataColumn.Kolona.Visible;
        public int Width => DataColumn.Kolona.Width;
        public Style Style { get; }
    }

    public class C1DisplayColumnCollection : IEnumerable
    {
        private readonly C1TrueDBGrid _grid;

        internal C1DisplayColumnCollection(C1TrueDBGrid grid) => _grid = grid;

        public C1DisplayColumn this[C1DataColumn col] => new C1DisplayColumn(col);

        public IEnumerator GetEnumerator() => _grid.Columns.Cast<DataGridViewColumn>().OrderBy(c => c.DisplayIndex)
            .Select(c => new C1DisplayColumn(new C1DataColumn(c))).GetEnumerator();
    }

    public class Split
    {
        internal Split(C1TrueDBGrid grid) => DisplayColumns = new C1DisplayColumnCollection(grid);

        public C1DisplayColumnCollection DisplayColumns { get; }
    }

    public class SplitCollection
    {
        private readonly Split _split;

        internal SplitCollection(C1TrueDBGrid grid) => _split = new Split(grid);

        /// <summary>
        /// Any index, even a negative one, returns the one split over all columns; the library's
        /// collection holds one split for each split of the grid.
        /// </summary>
        public Split this[int index] => _split;
    }
}
