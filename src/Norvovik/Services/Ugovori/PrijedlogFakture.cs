/*
 * One contract's proposal in the billing preview: what will be made (Stanje, Opis, amount, due
 * date) and, after NapraviAsync, the documents made from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VelriTec.Models;
using VelriTec.Models.Fakture;

namespace Norvovik.Services.Ugovori
{
    internal sealed class PrijedlogFakture
    {
        public Ugovor Ugovor { get; set; }
        public FakturaPodloga? Podloga { get; set; }
        public string Kupac { get; set; }
        public string Pib { get; set; }
        public bool ImaEmail { get; set; }
        public StanjeFakture Stanje { get; set; }
        public string Opis { get; set; }
        public bool Upozorenje { get; set; }
        public decimal? IznosSaPdv { get; set; }
        public DateTime? Valuta { get; set; }

        /// <summary>Profakture kupca koje postaju računi (stanje PretvaraProfakturu).</summary>
        public List<Racunu0> Profakture { get; set; } = new List<Racunu0>();

        /// <summary>Fakture napravljene iz ovog prijedloga, ili ranije napravljena za isti mjesec.</summary>
        public List<FakturaReda> Fakture { get; } = new List<FakturaReda>();

        /// <summary>Samo ovi prijedlozi se prave u NapraviAsync.</summary>
        public bool Moze => Stanje == StanjeFakture.Nova || Stanje == StanjeFakture.PretvaraProfakturu;

        /// <summary>Računi iz ovog prijedloga koji još nemaju JIKR.</summary>
        public IEnumerable<FakturaReda> ZaFiskalizaciju => Fakture.Where(f => f.JeRacun && !f.Fiskalizovana);

        /// <summary>
        /// "fiskalizovana" when every invoice has a JIKR, "NIJE fiskalizovana: …" with the first
        /// error, "nije još fiskalizovana" while waiting, and empty without invoices.
        /// </summary>
        public string StanjeFiskalizacije
        {
            get
            {
                var racuni = Fakture.Where(f => f.JeRacun).ToList();
                if (racuni.Count == 0) return "";
                if (racuni.All(f => f.Fiskalizovana)) return "fiskalizovana";
                var greska = racuni.FirstOrDefault(f => !f.Fiskalizovana && !string.IsNullOrEmpty(f.Greska));
                if (greska != null) return "NIJE fiskalizovana: " + greska.Greska;
                return "nije još fiskalizovana";
            }
        }
    }
}
