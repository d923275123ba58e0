/*
 * Shows a modal pick list of business locations in a C1FlexGrid and returns the one the user
 * confirms. Prikaz loads the list (given, or all from ILookupsRepository), arms the 500 ms
 * debounce timer and then blocks in ShowDialog. The Šifra box filters rows by code prefix, while
 * the Naziv box highlights matches. Escape clears the search before it closes the dialog.
 */
using C1.Win.C1FlexGrid;
using VelriTec.Repositories;
using Norvovik.Util;
using VelriTec.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Collections.ObjectModel;

namespace Norvovik.View
{
    public partial class FormObjektiTrazi : Form
    {
        /// <summary>
        /// Shared by both search boxes. TextChanged restarts it, so the tick acts 500 ms after the
        /// last keystroke.
        /// </summary>
        Timer _debounceTimer = new Timer();
        /// <summary>
        /// Full list. The Šifra filter binds separate lists, and IzlazIzForme rebinds this one.
        /// </summary>
        ObservableCollection<Objekti> _lista;

        public FormObjektiTrazi()
        {
            InitializeComponent();
            Text = "Izbor objekta";

            PretragaPomoc.Natpisi(panel1,
                (txtSifra, "Šifra objekta"),
                (txtNaziv, "Naziv sadrži"));
            PretragaPomoc.Primjer(txtSifra, "npr. 40");
            PretragaPomoc.Primjer(txtNaziv, "dio naziva, npr. usluge");

            // tipkovnička status traka u donjem redu
            PretragaPomoc.Dno(this, () => PretragaPomoc.ImaIzabranRed(flexObjekti),
                "Enter ili dvoklik bira red · Esc prvo briše pretragu, pa zatvara prozor");

            // miš ekvivalent Enter-u: dvoklik na red bira ga
            PretragaPomoc.DvoklikBira(flexObjekti, this);

            Disposed += (s, e) => _debounceTimer.Dispose();
        }

        /// <summary>
        /// Returns the confirmed location, or null when the dialog was cancelled or only the header
        /// row (row 0) is current. Each call attaches another Tick handler, so call it once per
        /// instance.
        /// </summary>
        public async Task<Objekti> Prikaz(IEnumerable<Objekti> objektiLista)
        {
            await OtvoriDb(objektiLista);
            InitializeDebounceTimer();
            
            ShowDialog();
            _debounceTimer.Stop();

            if (flexObjekti.Row > 0)
            {
                if (DialogResult == DialogResult.OK)
                    return flexObjekti.Rows[flexObjekti.Row].DataSource as Objekti;
                return null;
            }
            return null;
        }

        private void InitializeDebounceTimer()
        {
            _debounceTimer.Interval = 500;
            _debounceTimer.Tick += DebounceTimer_Tick;
        }
        /// <summary>
        /// Šifra filters by prefix with string.StartsWith, which is case-sensitive and
        /// culture-aware: "4" keeps "40" and "41" but not "140". Naziv highlights matches through
        /// ApplySearch without removing any rows.
        /// </summary>
        private void DebounceTimer_Tick(object sender, EventArgs e)
        {
            _debounceTimer.Stop();
            if(txtSifra.Focused)
            {
                var filter = _lista.Where(x => x.Sifra.StartsWith(txtSifra.Text)).ToList();
                flexObjekti.SetDataBinding(filter, "");
            }
            else if (txtNaziv.Focused)
            {
                flexObjekti.ApplySearch(txtNaziv.Text, SearchHighlightMode.All);
            }
        }
        /// <summary>
        /// A null or empty argument loads all locations sorted by Sifra as strings, so "100" sorts
        /// before "40"; a supplied list keeps its order. Naziv is sized after binding and takes the
        /// remaining width, with a 200 px minimum.
        /// </summary>
        private async Task OtvoriDb(IEnumerable<Objekti> objektiLista)
        {
            if (objektiLista == null || objektiLista.Count() == 0)
            {
                var objekti = await Servisi.ServiceProvider
                    .GetRequiredService<ILookupsRepository>()
                    .GetObjektiAsync();
                if (objekti != null)
                {
                    var sortirani = objekti.OrderBy(x => x.Sifra).ToList();
                    _lista = new ObservableCollection<Objekti>(sortirani);
                }
            }
            else
                _lista = new ObservableCollection<Objekti>(objektiLista);

            flexObjekti.SetDataBinding(_lista, "");

            flexObjekti.Cols["Naziv"].MinWidth = 200;
            flexObjekti.Cols["Naziv"].StarWidth = "*";
        }
        /// <summary>
        /// Enter sets OK, which closes the dialog so Prikaz reads the current row. Escape goes
        /// through IzlazIzForme, so it first clears any search.
        /// </summary>
        private void flexKonta_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                DialogResult = DialogResult.OK;

            if (e.KeyCode == Keys.Escape)
                IzlazIzForme();
        }
        private void txtSifra_TextChanged(object sender, EventArgs e)
        {
            _debounceTimer.Stop();
            _debounceTimer.Start();
        }
        private void txtNaziv_TextChanged(object sender, EventArgs e)
        {
            _debounceTimer.Stop();
            _debounceTimer.Start();
        }

        /// <summary>
        /// If either box has text, both are cleared, highlighting is removed and the full _lista is
        /// rebound, and the dialog stays open. With both boxes empty it sets Cancel and closes.
        /// </summary>
        void IzlazIzForme()
        {
            if (txtSifra.Text.Length > 0 || txtNaziv.Text.Length > 0)
            {
                txtSifra.Text = "";
                txtNaziv.Text = "";
                flexObjekti.ApplySearch("", SearchHighlightMode.All);
                flexObjekti.SetDataBinding(_lista, "");
            }
            else
                DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Enter jumps to the grid. Handled and SuppressKeyPress keep the box from processing the
        /// key any further.
        /// </summary>
        private void txtNaziv_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                flexObjekti.Focus();
            }
            if(e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                IzlazIzForme();
            }
        }

        /// <summary>
        /// Enter moves on to Naziv and Down jumps to the grid. Escape clears the search or closes
        /// the dialog, as IzlazIzForme decides.
        /// </summary>
        private void txtSifra_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                txtNaziv.Focus();
            }
            if (e.KeyCode == Keys.Down)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                flexObjekti.Focus();
            }

            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                IzlazIzForme();
            }
        }
    }
}
