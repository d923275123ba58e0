/*
 * Possible states of an invoice being made, including the reasons it cannot be made.
 */
namespace Norvovik.Services.Ugovori
{
    internal enum StanjeFakture
    {
        Nova,
        PretvaraProfakturu,
        VecFakturisano,
        VecImaRacun,
        NemaStavki,
        NemaKupca,
        Napravljena
    }
}
