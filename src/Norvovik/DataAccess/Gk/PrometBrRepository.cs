/*
 * Reads and writes the PrometBr table, where each row is a document (nalog) with totals, and reads
 * its lines from the Promet table, using Dapper queries over connections from the injected
 * IConnectionFactory. Each method opens its own connection, runs one statement or a loop of
 * statements on it, and disposes it once the awaited work finishes. No connection or transaction
 * is kept between calls. Lookups pass filter values as Dapper parameters. Inserts round and format
 * the money totals into invariant-culture literals that become part of the SQL text, and pass the
 * other values as parameters.
 */
using Dapper;
using VelriTec;
using VelriTec.Models.Gk;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace Norvovik.DataAccess.Gk
{
    public class PrometBrRepository
    {
        /// <summary>
        /// Each method gets a fresh open connection from this factory and disposes it in a using
        /// block.
        /// </summary>
        private readonly IConnectionFactory _connectionFactory;

        public PrometBrRepository(IConnectionFactory connectionFactory)
        {
            _connectionFactory = connectionFactory;
        }

        /// <summary>
        /// Only forwards the string to the factory, because the repository stores no connection
        /// string of its own.
        /// </summary>
        public void SetConnectionString(string conString)
        {
            _connectionFactory.SetConnectionString(conString);
        }

        public async Task<IEnumerable<PrometBrDataModel>> FindAllPrometBr()
        {
            using (var db = this._connectionFactory.GetOpenConnection())
            {
                // Dapper's QueryAsync buffers by default, so all rows are read before the using
                // block disposes the connection.
                return await db.QueryAsync<PrometBrDataModel>("SELECT * FROM PrometBr Order by DatumNaloga, Nalog");
            }
        }

        public async Task<IEnumerable<PrometBrWsDataModel>> FindAllPrometBrWs()
        {
            using (var db = this._connectionFactory.GetOpenConnection())
            {
                // Runs the same query as FindAllPrometBr, but maps the rows onto the Ws model,
                // which also carries IdNalog, Referenca and Opis.
                return await db.QueryAsync<PrometBrWsDataModel>("SELECT * FROM PrometBr Order by DatumNaloga, Nalog");
            }
        }

        public async Task<IEnumerable<PrometBrDataModel>> FindAllPrometBrKupciDob()
        {
            using (var db = this._connectionFactory.GetOpenConnection())
            {
                // Builds one row per header that has lines on konto 2020 or 4330, skipping nalog
                // '000000'. Stavki counts only those matching lines, and the two sums add only
                // their Duguje and Potrazuje. For example, a nalog with lines on 2020, 4330 and
                // 5000 reports Stavki = 2.
                return await db.QueryAsync<PrometBrDataModel>(@"SELECT p.Nalog, p.DatumNaloga, count(s.Nalog) as Stavki, sum(Duguje) as UkupnoDuguje, sum(Potrazuje) as UkupnoPotrazuje  FROM PrometBr as p inner join Promet as s on p.Nalog = s.Nalog  Where s.Nalog <> '000000' and s.Nalog IN (Select Nalog from Promet Where Konto IN ('2020', '4330')) and s.Konto IN ('2020', '4330') group by p.DatumNaloga, p.Nalog Order by p.DatumNaloga, p.Nalog
");
            }
        }

        public async Task<IEnumerable<PrometBrDataModel>> FindAllPrometBrByNalog(string nalog)
        {
            using (var db = this._connectionFactory.GetOpenConnection())
            {
                // Returns a sequence, not a single row, so an unknown nalog gives an empty result
                // instead of an error.
                return await db.QueryAsync<PrometBrDataModel>("SELECT * FROM PrometBr Where Nalog = @nalog", new { nalog = nalog });
            }
        }

        public async Task<IEnumerable<PrometDataModel>> GetStavke(string nalog)
        {
            using (var db = this._connectionFactory.GetOpenConnection())
            {
                // Returns the lines of one nalog in RedBroj order. Their Duguje and Potrazuje are
                // the amounts that the header totals describe.
                return await db.QueryAsync<PrometDataModel>("SELECT * FROM Promet Where Nalog = @nalog Order by RedBroj", new { nalog = nalog });
            }
        }

        public async Task<IEnumerable<PrometDataModel>> GetStavkeKupciDobavljaci(string nalog)
        {
            using (var db = this._connectionFactory.GetOpenConnection())
            {
                // Like GetStavke, but keeps only the lines on konto 2020 and 4330, the same two
                // konta used by FindAllPrometBrKupciDob.
                return await db.QueryAsync<PrometDataModel>("SELECT * FROM Promet Where Nalog = @nalog and Konto IN ('2020', '4330') Order by RedBroj", new { nalog = nalog });
            }
        }


        public async Task<IEnumerable<PrometBrDataModel>> FindPrometBrByAll(string nalog, bool? knjizeno, short? vrsta, DateTime? datumNaloga, decimal? ukupnoDuguje, decimal? ukupnoPotrazuje, decimal? saldo, int? stavki)
        {
            using (var db = this._connectionFactory.GetOpenConnection())
            {
                // A null argument switches its condition off, so passing only vrsta = 1 returns
                // every header with Vrsta 1. With all arguments null, every row matches. Filled
                // arguments must match exactly, so dates and amounts need the stored value.
                return await db.QueryAsync<PrometBrDataModel>(@"SELECT * FROM PrometBr WHERE (@nalog IS NULL OR Nalog = @nalog) AND (@knjizeno IS NULL OR Knjizeno = @knjizeno) AND (@vrsta IS NULL OR Vrsta = @vrsta) AND (@datumNaloga IS NULL OR DatumNaloga = @datumNaloga) AND (@ukupnoDuguje IS NULL OR UkupnoDuguje = @ukupnoDuguje) AND (@ukupnoPotrazuje IS NULL OR UkupnoPotrazuje = @ukupnoPotrazuje) AND (@saldo IS NULL OR Saldo = @saldo) AND (@stavki IS NULL OR Stavki = @stavki)",
                         new { nalog, knjizeno, vrsta, datumNaloga, ukupnoDuguje, ukupnoPotrazuje, saldo, stavki });
            }
        }

        public async Task<IEnumerable<PrometDataModel>> FindPrometByNalog(string nalog, bool kupciDobavljaci)
        {
            using (var db = this._connectionFactory.GetOpenConnection())
            {
                // Unlike GetStavke, this query has no ORDER BY, so the order of the lines is not
                // fixed.
                var upit = @"SELECT * FROM Promet WHERE (Nalog = @nalog)";
                if (kupciDobavljaci)
                {
                    // The appended text is a constant, so nalog stays the only parameter,
                    // whichever branch runs.
                    upit += @" and Konto IN ('2020', '4330')";
                }
                return await db.QueryAsync<PrometDataModel>(upit, new { nalog = nalog });
            }
        }

        public async Task<IEnumerable<PrometBrDataModel>> FindPrometBrByAny(string nalog, bool? knjizeno, short? vrsta, DateTime? datumNaloga, decimal? ukupnoDuguje, decimal? ukupnoPotrazuje, decimal? saldo, int? stavki)
        {
            using (var db = _connectionFactory.GetOpenConnection())
            {
                // The conditions are joined with OR, so a row is returned if any filled argument
                // matches it. With all arguments null, no condition can be true and the result is
                // empty.
                return await db.QueryAsync<PrometBrDataModel>(@"SELECT * FROM PrometBr WHERE (@nalog IS NOT NULL AND Nalog = @nalog) OR (@knjizeno IS NOT NULL AND Knjizeno = @knjizeno) OR (@vrsta IS NOT NULL AND Vrsta = @vrsta) OR (@datumNaloga IS NOT NULL AND DatumNaloga = @datumNaloga) OR (@ukupnoDuguje IS NOT NULL AND UkupnoDuguje = @ukupnoDuguje) OR (@ukupnoPotrazuje IS NOT NULL AND UkupnoPotrazuje = @ukupnoPotrazuje) OR (@saldo IS NOT NULL AND Saldo = @saldo) OR (@stavki IS NOT NULL AND Stavki = @stavki)",
                     new { nalog, knjizeno, vrsta, datumNaloga, ukupnoDuguje, ukupnoPotrazuje, saldo, stavki });
            }
        }

        public async Task<int> CreatePrometBr(
            string nalog, bool knjizeno, int vrsta,
            DateTime? datumNaloga, decimal? ukupnoDuguje, decimal? ukupnoPotrazuje, decimal? saldo, int? stavki)
        {
            using (var db = _connectionFactory.GetOpenConnection())
            {
                // Rounds to two places and then writes four, e.g. 120.456 becomes 120.46 and then
                // "120.4600". A null total is written as "0.0000".
                var duguje = decimal.Round(ukupnoDuguje ?? 0, 2).ToString("0.0000", CultureInfo.InvariantCulture);
                var potrazuje = decimal.Round(ukupnoPotrazuje ?? 0, 2).ToString("0.0000", CultureInfo.InvariantCulture);
                // Saldo is taken from the unrounded totals, e.g. 120.456 - 20.1 = 100.356, which
                // is written as "100.36".
                var saldot = ((ukupnoDuguje ?? 0) - (ukupnoPotrazuje ?? 0)).ToString("0.00", CultureInfo.InvariantCulture);

                // The invariant culture keeps a dot as the decimal separator. A comma from another
                // culture would split one value into two in the VALUES list.
                var upit = @"INSERT INTO PrometBr (Nalog, Knjizeno, Vrsta, DatumNaloga, UkupnoDuguje, UkupnoPotrazuje, Saldo, Stavki) VALUES (@nalog, @knjizeno, @vrsta, @datumNaloga, " +
                    duguje + ", " + potrazuje + ", " + saldot + ", @stavki)";
                // Returns whatever scalar the INSERT statement produces, converted by Dapper to
                // int.
                return await db.ExecuteScalarAsync<int>(upit,
                        new
                        {
                            nalog,
                            knjizeno,
                            vrsta,
                            datumNaloga,
                            stavki
                        });
            }
        }

        public async Task<int> CreatePrometBrWs(
            string nalog, string idNalog, string referenca, string opis, bool knjizeno, int vrsta,
            DateTime? datumNaloga, decimal? ukupnoDuguje, decimal? ukupnoPotrazuje, decimal? saldo, int? stavki)
        {
            using (var db = _connectionFactory.GetOpenConnection())
            {
                var duguje = decimal.Round(ukupnoDuguje ?? 0, 2).ToString("0.0000", CultureInfo.InvariantCulture);
                var potrazuje = decimal.Round(ukupnoPotrazuje ?? 0, 2).ToString("0.0000", CultureInfo.InvariantCulture);
                // The rounding and formatting are the same as in CreatePrometBr. This variant also
                // writes IdNalog, Referenca and Opis as parameters.
                var saldot = ((ukupnoDuguje ?? 0) - (ukupnoPotrazuje ?? 0)).ToString("0.00", CultureInfo.InvariantCulture);

                var upit = @"INSERT INTO PrometBr (Nalog, IdNalog, Referenca, Opis, Knjizeno, Vrsta, DatumNaloga, UkupnoDuguje, UkupnoPotrazuje, Saldo, Stavki) VALUES (@nalog, @idNalog, @referenca, @opis, @knjizeno, @vrsta, @datumNaloga, " +
                    duguje + ", " + potrazuje + ", " + saldot + ", @stavki)";
                return await db.ExecuteScalarAsync<int>(upit,
                        new
                        {
                            nalog,
                            idNalog,
                            referenca,
                            opis,
                            knjizeno,
                            vrsta,
                            datumNaloga,
                            stavki
                        });
            }
        }

        public async Task<int> CreatePrometBrNalozi(IEnumerable<PrometBrDataModel> nalozi)
        {
            int totalRowsAffected = 0;

            using (var db = _connectionFactory.GetOpenConnection())
            {
                // Each header gets its own INSERT on the one connection. If one throws, the loop
                // stops and the later headers are not sent.
                foreach (PrometBrDataModel nalog in nalozi)
                {
                    var duguje = decimal.Round(nalog.UkupnoDuguje ?? 0, 2).ToString("0.0000", CultureInfo.InvariantCulture);
                    var potrazuje = decimal.Round(nalog.UkupnoPotrazuje ?? 0, 2).ToString("0.0000", CultureInfo.InvariantCulture);
                    var saldo = ((nalog.UkupnoDuguje ?? 0) - (nalog.UkupnoPotrazuje ?? 0)).ToString("0.00", CultureInfo.InvariantCulture);

                    var upit = @"INSERT INTO PrometBr (Nalog, Knjizeno, Vrsta, DatumNaloga, UkupnoDuguje, UkupnoPotrazuje, Saldo, Stavki) VALUES (@nalog, @knjizeno, @vrsta, @datumNaloga, " +
                    duguje + ", " + potrazuje + ", " + saldo + ", @stavki)";
                    var rowsAffected = await db.ExecuteScalarAsync<int>(upit,
                        new
                        {
                            nalog = nalog.Nalog,
                            knjizeno = nalog.Knjizeno,
                            vrsta = nalog.Vrsta,
                            datumNaloga = nalog.DatumNaloga,
                            stavki = nalog.Stavki
                        });

                    // Adds up the scalar results of the separate inserts, and stays 0 for an empty
                    // input.
                    totalRowsAffected = totalRowsAffected + rowsAffected;
                }

                return totalRowsAffected;
            }
        }

        public async Task<int> CreatePrometBrNaloziWs(IEnumerable<PrometBrWsDataModel> nalozi)
        {
            int totalRowsAffected = 0;

            using (var db = _connectionFactory.GetOpenConnection())
            {
                // Same loop as CreatePrometBrNalozi, for the Ws model with its three extra text
                // columns.
                foreach (PrometBrWsDataModel nalog in nalozi)
                {
                    var duguje = decimal.Round(nalog.UkupnoDuguje ?? 0, 2).ToString("0.0000", CultureInfo.InvariantCulture);
                    var potrazuje = decimal.Round(nalog.UkupnoPotrazuje ?? 0, 2).ToString("0.0000", CultureInfo.InvariantCulture);
                    var saldo = ((nalog.UkupnoDuguje ?? 0) - (nalog.UkupnoPotrazuje ?? 0)).ToString("0.00", CultureInfo.InvariantCulture);

                    var upit = @"INSERT INTO PrometBr (Nalog, IdNalog, Referenca, Opis, Knjizeno, Vrsta, DatumNaloga, UkupnoDuguje, UkupnoPotrazuje, Saldo, Stavki) VALUES (@nalog, @idNalog, @referenca, @opis, @knjizeno, @vrsta, @datumNaloga, " +
                    duguje + ", " + potrazuje + ", " + saldo + ", @stavki)";
                    var rowsAffected = await db.ExecuteScalarAsync<int>(upit,
                        new
                        {
                            nalog = nalog.Nalog,
                            idNalog = nalog.IdNalog,
                            referenca = nalog.Referenca,
                            opis = nalog.Opis,
                            knjizeno = nalog.Knjizeno,
                            vrsta = nalog.Vrsta,
                            datumNaloga = nalog.DatumNaloga,
                            stavki = nalog.Stavki
                        });

                    totalRowsAffected = totalRowsAffected + rowsAffected;
                }

                return totalRowsAffected;
            }
        }

    }
}
