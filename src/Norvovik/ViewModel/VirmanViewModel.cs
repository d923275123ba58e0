/*
 * Edits one Virman record through a DevExpress POCO view model. Load copies the record into
 * bindable properties, and on save ToVirman builds a new record from them. Instances must be made
 * through Create so the generated proxy raises change notifications, runs the On…Changed callbacks
 * and exposes Save, SaveAndClose and Revert as commands gated by CanSave. Saving inserts or
 * updates through the repository and then broadcasts a SaveMessage, while reverting reloads the
 * record last kept in _virman.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using VelriTec.Data;
using VelriTec.Models;
using Norvovik.Util;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace Norvovik.ViewModel
{
    [POCOViewModel]
    public class VirmanViewModel : IEditableObject
    {
        /// <summary>
        /// This is the record last loaded or saved, so Revert returns to the state at construction
        /// or at the most recent save.
        /// </summary>
        Virman _virman;

        readonly IVirmanRepository _virmanRepository;

        // вредности за дужине поља преузети из модела !!!
        public const int ZrLength = 20;
        public const int Sifra1Length = 3;
        public const int ZiroLength = 20;
        public const int MestoLength = 12;
        public const int ValutaLength = 3;
        public const int VFirmaLength = 35;
        public const int SedisteLength = 35;
        public const int Opis1Length = 35;
        public const int Opis2Length = 35;
        public const int Opis3Length = 35;
        public const int Naz1Length = 35;
        public const int Naz2Length = 35;
        public const int Mest1Length = 35;
        public const int Sifra21Length = 2;
        public const int Sifra22Length = 20;
        public const int SPoziv1Length = 2;
        public const int SPoziv2Length = 20;
        public const int IkofLength = 32;

        [Browsable(false)]
        public int Id { get; set; }

        [Display(Name = "Selektovan")]
        public virtual bool Ok { get; set; }

        [MaxLength(ZrLength), Required]
        [Display(Name = "Tekući račun platioca (Zr)")]
        public string ZiroRacunPlatioca { get; set; }

        [MaxLength(Sifra1Length)]
        [Display(Name = "Šifra plaćanja")]
        public string SifraPlacanja { get; set; }

        [DisplayFormat(DataFormatString = "{0:n2}", ApplyFormatInEditMode = true)]
        [Range(0.01, 1000000, ErrorMessage = "Dozvoljen opseg 0,01 - 100.000.000,00"), Required]
        public virtual decimal Iznos { get; set; }

        /// <summary>
        /// The proxy calls this after Iznos changes, and it re-queries the Save and SaveAndClose
        /// commands so their enabled state follows CanSave, but only once ZiroRacunPlatioca is
        /// non-null.
        /// </summary>
        protected void OnIznosChanged()
        {
            if (ZiroRacunPlatioca != null)
            {
                this.RaiseCanExecuteChanged(x => x.Save());
                this.RaiseCanExecuteChanged(x => x.SaveAndClose());
            }
        }

        [MaxLength(ZiroLength), Required]
        [Display(Name = "Žiro račun primaoca")]
        public virtual string ZiroRacunPrimaoca { get; set; }

        /// <summary>
        /// The recipient account is trimmed as it is entered, so CanSave's length check and the
        /// saved Ziro see no surrounding spaces; both save commands are then refreshed.
        /// </summary>
        protected void OnZiroRacunPrimaocaChanged()
        {
            if (ZiroRacunPrimaoca != null)
            {
                ZiroRacunPrimaoca = ZiroRacunPrimaoca.Trim();
                this.RaiseCanExecuteChanged(x => x.Save());
                this.RaiseCanExecuteChanged(x => x.SaveAndClose());
            }
        }

        [MaxLength(MestoLength)]
        public virtual string Mesto { get; set; }

        [Display(Name = "Datum uplate"), DataType(DataType.Date), DisplayFormat(DataFormatString = "{0:dd.MM.yyyy}", ApplyFormatInEditMode = true)]
        public virtual DateOnly DatumUplate { get; set; }

        [Display(Name = "Datum izvršenja"), DataType(DataType.Date), DisplayFormat(DataFormatString = "{0:dd.MM.yyyy}", ApplyFormatInEditMode = true)]
        public virtual DateOnly DatumValute { get; set; }

        /// <summary>
        /// This is read-only and always EUR, and ToVirman writes it into every saved record.
        /// </summary>
        [MaxLength(ValutaLength)]
        public virtual string Valuta { get; } = "EUR";

        [MaxLength(VFirmaLength), Display(Name = "Naziv firme platioca")]
        public virtual string NazivPlatioca { get; set; }

        [MaxLength(SedisteLength), Display(Name = "Sedište platioca")]
        public virtual string Sediste { get; set; }

        /// <summary>
        /// Opis plaćanja, konkatenacija opis1 i opis2
        /// </summary>
        [MaxLength(Opis3Length * 3)]
        public virtual string Opis { get; set; }

        /// <summary>
        /// The limit is 35 + 35 = 70, matching the two 35-character fields Naz1 and Naz2 that
        /// ToVirman splits the name into.
        /// </summary>
        [MaxLength(Naz1Length + Naz2Length), Display(Name = "Naziv primaoca")]
        public virtual string NazivPrimaoca { get; set; }

        [MaxLength(Mest1Length), Display(Name = "Mesto primaoca")]
        public virtual string MestoPrimaoca { get; set; }

        [MaxLength(Sifra21Length)]
        public virtual string ModelZaduzenja { get; set; }

        [MaxLength(Sifra22Length)]
        public virtual string PozivNaBrojZaduzenja { get; set; }

        [MaxLength(SPoziv1Length)]
        public virtual string ModelOdobrenja { get; set; }

        [MaxLength(SPoziv2Length)]
        public virtual string PozivNaBrojOdobrenja { get; set; }

        [MaxLength(IkofLength), Display(Name = "Ikof")]
        public virtual string Ikof { get; set; }

        /// <summary>
        /// Create() uses this constructor, which starts from VirmanBlanko, an unsaved record
        /// prefilled with the company's data.
        /// </summary>
        protected VirmanViewModel() : this(VirmanBlanko)
        {
            _virmanRepository = Servisi.ServiceProvider.GetRequiredService<IVirmanRepository>();
        }

        /// <summary>
        /// When konekcija is given, the repository is pointed at it before anything loads, and a
        /// null virman throws before Load runs.
        /// </summary>
        protected VirmanViewModel(Virman virman, string konekcija = null)
        {
            _virmanRepository = Servisi.ServiceProvider.GetRequiredService<IVirmanRepository>();
            if (konekcija != null)
            {
                _virmanRepository.OtvoriKonekciju(konekcija);
            };
            _virman = virman ?? throw new ArgumentNullException(nameof(virman), "Virman mora biti prosleđen");
            Load(virman);
        }

        /// <summary>
        /// Prazan virman sa postavljenim podacima firme platioca
        /// </summary>
        public static Virman VirmanBlanko
        {
            get
            {
                // Every read builds a fresh record from NorvovikSys.FirmaP; its Id of 0 makes the
                // first save an insert, and both dates default to today.
                FirmaPodaci firmaPodaci = NorvovikSys.FirmaP;
                return new Virman
                {
                    Id = 0,
                    Zr = firmaPodaci.ZiroRacun,
                    VFirma = firmaPodaci.Naziv,
                    Ziro = string.Empty,
                    Naz1 = string.Empty,
                    Opis1 = "Po računu",
                    Sifra1 = "120",
                    Sifra22 = firmaPodaci.Pib,
                    DatValuta = DateTime.Today,
                    Dat_Up = DateTime.Today,
                    Mesto = firmaPodaci.Mesto,
                    Mest1 = firmaPodaci.Mesto,
                    Sediste = firmaPodaci.Mesto
                };
            }
        }

        /// <summary>
        /// Empty strings replace null for the accounts, names and description, and "120" replaces a
        /// missing Sifra1; _virman is also replaced, because CancelEdit reloads from it.
        /// </summary>
        private void Load(Virman virman)
        {
            _virman = virman;
            Id = virman.Id;
            ZiroRacunPlatioca = virman.Zr ?? string.Empty;
            NazivPlatioca = virman.NazivPlatioca ?? string.Empty;
            SifraPlacanja = virman.Sifra1 ?? "120";
            Iznos = virman.Iznos;
            ZiroRacunPrimaoca = virman.Ziro ?? string.Empty;
            // Mesto reads the record's Mesto and MestoPrimaoca reads Mest1, as ToVirman writes them
            // back.
            Mesto = virman.Mesto;
            // The time parts are dropped here, and ToVirman restores them as midnight.
            DatumUplate = DateOnly.FromDateTime(virman.Dat_Up);
            DatumValute = DateOnly.FromDateTime(virman.DatValuta);
            Ok = virman.Ok;
            Sediste = virman.Sediste;
            Opis = virman.OpisPlacanja ?? string.Empty;
            NazivPrimaoca = virman.NazivPrimaoca;
            MestoPrimaoca = virman.Mest1;
            ModelZaduzenja = virman.Sifra21;
            PozivNaBrojZaduzenja = virman.Sifra22;
            ModelOdobrenja = virman.S_Poziv1;
            PozivNaBrojOdobrenja = virman.S_Poziv2;
            Ikof = virman.Ikof;
        }

        /// <summary>
        /// Both factories go through ViewModelSource.Create so the caller gets the generated proxy;
        /// plain construction would give no change callbacks, commands or services.
        /// </summary>
        public static VirmanViewModel Create() => ViewModelSource.Create(() => new VirmanViewModel());

        public static VirmanViewModel Create(Virman virman1, string konekcija = null) => ViewModelSource.Create(() => new VirmanViewModel(virman1, konekcija));

        /// <summary>
        /// The proxy overrides this getter to locate the service, searching parent view models
        /// first, while this class by itself returns null.
        /// </summary>
        [ServiceProperty(SearchMode = ServiceSearchMode.PreferParents)]
        protected virtual IMessageBoxService MessageBoxService { get { return null; } }

        /// <summary>
        /// A new record is built instead of updating _virman, and long texts are split into
        /// 35-character fields. For a 50-character NazivPlatioca, VFirma gets characters 0–34 and
        /// VFirma1 the remaining 15; for an 80-character Opis, Opis1 gets 0–34, Opis2 gets 35–69,
        /// and the last 10 are not written.
        /// </summary>
        public Virman ToVirman()
        {
            return new Virman
            {
                Id = Id,
                Zr = ZiroRacunPlatioca,
                Sifra1 = SifraPlacanja,
                Iznos = Iznos,
                Ziro = ZiroRacunPrimaoca,
                Mesto = Mesto,
                Dat_Up = DatumUplate.ToDateTime(TimeOnly.MinValue),
                Ok = Ok,
                DatValuta = DatumValute.ToDateTime(TimeOnly.MinValue),
                Valuta = Valuta,
                VFirma = NazivPlatioca?[..Math.Min(NazivPlatioca.Length, VFirmaLength)],
                VFirma1 = NazivPlatioca != null && NazivPlatioca.Length > 35 ? NazivPlatioca[35..] : "",
                Sediste = Sediste,
                Opis1 = Opis?[..Math.Min(Opis.Length, Opis1Length)],
                Opis2 = Opis != null && Opis.Length > 35 ? Opis.Substring(35, Math.Min(Opis.Length - 35, Opis2Length)) : "",
                Naz1 = NazivPrimaoca?[..Math.Min(NazivPrimaoca.Length, Naz1Length)],
                Naz2 = NazivPrimaoca != null && NazivPrimaoca.Length > 35 ? NazivPrimaoca[35..] : "",
                Mest1 = MestoPrimaoca,
                Sifra21 = ModelZaduzenja,
                Sifra22 = PozivNaBrojZaduzenja,
                S_Poziv1 = ModelOdobrenja,
                S_Poziv2 = PozivNaBrojOdobrenja,
                Ikof = Ikof
            };
        }

        /// <summary>
        /// Saving is allowed only when both accounts are non-blank and longer than 6 characters,
        /// Iznos is positive, and both names are non-blank; for example, a 6-character payer
        /// account keeps this false.
        /// </summary>
        public bool CanSave()
        {
            if (!string.IsNullOrWhiteSpace(ZiroRacunPlatioca))
            {
                if (ZiroRacunPlatioca?.Length > 6)
                {
                    if (!string.IsNullOrWhiteSpace(ZiroRacunPrimaoca))
                    {
                        if (ZiroRacunPrimaoca?.Length > 6)
                        {
                            if (Iznos > 0)
                            {
                                if (!string.IsNullOrWhiteSpace(NazivPlatioca))
                                {
                                    if (!string.IsNullOrWhiteSpace(NazivPrimaoca))
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        [Display(Name = "Sačuvaj")]
        public void Save()
        {
            // A DatumValute before 2020, such as the 0001-01-01 default of an unset DateOnly, is
            // replaced by DatumUplate before writing.
            if (DatumValute.Year < 2020)
            {
                DatumValute = DatumUplate;
            }
            (this as IEditableObject).EndEdit();
        }

        [Display(Name = "Sačuvaj i zatvori")]
        public void SaveAndClose()
        {
            // Closing is requested only after Save returns, so the record is written and
            // SaveMessage is sent before CloseFormMessage.
            Save();
            Messenger.Default.Send(new CloseFormMessage());
        }

        public bool CanSaveAndClose()
        {
            return CanSave();
        }

        [Display(Name = "Poništi")]
        public void Revert()
        {
            (this as IEditableObject).CancelEdit();
        }

        private void Cancel()
        {
            Revert();
        }

        /// <summary>
        /// Nothing is captured here, because the stored _virman already serves as the state to
        /// return to.
        /// </summary>
        void IEditableObject.BeginEdit()
        {
        }

        /// <summary>
        /// Upisuje virman u bazu i šalje poruku o snimanju.
        /// </summary>
        void IEditableObject.EndEdit()
        {
            // _virman is replaced before the repository call, so a later Revert restores these
            // saved values.
            _virman = ToVirman();

            // An Id of zero or below marks an unsaved record, which is inserted. When Insert
            // returns an id, it goes to both the record and Id so the next save updates instead;
            // if Insert returns null, Id stays unchanged. Either path ends by sending SaveMessage.
            if (_virman.Id <= 0)
            {
                int? maxId = _virmanRepository.Insert(_virman);
                if (maxId is not null)
                {
                    _virman.Id = (int)maxId;
                    Id = (int)maxId;
                }
                Messenger.Default.Send(new SaveMessage<Virman>(_virman));
                return;
            }
            _virmanRepository.Update(_virman);
            Messenger.Default.Send(new SaveMessage<Virman>(_virman));
        }

        void IEditableObject.CancelEdit()
        {
            // All edits since the last load or save are discarded by reloading the properties from
            // _virman.
            Load(_virman);
        }
    }
}
