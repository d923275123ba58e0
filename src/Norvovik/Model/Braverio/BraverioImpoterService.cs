/*
 * Imports invoices from two sources, links them to lookup data, and posts them as output invoices
 * in the accounting database. It also keeps the lookup tables in step with Excel sheets.
 * Construction wires one repository per table to a shared connection factory and runs the
 * structure checks before any other call. GetInvoicesFromCsv builds invoices from a header CSV and
 * an item CSV, and KreirajFakture posts those flagged for import as Racunu0 documents with summed
 * Racunu lines. GetExcelZaImport and KreirajFakture2026 form the same read-then-post pair for a
 * single Excel export. Each *FromExcel method loads the first sheet of a workbook named by its
 * model's ExcelTabela, inserts rows with new keys and updates changed ones, and the posting
 * methods later read suppliers and service articles from those tables.
 */
using AutoMapper;
using C1.C1Excel;
using Norvovik.DataAccess;
using Norvovik.DataAccess.Braverio;
using Norvovik.Log;
using VelriTec.Data;
using VelriTec.Models;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.DependencyInjection;
using MiniExcelLibs;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using System.Windows.Forms;
using static System.Net.Mime.MediaTypeNames;

namespace Norvovik.Model.Braverio
{
    public class BraverioImpoterService
    {
        /// <summary>
        /// Every repository below receives this same factory. ProveriStrukturu opens one connection
        /// from it and hands that connection to the table checks.
        /// </summary>
        IConnectionFactoryNorvovik _connectionFactory;

        /// <summary>
        /// Each repository gets its own typed logger. The same instance is passed to the repository
        /// constructor and is also used by ProveriStrukturu to announce that repository's table
        /// check, so log lines from both sources share one category.
        /// </summary>
        private readonly ILogger<SuppliersRepository> _supplierLogger;
        private readonly ILogger<TourOperatorsRepository> _tourOpLogger;
        private readonly ILogger<ServiceTypesRepository> _serviceTypeLogger;
        private readonly ILogger<ServiceArtikalRepository> _serviceArtikalLogger;
        private readonly ILogger<BillTypesRepository> _billTypeLogger;
        private readonly ILogger<TransferAreasRepository> _transferAreaLogger;
        private readonly ILogger<TransferKalkulacijaRepository> _transferKalkulacijaLogger;
        private readonly ILogger<FaktureImportBraverioRepository> _fakturaImportBraverioLogger;
        private readonly ILogger<FaktureRepository> _fakturaLogger;

        /// <summary>
        /// The repositories are created by this class rather than injected, so each service
        /// instance owns its own set, all bound to the one connection factory resolved in the
        /// constructor.
        /// </summary>
        private readonly SuppliersRepository _supplierRepo;
        private readonly TourOperatorsRepository _tourOpRepo;
        private readonly ServiceTypesRepository _serviceTypeRepo;
        private readonly ServiceArtikalRepository _serviceArtikalRepo;
        private readonly BillTypesRepository _billTypeRepo;
        private readonly TransferAreasRepository _transferAreaRepo;
        private readonly TransferKalkulacijaRepository _transferKalkulacijaRepo;
        private readonly FaktureImportBraverioRepository _faktureImportBraverioRepository;
        private readonly FaktureRepository _faktureRepository;

        /// <summary>
        /// This is the column separator used by GetDataFromCsv for both the header line and each
        /// data row. There is no quoting support, so the separator character cannot appear inside a
        /// value.
        /// </summary>
        private char separator = ';';

        /// <summary>
        /// The connection factory is resolved from the global service provider and the loggers from
        /// the static application logger factory, so both must be configured before the first
        /// instance is created.
        /// </summary>
        public BraverioImpoterService()
        {
            // The constructor resolves services and immediately checks all table structures, so
            // creating the service needs an open database.
            _connectionFactory = Servisi.ServiceProvider.GetRequiredService<IConnectionFactoryNorvovik>();

            _supplierLogger = ApplicationLogging.LoggerFactory.CreateLogger<SuppliersRepository>();
            _tourOpLogger = ApplicationLogging.LoggerFactory.CreateLogger<TourOperatorsRepository>();
            _serviceTypeLogger = ApplicationLogging.LoggerFactory.CreateLogger<ServiceTypesRepository>();
            _serviceArtikalLogger = ApplicationLogging.LoggerFactory.CreateLogger<ServiceArtikalRepository>();
            _billTypeLogger = ApplicationLogging.LoggerFactory.CreateLogger<BillTypesRepository>();
            _transferAreaLogger = ApplicationLogging.LoggerFactory.CreateLogger<TransferAreasRepository>();
            _transferKalkulacijaLogger = ApplicationLogging.LoggerFactory.CreateLogger<TransferKalkulacijaRepository>();
            _fakturaImportBraverioLogger = ApplicationLogging.LoggerFactory.CreateLogger<FaktureImportBraverioRepository>();
            _fakturaLogger = ApplicationLogging.LoggerFactory.CreateLogger<FaktureRepository>();

            // Prosledite loggere u konstruktore repozitorijuma
            _supplierRepo = new SuppliersRepository(_connectionFactory, _supplierLogger);
            _tourOpRepo = new TourOperatorsRepository(_connectionFactory, _tourOpLogger);
            _serviceTypeRepo = new ServiceTypesRepository(_connectionFactory, _serviceTypeLogger);
            _serviceArtikalRepo = new ServiceArtikalRepository(_connectionFactory, _serviceArtikalLogger);
            _billTypeRepo = new BillTypesRepository(_connectionFactory, _billTypeLogger);
            _transferAreaRepo = new TransferAreasRepository(_connectionFactory, _transferAreaLogger);
            _transferKalkulacijaRepo = new TransferKalkulacijaRepository(_connectionFactory, _transferKalkulacijaLogger);
            _faktureImportBraverioRepository = new FaktureImportBraverioRepository(_connectionFactory, _fakturaImportBraverioLogger);
            _faktureRepository = new FaktureRepository(_connectionFactory, _fakturaLogger);

            // The check runs last because it uses the repositories and loggers assigned above.
            // Nothing here catches exceptions, so an exception thrown by any table check
            // propagates out of the constructor and no instance is returned.
            ProveriStrukturu();
        }

        /// <summary>
        /// The tables are checked one after another in a fixed order over a single connection,
        /// which is disposed when the method leaves. The return value is the literal true and does
        /// not carry any repository's result.
        /// </summary>
        public bool ProveriStrukturu()
        {
            using IDbConnection conn = _connectionFactory.GetOpenConnection();

            _supplierLogger.LogInformation("Provera strukture tabele AgSuppliers");
            _supplierRepo.ProveriStrukturu(conn);

            _tourOpLogger.LogInformation("Provera strukture tabele AgTourOperators");
            _tourOpRepo.ProveriStrukturu(conn);

            _serviceTypeLogger.LogInformation("Provera strukture tabele AgServiceType");
            // The service type repository is handed null instead of the open connection.
            _serviceTypeRepo.ProveriStrukturu(null);

            _serviceArtikalLogger.LogInformation("Provera strukture tabele AgServiceArtikal");
            _serviceArtikalRepo.ProveriStrukturu(conn);

            _billTypeLogger.LogInformation("Provera strukture tabele AgBillTypes");
            _billTypeRepo.ProveriStrukturu(conn);

            _transferAreaLogger.LogInformation("Provera strukture tabele AgTransferArea");
            _transferAreaRepo.ProveriStrukturu(conn);

            _transferKalkulacijaLogger.LogInformation("Provera strukture tabele AgTransferKalkulacija");
            _transferKalkulacijaRepo.ProveriStrukturu(conn);

            _fakturaImportBraverioLogger.LogInformation("Provera strukture tabele AgFaktureImportBraverio");
            _faktureImportBraverioRepository.ProveriStrukturu(conn);

            return true;
        }

        // Čitanje fakturi iz CSV fajla
        // Primer: GetInvoicesFromCsv(@"c:\Import\TOInv.csv")
        public List<FakturaImportBraverio> GetInvoicesFromCsv(string fajl)
        {
            // An empty path falls back to the fixed import location.
            if (string.IsNullOrEmpty(fajl))
                fajl = @"c:\Import\TOInv.csv";

            // Tour operators are loaded once before the loop and then searched in memory for each
            // header row, so a list with many rows does not cause extra database reads.
            var operators = GetTourOperators();

            // These are the header rows. A missing header file yields an empty list, so no
            // invoices are built, but the item file is still read below and an empty result is
            // returned at the end.
            var toFakture = GetDataFromCsv<ToInv>(fajl);

            List<FakturaImportBraverio> fakture = new List<FakturaImportBraverio>();

            foreach (ToInv item in toFakture)
            {
                // DatumImporta is set to the read time here. KreirajFakture overwrites it with the
                // posting time, but only when the document insert returns a result.
                FakturaImportBraverio faktura = new FakturaImportBraverio()
                {
                    Autonumli = item.AUTONUMLI,
                    InvType = item.INVTYPE,
                    DatumImporta = DateTime.Now,
                    InvDate = item.INVDATE,
                    InvNumb = item.INVNUMB,
                    TotalAmount = item.TOTALAMOUNT,
                    Tourop = item.TOUROP,
                };

                // Operators are matched by code; without a match the document prefix and partner
                // stay unset.
                TourOperator op = operators.FirstOrDefault(t => t.Code == item.TOUROP);
                if (op != null)
                {
                    faktura.SetDokument(op.Prefix, op.Partner);
                }

                fakture.Add(faktura);
            }

            // Service types are loaded once and matched to items by comparing Shortcut with the
            // item's SERVTYPE. Shortcuts are upper-cased when the table is filled from Excel, but
            // SERVTYPE is used as read, and the comparison is case-sensitive.
            var servTypes = GetServiceTypes();

            // The item file is expected beside the header file, named by replacing TOInv.csv with
            // TOInvAnal.csv; a path without that name reads the same file again.
            fajl = fajl.Replace("TOInv.csv", "TOInvAnal.csv");

            var stavke = GetDataFromCsv<ToInvAnal>(fajl);

            // With no item rows, headers are discarded and an empty list is returned.
            if (stavke.Any())
            {
                // All items go into this flat list first. They are distributed to their invoices
                // only after every item is built, because the link to a header is decided by
                // fields on both sides.
                List<FakturaImportBraverioStavka> stavkeFaktura = new List<FakturaImportBraverioStavka>();

                // Popunjavanje stavki faktura
                foreach (ToInvAnal item in stavke)
                {
                    // Each item copies the CSV columns one to one. Only SERVTYPENAME is trimmed,
                    // and a null value stays null because of the conditional access.
                    FakturaImportBraverioStavka stavka = new FakturaImportBraverioStavka()
                    {
                        AutoBook = item.AUTOBOOK,
                        Autonumli = item.AUTONUMLI,
                        BookDate = item.BOOKDATE,
                        Boarding = item.BOARDING,
                        ClientName = item.CLIENTNAME,
                        InvCurr = item.INVCURR,
                        InvAmount = item.INVAMOUNT,
                        InvDate = item.INVDATE,
                        InvNumb = item.INVNUMB,
                        InvType = item.INVTYPE,
                        InvoiceNumLi = item.INVOICENUMLI,
                        Manual = item.MANUAL,
                        RecordType = item.RECORDTYPE,
                        ServCostCurr = item.SERVCOSTCURR,
                        ServCostMt = item.SERVCOSTMT,
                        ServCostQty = item.SERVCOSTQTY,
                        ServCostTot = item.SERVCOSTTOT,
                        ServFrom = item.SERVFROM,
                        ServSellCurr = item.SERVSELLCURR,
                        ServSellMt = item.SERVSELLMT,
                        ServSellQty = item.SERVSELLQTY,
                        ServSellTot = item.SERVSELLTOT,
                        ServTo = item.SERVTO,
                        ServType = item.SERVTYPE,
                        ServTypeName = item.SERVTYPENAME?.Trim(),
                        SupplierCode = item.SUPPLIERCODE,
                        SupplierName = item.SUPPLIERNAME,
                        TouropCode = item.TOUROPCODE,
                        TouropName = item.TOUROPNAME,
                        TotalPax = item.TOTALPAX,
                        Usernr = item.USERNR,
                        UserName = item.USERNAME
                    };

                    // An item with an empty SERVTYPE, or one whose SERVTYPE matches no service
                    // type, gets no Konto, Pdv, Konto2, Pdv2 or Sifra assigned here, so these keep
                    // whatever defaults the item type gives them.
                    if (!string.IsNullOrEmpty(item.SERVTYPE))
                    {
                        // When several service types share a shortcut, the first one in the order
                        // GetAll returns wins.
                        ServiceType servType = servTypes.FirstOrDefault(x => x.Shortcut == item.SERVTYPE);
                        if (servType != null)
                        {
                            // Both account and VAT pairs are copied onto the item, but only Konto
                            // decides the Sifra below. KreirajFakture later reads Konto, Pdv and
                            // Sifra from record-type 2 items.
                            stavka.Konto = servType.Konto;
                            stavka.Pdv = servType.Pdv;
                            stavka.Konto2 = servType.Konto2;
                            stavka.Pdv2 = servType.Pdv2;

                            // The account of the service type decides the article code; any
                            // account not listed maps to 2003.
                            switch (stavka.Konto)
                            {
                                // Example: a service type with Konto 61226 gives Sifra 1002, and
                                // one with Konto 61224 gives 2001. A Konto of 61230, an empty
                                // Konto or a null Konto falls through to the default and gives
                                // 2003.
                                case "61220":
                                    stavka.Sifra = "1001";
                                    break;
                                case "61221":
                                    stavka.Sifra = "3001";
                                    break;
                                case "61222":
                                    stavka.Sifra = "4001";
                                    break;
                                case "61224":
                                    stavka.Sifra = "2001";
                                    break;
                                case "61225":
                                    stavka.Sifra = "3002";
                                    break;
                                case "61226":
                                    stavka.Sifra = "1002";
                                    break;
                                case "61228":
                                    stavka.Sifra = "2002";
                                    break;
                                case "61229":
                                    stavka.Sifra = "4002";
                                    break;
                                default:
                                    stavka.Sifra = "2003";
                                    break;
                            }
                        }
                    }

                    // Header data is copied from the first CSV invoice with the same number and
                    // type; items with no header keep their defaults.
                    ToInv link = toFakture.FirstOrDefault(i => i.INVNUMB == item.INVNUMB && i.INVTYPE == item.INVTYPE);

                    // Tourop, Totalamount and CURR1 are repeated on every item of the same header,
                    // so each item carries its header's totals and currency even before it is
                    // attached to an invoice.
                    if (link != null)
                    {
                        stavka.Tourop = link.TOUROP;
                        stavka.Totalamount = link.TOTALAMOUNT;
                        stavka.CURR1 = link.CURR1;
                    }

                    stavkeFaktura.Add(stavka);
                }

                // Povezivanje stavki sa fakturama
                foreach (FakturaImportBraverio item in fakture)
                {
                    // An item belongs to an invoice only when number, type and the header's
                    // Autonumli all match.
                    item.Stavke = stavkeFaktura.Where(l => l.InvNumb == item.InvNumb && l.InvType == item.InvType && l.InvoiceNumLi == item.Autonumli).ToList();
                }

                // Headers are passed to ProveriFakture only after their items are attached, so the
                // check receives complete invoices, and the same list is then returned to the
                // caller.
                _faktureRepository.ProveriFakture(fakture);

                return fakture;
            }
            else
            {
                // This branch is taken even when header rows were read. An import with headers but
                // no item rows therefore produces an empty list and skips ProveriFakture.
                return new List<FakturaImportBraverio>();
            }

        }

        // Kreiranje faktura u PRO bazi
        public async Task<List<FakturaImportBraverio>> KreirajFakture(List<FakturaImportBraverio> fakture)
        {
            // Every posted line uses quantity 1 with the summed amount as price, so Cena,
            // CenaSaPdv and Iznos are equal on each line and Stopa and Rabat are always zero.
            int kolicina = 1;

            // Article accounts, partner accounts and suppliers are each read once per call and
            // shared by all invoices in the list.
            var artikli = _faktureRepository.GetArtikliKonta();

            var partneriKonta = _faktureRepository.GetPartneriKonta();

            var suppliers = _supplierRepo.GetAll();

            foreach (FakturaImportBraverio faktura in fakture)
            {
                // Only invoices flagged Import are posted; the rest are returned unchanged.
                if (faktura.Import)
                {
                    // When a partner has several account mappings, the first one returned is used.
                    PartnerKonto partnerKonto = partneriKonta.FirstOrDefault(x => x.Partner == faktura.Partner);
                    // Partners without an account mapping post to account 2020.
                    string konto = "2020";
                    if (partnerKonto != null)
                    {
                        konto = partnerKonto.Konto;
                    }

                    // The due date is always the invoice date plus 15 days, and Dana holds the
                    // same 15. The header amount comes from the CSV TotalAmount rather than from
                    // the lines built below. Example: an invoice dated on the 10th of a month gets
                    // a Valuta on the 25th.
                    Racunu0 racun = new Racunu0()
                    {
                        Dokument = faktura.Dokument,
                        Datum = faktura.DatumFakture,
                        Valuta = faktura.DatumFakture.AddDays(15),
                        Dana = 15,
                        Partner = faktura.Partner,
                        TipuPdv = 1,
                        TipkPdv = 1,
                        Iznos = faktura.TotalAmount,
                        Naslov = "Račun",
                        Promena = Norvovik.Util.Konstante.PR_IZLAZNI_RACUN,
                        Objekat = "40",
                        Placanje = 1,
                        Protokol = 0,
                        Knjizeno = false,
                        Konto = konto // 2020 ili 2021
                    };

                    // Record type 1 is summed into one line here. Record types 3 and 2 are handled
                    // below, and items with any other record type produce no line.
                    var smestajStavke = faktura.Stavke.Where(x => x.RecordType == 1).ToList();

                    decimal iznosSmestaj = 0m;
                    // i numbers the lines negatively in the order they are created, across all
                    // three groups. The first line added gets RedBroj -1, the next -2, and so on.
                    // An invoice with no accommodation starts its transfer line at -1.
                    int i = 0;

                    // Razdvajanje smestaja sa domaćim PDV
                    foreach (FakturaImportBraverioStavka s in smestajStavke)
                    {
                        // Example: two accommodation items of 120.50 and 79.50 give one 5001 line
                        // of 200.00. A sum of zero or less adds no line.
                        iznosSmestaj += s.ServSellTot;
                    }

                    // All accommodation lines (record type 1) are posted as one line under article
                    // 5001 with tariff 0C44.
                    if (iznosSmestaj > 0m)
                    {
                        Racunu stavka5001 = new Racunu()
                        {
                            RedBroj = -(++i),
                            Sifra = 5001,
                            Artikal = "5001",
                            Opis = "H.F.",
                            Konto = "61220",
                            Objekat = faktura.Objekat,
                            Stopa = 0m,
                            Kolicina = kolicina,
                            Cena = iznosSmestaj,
                            CenaSaPdv = iznosSmestaj,
                            Iznos = iznosSmestaj,
                            Rabat = 0m,
                            Tarifa = "0C44"
                        };
                        racun.StavkeRac.Add(stavka5001);
                    }

                    var transfer = faktura.Stavke.Where(x => x.RecordType == 3).ToList();

                    decimal iznosTransfer = 0m;    // Ukupan zbir
                    decimal iznosPdvTransfer = 0m; // Iznos sa PDV-om
                    decimal iznosInoTransfer = 0m; // Iznos bez PDV-a

                    // Razdvajanje transfera sa ino PDV
                    foreach (FakturaImportBraverioStavka s in transfer)
                    {
                        iznosTransfer += s.ServSellTot;
                        // Each transfer line is split by its calculation's Domaci share and
                        // rounded to 4 places before summing; there is no null check here, so a
                        // transfer line without a TransferKalkulacija throws. Example: 100.00 *
                        // 0.6 gives 60.0000 to the domestic sum.
                        iznosPdvTransfer += decimal.Round((decimal)((double)s.ServSellTot * s.TransferKalkulacija.Domaci), 4);
                        iznosInoTransfer += decimal.Round((decimal)((double)s.ServSellTot * s.TransferKalkulacija.Inostrani), 4);
                    }

                    // A domestic sum of zero or less adds no 2001 line. The 4-place products are
                    // summed first and rounded to 2 places only afterwards. Example: two products
                    // of 33.3333 give 66.6666, which becomes 66.67.
                    if (iznosPdvTransfer > 0m)
                    {
                        iznosPdvTransfer = Math.Round(iznosPdvTransfer, 2);

                        Racunu stavka2001 = new Racunu()
                        {
                            RedBroj = -(++i),
                            Sifra = 2001,
                            Artikal = "2001",
                            Opis = "Usluga transfera u zemlji",
                            Konto = "61224",
                            Objekat = faktura.Objekat,
                            Stopa = 0m,
                            Kolicina = kolicina,
                            Cena = iznosPdvTransfer,
                            CenaSaPdv = iznosPdvTransfer,
                            Iznos = iznosPdvTransfer,
                            Rabat = 0m,
                            Tarifa = "0C44"
                        };
                        racun.StavkeRac.Add(stavka2001);
                    }

                    // The foreign share is the remainder of the total after the rounded domestic
                    // share, not the summed Inostrani products, so the two posted lines always add
                    // up to the transfer total. Example: total 100.00, domestic 60.00, foreign
                    // 40.00 even if the Inostrani factors summed to 39.9999.
                    iznosInoTransfer = Math.Round(iznosTransfer - iznosPdvTransfer, 2);
                    // Example: a fully domestic transfer total of 100.00 leaves 0.00 here, so no
                    // 2002 line is added. A negative remainder also adds no line.
                    if (iznosInoTransfer > 0m)
                    {
                        Racunu stavka2002 = new Racunu()
                        {
                            RedBroj = -(++i),
                            Sifra = 2002,
                            Artikal = "2002",
                            Opis = "Usluga transfera u inostranstvu",
                            Konto = "61228",
                            Objekat = faktura.Objekat,
                            Stopa = 0m,
                            Kolicina = kolicina,
                            Cena = iznosInoTransfer,
                            CenaSaPdv = iznosInoTransfer,
                            Iznos = iznosInoTransfer,
                            Rabat = 0m,
                            Tarifa = "09"
                        };
                        racun.StavkeRac.Add(stavka2002);
                    }

                    // Other services are grouped only by code; account, VAT and supplier code come
                    // from the first item of each group, so items with one code but different
                    // suppliers share the first supplier's domestic or foreign decision.
                    var ostalo = faktura.Stavke.Where(x => x.RecordType == 2)
                        .GroupBy(STAVKA => STAVKA.Sifra)
                        .Select(g => new
                        {
                            Sifra = g.Key,
                            Konto = g.First().Konto,
                            Pdv = g.First().Pdv,
                            SifraDobavljaca = g.First().SupplierCode,
                            Iznos = g.Sum(x => x.ServSellTot)
                        });

                    // Each code group adds exactly one line. The article found below supplies Id,
                    // code, description and tariff, but the line's Konto always comes from the
                    // group's first item, not from the article.
                    foreach (var smestaj in ostalo)
                    {
                        // Ostalo groups hold a string code; a missing article falls back to an
                        // entry whose Id is that code parsed as an integer, which throws if the
                        // code is not numeric.
                        ArtikalKonto artikal = artikli.FirstOrDefault(x => x.Artikal == smestaj.Sifra.ToString());

                        // Nema u tabeli artikala konto za datu šifru
                        if (artikal == null)
                        {
                            // This fallback carries tariff 0C44, so when no article exists the
                            // item's own Pdv never reaches the line through the coalesce below.
                            artikal = new ArtikalKonto()
                            {
                                Id = Convert.ToInt32(smestaj.Sifra.ToString()),
                                Artikal = smestaj.Sifra.ToString(),
                                NazivArtikla = "Usluge smeštaja",
                                Konto = "61220",
                                Tarifa = "0C44"
                            };
                        }

                        // Supplier codes are compared exactly, while codes are upper-cased when
                        // the supplier table is filled from Excel.
                        var supplier = suppliers.FirstOrDefault(x => x.Code == smestaj.SifraDobavljaca);

                        bool inostrani = false;

                        // A supplier with a null Country counts as foreign, because null is not
                        // equal to MONTENEGRO. Only an unknown supplier code keeps the group
                        // domestic.
                        if (supplier != null)
                        {
                            inostrani = supplier.Country != "MONTENEGRO";
                        }

                        if (inostrani) // Inostrani smeštaj (dobavljač nije iz Crne Gore)
                        {
                            // A supplier outside MONTENEGRO switches the line to article 1002; an
                            // unknown supplier code leaves it domestic.
                            artikal = artikli.FirstOrDefault(x => x.Artikal == "1002");
                            // Nema u tabeli artikala konto za šifru "1002"
                            if (artikal == null)
                            {
                                // Article 1002 replaces whatever was found for the group's own
                                // code, so that code's description and tariff are dropped for
                                // foreign suppliers.
                                artikal = new ArtikalKonto()
                                {
                                    Id = 1002,
                                    Artikal = "1002",
                                    NazivArtikla = "Usluga smjestaja u inostranstvu",
                                    Konto = "61226",
                                    Tarifa = "09"
                                };
                            }
                        }

                        // Tarifa takes the article's tariff and falls back to the group's Pdv only
                        // when the article row has no tariff.
                        Racunu stavka = new Racunu()
                        {
                            RedBroj = -(++i),
                            Sifra = artikal.Id,
                            Artikal = artikal.Artikal,
                            Opis = artikal.NazivArtikla,
                            Konto = smestaj.Konto,
                            Objekat = faktura.Objekat,
                            Stopa = 0m,
                            Kolicina = kolicina,
                            Cena = smestaj.Iznos,
                            CenaSaPdv = smestaj.Iznos,
                            Iznos = smestaj.Iznos,
                            Rabat = 0m,
                            Tarifa = artikal.Tarifa ?? smestaj.Pdv
                        };

                        racun.StavkeRac.Add(stavka);
                    }

                    // Number, import time and document are written back only when insert returns a
                    // document, so callers can tell posted invoices from failed ones by Broj.
                    var dokument0 = await _faktureRepository.InsertDokument(racun);
                    if (dokument0 != null)
                    {
                        // Broj is set only here, so an invoice that was not flagged or whose
                        // insert returned null keeps its earlier Broj.
                        faktura.Broj = dokument0.Id;
                        faktura.DatumImporta = DateTime.Now;
                        faktura.Dokument = dokument0.Dokument;
                    }

                }
            }

            // The method returns the same list instance it received, with posted entries updated
            // in place.
            return fakture;
        }

        // Kreiranje faktura u PRO bazi
        public async Task<List<RacunImport>> KreirajFakture2026(List<RacunImport> fakture)
        {
            // This runs the same posting flow as KreirajFakture for Excel-sourced RacunImport
            // invoices. There is no Import flag, so every invoice in the list is sent to
            // InsertDokument.
            int kolicina = 1;

            var artikli = _faktureRepository.GetArtikliKonta();

            // Service articles supply the transfer lines' codes, descriptions, accounts and
            // tariffs here, where KreirajFakture used fixed values.
            var serviceItems = _serviceArtikalRepo.GetAll();

            var partneriKonta = _faktureRepository.GetPartneriKonta();

            var suppliers = _supplierRepo.GetAll();


            foreach (RacunImport faktura in fakture)
            {
                PartnerKonto partnerKonto = partneriKonta.FirstOrDefault(x => x.Partner == faktura.Partner);
                string konto = "2020";
                if (partnerKonto != null)
                {
                    konto = partnerKonto.Konto;
                }
                else
                {
                    // This branch repeats the default, so the account is 2020 whenever the partner
                    // has no mapping.
                    konto = "2020";
                }

                // The header amount is faktura.Iznos, which GetExcelZaImport resets to the sum of
                // the item amounts.
                Racunu0 racun = new Racunu0()
                {
                    Dokument = faktura.Dokument,
                    Datum = faktura.DatumFakture,
                    Valuta = faktura.DatumFakture.AddDays(15),
                    Dana = 15,
                    Partner = faktura.Partner,
                    TipuPdv = 1,
                    TipkPdv = 1,
                    Iznos = faktura.Iznos,
                    Naslov = "Račun",
                    Promena = Norvovik.Util.Konstante.PR_IZLAZNI_RACUN,
                    Objekat = "40",
                    Placanje = 1,
                    Protokol = 0,
                    Knjizeno = false,
                    Konto = konto // 2020 ili 2021
                };

                // As in KreirajFakture, the lines are numbered -1, -2 and onward in creation
                // order, with transfers first and then the other groups.
                int i = 0;

                // Transfer lines take code, account and tariff from the TRANSFER/TRANSPORT service
                // entry; if that entry is missing and a transfer amount exists, reading its fields
                // throws.
                var service0 = serviceItems.FirstOrDefault(x => x.Service == "TRANSFER/TRANSPORT");

                // Matching on the service name is exact and case-sensitive. Service names are
                // upper-cased when the service article table is filled, but the Excel invoice rows
                // keep the casing they had in the file.
                var transfer = faktura.Stavke.Where(x => x.Service == "TRANSFER/TRANSPORT").ToList();

                decimal iznosTransfer = 0m;    // Ukupan zbir
                decimal iznosPdvTransfer = 0m; // Iznos sa PDV-om
                decimal iznosInoTransfer = 0m; // Iznos bez PDV-a

                // Razdvajanje transfera sa ino PDV
                foreach (RacunImportStavka s in transfer)
                {
                    // Example: an amount of 200.00 with Domaci 0.7 and Inostrani 0.3 adds 140.0000
                    // and 60.0000. The product is computed in double and rounded back to 4 decimal
                    // places before it is summed.
                    iznosTransfer += s.InvoicedAmount;
                    if (s.TransferKalkulacija != null)
                    {
                        iznosPdvTransfer += decimal.Round((decimal)((double)s.InvoicedAmount * s.TransferKalkulacija.Domaci), 4);
                        iznosInoTransfer += decimal.Round((decimal)((double)s.InvoicedAmount * s.TransferKalkulacija.Inostrani), 4);
                    }
                    else
                    {
                        // A transfer line with no calculation counts wholly as domestic; its
                        // amount still enters the total, so it adds nothing to the foreign
                        // remainder.
                        iznosPdvTransfer += decimal.Round((decimal)((double)s.InvoicedAmount * 1d), 4);
                    }

                }

                if (iznosPdvTransfer > 0m)
                {
                    iznosPdvTransfer = Math.Round(iznosPdvTransfer, 2);

                    // Sifra falls back to 2001 when the service article's code is not an integer,
                    // while Artikal keeps the raw text of that code.
                    Racunu stavka2001 = new Racunu()
                    {
                        RedBroj = -(++i),
                        Sifra = Int32.TryParse(service0.Sifra, out int l0) ? l0 : 2001,
                        Artikal = service0.Sifra,
                        Opis = service0.Description,
                        Konto = service0.Konto,
                        Objekat = faktura.Objekat,
                        Stopa = 0m,
                        Kolicina = kolicina,
                        Cena = iznosPdvTransfer,
                        CenaSaPdv = iznosPdvTransfer,
                        Iznos = iznosPdvTransfer,
                        Rabat = 0m,
                        Tarifa = service0.Pdv
                    };
                    racun.StavkeRac.Add(stavka2001);
                }

                // Foreign amount is total minus the rounded domestic amount, so domestic and
                // foreign lines add up to the transfer total regardless of how Inostrani was
                // calculated or whether a line had no calculation.
                iznosInoTransfer = Math.Round(iznosTransfer - iznosPdvTransfer, 2);
                if (iznosInoTransfer > 0m)
                {
                    // SifraIno is stored as 0 when its sheet cell was empty, so in that case Sifra
                    // is 0 here and not the 2002 fallback.
                    Racunu stavka2002 = new Racunu()
                    {
                        RedBroj = -(++i),
                        Sifra = Int32.TryParse(service0.SifraIno, out int l1) ? l1 : 2002,
                        Artikal = service0.SifraIno,
                        Opis = service0.DescriptionIno,
                        Konto = service0.KontoIno,
                        Objekat = faktura.Objekat,
                        Stopa = 0m,
                        Kolicina = kolicina,
                        Cena = iznosInoTransfer,
                        CenaSaPdv = iznosInoTransfer,
                        Iznos = iznosInoTransfer,
                        Rabat = 0m,
                        Tarifa = service0.PdvIno
                    };
                    racun.StavkeRac.Add(stavka2002);
                }

                // Non-transfer lines are grouped by code, account, domestic flag and tariff, so
                // lines differing in any of these become separate invoice lines with summed
                // amounts.
                var ostalo = faktura.Stavke.Where(x => x.Service != "TRANSFER/TRANSPORT")
                    .GroupBy(STAVKA => new { STAVKA.Sifra, STAVKA.Konto, STAVKA.IsDomestic, STAVKA.Tarifa })
                    .Select(g => new
                    {
                        Sifra = g.Key.Sifra,
                        Artikal = g.Key.Sifra.ToString(),
                        Konto = g.Key.Konto,
                        IsDomestic = g.Key.IsDomestic,
                        Tarifa = g.Key.Tarifa,
                        Service = g.First().Service,
                        Iznos = g.Sum(x => x.InvoicedAmount)
                    });

                // Each group becomes one line. The domestic case keeps the article found by code,
                // while the foreign case repeats the search below.
                foreach (var smestaj in ostalo)
                {
                    // Artikal is the group's integer Sifra written as text, so an item whose
                    // service article code did not parse looks up article 0.
                    ArtikalKonto artikal = artikli.FirstOrDefault(x => x.Artikal == smestaj.Artikal);

                    // nema u tabeli artikala konto za šifru date ostale usluge i za domaću konto stavku
                    if (artikal == null)
                    {
                        artikal = new ArtikalKonto()
                        {
                            Id = smestaj.Sifra,
                            Artikal = smestaj.Artikal,
                            NazivArtikla = "Usluge smeštaja",
                            Konto = "61220",
                            Tarifa = "0C44"
                        };
                    }

                    if (!smestaj.IsDomestic) // Inostrana usluga
                    {
                        // For foreign items the looked-up article replaces the domestic one; when
                        // the article code is not in the article table, a fallback for code 1002
                        // is built with account 61226 and tariff 09.
                        artikal = artikli.FirstOrDefault(x => x.Artikal == (smestaj.Artikal ?? "1002"));
                        // Nema u tabeli artikala konto za datu šifru
                        if (artikal == null)
                        {
                            artikal = new ArtikalKonto()
                            {
                                Id = 1002,
                                Artikal = "1002",
                                NazivArtikla = "Usluga smjestaja u inostranstvu",
                                Konto = "61226",
                                Tarifa = "09"
                            };
                        }
                    }

                    // Konto and the fallback tariff come from the group key, which holds the
                    // values GetExcelZaImport copied from the domestic or foreign side of the
                    // item's service article.
                    Racunu stavka = new Racunu()
                    {
                        RedBroj = -(++i),
                        Sifra = artikal.Id,
                        Artikal = artikal.Artikal,
                        Opis = artikal.NazivArtikla,
                        Konto = smestaj.Konto,
                        Objekat = faktura.Objekat,
                        Stopa = 0m,
                        Kolicina = kolicina,
                        Cena = smestaj.Iznos,
                        CenaSaPdv = smestaj.Iznos,
                        Iznos = smestaj.Iznos,
                        Rabat = 0m,
                        Tarifa = artikal.Tarifa ?? smestaj.Tarifa
                    };

                    racun.StavkeRac.Add(stavka);
                }

                // Each insert is awaited before the next invoice starts, so invoices are written
                // one after another in list order.
                var dokument0 = await _faktureRepository.InsertDokument(racun);
                if (dokument0 != null)
                {
                    faktura.Broj = dokument0.Id;
                    faktura.DatumImporta = DateTime.Now;
                    faktura.Dokument = dokument0.Dokument;
                }
            }

            return fakture;
        }




        /// <summary>
        /// Maps each line of a separator-delimited file onto a new T by matching header names to
        /// public property names. T needs a public parameterless constructor for
        /// Activator.CreateInstance, and every column value is converted to its property's type.
        /// </summary>
        private List<T> GetDataFromCsv<T>(string file)
        {
            // A missing file yields an empty list rather than an error.
            if (!File.Exists(file))
            {
                return new List<T>();
            }

            List<T> result = new List<T>();
            // All lines are read into memory before parsing, so an existing but empty file has no
            // header and First throws.
            var lines = GetCSVLines(file);
            // The first line is the header; each column name must equal a property name of T,
            // otherwise prop is null and the row throws. Values are split by position, so a value
            // containing the separator shifts the columns.
            var columnNames = lines.First().Split(separator);
            var data = lines.Skip(1);

            // Properties are found by exact, case-sensitive name, so a header spelling such as
            // INVNUMB must match the model's property name exactly.
            var properties = typeof(T).GetProperties();

            // Rows after the header are converted in file order, and each value is taken by the
            // same index as its header column.
            data.ToList().ForEach(row =>
            {
                var values = row.Split(separator);
                T item = (T)Activator.CreateInstance(typeof(T));
                int i = 0;
                foreach (string columnName in columnNames)
                {
                    var prop = properties.SingleOrDefault(p => p.Name == columnName);
                    Type columnType = prop.PropertyType;

                    // Values beyond the header count are ignored, but a row with fewer values than
                    // header columns throws an index error.
                    string value = values[i++];

                    // Only DateTime properties are rewritten to year-month-day text before
                    // conversion. All other types go to ChangeType unchanged.
                    if (columnType.Name == "DateTime")
                    {
                        // Dates with slashes or dashes carry a two-digit year and get the 20
                        // century prefix; dotted dates already have four digits. Example: 05/03/24
                        // becomes 2024-03-05 and 05.03.2024 becomes 2024-03-05.
                        if (value.Contains("/")) // TOInv.csv 
                        {
                            var dijelovi = value.Split('/');
                            value = "20" + dijelovi[2] + "-" + dijelovi[1] + "-" + dijelovi[0];
                        }
                        else if (value.Contains(".")) // TOInvAnal.csv
                        {
                            var dijelovi = value.Split('.');
                            value = dijelovi[2] + "-" + dijelovi[1] + "-" + dijelovi[0];
                        }
                        else // TOInv.csv
                        {
                            var dijelovi = value.Split('-');
                            // Example: 05-03-24 becomes 2024-03-05.
                            value = "20" + dijelovi[2] + "-" + dijelovi[1] + "-" + dijelovi[0];
                        }
                    }

                    // Conversion uses the invariant culture, so decimals must use a point.
                    prop.SetValue(item, Convert.ChangeType(value, columnType, System.Globalization.CultureInfo.InvariantCulture), null);
                }
                result.Add(item);
            });

            return result;
        }

        /// <summary>
        /// File.ReadLines streams the file, but ToList consumes the whole sequence, so the file is
        /// closed before any parsing begins.
        /// </summary>
        private List<string> GetCSVLines(string file)
        {
            return File.ReadLines(file).ToList();
        }

        /// <summary>
        /// These pass-through getters expose each repository's GetAll to callers without exposing
        /// the repositories themselves.
        /// </summary>
        public IEnumerable<Supplier> GetSuppliers()
        {
            return _supplierRepo.GetAll();
        }

        public IEnumerable<ServiceType> GetServiceTypes()
        {
            return _serviceTypeRepo.GetAll();
        }

        public IEnumerable<ServiceArtikal> GetServiceArtikals()
        {
            return _serviceArtikalRepo.GetAll();
        }

        public IEnumerable<TourOperator> GetTourOperators()
        {
            return _tourOpRepo.GetAll();
        }

        public IEnumerable<BillType> GetBillTypes()
        {
            return _billTypeRepo.GetAll();
        }

        public IEnumerable<TransferArea> GetTransferAreas()
        {
            return _transferAreaRepo.GetAll();
        }

        /// <summary>
        /// Unlike the other getters, this one materialises the result into a list and passes a null
        /// result through as null.
        /// </summary>
        public IList<TransferKalkulacija> GetTransferKalkulacija()
        {
            var res = _transferKalkulacijaRepo.GetAll();

            if (res == null) return null;

            return res.ToList();
        }

        /// <summary>
        /// Suppliers are read from the first sheet of the workbook named by Supplier.ExcelTabela in
        /// the given directory, and the supplier table is then synchronised by code.
        /// </summary>
        public List<Supplier> GetSupplierListFromExcel(string excelDirectory = @"c:\Import\")
        {
            var izExcela = new List<Supplier>();

            C1XLBook book = new C1XLBook();
            string filePath = Path.Combine(excelDirectory, Supplier.ExcelTabela);

            book.Load(filePath);

            // Rows.Count includes the header row, which the loop skips by starting at 1.
            int ukupno = book.Sheets[0].Rows.Count;

            // Row 0 is the header; rows whose first cell is a dash are skipped, and a row with an
            // empty first cell throws on ToString.
            for (int red = 1; red < ukupno; red++)
            {
                if (((book.Sheets[0].Rows[red].GetCell(0).Value).ToString()) != "-")
                {
                    // Codes are upper-cased on read. The new-row check below compares upper-cased
                    // codes on both sides, while the update pass compares codes exactly.
                    string Code = (book.Sheets[0].Rows[red].GetCell(0).Value)?.ToString()?.ToUpper();
                    string Name = book.Sheets[0].Rows[red].GetCell(1)?.Value?.ToString();
                    string Country = book.Sheets[0].Rows[red].GetCell(2)?.Value?.ToString();

                    // Id is set to the sheet row index, so it shifts whenever rows are added to or
                    // removed from the sheet above it.
                    izExcela.Add(new Supplier
                    {
                        Id = red,
                        Code = Code,
                        Name = Name,
                        Country = Country
                    });
                }
            }

            var tabela = _supplierRepo.GetAll();

            // An empty table is filled from the sheet as is, with no update pass.
            if (tabela.Count() == 0)
            {
                // On the first fill, a blank name falls back to the code before insert, matching
                // what the later passes do for existing rows.
                foreach (var supplier in izExcela)
                {
                    if (string.IsNullOrWhiteSpace(supplier.Name)) supplier.Name = supplier.Code;
                    _supplierRepo.Insert(supplier);
                }
                return izExcela;
            }

            // Upis novih dobavljaca
            foreach (var supplier in izExcela.Where(s => !tabela.Any(d => d.Code.ToUpper() == s.Code.ToUpper())))
            {
                if (string.IsNullOrWhiteSpace(supplier.Name)) supplier.Name = supplier.Code;

                _supplierRepo.Insert(supplier);
            }

            // Ažuriranje postojećih
            foreach (var item in tabela)
            {
                // Sinhronizacija sa Excel "katalogom"
                var updated = izExcela.FirstOrDefault(s => s.Code == item.Code);
                if (updated != null)
                {
                    // Only Name and Country are compared. Suppliers removed from the sheet stay in
                    // the table untouched, because nothing here deletes rows.
                    if (item.Name != updated.Name || item.Country != updated.Country)
                    {
                        item.Name = updated.Name;
                        item.Country = updated.Country;
                        _supplierRepo.Update(item);
                    }
                }

                // Fallback za prazna imena
                if (string.IsNullOrWhiteSpace(item.Name))
                {
                    // This check runs after the sync above. A name emptied in the sheet is
                    // therefore written in one update and then replaced by the code in a second
                    // update.
                    item.Name = item.Code;
                    _supplierRepo.Update(item);
                }
            }

            // The method returns the sheet rows rather than the synchronised table. Rows inserted
            // in this call have blank names already replaced by their code.
            return izExcela;
        }

        /// <summary>
        /// Follows the same read-then-synchronise pattern as suppliers, keyed by operator code.
        /// Here the code is neither upper-cased on read nor compared case-insensitively.
        /// </summary>
        public List<TourOperator> GetTourOperatersFromExcel(string excelDirectory = @"c:\Import\")
        {
            var izExcela = new List<TourOperator>();

            C1XLBook book = new C1XLBook();
            string filePath = Path.Combine(excelDirectory, TourOperator.ExcelTabela);

            book.Load(filePath);

            int ukupno = book.Sheets[0].Rows.Count;

            for (int red = 1; red < ukupno; red++)
            {
                // Columns are read as 0 for code, 1 for name, 3 for partner and 4 for prefix, and
                // column 2 is not read. Partner and prefix are read through the cell's Text rather
                // than its Value.
                string Code = book.Sheets[0].Rows[red].GetCell(0)?.Value?.ToString();
                string Name = book.Sheets[0].Rows[red].GetCell(1)?.Value?.ToString();
                // An empty partner cell defaults to an empty string, which becomes 0000 after the
                // padding below.
                String partner = "";
                if (book.Sheets[0].Rows[red].GetCell(3)?.Text is not null)
                    partner = book.Sheets[0].Rows[red].GetCell(3)?.Text;
                String prefix = "";
                if (book.Sheets[0].Rows[red].GetCell(4)?.Text is not null)
                    prefix = book.Sheets[0].Rows[red].GetCell(4)?.Text;

                // Partner codes shorter than four characters are left-padded with zeros. Example:
                // 42 becomes 0042.
                if (partner.Length < 4) partner = partner.PadLeft(4, '0');
                izExcela.Add(new TourOperator
                {
                    Id = red,
                    Code = Code,
                    Name = Name,
                    Partner = partner,
                    Prefix = prefix,
                });
            }

            var tabela = _tourOpRepo.GetAll();

            if (tabela.Count() == 0)
            {
                foreach (var tourop in izExcela)
                {
                    if (string.IsNullOrWhiteSpace(tourop.Name)) tourop.Name = tourop.Code;
                    _tourOpRepo.Insert(tourop);
                }
                return izExcela;
            }

            // Upis novih operatera
            foreach (var tourop in izExcela.Where(s => !tabela.Any(d => d.Code == s.Code)))
            {
                if (string.IsNullOrWhiteSpace(tourop.Name)) tourop.Name = tourop.Code;

                _tourOpRepo.Insert(tourop);
            }

            // Ažuriranje postojećih
            foreach (var item in tabela)
            {
                // Sinhronizacija sa Excel "katalogom"
                var updated = izExcela.FirstOrDefault(s => s.Code == item.Code);

                if (updated != null)
                {
                    // Name, Partner and Prefix are compared. An operator whose code changes in the
                    // sheet arrives as a new row, and the old row stays in the table.
                    if (item.Name != updated.Name || item.Partner != updated.Partner || item.Prefix != updated.Prefix)
                    {
                        item.Name = updated.Name;
                        item.Partner = updated.Partner;
                        item.Prefix = updated.Prefix;
                        _tourOpRepo.Update(item);
                    }
                }

                // Fallback za prazna imena
                if (string.IsNullOrWhiteSpace(item.Name))
                {
                    item.Name = item.Code;
                    _tourOpRepo.Update(item);
                }
            }

            return izExcela;
        }

        /// <summary>
        /// Service types are read keyed by shortcut. The columns are read out of order: Pdv from
        /// column 3 before Konto from column 4, and Pdv2 from column 5 before Konto2 from column 6.
        /// </summary>
        public List<ServiceType> GetServiceTypesFromExcel(string excelDirectory = @"c:\Import\")
        {
            var izExcela = new List<ServiceType>();

            C1XLBook book = new C1XLBook();
            string filePath = Path.Combine(excelDirectory, ServiceType.ExcelTabela);

            book.Load(filePath);

            int ukupno = book.Sheets[0].Rows.Count;

            for (int red = 1; red < ukupno; red++)
            {
                // Shortcuts are upper-cased on read. The new-row check below compares upper-cased
                // values on both sides, while the update pass compares them exactly.
                string shortcut = (book.Sheets[0].Rows[red].GetCell(0)?.Value)?.ToString()?.ToUpper();
                string name = book.Sheets[0].Rows[red].GetCell(1)?.Value?.ToString();
                object room = book.Sheets[0].Rows[red].GetCell(2)?.Value;
                string konto = book.Sheets[0].Rows[red].GetCell(4)?.Value?.ToString();
                string pdv = book.Sheets[0].Rows[red].GetCell(3)?.Value?.ToString();
                string konto2 = book.Sheets[0].Rows[red].GetCell(6)?.Value?.ToString();
                string pdv2 = book.Sheets[0].Rows[red].GetCell(5)?.Value?.ToString();

                // A VAT code of 0 in the second column is stored as 09.
                if (pdv2 == "0") pdv2 = "09";

                // Example: a cell holding the boolean true gives the text True, so Room is true. A
                // cell holding 1 or yes gives false.
                if (room == null) room = false;
                // Room is true only for cells whose text parses as a boolean true; anything else
                // is false.
                Boolean.TryParse(room.ToString(), out bool sValue);

                izExcela.Add(new ServiceType
                {
                    Id = red,
                    Shortcut = shortcut,
                    Description = name,
                    Room = sValue,
                    Konto = konto,
                    Pdv = pdv,
                    Konto2 = konto2,
                    Pdv2 = pdv2
                });
            }

            var tabela = _serviceTypeRepo.GetAll();

            if (tabela.Count() == 0)
            {
                foreach (var service in izExcela)
                {
                    if (string.IsNullOrWhiteSpace(service.Description)) service.Description = service.Shortcut;

                    // Only the first-fill path swallows insert errors. The new-row path below lets
                    // an insert error propagate and stops the synchronisation.
                    try
                    {
                        _serviceTypeRepo.Insert(service);
                    }
                    catch (Exception)
                    {
                        // Greška pri upisu (npr. dupla vrednost ključa) se preskače
                    }
                }
                return izExcela;
            }

            // Upis novih servisa
            foreach (var service in izExcela.Where(s => !tabela.Any(d => d.Shortcut.ToUpper() == s.Shortcut.ToUpper())))
            {
                if (string.IsNullOrWhiteSpace(service.Description)) service.Description = service.Shortcut;

                _serviceTypeRepo.Insert(service);
            }

            // Ažuriranje postojećih
            foreach (var item in tabela)
            {
                // Sinhronizacija sa Excel "katalogom"
                var updated = izExcela.FirstOrDefault(s => s.Shortcut == item.Shortcut);
                if (updated != null)
                {
                    // Only description and room are synchronised; account and VAT changes in the
                    // sheet do not reach existing rows.
                    if (item.Description != updated.Description || item.Room != updated.Room)
                    {
                        item.Description = updated.Description;
                        item.Room = updated.Room;

                        _serviceTypeRepo.Update(item);
                    }
                }

                // Fallback za prazne opise
                if (string.IsNullOrWhiteSpace(item.Description))
                {
                    item.Description = item.Shortcut;
                    _serviceTypeRepo.Update(item);
                }
            }

            return izExcela;
        }

        /// <summary>
        /// Service articles are read keyed by upper-cased service name. Each row holds a domestic
        /// and a foreign code, description, account and tariff, and any missing cell takes the
        /// default listed beside it.
        /// </summary>
        public List<ServiceArtikal> GetServiceArtikalFromExcel(string excelDirectory = @"c:\Import\")
        {
            var izExcela = new List<ServiceArtikal>();

            C1XLBook book = new C1XLBook();
            string filePath = Path.Combine(excelDirectory, ServiceArtikal.ExcelTabela);

            book.Load(filePath);

            int ukupno = book.Sheets[0].Rows.Count;

            for (int red = 1; red < ukupno; red++)
            {
                string service = (book.Sheets[0].Rows[red].GetCell(0)?.Value)?.ToString()?.ToUpper();
                string sifra = book.Sheets[0].Rows[red].GetCell(1)?.Value?.ToString();
                string opis = book.Sheets[0].Rows[red].GetCell(2)?.Value?.ToString();
                // Defaults apply only when a cell or its value is null. A cell holding an empty
                // string keeps that empty text.
                string strana = book.Sheets[0].Rows[red].GetCell(3)?.Value?.ToString() ?? "0";
                string opisIno = book.Sheets[0].Rows[red].GetCell(4)?.Value?.ToString() ?? "N/A";
                string pdvDom = book.Sheets[0].Rows[red].GetCell(5)?.Value?.ToString() ?? "0C44";
                string kontodom = book.Sheets[0].Rows[red].GetCell(6)?.Value?.ToString() ?? "61220";
                string pdvIno = book.Sheets[0].Rows[red].GetCell(7)?.Value?.ToString() ?? "09";
                string kontoIno = book.Sheets[0].Rows[red].GetCell(8)?.Value?.ToString() ?? "";

                // A foreign VAT code of 0 is stored as 09.
                if (pdvIno == "0") pdvIno = "09";
                // A foreign account made only of whitespace is stored as an empty string.
                if (string.IsNullOrWhiteSpace(kontoIno)) kontoIno = "";

                izExcela.Add(new ServiceArtikal
                {
                    Id = red,
                    Service = service,
                    Sifra = sifra,
                    Description = opis,
                    SifraIno = strana,
                    DescriptionIno = opisIno,
                    Konto = kontodom,
                    Pdv = pdvDom,
                    KontoIno = kontoIno,
                    PdvIno = pdvIno
                });
            }

            var tabela = _serviceArtikalRepo.GetAll();

            if (tabela.Count() == 0)
            {
                foreach (var service in izExcela)
                {
                    if (string.IsNullOrWhiteSpace(service.Description)) service.Description = service.Service;

                    // Insert errors are ignored only on the first fill. The new-row insert below
                    // has no such guard.
                    try
                    { 
                        _serviceArtikalRepo.Insert(service);
                    }
                    catch (Exception)
                    {
                        // Greška pri upisu (npr. dupla vrednost ključa) se preskače
                    }
                }
                return izExcela;
            }

            // Upis novih servisa
            foreach (var service in izExcela.Where(s => !tabela.Any(d => d.Service.ToUpper() == s.Service.ToUpper())))
            {
                if (string.IsNullOrWhiteSpace(service.Description)) service.Description = service.Service;

                _serviceArtikalRepo.Insert(service);
            }

            // Ažuriranje postojećih
            foreach (var item in tabela)
            {
                // Sinhronizacija sa Excel "katalogom"
                var updated = izExcela.FirstOrDefault(s => s.Service == item.Service);
                if (updated != null)
                {
                    // Existing entries are updated only when the domestic description changed; the
                    // foreign description follows along but a change to it alone is ignored.
                    if (item.Description != updated.Description)
                    {
                        item.Description = updated.Description;
                        item.DescriptionIno = updated.DescriptionIno;
                        // Codes, accounts and tariffs of existing entries are never copied here.
                        // Unlike the other synchronisers, an existing entry with a blank
                        // description is not filled from its service name.
                        _serviceArtikalRepo.Update(item);
                    }
                }
            }

            return izExcela;
        }

        /// <summary>
        /// Bill types are read keyed by code. The integer in the first column becomes the stored
        /// Id, so the key comes from the sheet rather than from the row index.
        /// </summary>
        public List<BillType> GetBillTypesFromExcel(string excelDirectory = @"c:\Import\")
        {
            var izExcela = new List<BillType>();

            C1XLBook book = new C1XLBook();
            string filePath = Path.Combine(excelDirectory, BillType.ExcelTabela);

            book.Load(filePath);

            int ukupno = book.Sheets[0].Rows.Count;

            // Rows are read from the top; any row whose first cell is not an integer, the header
            // included, is skipped, and so is an empty first cell.
            for (int red = 0; red < ukupno; red++)
            {
                object id = (book.Sheets[0].Rows[red].GetCell(0)?.Value);
                if (!Int32.TryParse(id?.ToString(), out int redniBros))
                {
                    continue;
                }

                string shortcut = book.Sheets[0].Rows[red].GetCell(1)?.Value?.ToString();
                string name = book.Sheets[0].Rows[red].GetCell(2)?.Value?.ToString();
                object active = book.Sheets[0].Rows[red].GetCell(3)?.Value;

                // Active uses the same boolean parse as Room for service types, so a missing cell
                // becomes false.
                if (active == null) active = false;
                Boolean.TryParse(active.ToString(), out bool sValue);

                izExcela.Add(new BillType
                {
                    Id = Convert.ToInt32(id),
                    Code = shortcut,
                    Name = name,
                    Active = sValue
                });
            }

            var tabela = _billTypeRepo.GetAll();

            if (tabela.Count() == 0)
            {
                foreach (var service in izExcela)
                {
                    if (string.IsNullOrWhiteSpace(service.Name)) service.Name = service.Code;
                    _billTypeRepo.Insert(service);
                }
                return izExcela;
            }

            // Upis novih servisa
            foreach (var service in izExcela.Where(s => !tabela.Any(d => d.Code == s.Code)))
            {
                if (string.IsNullOrWhiteSpace(service.Name)) service.Name = service.Code;

                _billTypeRepo.Insert(service);
            }

            // Ažuriranje postojećih
            foreach (var item in tabela)
            {
                // Sinhronizacija sa Excel "katalogom"
                var updated = izExcela.FirstOrDefault(s => s.Code == item.Code);
                if (updated != null)
                {
                    // Name and Active are compared. When the sheet renumbers a code, the stored Id
                    // is not updated.
                    if (item.Name != updated.Name || item.Active != updated.Active)
                    {
                        item.Name = updated.Name;
                        item.Active = updated.Active;

                        _billTypeRepo.Update(item);
                    }
                }

                // Fallback za prazne opise
                if (string.IsNullOrWhiteSpace(item.Name))
                {
                    item.Name = item.Code;
                    _billTypeRepo.Update(item);
                }
            }

            return izExcela;
        }

        /// <summary>
        /// Transfer areas are read keyed by code, and their Domaci and Inostrani values are
        /// converted to decimal. An empty cell converts to 0 through Convert.ToDecimal.
        /// </summary>
        public List<TransferArea> GetTransferAreasFromExcel(string excelDirectory = @"c:\Import\")
        {
            var izExcela = new List<TransferArea>();

            C1XLBook book = new C1XLBook();
            string filePath = Path.Combine(excelDirectory, TransferArea.ExcelTabela);

            book.Load(filePath);

            int ukupno = book.Sheets[0].Rows.Count;

            // Same rule as bill types: only rows with an integer id in the first column are taken.
            for (int red = 0; red < ukupno; red++)
            {
                object id = (book.Sheets[0].Rows[red].GetCell(0)?.Value);
                if (!Int32.TryParse(id?.ToString(), out int redniBros))
                {
                    continue;
                }

                string shortcut = book.Sheets[0].Rows[red].GetCell(1)?.Value?.ToString();
                string name = book.Sheets[0].Rows[red].GetCell(2)?.Value?.ToString();
                object domaci = book.Sheets[0].Rows[red].GetCell(3)?.Value;
                object innostrani = book.Sheets[0].Rows[red].GetCell(4)?.Value;

                izExcela.Add(new TransferArea
                {
                    Id = Convert.ToInt32(id),
                    Code = shortcut,
                    Name = name,
                    Domaci = Convert.ToDecimal(domaci),
                    Inostrani = Convert.ToDecimal(innostrani)
                });
            }

            var tabela = _transferAreaRepo.GetAll();

            if (tabela.Count() == 0)
            {
                foreach (var service in izExcela)
                {
                    if (string.IsNullOrWhiteSpace(service.Name)) service.Name = service.Code;
                    _transferAreaRepo.Insert(service);
                }
                return izExcela;
            }

            // Upis novih servisa
            foreach (var service in izExcela.Where(s => !tabela.Any(d => d.Code == s.Code)))
            {
                if (string.IsNullOrWhiteSpace(service.Name)) service.Name = service.Code;

                _transferAreaRepo.Insert(service);
            }

            // Ažuriranje postojećih
            foreach (var item in tabela)
            {
                // Sinhronizacija sa Excel "katalogom"
                var updated = izExcela.FirstOrDefault(s => s.Code == item.Code);
                if (updated != null)
                {
                    // All three values are compared, so changes to the shares in the sheet reach
                    // existing areas.
                    if (item.Name != updated.Name || item.Domaci != updated.Domaci || item.Inostrani != updated.Inostrani)
                    {
                        item.Name = updated.Name;
                        item.Domaci = updated.Domaci;
                        item.Inostrani = updated.Inostrani;

                        _transferAreaRepo.Update(item);
                    }
                }

                // Fallback za prazne opise
                if (string.IsNullOrWhiteSpace(item.Name))
                {
                    item.Name = item.Code;
                    _transferAreaRepo.Update(item);
                }
            }

            return izExcela;
        }

        /// <summary>
        /// Transfer calculations are read keyed by upper-cased description. GetExcelZaImport later
        /// matches transfer items against this same description after trimming and upper-casing
        /// both sides.
        /// </summary>
        public List<TransferKalkulacija> GetTransferKalkulatorFromExcel(string excelDirectory = @"c:\Import\")
        {
            var izExcela = new List<TransferKalkulacija>();

            C1XLBook book = new C1XLBook();
            string filePath = Path.Combine(excelDirectory, TransferKalkulacija.ExcelTabela);

            book.Load(filePath);

            int ukupno = book.Sheets[0].Rows.Count;

            // Reading starts at row 0, and every row except one whose first cell reads SERVICE is
            // built, empty rows included. Rows with a blank description are built but never
            // inserted.
            for (int red = 0; red < ukupno; red++)
            {
                object service0 = (book.Sheets[0].Rows[red].GetCell(0)?.Value);
                // The header row is recognised by the text SERVICE in the first column.
                if (service0?.ToString().ToUpper() == "SERVICE")
                {
                    continue;
                }

                string? service = service0?.ToString();
                string? description = book.Sheets[0].Rows[red].GetCell(1)?.Value?.ToString()?.ToUpper();
                string? granicni = book.Sheets[0].Rows[red].GetCell(2)?.Value?.ToString();
                // Kilometres and shares are stored as entered. Domaci and Inostrani are not
                // recomputed from the distances here, unlike in UpdateTransferKalkulacija.
                object ukupnoKm = book.Sheets[0].Rows[red].GetCell(3)?.Value;
                object kmUzemlji = book.Sheets[0].Rows[red].GetCell(4)?.Value;
                object kmUinostranstvu = book.Sheets[0].Rows[red].GetCell(5)?.Value;
                // Example: cells holding 0.75 and 0.25 give Domaci 0.75 and Inostrani 0.25 as
                // doubles, and an empty cell gives 0.
                object domaci = book.Sheets[0].Rows[red].GetCell(6)?.Value;
                object inostrani = book.Sheets[0].Rows[red].GetCell(7)?.Value;

                // A leading apostrophe in the description is dropped so it matches import
                // descriptions.
                if (description?.StartsWith("'") == true) description = description.Substring(1);

                izExcela.Add(new TransferKalkulacija
                {
                    Service = service,
                    Description = description,
                    GranicniPrelaz = granicni,
                    UkupnoKm = Convert.ToDecimal(ukupnoKm),
                    KmUzemlji = Convert.ToDecimal(kmUzemlji),
                    KmUinostranstvu = Convert.ToDecimal(kmUinostranstvu),
                    Domaci = Convert.ToDouble(domaci),
                    Inostrani = Convert.ToDouble(inostrani),
                });
            }

            var tabela = _transferKalkulacijaRepo.GetAll();

            if (tabela.Count() == 0)
            {
                foreach (var service in izExcela)
                {
                    // Blank descriptions are skipped, because the description is the only key used
                    // to match rows in both passes.
                    if (!string.IsNullOrWhiteSpace(service.Description))
                    {
                        _transferKalkulacijaRepo.Insert(service);
                    }
                }
                return izExcela;
            }

            // Upis novih kalkulacija
            foreach (var service in izExcela.Where(s => !tabela.Any(d => d.Description == s.Description)))
            {
                if (!string.IsNullOrWhiteSpace(service.Description))
                {
                    _transferKalkulacijaRepo.Insert(service);
                }
            }

            // Ažuriranje postojećih
            foreach (var item in tabela)
            {
                // Sinhronizacija sa Excel "katalogom"
                var updated = izExcela.FirstOrDefault(s => s.Description == item.Description);
                if (updated != null)
                {
                    // Service is not among the compared fields, so a changed service name alone
                    // does not update the row.
                    if (item.GranicniPrelaz != updated.GranicniPrelaz || item.UkupnoKm != updated.UkupnoKm || item.KmUzemlji != updated.KmUzemlji || item.KmUinostranstvu != updated.KmUinostranstvu || item.Domaci != updated.Domaci || item.Inostrani != updated.Inostrani)
                    {
                        item.GranicniPrelaz = updated.GranicniPrelaz;
                        item.UkupnoKm = updated.UkupnoKm;
                        item.KmUzemlji = updated.KmUzemlji;
                        item.KmUinostranstvu = updated.KmUinostranstvu;
                        item.Domaci = updated.Domaci;
                        item.Inostrani = updated.Inostrani;

                        _transferKalkulacijaRepo.Update(item);
                    }
                }
            }

            return izExcela;
        }

        /// <summary>
        /// An edited calculation is applied field by field to the stored record by id, the shares
        /// are normalised, and the record is saved only if some field differed.
        /// </summary>
        internal void UpdateTransferKalkulacija(int id, TransferKalkulacija kalkulacija)
        {
            var rekord = _transferKalkulacijaRepo.GetById(id);

            if (rekord == null) return;
            // The id argument and the id inside kalkulacija must agree; a mismatch or missing
            // record leaves the database untouched.
            if (rekord.Id != kalkulacija.Id) return;

            // save records whether any field differed, and kmChanded records only changes to the
            // three distance fields.
            bool save = false;

            if (rekord.Service != kalkulacija.Service)
            {
                rekord.Service = kalkulacija.Service;
                save = true;
            }

            if (rekord.Description != kalkulacija.Description)
            {
                rekord.Description = kalkulacija.Description;
                save = true;
            }

            if (rekord.GranicniPrelaz != kalkulacija.GranicniPrelaz)
            {
                rekord.GranicniPrelaz = kalkulacija.GranicniPrelaz;
                save = true;
            }

            bool kmChanded = false;
            if (rekord.UkupnoKm != kalkulacija.UkupnoKm)
            {
                rekord.UkupnoKm = kalkulacija.UkupnoKm;
                save = true;
                kmChanded = true;
            }

            if (rekord.KmUzemlji != kalkulacija.KmUzemlji)
            {
                rekord.KmUzemlji = kalkulacija.KmUzemlji;
                save = true;
                kmChanded = true;
            }

            if (rekord.KmUinostranstvu != kalkulacija.KmUinostranstvu)
            {
                rekord.KmUinostranstvu = kalkulacija.KmUinostranstvu;
                save = true;
                kmChanded = true;
            }

            if (rekord.Domaci != kalkulacija.Domaci)
            {
                rekord.Domaci = kalkulacija.Domaci;
                save = true;
            }

            if (rekord.Inostrani != kalkulacija.Inostrani)
            {
                rekord.Inostrani = kalkulacija.Inostrani;
                save = true;
            }

            if (kmChanded)
            {
                // Shares are recomputed from kilometres whenever any distance changed, overriding
                // Domaci and Inostrani set in the same call. Example: 120 km total, 90 in the
                // country, 30 abroad gives 0.75 and 0.25. A total of 1 km or less forces both
                // shares to 1.0.
                rekord.Domaci = rekord.UkupnoKm > 1.0m ? (double)(rekord.KmUzemlji / rekord.UkupnoKm) : 1.0;
                rekord.Inostrani = rekord.UkupnoKm > 1.0m ? (double)(rekord.KmUinostranstvu / rekord.UkupnoKm) : 1.0;
            }

            // Out-of-range shares fall back to fully domestic (1 and 0), so the split multipliers
            // used when posting transfers stay within 0 to 1.
            if (rekord.Domaci < 0 || rekord.Inostrani < 0) { rekord.Domaci = 1; rekord.Inostrani = 0; }
            // Example: shares of 1.2 and -0.2 are caught by the negative test first and become 1
            // and 0.
            if (rekord.Domaci > 1 || rekord.Inostrani > 1) { rekord.Domaci = 1; rekord.Inostrani = 0; }

            // Only writes when a field actually differed; a recomputed share alone, without a
            // changed input, is not saved.
            if (save) _transferKalkulacijaRepo.Update(rekord);
        }

        /// <summary>
        /// Reads an Excel invoice export with MiniExcel and builds one RacunImport per file id,
        /// series and number. Each item's posting fields are filled from the matching service
        /// article, and then the invoices are validated and transfer calculations are attached.
        /// </summary>
        public List<RacunImport> GetExcelZaImport(string fajl)
        {
            var lista = new List<RacunImport>();

            // The file is opened read-only and closed once grouping and item building finish.
            // Validation and transfer mapping run after it is closed.
            using (var streim = File.Open(fajl, FileMode.Open, FileAccess.Read))
            {
                // Query maps sheet rows to typed ExcelRacunImport records, and the filter below
                // materialises them once into svi.
                var data = streim.Query<ExcelRacunImport>();

                if (data != null)
                {
                    // Only rows marked INVOICE are used; they are grouped into invoices by file
                    // id, series and number.
                    var svi = data.Where(x => x.Invoice == "INVOICE").ToList();

                    // The series is trimmed in the key, so the same number with a padded and an
                    // unpadded series lands in one invoice. A null file id or number stays a
                    // separate key here, while the invoice built below stores it as 0.
                    var excele = svi.GroupBy(stavka => new { FileId = stavka.FileId, Prefix = stavka.InvSeries?.Trim(), InvNumb = stavka.InvNumber });

                    // Partner is taken from the first row of each group, so a different customer
                    // code on later rows of the same invoice is ignored.
                    var fakture = excele.Select(k => new RacunImport
                    {
                        FileId = k.Key.FileId ?? 0,
                        Prefix = k.Key.Prefix.Trim(),
                        InvNumb = k.Key.InvNumb ?? 0,
                        Iznos = k.Sum(x => x.InvoicedAmount ?? 0),
                        Partner = k.First().CustomerCode.Trim()
                    });

                    // Service articles are loaded once. Each item links to the first article with
                    // exactly the same service name, or to null when none matches.
                    var servisi = _serviceArtikalRepo.GetAll();

                    foreach (var red in fakture)
                    {
                        // Items are collected by file id, trimmed series and number.
                        var redovi = svi.Where(a => (a.FileId ?? 0) == red.FileId && a.InvSeries?.Trim() == red.Prefix && a.InvNumber == red.InvNumb).ToList();

                        // Null values default to 1 for DetailSalesId and to 0 for InvoicedAmount.
                        var stavke = redovi.Select(x => new RacunImportStavka
                        {
                            FileId = x.FileId ?? 0,
                            DetailSalesId = x.DetailSalesId ?? 1,
                            Service = x.Service,
                            ServiceArtikal = servisi.FirstOrDefault(s => s.Service == x.Service),
                            InvoicedAmount = x.InvoicedAmount ?? 0,
                            Station = x.Station,
                            Description = x.Description
                        }).ToList();

                        // RedBroj numbers the items 1, 2, 3 within each invoice in row order.
                        int redniBroj = 0;
                        foreach (var stavka in stavke)
                        {
                            redniBroj++;
                            stavka.RedBroj = redniBroj;

                            // Definišemo podatke na osnovu Domaci/Ino statusa
                            if (stavka.IsDomestic)
                            {
                                stavka.Kolicina = 1m;
                                stavka.Cena = stavka.InvoicedAmount;
                                stavka.Stopa = 0m;
                                stavka.Sifra = int.TryParse(stavka.ServiceArtikal?.Sifra, out var sifra) ? sifra : 0;
                                stavka.Opis = stavka.ServiceArtikal?.Description ?? string.Empty;
                                stavka.Konto = stavka.ServiceArtikal?.Konto ?? string.Empty;
                                stavka.Tarifa = stavka.ServiceArtikal?.Pdv ?? "0C44";
                                // Stopa is the tariff parsed as a number, which is 0 for codes
                                // that do not parse.
                                stavka.Stopa = decimal.TryParse(stavka.ServiceArtikal?.Pdv, out decimal st) ? st : 0m;
                                stavka.Iznos = stavka.InvoicedAmount;
                            }
                            else
                            {
                                stavka.Kolicina = 1m;
                                stavka.Cena = stavka.InvoicedAmount;
                                stavka.Stopa = 0m;
                                stavka.Sifra = int.TryParse(stavka.ServiceArtikal?.SifraIno, out var sifra) ? sifra : 0;
                                stavka.Opis = stavka.ServiceArtikal?.DescriptionIno ?? string.Empty;
                                stavka.Konto = stavka.ServiceArtikal?.KontoIno ?? string.Empty;
                                stavka.Tarifa = stavka.ServiceArtikal?.PdvIno ?? "09";
                                stavka.Stopa = decimal.TryParse(stavka.ServiceArtikal?.PdvIno, out decimal stp) ? stp : 0m;
                                stavka.Iznos = stavka.InvoicedAmount;
                            }
                        }

                        red.Stavke.AddRange(stavke);

                        // Example: items of 50.00, 30.00 and 20.00 give 100.00. This equals the
                        // grouped sum, because each item's Iznos is set to its InvoicedAmount
                        // above.
                        decimal iznos = stavke.Sum(s => s.Iznos);
                        // SetDokument is called without arguments once the items are attached,
                        // unlike the CSV path, which passes the operator's prefix and partner.
                        red.SetDokument();
                        // The invoice amount is reset to the sum of its items after the document
                        // is set.
                        red.Iznos = iznos;

                        lista.Add(red);
                    }
                }
            }

            // Validacija fakture iz baze
            _faktureRepository.ProveriFakture(lista);

            // Uzimanje svih definicija transfera iz baze
            var transferKalkulacije = GetTransferKalkulacija();

            // Mapiranje transfera po Description
            foreach (var faktura in lista)
            {
                // Only items that have a service article and the exact name TRANSFER/TRANSPORT are
                // checked. Other items keep the Valid value they already had.
                foreach (var stavka in faktura.Stavke)
                {
                    // Proveravamo samo one stavke koje su transferi  
                    if (stavka.ServiceArtikal != null && stavka.Service == "TRANSFER/TRANSPORT")
                    {
                        // Pronalazimo kalkulaciju kojoj opis servisa pripada  
                        var kalkulacija = transferKalkulacije.FirstOrDefault(k =>
                            k.Description.ToUpper().Trim() == stavka.Description.ToUpper().Trim());

                        // The first calculation whose trimmed, upper-cased description matches the
                        // item's wins.
                        if (kalkulacija != null)
                        {
                            // Dodeljujemo kalkulaciju stavci (Back-reference)  
                            stavka.TransferKalkulacija = kalkulacija;
                            // KreirajFakture2026 splits a linked item by the calculation's shares
                            // and counts an unlinked transfer item as fully domestic.
                            stavka.Valid = true;
                        }
                        else
                        {
                            // Ako se ne nađe opis, označavamo stavku kao nevalidnu 
                            stavka.Valid = false;
                            stavka.Message = $"Transfer kalkulacija nije pronađena za {stavka.Description}";
                        }
                    }
                }
            }

            // Invoices come back in group order, which follows the first appearance of each key
            // among the INVOICE rows.
            return lista;
        }

    }



}
