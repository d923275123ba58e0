// Stand-in for ComponentOne C1.Win.FlexReport (not served here), as far as IzvestajiFlex uses it.
// It is not a report renderer: Load reads the named <Report> of a report file (its data source and its
// fields, each in a section), the data come from Recordset or from RecordSource run on ConnectionString
// (OLE DB strings for SQL Server go through System.Data.SqlClient), and Render fills the header and
// footer fields from the first/last row and the detail fields from every row, raising StartReport and
// StartSection as it goes. The result is a simple table that the viewer shows, Print prints and the
// export filters write as PDF or .xlsx. Save writes a definition in the same XML form Load reads:
//   <Reports><Report><Name>OtpremnicaZbirno</Name>
//     <DataSource><ConnectionString/><RecordSource>SELECT ...</RecordSource><Filter/></DataSource>
//     <Layout><Orientation>Portrait</Orientation></Layout>
//     <Fields><TextField><Name>Broj</Name><Section>Detail</Section><Text>[Broj]</Text><Format/></TextField>
//       ... (Section: Header, PageHeader, GroupHeader1/2, Detail, GroupFooter1/2, Footer, PageFooter;
//       Calculated=true makes a bare column name, "text" or Sum(Column) an expression; element names
//       ImageField, BarCodeField, SubreportField (with <Subreport>name</Subreport>) give those kinds)
//     </Fields></Report></Reports>
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using C1.Win.C1Document.Export;
using Stubs.Izvestaj;

namespace C1.Win.FlexReport
{
    /// <summary>
    /// Keeps a report definition as lists of fields per section type. A field added through a
    /// section's Fields, through the report's Fields or by Load goes through DodajPolje, which tags
    /// it with its section and owner report and then rebuilds the report-wide Fields view. A
    /// Section object is made the first time it is asked for. A field's Value is read from the
    /// owner's current row, so it only tracks the data while Render walks the rows. Render caches
    /// its result: Print, RenderToFilter and the print Document reuse it and render only when none
    /// exists, while Export always renders anew.
    /// </summary>
    public enum SectionTypeEnum
    {
        Detail,
        Header,
        Footer,
        PageHeader,
        PageFooter,
        GroupHeader1,
        GroupFooter1,
        GroupHeader2,
        GroupFooter2
    }

    public enum FieldAlignEnum { Automatic, LeftTop, CenterTop, RightTop, GeneralBaseline }

    public enum AutoSizeBehavior { None, CanGrow }

    public enum PictureScaleEnum { Clip }

    public delegate void ReportEventHandler(object sender, ReportEventArgs e);

    public delegate void ReportErrorEventHandler(object sender, ReportErrorEventArgs e);

    public class ReportEventArgs : EventArgs
    {
        internal ReportEventArgs(SectionTypeEnum section) => Section = section;

        public SectionTypeEnum Section { get; }
    }

    public class ReportErrorEventArgs : EventArgs
    {
        internal ReportErrorEventArgs(Exception ex) => Exception = ex;

        public Exception Exception { get; }
        public bool Handled { get; set; }
    }

    public class RFont
    {
        public string Name { get; set; } = "Arial";
        public double Size { get; set; } = 9;
        public bool Bold { get; set; }
    }

    public class Border
    {
        public Color Color { get; set; }
        public C1.Win.C1Document.DashStyle Style { get; set; }
        public double Width { get; set; }
    }

    public class Layout
    {
        /// <summary>The caller's orientation enum; a value named Landscape turns the page.</summary>
        public Enum Orientation { get; set; }
        public double Width { get; set; } = 10773;
        public double MarginLeft { get; set; }
        public double MarginRight { get; set; }
        public double MarginTop { get; set; }
        public double MarginBottom { get; set; }
    }

    public class DataSource
    {
        public string ConnectionString { get; set; }
        public string RecordSource { get; set; }
        public string Filter { get; set; }
        public object Recordset { get; set; }
    }

    /// <summary>Text of a text field: its expression, and the value it has on the current row.</summary>
    public class ScriptStringValue
    {
        private readonly Field _polje;

        internal ScriptStringValue(Field polje) => _polje = polje;

        public string Expression
        {
            get => _polje.Izraz;
            set => _polje.Izraz = value;
        }

        public string ValueAsString => Convert.ToString(_polje.Value, CultureInfo.CurrentCulture) ?? "";

        public static implicit operator ScriptStringValue(string tekst) => new ScriptStringValue(new Field()) { Expression = tekst };

        public override string ToString() => ValueAsString;
    }

    public class FieldBase
    {
        public string Name { get; set; }
        public bool Visible { get; set; } = true;
        public double Height { get; set; }
        public RFont Font { get; } = new RFont();
        public Border Border { get; } = new Border();
        internal SectionTypeEnum Sekcija { get; set; }
        internal C1FlexReport Izvestaj { get; set; }
        internal double Levo { get; set; }
    }

    public class Field : FieldBase
    {
        internal string Izraz { get; set; } = "";

        public string Text
        {
            get => Izraz;
            set => Izraz = value ?? "";
        }

        public object Value => Izvestaj == null ? Izraz : Izvestaj.Izracunaj(Izraz, Calculated);
        public string Format { get; set; }
        public FieldAlignEnum Align { get; set; }
        public bool Calculated { get; set; }
        public Color ForeColor { get; set; }
        public Image Picture { get; set; }
        public C1.Win.C1Document.ShapeType ShapeType { get; set; }
        public C1FlexReport Subreport { get; internal set; }

        internal string Prikaz()
        {
            var v = Value;
            if (v == null || v == DBNull.Value) return "";
            if (!string.IsNullOrEmpty(Format) && v is IFormattable f) return f.ToString(Format, CultureInfo.CurrentCulture);
            return Convert.ToString(v, CultureInfo.CurrentCulture);
        }
    }

    public class TextField : Field
    {
        public TextField()
        {
        }

        public TextField(string name, string text, double left, double top, double width, double height)
        {
            Name = name;
            Izraz = text ?? "";
            Levo = left;
            Height = height;
        }

        public new ScriptStringValue Text
        {
            get => new ScriptStringValue(this);
            set => Izraz = value?.Expression ?? "";
        }

        public AutoSizeBehavior AutoHeight { get; set; }
        public bool WordWrap { get; set; }
    }

    public class ImageField : Field
    {
        public PictureScaleEnum PictureScale { get; set; }
    }

    public class BarCodeField : Field
    {
        public new ScriptStringValue Text => new ScriptStringValue(this);
    }

    public class SubreportField : Field
    {
    }

    public class FieldCollection : IEnumerable
    {
        private readonly List<FieldBase> _polja;
        private readonly Action<FieldBase> _dodaj;

        internal FieldCollection(List<FieldBase> polja, Action<FieldBase> dodaj)
        {
            _polja = polja;
            _dodaj = dodaj;
        }

        public bool Contains(string name) => FindByName(name) != null;

        public FieldBase FindByName(string name) =>
            _polja.FirstOrDefault(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));

        public FieldBase this[string name] => FindByName(name);

        public FieldBase Add(FieldBase field)
        {
            _dodaj(field);
            return field;
        }

        public IEnumerator GetEnumerator() => _polja.ToList().GetEnumerator();
    }

    public class Section
    {
        internal Section(C1FlexReport izvestaj, SectionTypeEnum tip)
        {
            Tip = tip;
            Fields = new FieldCollection(izvestaj.PoljaSekcije(tip), f => izvestaj.DodajPolje(f, tip));
        }

        internal SectionTypeEnum Tip { get; }
        public FieldCollection Fields { get; }
        public double Height { get; set; }
        public bool Visible { get; set; } = true;
        public Color BackColor { get; set; }
    }

    public class SectionCollection
    {
        private readonly C1FlexReport _izvestaj;
        private readonly Dictionary<SectionTypeEnum, Section> _sekcije = new Dictionary<SectionTypeEnum, Section>();

        internal SectionCollection(C1FlexReport izvestaj) => _izvestaj = izvestaj;

        public Section this[SectionTypeEnum type]
        {
            get
            {
                if (!_sekcije.TryGetValue(type, out var s))
                {
                    s = new Section(_izvestaj, type);
                    _sekcije[type] = s;
                }
                return s;
            }
        }

        /// <summary>The section, or null when the report has none of that type.</summary>
        public Section FindSection(SectionTypeEnum type) => _sekcije.TryGetValue(type, out var s) ? s : null;

        internal void Obrisi() => _sekcije.Clear();

        internal IEnumerable<Section> Sve => _sekcije.Values;
    }

    public class C1FlexReport : Component
    {
        private readonly Dictionary<SectionTypeEnum, List<FieldBase>> _polja = new Dictionary<SectionTypeEnum, List<FieldBase>>();
        private DataTable _podaci;
        private DataRow _red;
        private Rezultat _rezultat;
        private string _fajl;

        public C1FlexReport()
        {
            Sections = new SectionCollection(this);
            Fields = new FieldCollection(new List<FieldBase>(), f => DodajPolje(f, SectionTypeEnum.Detail));
            Osvezi();
        }

        public event EventHandler StartReport;
        public event ReportEventHandler StartSection;
        public event ReportErrorEventHandler ReportError;

        public DataSource DataSource { get; private set; } = new DataSource();
        public SectionCollection Sections { get; }
        public FieldCollection Fields { get; private set; }
        public Layout Layout { get; private set; } = new Layout();
        public RFont Font { get; private set; } = new RFont();
        public string ReportName { get; set; }
        /// <summary>
        /// Always false in this stub, because Render runs to the end on the caller's thread; in
        /// FlexReport it is true while a report is being rendered.
        /// </summary>
        public bool IsBusy => false;
        public bool Cancel { get; set; }

        /// <summary>A print document of the report, rendered when it is printed or previewed (pages as Print draws them).</summary>
        public PrintDocument Document => Raspored.Dokument(() => Rezultat, null, ReportName);

        internal List<FieldBase> PoljaSekcije(SectionTypeEnum tip)
        {
            if (!_polja.TryGetValue(tip, out var l))
            {
                l = new List<FieldBase>();
                _polja[tip] = l;
            }
            return l;
        }

        internal void DodajPolje(FieldBase f, SectionTypeEnum tip)
        {
            f.Sekcija = tip;
            f.Izvestaj = this;
            var sekcija = Sections[tip];
            PoljaSekcije(tip).Add(f);
            Osvezi();
        }

        private void Osvezi()
        {
            var sva = _polja.Values.SelectMany(l => l).ToList();
            Fields = new FieldCollection(sva, f => DodajPolje(f, SectionTypeEnum.Detail));
        }

        public void Clear()
        {
            _polja.Clear();
            Sections.Obrisi();
            DataSource = new DataSource();
            Layout = new Layout();
            Font = new RFont();
            ReportName = null;
            _rezultat = null;
            _polozeno = false;
            Osvezi();
        }

        #region Definition file

        /// <summary>Reads report reportName from the XML report file.</summary>
        public void Load(string fileName, string reportName)
        {
            if (!File.Exists(fileName)) throw new FileNotFoundException("Ne postoji fajl izveštaja: " + fileName, fileName);
            XDocument doc;
            using (var fs = File.OpenRead(fileName)) doc = XDocument.Load(fs);
            var rep = doc.Descendants().FirstOrDefault(e => e.Name.LocalName == "Report" &&
                        string.Equals(Vrednost(e, "Name") ?? Vrednost(e, "ReportName"), reportName, StringComparison.OrdinalIgnoreCase));
            if (rep == null) throw new ArgumentException("Izveštaj '" + reportName + "' ne postoji u " + fileName);
            Clear();
            _fajl = fileName;
            ReportName = reportName;
            Ucitaj(rep);
        }

        private void Ucitaj(XElement rep)
        {
            var ds = rep.Elements().FirstOrDefault(e => e.Name.LocalName == "DataSource");
            if (ds != null)
            {
                DataSource.ConnectionString = Vrednost(ds, "ConnectionString");
                DataSource.RecordSource = Vrednost(ds, "RecordSource");
                DataSource.Filter = Vrednost(ds, "Filter");
            }
            var lay = rep.Elements().FirstOrDefault(e => e.Name.LocalName == "Layout");
            if (lay != null && double.TryParse(Vrednost(lay, "Width"), NumberStyles.Any, CultureInfo.InvariantCulture, out var w)) Layout.Width = w;
            _polozeno = string.Equals(Vrednost(lay, "Orientation"), "Landscape", StringComparison.OrdinalIgnoreCase);

            foreach (var el in rep.Descendants().Where(e => e.Name.LocalName.EndsWith("Field") && Vrednost(e, "Name") != null))
            {
                if (el.Ancestors().Any(a => a.Name.LocalName.EndsWith("Field") && a != el && Vrednost(a, "Name") != null)) continue;
                var vrsta = el.Name.LocalName;
                Field f = vrsta == "TextField" ? new TextField()
                    : vrsta == "ImageField" ? new ImageField()
                    : vrsta == "BarCodeField" ? new BarCodeField()
                    : vrsta == "SubreportField" ? new SubreportField()
                    : new Field();
                f.Name = Vrednost(el, "Name");
                f.Izraz = Vrednost(el, "Text") ?? Vrednost(el, "Expression") ?? "";
                f.Calculated = string.Equals(Vrednost(el, "Calculated"), "true", StringComparison.OrdinalIgnoreCase)
                               || (Vrednost(el, "Expression") != null && Vrednost(el, "Text") == null);
                f.Format = Vrednost(el, "Format");
                f.Visible = !string.Equals(Vrednost(el, "Visible"), "false", StringComparison.OrdinalIgnoreCase);
                if (double.TryParse(Vrednost(el, "Left"), NumberStyles.Any, CultureInfo.InvariantCulture, out var l)) f.Levo = l;
                if (double.TryParse(Vrednost(el, "Height"), NumberStyles.Any, CultureInfo.InvariantCulture, out var h)) f.Height = h;
                f.Font.Bold = string.Equals(Vrednost(el, "Bold"), "true", StringComparison.OrdinalIgnoreCase);
                var sub = Vrednost(el, "Subreport");
                if (!string.IsNullOrEmpty(sub) && _fajl != null)
                {
                    try
                    {
                        var s = new C1FlexReport();
                        s.Load(_fajl, sub);
                        f.Subreport = s;
                    }
                    catch (Exception) { }
                }
                var sekcija = Vrednost(el, "Section")
                              ?? el.Ancestors().Where(a => a.Name.LocalName == "Section").Select(a => Vrednost(a, "Type") ?? Vrednost(a, "Name")).FirstOrDefault();
                DodajPolje(f, Sekcija(sekcija));
            }
        }

        private bool _polozeno;

        private static SectionTypeEnum Sekcija(string ime)
        {
            if (ime == null) return SectionTypeEnum.Detail;
            if (Enum.TryParse(ime.Trim(), true, out SectionTypeEnum t)) return t;
            if (int.TryParse(ime, out int i) && Enum.IsDefined(typeof(SectionTypeEnum), i)) return (SectionTypeEnum)i;
            return SectionTypeEnum.Detail;
        }

        private static string Vrednost(XElement e, string ime)
        {
            if (e == null) return null;
            var a = e.Attributes().FirstOrDefault(x => x.Name.LocalName == ime);
            if (a != null) return a.Value;
            return e.Elements().FirstOrDefault(x => x.Name.LocalName == ime)?.Value;
        }

        /// <summary>Writes this definition as a Report element, in the form Load reads.</summary>
        public void Save(XmlWriter writer)
        {
            writer.WriteStartElement("Report");
            writer.WriteElementString("Name", ReportName ?? "");
            writer.WriteStartElement("DataSource");
            writer.WriteElementString("ConnectionString", DataSource.ConnectionString ?? "");
            writer.WriteElementString("RecordSource", DataSource.RecordSource ?? "");
            writer.WriteElementString("Filter", DataSource.Filter ?? "");
            writer.WriteEndElement();
            writer.WriteStartElement("Layout");
            writer.WriteElementString("Orientation", Layout.Orientation?.ToString() ?? "Portrait");
            writer.WriteElementString("Width", Layout.Width.ToString(CultureInfo.InvariantCulture));
            writer.WriteEndElement();
            writer.WriteStartElement("Fields");
            foreach (var p in _polja)
            {
                foreach (var fb in p.Value)
                {
                    writer.WriteStartElement(fb.GetType().Name);
                    writer.WriteElementString("Name", fb.Name ?? "");
                    writer.WriteElementString("Section", p.Key.ToString());
                    if (fb is Field f)
                    {
                        writer.WriteElementString("Text", f.Izraz ?? "");
                        writer.WriteElementString("Calculated", f.Calculated ? "true" : "false");
                        if (!string.IsNullOrEmpty(f.Format)) writer.WriteElementString("Format", f.Format);
                    }
                    writer.WriteElementString("Left", fb.Levo.ToString(CultureInfo.InvariantCulture));
                    writer.WriteEndElement();
                }
            }
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        #endregion

        #region Data and evaluation

        private DataTable Podaci()
        {
            DataTable t;
            // A copy, so computed columns never reach the caller's table.
            if (DataSource.Recordset != null) t = UTabelu(DataSource.Recordset).Copy();
            else if (!string.IsNullOrWhiteSpace(DataSource.RecordSource) && !string.IsNullOrWhiteSpace(DataSource.ConnectionString))
                return Upit(DataSource.ConnectionString, DataSource.RecordSource, DataSource.Filter);
            else t = new DataTable();
            if (!string.IsNullOrWhiteSpace(DataSource.Filter))
            {
                var v = new DataView(t) { RowFilter = DataSource.Filter };
                t = v.ToTable();
            }
            return t;
        }

        internal static DataTable UTabelu(object izvor)
        {
            switch (izvor)
            {
                case DataTable dt: return dt;
                case DataView dv: return dv.ToTable();
                case DataSet ds: return ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();
            }
            IList lista = izvor is IListSource ls ? ls.GetList() : izvor as IList;
            if (lista == null && izvor is IEnumerable en) lista = en.Cast<object>().ToList();
            if (lista == null) lista = new[] { izvor };
            if (lista is DataView dv2) return dv2.ToTable();
            var props = System.Windows.Forms.ListBindingHelper.GetListItemProperties(lista);
            if ((props == null || props.Count == 0) && lista.Count > 0) props = TypeDescriptor.GetProperties(lista[0]);
            var t = new DataTable();
            foreach (PropertyDescriptor p in props)
                t.Columns.Add(p.Name, Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType);
            foreach (var o in lista)
            {
                var r = t.NewRow();
                foreach (PropertyDescriptor p in props) r[p.Name] = p.GetValue(o) ?? DBNull.Value;
                t.Rows.Add(r);
            }
            return t;
        }

        /// <summary>Runs the record source on the connection; OLE DB strings for SQL Server use SqlClient.</summary>
        internal static DataTable Upit(string konekcija, string izvor, string filter)
        {
            var b = new DbConnectionStringBuilder { ConnectionString = konekcija };
            string provajder = b.TryGetValue("Provider", out var p) ? Convert.ToString(p) : null;
            DbConnection con;
            if (provajder == null || Regex.IsMatch(provajder, "SQLOLEDB|SQLNCLI|MSOLEDBSQL", RegexOptions.IgnoreCase))
            {
                foreach (var k in new[] { "Provider", "Auto Translate", "Use Procedure for Prepare", "Tag with column collation when possible", "Use Encryption for Data", "DataTypeCompatibility" })
                    b.Remove(k);
                con = new System.Data.SqlClient.SqlConnection(b.ConnectionString);
            }
            else
            {
                con = new System.Data.OleDb.OleDbConnection(konekcija);
            }
            var sql = izvor.Trim();
            bool upit = Regex.IsMatch(sql, @"^(SELECT|WITH|EXEC|EXECUTE)\b", RegexOptions.IgnoreCase);
            if (!upit)
            {
                sql = "SELECT * FROM " + sql;
                if (!string.IsNullOrWhiteSpace(filter)) sql += " WHERE " + filter;
            }
            using (con)
            using (var cmd = con.CreateCommand())
            {
                cmd.CommandText = sql;
                con.Open();
                var t = new DataTable();
                using (var r = cmd.ExecuteReader()) t.Load(r);
                if (upit && !string.IsNullOrWhiteSpace(filter))
                    t = new DataView(t) { RowFilter = filter }.ToTable();
                return t;
            }
        }

        /// <summary>The value of a column of the current row; throws when there is no such column.</summary>
        public object Evaluate(string expression)
        {
            var ime = (expression ?? "").Trim().TrimStart('=').Trim().Trim('[', ']');
            if (_podaci == null || !_podaci.Columns.Contains(ime)) throw new ArgumentException("Unknown field: " + expression);
            return _red == null ? null : _red[ime];
        }

        /// <summary>
        /// [Column] tokens take the current row's values; with calculated set, a bare column name, a
        /// quoted string or Sum(Column)/Count(*) are read too. Anything else is the text itself.
        /// </summary>
        internal object Izracunaj(string izraz, bool calculated)
        {
            if (string.IsNullOrEmpty(izraz)) return izraz;
            var e = izraz.Trim();
            bool izr = calculated || e.StartsWith("=");
            e = e.TrimStart('=').Trim();
            if (_podaci != null)
            {
                var samo = Regex.Match(e, @"^\[([^\]]+)\]$");
                if (samo.Success && _podaci.Columns.Contains(samo.Groups[1].Value))
                    return _red == null ? null : _red[samo.Groups[1].Value];
                if (izr)
                {
                    if (_podaci.Columns.Contains(e)) return _red == null ? null : _red[e];
                    var agr = Regex.Match(e, @"^(Sum|Count)\(\s*(.*?)\s*\)$", RegexOptions.IgnoreCase);
                    if (agr.Success)
                    {
                        if (agr.Groups[1].Value.Equals("Count", StringComparison.OrdinalIgnoreCase)) return _podaci.Rows.Count;
                        var kol = KolonaIzraza(agr.Groups[2].Value);
                        if (kol != null)
                            return _podaci.Rows.Cast<DataRow>().Where(r => r[kol] != DBNull.Value)
                                .Sum(r => { try { return Convert.ToDecimal(r[kol]); } catch { return 0m; } });
                    }
                    if (e.Length >= 2 && e.StartsWith("\"") && e.EndsWith("\"")) return e.Substring(1, e.Length - 2);
                }
                if (e.Contains("["))
                {
                    return Regex.Replace(e, @"\[([^\]]+)\]", m =>
                    {
                        var kol = m.Groups[1].Value;
                        // A [Sum(...)] token gives the total, like a calculated field.
                        if (Regex.IsMatch(kol, @"^Sum\(.*\)$", RegexOptions.IgnoreCase))
                            return Tekst(Izracunaj(kol, true), null);
                        if (!_podaci.Columns.Contains(kol) || _red == null) return m.Value;
                        var v = _red[kol];
                        if (v is DateTime d && d.TimeOfDay == TimeSpan.Zero) return d.ToString("d", CultureInfo.CurrentCulture);
                        return v is IFormattable f && !(v is int) ? f.ToString(null, CultureInfo.CurrentCulture) : Convert.ToString(v);
                    });
                }
            }
            return izraz;
        }

        /// <summary>
        /// The column for a bare [Column] name, or a computed column for an expression over the
        /// columns ([Iznos] - [RabatIz] + [IznosPoreza]); null when neither works.
        /// </summary>
        private string KolonaIzraza(string izraz)
        {
            var ime = izraz.Trim();
            if (Regex.IsMatch(ime, @"^\[[^\]]+\]$")) ime = ime.Substring(1, ime.Length - 2);
            if (_podaci.Columns.Contains(ime)) return ime;
            ime = "=" + izraz.Trim();
            if (!_podaci.Columns.Contains(ime))
            {
                try { _podaci.Columns.Add(ime, typeof(decimal), izraz); }
                catch (Exception) { return null; }
            }
            return ime;
        }

        #endregion

        #region Render and output

        public void Render()
        {
            Cancel = false;
            try
            {
                StartReport?.Invoke(this, EventArgs.Empty);
                _podaci = Podaci();
                var r = new Rezultat
                {
                    Naslov = ReportName ?? "",
                    Polozeno = _polozeno || string.Equals(Layout.Orientation?.ToString(), "Landscape", StringComparison.OrdinalIgnoreCase)
                };
                var redovi = _podaci.Rows.Cast<DataRow>().ToList();

                _red = redovi.FirstOrDefault();
                foreach (var tip in new[] { SectionTypeEnum.Header, SectionTypeEnum.PageHeader, SectionTypeEnum.GroupHeader1, SectionTypeEnum.GroupHeader2 })
                    r.Zaglavlje.AddRange(Linije(tip));

                var detalji = Polja(SectionTypeEnum.Detail).Where(f => f.Visible).ToList();
                if (detalji.Count == 0)
                {
                    foreach (DataColumn c in _podaci.Columns)
                    {
                        r.Kolone.Add(c.ColumnName);
                        r.Desno.Add(JeBroj(c.DataType));
                    }
                }
                else
                {
                    foreach (var f in detalji)
                    {
                        var kol = Regex.Match(f.Izraz ?? "", @"^=?\s*\[?([^\]]*)\]?$").Groups[1].Value;
                        r.Kolone.Add(_podaci.Columns.Contains(kol) ? kol : f.Name);
                        r.Desno.Add(_podaci.Columns.Contains(kol) && JeBroj(_podaci.Columns[kol].DataType));
                    }
                }
                foreach (var red in redovi)
                {
                    if (Cancel) break;
                    _red = red;
                    Pocetak(SectionTypeEnum.Detail);
                    r.Redovi.Add(detalji.Count == 0
                        ? _podaci.Columns.Cast<DataColumn>().Select(c => Tekst(red[c], null)).ToArray()
                        : detalji.Select(f => f.Prikaz()).ToArray());
                }

                _red = redovi.LastOrDefault();
                foreach (var tip in new[] { SectionTypeEnum.GroupFooter2, SectionTypeEnum.GroupFooter1, SectionTypeEnum.Footer, SectionTypeEnum.PageFooter })
                    r.Dno.AddRange(Linije(tip));
                _rezultat = r;
            }
            catch (Exception ex)
            {
                var a = new ReportErrorEventArgs(ex);
                ReportError?.Invoke(this, a);
                if (!a.Handled) throw;
                if (_rezultat == null) _rezultat = new Rezultat { Naslov = ReportName ?? "" };
            }
        }

        private static bool JeBroj(Type t) =>
            t == typeof(decimal) || t == typeof(double) || t == typeof(float) || t == typeof(int) || t == typeof(long) || t == typeof(short);

        private static string Tekst(object v, string format)
        {
            if (v == null || v == DBNull.Value) return "";
            if (v is DateTime d && d.TimeOfDay == TimeSpan.Zero && string.IsNullOrEmpty(format)) return d.ToString("d", CultureInfo.CurrentCulture);
            if (v is IFormattable f) return f.ToString(string.IsNullOrEmpty(format) ? (v is decimal || v is double ? "N2" : null) : format, CultureInfo.CurrentCulture);
            return Convert.ToString(v, CultureInfo.CurrentCulture);
        }

        private IEnumerable<Field> Polja(SectionTypeEnum tip) => PoljaSekcije(tip).OfType<Field>();

        private void Pocetak(SectionTypeEnum tip)
        {
            if (_polja.ContainsKey(tip) || tip == SectionTypeEnum.Detail) StartSection?.Invoke(this, new ReportEventArgs(tip));
        }

        private IEnumerable<string> Linije(SectionTypeEnum tip)
        {
            if (!_polja.ContainsKey(tip)) return Enumerable.Empty<string>();
            var s = Sections.FindSection(tip);
            if (s != null && !s.Visible) return Enumerable.Empty<string>();
            Pocetak(tip);
            return Polja(tip).Where(f => f.Visible && !(f is ImageField) && !(f is SubreportField) && f.ShapeType != C1.Win.C1Document.ShapeType.Line)
                .Select(f => f.Prikaz()).Where(t => !string.IsNullOrWhiteSpace(t)).ToList();
        }

        public void RenderToFilter(ExportFilter filter)
        {
            if (_rezultat == null) Render();
            Izvezi(filter);
        }

        public void Export(ExportFilter filter)
        {
            Render();
            Izvezi(filter);
        }

        private void Izvezi(ExportFilter filter)
        {
            if (filter is PdfFilter pdf)
            {
                if (pdf.PageSettings != null && pdf.PageSettings.Landscape) _rezultat.Polozeno = true;
                JednostavanPdf.Snimi(pdf.FileName, _rezultat, pdf.DocumentInfo?.Title ?? ReportName, pdf.DocumentInfo?.Author);
            }
            else if (filter is XlsFilter xls)
            {
                var knjiga = new C1.C1Excel.C1XLBook();
                var list = knjiga.Sheets[0];
                int red = 0;
                for (int k = 0; k < _rezultat.Kolone.Count; k++) list[red, k].Value = _rezultat.Kolone[k];
                foreach (var r in _rezultat.Redovi)
                {
                    red++;
                    for (int k = 0; k < r.Length; k++) list[red, k].Value = r[k];
                }
                knjiga.Save(xls.FileName, C1.C1Excel.FileFormat.OpenXml);
            }
        }

        public void Print(PrinterSettings settings)
        {
            if (_rezultat == null) Render();
            Raspored.Stampaj(_rezultat, settings, ReportName);
        }

        internal Rezultat Rezultat
        {
            get
            {
                if (_rezultat == null) Render();
                return _rezultat;
            }
        }

        #endregion
    }
}
