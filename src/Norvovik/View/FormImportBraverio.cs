/*
 * Loads invoice rows from a chosen spreadsheet, shows them with their line items, and turns the
 * rows marked for import into invoices; the other tabs show reference lists (suppliers, tour
 * operators, service items, transfer areas, bill types, transfer calculations). One importer
 * service object backs every read and write. It is created lazily, either by the import button or
 * by selecting any tab after the first. Each reference tab loads when it is selected: it asks the
 * importer for stored records and reads the spreadsheet folder only when none come back. Invoice
 * creation reads the list held in bindingSource1, so it has nothing to work on until an import has
 * bound one there.
 */
namespace Norvovik.View
{
	using C1.Win.C1FlexGrid;
	using VelriTec;
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Windows.Forms;

    public partial class FormImportBraverio : Form
	{
        /// <summary>
        /// Shared service, null until the first import click or the first switch to a tab past
        /// index 0. The reference-tab buttons use it without a null check, so they depend on the
        /// tab-change handler having created it.
        /// </summary>
        private Model.Braverio.BraverioImpoterService _importer;
		private BindingSource bindingSource1;
		/// <summary>
		/// Transfer calculations. The import button fills this only when it is still null, and
		/// every selection of tab 6 replaces it with a fresh list.
		/// </summary>
		private SortableBindingList<Model.Braverio.TransferKalkulacija> bindingTransferKalk;
		
		public FormImportBraverio()
		{
			InitializeComponent();
			// Replaces the designer's fixed date with today. Import stamps this value on every
			// invoice it loads.
			datumDateTimePicker.Value = DateTime.Today;
        }

		/// <summary>
		/// Validates the path, loads the invoices, dates them and checks their transfer items. It
		/// then either shows only the faulty items highlighted, or binds the invoices and their
		/// items as master and detail.
		/// </summary>
		private void btnImport_Click(object sender, EventArgs e)
		{
            if (_importer == null)
            {
                _importer = new Model.Braverio.BraverioImpoterService();
            }

            string putanja = txtPutanjaInvAnal.Text;
            if (string.IsNullOrEmpty(putanja))
            {
                MessageBox.Show("Niste uneli putanju do fajla");
                return;
            }
            // File.Exists is also false for a folder, so a directory path stops here.
            if (File.Exists(putanja) == false)
            {
                MessageBox.Show("Fajl ne postoji " + putanja );
                return;
            }

			if (_importer == null)
				_importer = new Model.Braverio.BraverioImpoterService();

			// Loads the transfer calculations once per form and keeps them for later use.
			if(bindingTransferKalk == null)
			{
				bindingTransferKalk = new SortableBindingList<Model.Braverio.TransferKalkulacija>(_importer.GetTransferKalkulacija());
			}
			
            // A null result is how the importer signals a file it could not read, such as one that
            // is open elsewhere or is not valid.
            var listaRacuna = _importer.GetExcelZaImport(putanja);
            if (listaRacuna == null)
            {
                MessageBox.Show("Neuspešan import, fajl " + putanja + " je otvoren ili nije validan", "Import podataka", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

			//pre importa proveriti da l u sve transfere imaju validnu kalkulaciju
			SortableBindingList<Model.Braverio.RacunImportStavka> neispravniTransferi = new SortableBindingList<Model.Braverio.RacunImportStavka>();

            // Every invoice gets the picked date. Only items whose Service exactly equals the
            // transfer label (case-sensitive) and whose Valid is false are collected.
            foreach (var racun in listaRacuna)
			{
                racun.DatumFakture = datumDateTimePicker.Value;

				foreach(var stavka in racun.Stavke)
				{
					if (stavka.Service == "TRANSFER/TRANSPORT" && !stavka.Valid)
					{
						neispravniTransferi.Add(stavka);
					}
                }
            }

			//onda kada su svi ispravni radi import

			if (neispravniTransferi.Count > 0)
			{
                // The invoice grid is hidden so the items grid shows only the faulty items.
                // bindingSource1 is left as it was, so the import stops before the invoices are
                // bound.
                flexFakture.Visible = false;
                flexFaktureStavke.SetDataBinding(neispravniTransferi, "");
                // Grid row 0 is the header, so list item k sits on grid row k+1. For example, 3
                // faulty items colour rows 1 to 3 with the "Red" style from flexFakture's style
                // collection.
                for (int i = 1; i <= neispravniTransferi.Count; i++)
                {
                    var red = neispravniTransferi.IndexOf(neispravniTransferi[i - 1]) + 1;
					flexFaktureStavke.Rows[red].Style = flexFakture.Styles["Red"];
                }
                MessageBox.Show("Postoje neispravni transferi, neispravni redovi su obojeni u crveno, ispravite loše transfere pa onda pokušajte import", "Import podataka", MessageBoxButtons.OK);
                return;
            }

            // The items grid is bound to the same source with the "Stavke" member, so it follows
            // the invoice row that is current in bindingSource1.
            bindingSource1.DataSource = new SortableBindingList<Model.Braverio.RacunImport>(listaRacuna);

            flexFakture.Visible = true;
            flexFakture.SetDataBinding(bindingSource1, "", true);
            flexFaktureStavke.SetDataBinding(bindingSource1, "Stavke");

            flexFakture.AllowFiltering = true;
			flexFakture.Cols[2].Format = "n2";
        }

        private void FarbajListu()
        {
        }

        /// <summary>
        /// The starting folder is the current file's directory when that file exists, otherwise
        /// C:\Import. The chosen file goes back into the path box that the import reads.
        /// </summary>
        private void btnPutanjaImportInv_Click(object sender, EventArgs e)
		{
				OpenFileDialog fileDlg = new OpenFileDialog();
				
				string putanja = txtPutanjaInvAnal.Text;
				if (System.IO.File.Exists(putanja))
				{
					fileDlg.InitialDirectory = putanja;
				}
				else
				{
					fileDlg.InitialDirectory = @"C:\Import";
				}

				if (System.IO.File.Exists(putanja))
				{
                    var fileInfo = new System.IO.FileInfo(putanja);
                    fileDlg.InitialDirectory = fileInfo.Directory.FullName;
				}

				fileDlg.Filter = "Excel files (*.xls;*.xlsx)|*.xls;*.xlsx|All files (*.*)|*.*";

				if (fileDlg.ShowDialog() == DialogResult.OK)
				{
					txtPutanjaInvAnal.Text = fileDlg.FileName;
                }
		}

        /// <summary>
        /// Tab 0 needs no loading. Tabs 1 to 5 read txtExcelDir and tab 6 reads its own box; each
        /// requires an existing directory. Every selection reloads the tab, preferring stored
        /// records and falling back to the folder only when the stored set is empty.
        /// </summary>
        private void c1DockingTab1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (c1DockingTab1.SelectedIndex > 0 && _importer == null)
            {
                //excel
                _importer = new Model.Braverio.BraverioImpoterService();
            }

            if (c1DockingTab1.SelectedIndex == 1)
            {
                string putanja = txtExcelDir.Text;
                if (string.IsNullOrEmpty(putanja))
                {
                    MessageBox.Show("Niste uneli putanju do fajla");
                    return;
                }
                if (Directory.Exists(putanja) == false)
                {
                    MessageBox.Show("Ne postoji folder " + putanja);
                    return;
                }

                var listaSupliera = _importer.GetSuppliers();

                if (listaSupliera.Count() == 0)
				{
					listaSupliera = _importer.GetSupplierListFromExcel(putanja);
                }

                flexSuppliers.SetDataBinding(listaSupliera, "");
                // Narrows column 1 to 40. Most of the other tabs also make it read-only.
                flexSuppliers.Cols[1].Width = 40;
            }

            else if (c1DockingTab1.SelectedIndex == 2)
            {
                string putanja = txtExcelDir.Text;
                if (string.IsNullOrEmpty(putanja))
                {
                    MessageBox.Show("Niste uneli putanju do fajla");
                    return;
                }
                if (Directory.Exists(putanja) == false)
                {
                    MessageBox.Show("Ne postoji folder " + putanja);
                    return;
                }

                var tourOps = _importer.GetTourOperators();
                if (tourOps.Count() == 0)
				{
					tourOps = _importer.GetTourOperatersFromExcel(putanja);
                }

                flexTourOperaters.SetDataBinding(tourOps, "");
                flexTourOperaters.Cols[1].Width = 40;
                flexTourOperaters.Cols[1].AllowEditing = false;

            }
            else if (c1DockingTab1.SelectedIndex == 3)
            {
                string putanja = txtExcelDir.Text;
                if (string.IsNullOrEmpty(putanja))
                {
                    MessageBox.Show("Niste uneli putanju do fajla");
                    return;
                }
                if (Directory.Exists(putanja) == false)
                {
                    MessageBox.Show("Ne postoji folder " + putanja);
                    return;
                }

                var serviceArtikli = _importer.GetServiceArtikals();
                if (serviceArtikli.Count() == 0)
				{
					serviceArtikli = _importer.GetServiceArtikalFromExcel(putanja);
                }

                flexServiceType.SetDataBinding(serviceArtikli, "");
            }

            else if (c1DockingTab1.SelectedIndex == 4)
            {
                string putanja = txtExcelDir.Text;
                if (string.IsNullOrEmpty(putanja))
                {
                    MessageBox.Show("Niste uneli putanju do fajla");
                    return;
                }
                if (Directory.Exists(putanja) == false)
                {
                    MessageBox.Show("Ne postoji folder " + putanja);
                    return;
                }

                var listaOblastiTransfera = _importer.GetTransferAreas();

                if (listaOblastiTransfera.Count() == 0)
				{
					listaOblastiTransfera = _importer.GetTransferAreasFromExcel(putanja);
                }

                flexTransferArea.SetDataBinding(listaOblastiTransfera, "");
                flexTransferArea.Cols[1].Width = 40;
                flexTransferArea.Cols[1].AllowEditing = false;
            }

            else if (c1DockingTab1.SelectedIndex == 5)
            {
                string putanja = txtExcelDir.Text;
                if (string.IsNullOrEmpty(putanja))
                {
                    MessageBox.Show("Niste uneli putanju do fajla");
                    return;
                }
                if (Directory.Exists(putanja) == false)
                {
                    MessageBox.Show("Ne postoji folder " + putanja);
                    return;
                }

                var billTypes = _importer.GetBillTypes();

                if (billTypes.Count() == 0)
				{
					billTypes = _importer.GetBillTypesFromExcel(putanja);
                }

                flexBillType.SetDataBinding(billTypes, "");
                flexBillType.Cols[1].Width = 40;
                flexBillType.Cols[1].AllowEditing = false;
            }

            else if (c1DockingTab1.SelectedIndex == 6)
            {
                string putanja = txtPutanjaExcelTansferKalkulacija.Text;
                if (string.IsNullOrEmpty(putanja))
                {
                    MessageBox.Show("Niste uneli putanju do fajla");
                    return;
                }
                if (Directory.Exists(putanja) == false)
                {
                    MessageBox.Show("Ne postoji folder " + putanja);
                    return;
                }

                var transferItems = _importer.GetTransferKalkulacija();

                if (transferItems.Count() == 0)
				{
					transferItems = _importer.GetTransferKalkulatorFromExcel(putanja);
                }
				// A new binding list is built on each selection, replacing any list the import
				// button created.
				bindingTransferKalk = new SortableBindingList<Model.Braverio.TransferKalkulacija>(transferItems);
                flexTransferKalkulacija.SetDataBinding(bindingTransferKalk, "");
                flexTransferKalkulacija.Cols[1].Width = 40;
                flexTransferKalkulacija.Cols[2].Width = 50;
                flexTransferKalkulacija.Cols[3].Width = 150;
                flexTransferKalkulacija.Cols[1].AllowEditing = false;
            }
        }

        /// <summary>
        /// Reads the folder again, ignoring stored records, and rebinds the grid. The sibling
        /// buttons below work the same way for their own tabs.
        /// </summary>
        private void btnImportSuppliers_Click(object sender, EventArgs e)
        {
            var lista = _importer.GetSupplierListFromExcel(txtExcelDir.Text);
            flexSuppliers.SetDataBinding(lista, "", true);
        }

        private void btnImportTourOperaters_Click(object sender, EventArgs e)
        {
            var lista = _importer.GetTourOperatersFromExcel(txtExcelDir.Text);
            flexTourOperaters.SetDataBinding(lista, "", true);
        }

        private void btnImportServiceTypes_Click(object sender, EventArgs e)
        {
            var lista = _importer.GetServiceArtikalFromExcel(txtExcelDir.Text);
            flexServiceType.SetDataBinding(lista, "", true);
        }

        private void btnImportTransferAreas_Click(object sender, EventArgs e)
        {
            var lista = _importer.GetTransferAreasFromExcel(txtExcelDir.Text);
            flexTransferArea.SetDataBinding(lista, "", true);
        }

        private void btnImportBillTypes_Click(object sender, EventArgs e)
        {
            var lista = _importer.GetBillTypesFromExcel(txtExcelDir.Text);
            flexBillType.SetDataBinding(lista, "", true);
        }

        /// <summary>
        /// The grid is bound to the raw list, so bindingTransferKalk keeps the list from the last
        /// tab selection.
        /// </summary>
        private void btnImportTransferKalkulacija_Click(object sender, EventArgs e)
        {
            var lista = _importer.GetTransferKalkulatorFromExcel(txtPutanjaExcelTansferKalkulacija.Text);
            flexTransferKalkulacija.SetDataBinding(lista, "", true);
        }

        /// <summary>
        /// Row 0 is the header and is skipped. When UkupnoKm is 0 and the two parts sum to more
        /// than 0, that sum becomes the total. KmUinostranstvu is then set to the total minus
        /// KmUzemlji, and KmUzemlji is recomputed from those two, which gives back its own value.
        /// Example: total 0, parts 120 and 80 give total 200, then 120 and 80. Editing the total to
        /// 250 with KmUzemlji 80 gives KmUinostranstvu 170. The row is then saved by Id.
        /// </summary>
        private void flexTransferKalkulacija_AfterEdit(object sender, RowColEventArgs e)
        {
            var flex = sender as C1FlexGrid;
            if (e.Row > 0 && flex != null)
            {
                var item = flex.Rows[e.Row].DataSource as Model.Braverio.TransferKalkulacija;
                if (item != null)
				{
                    var id = item.Id;
                }
                else return;

                if (item.UkupnoKm == 0 && (item.KmUinostranstvu + item.KmUzemlji) > 0)
                    item.UkupnoKm = item.KmUinostranstvu + item.KmUzemlji;

                item.KmUinostranstvu = item.UkupnoKm - item.KmUzemlji;
                item.KmUzemlji = item.UkupnoKm - item.KmUinostranstvu;

                _importer.UpdateTransferKalkulacija(item.Id, item);
            }
        }

        /// <summary>
        /// Takes only the invoices with Import set from the list held in bindingSource1 and awaits
        /// their creation. When any come back, both grids are rebound to the returned list and the
        /// count is reported. bindingSource1 itself is not updated, and nothing is shown when zero
        /// are returned.
        /// </summary>
        private async void btnKreirajFakture_Click(object sender, EventArgs e)
        {
            var data = bindingSource1.DataSource as SortableBindingList<Model.Braverio.RacunImport>;
            if (data == null)
                return;
            List<Model.Braverio.RacunImport> listaFaktura = data.Where(x => x.Import).ToList();

			var importFakture = await _importer.KreirajFakture2026(listaFaktura);

			if (importFakture.Count > 0)
			{
				var realFakture = new SortableBindingList<Model.Braverio.RacunImport>(importFakture);

                flexFakture.SetDataBinding(realFakture, "", true);
				flexFaktureStavke.SetDataBinding(realFakture, "Stavke");

                flexFakture.AllowFiltering = true;

                MessageBox.Show($"Fakture su uspešno kreirane. Kreirano {importFakture.Count} faktura", "Import braverio", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
}
