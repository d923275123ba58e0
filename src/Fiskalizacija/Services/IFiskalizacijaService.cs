/*
 * Declares the asynchronous contract for fiscalizing bills and cash deposits, cancelling bills,
 * registering or deactivating TCRs, loading settings, checking certificate expiry and computing
 * the IKOF code.
 */
using System;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Fiskalizacija.Efi;
using JsonFlatFileDataStore;
using Microsoft.Extensions.Logging;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Net.Http;
using Microsoft.Extensions.Options;
using System.ServiceModel.Description;
using Fiskalizacija.Models;

namespace Fiskalizacija.Services
{
    public interface IFiskalizacijaService
    {
        Task<FiscalBillOutput> FiskalizujRacun(BillDto order);
        Task<BillDto> GetBill(string ikof);
        /// <summary>
        /// Two cancel overloads: one takes an IKOF and a non-cash flag, the other a whole BillDto.
        /// </summary>
        Task<CancelBillOutput> StornoRacuna(string ikof, bool bezgotovinski);
        Task<CancelBillOutput> StornoRacuna(BillDto bill);
        Task<BillDto> GetStorno(BillDto bill);
        /// <summary>
        /// Returns a double rather than a date, and takes the same stamp flag that GetSettings also
        /// receives.
        /// </summary>
        Task<double> CheckSertificateExpiration(bool stamp);
        Task<FiscalDepositOutput> FiskalizujDepozit(CashDepositDto deposit);
        Task<FiscalDepositOutput> FiskalizujDepozitMinus(CashDepositDto deposit);
        Task GetSettings(string tcrCode, string pib, bool stamp);
        FiscalSettings Settings { get; }
        Task<FiscalSettings> RegisterTcr(RegisterTcrInput input);
        Task<FiscalSettings> DeactivateTcr(RegisterTcrInput input);
        Task<string> GenerateIkof(string pib, string tcrCode, DateTime issueDateTime, string invNum, decimal total);
    }


}
