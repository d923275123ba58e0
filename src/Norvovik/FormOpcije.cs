/*
 * Options dialog that edits the shared application settings through data binding and, when OK is
 * pressed, saves them and copies the report-related values into the static report options. The
 * constructor binds the controls to one shared settings instance, so all edits land on that
 * object.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace Norvovik
{
	public partial class FormOpcije : Form
	{
		Norvovik.Properties.Settings _opcije;
		public FormOpcije()
		{ 
			InitializeComponent();
			//priprema
			_opcije = Norvovik.Properties.Settings.Default;
			// Replaces the designer's settings type with the live default instance, so the bound
			// controls show and edit real values.
			settingsBindingSource.DataSource = _opcije;
		}

		//Prikaz dialoga
		public void Prikaz()
		{
			ShowDialog();
		}

		//prihvatanje izmena
		private void btnOk_Click(object sender, EventArgs e)
		{
			// Pushes the value from the control still being edited into the settings before Save
			// writes them.
			settingsBindingSource.EndEdit();
			_opcije.Save();
			Norvovik.Izvestaji.OpcijeIzvestaji.SertifikatID = Norvovik.Properties.Settings.Default.SertifikatID;
			Norvovik.Izvestaji.OpcijeIzvestaji.PotpisSertifikatom = Norvovik.Properties.Settings.Default.PotpisSertifikatom;
			Norvovik.Izvestaji.OpcijeIzvestaji.LokacijaIzvestaja = Norvovik.Properties.Settings.Default.LokacijaIzvestaja;
			Norvovik.Izvestaji.OpcijeIzvestaji.emailSlanje = Norvovik.Properties.Settings.Default.emailSlanje;
			Norvovik.Izvestaji.OpcijeIzvestaji.emailZaPoslovnice = Norvovik.Properties.Settings.Default.emailZaPoslovnice;
			Norvovik.Izvestaji.OpcijeIzvestaji.DefinicijaIzvestaja = Norvovik.Properties.Settings.Default.DefinicijaIzvestaja;
		}

		private void btnOpen_Click(object sender, EventArgs e)
		{
			var fi = new FileInfo(Norvovik.Izvestaji.OpcijeIzvestaji.DefinicijaIzvestaja);
			var f = new OpenFileDialog();

			f.DefaultExt = "Norvovik Izveštaji|*.dldr";
			f.InitialDirectory = fi.DirectoryName;
			f.DefaultExt = "dldr";
			f.Filter = "Norvovik Izveštaji|*.dldr";
			f.Title = "Otvori fajl sa definicijom izveštaja";
			
			if(f.ShowDialog(this) == DialogResult.OK)
			{
				// Changes only the in-memory settings; the path is written to disk when OK calls
				// Save.
				_opcije.DefinicijaIzvestaja = f.FileName;
			}
		}

		private void FormOpcije_Load(object sender, EventArgs e)
		{

		}

		private void lblEfiTax_Click(object sender, EventArgs e)
		{
			// The EfiTax address box starts hidden and appears only after its label is clicked.
			txtEfiTaxProduction.Visible = !txtEfiTaxProduction.Visible;
		}
	}
}
