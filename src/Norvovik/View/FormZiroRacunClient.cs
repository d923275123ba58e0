/*
 * Dialog for the bank account manager obtained from the service provider. One button sends every
 * account with its owners; the other checks a single account number or, when that box is blank, a
 * tax ID. Progress text raised by the manager is appended to the log box.
 */
using Norvovik.Integracija1c.BankovniRacuni;
using Norvovik.Model;
using Norvovik.Util.Forme;
using Norvovik.ViewModel;
using System;
using System.Net.Mail;
using System.Windows.Forms;
using Norvovik.Util.Osn;

namespace Norvovik.View
{
    public partial class FormZiroRacunClient :Form
    {
        private readonly IBankovniRacuniManager _bankovniRacuniManager;

        public FormZiroRacunClient()
        {
            InitializeComponent();
            _bankovniRacuniManager=Servisi.ServiceProvider.GetService<IBankovniRacuniManager>();
            // Subscribed for the form's lifetime, so every manager message lands in textBox2.
            _bankovniRacuniManager.PorukaEvent += OnPorukaEvent;
        }
        private void OnPorukaEvent(string sPoruka)
        {
            textBox2.Text += sPoruka + Environment.NewLine;
            // Moving the caret to the end and scrolling to it keeps the newest line visible.
            textBox2.SelectionStart = textBox2.Text.Length;
            textBox2.ScrollToCaret();
        }

        private async void btnPosajliRacune_Click(object sender, EventArgs e)
        {
            // Both buttons stay disabled during the send, so no check can start while it runs.
            btnPosajliRacune.Enabled = false;
            btnProveriRacun.Enabled = false;
            this.Cursor = Cursors.WaitCursor;
            await _bankovniRacuniManager.PosaljiSveRacunVlasnikeAsync();
            btnPosajliRacune.Enabled = true;
            btnProveriRacun.Enabled = true;
            this.Cursor = Cursors.Default;
        }

        private void btnProveriPib_Click(object sender, EventArgs e)
        {
           
        }
        private void KontrolaPiba(string pib)
        {
            // ValidirajPIB reports validity and returns the control number through the out
            // parameter, which is shown in either case.
            if (Modul11.ValidirajPIB(pib, out int kontrola))
                MessageBox.Show($"Kontrolni broj je ispravan: {kontrola}");
            else
                MessageBox.Show($"Kontrolni broj je NEISPRAVAN: {kontrola}");
        }

        private async void btnProveriRacun_Click(object sender, EventArgs e)
        {
            // A blank account field switches to the tax ID check: the trimmed ID must be 8 to 13
            // characters long, so 9 passes while 7 or 14 are rejected.
            if (txtBrojRacuna.Text.Trim().Length == 0)
            {
                if (txtPib.Text.Trim().Length == 0 || txtPib.Text.Trim().Length < 8 || txtPib.Text.Trim().Length > 13)
                {
                    MessageBox.Show("Pib mora imati do 8 ili 13 cifara."); return;
                }
                var odgovor = await _bankovniRacuniManager.ProveriRacunZaPibAsync(txtPib.Text.Trim());
                if (odgovor == null) return;
            }
           else
            {
                // Account numbers of up to 18 trimmed characters go on to ProveriRacunAsync.
                if (txtBrojRacuna.Text.Trim().Length == 0 || txtBrojRacuna.Text.Trim().Length > 18)
                { 
                    MessageBox.Show("Broj računa mora imati do 18 cifara."); return;
                }
                await _bankovniRacuniManager.ProveriRacunAsync(txtBrojRacuna.Text.Trim());
            }
        }
    }
}
