// Stand-in for ComponentOne C1.Win.C1FlexGrid.C1FlexGrid (not served here), built on WinForms'
// DataGridView in virtual mode. Grid coordinates follow the callers: row 0 is the column header
// (Rows.Fixed = 1), column 0 is the row header (Cols.Fixed = 1); grid row r is DataGridView row r - 1
// and grid column c is DataGridView column c - 1. Data rows are bound to the items of the data
// source (DataTable/DataView, BindingSource, IList, any IEnumerable); columns come from the item
// properties. The layout strings ColumnInfo/StyleInfo are kept but not read.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
    public class C1FlexGrid : C1FlexGridBase
    {
    }

    public class C1FlexGridBase : DataGridView
    {
        private object _dataSource;
        private string _dataMember = "";
        private IList _lista;
        private int _zaustavljeno;
        private bool _cekaOsvezavanje;
        private string _pretraga = "";
        private bool _allowEditing = true;
        private SelectionModeEnum _selectionMode;
        private AutoSearchEnum _autoSearch;
        private string _autoTekst = "";
        private DateTime _autoVreme;
        private readonly Dictionary<(Row, Column), CellStyle> _stiloviCelija = new Dictionary<(Row, Column), CellStyle>();
        private Control _editor;

        public C1FlexGridBase()
        {
            Rows = new RowCollection(this);
            Cols = new ColumnCollection(this);
            Styles = new CellStyleCollection();
            Tree = new GridTree();
            ColumnPickerInfo = new ColumnPickerInfo();
            VirtualMode = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            base.AutoGenerateColumns = false;
            RowHeadersWidth = 24;
            BackgroundColor = SystemColors.Window;
            CellValueNeeded += (s, e) => e.Value = VrednostZaPrikaz(e.RowIndex + 1, e.ColumnIndex + Cols.Fixed);
            CellValuePushed += OnCellValuePushed;
            CellBeginEdit += (s, e) => e.Cancel = AfterBeforeEdit(BeforeEdit, e.RowIndex + 1, e.ColumnIndex + Cols.Fixed);
            CellEndEdit += (s, e) =>
            {
                if (!(base.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn))
                    AfterBeforeEdit(AfterEdit, e.RowIndex + 1, e.ColumnIndex + Cols.Fixed);
            };
            CellFormatting += OnCellFormatting;
            CellPainting += (s, e) =>
            {
                // Fixed and subtotal rows show no check box.
                if (e.RowIndex < 0 || e.ColumnIndex < 0 || !(base.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn)) return;
                int row = e.RowIndex + 1;
                if (row < Rows.Count && (row < Rows.Fixed || Rows[row].JeCvor))
                {
                    e.PaintBackground(e.CellBounds, false);
                    e.Handled = true;
                }
            };
            CurrentCellDirtyStateChanged += (s, e) =>
            {
                if (CurrentCell is DataGridViewCheckBoxCell && IsCurrentCellDirty)
                    CommitEdit(DataGridViewDataErrorContexts.Commit);
            };
            DataError += (s, e) => e.ThrowException = false;
            EditingControlShowing += OnEditingControlShowing;
            ColumnHeaderMouseClick += OnColumnHeaderMouseClick;
            ColumnWidthChanged += (s, e) =>
            {
                var col = Cols.ZaDgv(e.Column);
                if (col != null) col.SirinaIzGrida(e.Column.Width);
            };
            CurrentCellChanged += (s, e) => PomeriPoziciju();
        }

        /// <summary>As the bound grid does, the current row becomes the current item of the bound list.</summary>
        private void PomeriPoziciju()
        {
            if (_dataSource == null || CurrentCell == null || BindingContext == null) return;
            int red = CurrentCell.RowIndex + 1;
            if (red >= Rows.Count || Rows[red].DataSource == null) return;
            CurrencyManager cm;
            try { cm = BindingContext[_dataSource, _dataMember] as CurrencyManager; }
            catch (Exception) { return; }
            int i = cm == null ? -1 : cm.List.IndexOf(Rows[red].DataSource);
            if (i >= 0 && cm.Position != i) cm.Position = i;
        }

        #region Events

        public event RowColEventHandler AfterEdit;
        public event RowColEventHandler BeforeEdit;
        public event OwnerDrawCellEventHandler OwnerDrawCell;
        public event KeyEditEventHandler KeyDownEdit;
        public event EventHandler AfterFilter;

        #endregion

        #region Properties

        public new RowCollection Rows { get; }
        public ColumnCollection Cols { get; }
        public CellStyleCollection Styles { get; }
        public GridTree Tree { get; }
        public ColumnPickerInfo ColumnPickerInfo { get; }

        public string ColumnInfo { get; set; }
        public string StyleInfo { get; set; }
        public new bool AutoGenerateColumns { get; set; } = true;
        public AllowDraggingEnum AllowDragging { get; set; }
        public AllowResizingEnum AllowResizing { get; set; }
        public bool AllowFiltering { get; set; }
        public bool AutoClipboard { get; set; }
        public new ClipboardCopyModeEnum ClipboardCopyMode { get; set; }
        public KeyActionEnum KeyActionEnter { get; set; }
        public DrawModeEnum DrawMode { get; set; }
        public FocusRectEnum FocusRect { get; set; }
        public VisualStyle VisualStyle { get; set; }

        public AutoSearchEnum AutoSearch
        {
            get => _autoSearch;
            set => _autoSearch = value;
        }

        public bool AllowEditing
        {
            get => _allowEditing;
            set
            {
                _allowEditing = value;
                ReadOnly = !value;
                Cols.SinhronizujKolone();
            }
        }

        public new SelectionModeEnum SelectionMode
        {
            get => _selectionMode;
            set
            {
                _selectionMode = value;
                base.SelectionMode = value == SelectionModeEnum.RowRange
                    ? DataGridViewSelectionMode.FullRowSelect
                    : DataGridViewSelectionMode.RowHeaderSelect;
            }
        }

        /// <summary>Fits the column widths to their contents, now and after each binding.</summary>
        public bool AutoResize
        {
            get => _autoResize;
            set
            {
                _autoResize = value;
                if (value) AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);
            }
        }

        private bool _autoResize;

        /// <summary>
        /// Redraw maps onto the BeginUpdate/EndUpdate counter, so two Redraw = false need two
        /// Redraw = true before Osvezi runs again. Only that refresh and SetData's row invalidation
        /// wait; the control still repaints. The library's Redraw = false stops painting the grid.
        /// </summary>
        public bool Redraw
        {
            get => _zaustavljeno == 0;
            set
            {
                if (value) EndUpdate();
                else BeginUpdate();
            }
        }

        /// <summary>The bound list or BindingSource, exactly as it was given.</summary>
        public new object DataSource
        {
            get => _dataSource;
            set => SetDataBinding(value, _dataMember);
        }

        /// <summary>The current row, or -1 when no cell is current.</summary>
        public int Row
        {
            get => CurrentCell == null ? -1 : CurrentCell.RowIndex + 1;
            set => Select(value, CurrentCell == null ? Cols.Fixed : CurrentCell.ColumnIndex + Cols.Fixed);
        }

        public int TopRow
        {
            get => FirstDisplayedScrollingRowIndex + 1;
            set
            {
                int i = value - 1;
                if (i >= 0 && i < base.Rows.Count && base.Rows[i].Visible && !base.Rows[i].Frozen)
                {
                    try { FirstDisplayedScrollingRowIndex = i; } catch (InvalidOperationException) { }
                }
            }
        }

        /// <summary>The rows of the selected cells.</summary>
        public CellRange Selection
        {
            get
            {
                var redovi = SelectedCells.Cast<DataGridViewCell>().Select(c => c.RowIndex + 1).ToList();
                if (redovi.Count == 0 && CurrentCell != null) redovi.Add(CurrentCell.RowIndex + 1);
                if (redovi.Count == 0) return new CellRange(this, -1, -1, -1, -1);
                int c0 = CurrentCell == null ? Cols.Fixed : CurrentCell.ColumnIndex + Cols.Fixed;
                return new CellRange(this, redovi.Min(), redovi.Max(), c0, c0);
            }
        }

        public new object this[int row, int col]
        {
            get => GetData(row, col);
            set => SetData(row, col, value);
        }

        #endregion

        #region Binding

        public void SetDataBinding(object dataSource, string dataMember) => SetDataBinding(dataSource, dataMember, false);

        public void SetDataBinding(object dataSource, string dataMember, bool hideGroupingColumns)
        {
            Odjavi();
            _dataSource = dataSource;
            _dataMember = dataMember ?? "";
            if (_dataSource is IBindingList bl) bl.ListChanged += OnListChanged;
            else if (_dataSource is INotifyCollectionChanged nc) nc.CollectionChanged += OnCollectionChanged;
            Povezi(true);
        }

        private void Odjavi()
        {
            if (_dataSource is IBindingList bl) bl.ListChanged -= OnListChanged;
            else if (_dataSource is INotifyCollectionChanged nc) nc.CollectionChanged -= OnCollectionChanged;
        }

        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemChanged && e.NewIndex >= 0)
            {
                Invalidate();
                return;
            }
            bool kolone = e.ListChangedType == ListChangedType.Reset
                          || e.ListChangedType == ListChangedType.PropertyDescriptorAdded
                          || e.ListChangedType == ListChangedType.PropertyDescriptorChanged
                          || e.ListChangedType == ListChangedType.PropertyDescriptorDeleted;
            if (IsHandleCreated && InvokeRequired) BeginInvoke(new Action(() => Povezi(kolone)));
            else Povezi(kolone);
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => Povezi(false);

        /// <summary>Reads the data source again: columns (when asked) and the data rows.</summary>
        private void Povezi(bool kolone)
        {
            if (IsCurrentCellInEditMode) CancelEdit();
            _lista = Lista(_dataSource, _dataMember);
            if (kolone)
            {
                Cols.Povezi(_dataSource == null ? null : Svojstva(_dataSource, _dataMember, _lista));
            }
            _stiloviCelija.Clear();
            Rows.Povezi(_lista);
            Osvezi();
            if (AutoResize) AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);
        }

        private static PropertyDescriptorCollection Svojstva(object izvor, string clan, IList lista)
        {
            PropertyDescriptorCollection props = null;
            try
            {
                props = string.IsNullOrEmpty(clan)
                    ? ListBindingHelper.GetListItemProperties(izvor)
                    : ListBindingHelper.GetListItemProperties(izvor, clan, null);
            }
            catch (Exception) { }
            if (props != null && props.Count > 0) return props;
            if (lista is ITypedList tl) return tl.GetItemProperties(null);
            var tip = new[] { izvor.GetType(), lista.GetType() }.SelectMany(x => x.GetInterfaces().Concat(new[] { x }))
                .Where(t => t.IsGenericType && (t.GetGenericTypeDefinition() == typeof(IList<>) || t.GetGenericTypeDefinition() == typeof(IEnumerable<>)))
                .Select(t => t.GetGenericArguments()[0]).FirstOrDefault(t => t != typeof(object));
            if (tip != null) return TypeDescriptor.GetProperties(tip);
            return lista.Count > 0 && lista[0] != null ? TypeDescriptor.GetProperties(lista[0]) : null;
        }

        private static IList Lista(object izvor, string clan)
        {
            if (izvor == null) return new object[0];
            object lista = izvor;
            try { lista = ListBindingHelper.GetList(izvor, clan); } catch (Exception) { }
            if (lista is IListSource ls) lista = ls.GetList();
            if (lista is IList il) return il;
            if (lista is IEnumerable en) return en.Cast<object>().ToList();
            return new[] { lista };
        }

        #endregion

        #region Data

        public object GetData(int row, int col)
        {
            if (row < 0 || row >= Rows.Count || col < 0 || col >= Cols.Count) return null;
            var r = Rows[row];
            var c = Cols[col];
            if (row == 0) return c.Caption;
            if (r.DataSource != null && c.Svojstvo != null)
            {
                try { return c.Svojstvo.GetValue(r.DataSource); }
                catch (Exception) { return null; }
            }
            return r.Vrednosti.TryGetValue(c, out var v) ? v : null;
        }

        public object GetData(int row, string colName)
        {
            int c = Cols.IndexOf(colName);
            return c < 0 ? null : GetData(row, c);
        }

        public bool SetData(int row, int col, object value)
        {
            if (row < 0 || row >= Rows.Count || col < 0 || col >= Cols.Count) return false;
            var r = Rows[row];
            var c = Cols[col];
            if (row == 0)
            {
                c.Caption = Convert.ToString(value);
                return true;
            }
            if (r.DataSource != null && c.Svojstvo != null)
            {
                if (c.Svojstvo.IsReadOnly) return false;
                try
                {
                    c.Svojstvo.SetValue(r.DataSource, Pretvori(value, c.Svojstvo.PropertyType));
                    if (r.DataSource is DataRowView drv) drv.EndEdit();
                }
                catch (Exception)
                {
                    return false;
                }
            }
            else
            {
                r.Vrednosti[c] = value;
            }
            if (_zaustavljeno == 0 && row - 1 < base.Rows.Count) InvalidateRow(row - 1);
            return true;
        }

        public bool SetData(int row, string colName, object value)
        {
            int c = Cols.IndexOf(colName);
            return c >= 0 && SetData(row, c, value);
        }

        internal static object Pretvori(object value, Type tip)
        {
            var osnovni = Nullable.GetUnderlyingType(tip) ?? tip;
            if (value == null || value == DBNull.Value || (value is string s0 && s0.Length == 0 && osnovni != typeof(string)))
                return tip.IsValueType && Nullable.GetUnderlyingType(tip) == null ? Activator.CreateInstance(tip) : null;
            if (osnovni.IsInstanceOfType(value)) return value;
            if (osnovni.IsEnum) return value is string se ? Enum.Parse(osnovni, se) : Enum.ToObject(osnovni, value);
            if (value is string str)
            {
                var conv = TypeDescriptor.GetConverter(osnovni);
                return conv.ConvertFromString(null, CultureInfo.CurrentCulture, str);
            }
            return Convert.ChangeType(value, osnovni, CultureInfo.CurrentCulture);
        }

        private object VrednostZaPrikaz(int row, int col)
        {
            var v = GetData(row, col);
            if (col < Cols.Count && Cols[col].Dgv is DataGridViewCheckBoxColumn && !(v is bool)) return null;
            return v;
        }

        /// <summary>A check box cell ends its edit here; other cells raise AfterEdit when the editor closes.</summary>
        private void OnCellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            int row = e.RowIndex + 1, col = e.ColumnIndex + Cols.Fixed;
            SetData(row, col, e.Value);
            if (base.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn) AfterBeforeEdit(AfterEdit, row, col);
        }

        private bool AfterBeforeEdit(RowColEventHandler h, int row, int col)
        {
            var args = new RowColEventArgs(row, col);
            h?.Invoke(this, args);
            return args.Cancel;
        }

        public int FindRow(object value, int rowStart, int col, bool caseSensitive)
        {
            for (int r = Math.Max(rowStart, 0); r < Rows.Count; r++)
            {
                var v = GetData(r, col);
                if (Equals(v, value)) return r;
                if (v != null && value != null && string.Equals(Convert.ToString(v), Convert.ToString(value),
                        caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase))
                    return r;
            }
            return -1;
        }

        public int FindRow(object value, int rowStart, int col) => FindRow(value, rowStart, col, false);

        #endregion

        #region Navigation

        public void Select(int row, int col)
        {
            int i = row - 1, j = Math.Max(col, Cols.Fixed) - Cols.Fixed;
            if (i < 0 || i >= base.Rows.Count || !base.Rows[i].Visible) return;
            if (j >= ColumnCount || !base.Columns[j].Visible)
            {
                var prva = base.Columns.GetFirstColumn(DataGridViewElementStates.Visible);
                if (prva == null) return;
                j = prva.Index;
            }
            try
            {
                CurrentCell = base[j, i];
                if (_selectionMode == SelectionModeEnum.RowRange) base.Rows[i].Selected = true;
            }
            catch (InvalidOperationException) { }
        }

        public void ShowCell(int row, int col)
        {
            int i = row - 1;
            if (i < 0 || i >= base.Rows.Count || !base.Rows[i].Visible || base.Rows[i].Frozen) return;
            if (base.Rows[i].Displayed) return;
            try { FirstDisplayedScrollingRowIndex = i; } catch (InvalidOperationException) { }
        }

        public void StartEditing(int row, int col)
        {
            Select(row, col);
            if (CurrentCell != null && CurrentCell.RowIndex == row - 1) BeginEdit(true);
        }

        /// <summary>
        /// Only data cells are reported as Cell. Any other hit, headers included, comes back as
        /// None, with row 0 for the column header and -1 elsewhere. The library names header,
        /// resize and other areas with their own hit types.
        /// </summary>
        public new C1.Win.C1FlexGrid.HitTestInfo HitTest(int x, int y)
        {
            var h = base.HitTest(x, y);
            if (h.Type == DataGridViewHitTestType.Cell)
                return new C1.Win.C1FlexGrid.HitTestInfo(HitTestTypeEnum.Cell, h.RowIndex + 1, h.ColumnIndex + Cols.Fixed);
            return new C1.Win.C1FlexGrid.HitTestInfo(HitTestTypeEnum.None, h.Type == DataGridViewHitTestType.ColumnHeader ? 0 : -1,
                h.ColumnIndex < 0 ? 0 : h.ColumnIndex + Cols.Fixed);
        }

        public CellRange GetCellRange(int row, int col) => new CellRange(this, row, row, col, col);

        internal CellStyle StilCelije(int row, int col, bool napravi)
        {
            if (row < 0 || row >= Rows.Count || col < 0 || col >= Cols.Count) return null;
            var kljuc = (Rows[row], Cols[col]);
            if (!_stiloviCelija.TryGetValue(kljuc, out var s) && napravi)
            {
                s = new CellStyle(null);
                _stiloviCelija[kljuc] = s;
            }
            return s;
        }

        #endregion

        #region Update

        public void BeginUpdate() => _zaustavljeno++;

        public void EndUpdate()
        {
            if (_zaustavljeno > 0) _zaustavljeno--;
            if (_zaustavljeno == 0 && _cekaOsvezavanje) Osvezi();
        }

        /// <summary>Brings the DataGridView's columns and rows in line with Cols and Rows.</summary>
        internal void Osvezi()
        {
            if (_zaustavljeno > 0)
            {
                _cekaOsvezavanje = true;
                return;
            }
            _cekaOsvezavanje = false;
            Cols.SinhronizujKolone();
            Rows.SinhronizujRedove();
            Invalidate();
        }

        internal bool Zaustavljeno => _zaustavljeno > 0;

        internal DataGridViewRowCollection DgvRows => base.Rows;

        #endregion

        #region Subtotal, sort, search, filter

        public void Subtotal(AggregateEnum function) => Subtotal(function, 0, -1, -1, null);

        public void Subtotal(AggregateEnum function, int level, int groupOn, int totalOn) =>
            Subtotal(function, level, groupOn, totalOn, null);

        /// <summary>
        /// Clear removes every subtotal row. Sum adds (or reuses) a total row: with groupOn below zero
        /// one grand total row at the end, otherwise one row after each run of equal values in column
        /// groupOn; caption is a format string that gets the group value.
        /// </summary>
        public void Subtotal(AggregateEnum function, int level, int groupOn, int totalOn, string caption)
        {
            if (function == AggregateEnum.Clear)
            {
                Rows.UkloniCvorove();
                Osvezi();
                return;
            }
            // Any function other than Clear is summed through Saberi, where the library computes
            // the function it is given, such as a count or an average. A call with totalOn -1, as
            // the one-argument overload makes, returns here and adds nothing.
            if (totalOn < 0 || totalOn >= Cols.Count) return;
            var podaci = Rows.PodaciRedovi().ToList();
            if (groupOn < 0)
            {
                var cvor = Rows.Cvorovi().FirstOrDefault(r => r.Nivo == level && r.Grupa == null);
                if (cvor == null)
                {
                    cvor = new Row(Rows) { Nivo = level, JeCvor = true };
                    Rows.DodajNaKraj(cvor);
                }
                cvor.Vrednosti[Cols[totalOn]] = Saberi(podaci, totalOn);
                if (caption != null && Tree.Column >= 0 && Tree.Column < Cols.Count)
                    cvor.Vrednosti[Cols[Tree.Column]] = caption;
            }
            else
            {
                int i = 0;
                while (i < podaci.Count)
                {
                    var kljuc = GetData(podaci[i].Index, groupOn);
                    int j = i;
                    while (j < podaci.Count && Equals(GetData(podaci[j].Index, groupOn), kljuc)) j++;
                    var grupa = podaci.GetRange(i, j - i);
                    var posle = grupa[grupa.Count - 1];
                    var cvor = Rows.CvorPosle(posle, level);
                    if (cvor == null)
                    {
                        cvor = new Row(Rows) { Nivo = level, JeCvor = true, Grupa = kljuc ?? "" };
                        Rows.UmetniPosle(posle, cvor);
                    }
                    cvor.Vrednosti[Cols[totalOn]] = Saberi(grupa, totalOn);
                    if (caption != null)
                        cvor.Vrednosti[Cols[groupOn]] = string.Format(caption, kljuc);
                    i = j;
                }
            }
            Osvezi();
        }

        private decimal Saberi(IEnumerable<Row> redovi, int col)
        {
            decimal s = 0;
            foreach (var r in redovi)
            {
                var v = GetData(r.Index, col);
                if (v == null || v == DBNull.Value) continue;
                try { s += Convert.ToDecimal(v, CultureInfo.CurrentCulture); } catch (Exception) { }
            }
            return s;
        }

        /// <summary>Sorts the data rows by the columns col1..col2 (the bound list keeps its order).</summary>
        public void Sort(SortFlags flags, int col1, int col2)
        {
            int od = Math.Max(col1, 0), dO = Math.Min(col2, Cols.Count - 1);
            Comparison<Row> poredi = (a, b) =>
            {
                for (int c = od; c <= dO; c++)
                {
                    int x = Uporedi(GetData(a.Index, c), GetData(b.Index, c));
                    if (x != 0) return (flags & SortFlags.Ascending) != 0 || flags == SortFlags.None ? x : -x;
                }
                return 0;
            };
            Rows.Sortiraj(poredi);
            Osvezi();
        }

        private static int Uporedi(object a, object b)
        {
            if (a == null || a == DBNull.Value) return b == null || b == DBNull.Value ? 0 : -1;
            if (b == null || b == DBNull.Value) return 1;
            if (a.GetType() == b.GetType() && a is IComparable ca) return ca.CompareTo(b);
            try { return Convert.ToDecimal(a).CompareTo(Convert.ToDecimal(b)); }
            catch (Exception) { return string.Compare(Convert.ToString(a), Convert.ToString(b), StringComparison.CurrentCulture); }
        }

        /// <summary>Highlights the cells whose text holds the search text; an empty text clears it.</summary>
        public void ApplySearch(string text, SearchHighlightMode mode)
        {
            _pretraga = text ?? "";
            Invalidate();
        }

        public void ApplySearch(string text) => ApplySearch(text, SearchHighlightMode.All);

        public void ApplySearch() => ApplySearch(_pretraga, SearchHighlightMode.All);

        public void ClearFilter(Column col)
        {
            col?.Filter.Reset();
            PrimeniFiltere();
        }

        private void PrimeniFiltere()
        {
            var aktivne = Cols.Cast<Column>().Where(c => c.Filter.IsActive).ToList();
            foreach (var r in Rows.PodaciRedovi())
            {
                r.Filtriran = aktivne.Any(c =>
                    (Tekst(r.Index, c.Index) ?? "").IndexOf(c.Filter.Tekst, StringComparison.CurrentCultureIgnoreCase) < 0);
            }
            Osvezi();
            AfterFilter?.Invoke(this, EventArgs.Empty);
        }

        private void OnColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // With AllowFiltering, a right click on a column header opens a small text box. OK
            // keeps a data row only if its formatted text in that column holds the entered text,
            // in any case, and X clears the filter. The library instead shows filter buttons in
            // the headers with its own filter editors.
            if (!AllowFiltering || e.Button != MouseButtons.Right) return;
            var col = Cols.ZaDgv(base.Columns[e.ColumnIndex]);
            if (col == null) return;
            using (var f = new Form { Text = col.Caption ?? col.Name, FormBorderStyle = FormBorderStyle.FixedToolWindow, StartPosition = FormStartPosition.CenterParent, ClientSize = new Size(260, 60) })
            {
                var t = new TextBox { Text = col.Filter.Tekst, Location = new Point(8, 8), Width = 244 };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(96, 32) };
                var ponisti = new Button { Text = "X", DialogResult = DialogResult.Abort, Location = new Point(176, 32) };
                f.Controls.AddRange(new Control[] { t, ok, ponisti });
                f.AcceptButton = ok;
                var rez = f.ShowDialog(FindForm());
                if (rez == DialogResult.OK) col.Filter.Tekst = t.Text ?? "";
                else if (rez == DialogResult.Abort) col.Filter.Reset();
                else return;
            }
            PrimeniFiltere();
        }

        #endregion

        #region Export

        public void SaveExcel(string fileName, FileFlags flags) => SaveExcel(fileName, "Sheet1", flags);

        /// <summary>Writes the visible rows and columns to an .xlsx workbook (whatever the extension).</summary>
        public void SaveExcel(string fileName, string sheetName, FileFlags flags)
        {
            var knjiga = new C1.C1Excel.C1XLBook();
            var list = knjiga.Sheets[0];
            list.Name = string.IsNullOrEmpty(sheetName) ? "Sheet1" : sheetName;
            bool fiksni = (flags & FileFlags.IncludeFixedCells) != 0;
            bool kaoPrikaz = (flags & FileFlags.AsDisplayed) != 0;
            var kolone = Cols.Cast<Column>().Where(c => c.Index >= Cols.Fixed && c.Visible).ToList();
            int red = 0;
            for (int r = 0; r < Rows.Count; r++)
            {
                if (r < Rows.Fixed && !fiksni) continue;
                if (r >= Rows.Fixed && !Rows[r].IsVisible) continue;
                for (int k = 0; k < kolone.Count; k++)
                {
                    var v = GetData(r, kolone[k].Index);
                    if (v == null || v == DBNull.Value) continue;
                    bool broj = v is decimal || v is double || v is float || v is int || v is long || v is short || v is DateTime;
                    list[red, k].Value = kaoPrikaz && !broj ? Tekst(r, kolone[k].Index) : v;
                }
                red++;
            }
            knjiga.Save(fileName, C1.C1Excel.FileFormat.OpenXml);
        }

        internal string Tekst(int row, int col)
        {
            var v = GetData(row, col);
            if (v == null || v == DBNull.Value) return "";
            var format = Cols[col].Format;
            if (!string.IsNullOrEmpty(format) && v is IFormattable f) return f.ToString(format, CultureInfo.CurrentCulture);
            return Convert.ToString(v, CultureInfo.CurrentCulture);
        }

        #endregion

        #region Painting and keys

        private void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            int row = e.RowIndex + 1, col = e.ColumnIndex + Cols.Fixed;
            if (row >= Rows.Count || col >= Cols.Count) return;
            var r = Rows[row];
            var c = Cols[col];
            if (r.JeCvor || row < Rows.Fixed)
            {
                e.CellStyle.BackColor = SystemColors.Control;
                e.CellStyle.Font = new Font(e.CellStyle.Font ?? Font, FontStyle.Bold);
            }
            CellStyle iz = null;
            string tekst = null;
            bool tekstDat = false;
            // The handler runs while the cell is being formatted, not painted. Only the Style it
            // sets and a changed Text take effect, and the Text replaces the shown value; the
            // library lets the handler draw the cell itself.
            if (DrawMode == DrawModeEnum.OwnerDraw && OwnerDrawCell != null)
            {
                var a = new OwnerDrawCellEventArgs(row, col, Tekst(row, col));
                var pre = a.Text;
                OwnerDrawCell(this, a);
                iz = a.Style;
                if (!string.Equals(pre, a.Text)) { tekst = a.Text; tekstDat = true; }
            }
            c.StyleNew.Primeni(e.CellStyle);
            r.Style?.Primeni(e.CellStyle);
            StilCelije(row, col, false)?.Primeni(e.CellStyle);
            iz?.Primeni(e.CellStyle);
            if (_pretraga.Length > 0 && row >= Rows.Fixed &&
                Tekst(row, col).IndexOf(_pretraga, StringComparison.CurrentCultureIgnoreCase) >= 0)
            {
                e.CellStyle.BackColor = Color.Yellow;
            }
            if (tekstDat)
            {
                e.Value = tekst;
                e.FormattingApplied = true;
            }
            else if (e.Value is IFormattable f && !string.IsNullOrEmpty(e.CellStyle.Format))
            {
                e.Value = f.ToString(e.CellStyle.Format, CultureInfo.CurrentCulture);
                e.FormattingApplied = true;
            }
        }

        private void OnEditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (_editor == e.Control) return;
            if (_editor != null) _editor.KeyDown -= EditorKeyDown;
            _editor = e.Control;
            _editor.KeyDown += EditorKeyDown;
        }

        private void EditorKeyDown(object sender, KeyEventArgs e)
        {
            if (CurrentCell == null) return;
            var a = new KeyEditEventArgs(CurrentCell.RowIndex + 1, CurrentCell.ColumnIndex + Cols.Fixed, e.KeyData);
            KeyDownEdit?.Invoke(this, a);
            if (a.Handled) e.Handled = true;
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            var kod = keyData & Keys.KeyCode;
            if (IsCurrentCellInEditMode && CurrentCell != null && (kod == Keys.Return || kod == Keys.Tab || kod == Keys.Escape))
            {
                var a = new KeyEditEventArgs(CurrentCell.RowIndex + 1, CurrentCell.ColumnIndex + Cols.Fixed, keyData);
                KeyDownEdit?.Invoke(this, a);
            }
            // Only None changes Enter, which then does nothing outside edit mode. Every other
            // setting falls through to DataGridView, which moves down a row, so a setting that
            // moves across in the library moves down here.
            if (kod == Keys.Return && !IsCurrentCellInEditMode && KeyActionEnter == KeyActionEnum.None) return true;
            return base.ProcessDialogKey(keyData);
        }

        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && !IsCurrentCellInEditMode && KeyActionEnter == KeyActionEnum.None) return true;
            return base.ProcessDataGridViewKey(e);
        }

        /// <summary>AutoSearch: typed letters move to the next row whose cell in the current column starts with them.</summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (_autoSearch != AutoSearchEnum.None && !IsCurrentCellInEditMode && !char.IsControl(e.KeyChar)
                && (!_allowEditing || CurrentCell == null || CurrentCell.ReadOnly))
            {
                if ((DateTime.Now - _autoVreme).TotalSeconds > 1.5) _autoTekst = "";
                _autoVreme = DateTime.Now;
                _autoTekst += e.KeyChar;
                int col = CurrentCell == null ? Cols.Fixed : CurrentCell.ColumnIndex + Cols.Fixed;
                int od = _autoSearch == AutoSearchEnum.FromCursor && Row >= Rows.Fixed ? Row : Rows.Fixed;
                for (int k = 0; k < Rows.Count - Rows.Fixed; k++)
                {
                    int r = Rows.Fixed + (od - Rows.Fixed + k) % (Rows.Count - Rows.Fixed);
                    if (Rows[r].IsVisible && Tekst(r, col).StartsWith(_autoTekst, StringComparison.CurrentCultureIgnoreCase))
                    {
                        Select(r, col);
                        ShowCell(r, col);
                        break;
                    }
                }
                e.Handled = true;
                return;
            }
            base.OnKeyPress(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Odjavi();
            base.Dispose(disposing);
        }

        #endregion
    }

    /// <summary>A block of cells; GetCellRange(r, c).StyleNew gives that cell its own style.</summary>
    public class CellRange
    {
        private readonly C1FlexGridBase _grid;

        internal CellRange(C1FlexGridBase grid, int r1, int r2, int c1, int c2)
        {
            _grid = grid;
            TopRow = r1;
            BottomRow = r2;
            LeftCol = c1;
            RightCol = c2;
        }

        public int TopRow { get; }
        public int BottomRow { get; }
        internal int LeftCol { get; }
        internal int RightCol { get; }
        public bool IsValid => TopRow >= 0 && BottomRow >= TopRow && TopRow < _grid.Rows.Count;
        /// <summary>
        /// StyleNew gives only the top-left cell of the range its own style, so a range from
        /// Selection styles just one cell; the library applies the new style to every cell in the
        /// range.
        /// </summary>
        public CellStyle StyleNew => _grid.StilCelije(TopRow, LeftCol, true) ?? new CellStyle(null);
    }
}
