/*
 * A Windows form that copies data from an Artsoft source folder through ImportArtSoftDbfViewModel
 * and shows each returned list in the flexResult grid. The constructor loads the company list,
 * binds it through bindingSource1, and restores the last source folder from settings. Each action
 * handler disables the buttons with UkljuciIskljuciDugmad, passes the year and folder texts to one
 * view-model method, rebinds the grid to the result and enables the buttons again. Progress events
 * from the view model are moved onto the UI thread to drive the progress bar, the label and the
 * selected company row.
 */
using C1.Win.C1FlexGrid;
using Norvovik.Model.ArtSoft;
using Norvovik.Util;
using Norvovik.ViewModel;
using VelriTec.Models;
using Plate.Obrasci.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Norvovik.View
{
    public partial class FormImportArtsoft : Form
    {
        /// <summary>
        /// Created once in the constructor; its ProgresKopiranja event is the only route by which
        /// progress reaches this form.
        /// </summary>
        readonly ImportArtSoftDbfViewModel _importer;
        /// <summary>
        /// Starts false; on every progress event its value is copied into e.Cancel and so goes back
        /// to the view model.
        /// </summary>
        private bool stopiran = false;
        /// <summary>
        /// Starts as an empty list so that Count and IndexOf still work if GetFirme throws in the
        /// constructor.
        /// </summary>
        private IList<FirmaDto> _firme = new List<FirmaDto>();

        public FormImportArtsoft()
        {
            InitializeComponent();
            _importer = new ImportArtSoftDbfViewModel();
            _importer.ProgresKopiranja += new ProgresEventHandler(importer_ProgresKopiranja);
            // The handler is already attached by InitializeComponent, so this assignment runs
            // txtPutanja_TextChanged and enables btnImportSve whenever the combined path is
            // non-empty.
            txtPutanja.Text = Path.Combine(NorvovikSys.PutBaze, NorvovikSys.GodinaStr);
            if (!string.IsNullOrEmpty(NorvovikSys.GodinaStr))
                txtGodina.Text = NorvovikSys.GodinaStr;

            btnImportSve.Enabled = Directory.Exists(txtPutanja.Text);
            try
            {
                _firme = _importer.GetFirme();
                // On success the create-databases button depends only on whether any company came
                // back, whatever the directory check above found.
                btnImportSve.Enabled = (_firme.Count > 0);
                bindingSource1.DataSource = _firme;
                flexResult.DataSource = bindingSource1;
                // This is the value btnImportSve_Click saves, so a reopened form starts with the
                // last source folder and validates it at once to enable the per-table buttons.
                string s = Norvovik.Properties.Settings.Default.AgencijaData;
                if (!string.IsNullOrEmpty(s))
                {
                    txtArtsoftBaza.Text = s;
                    ValidirajPutanjuIzvora();
                }

            }
            catch (Exception ex)
            {
                btnImportSve.Enabled = false;
                MessageBox.Show(ex.Message, "Greška");
            }

        }

        /// <summary>
        /// The catch does not rethrow, so the buttons are enabled again after both success and
        /// failure.
        /// </summary>
        private void btnImportSve_Click(object sender, EventArgs e)
        {
            if (txtPutanja.Text.Length > 0)
            {
                try
                {
                    // The setting is saved before the import runs, so the folder is kept even if
                    // the import fails.
                    Norvovik.Properties.Settings.Default.AgencijaData = txtArtsoftBaza.Text;
                    Norvovik.Properties.Settings.Default.Save();
                    UkljuciIskljuciDugmad(false);
                    var d = _importer.KreirajBazeIzTabeleFirma(txtPutanja.Text, txtGodina.Text, txtArtsoftBaza.Text);
                    flexResult.SetDataBinding(d, "");

                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    MessageBox.Show(ex.Message, "Greška");
                }
                UkljuciIskljuciDugmad(true);
            }
        }

        private void txtPutanja_TextChanged(object sender, EventArgs e)
        {
            btnImportSve.Enabled = (txtPutanja.Text.Length > 0);
        }

        private void txtMastersoftBaza_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ValidirajPutanjuIzvora();
        }

        /// <summary>
        /// The four per-table buttons are enabled only when the text is non-empty and names an
        /// existing directory. This runs at construction and on Validating, when focus leaves the
        /// box, not on every keystroke.
        /// </summary>
        private void ValidirajPutanjuIzvora()
        {
            if (txtArtsoftBaza.Text.Length == 0)
            {
                btnPartneri.Enabled = false;
                btnKonta.Enabled = false;
                btnRadnici.Enabled = false;
                btnGk.Enabled = false;
                return;
            }

            if (!Directory.Exists(txtArtsoftBaza.Text))
            {
                btnPartneri.Enabled = false;
                btnKonta.Enabled = false;
                btnRadnici.Enabled = false;
                btnGk.Enabled = false;
            }
            else
            {

                btnPartneri.Enabled = true;
                btnKonta.Enabled = true;
                btnRadnici.Enabled = true;
                btnGk.Enabled = true;
            }
        }

        private void txtMastersoftBaza_TextChanged(object sender, EventArgs e)
        {
            if (txtArtsoftBaza.Text.Length == 0)
                return;
            var _ = File.Exists(txtArtsoftBaza.Text);
        }

        private void btnPartneri_Click(object sender, EventArgs e)
        {
            if (txtPutanja.Text.Length > 0 && txtArtsoftBaza.Text.Length > 0)
            {
                try
                {
                    UkljuciIskljuciDugmad(false);
                    List<Partneri> part = _importer.KopirajPartnere(txtGodina.Text, txtArtsoftBaza.Text,"");
                    flexResult.SetDataBinding(part, "");

                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Greška");
                }
                UkljuciIskljuciDugmad(true);
            }
        }

        private void btnKonta_Click(object sender, EventArgs e)
        {
            if (txtPutanja.Text.Length > 0 && txtArtsoftBaza.Text.Length > 0)
            {
                try
                {
                    UkljuciIskljuciDugmad(false);

                    List<KontniPlan> plan = _importer.KopirajKontniPlan(txtGodina.Text, txtArtsoftBaza.Text,"");
                    flexResult.SetDataBinding(plan, "");
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Greška");

                }
                UkljuciIskljuciDugmad(true);
            }
        }

        /// <summary>
        /// The buttons are enabled again before the count message, so they are already usable while
        /// the message box is open; the catch enables them as well.
        /// </summary>
        private void btnRadnici_Click(object sender, EventArgs e)
        {
            if (txtPutanja.Text.Length > 0 && txtArtsoftBaza.Text.Length > 0)
            {
                try
                {
                    UkljuciIskljuciDugmad(false);

                    List<Radnik> rad = _importer.KopirajRadnike( txtGodina.Text, txtArtsoftBaza.Text, "");
                    flexResult.SetDataBinding(rad, "");
                    UkljuciIskljuciDugmad(true);
                    MessageBox.Show($"Importovano {rad.Count} radnika", "Import podataka");
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Greška");
                    UkljuciIskljuciDugmad(true);

                }

            }
        }

        /// <summary>
        /// All five action buttons and the wait cursor change together, so the UI cannot start a
        /// second copy while one is running.
        /// </summary>
        private void UkljuciIskljuciDugmad(bool enable)
        {
            // The create-databases button follows enable, the same as the per-table buttons.
            btnImportSve.Enabled = enable;
            btnPartneri.Enabled = enable;
            btnKonta.Enabled = enable;
            btnRadnici.Enabled = enable;
            btnGk.Enabled = enable;

            if (!enable)
            {
                Cursor = Cursors.WaitCursor;
            }
            else
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// The ledger copy is awaited, so the UI thread stays free and progress events can arrive
        /// during the import. The grid is first rebound to _firme because the progress handler
        /// selects rows by their index in that list.
        /// </summary>
        private async void btnGk_Click(object sender, EventArgs e)
        {
            try
            {
                UkljuciIskljuciDugmad(false);
                bindingSource1.DataSource = _firme;
                flexResult.DataSource = bindingSource1;

                List<NalogArt> p = await _importer.KopirajGlavnuKnjigu(txtGodina.Text, txtArtsoftBaza.Text);
                flexResult.SetDataBinding(p, "");
                UkljuciIskljuciDugmad(true);
                // The create-databases button is re-enabled only after the import, when companies exist.
                btnImportSve.Enabled = (_firme.Count > 0);
                MessageBox.Show($"Importovano {p.Count} naloga", "Import podataka Glavna Knjiga");
            }
            catch (Exception ex)
            {
                UkljuciIskljuciDugmad(true);
                MessageBox.Show(ex.Message, "Greška");
            }
        }

        /// <summary>
        /// When raised off the UI thread, the same handler is posted back with identical arguments
        /// through BeginInvoke and the worker thread returns at once.
        /// </summary>
        void importer_ProgresKopiranja(object sender, PrenosProgressCancelEventArgs e)
        {
            if (InvokeRequired)
            {
                ProgresEventHandler d = new ProgresEventHandler(importer_ProgresKopiranja);
                this.BeginInvoke(d, new object[] { sender, e });
                return;

            }
            progressBar1.Visible = true;
            // Maximum is set before Value because ProgressBar throws if Value falls outside the
            // range; for example Max 200 and Value 50 give a bar one quarter full.
            progressBar1.Maximum = (int)e.Max;
            progressBar1.Value = (int)e.Value;
            e.Cancel = this.stopiran;
            lblProgres.Visible = true;
            lblProgres.Text = e.Poruka;
            if (e.Id != null)
            {
                // FirstOrDefault gives null when no company has that id, IndexOf(null) then
                // returns -1, and the grid row stays where it is.
                var firma = _firme.FirstOrDefault(x => x.NorvovikId == e.Id.Value);
                int index = _firme.IndexOf(firma);
                if (index > -1)
                {
                    flexResult.TopRow = index;
                    bindingSource1.CurrencyManager.Position = index;
                }
            }


            // Pending window messages are processed here so the bar and label repaint even while
            // work is running on the UI thread.
            Application.DoEvents();
            // The Start action hides the progress UI; the buttons are re-enabled by the click
            // handler when the import ends, since the ledger copy reports Start on every step.
            if (e.Akcija == ProgresAkcija.Start)
            {
                progressBar1.Visible = false;
                lblProgres.Visible = false;
            }

        }

        private void lblProgres_Click(object sender, EventArgs e)
        {

        }

        private void tabImport_Click(object sender, EventArgs e)
        {

        }

        private void btnExcel_Click(object sender, EventArgs e)
        {
            string nazivExcel = NorvovikStr.FileNameReplace("Rezultat.xlsx");
            var dlg = new SaveFileDialog { Filter = "*.xlsx|*.xlsx", FileName = nazivExcel };
            if (dlg.ShowDialog() != DialogResult.Cancel)
            {
                if (!string.IsNullOrEmpty(dlg.FileName))
                {
                    // IncludeFixedCells writes the header row and AsDisplayed writes values as
                    // they are formatted in the grid; the saved workbook is then opened with its
                    // associated program.
                    flexResult.SaveExcel(dlg.FileName, "Strana1", FileFlags.IncludeFixedCells |
                                                                 FileFlags.AsDisplayed);
                    System.Diagnostics.Process.Start(dlg.FileName);
                }

            }
        }
    }
}
