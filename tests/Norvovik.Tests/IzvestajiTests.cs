using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Norvovik.Izvestaji;
using Norvovik.Izvestaji.Forme;
using Norvovik.Util;
using Norvovik.Util.mail;
using Xunit;

namespace Norvovik.Tests
{
    // The reports library (invoice report of the book's invoice 12 as FormFakture saves it to PDF)
    // and e-mail through the program's own settings and sender (SMTP to the services stand-in's receiver).
    // The invoice form's mail goes through the sender the settings choose (SendGrid to its stand-in).
    // That sender's mail log is posted to the archive.
    [Collection("Program")]
    public class IzvestajiTests
    {
        private readonly Okruzenje _okruzenje;

        public IzvestajiTests(Okruzenje okruzenje) => _okruzenje = okruzenje;

        [Fact]
        public void The_invoice_report_reads_its_lines_and_totals_from_the_book_into_the_pdf()
        {
            var kultura = Thread.CurrentThread.CurrentCulture;
            var pdf = Path.Combine(_okruzenje.Radni, "Faktura_K001_12.pdf");
            try
            {
                // FormFakture.SnimiUPdf: the OLE DB string of the book, the view of wholesale invoices and the
                // default wholesale layout.
                NorvovikConfiguration.initConfiguration();
                using (var izvestaj = new IzvestajiFlex())
                {
                    izvestaj.ConString = NorvovikKonekcija.GetOLEDbConString(NorvovikKonekcija.GetConString());
                    izvestaj.RecordSource = "SELECT * FROM RacuniSviVP21 Where Broj IN (12) ORDER BY Broj, RedBroj";
                    izvestaj.SnimiUPdf(NorvovikConfiguration.ReportFakturaVp, @"Formulari\Izvestaji.flxr", "Broj IN (12)", pdf, false);
                }
                var tekst = Encoding.GetEncoding(28591).GetString(File.ReadAllBytes(pdf));
                Assert.StartsWith("%PDF", tekst);
                // Both lines, the company letterhead, 150.00 net + 21 % tax = 181.50 and the amount in words.
                foreach (var ocekivano in new[] { "Papir A4", "Toner", "Demo d.o.o.", "Kupac d.o.o.", "Iznos bez PDV-a: 150,00", "PDV: 31,50", "(181,50)", "Slovima: stoosamdesetjedan i 50/100" })
                    Assert.Contains(ocekivano, tekst);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = kultura;
                File.Delete(pdf);
            }
        }

        [Fact]
        public void A_file_sent_by_smtp_reaches_the_receiver_with_the_file_attached()
        {
            var prilog = Path.Combine(_okruzenje.Radni, "izvod.txt");
            File.WriteAllText(prilog, "Sadržaj izvoda");
            var posta = Path.Combine(_okruzenje.Radni, "mail");
            var pre = Directory.GetFiles(posta, "*.eml");

            // The settings run.sh writes: SMTP to the services stand-in's receiver.
            var podesavanja = new EmailSettings();
            podesavanja.LoadSettings();
            Assert.True(podesavanja.Smtp);
            var email = new Email("primalac@example.me", "Izvod", "U prilogu je izvod.", prilog)
            {
                From = podesavanja.From,
                FromName = podesavanja.FromName
            };
            Exception greska = null;
            using (var gotovo = new ManualResetEventSlim())
            {
                email.SendCompleated += (s, e) => { greska = e.Error; gotovo.Set(); };
                email.Send(podesavanja);
                Assert.True(gotovo.Wait(TimeSpan.FromSeconds(30)), "no answer from the SMTP receiver");
            }
            Assert.Null(greska);

            var nova = Directory.GetFiles(posta, "*.eml").Except(pre).Single();
            var poruka = File.ReadAllText(nova);
            Assert.Contains("To: primalac@example.me", poruka);
            Assert.Contains("filename=izvod.txt", poruka);
            Assert.Contains(Convert.ToBase64String(Encoding.UTF8.GetBytes("Sadržaj izvoda")), poruka);
        }

        [Fact]
        public void The_invoice_form_mails_the_invoice_pdf_through_sendgrid_when_the_settings_choose_it()
        {
            var posta = Path.Combine(_okruzenje.Radni, "mail");
            var pre = Directory.GetFiles(posta, "*.eml");
            var fajl = @"c:\velritec\emailSettings.config";
            var sacuvano = File.ReadAllText(fajl);
            try
            {
                // SendGrid chosen and its key saved as the mail form saves them; run.sh gives the program the
                // stand-in's address.
                Environment.SetEnvironmentVariable("NORVOVIK_SENDGRID_URL", _okruzenje.ServisUrl);
                var podesavanja = new EmailSettings();
                podesavanja.LoadSettings();
                podesavanja.SendGrid = true;
                podesavanja.ApiKey = "SG.demo";
                podesavanja.SaveSettings();

                // /EMAILMP 7: the invoice form saves the PDF and, the buyer having an address, opens the mail form,
                // where Pošalji is pressed; once the mail form has closed the invoice form's dialog is ended (Mono
                // leaves it disabled, and a disabled form ignores Close). Whatever else is open after 30 s is closed.
                var pritisnuto = false;
                var rok = DateTime.Now.AddSeconds(30);
                using (var tajmer = new System.Windows.Forms.Timer { Interval = 100 })
                {
                    tajmer.Tick += (s, e) =>
                    {
                        foreach (var forma in Application.OpenForms.Cast<Form>().ToList())
                        {
                            if (forma is FormMail && !pritisnuto)
                            {
                                pritisnuto = true;
                                ((Button)forma.Controls.Find("btnSend", true).Single()).PerformClick();
                            }
                            else if (forma is FormFakture && forma.Modal)
                                forma.DialogResult = DialogResult.Cancel;
                            else if (!(forma is FormFakture) && DateTime.Now > rok)
                                forma.Close();
                        }
                    };
                    tajmer.Start();
                    Norvovik.Interfejs.RacunMpNaMail("7", true);
                }
            }
            finally
            {
                File.WriteAllText(fajl, sacuvano);
                File.Delete(Report.GetPDFFileName("Faktura_K001_7"));
            }

            // The stand-in's store: the buyer's address and the PDF attached ("%PDF" is "JVBER" in base64).
            var poruka = File.ReadAllText(Assert.Single(Directory.GetFiles(posta, "*.eml").Except(pre)));
            Assert.Contains("To: \"kupac@example.me\" <kupac@example.me>", poruka);
            Assert.Contains("filename=\"Faktura_K001_7.pdf\"\r\n\r\nJVBER", poruka);
            // The sender's mail log reaches the archive stand-in, which writes a line for it to its log.
            var log = Path.Combine(_okruzenje.Radni, "services.log");
            Assert.True(SpinWait.SpinUntil(() => System.Text.RegularExpressions.Regex.IsMatch(File.ReadAllText(log),
                @"Email log: from demo@norvovik\.example to kupac@example\.me, attachment \S*Faktura_K001_7\.pdf, sender SendGrid"), 10000),
                "no mail log at the archive stand-in");
        }
    }
}
