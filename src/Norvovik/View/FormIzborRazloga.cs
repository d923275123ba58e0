/*
 * Asks for the reason an invoice is fiscalised after the fact (the EFI subsequent-delivery type),
 * showing the date the invoices are fiscalised with. Izbor returns the chosen reason, or null
 * when the dialog is cancelled.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Fiskalizacija.Efi;

namespace Norvovik.View
{
    public partial class FormIzborRazloga : Form
    {
        private static readonly Dictionary<SubseqDelivTypeSType, string> Razlozi = new Dictionary<SubseqDelivTypeSType, string>
        {
            { SubseqDelivTypeSType.NOINTERNET, "Nije bilo internet konekcije" },
            { SubseqDelivTypeSType.BOUNDBOOK, "Račun iz uvezane knjige računa" },
            { SubseqDelivTypeSType.SERVICE, "Servis poreske uprave nije bio dostupan" },
            { SubseqDelivTypeSType.TECHNICALERROR, "Tehnička greška" },
            { SubseqDelivTypeSType.BUSINESSNEEDS, "Poslovne potrebe" },
        };

        public FormIzborRazloga()
        {
            InitializeComponent();
            cmbRazlog.DisplayMember = "Value";
            cmbRazlog.ValueMember = "Key";
            cmbRazlog.DataSource = new BindingSource(Razlozi, null);
        }

        public SubseqDelivTypeSType? Izbor(DateTime datum)
        {
            lblDatum.Text = "Datum fiskalizacije: " + datum.ToString("dd.MM.yyyy HH:mm");
            if (ShowDialog() != DialogResult.OK || cmbRazlog.SelectedValue == null)
                return null;
            return (SubseqDelivTypeSType)cmbRazlog.SelectedValue;
        }
    }
}
