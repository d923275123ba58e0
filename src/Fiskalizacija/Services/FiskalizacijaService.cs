/*
 * Registers bills, cash deposits and cash registers with a tax web service through a WCF client,
 * and keeps local copies in repositories. Each public operation first selects the register's
 * FiscalSettings and opens its X509 certificate through GetSettings and LoadCertificateData,
 * because Settings, _sertifikat and _certificate are instance state that every later step reads.
 * Bills pass through Invoice, which calls Validate and turns the bill into an invoice payload.
 * FiskalizujRacun then sends that payload with Setup as the endpoint configurator, and falls back
 * to GetOfflineResponse when there is no network or the fault is non-blocking. Reversals negate a
 * bill and feed it back through FiskalizujRacun.
 */
namespace Fiskalizacija.Services
{
    using Data;
    using Efi;
    using Microsoft.Extensions.Logging;
    using Microsoft.Extensions.Options;
    using Models;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Net.NetworkInformation;
    using System.Net.Security;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;
    using System.ServiceModel;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading.Tasks;

    /// <summary>
    /// Settings, _sertifikat and _certificate are written by GetSettings, RegisterTcr,
    /// DeactivateTcr and LoadCertificateData, and read by every later step. Concurrent calls on one
    /// instance therefore share and overwrite the same register and certificate.
    /// </summary>
    public class FiskalizacijaService : IFiskalizacijaService
    {               
        /// <summary>
        /// The opened X509 certificate used for signing and sending. LoadCertificateData sets it,
        /// and the Certificate property exposes it read-only.
        /// </summary>
        private X509Certificate2 _certificate;
        /// <summary>
        /// The selected register's settings. GetSettings picks them from the store, while
        /// RegisterTcr and DeactivateTcr replace them with an object built from their input.
        /// </summary>
        public FiscalSettings Settings { get; set; }  
        private readonly ILogger _logger;
        private readonly IFiscalSettingsRepository _fiscalSettingsRepository;
        private readonly ICertificateRepository _certificateRepository;
        private readonly IBillRepostitory _billRepostitory;
        private readonly IDepositRepostitory _depositRepostitory;
        private readonly ISellerRepository _sellerRepository;
        private readonly FiscalOptions _fiscalOptions;
        /// <summary>
        /// The stored certificate record, which holds a file name, Base64 data, a password or a
        /// thumbprint. Once it is non-null it is not fetched again.
        /// </summary>
        private Sertifikat _sertifikat;
        /// <summary>
        /// options.Value is read at once, so a null options argument throws here. Null repositories
        /// get default instances, except the seller repository, which FiskalizujRacun uses exactly
        /// as it was passed.
        /// </summary>
        public FiskalizacijaService(ILogger<FiskalizacijaService> logger, IFiscalSettingsRepository fiscalSettingsRepository, ICertificateRepository certificateRepository, IBillRepostitory billRepostitory, IDepositRepostitory depositRepostitory, ISellerRepository sellerRepository, IOptions<FiscalOptions> options)
        {
            _logger = logger;
            _fiscalOptions = options.Value;
            _fiscalSettingsRepository = fiscalSettingsRepository;
            _certificateRepository = certificateRepository;
            _billRepostitory = billRepostitory;
            _depositRepostitory = depositRepostitory;
            _sellerRepository = sellerRepository;
            if (_fiscalSettingsRepository == null)
            {
                _fiscalSettingsRepository = new FiscalSettingsRepository();
            }

            if (_certificateRepository == null)
            {
                _certificateRepository = new CertificateRepository();
            }

            if (_billRepostitory == null)
            {
                _billRepostitory = new BillRepostitory(null);
            }
            if (_depositRepostitory == null)
            {
                _depositRepostitory = new DepositRepostitory();
            }
        }

        /// <summary>
        /// Points the WCF client at the demo or production endpoint with 20-second timeouts. The
        /// TLS callback and protocol are set on ServicePointManager, so they apply to the whole
        /// process and not just this client.
        /// </summary>
        public void Setup(FiscalizationServicePortTypeClient fs)
        {
            // A register with stored settings decides demo mode itself. Without Settings, the
            // static Fiscalization.Demo flag is used, which GenerateIkof sets from the last
            // register it loaded.
            bool demo = false;
            if (Settings != null)
            {
                demo = Settings.Demo ?? false;
            }
            else
            {
                demo = Fiscalization.Demo;
            }

            // Production is the default, and only a true demo flag switches to the test endpoint
            // below.
            string serviceUrl = Fiscalization.SERVICE_URL_PRODUCTION;


            if (demo)
            {
                serviceUrl = "https://efitest.tax.gov.me/fs-v1";
            }

            fs.Endpoint.Address = new EndpointAddress(serviceUrl);
            fs.Endpoint.Binding.SendTimeout = TimeSpan.FromSeconds(20);
            fs.Endpoint.Binding.ReceiveTimeout = TimeSpan.FromSeconds(20);

            // Only server certificates that validate with no SSL policy error are accepted. The
            // callback is process-wide, so each Setup call replaces any callback set elsewhere.
            ServicePointManager.ServerCertificateValidationCallback = (sender, cert, chain, sslPolicyErrors) => { return sslPolicyErrors == SslPolicyErrors.None; };
            // Only TLS 1.1 and TLS 1.2 are enabled for outgoing connections after this call.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
        }

        public X509Certificate2 Certificate { get { return _certificate; } private set { _certificate = value; } }

        /// <summary>
        /// Selects the settings of one register among those stored for the PIB, then loads the
        /// certificate. Unknown registers fail with code -201.
        /// </summary>
        public async Task GetSettings(string tcrCode, string pib, bool stamp)
        {
            // GetByPib returns every register stored for the PIB, and FirstOrDefault keeps the
            // first one with an equal TcrCode. A later duplicate record for the same code is never
            // selected.
            var settings = await _fiscalSettingsRepository.GetByPib(pib);
            Settings = settings.FirstOrDefault(p => p.TcrCode == tcrCode);
            if (Settings == null)
            {
                throw new FiskalizacijaException("Registration Settings for this Cash Register not found", "-201");
            }

            // The stamp flag only sets which certificate kind is looked up first, since
            // LoadCertificateData falls back to the other kind. LoadCertificateData reads
            // Settings.Pib, which is why Settings is assigned above before this call.
            await LoadCertificateData(stamp);
            if (_certificate == null)
            {
                throw new FiskalizacijaException("Certificate for this Company not found", "-201");
            }
        }

        /// <summary>
        /// Returns the fractional days between NotAfter and midnight today. For example, a NotAfter
        /// of 18:00 two days ahead gives 2.75. Settings must already be set for the first load,
        /// because LoadCertificateData reads Settings.Pib.
        /// </summary>
        public async Task<double> CheckSertificateExpiration(bool stamp)
        {
            await LoadCertificateData(stamp);
            if (_certificate == null)
            {
                throw new FiskalizacijaException("Certificate for this Company not found", "-201");
            }

            var notAfter = _certificate.NotAfter;
            var daysLeft = (notAfter - DateTime.Today).TotalDays;
            if (daysLeft < 0)
            {
                throw new FiskalizacijaException($"Sertifikat za Pib {Settings.Pib} je istekao {notAfter:dd.MM.yyyy}", "36");
            }

            return daysLeft;
        }

        /// <summary>
        /// Withdrawal amounts below zero go through DepositMinus. A change time more than one day
        /// away from now is sent as NOINTERNET subsequent delivery.
        /// </summary>
        public async Task<FiscalDepositOutput> FiskalizujDepozit(CashDepositDto deposit)
        {
            bool noInternet = false;
            // Deposits try the stamp certificate first. GetSettings throws code -201 when the
            // register or the certificate is missing, so nothing below runs in that case.
            await GetSettings(deposit.TCRCode, deposit.Pib, true);
            if (_certificate == null)
            {
                await LoadCertificateData(true);
            }

            // This repeats the expiry check that LoadCertificateData already performs, using the
            // date string of the current culture.
            if (DateTime.TryParse(_certificate.GetExpirationDateString(), out DateTime dat))
            {
                if ((dat - DateTime.Today).TotalDays < 0)
                {
                    throw new FiskalizacijaException($"Sertifikat je istekao {dat:dd.MM.yyyy}", "36");
                }
            }

            SubseqDelivTypeSType? delivType = null;
            DateTime now = DateTime.Now;
            var razlikaVremena = deposit.ChangeDateTime - now;
            // The time check works in both directions. A change time 30 hours before or after now
            // is 1.25 days away and is sent as NOINTERNET, while 20 hours away (about 0.83 days)
            // is sent with no delivery type.
            if (Math.Abs(razlikaVremena.TotalDays) > 1.0)
            {
                noInternet = true;
            }

            if (noInternet)
            {
                delivType = SubseqDelivTypeSType.NOINTERNET;
            }

            CashDepositType depos;
            // A zero amount counts as a deposit and goes through DepositPlus as INITIAL. Only
            // strictly negative amounts become withdrawals.
            if (deposit.Amount >= decimal.Zero)
            {
                depos = DepositPlus(deposit.Amount, deposit.ChangeDateTime, deposit.Pib, deposit.TCRCode);
            }
            else
            {
                depos = DepositMinus(deposit.Amount, deposit.ChangeDateTime, deposit.Pib, deposit.TCRCode);
            }

            // Setup is passed as the client configurator, and the demo flag defaults to false when
            // the register's Demo is null. If the send throws, the exception leaves this method
            // before anything is saved.
            var resp = await Fiscalization.RegisterCasheDepositAsync(depos, _certificate, Setup, delivType, Settings.Demo.GetValueOrDefault());

            // The DTO takes the FCDC code and the change time exactly as it went into the payload,
            // so the saved record matches what was registered.
            deposit.Fcdc = resp.FCDC;
            deposit.ChangeDateTime = depos.ChangeDateTime;
            FiscalDepositOutput fiscalDepositOutput = new FiscalDepositOutput()
            {
                ChangeDateTime = depos.ChangeDateTime,
                FCDC = resp.FCDC,
                Fiscalized = true,
            };

            // The deposit is stored only after the service has answered. SaveDeposit may replace
            // its Id first.
            await SaveDeposit(deposit);
            return fiscalDepositOutput;
        }

        /// <summary>
        /// Every amount is sent as a withdrawal. The stored DTO keeps a negative amount, while the
        /// payload carries its absolute value.
        /// </summary>
        public async Task<FiscalDepositOutput> FiskalizujDepozitMinus(CashDepositDto deposit)
        {
            bool noInternet = false;
            await GetSettings(deposit.TCRCode, deposit.Pib, true);
            SubseqDelivTypeSType? delivType = null;
            if (noInternet)
            {
                delivType = SubseqDelivTypeSType.NOINTERNET;
            }

            // For example, an input of 50 is stored as -50 and sent as CashAmt 50 with WITHDRAW.
            // An input of -50 is left as it is and is sent the same way.
            if (deposit.Amount > 0)
            {
                deposit.Amount = -deposit.Amount;
            }
            var depos = DepositMinus(deposit.Amount, deposit.ChangeDateTime, deposit.Pib, deposit.TCRCode);

            var resp = await Fiscalization.RegisterCasheDepositAsync(depos, _certificate, Setup, delivType, Settings.Demo.GetValueOrDefault());

            deposit.Fcdc = resp.FCDC;
            deposit.ChangeDateTime = depos.ChangeDateTime;
            FiscalDepositOutput fiscalDepositOutput = new FiscalDepositOutput()
            {
                ChangeDateTime = depos.ChangeDateTime,
                FCDC = resp.FCDC,
                Fiscalized = true,
            };
            await SaveDeposit(deposit);
            return fiscalDepositOutput;
        }

        /// <summary>
        /// An empty or all-zero Id is replaced with a new GUID before saving. Any other non-GUID Id
        /// is kept as it is.
        /// </summary>
        public async Task SaveDeposit(CashDepositDto deposit)
        {
            if (Guid.TryParse(deposit.Id, out Guid guid))
            {
                if (guid.Equals(Guid.Empty))
                {
                    deposit.Id = Guid.NewGuid().ToString();
                }
            }
            else
            {
                // A whitespace-only Id that is not a GUID is treated like an empty one and gets a
                // new GUID.
                if (string.IsNullOrWhiteSpace(deposit.Id))
                {
                    deposit.Id = Guid.NewGuid().ToString();
                }
            }
            await _depositRepostitory.Create(deposit);
        }

        /// <summary>
        /// Reverses a stored bill by IKOF as a corrective invoice. The amounts, quantities and
        /// payments are negated and the bill gets a new number, then it is fiscalized through
        /// FiskalizujRacun.
        /// </summary>
        public async Task<CancelBillOutput> StornoRacuna(string ikof, bool bezgotovinski = false)
        {
            if (ikof == null)
            {
                throw new ArgumentNullException(nameof(ikof));
            }

            // The original bill is found by IKOF in the local store. A missing bill returns error
            // 3001 with Bill set to null, and the service is never called.
            var bill = await _billRepostitory.GetBillAsync(ikof);
            if (bill == null)
            {
                return new CancelBillOutput()
                {
                    Bill = bill,
                    Fiskalized = false,
                    Date = DateTime.Now,
                    Ikof = ikof,
                    Jikr = null,
                    ErrorCode = 3001,
                    ErrorMessage = $"The bill with IKOF {ikof} not found in local database"
                };
            }

            // A stored bill with a negative total counts as already reversed, so it is refused.
            if (bill.TotalPrice < decimal.Zero)
            {
                throw new FiskalizacijaException($"Ovaj račun je već stornoran", null);
            }

            var correctiveInvoice = new CorrectiveInvoiceDto()
            {
                IkofRef = ikof,
                IssueDateTime = bill.OrderDate,
                Type = CorrectiveInvoiceType.CORRECTIVE
            };
            bill.CorrectiveInvoice = correctiveInvoice;
            // The stored bill object itself becomes the reversal. Status 99 and the current time
            // replace the original values, while the corrective reference built above keeps the
            // original IKOF and issue date.
            bill.OrderStatusId = 99;
            bill.OrderDate = DatumExtensions.FixDate(DateTime.Now);
            // The new number is taken from the sequence for the same cash or non-cash kind,
            // register, business unit and year of the new date. A reversal made in a later year
            // therefore uses that year's sequence.
            int num = await _billRepostitory.GetNextInvNo(bill.CashInvoice, bill.TcrCode, bill.BusinessUnitCode, bill.OrderDate.Year);
            bill.InvOrdNum = num;
            bill.Broj = num;
            // Notes are written before OrderNo is overwritten, so they still name the original
            // order number.
            bill.Notes = "Storno " + bill.OrderNo;
            bill.OrderNo = num.ToString();
            bill.InvNum = num.ToString();
            // A fresh ExternalId keeps the stored reversal from carrying the original's
            // ExternalId.
            bill.ExternalId = Guid.NewGuid().ToString();
            // Line prices stay positive and only quantities are negated, which is the form
            // Validate accepts. For example, a line of 2 × 5.00 becomes -2 × 5.00, for a total of
            // -10.00.
            bill.TotalPrice = -bill.TotalPrice;
            bill.TaxAmount = -bill.TaxAmount;
            bill.DiscountAmount = -bill.DiscountAmount;
            if (bill.BillLines != null)
            {
                foreach (BillLineDto item in bill.BillLines)
                {
                    item.Quantity = -item.Quantity;
                }
            }
            // IKOF and JIKR are cleared so FiskalizujRacun computes a fresh IIC and does not
            // return the original from the local store.
            bill.Ikof = null;
            bill.Jikr = null;
            if (bill.BillPayments != null)
            {
                foreach (var payment in bill.BillPayments)
                {
                    payment.Amount = -payment.Amount;
                }
            }

            // FiskalizujRacun may throw for blocking service faults or validation errors, and
            // these propagate out of this method. An offline result comes back with Fiskalized set
            // to false.
            FiscalBillOutput result = await FiskalizujRacun(bill);
            bill.Ikof = result.Ikof;
            // JIKR is copied only after a confirmed send, so an offline reversal returns a bill
            // whose Jikr is still null.
            if (result.Fiskalized)
            {
                bill.Jikr = result.Jikr;
            }
            bill.Ikof = result.Ikof;
            bill.InvNum = result.InvNum;
            bill.InvOrdNum = result.InvOrdNum;
            bill.OrderDate = result.Date;
            return new CancelBillOutput()
            {
                Bill = bill,
                Fiskalized = result.Fiskalized,
                Date = result.Date,
                Ikof = result.Ikof,
                Jikr = result.Jikr,
                ErrorCode = result.ErrorCode,
                ErrorMessage = result.ErrorMessage
            };
        }

        /// <summary>
        /// Normalises the bill in place and rejects it before an invoice is built. It strips line
        /// breaks and tabs from buyer and product text, fills TaxId from the rate, fills a zero
        /// TotalPrice from the lines, and enforces valid tax rates, positive prices, non-zero
        /// quantities and a total within 0.05 of the lines.
        /// </summary>
        private void Validate(BillDto order)
        {
            // A number given only in Broj is moved into InvOrdNum before anything else reads it.
            if (order.Broj > 0 && order.InvOrdNum == 0)
            {
                order.InvOrdNum = order.Broj;
            }
            // On cash invoices the buyer's name goes into the notes. A buyer without a PIB is then
            // dropped, so no buyer block is sent with an empty ID.
            if (order.CashInvoice)
            {
                if (order.Buyer != null)
                {
                    order.Notes = order.Notes + " Kupac: " + order.Buyer.Name;
                    if (string.IsNullOrEmpty(order.Buyer.Pib))
                    {
                        order.Buyer = null;
                    }
                }
                // Bill lines take precedence: when any are present, summary references are cleared
                // so the invoice is not built as SUMMARY.
                if (order.BillLines.Count > 0)
                {
                    order.SumInvoiceRefs = null;
                }
                // The first comparison adds nothing; the check only rejects a negative cash total
                // that has no corrective invoice.
                if (order.TotalPrice <= 0 && order.TotalPrice < 0 && order.CorrectiveInvoice == null)
                {
                    throw new FiskalizacijaException("Negative amount of invoice only allowed with corective invoice!", "-301");
                }
            }

            // Cleaning runs only for a buyer with a PIB, and Name must not be null here. The PIB
            // loses line breaks and tabs entirely, while Name gets a space in place of each, so
            // two words split by a line break stay apart.
            if (order.Buyer != null && !string.IsNullOrEmpty(order.Buyer.Pib))
            {
                if (order.Buyer.Pib.Contains("\r\n"))
                {
                    order.Buyer.Pib = order.Buyer.Pib.Replace("\r\n", "");
                }

                if (order.Buyer.Pib.Contains("\n"))
                {
                    order.Buyer.Pib = order.Buyer.Pib.Replace("\n", "");
                }

                if (order.Buyer.Pib.Contains("\t"))
                {
                    order.Buyer.Pib = order.Buyer.Pib.Replace("\t", "");
                }

                if (order.Buyer.Name.Contains("\r\n"))
                {
                    order.Buyer.Name = order.Buyer.Name.Replace("\r\n", " ");
                }

                if (order.Buyer.Name.Contains("\n"))
                {
                    order.Buyer.Name = order.Buyer.Name.Replace("\n", " ");
                }

                if (order.Buyer.Name.Contains("\t"))
                {
                    order.Buyer.Name = order.Buyer.Name.Replace("\t", " ");
                }

                // Address and Town lose line breaks with no space added, but tabs become spaces.
                // The removal runs when a bare line feed is present, and that test also matches CR
                // LF pairs.
                if (order.Buyer.Address != null && !string.IsNullOrWhiteSpace(order.Buyer.Address))
                {
                    if (order.Buyer.Address.Contains("\n"))
                    {
                        order.Buyer.Address = order.Buyer.Address.Replace("\r\n", "");
                        order.Buyer.Address = order.Buyer.Address.Replace("\n", "");
                    }

                    if (order.Buyer.Address.Contains("\t"))
                    {
                        order.Buyer.Address = order.Buyer.Address.Replace("\t", " ");
                    }
                }

                if (order.Buyer.Town != null && !string.IsNullOrWhiteSpace(order.Buyer.Town))
                {
                    if (order.Buyer.Town.Contains("\n"))
                    {
                        order.Buyer.Town = order.Buyer.Town.Replace("\r\n", "");
                        order.Buyer.Town = order.Buyer.Town.Replace("\n", "");
                    }

                    if (order.Buyer.Town.Contains("\t"))
                    {
                        order.Buyer.Town = order.Buyer.Town.Replace("\t", " ");
                    }
                }
            }

            // Line checks run only when lines exist. A bill with no lines skips every rate, price
            // and total check below.
            if (order.BillLines != null && order.BillLines.Any())
            {
                // The line total is taken once, before the loop. The TotalPrice checks at the end
                // compare against this figure.
                var totals = order.GetTotals();
                var total = totals.Total;

                var validRates = _fiscalOptions.TaxRates;
                foreach (var line in order.BillLines)
                {
                    // Each rate must appear in the configured FiscalOptions.TaxRates. The
                    // comparison is decimal equality, so 21 and 21.00 match.
                    if (!validRates.Contains(line.TaxRate))
                    {
                        string msg = $"Invalid Tax Rate {line.TaxRate} in bill line {line.ProductName}";
                        _logger.LogError(msg);
                        throw new FiskalizacijaValidtionException(msg) { Data = { { "Bill.BillLine.TaxRate", line.TaxRate } } };
                    }

                    // A buyer with a TIC, the diplomatic case, may only have 0% lines. Invoice
                    // also forces VR to zero for such buyers.
                    if (!string.IsNullOrWhiteSpace(order.Buyer?.TIC) && line.TaxRate != decimal.Zero)
                    {
                        string msg = $"Invalid Tax Rate for diplomatic Buyer {line.TaxRate} in bill line {line.ProductName}";
                        _logger.LogError(msg);
                        throw new FiskalizacijaValidtionException(msg) { Data = { { "Bill.BillLine.TaxRate", line.TaxRate } } };
                    }

                    // Price must be strictly positive; sign changes, as in a reversal, are carried
                    // by a negative quantity.
                    if (line.Price <= decimal.Zero)
                    {
                        string err = $"Invalid Price ({line.Price}) (Price MUST me > 0) in bill line {line.ProductName}";
                        _logger.LogError(err);
                        throw new FiskalizacijaValidtionException(err) { Data = { { "Bill.BillLine.Price", line.Price } } };
                    }
                    // Negative quantities pass, which lets reversals through. Only zero is
                    // refused.
                    if (line.Quantity == decimal.Zero)
                    {
                        string err = $"Invalid Quantity - Quantity MUST me <> 0 in bill line {line.ProductName}";
                        _logger.LogError(err);
                        throw new FiskalizacijaValidtionException(err) { Data = { { "Bill.BillLine.Quantity", line.Quantity } } };
                    }
                    if (!string.IsNullOrWhiteSpace(line.ProductName))
                    {
                        if (line.ProductName.Contains("\n"))
                        {
                            line.ProductName = line.ProductName.Replace("\r\n", " ");
                            line.ProductName = line.ProductName.Replace("\n", " ");
                        }

                        if (line.ProductName.Contains("\t"))
                        {
                            line.ProductName = line.ProductName.Replace("\t", " ");
                        }
                    }

                    // Default tax letters apply only to the listed rates; any other valid rate
                    // keeps an empty TaxId.
                    if (string.IsNullOrWhiteSpace(line.TaxId))
                    {
                        // The switch compares decimals, so a rate of 7.00 hits case 7. A TaxId the
                        // caller already set, such as an exemption code, is never replaced.
                        switch (line.TaxRate)
                        {
                            case 0:
                                line.TaxId = "C";
                                break;

                            case 7:
                                line.TaxId = "B";
                                break;

                            case 15:
                                line.TaxId = "D";
                                break;

                            case 21:
                                line.TaxId = "A";
                                break;
                        }
                    }
                }

                // A zero total is filled from the lines, so the tolerance check right after it
                // passes.
                if (order.TotalPrice == decimal.Zero)
                {
                    order.TotalPrice = total;
                }

                // The tolerance allows rounding differences per line. For example, a 10.00 total
                // against lines summing to 10.04 passes, while 10.06 is rejected.
                if (Math.Abs(order.TotalPrice - total) > 0.05M)
                {
                    string err = $"Invalid TotalPrice {order.TotalPrice:n2} and in bill lines = {total:n2}";
                    _logger.LogError(err);
                    throw new FiskalizacijaValidtionException(err) { Data = { { "TotalPrice", order.TotalPrice } } };
                }

                if (order.BillPayments != null && order.BillPayments.Any())
                {
                    var platio = order.BillPayments.Sum(x => x.Amount);
                    // This repeats the total check above; the sum of payments is only shown in the
                    // message.
                    if (Math.Abs(order.TotalPrice - total) > 0.05M)
                    {
                        string err = $"Invalid Payment SUM. Order total is {order.TotalPrice:n2} and sum of payments is: {platio:n2}";
                        _logger.LogError(err);
                        throw new FiskalizacijaValidtionException(err) { Data = { { "BillPayments", platio } } };
                    }
                }
            }
        }

        /// <summary>
        /// Fiscalizes one bill. It loads settings and the certificate, fills missing header fields,
        /// numbers the bill and returns a stored result when the IKOF is already registered. It
        /// then normalises dates to decide NOINTERNET, builds the payload with Invoice and sends
        /// it. Errors from Invoice are not caught here. Network loss and non-blocking faults store
        /// the bill offline and return, blocking faults throw, and other errors are recorded with
        /// CreateError.
        /// </summary>
        public async Task<FiscalBillOutput> FiskalizujRacun(BillDto order)
        {
            // Cash invoices try the stamp certificate first, because CashInvoice is passed as the
            // stamp flag. bezgotovinski later makes the payload NONCASH.
            var bezgotovinski = !order.CashInvoice;
            await GetSettings(order.TcrCode, order.Pib, order.CashInvoice);
            if (_sertifikat == null)
            {
                throw new Exception($"Certificate for {order.Pib} does not exists");
            }

            if (Settings == null)
            {
                throw new Exception($"Configuration for TcrCode {order.TcrCode} does not exists");
            }

            // Demo registers mark the bill itself through SetDemo before it is numbered or built.
            if (Settings.Demo ?? false)
            {
                order.SetDemo(true);
            }

            // Header fields the caller left blank are taken from the register's settings, and
            // values the caller gave are kept. SoftwareCode is the exception: it is overwritten
            // from settings further down.
            if (string.IsNullOrWhiteSpace(order.Pib))
            {
                order.Pib = Settings.Pib;
            }

            if (string.IsNullOrWhiteSpace(order.BusinessUnitCode))
            {
                order.BusinessUnitCode = Settings.BusinessUnitCode;
            }

            if (string.IsNullOrWhiteSpace(order.SoftwareCode))
            {
                order.SoftwareCode = Settings.SoftwareCode;
            }

            if (string.IsNullOrWhiteSpace(order.OperaterCode))
            {
                order.OperaterCode = Settings.OperaterCode;
            }
            if (order.Broj > 0 && order.InvOrdNum == 0)
            {
                order.InvOrdNum = order.Broj;
            }

            // Numbering uses the year of OrderDate as received, before the date normalisation
            // below changes it.
            if (order.InvOrdNum == 0)
            {
                var num = await _billRepostitory.GetNextInvNo(order.CashInvoice, order.TcrCode, order.BusinessUnitCode, order.OrderDate.Year);
                order.InvOrdNum = num;
            }

            // A caller-supplied IKOF that is already stored with a JIKR skips the whole send. The
            // stored JIKR is returned with Fiskalized set to true, Date is the current time, and
            // every other field comes from the incoming order.
            if (!string.IsNullOrWhiteSpace(order.Ikof))
            {
                var racun = await _billRepostitory.GetBillAsync(order.Ikof);
                if (racun != null)
                {
                    if (Settings.Demo ?? false)
                    {
                        racun?.SetDemo(true);
                    }

                    if (!string.IsNullOrWhiteSpace(racun?.Jikr))
                    {
                        return new FiscalBillOutput()
                        {
                            Fiskalized = true,
                            OffLine = false,
                            Jikr = racun.Jikr,
                            InvNum = order.InvNum,
                            InvOrdNum = order.InvOrdNum,
                            Date = DatumExtensions.FixDate(DateTime.Now),
                            Ikof = order.Ikof,
                            TotalPrice = order.TotalPrice,
                            TaxAmount = order.TaxAmount,
                            BusinUnitCode = order.BusinessUnitCode,
                            TcrCode = order.TcrCode,
                            OperatorCode = order.OperaterCode,
                            ErrorCode = 0,
                            QrCode = order.GetQrCode()
                        };
                    }
                }
            }

            bool noInternet = false;
            order.SoftwareCode = Settings.SoftwareCode;
            // danas is the reference time for every comparison below. All delays are measured
            // against it rather than against DateTime.Now.
            var danas = DatumExtensions.FixDate(DateTime.Now);
            var danastr = danas.ToString("yyyy-MM-ddTHH:mm:sszzz");
            // A bill stamped with today's date and exactly midnight is treated as "date only" and
            // moved to the current local time, so a date picked without a time is not read as
            // hours old and sent as NOINTERNET.
            if (order.OrderDate.Day == danas.Day && order.OrderDate.Month == danas.Month && order.OrderDate.Year == danas.Year && order.OrderDate.Hour == 0 && order.OrderDate.Minute == 0 && order.OrderDate.Second == 0)
            {
                order.OrderDate = danas;
            }

            // UTC times are converted with LokalnoVreme. Every other kind goes through the same
            // DatumExtensions call that produced danas, so both sides of the delay come from the
            // same helper.
            if (order.OrderDate.Kind == DateTimeKind.Utc)
            {
                order.OrderDate = DatumExtensions.LokalnoVreme(order.OrderDate, false);
            }
            else
            {
                order.OrderDate = DatumExtensions.FixDate(order.OrderDate);
            }

            // A positive delay means the order time lies in the past. Only delays over one second
            // are logged; more than two minutes, or more than two days, marks the invoice for
            // subsequent delivery as NOINTERNET.
            var olddelay = danas - order.OrderDate;
            // For example, an order 5 minutes old has a delay of 300 seconds: it is logged and,
            // being over two minutes, marked NOINTERNET. An order 90 seconds old is only logged.
            // One 3 days old is marked NOINTERNET by the first branch.
            if (olddelay.TotalSeconds > 1)
            {
                _logger.LogInformation($"Razlikuje se vreme porudzbe {order.OrderDate} i trenutno vreme {danas} razika u sekundama {olddelay.TotalSeconds} utcNow = {DateTime.UtcNow} Now = {DateTime.Now}");
                if (olddelay.TotalDays > 2)
                {
                    noInternet = true;
                    if (string.IsNullOrWhiteSpace(order.Ikof))
                    {
                        olddelay = danas - order.OrderDate;
                    }
                }
                else if (Math.Abs(olddelay.TotalMinutes) > 2)
                {
                    noInternet = true;
                    olddelay = danas - order.OrderDate;
                    _logger.LogInformation($"Vreme na porudzbi {order.OrderDate} starije od dva minuta *MARKER NOINTERNET*");
                }
                else
                {
                    if (string.IsNullOrWhiteSpace(order.Ikof))
                    {
                        olddelay = danas - order.OrderDate;
                    }
                }
            }
            else
            {
                // A delay of one second or less counts as current. A new bill without an IKOF gets
                // exactly danas, while a bill with an IKOF keeps its own time.
                if (string.IsNullOrWhiteSpace(order.Ikof))
                {
                    order.OrderDate = danas;
                }
            }

            // An order time in the future is pulled back to now, which makes the delay zero.
            if (danas < order.OrderDate)
            {
                _logger.LogInformation($"Vreme na porudzbi {order.OrderDate} je vece od trenutnog vremena vracam ga na sada");
                order.OrderDate = danas;
                olddelay = danas - order.OrderDate;
            }

            // A due date earlier than the issue time becomes today. Otherwise its time of day is
            // dropped, so only the date is sent as the payment deadline.
            if (order.DueDate.HasValue)
            {
                // DueDate is compared with the normalised issue time. For example, a due date one
                // hour before the order time becomes today at midnight.
                if (order.DueDate.Value < order.OrderDate)
                {
                    order.DueDate = System.DateTime.Today;
                }
                else
                {
                    order.DueDate = new DateTime(order.DueDate.Value.Year, order.DueDate.Value.Month, order.DueDate.Value.Day);
                }
            }

            // This preliminary result is what the general catch returns and what blocking faults
            // adjust. Every successful or offline path replaces it with a new object.
            FiscalBillOutput resp = new FiscalBillOutput()
            {
                Jikr = null,
                Fiskalized = false,
                Date = order.OrderDate,
                OrderDate = order.OrderDate,
                InvNum = order.OrderNo,
                OperatorCode = order.OperaterCode,
                TcrCode = order.TcrCode,
                BusinUnitCode = order.BusinessUnitCode,
                TotalPrice = order.TotalPrice,
                TaxAmount = order.TaxAmount,
                Ikof = null
            };
            // A missing seller is loaded from the seller repository by PIB. If it is still
            // missing, the bill is refused before any payload is built.
            if (order.Seller == null)
            {
                order.Seller = await _sellerRepository.Get(order.Pib);
            }
            if (order.Seller == null)
            {
                throw new FiskalizacijaValidtionException("Seller is NULL, You must have Seller in invoice");
            }

            if (order.TotalPrice > 0)
            {
                if (order.Pib == "12345678")
                {
                    order.Seller = await _sellerRepository.Get(order.Pib);
                }
            }

            // Invoice runs outside the try block. Its validation exceptions and the invalid-number
            // error therefore reach the caller directly, and the bill is neither saved offline nor
            // recorded as an error. Invoice also rewrites TotalPrice, TaxAmount, OrderNo and
            // payment types on the order.
            InvoiceType invoice = Invoice(order, bezgotovinski);

            // For issuers outside VAT, the per-rate groups are dropped and the whole total is
            // reported as the tax-free amount. Items keep the rates they were built with.
            if (Settings.IsNotVatPayer ?? false)
            {
                invoice.IsIssuerInVAT = false;
                invoice.SameTaxes = null;
                invoice.TotVATAmtSpecified = false;
                invoice.TaxFreeAmt = invoice.TotPrice;
                invoice.TaxFreeAmtSpecified = true;
            }

            // The IIC is copied into the order and the response before any network call. Every
            // offline or error path below then returns the same code that was printed or signed.
            order.Ikof = invoice.IIC;
            resp.Ikof = invoice.IIC;
            resp.TotalPrice = invoice.TotPrice;
            resp.TaxAmount = invoice.TotVATAmt;
            SubseqDelivTypeSType? delivType = null;
            // An invoice whose IKOF is already stored with a JIKR is answered from the local store
            // and not sent again, so a retry never registers the same IKOF twice.
            if (!string.IsNullOrEmpty(order.Ikof))
            {
                if (await _billRepostitory.IkofExists(order.Ikof))
                {
                    if (!string.IsNullOrEmpty((await _billRepostitory.GetBillAsync(order.Ikof)).Jikr))
                    {
                        // The delivery type passed here is the one already on the order, converted
                        // from its stored int, or null when the order has none.
                        var bill = await GetOfflineResponse(invoice, order, order.DelivType == null ? (SubseqDelivTypeSType?)null : (SubseqDelivTypeSType)order.DelivType.GetValueOrDefault());
                        bill.OffLine = false;
                        _logger.LogInformation("Račun već ima IKOF i Jikr prethodno fiskalizovan postoji u evidenciji računa " + order.Ikof);
                        return bill;
                    }
                }
            }

            // The order of the catch blocks matters. FaultException<FaultDetail> derives from
            // FaultException, which derives from CommunicationException, so the more specific
            // handlers must stay first or their code-based handling would be skipped.
            try
            {
                if (bezgotovinski)
                {
                    invoice.TypeOfInv = InvoiceSType.NONCASH;
                }

                // A delivery type the caller set on the order takes precedence over NOINTERNET.
                // Without one, a delayed bill gets NOINTERNET and a current one gets none.
                if (noInternet)
                {
                    delivType = SubseqDelivTypeSType.NOINTERNET;
                    if (order.DelivType != null)
                    {
                        delivType = (SubseqDelivTypeSType)order.DelivType;
                    }
                }
                else
                {
                    if (order.DelivType != null)
                    {
                        delivType = (SubseqDelivTypeSType)order.DelivType;
                    }
                }

                // Without a network the invoice is saved offline as NOINTERNET. Its IIC is already
                // set, so it can be delivered later with the same code.
                if (!(await ProveriInternet()))
                {
                    delivType = SubseqDelivTypeSType.NOINTERNET;
                    _logger.LogInformation("Nema internata račun offline " + invoice.IIC);
                    return await GetOfflineResponse(invoice, order, SubseqDelivTypeSType.NOINTERNET);
                }

                // A zero-total invoice that is not corrective is saved locally and never sent.
                // OffLine is cleared so the caller does not queue it for later delivery.
                if (invoice.TotPrice == decimal.Zero)
                {
                    if (invoice.InvType != InvoiceTSType.CORRECTIVE)
                    {
                        _logger.LogInformation("Iznos računa je 0 " + invoice.IIC);
                        var bill = await GetOfflineResponse(invoice, order, order.DelivType == null ? (SubseqDelivTypeSType?)null : (SubseqDelivTypeSType)order.DelivType.GetValueOrDefault());
                        bill.OffLine = false;
                        return bill;
                    }
                }

                // GenerateZki fills invoice.IIC using Certificate when it is still empty. Both the
                // order and the preliminary result then take the new code.
                if (string.IsNullOrWhiteSpace(invoice.IIC))
                {
                    Fiscalization.GenerateZki(invoice, Certificate);
                    order.Ikof = invoice.IIC;
                    resp.Ikof = invoice.IIC;
                }

                // A stored copy of this IIC that was saved offline without a JIKR is reset and
                // updated only after a successful send (see UpdateOffLine below).
                BillDto sacuvaniRacun = null;
                if (await _billRepostitory.IkofExists(invoice.IIC))
                {
                    sacuvaniRacun = await _billRepostitory.GetBillAsync(invoice.IIC);
                    if (sacuvaniRacun != null)
                    {
                        // A stored copy that already has a JIKR means this IIC was registered
                        // before. The order is saved again through GetOfflineResponse, and the
                        // result is then turned into a fiscalized one carrying the stored JIKR.
                        if (!string.IsNullOrEmpty(sacuvaniRacun.Jikr))
                        {
                            var bill = await GetOfflineResponse(invoice, order, order.DelivType == null ? (SubseqDelivTypeSType?)null : (SubseqDelivTypeSType)order.DelivType.GetValueOrDefault());
                            bill.OffLine = false;
                            bill.Jikr = sacuvaniRacun.Jikr;
                            bill.ErrorMessage = "The invoice was previously fiscalized";
                            bill.ErrorCode = 0;
                            bill.Fiskalized = true;
                            _logger.LogInformation("Račun prethodno fiskalizovan postoji u evidenciji računa " + order.Ikof);
                            return bill;
                        }
                        else
                        {
                            if (sacuvaniRacun.IsOffLine)
                            {
                                // Only the in-memory copy is reset here. The store receives it
                                // through UpdateOffLine, and only after a successful send.
                                sacuvaniRacun.IsOffLine = false;
                                sacuvaniRacun.Jikr = null;
                            }
                        }
                    }
                }

                // Demo and production differ only in the endpoint chosen by Setup; the same flag
                // is passed on to the send call.
                string site = Settings.Demo ?? false ? "demo" : "prod";
                _logger.LogInformation("Početak slanja računa na fiskalizaciju " + invoice.IIC + " sajt " + site);
                // The certificate, Setup as configurator, the chosen delivery type and the demo
                // flag go together to SendInvoiceAsync. The catch blocks below sort the exceptions
                // it raises.
                var fic = await Fiscalization.SendInvoiceAsync(invoice, _certificate, this.Setup, delivType, Settings.Demo ?? false);
                _logger.LogInformation("Završeno slanja računa na fiskalizaciju " + invoice.IIC + " jikr: " + fic.FIC);

                // After a successful send, the order keeps the JIKR, the server send time as
                // DatumFiskal and the delivery type actually used, before it is saved.
                order.Ikof = invoice.IIC;
                order.Jikr = fic.FIC;
                order.InvNum = invoice.InvNum;
                order.InvOrdNum = invoice.InvOrdNum;
                order.DelivType = delivType == null ? (int?)null : (int)delivType.GetValueOrDefault();
                order.DatumFiskal = fic.Header.SendDateTime;
                order.IsOffLine = false;

                resp = new FiscalBillOutput()
                {
                    Jikr = fic.FIC,
                    Fiskalized = true,
                    InvNum = invoice.InvNum,
                    InvOrdNum = invoice.InvOrdNum,
                    Date = fic.Header.SendDateTime,
                    OrderDate = invoice.IssueDateTime,
                    Ikof = invoice.IIC,
                    TotalPrice = invoice.TotPrice,
                    TaxAmount = invoice.TotVATAmt,
                    BusinUnitCode = invoice.BusinUnitCode,
                    TcrCode = invoice.TCRCode,
                    OperatorCode = invoice.OperatorCode,
                    ErrorCode = 0,
                    QrCode = order.GetQrCode()
                };
                // UpdateOffLine runs before SaveBill. The earlier offline copy is updated first,
                // and then the fiscalized order is stored.
                if (sacuvaniRacun != null)
                {
                    await _billRepostitory.UpdateOffLine(sacuvaniRacun);
                }

                await SaveBill(order);
                return resp;
            }
            catch (FaultException<FaultDetail> x)
            {
                // Fault codes above 899 and code 2 are treated as non-blocking. The invoice is
                // saved offline as SERVICE delivery and the code is returned, not thrown.
                var code = x.Detail.Code;
                if (code > 899 || code == 2)
                {
                    _logger.LogError(x, "Greška kod fiskalizacije NONBLOCKING (faultDetail) ");
                    delivType = SubseqDelivTypeSType.SERVICE;
                    resp = await GetOfflineResponse(invoice, order, SubseqDelivTypeSType.SERVICE);
                    resp.ErrorCode = code;
                    return resp;
                }
                else
                {
                    // Blocking faults store nothing. The typed code travels as a string inside the
                    // thrown FiskalizacijaException.
                    _logger.LogError(x, "Greška kod fiskalizacije (faultDetail) ");
                    resp.Fiskalized = false;
                    resp.Ikof = null;
                    resp.ErrorCode = code;
                    resp.ErrorMessage = x.Message;
                    throw new FiskalizacijaException(x.Message, x, code.ToString());
                }
            }
            catch (FaultException x)
            {
                // Untyped faults carry the code only in the message text, so it is parsed out of
                // it; -1 or -2 means no code could be read.
                var code = KodGreskeParsirajEx(x.Message);
                // For example, a message "<code>950</code><requestUUID>x</requestUUID>" parses to
                // 950, which is above 899. The bill is stored offline as SERVICE and returned with
                // ErrorCode 950.
                if (code > 899 || code == 2)
                {
                    _logger.LogError(x, "Greška kod fiskalizacije NONBLOCKING (FaultEx)");
                    delivType = SubseqDelivTypeSType.SERVICE;
                    resp = await GetOfflineResponse(invoice, order, SubseqDelivTypeSType.SERVICE);
                    resp.ErrorCode = code;
                    return resp;
                }
                else
                {
                    // Code 58 is handled like a service outage: the invoice is stored offline as
                    // SERVICE and returned, not thrown.
                    if (code == 11)
                    {
                        // Code 11 keeps its own number in the result, but is still thrown below
                        // like any other blocking code.
                        resp.ErrorCode = code;
                        resp.ErrorMessage = x.Message;
                    }
                    else if (code == 58)
                    {
                        resp.ErrorCode = code;
                        resp.ErrorMessage = x.Message;
                        _logger.LogError(x, "Depozit nije poslat. Fiskalizacije nije ispravna račun u offline modu");
                        delivType = SubseqDelivTypeSType.SERVICE;
                        resp = await GetOfflineResponse(invoice, order, SubseqDelivTypeSType.SERVICE);
                        return resp;
                    }
                    else
                    {
                        // Every other blocking code, including -1 and -2 from a failed parse, is
                        // reported as -12 in the result before the throw.
                        resp.ErrorCode = -12;
                        resp.ErrorMessage = x.Message;
                    }

                    _logger.LogError(x, "Greška kod fiskalizacije (FaultEx)");
                    resp.Fiskalized = false;
                    resp.Ikof = null;
                    // Unlike the typed fault, this exception carries no code string.
                    throw new FiskalizacijaException(x.Message, x, null);
                }
            }
            catch (CommunicationException x)
            {
                _logger.LogError(x, "Greška kod fiskalizacije Communication");
                // On transport failures the caller's own delivery type is kept; otherwise the
                // value SERVICE is used. The result is saved offline.
                delivType = (SubseqDelivTypeSType?)order.DelivType ?? SubseqDelivTypeSType.SERVICE;
                // GetOfflineResponse sets ErrorCode to the negated delivery type. The next line
                // replaces it with -13, so callers see the class of transport error rather than
                // the delivery type.
                resp = await GetOfflineResponse(invoice, order, delivType);
                resp.ErrorCode = -13;
                return resp;
            }
            catch (TimeoutException x)
            {
                _logger.LogError(x, "Greška kod fiskalizacije TimeoutException");
                delivType = (SubseqDelivTypeSType?)order.DelivType ?? SubseqDelivTypeSType.SERVICE;
                resp = await GetOfflineResponse(invoice, order, delivType);
                // Timeouts and HTTP request failures both report -14, so the code alone cannot
                // tell them apart.
                resp.ErrorCode = -14;
                return resp;
            }
            catch (HttpRequestException x)
            {
                _logger.LogError(x, "Greška kod fiskalizacije HttpRequestException");
                delivType = (SubseqDelivTypeSType?)order.DelivType ?? SubseqDelivTypeSType.SERVICE;
                resp = await GetOfflineResponse(invoice, order, delivType);
                resp.ErrorCode = -14;
                return resp;
            }
            catch (Exception x)
            {
                // Unexpected errors do not save the bill through SaveBill. The order is written
                // with CreateError instead, and resp.Ikof stays null even though order.Ikof is
                // restored below.
                int errCode = -15;
                _logger.LogError(x, "Greška kod fiskalizacije");
                resp.Fiskalized = false;
                resp.Ikof = null;
                resp.ErrorCode = errCode;
                resp.ErrorMessage = x.Message;
            }
            // Reached only from the general catch. IIC, number and QR code are restored on the
            // order so the error record can still be traced.
            resp.TotalPrice = invoice.TotPrice;
            resp.TaxAmount = invoice.TotVATAmt;
            order.Ikof = invoice.IIC;
            order.InvNum = invoice.InvNum;
            order.OrderNo = invoice.InvNum;
            resp.QrCode = order.GetQrCode();
            // CreateError receives the order after Invoice has changed it, so the error record
            // carries the adjusted totals and the rebuilt number.
            await _billRepostitory.CreateError(order);
            return resp;
        }

        /// <summary>
        /// Signs the invoice if needed, marks the bill IsOffLine, saves it and returns an
        /// unfiscalized result. The error code is the negated delivery type, or -25 when no type is
        /// given.
        /// </summary>
        private async Task<FiscalBillOutput> GetOfflineResponse(InvoiceType invoice, BillDto bill, SubseqDelivTypeSType? delivType)
        {
            // An offline bill still needs an IIC, so the same code can be printed now and
            // delivered later. It is generated only when the payload lacks one.
            if (string.IsNullOrWhiteSpace(invoice.IIC))
            {
                Fiscalization.GenerateZki(invoice, Certificate);
            }

            _logger.LogInformation("Nije moguca fiskalizacija racun u offline rezimu potpisan " + invoice.IIC);

            bill.Ikof = invoice.IIC;
            bill.InvNum = invoice.InvNum;
            bill.InvOrdNum = invoice.InvOrdNum;
            // A null delivery type leaves the bill's existing DelivType untouched, and the error
            // code in the result is then -25.
            if (delivType != null)
            {
                bill.DelivType = (int?)delivType;
            }
            bill.IsOffLine = true;
            // DatumFiskal records when the bill was stored offline. No service time exists here,
            // because no answer was received.
            bill.DatumFiskal = DatumExtensions.FixDate(DateTime.Now);
            // The bill is saved before the result is built. A repository failure here propagates
            // to whichever caller invoked GetOfflineResponse.
            await SaveBill(bill);

            // With SERVICE, for example, the error code is minus the numeric value of
            // SubseqDelivTypeSType.SERVICE. QrCode is copied from the bill rather than recomputed
            // with GetQrCode.
            FiscalBillOutput resp = new FiscalBillOutput()
            {
                Fiskalized = false,
                OffLine = true,
                InvNum = invoice.InvNum,
                InvOrdNum = invoice.InvOrdNum,
                Date = DatumExtensions.FixDate(DateTime.Now),
                OrderDate = invoice.IssueDateTime,
                Ikof = invoice.IIC,
                TotalPrice = invoice.TotPrice,
                TaxAmount = invoice.TotVATAmt,
                BusinUnitCode = invoice.BusinUnitCode,
                TcrCode = invoice.TCRCode,
                OperatorCode = invoice.OperatorCode,
                ErrorCode = delivType == null ? -25 : -(int)delivType,
                QrCode = bill.QrCode
            };
            // BillPayments may be null here; a bill without payments adds none to the result.
            if (bill.BillPayments != null)
            {
                foreach (var payment in bill.BillPayments)
                {
                    resp.BillPayments.Add(payment);
                }
            }

            return resp;
        }

        /// <summary>
        /// Sends one ICMP echo and returns true only for IPStatus.Success. A timeout, an
        /// unreachable host and an exception from Ping all give false. The timeout is in
        /// milliseconds.
        /// </summary>
        public async Task<bool> PingNetwork(string hostNameOrAddress, int timeout = 300)
        {
            bool uspjesno = false;
            // The Ping object is disposed when the using block ends, whatever the outcome.
            using (Ping pingSender = new Ping())
            {
                // A fixed ASCII payload is sent with each echo.
                string data = "aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa";
                byte[] buffer = Encoding.ASCII.GetBytes(data);
                try
                {
                    PingReply reply = await pingSender.SendPingAsync(hostNameOrAddress, timeout, buffer);
                    uspjesno = (reply.Status == IPStatus.Success);
                    if (!uspjesno)
                    {
                        _logger.LogWarning($"Ping to {hostNameOrAddress} failed with status {reply.Status}");
                    }
                }
                catch (Exception x)
                {
                    _logger.LogError(x, "Ping failed");
                    uspjesno = false;
                }
            }
            return uspjesno;
        }

        /// <summary>
        /// Treats any success status from GET /generate_204 as connectivity. A 2-second timeout or
        /// any other exception yields false, and a new HttpClient is created on each call.
        /// </summary>
        private async Task<bool> PingGoogle()
        {
            try
            {
                HttpClient client = new HttpClient { BaseAddress = new Uri("http://google.com"), Timeout = TimeSpan.FromSeconds(2) };
                var result = await client.GetAsync("/generate_204");
                if (result.IsSuccessStatusCode)
                {
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The internet counts as available when pinging is disabled or no ping server is set.
        /// Otherwise two pings are tried, with 300 ms and then 1000 ms timeouts.
        /// </summary>
        private async Task<bool> ProveriInternet()
        {
            try
            {
                // The interface check comes first, so a machine with no active network reports
                // offline even when pinging is disabled.
                if (!NetworkInterface.GetIsNetworkAvailable())
                {
                    _logger.LogInformation("Mreža nije dostupna");
                    return false;
                }
                if (_fiscalOptions.PingDisabled)
                {
                    _logger.LogInformation("Ping je onemogućen u podešavanjima, pretpostavlja se da internet radi");
                    return true;
                }

                if (_fiscalOptions == null || string.IsNullOrWhiteSpace(_fiscalOptions.PingServer))
                {
                    _logger.LogInformation("Ping server nije podešen u podešavanjima, pretpostavlja se da internet radi");
                    return true;
                }

                var pingServer = _fiscalOptions.PingServer;
                // A quick 300 ms ping is tried first and a 1000 ms one second. An unreachable
                // server therefore costs about 1.3 seconds of waiting before the bill goes
                // offline.
                if (await PingNetwork(pingServer, 300))
                {
                    return true;
                }

                if (await PingNetwork(pingServer, 1000))
                {
                    return true;
                }

                _logger.LogInformation("Internet nije dostupan");
                return false;
            }
            catch (Exception x)
            {
                // Any exception counts as no internet, which sends the bill down the offline path.
                _logger.LogError(x, "Internet nije dostupan greška");
                return false;
            }
        }
        /// <summary>
        /// Every bill FiskalizujRacun stores, fiscalized or offline, goes through this Create call.
        /// </summary>
        public async Task SaveBill(BillDto bill)
        {
            await _billRepostitory.Create(bill);
        }

        /// <summary>
        /// Registers a new cash register with the service and stores the returned TCR code as a new
        /// settings record, valid from the server's send time. Settings is replaced first so that
        /// LoadCertificateData and Enu's fallbacks use the input's PIB and codes. It stays replaced
        /// even if registration fails.
        /// </summary>
        public async Task<FiscalSettings> RegisterTcr(RegisterTcrInput input)
        {
            Settings = new FiscalSettings(input.BusinessUnitCode, "", null, input.Pib)
            {
                SoftwareCode = input.SoftwareCode,
                SoftwareMaintCode = input.SoftwareMaintCode,
                DepositDefault = input.DepositDefault,
                Kasa = input.InternalCode,
                Description = input.Description,
                Demo = input.Demo,
            };

            // StampCertificate chooses which certificate kind is tried first, and the other kind
            // is the fallback.
            await LoadCertificateData(input.StampCertificate);
            // Enu falls back to Settings only for null codes. Settings was built from this same
            // input, so a null code stays null.
            var enu = Enu(input.Pib, input.BusinessUnitCode, input.SoftwareCode, input.SoftwareMaintCode, input.InternalCode);
            try
            {
                var resp = await Fiscalization.RegisterEnuAsync(enu, Certificate, this.Setup, input.Demo ?? false);
                if (resp != null)
                {
                    // The TCR code assigned by the service goes into Settings first and is then
                    // copied into the record saved below.
                    Settings.TcrCode = resp.TCRCode;
                    var fiskalSetting = new FiscalSettings
                    {
                        TcrCode = Settings.TcrCode,
                        BusinessUnitCode = Settings.BusinessUnitCode,
                        DepositDefault = Settings.DepositDefault,
                        Description = Settings.Description,
                        Kasa = Settings.Kasa,
                        Objekat = Settings.Objekat,
                        OperaterCode = Settings.OperaterCode,
                        Pib = Settings.Pib,
                        SoftwareCode = Settings.SoftwareCode,
                        SoftwareMaintCode = Settings.SoftwareMaintCode,
                        SoftwarePrCode = Settings.SoftwarePrCode,
                        Demo = input.Demo,
                        IsNotVatPayer = input.IsNotVatPayer,
                        ValidFrom = resp.Header.SendDateTime
                    };
                    // IsNotVatPayer from the input is stored with the new register.
                    // FiskalizujRacun reads it later to drop the VAT groups.
                    return await _fiscalSettingsRepository.Add(fiskalSetting);
                }
                throw new FiskalizacijaException("Nema odgovora servera za ragistraciju Uredjaja", null);
            }
            catch (FaultException<FaultDetail> x)
            {
                // Service faults are rethrown as FiskalizacijaException, with a code string only
                // for typed faults. Any other exception is logged and rethrown.
                var code = x.Detail.Code;
                _logger.LogError(x, "Greška kod registracije Enu: ");
                throw new FiskalizacijaException(x.Message, x, code.ToString());
            }
            catch (FaultException x)
            {
                _logger.LogError(x, "Greška kod registracije Enu: ");
                throw new FiskalizacijaException(x.Message, x, null);
            }
            catch (Exception x)
            {
                _logger.LogError(x, "Greška kod registracije Enu: ");
                throw x;
            }
        }

        /// <summary>
        /// Ends a register's validity. The stored record is found by business unit and internal
        /// code, and the register is resent with ValidTo set to now. A new settings record with the
        /// old ValidFrom and the new ValidTo is then added.
        /// </summary>
        public async Task<FiscalSettings> DeactivateTcr(RegisterTcrInput input)
        {
            // A null or empty list for the PIB is refused with ArgumentOutOfRangeException before
            // any service call.
            var fiscalSettingList = await _fiscalSettingsRepository.GetByPib(input.Pib);
            if (fiscalSettingList == null)
            {
                throw new ArgumentOutOfRangeException(nameof(input.Pib));
            }

            if (fiscalSettingList.Count == 0)
            {
                throw new ArgumentOutOfRangeException(nameof(input.Pib));
            }

            // Matching uses Kasa, the stored internal code, not TcrCode. The first match supplies
            // ValidFrom.
            var settingsOld = fiscalSettingList.FirstOrDefault(x => x.BusinessUnitCode == input.BusinessUnitCode && x.Kasa == input.InternalCode);
            if (settingsOld == null)
            {
                throw new ArgumentOutOfRangeException(nameof(FiscalSettings.Kasa));
            }

            // Deactivation resends the register with ValidTo set to now and no ValidFrom. The
            // stored record keeps the old ValidFrom.
            Settings = new FiscalSettings(input.BusinessUnitCode, "", null, input.Pib)
            {
                SoftwareCode = input.SoftwareCode,
                SoftwareMaintCode = input.SoftwareMaintCode,
                DepositDefault = input.DepositDefault,
                Kasa = input.InternalCode,
                Description = input.Description,
                Demo = input.Demo,
            };

            await LoadCertificateData(input.StampCertificate);
            var tcr = Enu(input.Pib, input.BusinessUnitCode, input.SoftwareCode, input.SoftwareMaintCode, input.InternalCode);
            tcr.ValidTo = DatumExtensions.FixDate(DateTime.Now);
            tcr.ValidToSpecified = true;
            // With ValidFromSpecified false, Enu's ValidFrom is left out of the serialized
            // request, so ValidTo is the only date sent.
            tcr.ValidFromSpecified = false;
            try
            {
                var resp = await Fiscalization.RegisterEnuAsync(tcr, Certificate, this.Setup, input.Demo ?? false);
                if (resp != null)
                {
                    Settings.TcrCode = resp.TCRCode;
                    var fiskalSetting = new FiscalSettings
                    {
                        TcrCode = Settings.TcrCode,
                        BusinessUnitCode = Settings.BusinessUnitCode,
                        DepositDefault = Settings.DepositDefault,
                        Description = Settings.Description,
                        Kasa = Settings.Kasa,
                        Objekat = Settings.Objekat,
                        OperaterCode = Settings.OperaterCode,
                        Pib = Settings.Pib,
                        SoftwareCode = Settings.SoftwareCode,
                        SoftwareMaintCode = Settings.SoftwareMaintCode,
                        SoftwarePrCode = Settings.SoftwarePrCode,
                        Demo = input.Demo,
                        ValidFrom = settingsOld.ValidFrom,
                        ValidTo = tcr.ValidTo
                    };
                    return await _fiscalSettingsRepository.Add(fiskalSetting);
                }
                throw new FiskalizacijaException("Nema odgovora servera za ragistraciju Uredjaja", null);
            }
            catch (FaultException<FaultDetail> x)
            {
                var code = x.Detail.Code;
                _logger.LogError(x, "Greška kod registracije Enu: ");
                throw new FiskalizacijaException(x.Message, x, code.ToString());
            }
            catch (FaultException x)
            {
                _logger.LogError(x, "Greška kod registracije Enu: ");
                throw new FiskalizacijaException(x.Message, x, null);
            }
            catch (Exception x)
            {
                _logger.LogError(x, "Greška kod registracije Enu: ");
                throw x;
            }
        }

        /// <summary>
        /// _sertifikat is looked up only once per instance: first the requested kind (stamp or
        /// not), then the other one. The X509 certificate is then opened from a file, then from
        /// Base64, then from the user store by thumbprint. A missing, unreadable or expired
        /// certificate throws; expiry uses code 36.
        /// </summary>
        public async Task LoadCertificateData(bool pecat)
        {
            if (_sertifikat == null)
            {
                _sertifikat = await _certificateRepository.GetSertifikat(Settings.Pib, pecat);
            }

            if (_sertifikat == null)
            {
                _sertifikat = await _certificateRepository.GetSertifikat(Settings.Pib, !pecat);
            }

            if (_sertifikat == null)
            {
                throw new Exception($"Sertifikat za Pib {Settings.Pib} ne postoji \n\rCertificate for Pib {Settings.Pib} does not exists");
            }

            // Only the record lookup is cached; the X509 object is opened again on every call. A
            // file path is used only when the file exists. Otherwise the Base64 data is tried, and
            // the thumbprint only when neither is present.
            if (!string.IsNullOrWhiteSpace(_sertifikat.FileName) && File.Exists(_sertifikat.FileName))
            {
                _certificate = new X509Certificate2(_sertifikat.FileName, _sertifikat.Password);
            }
            else
            {
                if (!string.IsNullOrWhiteSpace(_sertifikat.Base64))
                {
                    var privateCert = Convert.FromBase64String(_sertifikat.Base64);
                    // The Base64 form is loaded with the Exportable flag, while the file form uses
                    // the default key flags.
                    _certificate = new X509Certificate2(privateCert, _sertifikat.Password, X509KeyStorageFlags.Exportable);
                }
                else
                {
                    if (!string.IsNullOrWhiteSpace(_sertifikat.Thumbprint))
                    {
                        var cert = FindCert(_sertifikat.Thumbprint);
                        _certificate = cert;
                    }
                }
            }

            if (_certificate == null)
            {
                throw new Exception($"Certificat za Pib {Settings.Pib} nije moguće otvoriti");
            }

            // For example, a NotAfter of 08:00 today gives about 0.33 days and passes for the
            // whole day. A NotAfter of 23:59 yesterday is slightly negative and throws code 36.
            var notAfter = _certificate.NotAfter;
            var daysLeft = (notAfter - DateTime.Today).TotalDays;
            if (daysLeft < 0)
            {
                throw new FiskalizacijaException($"Sertifikat za Pib {Settings.Pib} je istekao {notAfter:dd.MM.yyyy}", "36");
            }
        }

        /// <summary>
        /// Looks in the current user's personal store for an exact thumbprint. validOnly is false,
        /// so expired or untrusted certificates are returned too, and LoadCertificateData judges
        /// expiry later. No match returns null, which LoadCertificateData turns into an exception.
        /// </summary>
        private X509Certificate2 FindCert(string thumbPrint)
        {
            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            String input = thumbPrint;
            store.Open(OpenFlags.ReadOnly);
            X509Certificate2Collection collection = store.Certificates.Find(X509FindType.FindByThumbprint, input, false);
            store.Close();
            if (collection.Count == 0)
            {
                Console.WriteLine("Error: No certificate found containing thumbprint ");
                return null;
            }
            else
            {
                return collection[0];
            }
        }

        /// <summary>
        /// Reads the numeric fault code either from a "&lt;code&gt;N&lt;/code&gt;" element or from
        /// the first up to three characters after " CODE=". Returns -2 when the element is not
        /// numeric, and -1 when nothing is found.
        /// </summary>
        private static int KodGreskeParsirajEx(string poruka)
        {
            int errorCode = -1;
            if (poruka?.Length > 0)
            {
                // For example, "<code>950</code><requestUUID>x</requestUUID>" becomes "950;x;" and
                // yields 950. If any text comes before the code element, the first part is not
                // numeric and -2 is returned.
                if (poruka.Contains("<code"))
                {
                    poruka = poruka.Replace("<code>", "");
                    poruka = poruka.Replace("</code>", ";");
                    poruka = poruka.Replace("<requestUUID>", "");
                    poruka = poruka.Replace("</requestUUID>", ";");
                    poruka = poruka.Replace("<responseUUID>", "");
                    poruka = poruka.Replace("</responseUUID>", ";");

                    var splitPoruka = poruka.Split(';');
                    var kod = splitPoruka[0];
                    if (splitPoruka.Length > 1)
                    {
                        _ = splitPoruka[1];
                    }
                    if (splitPoruka.Length > 2)
                    {
                        _ = splitPoruka[2];
                    }
                    if (int.TryParse(kod, out errorCode))
                    {
                        return errorCode;
                    }
                    return -2;
                }
                else
                {
                    // The marker search ignores case through ToUpper. The index found in the
                    // upper-cased copy is then applied to the original string.
                    if (poruka.ToUpper().Contains(" CODE="))
                    {
                        var indexOfCode = poruka.ToUpper().IndexOf(" CODE=");
                        // Takes at most three characters after " CODE=" and keeps only the digits.
                        // For example, " code=58;" yields 58.
                        var sKodStr = poruka.Substring(indexOfCode + 6, Math.Min(3, poruka.Length - indexOfCode - 6)).TrimEnd();
                        string sKod = "";
                        // Non-digit characters among the three are dropped, so "5;x" gives 5 and
                        // "a12" gives 12.
                        for (int k = 0; k < sKodStr.Length; k++)
                        {
                            Regex regex = new Regex("[0-9]{1}");
                            if (regex.IsMatch(sKodStr.Substring(k, 1)))
                            {
                                sKod += sKodStr.Substring(k, 1);
                            }
                        }

                        if (sKod.Length > 0)
                        {
                            if (int.TryParse(sKod, out errorCode))
                            {
                                return errorCode;
                            }
                        }
                        // A marker followed by no digit gives -1, the same as a message with no
                        // marker at all.
                        return -1;
                    }
                }
            }
            return errorCode;
        }

        /// <summary>
        /// The "+ 0.00M" forces at least two decimal places in the decimal scale so the amount
        /// serialises as, for example, 100.00.
        /// </summary>
        public CashDepositType DepositPlus(decimal amount, DateTime changeDateTime, string pib, string tcrCode)
        {
            amount += 0.00M;
            // The change time passes through DatumExtensions before it is sent, and
            // FiskalizujDepozit copies this value back to the stored deposit.
            return new CashDepositType
            {
                CashAmt = amount,
                ChangeDateTime = DatumExtensions.FixDate(changeDateTime),
                IssuerTIN = pib,
                TCRCode = tcrCode,
                Operation = CashDepositOperationSType.INITIAL
            };
        }

        /// <summary>
        /// The service receives withdrawals as a positive amount with the WITHDRAW operation,
        /// whatever the input sign.
        /// </summary>
        public CashDepositType DepositMinus(decimal amount, DateTime changeDateTime, string pib, string tcrCode)
        {
            // For example, -50 and 50 both become a CashAmt of 50.00 with WITHDRAW.
            amount += 0.00M;
            return new CashDepositType
            {
                CashAmt = amount > decimal.Zero ? amount : -amount,
                ChangeDateTime = DatumExtensions.FixDate(changeDateTime),
                IssuerTIN = pib,
                TCRCode = tcrCode,
                Operation = CashDepositOperationSType.WITHDRAW
            };
        }

        /// <summary>
        /// Builds the register request valid from today's local date. Missing codes fall back to
        /// the current settings, and the internal ID falls back to "kasa201".
        /// </summary>
        public TCRType Enu(string pib, string businessUnitCode, string softwareCode, string softwareMaintainerCode, string tcrInternalCode)
        {
            var vreme = DatumExtensions.FixDate(DateTime.Now);
            // ValidFrom is the date part of the local time, so a register is valid from midnight
            // of the day it is registered.
            var danas = new DateTime(vreme.Year, vreme.Month, vreme.Day);
            _logger.LogInformation($"Lokalno vreme: {vreme} danas: {danas} now: {DateTime.Now}");
            // REGULAR is the only register type this builder produces.
            return new TCRType
            {
                BusinUnitCode = businessUnitCode,
                IssuerTIN = pib,
                MaintainerCode = softwareMaintainerCode ?? Settings.SoftwareMaintCode,
                SoftCode = softwareCode ?? Settings.SoftwareCode,
                Type = TCRSType.REGULAR,
                TypeSpecified = true,
                TCRIntID = tcrInternalCode ?? "kasa201",
                ValidFrom = danas,
                ValidFromSpecified = true,
                Value = "",
            };
        }

        /// <summary>
        /// Builds the signed-invoice payload from a bill. It groups identical lines, computes
        /// per-item and per-rate VAT, reconciles the totals with the bill, sets payment methods,
        /// and derives the invoice type. The bill's TotalPrice, TaxAmount, OrderNo and payments are
        /// changed in place.
        /// </summary>
        public InvoiceType Invoice(BillDto blok, bool bezgotovinski)
        {
            // Validate runs first and edits the bill in place. The grouping below therefore sees
            // cleaned names, filled TaxIds and a filled TotalPrice.
            Validate(blok);

            string orderNo = null;
            // The pattern is not anchored, so any matching substring inside a longer number
            // passes. It needs a number not starting with 0, a slash and four digits, optionally
            // followed by a slash and a code of two lowercase letters, three digits, two lowercase
            // letters and three digits.
            var re = new Regex(@"[1-9]{1}[0-9]{0,14}\/[0-9]{4}(\/[a-z]{2}[0-9]{3}[a-z]{2}[0-9]{3})?");
            // An order number that is short or does not match the required pattern is rebuilt as
            // unit/number/year/TCR. If even that does not match, the invoice is rejected.
            if (string.IsNullOrWhiteSpace(blok.OrderNo) || blok.OrderNo.Length < 10)
            {
                // A short number is rebuilt and written back to the bill itself. A long number
                // that does not match is rebuilt only into the local orderNo and stays on the bill
                // as given.
                blok.OrderNo = $"{blok.BusinessUnitCode}/{blok.InvOrdNum}/{blok.OrderDate.Year}/{blok.TcrCode}";
            }
            if (!re.IsMatch(blok.OrderNo))
            {
                orderNo = $"{blok.BusinessUnitCode}/{blok.InvOrdNum}/{blok.OrderDate.Year}/{blok.TcrCode}";
            }
            else
            {
                orderNo = blok.OrderNo;
            }
            // If even the rebuilt form fails, the bill is rejected with a plain Exception.
            // FiskalizujRacun does not catch it, because Invoice runs before its try block.
            if (!re.IsMatch(orderNo))
            {
                throw new Exception($"Neispravan broj računa");
            }

            // Lines that are equal in name, code, rate, tax letter, unit, price and discount are
            // merged and their quantities added. For example, two lines of 2 × 1.50 become one
            // line of 4 × 1.50.
            var underGrupisanoProizvodima = (from s in blok.BillLines
                                             group s by new
                                             {
                                                 s.ProductName,
                                                 s.ProductCode,
                                                 s.TaxRate,
                                                 s.TaxId,
                                                 s.UnitName,
                                                 s.Price,
                                                 s.Discount
                                             } into g
                                             select new BillLineDto
                                             {
                                                 ProductName = g.Key.ProductName,
                                                 ProductCode = g.Key.ProductCode,
                                                 TaxRate = g.Key.TaxRate,
                                                 TaxId = g.Key.TaxId,
                                                 UnitName = g.Key.UnitName,
                                                 Price = g.Key.Price,
                                                 Discount = g.Key.Discount,
                                                 Quantity = g.Sum(s => s.Quantity)
                                             }).ToList();
            var ugProdukata = underGrupisanoProizvodima.Count();

            // Only one source fills the lists below. Items or approvals stay empty accordingly,
            // and that decides the tax-group and invoice-type branches later on.
            var invoiceItems = new List<InvoiceItemType>();
            var approvals = new List<ApprovalType>();
            decimal vatRate = 0;
            decimal profa = 0;
            bool isSumSumary = false;
            List<PoreziRek> porezi;
            // Input sources are exclusive, in this order: summary references become one item each
            // at 0% VAT, then approvals, then bill lines.
            if (blok.SumInvoiceRefs != null && blok.SumInvoiceRefs.Any())
            {
                isSumSumary = true;
                invoiceItems.Clear();
                foreach (var line in blok.SumInvoiceRefs)
                {
                    // Referenced totals are rounded to two places. For example, -12.345 rounds to
                    // -12.34 and is then sent as price 12.34 with quantity -1.
                    decimal price = decimal.Round(line.TotalPrice + 0.00M, 2);
                    double quantity = 1;
                    // A negative referenced total is sent as a positive price with quantity -1, so
                    // prices stay positive and only the quantity carries the sign.
                    if (price < decimal.Zero)
                    {
                        quantity = -quantity;
                        price = -price;
                    }
                    var productItem = new InvoiceItemType
                    {
                        N = line.Ikof,
                        Q = quantity,
                        VR = 0,
                        PB = price,
                        PA = price,
                        UPB = price,
                        UPA = price,
                        U = ".",
                        C = "ikof",
                        VRSpecified = true
                    };
                    invoiceItems.Add(productItem);
                }
            }
            else if (blok.BillApprovals.Any())
            {
                // BillApprovals must not be null here, because Any is called on it whenever there
                // are no summary references.
                foreach (var approval in blok.BillApprovals)
                {
                    // Adding 0.00M gives each amount at least two decimal places of scale, as in
                    // the deposit builders.
                    var vatRateD = approval.VATRate + 0.00M;
                    var app = new ApprovalType()
                    {
                        DiscountAmt = approval.DiscountAmt + 0.00M,
                        DiscountAmtSpecified = true,
                        TotalAmt = approval.TotalAmt + 0.00M,
                        VATAmt = approval.VATAmt + 0.00M,
                        VATRate = vatRateD,
                        VATAmtSpecified = true,
                        VATRateSpecified = true
                    };
                    approvals.Add(app);
                }
            }
            else
            {
                foreach (var line in underGrupisanoProizvodima)
                {
                    // This is the gross line amount after discount, rounded to four places. For
                    // example, 10 × 3 with a 10% discount gives 27.0000. The net-price branch
                    // below recomputes it.
                    var supiznos = decimal.Round(line.Price * line.Quantity * (1 - line.Discount / 100), 4) + 0.0000M;

                    // A null name becomes "Artikal", and any name is cut to its first 50
                    // characters.
                    string naziv = line.ProductName ?? "Artikal";
                    if (naziv.Length > 50)
                    {
                        naziv = naziv.Substring(0, 50);
                    }
                    if (line.TaxId == "N")
                    {
                        vatRate = 0.00M;
                    }
                    else
                    {
                        vatRate = line.TaxRate + 0.00M;
                    }

                    // This assignment overrides the "N" branch above, so VR always equals the
                    // line's TaxRate.
                    vatRate = line.TaxRate + 0.00M;
                    // Validate refuses zero-quantity lines, but grouping can still produce one,
                    // for example from +2 and -2 of otherwise equal lines. Such groups are left
                    // out of the items entirely.
                    if (line.Quantity != decimal.Zero)
                    {
                        var up = 0.0000M;
                        decimal ib = 0.0000M;
                        var iv = 0.0000M;
                        decimal vrednost = 0;
                        // With VAT-inclusive prices the gross amount is fixed and VAT is
                        // extracted. For example, 12.10 at 21% gives VAT 12.10 × (1 − 1/1.21) =
                        // 2.10 and a base of 10.00.
                        if (blok.PriceWithVAT)
                        {
                            // up is the undiscounted unit price without VAT: the discounted gross
                            // price is divided by both the VAT factor and the discount factor. For
                            // example, 12.10 with a 10% discount at 21% gives 10.89 / (1.21 × 0.9)
                            // = 10.0000.
                            up = decimal.Round((decimal.Round(line.Price * (1 - line.Discount / 100), 4) + 0.0000M) / ((1 + line.TaxRate / 100) * (1 - line.Discount / 100)), 4) + 0.0000M;

                            iv = decimal.Round(supiznos * (1 - 1 / (1 + line.TaxRate / 100)), 4) + 0.0000M;

                            // The base is the gross amount minus the extracted VAT, so base plus
                            // VAT equals the gross exactly.
                            ib = supiznos - iv + 0.0000M;
                        }
                        else
                        {
                            // With net prices, VAT is added on top. For example, price 10,
                            // quantity 3, 10% discount and 21% give up 10.0000, a net unit price
                            // of 9, base 27.0000, VAT 5.6700 and gross 32.6700, so UPA becomes
                            // 10.89.
                            up = decimal.Round(line.Price, 4, MidpointRounding.AwayFromZero) + 0.0000M;

                            var newPrice = up * (1 - line.Discount / 100);
                            // vrednost is the line's discount value, 3.0000 in that example, and
                            // is added into profa.
                            vrednost = decimal.Round(up * line.Quantity, 4) - decimal.Round(newPrice * line.Quantity, 4);
                            profa += vrednost;
                            ib = decimal.Round(newPrice * line.Quantity, 4) + 0.0000M;
                            // VAT and gross are rounded away from zero, so a VAT of 0.00005
                            // becomes 0.0001 rather than 0.0000.
                            iv = decimal.Round(ib * line.TaxRate / 100, 4, MidpointRounding.AwayFromZero) + 0.0000M;
                            supiznos = decimal.Round(ib + iv, 4, MidpointRounding.AwayFromZero);
                        }

                        // Q is a double rounded to three places. UPA divides the gross by the
                        // quantity, so a negative quantity still gives a positive UPA. R is marked
                        // as specified only for discounted lines.
                        var invoiceItem = new InvoiceItemType
                        {
                            N = naziv,
                            C = line.ProductCode ?? "0001",
                            U = line.UnitName ?? "kom",
                            Q = Math.Round((double)line.Quantity, 3, MidpointRounding.AwayFromZero),
                            UPB = up,
                            UPA = Math.Round(supiznos / line.Quantity, 4) + 0.0000M,
                            R = line.Discount + 0.00M,
                            RR = !blok.PriceWithVAT,
                            PB = ib,
                            VR = vatRate,
                            VA = iv,
                            IN = false,
                            PA = supiznos,
                            VRSpecified = true,
                            VASpecified = true,
                            RSpecified = line.Discount != decimal.Zero ? true : false,
                            RRSpecified = true
                        };

                        // The zero rate set here changes only the grouped copy of the line. The
                        // bill's own lines keep their rate.
                        if (!string.IsNullOrWhiteSpace(blok.Buyer?.TIC) && invoiceItem.VR != decimal.Zero)
                        {
                            invoiceItem.VR = decimal.Zero;
                            line.TaxRate = decimal.Zero;
                        }

                        // Zero-rate items whose TaxId starts with a known exemption prefix are
                        // sent as exempt: the EX code replaces the VAT rate and amount fields.
                        // TaxId must not be null here.
                        if (invoiceItem.VR == decimal.Zero)
                        {
                            // The order of the checks matters. 0C44 and CL44 are tested before the
                            // shorter 0C4 and CL4 prefixes, and the 0C3 test excludes 0C30 so that
                            // code reaches its own branch at the end. A zero-rate line whose TaxId
                            // matches none of them, such as the default C, stays a plain 0% item.
                            if (line.TaxId.StartsWith("0C44") || line.TaxId.StartsWith("CL44"))
                            {
                                invoiceItem.EX = ExemptFromVATSType.VAT_CL44;
                                invoiceItem.EXSpecified = true;
                                invoiceItem.VRSpecified = false;
                                invoiceItem.VASpecified = false;
                            }
                            else if ((line.TaxId.StartsWith("0C3") && !line.TaxId.StartsWith("0C30")) || (line.TaxId.StartsWith("CL3") && !line.TaxId.StartsWith("CL30")))
                            {
                                invoiceItem.EX = ExemptFromVATSType.VAT_CL3;
                                invoiceItem.EXSpecified = true;
                                invoiceItem.VRSpecified = false;
                                invoiceItem.VASpecified = false;
                            }
                            else if (line.TaxId.StartsWith("0C4") || line.TaxId.StartsWith("CL4"))
                            {
                                invoiceItem.EX = ExemptFromVATSType.VAT_CL4;
                                invoiceItem.EXSpecified = true;
                                invoiceItem.VRSpecified = false;
                                invoiceItem.VASpecified = false;
                            }
                            else if (line.TaxId.StartsWith("0C14") || line.TaxId.StartsWith("CL14"))
                            {
                                invoiceItem.EX = ExemptFromVATSType.VAT_CL14;
                                invoiceItem.EXSpecified = true;
                                invoiceItem.VRSpecified = false;
                                invoiceItem.VASpecified = false;
                            }
                            else if (line.TaxId.StartsWith("0C15") || line.TaxId.StartsWith("CL15"))
                            {
                                invoiceItem.EX = ExemptFromVATSType.VAT_CL15;
                                invoiceItem.EXSpecified = true;
                                invoiceItem.VRSpecified = false;
                                invoiceItem.VASpecified = false;
                            }
                            else if (line.TaxId.StartsWith("0C17") || line.TaxId.StartsWith("CL17"))
                            {
                                invoiceItem.EX = ExemptFromVATSType.VAT_CL17;
                                invoiceItem.EXSpecified = true;
                                invoiceItem.VRSpecified = false;
                                invoiceItem.VASpecified = false;
                            }
                            else if (line.TaxId.StartsWith("0C20") || line.TaxId.StartsWith("CL20"))
                            {
                                invoiceItem.EX = ExemptFromVATSType.VAT_CL20;
                                invoiceItem.EXSpecified = true;
                                invoiceItem.VRSpecified = false;
                                invoiceItem.VASpecified = false;
                            }
                            else if (line.TaxId.StartsWith("0C26") || line.TaxId.StartsWith("CL26"))
                            {
                                invoiceItem.EX = ExemptFromVATSType.VAT_CL26;
                                invoiceItem.EXSpecified = true;
                                invoiceItem.VRSpecified = false;
                                invoiceItem.VASpecified = false;
                            }
                            else if (line.TaxId.StartsWith("0C27") || line.TaxId.StartsWith("CL27"))
                            {
                                invoiceItem.EX = ExemptFromVATSType.VAT_CL27;
                                invoiceItem.EXSpecified = true;
                                invoiceItem.VRSpecified = false;
                                invoiceItem.VASpecified = false;
                            }
                            else if (line.TaxId.StartsWith("0C28") || line.TaxId.StartsWith("CL28"))
                            {
                                invoiceItem.EX = ExemptFromVATSType.VAT_CL28;
                                invoiceItem.EXSpecified = true;
                                invoiceItem.VRSpecified = false;
                                invoiceItem.VASpecified = false;
                            }
                            else if (line.TaxId.StartsWith("0C29") || line.TaxId.StartsWith("CL29"))
                            {
                                invoiceItem.EX = ExemptFromVATSType.VAT_CL29;
                                invoiceItem.EXSpecified = true;
                                invoiceItem.VRSpecified = false;
                                invoiceItem.VASpecified = false;
                            }
                            else if (line.TaxId.StartsWith("0C30") || line.TaxId.StartsWith("CL30"))
                            {
                                invoiceItem.EX = ExemptFromVATSType.VAT_CL30;
                                invoiceItem.EXSpecified = true;
                                invoiceItem.VRSpecified = false;
                                invoiceItem.VASpecified = false;
                            }
                        }

                        invoiceItems.Add(invoiceItem);
                    }
                }
            }

            porezi = new List<PoreziRek>();
            // Tax groups come from approvals when present. Otherwise they are grouped by rate, and
            // by exemption code as well when any item is exempt, so exempt and plain 0% items are
            // kept apart.
            if (approvals.Any())
            {
                // Approval invoices report one tax group per VAT rate, summing the totals, the VAT
                // and the discount-plus-return amounts of that rate.
                porezi = approvals.GroupBy(s => new { s.VATRate })
                        .Select(g => new PoreziRek
                        (
                            g.Key.VATRate,
                            null,
                            false,
                            g.Sum(s => s.TotalAmt),
                            g.Sum(s => s.VATAmt),
                            g.Sum(s => s.DiscountAmt + s.ReturnAmt),
                            g.Count()
                        )).ToList();
            }
            else if (invoiceItems.Any(x => x.EXSpecified))
            {
                porezi = invoiceItems.GroupBy(s => new { s.VR, s.EX, s.EXSpecified })
                    .Select(g => new PoreziRek
                    (
                        g.Key.VR,
                        g.Key.EX,
                        g.Key.EXSpecified,
                        g.Sum(s => s.PA),
                        g.Sum(s => s.VA),
                        g.Sum(s => s.PB),
                        g.Count()
                    )).ToList();
            }
            else
            {
                porezi = invoiceItems.GroupBy(s => new { s.VR })
                        .Select(g => new PoreziRek
                        (
                            g.Key.VR,
                            null,
                            false,
                            g.Sum(s => s.PA),
                            g.Sum(s => s.VA),
                            g.Sum(s => s.PB),
                            g.Count()
                        )).ToList();
            }

            var sames = new List<SameTaxType>();
            foreach (var por in porezi)
            {
                // Each group's VAT, base and total are rounded to two places with the banker's
                // rounding that decimal.Round uses by default. For example, 2.125 becomes 2.12.
                decimal taxAmount = decimal.Round(por.IznosPdv, 2, MidpointRounding.ToEven) + 0.00M;
                decimal taxBaseAmount = decimal.Round(por.Osnovica, 2) + 0.00M;
                decimal totalAmount = decimal.Round(por.Iznos, 2) + 0.00M;

                // After rounding each group to two decimals, the base is forced to equal total
                // minus VAT. For example, total 12.10 and VAT 2.10 give a base of 10.00 even if
                // the summed bases round to 10.01.
                if (totalAmount - taxAmount != taxBaseAmount)
                {
                    taxBaseAmount = totalAmount - taxAmount;
                }

                var same = new SameTaxType
                {
                    VATRate = por.VR,
                    NumOfItems = por.BrojStavki,
                    PriceBefVAT = taxBaseAmount,
                    VATAmt = taxAmount,
                    VATAmtSpecified = true,
                    VATRateSpecified = true
                };
                // Exempt groups carry the exemption code in place of a rate and a VAT amount, the
                // same way their items were built.
                if (por.EX != null)
                {
                    same.ExemptFromVAT = por.EX.Value;
                    same.ExemptFromVATSpecified = true;
                    same.VATRateSpecified = false;
                    same.VATAmtSpecified = false;
                }

                sames.Add(same);
            }
            // The totals are summed over groups that are already rounded, so each group's rounding
            // carries into the invoice totals.
            decimal osnovicaUkupno = sames.Sum(s => s.PriceBefVAT);
            decimal pdvUkupno = sames.Sum(s => s.VATAmt);
            osnovicaUkupno = decimal.Round(osnovicaUkupno + 0.00M, 2, MidpointRounding.AwayFromZero);
            pdvUkupno = decimal.Round(pdvUkupno + 0.00M, 2, MidpointRounding.AwayFromZero);
            var ukupno = osnovicaUkupno + pdvUkupno;
            // With VAT-inclusive prices the total comes from the item gross amounts, and the base
            // is recomputed as total minus VAT.
            if (blok.PriceWithVAT)
            {
                if (invoiceItems.Any())
                {
                    ukupno = invoiceItems.Sum(s => s.PA);
                    ukupno = decimal.Round(ukupno, 2);
                    osnovicaUkupno = ukupno - pdvUkupno;
                }
                else
                {
                    ukupno = approvals.Sum(s => s.TotalAmt);
                    ukupno = decimal.Round(ukupno, 2);
                    osnovicaUkupno = ukupno - pdvUkupno;
                }
            }

            // A VAT-inclusive total within 0.02 of the bill is snapped to the bill's figure.
            // Larger differences are only logged, and the computed amount wins.
            if (ukupno != blok.TotalPrice)
            {
                if (blok.PriceWithVAT)
                {
                    if (Math.Abs(ukupno - blok.TotalPrice) <= 0.02M)
                    {
                        ukupno = blok.TotalPrice;
                        osnovicaUkupno = ukupno - pdvUkupno;
                    }
                }
                _logger.LogInformation($"Greška u iznosu racun: {blok.TotalPrice} stavke: {ukupno}");
            }

            if (osnovicaUkupno + pdvUkupno != ukupno)
            {
                ukupno = osnovicaUkupno + pdvUkupno;
            }

            // The bill's TaxAmount is overwritten with the computed VAT. FiskalizujRacun reads
            // both totals back from the invoice for its result.
            if (blok.TaxAmount != pdvUkupno)
            {
                blok.TaxAmount = pdvUkupno;
            }

            // The bill's total is overwritten only when it differs by more than 0.01, so a
            // one-cent difference is kept on the bill but not in the invoice.
            if (blok.TotalPrice != ukupno)
            {
                if (Math.Abs(blok.TotalPrice - ukupno) > 0.01M)
                {
                    blok.TotalPrice = ukupno;
                }
            }

            // IsIssuerInVAT is set to true here. FiskalizujRacun turns it off for registers
            // flagged as non-VAT payers.
            InvoiceType result = new InvoiceType
            {
                InvNum = orderNo,
                InvOrdNum = blok.InvOrdNum,
                TypeOfInv = bezgotovinski ? InvoiceSType.NONCASH : InvoiceSType.CASH,
                BusinUnitCode = blok.BusinessUnitCode,
                TCRCode = blok.TcrCode,
                IssueDateTime = blok.OrderDate,
                TotPrice = ukupno,
                Seller = new SellerType
                {
                    IDType = IDTypeSType.TIN,
                    IDNum = blok.Pib,
                    Name = blok.Seller?.Name,
                    Address = blok.Seller?.Address,
                    Town = blok.Seller?.Town
                },
                OperatorCode = blok.OperaterCode,
                IsIssuerInVAT = true,
                IsReverseCharge = false,
                SoftCode = blok.SoftwareCode,
                TotPriceWoVAT = osnovicaUkupno,
                TotVATAmt = pdvUkupno,
                TotVATAmtSpecified = true,
            };

            bool isAdvance = blok.InvoiceType == InvoiceFiskType.ADVANCE;

            if (blok.BillPayments != null && blok.BillPayments.Any())
            {
                // A non-zero ADVANCE payment marks the invoice as ADVANCE and is re-labelled
                // ACCOUNT, so the payment methods never contain ADVANCE in that case.
                isAdvance = blok.BillPayments.Any(x => x.PaymentType == PaymentFiskMethodType.ADVANCE && x.Amount != decimal.Zero);
                if (isAdvance)
                {
                    foreach (var payment in blok.BillPayments)
                    {
                        if (payment.PaymentType == PaymentFiskMethodType.ADVANCE)
                        {
                            payment.PaymentType = PaymentFiskMethodType.ACCOUNT;
                        }
                    }
                }

                // GroupBy keeps groups in order of first appearance, so the first method below is
                // the type of the first payment on the bill.
                var payments = blok.BillPayments.GroupBy(s => new { s.PaymentType }).Select(g => new { PaymentType = g.Key.PaymentType, Amount = g.Sum(s => s.Amount) }).ToList();
                // The sum covers the payments after any ADVANCE relabelling, which changes only
                // their type, not their amounts.
                decimal uplacenoUkupno = blok.BillPayments.Sum(x => x.Amount);
                // When payments do not add up to the invoice total, a single method takes the
                // whole total. With several methods, the first one absorbs the difference. For
                // example, payments of 10 + 5 against a total of 14.50 give 9.50 + 5.
                if (uplacenoUkupno != ukupno)
                {
                    // For example, a single CARD payment of 15 against a total of 14.50 is sent as
                    // one CARD method of 14.50.
                    if (payments.Count == 1)
                    {
                        result.PayMethods = payments.Select(x => new PayMethodType
                        {
                            Amt = decimal.Round(ukupno + 0.00M, 2),
                            Type = PaymentConvert(x.PaymentType)
                        }).ToArray();
                    }
                    else
                    {
                        result.PayMethods = payments.Select(x => new PayMethodType
                        {
                            Amt = decimal.Round(x.Amount + 0.00M, 2),
                            Type = PaymentConvert(x.PaymentType)
                        }).ToArray();
                        if (uplacenoUkupno > ukupno)
                        {
                            result.PayMethods[0].Amt = result.PayMethods[0].Amt - (uplacenoUkupno - ukupno);
                        }
                        else
                        {
                            result.PayMethods[0].Amt = result.PayMethods[0].Amt + (ukupno - uplacenoUkupno);
                        }
                    }
                }
                else
                {
                    result.PayMethods = payments.Select(x => new PayMethodType
                    {
                        Amt = decimal.Round(x.Amount + 0.00M, 2),
                        Type = PaymentConvert(x.PaymentType)
                    }).ToArray();
                }
            }
            else
            {
                // Without payments, the whole total is sent as one method: BANKNOTE for cash
                // invoices and ACCOUNT otherwise.
                if (blok.CashInvoice)
                {
                    result.PayMethods = new PayMethodType[] { new PayMethodType
                    {
                        Type = PaymentMethodTypeSType.BANKNOTE,
                        Amt = ukupno
                    }
                    };
                }
                else
                {
                    result.PayMethods = new PayMethodType[] { new PayMethodType
                    {
                        Type = PaymentMethodTypeSType.ACCOUNT,
                        Amt = ukupno
                    }
                    };
                }
            }

            // Items are attached only when some were built. Approval invoices go out with
            // approvals instead.
            if (invoiceItems.Any())
            {
                result.Items = invoiceItems.ToArray();
            }

            // Approvals make the invoice a credit note. For a referenced IIC that is stored
            // locally, its date and amount come from the stored bill and not from the request.
            if (approvals.Any())
            {
                // IIcRefs must not be null whenever approvals are present.
                List<IICRefType> iicRefs = new List<IICRefType>();
                foreach (var iica in blok.IIcRefs)
                {
                    var iicRef = new IICRefType
                    {
                        Amount = iica.Amount,
                        IIC = iica.IIC,
                        IssueDateTime = DatumExtensions.FixDate(iica.IssueDateTime)
                    };

                    // This lookup is synchronous. A null result keeps the caller's date and amount
                    // for that reference.
                    var iicPostojiBill = _billRepostitory.GetBill(iicRef.IIC);
                    if (iicPostojiBill != null)
                    {
                        iicRef.IssueDateTime = DatumExtensions.FixDate(iicPostojiBill.OrderDate);
                        iicRef.Amount = iicPostojiBill.TotalPrice + 0.00M;
                    }

                    iicRefs.Add(iicRef);
                }
                result.Approvals = approvals.ToArray();
                // Notes longer than 200 characters are cut to their first 200, here and in the
                // branch below.
                if (!string.IsNullOrWhiteSpace(blok.Notes))
                {
                    if (blok.Notes.Length > 200)
                    {
                        result.Note = blok.Notes.Substring(0, 200);
                    }
                    else
                    {
                        result.Note = blok.Notes;
                    }
                }
                result.InvType = InvoiceTSType.CREDIT_NOTE;
                result.IICRefs = iicRefs.ToArray();
            }
            else
            {
                if (blok.InvoiceType == InvoiceFiskType.INVOICE)
                {
                    result.InvType = InvoiceTSType.INVOICE;
                }
                else
                {
                    // Other bill types are cast by numeric value, so the members of
                    // InvoiceFiskType and InvoiceTSType must keep matching numbers.
                    result.InvType = (InvoiceTSType)blok.InvoiceType;
                }

                if (!string.IsNullOrWhiteSpace(blok.Notes))
                {
                    if (blok.Notes.Length > 200)
                    {
                        result.Note = blok.Notes.Substring(0, 200);
                    }
                    else
                    {
                        result.Note = blok.Notes;
                    }
                }
            }

            // Summary references set SUMMARY and replace any IIC references set earlier. For
            // SUMMARY or PERIODICAL with explicit references, those win, and the supply period
            // runs from the earliest to the latest reference date.
            if (blok.SumInvoiceRefs != null && blok.SumInvoiceRefs.Any())
            {
                result.InvType = InvoiceTSType.SUMMARY;
                result.IICRefs = blok.SumInvoiceRefs.Select(x => new IICRefType { IIC = x.Ikof, Amount = x.TotalPrice, IssueDateTime = DatumExtensions.FixDate(x.IssueDateTime) }).ToArray();
                isSumSumary = true;
            }

            if (result.InvType == InvoiceTSType.SUMMARY || result.InvType == InvoiceTSType.PERIODICAL)
            {
                // Explicit IIcRefs replace the summary references set just above.
                // SupplyDateOrPeriod takes only the date parts, from the earliest to the latest
                // reference.
                if (blok.IIcRefs?.Count > 0)
                {
                    result.IICRefs = blok.IIcRefs.Select(x => new IICRefType { IIC = x.IIC, Amount = x.Amount, IssueDateTime = DatumExtensions.FixDate(x.IssueDateTime) }).ToArray();
                    result.SupplyDateOrPeriod = new SupplyDateOrPeriodType { Start = blok.IIcRefs.Min(s => s.IssueDateTime).Date, End = blok.IIcRefs.Max(s => s.IssueDateTime).Date };
                    isSumSumary = true;
                }
            }


            // FiskalizujRacun has already cut DueDate to a date, so only the day is sent as the
            // deadline.
            if (blok.DueDate.HasValue)
            {
                result.PayDeadline = blok.DueDate.Value;
                result.PayDeadlineSpecified = true;
            }

            // A corrective reference overrides every type set above, including ADVANCE.
            if (blok.CorrectiveInvoice != null)
            {
                result.InvType = InvoiceTSType.CORRECTIVE;
                CorrectiveInvTypeSType correction1 = CorrectiveInvTypeSType.CORRECTIVE;
                if (blok.CorrectiveInvoice.Type == CorrectiveInvoiceType.ERROR_CORRECTIVE)
                {
                    correction1 = CorrectiveInvTypeSType.ERROR_CORRECTIVE;
                }
                // The corrective reference carries the original IKOF and the original issue time
                // converted with LokalnoVreme. ERROR_CORRECTIVE is kept, and any other type
                // becomes CORRECTIVE.
                result.CorrectiveInv = new CorrectiveInvType
                {
                    IICRef = blok.CorrectiveInvoice.IkofRef,
                    IssueDateTime = DatumExtensions.LokalnoVreme(blok.CorrectiveInvoice.IssueDateTime, false),
                    Type = correction1
                };
            }
            else if (isAdvance)
            {
                // ADVANCE is set only when no corrective reference exists.
                result.InvType = InvoiceTSType.ADVANCE;
            }

            if (!string.IsNullOrWhiteSpace(blok.TaxPeriod))
            {
                result.TaxPeriod = blok.TaxPeriod;
            }

            if (blok.Buyer != null)
            {
                // ID types follow this order of precedence: TIN for buyers with country MNE, TAX
                // for any other country, and PASS whenever the ID starts with PAS, which overrides
                // both.
                IDTypeSType idType = IDTypeSType.TIN;
                if (blok.Buyer.Country != CountryCodeSType.MNE)
                {
                    idType = IDTypeSType.TAX;
                }
                // A buyer without an ID gets the placeholder "00000000". A "PAS" prefix marks a
                // passport, and a non-MNE country marks a foreign tax ID.
                if (string.IsNullOrWhiteSpace(blok.Buyer.Pib))
                {
                    // The placeholder is also written back to the bill's buyer, so it is stored
                    // with the bill.
                    blok.Buyer.Pib = "00000000";
                }
                if (blok.Buyer.Pib.StartsWith("PAS"))
                {
                    idType = IDTypeSType.PASS;
                }
                result.Buyer = new BuyerType
                {
                    IDType = idType,
                    IDNum = blok.Buyer.Pib,
                    Address = blok.Buyer.Address,
                    Name = blok.Buyer.Name,
                    Town = blok.Buyer.Town,
                    Country = blok.Buyer.Country,
                    TIC = blok.Buyer.TIC
                };
                if (blok.Buyer?.Country != null)
                {
                    result.Buyer.CountrySpecified = true;
                }
            }

            // SameTaxes is set last. FiskalizujRacun may clear it afterwards for non-VAT payers.
            result.SameTaxes = sames.ToArray();
            return result;
        }

        /// <summary>
        /// Maps each payment type to the payload member of the same name. Any value not listed
        /// falls back to BANKNOTE.
        /// </summary>
        private PaymentMethodTypeSType PaymentConvert(PaymentFiskMethodType paymentType)
        {
            PaymentMethodTypeSType resultType = PaymentMethodTypeSType.BANKNOTE;
            switch (paymentType)
            {
                case PaymentFiskMethodType.BANKNOTE:
                    resultType = PaymentMethodTypeSType.BANKNOTE;
                    break;

                case PaymentFiskMethodType.CARD:
                    resultType = PaymentMethodTypeSType.CARD;
                    break;

                case PaymentFiskMethodType.BUSINESSCARD:
                    resultType = PaymentMethodTypeSType.BUSINESSCARD;
                    break;

                case PaymentFiskMethodType.SVOUCHER:
                    resultType = PaymentMethodTypeSType.SVOUCHER;
                    break;

                case PaymentFiskMethodType.COMPANY:
                    resultType = PaymentMethodTypeSType.COMPANY;
                    break;

                case PaymentFiskMethodType.ORDER:
                    resultType = PaymentMethodTypeSType.ORDER;
                    break;

                case PaymentFiskMethodType.ADVANCE:
                    resultType = PaymentMethodTypeSType.ADVANCE;
                    break;

                case PaymentFiskMethodType.ACCOUNT:
                    resultType = PaymentMethodTypeSType.ACCOUNT;
                    break;

                case PaymentFiskMethodType.FACTORING:
                    resultType = PaymentMethodTypeSType.FACTORING;
                    break;

                case PaymentFiskMethodType.OTHER:
                    resultType = PaymentMethodTypeSType.OTHER;
                    break;

                case PaymentFiskMethodType.OTHERCASH:
                    resultType = PaymentMethodTypeSType.OTHERCASH;
                    break;
            }
            return resultType;
        }

        /// <summary>
        /// Both helpers work on the price scaled to 1/10000 units in double precision. For example,
        /// 12.10 at 21% gives VAT 2.10, and CenaBezPDV returns 10.00.
        /// </summary>
        public static decimal CenaBezPDV(decimal cena, decimal stopa)
        {
            if (cena == decimal.Zero)
            {
                return decimal.Zero;
            }

            double i = ((double)cena * 10000d);
            double k = (double)stopa / 100d;
            var a = Math.Truncate(i / (1 + k));
            // The net price in 1/10000 units is rounded to a whole number. For example, 1.00 at
            // 21% gives 10000 / 1.21 = 8264.46, which rounds to 8264.
            var vrednost = Math.Round(i / (1 + k), 0);
            var preostalo = (i - vrednost) / 10000.0d;
            // preostalo is the VAT, (10000 - 8264) / 10000 = 0.1736 in that example, so the method
            // returns 1.00 - 0.1736 = 0.8264.
            return decimal.Round((cena - (decimal)preostalo + 0.0000M), 4);
        }

        /// <summary>
        /// Returns the VAT contained in a gross price, using the same steps as CenaBezPDV. For
        /// example, 1.00 at 21% gives 0.1736, which added to CenaBezPDV's 0.8264 makes the price
        /// again.
        /// </summary>
        public static decimal IznosPdv(decimal cena, decimal stopa)
        {
            if (cena == decimal.Zero)
            {
                return decimal.Zero;
            }

            double vrednost = 0;
            double k = 0;
            double i = ((double)cena * 10000d);
            k = (double)stopa / 100d;
            var a = Math.Truncate(i / (1 + k));
            vrednost = Math.Round(i / (1 + k), 0);
            return (decimal)((i - vrednost) / 10000.0d) + 0.0000M;
        }

        /// <summary>
        /// Returns the stored bill by IKOF, or null when none is found. For a found bill the
        /// register's settings are loaded, so a bill whose register or certificate is no longer
        /// configured throws code -201 instead of being returned.
        /// </summary>
        public async Task<BillDto> GetBill(string ikof)
        {
            var bill = await _billRepostitory.GetBillAsync(ikof);
            if (bill == null)
            {
                return null;
            }

            await GetSettings(bill.TcrCode, bill.Pib, false);
            if (Settings != null)
            {
                if (Settings.Demo ?? false)
                {
                    bill.SetDemo(true);
                }
            }

            return bill;
        }

        /// <summary>
        /// Reverses or corrects a bill that the caller provides. A bill not stored locally is
        /// accepted only with a negative Broj and a positive total; the reverse number is then
        /// -Broj.
        /// </summary>
        public async Task<CancelBillOutput> StornoRacuna(BillDto bill)
        {
            if (bill == null)
            {
                throw new ArgumentNullException(nameof(bill));
            }

            if (string.IsNullOrWhiteSpace(bill.Ikof))
            {
                throw new ArgumentNullException(nameof(bill.Ikof));
            }

            var ikof = bill.Ikof;
            int orignum = 0;
            try
            {
                // Any failure while reading the local store returns error 3002 instead of
                // throwing. Only this read is guarded, not the send below.
                var billOld = await _billRepostitory.GetBillAsync(ikof);
                if (billOld == null)
                {
                    // For example, Broj -15 with a total of 100 is accepted. orignum is then the
                    // caller's InvOrdNum, so the number below becomes 15.
                    if (bill.Broj < 0 && bill.TotalPrice > decimal.Zero)
                    {
                        orignum = bill.InvOrdNum;
                    }
                    else
                    {
                        return new CancelBillOutput()
                        {
                            Bill = bill,
                            Fiskalized = false,
                            Date = bill.OrderDate,
                            Ikof = bill.Ikof,
                            Jikr = bill.Jikr,
                            ErrorCode = 3001,
                            ErrorMessage = $"The bill with IKOF {bill.Ikof} not found in local database"
                        };
                    }
                }
                else
                {
                    // For a stored bill, the original number comes from the store. The caller must
                    // leave InvOrdNum at zero or equal to it for a new number to be assigned.
                    orignum = billOld.InvOrdNum;
                }
            }
            catch (Exception)
            {
                return new CancelBillOutput()
                {
                    Bill = bill,
                    Fiskalized = false,
                    Date = bill.OrderDate,
                    Ikof = bill.Ikof,
                    Jikr = bill.Jikr,
                    ErrorCode = 3002,
                    ErrorMessage = $"Error retriving bill informations from local database"
                };
            }

            // The bill is sent as a cash invoice when any payment is cash-like (banknote, card,
            // other cash or voucher).
            bool isNegative = bill.TotalPrice < decimal.Zero;
            bool isCash = false;
            // BillPayments must not be null here. A bill with only ACCOUNT or other non-cash
            // payments is fiscalized as non-cash.
            if (bill.BillPayments.Any(x => x.PaymentType == PaymentFiskMethodType.BANKNOTE || x.PaymentType == PaymentFiskMethodType.CARD || x.PaymentType == PaymentFiskMethodType.OTHERCASH || x.PaymentType == PaymentFiskMethodType.SVOUCHER))
            {
                isCash = true;
            }

            bill.CashInvoice = isCash;
            var correctiveInvoice = new CorrectiveInvoiceDto()
            {
                IkofRef = ikof,
                IssueDateTime = bill.OrderDate,
                Type = CorrectiveInvoiceType.CORRECTIVE
            };
            bill.CorrectiveInvoice = correctiveInvoice;
            bill.OrderStatusId = 99;
            bill.OrderDate = DatumExtensions.FixDate(DateTime.Now);
            int num = 0;
            // A new number is assigned only when the caller kept the original number or left it at
            // zero. Otherwise the caller's InvOrdNum is used.
            if (bill.InvOrdNum == 0 || bill.InvOrdNum == orignum)
            {
                if (bill.Broj < 0)
                {
                    num = -bill.Broj;
                }
                else
                {
                    num = await _billRepostitory.GetNextInvNo(bill.CashInvoice, bill.TcrCode, bill.BusinessUnitCode, bill.OrderDate.Year);
                }
                bill.InvOrdNum = num;
                bill.Broj = num;
            }

            // A negative bill is described as Storno, and any other bill as Korektivni with its
            // tax period.
            if (isNegative)
            {
                bill.Notes = "Storno " + bill.OrderNo;
            }
            else
            {
                bill.Notes = "Korektivni " + bill.OrderNo + " TaxPeriod: " + bill.TaxPeriod;
            }

            // When the caller's own InvOrdNum was kept, num is still 0, so OrderNo and InvNum
            // become "0". Invoice then finds OrderNo shorter than ten characters and rebuilds it
            // from the caller's InvOrdNum.
            bill.OrderNo = num.ToString();
            bill.InvNum = num.ToString();
            bill.ExternalId = Guid.NewGuid().ToString();
            // All amounts are negated whatever their sign, so a bill sent in with a negative total
            // is fiscalized with a positive one.
            bill.TotalPrice = -bill.TotalPrice;
            bill.TaxAmount = -bill.TaxAmount;
            bill.DiscountAmount = -bill.DiscountAmount;
            if (bill.BillLines != null)
            {
                foreach (BillLineDto item in bill.BillLines)
                {
                    item.Quantity = -item.Quantity;
                }
            }
            if (bill.BillPayments != null)
            {
                foreach (var payment in bill.BillPayments)
                {
                    payment.Amount = -payment.Amount;
                }
            }
            // IkofRefOrigin keeps the original IKOF on the new bill. Ikof and Jikr are cleared so
            // FiskalizujRacun signs the bill anew.
            bill.IkofRefOrigin = ikof;
            bill.Ikof = null;
            bill.Jikr = null;

            FiscalBillOutput result = await FiskalizujRacun(bill);
            bill.Ikof = result.Ikof;
            // Jikr is copied as returned, so it is null when the reversal ended offline.
            bill.Jikr = result.Jikr;

            bill.InvNum = result.InvNum;
            bill.InvOrdNum = result.InvOrdNum;
            bill.OrderDate = result.Date;

            // Bills with an ACCOUNT payment get a document label. For InvOrdNum 7 it is Objekat
            // followed by "-R0007/" and the two-digit year of the new order date.
            if (bill.BillPayments.Any(y => y.PaymentType == PaymentFiskMethodType.ACCOUNT))
            {
                bill.Dokument = $"{bill.Objekat}-R{result.InvOrdNum:0000}/{bill.OrderDate:yy}";
            }

            return new CancelBillOutput()
            {
                Bill = bill,
                Fiskalized = result.Fiskalized,
                Date = result.Date,
                Ikof = result.Ikof,
                Jikr = result.Jikr,
                ErrorCode = result.ErrorCode,
                ErrorMessage = result.ErrorMessage
            };
        }

        /// <summary>
        /// Prepares a reversal without sending it. Amounts are negated only when the bill is not
        /// already negative, and IKOF is left set to the original.
        /// </summary>
        public async Task<BillDto> GetStorno(BillDto bill)
        {
            if (bill == null)
            {
                throw new ArgumentNullException(nameof(bill));
            }

            if (string.IsNullOrWhiteSpace(bill.Ikof))
            {
                throw new ArgumentNullException(nameof(bill.Ikof));
            }

            string ikof = bill.Ikof;
            bool isNegative = bill.TotalPrice < decimal.Zero;
            bool isCash = false;

            // BillPayments must not be null here. The same cash rule as in StornoRacuna decides
            // CashInvoice.
            if (bill.BillPayments.Any(x => x.PaymentType == PaymentFiskMethodType.BANKNOTE || x.PaymentType == PaymentFiskMethodType.CARD || x.PaymentType == PaymentFiskMethodType.OTHERCASH || x.PaymentType == PaymentFiskMethodType.SVOUCHER))
            {
                isCash = true;
            }

            bill.CashInvoice = isCash;
            var correctiveInvoice = new CorrectiveInvoiceDto()
            {
                IkofRef = ikof,
                IssueDateTime = bill.OrderDate,
                Type = CorrectiveInvoiceType.CORRECTIVE
            };
            bill.CorrectiveInvoice = correctiveInvoice;
            bill.OrderStatusId = 99;
            bill.OrderDate = DatumExtensions.FixDate(DateTime.Now);
            // A number is requested from the register's sequence here, even though this method
            // sends nothing.
            int num = await _billRepostitory.GetNextInvNo(bill.CashInvoice, bill.TcrCode, bill.BusinessUnitCode, bill.OrderDate.Year);
            bill.InvOrdNum = num;
            bill.Broj = num;
            bill.Notes = "Storno " + bill.OrderNo;
            bill.OrderNo = num.ToString();
            bill.InvNum = num.ToString();
            bill.ExternalId = Guid.NewGuid().ToString();
            // The original IKOF stays in both Ikof and IkofRefOrigin, and only Jikr is cleared.
            // Passing this bill to FiskalizujRacun unchanged would return the original's stored
            // JIKR, because that IKOF is found with a JIKR.
            bill.IkofRefOrigin = bill.Ikof;
            bill.Jikr = null;
            // A bill that is already negative is returned with its amounts unchanged.
            if (!isNegative)
            {
                bill.TotalPrice = -bill.TotalPrice;
                bill.TaxAmount = -bill.TaxAmount;
                bill.DiscountAmount = -bill.DiscountAmount;
                if (bill.BillLines != null)
                {
                    foreach (BillLineDto item in bill.BillLines)
                    {
                        item.Quantity = -item.Quantity;
                    }
                }
                if (bill.BillPayments != null)
                {
                    foreach (var payment in bill.BillPayments)
                    {
                        payment.Amount = -payment.Amount;
                    }
                }
            }

            return bill;
        }

        /// <summary>
        /// Computes an IKOF for the given data without sending anything. It also sets the shared
        /// Fiscalization.Demo flag from this register's settings.
        /// </summary>
        public async Task<string> GenerateIkof(string pib, string tcrCode, DateTime issueDateTime, string invNum, decimal total)
        {
            // The non-stamp certificate is tried first for IKOF generation.
            await GetSettings(tcrCode, pib, false);

            string buName = Settings.BusinessUnitCode;
            if (_sertifikat == null)
            {
                throw new Exception($"Certificate for {pib} does not exists");
            }

            if (Settings == null)
            {
                throw new Exception($"Configuration for TcrCode {tcrCode} does not exists");
            }

            // Writing the static flag changes the endpoint that Setup chooses for any instance in
            // the process that has no Settings.
            Fiscalization.Demo = Settings.Demo ?? false;

            // The IKOF is computed from the given values plus the register's business unit and
            // software code. Nothing is stored or sent.
            return Fiscalization.GenerateIkof(Certificate, pib, issueDateTime, invNum, buName, tcrCode, Settings.SoftwareCode, total);
        }
    }
}
