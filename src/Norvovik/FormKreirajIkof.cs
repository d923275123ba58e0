/*
 * Computes the IKOF of an invoice written by hand while the fiscal service could not be reached:
 * the register, issue time, invoice number and total go to IFiskalizacijaService.GenerateIkof,
 * which signs them with the company certificate. Nothing is sent.
 */
using Fiskalizacija.Data;
using Fiskalizacija.Models;
using Fiskalizacija.Services;
using Microsoft.Extensions.DependencyInjection;
using Norvovik.Util;
using Norvovik.Util.Forme;
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace Norvovik
{
    public partial class FormKreirajIkof : Form
    {
        private readonly string _pib;

        public FormKreirajIkof()
        {
            InitializeComponent();
            _pib = NorvovikSys.FirmaP.Pib;
            txtPib.Text = _pib;
            dtpVrijeme.Value = DateTime.Now;
        }

        private async void FormKreirajIkof_Load(object sender, EventArgs e)
        {
            try
            {
                var repozitorijum = Servisi.ServiceProvider.GetRequiredService<IFiscalSettingsRepository>();
                var kase = await repozitorijum.GetByPib(_pib) ?? new System.Collections.Generic.List<FiscalSettings>();
                cboKasa.Items.AddRange(kase.Select(k => (object)k.TcrCode).ToArray());
                if (cboKasa.Items.Count > 0)
                {
                    cboKasa.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                MsgBox.Greska("Greška kod čitanja podešavanja fiskalizacije", ex);
            }
        }

        private async void btnKreiraj_Click(object sender, EventArgs e)
        {
            if (!decimal.TryParse(txtIznos.Text.Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture, out var iznos))
            {
                MsgBox.Greska("Iznos računa nije ispravan");
                return;
            }

            try
            {
                var servis = Servisi.ServiceProvider.GetRequiredService<IFiskalizacijaService>();
                txtIkof.Text = await servis.GenerateIkof(txtPib.Text.Trim(), cboKasa.Text, dtpVrijeme.Value, txtBroj.Text.Trim(), decimal.Round(iznos, 2));
            }
            catch (Exception ex)
            {
                MsgBox.Greska("IKOF nije kreiran", ex);
            }
        }

        private void btnKopiraj_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(txtIkof.Text))
            {
                Clipboard.SetText(txtIkof.Text);
            }
        }

        private void btnIzlaz_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
