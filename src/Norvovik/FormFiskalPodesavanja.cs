/*
 * Fiscal settings of the company's cash registers (ENU/TCR): lists the registers stored for the
 * company PIB, registers a new one or deactivates one through IFiskalizacijaService (RegisterTcr,
 * DeactivateTcr), saves the operator code and the link to a business unit (Objekat.TcrCode/BuCode,
 * which FiskalizacijaRacunVp reads), and checks how long the certificate is still valid.
 */
using Dapper;
using Fiskalizacija;
using Fiskalizacija.Data;
using Fiskalizacija.Models;
using Fiskalizacija.Services;
using Microsoft.Extensions.DependencyInjection;
using Norvovik.Util;
using Norvovik.Util.Forme;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Norvovik
{
    public partial class FormFiskalPodesavanja : Form
    {
        /// <summary>
        /// PIB of the current firm, read once when the window is built. Every repository lookup and
        /// every registration input in this form uses this value rather than reading the firm
        /// again.
        /// </summary>
        private readonly string _pib;
        /// <summary>
        /// Registers from the last UcitajKase, in the same order as the list box rows, so a row
        /// index is also an index into this list. Izabrana relies on that one-to-one order.
        /// </summary>
        private List<FiscalSettings> _kase = new List<FiscalSettings>();

        public FormFiskalPodesavanja()
        {
            InitializeComponent();
            _pib = NorvovikSys.FirmaP.Pib;
            lblPib.Text = "PIB: " + _pib;
        }

        /// <summary>
        /// Copies the configured EFI address into the static Fiscalization.SERVICE_URL_PRODUCTION
        /// before resolving the service, so every later call uses it. A blank setting leaves the
        /// address already held there. Each button calls this anew, so a changed setting applies on
        /// the next action.
        /// </summary>
        private static IFiskalizacijaService Servis()
        {
            // The EFI address comes from the "Efi Tax adresa" setting, as for invoices.
            if (!string.IsNullOrWhiteSpace(Properties.Settings.Default.EfiTaxProduction))
                Fiscalization.SERVICE_URL_PRODUCTION = Properties.Settings.Default.EfiTaxProduction;
            return Servisi.ServiceProvider.GetRequiredService<IFiskalizacijaService>();
        }

        private async void FormFiskalPodesavanja_Load(object sender, EventArgs e)
        {
            // The handler is async void, but UcitajKase catches its own exceptions, so none
            // reaches the message loop.
            await UcitajKase();
        }

        private async Task UcitajKase()
        {
            try
            {
                var repozitorijum = Servisi.ServiceProvider.GetRequiredService<IFiscalSettingsRepository>();
                // A null result from the repository becomes an empty list, so Izabrana and
                // FindIndex never meet null.
                _kase = await repozitorijum.GetByPib(_pib) ?? new List<FiscalSettings>();
                // The box is cleared before it is filled, which keeps rows and _kase in step after
                // each reload.
                lstKase.Items.Clear();
                foreach (var k in _kase)
                {
                    // Each row shows TCR code, business unit, internal label and description. The
                    // deactivation date is added only when ValidTo has a value, and DEMO only when
                    // Demo is true; a null Demo counts as not demo.
                    lstKase.Items.Add($"{k.TcrCode}  {k.BusinessUnitCode}  {k.Kasa}  {k.Description}" + (k.ValidTo.HasValue ? $"  (odjavljena {k.ValidTo:dd.MM.yyyy})" : "") + (k.Demo == true ? "  DEMO" : ""));
                }
            }
            catch (Exception ex)
            {
                // If the read throws, _kase and the rows keep their earlier contents.
                MsgBox.Greska("Greška kod čitanja podešavanja fiskalizacije", ex);
            }
        }

        private FiscalSettings Izabrana()
        {
            // Returns null both for no selection (index -1) and for an index beyond _kase, so
            // callers need only a null check.
            return lstKase.SelectedIndex >= 0 && lstKase.SelectedIndex < _kase.Count ? _kase[lstKase.SelectedIndex] : null;
        }

        private void lstKase_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Fills the edit fields from the stored record; clearing the selection leaves the
            // fields as they were.
            var k = Izabrana();
            if (k == null)
            {
                return;
            }

            txtPoslovnaJedinica.Text = k.BusinessUnitCode;
            txtKasa.Text = k.Kasa;
            txtOpis.Text = k.Description;
            txtOperater.Text = k.OperaterCode;
            txtObjekat.Text = k.Objekat;
            // Demo and IsNotVatPayer are nullable here; null unticks the box.
            chkDemo.Checked = k.Demo == true;
            chkNijePdv.Checked = k.IsNotVatPayer == true;
        }

        /// <summary>
        /// Builds the registration input from trimmed field text. The demo box picks the pair of
        /// software codes: ticked uses the Demo constants, otherwise the regular ones.
        /// </summary>
        private RegisterTcrInput Ulaz()
        {
            var demo = chkDemo.Checked;
            return new RegisterTcrInput
            {
                Pib = _pib,
                BusinessUnitCode = txtPoslovnaJedinica.Text.Trim(),
                InternalCode = txtKasa.Text.Trim(),
                Description = txtOpis.Text.Trim(),
                SoftwareCode = demo ? FiskalKonstante.SoftwareCodeDemo : FiskalKonstante.SoftwareCode,
                SoftwareMaintCode = demo ? FiskalKonstante.SoftwareMaintCodeDemo : FiskalKonstante.SoftwareMaintCode,
                Demo = demo,
                IsNotVatPayer = chkNijePdv.Checked,
                StampCertificate = chkPecat.Checked
            };
        }

        private async void btnRegistruj_Click(object sender, EventArgs e)
        {
            // Whitespace-only text counts as empty, so both codes must hold a visible character.
            if (string.IsNullOrWhiteSpace(txtPoslovnaJedinica.Text) || string.IsNullOrWhiteSpace(txtKasa.Text))
            {
                MsgBox.Greska("Upišite kod poslovne jedinice i internu oznaku kase");
                return;
            }

            try
            {
                // The wait cursor is set back in finally, on success and on failure alike.
                Cursor = Cursors.WaitCursor;
                await Servis().RegisterTcr(Ulaz());
                await UcitajKase();
                // Selects the first active (ValidTo null) record whose business unit and internal
                // code equal the trimmed fields. With no match FindIndex gives -1, which clears
                // the selection. A changed index raises SelectedIndexChanged, which reloads the
                // fields from the stored record.
                lstKase.SelectedIndex = _kase.FindIndex(k => k.BusinessUnitCode == txtPoslovnaJedinica.Text.Trim() && k.Kasa == txtKasa.Text.Trim() && k.ValidTo == null);
                MessageBox.Show("Kasa je registrovana. Upišite kod operatera i objekat, pa kliknite Snimi.", Text);
            }
            catch (Exception ex)
            {
                MsgBox.Greska("Registracija kase nije uspjela", ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private async void btnOdjavi_Click(object sender, EventArgs e)
        {
            var k = Izabrana();
            // A null selection returns before the Yes/No question is asked.
            if (k == null || MessageBox.Show($"Odjaviti kasu {k.TcrCode}?", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            try
            {
                // Starts from the form input for PIB, description, software codes and flags. It
                // then takes business unit, internal code and demo flag from the selected record,
                // so edited text boxes cannot change which register is deactivated.
                var ulaz = Ulaz();
                ulaz.BusinessUnitCode = k.BusinessUnitCode;
                ulaz.InternalCode = k.Kasa;
                ulaz.Demo = k.Demo;
                await Servis().DeactivateTcr(ulaz);
                // Reload so the row shows its deactivation date.
                await UcitajKase();
            }
            catch (Exception ex)
            {
                MsgBox.Greska("Odjava kase nije uspjela", ex);
            }
        }

        /// <summary>
        /// Snima operatera, objekat i PDV status izabrane kase, i vezuje objekat za kasu.
        /// </summary>
        private async void btnSnimi_Click(object sender, EventArgs e)
        {
            var k = Izabrana();
            if (k == null)
            {
                return;
            }

            try
            {
                // The edits go straight onto the record held in _kase before the repository call.
                // If Add throws, the edited values stay in memory, because the catch does not
                // reload.
                k.OperaterCode = txtOperater.Text.Trim();
                k.Objekat = txtObjekat.Text.Trim();
                k.Description = txtOpis.Text.Trim();
                k.IsNotVatPayer = chkNijePdv.Checked;
                var repozitorijum = Servisi.ServiceProvider.GetRequiredService<IFiscalSettingsRepository>();
                await repozitorijum.Add(k);

                // Objekat is linked only when a business object is entered. Clearing the field
                // saves the register settings but leaves any earlier link in Objekat untouched.
                if (!string.IsNullOrEmpty(k.Objekat))
                {
                    FiskalizacijaRacunVp.PromeniStrukturu();
                    using (IDbConnection con = NorvovikKonekcija.GetOpenConnection())
                    {
                        // Every Objekat row whose Objekat equals the entered text gets this
                        // register's TCR and business unit codes. If no row matches, nothing
                        // changes and no message appears.
                        con.Execute("Update Objekat set TcrCode = @tcrCode, BuCode = @buCode where Objekat = @objekat",
                            new { tcrCode = k.TcrCode, buCode = k.BusinessUnitCode, objekat = k.Objekat });
                    }
                }

                await UcitajKase();
            }
            catch (Exception ex)
            {
                MsgBox.Greska("Podešavanja nisu snimljena", ex);
            }
        }

        private async void btnSertifikat_Click(object sender, EventArgs e)
        {
            var k = Izabrana();
            if (k == null)
            {
                return;
            }

            try
            {
                // One service instance serves both calls. GetSettings runs first for the selected
                // TCR and PIB, then the expiry check; both use the stamp-certificate flag.
                var servis = Servis();
                await servis.GetSettings(k.TcrCode, _pib, chkPecat.Checked);
                var dana = await servis.CheckSertificateExpiration(chkPecat.Checked);
                // Math.Floor drops the fraction, so 12.7 days is shown as 12.
                MessageBox.Show($"Sertifikat važi još {Math.Floor(dana)} dana.", Text);
            }
            catch (Exception ex)
            {
                MsgBox.Greska("Provjera sertifikata", ex);
            }
        }

        private void btnIzlaz_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
