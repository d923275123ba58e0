/*
 * Selects sales invoices of one of four kinds into a grid, then prints them, exports them to a
 * PDF, or mails that PDF to the customer. The field _tipForme is set by the radio buttons or by
 * OtvoriBroj, and it chooses the view that every query reads: the grid list, the report source and
 * the partner lookup. Selektuj fills the Dokumenti table behind the grid. Moving to a row copies
 * its customer, site, date and email into the text boxes, and those boxes in turn rename the PDF
 * and look up the partner's email. PripremiBrojeve turns the selected rows into a comma list of
 * invoice numbers, which both the print path and the PDF path use. A file watcher on the program
 * folder reads *.ccc files holding one "number;type" request per line, and runs the select, PDF
 * and email sequence for each line in turn.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using Microsoft.Extensions.DependencyInjection;

using Norvovik.Util;
using Norvovik.Util.Forme;
using Norvovik.Util.mail;

namespace Norvovik.Izvestaji.Forme
{
    public partial class FormFakture : Form
    {
        /// <summary>
        /// Holds the last raw query result; its rows are copied into the Dokumenti table, which is
        /// what the grid actually shows.
        /// </summary>
        private DataTable dt;
        /// <summary>
        /// Starts as the default connection string and is replaced by the caller's string in
        /// Prikaz.
        /// </summary>
        private string konekcija;
        /// <summary>
        /// Current invoice kind; it picks the SQL view in Selektuj, Stampa, SnimiUPdf and
        /// OtvoriPartnereAsync.
        /// </summary>
        private TipFakture _tipForme;
        private bool _potpisSertifikatom;

        /// <summary>
        /// Invoice numbers of the selected rows, rebuilt on every PripremiBrojeve call.
        /// </summary>
        private List<Int32> lista;

        /// <summary>
        /// Copied into the signing checkbox only when Prikaz runs, so setting it while the form is
        /// already open does not change the checkbox.
        /// </summary>
        public bool PotpisSertifikatom
        {
            get { return _potpisSertifikatom; }
            set { _potpisSertifikatom = value; }
        }
        /// <summary>
        /// True while the mail form is in use, so a second request, for example one from the file
        /// watcher, does not open another mail form.
        /// </summary>
        private bool _posaljiOtvoren;

        /// <summary>
        /// Full path of the PDF. It is kept in step with txtPdf in both directions, because
        /// txtPdf_TextChanged copies the box text back into this field.
        /// </summary>
        private string _imePDFa;

        /// <summary>
        /// Relative path of the report definition file, used by both printing and PDF export.
        /// </summary>
        private string _reportFajl = @"Formulari\Izvestaji.flxr";

        public FormFakture()
        {
            InitializeComponent();
            konekcija = NorvovikKonekcija.GetConString();
            // Watches the folder that holds the executable; the designer limits the watcher to
            // *.ccc files.
            fileSystemWatcher1.Path = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
            // The configuration must be loaded before PopuniListu reads the four report names from
            // it.
            NorvovikConfiguration.initConfiguration();

            PopuniListu();
        }

        /// <summary>
        /// The item order matters: 0 wholesale, 1 retail, 2 service, 3 credit note. Each radio
        /// handler selects its report by these indices, and index 0 matches the wholesale radio
        /// that the designer checks by default.
        /// </summary>
        private void PopuniListu()
        {
            List<string> lstIzvestaji = new List<string>();
            lstIzvestaji.Add(NorvovikConfiguration.ReportFakturaVp);
            lstIzvestaji.Add(NorvovikConfiguration.ReportFakturaMp);
            lstIzvestaji.Add(NorvovikConfiguration.ReportFakturaUsluge);
            lstIzvestaji.Add(NorvovikConfiguration.ReportFakturaKnjizna);
            cboIzvestaji.Items.AddRange(lstIzvestaji.ToArray());
            cboIzvestaji.SelectedIndex = 0;
        }
 
        /// <summary>
        /// Entry point for opening one document: it sets the connection, shows the signing choice,
        /// runs the whole select, PDF and mail sequence, and then keeps the form open modally.
        /// </summary>
        public void Prikaz(string _konekcijaPar, string broj, TipFakture tip)
        {
            konekcija = _konekcijaPar;
            chkPotpisSert.Checked = _potpisSertifikatom;

            OtvoriBroj(broj, tip);
            // OtvoriBroj calls Show, and ShowDialog cannot be called on a form that is already
            // visible, so the form is hidden first.
            if (Visible)
            {
                this.Hide();
            }
            ShowDialog();
        }

        /// <summary>
        /// Lets OtvoriBroj repost itself to the UI thread when it is called from another thread.
        /// </summary>
        private delegate void OtvoriBrojEventHandler(string broj, TipFakture tip);

        /// <summary>
        /// When called off the UI thread, this method queues itself with BeginInvoke and returns at
        /// once, so the caller cannot rely on the work being done.
        /// </summary>
        private void OtvoriBroj(string broj, TipFakture tip)
        {
            if (this.InvokeRequired)
            {
                OtvoriBrojEventHandler del = new OtvoriBrojEventHandler(OtvoriBroj);
                this.BeginInvoke(del, new object[] { broj, tip });
                return;
            }
            txtDokument.Text = broj;
            // Checking a radio also sets _tipForme and the report index through its handler. The
            // explicit assignment covers a radio that is already checked, since no CheckedChanged
            // event fires in that case.
            switch (tip)
            {
                case TipFakture.Vp:
                    chkRacuniVP.Checked = true;
                    _tipForme = TipFakture.Vp;
                    break;
                case TipFakture.Mp:
                    chkRacuniMP.Checked = true;
                    _tipForme = TipFakture.Mp;
                    break;
                case TipFakture.Usluge:
                    chkRacuniUsluge.Checked = true;
                    _tipForme = TipFakture.Usluge;
                    break;
                case TipFakture.Knjizna:
                    chkKnjizna.Checked = true;
                    _tipForme = TipFakture.Knjizna;
                    break;
            }
 
            // The form is shown and DoEvents is pumped so that it paints with the wait cursor
            // before the blocking query runs.
            Show();
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            Application.DoEvents();
            Selektuj();

            if (dokumentiBindingSource.Count > 0)
            {
                // Loads only the partners whose code ends with the customer text, on this thread.
                // KontrolaKupca then takes the email from that small table.
                OtvoriPartnereAsync(txtKupac.Text);
                KontrolaKupca(txtKupac.Text);

                ValidirajEmail();

                // The name is built from the customer and the raw document number, e.g. customer
                // "1234" and number "55" give the base name Faktura_1234_55.
                _imePDFa = Report.GetPDFFileName(string.Format("Faktura_{0}_{1}", txtKupac.Text, txtDokument.Text));

                // Removing an old file means the existence check after SnimiUPdf reflects only
                // this export.
                if (System.IO.File.Exists(_imePDFa))
                {
                    System.IO.File.Delete(_imePDFa);
                }
                // Setting the text raises txtPdf_TextChanged, which copies the path back into
                // _imePDFa and sets the box colour.
                txtPdf.Text = _imePDFa;

                SnimiUPdf();
                this.Cursor = System.Windows.Forms.Cursors.Default;

                // Mails automatically only when an address is known and the PDF was written;
                // otherwise the cursor is put in the email box for the user.
                if (txtEmail.Text.Length > 0 && System.IO.File.Exists(_imePDFa))
                {
                    PosaljiNaEmail();
                }
                else
                {
                    txtEmail.Focus();
                }
            }
            else
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        private void brnStampa_Click(object sender, EventArgs e)
        {
            Stampa();
        }

        /// <summary>
        /// Priprema string sa serijskim brojevimane za izabrane redove iz grida
        /// </summary>
        private string PripremiBrojeve(bool bproveriKupceMesane)
        {
            // When no row is selected, the current row is selected, so Print or PDF with a single
            // visible invoice still works. An empty list gives "".
            if (grdFakture.SelectedRows.Count == 0)
            {
                if (dokumentiBindingSource.Count == 0)
                    return "";
                grdFakture.SelectedRows.Add(dokumentiBindingSource.Position);
            }

            lista = new List<int>(grdFakture.SelectedRows.Count);
            bool razliciti = false;
            string kupacReda = "";
            string prviKupac = "";
            // Customers are compared by the first four characters of Partner, with prviKupac holding the
            // first row's prefix. "1234A" and "1234B" count as one customer, while "1234A" and
            // "5678A" count as different.
            foreach (int ix in grdFakture.SelectedRows)
            {
                kupacReda = Convert.ToString(grdFakture[ix, "Partner"]).Substring(0, 4);
                if (prviKupac.Equals("")) prviKupac = kupacReda;
                if (kupacReda.Equals(prviKupac) == false)
                    razliciti = true;
                lista.Add(Convert.ToInt32(grdFakture[ix, "Broj"]));
            }
            string result = "";
            // With the check on, mixed customers give "", and SnimiUPdf takes that as a refusal.
            if (bproveriKupceMesane && razliciti)
                return result;

            // Joins the numbers, e.g. 101, 102 and 105 become "101, 102, 105".
            for (int ix = 0; ix < lista.Count; ix++)
            {
                result += lista[ix];
                if (ix != lista.Count - 1)
                    result += ", ";
            }
            return result;
        }

        /// <summary>
        /// Prints every selected invoice, even across customers. Wholesale is the default view, and
        /// credit notes share the service view.
        /// </summary>
        private void Stampa()
        {
            string brojevi = PripremiBrojeve(false);

            IzvestajiFlex izvestaji = new IzvestajiFlex();
            izvestaji.ConString = NorvovikKonekcija.GetOLEDbConString(konekcija);
            string imeReporta = cboIzvestaji.Text;
           
            // The number list is used twice: in the record source query and as the report filter
            // passed to Prikaz.
            string sql = string.Format("SELECT * FROM RacuniSviVP21 Where Broj IN ({0}) ORDER BY Broj, RedBroj", brojevi);
            if (_tipForme == TipFakture.Mp)
            {
                sql = string.Format("SELECT * FROM RacuniMpSviCT Where Broj IN ({0}) ORDER BY Broj, RedBroj", brojevi);
            }
            else if (_tipForme == TipFakture.Usluge || _tipForme == TipFakture.Knjizna)
            {
                sql = string.Format("SELECT * FROM RacuniSviUsluge21 Where Broj IN ({0}) ORDER BY Broj, RedBroj", brojevi);
            }
            izvestaji.RecordSource = sql;
            izvestaji.Prikaz(imeReporta, _reportFajl, string.Format("Broj IN ({0})", brojevi));
        }

        /// <summary>
        /// btnPdf calls this on a worker thread, so it reposts itself to the UI thread and the
        /// worker ends at once. From btnEmail it runs in place, which is why the file check that
        /// follows there sees the finished export.
        /// </summary>
        private void SnimiUPdf()
        {
            if (this.InvokeRequired)
            {
                PrazanEventHandler del = new PrazanEventHandler(SnimiUPdf);
                this.BeginInvoke(del);
                return;
            }

            btnPdf.Enabled = false;

            string brojevi = PripremiBrojeve(true);

            // An empty list means the rows mix customers, or that there are no rows at all.
            if (string.IsNullOrEmpty(brojevi))
                {
                    lblStatus.Text = "Nije dozvoljen izvoz u PDF za različite kupce";
                    lblStatus.ForeColor = Color.Red;
                    return;
                }
            lblStatus.Text = "Priprema PDF-a";
            // Resets the status colour to the normal label colour after an earlier red error.
            lblStatus.ForeColor = lbleMail.ForeColor;

            IzvestajiFlex izvestaji = new IzvestajiFlex();
            // The signature choice is taken from the checkbox at export time, not from the
            // PotpisSertifikatom property.
            izvestaji.PotpisSertifikatom = chkPotpisSert.Checked;
            izvestaji.ConString = NorvovikKonekcija.GetOLEDbConString(konekcija);

            string imeReporta = cboIzvestaji.Text;

            string sql = string.Format("SELECT * FROM RacuniSviVP21 Where Broj IN ({0}) ORDER BY Broj, RedBroj", brojevi);
            if (_tipForme == TipFakture.Mp)
            {
                sql = string.Format("SELECT * FROM RacuniMpSviCT Where Broj IN ({0}) ORDER BY Broj, RedBroj", brojevi);
            }
            else if (_tipForme == TipFakture.Usluge || _tipForme == TipFakture.Knjizna)
            {
                sql = string.Format("SELECT * FROM RacuniSviUsluge21 Where Broj IN ({0}) ORDER BY Broj, RedBroj", brojevi);
            }
            izvestaji.RecordSource = sql;

            try
            {
                // Errors on delete are swallowed and the export still runs.
                if (System.IO.File.Exists(_imePDFa))
                {
                    System.IO.File.Delete(_imePDFa);
                }
            }
            catch (Exception)
            {
            }
            // The last argument opens the PDF after saving when "otvori PDF" is ticked.
            izvestaji.SnimiUPdf(imeReporta, _reportFajl, string.Format("Broj IN ({0})", brojevi), _imePDFa, chkPDFOtvori.Checked);
            // Success is judged only by whether the file exists afterwards.
            if (System.IO.File.Exists(_imePDFa))
            {
                btnOtvoriPdf.Enabled = true;
                txtPdf.BackColor = Color.LightGreen;
                lblStatus.Text = "PDF fajl pripremljen";
                lblStatus.ForeColor = lbleMail.ForeColor;
            }
            else
            {
                btnOtvoriPdf.Enabled = false;
                txtPdf.BackColor = txtDokument.BackColor;
                lblStatus.Text = "Nije kreiran PDF fajl!!!";
                lblStatus.ForeColor = Color.Red;
            }
            btnPdf.Enabled = true;
            grdFakture.Cursor = Cursors.Default;
            this.Cursor = Cursors.Default;

        }

        private void brnSelekt_Click(object sender, EventArgs e)
        {
            Selektuj();
        }

        /// <summary>
        /// Builds a WHERE clause. A document number overrides every other filter; otherwise the
        /// date is the base filter, with customer and site added to it.
        /// </summary>
        private void Selektuj()
        {
            try
            {
                // Apostrophes are doubled for the SQL literal, e.g. O'Neil becomes O''Neil.
                string kriterijum = string.Format("r.Dokument = '{0}'", txtDokument.Text.Replace("'", "''"));
                if (txtDokument.Text.Length == 0)
                {
                    // With "od" ticked the list includes every date from the chosen day on;
                    // without it, only that exact day.
                    if (chkOd.Checked)
                    {   //od datuma
                        // Access needs #...# date literals, while other databases get a quoted
                        // yyyy-MM-dd string.
                        if (NorvovikKonekcija.ConTip == TipKonekcije.Access)
                        {
                            kriterijum = string.Format("r.Datum >= #{0:yyyy-MM-dd}#", dtDatum.Value.Date);
                        }
                        else
                        {
                            kriterijum = string.Format("r.Datum >= '{0:yyyy-MM-dd}'", dtDatum.Value.Date);
                        }
                    }
                    else
                    {   //konkretan datum
                        if (NorvovikKonekcija.ConTip == TipKonekcije.Access)
                        {
                            kriterijum = string.Format("r.Datum = #{0:yyyy-MM-dd}#", dtDatum.Value.Date);
                        }
                        else
                        {
                            kriterijum = string.Format("r.Datum = '{0:yyyy-MM-dd}'", dtDatum.Value.Date);
                        }
                    }
                    if (txtKupac.Text.Length > 0)
                    {
                        // The customer filter is a prefix match, e.g. "12" gives Partner Like
                        // '12%'.
                        kriterijum += string.Format(" AND r.Partner Like '{0}%' ", txtKupac.Text.Replace("'", "''"));
                    }
                    if (txtObjekat.Text.Length > 0)
                    {
                        kriterijum += string.Format(" AND r.Objekat = '{0}' ", txtObjekat.Text.Replace("'", "''"));
                    }
                }

                // The inner join with Partneri drops invoices whose partner has no Partneri row.
                // Each invoice total is net plus tax, e.g. 100 - 10 + 18 = 108.
                string sql = string.Format("SELECT r.Dokument, r.Objekat, r.Partner, r.NazivFirme, r.Putnik, r.Datum, SUM(r.Iznos - r.RabatIz + r.IznosPoreza) AS IznosRacuna, r.Broj, p.eMail FROM RacuniSviVP as r inner join Partneri as p on r.Partner = p.Partner Where {0} GROUP BY r.Dokument, r.Partner, r.NazivFirme, r.Objekat, r.Putnik, r.Datum, r.Broj, p.eMail"
                    , kriterijum);
                #region izbor
                if (_tipForme == TipFakture.Mp)
                {
                    // The retail total leaves out the tax term, so the same lines would sum to 90.
                    sql = string.Format("SELECT r.Dokument, r.Objekat, r.Partner, r.NazivFirme, '' as Putnik, r.Datum, SUM(r.Iznos - r.RabatIz) AS IznosRacuna, r.Broj, p.eMail FROM RacuniMpSviCT as r inner join Partneri as p on r.Partner = p.Partner Where {0} GROUP BY r.Dokument, r.Partner, r.NazivFirme, r.Objekat, r.Datum, r.Broj, p.eMail"
                    , kriterijum);
                }
                else if (_tipForme == TipFakture.Usluge)
                {
                    // Service invoices and credit notes read the same view and are told apart only
                    // by their Promena values.
                    sql = string.Format("SELECT r.Dokument, r.Objekat, r.Partner, r.NazivFirme, '' as Putnik, r.Datum, SUM(r.Iznos - r.RabatIz + r.IznosPoreza) AS IznosRacuna, r.Broj, p.eMail FROM RacuniSviUsluge2 as r inner join Partneri as p on r.Partner = p.Partner Where Promena = 229 AND {0} GROUP BY r.Dokument, r.Partner, r.NazivFirme, r.Objekat, r.Datum, r.Broj, p.eMail"
                    , kriterijum);
                }
                else if (_tipForme == TipFakture.Knjizna)
                {
                    sql = string.Format("SELECT r.Dokument, r.Objekat, r.Partner, r.NazivFirme, '' as Putnik, r.Datum, SUM(r.Iznos - r.RabatIz + r.IznosPoreza) AS IznosRacuna, r.Broj, p.eMail FROM RacuniSviUsluge2 as r inner join Partneri as p on r.Partner = p.Partner Where r.Promena IN (237, 239) AND {0} GROUP BY r.Dokument, r.Partner, r.NazivFirme, r.Objekat, r.Datum, r.Broj, p.eMail"
                    , kriterijum);
                }
                #endregion izbor
                dt = NorvovikKonekcija.GetDataTable(sql, konekcija);
                try
                {
                    // Loading into the bound table moves the binding position, and PositionChanged
                    // then refills the text boxes from the current row.
                    dataSetDokumenti.Dokumenti.Clear();
                    dataSetDokumenti.Dokumenti.Load(dt.CreateDataReader(), LoadOption.OverwriteChanges);

                    if (dokumentiBindingSource.Count > 0)
                    {
                        // The first row's values are written back into the filters. Setting
                        // txtKupac starts the email lookup and the PDF rename.
                        txtKupac.Text = dataSetDokumenti.Dokumenti[0].Partner.Substring(0, 4);
                        txtObjekat.Text = dataSetDokumenti.Dokumenti[0].Objekat;
                        dtDatum.Value = dataSetDokumenti.Dokumenti[0].Datum;
                        btnEmail.Enabled = txtEmail.Text.Length > 0;
                        btnPdf.Enabled = true;
                        btnStampa.Enabled = true;
                    }
                    else
                    {
                        btnEmail.Enabled = false;
                        btnPdf.Enabled = false;
                        btnStampa.Enabled = false;
                    }
                }
                catch (Exception exc)
                {
                    MsgBox.Greska("Greška kod selektovanja računa", exc);
                }
            }
            catch (Exception exc)
            {
                MsgBox.Greska("Greška kod selektovanja računa", exc);
            }
        }

        /// <summary>
        /// A worker thread is used so the click returns at once; SnimiUPdf moves the real work back
        /// to the UI thread.
        /// </summary>
        private void btnPdf_Click(object sender, EventArgs e)
        {
            Thread t = new Thread(SnimiUPdf);
            t.Start();
        }

        private void btnEmail_Click(object sender, EventArgs e)
        {
            // LightGreen marks a PDF that already exists at the current path, so the export is
            // redone only when that file is absent.
            if (txtPdf.BackColor != Color.LightGreen)
            {
                SnimiUPdf();
            }
            if (System.IO.File.Exists(_imePDFa))
            {
                PosaljiNaEmail();
            }
        }
        /// <summary>
        /// The subject uses the document number when there is one, e.g. "Račun br. 55"; otherwise
        /// it uses the filter date.
        /// </summary>
        private void PosaljiNaEmail()
        {
            if (_posaljiOtvoren)
            {
                return;
            }
            Email mail = new Email();
            mail.Body = "U prilogu se nalaze računi u PDF formatu";
            if (txtDokument.Text.Length == 0)
            {
                mail.Subject = string.Format("Račun za {0:dd.MM.yyyy}", dtDatum.Value.Date);
            }
            else
            {
                mail.Subject = string.Format("Račun br. {0}", txtDokument.Text);
            }

            mail.To = txtEmail.Text;

            mail.Attachment = _imePDFa;
            try
            {
                EmailSettings settings = new EmailSettings();
                settings.LoadSettings();
                if (settings.Aws)
                    mail.Sender = Servisi.ServiceProvider.GetRequiredService<IAwsEmailSender>();
                else if (settings.SendGrid)
                    mail.Sender = Servisi.ServiceProvider.GetRequiredService<ISendGridEmailSender>();
                FormMail frmMail = new FormMail();
                // The flag is set only for the duration of the Slanje call.
                _posaljiOtvoren = true;
                frmMail.Slanje(mail);
                _posaljiOtvoren = false;
            }
            catch (Exception exc)
            {
                _posaljiOtvoren = false;
                MsgBox.Greska("Greška kod slanja email-a", exc);
            }
        }

        private void txtEmail_TextChanged(object sender, EventArgs e)
        {
            ValidirajEmail();
        }

        /// <summary>
        /// Email requires a well-formed address and at least one selected grid row. The
        /// save-address button follows the same rule.
        /// </summary>
        private void ValidirajEmail()
        {
            string email = txtEmail.Text;
            if (email.Length > 0)
            {
                btnEmail.Enabled = (TestEmailRegex(email) && (grdFakture.SelectedRows.Count > 0));
            }
            else
            {
                btnEmail.Enabled = false;
            }
            btnSnimiEmail.Enabled = btnEmail.Enabled;
        }


        private void dokumentiBindingSource_PositionChanged(object sender, EventArgs e)
        {
            // A table of one partner or none means only the single-customer lookup ran. With
            // several invoices listed, the full partner list is loaded in the background.
            if (dokumentiBindingSource.Count > 1)
            {
                if (dataSetDokumenti.Partneri.Count <= 1)
                {
                    OtvoriPartnereAsync();
                }
            }
            if (dokumentiBindingSource.Current != null)
            {
                DataSetDokumenti.DokumentiRow row = (DataSetDokumenti.DokumentiRow)((DataRowView)dokumentiBindingSource.Current).Row;
                txtEmail.Text = row.eMail;
                txtKupac.Text = row.Partner.Substring(0, 4);
                txtObjekat.Text = row.Objekat;
                dtDatum.Value = row.Datum;
            }
        }


        public bool TestEmailRegex(string emailAddress)
        {
            System.Text.RegularExpressions.Regex testEmailRegex = new System.Text.RegularExpressions.Regex(@"^(([^<>()[\]\\.,;:\s@\""]+" +
              @"(\.[^<>()[\]\\.,;:\s@\""]+)*)|(\"".+\""))@((\[[0-9]{1,3}" +
              @"\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\])|(([a-zA-Z\-0-9]+" +
              @"\.)+[a-zA-Z]{2,}))$");
            return testEmailRegex.IsMatch(emailAddress);
        }

        /// <summary>
        /// When opened without a number, the full partner list is loaded in the background. Prikaz
        /// has by then already loaded partners for one customer through OtvoriBroj.
        /// </summary>
        private void FormFakture_Shown(object sender, EventArgs e)
        {
            Application.DoEvents();
            if (txtDokument.Text.Length == 0)
            {
                OtvoriPartnere();
            }
        }

        private void OtvoriPartnere()
        {
            Thread t = new Thread(OtvoriPartnereAsync);
            t.Start();
        }

        private void OtvoriPartnereAsync()
        {
            try
            {
                // Only partners with an '@' in their email are loaded, limited to those that
                // appear in the current kind's source table. Credit notes fall through the switch
                // and get all such partners.
                string sql = "Select Partner, NazivFirme, Mesto, Ulica, eMail, Telefon From Partneri Where eMail Like '%@%' ";
                switch (_tipForme)
                {
                    case TipFakture.Vp:
                        sql += " AND Partner IN (Select distinct Partner From Racun0)";
                        break;
                    case TipFakture.Mp:
                        sql += " AND Partner IN (Select distinct Partner From Izlaz0)";
                        break;
                    case TipFakture.Usluge:
                        sql += " AND Partner IN (Select distinct Partner From RacunU0)";
                        break;
                }
                // Any error is swallowed, which leaves the partner table as it was or cleared.
                DataTable dtp = NorvovikKonekcija.GetDataTable(sql, konekcija);

                dataSetDokumenti.Partneri.Clear();
                dataSetDokumenti.Partneri.Load(dtp.CreateDataReader(), LoadOption.OverwriteChanges);
            }
            catch (Exception)
            {
            }
        }

        private void OtvoriPartnereAsync(string part)
        {
            try
            {
                // The pattern '%code' matches codes that end with the text. A null argument
                // becomes "", so the pattern is '%' and every partner is returned.
                DataTable dtp = NorvovikKonekcija.GetDataTable(string.Format("Select Partner, NazivFirme, Mesto, Ulica, eMail, Telefon From Partneri Where Partner Like '%{0}'", (part ?? "").Replace("'", "''")), konekcija);

                dataSetDokumenti.Partneri.Clear();
                dataSetDokumenti.Partneri.Load(dtp.CreateDataReader(), LoadOption.OverwriteChanges);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Each change of the customer text refreshes the email from the partner table and renames
        /// the PDF.
        /// </summary>
        private void txtKupac_TextChanged(object sender, EventArgs e)
        {
            if (txtKupac.Text.Length > 0)
            {
                KontrolaKupca(txtKupac.Text);
                FormatirajImePdf();
            }
        }

        private void FormatirajImePdf()
        {
            // The characters . * / \ are stripped from the number, e.g. "12/24" becomes "1224" in
            // Faktura_code_1224. Without a number, the date is used in ddMMyy form.
            if (txtDokument.Text.Length > 0)
            {
                string _brDok = txtDokument.Text;
                _brDok = _brDok.Replace(".", "");
                _brDok = _brDok.Replace("*", "");
                _brDok = _brDok.Replace("/", "");
                _brDok = _brDok.Replace(@"\", "");
                _imePDFa = Report.GetPDFFileName(string.Format("Faktura_{0}_{1}", txtKupac.Text, _brDok));
                txtPdf.Text = _imePDFa;
            }
            else
            {
                _imePDFa = Report.GetPDFFileName(string.Format("Faktura_{0}_{1:ddMMyy}", txtKupac.Text, dtDatum.Value.Date));
                txtPdf.Text = _imePDFa;
            }
        }

        /// <summary>
        /// Looks up the partner by exact key and keeps the email only if it passes the regex. In
        /// every other case the box is cleared and the method returns false.
        /// </summary>
        private bool KontrolaKupca(string part)
        {
            DataSetDokumenti.PartneriRow rowPart = dataSetDokumenti.Partneri.FindByPartner(part);
            if (rowPart != null)
            {
                if (!rowPart.IseMailNull())
                {
                    if (TestEmailRegex(rowPart.eMail))
                    {
                        txtEmail.Text = rowPart.eMail;
                        return true;
                    }
                    else
                    {
                        txtEmail.Text = "";
                        return false;
                    }
                }
                else
                {
                    txtEmail.Text = "";
                    return false;
                }
            }
            else
            {
                txtEmail.Text = "";
                return false;
            }
        }

        private void FormFakture_KeyDown(object sender, KeyEventArgs e)
        {
            // The form sees the key first because KeyPreview is on. Suppressing it keeps the
            // focused control from handling F4 as well.
            if (e.KeyCode == Keys.F4)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                TraziKupca();
            }
        }

        private void TraziKupca()
        {
            // The picker lists only the partners currently loaded. Setting txtKupac starts the
            // email lookup.
            FormPartneriTr frm = new FormPartneriTr();
            frm.Prikaz(dataSetDokumenti.Partneri);
            if (frm.DialogResult == DialogResult.OK)
            {
                txtKupac.Text = frm.Partner;
            }
        }

        private void btnSnimiEmail_Click(object sender, EventArgs e)
        {
            SnimiEmailAdredsu();
        }

        private void SnimiEmailAdredsu()
        {
            // Codes shorter than four characters are ignored.
            if (txtKupac.Text.Length < 4) { return; }
            DataSetDokumenti.PartneriRow rowPart = dataSetDokumenti.Partneri.FindByPartner(txtKupac.Text);
            if (rowPart != null)
            {
                rowPart.BeginEdit();
                rowPart.eMail = txtEmail.Text;
                rowPart.EndEdit();
                // Accepting the change keeps the edited row from being seen as pending.
                dataSetDokumenti.Partneri.AcceptChanges();
            }
            // The database is updated whether or not the partner was found in memory.
            NorvovikKonekcija.ExecuteNonQuery(string.Format("Update Partneri Set eMail = '{0}' Where Partner = '{1}'", txtEmail.Text.Replace("'", "''"), txtKupac.Text.Replace("'", "''")), konekcija);
        }

        private void txtDokument_TextChanged(object sender, EventArgs e)
        {
            FormatirajImePdf();
        }

        /// <summary>
        /// The button closes the form through its Cancel DialogResult and CancelButton, both set in
        /// the designer; this handler does nothing.
        /// </summary>
        private void btnIzlaz_Click(object sender, EventArgs e)
        {

        }

        private void chkRacuniVP_CheckedChanged(object sender, EventArgs e)
        {
            _tipForme = TipFakture.Vp;
            // Index 0 is the wholesale report name added by PopuniListu.
            cboIzvestaji.SelectedIndex = 0;
        }

        private void chkRacuniMP_CheckedChanged(object sender, EventArgs e)
        {
            _tipForme = TipFakture.Mp;
            cboIzvestaji.SelectedIndex = 1;
        }

        private void chkRacuniUsluge_CheckedChanged(object sender, EventArgs e)
        {
            _tipForme = TipFakture.Usluge;
            cboIzvestaji.SelectedIndex = 2;
        }

        /// <summary>
        /// A typed path becomes the export target, and the box turns green when that file already
        /// exists.
        /// </summary>
        private void txtPdf_TextChanged(object sender, EventArgs e)
        {
            _imePDFa = txtPdf.Text;
            if (System.IO.File.Exists(_imePDFa))
            {
                txtPdf.BackColor = Color.LightGreen;
            }
            else
            {
                txtPdf.BackColor = txtDokument.BackColor;
            }
        }

        private void btnOtvoriPdf_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the file with the shell's default application, and any error is ignored.
                System.Diagnostics.Process.Start(_imePDFa);
            }
            catch (Exception)
            {
            }
        }

        private void fileSystemWatcher1_Created(object sender, System.IO.FileSystemEventArgs e)
        {
        }

        private void grdFakture_SelChange(object sender, C1.Win.C1TrueDBGrid.CancelEventArgs e)
        {
            ValidirajEmail();
        }

        /// <summary>
        /// The form is the watcher's SynchronizingObject, so this handler runs on the UI thread.
        /// </summary>
        private void fileSystemWatcher1_Changed(object sender, System.IO.FileSystemEventArgs e)
        {
            if (e.ChangeType == System.IO.WatcherChangeTypes.Deleted)
                return;

            string _fajlToOpen = e.FullPath;
            string line = null;
            int i = 0;
            try
            {
                List<string> lstLine = new List<string>();
                using (System.IO.StreamReader reader = new System.IO.StreamReader(_fajlToOpen))
                {
                    while ((line = reader.ReadLine()) != null)
                    {
                        lstLine.Add(line);
                        i++;
                    }
                    reader.Close();
                }
                // An empty request file is deleted and nothing else happens.
                if (i == 0)
                {
                    System.IO.File.Delete(_fajlToOpen);
                    return;
                }
                // The first line is "number;type", where type is a TipFakture name; e.g. "55;Mp"
                // calls OtvoriBroj("55", TipFakture.Mp).
                line = lstLine[0];
                string[] tokens = line.Split(new[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                if (tokens != null)
                {
                    TipFakture tip = (TipFakture)Enum.Parse(typeof(TipFakture), tokens[1]);
                    OtvoriBroj(tokens[0], tip);
                }
                // The remaining lines are written back to the file. That write raises Changed
                // again, so the queue is worked off one line per event, and the file is deleted
                // after its last line.
                lstLine.RemoveAt(0);
                if (lstLine.Count == 0)
                {
                    System.IO.File.Delete(_fajlToOpen);
                    return;
                }
                using (System.IO.StreamWriter writer = new System.IO.StreamWriter(_fajlToOpen, false))
                {
                    foreach (string text in lstLine)
                    {
                        writer.WriteLine(text);
                    }
                    writer.Flush();
                    writer.Close();
                }
            }
            catch (Exception exc)
            {
                // Errors, such as an unknown type name, are logged to GreskeLog.log.
                NorvovikEventLog dev = new NorvovikEventLog();
                dev.Add(NorvovikEventType.Error, "fileSystemWatcher: " + exc.Message);
                dev.WriteToFile("GreskeLog.log");
            }

        }

        private void chkPotpisSert_CheckedChanged(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Click fires only on user action, so Prikaz setting Checked does not overwrite the shared
        /// option.
        /// </summary>
        private void chkPotpisSert_Click(object sender, EventArgs e)
        {
            OpcijeIzvestaji.PotpisSertifikatom = chkPotpisSert.Checked;
        }

        private void chkKnjizna_CheckedChanged(object sender, EventArgs e)
        {
            _tipForme = TipFakture.Knjizna;
            // Index 3 is the credit-note report name added by PopuniListu.
            cboIzvestaji.SelectedIndex = 3;
        }

    }
    
}
