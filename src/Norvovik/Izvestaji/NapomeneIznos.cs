/*
 * Plain data holder pairing an account code, a description and a heading with two decimal amounts;
 * it has no behaviour.
 */
namespace Norvovik.Izvestaji
{
    public class NapomeneIznos
    {
        public int Id { get; set; }
        public string Konto { get; set; }
        public string Opis { get; set; }
        public string Naslov { get; set; }
        public decimal Iznos1 { get; set; }
        public decimal Iznos2 { get; set; }

    }
}
