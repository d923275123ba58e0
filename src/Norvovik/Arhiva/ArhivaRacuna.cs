/*
 * Wraps the archive client for bills: a lookup by PIB and IKOF, an upsert keyed on the same
 * values, and a direct update by id.
 */
using AutoMapper;
using VelriTec.Arhiva;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Threading.Tasks;
using ZaltaRio.Client;

namespace Norvovik.Arhiva
{
    internal class ArhivaRacuna
    {

        private IArhivaServiceClient _client;

        public ArhivaRacuna()
        {
            _client = Servisi.ServiceProvider.GetRequiredService<IArhivaServiceClient>();
            if(  GlobalSettings.Sesija != null)
            { 
                var tenantIdStr = GlobalSettings.Sesija.Tenant.Id;
            }
        }



        public async Task<Bill> GetByIkofAsync(string pib, string ikof, Guid? tenantId)
        {

            if (GlobalSettings.Sesija != null)
            {
                var tenantIdStr = GlobalSettings.Sesija.Tenant.Id;
            }

            Bill bill = null;

            try
            {
                // Any exception is swallowed, so a null result means either not found or a failed
                // call. The tenantId argument is passed through unchanged.
                bill = await _client.GetBillByIkofAsync(pib, ikof, tenantId);
            }
            catch (Exception)
            {
            }

            return bill;
        }



        public async Task CreateAsync(Bill bill)
        {

            // The lookup calls the client directly, so its exceptions propagate here. A match
            // copies the server Id into the bill and updates it, otherwise the bill is created.
            var existingBill = await _client.GetBillByIkofAsync(bill.Pib,bill.Ikof, bill.TenantId);

            if (existingBill == null)
            {
                await _client.CreateBillAsync(bill);
            }
            else
            {

                bill.Id = existingBill.Id;
                await _client.UpdateBillAsync(existingBill.Id, bill);
            }
        }


        public async Task UpdateAsync(string id, Bill bill)
        {
            await _client.UpdateBillAsync(id, bill);
        }
    }
}
