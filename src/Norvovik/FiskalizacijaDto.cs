/*
 * Rows read by the fiscalization of invoices (FiskalizacijaRacunVp, FiskalizacijaRacunUsluge):
 * the invoice header, its lines and the business unit with its fiscal codes.
 */
using System;

namespace Norvovik
{
    /// <summary>Zaglavlje računa za fiskalizaciju (Racun0 / RacunU0).</summary>
    public class RacunDto
    {
        public int Broj { get; set; }
        public string Dokument { get; set; }
        public DateTime Datum { get; set; }
        public string Partner { get; set; }
        public string Objekat { get; set; }
        public int? Placanje { get; set; }
        public int? Promena { get; set; }
        public DateTime DatumFiskal { get; set; }
        public DateTime? DatumOtpremnice { get; set; }
        public DateTime Dospece { get; set; }
        public string Ikof { get; set; }
        public string Jikr { get; set; }
        public string IkofRef { get; set; }
        public bool? CeneSaPdv { get; set; }
        public string Opis { get; set; }
        public decimal Iznos { get; set; }
        public decimal IznosRabat { get; set; }
        public decimal IznosPdv { get; set; }
        public decimal IznosSaPdv { get; set; }
        public int BrojNoCash { get; set; }
        public string TcrCode { get; set; }
        public string BuCode { get; set; }
        public string OperaterCode { get; set; }
    }

    /// <summary>Stavka računa sa artiklom (Racun / RacunU).</summary>
    public class RacunStavkaDto
    {
        public int Broj { get; set; }
        public decimal Kolicina { get; set; }
        public decimal Cena { get; set; }
        public decimal CenaSaPdv { get; set; }
        public string Artikal { get; set; }
        public string NazivArtikla { get; set; }
        public decimal Rabat { get; set; }
        public string Tarifa { get; set; }
        public decimal Stopa { get; set; }
        public string Jm { get; set; }
    }

    /// <summary>Objekat (poslovni prostor) sa kodovima za fiskalizaciju.</summary>
    public class ObjekatDto
    {
        public string Sifra { get; set; }
        public string TcrCode { get; set; }
        public string BuCode { get; set; }
    }
}
