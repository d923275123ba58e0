/*
 * Stores cash deposit and withdrawal records in data/deposit.json through a flat-file data store.
 * Each method opens its own store over the file instead of sharing one. Create upserts by
 * CashDepositId. The lookups filter by Pib, TCRCode, operation type and a same-day window on
 * ChangeDateTime.
 */
using Fiskalizacija.Models;
using JsonFlatFileDataStore;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Fiskalizacija.Data
{
    public class DepositRepostitory : IDepositRepostitory
    {
        private string _fileName = "deposit.json";
        private string _collection = "depoziti";

        public DepositRepostitory()
        {
            _fileName = Path.Combine("data", "deposit.json");
        }
        /// <summary>
        /// Replaces the stored record with the same CashDepositId, or inserts the new one when
        /// there is none.
        /// </summary>
        public async Task Create(CashDepositDto cashDepositDto)
        {
            var fs = new DataStore(_fileName, true);
            var storeQuery = fs.GetCollection<CashDepositDto>(_collection);
            var cd = storeQuery.AsQueryable().FirstOrDefault(p => p.CashDepositId == cashDepositDto.CashDepositId);

            if (cd != null)
            {

                await storeQuery.ReplaceOneAsync(x => x.CashDepositId == cashDepositDto.CashDepositId, cashDepositDto, true);
            }
            else
            {
                await storeQuery.InsertOneAsync(cashDepositDto);
            }
        }

        public CashDepositDto GetDeposit(string id)
        {
            var fs = new DataStore(_fileName, true);
            var storeQuery = fs.GetCollection<CashDepositDto>(_collection);
            return storeQuery.AsQueryable().FirstOrDefault(p => p.CashDepositId == id);
        }
        public CashDepositDto GetDeposit(string pib, string tcrCode, DateTime datum)
        {
            var fs = new DataStore(_fileName, true);
            var storeQuery = fs.GetCollection<CashDepositDto>(_collection);
            // Both bounds are compared strictly, so the window runs from just after 00:00:01 to
            // just before 23:59:59 on the calendar day of datum, and the time part of datum is
            // ignored. For a datum at 15:30, only that day's entries between those two times
            // qualify.
            var odd = new DateTime(datum.Year, datum.Month, datum.Day, 0, 0, 1);
            var dod = new DateTime(datum.Year, datum.Month, datum.Day, 23, 59, 59);

            // Ordering descending before FirstOrDefault picks the latest INITIAL entry of that day
            // for the taxpayer and register. Null is returned when there is none.
            return storeQuery.AsQueryable().OrderByDescending(x => x.ChangeDateTime)
                .FirstOrDefault(p => p.Operation == Models.CashDepositFiskOperationType.INITIAL && p.Pib == pib && p.TCRCode == tcrCode && p.ChangeDateTime > odd && p.ChangeDateTime < dod);
        }

        /// <summary>
        /// Same query as the synchronous GetDeposit overload, returned as a completed task.
        /// </summary>
        public Task<CashDepositDto> GetDepositAsync(string pib, string tcrCode, DateTime datum)
        {
            var fs = new DataStore(_fileName, true);
            var storeQuery = fs.GetCollection<CashDepositDto>(_collection);
            var odd = new DateTime(datum.Year, datum.Month, datum.Day, 0, 0, 1);
            var dod = new DateTime(datum.Year, datum.Month, datum.Day, 23, 59, 59);

            var depozit = storeQuery.AsQueryable()
                .OrderByDescending(x => x.ChangeDateTime)
                .FirstOrDefault(p => p.Operation == Models.CashDepositFiskOperationType.INITIAL && p.Pib == pib && p.TCRCode == tcrCode && p.ChangeDateTime > odd && p.ChangeDateTime < dod);
            return Task.FromResult(depozit);
        }

        /// <summary>
        /// Returns all records of the taxpayer, deposits and withdrawals alike, with no date or
        /// register filter.
        /// </summary>
        public Task<IEnumerable<CashDepositDto>> GetDeposites(string pib)
        {
            var fs = new DataStore(_fileName, true);
            var storeQuery = fs.GetCollection<CashDepositDto>(_collection);

            var depoziti = storeQuery.AsQueryable().Where(p => p.Pib == pib);
            return Task.FromResult(depoziti);
        }

        /// <summary>
        /// Returns the register's WITHDRAW entries on the day of datum, using the same strict
        /// window as GetDeposit and ordered newest first. The sequence is deferred and runs when
        /// the caller enumerates it.
        /// </summary>
        public Task<IEnumerable<CashDepositDto>> GetWithdraws(string pib, string tcrCode, DateTime datum)
        {
            var fs = new DataStore(_fileName, true);
            var storeQuery = fs.GetCollection<CashDepositDto>(_collection);
            var odd = new DateTime(datum.Year, datum.Month, datum.Day, 0, 0, 1);
            var dod = new DateTime(datum.Year, datum.Month, datum.Day, 23, 59, 59);

            var withdraws = storeQuery.AsQueryable()
                .OrderByDescending(x => x.ChangeDateTime)
                .Where(p => p.Operation == Models.CashDepositFiskOperationType.WITHDRAW && p.Pib == pib && p.TCRCode == tcrCode && p.ChangeDateTime > odd && p.ChangeDateTime < dod);
            return Task.FromResult(withdraws);
        }
    }
}
