// Stand-in for ComponentOne C1.Win.C1FlexGrid (not served here): the enums and small types the forms
// in 003 and 008 set on their grids. The grid itself is in C1FlexGrid.cs beside this file.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
    /// <summary>
    /// Only Clear and Sum are defined here; the library's AggregateEnum also has values such as
    /// Average, Count, Max and Min, which this stub cannot express.
    /// </summary>
    public enum AggregateEnum { Clear, Sum }

    public enum AllowDraggingEnum { Columns, None }

    public enum AllowResizingEnum { Columns, Both }

    public enum AutoSearchEnum { None, FromTop, FromCursor }

    public enum ClipboardCopyModeEnum { None, DataAndRowHeaders }

    public enum ColumnPickerSearchMode { Default, None }

    public enum DrawModeEnum { Normal, OwnerDraw }

    [Flags]
    public enum FileFlags { None = 0, AsDisplayed = 1, IncludeFixedCells = 2 }

    public enum FocusRectEnum { Light, Inset, Raised }

    public enum HitTestTypeEnum { None, Cell }

    public enum KeyActionEnum { MoveDown, None }

    public enum SearchHighlightMode { All }

    /// <summary>
    /// Only Default and RowRange exist in this stub, while the library's SelectionModeEnum also
    /// offers modes such as Cell, Row, Column and ListBox.
    /// </summary>
    public enum SelectionModeEnum { Default, RowRange }

    [Flags]
    public enum SortFlags { None = 0, Ascending = 1 }

    public enum TextAlignEnum { GeneralCenter, RightCenter }

    public enum VisualStyle { Custom, Office2010Black, Office2010Silver, Office2016Colorful }

    public delegate void RowColEventHandler(object sender, RowColEventArgs e);

    public delegate void OwnerDrawCellEventHandler(object sender, OwnerDrawCellEventArgs e);

    public delegate void KeyEditEventHandler(object sender, KeyEditEventArgs e);

    public class RowColEventArgs : EventArgs
    {
        public RowColEventArgs(int row, int col)
        {
            Row = row;
            Col = col;
        }

        public int Row { get; }
        public int Col { get; }
        public bool Cancel { get; set; }
    }

    public class OwnerDrawCellEventArgs : EventArgs
    {
        internal OwnerDrawCellEventArgs(int row, int col, string text)
        {
            Row = row;
            Col = col;
            Text = text;
        }

        public int Row { get; }
        public int Col { get; }
        public string Text { get; set; }
        public CellStyle Style { get; set; }
    }

    public class KeyEditEventArgs : KeyEventArgs
    {
        public KeyEditEventArgs(int row, int col, Keys keyData) : base(keyData)
        {
            Row = row;
            Col = col;
        }

        public int Row { get; }
        public int Col { get; }
    }

    public class HitTestInfo
    {
        internal HitTestInfo(HitTestTypeEnum type, int row, int column)
        {
            Type = type;
            Row = row;
            Column = column;
        }

        public HitTestTypeEnum Type { get; }
        public int Row { get; }
        public int Column { get; }
    }

    /// <summary>Colours, font and format of a cell; an unset colour is Color.Empty.</summary>
    public class CellStyle
    {
        internal CellStyle(string name)
        {
            Name = name;
        }

        public string Name { get; }
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public Font Font { get; set; }
        public string Format { get; set; }

        internal void Primeni(DataGridViewCellStyle s)
        {
            if (!BackColor.IsEmpty) s.BackColor = BackColor;
            if (!ForeColor.IsEmpty) s.ForeColor = ForeColor;
            if (Font != null) s.Font = Font;
            if (!string.IsNullOrEmpty(Format)) s.Format = Format;
        }
    }

    public class CellStyleCollection
    {
        private readonly System.Collections.Generic.Dictionary<string, CellStyle> _stilovi =
            new System.Collections.Generic.Dictionary<string, CellStyle>(StringComparer.OrdinalIgnoreCase);

        public CellStyle Add(string name)
        {
            var s = new CellStyle(name);
            _stilovi[name] = s;
            return s;
        }

        /// <summary>The named style; a name not added yet gets an empty style.</summary>
        public CellStyle this[string name]
        {
            get
            {
                if (!_stilovi.TryGetValue(name, out var s)) s = Add(name);
                return s;
            }
        }
    }

    public class ColumnPickerInfo
    {
        public bool ShowToolButton { get; set; }
        public bool ShowColumnMenuItem { get; set; }
        public ColumnPickerSearchMode SearchMode { get; set; }
    }

    public class GridTree
    {
        public int Column { get; set; }
        public Image NodeImageCollapsed { get; set; }
        public Image NodeImageExpanded { get; set; }
    }

    /// <summary>The text filter a column holds; set from the column header's context menu.</summary>
    public class ColumnFilter
    {
        internal string Tekst { get; set; } = "";

        public bool IsActive => Tekst.Length > 0;

        public void Reset() => Tekst = "";

        public override string ToString() => Tekst;
    }
}

namespace C1.Win.C1FlexGrid
{
    /// <summary>Arguments of a request for a translated UI text (Izvestaji.cs handles it).</summary>
    public class GetLocalizedStringEventArgs : EventArgs
    {
        public GetLocalizedStringEventArgs(string componentName, string value)
        {
            ComponentName = componentName;
            Value = value;
        }

        public string ComponentName { get; }
        public string Value { get; set; }
    }
}
