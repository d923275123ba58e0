namespace Norvovik.Izvestaji.Forme
{
    public enum TipFakture
    {
        Vp = 1,
        
        Mp = 2,
        
        Usluge = 3,

        Knjizna = 4
    }


}
