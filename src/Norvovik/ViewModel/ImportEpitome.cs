/*
 * Builds a posting order from a line-based text file and stores it. ImportFajla turns each
 * non-blank line into a RedEpitomeImport, and DajBrojNaloga proposes the next order number for a
 * type. NapraviNalog copies the rows into numbered order lines, collapsing debits on account
 * 226000 into one summary line at the end. Knjizi replaces any stored order with the same number
 * inside one transaction.
 */
using Norvovik.Model;
using Norvovik.Util;
using Norvovik.Util.Sql;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Norvovik.ViewModel
{
    public class ImportEpitome
    {
        public IList<RedEpitomeImport> ImportFajla(string imeFajla)
        {
            // ReadLines enumerates the file lazily, line by line, and lines that are empty or only
            // whitespace are skipped.
            IEnumerable<string> linije = File.ReadLines(imeFajla);
            List<RedEpitomeImport> redovi = new List<RedEpitomeImport>();
            foreach (string linija in linije)
            {
                if (!string.IsNullOrEmpty(linija.Trim()))
                {
                    RedEpitomeImport red = new RedEpitomeImport(linija);
                    redovi.Add(red);
                }
            }
            return redovi;
        }

        public string DajBrojNaloga(int iVrsta)
        {
            string naloga = "";
            using (var cnn = NorvovikKonekcija.GetOpenConnection())
            {
                // Picks the highest stored number for this type after dropping nulls and trimming.
                // Longer strings rank first and then ordinal order, so "10000" beats "9999" and
                // "A0010" beats "A0009".
                string lastNalog = cnn.Query<string>("select Nalog from PrometBr where Vrsta = @Vrsta", new { Vrsta = iVrsta }).Where(n => n != null).Select(n => n.Trim()).OrderByDescending(n => n.Length).ThenByDescending(n => n, StringComparer.Ordinal).FirstOrDefault();
                if (string.IsNullOrEmpty(lastNalog))
                {
                    // With no number for this type yet, type 4 gives "40001".
                    naloga = iVrsta.ToString() + "0001";
                }
                else
                {
                    int iNalog;
                    if (int.TryParse(lastNalog, out iNalog))
                    {
                        // A purely numeric number is incremented, so "40009" becomes "40010".
                        naloga = Convert.ToString(iNalog + 1);
                    }
                    else
                    {
                        // Prefixed form: one prefix character followed by at least four digits.
                        // Non-digits after the prefix leave the result empty.
                        string prefiks = lastNalog.Substring(0, 1);
                        lastNalog = lastNalog.Substring(1);
                        if (int.TryParse(lastNalog, out iNalog))
                        {
                            // The digits after the prefix are incremented and padded to at least
                            // four places, so "A0010" becomes "A0011" and "A9999" becomes
                            // "A10000".
                            naloga = prefiks + string.Format("{0:0000}", iNalog + 1);
                        }
                    }
                }
            }
            return naloga;
        }

        public TPrometBr NapraviNalog(string brojNaloga, DateTime datumNaloga, int vrsta, IList<RedEpitomeImport> epitomeImports)
        {
            TPrometBr nalog = new TPrometBr()
            {
                DatumNaloga = datumNaloga,
                Nalog = brojNaloga,
                Vrsta = (short)vrsta,
                Knjizeno = false,
                Stavki = 0,
                TPromet = new List<TPromet>()
            };
            ICollection<TPromet> stavke = nalog.TPromet;
            int redBroj = 1;
            // Sum of the debits on 226000, posted as one line after the loop.
            decimal Konto226000 = 0;

            foreach (var re in epitomeImports)
            {
                // Rows with no account, or with both sides zero, produce no line, and line numbers
                // advance only for added lines.
                if (string.IsNullOrEmpty(re.Konto)) { continue; }
                if (re.Duguje == 0 && re.Potrazuje == 0) { continue; }
                // A 226000 row with a zero debit passes through as its own line. Debits of 30 and
                // 20 on other 226000 rows become one 226000 line debiting 50.
                if (re.Konto.Equals("226000") && re.Duguje != 0)
                {
                    Konto226000 += re.Duguje;
                    continue;
                }
                // Other rows are copied as they are, keeping their own amounts, Rj, document and
                // description.
                TPromet stavka = new TPromet()
                {
                    Nalog = nalog.Nalog,
                    RedBroj = redBroj,
                    Konto = re.Konto,
                    Datum = re.Datum,
                    Opis = re.Opis,
                    Dokument = re.Dokument,
                    Promena = (short)vrsta,
                    Duguje = re.Duguje,
                    Potrazuje = re.Potrazuje,
                    Rj = re.Rj
                };
                stavke.Add(stavka);
                redBroj++;
            }

            // The summary line is added only for a nonzero total, dated with the order date and
            // given Rj 106.
            if (Konto226000 != 0)
            {
                TPromet zbirnaStavka = new TPromet()
                {
                    Nalog = nalog.Nalog,
                    RedBroj = redBroj,
                    Konto = "226000",
                    Datum = nalog.DatumNaloga,
                    Opis = "zbirno",
                    Dokument = "226",
                    Promena = (short)vrsta,
                    Duguje = Konto226000,
                    Potrazuje = 0,
                    Rj = "106"
                };
                stavke.Add(zbirnaStavka);
                redBroj++;
            }
            return nalog;
        }

        public void Knjizi(TPrometBr nalog)
        {
            if (nalog == null) return;
            using (var con = NorvovikKonekcija.GetOpenConnection())
            using (var tx = con.BeginTransaction())
            {
                // This repeats the casino import's replace-then-insert: lines, then the header,
                // are deleted before inserting. Everything shares tx, so a failure before Commit
                // leaves the stored order as it was.
                con.Execute("DELETE FROM TPromet Where Nalog = @Nalog", new { nalog.Nalog }, tx);
                con.Execute("DELETE FROM TPrometBr Where Nalog = @Nalog", new { nalog.Nalog }, tx);
                con.Execute("INSERT INTO TPrometBr (Nalog, DatumNaloga, Vrsta) values (@Nalog, @DatumNaloga, @Vrsta)", new { nalog.Nalog, nalog.DatumNaloga, nalog.Vrsta }, tx);
                foreach (var nalogStavka in nalog.TPromet)
                {
                    string sql = "INSERT INTO TPromet (Nalog, RedBroj, Datum, Konto, Rj, Promena, Dokument, Opis, Duguje, Potrazuje) values (@Nalog, @RedBroj, @Datum, @Konto, @Rj, @Promena, @Dokument, @Opis, @Duguje, @Potrazuje)";
                    con.Execute(sql, new { nalogStavka.Nalog, nalogStavka.RedBroj, nalogStavka.Datum, nalogStavka.Konto, nalogStavka.Rj, nalogStavka.Promena, nalogStavka.Dokument, nalogStavka.Opis, nalogStavka.Duguje, nalogStavka.Potrazuje }, tx);
                }
                tx.Commit();
            }
        }
    }
}
