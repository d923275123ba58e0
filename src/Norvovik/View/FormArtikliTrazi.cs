/*
 * Shows a modal pick list of items and services in a C1FlexGrid and returns the row the user
 * confirms. Prikaz first loads the list (the one passed in, or all items from ILookupsRepository)
 * and a map from tariff code to VAT rate, then binds the grid, arms the debounce timer and only
 * then blocks in ShowDialog. Typing in any of the four search boxes restarts one shared 500 ms
 * timer. Its tick searches, filters or jumps according to which box has focus. Escape clears the
 * searches before it closes the dialog, and Enter or a double-click confirms with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using VelriTec.Repositories;
using Norvovik.Util;
using VelriTec.Models;
using System.Collections.ObjectModel;

namespace Norvovik.View
{
    public partial class FormArtikliTrazi : Form
    {
        /// <summary>
        /// Full list that the grid returns to when a search is cleared. Filtered views are bound as
        /// separate lists, so this one is never narrowed. It stays null if the repository returns
        /// null.
        /// </summary>
        ObservableCollection<Artikli> _lista;

        /// <summary>
        /// One timer shared by all search boxes. Each TextChanged restarts it, so its tick acts 500
        /// ms after the last keystroke in whichever box has focus.
        /// </summary>
        readonly System.Windows.Forms.Timer _debounceTimer = new System.Windows.Forms.Timer();

        // stope iz matičnika tarifa; popunjava OtvoriDb
        readonly Dictionary<string, decimal> _stope = new Dictionary<string, decimal>(
            StringComparer.OrdinalIgnoreCase);
        public FormArtikliTrazi()
        {
            InitializeComponent();
            UrediIzgled();
        }

        /// <summary>
        /// Runs from the constructor after InitializeComponent, because it needs the designer's
        /// grid columns and search boxes to already exist.
        /// </summary>
        private void UrediIzgled()
        {
            Text = "Izbor artikla ili usluge";

            PretragaPomoc.Natpisi(panel1,
                (txtSifra, "Šifra"),
                (txtNaziv, "Naziv sadrži"),
                (txtArtikal, "Artikal (kod)"),
                (txtBarkod, "Barkod"));

            PretragaPomoc.Primjer(txtSifra, "npr. 12");
            PretragaPomoc.Primjer(txtNaziv, "dio naziva, npr. knjigovod");
            PretragaPomoc.Primjer(txtArtikal, "npr. U10");
            PretragaPomoc.Primjer(txtBarkod, "barkod");

            // stupci tarife i stope PDV-a iza naziva artikla
            var poz = flexArtikli.Cols.IndexOf("NazivArtikla") + 1;
            // IndexOf returns -1 when NazivArtikla is absent, giving 0, so both columns go to the
            // end instead; e.g. NazivArtikla at index 3 puts Tarifa at 4 and StopaPdv at 5.
            if (poz <= 0)
                poz = flexArtikli.Cols.Count;
            var colTarifa = flexArtikli.Cols.Insert(poz);
            colTarifa.Name = "Tarifa";
            colTarifa.Caption = "Tarifa";
            colTarifa.Width = 60;
            var colStopa = flexArtikli.Cols.Insert(poz + 1);
            colStopa.Name = "StopaPdv";
            colStopa.Caption = "PDV %";
            colStopa.Width = 70;
            colStopa.TextAlign = TextAlignEnum.RightCenter;
            // Owner draw lets StopaPdv show a rate looked up in _stope at paint time instead of a
            // value read from the row.
            flexArtikli.DrawMode = DrawModeEnum.OwnerDraw;
            flexArtikli.OwnerDrawCell += flexArtikli_OwnerDrawCell;

            // tipkovnička status traka u donjem redu
            PretragaPomoc.Dno(this, () => PretragaPomoc.ImaIzabranRed(flexArtikli),
                "Enter ili dvoklik bira red · Esc prvo briše pretragu, pa zatvara prozor");

            // miš ekvivalent Enter-u: dvoklik na red bira ga
            PretragaPomoc.DvoklikBira(flexArtikli, this);
        }

        /// <summary>
        /// Runs for every painted cell but acts only on data rows of StopaPdv. It trims the row's
        /// Tarifa, looks it up case-insensitively in _stope and formats the rate with up to two
        /// decimals: e.g. 25.00 shows as "25 %" and 5.5 as "5.5 %", with the current culture's
        /// separator. A null or unknown tariff leaves the cell empty.
        /// </summary>
        private void flexArtikli_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            if (e.Row < flexArtikli.Rows.Fixed || flexArtikli.Cols[e.Col].Name != "StopaPdv")
                return;
            var art = flexArtikli.Rows[e.Row].DataSource as Artikli;
            e.Text = art?.Tarifa != null && _stope.TryGetValue(art.Tarifa.Trim(), out var stopa)
                ? $"{stopa:0.##} %" : string.Empty;
        }

        /// <summary>
        /// Returns the confirmed item, or null when the dialog was cancelled or no data row is
        /// current; row 0 is the header, hence the Row &gt; 0 test. Each call attaches another Tick
        /// handler, so call it once per form instance.
        /// </summary>
        public async Task<Artikli> Prikaz(IEnumerable<Artikli> lista = null)
        {
            await OtvoriDb(lista);
            InitializeDebounceTimer();

            ShowDialog();
            _debounceTimer.Dispose();

            if (flexArtikli.Row > 0)
            {
                if (DialogResult == DialogResult.OK)
                    return flexArtikli.Rows[flexArtikli.Row].DataSource as Artikli;
                return null;
            }
            return null;
        }

        private async Task OtvoriDb(IEnumerable<Artikli> artLista)
        {
            // A null or empty argument loads every item from the repository, sorted by Artikal,
            // while a supplied list keeps its own order. If the repository returns null, _lista
            // stays null.
            if (artLista == null || artLista.Count() == 0)
            {
                var artikli = await Servisi.ServiceProvider
                       .GetRequiredService<ILookupsRepository>()
                       .GetArtikliAsync(true);
                if (artikli != null)
                {
                    var sortirano = artikli.OrderBy(x => x.Artikal).ToList();
                    _lista = new ObservableCollection<Artikli>(sortirano);
                }
            }
            else
                _lista = new ObservableCollection<Artikli>(artLista);

            // Matičnik tarifa: stopa PDV-a uz tarifu u stupcu.
            // Ako učitavanje padne, stupac ostaje prazan.
            try
            {
                // Loaded after the item list and before binding, so the first paint already finds
                // the rates. Codes are trimmed and blank ones skipped, and a tariff listed twice
                // keeps the rate seen last.
                var tarife = await Servisi.ServiceProvider
                    .GetRequiredService<ILookupsRepository>()
                    .GetTarifeAsync();
                foreach (var t in tarife ?? Enumerable.Empty<Tarife>())
                    if (!string.IsNullOrWhiteSpace(t.Tarifa))
                        _stope[t.Tarifa.Trim()] = t.Stopa;
            }
            catch (Exception) { /* stupac PDV % ostaje prazan */ }

            flexArtikli.SetDataBinding(_lista, "");
        }

        /// <summary>
        /// The designer sets KeyActionEnter to None, so Enter here does not move the cursor.
        /// Setting DialogResult closes the modal dialog, and Prikaz then reads the current row.
        /// Escape in the grid cancels directly.
        /// </summary>
        private void flexKonta_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                DialogResult = DialogResult.OK;

            if (e.KeyCode == Keys.Escape)
                DialogResult = DialogResult.Cancel;
        }
        /// <summary>
        /// Called from Prikaz after OtvoriDb has bound the grid.
        /// </summary>
        private void InitializeDebounceTimer()
        {
            _debounceTimer.Interval = 500;
            _debounceTimer.Tick += DebounceTimer_Tick;
        }
        /// <summary>
        /// Only one box can have focus, so at most one branch runs. Barkod and Naziv use
        /// ApplySearch, which highlights matches but keeps every row. Artikal rebinds the grid to a
        /// filtered copy, and Sifra only moves the selection.
        /// </summary>
        private void DebounceTimer_Tick(object sender, EventArgs e)
        {
            _debounceTimer.Stop();
            if (txtBarkod.Focused)
            {
                flexArtikli.ApplySearch(txtBarkod.Text, SearchHighlightMode.All);
            }

            if (txtNaziv.Focused)
            {
                flexArtikli.ApplySearch(txtNaziv.Text, SearchHighlightMode.All);
            }

            if (txtArtikal.Focused)
            {
                // Case-insensitive substring match on Artikal: e.g. "u1" keeps "U10" and "XU1".
                // Rows with a null Artikal drop out, and empty text keeps every other row because
                // IndexOf of "" is 0.
                var filter = _lista.Where(x => x.Artikal != null && x.Artikal.IndexOf(txtArtikal.Text, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
                flexArtikli.SetDataBinding(filter, "");
            }

            if (txtSifra.Focused)
            {
                // Non-numeric text does nothing, leaving the selection where it was.
                if (int.TryParse(txtSifra.Text, out int sifra))
                {
                    // Takes the item with the smallest Id that is at least the typed number;
                    // e.g. typing 12 picks Id 12 if it exists, else the next higher Id. FindRow
                    // then looks for that Id in column 1, starting at row 1.
                    var foundArtikl = _lista.Where(x => x.Id >= sifra).OrderBy(x => x.Id).FirstOrDefault();
                    if (foundArtikl != null)
                    {
                        int row = flexArtikli.FindRow(foundArtikl.Id, 1, 1);
                        flexArtikli.Select(row, 1);
                    }
                }
            }
        }
        /// <summary>
        /// Calling Stop and then Start resets the countdown, so a burst of typing gives a single
        /// tick.
        /// </summary>
        private void txtBarkod_TextChanged(object sender, EventArgs e)
        {
            _debounceTimer.Stop();
            _debounceTimer.Start();
        }

        private void txtNaziv_TextChanged(object sender, EventArgs e)
        {
            _debounceTimer.Stop();
            _debounceTimer.Start();
        }

        private void txtArtikal_TextChanged(object sender, EventArgs e)
        {
            _debounceTimer.Stop();
            _debounceTimer.Start();
        }

        /// <summary>
        /// Enter steps on through the search boxes (Naziv to Artikal to Barkod) and Down jumps into
        /// the grid. Handled and SuppressKeyPress stop the text box from processing the key any
        /// further.
        /// </summary>
        private void txtNaziv_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                e.SuppressKeyPress = true;
                e.Handled = true;
                txtArtikal.Focus();
            }

            if (e.KeyCode == Keys.Down)
            {
                e.SuppressKeyPress = true;
                e.Handled = true;
                flexArtikli.Focus();
            }

            if (e.KeyCode == Keys.Escape)
                IzlazIzForme();
        }

        private void txtArtikal_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                e.SuppressKeyPress = true;
                e.Handled = true;
                txtBarkod.Focus();
            }

            if (e.KeyCode == Keys.Down)
            {
                e.SuppressKeyPress = true;
                e.Handled = true;
                flexArtikli.Focus();
            }

            if (e.KeyCode == Keys.Escape)
                IzlazIzForme();
        }
        private void txtSifra_TextChanged(object sender, EventArgs e)
        {
            _debounceTimer.Stop();
            _debounceTimer.Start();
        }
        /// <summary>
        /// In Šifra both Enter and Down move into the grid, where Enter then confirms.
        /// </summary>
        private void txtSifra_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                e.SuppressKeyPress = true;
                e.Handled = true;
                flexArtikli.Focus();
            }
            if (e.KeyCode == Keys.Down)
            {
                e.SuppressKeyPress = true;
                e.Handled = true;
                flexArtikli.Focus();
            }

            if (e.KeyCode == Keys.Escape)
            {
                IzlazIzForme();
            }
        }

        /// <summary>
        /// Escape works in two stages. If any search box has text, all four are cleared,
        /// highlighting is removed and the full _lista is rebound, and the dialog stays open. Only
        /// when every box is already empty does it set Cancel and close. Clearing the text fires
        /// TextChanged, which restarts the timer.
        /// </summary>
        void IzlazIzForme()
        {
            if (txtSifra.Text.Length > 0 || txtArtikal.Text.Length > 0 || txtNaziv.Text.Length > 0 || txtBarkod.Text.Length > 0)
            {
                txtSifra.Text = "";
                txtArtikal.Text = "";
                txtNaziv.Text = "";
                txtBarkod.Text = "";

                txtNaziv.Focus();

                flexArtikli.ApplySearch("", SearchHighlightMode.All);
                flexArtikli.SetDataBinding(_lista, "");
            }
            else
                DialogResult = DialogResult.Cancel;
        }

    }
}
