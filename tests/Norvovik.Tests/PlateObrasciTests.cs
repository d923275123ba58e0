/*
 * Builds payroll form data in the database and checks what the code derives from it. The first
 * test inserts two income-type codes, a run header and three run lines over a connection opened
 * from Opcije.Konekcija. It then sets BrojObracuna, calls ImportIzObracuna, and only after that
 * asks XmlObrasca for the return's XML. The second test passes pairs of dates to
 * RadniStazHelper.GetRadniStaz and adds the results into one RadniStazModel. The expected totals
 * depend on the order of those Add calls.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Dapper;
using Norvovik.Util;
using Opcije = Plate.Obrasci.Opcije;
using Plate.Obrasci.Models;
using Plate.Obrasci.SnimiXml;
using Xunit;

namespace Norvovik.Tests
{
    // Payroll forms. The IOPPD return (Obrazac, as FormIOPPD runs it) is read from the payroll database
    // named in [PlateBaza] of dldlokal.ini; writing it to a file stays behind the licence check in Obrazac.Snimi,
    // so the test calls the XML it builds after that check. Length of service as FormRadniStaz computes it.
    [Collection("Program")]
    public class PlateObrasciTests
    {
        public PlateObrasciTests(Okruzenje okruzenje) { }

        /// <summary>
        /// Takes the first descendant at any depth whose local name matches, ignoring its
        /// namespace. It parses the text with the invariant culture, so a point is the decimal
        /// separator. First throws when no element has that name, which fails the test.
        /// </summary>
        static decimal Iznos(XElement e, string ime) =>
            decimal.Parse(e.Descendants().First(d => d.Name.LocalName == ime).Value, CultureInfo.InvariantCulture);

        [Fact]
        public void Ioppd_xml_of_a_payroll_run_holds_its_lines_and_the_totals_per_person()
        {
            // Both parameters are set before the Obrazac is constructed and before
            // Opcije.Konekcija is read for the connection below.
            Opcije.KonekcijaParametar = null;
            Opcije.BrojObracunaparametar = 0;
            var obrazac = new Obrazac();
            using (var con = NorvovikKonekcija.GetOpenConnection(Opcije.Konekcija))
            {
                // The insert runs only when the code is absent, so a second run that finds OsnovID
                // 91 or 92 already present adds nothing.
                con.Execute("insert into IOPPDOsnov (OsnovID, Opis) select 91, 'Zarada (test)' where not exists (select 1 from IOPPDOsnov where OsnovID = 91)");
                con.Execute("insert into IOPPDOsnov (OsnovID, Opis) select 92, 'Naknada (test)' where not exists (select 1 from IOPPDOsnov where OsnovID = 92)");
                // Header 901 carries Izmenjena = 1, which the XML shows as the amended return
                // checked below. UkupanBrojZaposlenih = 2 is the count expected at the end of the
                // test.
                con.Execute("insert into IOPDobr (ZaglavljeID, Broj, Godina, Mjesec, DatumPrijema, PodnosilacNaziv, PodnosilacPIB, Naziv, PIB, email, Telefon, Stopa, Osnovica, Iznos, UkupanBrojZaposlenih, BrojZaposlenihInval, Izmenjena) " +
                            "values (@id, 7, '2025', '06', '2025-07-10', 'Demo d.o.o.', '02000001', 'Demo d.o.o.', '2.000.001', 'demo@norvovik.example', '020 000 001', 0.20, 2500, 5, 2, 0, 1)", new { id = 901 });
                // All three lines use this one statement. Zdravstvo and PZdravstvo are fixed at 0,
                // and @nez fills both the Nezaposleni and PNezaposleni columns.
                const string linija = "insert into IOPPD (ZaglavljeID, Radnik, OsnovID, PIB, PrezimeIIme, PeriodOd, PeriodDo, Bruto, Porez, PIO, Zdravstvo, Nezaposleni, PPIO, PZdravstvo, PNezaposleni, PFondRada) " +
                                      "values (901, @radnik, @osnov, @pib, @ime, '2025-06-01', '2025-06-30', @bruto, @porez, @pio, 0, @nez, @ppio, 0, @nez, @fond)";
                // The gross of 1000.004 comes back as 1000 in the XML, so amounts reach the form
                // rounded to two places.
                con.Execute(linija, new { radnik = "0001", osnov = 91, pib = "0101985210011", ime = "Petrović Marko", bruto = 1000.004m, porez = 80m, pio = 100m, nez = 5m, ppio = 55m, fond = 2m });
                // The same worker under code 92 makes a second line for one person. Totals over
                // the three lines: gross 1000.004 + 500 + 1000 = 2500.004, shown as 2500; tax 80 +
                // 40 + 80 = 200; employer PIO 55 + 27.5 + 55 = 137.5; fund 2 + 1 + 2 = 5.
                con.Execute(linija, new { radnik = "0001", osnov = 92, pib = "0101985210011", ime = "Petrović Marko", bruto = 500m, porez = 40m, pio = 50m, nez = 2.5m, ppio = 27.5m, fond = 1m });
                con.Execute(linija, new { radnik = "0002", osnov = 91, pib = "1505990215012", ime = "Jovanović Ana", bruto = 1000m, porez = 80m, pio = 100m, nez = 5m, ppio = 55m, fond = 2m });
            }

            // The run number must equal the ZaglavljeID used in the inserts, or the import reads
            // none of these rows.
            obrazac.BrojObracuna = 901;
            obrazac.ImportIzObracuna();
            var xml = XDocument.Parse(obrazac.XmlObrasca(true));

            XNamespace ns = "urn:IOPD_V1_0.xsd";
            Assert.Equal(ns + "Izvjestaj", xml.Root.Name);
            var zaglavlje = xml.Root.Element(ns + "Zaglavlje");
            Assert.Equal("2025", zaglavlje.Descendants().First(e => e.Name.LocalName == "ObracunskiPeriodGodina").Value);
            Assert.Equal("izmjenjena", zaglavlje.Descendants().First(e => e.Name.LocalName == "Naziv").Value);
            // The employer's PIB loses its dots.
            Assert.Equal("02000001", xml.Root.Element(ns + "Poslodavac").Descendants().First(e => e.Name.LocalName == "Poslodavac-PIB").Value);

            // Entries are found by shape, as any element with a Unos-PIB child, so the entry
            // element's own name does not matter. They come out in the order the lines were
            // inserted.
            var unosi = xml.Root.Descendants().Where(e => e.Elements().Any(d => d.Name.LocalName == "Unos-PIB")).ToList();
            Assert.Equal(3, unosi.Count);
            Assert.Equal(1000m, Iznos(unosi[0], "Unos-BrutoOsnov"));
            Assert.Equal("Naknada (test)", unosi[1].Elements().First(e => e.Name.LocalName == "Unos-Osnov").Value);

            // Two people over three lines; the totals are the sums of the lines.
            var ukupno = xml.Root.Element(ns + "Ukupno");
            // Workers 0001 and 0002 over three lines give two persons, not three.
            Assert.Equal(2, int.Parse(ukupno.Elements().First(e => e.Name.LocalName == "Ukupno-BrojLica").Value));
            Assert.Equal(2500m, Iznos(ukupno, "Ukupno-BrutoIznos"));
            Assert.Equal(200m, Iznos(ukupno, "TeretOsiguraonika-Porez"));
            Assert.Equal(137.5m, Iznos(ukupno, "TeretIsplatioca-PIO"));
            Assert.Equal(5m, Iznos(ukupno, "TeretIsplatioca-FondRada"));
            // This count comes from the header's UkupanBrojZaposlenih column, not from the lines.
            Assert.Equal(2, int.Parse(xml.Root.Descendants().First(e => e.Name.LocalName == "UkupanBrojZaposlenih").Value));
        }

        [Fact]
        public void Length_of_service_counts_each_period_inclusively_and_carries_days_and_months_over_when_summed()
        {
            // FormRadniStaz: each period through GetRadniStaz, the total through RadniStazModel.Add.
            var prvi = RadniStazHelper.GetRadniStaz(new DateTime(2019, 3, 1), new DateTime(2026, 12, 18));
            Assert.Equal((7, 9, 18), (prvi.Years, prvi.Month, prvi.Days));
            // The span counts 22 days inclusively, fewer than 30, so it yields no month.
            var drugi = RadniStazHelper.GetRadniStaz(new DateTime(2018, 1, 20), new DateTime(2018, 2, 10));
            Assert.Equal((0, 0, 22), (drugi.Years, drugi.Month, drugi.Days));
            // A 30-day month counted inclusively gives exactly one month and no days.
            var cijeliMjesec = RadniStazHelper.GetRadniStaz(new DateTime(2021, 4, 1), new DateTime(2021, 4, 30));
            Assert.Equal((0, 1, 0), (cijeliMjesec.Years, cijeliMjesec.Month, cijeliMjesec.Days));
            // 31 days carry 30 into a month, as RadniStazModel.Add does.
            var januar = RadniStazHelper.GetRadniStaz(new DateTime(2021, 1, 1), new DateTime(2021, 1, 31));
            Assert.Equal((0, 1, 1), (januar.Years, januar.Month, januar.Days));

            var ukupno = new RadniStazModel();
            ukupno.Add(prvi);
            ukupno.Add(drugi);
            // Adding 7y 9m 18d and 0y 0m 22d gives 40 days. Thirty of those carry into a month,
            // giving 7y 10m 10d.
            Assert.Equal((7, 10, 10), (ukupno.Years, ukupno.Month, ukupno.Days));
            ukupno.Add(new RadniStazModel(0, 5, 0));
            // Ten months plus five is 15, which carries twelve into a year, giving 8y 3m 10d.
            Assert.Equal((8, 3, 10), (ukupno.Years, ukupno.Month, ukupno.Days));

            // An end date before the start date throws. Assert.Throws requires exactly
            // System.Exception, not a subclass.
            Assert.Throws<Exception>(() => RadniStazHelper.GetRadniStaz(new DateTime(2020, 6, 10), new DateTime(2020, 5, 20)));
        }
    }
}
