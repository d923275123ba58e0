/*
 * Five values numbered 0 to 4, where Interno, at 0, is the default.
 */
namespace Norvovik.Izvestaji.Model
{
    public enum PlacanjeNorvovikEnum
    {
        Interno = 0,
        Racun = 1,
        Gotovina = 2,
        Kartica = 3,
        Kredit = 4
    
    }

}
