/*
 * Records cash register deposit and withdrawal operations as JSON in the FiscalLog table, in rows
 * with Tip 3 and Cash set. Create writes one row per tax ID, register code and exact timestamp.
 * The readers select Tip 3 rows by tax ID, register and a calendar-day window. They then
 * deserialize each row's Data and separate deposits from withdrawals by the Operation field,
 * because that field lives only inside the JSON. Reads order by _id, so insertion order decides
 * which deposit counts as the latest, and every method opens and disposes its own connection.
 */
using Dapper;
using VelriTec.Data;
using Fiskalizacija.Models;
using Fiskalizacija.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;

namespace Fiskalizacija.Data.Sql
{
    public class DepositSqlRepostitory : IDepositRepostitory
    {
        /// <summary>
        /// Factory from which each method takes a fresh open connection.
        /// </summary>
        private readonly VelriTec.Data.IConnectionFactory _connectionFactory;

        public DepositSqlRepostitory(VelriTec.Data.IConnectionFactory connectionFactory)
        {
            _connectionFactory = connectionFactory;
        }

        /// <summary>
        /// The duplicate check matches Tip, tax ID, register and the exact timestamp. A second
        /// entry with the same ChangeDateTime for the same tax ID and register is silently skipped.
        /// </summary>
        public async Task Create(CashDepositDto cashDepositDto)
        {
            using (var con = _connectionFactory.GetOpenConnection())
            {
                //provera.
                var log = await con.QueryFirstOrDefaultAsync<FiscalLog>
                    ($"select * from FiscalLog where Tip = 3 and Datum = @datum and Pib = @pib and Tcr = @tcr",
                    new { datum = cashDepositDto.ChangeDateTime, pib = cashDepositDto.Pib, tcr = cashDepositDto.TCRCode });

                if (log != null)
                {
                    return;
                }

                // The full DTO, including Operation, is stored as JSON; the readers rely on this
                // to tell deposits from withdrawals.
                var ser = JsonSerializer.Serialize(cashDepositDto, Konstante.JsonOptions);
                // Broj is fixed at 0, and Godina is taken from the year of ChangeDateTime, so the
                // year column always agrees with Datum.
                await con.ExecuteAsync(
                    "INSERT INTO FiscalLog (Cash, Tcr, Pib, Godina, Datum, Broj, Data, tip) values (@Cash, @Tcr, @Pib, @Godina, @Datum, @Broj,  @billStr, 3);",
                    new
                    {
                        Cash = true,
                        Tcr = cashDepositDto.TCRCode,
                        cashDepositDto.Pib,
                        Godina = cashDepositDto.ChangeDateTime.Year,
                        Datum = cashDepositDto.ChangeDateTime,
                        Broj = 0,
                        billStr = ser,
                    });
                
            }
        }

        /// <summary>
        /// The id is a date string, not a row key. An unparsable string returns null. The newest
        /// deposit (INITIAL) row of that day across all tax IDs and registers is returned.
        /// </summary>
        public CashDepositDto GetDeposit(string id)
        {
            var dan = DateTime.Today;
            // TryParse without a format provider uses the current culture, so which date strings
            // are accepted depends on the machine's settings.
            if (!DateTime.TryParse(id, out dan))
            {
                return null;
            }

            // The day window runs from midnight up to, but not including, the next midnight.
            DateTime pocetakDana = new DateTime(dan.Year, dan.Month, dan.Day, 0, 0, 0);
            DateTime krajDana = pocetakDana.AddDays(1);

            using (var con = _connectionFactory.GetOpenConnection())
            {
                // _id is aliased to Id so the FiscalLog Id property is filled. Descending order
                // puts the most recently inserted row first, which FirstOrDefault then picks.
                var sql =
                    "select _id as Id, * from FiscalLog where Tip = 3 and (Datum >= @odd and Datum < @dod) order by _id desc;";
                if (ConnectionFactory.SqLite)
                {
                    sql =
                        "select _id as Id, * from FiscalLog where Tip = 3 and (Datum >= @odd and Datum < @dod) order by _id desc;";
                }
                // Each row's Data is deserialized in turn until the first INITIAL one is found,
                // and that row is deserialized a second time for the return value. A row whose
                // JSON fails to parse throws from inside the filter.
                var log = con.Query<FiscalLog>
                    (sql,
                    new { odd = pocetakDana, dod = krajDana })
                    .FirstOrDefault(l => JsonSerializer.Deserialize<CashDepositDto>(l.Data, Konstante.JsonOptions).Operation == CashDepositFiskOperationType.INITIAL);

                if (log != null)
                {
                    return JsonSerializer.Deserialize<CashDepositDto>(log.Data, Konstante.JsonOptions);
                }

            }

            return null;
        }

        /// <summary>
        /// Returns the latest deposit (INITIAL) row by _id for this tax ID, register and day;
        /// withdrawals are skipped after reading their JSON.
        /// </summary>
        public CashDepositDto GetDeposit(string pib, string tcrCode, DateTime datum)
        {
            // Any time of day in datum is dropped: 14:30 on a given day gives pocetakDana at 00:00
            // that day and krajDana at 00:00 the next, so a row at 23:59 is included and one at
            // the next midnight is not.
            DateTime pocetakDana = new DateTime(datum.Year, datum.Month,datum.Day, 0, 0, 0);
            DateTime krajDana = pocetakDana.AddDays(1);

            using (var con = _connectionFactory.GetOpenConnection())
            {
                var sql =
                  "select _id as Id, * from FiscalLog where Tip = 3 and Pib = @pib and Tcr = @tcrCode and (Datum >= @odd and Datum < @dod) order by _id desc;";
                if (ConnectionFactory.SqLite)
                {
                    sql =
                      "select _id as Id, * from FiscalLog where Tip = 3 and Pib = @pib and Tcr = @tcrCode and (Datum >= @odd and Datum < @dod) order by _id desc;";
                }

                // Same selection as the date-string overload, narrowed to one tax ID and register
                // code.
                var log = con.Query<FiscalLog>
                    (sql,

                    new { pib, tcrCode, odd = pocetakDana, dod = krajDana })
                    .FirstOrDefault(l => JsonSerializer.Deserialize<CashDepositDto>(l.Data, Konstante.JsonOptions).Operation == CashDepositFiskOperationType.INITIAL);

                if (log != null)
                {
                    return JsonSerializer.Deserialize<CashDepositDto>(log.Data, Konstante.JsonOptions);
                }
            }
            return null;
        }

        /// <summary>
        /// Asynchronous twin of the overload above, with identical day window and filtering. It
        /// also returns null when no INITIAL row exists for that day.
        /// </summary>
        public async Task<CashDepositDto> GetDepositAsync(string pib, string tcrCode, DateTime datum)
        {
            DateTime pocetakDana = new DateTime(datum.Year, datum.Month, datum.Day, 0, 0, 0);
            DateTime krajDana = pocetakDana.AddDays(1);

            using (var con = _connectionFactory.GetOpenConnection())
            {
                var sql =
                 "select _id as Id, * from FiscalLog where Tip = 3 and Pib = @pib and Tcr = @tcrCode and (Datum >= @odd and Datum < @dod) order by _id desc;";
                if (ConnectionFactory.SqLite)
                {
                    sql =
                        "select _id as Id, * from FiscalLog where Tip = 3 and Pib = @pib and Tcr = @tcrCode and (Datum >= @odd and Datum < @dod) order by _id desc;";
                }

                var log = (await con.QueryAsync<FiscalLog>
                    (sql,
                     new { pib, tcrCode, odd = pocetakDana, dod = krajDana }))
                    .FirstOrDefault(l => JsonSerializer.Deserialize<CashDepositDto>(l.Data, Konstante.JsonOptions).Operation == CashDepositFiskOperationType.INITIAL);

                if (log != null)
                {
                    return JsonSerializer.Deserialize<CashDepositDto>(log.Data, Konstante.JsonOptions);
                }
            }
            return null;
        }

        /// <summary>
        /// Returns every WITHDRAW operation for the tax ID, register and day, newest first by _id.
        /// Deposits and any other Operation values are dropped, and no matches gives an empty list.
        /// </summary>
        public async Task<IEnumerable<CashDepositDto>> GetWithdraws(string pib, string tcrCode, DateTime datum)
        {
            DateTime pocetakDana = new DateTime(datum.Year, datum.Month, datum.Day, 0, 0, 0);
            DateTime krajDana = pocetakDana.AddDays(1);

            using (var con = _connectionFactory.GetOpenConnection())
            {
                var sql =
                   "select _id as Id, * from FiscalLog where Tip = 3 and Pib = @pib and Tcr = @tcrCode and (Datum >= @odd and Datum < @dod) order by _id desc;";
                if (ConnectionFactory.SqLite)
                {
                    sql =
                        "select _id as Id, * from FiscalLog where Tip = 3 and Pib = @pib and Tcr = @tcrCode and (Datum >= @odd and Datum < @dod) order by _id desc;";
                }

                var logs = await con.QueryAsync<FiscalLog>
                    (sql,
                      new { pib, tcrCode, odd = pocetakDana, dod = krajDana });

                if (logs != null)
                {
                    var lista = new List<CashDepositDto>();
                    foreach (var item in logs)
                    {
                        // Every row in the window is deserialized, because the operation type can
                        // only be read from the JSON.
                        var dto = JsonSerializer.Deserialize<CashDepositDto>(item.Data, Konstante.JsonOptions);
                        if (dto.Operation == CashDepositFiskOperationType.WITHDRAW)
                        {
                            lista.Add(dto);
                        }
                    }

                    return lista;
                }

                return new List<CashDepositDto> { };
            }
        }

        /// <summary>
        /// Covers all dates for the tax ID, oldest first by _id, and keeps only INITIAL (deposit) operations.
        /// </summary>
        public async Task<IEnumerable<CashDepositDto>> GetDeposites(string pib)
        {
            using (var con = _connectionFactory.GetOpenConnection())
            {
                var sql =
                        "select _id as Id, * from FiscalLog where Tip = 3 and Pib = @pib order by _id;";

                // Unlike the day queries, no Tcr or date filter is applied, so deposits of every
                // register of this tax ID are returned.
                var logs = await con.QueryAsync<FiscalLog>
                    (sql,
                     new { pib });

                if (logs != null)
                {
                    var lista = new List<CashDepositDto>();
                    foreach (var item in logs)
                    {
                        var dto = JsonSerializer.Deserialize<CashDepositDto>(item.Data, Konstante.JsonOptions);
                        if (dto.Operation == CashDepositFiskOperationType.INITIAL)
                        {
                            lista.Add(dto);
                        }
                    }

                    return lista;
                }

                return new List<CashDepositDto> { };
            }
        }
    }

}
