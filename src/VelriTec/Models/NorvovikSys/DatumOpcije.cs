/*
 * Chooses which date to use. Datum and Valutu are aliases for DatumRacuna (0) and DanasnjiDatum
 * (1).
 */
namespace VelriTec.Models.NorvovikSys
{
    public enum DatumOpcije : int
    {
        DatumRacuna = 0,
        DanasnjiDatum = 1,
        Datum = DatumRacuna,
        Valutu = DanasnjiDatum
    }
}
