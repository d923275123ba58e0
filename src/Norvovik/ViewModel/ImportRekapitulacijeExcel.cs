/*
 * Turns a payroll recapitulation read from Excel into a general-ledger order and posts it.
 * ImportFajla passes parsing to ExcelImporterPlate, and DajBrojNaloga proposes an order number.
 * NapraviNalog builds a TPrometBr in memory with a balancing debit and credit pair for each usable
 * row. Knjizi then replaces any stored order with the same number by that object inside one
 * transaction.
 */
using Norvovik.Izvestaji.Model;
using System;
using System.Collections.Generic;
using Norvovik.Model;
using Norvovik.Util;
using Norvovik.Util.Sql;
using System.Linq;

namespace Norvovik.ViewModel
{
    public class ImportRekapitulacijeExcel
    {
        public IList<RedRekapitulacija> ImportFajla(string imeFajla, string imeFajlaPodloga) 
        {
            var iep = new ExcelImporterPlate();
            return iep.ImportFajl(imeFajla, imeFajlaPodloga);
        }

        /// <summary>
        /// Reads the highest Nalog among PrometBr rows with Vrsta 4 and returns it plus one, so
        /// 40009 gives "40010". With no such row it returns iVrsta followed by 0001, so 4 gives
        /// "40001". A non-numeric maximum gives an empty string.
        /// </summary>
        public string DajBrojNaloga(int iVrsta)
        {
            string strPromet = "";
            using (var db1Connection = NorvovikKonekcija.GetOpenConnection())
            {
                var jedanLst = db1Connection.Query<string>(
                    "select MAX(Nalog) MAXNALOG from PrometBr where Vrsta = 4");
                var rez = jedanLst.FirstOrDefault();
                if (string.IsNullOrEmpty(rez))
                {
                    strPromet = iVrsta.ToString() + "0001";
                }
                else if (int.TryParse(rez, out var iProm))
                {
                    strPromet = Convert.ToString(iProm + 1);
                }
            }
            return strPromet;
        }

        /// <summary>
        /// Skips rows with no Troskovi account or a zero Iznos. Each kept row becomes two lines
        /// with consecutive RedBroj: a debit of Iznos on Troskovi, then an equal credit on Obaveze.
        /// Two kept rows give RedBroj 1 to 4. Dokument shows the order date's month in two digits
        /// and its year. Stavki stays 0 and Knjizeno stays false.
        /// </summary>
        public TPrometBr NapraviNalog(string brojNaloga, DateTime datumNaloga, short vrsta,
            IList < RedRekapitulacija > redRekapitulacijas)
        {
            TPrometBr novi = new TPrometBr()
            {
                DatumNaloga = datumNaloga,
                Nalog = brojNaloga,
                Vrsta = vrsta,
                Knjizeno = false,
                Stavki = 0,
                TPromet = new List<TPromet>()
            };

                var tPrometLista = novi.TPromet;
                int iRedni = 1;
                foreach ( RedRekapitulacija red in redRekapitulacijas) 
                {
                    if (!string.IsNullOrEmpty(red.Troskovi) && red.Iznos != 0L)
                    {
                        TPromet novaStavka = new TPromet()
                        {
                            Nalog = novi.Nalog,
                            RedBroj = iRedni++,
                            Konto = red.Troskovi,
                            Datum = datumNaloga,
                            Opis = red.Opis,
                            Dokument = $"obračun {datumNaloga.Month:00}/{datumNaloga.Year:00}",
                            Duguje = red.Iznos,
                            Potrazuje = 0,
                            Promena = vrsta
                        };

                        tPrometLista.Add(novaStavka);
                        novaStavka = new TPromet()
                        {
                            Nalog = novi.Nalog,
                            RedBroj = iRedni++,
                            Konto = red.Obaveze,
                            Datum = datumNaloga,
                            Opis = red.Opis,
                            Dokument = $"obračun {datumNaloga.Month:00}/{datumNaloga.Year:00}",
                            Duguje = 0,
                            Potrazuje = red.Iznos,
                            Promena = vrsta
                        };

                        tPrometLista.Add(novaStavka);
                    }
                }

            return novi;
        }
        /// <summary>
        /// Deletes the lines, then the header, stored under the same Nalog, and inserts the new
        /// header and all its lines in one transaction that is committed at the end. If any
        /// statement throws, the transaction is disposed without a commit, so the earlier stored
        /// order is kept. Only Nalog, DatumNaloga and Vrsta of the header are stored. A null nalog
        /// does nothing.
        /// </summary>
        public void Knjizi(TPrometBr nalog) 
        {
            if (nalog == null)
                return;

            using (var db1Connection = NorvovikKonekcija.GetOpenConnection())
            using (var tx = db1Connection.BeginTransaction())
            {
                db1Connection.Execute("DELETE FROM TPromet Where Nalog = @Nalog", new { Nalog = nalog.Nalog }, tx);
                db1Connection.Execute("DELETE FROM TPrometBr Where Nalog = @Nalog", new { Nalog = nalog.Nalog }, tx);

                db1Connection.Execute(
                    $"INSERT INTO TPrometBr (Nalog, DatumNaloga, Vrsta) values (@Nalog, @DatumNaloga, @Vrsta)",
                    new
                    {
                        Nalog = nalog.Nalog,
                        DatumNaloga = nalog.DatumNaloga,
                        Vrsta = nalog.Vrsta
                    }, tx);

                foreach (var tprom in nalog.TPromet)
                {
                    string strins =
                        $"INSERT INTO TPromet (Nalog, RedBroj, Datum, Konto, Rj, Promena, Dokument, Opis, Duguje, Potrazuje) " +
                        $"values (@Nalog, @RedBroj, @Datum, @Konto, @Rj, @Promena, @Dokument, @Opis, @Duguje, @Potrazuje)";

                    db1Connection.Execute(strins,
                        new
                        {
                            Nalog = tprom.Nalog,
                            RedBroj = tprom.RedBroj,
                            Datum = tprom.Datum,
                            Konto = tprom.Konto,
                            Rj = tprom.Rj,
                            Promena = tprom.Promena,
                            Dokument = tprom.Dokument,
                            Opis = tprom.Opis,
                            Duguje = tprom.Duguje,
                            Potrazuje = tprom.Potrazuje

                        }, tx);
                }

                tx.Commit();

            }
        }


    }
}
