/*
 * Builds a retail pricing document (stored in KalkMP0 and KalkMp) from unpaid invoices chosen by
 * the user, then saves it and marks those invoices paid. OtvoriOtpremnice loads the unpaid
 * invoices in a date range, with one row and its totals per invoice. The caller flags rows as
 * Selektovano, then calls NapraviKalkulaciju, which merges the flagged invoices' items per
 * article, prices them and totals them. Snimi writes the result in one transaction.
 * NapraviKalkulaciju and Snimi share the _brojevi, Kalkulacija and KalkulacijaZbir state, so they
 * must run in that order.
 */
using Norvovik.Izvestaji.Model;
using Norvovik.Util;
using Norvovik.Util.Sql;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Norvovik.ViewModel
{
    public class OtpremnicaDiskontViewModel
    {

        /// <summary>
        /// Sets default values for the document fields; NapraviKalkulaciju overwrites Dokument with
        /// the next number read from the database.
        /// </summary>
        public OtpremnicaDiskontViewModel()
        {
            OtpremnicaLista = new List<Otpremnica>();
            Dokument = "1-00000";
            Datum = DateTime.Today;
            Objekat = "1";
            Promena = 107;
            UObjekat = "01";
        }
        public String Dokument { get; set; }
        public String Objekat { get; set; }
        public String UObjekat { get; set; }
        public DateTime Datum { get; set; }
        public int Promena { get; set; }

        public IList<Otpremnica> OtpremnicaLista { get; set; }
        public Kalkulacija Kalkulacija { get; set; }
        public KalkulacijaZbir KalkulacijaZbir { get; set; }
        /// <summary>
        /// Holds the invoice numbers taken from the selection in NapraviKalkulaciju; Snimi reads
        /// the same list to mark the invoices paid.
        /// </summary>
        private List<int> _brojevi = new List<int>();
        public void OtvoriOtpremnice(DateTime datum, DateTime datumDo)
        {
            using (var connection = NorvovikKonekcija.GetOpenConnection())
            {
                // Gives one row per invoice, with amounts summed over its items; IznosSaPdv is
                // amount minus discount plus tax. BETWEEN includes both end dates, and only rows
                // with Placeno = 0 are returned.
                var list = connection.Query<Otpremnica>(@"Select r.Broj, r.Dokument, r.Datum, r.Partner, r.NazivFirme as NazivKupca, r.Placanje, r.Placeno, 
 SUM(r.Iznos) as Iznos, SUM(r.RabatIz) as IznosRabat, SUM(r.IznosPoreza) as IznosPdv, SUM(r.Iznos - r.RabatIz + r.IznosPoreza) as IznosSaPdv
from dbo.RacuniSviVpDiskont as r
Where r.Datum BETWEEN @datum AND @datumDo and r.Placeno = 0
GROUP BY r.Broj, r.Dokument, r.Datum, r.Partner, r.NazivFirme, r.Placanje, r.Placeno", new { datum = datum, datumDo = datumDo });

                OtpremnicaLista = list.ToList();
            }

            // Clearing the calculation and its totals keeps a calculation built from an earlier
            // list from being saved against the new one.
            Kalkulacija = new Kalkulacija();
            KalkulacijaZbir = new KalkulacijaZbir();
        }

        public void NapraviKalkulaciju()
        {
            // Only the rows marked as selected contribute items; Snimi marks these same invoices
            // paid.
            _brojevi = OtpremnicaLista.Where(s => s.Selektovano).Select(s => s.Broj).ToList();
            // GetBrojKalk opens its own connection; if KalkMP0 has no document for this Promena
            // and Objekat, Dokument and BrFakture become an empty string.
            Dokument = GetBrojKalk(107, Objekat);
            using (var connection = NorvovikKonekcija.GetOpenConnection())
            {

                int brojKalk = 0;
                // Takes the next internal number as the highest Broj plus one; if no row comes
                // back, brojKalk stays 0 and Snimi refuses to save.
                var maxKalk = connection.Query<Kalkulacija>("Select Max(Broj) as Broj from KalkMP0").FirstOrDefault();
                if (maxKalk != null)
                {
                    brojKalk = maxKalk.Broj + 1;
                }

                // The header uses a fixed partner code, Promena 107 and zero tax fields, and the
                // invoice number and date equal the document's own.
                Kalkulacija = new Kalkulacija()
                {
                    Broj = brojKalk,
                    Dokument = Dokument,
                    Objekat = Objekat,
                    Datum = Datum,
                    DatumFakture = Datum,
                    BrFakture = Dokument,
                    Partner = "6600",
                    Promena = 107,
                    TipkPdv = 0,
                    TipuPdv = 0,
                    StopaPdv = 0,
                    StopaPdv2 = 0,
                    IznosPdv = 0,
                    IznosPdv2 = 0,
                    UObjekat = UObjekat
                };

                // Grouping by article across all selected invoices merges an article sold on
                // several invoices into one line. Its Kolicina and Iznos are summed, and
                // RabatIznos adds up each item's amount times its discount percentage.
                var list = connection.Query<KalkulacijaStavka>(@"Select r.Sifra, SUM(r.Kolicina) as Kolicina, SUM(r.Iznos) as Iznos,
SUM((r.Iznos) * (r.Rabat / 100)) as RabatIznos, r.Tarifa, a.NazivArtikla as Naziv, a.Jm, r.Stopa, a.Barkod, a.Artikal
from Racun r inner join Artikli a 
on r.Sifra = a.Sifra
Where r.Broj IN @br
Group By r.Sifra, r.Tarifa, a.NazivArtikla, a.Jm, r.Stopa, a.Barkod, a.Artikal ", new { br = _brojevi });
                IList<KalkulacijaStavka> stavke = list as IList<KalkulacijaStavka> ?? list.ToList();
                List<int> sifre = stavke.Select(s => s.Sifra).ToList();
                // Loads only the 'MP' price-list entries for the articles found, so lookups below
                // stay within this set.
                var cenovnik = connection.Query<Cenovnik>("Select Sifra, Cena, CenovnikId from Cenovnik Where CenovnikId = 'MP' and Sifra IN @sifre", new { sifre });
                IList<Cenovnik> cenovnikList = cenovnik as IList<Cenovnik> ?? cenovnik.ToList();
                List<KalkulacijaStavka> stavkaList = stavke.ToList();
                if (stavkaList.Any())
                {
                    for (var i = 0; i < stavkaList.Count; i++)
                    {
                        var stavka = stavkaList[i];
                        stavka.Broj = brojKalk;
                        stavka.RedBroj = i + 1;
                        // A zero quantity leaves FakCena and Cena unset instead of dividing by
                        // zero.
                        if (stavka.Kolicina != 0)
                        {
                            // Unit invoice price, for example Iznos 100 over Kolicina 3 gives
                            // 33.333.
                            stavka.FakCena = decimal.Round(stavka.Iznos / stavka.Kolicina, 3);
                        }

                        // An article with no 'MP' price-list entry keeps its CenaCenovnik default.
                        var cenovnikVr = cenovnikList.FirstOrDefault(s => s.Sifra == stavka.Sifra);
                        if (cenovnikVr != null)
                        {
                            stavka.CenaCenovnik = cenovnikVr.Cena;
                        }

                        var iznos = stavka.Iznos;
                        if (stavka.Kolicina != 0)
                        {
                            // Unit price including tax, for example Iznos 100, Stopa 20 and
                            // Kolicina 3 give 120 / 3 = 40.00.
                            stavka.Cena = decimal.Round(iznos * (1 + stavka.Stopa / 100) / stavka.Kolicina, 2);
                        }
                        stavka.ProdCenaMag = stavka.FakCena;
                        // Turns the summed discount back into a percentage, for example 5 of 100
                        // gives 5.00; when either value is zero, Rabat is not set here.
                        if (stavka.RabatIznos != 0 && stavka.Iznos != 0)
                        {
                            stavka.Rabat = decimal.Round((stavka.RabatIznos / stavka.Iznos) * 100, 2);
                        }

                        stavka.Kalkulacija = Kalkulacija;
                    }

                    // Stavke is assigned only when at least one line exists, and Snimi rejects a
                    // calculation whose Stavke is null or empty.
                    Kalkulacija.Stavke = stavkaList;

                }
                // Computing the totals also stores them in KalkulacijaZbir.
                var zbir = GetZbirKalkulacije(Kalkulacija);
            }
        }

        public bool Snimi()
        {
            // Refuses to save before NapraviKalkulaciju has produced a positive number.
            if (Kalkulacija == null || Kalkulacija.Broj <= 0)
            {
                return false;
            }

            if (Kalkulacija.Stavke == null || Kalkulacija.Stavke.Count == 0)
            {
                return false;
            }

            var rv = false;
            using (var connection = NorvovikKonekcija.GetOpenConnection())
            {
                // The header, the lines and the paid flag are written in one transaction, so
                // either all of them take effect or none do.
                var trans = connection.BeginTransaction();
                try
                {

                    // The tax columns and CeneFazno are written as fixed zero or false values, not
                    // taken from the Kalkulacija.
                    connection.Execute("INSERT INTO KalkMP0 (Broj, Dokument, Datum, Partner, Objekat, U_Objekat, Promena, BrFakture, DatumFakture, TipkPdv, TipuPdv, [IznosPDV], [StopaPDV] ,[IznosPDV2], [StopaPDV2] , Knjizeno, Protokol, CeneFazno) VALUES (@Broj, @Dokument, @Datum, @Partner, @Objekat, @UObjekat, @Promena, @BrFakture, @DatumFakture, @TipkPdv, @TipuPdv, @IznosPDV, @StopaPDV, @IznosPDV2, @StopaPDV2, @Knjizeno, @Protokol, @CeneFazno )",
                       new { Broj = Kalkulacija.Broj, Dokument = Kalkulacija.Dokument, Datum = Kalkulacija.Datum, Partner = Kalkulacija.Partner, Objekat = Kalkulacija.Objekat, UObjekat = Kalkulacija.UObjekat, Promena = Kalkulacija.Promena, BrFakture = Kalkulacija.BrFakture, DatumFakture = Kalkulacija.DatumFakture, TipkPdv = Kalkulacija.TipkPdv, TipuPdv = Kalkulacija.TipuPdv, IznosPDV = 0, StopaPDV = 0, IznosPDV2 = 0, StopaPDV2 = 0, Knjizeno = Kalkulacija.Knjizeno, Protokol = Kalkulacija.Protokol, CeneFazno = false }, trans);
                    foreach (var stavka in Kalkulacija.Stavke)
                    {
                        connection.Execute(@"INSERT INTO KalkMp (Broj, RedBroj, Sifra, Kolicina, Tarifa, Stopa, StopaPdv, FakCena, Cena, Rabat, Barkod, Artikal, Naziv, ProdCenaMag ) VALUES ( @Broj, @RedBroj, @Sifra, @Kolicina, @Tarifa, @Stopa, @StopaPdv, @FakCena, @Cena, @Rabat, @Barkod, @Artikal, @Naziv, @ProdCenaMag )",
                         new { Broj = stavka.Broj, RedBroj = stavka.RedBroj, Sifra = stavka.Sifra, Kolicina = stavka.Kolicina, Tarifa = stavka.Tarifa, Stopa = stavka.Stopa, StopaPdv = stavka.StopaPdv, FakCena = stavka.FakCena, Cena = stavka.Cena, Rabat = stavka.Rabat, RabatIznos = 0m, Barkod = stavka.Barkod, Artikal = stavka.Artikal, Naziv = stavka.Naziv, ProdCenaMag = stavka.ProdCenaMag }, trans);
                    }

                    // Marks exactly the invoices the lines were built from, even if the selection
                    // has changed since.
                    connection.Execute(@"UPDATE Racun0 set Placeno = 1 Where Broj IN @brojevi", new { brojevi = _brojevi }, trans);
                    trans.Commit();
                    rv = true;

                }
                catch (Exception ex)
                {
                    // After rollback, the caller gets an exception wrapping the original one, not
                    // a false return.
                    trans.Rollback();
                    rv = false;
                    throw new Exception("Neispravno kreiranje kalkulacije za diskont", ex);
                }
            }

            return rv;
        }


        /// <summary>
        /// Returns the next document number after the highest one stored for the change type and
        /// object, or an empty string when none is stored.
        /// </summary>
        public string GetBrojKalk(int promena = 107, string objekat = "1")
        {
            string dok = "";
            using (var connection = NorvovikKonekcija.GetOpenConnection())
            {
                var param = new { promena = promena, objekat = objekat };
                var query = "Select Max(Dokument) as Dokument From KalkMP0 Where Promena = @promena and Objekat = @objekat";
                var lista = connection.Query<Kalkulacija>(query, param);
                var item = lista.FirstOrDefault();
                if (item != null && item.Dokument != null)
                {
                    dok = item.Dokument;
                    // Takes the part after the first dash; a value with no dash, or a non-numeric
                    // part, is returned unchanged.
                    var broj = dok.Split('-');
                    if (broj.Length > 1)
                    {
                        // Replacing 'M' with '0' lets a value such as "1-M0041" parse as 41, which
                        // then becomes "1-M0042". The maximum is a string comparison, so it
                        // depends on every stored number having the same format.
                        if (int.TryParse(broj[1].Replace('M', '0'), NumberStyles.Integer, CultureInfo.InvariantCulture, out int int_broj))
                        {
                            int_broj++;
                            dok = $"{broj[0]}-M{int_broj:0000}";
                        }
                    }
                }
            }

            return dok;
        }

        /// <summary>
        /// Adds up the calculation's line values, rounding each term to two places before summing.
        /// </summary>
        private KalkulacijaZbir GetZbirKalkulacije(Kalkulacija kalk)
        {
            var rv = new KalkulacijaZbir() { Broj = kalk.Broj };
            if (kalk.Stavke != null)
            {
                foreach (var stavka in kalk.Stavke)
                {
                    rv.Prodajna += decimal.Round(stavka.Kolicina * stavka.Cena, 2);
                    // Pulls the tax out of a price that includes it. For example, Kolicina 3, Cena
                    // 40 and Stopa 20 give 120 × (2000 / 120) = 2000, and 2000 / 100 = 20.00.
                    rv.Porez += decimal.Round(stavka.Kolicina * stavka.Cena * (stavka.Stopa * (decimal)100 / (stavka.Stopa + (decimal)100)), 2) / 100;
                    rv.Rabat += decimal.Round(stavka.RabatIznos, 2);
                    rv.Fakturna += decimal.Round(stavka.Kolicina * stavka.FakCena, 2);
                    // Purchase value is the invoice value less the discount, for example 3 ×
                    // 33.333 × 0.95 rounds to 95.00.
                    rv.Nabavna += decimal.Round(stavka.Kolicina * stavka.FakCena * ((decimal)1 - (stavka.Rabat / 100)), 2);
                }
            }

            KalkulacijaZbir = rv;

            return rv;
        }

    }
}
