namespace Norvovik.Izvestaji.Forme
{
    public enum TipFakture
    {
        Vp = 1,
        
        Mp = 2,
        
        Usluge = 3,

        Knjizna = 4,

        // Vrste računa za fiskalizaciju (FormFiskalizacija): veleprodajni računi (Racun0),
        // računi usluga (RacunU0) i knjižna odobrenja.
        VeleprodajniRacun = 5,

        FakturaUsluge = 6,

        IZL_RACUN = 7,

        UL_FAKTURA = 8,

        IZL_AVANSNI = 9,

        Faktura = 10
    }


}
