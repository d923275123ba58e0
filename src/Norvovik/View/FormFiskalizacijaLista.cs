/*
 * Shows a list of service invoices (RacunU0) or wholesale invoices (Racun0) and lets the operator
 * pick invoices to register, print or e-mail. Each public Prikaz method sets the mode flags and
 * the connection, fills the date box, loads the list once and then opens the form modally. Both
 * loaders build one SQL query from the date box, the "do danas" checkbox, the customer code and
 * the mode flags. They read the rows with Dapper into the shared _faktureZaFiskalizaciju list and
 * bind that list to the grid. Later filter changes go through Osvjezi, and the public Get methods
 * filter the same list by its Fiskalizuj tick.
 */
using C1.Win.C1FlexGrid;
using Dapper;
using Norvovik.Fiskal;
using Norvovik.Util;
using Norvovik.Util.SqlExt;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Net.Mail;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Norvovik.View
{
    public partial class FormFiskalizacijaLista : Form
    {
        /// <summary>
        /// Empty until a Prikaz method sets it, and Osvjezi does nothing while it is empty. The
        /// loaders also check it for ".MDB", ignoring case, to choose how the date literal is
        /// written.
        /// </summary>
        private string konekcija = "";
        /// <summary>
        /// Osvjezi loads invoices that have a Jikr only when this is true and _profakture is false;
        /// otherwise it loads invoices without a Jikr.
        /// </summary>
        private bool _modFiskal = false;
        /// <summary>
        /// In the service query this changes the Promena code from 229 to 224 and makes the print
        /// mode list invoices without a Jikr.
        /// </summary>
        private bool _profakture = false;
        /// <summary>
        /// Set only by PrikazNepotvrdjenih and never cleared. On loads without a Jikr it adds
        /// UslovNepotvrdjen, and for services it also widens Promena to 229, 238 and 239.
        /// </summary>
        private bool _samoNepotvrdjeni = false;

        // Uslov "predan Poreskoj": račun ima Ikof.
        private const string UslovNepotvrdjen = "AND r.Ikof IS NOT NULL AND r.Ikof <> '' ";
        /// <summary>
        /// Null until the first load finishes, so the Get methods must only be called after one of
        /// the Prikaz methods has loaded the list.
        /// </summary>
        private List<FakturaZaFiskalizaciju> _faktureZaFiskalizaciju;

        // _spremnoZaOsvjezavanje se postavlja u Shown, pa učitavanja pozvana
        // iznutra ne aktiviraju filter-handlere.
        private bool _spremnoZaOsvjezavanje = false;
        /// <summary>
        /// Snapshot of TrenutniFilter taken after the last load that finished. Osvjezi compares the
        /// current filter against it.
        /// </summary>
        private string _ucitaniFilter = "";
        private int _aktivnaUcitavanja = 0;
        private bool[] _bilaUkljucena;

        /// <summary>
        /// Returns ticked rows whose customer has a non-blank Pib. Print and e-mail ignore the Pib.
        /// </summary>
        public List<FakturaZaFiskalizaciju> GetFaktureZaFiskalizaciju()
        {
            return _faktureZaFiskalizaciju.Where(x => !string.IsNullOrWhiteSpace(x.Pib)).Where(x => x.Fiskalizuj).ToList();
        }

        public List<FakturaZaFiskalizaciju> GetFaktureZaStampu()
        {
            return _faktureZaFiskalizaciju.Where(x => x.Fiskalizuj).ToList();
        }

        public List<FakturaZaFiskalizaciju> GetFaktureZaEmail()
        {
            return _faktureZaFiskalizaciju.Where(x => x.Fiskalizuj).Where(x => !string.IsNullOrWhiteSpace(x.Email)).ToList();
        }

        /// <summary>
        /// When true, invoices come from RacunU0 through OtvoriFaktureUslugeZaDan; when false, from
        /// Racun0 through OtvoriFaktureVp.
        /// </summary>
        bool _usluge = true;

        public FormFiskalizacijaLista()
        {
            InitializeComponent();

            Shown += (s, e) => _spremnoZaOsvjezavanje = true;

            // Validated: filter se primjenjuje tek kad obrada završi (provjera unosa
            // datuma prethodi u istom lancu), a ne pri svakoj tipki.
            datumTextBox.Validated += async (s, e) => await Osvjezi();
            partnerTextBox.Validated += async (s, e) => await Osvjezi();
            // CheckedChanged fires at once with no validation step, so a click triggers a reload
            // straight away.
            chkVeceOdDatuma.CheckedChanged += async (s, e) => await Osvjezi();
        }

        /// <summary>
        /// The raw texts are compared, so adding a space to the customer code counts as a change
        /// and triggers a reload.
        /// </summary>
        private string TrenutniFilter() =>
            $"{datumTextBox.Text}|{chkVeceOdDatuma.Checked}|{partnerTextBox.Text}";

        /// <summary>
        /// Ponovno učitava listu. Ne radi ništa dok je već učitan isti filter, osim kad je
        /// pozvana sa `uvijek` (dugme Prikaz). Dok je učitavanje u toku, dugmad su
        /// privremeno isključena.
        /// </summary>
        private async Task Osvjezi(bool uvijek = false)
        {
            if (!_spremnoZaOsvjezavanje || string.IsNullOrWhiteSpace(konekcija)) return;
            if (!uvijek && TrenutniFilter() == _ucitaniFilter) return; // ništa se nije promijenilo

            // Each button's Enabled state is remembered and restored in finally, so a button that
            // was disabled before stays disabled even if the load throws.
            var dugmad = new Control[] { btnFiskalizuj, btnStampa, btnEmail, btnPrikaz };
            if (_aktivnaUcitavanja++ == 0) _bilaUkljucena = dugmad.Select(d => d.Enabled).ToArray();
            foreach (var d in dugmad) d.Enabled = false;
            try
            {
                // The print modes list invoices that have a Jikr, except in proforma mode. The
                // plain lists and the awaiting-confirmation list show invoices without a Jikr.
                bool fiskalizovane = _modFiskal && !_profakture;
                if (_usluge)
                    await OtvoriFaktureUslugeZaDan(fiskalizovane);
                else
                    await OtvoriFaktureVp(fiskalizovane);
            }
            finally
            {
                if (--_aktivnaUcitavanja == 0)
                    for (int i = 0; i < dugmad.Length; i++) dugmad[i].Enabled = _bilaUkljucena[i];
            }
        }

        /// <summary>
        /// Print/e-mail mode for service invoices on exactly the given date, since the checkbox is
        /// left unchanged. With profakture, it lists Promena 224 invoices that have no Jikr.
        /// </summary>
        public async Task PrikazStampaFakturaUsluge(string datum, string konekcijaPar, bool profakture = false)
        {
            _modFiskal = true;
            _profakture = profakture;
            _usluge = true;
            Text = "Štampa / slanje na email liste faktura";
            btnFiskalizuj.Visible = false;
            btnStampa.Visible = true;

            if (String.IsNullOrEmpty(konekcijaPar))
            {
                konekcija = NorvovikKonekcija.GetConString();
            }
            else
            {
                konekcija = konekcijaPar;
            }

            datumTextBox.Text = datum;
            bool fiskalizovane = true;
            if (_profakture)
            {
                fiskalizovane = false;
            }
            await OtvoriFaktureUslugeZaDan(fiskalizovane);
            // The load runs before the form is shown, while _spremnoZaOsvjezavanje is still false.
            // The returned task completes only when the dialog closes.
            this.ShowDialog();
        }

        public async Task PrikazStampaFakturaVp(string datum, string konekcijaPar)
        {
            _modFiskal = true;
            _usluge = false;
            btnFiskalizuj.Visible = false;
            btnStampa.Visible = true;
            Text = "Štampa / slanje na email liste faktura";

            if (String.IsNullOrEmpty(konekcijaPar))
            {
                konekcija = NorvovikKonekcija.GetConString();
            }
            else
            {
                konekcija = konekcijaPar;
            }

            datumTextBox.Text = datum;
            await OtvoriFaktureVp(true);
            this.ShowDialog();
        }

        /// <summary>
        /// Plain list of service invoices without a Jikr, from the given date onward. btnFiskalizuj
        /// keeps the visibility set in the designer.
        /// </summary>
        public async Task PrikazFakturaUsluge(string datum, string konekcijaPar)
        {
            _modFiskal = false;
            _usluge = true;
            if (String.IsNullOrEmpty(konekcijaPar))
            {
                konekcija = NorvovikKonekcija.GetConString();
            }
            else
            {
                konekcija = konekcijaPar;
            }

            datumTextBox.Text = datum;
            // This raises CheckedChanged, but Osvjezi returns because the form has not been shown
            // yet.
            chkVeceOdDatuma.Checked = true;
            await OtvoriFaktureUslugeZaDan(false);
            this.ShowDialog();
        }

        public async Task PrikazFakturaVp(string datum, string konekcijaPar)
        {
            _modFiskal = false;
            _usluge = false;

            if (String.IsNullOrEmpty(konekcijaPar))
            {
                konekcija = NorvovikKonekcija.GetConString();
            }
            else
            {
                konekcija = konekcijaPar;
            }

            datumTextBox.Text = datum;
            chkVeceOdDatuma.Checked = true;
            await OtvoriFaktureVp(false);
            this.ShowDialog();
        }

        /// <summary>
        /// Lista računa koji čekaju potvrdu Poreske. prikazi=false samo učitava listu (bez ShowDialog-a).
        /// </summary>
        public async Task PrikazNepotvrdjenih(bool usluge, DateTime odDatuma, string konekcijaPar, bool prikazi = true)
        {
            _modFiskal = false;
            _usluge = usluge;
            _samoNepotvrdjeni = true;
            Text = "Računi koji čekaju potvrdu Poreske";
            konekcija = String.IsNullOrEmpty(konekcijaPar) ? NorvovikKonekcija.GetConString() : konekcijaPar;

            // Uses the same dd.MM.yyyy format that datumTextBox_Validating produces.
            datumTextBox.Text = odDatuma.ToString("dd.MM.yyyy");
            chkVeceOdDatuma.Checked = true;   // od datuma do danas

            if (usluge)
                await OtvoriFaktureUslugeZaDan(false);
            else
                await OtvoriFaktureVp(false);

            if (prikazi)
                this.ShowDialog();
        }

        /// <summary>
        /// With an empty date box it returns at once, leaving the grid, the list and _ucitaniFilter
        /// unchanged.
        /// </summary>
        private async Task OtvoriFaktureUslugeZaDan(bool fiskalizovane = false)
        {
            if (string.IsNullOrEmpty(datumTextBox.Text)) return;

            using (IDbConnection con = NorvovikKonekcija.GetOpenConnection(konekcija))
            {
                string fiskalizovano = "AND r.Jikr is NULL ";
                if (fiskalizovane)
                {
                    fiskalizovano = "AND NOT r.Jikr is NULL ";
                }

                // DateTime.Parse throws on text that is not a date. The Validating handler
                // normally rewrites the box to a valid date before Osvjezi runs.
                string datum = $"{System.DateTime.Parse(datumTextBox.Text).ToSqlParam((this.konekcija.ToUpper().Contains(".MDB")), false)}";
                string uslovDatuma = "AND r.datum = " + datum;
                string uslovPartnera = "";
                // The @partner value is always sent, but the query refers to it only when a
                // customer code was typed.
                if (partnerTextBox.Text.Length > 0)
                {
                    uslovPartnera = "AND r.partner = @partner ";
                }
                // Replaces the equality with ">=" and sets no upper bound, so any later-dated
                // invoice is included too.
                if (chkVeceOdDatuma.Checked) // fiskalizacija ide od zadanog datuma do danas
                {
                    uslovDatuma = $" AND r.datum >= {datum} ";
                }
                int promena = Konstante.PR_IZLAZNI_RACUN;
                if (_profakture)
                    promena = Konstante.PR_PROFAKTURA;

                string uslovPromene = $"r.Promena = {promena}";
                if (_samoNepotvrdjeni && !fiskalizovane)
                {
                    // računi koji čekaju potvrdu Poreske
                    uslovPromene = "r.Promena IN (229, 238, 239)";
                    fiskalizovano = fiskalizovano + UslovNepotvrdjen;
                }

                // Example: services mode without a Jikr, customer "17", checkbox ticked gives
                // "where r.Promena = 229 AND r.partner = @partner AND r.datum >= <date> AND r.Jikr
                // is NULL", ordered by date, then document.
                string upit = "select r.Broj, r.Dokument, r.Datum, r.Partner, r.Objekat, r.Ikof, r.Jikr, p.NazivFirme as NazivKupca, p.Pib, p.Mesto, p.KontaktOsoba, p.eMail as Email "
                    + "from RacunU0 as r "
                    + "left Join Partneri as p on r.Partner = p.Partner "
                    + $"where {uslovPromene} " + uslovPartnera + " " + uslovDatuma + " " + $"{fiskalizovano}"
                    + " order by r.Datum, r.Dokument";

                // Dapper maps the columns onto FakturaZaFiskalizaciju by name, which is why
                // NazivFirme and eMail are aliased.
                var rezultat = await con.QueryAsync<FakturaZaFiskalizaciju>(upit, new { partner = partnerTextBox.Text });
                _faktureZaFiskalizaciju = rezultat.ToList();


                // Rows whose customer has a Pib start ticked. A blank TaxPeriod is filled from the
                // invoice date, e.g. month 3 gives "03/" followed by the four-digit year.
                foreach (var item in _faktureZaFiskalizaciju)
                {
                    if (!string.IsNullOrWhiteSpace(item.Pib)) item.Fiskalizuj = true;
                    if (string.IsNullOrWhiteSpace(item.TaxPeriod)) item.TaxPeriod = $"{item.Datum.Month:00}/{item.Datum.Year:0000}";
                }
                // The grid is bound to the same objects the Get methods read, so ticks and edits
                // made in the grid show up in their results.
                flexFakture.SetDataBinding(_faktureZaFiskalizaciju, "");
                // Recorded only after the query succeeds. If it throws, the old snapshot remains,
                // and the next filter event or Prikaz click tries again.
                _ucitaniFilter = TrenutniFilter();
            }
        }

        /// <summary>
        /// Works like the service loader, with these differences: it uses Racun0 with Promena fixed
        /// at 225, has no empty-date guard and ignores _profakture. In awaiting-confirmation mode
        /// it only adds the Ikof condition.
        /// </summary>
        private async Task OtvoriFaktureVp(bool fiskalizovane = false)
        {
            using (IDbConnection con = NorvovikKonekcija.GetOpenConnection(konekcija))
            {
                string fiskalizovano = "AND r.Jikr is NULL ";
                if (fiskalizovane)
                {
                    fiskalizovano = "AND NOT r.Jikr is NULL ";
                }

                string datum = $"{System.DateTime.Parse(datumTextBox.Text).ToSqlParam((this.konekcija.ToUpper().Contains(".MDB")), false)}";
                string uslovDatuma = "AND r.datum = " + datum;
                string uslovPartnera = "";
                if (partnerTextBox.Text.Length > 0)
                {
                    uslovPartnera = "AND r.partner = @partner ";
                }
                if (chkVeceOdDatuma.Checked) // fiskalizacija ide od zadanog datuma do danas
                {
                    uslovDatuma = $" AND r.datum >= {datum} ";
                }
                if (_samoNepotvrdjeni && !fiskalizovane)
                {
                    fiskalizovano = fiskalizovano + UslovNepotvrdjen;
                }

                string upit = "select r.Broj, r.Dokument, r.Datum, r.Partner, r.Objekat, r.Ikof, r.Jikr, p.NazivFirme as NazivKupca, p.Pib, p.Mesto, p.KontaktOsoba, p.eMail as Email "
                    + "from Racun0 as r "
                    + "left Join Partneri as p on r.Partner = p.Partner "
                    + "where r.Promena = 225 " + uslovPartnera + " " + uslovDatuma + " " + $"{fiskalizovano}"
                    + " order by r.Datum, r.Dokument";

                var rezultat = await con.QueryAsync<FakturaZaFiskalizaciju>(upit, new { partner = partnerTextBox.Text });
                _faktureZaFiskalizaciju = rezultat.ToList();


                foreach (var item in _faktureZaFiskalizaciju)
                {
                    if (!string.IsNullOrWhiteSpace(item.Pib)) item.Fiskalizuj = true;
                    if (string.IsNullOrWhiteSpace(item.TaxPeriod)) item.TaxPeriod = $"{item.Datum.Month:00}/{item.Datum.Year:0000}";
                }
                flexFakture.SetDataBinding(_faktureZaFiskalizaciju, "");
                _ucitaniFilter = TrenutniFilter();
            }
        }

        /// <summary>
        /// btnPrikaz is also the form's AcceptButton, so Enter reloads too, even when the filter
        /// has not changed.
        /// </summary>
        private async void btnPrikaz_Click(object sender, EventArgs e)
        {
            await Osvjezi(uvijek: true);
        }

        private void btnFiskalizuj_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Relies on the MailAddress constructor throwing FormatException for malformed text. Only
        /// that exception is caught, so the caller checks for blank text first.
        /// </summary>
        public bool IsValidEmail(string emailaddress)
        {
            try
            {
                MailAddress m = new MailAddress(emailaddress);

                return true;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        private void flexFakture_AfterEdit(object sender, RowColEventArgs e)
        {
            C1FlexGrid grid = sender as C1FlexGrid;

            // Columns 6 and 8 are positions in the grid's ColumnInfo layout, so they must change
            // if the columns are reordered.
            if (e.Col == 6) // email
            {
                if (grid is not null)
                {
                    FakturaZaFiskalizaciju fakturaZaFiskalizaciju = (grid.Rows[e.Row].DataSource as FakturaZaFiskalizaciju);
                    if (fakturaZaFiskalizaciju is not null)
                    {
                        if (!string.IsNullOrWhiteSpace(fakturaZaFiskalizaciju.Email))
                        {
                            if (IsValidEmail(fakturaZaFiskalizaciju.Email))
                            {
                                // The value is written to Partneri right after each edit. Other
                                // rows in the list for the same customer show the old value until
                                // the next reload.
                                UpisEmailAdrese(fakturaZaFiskalizaciju.Partner, fakturaZaFiskalizaciju.Email);
                            }
                        }
                    }
                }
            }
            else if (e.Col == 8) // kontakt osoba
            {
                if (grid is not null)
                {
                    FakturaZaFiskalizaciju fakturaZaFiskalizaciju = (grid.Rows[e.Row].DataSource as FakturaZaFiskalizaciju);
                    if (fakturaZaFiskalizaciju is not null)
                    {
                        if (!string.IsNullOrWhiteSpace(fakturaZaFiskalizaciju.KontaktOsoba))
                        {
                            UpisKontakt(fakturaZaFiskalizaciju.Partner, fakturaZaFiskalizaciju.KontaktOsoba);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Opens its own connection per call and updates the Partneri row whose Partner matches.
        /// </summary>
        private void UpisEmailAdrese(string partner, string emailaddress)
        {
            using (IDbConnection con = NorvovikKonekcija.GetOpenConnection(konekcija))
            {
                try
                {
                    var rezultat = con.Execute("Update Partneri set eMail = @email where Partner = @partner", new { email = emailaddress, partner = partner });
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// Same pattern as UpisEmailAdrese, but for the KontaktOsoba column.
        /// </summary>
        private void UpisKontakt(string partner, string kontaktOsoba)
        {
            using (IDbConnection con = NorvovikKonekcija.GetOpenConnection(konekcija))
            {
                try
                {
                    var rezultat = con.Execute("Update Partneri set KontaktOsoba = @kontakt where Partner = @partner", new { kontakt = kontaktOsoba, partner = partner });
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// Text that does not parse is replaced with today's date instead of cancelling validation.
        /// Focus can therefore always leave the box, and the Validated handler then reloads with a
        /// valid date.
        /// </summary>
        private void datumTextBox_Validating(object sender, CancelEventArgs e)
        {
            TextBox tb = sender as TextBox;

            if (tb is not null)
            {
                if (DateTime.TryParse(tb.Text, out DateTime dt))
                {
                    tb.Text = dt.ToString("dd.MM.yyyy");
                }
                else
                {
                    tb.Text = System.DateTime.Today.ToString("dd.MM.yyyy");
                }
            }
        }

        private void flexFakture_Click(object sender, EventArgs e)
        {

        }
    }
}
