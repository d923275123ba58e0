/*
 * Reads, inserts, updates and deletes lines in the Promet table, where each line is keyed by its
 * nalog and RedBroj, using Dapper over connections from the injected IConnectionFactory. Each
 * method opens and disposes its own connection. The batch insert CreatePrometNalog alone can open
 * that connection with an explicit connection string. The single and batch inserts handle amounts
 * in different ways: CreatePromet sends them as text parameters, and CreatePrometNalog rounds them
 * and writes them into the SQL text.
 */
using Dapper;
using VelriTec;
using VelriTec.Models.Gk;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Threading.Tasks;

namespace Norvovik.DataAccess.Gk
{
    public class PrometRepository
    {
        /// <summary>
        /// Source of every connection. Methods never share a connection.
        /// </summary>
        private readonly IConnectionFactory _connectionFactory;

        public PrometRepository(IConnectionFactory connectionFactory)
        {
            _connectionFactory = connectionFactory;
        }

        public void SetConnectionString(string conString)
        {
            _connectionFactory.SetConnectionString(conString);
        }

        public async Task<PrometDataModel> GetPromet(string nalog, int redBroj)
        {
            using (IDbConnection db = this._connectionFactory.GetOpenConnection())
            {
                // QuerySingleAsync throws when no line or more than one line matches the nalog and
                // RedBroj pair.
                return await db.QuerySingleAsync<PrometDataModel>("SELECT * FROM Promet WHERE Nalog = @nalog AND RedBroj = @redBroj", new { nalog, redBroj });
            }
        }

        public async Task<IEnumerable<PrometDataModel>> GetPrometNalog(string nalog)
        {
            using (IDbConnection db = this._connectionFactory.GetOpenConnection())
            {
                return await db.QueryAsync<PrometDataModel>("SELECT * FROM Promet WHERE Nalog = @nalog order by RedBroj", new { nalog });
            }
        }

        public async Task<IEnumerable<PrometDataModel>> FindAllPromet()
        {
            using (IDbConnection db = this._connectionFactory.GetOpenConnection())
            {
                // Reads the whole table with no filter or ordering.
                return await db.QueryAsync<PrometDataModel>("SELECT * FROM Promet");
            }
        }

        public async Task<IEnumerable<PrometDataModel>> FindPrometByAll(string nalog = null, int? redBroj = null, int? dnevnik = null, string rJ = null, string konto = null, string partner = null, string dokument = null, DateTime? datum = null, short? promena = null, string opis = null, decimal? duguje = null, decimal? potrazuje = null, DateTime? valuta = null, DateTime? datumDnevnika = null, int? protokol = null)
        {
            using (IDbConnection db = this._connectionFactory.GetOpenConnection())
            {
                // Each argument defaults to null and then drops its condition, so callers can name
                // only the fields they filter on. Calling it with no arguments returns every line.
                return await db.QueryAsync<PrometDataModel>("SELECT * FROM Promet WHERE (@nalog IS NULL OR Nalog = @nalog) AND (@redBroj IS NULL OR RedBroj = @redBroj) AND (@dnevnik IS NULL OR Dnevnik = @dnevnik) AND (@rJ IS NULL OR RJ = @rJ) AND (@konto IS NULL OR Konto = @konto) AND (@partner IS NULL OR Partner = @partner) AND (@dokument IS NULL OR Dokument = @dokument) AND (@datum IS NULL OR Datum = @datum) AND (@promena IS NULL OR Promena = @promena) AND (@opis IS NULL OR Opis = @opis) AND (@duguje IS NULL OR Duguje = @duguje) AND (@potrazuje IS NULL OR Potrazuje = @potrazuje) AND (@valuta IS NULL OR Valuta = @valuta) AND (@datumDnevnika IS NULL OR DatumDnevnika = @datumDnevnika) AND (@protokol IS NULL OR Protokol = @protokol)",
                                         new { nalog, redBroj, dnevnik, rJ, konto, partner, dokument, datum, promena, opis, duguje, potrazuje, valuta, datumDnevnika, protokol });
            }
        }

        public async Task<int> CreatePromet(string nalog, int redBroj, int? analitika, string rJ, string konto, string partner, string dokument, DateTime? datum, int? promena, string opis, decimal? duguje, decimal? potrazuje, DateTime? valuta, DateTime? datumDnevnika, int? protokol)
        {
            using (IDbConnection db = this._connectionFactory.GetOpenConnection())
            {
                // Unlike the batch insert, this one also writes Analitika. The amounts are not
                // rounded here, and ExecuteAsync returns the affected row count.
                return await db.ExecuteAsync("INSERT INTO Promet (Nalog, RedBroj, RJ, Konto, Partner, Analitika, Dokument, Datum, Promena, Opis, Duguje, Potrazuje, Valuta, DatumDnevnika, Protokol) VALUES (@nalog, @redBroj, @rJ, @konto, @partner, @analitika, @dokument, @datum, @promena, @opis, @duguje, @potrazuje, @valuta, @datumDnevnika, @protokol)",
                        new
                        {
                            nalog,
                            redBroj,
                            rJ,
                            konto,
                            partner,
                            analitika,
                            dokument,
                            datum,
                            promena,
                            opis,
                            duguje = new DbString{ Value = duguje.GetValueOrDefault(0).ToString("0.0000", CultureInfo.InvariantCulture), Length = 50 },
                            potrazuje = new DbString { Value = potrazuje.GetValueOrDefault(0).ToString("0.0000", CultureInfo.InvariantCulture), Length = 50 },
                            valuta,
                            datumDnevnika,
                            protokol
                        });
            }
        }

        /// <summary>
        /// A non-null conString is passed to the factory for this call's connection only.
        /// </summary>
        public async Task<int> CreatePrometNalog(IEnumerable<PrometDataModel> stavkeNaloga, string conString = null)
        {
            Int32 brStavki = 0;

            using (IDbConnection db = this._connectionFactory.GetOpenConnection(conString))
            {
                foreach (PrometDataModel stavkaNaloga in stavkeNaloga)
                {
                    var nalog = stavkaNaloga.Nalog;
                    var redBroj = stavkaNaloga.RedBroj;
                    var rJ = stavkaNaloga.RJ;
                    var konto = stavkaNaloga.Konto;
                    var partner = stavkaNaloga.Partner;
                    // Dokument is cut to its first 30 characters. A null Dokument stays null.
                    var dokument = stavkaNaloga.Dokument?.Length > 30 ? stavkaNaloga.Dokument.Substring(0, 30) : stavkaNaloga.Dokument;
                    var datum = stavkaNaloga.Datum;
                    var promena = stavkaNaloga.Promena;
                    var opis = stavkaNaloga.Opis;
                    // Rounds to two places, e.g. 5.678 becomes 5.68, which is later written as
                    // "5.6800". A null amount becomes 0.
                    var duguje = decimal.Round(stavkaNaloga.Duguje ?? 0, 2);
                    var potrazuje = decimal.Round(stavkaNaloga.Potrazuje ?? 0, 2);
                    var valuta = stavkaNaloga.Valuta;
                    var datumDnevnika = stavkaNaloga.DatumDnevnika;
                    var protokol = stavkaNaloga.Protokol;
                    var zatv = stavkaNaloga.ZATV;

                    // The invariant culture keeps a dot as the separator, because these strings
                    // are put straight into the SQL VALUES list.
                    var dugujeDataT = duguje.ToString("0.0000", CultureInfo.InvariantCulture);
                    var potrazujeDataT = potrazuje.ToString("0.0000", CultureInfo.InvariantCulture);

                    var upit = @"INSERT INTO Promet (Nalog, RedBroj, RJ, Konto, Partner, Dokument, Datum, Promena, Opis, Duguje, Potrazuje, Valuta, DatumDnevnika, Protokol) VALUES (@nalog, @redBroj, @rJ, @konto, @partner, @dokument, @datum, @promena, @opis, " +
                    dugujeDataT + ", " + potrazujeDataT + ", @valuta, @datumDnevnika, @protokol)";

                    // Lines are inserted one at a time. An exception stops the loop, and lines
                    // sent before it are not undone here.
                    var brStavkiNaloga = await db.ExecuteAsync(upit,
                        new
                        {
                            nalog,
                            redBroj,
                            rJ,
                            konto,
                            partner,
                            dokument,
                            datum,
                            promena,
                            opis,
                            valuta,
                            datumDnevnika,
                            protokol
                        });
                    // Adds up the affected-row counts. An empty input returns 0.
                    brStavki = brStavki + brStavkiNaloga;
                }
                return brStavki;
            }
        }

        public async Task<int> UpdatePromet(string nalog, int redBroj, int dnevnik, string konto_Stari, string konto_Novi, string rJ, string konto, string partner, string dokument, DateTime? datum, short? promena, string opis, decimal? duguje, decimal? potrazuje, DateTime? valuta, DateTime? datumDnevnika, int? protokol, bool? zATV, string izvod, int? operater, int? ios, string putnik, string acNalog, decimal? uplata)
        {
            using (IDbConnection db = this._connectionFactory.GetOpenConnection())
            {
                // SET and WHERE use the same nalog and redBroj, so the key columns keep their
                // values and only the matched line changes. The result is 0 when no line matches.
                return await db.ExecuteAsync("UPDATE Promet SET Nalog = @nalog, RedBroj = @redBroj, RJ = @rJ, Konto = @konto, Partner = @partner, Dokument = @dokument, Datum = @datum, Promena = @promena, Opis = @opis, Duguje = @duguje, Potrazuje = @potrazuje, Valuta = @valuta, DatumDnevnika = @datumDnevnika, Protokol = @protokol WHERE Nalog = @nalog AND RedBroj = @redBroj",
                   new { nalog, redBroj, dnevnik, rJ, konto, partner, dokument, datum, promena, opis, duguje, potrazuje, valuta, datumDnevnika, protokol});
            }
        }

        public async Task<int> DeletePromet(string nalog, int redBroj)
        {
            using (IDbConnection db = this._connectionFactory.GetOpenConnection())
            {
                // Returns the number of lines deleted, which is 0 when the key matches nothing.
                return await db.ExecuteAsync("DELETE Promet WHERE Nalog = @nalog AND RedBroj = @redBroj", new { nalog, redBroj });
            }
        }

    }
}
