/*
 * Loads one day's invoices (or every invoice from that day on), optionally for a single customer,
 * into a grid where rows can be ticked and customer email and contact edited. Each public entry
 * point sets the mode fields and connection string, loads the list, and only then opens the form
 * modally. The fields _modFiskal, _usluge and _profakture decide which table, Promena code and
 * Jikr filter every later reload through the Prikaz button uses. Email and contact edits go
 * straight to the Partneri table, and the Get methods expose the ticked rows once ShowDialog
 * returns.
 */
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Net.Mail;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Dapper;
using Norvovik.Fiskal;
using Norvovik.Util;
using Norvovik.Util.SqlExt;
using System;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace Norvovik.View
{
    public partial class FormFiskalizacijaLista : Form
    {
        public FormFiskalizacijaLista()
        {
            InitializeComponent();

        }

        /// <summary>
        /// Set by every entry point, falling back to NorvovikKonekcija.GetConString() when the
        /// parameter is null or empty; it is also checked for ".MDB" to choose how date literals
        /// are built.
        /// </summary>
        private string konekcija;
        /// <summary>
        /// True only in the two print/email modes, where reloads list invoices that already have a
        /// Jikr.
        /// </summary>
        private bool _modFiskal = false;
        private bool _profakture = false;
        /// <summary>
        /// Replaced wholesale on each load, so ticks and edits made before a reload are discarded.
        /// </summary>
        private List<FakturaZaFiskalizaciju> _faktureZaFiskalizaciju = new List<FakturaZaFiskalizaciju>();
        public List<FakturaZaFiskalizaciju> GetFaktureZaFiskalizaciju()
        {
            // Because loading ticks every row with a nonblank Pib, this returns all such rows
            // unless the user unticked some.
            return _faktureZaFiskalizaciju.Where(x => !string.IsNullOrWhiteSpace(x.Pib)).Where(x => x.Fiskalizuj).ToList();
        }

        public List<FakturaZaFiskalizaciju> GetFaktureZaStampu()
        {
            // Unlike the fiscalization list, this keeps ticked rows even when Pib is blank.
            return _faktureZaFiskalizaciju.Where(x => x.Fiskalizuj).ToList();
        }

        public List<FakturaZaFiskalizaciju> GetFaktureZaEmail()
        {
            // Only checks that Email is not blank; its format is not validated here.
            return _faktureZaFiskalizaciju.Where(x => x.Fiskalizuj).Where(x => !string.IsNullOrWhiteSpace(x.Email)).ToList();
        }
        private bool _usluge = true;
        /// <summary>
        /// With profakture true, the Promena code changes from 229 to 224 and the list shows rows
        /// whose Jikr is still null instead of fiscalized ones.
        /// </summary>
        public async Task PrikazStampaFakturaUsluge(string datum,string konekcijaPar, bool profakture = false)
        {
            _modFiskal = true;
            _profakture = profakture;
            _usluge = true;
            Text = "Štampa / slanje na email liste faktura";
            btnFiskalizuj.Visible = false;
            btnStampa.Visible = true;
            btnEmail.Visible = true;

            if (string.IsNullOrEmpty(konekcijaPar))
            {
                konekcija = NorvovikKonekcija.GetConString();

            }
            else
            {
                konekcija = konekcijaPar;
            }

            datumTextBox.Text = datum;
            bool samoFiskalizovane = true;
            if (_profakture) 
            {
                samoFiskalizovane = false;
            }
            // Awaited before ShowDialog so the grid is filled before the modal loop starts;
            // ShowDialog blocks until the form closes.
            await  OtvoriFaktureUslugeZaDan(samoFiskalizovane);
            ShowDialog();
        }

        /// <summary>
        /// Always lists already fiscalized invoices from Racun0 with Promena 225; _profakture is
        /// not touched.
        /// </summary>
        public async  Task PrikazStampaFakturaVp(string datum,string konekcijaPar)
        {
            _modFiskal = true;
            _usluge = false;
            btnFiskalizuj.Visible = false;
            btnStampa.Visible = true;
            btnEmail.Visible = true;
            Text = "Štampa / slanje na email liste faktura";
            if (string.IsNullOrEmpty(konekcijaPar))
            {
                konekcija = NorvovikKonekcija.GetConString();
            }
            else
            {
                konekcija = konekcijaPar;
            }

            datumTextBox.Text = datum;
            await OtvoriFaktureVp(true);
            ShowDialog();
        }

        /// <summary>
        /// _profakture is not assigned here, so on a reused instance it keeps the value an earlier
        /// PrikazStampaFakturaUsluge call left, which changes the Promena code.
        /// </summary>
        public async Task PrikazFakturaUsluge(string datum, string konekcijaPar)
        {
            _modFiskal = false;
            _usluge = true;
            if (string.IsNullOrEmpty(konekcijaPar))
            {
                konekcija = NorvovikKonekcija.GetConString();
            } else
            {
                konekcija = konekcijaPar;
            }
            datumTextBox.Text = datum;
            await OtvoriFaktureUslugeZaDan();
            ShowDialog();
        }

        public async Task PrikazFakturaVp(string datum,string konekcijaPar)
        {
            _modFiskal = false;
            _usluge = false;
            if (string.IsNullOrEmpty(konekcijaPar))
            {
                konekcija = NorvovikKonekcija.GetConString();
            }
            else
            {
                konekcija = konekcijaPar;
            }
            datumTextBox.Text = datum;
            await OtvoriFaktureVp();
            ShowDialog();
        }

        /// <summary>
        /// An empty date box skips loading and leaves the grid as it was; fiskalizovane selects
        /// rows with a Jikr, otherwise only rows whose Jikr is null.
        /// </summary>
        private async Task OtvoriFaktureUslugeZaDan(bool fiskalizovane = false)
        {
            if (string.IsNullOrEmpty(datumTextBox.Text)) return;
            using IDbConnection con = NorvovikKonekcija.GetOpenConnection(konekcija);

            var uslova = "AND r.Jikr is NULL ";
            if (fiskalizovane)
            {
                uslova = "AND NOT r.Jikr is NULL ";

            }

            // DateTime.Parse uses the current culture and throws on text it cannot read; the flag
            // tells ToSqlParam whether the connection string names an .MDB file, matched
            // case-insensitively through ToUpper.
            var datumTextParam = DateTime.Parse(datumTextBox.Text).ToSqlParam(konekcija.ToUpper().Contains(".MDB"));
            var datumP = $"AND r.datum = {datumTextParam}";


            string partnerP = "";
            if (partnerTextBox.Text.Length > 0)
            {
                partnerP = "AND r.partner = @partner ";
            }

            // The checkbox turns the exact-day match into a lower bound, so later invoices are
            // included too.
            if (chkVeceOdDatuma.Checked)
            {
                datumP = $" AND r.datum >= {datumTextParam} ";
            }

            var promena = 229;
            if (_profakture)
            {
                promena = 224;
            }

            // Each fragment starts with AND or is empty, so the placeholders join into a valid
            // WHERE clause in the order Promena, partner, date, Jikr.
            var sql = string.Format("select r.Broj, r.Dokument, r.Datum, r.Partner, r.Objekat, r.Ikof, r.Jikr, p.NazivFirme as NazivKupca, p.Pib, p.Mesto, p.KontaktOsoba, p.eMail as Email " +
                                    "from RacunU0 as r " +
                                    "left Join Partneri as p on r.Partner = p.Partner " +
                                    "where r.Promena = {0} {1} {2} {3} order by r.Datum, r.Dokument",
                                    promena,partnerP, datumP, uslova);

            var faktureZaFiskalizaciju =
                await con.QueryAsync<FakturaZaFiskalizaciju>(sql, new { partner = partnerTextBox.Text });

            _faktureZaFiskalizaciju = faktureZaFiskalizaciju.ToList();

            // Rows whose customer has a Pib start ticked; rows without one start unticked.
            foreach (var faktura in _faktureZaFiskalizaciju)
            {
                if (!string.IsNullOrWhiteSpace(faktura.Pib))
                {
                    faktura.Fiskalizuj = true;
                }

                if (string.IsNullOrWhiteSpace(faktura.TaxPeriod))
                {
                    // The fallback is built from Datum with a two-digit month and four-digit year,
                    // so month 7 gives "07/" followed by the year.
                    faktura.TaxPeriod = $"{faktura.Datum.Month:00}/{faktura.Datum.Year:0000}";
                }

            }

            // Rebinding after every load makes the grid show the newly built list object.
            flexFakture.SetDataBinding(_faktureZaFiskalizaciju, "", true);


        }





        /// <summary>
        /// Mirrors OtvoriFaktureUslugeZaDan but reads Racun0 with Promena 225 and has no empty-date
        /// guard, so an empty date box makes DateTime.Parse throw.
        /// </summary>
        private async Task OtvoriFaktureVp(bool fiskalizovane = false)
        {
            using IDbConnection con = NorvovikKonekcija.GetOpenConnection(konekcija);

            var uslova = "AND r.Jikr is NULL ";
            if (fiskalizovane)
            {
                uslova = "AND NOT r.Jikr is NULL ";

            }

            var datumTextParam = DateTime.Parse(datumTextBox.Text).ToSqlParam(konekcija.ToUpper().Contains(".MDB"));
            var datumP = $"AND r.datum = {datumTextParam}";


            string partnerP = "";
            if (partnerTextBox.Text.Length > 0)
            {
                partnerP = "AND r.partner = @partner ";
            }

            if (chkVeceOdDatuma.Checked)
            {
                datumP = $" AND r.datum >= {datumTextParam} ";
            }

            // Built by concatenation rather than string.Format, with the same fragment order as
            // the services query.
            var sql = "select r.Broj, r.Dokument, r.Datum, r.Partner, r.Objekat, r.Ikof, r.Jikr, p.NazivFirme as NazivKupca, p.Pib, p.Mesto, p.KontaktOsoba, p.eMail as Email " +
                      "from Racun0 as r " +
                      "left Join Partneri as p on r.Partner = p.Partner " +
                      "where r.Promena = 225 " +  partnerP + " " + datumP + " " + uslova + " order by r.Datum, r.Dokument";

          

            var faktureZaFiskalizaciju =
                await con.QueryAsync<FakturaZaFiskalizaciju>(sql, new { partner = partnerTextBox.Text });

            _faktureZaFiskalizaciju = faktureZaFiskalizaciju.ToList();

            foreach (var faktura in _faktureZaFiskalizaciju)
            {
                if (!string.IsNullOrWhiteSpace(faktura.Pib))
                {
                    faktura.Fiskalizuj = true;
                }
                
                if (string.IsNullOrWhiteSpace(faktura.TaxPeriod))
                {
                    faktura.TaxPeriod = $"{faktura.Datum.Month:00}/{faktura.Datum.Year:0000}";
                }
                
            }

            flexFakture.SetDataBinding(_faktureZaFiskalizaciju, "", true);


        }



        /// <summary>
        /// Refreshing reuses _modFiskal and _profakture, so the print modes keep showing fiscalized
        /// invoices (pro-forma print keeps unfiscalized ones) and the plain list modes keep showing
        /// unfiscalized ones.
        /// </summary>
        private async void btnPrikaz_Click(object sender, EventArgs e)
        {
            if (_usluge)
            {
                await OtvoriFaktureUslugeZaDan(_modFiskal && !_profakture);
            } else
            {
                await OtvoriFaktureVp(_modFiskal);
            }
        }

        private void btnFiskalizuj_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Returns true whenever the MailAddress constructor accepts the text; only FormatException
        /// is caught, so null or empty input throws instead of returning false.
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
            C1FlexGrid flex = sender as C1FlexGrid;
            // Columns 6 and 8 are grid positions fixed by the ColumnInfo resource, so reordering
            // columns there changes which edit triggers which save. An invalid or blank value is
            // not saved, but it stays in the bound row.
            if (e.Col == 6)
            {

                if (flex != null)
                {
                    // The bound object already holds the edited value when AfterEdit fires, so its
                    // Email is what gets saved.
                    var fza = flex.Rows[e.Row].DataSource as FakturaZaFiskalizaciju;
                    if (fza != null && !string.IsNullOrWhiteSpace(fza.Email) && IsValidEmail(fza.Email))
                    {
                        UpisEmailAdrese(fza.Partner, fza.Email);
                        return;
                    }
                }
            } else if (e.Col == 8)
            {
                if (flex != null)
                {
                    var fza = flex.Rows[e.Row].DataSource as FakturaZaFiskalizaciju;
                    if (fza != null && !string.IsNullOrWhiteSpace(fza.KontaktOsoba))
                    {
                        UpisKontakt(fza.Partner, fza.KontaktOsoba);
                        return;
                    }
                }
            }

        }

        /// <summary>
        /// Opens its own connection per edit; a connection failure propagates, while any exception
        /// from the UPDATE is swallowed, so a failed save leaves no trace.
        /// </summary>
        private void UpisEmailAdrese(string partner, string emailaddress)
        {

            using IDbConnection con = NorvovikKonekcija.GetOpenConnection(konekcija);
            try
            {

                // Updates the partner record in the database, while other grid rows for the same
                // partner keep the old email until the next reload.
                con.Execute("Update Partneri set eMail = @email where Partner = @partner",new { email = emailaddress, partner});
            }
            catch
            {

            }
        }

        private void UpisKontakt(string partner, string kontaktOsoba)
        {

            using IDbConnection con = NorvovikKonekcija.GetOpenConnection(konekcija);
            try
            {

                // Same pattern as the email save, with UPDATE errors swallowed and connection
                // errors propagating.
                con.Execute("Update Partneri set KontaktOsoba = @kontakt where Partner = @partner", new { kontakt= kontaktOsoba, partner });
            }
            catch
            {

            }
        }

        /// <summary>
        /// Never sets e.Cancel, so focus always moves on; unreadable text is replaced with today's
        /// date, and the dd.MM.yyyy form is what the loaders later pass to DateTime.Parse.
        /// </summary>
        private void datumTextBox_Validating(object sender, CancelEventArgs e)
        {
            var txtBox = sender as TextBox;
            if (txtBox != null)
            {
                if (DateTime.TryParse(txtBox.Text, out DateTime dt))
                {
                    txtBox.Text = dt.ToString("dd.MM.yyyy");
                }
                else
                {
                    txtBox.Text = DateTime.Today.ToString("dd.MM.yyyy");
                }
            }
        }

        private void flexFakture_Click(object sender, EventArgs e)
        {

        }
    }
}
