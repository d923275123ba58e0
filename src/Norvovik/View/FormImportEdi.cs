/*
 * Reads an invoice XML file through EdiService, shows each document's header in the grid, and
 * writes those headers into the outgoing invoice book. ImportXml fills _dokumenti and _zagl, and
 * btnIra_Click later passes that same _zagl list to the service. An import must therefore succeed
 * before the write step has any headers to send. Both steps report failures in a message box
 * instead of throwing.
 */
using Norvovik.Model.Piramida;
using Norvovik.Services.Piramida;
using Norvovik.Util.Forme;
using Norvovik.ViewModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Norvovik.View
{
    public partial class FormImportEdi : Form
    {

        private readonly ImportKontaViewModel _importer;
        private List<EdiDokument> _dokumenti;
        private EdiService _ediService;
        private List<EdiDokumentZaglavlje> _zagl;

        public FormImportEdi()
        {
            InitializeComponent();
            _importer = new ImportKontaViewModel();
            _ediService = new EdiService();
            btnImport.Enabled = false;
            // Starts with a fixed default path; if that file is missing, import stays disabled
            // until a file is chosen with the "..." button.
            string fajl = Path.Combine(@"c:\ImportEdi", "Racun_Piramida.xml");
            textBox1.Text = fajl;
            if (File.Exists(fajl))
            {
                btnImport.Enabled = true;
            }
            else
            {
                btnImport.Enabled = false;
                MessageBox.Show("Fajl ne postoji: " + fajl);
            }
            
        }

        private void btnOtvoriFajl_Click(object sender, EventArgs e)
        {
            btnImport.Enabled = false;
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.DefaultExt = "Tekstualni fajl sa kontima|*.txt";
            dlg.DefaultExt = "txt";
            dlg.Filter = "Xml Fajl|*.xml|All files (*.*)|*.*";
            dlg.Title = "Otvori fajl za import računa";

            // Opens the dialog in the folder of the path currently typed, so repeated imports
            // start where the last file was.
            if (!string.IsNullOrWhiteSpace(textBox1.Text))
            {
                FileInfo fi = new FileInfo(textBox1.Text);
                if(fi != null)
                {
                    dlg.InitialDirectory = fi.DirectoryName;
                }
            }

            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                textBox1.Text = dlg.FileName;
                btnImport.Enabled = true;
                // Choosing a file imports it at once, without a separate click on the import
                // button.
                ImportXml();
            }
            dlg.Dispose();

        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            ImportXml();
        }

        void ImportXml()
        {
            try
            {
                _dokumenti = _ediService.ReadXml(textBox1.Text);

                // When ReadXml returns null, the grid and _zagl keep whatever the previous import
                // loaded.
                if (_dokumenti != null)
                {
                    // Only the headers are bound and later written; the full documents stay in
                    // _dokumenti.
                    _zagl = _dokumenti.Select(x => { return x.zaglavlje; }).ToList();
                    flexDokumenti.SetDataBinding(_zagl, "");
                }
            }
            catch (Exception ex)
            {
                MsgBox.Greska("Neispravan import podataka", ex);
            }

        }

        private async void btnIra_Click(object sender, EventArgs e)
        {
            try
            {
                // Both account numbers are passed exactly as typed, defaulting to the designer
                // values 6020 and 2020.
                await _ediService.UpisKnjigaIra(_zagl,txtKontoPrihoda.Text, txtKontoKupac.Text);
                MessageBox.Show("Uspesan upis u knjigu izlaznih racuna");
            }
            catch (Exception ex)
            {
                MsgBox.Greska("Neispravan upis podataka u knjugu izlaznih računa", ex);
            }
        }
    }
}
