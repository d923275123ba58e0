using VelriTec.Arhiva;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Threading.Tasks;
using ZaltaRio.Client;

namespace Norvovik.Arhiva
{  
    internal class ArhivaInvoice
    {

        private readonly IArhivaServiceClient _client;

        public ArhivaInvoice()
        {
            _client = Servisi.ServiceProvider.GetRequiredService<IArhivaServiceClient>();
            if(  GlobalSettings.Sesija != null)
            { 
                var tenantIdStr = GlobalSettings.Sesija.Tenant.Id;
            }
        }



        public async Task<Invoice> GetByIkofAsync(string pib, string ikof, Guid? tenantId = null)
        {

            if (GlobalSettings.Sesija != null)
            {
                var tenantIdStr = GlobalSettings.Sesija.Tenant.Id;

                if (!string.IsNullOrWhiteSpace(tenantIdStr))
                {
                    tenantId = new Guid(tenantIdStr);
                }
            }

            Invoice invoice = null;

            try
            {
                invoice = await _client.GetInvoiceByIkofAsync(pib, ikof, tenantId);
            }
            catch (Exception ex)
            {
                if (ex.Message.Contains("Status: 404"))
                {
                    
                }
                else if (ex.Message.Contains("Status: 401"))
                {
                    throw new UnauthorizedException("Niste prijavljeni na Norvovik server", ex);
                }
                else if (ex.Message.Contains("Status: 200"))
                {
                    throw ex;
                }
                else
                {
                    throw;
                }
            }

            return invoice;
        }

        public async Task CreateRacunQr(RacunQr racun)
        {
            if (GlobalSettings.Sesija != null)
            {
                var tenantIdStr = GlobalSettings.Sesija.Tenant.Id;

                if (!string.IsNullOrWhiteSpace(tenantIdStr))
                {
             
                    racun.TenantId = new Guid(tenantIdStr);
                }
            }

            try
            {
                if (!string.IsNullOrEmpty(racun.Id))
                {
                    var racunDto = await _client.GetRacunQrAsync(racun.Id);
                    if (racunDto != null)
                    {
                        racun.Id = racunDto.Id;
                        await _client.UpdateRacunQrAsync(racunDto.Id, racun);
                        return;
                    }
                }
                
                await _client.CreateRacunQrAsync(racun);

            }
            catch (Exception ex)
            {
#if !DEBUG
                Telemetry.TrackException(ex);
#endif
                //Ako ne uspe arhiviranje QR šljaka ne brinemo se
            }

        }

        public async Task CreateAsync(Invoice invoice)
        {
            if (GlobalSettings.Sesija != null)
            {
                var tenantIdStr = GlobalSettings.Sesija.Tenant.Id;

                if (!string.IsNullOrWhiteSpace(tenantIdStr))
                {
                    invoice.TenantId = new Guid(tenantIdStr);

                }
            }


            if (!string.IsNullOrEmpty(invoice.Id))
            {
                var invoiceDto = await _client.GetInvoiceAsync(invoice.Id);
                if (invoiceDto != null)
                {
                    invoice.Id = invoiceDto.Id;
                    await _client.UpdateInvoiceAsync(invoiceDto.Id, invoice);
                    return;
                }
            }
            
            await _client.CreateInvoiceAsync(invoice);
            
        }


        public async Task UpdateAsync(string id, Invoice bill)
        {
            await _client.UpdateInvoiceAsync(id, bill);
        }
    }
}
