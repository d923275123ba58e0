/*
 * Fiscalizes one invoice by its document number, or several picked from FormFiskalizacijaLista,
 * and then opens it for printing or queues it for e-mail through the reports library (FormFakture,
 * Izvestaji.Interfejs). The TipFakture passed in decides the source: wholesale invoices (Racun0,
 * FiskalizacijaRacunVp), service invoices (RacunU0, FiskalizacijaRacunUsluge) or credit notes
 * (RacunU0, printed as Knjizna). Outcomes are worded by PorukeFiskalizacije. A firm without a
 * certificate gets it from the vendor's server when the window opens (SertifikatManager).
 */
using Dapper;
using Fiskalizacija.Data;
using Fiskalizacija.Efi;
using Fiskalizacija.Services;
using Microsoft.Extensions.DependencyInjection;
using Norvovik.Fiskal;
using Norvovik.Izvestaji.Forme;
using Norvovik.Services;
using Norvovik.Util;
using Norvovik.Util.Forme;
using Norvovik.View;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Norvovik
{
    public partial class FormFiskalizacija : Form
    {
        /// <summary>
        /// The three sources that every TipFakture value collapses into through Izvor. Queries, the
        /// fiscalization class, report type, email command and list variant all branch on it.
        /// </summary>
        private enum Vrsta { Vp, Usluge, Knjizna }

        /// <summary>
        /// Used by the parameterless constructor. FakturaUsluge is not named in Izvor, so it falls
        /// to the default branch and gives Usluge.
        /// </summary>
        private TipFakture _tip = TipFakture.FakturaUsluge;
        /// <summary>
        /// Holds an empty string until Pripremi sets it, either from the caller's object or from
        /// the default connection string.
        /// </summary>
        private string _konekcija = "";
        private string _reportNaziv;

        public FormFiskalizacija()
        {
            InitializeComponent();
            // Starts at today. UcitajRacun moves it to a loaded invoice's date, and the Lista and
            // Štampa Lista buttons use it as their date.
            dtpDatum.Value = DateTime.Today;
        }

        public FormFiskalizacija(TipFakture tip) : this()
        {
            // this() runs InitializeComponent first, so the controls exist; Pripremi may replace
            // the type later.
            _tip = tip;
        }

        /// <summary>
        /// Kad firma nema sertifikat za fiskalizaciju, prozor ga pri otvaranju preuzme sa servera
        /// (SertifikatManager, za poslovnu jedinicu i ENU iz podešavanja fiskalizacije).
        /// </summary>
        private async void FormFiskalizacija_Shown(object sender, EventArgs e)
        {
            try
            {
                // GetFirmaPodaci may return null. A null or blank PIB skips the certificate
                // download altogether.
                var pib = NorvovikSys.GetFirmaPodaci()?.Pib;
                var menadzer = Servisi.ServiceProvider.GetRequiredService<ISertifikatManager>();
                // Either kind will do: the fiscal service takes the other one when the first is missing.
                if (string.IsNullOrWhiteSpace(pib) || (await menadzer.GetSertifikat(pib, false) ?? await menadzer.GetSertifikat(pib, true)) != null)
                {
                    return;
                }

                // The first register with no ValidTo supplies the business unit and TCR codes.
                // With no register, or none active, both codes are passed as null.
                var kasa = (await Servisi.ServiceProvider.GetRequiredService<IFiscalSettingsRepository>().GetByPib(pib))?.FirstOrDefault(k => k.ValidTo == null);
                var poruka = await menadzer.PreuzmiSertifikat(pib, kasa?.BusinessUnitCode, kasa?.TcrCode);
                // A null or empty reply is taken as success; any other text is shown as it came
                // back.
                MessageBox.Show(string.IsNullOrEmpty(poruka) ? "Sertifikat za fiskalizaciju je preuzet sa servera" : poruka, Text);
            }
            catch (Exception ex)
            {
                MsgBox.Greska("Greška kod preuzimanja sertifikata", ex);
            }
        }

        /// <summary>
        /// Otvara prozor modalno; brojFakture je broj (dokument) računa, prazan ostavlja unos korisniku.
        /// </summary>
        public void Prikaz(object konekcija, string brojFakture, TipFakture tip, string reportNaziv)
        {
            // Pripremi runs before showing, so title, Storno visibility and the loaded invoice are
            // ready. The form is hidden first because ShowDialog throws InvalidOperationException
            // on a form that is already visible.
            Pripremi(konekcija, brojFakture, tip, reportNaziv);
            if (Visible)
            {
                Hide();
            }
            ShowDialog();
        }

        public void PrikazNoModal(object konekcija, string brojFakture, TipFakture tip, string reportNaziv)
        {
            // Reuses the open window: it is shown only when hidden and then brought to the front.
            // A second call with another number loads that invoice into the same window.
            Pripremi(konekcija, brojFakture, tip, reportNaziv);
            if (!Visible)
            {
                Show();
            }
            Activate();
        }

        /// <summary>
        /// Račun je već napravljen (npr. iz ugovora), pa se ne bira iz liste.
        /// </summary>
        public void BezPodloge()
        {
            // Hides only the Lista button; Štampa Lista stays available.
            btnLista.Visible = false;
        }

        /// <summary>
        /// Upisuje fakturu usluga u ovaj prozor ako on radi sa računima usluga; inače vraća false.
        /// </summary>
        public bool UpisiFakturuUsluga(string dokument)
        {
            // IsDisposed lets a caller holding a closed window get false instead of touching
            // disposed controls. A window for another source also returns false; for example, one
            // opened for VeleprodajniRacun maps to Vp.
            if (IsDisposed || Izvor(_tip) != Vrsta.Usluge)
            {
                return false;
            }

            txtDokument.Text = dokument;
            // The result is not needed here: the status label tells whether the invoice was found.
            UcitajRacun();
            return true;
        }

        private void Pripremi(object konekcija, string brojFakture, TipFakture tip, string reportNaziv)
        {
            _tip = tip;
            _reportNaziv = reportNaziv;
            // ToString on the caller's object gives the connection text. Null or an empty string
            // falls back to the default connection.
            _konekcija = konekcija?.ToString();
            if (string.IsNullOrEmpty(_konekcija))
            {
                _konekcija = NorvovikKonekcija.GetConString();
            }

            // Storno is shown only for wholesale, since btnStorno_Click always goes through
            // FiskalizacijaRacunVp.
            btnStorno.Visible = Izvor(_tip) == Vrsta.Vp;
            // The title ends with veleprodaja, knjižna odobrenja or usluge; UL_FAKTURA, for
            // example, gives knjižna odobrenja.
            Text = "Fiskalizacija računa - " + (Izvor(_tip) == Vrsta.Vp ? "veleprodaja" : Izvor(_tip) == Vrsta.Knjizna ? "knjižna odobrenja" : "usluge");

            // A blank number leaves the text box and status as they were, so a reused window keeps
            // its earlier invoice.
            if (!string.IsNullOrWhiteSpace(brojFakture))
            {
                txtDokument.Text = brojFakture.Trim();
                UcitajRacun();
            }
        }

        /// <summary>
        /// Vp, VeleprodajniRacun and IZL_AVANSNI map to Vp. Knjizna and UL_FAKTURA map to Knjizna.
        /// Every other value maps to Usluge.
        /// </summary>
        private static Vrsta Izvor(TipFakture tip)
        {
            switch (tip)
            {
                case TipFakture.Vp:
                case TipFakture.VeleprodajniRacun:
                case TipFakture.IZL_AVANSNI:
                    return Vrsta.Vp;
                case TipFakture.Knjizna:
                case TipFakture.UL_FAKTURA:
                    return Vrsta.Knjizna;
                default:
                    return Vrsta.Usluge;
            }
        }

        /// <summary>Vrsta računa za izvještaje (FormFakture, komande za email).</summary>
        private TipFakture TipIzvjestaja()
        {
            // Gives the reports only three types, whichever alias was passed in. For example,
            // IZL_AVANSNI becomes Vp, and FakturaUsluge becomes Usluge.
            switch (Izvor(_tip))
            {
                case Vrsta.Vp:
                    return TipFakture.Vp;
                case Vrsta.Knjizna:
                    return TipFakture.Knjizna;
                default:
                    return TipFakture.Usluge;
            }
        }

        private FakturaZaFiskalizaciju NadjiRacun(string dokument)
        {
            // All three queries select the same columns, so one FakturaZaFiskalizaciju mapping
            // serves them. Wholesale reads Racun0; the other two read RacunU0 and differ only in
            // their Promena filter.
            string upit;
            switch (Izvor(_tip))
            {
                case Vrsta.Vp:
                    upit = "select r.Broj, r.Dokument, r.Datum, r.Partner, r.Ikof, r.Jikr from Racun0 as r where r.Dokument = @dokument and r.Promena = 225";
                    break;
                case Vrsta.Knjizna:
                    upit = "select r.Broj, r.Dokument, r.Datum, r.Partner, r.Ikof, r.Jikr from RacunU0 as r where r.Dokument = @dokument and r.Promena IN (237, 238, 239)";
                    break;
                default:
                    upit = "select r.Broj, r.Dokument, r.Datum, r.Partner, r.Ikof, r.Jikr from RacunU0 as r where r.Dokument = @dokument and r.Promena = 229";
                    break;
            }

            // Uses the window's connection. FirstOrDefault gives null when no row matches; when
            // several rows share the number and Promena, the first one returned is taken.
            using (IDbConnection con = NorvovikKonekcija.GetOpenConnection(_konekcija))
            {
                return con.Query<FakturaZaFiskalizaciju>(upit, new { dokument }).FirstOrDefault();
            }
        }

        private FakturaZaFiskalizaciju UcitajRacun()
        {
            // The status is cleared first, so a blank number or a failed lookup never leaves the
            // previous invoice's text behind.
            lblStatus.Text = "";
            if (string.IsNullOrWhiteSpace(txtDokument.Text))
            {
                return null;
            }

            try
            {
                var racun = NadjiRacun(txtDokument.Text.Trim());
                if (racun == null)
                {
                    lblStatus.Text = "Račun ne postoji";
                    return null;
                }

                // Moves the date picker, which becomes the date the list buttons use next.
                dtpDatum.Value = racun.Datum.Date;
                // A JIKR means fiscalized. No JIKR but an IKOF means issued offline and awaiting
                // confirmation. Neither means not fiscalized.
                lblStatus.Text = $"{racun.Dokument} od {racun.Datum:dd.MM.yyyy}: " +
                                 (string.IsNullOrEmpty(racun.Jikr) ? (string.IsNullOrEmpty(racun.Ikof) ? "nije fiskalizovan" : "izdat u offline režimu, čeka potvrdu") : "fiskalizovan, JIKR " + racun.Jikr);
                return racun;
            }
            catch (Exception ex)
            {
                // Callers treat this null the same as a missing invoice.
                MsgBox.Greska("Greška kod čitanja računa", ex);
                return null;
            }
        }

        /// <summary>
        /// Knjizna and Usluge both go through FiskalizacijaRacunUsluge. The period is null for a
        /// single invoice and comes from TaxPeriod in the list path.
        /// </summary>
        private Task<FiscalBillOutput> FiskalizujAsync(int broj, string period)
        {
            if (Izvor(_tip) == Vrsta.Vp)
            {
                return new FiskalizacijaRacunVp().FiskalizujAsync(broj, null, period);
            }

            return new FiskalizacijaRacunUsluge().FiskalizujAsync(broj, null, period);
        }

        private void Upisi(string tekst)
        {
            // Appends to the read-only log; nothing in this form clears it.
            txtPoruke.AppendText(tekst + Environment.NewLine);
        }

        private async void btnFiskalizuj_Click(object sender, EventArgs e)
        {
            // Reads the invoice again from the database on each click, so the current text box
            // value is used.
            var racun = UcitajRacun();
            if (racun == null)
            {
                return;
            }

            // Disabled to stop a second click while the call is awaited; finally enables it again.
            btnFiskalizuj.Enabled = false;
            Cursor = Cursors.WaitCursor;
            try
            {
                var odgovor = await FiskalizujAsync(racun.Broj, null);
                if (odgovor == null)
                {
                    // A null reply logs and shows nothing, but this return still runs finally, so
                    // cursor and button are restored.
                    return;
                }

                Upisi($"{racun.Dokument}: kod {odgovor.ErrorCode} IKOF {odgovor.Ikof} JIKR {odgovor.Jikr} {odgovor.ErrorMessage}");
                // Potvrdjen shows nothing. NulaEura, ServisNeRadi and NijePotvrdjen show warnings
                // with the same details text. Any other outcome is shown as an error with the
                // service message.
                var ishod = PorukeFiskalizacije.Ocijeni(odgovor.Jikr, odgovor.OffLine, odgovor.ErrorCode, odgovor.ErrorMessage);
                var detalji = PorukeFiskalizacije.Detalji(racun.Dokument, racun.Broj, odgovor.Ikof, odgovor.OffLine, odgovor.ErrorCode, odgovor.ErrorMessage);
                switch (ishod)
                {
                    case IshodFiskalizacije.Potvrdjen:
                        break;
                    case IshodFiskalizacije.NulaEura:
                        MsgBox.Poruka(PorukeFiskalizacije.NulaEura(racun.Dokument), detalji, VrstaPoruke.Upozorenje);
                        break;
                    case IshodFiskalizacije.ServisNeRadi:
                        MsgBox.Poruka(PorukeFiskalizacije.ServisNeRadi(racun.Dokument), detalji, VrstaPoruke.Upozorenje);
                        break;
                    case IshodFiskalizacije.NijePotvrdjen:
                        MsgBox.Poruka(PorukeFiskalizacije.NijePotvrdjen(racun.Dokument), detalji, VrstaPoruke.Upozorenje);
                        break;
                    default:
                        MsgBox.Greska($"Račun {racun.Dokument} nije fiskalizovan: {odgovor.ErrorMessage}");
                        break;
                }

                // Reload so the status line shows the new JIKR or IKOF.
                UcitajRacun();
            }
            catch (Exception ex)
            {
                // An exception is both logged and shown, and finally still restores the cursor and
                // button.
                Upisi($"{racun.Dokument}: {ex.Message}");
                MsgBox.Greska("Greška kod fiskalizacije računa " + racun.Dokument, ex);
            }
            finally
            {
                Cursor = Cursors.Default;
                btnFiskalizuj.Enabled = true;
            }
        }

        private async void btnStorno_Click(object sender, EventArgs e)
        {
            var racun = UcitajRacun();
            if (racun == null)
            {
                return;
            }

            if (MessageBox.Show($"Stornirati račun {racun.Dokument}?", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            try
            {
                // Always the wholesale class; Pripremi shows this button only for Vp. A nonzero
                // ErrorCode is shown as an error, while zero is only logged.
                var odgovor = await new FiskalizacijaRacunVp().StornoAsync(racun.Broj);
                Upisi($"Storno {racun.Dokument}: kod {odgovor.ErrorCode} IKOF {odgovor.Ikof} JIKR {odgovor.Jikr} {odgovor.ErrorMessage}");
                if (odgovor.ErrorCode != 0)
                {
                    MsgBox.Greska(odgovor.ErrorMessage);
                }
            }
            catch (Exception ex)
            {
                MsgBox.Greska("Greška kod storniranja računa " + racun.Dokument, ex);
            }
        }

        private void btnStampa_Click(object sender, EventArgs e)
        {
            var racun = UcitajRacun();
            if (racun == null)
            {
                return;
            }

            // A new FormFakture is opened for each print, with the collapsed report type.
            new FormFakture().Prikaz(_konekcija, racun.Dokument, TipIzvjestaja());
        }

        private void btnEmail_Click(object sender, EventArgs e)
        {
            var racun = UcitajRacun();
            if (racun == null)
            {
                return;
            }

            // PosaljiNaEmail returns nothing, so the log line is written once the call returns.
            PosaljiNaEmail(racun.Dokument);
            Upisi($"{racun.Dokument}: poslat na email");
        }

        private void PosaljiNaEmail(string dokument)
        {
            // Chooses the mail command by report type; all three are called with true as the
            // second argument.
            switch (TipIzvjestaja())
            {
                case TipFakture.Vp:
                    Izvestaji.Interfejs.RacunVpNaMail(dokument, true);
                    break;
                case TipFakture.Knjizna:
                    Izvestaji.Interfejs.RacunKnjiznaNaMail(dokument, true);
                    break;
                default:
                    Izvestaji.Interfejs.RacunUslugeNaMail(dokument, true);
                    break;
            }
        }

        /// <summary>
        /// Bira račune bez JIKR-a od datuma i fiskalizuje sve izabrane.
        /// </summary>
        private async void btnLista_Click(object sender, EventArgs e)
        {
            // Knjizna uses the Usluge list, as does any source other than Vp. The date is passed
            // as dd.MM.yyyy text.
            var lista = new FormFiskalizacijaLista();
            var datum = dtpDatum.Value.ToString("dd.MM.yyyy");
            if (Izvor(_tip) == Vrsta.Vp)
            {
                await lista.PrikazFakturaVp(datum, _konekcija);
            }
            else
            {
                await lista.PrikazFakturaUsluge(datum, _konekcija);
            }

            // Only DialogResult.Yes continues; any other way of closing the list ends the handler.
            if (lista.DialogResult != DialogResult.Yes)
            {
                return;
            }

            var fiskalizovano = 0;
            var nepotvrdjeni = new List<string>();
            var saGreskom = new List<string>();
            Cursor = Cursors.WaitCursor;
            try
            {
                // Invoices are processed one after another. Each has its own try, so one failure
                // does not stop the rest.
                foreach (var racun in lista.GetFaktureZaFiskalizaciju())
                {
                    try
                    {
                        var odgovor = await FiskalizujAsync(racun.Broj, racun.TaxPeriod);
                        // A null reply is skipped and counted in no group. For example, five
                        // picked, one null, three confirmed and one error gives a summary of three
                        // confirmed and one error.
                        if (odgovor == null)
                        {
                            continue;
                        }

                        Upisi($"{racun.Dokument}: kod {odgovor.ErrorCode} IKOF {odgovor.Ikof} JIKR {odgovor.Jikr} {odgovor.ErrorMessage}");
                        // Unlike the single-invoice path, NulaEura falls to the default branch
                        // here and is counted among the errors.
                        switch (PorukeFiskalizacije.Ocijeni(odgovor.Jikr, odgovor.OffLine, odgovor.ErrorCode, odgovor.ErrorMessage))
                        {
                            case IshodFiskalizacije.Potvrdjen:
                                fiskalizovano++;
                                break;
                            case IshodFiskalizacije.NijePotvrdjen:
                            case IshodFiskalizacije.ServisNeRadi:
                                nepotvrdjeni.Add(racun.Dokument);
                                break;
                            default:
                                saGreskom.Add(racun.Dokument);
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        Upisi($"{racun.Dokument}: {ex.Message}");
                        saGreskom.Add(racun.Dokument);
                    }
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }

            MsgBox.Poruka(PorukeFiskalizacije.SazetakListe(fiskalizovano, nepotvrdjeni, null, saGreskom), null, VrstaPoruke.Informacija);
        }

        /// <summary>
        /// Fiskalizovani računi za datum: izabrani se štampaju (Štampa) ili šalju na email (Email).
        /// </summary>
        private async void btnStampaLista_Click(object sender, EventArgs e)
        {
            // Same pattern as Lista, using the printing variants of the list.
            var lista = new FormFiskalizacijaLista();
            var datum = dtpDatum.Value.ToString("dd.MM.yyyy");
            if (Izvor(_tip) == Vrsta.Vp)
            {
                await lista.PrikazStampaFakturaVp(datum, _konekcija);
            }
            else
            {
                await lista.PrikazStampaFakturaUsluge(datum, _konekcija);
            }

            // OK prints every picked invoice, each in its own FormFakture. Ignore e-mails them and
            // logs the address. Any other result does nothing.
            if (lista.DialogResult == DialogResult.OK)
            {
                foreach (var racun in lista.GetFaktureZaStampu())
                {
                    new FormFakture().Prikaz(_konekcija, racun.Dokument, TipIzvjestaja());
                }
            }
            else if (lista.DialogResult == DialogResult.Ignore)
            {
                foreach (var racun in lista.GetFaktureZaEmail())
                {
                    PosaljiNaEmail(racun.Dokument);
                    Upisi($"{racun.Dokument}: poslat na email {racun.Email}");
                }
            }
        }

        private void txtDokument_Validated(object sender, EventArgs e)
        {
            // Runs after focus leaves the field, so the status follows whatever number was typed.
            UcitajRacun();
        }

        private void btnIzlaz_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
