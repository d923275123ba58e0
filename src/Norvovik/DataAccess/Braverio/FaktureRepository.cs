/*
 * Supplies article and partner account lists, and checks imported invoices against invoices
 * already stored in Racunu0, matched by Dokument. Both ProveriFakture overloads use one connection
 * for the whole list and run one query per invoice. They write their results back into the passed
 * objects (Import, IznosNorvovik, Broj) instead of returning anything. Invoices with no items are
 * never marked for import, and a stored amount that differs by more than 0.02 clears the Import
 * flag.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Dapper;
using Norvovik.Model.Braverio;
using VelriTec.Data;
using VelriTec.Models;
using Microsoft.Extensions.Logging;

namespace Norvovik.DataAccess.Braverio;

public class FaktureRepository:FakturaUslugeRepository
{
    private readonly IConnectionFactoryNorvovik _connectionFactory;

    private readonly ILogger<FaktureRepository> _logger;
    
    public FaktureRepository(IConnectionFactoryNorvovik connectionFactory, ILogger<FaktureRepository> logger) : base(connectionFactory, logger)
    {
        _connectionFactory = connectionFactory;
        _logger = logger;
    }
    
    
    public List<ArtikalKonto> GetArtikliKonta()
    {
        using (IDbConnection conn = _connectionFactory.GetOpenConnection())
        {
            // sifra is aliased to Id so that Dapper fills ArtikalKonto.Id from it.
            return conn.Query<ArtikalKonto>("select sifra as Id, Artikal, Konto, NazivArtikla, Tarifa from artikli").ToList();
        }
    }
    
    public List<PartnerKonto> GetPartneriKonta()
    {
        using (IDbConnection conn = _connectionFactory.GetOpenConnection())
        {
            // Partners with a null KontoK are left out, and the columns are aliased to the
            // PartnerKonto property names.
            return conn.Query<PartnerKonto>("select Partner, KontoK as Konto, KontoD as KontoDobavljac, NazivFirme as Naziv from Partneri Where not KontoK IS NULL").ToList();
        }
    }
    
    public void ProveriFakture(List<FakturaImportBraverio> fakture)
    {
        using (IDbConnection conn = _connectionFactory.GetOpenConnection())
        {
            foreach (FakturaImportBraverio faktura in fakture)
            {
                // Broj is aliased as Id, so f.Id below carries the stored Broj. If several rows
                // share the Dokument, only the first one returned is used.
                Racunu0 f = conn.QueryFirstOrDefault<Racunu0>("SELECT Broj as Id, * FROM Racunu0 WHERE Dokument = @Dokument", new {Dokument = faktura.Dokument});
                if (f == null)
                {
                    // The invoice is not stored yet, so it is marked for import only when it has
                    // at least one item.
                    faktura.Import = true;
                    if (faktura.Stavke.Count() == 0)
                    {
                        faktura.Import = false;
                    }
                    
                    _logger.LogInformation("Faktura " + faktura.Dokument + " ne postoji u NORVOVIK");
                    continue;
                }
                // The invoice is already stored. Import is never set to true on this path, only
                // cleared, so it keeps whatever value the caller set unless a check below fails.
                if (faktura.Stavke.Count()==0)
                {
                    faktura.Import = false;
                }
                
                faktura.IznosNorvovik = f.Iznos.GetValueOrDefault();
                // A null stored amount counts as 0. Example: a stored 100.00 against 100.02
                // differs by 0.02 and passes, while against 100.03 it differs by 0.03 and clears
                // Import.
                if (System.Math.Abs(f.Iznos.GetValueOrDefault() - faktura.TotalAmount) > 0.02m)
                {
                    faktura.Import = false;

                    _logger.LogWarning("Faktura " + faktura.Dokument + " ima različit iznos u NORVOVIK i Kompasu");
                }
                faktura.Broj = f.Id;
            }
        }
    }

    /// <summary>
    /// Uses the same matching as the overload above, but compares against RacunImport.Iznos instead
    /// of TotalAmount.
    /// </summary>
    public void ProveriFakture(List<RacunImport> fakture)
    {
        using (IDbConnection conn = _connectionFactory.GetOpenConnection())
        {
            foreach (RacunImport faktura in fakture)
            {
                Racunu0 f = conn.QueryFirstOrDefault<Racunu0>("SELECT Broj as Id, * FROM Racunu0 WHERE Dokument = @Dokument", new {Dokument = faktura.Dokument});
                if (f == null)
                {
                    faktura.Import = true;
                    if (faktura.Stavke.Count() == 0)
                    {
                        faktura.Import = false;
                    }
                    
                    _logger.LogInformation("Faktura " + faktura.Dokument + " ne postoji u NORVOVIK");
                    continue;
                }
                if (faktura.Stavke.Count()==0)
                {
                    faktura.Import = false;
                }
                
                faktura.IznosNorvovik = f.Iznos.GetValueOrDefault();
                if (System.Math.Abs(f.Iznos.GetValueOrDefault() - faktura.Iznos) > 0.02m)
                {
                    faktura.Import = false;

                    _logger.LogWarning("Faktura " + faktura.Dokument + " ima različit iznos u NORVOVIK i Kompasu");
                }
                faktura.Broj = f.Id;
                faktura.Import = false;
            }
        }
    }
}
