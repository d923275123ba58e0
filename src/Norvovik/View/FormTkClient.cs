/*
 * Sends the charges and the journals from a date on to the trade-book service, and reads its
 * partners, through the charges manager from the service provider. The manager's messages are
 * appended to the log box.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Extensions.DependencyInjection;
using Norvovik.Integracija1c;
using Norvovik.Util.Forme;

namespace Norvovik.View
{
    public partial class FormTkClient : Form
    {
        /// <summary>
        /// Lets the user send charges or journals from a chosen date, or count the partners,
        /// through an IZaduzenjaManager taken from the service provider. Each button runs its call
        /// through Radi, which shows a wait cursor and disables all three buttons until the call
        /// ends, so this form starts only one call at a time; failures are shown in an error box.
        /// Messages the manager raises arrive in OnPorukaEvent and are appended to the log box.
        /// </summary>
        private readonly IZaduzenjaManager _zaduzenjaManager;

        public FormTkClient()
        {
            InitializeComponent();
            dtOdDatuma.Value = DateTime.Today.AddDays(-7);
            _zaduzenjaManager = Servisi.ServiceProvider.GetRequiredService<IZaduzenjaManager>();
            _zaduzenjaManager.PorukaEvent += OnPorukaEvent;
        }

        private void OnPorukaEvent(string sPoruka)
        {
            // A message raised on another thread is re-posted to the UI thread with BeginInvoke
            // before the text box is touched.
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => OnPorukaEvent(sPoruka)));
                return;
            }
            txtPoruke.AppendText(sPoruka + Environment.NewLine);
        }

        private async Task Radi(Func<Task> posao)
        {
            Cursor = Cursors.WaitCursor;
            btnZaduzenja.Enabled = btnNalozi.Enabled = btnPartneri.Enabled = false;
            try
            {
                await posao();
            }
            catch (Exception ex)
            {
                MsgBox.Greska("Greška kod slanja podataka", ex);
            }
            finally
            {
                btnZaduzenja.Enabled = btnNalozi.Enabled = btnPartneri.Enabled = true;
                Cursor = Cursors.Default;
            }
        }

        private async void btnZaduzenja_Click(object sender, EventArgs e)
        {
            await Radi(() => _zaduzenjaManager.PosaljiZaduzenjaAsync(dtOdDatuma.Value.Date));
        }

        private async void btnNalozi_Click(object sender, EventArgs e)
        {
            await Radi(() => _zaduzenjaManager.PosaljiNalogeAsync(dtOdDatuma.Value.Date));
        }

        private async void btnPartneri_Click(object sender, EventArgs e)
        {
            await Radi(async () =>
            {
                var partneri = await _zaduzenjaManager.GetPartneriAsync();
                // A null result or a null list counts as zero partners.
                OnPorukaEvent("Partnera: " + (partneri?.value?.Count ?? 0));
            });
        }
    }
}
