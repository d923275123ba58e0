/*
 * Sign-in to the fiscal service's server with a user name and password; the dialog closes with OK
 * once the server accepts them. LoginAsync signs in again without asking, by renewing the token of
 * the last signed-in user.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZaltaRio.Client;
using ZaltaRio.Client.Services;

namespace Norvovik.View
{
    public partial class FormLogin : Form
    {
        private readonly IAuthenticationService _authenticationService;

        public FormLogin()
        {
            InitializeComponent();
            _authenticationService = Servisi.ServiceProvider.GetRequiredService<IAuthenticationService>();
            txtKorisnik.Text = GlobalSettings.User?.Email;
        }

        public async Task<bool> LoginAsync()
        {
            if (GlobalSettings.User == null)
                return false;
            return await _authenticationService.RefreshTokenAsync();
        }

        private async void btnPrijava_Click(object sender, EventArgs e)
        {
            btnPrijava.Enabled = false;
            lblPoruka.Text = "";
            try
            {
                if (await _authenticationService.LoginAsync(txtKorisnik.Text.Trim(), txtLozinka.Text))
                {
                    DialogResult = DialogResult.OK;
                    return;
                }
                lblPoruka.Text = "Prijava nije uspjela";
            }
            finally
            {
                btnPrijava.Enabled = true;
            }
        }
    }
}
