/*
 * Turns the line items of an incoming or outgoing invoice view model into candidate article
 * records. It matches each one against the stored articles through supplier links, barcode,
 * supplier code or article code, and sorts them into existing and new lists. Those lists grow
 * across calls and are never cleared here. Prikaz must run first: it stores the invoice, the
 * category list and the price-mode flags that the other methods read. After it, DajSifre gives new
 * articles ids and codes per category, UpisArtikala inserts them, and PoveziArtikleNaRacun writes
 * the ids, codes and prices back onto the stored invoice's lines.
 */
using Norvovik.ViewModel;
using VelriTec.Models;
using VelriTec.Models.NorvovikSys;
using VelriTec.Repositories;
using VelriTec.Repositories.NorvovikSys;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Norvovik.Services
{
    internal class ArtikliImportService : IArtikliImportService
    {
        /// <summary>
        /// Stays null until a Prikaz call loads it, so DajSifre can only resolve categories after
        /// Prikaz has run.
        /// </summary>
        private List<KategorijeExtended> _kategorije;
        /// <summary>
        /// New and existing candidates pile up over every Prikaz call on this instance, because
        /// Prikaz only appends to them.
        /// </summary>
        private List<Artikli> _noviArtikli = new List<Artikli>();
        /// <summary>
        /// Replaced with a fresh copy of every stored article on each Prikaz call, and used as the
        /// lookup source for matching.
        /// </summary>
        private List<Artikli> _sviArtikli = new List<Artikli>();
        private List<Artikli> _postojeciArtikli = new List<Artikli>();
        /// <summary>
        /// Each Prikaz overload keeps its invoice here so PoveziArtikleNaRacun can later update
        /// that invoice's lines in place; once both are set, both get updated.
        /// </summary>
        private UlazniRacunViewModel _ulazniRacun;
        private IzlazniRacunViewModel _izlazniRacun;
        /// <summary>
        /// Cache behind the OpcijeUlazniRacun property; null means it is loaded from settings on
        /// the next read.
        /// </summary>
        private OpcijeUlazniRacun _opcijeUlazniRacun;

        private readonly IArtikliRepository _artikliRepo;
        private readonly INorvovikSettingRepository _settingRepository;
        private readonly ILookupsRepository _lookupsRepository;
        /// <summary>
        /// Set only by the incoming-invoice Prikaz from the object's price type. When the object
        /// lookup returns null, the previous value, or false, is kept.
        /// </summary>
        private bool _nabavnaCena;
        /// <summary>
        /// When true, the incoming-invoice Prikaz takes an article's price from the amount after
        /// VAT instead of the net amount.
        /// </summary>
        private bool _maloprodaja;

        /// <summary>
        /// Accepts only the ASCII characters 0 to 9. An empty string returns true, but the only
        /// caller first requires more than seven characters.
        /// </summary>
        private bool IsDigitsOnly(string str)
        {
            foreach (char c in str)
            {
                if (c < '0' || c > '9')
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Shortens the unit the same way Prikaz shortens article units, so a lookup by unit can
        /// match. For example, "Komad" becomes "kom", while "KOM" stays unchanged because only
        /// units longer than three characters are lowercased, and null comes back as null.
        /// </summary>
        private static string SkratiJm(string jm)
        {
            return (jm ?? "").Length > 3 ? jm.Substring(0, 3).ToLowerInvariant() : jm;
        }

        public ArtikliImportService(IArtikliRepository artikliRepository, INorvovikSettingRepository settingRepository,
            ILookupsRepository lookupsRepository)
        {
            _artikliRepo = artikliRepository;
            _settingRepository = settingRepository;
            _lookupsRepository = lookupsRepository;
        }

        public List<Artikli> PostojeciArtikli => _postojeciArtikli;
        public List<Artikli> NoviArtikli => _noviArtikli;
        public List<Artikli> SviArtikli => _sviArtikli;

        public List<KategorijeExtended> Kategorije => _kategorije;

        /// <summary>
        /// Builds a new list on each read, with existing articles before new ones, so a
        /// FirstOrDefault over it prefers an existing article when both match.
        /// </summary>
        public IEnumerable<Artikli> ArtikliLista
        {
            get
            {
                List<Artikli> sveNoveIPostojece = new List<Artikli>();

                if (_postojeciArtikli.Any())
                    sveNoveIPostojece.AddRange(_postojeciArtikli);

                if (_noviArtikli.Any())
                    sveNoveIPostojece.AddRange(_noviArtikli);

                return sveNoveIPostojece;
            }
        }

        /// <summary>
        /// Reads prices from the incoming invoice and returns the whole accumulated
        /// existing-article list, not only the matches from this call.
        /// </summary>
        public async Task<IEnumerable<Artikli>> Prikaz(UlazniRacunViewModel ulazniRacun)
        {
            _ulazniRacun = ulazniRacun;
            //Provera da li je objekat nabavna cena
            var objekat = _lookupsRepository.GetObjekat(_ulazniRacun.Objekat);

            // The flags come from the invoice's object: its price type decides purchase-price
            // mode, and its type decides retail mode.
            if (objekat != null)
            {
               _nabavnaCena = objekat.TipCene == (int)VelriTec.Application.Sifarnici.Dto.TipCeneEnum.Nabavna;
                _maloprodaja = objekat.Tip == (int)VelriTec.Application.Sifarnici.Dto.TipObjektaEnum.Prodavnica;
            }

            var ulazneStavke = _ulazniRacun.Stavke.ToList();
            var partner = _ulazniRacun.Partner;
           // Each invoice line becomes an unsaved article. The DistinctArtikliComparer then drops
           // repeated candidates before any matching is done.
           var artikli = ulazneStavke.Select(x =>
            {
                int poljoprivreda = 19;
                int poljoprivredaRegionalno = 5;


                var art = new Artikli
                {
                    NazivArtikla = x.Name,
                    Jm = x.Unit,
                    Artikal = x.Code,
                    FakCena = x.UnitPriceBeforeVat
                    
                };

                // Net unit price is (PriceAfterVat - VatAmount) / Quantity, rounded to four
                // places; for example, 120 minus 20 VAT over a quantity of 4 gives 25. A zero
                // quantity falls back to the unit price before VAT, while a negative quantity is
                // still divided.
                art.NabCena = x.Quantity != 0 ? decimal.Round(
                        (x.PriceAfterVat - (x.VatAmount ?? 0)) /
                        x.Quantity, 4) :
                    x.UnitPriceBeforeVat;

                // With the same line, a retail object gets 120 / 4 = 30 and any other object gets
                // the net 25. With zero quantity, retail uses the unit price after VAT and the
                // others use the unit price before VAT.
                art.Cena = x.Quantity != 0 ? decimal.Round((_maloprodaja ? (x.PriceAfterVat) / x.Quantity : (x.PriceAfterVat - (x.VatAmount ?? 0)) / x.Quantity), 4) : (_maloprodaja ? x.UnitPriceAfterVat : x.UnitPriceBeforeVat);
                // Category 999 marks an article with no category yet: DajSifre skips it and
                // UpisArtikala leaves it out of the insert.
                art.KategorijaId = 999;
                art.Dobavljac = partner;
                art.SifraKodDobavljaca = x.Code;
                // A VAT rate above 19 gives "P1", above 5 gives "P2", and anything else gives "0";
                // so 20 maps to P1, 10 to P2 and exactly 5 to "0".
                art.Tarifa = x.VatRate > poljoprivreda ? "P1" : x.VatRate > poljoprivredaRegionalno ? "P2" : "0";
                return art;
            })
            .Distinct(new DistinctArtikliComparer())
            .ToList();

            var noviArtikli = new List<Artikli>();
            var postojeciArtikli = new List<Artikli>();

            // Stock for the invoice's object is loaded too, so that existing articles can take
            // their current price further down.
            _sviArtikli = (await _artikliRepo.GetAllAsync()).ToList();
            var stanje = await _artikliRepo.StanjeObjekatAsync(ulazniRacun.Objekat);
            var kateg =  _lookupsRepository.GetKategorijeExt();
            var artikliDobavljac = await _lookupsRepository.GetArtikliDobavljacAsync(partner);


            _kategorije = kateg.ToList();

            // With exactly one category, every candidate takes it in place of 999, so all of them
            // become eligible for codes and insert.
            if (_kategorije.Count == 1)
            {
                int idKat = _kategorije.First().Id;
               

                foreach (var item in artikli)
                {
                    item.KategorijaId = idKat;
                }
            }


            // Tries each way of matching in a fixed order, and the first hit copies the stored
            // article's id, code, category, group and tariff. The invoice's prices and supplier
            // code are left as they are.
            foreach (var art in artikli)
            {
                // A supplier code of more than seven digits, such as a 13-digit one, is taken to
                // be a barcode for the barcode match below.
                if (art.SifraKodDobavljaca != null && art.SifraKodDobavljaca.Length > 7 && IsDigitsOnly(art.SifraKodDobavljaca))
                {
                    art.Barkod = art.SifraKodDobavljaca;
                }

                // Shortened before matching and storing; PoveziArtikleNaRacun later compares units
                // through SkratiJm, so the two forms line up.
                if ((art.Jm ?? "").Length > 3)
                {
                    art.Jm = art.Jm.Substring(0, 3).ToLowerInvariant();
                }
                // The supplier's article links are searched by supplier code first, then by the
                // item name the supplier uses.
                var postojiDob = artikliDobavljac.FirstOrDefault(x => x.SifraKodDobavljaca == art.SifraKodDobavljaca);

                if (postojiDob == null)
                {
                    postojiDob = artikliDobavljac.FirstOrDefault(x => x.NazivKodDobavljaca == art.NazivArtikla);
                }
                if (postojiDob != null)
                {
                        // A link counts only when its Sifra still points at a stored article;
                        // otherwise matching goes on to the barcode.
                        var nasArtikl = _sviArtikli.FirstOrDefault(x => x.Id == postojiDob.Sifra);


                        if (nasArtikl != null)
                        {
                            art.Id = nasArtikl.Id;
                            art.Artikal = nasArtikl.Artikal;
                            art.KategorijaId = nasArtikl.KategorijaId;
                            art.GrupaId = nasArtikl.GrupaId;
                            art.Tarifa = nasArtikl.Tarifa; 
                            postojeciArtikli.Add(art);
                            continue;
                        }
                    
                }



                // Only checked when a barcode was derived above, because a blank barcode would
                // match unrelated stored articles that have none.
                if (!string.IsNullOrWhiteSpace(art.Barkod))
                {
                    var nasArtikl = _sviArtikli.FirstOrDefault(x => x.Barkod == art.Barkod);


                    if (nasArtikl != null)
                    {
                        art.Id = nasArtikl.Id;
                        art.Artikal = nasArtikl.Artikal;
                        art.KategorijaId = nasArtikl.KategorijaId;
                        art.GrupaId = nasArtikl.GrupaId;
                        art.Tarifa = nasArtikl.Tarifa; 
                        postojeciArtikli.Add(art);
                        continue;
                    }
                }
            

                // Reads the lazily loaded option. Without it, an article not found by link or
                // barcode is always treated as new.
                if (OpcijeUlazniRacun.ArtikalSaUlaznogRacuna && !string.IsNullOrWhiteSpace(art.Artikal))
                {
                    //Dobavljac i sifra idu zajedno jer i dobavljaci mogu da imaju iste sifre
                    var postojeci = _sviArtikli.FirstOrDefault(x => x.SifraKodDobavljaca == art.Artikal && x.Dobavljac == art.Dobavljac);


                    if (postojeci != null)
                    {
                        art.Id = postojeci.Id;
                        art.Artikal = postojeci.Artikal;
                        art.KategorijaId = postojeci.KategorijaId;
                        art.GrupaId = postojeci.GrupaId;
                        art.Tarifa = postojeci.Tarifa;
                        postojeciArtikli.Add(art);
                        continue;
                    }


                    // The fallback ignores the supplier and compares the invoice code with our own
                    // article code.
                    postojeci = _sviArtikli.FirstOrDefault(x => x.Artikal == art.Artikal);


                    if (postojeci != null)
                    {
                        art.Id = postojeci.Id;
                        art.Artikal = postojeci.Artikal;
                        art.KategorijaId = postojeci.KategorijaId;
                        art.GrupaId = postojeci.GrupaId;
                        art.Tarifa = postojeci.Tarifa;
                        postojeciArtikli.Add(art);
                        continue;
                    }
                }

                // Articles that no step matched keep category 999, or the single category, and
                // still need ids from DajSifre.
                noviArtikli.Add(art);
            }

            // Existing articles with a stock record in this object take its price. A null stock
            // price leaves Cena null and writes 0 to the invoice line.
            foreach (var item in postojeciArtikli)
            {
                var nasStavkaStanje = stanje.FirstOrDefault(x => x.Sifra == item.Id);

                if (nasStavkaStanje != null)
                {
                    item.MpCena = nasStavkaStanje.Cena;
                    item.Cena = nasStavkaStanje.Cena ;


                    // An invoice line is found only if its Sifra already holds this article id;
                    // lines that have not been linked yet are skipped here.
                    var itemZaDalje =
                        _ulazniRacun.Stavke.FirstOrDefault(x => x.Sifra == item.Id);
                    if (itemZaDalje != null)
                    {

                        // In purchase-price mode the line gets the net unit price from its own
                        // amounts, worked out as above. Otherwise it gets the stock price.
                        itemZaDalje.Cena = _nabavnaCena ?  
                            decimal.Round((itemZaDalje.Quantity != 0 ? ((itemZaDalje.PriceAfterVat - (itemZaDalje.VatAmount ?? 0)) / itemZaDalje.Quantity) : itemZaDalje.UnitPriceBeforeVat), 4) 
                            : 
                            nasStavkaStanje.Cena ?? item.Cena ?? 0;
                    }
                }
            }

            if (noviArtikli.Any())
            {
                _noviArtikli.AddRange(noviArtikli);
            }
            if (postojeciArtikli.Any())
            {
                _postojeciArtikli.AddRange(postojeciArtikli);
            }


            return _postojeciArtikli;
        }

        /// <summary>
        /// Gives ids and article codes to the items in the list, grouped by category, and only the
        /// first item of each category calls the repository. Every category id it meets must be
        /// present in the category list that Prikaz loaded, or First throws.
        /// </summary>
        public async Task DajSifre(List<Artikli> lista)
        {
            var listaKat = new List<ArtKateg>();

            foreach (var item in lista)
            {
                // Items with no category, or with the 999 placeholder, keep their ids and codes.
                if (!item.KategorijaId.HasValue)
                    continue;

                if (item.KategorijaId.Value == 999)
                {
                    continue;
                }


                // Tracks the last id given out per category during this call only; a new call asks
                // the repository again.
                var kateg = listaKat.FirstOrDefault(x => x.KategorijaId == item.KategorijaId);

                if (kateg == null)
                {

                    kateg = new ArtKateg
                    {
                        KategorijaId = item.KategorijaId.Value,
                        Brojac = 0,
                        SledeciBroj = 0
                    };


                    kateg.Kategorija = _kategorije.First(x => x.Id == item.KategorijaId);
                    listaKat.Add(kateg);

                    // The repository supplies the first id and code for a category; for example,
                    // if it returns 1500 for category 4, the next two items in category 4 get 1501
                    // and 1502.
                    var novaSifra = await _artikliRepo.NewId(item.KategorijaId.Value);
                    item.Id = novaSifra.Id;


                    //Ako je ulazni racun je 0 i opcija da nova sifra bude dobavljaca pa da se prenosi dalje u izlazni racun tj. sifra da bude isto kao i kod dobavljaca
                    if (item.KategorijaId.Value == 0 && OpcijeUlazniRacun.ArtikalSaUlaznogRacuna)
                    {
                        item.Id = novaSifra.Id;
                        item.Artikal = item.SifraKodDobavljaca;
                    }
                    else
                    {
                        item.Artikal = novaSifra.Artikal;
                    }
                    // Both counters start at the repository id, and only SledeciBroj moves forward
                    // for later items of the category.
                    kateg.SledeciBroj = item.Id;
                    kateg.Brojac = item.Id;
                }
                else
                {
                    item.Id = kateg.SledeciBroj + 1;

                    // Later items in a category get their code from ArtikalGeneratorId, built from
                    // the incremented id, without another call to the repository.
                    var novaSifra = new ArtikalGeneratorId(item.Id, kateg.Kategorija);

                    //Ako je ulazni racun je 0 i opcija da nova sifra bude dobavljaca pa da se prenosi dalje u izlazni racun tj. sifra da bude isto kao i kod dobavljaca
                    if (item.KategorijaId.Value == 0 && OpcijeUlazniRacun.ArtikalSaUlaznogRacuna)
                    {
                        item.Artikal = item.SifraKodDobavljaca;
                    }
                    else
                    {
                        item.Artikal = novaSifra.Artikal;
                    }


                    kateg.SledeciBroj = item.Id;
                }
            }
        }

        /// <summary>
        /// Sends the list to the repository for insert, leaving out items still in the 999
        /// placeholder category.
        /// </summary>
        public async Task UpisArtikala(List<Artikli> lista)
        {
            // An item whose KategorijaId is null passes this filter, because null == 999 is false.
            // The query is lazy and only runs inside InsertArtikliList.
            var noviLista = lista.Where(x => !(x.KategorijaId == 999));

            try
            {
                await _artikliRepo.InsertArtikliList(noviLista);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Links the lines of whichever invoices Prikaz stored to the collected articles, setting
        /// each line's Sifra and Artikal. It also sets the price when the article's price is above
        /// zero.
        /// </summary>
        public void PoveziArtikleNaRacun()
        {
            var sviArtikli = ArtikliLista;

            if (_ulazniRacun != null)
            {
                foreach (var rac in _ulazniRacun.Stavke)
                {
                    // A line with no code is matched on name, shortened unit and tariff; a line
                    // with a code is matched on the supplier code kept on the article.
                    if (string.IsNullOrWhiteSpace(rac.Code))
                    {
                        var item = sviArtikli.FirstOrDefault(x =>
                            x.NazivArtikla == rac.Name && x.Jm == SkratiJm(rac.Unit) && x.Tarifa == rac.Tarifa);

                        if (item != null)
                        {
                            rac.Sifra = item.Id;
                            rac.Artikal = item.Artikal;

                            if (item.Cena.GetValueOrDefault(0) > 0)
                            {
                                if (_nabavnaCena)
                                {
                                    // In purchase-price mode, for example, a net amount of 10 over
                                    // a quantity of 3 gives 3.3333 with banker's rounding; a
                                    // quantity of zero or less uses the unit price before VAT.
                                    if(rac.Quantity > 0)
                                        rac.Cena = decimal.Round(rac.PriceBeforeVat / rac.Quantity, 4, MidpointRounding.ToEven);
                                    else
                                        rac.Cena = rac.UnitPriceBeforeVat;
                                }
                                else
                                    rac.Cena = item.Cena.GetValueOrDefault(0);
                            }
                        }
                    }
                    else
                    {
                        // For existing articles, SifraKodDobavljaca still holds the invoice code,
                        // because the match step never overwrites it, so this lookup finds them.
                        var item = sviArtikli.FirstOrDefault(x => x.SifraKodDobavljaca == rac.Code);

                        if (item != null)
                        {
                            rac.Sifra = item.Id;
                            rac.Artikal = item.Artikal;

                            if (item.Cena.GetValueOrDefault(0) > 0)
                            {
                                if (_nabavnaCena)
                                {
                                    if (rac.Quantity > 0)
                                        rac.Cena = decimal.Round(rac.PriceBeforeVat / rac.Quantity, 4, MidpointRounding.ToEven);
                                    else
                                        rac.Cena = rac.UnitPriceBeforeVat;
                                }
                                else
                                    rac.Cena = item.Cena.GetValueOrDefault(0);
                            }
                        }
                    }
                }
            }

            // Outgoing lines always take the article's price when it is above zero; purchase-price
            // mode plays no part here.
            if (_izlazniRacun != null)
            {
                foreach (var rac in _izlazniRacun.Stavke)
                {
                    if (string.IsNullOrWhiteSpace(rac.Code))
                    {
                        var item = sviArtikli.FirstOrDefault(x =>
                            x.NazivArtikla == rac.Name && x.Jm == SkratiJm(rac.Unit) && x.Tarifa == rac.Tarifa);

                        if (item != null)
                        {
                            rac.Sifra = item.Id;
                            rac.Artikal = item.Artikal;

                            if (item.Cena.GetValueOrDefault(0) > 0)
                            {
                                rac.Cena = item.Cena.GetValueOrDefault(0);
                            }
                        }
                    }
                    else
                    {
                        var item = sviArtikli.FirstOrDefault(x => x.SifraKodDobavljaca == rac.Code);

                        if (item != null)
                        {
                            rac.Sifra = item.Id;
                            rac.Artikal = item.Artikal;

                            if (item.Cena.GetValueOrDefault(0) > 0)
                            {
                                rac.Cena = item.Cena.GetValueOrDefault(0);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Works like the incoming-invoice overload, but it never looks up the object, so the
        /// purchase-price and retail flags keep whatever values they had.
        /// </summary>
        public async Task<IEnumerable<Artikli>> Prikaz(IzlazniRacunViewModel izlazniRacun)
        {
            _izlazniRacun = izlazniRacun;
            var izlazneStavke = _izlazniRacun.Stavke.ToList();
            var partner = _izlazniRacun.Partner;
            var artikli = izlazneStavke.Select(x =>
            {
                int poljoprivreda = 19;
                int poljoprivredaRegionalno = 5;


                var art = new Artikli
                {
                    NazivArtikla = x.Name,
                    Jm = x.Unit,
                    Artikal = x.Code,
                    FakCena = x.UnitPriceBeforeVat
                };

                // Uses the line's amount before VAT and only divides for positive quantities; for
                // example, 100 before VAT and 120 after VAT over a quantity of 2 give a net price
                // of 50 and a price of 60.
                art.NabCena = x.Quantity > 0 ? decimal.Round(
                        x.PriceBeforeVat /
                        x.Quantity, 4) :
                    x.UnitPriceBeforeVat;
                // With a quantity of zero or less, the price falls back to the unit price before
                // VAT, not after it.
                art.Cena = x.Quantity > 0
                    ? decimal.Round(x.PriceAfterVat / x.Quantity, 4)
                    : x.UnitPriceBeforeVat;
                art.KategorijaId = 999;
                art.Dobavljac = partner;
                art.SifraKodDobavljaca = x.Code;
                art.Tarifa = x.VatRate > poljoprivreda ? "P1" : x.VatRate > poljoprivredaRegionalno ? "P2" : "0";
                return art;
            })
            .Distinct(new DistinctArtikliComparer())
            .ToList();

            var noviArtikli = new List<Artikli>();
            var postojeciArtikli = new List<Artikli>();

            _sviArtikli =  (await _artikliRepo.GetAllAsync()).ToList();
            var stanje = await _artikliRepo.StanjeObjekatAsync(izlazniRacun.Objekat);
            var kateg = _lookupsRepository.GetKategorijeExt();
            var artikliDobavljac = await _lookupsRepository.GetArtikliDobavljacAsync(partner);


            _kategorije = kateg.ToList();

            if (_kategorije.Count == 1)
            {
                int idKat = _kategorije.First().Id;


                foreach (var item in artikli)
                {
                    item.KategorijaId = idKat;
                }
            }


            foreach (var art in artikli)
            {
                if (art.SifraKodDobavljaca != null && art.SifraKodDobavljaca.Length > 7 &&
                    IsDigitsOnly(art.SifraKodDobavljaca))
                {
                    art.Barkod = art.SifraKodDobavljaca;
                }

                if ((art.Jm ?? "").Length > 3)
                {
                    art.Jm = art.Jm.Substring(0, 3).ToLowerInvariant();
                }

                var postojiDob = artikliDobavljac.FirstOrDefault(x => x.SifraKodDobavljaca == art.SifraKodDobavljaca);

                if (postojiDob == null)
                {
                    postojiDob = artikliDobavljac.FirstOrDefault(x => x.NazivKodDobavljaca == art.NazivArtikla);
                }

                if (postojiDob != null)
                {
                        var nasArtikl = _sviArtikli.FirstOrDefault(x => x.Id == postojiDob.Sifra);


                        if (nasArtikl != null)
                        {
                            art.Id = nasArtikl.Id;
                            art.Artikal = nasArtikl.Artikal;
                            art.KategorijaId = nasArtikl.KategorijaId;
                            art.GrupaId = nasArtikl.GrupaId;
                            art.Tarifa = nasArtikl.Tarifa;
                            postojeciArtikli.Add(art);
                            continue;
                        }
                    
                }

                if (!string.IsNullOrWhiteSpace(art.Barkod))
                {
                    var nasArtikl = _sviArtikli.FirstOrDefault(x => x.Barkod == art.Barkod);

                    if (nasArtikl != null)
                    {
                        art.Id = nasArtikl.Id;
                        art.Artikal = nasArtikl.Artikal;
                        art.KategorijaId = nasArtikl.KategorijaId;
                        art.GrupaId = nasArtikl.GrupaId;
                        art.Tarifa = nasArtikl.Tarifa;
                        postojeciArtikli.Add(art);
                        continue;
                    }
                }

                // The incoming-invoice option also controls code matching for outgoing invoices.
                if (OpcijeUlazniRacun.ArtikalSaUlaznogRacuna && !string.IsNullOrWhiteSpace(art.Artikal))
                {
                    //Dobavljac i sifra idu zajedno jer i dobavljaci mogu da imaju iste sifre
                    var postojeci = _sviArtikli.FirstOrDefault(x => x.SifraKodDobavljaca == art.Artikal && x.Dobavljac == art.Dobavljac);


                    if (postojeci != null)
                    {
                        art.Id = postojeci.Id;
                        art.Artikal = postojeci.Artikal;
                        art.KategorijaId = postojeci.KategorijaId;
                        art.GrupaId = postojeci.GrupaId;
                        art.Tarifa = postojeci.Tarifa;
                        postojeciArtikli.Add(art);
                        continue;
                    }


                    postojeci = _sviArtikli.FirstOrDefault(x => x.Artikal == art.Artikal);

                    if (postojeci != null)
                    {
                        art.Id = postojeci.Id;
                        art.Artikal = postojeci.Artikal;
                        art.KategorijaId = postojeci.KategorijaId;
                        art.GrupaId = postojeci.GrupaId;
                        art.Tarifa = postojeci.Tarifa;
                        postojeciArtikli.Add(art);
                        continue;
                    }
                }

                noviArtikli.Add(art);
            }

            foreach (var item in postojeciArtikli)
            {
                var nasStavkaStanje = stanje.FirstOrDefault(x => x.Sifra == item.Id);

                if (nasStavkaStanje != null)
                {
                    item.MpCena = nasStavkaStanje.Cena;
                    item.Cena = nasStavkaStanje.Cena;


                    var itemZaDalje =
                        _izlazniRacun.Stavke.FirstOrDefault(x => x.Sifra == item.Id);
                    if (itemZaDalje != null)
                    {

                        // An outgoing line already tied to this article always takes the stock
                        // price, and a null stock price gives 0.
                        itemZaDalje.Cena = nasStavkaStanje.Cena ?? item.Cena ?? 0;
                    }
                }
            }

            if (noviArtikli.Any())
            {
                _noviArtikli.AddRange(noviArtikli);
            }
            if (postojeciArtikli.Any())
            {
                _postojeciArtikli.AddRange(postojeciArtikli);
            }


            // The returned list holds every existing article collected on this instance, from
            // incoming and outgoing calls together.
            return _postojeciArtikli;
        }


        /// <summary>
        /// Read once from the settings repository on first use, keyed by Util.NorvovikSys.KnjStr,
        /// and reused after that.
        /// </summary>
        public OpcijeUlazniRacun OpcijeUlazniRacun
        {
            get
            {
                if (_opcijeUlazniRacun == null)
                {
                    _opcijeUlazniRacun = _settingRepository.GetOpcijeUlazniRacun(Util.NorvovikSys.KnjStr);

                }
                return _opcijeUlazniRacun;
            }
            // Setting a value replaces the cached options; setting null makes the next read load
            // them again.
            set => _opcijeUlazniRacun = value;
        }
    }
}
