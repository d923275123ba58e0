/*
 * Imports one fiscal receipt from its verification QR code text into outgoing-invoice fields, then
 * turns those fields into a calculation document, a wholesale calculation, or an output-VAT book
 * entry. ParsirajParametre fills the properties from one of three sources: an archived copy looked
 * up by seller tax number and IKOF, the verification service's response, or the QR code text
 * alone. The property setters check values against static lookup lists that the Otvori* methods
 * load and share across all instances, and they record failures in the Errors list keyed by
 * property name. ToKalkulacija, ToKalkulacijaVp and KreirajIra only read the state that has been
 * filled in, so they are meant to run after a successful import.
 */
using Dapper;
using Norvovik.Arhiva;
using Norvovik.DataAccess;
using ZaltaRio.Client;
using Norvovik.Util;
using VelriTec;
using VelriTec.Application;
using VelriTec.Application.Pdv;
using VelriTec.Application.Sifarnici.Dto;
using VelriTec.Arhiva;
using VelriTec.Data;
using VelriTec.Models;
using VelriTec.Models.NorvovikSys;
using VelriTec.ObjectMapping;
using VelriTec.Repositories;
using Fiskalizacija.VerifyInvoice;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Ira = VelriTec.Models.Ira;

namespace Norvovik.ViewModel
{
    /// <summary>
    /// Bindable state for one imported receipt. Setters raise PropertyChanged and may add or clear
    /// entries in Errors. Some setters also set other properties, for example Objekat sets
    /// KontoPrihoda and Kupac sets Partner.
    /// </summary>
    public class IzlazniRacunViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// These lookup lists are static, so every instance shares them. OtvoriKontniPlanAsync,
        /// OtvoriObjekatAsync and OtvoriTarifeAsync fill them. While a list is empty, the setters
        /// that depend on it skip their lookup entirely and record no error.
        /// </summary>
        public static List<KontniPlan> KontniPlanLista = new List<KontniPlan>();
        public static List<Objekti> ObjektiLista = new List<Objekti>();
        public static List<Tarife> TarifeLista = new List<Tarife>();

        private readonly ILookupsRepository _lookupsRepository;
        private readonly IPartnerRepository _partnerRepository;
        private readonly IObjectMapper _mapper;
        private string _qrCode;
        private VerifyInvoiceResponse _invoice;
        /// <summary>
        /// Static, so the value assigned in one constructor (from the options' ObjekatKif) is the
        /// one the next instance starts with.
        /// </summary>
        public static string ObjekatDefault;
        /// <summary>
        /// This class only reads it. When it is above 0, it selects the matching entry of
        /// TipoviKnjige during an import.
        /// </summary>
        public static short TipKnjigeDefault;
        /// <summary>
        /// Starting revenue account. ParsirajParametre replaces it according to the import type
        /// before any fallback uses it.
        /// </summary>
        private string _kontoPrihodaDefault = "6011";
        private OpcijeUlazniRacun _opcije;
        private IUlazniRacuniService _ulazniRacuniService;
        private List<ErrorVm> _errors = new List<ErrorVm>();
        private List<string> _notifications = new List<string>();

        /// <summary>
        /// Replaced by the options' KontoDobavljaca in the constructor, and again by KontoKupca at
        /// the start of an import.
        /// </summary>
        private string? _kontoDobavljaca = "2020";
        private IIraRepository _iraRepository;
        private readonly Period _period;

        /// <summary>
        /// True when the PDV/Zakljucaj ini setting is "1" or "true". When set, the Datum setter
        /// also refuses dates before the period's PdvDatumDo.
        /// </summary>
        private bool _pdvZakljucaj;

        /// <summary>
        /// Starts at 1 and changes only through the TipKnjigeUra setter or an import. It becomes
        /// the Ira Tip and the calculations' TipkPdv.
        /// </summary>
        public short? TipKnjige { get; private set; } = 1;
        private PartnerViewModel _dobavljac;
        private PartnerViewModel _kupac;
        private string _objekat;
        private string _objekatNaziv;
        private string _ikof;
        private DateTime _datum;
        private string _brojRacuna;
        private string _brojFiskalRacuna;
        private DateTime _datumRacuna;
        private DateTime _dospece;
        private string _partner;
        private string _dokument;
        private string _kontoPrihoda;
        private string _kontoPrihodaNaziv;
        private string _kontoDobavljacaNaziv;
        private decimal _iznosRacuna;
        private decimal _iznosPdv;
        private decimal _iznosPdv1;
        private decimal _iznosPdv2;
        private decimal _iznosPdv3;
        /// <summary>
        /// Rates for the three VAT buckets. They stay at 21, 7 and 15 until an imported invoice
        /// supplies its own rates.
        /// </summary>
        private decimal _stopaPdv = 21;
        private decimal _stopaPdv2 = 7;
        private decimal _stopaPdv3 = 15;
        private bool _neOdbitniPorez;
        private ObservableCollection<TipKnjigeViewModel> _tipoviKnjige;
        private TipKnjigeViewModel _tipKnjigeUra;
        private ObservableCollection<StavkeViewModel> _stavke = new ObservableCollection<StavkeViewModel>();
        private ObservableCollection<PoreziViewModel> _porezi = new ObservableCollection<PoreziViewModel>();
        /// <summary>
        /// Builds the book-type choices and resolves every service, the options and the accounting
        /// period. An exception while resolving services or reading options reaches the caller. A
        /// failure after that is absorbed, and a whole-year period is used instead.
        /// </summary>
        public IzlazniRacunViewModel()
        {
            // Choices are matched by their TipKnjige value (0 to 3), not by their position in the
            // list. The import looks them up with FirstOrDefault on that value.
            var kList = new List<TipKnjigeViewModel>()
            {
                new TipKnjigeViewModel()
                {   TipKnjige = 0    ,
                    Naziv = "0. Ne Unosi se"
                },
                new TipKnjigeViewModel()
                {   TipKnjige = 1    ,
                    Naziv = "1. Za isporuke proizvode i usluge"
                },
                new TipKnjigeViewModel()
                {   TipKnjige = 2    ,
                    Naziv = "2. Primljeni Avansi"
                },
                new TipKnjigeViewModel()
                {   TipKnjige = 3    ,
                    Naziv = "3. Vlastita potrošnja"
                }
            };
            _tipoviKnjige = new ObservableCollection<TipKnjigeViewModel>(kList);
            _objekat = ObjekatDefault;

            // Service and option loading failures are passed on to the caller; the view model
            // cannot work without its repositories, options and period.
            try
            {
                // GetRequiredService throws when a service is not registered. The outer catch
                // rethrows that exception, so construction fails.
                _lookupsRepository = Servisi.ServiceProvider.GetRequiredService<ILookupsRepository>();
                _partnerRepository = Servisi.ServiceProvider.GetRequiredService<IPartnerRepository>();
                _iraRepository = Servisi.ServiceProvider.GetRequiredService<IIraRepository>();
                _mapper = Servisi.ServiceProvider.GetRequiredService<IObjectMapper>();
                _ulazniRacuniService = Servisi.ServiceProvider.GetRequiredService<IUlazniRacuniService>();
                // Options for the current book (NorvovikSys.KnjStr). They supply the object, the
                // accounts, the book type and the per-rate codes used later.
                _opcije = _ulazniRacuniService.GetOpcijeUlazniRacun(NorvovikSys.KnjStr);
                _kontoDobavljaca = _opcije.KontoDobavljaca;
                var d = new PeriodRepository(Servisi.ServiceProvider.GetRequiredService<IConnectionFactoryNorvovik>());

                try
                {
                    // A null result means no period is stored for the year. A period covering the
                    // calendar year is then built so the Datum setter always has bounds to compare
                    // against.
                    _period = d.GetPeriod(NorvovikSys.GodinaInt);
                    if (_period == null)
                    {
                        // The fallback period runs from January 1 to December 31 of the working
                        // year. PdvDatumDo is January 1, so the lock test at the Datum setter
                        // refuses nothing that the year test would not already refuse.
                        _period = new Period()
                        {
                            Godina = NorvovikSys.GodinaInt,
                            DatumOd = new DateTime(NorvovikSys.GodinaInt, 1, 1),
                            DatumDo = new DateTime(NorvovikSys.GodinaInt, 12, 31),
                            PocetakGodine = new DateTime(NorvovikSys.GodinaInt, 1, 1),
                            PdvDatumDo = new DateTime(NorvovikSys.GodinaInt, 1, 1),
                            RokZaPorez = 15
                        };
                    }
                    // The ini value is compared after lowercasing. "1", "true" and "TRUE" enable
                    // the lock, while any other text, or a missing value, leaves it off.
                    var pdvZaklj = Ini.GetINIValue(NorvovikSys.GetNorvovikIni(), "PDV", "Zakljucaj");

                    if (!string.IsNullOrEmpty(pdvZaklj))
                    {
                        if (pdvZaklj == "1" || pdvZaklj.ToLower() == "true")
                        {
                            _pdvZakljucaj = true;
                        }
                        else
                        {
                            _pdvZakljucaj = false;
                        }
                    }
                    else
                    {
                        _pdvZakljucaj = false;
                    }
                    // Assigned only when everything above succeeded. After an exception in this
                    // block, the static default keeps its earlier value.
                    ObjekatDefault = _opcije.ObjekatKif;
                }
                catch (Exception ex)
                {
                    // Anything thrown by the period lookup or the ini read ends up here. The
                    // fallback period is created only if none was obtained, so _period is never
                    // null once construction finishes.
                    if (_period == null)
                    {
                        _period = new Period()
                        {
                            Godina = NorvovikSys.GodinaInt,
                            DatumOd = new DateTime(NorvovikSys.GodinaInt, 1, 1),
                            DatumDo = new DateTime(NorvovikSys.GodinaInt, 12, 31),
                            PocetakGodine = new DateTime(NorvovikSys.GodinaInt, 1, 1),
                            PdvDatumDo = new DateTime(NorvovikSys.GodinaInt, 1, 1),
                            RokZaPorez = 15
                        };
                    }
                }
            }
            catch (Exception ex)
            {
                // Rethrows with the original stack, so a missing service is reported to whoever
                // created the view model.
                throw;
            }
        }

        #region GETTERS SETTERS

        public string Partner
        {
            get => _partner;
            set
            {
                _partner = value;
                OnPropertyChanged(nameof(Partner));
            }
        }

        public string Dokument
        {
            get => _dokument;
            set
            {
                _dokument = value;
                OnPropertyChanged(nameof(Dokument));
            }
        }

        /// <summary>
        /// Validates the revenue account. An empty value always records an error. A non-empty value
        /// is checked only when the chart of accounts is loaded. With an empty chart the value is
        /// stored without a check, and the previous name and error state are left as they were.
        /// </summary>
        public string KontoPrihoda
        {
            get => _kontoPrihoda;
            set
            {
                _kontoPrihoda = value;
                if (String.IsNullOrWhiteSpace(_kontoPrihoda))
                {
                    KontoPrihodaNaziv = "Konto troška morate uneti!!!";
                    // CallerMemberName inside a setter gives the property name, so this entry is
                    // keyed "KontoPrihoda". That matches the RemoveError(nameof(KontoPrihoda))
                    // call below.
                    AddError("Konto troška morate uneti!!!");
                }
                else if (KontniPlanLista != null && KontniPlanLista.Count() > 0)
                {
                    var kp = KontniPlanLista.FirstOrDefault(x => x.Konto == _kontoPrihoda);
                    if (kp != null)
                    {
                        KontoPrihodaNaziv = kp.Opis;
                        RemoveError(nameof(KontoPrihoda));
                    }
                    else
                    {
                        KontoPrihodaNaziv = "NE POSTOJI konto!!!";
                        AddError("Ne postoji konto troška!!!");
                    }
                }
                OnPropertyChanged(nameof(KontoPrihoda));
            }
        }

        public string KontoPrihodaNaziv
        {
            get => _kontoPrihodaNaziv;
            set
            {
                _kontoPrihodaNaziv = value;
                OnPropertyChanged(nameof(KontoPrihodaNaziv));
            }
        }

        public string? KontoDobavljaca
        {
            get => _kontoDobavljaca;
            set
            {
                _kontoDobavljaca = value;
                // An empty value, or an unloaded chart of accounts, skips the lookup completely.
                // In that case no error is added and no existing error is cleared.
                if (!String.IsNullOrWhiteSpace(_kontoDobavljaca) && KontniPlanLista != null && KontniPlanLista.Count() > 0)
                {
                    var kp = KontniPlanLista.FirstOrDefault(x => x.Konto == _kontoDobavljaca);
                    if (kp != null)
                    {
                        KontoDobavljacaNaziv = kp.Opis;
                        RemoveError(nameof(KontoDobavljaca));
                    }
                    else
                    {
                        KontoDobavljacaNaziv = "NE POSTOJI konto!!!";
                        AddError("Ne postoji konto!!!");
                    }
                }
                OnPropertyChanged(nameof(KontoDobavljaca));
            }
        }

        public string KontoDobavljacaNaziv
        {
            get => _kontoDobavljacaNaziv;
            set
            {
                _kontoDobavljacaNaziv = value;
                OnPropertyChanged(nameof(KontoDobavljacaNaziv));
            }
        }
        /// <summary>
        /// Returns the live list rather than a copy. Changes to it raise no PropertyChanged, so
        /// callers have to read it again when they want the current errors.
        /// </summary>
        public IList<ErrorVm> Errors
        {
            get
            {
                return _errors;
            }
        }

        /// <summary>
        /// Keeps at most one entry per field, and a later message for the same field is dropped.
        /// For example, when Datum fails both the year test and the period test, only the first
        /// message is stored.
        /// </summary>
        private void AddError(string message, [CallerMemberName] string field = "")
        {
            if (!_errors.Any(x => x.Field == field))
            {
                _errors.Add(new ErrorVm()
                {
                    Field = field,
                    Message = message,
                    MemberNames = new List<string>() { field }
                });
            }
        }

        /// <summary>
        /// Clearing removes the entry, so a later AddError for that field registers again.
        /// </summary>
        private void RemoveError([CallerMemberName] string field = "")
        {
            var error = _errors.FirstOrDefault(x => x.Field == field);
            if (error != null)
            {
                _errors.Remove(error);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raised by every setter after the backing field is stored, so listeners always see the
        /// new value.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public PartnerViewModel Dobavljac
        {
            get => _dobavljac;
            set
            {
                _dobavljac = value;
                OnPropertyChanged(nameof(Dobavljac));
            }
        }

        /// <summary>
        /// The setter reads Sifra from the new value to keep Partner in step. Assigning null
        /// therefore throws, which is why the import always assigns a constructed PartnerViewModel.
        /// </summary>
        public PartnerViewModel Kupac
        {
            get => _kupac;
            set
            {
                _kupac = value;
                OnPropertyChanged(nameof(Kupac));
                Partner = _kupac.Sifra;
            }
        }

        public string BrojRacuna
        {
            get => _brojRacuna;
            set
            {
                _brojRacuna = value;
                OnPropertyChanged(nameof(BrojRacuna));
            }
        }

        public string BrojFiskalRacuna
        {
            get => _brojFiskalRacuna;
            set
            {
                _brojFiskalRacuna = value;
                OnPropertyChanged(nameof(BrojFiskalRacuna));
            }
        }

        public DateTime DatumRacuna
        {
            get => _datumRacuna;
            set
            {
                _datumRacuna = value;
                OnPropertyChanged(nameof(DatumRacuna));
            }
        }

        public DateTime Dospece
        {
            get => _dospece;
            set
            {
                _dospece = value;
                OnPropertyChanged(nameof(Dospece));
            }
        }

        /// <summary>
        /// A zero total records an error, and any other value clears it. The import sets 0 first,
        /// so the error stays until a real total arrives.
        /// </summary>
        public decimal IznosRacuna
        {
            get => _iznosRacuna;
            set
            {
                _iznosRacuna = value;
                if(_iznosRacuna == 0M)
                {
                    AddError("Račun ne sme biti 0");
                }
                else
                {
                    RemoveError(nameof(IznosRacuna));
                }
                OnPropertyChanged(nameof(IznosRacuna));
            }
        }
        /// <summary>
        /// Compared against the total that is set at the time of this call, so IznosRacuna has to
        /// be assigned first. With a total of 121, a VAT of 21 passes and a VAT of 130 fails.
        /// Changing the total later does not re-check this value.
        /// </summary>
        public decimal IznosPdv
        {
            get => _iznosPdv;
            set
            {
                _iznosPdv = value;
                if(Math.Abs(_iznosRacuna) < Math.Abs(_iznosPdv))
                {
                    AddError("Proveri iznos PDV-a");
                }
                else
                {
                    RemoveError(nameof(IznosPdv));
                }
                OnPropertyChanged(nameof(IznosPdv));
            }
        }
        public decimal IznosPdv1
        {
            get => _iznosPdv1;
            set
            {
                _iznosPdv1 = value;
                OnPropertyChanged(nameof(IznosPdv1));
            }
        }

        public decimal StopaPdv
        {
            get => _stopaPdv;
            set
            {
                _stopaPdv = value;
                OnPropertyChanged(nameof(StopaPdv));
            }
        }
        public decimal IznosPdv2
        {
            get => _iznosPdv2;
            set
            {
                _iznosPdv2 = value;
                OnPropertyChanged(nameof(IznosPdv2));
            }
        }

        public decimal StopaPdv2
        {
            get => _stopaPdv2;
            set
            {
                _stopaPdv2 = value;
                OnPropertyChanged(nameof(StopaPdv2));
            }
        }
        public decimal IznosPdv3
        {
            get => _iznosPdv3;
            set
            {
                _iznosPdv3 = value;
                OnPropertyChanged(nameof(IznosPdv3));
            }
        }

        public decimal StopaPdv3
        {
            get => _stopaPdv3;
            set
            {
                _stopaPdv3 = value;
                OnPropertyChanged(nameof(StopaPdv3));
            }
        }

        /// <summary>
        /// These setters raise no PropertyChanged. When a new collection is assigned, bound views
        /// only learn about it through the change notifications of the collection itself.
        /// </summary>
        public ObservableCollection<StavkeViewModel> Stavke
        {
            get => _stavke;
            set
            {
                _stavke = value;
            }
        }
        public ObservableCollection<PoreziViewModel> Porezi
        {
            get => _porezi;
            set
            {
                _porezi = value;
            }
        }
        public ObservableCollection<TipKnjigeViewModel> TipoviKnjige
        {
            get => _tipoviKnjige;
            set
            {
                _tipoviKnjige = value;
                OnPropertyChanged(nameof(TipoviKnjige));
            }
        }

        public string QrCode
        {
            get => _qrCode;
            set
            {
                _qrCode = value;
                OnPropertyChanged(nameof(QrCode));
            }
        }

        /// <summary>
        /// Copies the chosen entry's number into TipKnjige. Assigning null leaves TipKnjige
        /// unchanged.
        /// </summary>
        public TipKnjigeViewModel TipKnjigeUra
        {
            get => _tipKnjigeUra;
            set
            {
                _tipKnjigeUra = value;
                OnPropertyChanged(nameof(TipKnjigeUra));
                if (value != null)
                {
                    TipKnjige = _tipKnjigeUra.TipKnjige;
                }
            }
        }

        /// <summary>
        /// When the code is found, it also assigns the object's KontoPrihod through the
        /// KontoPrihoda setter, which runs that account's validation. The error here is keyed
        /// explicitly to "Objekat". An empty code, or an unloaded list, skips every check.
        /// </summary>
        public string Objekat
        {
            get => _objekat;
            set
            {
                _objekat = value;
                if (!string.IsNullOrWhiteSpace(_objekat) && ObjektiLista != null && ObjektiLista.Count() > 0)
                {
                    var objekat = ObjektiLista.FirstOrDefault(x => x.Sifra == _objekat);
                    if (objekat != null)
                    {
                        ObjekatNaziv = objekat.Naziv;
                        KontoPrihoda = objekat.KontoPrihod;
                        RemoveError(nameof(Objekat));
                    }
                    else
                    {
                        ObjekatNaziv = "NE POSTOJI OBJEKAT!!!";
                        AddError("NE POSTOJI OBJEKAT!!!", nameof(Objekat));
                    }
                }
                OnPropertyChanged(nameof(Objekat));
            }
        }

        public string ObjekatNaziv
        {
            get => _objekatNaziv;
            set
            {
                _objekatNaziv = value;
                OnPropertyChanged(nameof(ObjekatNaziv));
            }
        }
        public string Ikof
        {
            get => _ikof;
            set
            {
                _ikof = value;
                OnPropertyChanged(nameof(Ikof));
            }
        }
        /// <summary>
        /// Three tests run in order: the year must equal the working year, the date must lie within
        /// the period, and, if the VAT lock is on, the date must not be before PdvDatumDo. The
        /// entry is cleared only when none of the tests fails. Because AddError keeps the first
        /// message, the period message is shown only if the year test passed.
        /// </summary>
        public DateTime Datum
        {
            get => _datum;
            set
            {
                _datum = value;
                bool bGreska = false;
                if (_datum.Year != NorvovikSys.GodinaInt)
                {
                    AddError($"Datum nije u {NorvovikSys.GodinaInt} godini, datum MORA BITO U GODINI");
                    bGreska = true;
                }
                if (_datum < _period.DatumOd || _datum > _period.DatumDo)
                {
                    AddError($"Datum nije u {NorvovikSys.GodinaInt} godini, datum MORA BITO U GODINI");
                    bGreska = true;
                }

                if (_pdvZakljucaj && _datum < _period.PdvDatumDo)
                {
                    AddError($"Datum je u zaključenom poreskom periodu, minimalni datum je {_period.PdvDatumDo:dd.MM.yyyy}");
                    bGreska = true;
                }
                if (!bGreska)
                {
                    RemoveError(nameof(Datum));
                }
                OnPropertyChanged(nameof(Datum));
            }
        }

        public bool NeOdbitniPorez
        {
            get => _neOdbitniPorez;
            set
            {
                _neOdbitniPorez = value;
                OnPropertyChanged(nameof(NeOdbitniPorez));
            }
        }
        public List<string> Notifications
        {
            get => _notifications;
            set
            {
                _notifications = value;
                OnPropertyChanged(nameof(Notifications));
            }
        }

        #endregion

        /// <summary>
        /// Looks up an existing output-book record by its IKOF, for example to detect a receipt
        /// that was already booked.
        /// </summary>
        public Task<Ira> PostojiIkof(string ikof)
        {
            return _iraRepository.GetByIkof(ikof);
        }

        /// <summary>
        /// Fills this view model from QR code text and returns false without changing anything when
        /// the text is empty, differs from QrCode, or does not start with the expected verification
        /// prefix. If the content cannot be fetched, it fills the fields from the QR code alone and
        /// returns true early, without items. Otherwise it builds the items and tax rows, archives
        /// the invoice, and returns true. Exceptions reach the caller.
        /// </summary>
        public async Task<bool> ParsirajParametre(string qrCodeText, TipImportaIzlazniRacunQr tip, bool bPreuzmiEfi = true)
        {
            if (string.IsNullOrEmpty(qrCodeText)) return false;
            // The caller has to assign QrCode to the same text before calling, otherwise this
            // returns false.
            if (!qrCodeText.Equals(QrCode)) return false;
            if (!qrCodeText.StartsWith("https://mapr.tax.gov.me")) return false;

            if (_opcije == null)
            {
                _opcije = _ulazniRacuniService.GetOpcijeUlazniRacun(NorvovikSys.KnjStr);
            }
            var arhiva = new ArhivaInvoice();
            RacunQr racunQr = null;
            // Objects are loaded before the chart of accounts. On a first run, the Objekat
            // assignment inside OtvoriObjekatAsync therefore sets KontoPrihoda before any account
            // list exists to check it against.
            await OtvoriObjekatAsync();
            await OtvoriTarifeAsync();
            await OtvoriKontniPlanAsync();

            // The import type picks the fallback revenue account: Ventus gives 6012, Flexy gives
            // 6010, and every other type gives 6000. Only the other types also take their book
            // type from the options.
            if (tip == TipImportaIzlazniRacunQr.Ventus)
            {
                _kontoPrihodaDefault = "6012";
            }
            else if (tip == TipImportaIzlazniRacunQr.Flexy)
            {
                _kontoPrihodaDefault = "6010";
            }
            else //Ostalo
            {
                _kontoPrihodaDefault = "6000";
                var tk = _tipoviKnjige.FirstOrDefault(x => x.TipKnjige == _opcije.TipKnjigeUra);
                if (tk != null)
                {
                    TipKnjigeUra = tk;
                }
            }
            // The chart of accounts is loaded by now, so this assignment is validated.
            KontoDobavljaca = _opcije.KontoKupca;

            try
            {
                // Start with an empty buyer whose code is "0000". The Kupac setter also sets
                // Partner to "0000". The _kupac.Pib assignment below relies on this object
                // existing.
                Kupac = new PartnerViewModel() { Mesto = "", Naziv = "", Pib = "", Sifra = "0000" };
                // Setting a zero total registers the "must not be 0" error until a non-zero total
                // is assigned.
                IznosRacuna = 0;
                IznosPdv = 0;
                string jic = "";
                string pib = "";
                // If parsing gives null, pib and jic stay empty strings, and the archive lookup
                // below is made with those empty values.
                VerifyInvoiceQrCode racQr = InvoiceVerification.ParseQrCodeString(qrCodeText);
                if (racQr != null)
                {
                    pib = racQr.Tin;
                    Ikof = racQr.Iic;
                    _kupac.Pib = pib;
                    BrojRacuna = racQr.Ord;
                    Dokument = racQr.Ord;
                    // A "+" in a query string can arrive decoded as a space. Putting it back
                    // restores the offset sign, so " 01:00" becomes "+01:00", which TryParse reads
                    // as an offset. AdjustToUniversal then converts the time to UTC.
                    racQr.DateTimeCreated = racQr.DateTimeCreated.Replace(" ", "+");
                    if (DateTime.TryParse(racQr.DateTimeCreated, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AdjustToUniversal, out DateTime result))
                    {
                        DatumRacuna = result;
                    }
                    jic = racQr.Iic;
                    // Only the path that does not fetch content keeps this record. It is stored in
                    // the archive further down.
                    if (!bPreuzmiEfi)
                    {
                        racunQr = new RacunQr()
                        {
                            QrCode = qrCodeText,
                            Pib = pib,
                            PibKorisnika = NorvovikSys.FirmaP.Pib
                        };
                    }
                }
                var racuni = new List<VerifyInvoiceResponse>();

                //Proverava da li je račun sačuvan
                VerifyInvoiceResponse? racunKes = null;
                string? arhivaId = null;
                // A receipt archived earlier is reused instead of being fetched again. Its Id is
                // kept so the archive step at the end does not create a second copy.
                VelriTec.Arhiva.Invoice? mongoInv = await arhiva.GetByIkofAsync(pib, jic);
                if (mongoInv != null)
                {
                    racunKes = _mapper.Map<VerifyInvoiceResponse>(mongoInv);
                    arhivaId = mongoInv.Id;
                }
                //U suprotnom, ide preuzimanje sadržaja računa sa url-a
                if (racunKes == null)
                {
                    InvoiceVerification provera = new InvoiceVerification();
                    if (bPreuzmiEfi)
                    {
                        // Asks the verification service for the full invoice. A null response
                        // leads to the QR-only fill in the else branch.
                        _invoice = await provera.VerifyAsync(qrCodeText);
                        if (_invoice != null)
                        {
                            racuni.Add(_invoice);
                        }
                        else //ne vraća račun na efi url portala
                        {
                            // Fills the fields from the QR code data alone, then returns true
                            // before any items, per-rate taxes or archive record are created.
                            Notifications.Add($"Sadržaj računa ne postoji registrovan na portalu poreske uprave. Račun verovatno nije fiskalizovan ili efi.tax.gov.me portal nije dostupan");
                            var vs = new VerifyInvoiceQrCode(qrCodeText);
                            if (vs != null)
                            {
                                if (TipKnjigeDefault > 0)
                                {
                                    var tk = _tipoviKnjige.FirstOrDefault(x => x.TipKnjige == TipKnjigeDefault);
                                    if (tk != null)
                                    {
                                        TipKnjigeUra = tk;
                                        TipKnjige = tk.TipKnjige;
                                    }
                                }
                                // The whole price is taken to include 21% VAT. For 121.00, the
                                // base is 100.00 and the VAT is 21.00. For 10.00, the base is
                                // 8.2644…, the VAT rounds to 1.74, and the base is recomputed as
                                // 8.26, so base plus VAT always equals the total.
                                IznosRacuna = vs.Prc;
                                var osnovica = IznosRacuna / 1.21M;
                                IznosPdv = decimal.Round((IznosRacuna - osnovica), 2);
                                osnovica = (IznosRacuna - IznosPdv);
                                IznosPdv1 = IznosPdv;
                                // Replaces the tax rows with four rows, for rates 21, 7, 15 and 0.
                                // Only the 21% row carries amounts.
                                Porezi = new ObservableCollection<PoreziViewModel>(){
                                       new PoreziViewModel() { Osnovica=osnovica,Porez=IznosPdv, Stopa=21,Tarifa="P1",Konto="4700" },
                                       new PoreziViewModel() {  Osnovica=0M,Porez=0M, Stopa=7,Tarifa="P2",Konto="4710" },
                                       new PoreziViewModel() {  Osnovica=0M,Porez=0M,Stopa=15,Tarifa="P5",Konto="4750"},
                                       new PoreziViewModel() {  Osnovica=0M,Porez=0M, Stopa=00,Tarifa="0" }
                                };
                                // AssumeLocal treats a time without an offset as local, unlike the
                                // UTC parse above. The registration and due dates keep only the
                                // date part, and assigning Datum runs its period checks.
                                if (DateTime.TryParse(vs.DateTimeCreated, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeLocal, out DateTime result))
                                {
                                    DatumRacuna = result;
                                    Datum = result.Date;
                                    Dospece = result.Date;
                                }
                                Dokument = vs.Ord;
                                // pib switches from the value parsed earlier to the tax number in
                                // the QR data. It is used only if a new buyer object has to be
                                // built.
                                pib = vs.Tin;
                                // The QR code holds only the seller's (this firm's) tax number, so
                                // the receipt is taken as a cash sale, as one without a buyer is.
                                _kupac.Pib = "0000000000000";
                                // Searches partners by the all-zero tax number, the same number
                                // given to the "Gotovinski kupac" buyer later in this method.
                                var dobavljac = await _partnerRepository.GetDobavljacByPibAsync(_kupac.Pib);
                                if (_kupac == null)
                                {
                                    _kupac = new PartnerViewModel()
                                    {
                                        Pib = pib,
                                        Naziv = "otvorite novog kupca",
                                        Sifra = "0000",
                                    };
                                }
                                // Without a matching partner, the code is "0000" and the revenue
                                // account is the type default. With a match, the partner's details
                                // are copied, and its own account is used when it has one.
                                if (dobavljac == null)
                                {
                                    Partner = "0000";
                                    Kupac.Sifra = "0000";
                                    KontoPrihoda = _kontoPrihodaDefault;

                                }
                                else
                                {
                                    _kupac.Sifra = dobavljac.Partner;
                                    _kupac.Naziv = dobavljac.Naziv;
                                    _kupac.Mesto = dobavljac.Mesto;
                                    _kupac.KontoTroska = dobavljac.KontoTroska ?? _kontoPrihodaDefault;
                                    _kupac.Adresa = dobavljac.Adresa;
                                    // Reassigning Kupac raises the change notification and sets
                                    // Partner. The next line sets Partner to the same code again.
                                    Kupac = _kupac;
                                    Partner = dobavljac.Partner;
                                    KontoPrihoda = dobavljac.KontoTroska ?? _kontoPrihodaDefault;

                                }
                                return true;
                            }
                        }
                    }
                    else
                    {
                        // This branch runs when fetching is turned off. The QR record prepared
                        // above is saved to the archive store first, and then the fields are
                        // filled from the QR data just like the branch above.
                        var vs = new VerifyInvoiceQrCode(qrCodeText);
                        if (vs != null)
                        {
                            if (racunQr != null)
                            {
                                await arhiva.CreateRacunQr(racunQr);
                                arhivaId = racunQr.Id;
                            }
                            // When a default book type is configured, the matching choice replaces
                            // the type chosen from the options earlier.
                            if (TipKnjigeDefault > 0)
                            {
                                var tk = _tipoviKnjige.FirstOrDefault(x => x.TipKnjige == TipKnjigeDefault);
                                if (tk != null)
                                {
                                    TipKnjigeUra = tk;
                                    TipKnjige = tk.TipKnjige;
                                }
                            }
                            // Same 21%-inclusive split as above. For example, a price of 60.50
                            // gives a VAT of 10.50 and a base of 50.00.
                            IznosRacuna = vs.Prc;
                            var osnovica = IznosRacuna / 1.21M;
                            IznosPdv = decimal.Round((IznosRacuna - osnovica), 2);
                            osnovica = (IznosRacuna - IznosPdv);
                            IznosPdv1 = IznosPdv;
                            Porezi = new ObservableCollection<PoreziViewModel>(){
                                       new PoreziViewModel() { Osnovica=osnovica,Porez=IznosPdv, Stopa=21,Tarifa="P1",Konto="4700" },
                                       new PoreziViewModel() {  Osnovica=0M,Porez=0M, Stopa=7,Tarifa="P1",Konto="4710" },
                                       new PoreziViewModel() {  Osnovica=0M,Porez=0M,Stopa=15,Tarifa="P5",Konto="4750"},
                                       new PoreziViewModel() {  Osnovica=0M,Porez=0M, Stopa=00,Tarifa="0" }
                                };
                            if (DateTime.TryParse(vs.DateTimeCreated, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeLocal, out DateTime result))
                            {
                                DatumRacuna = result;
                                Datum = result.Date;
                                Dospece = result.Date;
                            }
                            BrojRacuna = vs.Ord;
                            Dokument = vs.Ord;
                            pib = vs.Tin;
                            // As above: the QR code's tax number is the seller's, not the buyer's.
                            _kupac.Pib = "0000000000000";
                            var dobavljac = await _partnerRepository.GetDobavljacByPibAsync(_kupac.Pib);
                            if (_kupac == null)
                            {
                                _kupac = new PartnerViewModel()
                                {
                                    Pib = pib,
                                    Naziv = "otvorite novog dobavljača",
                                    Sifra = "0000",
                                };
                            }
                            // Unlike the branch above, a found partner does not supply its own
                            // account here. The revenue account is always the type default.
                            if (dobavljac == null)
                            {
                                Partner = "0000";
                                Kupac.Sifra = "0000";
                                KontoPrihoda = _kontoPrihodaDefault;

                            }
                            else
                            {
                                _kupac.Sifra = dobavljac.Partner;
                                _kupac.Naziv = dobavljac.Naziv;
                                _kupac.Mesto = dobavljac.Mesto;
                                _kupac.Adresa = dobavljac.Adresa;
                                Kupac = _kupac;
                                Partner = dobavljac.Partner;
                                KontoPrihoda = _kontoPrihodaDefault;
                            }
                            return true;
                        }
                    }
                }
                else
                {
                    // The archived copy stands in for a fetched response, so the rest of the
                    // method handles both the same way.
                    _invoice = racunKes;
                }
                // Guards the code below, which dereferences _invoice throughout.
                if (_invoice == null)
                {
                    return false;
                }
                // The object is matched by the invoice's business-unit code first, and by the
                // options' object code second.
                var objekat = ObjektiLista.FirstOrDefault(x => x.BuCode == _invoice.BusinessUnit);
                if (objekat == null)
                {
                    objekat = ObjektiLista.FirstOrDefault(x => x.Sifra == _opcije.ObjekatKif);
                }

                // With no object match, the code falls back to the static default, and the revenue
                // account that is already set is kept. A notification asks the user to add the
                // object to the lookup tables.
                if (objekat == null)
                {
                    Notifications.Add("Objekat nije pronađen u bazi, molimo da ga dodate u šifarnike objekata");
                    Objekat = ObjekatDefault ?? "";
                    KontoPrihoda = _kontoPrihoda ?? _kontoPrihodaDefault;
                }
                else if (tip == TipImportaIzlazniRacunQr.Ventus)
                {
                    // Ventus and Flexy keep the revenue account already chosen, which may be the
                    // one the Objekat setter has just copied from the object. Other types
                    // explicitly use the object's account.
                    Objekat = objekat?.Sifra ?? ObjekatDefault ?? "01";
                    KontoPrihoda = _kontoPrihoda ?? _kontoPrihodaDefault;
                }
                else if (tip == TipImportaIzlazniRacunQr.Flexy)
                {
                    Objekat = objekat?.Sifra ?? ObjekatDefault ?? "1";
                    KontoPrihoda = _kontoPrihoda ?? _kontoPrihodaDefault;
                }
                else
                {
                    Objekat = objekat.Sifra ?? ObjekatDefault ?? "";
                    KontoPrihoda = objekat.KontoPrihod;
                }


                // Applied after the object is chosen, so a configured default book type overrides
                // the one taken from the options.
                if (TipKnjigeDefault > 0)
                {
                    var tk = _tipoviKnjige.FirstOrDefault(x => x.TipKnjige == TipKnjigeDefault);
                    if (tk != null)
                    {
                        TipKnjigeUra = tk;
                        TipKnjige = tk.TipKnjige;
                    }
                }
                // The seller's data goes into Dobavljac. An existing Dobavljac is updated in place
                // rather than replaced.
                if (_invoice.Seller != null)
                {
                    if (Dobavljac == null)
                    {
                        Dobavljac = new PartnerViewModel()
                        {
                            Naziv = _invoice.Seller.Name,
                            Mesto = _invoice.Seller.Town,
                            Pib = _invoice.Seller.IdNum,
                            Adresa = _invoice.Seller.Address
                        };
                    }
                    else
                    {
                        Dobavljac.Naziv = _invoice.Seller.Name;
                        Dobavljac.Mesto = _invoice.Seller.Town;
                        Dobavljac.Pib = _invoice.Seller.IdNum;
                        Dobavljac.Adresa = _invoice.Seller.Address;
                    }
                }
                // When the invoice has no buyer, a cash buyer "Gotovinski kupac" is created with
                // an all-zero tax number. That number then finds no partner unless a partner with
                // that tax number exists.
                if (_invoice.Buyer != null)
                {
                    if (Kupac == null)
                    {
                        Kupac = new PartnerViewModel()
                        {
                            Naziv = _invoice.Buyer.Name,
                            Mesto = _invoice.Buyer.Town,
                            Pib = _invoice.Buyer.IdNum,
                            Adresa = _invoice.Buyer.Address,
                        };
                    }
                    else
                    {
                        Kupac.Naziv = _invoice.Buyer.Name;
                        Kupac.Mesto = _invoice.Buyer.Town;
                        Kupac.Pib = _invoice.Buyer.IdNum;
                        Kupac.Adresa = _invoice.Buyer.Address;
                    }
                }
                else
                {
                    Kupac = new PartnerViewModel()
                    {
                        Naziv = "Gotovinski kupac",
                        Mesto = ".",
                        Pib = "0000000000000",
                        Adresa = "."
                    };
                }

                // The partner code is looked up by the buyer's tax number. Without a match, both
                // Partner and Kupac.Sifra become "0000".
                var kupacPartner = await _partnerRepository.GetDobavljacByPibAsync(Kupac.Pib);
                if (kupacPartner == null)
                {
                    Partner = "0000";
                    Kupac.Sifra = "0000";
                }
                else
                {
                    Kupac.Sifra = kupacPartner.Partner;
                    Partner = kupacPartner.Partner;
                }
                // Invoice times are converted to local time. The due date falls back from
                // PayDeadline to the creation time, and then to today.
                var d = _invoice.DateTimeCreated ?? DateTime.Today;
                DatumRacuna = d.ToLocalTime();
                d = _invoice.PayDeadline ?? _invoice.DateTimeCreated ?? DateTime.Today;
                d = d.ToLocalTime();
                Dospece = d.Date;
                // The Valutu option registers the document with today's date. Any other setting
                // uses the invoice date. Either way the Datum setter validates the result against
                // the working year and the VAT lock.
                Datum = _opcije.Datum == DatumOpcije.Valutu ? DateTime.Today : DatumRacuna.Date;
                // The total is set before the VAT, so the VAT check compares against this
                // invoice's total.
                IznosRacuna = _invoice.TotalPrice;
                IznosPdv = _invoice.TotalVATAmount ?? 0M;
                BrojRacuna = _invoice.InvoiceOrderNumber.ToString();
                BrojFiskalRacuna = _invoice.InvoiceNumber;
                // The document number is taken from the field just set from the invoice's order
                // number.
                Dokument = _brojRacuna;

                #region STAVKE                


                // Items are appended to Stavke as it stands, numbered from 0 in invoice order.
                // Nothing here clears the collection first.
                if (_invoice.Items.Any())
                {
                    int id = 0;
                    foreach (var item in _invoice.Items)
                    {
                        decimal stopa = item.VatRate ?? 0M;

                        string sifra = item.Code;
                        // Empty codes and the values "false" and "0", in any case, count as no
                        // code. The "#" characters and the surrounding spaces are then removed, so
                        // " #123 " becomes "123".
                        if (string.IsNullOrWhiteSpace(sifra) || sifra.ToLower() == "false" || sifra.ToLower() == "0")
                        {
                            sifra = "";
                        }
                        sifra = sifra.Replace("#", "");
                        sifra = sifra.Trim();
                        StavkeViewModel stavka = new StavkeViewModel()
                        {
                            Id = id++,
                            Code = sifra,
                            Name = item.Name?.Trim(),
                            Unit = item.Unit?.Trim(),
                            Quantity = item.Quantity,
                            ExemptFromVat = item.ExemptFromVat,
                            PriceAfterVat = item.PriceAfterVat,
                            PriceBeforeVat = item.PriceBeforeVat,
                            Rebate = item.Rebate ?? 0m,
                            RebateReducing = item.RebateReducing ?? false,
                            UnitPriceAfterVat = item.UnitPriceAfterVat,
                            UnitPriceBeforeVat = item.UnitPriceBeforeVat,
                            VatAmount = item.VatAmount,
                            VatRate = stopa,
                            Artikal = sifra,
                            Sifra = _opcije.GetSifraPoStopiPdv(stopa),
                            Tarifa = _opcije.GetTarifaPoStopiPdv(stopa, item.ExemptFromVat),
                        };
                        // An item without a code uses its rate-based code as its article, so every
                        // item has an Artikal.
                        if (sifra.Length == 0) stavka.Artikal = stavka.Sifra.ToString();
                        Stavke.Add(stavka);
                    }
                }
                // These accumulate VAT by bucket: above 19% goes to the first, exactly 15% to the
                // third, and other rates above 5% to the second. The rates default to 21, 7 and 15
                // when no item falls into a bucket.
                decimal iznosPdv1 = 0, iznosPdv2 = 0, iznosPdv3 = 0;
                decimal stopaPdv = 21, stopaPdv2 = 7, stopaPdv3 = 15;
                // Fetched once for the 21% bucket. The 7% and 15% tariffs are fetched for each
                // item or tax row that needs them.
                Tarife stopa1 = await _lookupsRepository.GetTarifaAsync("P1");
                // Without a summary of taxes by rate, the rows are built by adding the items up
                // per rate. Rates of 5% or less get a row but no bucket and no tariff.
                if (_invoice.SameTaxes == null || _invoice.SameTaxes.Count() == 0)
                {
                    if (_invoice.Items != null && _invoice.Items.Count() > 0)
                    {
                        bool noviPorez = false;
                        foreach (var item in _invoice.Items)
                        {
                            var porez = new PoreziViewModel()
                            {
                                Osnovica = 0M,
                                Porez = 0M,
                                Stopa = item.VatRate ?? 0M
                            };
                            // A row with the same rate is reused and its totals grow. For example,
                            // two 21% items with bases 20 and 10 and VAT 4.20 and 2.10 give one
                            // row with a base of 30 and VAT of 6.30.
                            var p = Porezi.FirstOrDefault(x => x.Stopa == porez.Stopa);
                            if (p != null)
                            {
                                porez = p;
                                noviPorez = false;
                            }
                            else
                            {
                                noviPorez = true;
                                porez.Porez = 0;
                                porez.Stopa = item.VatRate ?? 0M;
                            }
                            porez.Porez += item.VatAmount ?? 0M;
                            porez.Osnovica += item.PriceBeforeVat;
                            if (porez.Stopa > 19M)
                            {
                                iznosPdv1 += item.VatAmount ?? 0M;
                                stopaPdv = porez.Stopa;
                                porez.Tarifa = stopa1.Tarifa;
                                porez.Konto = stopa1.KontoIzlazniPdv;
                            }
                            else if (porez.Stopa == 15M)
                            {
                                iznosPdv3 += item.VatAmount ?? 0M;
                                stopaPdv3 = porez.Stopa;
                                var stop = await _lookupsRepository.GetTarifaAsync("P5");
                                if (stop != null)
                                {
                                    porez.Tarifa = stop.Tarifa;
                                    porez.Konto = stop.KontoIzlazniPdv;
                                }
                                porez.Tarifa = stop?.Tarifa;
                                porez.Konto = stop?.KontoIzlazniPdv;
                            }
                            else if (porez.Stopa > 5M)
                            {
                                iznosPdv2 += item.VatAmount ?? 0M;
                                stopaPdv2 = porez.Stopa;
                                var stop = await _lookupsRepository.GetTarifaAsync("P2");
                                if (stop != null)
                                {
                                    porez.Tarifa = stop.Tarifa;
                                    porez.Konto = stop.KontoIzlazniPdv;
                                }
                            }
                            if (noviPorez)
                            {
                                Porezi.Add(porez);
                            }
                        }
                    }
                }
                else
                {
                    // With a summary of taxes, each entry becomes its own row, in order and
                    // without merging. Null amounts and rates count as 0.
                    foreach (var po in _invoice.SameTaxes)
                    {
                        var porez = new PoreziViewModel()
                        {
                            Osnovica = po.PriceBeforeVat ?? 0M,
                            Porez = po.VatAmount ?? 0M,
                            Stopa = po.VatRate ?? 0M
                        };
                        if (porez.Stopa > 19M)
                        {
                            iznosPdv1 += porez.Porez;
                            stopaPdv = porez.Stopa;
                            porez.Tarifa = stopa1.Tarifa;
                            porez.Konto = stopa1.KontoIzlazniPdv;
                        }
                        if (porez.Stopa == 15M)
                        {
                            iznosPdv3 += porez.Porez;
                            stopaPdv3 = porez.Stopa;
                            var stop = await _lookupsRepository.GetTarifaAsync("P5");
                            if (stop != null)
                            {
                                porez.Tarifa = stop.Tarifa;
                                porez.Konto = stop.KontoIzlazniPdv;
                            }
                            porez.Tarifa = stop?.Tarifa;
                            porez.Konto = stop?.KontoIzlazniPdv;
                        }
                        else if (porez.Stopa > 5M)
                        {
                            iznosPdv2 += porez.Porez;
                            stopaPdv2 = porez.Stopa;
                            var stop = await _lookupsRepository.GetTarifaAsync("P2");
                            if (stop != null)
                            {
                                porez.Tarifa = stop.Tarifa;
                                porez.Konto = stop.KontoIzlazniPdv;
                            }
                        }
                        Porezi.Add(porez);
                    }
                }
                // The bucket totals and rates are published to their properties only after every
                // item or tax row has been processed.
                IznosPdv1 = iznosPdv1;
                IznosPdv2 = iznosPdv2;
                IznosPdv3 = iznosPdv3;
                StopaPdv = stopaPdv;
                StopaPdv2 = stopaPdv2;
                StopaPdv3 = stopaPdv3;
                #endregion
                // The archived copy holds the original QR text and this firm's tax number. An Id
                // taken from an earlier archive hit prevents a second copy from being created.
                var invoice = _mapper.Map<VelriTec.Arhiva.Invoice>(_invoice);
                invoice.QrCode = qrCodeText;
                invoice.Pib = NorvovikSys.FirmaP.Pib;
                invoice.DateTimeCreated = _invoice.DateTimeCreated.HasValue ? (DateTimeOffset?)_invoice.DateTimeCreated.Value : null;
                invoice.PayDeadline = _invoice.PayDeadline.HasValue ? (DateTimeOffset?)_invoice.PayDeadline.Value : null;
                invoice.Id = arhivaId;
                if (String.IsNullOrWhiteSpace(invoice.Id))
                {
                    await arhiva.CreateAsync(invoice);
                }
            }
            catch (UnauthorizedException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {

                throw ex;
            }

            return true;
        }

        
        #region UNOS KALKULACIJE I VP
        /// <summary>
        /// Converts the imported state into a calculation document. The header's IznosPdv takes
        /// only the first-bucket VAT, and the other buckets go into IznosPdv2 and IznosPdv3. The
        /// item ids are negative (-1, -2, …).
        /// </summary>
        public Kalkulacija ToKalkulacija()
        {
            IzlazniRacunViewModel v = this;

            Kalkulacija kalk = new Kalkulacija
            {
                Id = -1,
                Datum = v.Datum,
                DatumFakture = v.DatumRacuna,
                Dospece = v.Dospece,
                Iznos = v.IznosRacuna,
                IznosPdv = v.IznosPdv1,
                IznosPdv2 = v.IznosPdv2,
                IznosPdv3 = v.IznosPdv3,
                TipkPdv = v.TipKnjige,
                TipuPdv = 1, //redovna faktura
                BrFakture = v.Dokument,
                Partner = v.Partner,
                Knjizeno = false,
                Promena = 105,
                StopaPdv = v.StopaPdv,
                StopaPdv2 = v.StopaPdv2,
                StopaPdv3 = v.StopaPdv3,
                Objekat = v.Objekat,
                Dokument = v.Dokument,
                Protokol = 0,
                Placanje = 1,
                Placeno = 0,
                Ikof = v.Ikof
            };
            int id = 1;
            foreach (var item in v.Stavke)
            {
                decimal stopaPdv = item.VatRate ?? 0m;
                string jm = item.Unit;
                // An empty unit becomes "kom", and longer units are cut to three characters, so
                // "komad" becomes "kom" while "kg" stays as it is.
                if (String.IsNullOrWhiteSpace(jm)) { jm = "kom"; }
                if (jm.Length > 3)
                {
                    jm = jm.Substring(0, 3);

                }
                // The option CodeSaUlaznogRacuna chooses between the receipt's own item code and
                // the resolved article. Cena uses the item's own price when it is positive,
                // otherwise the unit price after VAT rounded half to even, so 12.345 becomes
                // 12.34.
                var kalkStavka = new KalkulacijaStavka
                {
                    KalkulacijaId = -1,
                    Id = -id,
                    Artikal = _opcije.CodeSaUlaznogRacuna ? item.Code : item.Artikal,
                    Sifra = item.Sifra,
                    Naziv = item.Name,
                    Kolicina = item.Quantity,
                    FakCena = item.UnitPriceBeforeVat,
                    NabCena = item.UnitPriceBeforeVat,
                    Rabat = item.Rebate ?? 0M,
                    PdrIzn = item.VatAmount ?? 0M,
                    Marza = 0M,
                    MarzaPr = 0M,
                    Stopa = item.VatRate ?? 0m,
                    StopaPdv = item.VatRate ?? 0m,
                    Cena = item.Cena > 0M ? item.Cena : decimal.Round(item.UnitPriceAfterVat, 2),
                    Jm = jm,
                    Knjizeno = false,
                    Republicki = stopaPdv,
                    Tarifa = item.Tarifa
                };
                kalk.Stavke.Add(kalkStavka);
                id++;
            }
            return kalk;
        }

        /// <summary>
        /// Same mapping as ToKalkulacija, except that BrFakture takes the invoice number instead of
        /// the document. Each item also carries its code as Barkod and its VAT amount as RIzn.
        /// </summary>
        public KalkulacijaVp ToKalkulacijaVp()
        {
            IzlazniRacunViewModel v = this;
            KalkulacijaVp kalk = new KalkulacijaVp
            {
                Id = -1,
                Datum = v.Datum,
                DatumFakture = v.DatumRacuna,
                Dospece = v.Dospece,
                Iznos = v.IznosRacuna,
                IznosPdv = v.IznosPdv1,
                TipkPdv = v.TipKnjige,
                TipuPdv = 1, //redovna faktura
                BrFakture = v.BrojRacuna,
                Partner = v.Partner,
                Knjizeno = false,
                Promena = 125,
                IznosPdv2 = v.IznosPdv2,
                IznosPdv3 = v.IznosPdv3,
                StopaPdv = v.StopaPdv,
                StopaPdv2 = v.StopaPdv2,
                StopaPdv3 = v.StopaPdv3,
                Objekat = v.Objekat,
                Dokument = v.Dokument,
                Protokol = 0,
                Placanje = 1,
                Placeno = 0,
                Ikof = v.Ikof
            };
            int id = 1;
            foreach (var item in v.Stavke)
            {

                decimal stopaPdv = item.VatRate ?? 0m;
                string jm = item.Unit;
                if (String.IsNullOrWhiteSpace(jm)) { jm = "kom"; }
                // Same unit rule as above: "kom" when empty, and at most three characters.
                if (jm.Length > 3)
                {
                    jm = jm.Substring(0, 3);

                }
                var kalkStavka = new KalkulacijaVpStavka
                {
                    KalkulacijaId = -1,
                    Id = -id,
                    Artikal = _opcije.CodeSaUlaznogRacuna ? item.Code : item.Artikal,
                    Barkod = item.Code,
                    Sifra = item.Sifra,
                    Kolicina = item.Quantity,
                    Naziv = item.Name,
                    FakCena = item.UnitPriceBeforeVat,
                    NabCena = item.UnitPriceBeforeVat,
                    Rabat = item.Rebate ?? 0M,
                    Stopa = item.VatRate ?? 0m,
                    StopaPdv = item.VatRate ?? 0m,
                    Cena = item.Cena > 0M ? item.Cena : decimal.Round(item.UnitPriceAfterVat, 2),
                    Jm = jm,
                    Knjizeno = false,
                    PdrIzn = item.VatAmount ?? 0M,
                    Marza = 0M,
                    MarzaPr = 0M,
                    Republicki = stopaPdv,
                    RIzn = item.VatAmount ?? 0M,
                    Tarifa = item.Tarifa
                };
                kalk.Stavke.Add(kalkStavka);
                id++;
            }
            return kalk;
        }

        /// <summary>
        /// Writes one output-VAT book record from the current state and returns a message for the
        /// user. It refuses to write a record when this partner and book type already have a record
        /// with the same document and date. The returned text says whether the insert succeeded.
        /// </summary>
        internal async Task<string> KreirajIra()
        {
            // Resolved again here when the field is null, so the method works even if the
            // repository field was never set.
            if (_iraRepository == null) _iraRepository = Servisi.ServiceProvider.GetRequiredService<IIraRepository>(); ;
            IzlazniRacunViewModel v = this;
            var datum = v.Datum;
            var dospece = Dospece;
            var porezi = v.Porezi.Sum(x => x.Porez);
            Ira ira = new Ira
            {
                Dokument = this.Dokument,
                Datum = datum,
                IznosRn = v.IznosRacuna,
                PorObvez = 0,
                OsnObvez = 0,
                PorPotr = 0,
                OsnPotr = 0,
                PorPotrNs = 0,
                OsnPotrNs = 0,
                NePodl = 0,
                Oslob = 0,
                Nulta = 0,
                PorObvezNs = 0,
                OsnObvezNs = 0,
                OsnovicaNs = 0,
                PorObvezSs = 0,
                OsnObvezSs = 0,
                OsnovicaSs = 0,
                KontoKd = this.KontoDobavljaca,
                Konto = this.KontoPrihoda,
                KontoPr7 = KontoPrihoda + "7",
                KontoPr15 = KontoPrihoda + "15",
                Dospece = dospece,
                Partner = this.Partner,
                Naziv = v.Kupac.Naziv,
                Pib = String.IsNullOrEmpty(v.Kupac.PdvBroj) ? v.Kupac.Pib : v.Kupac.PdvBroj,
                Tip = this.TipKnjige ?? 1,
                Ikof = this.Ikof,
                Objekat = Objekat,
                Napomena = v.BrojFiskalRacuna,
            };
            ira.OsnObvezSs = 0;
            ira.PorObvezSs = 0;
            ira.OsnObvez = 0;
            ira.PorObvez = 0;
            // Each tax row goes to one column pair by rate: 0 to Oslob, 15 to the Ss columns,
            // above 19 to the main columns, and below 11 to the Ns columns. Assignment replaces
            // any earlier value, so the last row with a given rate wins.
            foreach (var item in v.Porezi)
            {
                if (item.Stopa == 0) { ira.Oslob = item.Osnovica; }
                else if (item.Stopa == 15) { ira.OsnObvezSs = item.Osnovica; ira.PorObvezSs = item.Porez; }
                else if (item.Stopa > 19) { ira.OsnObvez = item.Osnovica; ira.PorObvez = item.Porez; }
                else if (item.Stopa < 11)
                {
                    // For the reduced rate, OsnovicaNs holds base plus tax. A base of 100 with 7
                    // of tax gives 107.
                    ira.OsnObvezNs = item.Osnovica;
                    ira.PorObvezNs = item.Porez;
                    ira.OsnovicaNs = item.Osnovica + item.Porez;
                }
            }
            // Numbered per book type from the repository before the duplicate check runs.
            ira.RedBroj = await _iraRepository.NextRedBroj(ira.Tip);
            // Records from this partner and book type dated on or after the registration date are
            // fetched. A duplicate needs both the same document and the same date.
            var iras = await _iraRepository.GetByFilter(new PdvFilterInput()
            {
                Partner = ira.Partner,
                Tip = ira.Tip,
                OdDatuma = datum
            });
            if (iras != null && iras.Any())
            {
                var duplikati = iras.Where(x => x.Dokument == ira.Dokument && x.Datum == ira.Datum);
                if (duplikati != null && duplikati.Any())
                {
                    return "Postoji dokument u knjizi izlaznih računa, dupliranje nije dozvoljeno";
                }
            }

            // The repository's return value decides the message: above zero counts as a completed
            // import.
            if (await _iraRepository.CreateAsync(ira) > 0)
            {
                return $"Završen Import dokumenta";
            }
            else
            {
                return "Import dokumenta nije urađen";
            }
        }

        /// <summary>
        /// Reloads only when the cached list is empty or a refresh is requested. A null result
        /// keeps the previous list, and the list is sorted by account code.
        /// </summary>
        public async Task<List<KontniPlan>> OtvoriKontniPlanAsync(bool refresh = false)
        {
            if (KontniPlanLista == null || KontniPlanLista.Count() == 0 || refresh)
            {
                var kpList = await _lookupsRepository.GetKontniPlanAsync();
                if (kpList != null)
                {
                    KontniPlanLista = kpList.OrderBy(x => x.Konto).ToList().ToList();
                }
            }
            return KontniPlanLista;
        }

        /// <summary>
        /// When the list is loaded, the object is set from the options only if none is chosen yet.
        /// When the cached list is used, the options' object always replaces the current one. In
        /// both cases the Objekat setter copies that object's revenue account.
        /// </summary>
        public async Task<List<Objekti>> OtvoriObjekatAsync(bool refresh = false)
        {
            if (ObjektiLista == null || ObjektiLista.Count() == 0 || refresh)
            {
                var sList = await _lookupsRepository.GetObjektiAsync();
                if (sList != null)
                {
                    ObjektiLista = sList.OrderBy(x => x.Sifra).ToList().ToList();
                }
                if(String.IsNullOrEmpty(_objekat))
                    Objekat = _opcije.ObjekatKif;
            }
            else
            {
                Objekat = _opcije.ObjekatKif;
            }
            return ObjektiLista;
        }

        /// <summary>
        /// Same caching as the chart of accounts: the list is sorted by tariff and kept unchanged
        /// when the repository returns null.
        /// </summary>
        public async Task<List<Tarife>> OtvoriTarifeAsync(bool refresh = false)
        {
            if (TarifeLista == null || TarifeLista.Count() == 0 || refresh)
            {
                var tList = await _lookupsRepository.GetTarifeAsync();
                if (tList != null)
                {
                    TarifeLista = tList.OrderBy(x => x.Tarifa).ToList().ToList();
                }
            }
            return TarifeLista;
        }

        /// <summary>
        /// Asks the repository for the next free partner code, for example before a new buyer is
        /// created.
        /// </summary>
        internal async Task<string> NovaSifraKupca()
        {
            return await _partnerRepository.NextSifraPartneraAsync();
        }

        /// <summary>
        /// Inserts the current buyer as a new customer. The code the repository returns replaces
        /// both Partner and the buyer's Sifra, so later documents refer to the stored customer.
        /// </summary>
        internal async Task KreirajKupcaCmd()
        {
            var k = new KupacDto()
            {
                Partner = _kupac.Sifra,
                Naziv = _kupac.Naziv,
                Mesto = _kupac.Mesto,
                Ulica = _kupac.Adresa,
                Pib = _kupac.Pib,
                Pdv = _kupac.PdvBroj
            };
            var sifra = await _partnerRepository.InsertKupcaAsync(k);
            Partner = sifra;
            Kupac.Sifra = sifra;
        }

        /// <summary>
        /// Stores the tax number on an existing partner and replaces Kupac with the partner as
        /// returned. The Kupac setter already updates Partner, and the following line sets it to
        /// the same code again.
        /// </summary>
        internal async Task<PartnerViewModel> UpisKupcaCmd(string sifra, string pib)
        {
            var partner = await _partnerRepository.UpdatePartnerPib(sifra, pib);
            Kupac = new PartnerViewModel()
            {
                Sifra = partner.Partner,
                Naziv = partner.Naziv,
                Pib = partner.Pib,
                PdvBroj = partner.Pdv,
                Mesto = partner.Mesto,
                Adresa = partner.Ulica,
                KontoTroska = partner.KontoTroska
            };
            Partner = partner.Partner;
            return Kupac;
        }
        #endregion
    }
}
