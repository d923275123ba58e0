/*
 * Maps purchase-calculation headers and their line items for Dapper, with hand-written SQL
 * alongside the Dapper.Contrib attributes. A Kalkulacija owns a collection of KalkulacijaStavka,
 * and the two are linked by Broj. Cenovnik holds a price per Sifra, and KalkulacijaZbir holds
 * per-Broj totals.
 */
using System.Collections.Generic;
using C1.Win.C1FlexGrid;
using Dapper;
using Dapper.Contrib.Extensions;
using KeyAttribute = Dapper.Contrib.Extensions.KeyAttribute;
using TableAttribute = Dapper.Contrib.Extensions.TableAttribute;
using System;

namespace Norvovik.Izvestaji.Model
{
    /// <summary>
    /// Dapper.Contrib uses this table name for its generic Get, Insert and Update calls.
    /// </summary>
    [Table("KalkMP0")]
    public class Kalkulacija
    {
        /// <summary>
        /// Only headers whose Objekat is '1' are returned, so calculations for other objects never
        /// come through this query.
        /// </summary>
        public const string SELECT_SQL = "SELECT [Broj] ,[Dokument] ,[Datum] ,[Partner] ,[BrFakture] ,[DatumFakture] ,[Dospece] ,[Objekat] ,[U_Objekat] ,[Knjizeno] ,[Iznos] ,[Protokol] ,[Promena] ,[CeneFazno] ,[Placanje] ,[TipkPDV] ,[TipuPDV] ,[IznosPDV] ,[StopaPDV] ,[StopaPDV2] ,[IznosPDV2], [Operater] ,[Placeno]  " +
                                         "FROM [dbo].[KalkMP0] " + "WHERE [Objekat] = N'1' ";

        public const string INSERT_SQL = "INSERT INTO KalkMP0 (Broj, Dokument, Datum, Partner, Objekat, U_Objekat, Promena, " +
                                         "BrFakture, DatumFakture, TipkPdv, TipuPdv, [IznosPDV], [StopaPDV] ,[IznosPDV2], [StopaPDV2] , Knjizeno, Protokol, CeneFazno) " +
                                         "VALUES (@Broj, @Dokument, @Datum, @Partner, @Objekat, @UObjekat, @Promena, " +
                                         "@BrFakture, @DatumFakture, @TipkPdv, @TipuPdv, @IznosPDV, @StopaPDV, @IznosPDV2, @StopaPDV2, @Knjizeno, @Protokol, @CeneFazno )";

        public const int PromenaKalkulacijaIzMagacina = 107; // Jer su u pitanju kalkulacije preko Magacina a ne FPR_KALK

        /// <summary>
        /// Dapper.Contrib treats a [Key] property as database-generated.
        /// </summary>
        [Key]
        public int Broj { get; set; }
        public string Dokument { get; set; }
        public DateTime Datum { get; set; }
        public string Partner { get; set; }
        public string Objekat { get; set; }
        public string UObjekat { get; set; }
        public string BrFakture { get; set; }
        public DateTime DatumFakture { get; set; }
        public DateTime Dospece { get; set; }
        public bool Knjizeno { get; set; }
        public int Promena { get; set; }
        public int TipkPdv { get; set; }
        public int TipuPdv { get; set; }
        public decimal IznosPdv { get; set; }
        public decimal IznosPdv2 { get; set; }
        public decimal StopaPdv { get; set; }
        public decimal StopaPdv2 { get; set; }
        public virtual ICollection<KalkulacijaStavka> Stavke { get; set; }
        public  int Protokol { get; set; }

        /// <summary>
        /// Dates default to today instead of DateTime.MinValue, and Stavke starts empty rather than
        /// null, so items can be added at once.
        /// </summary>
        public Kalkulacija()
        {
            Stavke = new HashSet<KalkulacijaStavka>();
            Knjizeno = false;
            Protokol = 0;
            DatumFakture = DateTime.Today;
            Datum = DateTime.Today;
            Dospece = DateTime.Today;
        }


    }

    /// <summary>
    /// Sifra is the key, so Dapper.Contrib looks up one price per Sifra.
    /// </summary>
    public class Cenovnik
    {
        [Key]
        public int Sifra { get; set; }
        public decimal Cena { get; set; }

        public string CenovnikId { get; set; }
    }

    public class KalkulacijaStavka
    {
        /// <summary>
        /// Each item row goes into KalkMp and carries its header's Broj. NabCena, CenaCenovnik,
        /// Iznos and RabatIznos are not written by this statement.
        /// </summary>
        public const string INSERT_SQL = "INSERT INTO KalkMp (Broj, RedBroj, Sifra, Kolicina, " +
                                         "Tarifa, Stopa, StopaPdv, FakCena, Cena, Rabat, Barkod, Artikal, Naziv, ProdCenaMag ) " +
                                         "VALUES ( @Broj, @RedBroj, @Sifra, @Kolicina, @Tarifa, @Stopa, @StopaPdv, " +
                                         "@FakCena, @Cena, @Rabat, @Barkod, @Artikal, @Naziv, @ProdCenaMag )";

        /// <summary>
        /// There is no WHERE or ORDER BY, so it returns at most 1000 item rows of any calculation,
        /// in no set order.
        /// </summary>
        public const string SelektSql = "SELECT TOP 1000 [Broj] ,[RedBroj] ,[Sifra] ,[Tarifa] ,[Kolicina] ,[Komada] ,[FakCena] " +
                                        ",[Rabat] ,[MarzaPr] ,[ZavTrosak] ,[ZavTrosakPr] ,[NabCena] ,[Marza] ,[Cena] ,[PrCenaKom] " +
                                        ",[Stopa] ,[Republicki] ,[r_izn] ,[pdr_izn] ,[Knjizeno] ,[Protokol] ,[StopaPDV] ,[NCena] " +
                                        ",[Naziv] ,[Jm] ,[Barkod] ,[Artikal] ,[FakCenaSaPDV], [ProdCenaMag] FROM [dbo].[KalkMp] ";

        /// <summary>
        /// RedBroj is the Dapper.Contrib key, so Get and Update by key match on it alone, not on
        /// Broj.
        /// </summary>
        [Key]
        public int RedBroj { get; set; }
        public int Broj { get; set; }
        public int Sifra { get; set; }
        public string Naziv { get; set; }
        public string Artikal { get; set; }
        public string Barkod { get; set; }
        public decimal Kolicina { get; set; }
        public decimal FakCena { get; set; }
        public decimal Rabat { get; set; }
        public decimal StopaPdv { get; set; }
        public decimal NabCena { get; set; }
        public decimal Cena { get; set; }
        public decimal CenaCenovnik { get; set; }
        public decimal Stopa { get; set; }
        public string Tarifa { get; set; }
        public decimal ProdCenaMag { get; set; }
       
        /// <summary>
        /// Iznos and RabatIznos are not read by SelektSql and not written by INSERT_SQL.
        /// </summary>
        public decimal Iznos { get;  set;}

        public decimal RabatIznos { get; set; }

        public virtual Kalkulacija Kalkulacija { get; set; }
    }

    /// <summary>
    /// Holds totals per calculation number; it has no attributes and no SQL of its own.
    /// </summary>
    public class KalkulacijaZbir
    {
        public  int Broj { get; set; }
        public  decimal Fakturna { get; set; }
        public  decimal Rabat { get; set; }
        public  decimal Nabavna { get; set; }
        public  decimal Prodajna { get; set; }
        public  decimal Porez { get; set; }
        public  decimal Marza { get; set; }
    }
}
