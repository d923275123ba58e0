using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Norvovik.Izvestaji;
using Norvovik.Util;
using Norvovik.Util.mail;
using Xunit;

namespace Norvovik.Tests
{
    // Issue 7: the reports library (invoice report of the book's invoice 12 as FormFakture saves it to PDF)
    // and e-mail through the program's own settings and sender (SMTP to the services stand-in's receiver).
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
    }
}
