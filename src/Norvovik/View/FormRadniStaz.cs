/*
 * Racunanje radnog staza: svaki uneseni period (od - do) se racuna kroz
 * RadniStazHelper.GetRadniStaz, a ukupan staz je zbir perioda (RadniStazModel.Add).
 */
using Norvovik.Util.Forme;
using Plate.Obrasci.Models;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Norvovik.View
{
    public partial class FormRadniStaz : Form
    {
        /// <summary>
        /// Collects work periods given as from-to dates and shows their total length of service.
        /// Each added period is measured once by RadniStazHelper.GetRadniStaz and kept with its
        /// years, months and days in _periodi, which is bound to the grid; Ukupno then rebuilds the
        /// total from the stored rows through RadniStazModel.Add.
        /// </summary>
        private readonly BindingList<PeriodStaza> _periodi = new BindingList<PeriodStaza>();

        public FormRadniStaz()
        {
            InitializeComponent();
            gridPeriodi.DataSource = _periodi;
        }

        private void btnDodaj_Click(object sender, EventArgs e)
        {
            try
            {
                // Both pickers are cut to their date part so the time of day stays out of the
                // calculation; if the helper throws, no row is added and the message is shown.
                var staz = RadniStazHelper.GetRadniStaz(dtpOd.Value.Date, dtpDo.Value.Date);
                _periodi.Add(new PeriodStaza { Od = dtpOd.Value.Date, Do = dtpDo.Value.Date, Godina = staz.Years, Meseci = staz.Month, Dana = staz.Days });
                Ukupno();
            }
            catch (Exception ex)
            {
                MsgBox.Show(ex.Message);
            }
        }

        private void btnObrisi_Click(object sender, EventArgs e)
        {
            _periodi.Clear();
            Ukupno();
        }

        /// <summary>
        /// Starts from a new model on every call, so the total always matches the current rows,
        /// also after a clear.
        /// </summary>
        private void Ukupno()
        {
            var ukupno = new RadniStazModel();
            foreach (var p in _periodi)
                ukupno.Add(new RadniStazModel(p.Godina, p.Meseci, p.Dana));
            lblUkupno.Text = $"Ukupno: {ukupno.Years} god. {ukupno.Month} mj. {ukupno.Days} d.";
        }

        /// <summary>
        /// Jedan period rada u tabeli.
        /// </summary>
        public class PeriodStaza
        {
            public DateTime Od { get; set; }
            public DateTime Do { get; set; }
            public int Godina { get; set; }
            public int Meseci { get; set; }
            public int Dana { get; set; }
        }
    }
}
