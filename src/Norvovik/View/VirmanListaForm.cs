/*
 * List of payment orders (virmani) of the open company: filtered by date and payer account,
 * newest first. New and Izmijeni open the order in its own window (VirmanView); the other buttons
 * run the list view model's bulk actions on the selected rows: marking, changing the payer
 * account, deleting, export to the Office Banking XML and the bank's text format, and import
 * from an eMon XML file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Mvvm;
using Norvovik.Util;
using Norvovik.Util.Forme;
using Norvovik.ViewModel;
using VelriTec.Models;

namespace Norvovik.View
{
    public partial class VirmanListaForm : Form
    {
        private VirmanListViewModel _vm;

        public VirmanListaForm()
        {
            InitializeComponent();
        }

        private void VirmanListaForm_Load(object sender, EventArgs e)
        {
            try
            {
                _vm = VirmanListViewModel.Create();
                _vm.OdDatumaFilter = new DateTime(NorvovikSys.GodinaInt, 1, 1);
                dtOdDatuma.Value = _vm.OdDatumaFilter;
                cmbZiroRacun.DisplayMember = nameof(ZiroRacun.Racun);
                cmbZiroRacun.DataSource = _vm.ZiroRacuni.ToList();
                cmbZiroRacun.SelectedIndex = -1;
                _vm.PostaviKonekciju(NorvovikKonekcija.ConString);
                Prikazi();
                // A saved order (VirmanViewModel sends SaveMessage) is shown in the list at once.
                Messenger.Default.Register<SaveMessage<Virman>>(this, poruka => Radi(() =>
                {
                    _vm.Refresh();
                    Prikazi();
                }));
            }
            catch (Exception ex)
            {
                MsgBox.Greska("Greška kod učitavanja virmana", ex);
            }
        }

        /// <summary>
        /// The view model replaces its list on every refresh and removes deleted orders from it;
        /// the grid does not follow an ObservableCollection, so it is bound anew each time.
        /// </summary>
        private void Prikazi()
        {
            grdVirmani.DataSource = null;
            grdVirmani.DataSource = _vm.Virmans;
        }

        private List<Virman> Izabrani()
        {
            return grdVirmani.SelectedRows.Cast<DataGridViewRow>().Select(r => r.DataBoundItem).OfType<Virman>().ToList();
        }

        private void Radi(Action akcija)
        {
            if (_vm == null)
                return;
            try
            {
                akcija();
            }
            catch (Exception ex)
            {
                MsgBox.Greska("Greška kod obrade virmana", ex);
            }
        }

        private void btnOsvjezi_Click(object sender, EventArgs e)
        {
            Radi(() =>
            {
                _vm.OdDatumaFilter = dtOdDatuma.Value.Date;
                _vm.SelectedZiroRacun = cmbZiroRacun.SelectedItem as ZiroRacun;
                _vm.Refresh();
                Prikazi();
            });
        }

        private void btnNovi_Click(object sender, EventArgs e)
        {
            Radi(() => _vm.NewVirman());
        }

        private void btnIzmijeni_Click(object sender, EventArgs e)
        {
            Radi(() => _vm.EditVirman(grdVirmani.CurrentRow?.DataBoundItem));
        }

        private void grdVirmani_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
                Radi(() => _vm.EditVirman(grdVirmani.Rows[e.RowIndex].DataBoundItem));
        }

        private void btnObrisi_Click(object sender, EventArgs e)
        {
            Radi(() =>
            {
                _vm.DeleteVirman(grdVirmani.CurrentRow?.DataBoundItem);
                Prikazi();
            });
        }

        private void btnMarkiraj_Click(object sender, EventArgs e)
        {
            Radi(() =>
            {
                _vm.MarkirajNaloge(Izabrani(), true);
                Prikazi();
            });
        }

        private void btnOdmarkiraj_Click(object sender, EventArgs e)
        {
            Radi(() =>
            {
                _vm.MarkirajNaloge(Izabrani(), false);
                Prikazi();
            });
        }

        private void btnPromijeniRacun_Click(object sender, EventArgs e)
        {
            if (!(cmbZiroRacun.SelectedItem is ZiroRacun racun))
            {
                MsgBox.Show("Izaberite novi račun platioca.");
                return;
            }
            Radi(() =>
            {
                _vm.PromeniRacunPlatioca(Izabrani(), racun.Racun);
                Prikazi();
            });
        }

        private void btnBrisiNaloge_Click(object sender, EventArgs e)
        {
            Radi(() => _vm.BrisiNaloge(Izabrani()));
        }

        private void btnExportXml_Click(object sender, EventArgs e)
        {
            using (var dialog = new SaveFileDialog { Filter = "XML fajl|*.xml", FileName = "virmani.xml" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    Radi(() => _vm.ExportOfficeBankingXml(Izabrani(), dialog.FileName));
            }
        }

        private void btnExportHb_Click(object sender, EventArgs e)
        {
            using (var dialog = new SaveFileDialog { Filter = "Tekstualni fajl|*.txt", FileName = "virmani.txt" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    Radi(() => _vm.ExportZaHipotekarnuBanku(Izabrani(), dialog.FileName));
            }
        }

        private void btnUvoz_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = "XML fajl|*.xml" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    Radi(() =>
                    {
                        _vm.UveziNalogeIzEmonXmlFajla(dialog.FileName);
                        Prikazi();
                    });
            }
        }
    }
}
