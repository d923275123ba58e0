/*
 * Drives the import screen that copies data from a Mastersoft Access database into Norvovik
 * databases through ImportMastersoftViewModel. The constructor loads the company list into
 * bindingSource1 and the grid, and restores the last Mastersoft path from application settings.
 * Each copy button disables the action buttons, passes values from the text boxes to one
 * view-model method, binds the returned list to flexResult, and re-enables the buttons. The view
 * model's progress event drives the progress bar and label, and during the ledger copy it selects
 * the company row being processed.
 */
using C1.Win.C1Command;
using C1.Win.C1FlexGrid;
using Norvovik.Util;
using Norvovik.ViewModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Norvovik.View;

public partial class FormImportMastersoft : Form
{
    /// <summary>
    /// Raises ProgresKopiranja during copies; it is subscribed once in the constructor, so the
    /// handler runs for every operation started from this form.
    /// </summary>
    private readonly ImportMastersoftViewModel _importer;
    /// <summary>
    /// Copied into e.Cancel on each progress report.
    /// </summary>
    private bool stopiran = false;
    /// <summary>
    /// Holds the companies loaded at startup. It is the grid source and the lookup that maps a
    /// progress Id to a grid row. It starts empty so the Count checks still work if GetFirme
    /// throws.
    /// </summary>
    private IList<FirmaDto> _firme = new List<FirmaDto>();

    public FormImportMastersoft()
    {
        InitializeComponent();

        _importer = new();
        _importer.ProgresKopiranja += importer_ProgresKopiranja;
        // Setting Text fires txtPutanja_TextChanged. At this point that handler disables Prepis
        // Firme because the Mastersoft path box is still empty.
        txtPutanja.Text = Path.Combine(NorvovikSys.PutBaze, NorvovikSys.GodinaStr);
        if (!String.IsNullOrEmpty(NorvovikSys.GodinaStr))
        {
            txtGodina.Text = NorvovikSys.GodinaStr;
        }
        btnImportSve.Enabled = Directory.Exists(txtPutanja.Text);

        try
        {
            _firme = _importer.GetFirme();
            // Import-all needs at least one company. A failure anywhere in this block falls to the
            // catch, which leaves it disabled.
            btnImportSve.Enabled = _firme.Count > 0;
            bindingSource1.DataSource = _firme;
            flexResult.DataSource = bindingSource1;
            // This is the path saved by the last import-all or firm copy. Validating it enables
            // the six copy buttons only if the file still exists.
            var agencijaData = Properties.Settings.Default.AgencijaData;
            if (!string.IsNullOrEmpty(agencijaData))
            {
                txtMastersoftBaza.Text = agencijaData;
                ValidirajPutanjuMastersoft();
            }
        }
        catch (Exception)
        {
            btnImportSve.Enabled = false;
        }
    }

    /// <summary>
    /// The Mastersoft path is saved before the import runs, so it persists even when the import
    /// fails. An empty folder path does nothing.
    /// </summary>
    private void btnImportSve_Click(object sender, EventArgs e)
    {
        string putanja = txtPutanja.Text;
        if (putanja.Length > 0)
        {
            try
            {
                Properties.Settings.Default.AgencijaData = txtMastersoftBaza.Text;
                Properties.Settings.Default.Save();
                UkljuciIskljuciDugmad(false);
                List<SqlOdgovor> lo = _importer.KreirajBazeIzTabeleFirma(putanja, txtGodina.Text, txtMastersoftBaza.Text);
                flexResult.SetDataBinding(lo, "");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                MessageBox.Show(ex.Message, "Greška");
            }
            // This runs after both success and failure. It leaves import-all disabled until the
            // folder text changes or the form is reopened.
            UkljuciIskljuciDugmad(true);
        }
    }

    /// <summary>
    /// Import-all follows the folder box. Prepis Firme only checks that the Mastersoft path is
    /// non-empty here, not that the file exists.
    /// </summary>
    private void txtPutanja_TextChanged(object sender, EventArgs e)
    {
        btnImportSve.Enabled = txtPutanja.Text.Length > 0;
        btnPrepisFirme.Enabled = txtMastersoftBaza.Text.Length > 0;
    }

    private void btnPrepisFirme_Click(object sender, EventArgs e)
    {
        if (txtPutanja.Text.Length > 0 && txtMastersoftBaza.Text.Length > 0)
        {
            try
            {
                Properties.Settings.Default.AgencijaData = txtMastersoftBaza.Text;
                Properties.Settings.Default.Save();
                UkljuciIskljuciDugmad(false);
                var firme = _importer.PrepisFirme(txtMastersoftBaza.Text, txtGodina.Text, txtPassword.Text);
                flexResult.SetDataBinding(firme, "");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Greška");
            }

            UkljuciIskljuciDugmad(true);
        }
    }

    private void txtMastersoftBaza_Validating(object sender, CancelEventArgs e)
    {
        ValidirajPutanjuMastersoft();
    }

    /// <summary>
    /// The six copy buttons are enabled only when the path is non-empty and names an existing file.
    /// For example, a previously saved path to a file that has since been deleted disables all six.
    /// This runs on Validating and at startup.
    /// </summary>
    private void ValidirajPutanjuMastersoft()
    {
        if (txtMastersoftBaza.Text.Length == 0)
        {
            btnPrepisFirme.Enabled = false;
            btnPartneri.Enabled = false;
            btnKonta.Enabled = false;
            btnArtikli.Enabled = false;
            btnRadnici.Enabled = false;
            btnGk.Enabled = false;
        }
        else if (!File.Exists(txtMastersoftBaza.Text))
        {
            btnPrepisFirme.Enabled = false;
            btnPartneri.Enabled = false;
            btnKonta.Enabled = false;
            btnArtikli.Enabled = false;
            btnRadnici.Enabled = false;
            btnGk.Enabled = false;
        }
        else
        {
            btnPrepisFirme.Enabled = true;
            btnPartneri.Enabled = true;
            btnKonta.Enabled = true;
            btnArtikli.Enabled = true;
            btnRadnici.Enabled = true;
            btnGk.Enabled = true;
        }
    }

    /// <summary>
    /// On each text change only Prepis Firme follows the file check. The other five buttons wait
    /// for Validating.
    /// </summary>
    private void txtMastersoftBaza_TextChanged(object sender, EventArgs e)
    {
        if (txtMastersoftBaza.Text.Length == 0)
        {
            btnPrepisFirme.Enabled = false;
        }
        else if (!File.Exists(txtMastersoftBaza.Text))
        {
            btnPrepisFirme.Enabled = false;
        }
        else
        {
            btnPrepisFirme.Enabled = true;
        }
    }

    private void btnPartneri_Click(object sender, EventArgs e)
    {
        if (txtPutanja.Text.Length > 0 && txtMastersoftBaza.Text.Length > 0)
        {
            try
            {
                UkljuciIskljuciDugmad(false);
                var prenete = _importer.KopirajPartnere(txtGodina.Text, txtMastersoftBaza.Text, txtPassword.Text);
                flexResult.SetDataBinding(prenete, "");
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
        if (txtPutanja.Text.Length > 0 && txtMastersoftBaza.Text.Length > 0)
        {
            try
            {
                UkljuciIskljuciDugmad(false);
                var prenete = _importer.KopirajKontniPlan(txtGodina.Text, txtMastersoftBaza.Text, txtPassword.Text);
                flexResult.SetDataBinding(prenete, "");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Greška");
            }

            UkljuciIskljuciDugmad(true);
        }
    }

    private void btnArtikli_Click(object sender, EventArgs e)
    {
        if (txtPutanja.Text.Length > 0 && txtMastersoftBaza.Text.Length > 0)
        {
            try
            {
                UkljuciIskljuciDugmad(false);
                var prenete = _importer.KopirajArtikle(txtGodina.Text, txtMastersoftBaza.Text, txtPassword.Text);
                flexResult.SetDataBinding(prenete, "");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Greška");
            }

            UkljuciIskljuciDugmad(true);
        }
    }

    private void btnRadnici_Click(object sender, EventArgs e)
    {
        if (txtPutanja.Text.Length > 0 && txtMastersoftBaza.Text.Length > 0)
        {
            try
            {
                UkljuciIskljuciDugmad(false);
                var res = _importer.KopirajRadnike(txtGodina.Text, txtMastersoftBaza.Text, txtPassword.Text);
                flexResult.SetDataBinding(res, "");
                UkljuciIskljuciDugmad(true);
                // The buttons are re-enabled before the modal message box. The count is read from
                // the returned list.
                MessageBox.Show($"Importovano {res.Count} radnika", "Import podataka");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Greška");
                UkljuciIskljuciDugmad(true);
            }
        }
    }

    private void btnOtvoriFajl_Click(object sender, EventArgs e)
    {
        using var diologOtvori = new OpenFileDialog()
        {
            DefaultExt = "Access Fajl|*.mdb"
        };

        diologOtvori.DefaultExt = "mdb";  // File extension for the files
        diologOtvori.Filter = "Access Fajl|*.mdb";
        diologOtvori.Title = "Otvori fajl baze podataka";
        // The dialog opens in the folder of the current path, so browsing starts where the last
        // database was.
        if (txtMastersoftBaza.Text.Length > 0)
        {
            FileInfo file = new(txtMastersoftBaza.Text);
            if (file != null)
            {
                diologOtvori.InitialDirectory = file.DirectoryName;
            }
        }
        if (diologOtvori.ShowDialog(this) == DialogResult.OK)
        {
            // Setting Text also fires TextChanged. All six buttons are enabled without a
            // File.Exists check because the dialog returned a chosen file.
            txtMastersoftBaza.Text = diologOtvori.FileName;
            btnPrepisFirme.Enabled = true;
            btnPartneri.Enabled = true;
            btnKonta.Enabled = true;
            btnArtikli.Enabled = true;
            btnRadnici.Enabled = true;
            btnGk.Enabled = true;
        }
    }

    /// <summary>
    /// Import-all is turned off in both modes, so callers that want it back, such as btnGk_Click,
    /// set it after this call. The cursor shows wait while work runs.
    /// </summary>
    private void UkljuciIskljuciDugmad(bool enable)
    {
        btnImportSve.Enabled = false;
        btnPrepisFirme.Enabled = enable;
        btnPartneri.Enabled = enable;
        btnKonta.Enabled = enable;
        btnArtikli.Enabled = enable;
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
    /// Exceptions are caught here because the handler is async void. The await frees the UI thread
    /// while the ledger copies, so progress reports can update the grid and label.
    /// </summary>
    private async void btnGk_Click(object sender, EventArgs e)
    {
        try
        {
            UkljuciIskljuciDugmad(false);
            // Once the copy ends, import-all is available again only if companies were loaded. The grid is rebound to the
            // company list so progress reports can select rows in it while the ledger is copied.
            bindingSource1.DataSource = _firme;
            flexResult.DataSource = bindingSource1;
            var nalozi = await _importer.KopirajGlavnuKnjigu(txtGodina.Text, txtMastersoftBaza.Text, txtPassword.Text);
            flexResult.SetDataBinding(nalozi, "");
            UkljuciIskljuciDugmad(true);
            btnImportSve.Enabled = _firme.Count > 0;
            MessageBox.Show($"Importovano {nalozi.Count} naloga", "Import podataka Glavna Knjiga");
        }
        catch (Exception ex)
        {
            UkljuciIskljuciDugmad(true);
            btnImportSve.Enabled = _firme.Count > 0;
            MessageBox.Show(ex.Message, "Greška");
        }
    }

    /// <summary>
    /// Progress can be raised off the UI thread. In that case the call is re-posted through
    /// BeginInvoke and runs again on the UI thread.
    /// </summary>
    private void importer_ProgresKopiranja(object sender, PrenosProgressCancelEventArgs e)
    {
        if (InvokeRequired)
        {
            ProgresEventHandler del = new ProgresEventHandler(importer_ProgresKopiranja);
            BeginInvoke(del, new object[] { sender, e });
        }
        else
        {
            progressBar1.Visible = true;
            // Maximum is set before Value so the new value fits. A Value outside 0..Maximum makes
            // ProgressBar throw ArgumentOutOfRangeException.
            progressBar1.Maximum = (int)e.Max;
            progressBar1.Value = (int)e.Value;
            e.Cancel = stopiran;
            lblProgres.Visible = true;
            lblProgres.Text = e.Poruka;

            if (e.Id.HasValue)
            {
                // For example, if Id 7 matches the third company, rowIndex is 2 and the grid
                // scrolls and selects that row. When IndexOf finds nothing it returns -1 and the
                // selection is skipped.
                var firma = _firme.FirstOrDefault(x => x.NorvovikId == e.Id.Value);
                var rowIndex = _firme.IndexOf(firma);

                if (rowIndex > -1)
                {
                    // The found record is on the rows collection.
                    flexResult.TopRow = rowIndex;
                    bindingSource1.CurrencyManager.Position = rowIndex;
                }
            }

            // Pending messages are processed so the bar and label repaint between rapid reports.
            Application.DoEvents();
            // Zavrseno ends a run: the indicators are hidden and the copy buttons re-enabled,
            // while import-all stays disabled.
            if (e.Akcija == ProgresAkcija.Zavrseno)
            {
                progressBar1.Visible = false;
                lblProgres.Visible = false;

                UkljuciIskljuciDugmad(true);
            }
        }
    }
}
