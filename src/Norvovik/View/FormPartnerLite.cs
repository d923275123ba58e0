/*
 * Short entry form for one partner (supplier): code, name, address, place, tax and VAT numbers,
 * bank account and cost account. Prikaz edits the given model (a new one when null) and returns
 * it when the user confirms, null otherwise.
 */
using System.Windows.Forms;
using Norvovik.ViewModel;

namespace Norvovik.View
{
    public partial class FormPartnerLite : Form
    {
        public FormPartnerLite()
        {
            InitializeComponent();
        }

        public PartnerViewModel Prikaz(PartnerViewModel model)
        {
            model = model ?? new PartnerViewModel();
            txtSifra.DataBindings.Add("Text", model, nameof(PartnerViewModel.Sifra));
            txtNaziv.DataBindings.Add("Text", model, nameof(PartnerViewModel.Naziv));
            txtAdresa.DataBindings.Add("Text", model, nameof(PartnerViewModel.Adresa));
            txtMesto.DataBindings.Add("Text", model, nameof(PartnerViewModel.Mesto));
            txtPib.DataBindings.Add("Text", model, nameof(PartnerViewModel.Pib));
            txtPdvBroj.DataBindings.Add("Text", model, nameof(PartnerViewModel.PdvBroj));
            txtZiroRacun.DataBindings.Add("Text", model, nameof(PartnerViewModel.ZiroRacun));
            txtKontoTroska.DataBindings.Add("Text", model, nameof(PartnerViewModel.KontoTroska));
            return ShowDialog() == DialogResult.OK ? model : null;
        }
    }
}
