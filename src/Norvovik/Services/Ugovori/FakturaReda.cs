/*
 * A service invoice (RacunU0) made or found for a contract, with its fiscalization result.
 */
using System;

namespace Norvovik.Services.Ugovori
{
    internal sealed class FakturaReda
    {
        public int Broj { get; set; }
        public string Dokument { get; set; }
        public int Promena { get; set; }
        public DateTime Datum { get; set; }
        public string? Jikr { get; set; }
        public string? Greska { get; set; }
        public string? GreskaDetalji { get; set; }
        public Exception? GreskaIzuzetak { get; set; }

        /// <summary>Račun (229) se fiskalizuje, profaktura (224) ne.</summary>
        public bool JeRacun => Promena == Norvovik.Util.Konstante.PR_IZLAZNI_RACUN;

        public bool Fiskalizovana => !string.IsNullOrEmpty(Jikr);
    }
}
