/*
 * Mirrors one stored employee as a set of bindable properties. The toolkit's source generator
 * turns each private field below into a public property whose setter raises change notifications,
 * so the screen refreshes as values arrive. Init is the only path shown that fills them. It copies
 * the stored record field by field and swaps nulls for fixed fallbacks where the property cannot
 * hold null. Properties that Init does not set, such as Kod42, Kod51 and BrojUgovora, keep
 * whatever they held before the call.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Plate.Obrasci.Models;
using System;

namespace Norvovik.ViewModels
{
    public partial class RadnikViewModel : ObservableObject
    {
        /// <summary>
        /// The generator names each property by dropping the underscore and capitalising the first
        /// letter, so _sifra becomes Sifra; code and bindings must use that generated name.
        /// </summary>
        [ObservableProperty] private string? _sifra;
        [ObservableProperty] private string? _ime;
        [ObservableProperty] private string? _prezime;
        [ObservableProperty] private string? _jmbg;
        [ObservableProperty] private string? _mesto;
        [ObservableProperty] private string? _adresa;
        [ObservableProperty] private string? _telefon;
        [ObservableProperty] private string? _email;
        [ObservableProperty] private string? _radnoMesto;
        [ObservableProperty] private string? _strucnaSprema;

        /// <summary>
        /// These two dates cannot be null, so Init must supply a fallback when the stored date is
        /// missing.
        /// </summary>
        [ObservableProperty] private DateTime _datumRodjenja;
        [ObservableProperty] private DateTime _datumZaposlenja;

        [ObservableProperty] private DateTime? _datumDo;
        [ObservableProperty] private string? _pol;
        [ObservableProperty] private short? _status;

        [ObservableProperty] private bool _aktivan;

        [ObservableProperty] private string? _brojIdDokumenta;
        [ObservableProperty] private string? _brojKnjizice;
        [ObservableProperty] private string? _devojackoPrezime;
        [ObservableProperty] private string? _mestoRodjenja;
        [ObservableProperty] private string? _mestoRada;
        [ObservableProperty] private string? _drzavljanstvo;
        [ObservableProperty] private string? _drzavaRodjenja;
        [ObservableProperty] private string? _imeRoditelja;
        [ObservableProperty] private string? _izdatOd;
        [ObservableProperty] private string? _nacinIsplate;
        [ObservableProperty] private string? _banka;
        [ObservableProperty] private string? _partija;

        [ObservableProperty] private decimal _netoPlata;
        [ObservableProperty] private decimal _brutoPlata;

        [ObservableProperty] private string? _tekuciRacun;
        [ObservableProperty] private int? _beneficirani;

        [ObservableProperty] private short? _nedeljnoRadnoVreme;
        [ObservableProperty] private bool _stazObracunaj;
        [ObservableProperty] private bool _sindikat;
        [ObservableProperty] private string? _vrstaIdDokumenta;

        /// <summary>
        /// Init fills this from the stored contract date, not from a stored field of the same name.
        /// </summary>
        [ObservableProperty] private DateTime _jprDatum;
        [ObservableProperty] private string? _kod42;
        [ObservableProperty] private string? _kod51;
        [ObservableProperty] private decimal? _koeficijent;
        [ObservableProperty] private string? _rj;
        [ObservableProperty] private string? _kvalifikacija;
        [ObservableProperty] private string? _opstina;
        [ObservableProperty] private string? _opstinaRodjenja;
        [ObservableProperty] private string? _osnovOsiguranja;
        [ObservableProperty] private string? _prebivaliste;
        [ObservableProperty] private string? _prebivDrzava;
        [ObservableProperty] private string? _prebivOpstina;
        [ObservableProperty] private string? _brojUgovora;

        partial void OnOpstinaChanged(string? value)
        {
        }

        /// <summary>
        /// Copies every mapped value from radnik, and a null radnik throws on the first read. Each
        /// assignment goes through the generated setter, which raises a notification only when the
        /// new value differs from the current one.
        /// </summary>
        internal void Init(Radnik radnik)
        {
            Sifra = radnik.Sifra;
            Prezime = radnik.Prezime;
            Ime = radnik.Ime;
            Jmbg = radnik.Jmbg;
            Pol = radnik.Pol;
            Adresa = radnik.Adresa;
            Mesto = radnik.Mesto;
            DatumDo = radnik.DatumDo;
            // A missing birth date becomes DateTime.MinValue, while a missing employment date on
            // the next line becomes today's date.
            DatumRodjenja = radnik.DatumRodjenja ?? default;
            DatumZaposlenja = radnik.DatumZaposlenja ?? DateTime.Today;
            Email = radnik.Email;
            RadnoMesto = radnik.RadnoMesto;
            Status = radnik.Status;
            StrucnaSprema = radnik.StrucnaSprema;
            Telefon = radnik.Telefon;
            Aktivan = radnik.Aktivan;
            NacinIsplate = radnik.NacinIsplate;
            Banka = radnik.Banka;
            Partija = radnik.Partija;
            // Missing net pay shows as 0, and so does missing gross pay below.
            NetoPlata = radnik.NetoPlata ?? default;

            // Gross pay is read from the record's Plata field.
            BrutoPlata = radnik.Plata ?? default;
            TekuciRacun = radnik.TekuciRacun;

            // Keeps null as null instead of turning it into 0, so the screen can tell "not set"
            // from zero; a stored 3 becomes 3.
            Beneficirani = radnik.Beneficirani == null ? (int?)null : (int)radnik.Beneficirani.GetValueOrDefault();
            NedeljnoRadnoVreme = radnik.NedeljnoRadnoVreme;

            // An unset flag counts as false here.
            StazObracunaj = radnik.StazObracunaj ?? false;
            Sindikat = radnik.Sindikat;
            VrstaIdDokumenta = radnik.VrstaIdDokumenta;

            BrojIdDokumenta = radnik.BrojIdDokumenta;
            BrojKnjizice = radnik.BrojKnjizice;
            DevojackoPrezime = radnik.DevojackoPrezime;
            MestoRodjenja = radnik.MestoRodjenja;
            MestoRada = radnik.MestoRada;
            Drzavljanstvo = radnik.Drzavljanstvo;
            DrzavaRodjenja = radnik.DrzavaRodjenja;
            ImeRoditelja = radnik.ImeRoditelja;
            IzdatOd = radnik.IzdatOd;
            // A missing contract date falls back to today's date.
            JprDatum = radnik.DatumUgovora ?? DateTime.Today;
            Koeficijent = radnik.Koeficijent;
            Rj = radnik.Rj;
            Kvalifikacija = radnik.Kvalifikacija;
            // Setting Opstina also runs the OnOpstinaChanged hook through the generated setter.
            Opstina = radnik.Opstina;
            OpstinaRodjenja = radnik.OpstinaRodjenja;
            OsnovOsiguranja = radnik.OsnovOsiguranja;
            Prebivaliste = radnik.Prebivaliste;
            PrebivDrzava = radnik.PrebivDrzava;
            PrebivOpstina = radnik.PrebivOpstina;
        }
    }
}
