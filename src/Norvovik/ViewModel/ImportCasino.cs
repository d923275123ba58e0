/*
 * Turns a casino report read from an Excel file into a posting order and stores it. ImportFajla
 * yields the report rows, and DajBrojNaloga proposes the next order number. NapraviNalog maps each
 * row to a debit or credit line chosen by its account. While it loops it keeps running totals for
 * a few accounts, then appends them as summary lines after the row lines. Knjizi writes the order
 * and its lines in one transaction, replacing any order already stored under the same number.
 */
using Norvovik.Model;
using Norvovik.Model.Cylavia;
using Norvovik.Properties;
using Norvovik.Util;
using Norvovik.Util.Sql;
using System;
using System.Collections.Generic;
using System.Linq;
using Settings = Norvovik.Properties.Settings;

namespace Norvovik.ViewModel
{
    public class ImportCasino
    {
        /// <summary>
        /// Parsing is left entirely to ExcelImporterCasino, and its rows are returned without
        /// filtering.
        /// </summary>
        public IList<RedCasino> ImportFajla(string imeFajla)
        {
            ExcelImporterCasino e = new ExcelImporterCasino();
            return e.ImportFajl(imeFajla);
        }

        public string DajBrojNaloga(int iVrsta)
        {
            // Stays empty when the highest stored number can't be parsed as an int, so callers get
            // an empty number rather than an exception.
            string naloga = "";
            using (var cnn = NorvovikKonekcija.GetOpenConnection())
            {
                // MAX over an empty set yields one NULL row, so FirstOrDefault gives null both
                // then and when no row comes back.
                string lastNalog = cnn.Query<string>("select MAX(Nalog) MAXNALOG from PrometBr where Vrsta = 4").FirstOrDefault();
                if (string.IsNullOrEmpty(lastNalog))
                {
                    // With no earlier order, the number is the type followed by 0001; for example,
                    // iVrsta 4 gives "40001".
                    naloga = iVrsta.ToString() + "0001";
                }
                else
                {
                    int iNalog;
                    if (int.TryParse(lastNalog, out iNalog))
                    {
                        // The next number is the previous one plus one, so "40057" becomes
                        // "40058"; no padding is applied.
                        naloga = Convert.ToString(iNalog + 1);
                    }
                }
            }
            return naloga;
        }

        public TPrometBr NapraviNalog(string brojNaloga, DateTime datumNaloga, short vrsta, IList<RedCasino> casinoReport)
        {
            // Sign flip used only for account 674100, whose credit starts as -Amount and ends as
            // +Amount.
            int predznak = -1;
            TPrometBr nalog = new TPrometBr()
            {
                DatumNaloga = datumNaloga,
                Nalog = brojNaloga,
                Vrsta = vrsta,
                Knjizeno = false,
                Stavki = 0,
                TPromet = new List<TPromet>()
            };
            // stavke refers to nalog.TPromet, so every Add here fills the order that is returned.
            ICollection<TPromet> stavke = nalog.TPromet;
            // Line numbers start at 1 and advance only when a line is added, so skipped rows leave
            // no gaps.
            int redBroj = 1;
            // These totals become the summary lines appended after the loop rather than lines of
            // their own.
            decimal Konto243100 = 0;
            decimal incaso = 0;
            decimal incasoU = 0;
            decimal obisk = 0;

            foreach (var re in casinoReport)
            {
                // Rows without an account, or with a zero amount, produce no line.
                if (!string.IsNullOrEmpty(re.Konto))
                {
                    if (re.Amount == 0) { continue; }
                    // 243100 rows are not posted one by one: their amounts are summed here and
                    // posted once, negated, after the loop.
                    if (re.Konto == "243100")
                    {
                        Konto243100 += re.Amount;
                        continue;
                    }
                    // Date, description and station come from the row, and Rj defaults to 200; the
                    // branches below may override Dokument, Rj and both amounts.
                    TPromet stavka = new TPromet()
                    {
                        Nalog = nalog.Nalog,
                        RedBroj = redBroj,
                        Konto = re.Konto,
                        Datum = re.GameDate,
                        Opis = re.Movement,
                        Dokument = re.Station,
                        Promena = vrsta,
                        Rj = "200"
                    };
                    // A flag starting with C credits the amount, and anything else debits it. Only
                    // accounts matching none of the branches below keep this choice, since every
                    // branch sets both sides again.
                    if (re.CreditDebit.StartsWith("C"))
                    {
                        stavka.Duguje = 0;
                        stavka.Potrazuje = re.Amount;
                    }
                    else
                    {
                        stavka.Duguje = re.Amount;
                        stavka.Potrazuje = 0;
                    }
                    // Accounts starting with 6 default to a credit of the negated amount, and the
                    // revenue branches restore the positive amount. 618001 is tested before the
                    // general 618 prefix, and that prefix before the configured list, so a listed
                    // account reaches the list check only if it doesn't start with 618.
                    if (re.Konto.StartsWith("6"))
                    {
                        // The setting is split on commas, and fewer than two entries, including an
                        // empty setting, falls back to the built-in list.
                        string[] prihodi = Settings.Default.ImportCasinoOstaliPrihodi.Split(',');
                        string[] defPrihodi = { "618101", "618102", "618103", "618104", "618105", "618106", "618107", "618108", "618109", "618110", "618112" };
                        if (prihodi.Length < 2) { prihodi = defPrihodi; };
                        stavka.Duguje = 0;
                        stavka.Potrazuje = -re.Amount;
                        //Prihod
                        if (re.Konto.Equals("618001"))  //Prihod promo
                        {
                            stavka.Potrazuje = re.Amount;
                            stavka.Rj = "201";
                            stavka.Dokument = "realizacija";
                        }
                        else if (re.Konto.StartsWith("618"))   //Prihod od igara na sreću
                        {
                            stavka.Potrazuje = re.Amount;
                            stavka.Rj = "202";
                            stavka.Dokument = "realizacija";
                        }
                        else if (prihodi.Contains(re.Konto))
                        {
                            stavka.Potrazuje = re.Amount;
                            stavka.Rj = "202";
                            stavka.Dokument = "realizacija";
                        }
                        else if (stavka.Konto.Equals("659101"))  //Provizija Provizija Centax
                        {
                            stavka.Dokument = "provizija centax";
                        }
                        else if (stavka.Konto.Equals("674100"))   //Viskovi na zarezima
                        {
                            stavka.Dokument = "višak";
                            // Potrazuje is -Amount at this point, so multiplying by -1 gives
                            // +Amount; for example, Amount 12.50 ends as a credit of 12.50.
                            stavka.Potrazuje *= predznak;
                        }
                        else
                        {
                            stavka.Dokument = "..";
                        }
                    }
                    else if (re.Konto.Equals("892000"))     //Prihodi od Drugih delatonsti
                    {
                        stavka.Potrazuje = re.Amount;
                        // obisk feeds the 897000 summary debit that is added after the loop.
                        obisk = re.Amount;
                        stavka.Duguje = 0;
                        stavka.Dokument = "obisk";
                    }
                    else if (re.Konto.Equals("897000"))    //Računi po kojima je plaćen obiašk
                    {
                        stavka.Potrazuje = 0;
                        stavka.Duguje = re.Amount;
                        stavka.Dokument = "obisk";
                    }
                    else if (re.Konto.StartsWith("896")) //Ostali poslovni prihodi Promo GF
                    {
                        // 896 rows are credited with the negated amount, so 200 becomes a credit
                        // of -200.
                        stavka.Potrazuje = -re.Amount;
                        stavka.Duguje = 0;
                        stavka.Dokument = "incaso";
                    }
                    else if (re.Konto.StartsWith("8940"))    //Naplata UF svi legalni posloivi
                    {
                        // This branch is tested before the general 894 prefix, so 8940 and 8941
                        // rows land in their own branches. 8940 and other 894 rows add to incaso,
                        // while 8941 rows add to incasoU.
                        stavka.Duguje = re.Amount;
                        stavka.Potrazuje = 0;
                        stavka.Dokument = "incaso";
                        incaso += re.Amount;
                    }
                    else if (re.Konto.StartsWith("8941"))    //Naplata UF svi legalni posloivi
                    {
                        stavka.Duguje = re.Amount;
                        stavka.Potrazuje = 0;
                        stavka.Dokument = "incaso UF";
                        incasoU += re.Amount;
                    }
                    else if (re.Konto.StartsWith("894"))    //Naplata UF svi legalni posloivi
                    {
                        stavka.Duguje = re.Amount;
                        stavka.Potrazuje = 0;
                        stavka.Dokument = "incaso";
                        incaso += re.Amount;
                    }
                    else if (re.Konto.Equals("204001") || re.Konto.Equals("204002") || re.Konto.Equals("204003")) //Kreditne kartice Visa Master Diners
                    {
                        // Like the other 2 accounts below, card accounts are debited with the
                        // negated amount, so 100 in the report becomes a debit of -100.
                        stavka.Duguje = -re.Amount;
                        stavka.Potrazuje = 0;
                        stavka.Dokument = "kreditne kartice";
                    }
                    else if (re.Konto.Equals("242001")) //Centax čekovi
                    {
                        stavka.Duguje = -re.Amount;
                        stavka.Potrazuje = 0;
                        stavka.Dokument = "centax ček";
                    }
                    else if (re.Konto.Equals("226300"))   //Falsifikati
                    {
                        stavka.Duguje = -re.Amount;
                        stavka.Potrazuje = 0;
                        stavka.Dokument = "falsifikati";
                    }
                    else if (re.Konto.Equals("247001"))   //Novac na putu
                    {
                        stavka.Duguje = -re.Amount;
                        stavka.Potrazuje = 0;
                        stavka.Dokument = "odvod gotovine";
                    }
                    else if (re.Konto.Equals("226100"))   //Komanda za isporuku;
                    {
                        stavka.Duguje = -re.Amount;
                        stavka.Potrazuje = 0;
                        stavka.Dokument = "profaktura";
                    }
                    else if (re.Konto.StartsWith("2"))    //Promo nalozi, palove kartice i SC naplata
                    {
                        // This catches every remaining account starting with 2, so the specific 2
                        // accounts above must stay before it.
                        stavka.Duguje = -re.Amount;
                        stavka.Potrazuje = 0;
                        stavka.Dokument = " ";
                    }
                    else if (re.Konto.Equals("439001")) //Revizija trošakaZzV PT
                    {
                        // 439001 and 430500 are tested before the general 4 prefix, which credits
                        // the positive amount instead.
                        stavka.Duguje = 0;
                        stavka.Potrazuje = -re.Amount;
                        stavka.Dokument = "žvpt ";
                    }
                    else if (re.Konto.Equals("430500")) //Porez i prispevki iz plač v breme delodajalca
                    {
                        stavka.Duguje = -re.Amount;
                        stavka.Potrazuje = 0;
                        stavka.Dokument = " ";
                    }
                    else if (re.Konto.StartsWith("4")) //Obračunani PiD
                    {
                        stavka.Duguje = 0;
                        stavka.Potrazuje = re.Amount;
                        stavka.Dokument = ". ";
                    }
                    else if (re.Konto.StartsWith("5")) //Ostali troškovi
                    {
                        stavka.Duguje = -re.Amount;
                        stavka.Potrazuje = 0;
                        stavka.Dokument = ". ";
                        if (stavka.Konto.Equals("578201"))  //Manjak blagajne
                        {
                            // Duguje is -Amount here. Amount 30 gives Duguje -30 and the
                            // returned-shortage label, while Amount -30 gives Duguje 30 and the
                            // shortage label.
                            stavka.Dokument = stavka.Duguje < 0 ? "vraćanje manjka" : "manjak";
                        }
                        if (stavka.Konto.Equals("535300"))  //Promo zetoni
                        {
                            stavka.Dokument = "promo žetoni";
                        }
                    }
                    // Every row that passed the early skips ends here as exactly one line.
                    stavke.Add(stavka);
                    redBroj++;
                }
            }

            // The summary lines follow the row lines. This 896000 line credits the sum of the 8940
            // and other 894 debits and is added even when that sum is zero.
            TPromet incasostavka = new TPromet()
            {
                Nalog = nalog.Nalog,
                RedBroj = redBroj,
                Konto = "896000",
                Datum = nalog.DatumNaloga,
                Opis = "incaso",
                Duguje = 0,
                Potrazuje = incaso,
                Promena = vrsta,
                Rj = "200"
            };
            stavke.Add(incasostavka);
            redBroj++;
            // The 896001 line appears only when the 8941 total is nonzero.
            if (incasoU != 0)
            {
                TPromet incasoUstavka = new TPromet()
                {
                    Nalog = nalog.Nalog,
                    RedBroj = redBroj,
                    Konto = "896001",
                    Datum = nalog.DatumNaloga,
                    Opis = "incaso",
                    Duguje = 0,
                    Potrazuje = incasoU,
                    Promena = vrsta,
                    Rj = "200"
                };
                stavke.Add(incasoUstavka);
                redBroj++;
            }

            // The 897000 debit carries obisk and is always added, with 0 when no 892000 row was
            // seen.
            TPromet obiskstavka = new TPromet()
            {
                Nalog = nalog.Nalog,
                RedBroj = redBroj,
                Konto = "897000",
                Datum = nalog.DatumNaloga,
                Opis = "obisk",
                Duguje = obisk,
                Potrazuje = 0,
                Promena = vrsta,
                Rj = "200"
            };
            stavke.Add(obiskstavka);
            redBroj++;

            // The 243100 total is credited with its sign flipped, so rows of 100 and 50 give a
            // credit of -150. Its description is the order date in the current culture's
            // short-date form.
            TPromet Nalog243100Stavka = new TPromet()
            {
                Nalog = nalog.Nalog,
                RedBroj = redBroj,
                Konto = "243100",
                Datum = nalog.DatumNaloga,
                Opis = string.Format("{0:d}", nalog.DatumNaloga),
                Duguje = 0,
                Potrazuje = -Konto243100,
                Promena = vrsta,
                Rj = "200"
            };
            stavke.Add(Nalog243100Stavka);
            // Nothing is written to the database here; Knjizi does that.
            return nalog;
        }

        public void Knjizi(TPrometBr nalog)
        {
            // A null order is ignored without error.
            if (nalog == null) return;
            using (var con = NorvovikKonekcija.GetOpenConnection())
            using (var tx = con.BeginTransaction())
            {
                // Lines are deleted before the header, and both before inserting, so posting an
                // existing number replaces that order instead of adding to it. Every statement
                // runs in tx, and an exception before Commit disposes the transaction uncommitted,
                // which rolls it back.
                con.Execute("DELETE FROM TPromet Where Nalog = @Nalog", new { nalog.Nalog }, tx);
                con.Execute("DELETE FROM TPrometBr Where Nalog = @Nalog", new { nalog.Nalog }, tx);
                // Only the number, date and type go into the header, and Knjizeno and Stavki from
                // NapraviNalog are not written.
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
