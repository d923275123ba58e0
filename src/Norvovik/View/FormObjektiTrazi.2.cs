/*
 * Shows a modal picker for Objekti and returns the item under the grid cursor, or null. Prikaz
 * binds the caller's list, or the repository's list sorted by Sifra, then blocks in ShowDialog.
 * Both boxes restart one shared 500 ms timer whose tick acts on the focused box. _lista keeps the
 * full list so Escape can restore it after a Sifra filter.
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
using Norvovik;

namespace Norvovik.View
{
    public class FormObjektiTrazi : Form
    {
        /// <summary>
        /// A Windows Forms timer, so Tick runs on the UI thread.
        /// </summary>
        Timer _debounceTimer = new Timer();
        private ObservableCollection<Objekti> _lista = null;

        private IContainer components = null;
        private Panel panel1;
        private C1FlexGrid flexObjekti;
        private TextBox txtNaziv;
        private TextBox txtSifra;

        public FormObjektiTrazi()
        {
            InitializeComponent();
        }

        public async Task<Objekti> Prikaz(IEnumerable<Objekti> objektiLista)
        {
            await OtvoriDb(objektiLista);

            InitializeDebounceTimer();

            ShowDialog();

            // A cursor row of 0 or less gives null even when confirmed.
            if (flexObjekti.Row > 0)
            {
                if (DialogResult == DialogResult.OK)
                {
                    return flexObjekti.Rows[flexObjekti.Row].DataSource as Objekti;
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

        private void InitializeDebounceTimer()
        {
            _debounceTimer.Interval = 500; // 500 milliseconds = 0.5 seconds
            _debounceTimer.Tick += DebounceTimer_Tick;
        }

        /// <summary>
        /// Sifra narrows the grid to a prefix match: with the list sorted by Sifra, typing 10 keeps
        /// 10, 105 and 1001 but drops 210, and an empty box rebinds every item. Naziv only moves
        /// the cursor via the grid's search.
        /// </summary>
        private void DebounceTimer_Tick(object sender, EventArgs e)
        {
            _debounceTimer.Stop();
            if (txtSifra.Focused)
            {
                var objekti = _lista.Where(x => x.Sifra.StartsWith(txtSifra.Text)).ToList();
                flexObjekti.SetDataBinding(objekti, "", true);
            }
            else if (txtNaziv.Focused)
            {
                flexObjekti.ApplySearch(txtNaziv.Text);
            }
        }

        private async Task OtvoriDb(IEnumerable<Objekti> kp)
        {
            // Null or empty input falls back to the repository; a non-empty list keeps the
            // caller's order.
            if (kp == null || kp.Count() == 0)
            {
                IEnumerable<Objekti> ulaz = await Servisi.ServiceProvider.GetRequiredService<ILookupsRepository>().GetObjektiAsync();
                if (ulaz != null)
                {
                    var konta = ulaz.OrderBy(x => x.Sifra).ToList();
                    _lista = new ObservableCollection<Objekti>(konta);
                }
            }
            else
            {
                _lista = new ObservableCollection<Objekti>(kp);
            }

            flexObjekti.SetDataBinding(_lista, "", true);
            // These need a column named Naziv in ColumnInfo; the star width lets it take the
            // remaining grid width, never below 200 pixels.
            flexObjekti.Cols["Naziv"].MinWidth = 200;
            flexObjekti.Cols["Naziv"].StarWidth = "*";
        }

        /// <summary>
        /// Enter closes the dialog with OK on the cursor row, since KeyActionEnter is None. Escape
        /// clears any search through IzlazIzForme before it can close.
        /// </summary>
        private void flexKonta_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                DialogResult = DialogResult.OK;
            }
            else if (e.KeyCode == Keys.Escape)
            {
                IzlazIzForme();
            }
        }

        /// <summary>
        /// Restarting the timer on each edit makes one tick run 500 ms after the last keystroke.
        /// </summary>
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
        /// The first Escape with any text clears both boxes and rebinds the full list, which is
        /// needed after a Sifra filter; only with both boxes empty does it cancel. Focus is left
        /// where it was.
        /// </summary>
        private void IzlazIzForme()
        {
            if (txtSifra.Text.Length > 0 || txtNaziv.Text.Length > 0)
            {
                txtSifra.Text = "";
                txtNaziv.Text = "";
                flexObjekti.ApplySearch("");
                flexObjekti.SetDataBinding(_lista, "", true);
                return;
            }

            DialogResult = DialogResult.Cancel;
        }

        private void txtNaziv_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode is Keys.Enter)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                flexObjekti.Focus();
                return;
            }

            if (e.KeyCode is Keys.Escape)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                IzlazIzForme();
                return;
            }
        }

        /// <summary>
        /// Enter moves to txtNaziv and Down moves to the grid; Escape is suppressed so the box does
        /// not also handle it.
        /// </summary>
        private void txtSifra_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode is Keys.Enter)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                txtNaziv.Focus();
            }
            if (e.KeyCode is Keys.Down)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                flexObjekti.Focus();
                return;
            }

            if (e.KeyCode is Keys.Escape)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                IzlazIzForme();
                return;
            }

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                _debounceTimer.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormObjektiTrazi));
            this.panel1 = new Panel();
            this.txtNaziv = new TextBox();
            this.txtSifra = new TextBox();
            this.flexObjekti = new C1FlexGrid();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)(this.flexObjekti)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.txtNaziv);
            this.panel1.Controls.Add(this.txtSifra);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(670, 44);
            this.panel1.TabIndex = 0;
            // 
            // txtNaziv
            // 
            this.txtNaziv.Location = new System.Drawing.Point(160, 12);
            this.txtNaziv.Name = "txtNaziv";
            this.txtNaziv.Size = new System.Drawing.Size(381, 20);
            this.txtNaziv.TabIndex = 2;
            this.txtNaziv.TextChanged += new EventHandler(this.txtNaziv_TextChanged);
            this.txtNaziv.KeyDown += new KeyEventHandler(this.txtNaziv_KeyDown);
            // 
            // txtSifra
            // 
            this.txtSifra.Location = new System.Drawing.Point(43, 12);
            this.txtSifra.Name = "txtSifra";
            this.txtSifra.Size = new System.Drawing.Size(100, 20);
            this.txtSifra.TabIndex = 1;
            this.txtSifra.TextChanged += new EventHandler(this.txtSifra_TextChanged);
            this.txtSifra.KeyDown += new KeyEventHandler(this.txtSifra_KeyDown);
            // 
            // flexObjekti
            // 
            this.flexObjekti.AllowEditing = false;
            this.flexObjekti.AllowFiltering = true;
            this.flexObjekti.AutoGenerateColumns = false;
            this.flexObjekti.AutoSearch = AutoSearchEnum.FromCursor;
            this.flexObjekti.ColumnInfo = resources.GetString("flexObjekti.ColumnInfo");
            this.flexObjekti.Dock = DockStyle.Fill;
            this.flexObjekti.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.flexObjekti.KeyActionEnter = KeyActionEnum.None;
            this.flexObjekti.Location = new System.Drawing.Point(0, 44);
            this.flexObjekti.Margin = new Padding(2);
            this.flexObjekti.Name = "flexObjekti";
            this.flexObjekti.Size = new System.Drawing.Size(670, 469);
            this.flexObjekti.StyleInfo = resources.GetString("flexObjekti.StyleInfo");
            this.flexObjekti.TabIndex = 2;
            this.flexObjekti.VisualStyle = VisualStyle.Office2010Black;
            this.flexObjekti.PreviewKeyDown += new PreviewKeyDownEventHandler(this.flexKonta_PreviewKeyDown);
            // 
            // FormObjektiTrazi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(670, 513);
            this.Controls.Add(this.flexObjekti);
            this.Controls.Add(this.panel1);
            this.Margin = new Padding(2);
            this.Name = "FormObjektiTrazi";
            this.Text = "Objekti Traži";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((ISupportInitialize)(this.flexObjekti)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
