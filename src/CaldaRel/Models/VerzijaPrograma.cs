/*
 * Describes a program version offered by the server and compares version strings. Verzije.Dijelovi
 * turns a string into four numbers, Uporedi compares the server version against the installed one,
 * and JeNovija reports whether the server version is strictly newer.
 */
using System;

namespace CaldaRel.Models
{
    public class VerzijaPrograma
    {
      public string Datum {
            // A stored date wins; otherwise DatumFajla is formatted, so an unset DatumFajla yields
            // "0001-01-01".
            get { 
                if(! string.IsNullOrWhiteSpace(_datum))
                    return _datum;
                else
                    return DatumFajla.ToString("yyyy-MM-dd");
            } 
            private set { _datum = value; } }
        public string NazivAplikacije { get; set; } = "Norvovik";
        public string Endpoint { get; set; } = "norvovik";

        public string Verzija { get; set; }=string.Empty;
        public string Opis { get; set; } = string.Empty;
        public string Novosti { get; set; }= string.Empty;
        public int VelicinaFajla { get; set; }

        public string Url { get; set; }= string.Empty;
        public string Url7zr { get; set; } = @"https://downloads.example/download/7zr.exe";
        public string Url7za { get; set; } = @"https://downloads.example/download/7z2600-extra.7z";
        public bool DozvoliUpdate { get;  set; }= true;
        public bool Obavezno { get; set; }
        public DateTime DatumFajla { get; set; }
        private string _datum=string.Empty;

    }

    public static class Verzije
    {
        /// <summary>
        /// Sigurno razdvaja verziju u najviše 4 cijela broja.
        /// Za prazan ili neispravan string vraća null.
        /// </summary>
        public static int[]? Dijelovi(string? verzija)
        {
            if (string.IsNullOrWhiteSpace(verzija))
                return null;

            // "1.2.3" splits into three parts and the missing fourth slot stays 0, giving
            // [1,2,3,0]; "7" and "1.2.3.4.5" give null.
            var ds = verzija.Trim().Split('.');
            if (ds.Length < 2 || ds.Length > 4)
                return null;

            var polje = new int[4];
            for (var i = 0; i < ds.Length; i++)
            {
                // Any non-numeric or negative part, as in "1.x" or "1.-2", rejects the whole
                // string.
                if (!int.TryParse(ds[i].Trim(), out polje[i]) || polje[i] < 0)
                    return null;
            }
            return polje;
        }

        public static int Uporedi(string naServeru, string instalirana)
        {
            var s = Dijelovi(naServeru);
            var l = Dijelovi(instalirana);

            // An unreadable server version never counts as newer: the result is 0 when both
            // versions are unreadable and -1 otherwise. An unreadable installed version makes any
            // readable server version newer.
            if (s == null)
                return l == null ? 0 : -1;
            if (l == null)
                return 1;

            if (naServeru.Trim().Split('.').Length == 3
                && instalirana.Trim().Split('.').Length == 4
                && l[2] == 0)
            {
                s = new[] { s[0], s[1], 0, s[2] };
            }

            for (var i = 0; i < 4; i++)
            {
                if (s[i] != l[i])
                    return s[i] > l[i] ? 1 : -1;
            }
            return 0;
        }

        public static bool JeNovija(string naServeru, string instalirana)
        {
            return Uporedi(naServeru, instalirana) > 0;
        }
    }
}
