/*
 * Stores fiscalized bills as JSON documents in a flat-file data store and answers lookups and
 * reports over them. Every write is an upsert keyed by Ikof: a stored bill with the same Ikof is
 * replaced, otherwise the bill is inserted. Error bills go through CreateError into a separate
 * file whose store is opened and disposed on each call, while all other methods share the store
 * set in the constructor. The query methods filter on OrderDate parts, Pib, TcrCode and Jikr, and
 * GetNextInvNo derives the next invoice number from the stored InvOrdNum values.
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
    public class BillRepostitory : IBillRepostitory
    {
        /// <summary>
        /// Shared by every method except CreateError, and either injected or built in the
        /// constructor over the main bill file.
        /// </summary>
        private readonly IDataStore _dataStore;
        private string _fileName = "bill.json";
        private string _fileNameError = "billError.json";
        private string _collection = "bills";

        public BillRepostitory(IDataStore dataStore)
        {
            _fileName = Path.Combine(".", "data", "bill.json");
            _fileNameError = Path.Combine("data", "billError.json");
            // Creates the data folder so the store can write its file there; any failure is
            // ignored and the constructor carries on.
            try
            {
                if (!Directory.Exists("data"))
                { Directory.CreateDirectory("data"); }
            }
            catch (Exception)
            {
            }
            // Without an injected store, one is built over the main bill file so the repository
            // can still work on its own.
            if (dataStore == null)
            {
                _dataStore = new DataStore(_fileName, true, null, true);
            }
            else
            {
                _dataStore = dataStore;
            }
        }
        /// <summary>
        /// The lookup by Ikof decides between replacing the stored bill and inserting a new one;
        /// the replace call also has its upsert flag set.
        /// </summary>
        public async Task Create(BillDto bill)
        {
            var storeQuery = _dataStore.GetCollection<BillDto>(_collection);
            var postojeci = storeQuery.AsQueryable().FirstOrDefault(p => p.Ikof == bill.Ikof);

            if (postojeci != null)
            {
                await storeQuery.ReplaceOneAsync(x => x.Ikof == bill.Ikof, bill, true);
            }
            else
            {
                await storeQuery.InsertOneAsync(bill);
            }
        }
        /// <summary>
        /// Same upsert as Create, but it first clears IsOffLine on the passed object, so both the
        /// stored bill and the caller's instance end up marked as not offline.
        /// </summary>
        public async Task UpdateOffLine(BillDto bill)
        {
            var storeQuery = _dataStore.GetCollection<BillDto>(_collection);
            var postojeci = storeQuery.AsQueryable().FirstOrDefault(p => p.Ikof == bill.Ikof);

            if (postojeci != null)
            {
                bill.IsOffLine = false;
                await storeQuery.ReplaceOneAsync(x => x.Ikof == bill.Ikof, bill, true);
            }
            else
            {
                bill.IsOffLine = false;
                await storeQuery.InsertOneAsync(bill);
            }
        }
        public async Task CreateError(BillDto bill)
        {
            // Error bills go to their own file through a store opened only for this call and
            // disposed afterwards, so they stay out of the collection read by the query methods.
            using (var fs = new DataStore(_fileNameError, true))
            {
                var storeQuery = fs.GetCollection<BillDto>(_collection);
                var postojeci = storeQuery.AsQueryable().FirstOrDefault(p => p.Ikof == bill.Ikof);

                if (postojeci != null)
                {

                    await storeQuery.ReplaceOneAsync(x => x.Ikof == bill.Ikof, bill, true);
                }
                else
                {
                    await storeQuery.InsertOneAsync(bill);
                }
            }

        }

        /// <summary>
        /// Throws FileNotFoundException while the main bill file does not exist yet; otherwise
        /// returns the first bill with the given Ikof, or null.
        /// </summary>
        public BillDto GetBill(string id)
        {
            if (!File.Exists(_fileName))
            {
                throw new FileNotFoundException("Ne postoji fajl", _fileName);
            }
            var store = _dataStore.GetCollection<BillDto>(_collection).AsQueryable();
            return store.FirstOrDefault(p => p.Ikof == id);
        }

        /// <summary>
        /// Same lookup as GetBill without the file check, wrapped in a completed task.
        /// </summary>
        public Task<BillDto> GetBillAsync(string id)
        {
            var store = _dataStore.GetCollection<BillDto>(_collection).AsQueryable();
            var bill = store.FirstOrDefault(p => p.Ikof == id);
            return Task.FromResult(bill);
        }

        /// <summary>
        /// The filter depends on which arguments are filled: with both pib and tcrCode, only
        /// TcrCode and year are compared; with only pib, Pib and year are compared; with neither,
        /// it returns every bill of the year whose TotalPrice is not zero. The result is a deferred
        /// Where that runs when the caller enumerates it.
        /// </summary>
        public Task<IEnumerable<BillDto>> GetBills(string pib, string tcrCode, int year)
        {
            var store = _dataStore.GetCollection<BillDto>(_collection);
            if (!string.IsNullOrEmpty(pib) && !string.IsNullOrEmpty(tcrCode))
            {
                return Task.FromResult(store.AsQueryable().Where(x => x.TcrCode == tcrCode && x.OrderDate.Year == year));
            }
            else if (!string.IsNullOrEmpty(pib))
            {
                return Task.FromResult(store.AsQueryable().Where(x => x.Pib == pib && x.OrderDate.Year == year));
            }

            return Task.FromResult(store.AsQueryable().Where(x => x.TotalPrice != 0 && x.OrderDate.Year == year));
        }

        /// <summary>
        /// Compares the year, month and day of OrderDate with datum, so the time of day is ignored.
        /// Pib is always compared, and TcrCode only when tcrCode is not null or empty.
        /// </summary>
        public Task<IEnumerable<BillDto>> GetBillsForDay(string pib, string tcrCode, DateTime datum)
        {
            var store = _dataStore.GetCollection<BillDto>(_collection);
            if (string.IsNullOrEmpty(tcrCode))
            {
                return Task.FromResult(store.AsQueryable().Where(x => x.Pib == pib && x.OrderDate.Year == datum.Year && x.OrderDate.Month == datum.Month && x.OrderDate.Day == datum.Day));
            }
            return Task.FromResult(store.AsQueryable().Where(x => x.Pib == pib && x.TcrCode == tcrCode && x.OrderDate.Year == datum.Year && x.OrderDate.Month == datum.Month && x.OrderDate.Day == datum.Day));
        }
        /// <summary>
        /// Same day filter as GetBillsForDay, limited to bills whose Jikr is null or empty.
        /// </summary>
        public Task<IEnumerable<BillDto>> GetOffLineBillsForDay(string pib, string tcrCode, DateTime datum)
        {
            var store = _dataStore.GetCollection<BillDto>(_collection);
            if (string.IsNullOrEmpty(tcrCode))
            {
                return Task.FromResult(store.AsQueryable().Where(x => x.Pib == pib && string.IsNullOrEmpty(x.Jikr) && x.OrderDate.Year == datum.Year && x.OrderDate.Month == datum.Month && x.OrderDate.Day == datum.Day));
            }
            return Task.FromResult(store.AsQueryable().Where(x => x.Pib == pib && x.TcrCode == tcrCode && string.IsNullOrEmpty(x.Jikr) && x.OrderDate.Year == datum.Year && x.OrderDate.Month == datum.Month && x.OrderDate.Day == datum.Day));
        }

        public Task<IEnumerable<BillDto>> GetBillsForMonth(string pib, string tcrCode, int year, int month)
        {
            var store = _dataStore.GetCollection<BillDto>(_collection);
            if (string.IsNullOrEmpty(tcrCode))
            {
                return Task.FromResult(store.AsQueryable().Where(x => x.Pib == pib && x.OrderDate.Year == year && x.OrderDate.Month == month));
            }
            return Task.FromResult(store.AsQueryable().Where(x => x.Pib == pib && x.TcrCode == tcrCode && x.OrderDate.Year == year && x.OrderDate.Month == month));

        }
        /// <summary>
        /// Returns one more than the highest stored InvOrdNum in the matching group, or 1 when the
        /// store or the group is empty. Cash invoices are numbered per TcrCode, BusinessUnitCode
        /// and year. Non-cash invoices are numbered per BusinessUnitCode and year across all
        /// registers. For example, if one register and unit have cash bills numbered 3 and 7 in a
        /// year, the result is 8.
        /// </summary>
        public Task<int> GetNextInvNo(bool cash, string tcrCode, string businessUnitCode, int year)
        {
            var store = _dataStore.GetCollection<BillDto>(_collection);
            if (store.Count == 0)
            {
                return Task.FromResult(1);
            }
            if (cash)
            {
                // The Any check guards Max, which throws on an empty sequence.
                if (store.AsQueryable().Any(x => x.TcrCode == tcrCode && x.BusinessUnitCode == businessUnitCode && x.OrderDate.Year == year && x.CashInvoice == cash))
                {
                    return Task.FromResult(store.AsQueryable().Where(x => x.TcrCode == tcrCode && x.BusinessUnitCode == businessUnitCode && x.OrderDate.Year == year && x.CashInvoice == cash).Max(x => x.InvOrdNum) + 1);
                }
                else
                {
                    return Task.FromResult(1);
                }
            }
            else
            {
                if (store.AsQueryable().Any(x => x.BusinessUnitCode == businessUnitCode && x.OrderDate.Year == year && x.CashInvoice == cash))
                {
                    return Task.FromResult(store.AsQueryable().Where(x => x.BusinessUnitCode == businessUnitCode && x.OrderDate.Year == year && x.CashInvoice == cash).Max(x => x.InvOrdNum) + 1);
                }
                else
                {
                    return Task.FromResult(1);
                }
            }
        }
        /// <summary>
        /// True when some stored bill has this Ikof.
        /// </summary>
        public Task<bool> IkofExists(string id)
        {
            var store = _dataStore.GetCollection<BillDto>(_collection);
            var bill = store.AsQueryable().FirstOrDefault(p => p.Ikof == id);
            return Task.FromResult(bill != null);
        }

        /// <summary>
        /// Računi se čuvaju u JSON fajlu, pa tabela FiscalLog ovdje ne postoji.
        /// </summary>
        public void CreateTableFiscalLog()
        {
        }
    }
}
