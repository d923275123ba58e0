// Stand-in for FastReport (not served here), as far as IzvestajFast uses it. It is not a report
// engine: Load reads the .frx file's data connections (elements named *DataConnection with a
// ConnectionString) and the SelectCommand of their table data sources, Prepare runs those queries
// (OLE DB strings for SQL Server through System.Data.SqlClient; parameters set with
// SetParameterValue go in as @name), and Show/ShowPrepared show the rows in a window, one tab per
// table. Design shows the same window.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Linq;

namespace FastReport
{
    public class DataConnectionBase
    {
        public string Name { get; set; }
        public string ConnectionString { get; set; }
        internal List<(string ime, string upit)> Tabele { get; } = new List<(string, string)>();
    }

    public class ConnectionCollection
    {
        private readonly List<DataConnectionBase> _veze = new List<DataConnectionBase>();

        internal void Dodaj(DataConnectionBase v) => _veze.Add(v);
        internal void Obrisi() => _veze.Clear();
        internal IEnumerable<DataConnectionBase> Sve => _veze;

        public DataConnectionBase this[int index] => _veze[index];
    }

    public class Dictionary
    {
        public ConnectionCollection Connections { get; } = new ConnectionCollection();
    }

    /// <summary>Gives every report object its Report (here: the report itself); a component, so it can be disposed.</summary>
    public abstract class Base : System.ComponentModel.Component
    {
        public Report Report => this as Report;
    }

    public class Report : Base
    {
        private readonly Dictionary<string, object> _parametri = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private readonly List<(string naslov, DataTable tabela)> _strane = new List<(string, DataTable)>();
        private string _fajl;

        public Dictionary Dictionary { get; } = new Dictionary();

        public void Load(string fileName)
        {
            XDocument doc;
            using (var fs = File.OpenRead(fileName)) doc = XDocument.Load(fs);
            _fajl = fileName;
            Dictionary.Connections.Obrisi();
            foreach (var el in doc.Descendants().Where(e => e.Name.LocalName.EndsWith("DataConnection")))
            {
                var v = new DataConnectionBase
                {
                    Name = (string)el.Attribute("Name"),
                    ConnectionString = (string)el.Attribute("ConnectionString")
                };
                foreach (var t in el.Descendants().Where(e => e.Attribute("SelectCommand") != null))
                    v.Tabele.Add(((string)t.Attribute("Name") ?? (string)t.Attribute("Alias"), (string)t.Attribute("SelectCommand")));
                Dictionary.Connections.Dodaj(v);
            }
        }

        public void SetParameterValue(string complexName, object value) => _parametri[complexName] = value;

        public bool Prepare() => Prepare(false);

        /// <summary>Runs the queries of the loaded file; with appendPages the earlier results are kept.</summary>
        public bool Prepare(bool appendPages)
        {
            if (!appendPages) _strane.Clear();
            foreach (var v in Dictionary.Connections.Sve)
            {
                foreach (var (ime, upit) in v.Tabele)
                    _strane.Add((Path.GetFileNameWithoutExtension(_fajl) + " - " + ime, Upit(v.ConnectionString, upit)));
            }
            return true;
        }

        private DataTable Upit(string konekcija, string sql)
        {
            var b = new DbConnectionStringBuilder { ConnectionString = konekcija ?? "" };
            string provajder = b.TryGetValue("Provider", out var p) ? Convert.ToString(p) : null;
            DbConnection con;
            if (provajder == null || Regex.IsMatch(provajder, "SQLOLEDB|SQLNCLI|MSOLEDBSQL", RegexOptions.IgnoreCase))
            {
                b.Remove("Provider");
                con = new System.Data.SqlClient.SqlConnection(b.ConnectionString);
            }
            else
            {
                con = new System.Data.OleDb.OleDbConnection(konekcija);
            }
            using (con)
            using (var cmd = con.CreateCommand())
            {
                cmd.CommandText = sql;
                foreach (Match m in Regex.Matches(sql, @"[@]([A-Za-z_][A-Za-z0-9_]*)"))
                {
                    var ime = m.Groups[1].Value;
                    if (!_parametri.TryGetValue(ime, out var vr) || cmd.Parameters.Contains("@" + ime)) continue;
                    var par = cmd.CreateParameter();
                    par.ParameterName = "@" + ime;
                    par.Value = vr ?? DBNull.Value;
                    cmd.Parameters.Add(par);
                }
                con.Open();
                var t = new DataTable();
                using (var r = cmd.ExecuteReader()) t.Load(r);
                return t;
            }
        }

        public void Show()
        {
            Prepare();
            ShowPrepared();
        }

        public void ShowPrepared()
        {
            var f = new Form { Text = Path.GetFileName(_fajl ?? ""), Width = 900, Height = 600, StartPosition = FormStartPosition.CenterScreen };
            var tabovi = new TabControl { Dock = DockStyle.Fill };
            foreach (var (naslov, tabela) in _strane)
            {
                var strana = new TabPage(naslov);
                strana.Controls.Add(new DataGridView
                {
                    Dock = DockStyle.Fill,
                    ReadOnly = true,
                    AllowUserToAddRows = false,
                    DataSource = tabela
                });
                tabovi.TabPages.Add(strana);
            }
            f.Controls.Add(tabovi);
            f.Show();
        }

        public void Design() => Show();
    }
}

namespace FastReport.Utils
{
    public static class Res
    {
        /// <summary>The stand-in has no texts of its own to translate.</summary>
        public static void LoadLocale(System.Globalization.CultureInfo culture)
        {
        }
    }
}

namespace FastReport.Preview
{
    // IzvestajFast imports the namespace but uses none of its types.
    internal static class Prazno
    {
    }
}
