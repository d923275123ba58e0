using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using Dapper;
using Fiskalizacija;
using Fiskalizacija.Data;
using Fiskalizacija.Efi;
using Fiskalizacija.Models;
using Fiskalizacija.Services;
using Microsoft.Extensions.DependencyInjection;
using Norvovik.Util;
using Norvovik.Util.Forme;
using Xunit;

namespace Norvovik.Tests
{
    // Fiscalisation of wholesale invoices (FiskalizacijaRacunVp → FiskalizacijaService → Fiscalization)
    // against the EFI stand-in, the IKOF and the request signature, and registering a cash register.
    [Collection("Program")]
    public class FiskalizacijaTests
    {
        readonly Okruzenje _okruzenje;
        readonly X509Certificate2 _sertifikat;

        public FiskalizacijaTests(Okruzenje okruzenje)
        {
            _okruzenje = okruzenje;
            // Program.Main's logging, which FiskalizacijaRacunVp's constructor needs.
            ApplicationLogging.LoggerFactory = ApplicationLogging.LoggerFactory ?? new Microsoft.Extensions.Logging.LoggerFactory();
            // run.sh puts "Efi Tax adresa" in the program's user settings; the test host has its own.
            Properties.Settings.Default.EfiTaxProduction = okruzenje.ServisUrl + "/fs-v1";
            // Fiscalization keeps its address in a static field, so it is copied here after the
            // setting changes.
            Fiscalization.SERVICE_URL_PRODUCTION = Properties.Settings.Default.EfiTaxProduction;
            // Exportable storage lets the private key be used for the signatures made below.
            _sertifikat = new X509Certificate2(Path.Combine(okruzenje.Radni, "data", "test-cert.p12"), "test", X509KeyStorageFlags.Exportable);
        }

        /// <summary>
        /// Turns each pair of hex digits into one byte, so "0AFF" gives {0x0A, 0xFF}. An odd last
        /// digit is dropped.
        /// </summary>
        static byte[] IzHex(string hex) => Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(i * 2, 2), 16)).ToArray();

        /// <summary>
        /// The invoice time is local, so its zzz offset depends on the machine's time zone. The
        /// expected text is therefore built from the same value.
        /// </summary>
        static InvoiceType Racun() => new InvoiceType
        {
            Seller = new SellerType { IDNum = "02000001", Name = "Demo d.o.o." },
            IssueDateTime = new DateTime(2025, 12, 10, 9, 30, 5, DateTimeKind.Local),
            InvOrdNum = 42,
            BusinUnitCode = "bu001ob001",
            TCRCode = "tc001ks001",
            SoftCode = "rb172cj201",
            TotPrice = 181.5m
        };

        [Fact]
        public void Ikof_is_the_md5_of_the_signed_invoice_data_whatever_the_culture()
        {
            // Computes under a culture that writes decimals with a comma, and restores the old
            // culture in finally even if signing throws.
            var staraKultura = Thread.CurrentThread.CurrentCulture;
            var racun = Racun();
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("sr-Latn-ME");
                Fiscalization.GenerateZki(racun, _sertifikat);
            }
            finally { Thread.CurrentThread.CurrentCulture = staraKultura; }

            // The IKOF input joins the fields with |, writes the date with its offset, and writes
            // the price with two decimals in the invariant culture: 181.5 becomes "181.50".
            var ulaz = "02000001|" + racun.IssueDateTime.ToString("yyyy-MM-ddTHH:mm:sszzz", CultureInfo.InvariantCulture) + "|42|bu001ob001|tc001ks001|rb172cj201|181.50";
            var potpis = IzHex(racun.IICSignature);
            // The signature must be RSA PKCS#1 v1.5 with SHA-256 over the UTF-8 bytes of that
            // text.
            Assert.True(_sertifikat.GetRSAPublicKey().VerifyData(Encoding.UTF8.GetBytes(ulaz), potpis, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1));
            // The IKOF is the MD5 of the signature bytes as uppercase hex without dashes, 32
            // characters long.
            Assert.Equal(BitConverter.ToString(MD5.Create().ComputeHash(potpis)).Replace("-", ""), racun.IIC);
            Assert.Equal(racun.IIC, Fiscalization.GenerateIkof(_sertifikat, "02000001", racun.IssueDateTime, "42", "bu001ob001", "tc001ks001", "rb172cj201", 181.5m));
            // A change of one cent in the total must give a different IKOF.
            Assert.NotEqual(racun.IIC, Fiscalization.GenerateIkof(_sertifikat, "02000001", racun.IssueDateTime, "42", "bu001ob001", "tc001ks001", "rb172cj201", 181.51m));
        }

        [Fact]
        public void Request_signature_covers_the_whole_request_and_carries_the_certificate()
        {
            // Id "Request" is the element the signature reference "#Request" points to.
            var zahtjev = new RegisterInvoiceRequest
            {
                Id = "Request",
                Header = new RegisterInvoiceRequestHeaderType { UUID = Guid.NewGuid().ToString(), SendDateTime = Fiskalizacija.Services.DatumExtensions.FixDate(DateTime.Now) },
                Invoice = Racun()
            };
            Fiscalization.GenerateZki(zahtjev.Invoice, _sertifikat);
            Fiscalization.Sign(zahtjev, _sertifikat);

            // As the SOAP client writes it: no indentation.
            var tekst = new StringWriter();
            using (var pisac = XmlWriter.Create(tekst, new XmlWriterSettings { Indent = false }))
            {
                new XmlSerializer(typeof(RegisterInvoiceRequest)).Serialize(pisac, zahtjev);
            }
            // Loads the XML with whitespace kept and takes the first XML-DSig Signature. It checks
            // that the embedded certificate is the test one, that the method is RSA-SHA256 and
            // that the reference is "#Request". CheckSignature with true then verifies only the
            // signature, without building a certificate chain.
            bool Vazi(string xml)
            {
                var doc = new XmlDocument { PreserveWhitespace = true };
                doc.LoadXml(xml);
                var potpis = (XmlElement)doc.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl)[0];
                var signedXml = new SignedXml(doc);
                signedXml.LoadXml(potpis);
                var cert = new X509Certificate2(Convert.FromBase64String(potpis.GetElementsByTagName("X509Certificate", SignedXml.XmlDsigNamespaceUrl)[0].InnerText));
                Assert.Equal(_sertifikat.Thumbprint, cert.Thumbprint);
                Assert.Equal(SignedXml.XmlDsigRSASHA256Url, signedXml.SignedInfo.SignatureMethod);
                Assert.Equal("#Request", ((Reference)signedXml.SignedInfo.References[0]).Uri);
                return signedXml.CheckSignature(cert, true);
            }

            Assert.True(Vazi(tekst.ToString()));
            // XmlSerializer writes the total as "181.5". Changing it after signing must break the
            // signature.
            Assert.False(Vazi(tekst.ToString().Replace("TotPrice=\"181.5\"", "TotPrice=\"18.15\"")));
        }

        [Fact]
        public async System.Threading.Tasks.Task Invoice_12_is_fiscalised_and_Racun0_keeps_its_ikof_jikr_and_qr_code()
        {
            // Invoice 12 is already in the shared database.
            var odgovor = await new FiskalizacijaRacunVp().FiskalizujAsync(12, null);

            Assert.Equal(0, odgovor.ErrorCode);
            Assert.False(odgovor.OffLine);
            Assert.True(Guid.TryParse(odgovor.Jikr, out _));
            using (var con = NorvovikKonekcija.GetOpenConnection())
            {
                var r = con.QueryFirst("select Ikof, Jikr, QrCode, BrojNoCash, BuCode, TcrCode from Racun0 where Broj = 12");
                Assert.Equal(odgovor.Ikof, (string)r.Ikof);
                Assert.Equal(odgovor.Jikr, (string)r.Jikr);
                Assert.Matches("^[0-9A-F]{32}$", (string)r.Ikof);
                // The QR code carries the IKOF, the seller's PIB and the total with two decimals.
                Assert.Contains("iic=" + odgovor.Ikof + "&tin=02000001", (string)r.QrCode);
                Assert.Contains("&prc=181.50", (string)r.QrCode);
                Assert.Matches(@"&crtd=\d{4}-\d\d-\d\dT\d\d:\d\d:\d\d[+-]\d\d:\d\d&", (string)r.QrCode);   // ISO 8601 under any culture
                Assert.Equal("tc001ks001", (string)r.TcrCode);
            }

            // Asked again, the stored JIKR is given back without a second registration.
            var ponovo = await new FiskalizacijaRacunVp().FiskalizujAsync(12, null);
            // -100 marks an invoice that already has a JIKR; the stored one is returned.
            Assert.Equal(-100, ponovo.ErrorCode);
            Assert.Equal(odgovor.Jikr, ponovo.Jikr);
        }

        [Fact]
        public async System.Threading.Tasks.Task A_service_fault_leaves_the_invoice_offline_and_it_is_sent_later_with_the_same_ikof()
        {
            using (var con = NorvovikKonekcija.GetOpenConnection())
            {
                // Copies invoice 12's header and lines as invoice 13, so it has a valid partner
                // and items.
                con.Execute("insert into Racun0 (Broj, Dokument, Datum, Valuta, Partner, Objekat, Iznos, Placanje, Promena, CeneSaPdv) select 13, '13', Datum, Valuta, Partner, Objekat, Iznos, Placanje, Promena, CeneSaPdv from Racun0 where Broj = 12");
                con.Execute("insert into Racun (Broj, RedBroj, Sifra, Kolicina, Cena, CenaSaPdv, Tarifa, Stopa, Rabat, Iznos) select 13, RedBroj, Sifra, Kolicina, Cena, CenaSaPdv, Tarifa, Stopa, Rabat, Iznos from Racun where Broj = 12");
                // Four toners: a total of its own, so its IKOF differs from invoice 12's even in the same second.
                con.Execute("update Racun set Kolicina = 4, Iznos = 240 where Broj = 13 and RedBroj = 2");
            }

            var web = new WebClient();
            web.UploadString(_okruzenje.ServisUrl + "/fs-v1/kvar/999", "");
            FiscalBillOutput offline;
            try
            {
                offline = await new FiskalizacijaRacunVp().FiskalizujAsync(13, null);
            }
            finally
            {
                web.UploadString(_okruzenje.ServisUrl + "/fs-v1/kvar/0", "");
            }

            // The failure message shows the code and the text returned.
            Assert.True(offline.OffLine, offline.ErrorCode + " " + offline.ErrorMessage);
            Assert.Equal(999, offline.ErrorCode);
            Assert.Null(offline.Jikr);
            // Ocijeni classifies an offline result with no JIKR and code 999 as the service being
            // down.
            Assert.Equal(IshodFiskalizacije.ServisNeRadi, PorukeFiskalizacije.Ocijeni(offline.Jikr, offline.OffLine, offline.ErrorCode, offline.ErrorMessage));
            using (var con = NorvovikKonekcija.GetOpenConnection())
            {
                // The offline invoice keeps its IKOF and QR code but has no JIKR.
                var r = con.QueryFirst("select Ikof, Jikr, QrCode from Racun0 where Broj = 13");
                Assert.Equal(offline.Ikof, (string)r.Ikof);
                Assert.Null((string)r.Jikr);
                Assert.Contains(offline.Ikof, (string)r.QrCode);
            }

            var poslat = await new FiskalizacijaRacunVp().FiskalizujAsync(13, null);
            Assert.Equal(0, poslat.ErrorCode);
            Assert.Equal(offline.Ikof, poslat.Ikof);
            Assert.True(Guid.TryParse(poslat.Jikr, out _));
        }

        [Fact]
        public async System.Threading.Tasks.Task Registering_a_cash_register_stores_the_code_the_service_gives()
        {
            // Takes the service from the program's container, as the program does.
            var servis = Servisi.ServiceProvider.GetRequiredService<IFiskalizacijaService>();
            await servis.RegisterTcr(new RegisterTcrInput
            {
                Pib = "02000001", BusinessUnitCode = "bu001ob001", InternalCode = "kasaTest", Description = "Test",
                SoftwareCode = FiskalKonstante.SoftwareCode, SoftwareMaintCode = FiskalKonstante.SoftwareMaintCode,
                Demo = false, StampCertificate = true
            });

            var kase = await Servisi.ServiceProvider.GetRequiredService<IFiscalSettingsRepository>().GetByPib("02000001");
            // Exactly one register with this internal code may exist for the PIB.
            var kasa = Assert.Single(kase, k => k.Kasa == "kasaTest");
            Assert.Matches(new Regex("^[a-z]{2}[0-9]{3}[a-z]{2}[0-9]{3}$"), kasa.TcrCode);
            Assert.Equal("bu001ob001", kasa.BusinessUnitCode);
            Assert.NotNull(kasa.ValidFrom);
        }
    }
}
