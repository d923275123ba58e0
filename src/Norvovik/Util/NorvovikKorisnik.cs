/*
 * Plain user record with id, code, name and an activation flag, and no behaviour.
 */
using System.ComponentModel.DataAnnotations;

namespace Norvovik.Util
{
    public class NorvovikKorisnik
    {
        public string Id { get; set; }
        public string Sifra { get; set; }
        public string Naziv { get; set; }
        public bool Aktiviran { get; set; }
    }
}
