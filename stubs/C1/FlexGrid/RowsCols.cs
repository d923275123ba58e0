// Stand-in for ComponentOne C1.Win.C1FlexGrid (not served here): the Rows and Cols collections of
// C1FlexGrid.cs and their Row and Column objects, as far as the forms use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
    /// <summary>
    /// Keeps the grid's rows and columns in its own lists and copies them onto the DataGridView.
    /// Row r of Rows becomes DataGridView row r - 1, because Rows[0] is the header row, shown as
    /// the column headers. Cols[0] is the fixed column, shown as the row headers, so only the
    /// columns after it get a DataGridViewColumn. Setters on Row, Column and the collections pass
    /// each change on, through Grid.Osvezi or, once a column has its DataGridViewColumn, through
    /// Column.Primeni. Povezi fills the data rows with one Row per list item and matches columns to
    /// item properties by name, generating columns for the other properties. SinhronizujRedove
    /// hides rows that are not IsVisible, makes fixed rows and node rows read-only, and freezes the
    /// fixed ones.
    /// </summary>
    public class Row
    {
        private readonly RowCollection _kolekcija;
        private bool _visible = true;

        internal Row(RowCollection kolekcija)
        {
            _kolekcija = kolekcija;
        }

        /// <summary>The bound item, or null for header, fixed and subtotal rows.</summary>
        public object DataSource { get; internal set; }

        public int Index => _kolekcija.IndexOf(this);

        public bool Visible
        {
            get => _visible;
            set
            {
                if (_visible == value) return;
                _visible = value;
                _kolekcija.Grid.Osvezi();
            }
        }

        /// <summary>Shown: not hidden by code nor by a column filter.</summary>
        public bool IsVisible => _visible && !Filtriran;

        public CellStyle Style { get; set; }

        internal Dictionary<Column, object> Vrednosti { get; } = new Dictionary<Column, object>();
        internal bool Filtriran { get; set; }
        internal bool JeCvor { get; set; }
        internal int Nivo { get; set; }
        internal object Grupa { get; set; }
    }

    public class RowCollection : IEnumerable
    {
        private readonly List<Row> _redovi = new List<Row>();
        private int _fixed = 1;
        private HashSet<int> _skriveni = new HashSet<int>();
        private HashSet<int> _zamrznuti = new HashSet<int>();

        internal RowCollection(C1FlexGridBase grid)
        {
            Grid = grid;
            _redovi.Add(new Row(this));
        }

        internal C1FlexGridBase Grid { get; }

        public Row this[int index] => _redovi[index];

        internal int IndexOf(Row r) => _redovi.IndexOf(r);

        /// <summary>Setting fewer rows drops them from the end, more rows adds empty unbound rows (not on a bound grid).</summary>
        public int Count
        {
            get => _redovi.Count;
            set
            {
                if (Grid.DataSource != null) return;
                value = Math.Max(value, 0);
                if (value < _redovi.Count) _redovi.RemoveRange(value, _redovi.Count - value);
                while (_redovi.Count < value) _redovi.Add(new Row(this));
                Grid.Osvezi();
            }
        }

        /// <summary>Header rows at the top; more fixed rows are inserted above the data rows.</summary>
        public int Fixed
        {
            get => _fixed;
            set
            {
                value = Math.Max(value, 0);
                while (_fixed < value)
                {
                    _redovi.Insert(Math.Min(_fixed, _redovi.Count), new Row(this));
                    _fixed++;
                }
                while (_fixed > value && _fixed > 1)
                {
                    _fixed--;
                    _redovi.RemoveAt(_fixed);
                }
                _fixed = value;
                Grid.Osvezi();
            }
        }

        public int DefaultSize
        {
            get => Grid.RowTemplate.Height;
            set => Grid.RowTemplate.Height = value;
        }

        /// <summary>The next shown row after row, or -1.</summary>
        public int GetNext(int row)
        {
            for (int r = Math.Max(row + 1, _fixed); r < _redovi.Count; r++)
                if (_redovi[r].IsVisible) return r;
            return -1;
        }

        public IEnumerator GetEnumerator() => _redovi.ToList().GetEnumerator();

        internal IEnumerable<Row> PodaciRedovi() => _redovi.Skip(_fixed).Where(r => !r.JeCvor);

        internal IEnumerable<Row> Cvorovi() => _redovi.Where(r => r.JeCvor);

        internal void Povezi(IList lista)
        {
            var stari = _redovi.Skip(_fixed).ToList();
            _redovi.RemoveRange(_fixed, _redovi.Count - _fixed);
            if (lista.Count == 0 && Grid.DataSource == null)
            {
                // Unbound grid: keep the rows that were there.
                _redovi.AddRange(stari);
                return;
            }
            foreach (var item in lista)
                _redovi.Add(new Row(this) { DataSource = item });
        }

        internal void UkloniCvorove() => _redovi.RemoveAll(r => r.JeCvor);

        internal void DodajNaKraj(Row r) => _redovi.Add(r);

        internal Row CvorPosle(Row r, int nivo)
        {
            int i = _redovi.IndexOf(r) + 1;
            while (i < _redovi.Count && _redovi[i].JeCvor)
            {
                if (_redovi[i].Nivo == nivo && _redovi[i].Grupa != null) return _redovi[i];
                i++;
            }
            return null;
        }

        internal void UmetniPosle(Row posle, Row novi)
        {
            int i = _redovi.IndexOf(posle) + 1;
            while (i < _redovi.Count && _redovi[i].JeCvor && _redovi[i].Nivo > novi.Nivo) i++;
            _redovi.Insert(i, novi);
        }

        internal void Sortiraj(Comparison<Row> poredi)
        {
            var podaci = _redovi.Skip(_fixed).Select((r, i) => (r, i)).ToList();
            podaci.Sort((a, b) =>
            {
                int x = poredi(a.r, b.r);
                return x != 0 ? x : a.i.CompareTo(b.i);
            });
            _redovi.RemoveRange(_fixed, _redovi.Count - _fixed);
            _redovi.AddRange(podaci.Select(p => p.r));
        }

        /// <summary>Sets the DataGridView's row count, and hidden, frozen and read-only rows.</summary>
        internal void SinhronizujRedove()
        {
            var g = Grid;
            int broj = Math.Max(_redovi.Count - 1, 0);
            g.ColumnHeadersVisible = _fixed >= 1;
            var red = g.CurrentCell?.RowIndex ?? -1;
            if (g.RowCount != broj)
            {
                try
                {
                    g.DgvRows.Clear();
                    if (broj > 0) g.DgvRows.Add(broj);
                }
                catch (InvalidOperationException) { }
                _skriveni = new HashSet<int>();
                _zamrznuti = new HashSet<int>();
            }
            var skriveni = new HashSet<int>();
            var zamrznuti = new HashSet<int>();
            for (int r = 1; r < _redovi.Count; r++)
            {
                if (!_redovi[r].IsVisible) skriveni.Add(r - 1);
                if (r < _fixed || _redovi[r].JeCvor) zamrznuti.Add(r - 1);
            }
            foreach (var i in _skriveni.Union(skriveni))
            {
                bool sakrij = skriveni.Contains(i);
                if (_skriveni.Contains(i) == sakrij && g.DgvRows[i].Visible == !sakrij) continue;
                try
                {
                    if (sakrij && i == red) g.CurrentCell = null;
                    g.DgvRows[i].Visible = !sakrij;
                }
                catch (InvalidOperationException) { }
            }
            foreach (var i in _zamrznuti.Union(zamrznuti))
            {
                bool z = zamrznuti.Contains(i);
                try
                {
                    g.DgvRows[i].ReadOnly = z;
                    if (i < _fixed - 1) g.DgvRows[i].Frozen = z;
                }
                catch (InvalidOperationException) { }
            }
            _skriveni = skriveni;
            _zamrznuti = zamrznuti;
            // The cursor does not stay on a fixed row.
            if (g.CurrentCell != null && g.CurrentCell.RowIndex < _fixed - 1)
            {
                int prvi = GetNext(_fixed - 1);
                try { g.CurrentCell = prvi > 0 ? g.DgvRows[prvi - 1].Cells[g.CurrentCell.ColumnIndex] : null; }
                catch (InvalidOperationException) { }
            }
        }
    }

    public class Column
    {
        private readonly ColumnCollection _kolekcija;
        private string _name = "";
        private string _caption;
        private string _format;
        private bool _visible = true;
        private bool _allowEditing = true;
        private int _width = -1;
        private int _minWidth;
        private string _starWidth;
        private TextAlignEnum? _textAlign;
        private Type _dataType;

        internal Column(ColumnCollection kolekcija)
        {
            _kolekcija = kolekcija;
            StyleNew = new CellStyle(null);
            Filter = new ColumnFilter();
        }

        /// <summary>The bound item property, or null for an unbound column.</summary>
        internal PropertyDescriptor Svojstvo { get; set; }
        internal bool Generisana { get; set; }
        internal DataGridViewColumn Dgv { get; set; }

        public int Index => _kolekcija.IndexOf(this);

        public string Name
        {
            get => _name;
            set { _name = value; Promena(); }
        }

        public string Caption
        {
            get => _caption ?? _name;
            set { _caption = value; Promena(); }
        }

        public Type DataType
        {
            get
            {
                var t = Svojstvo?.PropertyType ?? _dataType ?? typeof(object);
                return Nullable.GetUnderlyingType(t) ?? t;
            }
            set => _dataType = value;
        }

        public string Format
        {
            get => _format;
            set { _format = value; Promena(); }
        }

        public bool Visible
        {
            get => _visible;
            set { _visible = value; Promena(); }
        }

        public bool AllowEditing
        {
            get => _allowEditing;
            set { _allowEditing = value; Promena(); }
        }

        public int Width
        {
            get => _width;
            set { _width = value; Promena(); }
        }

        /// <summary>The width as shown on the screen.</summary>
        public int WidthDisplay
        {
            get
            {
                if (Index < _kolekcija.Fixed) return _kolekcija.Grid.RowHeadersVisible ? _kolekcija.Grid.RowHeadersWidth : 0;
                return Dgv != null && Dgv.DataGridView != null ? Dgv.Width : (_width > 0 ? _width : 100);
            }
            set
            {
                if (Index < _kolekcija.Fixed) _kolekcija.Grid.RowHeadersWidth = Math.Max(value, 4);
                else Width = value;
            }
        }

        public int MinWidth
        {
            get => _minWidth;
            set { _minWidth = value; Promena(); }
        }

        /// <summary>"*" makes the column take up the width the others leave.</summary>
        public string StarWidth
        {
            get => _starWidth;
            set { _starWidth = value; Promena(); }
        }

        public TextAlignEnum TextAlign
        {
            get => _textAlign ?? TextAlignEnum.GeneralCenter;
            set { _textAlign = value; Promena(); }
        }

        public CellStyle StyleNew { get; }

        public ColumnFilter Filter { get; }

        internal void SirinaIzGrida(int w) => _width = w;

        private void Promena()
        {
            if (Dgv != null) Primeni();
        }

        internal void Primeni()
        {
            var d = Dgv;
            d.Name = _name ?? "";
            d.HeaderText = Caption ?? "";
            d.Visible = _visible;
            d.ReadOnly = !_allowEditing || !_kolekcija.Grid.AllowEditing || (Svojstvo != null && Svojstvo.IsReadOnly);
            if (_minWidth > 0) d.MinimumWidth = _minWidth;
            if (_starWidth != null && _starWidth.Contains("*")) d.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            else if (_width > 0 && d.Width != _width) d.Width = Math.Max(_width, d.MinimumWidth);
            d.DefaultCellStyle.Format = _format ?? "";
            var tip = DataType;
            bool broj = tip == typeof(decimal) || tip == typeof(double) || tip == typeof(float) || tip == typeof(int) || tip == typeof(long) || tip == typeof(short);
            d.DefaultCellStyle.Alignment = _textAlign == TextAlignEnum.RightCenter || (_textAlign == null && broj)
                ? DataGridViewContentAlignment.MiddleRight
                : DataGridViewContentAlignment.MiddleLeft;
        }
    }

    public class ColumnCollection : IEnumerable
    {
        private readonly List<Column> _kolone = new List<Column>();

        internal ColumnCollection(C1FlexGridBase grid)
        {
            Grid = grid;
            _kolone.Add(new Column(this));
        }

        internal C1FlexGridBase Grid { get; }

        public int Count => _kolone.Count;

        /// <summary>
        /// This is always 1 here and cannot be set, unlike ComponentOne's grid, where Cols.Fixed
        /// can be set; Insert and Povezi place every new column after this one.
        /// </summary>
        public int Fixed => 1;

        public Column this[int index] => _kolone[index];

        public Column this[string name]
        {
            get
            {
                int i = IndexOf(name);
                return i < 0 ? null : _kolone[i];
            }
        }

        internal int IndexOf(Column c) => _kolone.IndexOf(c);

        public int IndexOf(string name)
        {
            int i = _kolone.FindIndex(c => string.Equals(c.Name, name, StringComparison.Ordinal));
            return i >= 0 ? i : _kolone.FindIndex(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Adds an unbound column at the given position.</summary>
        public Column Insert(int index)
        {
            var c = new Column(this);
            _kolone.Insert(Math.Max(Fixed, Math.Min(index, _kolone.Count)), c);
            Grid.Osvezi();
            return c;
        }

        public IEnumerator GetEnumerator() => _kolone.ToList().GetEnumerator();

        internal Column ZaDgv(DataGridViewColumn d) => _kolone.FirstOrDefault(c => c.Dgv == d);

        /// <summary>
        /// Binds the columns whose name is an item property, adds a column for every other property,
        /// and drops generated columns whose property is gone.
        /// </summary>
        internal void Povezi(PropertyDescriptorCollection props)
        {
            var imena = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            if (props != null)
            {
                foreach (PropertyDescriptor p in props)
                {
                    imena.Add(p.Name);
                    var c = this[p.Name];
                    if (c == null || c.Index < Fixed)
                    {
                        c = new Column(this) { Generisana = true };
                        _kolone.Add(c);
                        c.Name = p.Name;
                        if (!string.IsNullOrEmpty(p.DisplayName) && p.DisplayName != p.Name) c.Caption = p.DisplayName;
                    }
                    c.Svojstvo = p;
                }
            }
            foreach (var c in _kolone.Skip(Fixed).ToList())
            {
                if (string.IsNullOrEmpty(c.Name) || !imena.Contains(c.Name))
                {
                    c.Svojstvo = null;
                    if (c.Generisana) _kolone.Remove(c);
                }
            }
        }

        /// <summary>Makes the DataGridView's columns match the non-fixed columns, in order.</summary>
        internal void SinhronizujKolone()
        {
            var g = Grid;
            var zeljene = _kolone.Skip(Fixed).ToList();
            foreach (var c in zeljene)
            {
                bool cek = c.DataType == typeof(bool);
                if (c.Dgv == null || (c.Dgv is DataGridViewCheckBoxColumn) != cek)
                {
                    c.Dgv = cek ? new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
                    c.Dgv.SortMode = DataGridViewColumnSortMode.NotSortable;
                }
            }
            var postojece = g.Columns.Cast<DataGridViewColumn>().ToList();
            if (!postojece.SequenceEqual(zeljene.Select(c => c.Dgv)))
            {
                if (g.IsCurrentCellInEditMode) g.CancelEdit();
                g.CurrentCell = null;
                g.Columns.Clear();
                foreach (var c in zeljene) g.Columns.Add(c.Dgv);
            }
            foreach (var c in zeljene) c.Primeni();
        }
    }
}
