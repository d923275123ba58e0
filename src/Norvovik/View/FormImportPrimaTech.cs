/*
 * A Windows form that drives one ImportPrimaTechViewModel through its import steps. Each button
 * passes the connection text from a text box to the importer, disables the action buttons and
 * shows a wait cursor, runs one step, and binds the returned list to flexResult. The constructor
 * loads the firm list into bindingSource1. The progress handler uses that list to scroll the grid
 * to the firm being processed, and it reports stopiran back to the importer through e.Cancel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Norvovik.Util;
using Norvovik.ViewModel;

namespace Norvovik.View
{
	public partial class FormImportPrimaTech : Form
	{
		/// <summary>
		/// A single importer serves every button, so its connection is set again before each call.
		/// </summary>
		private readonly ImportPrimaTechViewModel _importer;
		/// <summary>
		/// Starts as an empty list so that Count and FirstOrDefault still work when GetFirme throws
		/// in the constructor.
		/// </summary>
		private IList<FirmaDto> _firme = new List<FirmaDto>();
		/// <summary>
		/// Copied into e.Cancel on every progress report the importer raises.
		/// </summary>
		private bool stopiran;

		public FormImportPrimaTech()
		{
			InitializeComponent();
			_importer = new ImportPrimaTechViewModel();
			_importer.ProgresKopiranja += importer_ProgresKopiranja;
			// For example, a base folder "C:\Baze" and year "2025" give "C:\Baze\2025".
			txtPutanja.Text = Path.Combine(NorvovikSys.PutBaze, NorvovikSys.GodinaStr);
			if (!string.IsNullOrEmpty(NorvovikSys.GodinaStr))
			{
				txtGodina.Text = NorvovikSys.GodinaStr;
			}

			// This first value is overwritten by the firm count below whenever GetFirme succeeds.
			btnImportSve.Enabled = Directory.Exists(txtPutanja.Text);
			try
			{
				_firme = _importer.GetFirme();
				btnImportSve.Enabled = _firme.Count > 0;
				bindingSource1.DataSource = _firme;
				flexResult.DataSource = bindingSource1;

				// podrazumevane postavke za PrimaTech
				var vrednost = Properties.Settings.Default.AgencijaData;
				// A saved connection replaces the designer's default only when it is non-empty.
				// Only then are the copy buttons re-evaluated; otherwise they keep their designer
				// states.
				if (!string.IsNullOrEmpty(vrednost))
				{
					txtPrimaTechBaza.Text = vrednost;
					ValidirajPutanjuIzvora();
				}
			}
			catch (Exception)
			{
				// Any failure while loading firms or settings leaves the database-creation button
				// off and the grid unbound.
				btnImportSve.Enabled = false;
			}
		}

		private void btnImportSve_Click(object sender, EventArgs e)
		{
			if (txtPutanja.Text.Length > 0)
			{
				try
				{
					// The connection is saved before the import runs, so it is kept even if the
					// import then throws.
					Properties.Settings.Default.AgencijaData = txtPrimaTechBaza.Text;
					Properties.Settings.Default.Save();
					_importer.SetKonekcijaPrimaTech(txtPrimaTechBaza.Text);
					UkljuciIskljuciDugmad(false);
					var rezultat = _importer.KreirajBazeIzTabeleFirma(txtPutanja.Text, txtGodina.Text,
						txtPrimaTechBaza.Text);
					flexResult.SetDataBinding(rezultat, "");
				}
				catch (Exception ex)
				{
					Console.WriteLine(ex);
					MessageBox.Show(ex.Message, "Greška");
				}

				// Runs after both success and failure, because the catch block does not return.
				UkljuciIskljuciDugmad(true);
			}
		}

		private void txtPutanja_TextChanged(object sender, EventArgs e)
		{
			btnImportSve.Enabled = txtPutanja.Text.Length > 0;
		}

		private void txtMastersoftBaza_Validating(object sender, CancelEventArgs e)
		{
			ValidirajPutanjuIzvora();
		}

		/// <summary>
		/// Checks only that the text is non-empty; the connection itself is never tested here.
		/// </summary>
		private void ValidirajPutanjuIzvora()
		{
			if (txtPrimaTechBaza.Text.Length == 0)
			{
				btnPartneri.Enabled = false;
				btnKonta.Enabled = false;
				btnRadnici.Enabled = false;
				btnGk.Enabled = false;
				return;
			}

			btnPartneri.Enabled = true;
			btnKonta.Enabled = true;
			btnRadnici.Enabled = true;
			btnGk.Enabled = true;
		}

		private void txtMastersoftBaza_TextChanged(object sender, EventArgs e)
		{
			if (txtPrimaTechBaza.Text.Length == 0) return;
			bool postojiBaza = File.Exists(txtPrimaTechBaza.Text);
		}

		private void btnPartneri_Click(object sender, EventArgs e)
		{
			if (txtPutanja.Text.Length > 0 && txtPrimaTechBaza.Text.Length > 0)
			{
				try
				{
					_importer.SetKonekcijaPrimaTech(txtPrimaTechBaza.Text);
					UkljuciIskljuciDugmad(false);
					var rezultat = _importer.KopirajPartnere(txtGodina.Text, txtPrimaTechBaza.Text);
					flexResult.SetDataBinding(rezultat, "");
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
			if (txtPutanja.Text.Length > 0 && txtPrimaTechBaza.Text.Length > 0)
			{
				try
				{
					UkljuciIskljuciDugmad(false);
					_importer.SetKonekcijaPrimaTech(txtPrimaTechBaza.Text);

					var rezultat = _importer.KopirajKontniPlan(txtGodina.Text, txtPrimaTechBaza.Text, "");
					flexResult.SetDataBinding(rezultat, "");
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
			// Workers are copied from the payroll connection, not from the bookkeeping connection.
			if (txtPutanja.Text.Length > 0 && txtPrimaTechPlate.Text.Length > 0)
			{
				try
				{
					UkljuciIskljuciDugmad(false);
					_importer.SetKonekcijaPrimaTech(txtPrimaTechPlate.Text);
					// int.Parse throws on a non-numeric year or month. The catch block then shows
					// the message and re-enables the buttons.
					var godina = int.Parse(txtGodina.Text);
					var mesec = int.Parse(txtMesec.Text);
					var rezultat = _importer.KopirajRadnike(godina, mesec, txtPrimaTechPlate.Text);
					flexResult.SetDataBinding(rezultat, "");
					UkljuciIskljuciDugmad(true);
					MessageBox.Show($"Importovano {rezultat.Count} radnika", "Import podataka");
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message, "Greška");
					UkljuciIskljuciDugmad(true);
				}
			}
		}

		/// <summary>
		/// btnImportSve is switched off in both cases. Only the constructor, txtPutanja_TextChanged
		/// and btnGk_Click turn it back on.
		/// </summary>
		private void UkljuciIskljuciDugmad(bool enable)
		{
			btnImportSve.Enabled = false;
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
		/// Because the await sits inside the try, exceptions from the awaited import still reach
		/// this catch block.
		/// </summary>
		private async void btnGk_Click(object sender, EventArgs e)
		{
			try
			{
				UkljuciIskljuciDugmad(false);
				// Rebinds the grid to the firm list so the progress handler can move to a firm by
				// its index.
				btnImportSve.Enabled = _firme.Count > 0;
				bindingSource1.DataSource = _firme;
				flexResult.DataSource = bindingSource1;
				_importer.SetKonekcijaPrimaTech(txtPrimaTechBaza.Text);
				var rezultat = await _importer.KopirajGlavnuKnjigu(txtGodina.Text, txtPrimaTechBaza.Text);
				flexResult.SetDataBinding(rezultat, "");
				UkljuciIskljuciDugmad(true);
				MessageBox.Show("Završen Import naloga", "Import podataka Glavna Knjiga");
			}
			catch (Exception ex)
			{
				UkljuciIskljuciDugmad(true);
				MessageBox.Show(ex.Message, "Greška");
			}
		}

		private void importer_ProgresKopiranja(object sender, PrenosProgressCancelEventArgs e)
		{
			// BeginInvoke queues this same call on the UI thread and returns without waiting for
			// it to run.
			if (InvokeRequired)
			{
				ProgresEventHandler x = importer_ProgresKopiranja;
				BeginInvoke(x, sender, e);
				return;
			}

			progressBar1.Visible = true;
			// ProgressBar throws when Value exceeds Maximum. For example, Max 10 with Value 11
			// throws.
			progressBar1.Maximum = (int) e.Max;
			progressBar1.Value = (int) e.Value;
			e.Cancel = stopiran;
			lblProgres.Visible = true;
			lblProgres.Text = e.Poruka;

			// Moves the grid to the firm whose NorvovikId matches the reported Id. Nothing moves
			// when no firm matches, since IndexOf then returns -1.
			if (e.Id.HasValue)
			{
				var firma = _firme.FirstOrDefault(x => x.NorvovikId == e.Id);
				var idx = _firme.IndexOf(firma);
				if (idx > -1)
				{
					flexResult.TopRow = idx;
					bindingSource1.CurrencyManager.Position = idx;
				}
			}

			// Lets the bar and the label repaint while long work holds the UI thread.
			Application.DoEvents();
			// The End report hides the progress controls and restores the action buttons.
			if (e.Akcija == ProgresAkcija.End)
			{
				progressBar1.Visible = false;
				lblProgres.Visible = false;
				UkljuciIskljuciDugmad(true);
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
			var d = NorvovikStr.FileNameReplace("Rezultat.xlsx");
			using (var sfd = new SaveFileDialog {Filter = @"*.xlsx|*.xlsx", FileName = d})
			{
				if (sfd.ShowDialog() == DialogResult.Cancel) return;
				if (sfd.FileName == "") return;
				// IncludeFixedCells writes the header row too, and AsDisplayed writes the cells'
				// formatted text.
				flexResult.SaveExcel(sfd.FileName, "Strana1", FileFlags.IncludeFixedCells | FileFlags.AsDisplayed);
				// Opens the saved file with the application associated with .xlsx.
				Process.Start(sfd.FileName);
			}
		}

		private void btnPoveziPlate_Click(object sender, EventArgs e)
		{
			if (txtPrimaTechPlate.Text.Length == 0)
			{
				MessageBox.Show("Unesite putanju do PrimaTech plata bazu", "Greška");
				return;
			}

			if (!Directory.Exists(txtPutanja.Text))
			{
				MessageBox.Show("Ne postoji VelriTec plata baza na unetoj putanji", "Greška");
				return;
			}

			_importer.SetKonekcijaPrimaTechPlate(txtPrimaTechPlate.Text);
			// TryParse shows a message for bad input instead of throwing. Note that the payroll
			// connection has already been set by this point.
			if (!int.TryParse(txtGodina.Text, out var tekucaGodina) || !int.TryParse(txtMesec.Text, out var tekuciMjesec))
			{
				MessageBox.Show("Neispravna godina ili mesec", "Greška");
				return;
			}
			// This handler has no try block, so an exception from PoveziSvePlate is not caught
			// here.
			var rezultat = _importer.PoveziSvePlate(txtPutanja.Text, tekucaGodina, tekuciMjesec);
			flexResult.SetDataBinding(rezultat, "");
		}
	}
}
