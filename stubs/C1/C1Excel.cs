// Stand-in for ComponentOne C1.C1Excel (not served here), as far as the importers in 003 (Braverio,
// Cylavia, Sep) and 008 (ExcelImporterPlate/Casino, ExcelExporter) use it. Workbooks are read and
// written as .xlsx through MiniExcel; the old binary .xls format (Biff8) cannot be read, and any
// format other than Csv is written as .xlsx content. Styles are kept on the cells but not written.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using MiniExcelLibs;

namespace C1.C1Excel
{
    public enum FileFormat
    {
        Biff8,
        BiffX,
        OpenXml,
        OpenXmlTemplate,
        Csv
    }

    public enum CompatibilityMode
    {
        Excel2007
    }

    public class C1XLBook
    {
        public C1XLBook()
        {
            Sheets = new XLSheetCollection();
            Sheets.Dodaj(new XLSheet { Name = "Sheet1" });
        }

        public XLSheetCollection Sheets { get; }
        public string Author { get; set; }
        public CompatibilityMode CompatibilityMode { get; set; }
        public Font DefaultFont { get; } = new Font("Calibri", 11f);

        public void Load(string fileName) => Load(fileName, FileFormat.OpenXml, true);

        public void Load(string fileName, FileFormat format) => Load(fileName, format, true);

        public void Load(string fileName, FileFormat format, bool fillSheets)
        {
            var csv = format == FileFormat.Csv || Path.GetExtension(fileName).Equals(".csv", StringComparison.OrdinalIgnoreCase);
            if (!csv && !JeZip(fileName))
                throw new NotSupportedException("Format Excel 97-2003 (.xls) nije podržan; sačuvajte fajl kao .xlsx: " + fileName);

            Sheets.Obrisi();
            var imena = csv ? new List<string> { Path.GetFileNameWithoutExtension(fileName) } : MiniExcel.GetSheetNames(fileName);
            foreach (var ime in imena)
            {
                var sheet = new XLSheet { Name = ime };
                IEnumerable<object> redovi = csv
                    ? MiniExcel.Query(fileName, false, null, ExcelType.CSV)
                    : MiniExcel.Query(fileName, false, ime, ExcelType.XLSX);
                int r = 0;
                foreach (var o in redovi)
                {
                    var red = (IDictionary<string, object>)o;
                    foreach (var celija in red)
                    {
                        if (celija.Value == null) continue;
                        // Load fills in only values: Formula and Style stay empty. C1Excel, by
                        // contrast, also reads formulas and styles from the file.
                        sheet[r, KolonaIzSlova(celija.Key)].Value = celija.Value;
                    }
                    if (sheet.Rows.Count <= r) sheet.Rows.Produzi(r + 1);
                    r++;
                }
                Sheets.Dodaj(sheet);
            }
            if (Sheets.Count == 0) Sheets.Dodaj(new XLSheet { Name = "Sheet1" });
        }

        public void Save(string fileName, FileFormat format)
        {
            if (format == FileFormat.Csv)
            {
                var sb = new StringBuilder();
                var sheet = Sheets[0];
                for (int r = 0; r < sheet.Rows.Count; r++)
                {
                    var red = sheet.Rows[r];
                    sb.AppendLine(string.Join(",", Enumerable.Range(0, red.CellCount).Select(c =>
                    {
                        var t = red.GetCell(c)?.Text ?? "";
                        return t.IndexOfAny(new[] { ',', '"', '\n' }) >= 0 ? "\"" + t.Replace("\"", "\"\"") + "\"" : t;
                    })));
                }
                File.WriteAllText(fileName, sb.ToString(), Encoding.UTF8);
                return;
            }

            var listovi = new Dictionary<string, object>();
            foreach (XLSheet sheet in Sheets)
            {
                int kolona = Math.Max(1, Enumerable.Range(0, sheet.Rows.Count).Select(i => sheet.Rows[i].CellCount).DefaultIfEmpty(0).Max());
                var redovi = new List<Dictionary<string, object>>();
                for (int r = 0; r < sheet.Rows.Count; r++)
                {
                    var red = new Dictionary<string, object>();
                    for (int c = 0; c < kolona; c++)
                    {
                        var cell = sheet.Rows[r].GetCell(c);
                        // A cell holding only a Formula is saved with the formula text as a plain
                        // value, unlike C1Excel, which writes it as a formula.
                        red[SlovoKolone(c)] = cell?.Value ?? cell?.Formula;
                    }
                    redovi.Add(red);
                }
                var ime = string.IsNullOrEmpty(sheet.Name) ? "Sheet" + (listovi.Count + 1) : sheet.Name;
                while (listovi.ContainsKey(ime)) ime += "_";
                listovi[ime] = redovi;
            }
            if (File.Exists(fileName)) File.Delete(fileName);
            MiniExcel.SaveAs(fileName, listovi, false, "Sheet1", ExcelType.XLSX, null, true);
        }

        private static bool JeZip(string fileName)
        {
            using (var f = File.OpenRead(fileName))
                return f.ReadByte() == 'P' && f.ReadByte() == 'K';
        }

        internal static int KolonaIzSlova(string slova)
        {
            int c = 0;
            foreach (var ch in slova.ToUpperInvariant())
            {
                if (ch < 'A' || ch > 'Z') break;
                c = c * 26 + (ch - 'A' + 1);
            }
            return c - 1;
        }

        internal static string SlovoKolone(int c)
        {
            var s = "";
            for (c++; c > 0; c = (c - 1) / 26) s = (char)('A' + (c - 1) % 26) + s;
            return s;
        }
    }

    public class XLSheetCollection : IEnumerable
    {
        private readonly List<XLSheet> _listovi = new List<XLSheet>();

        internal void Dodaj(XLSheet s) => _listovi.Add(s);
        internal void Obrisi() => _listovi.Clear();

        public int Count => _listovi.Count;
        public XLSheet this[int index] => _listovi[index];

        public IEnumerator GetEnumerator() => _listovi.GetEnumerator();
    }

    public class XLSheet
    {
        public XLSheet()
        {
            Rows = new XLRowCollection();
            Columns = new XLColumnCollection();
        }

        public string Name { get; set; }
        public XLRowCollection Rows { get; }
        public XLColumnCollection Columns { get; }

        /// <summary>The cell at (row, col), made if it is not there yet.</summary>
        public XLCell this[int row, int col]
        {
            get
            {
                if (Rows.Count <= row) Rows.Produzi(row + 1);
                var c = Rows[row].Celija(col);
                if (Columns.Count <= col) Columns.Produzi(col + 1);
                return c;
            }
        }

        /// <summary>The cell at (row, col), or null where the sheet has none.</summary>
        public XLCell GetCell(int row, int col)
        {
            if (row < 0 || row >= Rows.Count) return null;
            return Rows[row].GetCell(col);
        }
    }

    public class XLRowCollection : IEnumerable<XLRow>
    {
        private readonly List<XLRow> _redovi = new List<XLRow>();

        internal void Produzi(int broj)
        {
            while (_redovi.Count < broj) _redovi.Add(new XLRow());
        }

        public int Count => _redovi.Count;
        public XLRow this[int index] => _redovi[index];

        public IEnumerator<XLRow> GetEnumerator() => _redovi.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class XLRow
    {
        private readonly List<XLCell> _celije = new List<XLCell>();

        internal XLCell Celija(int col)
        {
            while (_celije.Count <= col) _celije.Add(new XLCell());
            return _celije[col];
        }

        public int CellCount => _celije.Count;

        public XLCell GetCell(int col) => col >= 0 && col < _celije.Count ? _celije[col] : null;
    }

    public class XLCell
    {
        public object Value { get; set; }
        public string Formula { get; set; }
        public XLStyle Style { get; set; }

        public string Text => Value == null ? "" : Convert.ToString(Value, CultureInfo.CurrentCulture);
    }

    /// <summary>
    /// Columns carry no settings in this stub; C1Excel's XLColumn has width, visibility and style.
    /// </summary>
    public class XLColumn
    {
    }

    public class XLColumnCollection
    {
        private readonly List<XLColumn> _kolone = new List<XLColumn>();

        internal void Produzi(int broj)
        {
            while (_kolone.Count < broj) _kolone.Add(new XLColumn());
        }

        public int Count => _kolone.Count;

        public void Add(XLColumn column) => _kolone.Add(column);
    }

    public class XLStyle
    {
        /// <summary>
        /// The book argument is ignored here.
        /// </summary>
        public XLStyle(C1XLBook book)
        {
        }

        public string Format { get; set; }
        public Font Font { get; set; }

        /// <summary>Turns a .NET format string into an Excel number format.</summary>
        public static string FormatDotNetToXL(string format, CultureInfo culture)
        {
            if (string.IsNullOrEmpty(format)) return "General";
            char f = char.ToLowerInvariant(format[0]);
            int dec = format.Length > 1 && int.TryParse(format.Substring(1), out var d) ? d : 2;
            switch (f)
            {
                case 'n': return "#,##0" + (dec > 0 ? "." + new string('0', dec) : "");
                case 'f': return "0" + (dec > 0 ? "." + new string('0', dec) : "");
                case 'd': return format.Length == 1 ? culture.DateTimeFormat.ShortDatePattern : format;
                default: return format;
            }
        }
    }

    public class XLCellRange
    {
        private readonly XLSheet _sheet;

        public XLCellRange(XLSheet sheet, int rowFrom, int rowTo, int colFrom, int colTo)
        {
            _sheet = sheet;
            RowFrom = rowFrom;
            RowTo = rowTo;
            ColumnFrom = colFrom;
            ColumnTo = colTo;
        }

        public int RowFrom { get; }
        public int RowTo { get; }
        public int ColumnFrom { get; }
        public int ColumnTo { get; }

        public XLStyle Style
        {
            set
            {
                for (int r = RowFrom; r <= RowTo; r++)
                    for (int c = ColumnFrom; c <= ColumnTo; c++)
                        _sheet[r, c].Style = value;
            }
        }
    }
}
