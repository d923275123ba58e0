/*
 * Creates incoming-invoice records: Kalkulacija documents in two variants (Mp and Vp), and rows in
 * the incoming-invoice book. GetOpcijeUlazniRacun loads options into _opcije, and the TipImporta
 * setter reads them to pick the default expense account. The options must therefore be loaded
 * before TipImporta is set, or the setter throws on a null _opcije. The two Kreiraj methods refuse
 * a repeated partner and invoice number and take the next document number. On a duplicate-key
 * error they call KreirajIndex, delete the document stored under its Id and retry once.
 * KreirajUraAsync compares against that default account to decide whether to store the invoice's
 * account for the supplier.
 */
using VelriTec.Application;
using VelriTec.Data;
using VelriTec.Models;
using VelriTec.Models.NorvovikSys;
using VelriTec.Repositories;
using VelriTec.Repositories.NorvovikSys;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

namespace Norvovik.Services
{
    public class UlazniRacuniService : IUlazniRacuniService
    {
        private readonly IArtikliRepository _artikliRepository;
        private readonly IPartnerRepository _partnerRepository;
        private readonly INorvovikSettingRepository _settingRepository;
        private readonly IKalkulacijaRepository _kalkulacijaRepository;
        private readonly IKalkulacijaVpRepository _kalkulacijaVpRepository;
        private readonly IUraRepository _uraRepository;
        private readonly IPeriodRepository _periodRepository;
        private readonly IConnectionFactoryNorvovik _connectionFactory;
        private IDictionary<string, string> _pretplata;
        private string _sifraKnj;
        /// <summary>
        /// Null until GetOpcijeUlazniRacun assigns it.
        /// </summary>
        private OpcijeUlazniRacun _opcije;
        private TipImportaQr _tipImporta;
        
        /// <summary>
        /// Setting the type recomputes _kontoTroskaDefault, while reading only returns the stored
        /// value.
        /// </summary>
        public TipImportaQr TipImporta 
        {
            get
            {
                return _tipImporta;
            }  
            set 
            { 
                _tipImporta = value;
                // Each import type takes a configured account with its own built-in fallback. The
                // ?? replaces only null, so an empty configured value stays empty. Types other
                // than Vp and Mp use the Kuf setting or an empty string.
                switch (_tipImporta)
                {
                    case TipImportaQr.Vp:
                        _kontoTroskaDefault = _opcije.KontoTroskaVp ?? "5012";
                        break;
                    case TipImportaQr.Mp:
                        _kontoTroskaDefault = _opcije.KontoTroskaMp ?? "5110";
                        break;
                    default:
                        _kontoTroskaDefault = _opcije.KontoTroskaKuf ?? "";
                        break;
                }
            } 
        }

        /// <summary>
        /// Until TipImporta is first set, KreirajUraAsync compares against this initial value.
        /// </summary>
        private string _kontoTroskaDefault = "5000";

        public UlazniRacuniService(IConnectionFactoryNorvovik connectionFactory,
                            IArtikliRepository artikliRepository,
                            IPartnerRepository partnerRepository,
                            INorvovikSettingRepository settingRepository,
                            IKalkulacijaRepository kalkulacijaRepository,
                            IKalkulacijaVpRepository kalkulacijaVpRepository,
                            IUraRepository uraRepository,
                            IPeriodRepository periodRepository)
        {
            _connectionFactory = connectionFactory;
            _artikliRepository = artikliRepository;
            _partnerRepository = partnerRepository;
            _settingRepository = settingRepository;
            _kalkulacijaRepository = kalkulacijaRepository;
            _kalkulacijaVpRepository = kalkulacijaVpRepository;
            _uraRepository = uraRepository;
            _periodRepository = periodRepository;
            _pretplata = My.Pretplata.GetInfo();
        }

        
        /// <summary>
        /// Besides returning the options, caches them and the book code on the instance for the
        /// TipImporta setter.
        /// </summary>
        public OpcijeUlazniRacun GetOpcijeUlazniRacun(string sifraKnj)
        {
            _sifraKnj = sifraKnj;
            _opcije = _settingRepository.GetOpcijeUlazniRacun(sifraKnj);
            return _opcije;
        }
        /// <summary>
        /// Saves the given options without updating the cached _opcije, so TipImporta keeps using
        /// what GetOpcijeUlazniRacun last loaded.
        /// </summary>
        public void SaveOpcijeUlazniRacun(OpcijeUlazniRacun opcijeUlazniRacun)
        {
            _settingRepository.SaveOpcijeUlazniRacun(opcijeUlazniRacun);
        }
        public Period GetPeriod(int godina)
        {
            return _periodRepository.GetPeriod(godina);
        }
        public async Task<Artikli> CheckArtikalAsync(int sifra)
        {
            return await _artikliRepository.ArtikliBySifra(sifra);
        }


        /// <summary>
        /// Called by the duplicate-key retry in KreirajKalkMp, and KreirajIndexVp does the same for
        /// KreirajKalkVp.
        /// </summary>
        public void KreirajIndexMp()
        {
            _kalkulacijaRepository.KreirajIndex();
        }

        public void KreirajIndexVp()
        {
            _kalkulacijaVpRepository.KreirajIndex();
        }


        /// <summary>
        /// Returns a message string instead of throwing when the partner and invoice number are
        /// already used, or when the insert returns null. Exceptions are rethrown wrapped in a new
        /// Exception that carries the provider message.
        /// </summary>
        public async Task<string> KreirajKalkMp(Kalkulacija kalk)
        {
            if (await _kalkulacijaRepository.GetFakturaPartnerPostoji(kalk.Partner, kalk.BrFakture))
            {
                return $"Postoji kalkulacija po Ulaznoj fakturi {kalk.BrFakture} od dobavljača {kalk.Partner} {Environment.NewLine} dupliranje nije dozvoljeno!";
            }
            // flagProlaz limits the loop to one retry. A duplicate-key error after the retry, or
            // any other error, is rethrown wrapped.
            bool flagProlaz = false;

            while (true)
            {
                // The document number is read again on every pass, so the retry after
                // KreirajIndexMp gets a fresh value instead of the one that collided.
                kalk.Dokument = await _kalkulacijaRepository.GetMaxDokumentZaPromenu(kalk.Promena, kalk.Objekat);
                try
                {
                    var k = await _kalkulacijaRepository.InsertDokument(kalk);
                    // A null result is reported as a message and is not retried.
                    if (k is not null)
                    {
                        return $"Kreirana kalkulacija {k.Dokument} za objekat {k.Objekat}";
                    }
                    return "NEISPRAVNO Kreiranje dokumenta " + kalk.Dokument;
                }
                catch (OleDbException ex)
                {
                    Telemetry.TrackException(ex);
                    if (flagProlaz)
                    {
                        throw new Exception("Greška kod kreiranja dokumenta " + ex.Message, ex);
                    }
                    // The duplicate case is recognised only by the start of the provider's message
                    // text, and any other wording falls through to the wrapped rethrow.
                    if (ex.Message.StartsWith("The changes you requested to the table were not successful because they would create duplicate values in the index, primary key"))
                    {
                        flagProlaz = true;
                        KreirajIndexMp();
                        // obrisi header i stavke i promeni sifru i pokusaj ponovo
                        await _kalkulacijaRepository.DeleteSaStavkamaAsync(kalk.Id);
                        continue;
                    }
                    else
                    {
                        throw new Exception("Greška kod kreiranja dokumenta " + ex.Message, ex);
                    }

                }
                catch (SqlException ex)
                {
                    Telemetry.TrackException(ex);
                    // The same rule applies to SQL Server: a retry happens only on the first pass
                    // and only for a unique-index violation on KALKMPSIFRA in dbo.KalkMp.
                    if (flagProlaz)
                    {
                        throw new Exception("Greška kod kreiranja dokumenta " + ex.Message);
                    }
                    else if (ex.Message.StartsWith("Cannot insert duplicate key row in object 'dbo.KalkMp' with unique index 'KALKMPSIFRA'. The duplicate key value is"))
                    {
                        flagProlaz = true;
                        var service = Servisi.ServiceProvider.GetRequiredService<IUlazniRacuniService>();
                        KreirajIndexMp();
                        // obrisi header i stavke i promeni sifru i pokusaj ponovo
                        await _kalkulacijaRepository.DeleteSaStavkamaAsync(kalk.Id);
                        continue;
                    }
                    else
                    {
                        throw new Exception("Greška kod kreiranja dokumenta " + ex.Message, ex);
                    }
                }
                catch (Exception ex)
                {
                    // Reached for errors other than the two provider types, which are caught
                    // first, and these are never retried.
                    Telemetry.TrackException(ex);
                    throw new Exception("Greška kod kreiranja dokumenta " + ex.Message, ex);
                }
            }

        }


        /// <summary>
        /// Same flow as KreirajKalkMp but against the Vp repository. Here the SQL Server duplicate
        /// check expects the KALKSIFRA index on dbo.Kalk, and the retry calls KreirajIndexVp.
        /// </summary>
        public async Task<string> KreirajKalkVp(KalkulacijaVp kalk)
        {
            if (await _kalkulacijaVpRepository.GetFakturaPartnerPostoji(kalk.Partner, kalk.BrFakture))
            {
                return $"Postoji kalkulacija po Ulaznoj fakturi {kalk.BrFakture} od dobavljača {kalk.Partner} {Environment.NewLine} dupliranje nije dozvoljeno!";
            }

            bool flagProlaz = false;
            while (true)
            {
                kalk.Dokument = await _kalkulacijaVpRepository.GetMaxDokumentZaPromenu(kalk.Promena, kalk.Objekat);
                try
                {
                    var k = await _kalkulacijaVpRepository.InsertDokument(kalk);
                    if (k is not null)
                    {
                        return $"Kreirana kalkulacija {k.Dokument} za objekat {k.Objekat}";
                    }
                    return "NEISPRAVNO Kreiranje dokumenta " + kalk.Dokument;
                }
                catch (OleDbException ex)
                {
                    Telemetry.TrackException(ex);
                    if (flagProlaz)
                    {
                        throw new Exception("Greška kod kreiranja dokumenta " + ex.Message, ex);
                    }
                    if (ex.Message.StartsWith("The changes you requested to the table were not successful because they would create duplicate values in the index, primary key"))
                    {
                        flagProlaz = true;
                        var service = Servisi.ServiceProvider.GetRequiredService<IUlazniRacuniService>();
                        KreirajIndexVp();
                        // obrisi header i stavke i promeni sifru i pokusaj ponovo
                        await _kalkulacijaVpRepository.DeleteSaStavkamaAsync(kalk.Id);
                        continue;
                    }
                    else
                    {
                        throw new Exception("Greška kod kreiranja dokumenta " + ex.Message, ex);
                    }
                    
                }
                catch (SqlException ex)
                {
                    Telemetry.TrackException(ex);
                    if (flagProlaz)
                    {
                        throw new Exception("Greška kod kreiranja dokumenta " + ex.Message, ex);
                    }
                    else if (ex.Message.StartsWith("Cannot insert duplicate key row in object 'dbo.Kalk' with unique index 'KALKSIFRA'. The duplicate key value is"))
                    {
                        flagProlaz = true;
                        var service = Servisi.ServiceProvider.GetRequiredService<IUlazniRacuniService>();
                        KreirajIndexVp();
                        // obrisi header i stavke i promeni sifru i pokusaj ponovo
                        await _kalkulacijaVpRepository.DeleteSaStavkamaAsync(kalk.Id);
                        continue;
                    }
                    else
                    {
                        throw new Exception("Greška kod kreiranja dokumenta " + ex.Message, ex);
                    }
                }
                catch (Exception ex)
                {
                    Telemetry.TrackException(ex);
                    throw new Exception("Greška kod kreiranja dokumenta " + ex.Message, ex);
                }
            }

        }


        /// <summary>
        /// Takes the next sequence number for the invoice type before the duplicate check, then
        /// inserts the row. On success, it records the invoice's account for the supplier when that
        /// account differs from the default expense account.
        /// </summary>
        public async Task<string> KreirajUraAsync(Ura ura)
        {
            int redBr = await _uraRepository.NextRedBroj(ura.Tip);

            ura.RedBroj = redBr;

            // Candidates are fetched by partner, type and an OdDatuma equal to the invoice date. A
            // duplicate is then a candidate with the same document number and the same date.
            var ulazniRacuni = await _uraRepository.GetByFilter(new VelriTec.Application.Pdv.PdvFilterInput
            {
                Partner = ura.Partner, Tip = ura.Tip, OdDatuma = ura.Datum

            });
            if (ulazniRacuni is not null && ulazniRacuni.Any())
            {
                var postoji = ulazniRacuni.Where(x => x.Dokument == ura.Dokument && x.Datum == ura.Datum);
                if (postoji is not null && postoji.Any())
                {
                    // Returns without inserting, though ura.RedBroj already holds the number
                    // fetched above.
                    return "Postoji dokument u knjizi ulaznih računa, dupliranje nije dozvoljeno";
                }
            }


            if (await _uraRepository.CreateAsync(ura))
            {
                // An account equal to the default is not stored for the supplier. Example: with
                // TipImporta Vp and no configured account the default is 5012, so an invoice
                // booked to 5013 stores 5013 as the supplier's DobavljacRacun account.
                if(_kontoTroskaDefault != ura.Konto)
                {
                    var partnerKonto = _partnerRepository.GetPartnerKonto(ura.Partner, TipKontaPartnera.DobavljacRacun);
                    // With no stored account, one is inserted. A stored but different account has
                    // its Konto and Objekat overwritten, and an equal one is left alone.
                    if (partnerKonto == null)
                    {
                        partnerKonto = new PartnerKonto
                        {
                            Partner = ura.Partner,
                            Tip = TipKontaPartnera.DobavljacRacun,
                            Konto = ura.Konto,
                            Objekat = ura.Objekat
                        };
                        _partnerRepository.InsertOrUpdatePartnerKonto(partnerKonto);
                    }
                    else if (partnerKonto.Konto != ura.Konto)
                    {
                        partnerKonto.Konto = ura.Konto;
                        partnerKonto.Objekat = ura.Objekat;
                        _partnerRepository.InsertOrUpdatePartnerKonto(partnerKonto);
                    }
                }
                return "Završen Import dokumenta";
            }
            // When CreateAsync returns false, this message is returned and no partner account is
            // touched.
            return "Import dokumenta nije urađen";
        }

    }
}
