/*
 * Lists business partners whose tax ID is rejected by the PibProvjera rules and lets the user copy
 * that list to the clipboard as tab-separated text for Excel, changing no data. On Shown, Ucitaj
 * reads every partner with a non-null Pib through Dapper and keeps those for which
 * PibProvjera.Problem returns a message. It sorts them and binds them to the read-only grid. The
 * resulting _redovi list is shared with Kopiraj, so the export matches the grid exactly.
 * PartnerDto receives the query columns by name, and Red is the trimmed display row bound to the
 * grid columns.
 */
using Dapper;
using Norvovik.Util;
using Norvovik.Util.Forme;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Norvovik.View
{
    /// <summary>
    /// Pregled šifarnika partnera sa sumnjivim PIB-om: domaćim partnerima (zemlja prazna ili MNE) koji nemaju
    /// PIB od 8 cifara (firma) ili 13 (JMBG), i stranim koji nemaju zemlju. Sam program to ne ispravlja — korisnik
    /// popravlja PIB u šifarniku partnera u VelriTec-u.
    /// </summary>
    public sealed class FormProvjeraPib : Form
    {
        private static readonly Color Plava = Color.FromArgb(0, 84, 147);

        /// <summary>
        /// The summary wraps at a width of 820, so long counts stay inside the 900-wide client
        /// area.
        /// </summary>
        private readonly Label _lblSazetak = new Label
        {
            AutoSize = true,
            MaximumSize = new Size(820, 0),
            Margin = new Padding(0, 4, 0, 8)
        };

        private readonly DataGridView _mreza = new DataGridView();
        private readonly Button _btnKopiraj = Dugme("Kopiraj spisak");
        private readonly Button _btnZatvori = Dugme("Zatvori");
        /// <summary>
        /// Starts empty and is replaced, never modified, by each successful Ucitaj; after a failed
        /// load it keeps the previous list, so Kopiraj never iterates null.
        /// </summary>
        private List<Red> _redovi = new List<Red>();

        public FormProvjeraPib()
        {
            Text = "Provjera PIB-ova partnera";
            StartPosition = FormStartPosition.CenterScreen;
            ShowIcon = false;
            MinimizeBox = false;
            KeyPreview = true;
            Font = new Font("Tahoma", 9f, FontStyle.Regular, GraphicsUnit.Point, 238);
            BackColor = Color.AliceBlue;
            ClientSize = new Size(900, 560);
            MinimumSize = new Size(640, 400);
            Padding = new Padding(12);

            var naslov = new Label
            {
                Text = "Partneri sa sumnjivim PIB-om",
                AutoSize = true,
                ForeColor = Plava,
                Font = new Font("Tahoma", 12f, FontStyle.Bold, GraphicsUnit.Point, 238),
                Margin = new Padding(0, 0, 0, 2)
            };
            var objasnjenje = new Label
            {
                Text = "Domaći partner (zemlja prazna ili MNE) treba da ima PIB od 8 cifara (firma) ili 13 " +
                       "(JMBG). Program ovdje ništa ne mijenja: PIB ispravite u šifarniku partnera u VelriTec-u. " +
                       "Strani partner mora imati upisanu zemlju.",
                AutoSize = true,
                MaximumSize = new Size(860, 0),
                ForeColor = Color.DimGray,
                Margin = new Padding(0, 0, 0, 4)
            };

            _mreza.Dock = DockStyle.Fill;
            _mreza.ReadOnly = true;
            _mreza.AllowUserToAddRows = false;
            _mreza.AllowUserToDeleteRows = false;
            _mreza.AllowUserToResizeRows = false;
            _mreza.RowHeadersVisible = false;
            _mreza.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _mreza.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            _mreza.BackgroundColor = Color.White;
            // Columns are defined by hand and bound through DataPropertyName, so only these six
            // Red properties appear, in this order; the weights 8, 30, 12, 14, 6 and 30 add up to
            // 100, so Naziv gets 30 of 100 parts of the width.
            _mreza.AutoGenerateColumns = false;
            _mreza.Columns.Add(Kolona("Sifra", "Šifra", 8));
            _mreza.Columns.Add(Kolona("Naziv", "Naziv", 30));
            _mreza.Columns.Add(Kolona("Mjesto", "Mjesto", 12));
            // The header tells the user how to read this column, whose text comes from
            // PibProvjera.ZaPrikaz rather than straight from the database.
            _mreza.Columns.Add(Kolona("Pib", "PIB (· = razmak)", 14));
            _mreza.Columns.Add(Kolona("Zemlja", "Zemlja", 6));
            _mreza.Columns.Add(Kolona("Problem", "Šta ne valja", 30));

            var dugmad = new FlowLayoutPanel
            {
                Dock = DockStyle.Bottom,
                AutoSize = true,
                FlowDirection = FlowDirection.RightToLeft,
                Padding = new Padding(0, 8, 0, 0)
            };
            // With RightToLeft flow, the first control added sits at the far right, so Zatvori is
            // rightmost and Kopiraj spisak is to its left.
            dugmad.Controls.Add(_btnZatvori);
            dugmad.Controls.Add(_btnKopiraj);

            var zaglavlje = new FlowLayoutPanel
            {
                Dock = DockStyle.Top,
                AutoSize = true,
                FlowDirection = FlowDirection.TopDown,
                WrapContents = false
            };
            zaglavlje.Controls.Add(naslov);
            zaglavlje.Controls.Add(objasnjenje);
            zaglavlje.Controls.Add(_lblSazetak);

            // Docking is laid out from the last added control backward, so zaglavlje takes the top
            // and dugmad the bottom before the Fill grid takes the space left between them; adding
            // them in another order would let the grid slide under them.
            Controls.Add(_mreza);
            Controls.Add(dugmad);
            Controls.Add(zaglavlje);
            CancelButton = _btnZatvori;
            _btnZatvori.Click += (s, e) => Close();
            _btnKopiraj.Click += (s, e) => Kopiraj();
            // Loading runs on Shown, so the window and the wait cursor are already visible during
            // the synchronous query.
            Shown += (s, e) => Ucitaj();
        }

        private void Ucitaj()
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                List<PartnerDto> partneri;
                using (var cnn = NorvovikKonekcija.GetOpenConnection())
                {
                    // The column is checked before the query is built; without it an empty literal
                    // is selected under the same alias, so Dapper still fills CountryCode and
                    // later code needs no branch.
                    var imaZemlju = NorvovikKonekcija.PoljePostoji("CountryCode", "Partneri");
                    // kolone CountryCode nema u bazama koje još nijesu nadogradile šemu
                    var upit = "SELECT Partner, NazivFirme, Mesto, Pib, " +
                               (imaZemlju ? "CountryCode" : "'' AS CountryCode") +
                               " FROM Partneri WHERE Pib IS NOT NULL";
                    // Dapper maps result columns to PartnerDto properties by name, which is why
                    // the SELECT list uses exactly Partner, NazivFirme, Mesto, Pib and
                    // CountryCode.
                    partneri = cnn.Query<PartnerDto>(upit).ToList();
                }
                // The query already excludes null, so this count drops only empty strings; e.g.
                // 120 rows of which 5 are empty give ukupno 115.
                var ukupno = partneri.Count(p => !string.IsNullOrEmpty(p.Pib));
                // Problem is computed once per partner and reused for filtering, for sorting (by
                // problem text, then by company name) and for the Problem column; the text fields
                // are trimmed for display, while Pib goes through ZaPrikaz instead.
                _redovi = partneri
                    .Select(p => new
                    {
                        p,
                        problem = PibProvjera.Problem(p.Pib, p.CountryCode)
                    })
                    .Where(x => x.problem != null)
                    .OrderBy(x => x.problem)
                    .ThenBy(x => x.p.NazivFirme)
                    .Select(x => new Red
                    {
                        Sifra = (x.p.Partner ?? "").Trim(),
                        Naziv = (x.p.NazivFirme ?? "").Trim(),
                        Mjesto = (x.p.Mesto ?? "").Trim(),
                        Pib = PibProvjera.ZaPrikaz(x.p.Pib),
                        Zemlja = (x.p.CountryCode ?? "").Trim(),
                        Problem = x.problem
                    })
                    .ToList();
                // The grid binds to the same list that Kopiraj exports, so the copy always matches
                // what is shown.
                _mreza.DataSource = _redovi;
                // For example, 3 suspicious rows out of ukupno 115 give "Sumnjivih: 3 od 115 ...",
                // while an empty result shows the all-clear text, each in its own color.
                _lblSazetak.Text = _redovi.Count == 0
                    ? $"Svi PIB-ovi su u redu ({ukupno} partnera sa upisanim PIB-om)."
                    : $"Sumnjivih: {_redovi.Count} od {ukupno} partnera sa upisanim PIB-om.";
                _lblSazetak.ForeColor = _redovi.Count == 0 ? Color.FromArgb(39, 94, 31) : Color.FromArgb(138, 90, 0);
                // Copying is possible only when there is at least one row to copy.
                _btnKopiraj.Enabled = _redovi.Count > 0;
            }
            catch (Exception ex)
            {
                MsgBox.Greska("Spisak partnera nije moguće pročitati", ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Spisak ide u tabulatorima: Excel to razdvoji u kolone.
        /// </summary>
        private void Kopiraj()
        {
            var sb = new StringBuilder();
            // The header row follows the grid columns in the same order, so the pasted sheet lines
            // up with the grid; each Red becomes one line of six tab-joined values.
            sb.AppendLine("Šifra\tNaziv\tMjesto\tPIB\tZemlja\tŠta ne valja");
            foreach (var red in _redovi)
                sb.AppendLine(string.Join("\t", new[] { red.Sifra, red.Naziv, red.Mjesto, red.Pib, red.Zemlja, red.Problem }));
            try
            {
                // Clipboard.SetText throws on an empty string and can fail while another process
                // holds the clipboard; the header row keeps the text non-empty, and the catch
                // reports other failures.
                Clipboard.SetText(sb.ToString());
                MessageBox.Show(this, $"Kopirano je {_redovi.Count} partnera. Zalijepite spisak u Excel (Ctrl+V).",
                    "Provjera PIB-ova", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MsgBox.Greska("Spisak nije kopiran", ex);
            }
        }

        /// <summary>
        /// Sorting is turned off for every column, so clicking a header cannot reorder the rows
        /// away from the problem-then-name order that Kopiraj also writes.
        /// </summary>
        private static DataGridViewTextBoxColumn Kolona(string polje, string naslov, int tezina) =>
            new DataGridViewTextBoxColumn
            {
                DataPropertyName = polje,
                HeaderText = naslov,
                FillWeight = tezina,
                SortMode = DataGridViewColumnSortMode.NotSortable
            };

        private static Button Dugme(string tekst) => new Button
        {
            Text = tekst,
            AutoSize = true,
            MinimumSize = new Size(110, 30),
            Padding = new Padding(6, 0, 6, 0),
            Margin = new Padding(8, 0, 0, 0),
            UseVisualStyleBackColor = true
        };

        /// <summary>
        /// Holds display-ready strings; its property names must match the DataPropertyName values
        /// passed to Kolona, or the columns stay empty.
        /// </summary>
        private sealed class Red
        {
            public string Sifra { get; set; }
            public string Naziv { get; set; }
            public string Mjesto { get; set; }
            public string Pib { get; set; }
            public string Zemlja { get; set; }
            public string Problem { get; set; }
        }

        /// <summary>
        /// Property names must equal the column names or aliases in the Ucitaj query, or Dapper
        /// leaves them null; the ?? "" and Trim calls in Ucitaj absorb such nulls.
        /// </summary>
        private sealed class PartnerDto
        {
            public string Partner { get; set; }
            public string NazivFirme { get; set; }
            public string Mesto { get; set; }
            public string Pib { get; set; }
            public string CountryCode { get; set; }
        }
    }
}
