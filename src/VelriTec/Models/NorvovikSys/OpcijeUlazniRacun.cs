/*
 * Keeps the options for booking incoming invoices: knjiga code, input switches, account and object
 * codes with defaults, and four rate codes. It also turns a tax rate into a tariff label or into
 * one of those rate codes.
 */
using System.ComponentModel.DataAnnotations;

namespace VelriTec.Models.NorvovikSys
{
    public class OpcijeUlazniRacun
    {
        [Key]
        public int Id { get; set; }

        [MaxLength(20)]
        public string SifraKnj { get; set; }

        public bool UnosNazivaMaloprodaja { get; set; }
        public bool UnosNazivaVeleprodaja { get; set; }
        public DatumOpcije Datum { get; set; }
        public DatumOpcije DatumPrijema { get; set; }
        public bool ArtikalSaUlaznogRacuna { get; set; }
        /// <summary>
        /// Defaults 1 to 4 for the rate codes; GetSifraPoStopiPdv returns one of the first, second
        /// and fourth.
        /// </summary>
        public int SifraVisaStopa { get; set; } = 1;
        public int SifraNizaStopa { get; set; } = 2;
        public int SifraBezPoreza { get; set; } = 3;
        public int SifraSnizenaStopa { get; set; } = 4;

        /// <summary>
        /// Account and object codes are strings, so leading zeros are kept; ObjekatVp "01" and
        /// ObjekatMp "1" are different values.
        /// </summary>
        public string KontoDobavljaca { get; set; } = "4330";
        public string KontoUlazniPdv { get; set; } = "2700";
        public string KontoUlazniPdvNizaStopa { get; set; } = "2710";
        public string KontoUlazniPdvSnizenaStopa { get; set; } = "2715";
        public string KontoKupca { get; set; } = "2020";
        public string KontoIzlazniPdv { get; set; } = "4700";
        public string KontoIzlazniPdvNizaStopa { get; set; } = "4710";
        public string KontoIzlazniPdvSnizenaStopa { get; set; } = "4715";
        public string KontoTroskaMp { get; set; } = "5012";
        public string KontoTroskaVp { get; set; } = "5110";
        public string KontoTroskaKuf { get; set; } = "";
        public string KontoPrihoda { get; set; } = "6011";
        public int TipKnjigeUra { get; set; } = 1;
        public bool CodeSaUlaznogRacuna { get; set; } = true;
        public string ObjekatMp { get; set; } = "1";
        public string ObjekatVp { get; set; } = "01";
        public string ObjekatKuf { get; set; } = "000";
        public string ObjekatKif { get; set; } = "1";

        /// <summary>
        /// Checks the exception text first, but only for a zero rate: 0 with "X" gives "X", and 0
        /// with null or empty gives "0". Then 7 gives "P2", 15 gives "P5", and any other rate, 20
        /// for one, gives "P1". Decimal comparison ignores scale, so 7.00 also matches 7.
        /// </summary>
        public string GetTarifaPoStopiPdv (decimal stopaPdv, string Izuzece)
        {
            if (stopaPdv == 0 && !string.IsNullOrEmpty(Izuzece)) return Izuzece;
            switch (stopaPdv)
            {
                case 7:
                    return "P2";
                case 15:
                    return "P5";
                case 0:
                    return "0";
                default:
                    return "P1";
            }
        }

        /// <summary>
        /// Uses the same rate cases as GetTarifaPoStopiPdv: 7 gives SifraNizaStopa, 15 gives
        /// SifraSnizenaStopa, and any other nonzero rate gives SifraVisaStopa. A zero rate returns
        /// the literal 0.
        /// </summary>
        public int GetSifraPoStopiPdv(decimal stopaPdv)
        {
            switch (stopaPdv)
            {
                case 7:
                    return SifraNizaStopa;
                case 15:
                    return SifraSnizenaStopa;
                case 0:
                    return 0;
                default:
                    return SifraVisaStopa;
            }
        }
    }
}
