/*
 * Shows a modal article picker and returns the article under the grid cursor, or null. Prikaz
 * binds the caller's list, or the repository's articles sorted by Artikal, then blocks in
 * ShowDialog. Every search box restarts one shared 500 ms timer, and its tick acts only on the
 * focused box. _lista keeps the full list, so filters can rebind the grid to a subset and Escape
 * can restore it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using VelriTec.Models;
using VelriTec.Repositories;

namespace Norvovik.View
{
    public class FormArtikliTrazi : Form
    {
        /// <summary>
        /// A Windows Forms timer, so Tick runs on the UI thread and may touch controls directly.
        /// </summary>
        private readonly Timer _debounceTimer = new Timer();
        private ObservableCollection<Artikli> _lista = null;

        private IContainer components = null;
        private Panel panel1;
        private C1FlexGrid flexArtikli;
        private TextBox txtBarkod;
        private TextBox txtNaziv;
        private TextBox txtSifra;
        private TextBox txtArtikal;

        public FormArtikliTrazi()
        {
            InitializeComponent();
        }

        /// <summary>
        /// OtvoriDb must finish before ShowDialog so the grid already holds data when shown;
        /// ShowDialog returns once DialogResult is set.
        /// </summary>
        public async Task<Artikli> Prikaz(IEnumerable<Artikli> lista)
        {
            await OtvoriDb(lista);

            InitializeDebounceTimer();

            ShowDialog();

            // A cursor row of 0 or less yields null even after OK.
            if (flexArtikli.Row > 0)
            {
                if (DialogResult == DialogResult.OK)
                {
                    return flexArtikli.Rows[flexArtikli.Row].DataSource as Artikli;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        private async Task OtvoriDb(IEnumerable<Artikli> artLista)
        {
            // Null or empty input falls back to the repository; a non-empty list keeps the
            // caller's order, unsorted.
            if (artLista == null || artLista.Count() == 0)
            {
                IEnumerable<Artikli> ulaz = await Servisi.ServiceProvider.GetRequiredService<ILookupsRepository>().GetArtikliAsync(true);
                if (ulaz != null)
                {
                    var artikliLista = ulaz.OrderBy(x => x.Artikal).ToList();
                    _lista = new ObservableCollection<Artikli>(artikliLista);
                }
            }
            else
            {
                _lista = new ObservableCollection<Artikli>(artLista);
            }

            // True keeps the ColumnInfo columns instead of generating them from Artikli.
            flexArtikli.SetDataBinding(_lista, "", true);
        }

        /// <summary>
        /// KeyActionEnter is None, so Enter leaves the cursor where it is, and setting DialogResult
        /// closes the dialog on that row. Escape here cancels without clearing the search boxes.
        /// </summary>
        private void flexKonta_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                DialogResult = DialogResult.OK;
            }
            if (e.KeyCode == Keys.Escape)
            {
                DialogResult = DialogResult.Cancel;
            }
        }

        private void InitializeDebounceTimer()
        {
            _debounceTimer.Interval = 500; // 500 milliseconds = 0.5 seconds
            _debounceTimer.Tick += DebounceTimer_Tick;
        }

        /// <summary>
        /// Focus picks the action. Barcode and name use the grid's own search. Artikal rebinds the
        /// grid to items whose Artikal contains the text, case-sensitively. Sifra jumps to a row.
        /// </summary>
        private void DebounceTimer_Tick(object sender, EventArgs e)
        {
            if (txtBarkod.Focused)
            {
                flexArtikli.ApplySearch(txtBarkod.Text);
            }

            if (txtNaziv.Focused)
            {
                flexArtikli.ApplySearch(txtNaziv.Text);
            }

            if (txtArtikal.Focused)
            {
                var filtered = _lista.Where(x => x.Artikal.Contains(txtArtikal.Text)).ToList();
                flexArtikli.SetDataBinding(filtered, "", true);
            }

            // Example: for items with Ids 3, 8, 15, 20 in list order, typing 10 picks 15, the
            // first with an Id of at least 10, then selects its row found by Id in column 1.
            // Non-numeric text does nothing.
            if (txtSifra.Focused)
            {
                if (int.TryParse(txtSifra.Text, out int sifra))
                {
                    var artikli = _lista.FirstOrDefault(x => x.Id >= sifra);
                    if (artikli != null)
                    {
                        int index = flexArtikli.FindRow(artikli.Id, 1, 1, true);
                        flexArtikli.Select(index, 1);
                    }
                }
            }
        }

        /// <summary>
        /// Stop then Start restarts the countdown, so typing abc quickly runs one search 500 ms
        /// after the c.
        /// </summary>
        private void txtBarkod_TextChanged(object sender, EventArgs e)
        {
            _debounceTimer.Stop();
            _debounceTimer.Start();
        }

        private void txtBarkod_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                IzlazIzForme();
            }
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
        /// Enter moves on to txtArtikal and Down moves to the grid, suppressing the key so the box
        /// does not also process it.
        /// </summary>
        private void txtNaziv_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                e.SuppressKeyPress = true;
                e.Handled = true;
                txtArtikal.Focus();
                return;
            }

            if (e.KeyCode == Keys.Down)
            {
                e.SuppressKeyPress = true;
                e.Handled = true;
                flexArtikli.Focus();
                return;
            }

            if (e.KeyCode == Keys.Escape)
            {
                IzlazIzForme();
            }
        }

        private void txtArtikal_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                e.SuppressKeyPress = true;
                e.Handled = true;
                txtBarkod.Focus();
                return;
            }

            if (e.KeyCode == Keys.Down)
            {
                e.SuppressKeyPress = true;
                e.Handled = true;
                flexArtikli.Focus();
                return;
            }

            if (e.KeyCode == Keys.Escape)
            {
                IzlazIzForme();
            }
        }

        private void txtSifra_TextChanged(object sender, EventArgs e)
        {
            _debounceTimer.Stop();
            _debounceTimer.Start();
        }

        private void txtSifra_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                e.SuppressKeyPress = true;
                e.Handled = true;
                flexArtikli.Focus();
                return;
            }

            if (e.KeyCode == Keys.Down)
            {
                e.SuppressKeyPress = true;
                e.Handled = true;
                flexArtikli.Focus();
                return;
            }

            if (e.KeyCode == Keys.Escape)
            {
                IzlazIzForme();
            }
        }

        /// <summary>
        /// Escape works in two steps: with any box non-empty it clears them and restores the full
        /// list; only with all boxes empty does it cancel.
        /// </summary>
        private void IzlazIzForme()
        {
            if (txtSifra.Text.Length > 0 || txtArtikal.Text.Length > 0 || txtNaziv.Text.Length > 0 || txtBarkod.Text.Length > 0)
            {
                txtSifra.Text = "";
                txtArtikal.Text = "";
                txtNaziv.Text = "";
                txtBarkod.Text = "";
                // Each cleared box restarts the timer; focusing txtNaziv makes that tick run an
                // empty name search.
                txtNaziv.Focus();
                flexArtikli.ApplySearch("");
                // Needed because an Artikal filter may have left the grid bound to a subset.
                flexArtikli.SetDataBinding(_lista, "", true);
                return;
            }

            DialogResult = DialogResult.Cancel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _debounceTimer.Stop();
                _debounceTimer.Dispose();
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormArtikliTrazi));
            this.panel1 = new Panel();
            this.flexArtikli = new C1FlexGrid();
            this.txtNaziv = new TextBox();
            this.txtSifra = new TextBox();
            this.txtBarkod = new TextBox();
            this.txtArtikal = new TextBox();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)(this.flexArtikli)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.txtArtikal);
            this.panel1.Controls.Add(this.txtBarkod);
            this.panel1.Controls.Add(this.txtNaziv);
            this.panel1.Controls.Add(this.txtSifra);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(863, 44);
            this.panel1.TabIndex = 0;
            // 
            // flexArtikli
            // 
            this.flexArtikli.AllowEditing = false;
            this.flexArtikli.AllowFiltering = true;
            this.flexArtikli.AutoGenerateColumns = false;
            this.flexArtikli.AutoSearch = AutoSearchEnum.FromCursor;
            this.flexArtikli.ColumnInfo = resources.GetString("flexArtikli.ColumnInfo");
            this.flexArtikli.Dock = DockStyle.Fill;
            this.flexArtikli.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.flexArtikli.KeyActionEnter = KeyActionEnum.None;
            this.flexArtikli.Location = new System.Drawing.Point(0, 44);
            this.flexArtikli.Margin = new Padding(2);
            this.flexArtikli.Name = "flexArtikli";
            this.flexArtikli.Size = new System.Drawing.Size(863, 469);
            this.flexArtikli.StyleInfo = resources.GetString("flexArtikli.StyleInfo");
            this.flexArtikli.TabIndex = 5;
            this.flexArtikli.VisualStyle = VisualStyle.Office2010Black;
            this.flexArtikli.PreviewKeyDown += new PreviewKeyDownEventHandler(this.flexKonta_PreviewKeyDown);
            // 
            // txtNaziv
            // 
            this.txtNaziv.Location = new System.Drawing.Point(162, 12);
            this.txtNaziv.Name = "txtNaziv";
            this.txtNaziv.Size = new System.Drawing.Size(381, 20);
            this.txtNaziv.TabIndex = 1;
            this.txtNaziv.TextChanged += new EventHandler(this.txtNaziv_TextChanged);
            this.txtNaziv.KeyDown += new KeyEventHandler(this.txtNaziv_KeyDown);
            // 
            // txtSifra
            // 
            this.txtSifra.Location = new System.Drawing.Point(45, 12);
            this.txtSifra.Name = "txtSifra";
            this.txtSifra.Size = new System.Drawing.Size(100, 20);
            this.txtSifra.TabIndex = 4;
            this.txtSifra.TextChanged += new EventHandler(this.txtSifra_TextChanged);
            this.txtSifra.KeyDown += new KeyEventHandler(this.txtSifra_KeyDown);
            // 
            // txtBarkod
            // 
            this.txtBarkod.Location = new System.Drawing.Point(640, 12);
            this.txtBarkod.Name = "txtBarkod";
            this.txtBarkod.Size = new System.Drawing.Size(120, 20);
            this.txtBarkod.TabIndex = 3;
            this.txtBarkod.TextChanged += new EventHandler(this.txtBarkod_TextChanged);
            this.txtBarkod.KeyDown += new KeyEventHandler(this.txtBarkod_KeyDown);
            // 
            // txtArtikal
            // 
            this.txtArtikal.Location = new System.Drawing.Point(549, 12);
            this.txtArtikal.Name = "txtArtikal";
            this.txtArtikal.Size = new System.Drawing.Size(85, 20);
            this.txtArtikal.TabIndex = 2;
            this.txtArtikal.TextChanged += new EventHandler(this.txtArtikal_TextChanged);
            this.txtArtikal.KeyDown += new KeyEventHandler(this.txtArtikal_KeyDown);
            // 
            // FormArtikliTrazi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(863, 513);
            this.Controls.Add(this.flexArtikli);
            this.Controls.Add(this.panel1);
            this.Margin = new Padding(2);
            this.Name = "FormArtikliTrazi";
            this.Text = "Artikli Traženje";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((ISupportInitialize)(this.flexArtikli)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
