using AutoMapper;
using Dapper;
using Norvovik.DataAccess;
using Norvovik.DataAccess.Gk;
using Norvovik.Util;
using VelriTec;
using VelriTec.Application;
using VelriTec.Data;
using VelriTec.Models;
using VelriTec.Models.Gk;
using VelriTec.Models.Tk;
using VelriTec.Models.Tk.ChartOfAccounts;
using VelriTec.Models.Tk.Nalozi;
using VelriTec.Models.Tk.Partneri;
using VelriTec.Models.Tk.Zaduzenja;
using VelriTec.Repositories;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Integracija = VelriTec.Models.Tk.Integracija;
using ZaduzenjeValue = VelriTec.Models.Tk.Zaduzenja.Value;
using PartnerValue = VelriTec.Models.Tk.Partneri.Value;
using Partneri = VelriTec.Models.Tk.Partneri.Partneri;
using NalogValue = VelriTec.Models.Tk.Nalozi.Value;

namespace Norvovik.Integracija1c
{
    /// <summary>
    /// Pushes a store's goods-receipt documents and its supplier and customer ledger orders to the
    /// remote accounting server. Whether sending is allowed is decided once, in the constructor,
    /// and is not checked again later.
    /// </summary>
    public class ZaduzenjaManager : IZaduzenjaManager
    {
        private string _prodavnica_Key;
        private Integracija _integracija;
        private readonly ITkClientService _tkClientService;
        private readonly IKalkulacijaRepository _kalkulacijaRepository;
        private readonly IPartnerRepository _partnerRepository;
        private readonly IConnectionFactoryNorvovik _connectionFactory;



        public event PorukaEventHandler PorukaEvent;

        protected virtual void OnPoruka(string sporuka)
        {
            if (PorukaEvent != null)
            {
                PorukaEvent(sporuka);
            }
        }
        public ZaduzenjaManager(ITkClientService tkClientService, IKalkulacijaRepository kalkulacijaRepository, IPartnerRepository partnerRepository
            , IConnectionFactoryNorvovik connectionFactory
            )
        {
            _tkClientService = tkClientService;
            _kalkulacijaRepository = kalkulacijaRepository;
            _partnerRepository = partnerRepository;
            _connectionFactory = connectionFactory;
            // This must run before the client is configured, because it fills _integracija and
            // DozvoljenaIntegracija. Messages raised here reach no handler, since nothing can
            // subscribe to PorukaEvent before the constructor returns.
            ProveriDozvoluIntegracije();
            if (DozvoljenaIntegracija)
            {
                // The null-forgiving operators rely on the permission check: DozvoljenaIntegracija
                // is only true once Url and Korisnik were found non-blank. Lozinka is not checked
                // there.
                _tkClientService.SetServiceParam(_integracija.Url!, null, _integracija.Korisnik!, _integracija.Lozinka!);
            }
            else
            {
                // The client still gets credentials when integration is off, but every public send
                // method returns early in that case.
                _tkClientService.SetCredentials("ništa", "nula");
            }

        }

      
        public async Task<string> GetZaduzenjaAsync(string filter)
        {
            var url = "Document_Zaduzenja?$top=200" + "&$format=json&$filter=" + filter;
            return await _tkClientService.GetAsync(url);
        }
        public async Task<string> PostZaduzenjeAsync(ZaduzenjeValue zaduzenje)
        {

            var url = "Document_Zaduzenja";

            return await _tkClientService.PostAsync(url, zaduzenje);


        }


        #region Dozvola integracije

        public bool DozvoljenaIntegracija { get; private set; }
        /// <summary>
        /// Reads the first active row of the Integracija table and allows sending only if Url,
        /// Korisnik, ProdavnicaRefKey and FirmaRefKey are filled and at least one of
        /// TrgovackaKnjiga or GlavnaKnjiga is set. Any exception, for example from the connection,
        /// leaves integration disabled and raises no message.
        /// </summary>
        private void ProveriDozvoluIntegracije()
        {
            try
            {
                using (var connection = _connectionFactory.GetOpenConnection())
                {
                    if (NorvovikKonekcija.TabelaPostoji("Integracija", connection))
                    {
                        _integracija = connection.QueryFirstOrDefault<Integracija>("select top 1 * from Integracija where Aktivna <> 0");
                        if (_integracija == null)
                        {
                            OnPoruka("Nema aktivne integracije. Molimo da je prvo aktivirate");
                            DozvoljenaIntegracija = false;
                            return;
                        }
                        if (string.IsNullOrWhiteSpace(_integracija.Url) || string.IsNullOrWhiteSpace(_integracija.Korisnik))
                        {
                            OnPoruka("Nema podataka za integraciju. Molimo da ih prvo unesete");
                            DozvoljenaIntegracija = false;
                            return;
                        }
                        if (string.IsNullOrWhiteSpace(_integracija.ProdavnicaRefKey) || string.IsNullOrWhiteSpace(_integracija.FirmaRefKey))
                        {
                            OnPoruka("Nema podataka za prodavnicu ili firmu. Molimo da ih prvo unesete");
                            DozvoljenaIntegracija = false;
                            return;
                        }
                        if (string.IsNullOrWhiteSpace(_integracija.Pib))
                        {
                            // A blank Pib falls back to the company's Pib. This value is later
                            // used to ask the server to post.
                            _integracija.Pib = NorvovikSys.FirmaP.Pib;
                        }
                        if (_integracija.TrgovackaKnjiga || _integracija.GlavnaKnjiga)
                        {
                            DozvoljenaIntegracija = true;
                        }
                        else
                        {
                            OnPoruka("Na ovom knjigovodstvu nije dozvoljeno slanje podataka. Integracija nije dozvoljena");
                            DozvoljenaIntegracija = false;
                        }

                    }
                    else
                    {
                        OnPoruka("Na ovom knjigovodstvu nije dozvoljeno slanje podataka. Integracija ne postoji");
                        DozvoljenaIntegracija = false;
                    }

                }
            }
            catch (Exception)
            {
                DozvoljenaIntegracija = false;
            }
        }
        #endregion
        #region Kreiranje Zaduzenja
        public string? Poruka { get; set; }
        /// <summary>
        /// Sends only calculations that have a protocol number (Protokol &gt; 0) and no server key
        /// yet (SifVal blank). A calculation that already exists on the server gets its key stored
        /// locally instead of being sent again.
        /// </summary>
        public async Task PosaljiZaduzenjaAsync(DateTime odDatuma)
        {
            OnPoruka(Environment.NewLine);
            OnPoruka("Početak slanja kalkulacija");
            if (!DozvoljenaIntegracija)
            {
                OnPoruka("Ovo knjigovodstvo nema dozvolu za slanje podataka na server");
                return;
            }
            // This call only checks whether the store has any document this year. Sending
            // continues even when it returns null.
            var dokumentServer = await GetDokumentiAsync();
            if (dokumentServer == null)
            {
                OnPoruka("Nema podataka" + Environment.NewLine);

            }
            // Partners are loaded once and cached for the whole loop. Partners created during the
            // run are appended, so a later calculation for the same partner does not create it
            // again.
            Partneri partneriServer = await GetPartneriAsync();
            if (partneriServer == null || partneriServer.value == null)
            {
                OnPoruka("Nema podataka o partnerima sa servera" + Environment.NewLine);
                return;
            }

            var kalkulacije = await _kalkulacijaRepository.GetAsync(new DokumentFilter() { OdDatuma = odDatuma });
            if (kalkulacije == null || kalkulacije.Count() == 0)
            {
                OnPoruka("Nema podataka za slanje");
                return;
            }

            var kalkulacijeZaSlanje = kalkulacije.Where(x => x.Protokol > 0 && string.IsNullOrWhiteSpace(x.SifVal)).ToList();

            foreach (var kalkulacija in kalkulacijeZaSlanje)
            {
                // Looks up the document by its number within the current year and store. A match
                // means it was already sent, so its key is written back locally.
                var kalkulacijaServerPostoji = await GetDokumentiAsync(kalkulacija.Dokument);
                if (kalkulacijaServerPostoji != null)
                {
                    kalkulacija.SifVal = kalkulacijaServerPostoji.Ref_Key;
                    _kalkulacijaRepository.SetRefKey(kalkulacija.Id, kalkulacijaServerPostoji.Ref_Key);
                    OnPoruka("Kalkulacija " + kalkulacija.Dokument + " je već poslata");
                    continue;
                }

                // The partner list was checked for null before the loop.
                PartnerValue partnerServer = partneriServer.value.FirstOrDefault(x => x.Code == kalkulacija.Partner);

                string partnerKey;

                if (partnerServer == null)
                {
                    var partner = await _partnerRepository.GetPartnerDtoAsync(kalkulacija.Partner);
                    if (partner == null)
                    {
                        OnPoruka("Nema podataka za partnera " + kalkulacija.Partner + Environment.NewLine);
                        // A calculation whose partner is unknown locally is skipped and is tried
                        // again on the next run, because SifVal stays blank.
                        continue;
                    }
                    var partnerNew = new PartnerValue()
                    {
                        Ref_Key = Guid.NewGuid().ToString(),
                        DataVersion = "0",
                        DeletionMark = false,
                        Code = partner.Partner!,
                        Description = partner.Naziv!,
                        Mesto = partner.Mesto!,
                        Adresa = partner.Adresa!,
                        Pib = partner.Pib!,
                        PdvBroj = partner.Pdv!,
                        Predefined = false,
                        PredefinedDataName = ""
                    };
                    var partnerNewServerResponse = await KreirajPartneraAsync(partnerNew.Code, partnerNew.Description, partnerNew.Mesto, partnerNew.Adresa, partnerNew.Pib, partnerNew.PdvBroj);
                    // If creating the partner fails, the calculation is skipped and tried again on
                    // the next run.
                    partnerKey = partnerNew.Ref_Key;
                    if (partnerNewServerResponse == null)
                    {
                        OnPoruka("Partner " + partnerNew.Code + " nije kreiran na serveru" + Environment.NewLine);
                        continue;
                    }
                    if (partnerNewServerResponse != null)
                    {
                        partnerKey = partnerNewServerResponse.Ref_Key;
                        partneriServer.value.Add(partnerNewServerResponse);
                    }
                }
                else
                {
                    partnerKey = partnerServer?.Ref_Key!;
                }
                var iznosServer = await _kalkulacijaRepository.GetIznosPoProdajnim(kalkulacija.Id);
                var zaduzenje = new ZaduzenjeValue()
                {
                    Ref_Key = string.IsNullOrWhiteSpace(kalkulacija.SifVal) ? Guid.NewGuid().ToString() : kalkulacija.SifVal,
                    DataVersion = "0",
                    DeletionMark = false,
                    Date = kalkulacija.Datum == null ? DateTime.Today : (DateTime)kalkulacija.Datum,
                    Posted = false,
                    Partner_Key = partnerKey,
                    Opis = "",
                    BrojRacuna = kalkulacija.BrFakture,
                    DatumRacuna = kalkulacija.DatumFakture == null ? DateTime.Today : (DateTime)kalkulacija.DatumFakture,
                    IznosRacuna = kalkulacija.Iznos == null ? 0 : (decimal)kalkulacija.Iznos,
                    Prodavnica_Key = _integracija.ProdavnicaRefKey,
                    Dokument = kalkulacija.Dokument,
                    Zaduzenje = iznosServer,
                };

                var zaduzenjePoslato = await KreirajDokumentAsync(zaduzenje);
                if (zaduzenjePoslato != null)
                {
                    // The server's key is stored only on success. A failed post leaves SifVal
                    // blank, so the calculation is retried next run.
                    _kalkulacijaRepository.SetRefKey(kalkulacija.Id, zaduzenjePoslato.Ref_Key);
                    OnPoruka("Kalkulacija " + kalkulacija.Dokument + " je poslata" + Environment.NewLine);
                }
            }


        }
        /// <summary>
        /// Sends each local supplier or customer order. An order is skipped if it is on the server
        /// and is older than odDatuma, or if its line count and totals match. It is resent with PUT
        /// if the line count or totals differ, and created with POST if it is not on the server. At
        /// the end the server is asked to post everything for the company's Pib.
        /// </summary>
        public async Task PosaljiNalogeAsync(DateTime odDatuma)
        {
            OnPoruka(Environment.NewLine);
            OnPoruka("Početak slanja kartica dobavljača i kupaca");
            if (!DozvoljenaIntegracija)
            {
                OnPoruka("Ovo knjigovodstvo nema dozvolu za slanje podataka na server");
                return;
            }

            var partneri = await GetPartneriAsync();
            var konta = await GetKontaAsync();

            var nalozi = await GetNaloziAsync();


            var naloziServer = await GetNaloziSpisakSaServera();

            foreach (var nalog in nalozi)
            {
                // When the server list is null, because of an error or an empty year, every order
                // is treated as new and posted.
                var nalogServerItem = naloziServer?.Nalozi.FirstOrDefault(x => x.Nalog == nalog.Nalog);

                var izmena = false;
                var nalogServerKey = string.Empty;

                if (nalogServerItem != null)
                {

                    // The date test uses the server's date and applies only to orders already on
                    // the server. New orders are sent whatever their date.
                    if (nalogServerItem.Datum.Date < odDatuma.Date)
                    {
                        OnPoruka($"Nalog {nalog.Nalog} je stariji od {odDatuma.ToShortDateString()} i neće biti poslat na server");
                        continue;

                    }

                    // Line counts are compared before totals. A different count forces a resend
                    // even when the totals match.
                    if (nalog.Stavki != nalogServerItem.BrojStavki)
                    {
                        OnPoruka($"Nalog {nalog.Nalog} ima {nalog.Stavki} stavki a na serveru je sa {nalogServerItem.BrojStavki} stavki, ponovo se šalje ovaj nalog");
                        nalogServerKey = nalogServerItem.Id;
                        izmena = true; // Izmena naloga
                    }
                    else
                    {
                        // Totals are compared exactly as decimals. A difference of 0.01 on either
                        // side causes a resend.
                        if (nalog.UkupnoDuguje == nalogServerItem.Duguje && nalog.UkupnoPotrazuje == nalogServerItem.Potrazuje)
                        {
                            OnPoruka($"Nalog {nalog.Nalog} je već poslat na server");
                            continue;
                        }
                        else
                        {
                            OnPoruka($"Nalog {nalog.Nalog} se ponovo šalje postoji razlika u totalima");
                            nalogServerKey = nalogServerItem.Id;
                            izmena = true; // Izmena naloga
                        }
                    }
                }



                var nalogNew = new NalogValue
                {
                    Ref_Key = string.IsNullOrEmpty(nalogServerKey) ? Guid.NewGuid().ToString() : nalogServerKey,
                    DataVersion = "0",
                    DeletionMark = false,
                    Number = nalog.Nalog,
                    Date = nalog.DatumNaloga == null ? DateTime.Today : (DateTime)nalog.DatumNaloga,
                    Posted = false,
                    Nalog = nalog.Nalog
                };
                var prometBrNalog = await GetNaloziSaStavkamaAsync(nalog.Nalog);
                // If the order is not found again when read with its lines, prometBrNalog is null
                // and this line throws.
                if (!prometBrNalog.Stavke.Any())
                {
                    OnPoruka($"Nema stavki za nalog {nalog.Nalog}" + Environment.NewLine);
                    continue;
                }
                if (partneri?.value == null || konta?.value == null)
                {
                    OnPoruka($"Nalog {nalog.Nalog} nije poslat: nema partnera ili konta sa servera" + Environment.NewLine);
                    continue;
                }
                var lineNumber = 1;
                var listStavkaNaloga = new List<StavkaNaloga>();
                // If a line's partner or account is missing, the whole order is skipped and tried
                // again on the next run.
                var stavkaNedostaje = false;
                foreach (var promet in prometBrNalog.Stavke)
                {
                    var partner = partneri.value.FirstOrDefault(x => x.Code == promet.Partner);
                    string partnerKey;
                    if (partner == null)
                    {
                        var partnerPodata = await _partnerRepository.GetPartnerDtoAsync(promet.Partner);
                        if (partnerPodata == null)
                        {
                            OnPoruka($"Nema podataka za partnera {promet.Partner}" + Environment.NewLine);
                            stavkaNedostaje = true;
                            break;
                        }

                        var partnerNew = new PartnerValue
                        {
                            Ref_Key = Guid.NewGuid().ToString(),
                            DataVersion = "0",
                            DeletionMark = false,
                            Code = partnerPodata.Partner!,
                            Description = partnerPodata.Naziv!,
                            Mesto = partnerPodata.Mesto!,
                            Adresa = partnerPodata.Adresa!,
                            Pib = partnerPodata.Pib!,
                            PdvBroj = partnerPodata.Pdv!,
                            Predefined = false,
                            PredefinedDataName = ""
                        };
                        var partnerNewServerResponse = await KreirajPartneraAsync(partnerNew.Code, partnerNew.Description, partnerNew.Mesto, partnerNew.Adresa, partnerNew.Pib, partnerNew.PdvBroj);
                        partnerKey = partnerNew.Ref_Key;
                        if (partnerNewServerResponse == null)
                        {
                            OnPoruka("Partner " + partnerNew.Code + " nije kreiran na serveru" + Environment.NewLine);
                            stavkaNedostaje = true;
                            break;
                        }
                        if (partnerNewServerResponse != null)
                        {
                            partnerKey = partnerNewServerResponse.Ref_Key;
                            partneri.value.Add(partnerNewServerResponse);
                        }
                    }
                    else
                    {
                        partnerKey = partner?.Ref_Key;
                    }
                    var konto = konta.value.FirstOrDefault(x => x.Code == promet.Konto);
                    if (konto == null)
                    {
                        OnPoruka($"Nema podataka za konto {promet.Konto}" + Environment.NewLine);
                        stavkaNedostaje = true;
                        break;
                    }

                    var stavka = new StavkaNaloga
                    {
                        Ref_Key = nalogNew.Ref_Key,
                        LineNumber = lineNumber.ToString("N0"),
                        Konto_Key = konto?.Ref_Key,
                        Partner_Key = partnerKey,
                        Dokument = promet.Dokument,
                        Datum = promet.Datum == null ? DateTime.Today : (DateTime)promet.Datum,
                        Duguje = promet.Duguje == null ? 0 : (decimal)promet.Duguje,
                        Potrazuje = promet.Potrazuje == null ? 0 : (decimal)promet.Potrazuje,
                        Dospece = promet.Valuta == null ? promet.Datum == null ? DateTime.Today : (DateTime)promet.Datum : (DateTime)promet.Valuta
                    };

                    listStavkaNaloga.Add(stavka);
                    lineNumber++;
                }
                if (stavkaNedostaje)
                {
                    OnPoruka($"Nalog {nalog.Nalog} nije poslat, nedostaju podaci za stavke" + Environment.NewLine);
                    continue;
                }
                nalogNew.StavkeNaloga = listStavkaNaloga.ToArray();
                var naloqPoslatServer = await KreirajNalogAsync(nalogNew, izmena);
                if (naloqPoslatServer != null)
                {
                    OnPoruka($"Nalog {nalog.Nalog} poslat na server" + Environment.NewLine);
                }
            }

            OnPoruka("Knjiženje Zaduženja i naliga na serveru ...");
            // Posting is requested even when some orders or documents failed to send. This also
            // covers the calculations sent by PosaljiZaduzenjaAsync.
            var knjizenjeResponse = await KnjiziZaduzenjaNalogAsync(_integracija.Pib);
            if (knjizenjeResponse != null)
            {
                if (!string.IsNullOrWhiteSpace(knjizenjeResponse.greska))
                {
                    OnPoruka($"Greška kod knjiženja: {knjizenjeResponse.greska}, Finansijsko: {knjizenjeResponse.finansijsko}, Trgovacka Knjiga: {knjizenjeResponse.trgovackaKnjiga}");
                }
                else
                {
                    OnPoruka("Zaduženja i nalozi knjiženi na serveru");
                }

            }
            else
            {
                OnPoruka("Nema podataka o knjiženju");
            }

        }
        #endregion
        private async Task<IEnumerable<PrometBrDataModel>> GetNaloziAsync()
        {
            return await new PrometBrRepository(_connectionFactory).FindAllPrometBrKupciDob();
        }



        /// <summary>
        /// Returns the order header with its lines appended, or null when the order number is not
        /// found.
        /// </summary>
        private async Task<PrometBrDataModel> GetNaloziSaStavkamaAsync(string nalog)
        {
            var prometBrRepo = new PrometBrRepository(_connectionFactory);

            var nalog1 = (await prometBrRepo.FindAllPrometBrByNalog(nalog)).FirstOrDefault();


            if (nalog1 != null)
            {
                // The true argument is passed to the repository as given. Its meaning is defined
                // in PrometBrRepository.
                var stavke = (await prometBrRepo.FindPrometByNalog(nalog, true));
                nalog1.Stavke.AddRange(stavke);
                return nalog1;
            }

            return null;
        }
        private async Task<PartnerValue> KreirajPartneraAsync(string code, string description, string mesto, string adresa, string pib, string pdvBroj)
        {
            // The server needs a code and a name. Without them nothing is sent and the caller
            // falls back to its own generated key.
            if (string.IsNullOrWhiteSpace(code) || string.IsNullOrWhiteSpace(description))
            {
                OnPoruka("Nema podataka");
                return null;
            }
            var partnerNew = new PartnerValue
            {
                Ref_Key = Guid.NewGuid().ToString(),
                DataVersion = "0",
                DeletionMark = false,
                Code = code,
                Description = description,
                Mesto = mesto,
                Adresa = adresa,
                Pib = pib,
                PdvBroj = pdvBroj,
                Predefined = false,
                PredefinedDataName = ""
            };

            var url = "Catalog_Partneri?$format=json";
            var response = await _tkClientService.PostAsync(url, partnerNew);
            if (response != null)
            {
                return JsonConvert.DeserializeObject<PartnerValue>(response);
            }
            return null;

        }

        private async Task<ZaduzenjeEntity> KreirajDokumentAsync(ZaduzenjeValue zaduzenje)
        {

            var url = "Document_Zaduzenja?$format=json";
            var response = await _tkClientService.PostAsync(url, zaduzenje);
            if (response != null)
            {
                var zad = JsonConvert.DeserializeObject<ZaduzenjeEntity>(response);
                if (zad != null)
                {

                    Console.WriteLine($"Code: {zad.Number}, Description: {zad.Date}, Key: {zad.Ref_Key} ");

                }
                return zad;
            }
            return null;
        }
        /// <summary>
        /// With izmena the order replaces the server document addressed by Ref_Key; otherwise a new
        /// one is created. An empty response counts as failure and returns null.
        /// </summary>
        private async Task<NalogValue> KreirajNalogAsync(NalogValue nalog, bool izmena = false)
        {
            string response;


            if (izmena)
            {
                if (string.IsNullOrWhiteSpace(nalog.Ref_Key))
                {
                    OnPoruka("Nalog nema Ref_Key za izmenu");
                    return null;
                }
                // ažuriranje postojećeg
                response = await _tkClientService.PutAsync($"Document_Nalozi({nalog.Ref_Key})?$format=json", nalog);
            }
            else
            {
                // kreiranje novog
                response = await _tkClientService.PostAsync("Document_Nalozi?$format=json", nalog);
            }


            if (!string.IsNullOrEmpty(response))
            {
                var nalogNew = JsonConvert.DeserializeObject<NalogValue>(response);
                if (nalogNew != null)
                {

                    Console.WriteLine($"Number: {nalogNew.Number}, Description: {nalogNew.Date}, Key: {nalogNew.Ref_Key} ");

                }
                return nalogNew;
            }
            return null;

        }
        private async Task<KnjiziResponse> KnjiziZaduzenjaNalogAsync(string pib)
        {

            var url = "knjizi?pib=" + pib;
            var response = await _tkClientService.PostApiAsync(url, new PibDto { Pib = pib });
            if (response != null)
            {
                var knjizi = JsonConvert.DeserializeObject<KnjiziResponse>(response);
                if (knjizi != null)
                {

                    Console.WriteLine($"Greska: {knjizi.greska}, Finansijsko: {knjizi.finansijsko}, Trgovacka Knjiga: {knjizi.trgovackaKnjiga} ");

                }
                return knjizi;
            }
            return null;


        }

        #region Get Dokumenti

        /// <summary>
        /// Without a number this returns the store's latest document of the current year. With a
        /// number it returns the document with that number. Only the first match is used, and it
        /// also sets _prodavnica_Key. The number is inserted into the OData filter without
        /// escaping, so a quote in it breaks the query.
        /// </summary>
        private async Task<ZaduzenjeValue> GetDokumentiAsync(string? brojKalkulacije = null)
        {
            var godina = NorvovikSys.GodinaStr;
            var url = $"Document_Zaduzenja?$top=1" + $"&$filter=year(Date) eq {godina} and Prodavnica_Key eq guid'{_integracija.ProdavnicaRefKey}'&$orderby=Date desc&$format=json";
            if (!string.IsNullOrEmpty(brojKalkulacije))
            {
                url = $"Document_Zaduzenja?$top=1" + $"&$filter=year(Date) eq {godina} and Prodavnica_Key eq guid'{_integracija.ProdavnicaRefKey}' and Dokument eq '{brojKalkulacije}'&$format=json";
            }

            var response = await _tkClientService.GetAsync(url);
            if (response != null)
            {
                var zaduzenja = JsonConvert.DeserializeObject<Zaduzenja>(response);
                if (zaduzenja != null)
                    if (zaduzenja.value != null)
                        foreach (ZaduzenjeValue value in zaduzenja.value)
                        {
                            Console.WriteLine($"Code: {value.Number}, Description: {value.Date}");
                            _prodavnica_Key = value.Prodavnica_Key;
                            return new ZaduzenjeValue()
                            {
                                Ref_Key = value.Ref_Key,
                                DataVersion = value.DataVersion,
                                DeletionMark = value.DeletionMark,
                                Number = value.Number,
                                Date = value.Date,
                                Posted = value.Posted,
                                Partner_Key = value.Partner_Key,
                                Opis = value.Opis,
                                BrojRacuna = value.BrojRacuna,
                                DatumRacuna = value.DatumRacuna,
                                IznosRacuna = value.IznosRacuna,
                                Prodavnica_Key = value.Prodavnica_Key,
                                Dokument = value.Dokument,
                                Zaduzenje = value.Zaduzenje,
                            };
                        }

                return null;

            }
            return null;
        }

        public async Task<Partneri> GetPartneriAsync()
        {
            var url = "Catalog_Partneri?$format=json";
            var response = await _tkClientService.GetAsync(url);
            if (response != null)
            {
                var partneri = JsonConvert.DeserializeObject<Partneri>(response);
                if (partneri != null && partneri.value != null)
                {
                    foreach (PartnerValue value in partneri.value)
                    {
                        Console.WriteLine($"Code: " + value.Code + $", Description: " + value.Description);
                    }
                    return partneri;
                }
                // Returns null both on a failed request and when the payload has no value list.
                // Callers check for null before using .value.
                return null;
            }
            return null;
        }
        public async Task<KontniPlanKd> GetKontaAsync()
        {
            var url = "ChartOfAccounts_KontniPlanKd?$format=json";
            var response = await _tkClientService.GetAsync(url);
            if (response != null)
            {
                var konta = JsonConvert.DeserializeObject<KontniPlanKd>(response);
                if (konta != null && konta.value != null)
                {
                    foreach (VelriTec.Models.Tk.ChartOfAccounts.Value value in konta.value)
                    {
                        Console.WriteLine($"Code: " + value.Code + $", Description: " + value.Description);
                    }
                    return konta;
                }
                return null;
            }
            return null;
        }

        private async Task<Partneri> GetPartnerByCodeAsync(string code)
        {
            var url = $"Catalog_Partneri?$filter=Code eq '{code}'" + $"&$top=1" + $"&$format=json";
            var response = await _tkClientService.GetAsync(url);
            if (response != null)
            {
                var partneri = JsonConvert.DeserializeObject<Partneri>(response);
                if (partneri != null && partneri.value != null)
                {
                    foreach (PartnerValue value in partneri.value)
                    {
                        Console.WriteLine($"Code: " + value.Code + $", Description: " + value.Description);
                    }
                    return partneri;
                }
                return null;
            }
            return null;
        }

        private async Task<NaloziSpisakDto> GetNaloziSpisakSaServera()
        {
            // The Pib is taken from the company record, not from _integracija.Pib, which may be a
            // different value when configured separately.
            var url = $"nalozi?godina={NorvovikSys.GodinaStr}&pib={NorvovikSys.FirmaP.Pib}";
            var response = await _tkClientService.GetApiAsync(url);
            if (response != null)
            {
                var nalozi = JsonConvert.DeserializeObject<NaloziSpisakDto>(response);
                // An empty server list is returned as null, so callers treat "no orders" the same
                // as a failed request.
                if (nalozi != null && nalozi.Nalozi is not null && nalozi.Nalozi.Count > 0)
                {
                    return nalozi;
                }
                return null;
            }
            return null;
        }

        #endregion
    }
}
