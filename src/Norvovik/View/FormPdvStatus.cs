/*
 * Shows a company's VAT status as it is set across its cash registers, the status the tax
 * authority last accepted on a receipt, and the VAT change date stored in the company data, and
 * lets the user switch the status for all registers at once. When the dialog is shown, Osvjezi
 * loads the registers through PdvStatusServis and derives _program from them. UkljuciDugmad then
 * enables the buttons according to _program. Postavi can warn when the new status contradicts the
 * last accepted receipt, writes the change, offers to record today's date through UpisiDatumPdv,
 * and then always calls Osvjezi again. Promijenjeno tells the caller whether any register changed
 * while the dialog was open.
 */
using Dapper;
using Norvovik.Util.Forme;
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Norvovik.View
{
    /// <summary>
    /// Promjena PDV statusa firme na svim njenim kasama i upis datuma PDV statusa u podatke firme. Firma može
    /// imati više kasa, pa se tada prikazuje status svake kase.
    /// </summary>
    public sealed class FormPdvStatus : Form
    {
        private static readonly Color Plava = Color.FromArgb(0, 84, 147);

        /// <summary>
        /// _pib and _naziv are trimmed in the constructor and are never null, so they are
        /// concatenated and passed to the service without further checks.
        /// </summary>
        private readonly string _pib;
        private readonly string _naziv;
        /// <summary>Status je promijenjen dok je prozor bio otvoren.</summary>
        public bool Promijenjeno { get; private set; }

        // Šifra firme iz VelriTec-a; po njoj se čita i upisuje datum PDV statusa.
        private readonly string _sifraFirme = Norvovik.Util.NorvovikSys.FirmaP?.Sifra?.Trim();
        private readonly PdvStatusServis _servis = new PdvStatusServis();
        private readonly Label _lblProgram = Vrijednost();
        private readonly Label _lblPotvrda = Vrijednost();
        private readonly Label _lblDatumPdv = Vrijednost();
        private readonly Label _lblKase = Natpis("", 8.25f, FontStyle.Regular, Color.DimGray);
        private readonly Button _btnObveznik = Dugme("Postavi: PDV obveznik");
        private readonly Button _btnNijeObveznik = Dugme("Postavi: nije PDV obveznik");
        private readonly Button _btnZatvori = Dugme("Zatvori");
        /// <summary>
        /// Starts as NijePostavljeno, so both status buttons stay disabled until the first
        /// successful derivation in Osvjezi; UkljuciDugmad reads this field every time it runs.
        /// </summary>
        private PdvUProgramu _program = PdvUProgramu.NijePostavljeno;

        public FormPdvStatus(string pib, string nazivFirme)
        {
            _pib = (pib ?? "").Trim();
            _naziv = (nazivFirme ?? "").Trim();
            Text = "Promijeni PDV status";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            BackColor = Color.AliceBlue;
            Font = new Font("Tahoma", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 238);
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Padding = new Padding(16);

            var tabela = new TableLayoutPanel
            {
                AutoSize = true,
                ColumnCount = 2,
                Dock = DockStyle.Fill,
                BackColor = Color.AliceBlue
            };
            tabela.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            tabela.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            var naslov = Natpis("PDV status firme", 12f, FontStyle.Bold, Plava);
            tabela.Controls.Add(naslov, 0, 0);
            tabela.SetColumnSpan(naslov, 2);
            tabela.Controls.Add(Oznaka("Firma:"), 0, 1);
            // Without a company name the row shows only the PIB; otherwise it shows the name with
            // the PIB in parentheses, e.g. name Alfa and PIB 02012345 give "Alfa (PIB 02012345)".
            tabela.Controls.Add(Natpis(string.IsNullOrWhiteSpace(_naziv) ? "PIB " + _pib : _naziv + " (PIB " + _pib + ")",
                9.75f, FontStyle.Regular, Color.Black), 1, 1);
            tabela.Controls.Add(Oznaka("U programu:"), 0, 2);
            tabela.Controls.Add(_lblProgram, 1, 2);
            tabela.Controls.Add(Oznaka("Poreska je zadnji put\r\nprihvatila račun kao:"), 0, 3);
            tabela.Controls.Add(_lblPotvrda, 1, 3);
            tabela.Controls.Add(Oznaka("Datum promjene PDV-a\r\n(podaci firme):"), 0, 4);
            tabela.Controls.Add(_lblDatumPdv, 1, 4);
            // This label spans both columns because it holds either a multi-line register list or
            // an error message; Osvjezi hides it whenever its text is empty.
            tabela.Controls.Add(_lblKase, 0, 5);
            tabela.SetColumnSpan(_lblKase, 2);
            var napomena = Natpis("Status važi za sve kase firme. Ako Poreska odbije račun zbog PDV statusa, " +
                "program će sam ponuditi ispravku.", 9f, FontStyle.Italic, Color.DimGray);
            tabela.Controls.Add(napomena, 0, 6);
            tabela.SetColumnSpan(napomena, 2);

            var redDugmadi = new FlowLayoutPanel
            {
                AutoSize = true,
                WrapContents = true,
                MaximumSize = new Size(620, 0),
                Margin = new Padding(0, 12, 0, 0)
            };
            redDugmadi.Controls.AddRange(new Control[] { _btnObveznik, _btnNijeObveznik, _btnZatvori });
            tabela.Controls.Add(redDugmadi, 0, 7);
            tabela.SetColumnSpan(redDugmadi, 2);
            Controls.Add(tabela);

            // Escape clicks Zatvori, and its DialogResult of Cancel closes the dialog when it is
            // shown modally, without any click handler.
            CancelButton = _btnZatvori;
            _btnZatvori.DialogResult = DialogResult.Cancel;
            _btnObveznik.Click += async (s, e) => await Postavi(true);
            _btnNijeObveznik.Click += async (s, e) => await Postavi(false);
            // Loading waits for Shown, so the dialog is already on screen while the registers are
            // read asynchronously and the labels fill in afterwards.
            Shown += async (s, e) => await Osvjezi();
        }

        private async Task Osvjezi()
        {
            // Buttons are off during the read so a status cannot be set from a stale _program; the
            // finally turns them back on according to whatever _program now holds, even after an
            // error.
            UkljuciDugmad(false);
            try
            {
                var kase = await _servis.KaseAsync(_pib);
                // The status is derived from the IsNotVatPayer flag of every register, and this
                // one value drives both the U programu label and which buttons UkljuciDugmad
                // enables.
                _program = PdvStatus.UProgramu(kase.Select(k => k.IsNotVatPayer));
                _lblProgram.Text = PdvStatus.Naziv(_program);
                // The per-register list appears only for more than one register or when _program
                // is Razlicito; e.g. two registers give two lines joined with NewLine, while a
                // single register that agrees leaves the label empty and hidden.
                _lblKase.Text = kase.Count > 1 || _program == PdvUProgramu.Razlicito
                    ? string.Join(Environment.NewLine, PdvStatusServis.OpisKasa(kase))
                    : "";
                _lblKase.Visible = _lblKase.Text.Length > 0;
                // A null description falls back to text saying that no receipt has been fiscalized
                // yet.
                _lblPotvrda.Text = _servis.OpisZadnjePotvrde(_pib) ?? "nema podatka (još nije fiskalizovan račun)";
                var datum = _servis.DatumPdv(_sifraFirme);
                // The date is read by company code as a nullable value; no value is shown as nije
                // upisan.
                _lblDatumPdv.Text = datum.HasValue ? datum.Value.ToString("dd.MM.yyyy") : "nije upisan";
            }
            catch (Exception ex)
            {
                // _program keeps whatever value it had when the exception was thrown, so the
                // finally enables buttons from that value; the exception message is shown in the
                // otherwise hidden _lblKase.
                _lblProgram.Text = "podešavanja kasa nije moguće pročitati";
                _lblKase.Text = ex.Message;
                _lblKase.Visible = true;
            }
            finally { UkljuciDugmad(true); }
        }

        /// <summary>
        /// Upisuje današnji datum kao datum PDV statusa u podatke firme.
        /// </summary>
        private void UpisiDatumPdv()
        {
            try
            {
                // DateTime.Today has no time of day, matching the dd.MM.yyyy date offered on the
                // button in Postavi.
                _servis.UpisiDatumPdv(_sifraFirme, DateTime.Today);
            }
            catch (Exception ex)
            {
                // The failure is reported but not rethrown, so the status change already saved in
                // Postavi is not undone or reported as failed; the message tells the user where to
                // enter the date by hand.
                MsgBox.Greska("Datum PDV nije upisan u podatke firme (upišite ga u VelriTec: Matični podaci firme)", ex);
            }
        }

        private void UkljuciDugmad(bool ukljuci)
        {
            // Both buttons stay off while _program is NijePostavljeno, and the button for the
            // status already in force is off too; e.g. with Obveznik and ukljuci true, only the
            // nije PDV obveznik button is enabled, while Razlicito enables both.
            var moguce = _program != PdvUProgramu.NijePostavljeno;
            _btnObveznik.Enabled = ukljuci && moguce && _program != PdvUProgramu.Obveznik;
            _btnNijeObveznik.Enabled = ukljuci && moguce && _program != PdvUProgramu.NijeObveznik;
        }

        private async Task Postavi(bool obveznik)
        {
            // The warning appears only when a last accepted receipt exists and its status differs
            // from the requested one; any answer but Yes, including closing the message, returns
            // before anything is written.
            try
            {
            var potvrda = _servis.ZadnjaPotvrda(_pib);
            if (potvrda != null && potvrda.Obveznik != obveznik &&
                MsgBox.Poruka(PdvStatus.PromjenaProtivPotvrde(
                        PdvStatus.OpisPotvrde(potvrda.Obveznik, potvrda.Racun,
                            potvrda.Datum)), null, VrstaPoruke.Upz,
                    new[]
                    {
                        new DugmePoruke("Promijeni ipak", DialogResult.Yes),
                        new DugmePoruke("Odustani", DialogResult.Cancel)
                    }) != DialogResult.Yes)
                return;
            }
            catch (Exception ex)
            {
                MsgBox.Greska("Zadnju potvrdu Poreske nije moguće pročitati", ex);
                return;
            }

            UkljuciDugmad(false);
            try
            {
                var promijenjeno = await _servis.PostaviAsync(_pib, obveznik, "ručno, prozor Promijeni PDV status");
                // PostaviAsync returns a count of changes; Promijenjeno only ever goes from false
                // to true, so an earlier change in the same session is kept even if a later call
                // changes nothing.
                Promijenjeno = Promijenjeno || promijenjeno > 0;
                var dugmad = new System.Collections.Generic.List<DugmePoruke>();
                // The date button is offered only when something changed and a company code
                // exists, because UpisiDatumPdv writes by that code; only its Yes result triggers
                // the write.
                if (promijenjeno > 0 && !string.IsNullOrWhiteSpace(_sifraFirme))
                    dugmad.Add(new DugmePoruke($"Upiši {DateTime.Today:dd.MM.yyyy} kao datum PDV",
                        DialogResult.Yes));
                dugmad.Add(new DugmePoruke("Zatvori", DialogResult.OK));
                if (MsgBox.Poruka(PdvStatus.Promijenjeno(obveznik, promijenjeno),
                        null, VrstaPoruke.Info, dugmad.ToArray()) == DialogResult.Yes)
                    UpisiDatumPdv();
            }
            catch (Exception ex)
            {
                MsgBox.Greska("Promjena PDV statusa nije uspjela", ex);
            }
            // Runs after both success and a handled failure, re-reading the registers and
            // re-enabling the buttons turned off before the write; on cancel the method has
            // already returned with the buttons untouched.
            await Osvjezi();
        }

        /// <summary>
        /// Every label sizes itself but wraps at a width of 560, so long texts such as the register
        /// list grow downward instead of widening the dialog.
        /// </summary>
        private static Label Natpis(string tekst, float velicina, FontStyle stil, Color boja) => new Label
        {
            Text = tekst, AutoSize = true, MaximumSize = new Size(560, 0), ForeColor = boja,
            Font = new Font("Tahoma", velicina, stil, GraphicsUnit.Point, 238), Margin = new Padding(0, 3, 12, 3)
        };
        private static Label Oznaka(string tekst) => Natpis(tekst, 9.75f, FontStyle.Regular, Color.DimGray);
        private static Label Vrijednost() => Natpis("", 10.5f, FontStyle.Bold, Color.Black);
        private static Button Dugme(string tekst) => new Button
        {
            Text = tekst, AutoSize = true, MinimumSize = new Size(100, 30), Padding = new Padding(6, 0, 6, 0), Margin = new Padding(0, 0, 8, 6),
            UseVisualStyleBackColor = true
        };
    }
}
