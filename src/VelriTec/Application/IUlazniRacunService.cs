/*
 * Defines enums that tag a QR import by the document it produces, and the contract for a service
 * that imports incoming invoices. The service keeps the import kind as settable state. It reads
 * and saves options per bookkeeping code, looks up a year's period and creates calculation and
 * invoice records asynchronously.
 */
using System.Threading.Tasks;
using VelriTec.Models;
using VelriTec.Models.NorvovikSys;

namespace VelriTec.Application
{
    public enum TipImportaQr
    {
        UlazniRacun = 1,
        KalkulacijaVp = 2,
        KalkulacijaMp = 3,
        /// <summary>
        /// These aliases share values 2 and 3, so Vp equals KalkulacijaVp and Mp equals
        /// KalkulacijaMp.
        /// </summary>
        Vp = KalkulacijaVp,
        Mp = KalkulacijaMp
    }

    public enum TipImportaIzlazniRacunQr
    {
        IzlazniRacun = 1,
        FakturaUsluge = 2,
        FakturaVp = 3,
        FakturaMp = 4,
        /// <summary>QR računa iz programa Ventus (konto prihoda 6012).</summary>
        Ventus = 5,
        /// <summary>QR računa iz programa Flexy (konto prihoda 6010).</summary>
        Flexy = 6

    }

    public interface IUlazniRacuniService
    {
        TipImportaQr TipImporta { get; set; }

        OpcijeUlazniRacun GetOpcijeUlazniRacun(string sifraKnj);

        void SaveOpcijeUlazniRacun(OpcijeUlazniRacun opcijeUlazniRacun);

        Period GetPeriod(int godina);

        Task<string> KreirajKalkMp(Kalkulacija kalkulacija);

        Task<string> KreirajKalkVp(KalkulacijaVp kalkulacija);

        Task<string> KreirajUraAsync(Ura ura);

        Task<Artikli> CheckArtikalAsync(int sifra);

        void KreirajIndexMp();

        void KreirajIndexVp();

    }
}
