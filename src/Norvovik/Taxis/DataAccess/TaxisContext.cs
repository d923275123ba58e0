/*
 * Creates and maintains the tables that hold financial-statement headers and their line items, and
 * reads and writes those rows through Dapper on either an SQL Server or an Access connection. Inic
 * must run first: it stores the connection string in the shared static field and builds missing
 * tables, and building the header table also seeds a header for the current firm and year.
 * NorvovikSys supplies the current firm and year that filter most queries. Save methods match
 * incoming rows against stored rows by a key column, update the matches and insert the rest. Many
 * statements branch on the connection type, since Access gets different DDL and explicit parameter
 * lists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Dapper;
using Dapper.Contrib.Extensions;
using Norvovik.Taxis.Model;
using Norvovik.Taxis.Properties;
using Norvovik.Util;
using Norvovik.Util.Model;
using Norvovik.Util.Sql;

namespace Norvovik.Taxis.DataAccess
{
  /// <summary>
  /// All members are static, so every caller shares the single connection string set by Inic and
  /// there is no per-instance state.
  /// </summary>
  public class TaxisContext
  {
    #region Static Initialization

    /// <summary>
    /// Set once by Inic and used by the structure check, the header methods and PdPrijavaList; most
    /// other methods call GetOpenConnection() without it and rely on NorvovikKonekcija's own
    /// default connection.
    /// </summary>
    private static string _conStr;

    private const string tekst18 =
      "Iznos izdataka isplaćenih pravnim licima za zdravstvene, socijalne, obrazovne, naučne, vjerske, kulturne, sportske i humanitarne svrhe, smanjenje siromaštva, zaštitu životne sredine, zaštitu lica sa invaliditetom, društvenu brigu o djeci i mladim, pomoć starim licima, zaštitu i promovisanje ljudskih i manjinskih prava, vladavinu prava, razvoj civilnog društva i volonterizma, evroatlanske i evropske integracije Crne Gore, umjetnost, tehničku kulturu, unapređenje poljoprivrede i ruralnog razvoja, održivi razvoj, zaštitu potrošača, rodnu ravnopravnost, borbu protiv korupcije i organizovanog kriminala i borbu protiv bolesti zavisnost iznad 3,5% ukupnog prihoda, uvećan za ukupan iznos izdataka isplaćenih fizičkim licima.";

    /// <summary>
    /// Shortened wording that replaces a position text longer than 250 characters for item
    /// 018/018a, so it fits the nvarchar(250) Pozicija column instead of being cut mid-sentence.
    /// </summary>
    private const string tekst18Skr =
      "Iznos izdataka isplaćenih pravnim licima za zdravstvene, socijalne, obrazovne, naučne, vjerske, kulturne, sportske i humanitarne svrhe, smanjenje siromaštva, ... iznad 3,5% ukupnog prihoda, uvećan za ukupan iznos izdataka isplaćenih fizičkim licima.";


    /// <summary>
    /// The connection string is stored before the structure check because ProveriStrukturu and
    /// GetBilansZaglavlje read _conStr. Any failure while creating tables or seeding the header is
    /// rethrown as one Exception with a fixed message, and the original error is kept as
    /// InnerException.
    /// </summary>
    public static void Inic(string conStr)
    {
      _conStr = conStr;
      try
      {
        ProveriStrukturu();
      }
      catch (Exception ex)
      {
        throw new Exception("Greška kod kreiranja zaglavlja Finansijskih izveštaja", ex);
      }
    }

    /// <summary>
    /// Builds the schema step by step. Only when BilansZaglavlje is missing does it run the header
    /// script, then create BilansStavka if needed, then seed the current header. The amortization
    /// table is checked on every call on its own, so it is created even in a database whose header
    /// table already exists.
    /// </summary>
    private static void ProveriStrukturu()
    {
      if (!NorvovikKonekcija.TabelaPostoji("BilansZaglavlje", _conStr))
      {
        // The script is a relative path under .\sql, so it resolves against the process's current
        // directory; Access uses a different file name so both variants can sit side by side.
        var put = ".\\sql\\BilansZaglavljeSql.sql";

        if (NorvovikKonekcija.ConTip == TipKonekcije.Access)
          put = ".\\sql\\BilansZaglavlje.sql";

        FileInfo file = new FileInfo(put);
        // Creating the directory first lets the StreamWriter below open the file; an existing
        // script file on disk is reused as it is and not overwritten from resources.
        if (file.Directory != null && !file.Directory.Exists) file.Directory.Create();

        if (!file.Exists)
        {
          // The script text comes from embedded resources, one per database type. put is switched
          // to the full path so ExecuteSQLFile reads the exact file just written.
          string content = NorvovikKonekcija.ConTip == TipKonekcije.Sql ? Resources.BilansZaglavljeSql : Resources.BilansZaglavlje;
          put = file.FullName;

          using (StreamWriter writer = new StreamWriter(put))
          {
            writer.Write(content);
            writer.Flush();
            writer.Close();
          }
        }
        NorvovikKonekcija.ExecuteSQLFile(put, _conStr);

        // BilansStavka is only checked inside this branch, that is, when the header table was
        // missing on this call.
        if (!NorvovikKonekcija.TabelaPostoji("BilansStavka", _conStr))
        {
          var sql =
            "CREATE TABLE dbo.[BilansStavka] (Id int identity(1,1) NOT NULL, \r\nBilansZaglavljeId int, \r\nBoldProperties nvarchar(1), \r\nFormula nvarchar(250), \r\nGrupaRacuna nvarchar(250), \r\nIznos1 money, \r\nIznos2 money, \r\nIznos3 money, \r\nIznos4 money, \r\nNapomena nvarchar(250), \r\nPozicija nvarchar(250), \r\nRedniBroj nvarchar(6) , \r\nTip int, \r\nCONSTRAINT [PK_BilansStavka] PRIMARY KEY ([Id]))";
          // Access receives the same DDL with the dbo. schema prefix removed; the identity, money
          // and nvarchar types are left unchanged.
          if (NorvovikKonekcija.ConTip == TipKonekcije.Access)
            sql = sql.Replace("dbo.", "");
          NorvovikKonekcija.ExecuteNonQuery(sql, _conStr);
        }
        // Seeds a header row for the current firm and year right after the tables exist, so later
        // reads find one.
        GetBilansZaglavlje();
      }

      // One table serves both the depreciation form and the capital-changes form; rows are told
      // apart by the Tip column. Each Iznos column has a matching Formula and AOP column, numbered
      // 2 to 11.
      if (!NorvovikKonekcija.TabelaPostoji("BilansStavkaObracunAmortizacije", _conStr))
      {
        var sql = "CREATE TABLE dbo.[BilansStavkaObracunAmortizacije] (Id int IDENTITY(1,1) NOT NULL, " +
                  "\r\nBilansZaglavljeId int, \r\nIznos10 money, \r\nIznos11 money, \r\nIznos2 money, \r\nIznos3 money, \r\nIznos4 money, \r\nIznos5 money, \r\nIznos6 money, \r\nIznos7 money, \r\nIznos8 money, \r\nIznos9 money, \r\nOpis nvarchar(250), \r\nPozicija nvarchar(250), \r\nFormula10 nvarchar(250), \r\nFormula11 nvarchar(250), \r\nFormula2 nvarchar(250), \r\nFormula3 nvarchar(250), \r\nFormula4 nvarchar(250), \r\nFormula5 nvarchar(250), \r\nFormula6 nvarchar(250), \r\nFormula7 nvarchar(250), \r\nFormula8 nvarchar(250), \r\nFormula9 nvarchar(250), \r\nAOP10 nvarchar(6) , \r\nAOP11 nvarchar(6) , \r\nAOP2 nvarchar(6) , \r\nAOP3 nvarchar(6) , \r\nAOP4 nvarchar(6) , \r\nAOP5 nvarchar(6) , \r\nAOP6 nvarchar(6) , \r\nAOP7 nvarchar(6) , \r\nAOP8 nvarchar(6) , \r\nAOP9 nvarchar(6) , \r\nTip int, \r\nCONSTRAINT [PK_BilansStavkaOA] PRIMARY KEY ([Id]))";
        if (NorvovikKonekcija.ConTip == TipKonekcije.Access)
          sql = sql.Replace("dbo.", "");
        NorvovikKonekcija.ExecuteNonQuery(sql, _conStr);
      }
    }

    /// <summary>
    /// Returns the stored header for the requested year and firm, creating it if absent. Firm data
    /// from NorvovikSys.FirmaP is copied onto the argument first, so a newly inserted header
    /// carries current firm details. When the firm has no header yet, the argument is inserted as
    /// it is. When headers exist but none for this year, a new one is inserted, and person fields
    /// still null are filled from the latest year's header. When this year already exists, the
    /// stored row is returned and the firm data copied above is discarded.
    /// </summary>
    public static BilansZaglavlje GetBilansZaglavlje(BilansZaglavlje bilansZaglavlje = null)
    {
      // With no argument, a fresh header for the current year and firm is built, so a call with no
      // arguments yields the current-year header.
      if (bilansZaglavlje == null)
        bilansZaglavlje = new BilansZaglavlje(NorvovikSys.GodinaInt) { FirmaId = NorvovikSys.FirmaP.Id };

      var firma = NorvovikSys.FirmaP;
      bilansZaglavlje.MaticniBroj = firma.Pib;
      bilansZaglavlje.SifraDjelatnosti = firma.SifraDelatnosti;
      bilansZaglavlje.NazivObveznika = firma.Naziv;
      bilansZaglavlje.SjedisteObveznika = firma.Mesto;
      bilansZaglavlje.OdgovornoLiceJmbg = firma.PibRadnika;

      if (!string.IsNullOrEmpty(firma.Direktor))
      {
        // Director is split on single spaces: the first token becomes the surname and the second
        // the first name. For "X Y Z" that gives surname X and name Y, and Z is dropped; a single
        // token sets only the surname.
        var split = firma.Direktor.Split(' ');
        bilansZaglavlje.OdgovornoLicePrezime = split[0];
        if (split.Length > 1) bilansZaglavlje.OdgovornoLiceIme = split[1];
      }

      bilansZaglavlje.Adresa = firma.Adresa;
      bilansZaglavlje.Telefon = firma.Telefon;
      bilansZaglavlje.KontaktEmail = firma.Email;
      bilansZaglavlje.KontaktTelefon = firma.Telefon;

      using (IDbConnection con = NorvovikKonekcija.GetOpenConnection(_conStr))
      {
        // Headers come back ordered by year, so Last() further down is the most recent year.
        var izvestaji = con.Query<BilansZaglavlje>("Select * from BilansZaglavlje Where FirmaId = @firmaId Order By Godina", new { firmaId = firma.Id }).ToList();
        if (izvestaji.FirstOrDefault() == null)
        {
          bilansZaglavlje.FirmaId = firma.Id;
          bilansZaglavlje = InsertBilansZaglavlje(bilansZaglavlje);
        }
        else
        {
          // Example: stored years 2021 and 2022 with 2023 requested gives no match. The 2022 row
          // becomes the source for carry-over, and a new 2023 row is inserted.
          var bz = izvestaji.FirstOrDefault(g => g.Godina == bilansZaglavlje.Godina);
          if (bz == null)
          {
            bz = izvestaji.Last();
            // The template's Id is set to -1 only in memory; it is never saved, so the stored
            // previous-year row is not changed.
            bz.Id = -1;
            bilansZaglavlje.Godina = NorvovikSys.GodinaInt;
            bilansZaglavlje.FirmaId = firma.Id;
            bilansZaglavlje.Id = -1;


            // The ?? fallback keeps any value already set on the argument, including the director
            // names parsed above. Only nulls take the previous year's value.
            bilansZaglavlje.LiceKojeSastavljaIskazEmail = bilansZaglavlje.LiceKojeSastavljaIskazEmail ?? bz.LiceKojeSastavljaIskazEmail;
            bilansZaglavlje.LiceKojeSastavljaIskazJmbg = bilansZaglavlje.LiceKojeSastavljaIskazJmbg ?? bz.LiceKojeSastavljaIskazJmbg;
            bilansZaglavlje.LiceKojeSastavljaIskazNaziv = bilansZaglavlje.LiceKojeSastavljaIskazNaziv ?? bz.LiceKojeSastavljaIskazNaziv;
            bilansZaglavlje.OdgovornoLiceIme = bilansZaglavlje.OdgovornoLiceIme ?? bz.OdgovornoLiceIme;
            bilansZaglavlje.OdgovornoLicePrezime = bilansZaglavlje.OdgovornoLicePrezime ?? bz.OdgovornoLicePrezime;
            bilansZaglavlje.OdgovornoLiceJmbg = bilansZaglavlje.OdgovornoLiceJmbg ?? bz.OdgovornoLiceJmbg;
            bilansZaglavlje = InsertBilansZaglavlje(bilansZaglavlje);
          }
          else
          {
            bilansZaglavlje = bz;
          }
        }
      }

      return bilansZaglavlje;
    }

    /// <summary>
    /// Each read runs a new query for the current firm and year and returns a new list. Changes to
    /// the list are not written back.
    /// </summary>
    public static IList<ZaglavljeIzvestaja> ZaglavljeIzvestajas
    {
      get
      {
        using (IDbConnection con = NorvovikKonekcija.GetOpenConnection(_conStr))
        {
          return con.Query<ZaglavljeIzvestaja>("SELECT * from BilansZaglavlje Where FirmaId = @FirmaId and Godina = @Godina", new { FirmaId = NorvovikSys.FirmaP.Id, Godina = NorvovikSys.GodinaInt }).ToList();
        }
      }
    }

    /// <summary>
    /// Same filter as ZaglavljeIzvestajas, but the rows map straight to BilansZaglavlje.
    /// </summary>
    public static IList<BilansZaglavlje> BilansZaglavljes
    {
      get
      {
        using (IDbConnection con = NorvovikKonekcija.GetOpenConnection(_conStr))
        {
          return con.Query<BilansZaglavlje>("SELECT * from BilansZaglavlje Where FirmaId = @FirmaId and Godina = @Godina", new { FirmaId = NorvovikSys.FirmaP.Id, Godina = NorvovikSys.GodinaInt }).ToList();
        }
      }
    }

    /// <summary>
    /// Converts to the stored type, inserts through Dapper.Contrib and re-reads the row by its new
    /// key. The result therefore holds what the database stored, including its generated Id.
    /// First() throws if the row cannot be read back.
    /// </summary>
    public static ZaglavljeIzvestaja InsertZaglavlja(ZaglavljeIzvestaja zaglavlje)
    {
      using (IDbConnection con = NorvovikKonekcija.GetOpenConnection(_conStr))
      {
        var bz = zaglavlje.ToBilansZaglavlje();
        var newId = con.Insert(bz);
        return con.Query<BilansZaglavlje>("SELECT * from BilansZaglavlje Where Id = @id", new { id = newId }).First().ToZaglavljeIzvestaja();
      }
    }

    /// <summary>
    /// Inserts a header and returns the stored row. Access goes through an explicit statement;
    /// other types use Dapper.Contrib's Insert and Get by the returned key.
    /// </summary>
    public static BilansZaglavlje InsertBilansZaglavlje(BilansZaglavlje zaglavlje)
    {
      using (IDbConnection con = NorvovikKonekcija.GetOpenConnection(_conStr))
      {
        if (NorvovikSys.conTip == TipKonekcije.Access)
        {
          // The statement uses positional ? markers. With OleDb, values bind by position and the
          // names given to pars are ignored, so the order of the Add calls below must match this
          // column list exactly.
          var insSql =
            "insert into BilansZaglavlje ([FirmaId], [Godina], [DatumOd], [DatumDo], [NazivObveznika], [SjedisteObveznika], [SifraDjelatnosti], [MaticniBroj], [LiceKojeSastavljaIskazNaziv], [LiceKojeSastavljaIskazJmbg], [LiceKojeSastavljaIskazEmail], [OdgovornoLiceIme], [OdgovornoLicePrezime], [OdgovornoLiceJmbg],  [Konsolidovani], [TipPromjene], [MetodaZaIskazOTokovimaGotovine], [FinansijskiIzvestajSastavljenNaDan], [Adresa], [Telefon], [KontaktTelefon], [KontaktEMail], [Rezident])  " +
            "values (?, ?, ?, ?, ?, ? ,?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?,?, ?, ?, ?, ?)";

          DynamicParameters pars = new DynamicParameters();
          pars.Add("@FirmaId", zaglavlje.FirmaId);
          pars.Add("@Godina", zaglavlje.Godina);
          pars.Add("@DatumOd", zaglavlje.DatumOd);
          pars.Add("@DatumDo", zaglavlje.DatumDo);
          pars.Add("@NazivObveznika", zaglavlje.NazivObveznika);
          pars.Add("@SjedisteObveznika", zaglavlje.SjedisteObveznika);
          pars.Add("@SifraDjelatnosti", zaglavlje.SifraDjelatnosti);
          pars.Add("@MaticniBroj", zaglavlje.MaticniBroj);
          pars.Add("@LiceKojeSastavljaIskazNaziv", zaglavlje.LiceKojeSastavljaIskazNaziv);
          pars.Add("@LiceKojeSastavljaIskazJmbg", zaglavlje.LiceKojeSastavljaIskazJmbg);
          pars.Add("@LiceKojeSastavljaIskazEmail", zaglavlje.LiceKojeSastavljaIskazEmail);
          pars.Add("@OdgovornoLiceIme", zaglavlje.OdgovornoLiceIme);
          pars.Add("@OdgovornoLicePrezime", zaglavlje.OdgovornoLicePrezime);
          pars.Add("@OdgovornoLiceJmbg", zaglavlje.OdgovornoLiceJmbg);
          pars.Add("@Konsolidovani", zaglavlje.Konsolidovani);
          pars.Add("@TipPromjene", zaglavlje.TipPromjene);
          pars.Add("@MetodaZaIskazOTokovimaGotovine", zaglavlje.MetodaZaIskazOTokovimaGotovine);
          pars.Add("@FinansijskiIzvestajSastavljenNaDan", zaglavlje.FinansijskiIzvestajSastavljenNaDan);
          pars.Add("@Adresa", zaglavlje.Adresa);
          pars.Add("@Telefon", zaglavlje.Telefon);
          pars.Add("@KontaktTelefon", zaglavlje.KontaktTelefon);
          pars.Add("@KontaktEmail", zaglavlje.KontaktEmail);
          pars.Add("@Rezident", zaglavlje.Rezident);
          
          var insert = con.Execute(insSql, pars);
          
          // The new row's Id is taken as the largest Id in the table after the insert. If the
          // insert affected no rows, the unsaved argument is returned unchanged.
          var id = con.Query<int>("Select Max(Id) as Id From BilansZaglavlje").First();
          if (insert > 0)
            return con.Get<BilansZaglavlje>(id);
          else
            return zaglavlje;
        }
        else
        {
          var newId = con.Insert(zaglavlje);
          return con.Get<BilansZaglavlje>(newId);
        }
      }
    }

    /// <summary>
    /// Widens NazivObveznika to nvarchar(250) when its current maximum length is under 100; for
    /// example, 50 triggers the ALTER and 250 does nothing. Access reads the length from the schema
    /// of a query result, while SQL Server asks information_schema. If that query returns no row,
    /// FirstOrDefault gives 0 and the ALTER still runs.
    /// </summary>
    private static void ProveriDuzinuNaziva()
    {
      string sqlUpd = "select character_maximum_length as duzina from information_schema.columns where table_name = 'BilansZaglavlje' and column_name = 'NazivObveznika'";

      if (NorvovikKonekcija.ConTip == TipKonekcije.Access)
      {
        using (IDbConnection con = NorvovikKonekcija.GetOpenConnection())
        {
          var duzina = NorvovikKonekcija.GetDataTable("select NazivObveznika from BilansZaglavlje", con).Columns[0].MaxLength;
          if (duzina < 100)
          {
            con.Execute("ALTER TABLE BilansZaglavlje ALTER COLUMN NazivObveznika NVARCHAR (250) NULL");
          }
        }
      }
      else
      {
        using (IDbConnection con = NorvovikKonekcija.GetOpenConnection())
        {
          var duzina = con.Query<int>(sqlUpd).FirstOrDefault();
          if (duzina < 100)
          {
            con.Execute("ALTER TABLE [dbo].[BilansZaglavlje] ALTER COLUMN [NazivObveznika] NVARCHAR (250) NULL;");
          }
        }
      }
    }

    /// <summary>
    /// The column check runs before every update so that a long company name does not fail against
    /// a short column.
    /// </summary>
    public static void UpdateZaglavlje(BilansZaglavlje zaglavlje)
    {
      ProveriDuzinuNaziva();

      using (IDbConnection con = NorvovikKonekcija.GetOpenConnection())
      {
        if (NorvovikKonekcija.ConTip == TipKonekcije.Sql)
        {
          // On SQL Server, Dapper.Contrib updates every mapped property of the row with the same
          // key.
          con.Update(zaglavlje);
        }
        else
        {
          // Other connection types get an explicit UPDATE. Enum fields are cast to int before
          // binding, and @Id, added last, selects the row.
          DynamicParameters pars = new DynamicParameters();
          pars.Add("@FirmaId", zaglavlje.FirmaId);
          pars.Add("@Godina", zaglavlje.Godina);
          pars.Add("@DatumOd", zaglavlje.DatumOd);
          pars.Add("@DatumDo", zaglavlje.DatumDo);
          pars.Add("@NazivObveznika", zaglavlje.NazivObveznika);
          pars.Add("@SjedisteObveznika", zaglavlje.SjedisteObveznika);
          pars.Add("@SifraDjelatnosti", zaglavlje.SifraDjelatnosti);
          pars.Add("@MaticniBroj", zaglavlje.MaticniBroj);
          pars.Add("@LiceKojeSastavljaIskazNaziv", zaglavlje.LiceKojeSastavljaIskazNaziv);
          pars.Add("@LiceKojeSastavljaIskazJmbg", zaglavlje.LiceKojeSastavljaIskazJmbg);
          pars.Add("@LiceKojeSastavljaIskazEmail", zaglavlje.LiceKojeSastavljaIskazEmail);
          pars.Add("@OdgovornoLiceIme", zaglavlje.OdgovornoLiceIme);
          pars.Add("@OdgovornoLicePrezime", zaglavlje.OdgovornoLicePrezime);
          pars.Add("@OdgovornoLiceJmbg", zaglavlje.OdgovornoLiceJmbg);
          pars.Add("@Konsolidovani", zaglavlje.Konsolidovani);
          pars.Add("@TipPromjene", (int)zaglavlje.TipPromjene);
          pars.Add("@MetodaZaIskazOTokovimaGotovine", (int)zaglavlje.MetodaZaIskazOTokovimaGotovine);
          pars.Add("@OdgovornoLiceJmbg", zaglavlje.OdgovornoLiceJmbg);
          pars.Add("@FinansijskiIzvestajSastavljenNaDan", zaglavlje.FinansijskiIzvestajSastavljenNaDan);
          pars.Add("@Adresa", zaglavlje.Adresa);
          pars.Add("@Telefon", zaglavlje.Telefon);
          pars.Add("@KontaktTelefon", zaglavlje.KontaktTelefon);
          pars.Add("@KontaktEmail", zaglavlje.KontaktEmail);
          pars.Add("@Rezident", zaglavlje.Rezident);

          pars.Add("@Id", zaglavlje.Id);
          con.Execute(
            "UPDATE BilansZaglavlje SET [FirmaId] = @FirmaId, [Godina] = @Godina, [DatumOd] = @DatumOd, [DatumDo] = @DatumDo, [NazivObveznika] = @NazivObveznika, [SjedisteObveznika] = @SjedisteObveznika, [SifraDjelatnosti] = @SifraDjelatnosti, [MaticniBroj] = @MaticniBroj, [LiceKojeSastavljaIskazNaziv] = @LiceKojeSastavljaIskazNaziv, [LiceKojeSastavljaIskazJmbg] = @LiceKojeSastavljaIskazJmbg, [LiceKojeSastavljaIskazEmail] = @LiceKojeSastavljaIskazEmail, [OdgovornoLiceIme] = @OdgovornoLiceIme, [OdgovornoLicePrezime] = @OdgovornoLicePrezime, [OdgovornoLiceJmbg] = @OdgovornoLiceJmbg,  [Konsolidovani] = @Konsolidovani, [TipPromjene] = @TipPromjene, [MetodaZaIskazOTokovimaGotovine] = @MetodaZaIskazOTokovimaGotovine, [FinansijskiIzvestajSastavljenNaDan] = @FinansijskiIzvestajSastavljenNaDan, [Adresa] = @Adresa, [Telefon] = @Telefon, [KontaktTelefon] = @KontaktTelefon, [KontaktEMail] = @KontaktEMail, [Rezident] = @Rezident  Where Id = @Id ",
            pars);
        }
      }
    }

    /// <summary>
    /// Returns the items of one header whose Tip matches the given form type, Pd by default; other
    /// forms stored in BilansStavka are read by passing their type.
    /// </summary>
    public static IList<BilansStavka> PdList(BilansZaglavlje zaglavlje, BilansTipEnum bilansTip = BilansTipEnum.Pd)
    {
      using (IDbConnection con = NorvovikKonekcija.GetOpenConnection())
      {
        return con.Query<BilansStavka>("Select * from BilansStavka Where BilansZaglavljeId = @zaglaveljeId and Tip = @tip", new { zaglaveljeId = zaglavlje.Id, tip = (int)bilansTip }).ToList();
      }
    }

    /// <summary>
    /// Reads the depreciation-form rows of a header from the shared table; only the Tip filter
    /// differs from PromeneKapitalaList.
    /// </summary>
    public static IList<BilansStavkaObracunAmortizacije> ObracunAmortizacijes(BilansZaglavlje zaglavlje)
    {
      using (IDbConnection con = NorvovikKonekcija.GetOpenConnection())
      {
        return con.Query<BilansStavkaObracunAmortizacije>("Select * from BilansStavkaObracunAmortizacije Where BilansZaglavljeId = @zaglaveljeId and Tip = @tip", new { zaglaveljeId = zaglavlje.Id, tip = (int)BilansTipEnum.ObrazacAmortizacije }).ToList();
      }
    }

    /// <summary>
    /// Reads the capital-changes rows from the same table as the depreciation form, selected by
    /// their own Tip value.
    /// </summary>
    public static IList<BilansStavkaObracunAmortizacije> PromeneKapitalaList(BilansZaglavlje zaglavlje)
    {
      using (IDbConnection con = NorvovikKonekcija.GetOpenConnection())
      {
        return con.Query<BilansStavkaObracunAmortizacije>("Select * from BilansStavkaObracunAmortizacije Where BilansZaglavljeId = @zaglaveljeId and Tip = @tip", new { zaglaveljeId = zaglavlje.Id, tip = (int)BilansTipEnum.PromeneKapitala }).ToList();
      }
    }

    /// <summary>
    /// Deletes this header's BilansStavka rows whose Tip is the literal 101 and returns how many
    /// rows were removed; 0 means none matched.
    /// </summary>
    public static int PonistiPdStavke(BilansZaglavlje zaglavlje)
    {
      using (IDbConnection con = NorvovikKonekcija.GetOpenConnection())
      {
        return con.Execute("delete from BilansStavka Where BilansZaglavljeId = @zaglaveljeId and Tip = 101", new { zaglaveljeId = zaglavlje.Id });
      }
    }

    /// <summary>
    /// Returns the key Dapper.Contrib reports for the inserted item.
    /// </summary>
    public static long InsertBilanStavka(BilansStavka bilansStavka)
    {
      using (IDbConnection con = NorvovikKonekcija.GetOpenConnection())
      {
        return con.Insert(bilansStavka);
      }
    }

    /// <summary>
    /// Saves items of one header, taken from the first item, against stored rows whose Tip is below
    /// Pd. An empty list returns -1; otherwise the result is the key of the last inserted item, or
    /// 0 if every item matched an existing row. All rows of bilans_arh_stavka are loaded once, and
    /// matching rows there get the same amounts.
    /// </summary>
    public static long InsertBilanStavke(IList<BilansStavka> bilanStavkas)
    {
      var newId = 0L;
      using (IDbConnection con = NorvovikKonekcija.GetOpenConnection())
      {
        var first = bilanStavkas.FirstOrDefault();
        if (first == null) return -1;
        // The stored rows are loaded once before the loop and never refreshed. If two input items
        // share a RedniBroj and Tip and neither is stored yet, both are inserted.
        var list = con.Query<BilansStavka>("Select * From BilansStavka Where BilansZaglavljeId = @id and Tip < @tipPD", new { id = first.BilansZaglavljeId, tipPD = (int)BilansTipEnum.Pd });
        var bilansStavkas = list as BilansStavka[] ?? list.ToArray();
        var arhStavkas = con.Query<BilansArhStavka>("Select bilans_arh_stavka_id as Id, v1 as Iznos1, v2 as Iznos2, AOP as RedniBroj, bilans_arh_id as BilansArhId From bilans_arh_stavka");
        var arhStvaskaList = arhStavkas as IList<BilansArhStavka> ?? arhStavkas.ToList();
        
        foreach (BilansStavka stavka in bilanStavkas)
        {
          // Items with no RedniBroj are skipped entirely, in both this table and the archive
          // table.
          if (!string.IsNullOrEmpty(stavka.RedniBroj))
          {
            var exist = bilansStavkas.FirstOrDefault(s => s.RedniBroj == stavka.RedniBroj && s.Tip == stavka.Tip);
            if (exist != null)
            {
              // The row is written only when an amount differs. Napomena, GrupaRacuna, Formula and
              // BoldProperties are sent from the stored row, so those columns keep their values;
              // null amounts are written as 0.
              if (exist.Iznos1 != stavka.Iznos1 || exist.Iznos2 != stavka.Iznos2)
              {
                exist.Iznos1 = stavka.Iznos1;
                exist.Iznos2 = stavka.Iznos2;
                con.Execute("Update BilansStavka set Iznos1 = @Iznos1, Iznos2 = @Iznos2, Napomena = @Napomena, GrupaRacuna = @GrupaRacuna, Formula = @Formula, BoldProperties = @BoldProperties Where Id = @Id",
                  new
                  {
                    Iznos1 = Convert.ToDouble(exist.Iznos1 ?? 0.0M),
                    Iznos2 = Convert.ToDouble(exist.Iznos2 ?? 0.0M),
                    exist.Napomena,
                    exist.GrupaRacuna,
                    exist.Formula,
                    exist.BoldProperties,
                    exist.Id
                  });
              }
            }
            else
            {
              newId = con.Insert(stavka);
            }

            // The archive row is found by the same RedniBroj and by bilans_arh_id equal to the
            // item's Tip. It is updated on every pass, whether or not the main row changed.
            var arh = arhStvaskaList.FirstOrDefault(a => a.RedniBroj == stavka.RedniBroj && a.BilansArhId == stavka.Tip);
            if (arh != null)
            {
              arh.Iznos1 = stavka.Iznos1 ?? 0.0M;
              arh.Iznos2 = stavka.Iznos2 ?? 0.0M;
              con.Execute("Update bilans_arh_stavka set v1 = @v1, v2 = @v2 Where bilans_arh_stavka_id = @id",
                new
                {
                  v1 = Convert.ToDouble(arh.Iznos1 ?? 0.0M),
                  v2 = Convert.ToDouble(arh.Iznos2 ?? 0.0M),
                  id = arh.Id
                });
            }
          }
        }
      }
      return newId;
    }

    /// <summary>
    /// Loads the stored Pd rows of the first item's header, and returns -1 for an empty list;
    /// otherwise the result is the last inserted key, or 0.
    /// </summary>
    public static long InsertPdObrazac(IList<BilansStavka> bilanStavkas)
    {
      var newId = 0L;
      using (IDbConnection con = NorvovikKonekcija.GetOpenConnection())
      {
        var first = bilanStavkas.FirstOrDefault();
        if (first == null) return -1;
        var list = con.Query<BilansStavka>("Select * From BilansStavka Where BilansZaglavljeId = @BilansZaglavljeId and Tip = @Tip", new { BilansZaglavljeId = first.BilansZaglavljeId, Tip = (int)BilansTipEnum.Pd });
        var bilansStavkas = list as BilansStavka[] ?? list.ToArray();
        foreach (BilansStavka stavka in bilanStavkas)
        {
          if (!string.IsNullOrEmpty(stavka.RedniBroj))
          {
            var exist = bilansStavkas.FirstOrDefault(s => s.RedniBroj == stavka.RedniBroj);
            if (exist != null)
            {
              if (exist.Iznos1 != stavka.Iznos1 || exist.Pozicija != stavka.Pozicija)
              {
                exist.Pozicija = stavka.Pozicija;
                // Texts over 250 characters are cut to fit: item 018a gets the short fixed text,
                // and any other item keeps its first 249 characters, so 300 characters become 249.
                if (exist.Pozicija.Length > 250)
                  if (exist.RedniBroj == "018a")
                    exist.Pozicija = tekst18Skr;
                  else
                    exist.Pozicija = exist.Pozicija.Substring(0, 249);
                exist.Iznos1 = stavka.Iznos1;
                con.Execute("Update BilansStavka set Iznos1 = @p01_Iznos1, Iznos2 = @p02_Iznos2, Napomena = @p03_Napomena, GrupaRacuna = @p04_GrupaRacuna, Formula = @p05_Formula, BoldProperties = @p06_BoldProperties, Pozicija = @p07_Pozicija Where Id = @p08_Id",
                  new
                  {
                    p01_Iznos1 = Convert.ToDouble(exist.Iznos1 ?? 0.0M),
                    p02_Iznos2 = Convert.ToDouble(exist.Iznos2 ?? 0.0M),
                    p03_Napomena = exist.Napomena,
                    p04_GrupaRacuna = exist.GrupaRacuna,
                    p05_Formula = exist.Formula,
                    p06_BoldProperties = exist.BoldProperties,
                    p07_Pozicija = exist.Pozicija,
                    p08_Id = exist.Id
                  });
              }
            }
            else
            {
              // The same limit applies on insert, with the short fixed text used for item 018.
              if (stavka.Pozicija.Length > 250)
                if (stavka.RedniBroj == "018")
                  stavka.Pozicija = tekst18Skr;
                else
                  stavka.Pozicija = stavka.Pozicija.Substring(0, 249);

              newId = con.Insert(stavka);

              // On Access, the freshly inserted row is written again by the key Insert returned.
              // Amounts go through double and + 0.00 in SQL, with nulls as 0.
              if (NorvovikKonekcija.ConTip == TipKonekcije.Access)
              {
                con.Execute(
                  "Update BilansStavka set Iznos1 = @p01_Iznos1 + 0.00, Iznos2 = @p02_Iznos2 + 0.00, Napomena = @p03_Napomena, GrupaRacuna = @p04_GrupaRacuna, Formula = @p05_Formula, BoldProperties = @p06_BoldProperties, Pozicija = @p07_Pozicija Where Id = @p08_Id",
                  new
                  {
                    p01_Iznos1 = Convert.ToDouble(stavka.Iznos1 ?? 0.0M),
                    p02_Iznos2 = Convert.ToDouble(stavka.Iznos2 ?? 0.0M),
                    p03_Napomena = stavka.Napomena,
                    p04_GrupaRacuna = stavka.GrupaRacuna,
                    p05_Formula = stavka.Formula,
                    p06_BoldProperties = stavka.BoldProperties,
                    p07_Pozicija = stavka.Pozicija,
                    p08_Id = newId
                  });
              }
            }
          }
        }
      }
      return newId;
    }

    /// <summary>
    /// Works like InsertPdObrazac against rows of the BilansObrazac type. It writes Iznos1 changes
    /// only, and its insert branch tolerates a null Pozicija.
    /// </summary>
    public static long InsertPdObrazacPg(IList<BilansStavka> bilanStavkas)
    {
      var newId = 0L;
      using (IDbConnection con = NorvovikKonekcija.GetOpenConnection())
      {
        var first = bilanStavkas.FirstOrDefault();
        if (first == null) return -1;
        var list = con.Query<BilansStavka>("Select * From BilansStavka Where BilansZaglavljeId = @BilansZaglavljeId and Tip = @Tip", new { BilansZaglavljeId = first.BilansZaglavljeId, Tip = (int)BilansTipEnum.BilansObrazac });
        var bilansStavkas = list as BilansStavka[] ?? list.ToArray();
        foreach (BilansStavka stavka in bilanStavkas)
        {
          if (!string.IsNullOrEmpty(stavka.RedniBroj))
          {
            var exist = bilansStavkas.FirstOrDefault(s => s.RedniBroj == stavka.RedniBroj);
            if (exist != null)
            {
              if (exist.Iznos1 != stavka.Iznos1)
              {
                exist.Iznos1 = stavka.Iznos1;
                con.Execute("Update BilansStavka set Iznos1 = @Iznos1, Iznos2 = @Iznos2, Napomena = @Napomena, GrupaRacuna = @GrupaRacuna, Formula = @Formula, BoldProperties = @BoldProperties Where Id = @Id",
                  new
                  {
                    Iznos1 = Convert.ToDouble(exist.Iznos1 ?? 0.0M),
                    Iznos2 = Convert.ToDouble(exist.Iznos2 ?? 0.0M),
                    exist.Napomena,
                    exist.GrupaRacuna,
                    exist.Formula,
                    exist.BoldProperties,
                    exist.Id
                  });
              }
            }
            else
            {
              // The length check is guarded, because calling Length on a null Pozicija would
              // throw.
              if (!string.IsNullOrEmpty(stavka.Pozicija))
              {
                if (stavka.Pozicija.Length > 250)
                  if (stavka.RedniBroj == "018")
                    stavka.Pozicija = tekst18Skr;
                  else
                    stavka.Pozicija = stavka.Pozicija.Substring(0, 249);
              }

              newId = con.Insert(stavka);
            }
          }
        }
      }
      return newId;
    }

    /// <summary>
    /// Saves depreciation-form rows of the first item's header, matching each input row to a stored
    /// row by its exact Pozicija text. Only the first stored row with that text is updated, and
    /// rows with an empty Pozicija are skipped. An empty list returns -1; otherwise the result is
    /// the last inserted key, or 0.
    /// </summary>
    public static long InsertOaObrazac(IList<BilansStavkaObracunAmortizacije> stavkeOa)
    {
      var newId = 0L;
      using (IDbConnection con = NorvovikKonekcija.GetOpenConnection())
      {
        var first = stavkeOa.FirstOrDefault();
        if (first == null) return -1;
        var list = con.Query<BilansStavkaObracunAmortizacije>("Select * From BilansStavkaObracunAmortizacije Where BilansZaglavljeId = @BilansZaglavljeId and Tip = @Tip", new { BilansZaglavljeId = first.BilansZaglavljeId, Tip = (int)BilansTipEnum.ObrazacAmortizacije });
        var bilansStavkas = list as BilansStavkaObracunAmortizacije[] ?? list.ToArray();

        foreach (BilansStavkaObracunAmortizacije stavka in stavkeOa)
        {
          if (!string.IsNullOrEmpty(stavka.Pozicija))
          {
            var exist = bilansStavkas.FirstOrDefault(s => s.Pozicija == stavka.Pozicija);
            if (exist != null)
            {
              // Only Iznos2 through Iznos11 are written on update; formulas, AOP codes and the
              // description stay as stored. Null amounts are sent as 0.
              con.Execute("Update BilansStavkaObracunAmortizacije set Iznos2 = @Iznos2 + 0.00, Iznos3 = @Iznos3 + 0.00,  Iznos4 = @Iznos4 + 0.00, Iznos5 = @Iznos5 + 0.00, Iznos6 = @Iznos6 + 0.00, Iznos7 = @Iznos7 + 0.00,  Iznos8 = @Iznos8 + 0.00, Iznos9 = @Iznos9 + 0.00, Iznos10 = @Iznos10 + 0.00, Iznos11 = @Iznos11 + 0.00  Where Id = @Id"
                , new
                {
                  Iznos2 = Convert.ToDouble(stavka.Iznos2 ?? 0.0M),
                  Iznos3 = Convert.ToDouble(stavka.Iznos3 ?? 0.0M),
                  Iznos4 = Convert.ToDouble(stavka.Iznos4 ?? 0.0M),
                  Iznos5 = Convert.ToDouble(stavka.Iznos5 ?? 0.0M),
                  Iznos6 = Convert.ToDouble(stavka.Iznos6 ?? 0.0M),
                  Iznos7 = Convert.ToDouble(stavka.Iznos7 ?? 0.0M),
                  Iznos8 = Convert.ToDouble(stavka.Iznos8 ?? 0.0M),
                  Iznos9 = Convert.ToDouble(stavka.Iznos9 ?? 0.0M),
                  Iznos10 = Convert.ToDouble(stavka.Iznos10 ?? 0.0M),
                  Iznos11 = Convert.ToDouble(stavka.Iznos11 ?? 0.0M),
                  exist.Id
                }
              );
            }
            else
            {
              newId = con.Insert(stavka);
              // On Access, the amounts of the new row are written again by its new key in the same
              // way as the update above.
              if (NorvovikKonekcija.ConTip == TipKonekcije.Access)
              {
                con.Execute("Update BilansStavkaObracunAmortizacije set Iznos2 = @Iznos2 + 0.00, Iznos3 = @Iznos3 + 0.00,  Iznos4 = @Iznos4 + 0.00, Iznos5 = @Iznos5 + 0.00, Iznos6 = @Iznos6 + 0.00, Iznos7 = @Iznos7 + 0.00,  Iznos8 = @Iznos8 + 0.00, Iznos9 = @Iznos9 + 0.00, Iznos10 = @Iznos10 + 0.00, Iznos11 = @Iznos11 + 0.00  Where Id = @Id"
                  , new
                  {
                    Iznos2 = Convert.ToDouble(stavka.Iznos2 ?? 0.0M),
                    Iznos3 = Convert.ToDouble(stavka.Iznos3 ?? 0.0M),
                    Iznos4 = Convert.ToDouble(stavka.Iznos4 ?? 0.0M),
                    Iznos5 = Convert.ToDouble(stavka.Iznos5 ?? 0.0M),
                    Iznos6 = Convert.ToDouble(stavka.Iznos6 ?? 0.0M),
                    Iznos7 = Convert.ToDouble(stavka.Iznos7 ?? 0.0M),
                    Iznos8 = Convert.ToDouble(stavka.Iznos8 ?? 0.0M),
                    Iznos9 = Convert.ToDouble(stavka.Iznos9 ?? 0.0M),
                    Iznos10 = Convert.ToDouble(stavka.Iznos10 ?? 0.0M),
                    Iznos11 = Convert.ToDouble(stavka.Iznos11 ?? 0.0M),
                    Id = newId
                  }
                );
              }
            }
          }
        }
      }
      return newId;
    }

    /// <summary>
    /// Same matching by Pozicija as InsertOaObrazac, for the capital-changes Tip. Updates bind the
    /// amounts without + 0.00, and an insert gets no follow-up update on Access.
    /// </summary>
    public static long InsertPromeneKapitala(IList<BilansStavkaObracunAmortizacije> stavkeOa)
    {
      var newId = 0L;
      using (IDbConnection con = NorvovikKonekcija.GetOpenConnection())
      {
        var first = stavkeOa.FirstOrDefault();
        if (first == null) return -1;
        var list = con.Query<BilansStavkaObracunAmortizacije>("Select * From BilansStavkaObracunAmortizacije Where BilansZaglavljeId = @BilansZaglavljeId and Tip = @Tip", new { BilansZaglavljeId = first.BilansZaglavljeId, Tip = (int)BilansTipEnum.PromeneKapitala });
        var bilansStavkas = list as BilansStavkaObracunAmortizacije[] ?? list.ToArray();
        foreach (BilansStavkaObracunAmortizacije stavka in stavkeOa)
        {
          if (!string.IsNullOrEmpty(stavka.Pozicija))
          {
            var exist = bilansStavkas.FirstOrDefault(s => s.Pozicija == stavka.Pozicija);
            if (exist != null)
            {
              con.Execute("Update BilansStavkaObracunAmortizacije set Iznos2 = @Iznos2, Iznos3 = @Iznos3,  Iznos4 = @Iznos4, Iznos5 = @Iznos5, Iznos6 = @Iznos6, Iznos7 = @Iznos7,  Iznos8 = @Iznos8, Iznos9 = @Iznos9, Iznos10 = @Iznos10, Iznos11 = @Iznos11  Where Id = @Id"
                , new
                {
                  Iznos2 = Convert.ToDouble(stavka.Iznos2 ?? 0.0M),
                  Iznos3 = Convert.ToDouble(stavka.Iznos3 ?? 0.0M),
                  Iznos4 = Convert.ToDouble(stavka.Iznos4 ?? 0.0M),
                  Iznos5 = Convert.ToDouble(stavka.Iznos5 ?? 0.0M),
                  Iznos6 = Convert.ToDouble(stavka.Iznos6 ?? 0.0M),
                  Iznos7 = Convert.ToDouble(stavka.Iznos7 ?? 0.0M),
                  Iznos8 = Convert.ToDouble(stavka.Iznos8 ?? 0.0M),
                  Iznos9 = Convert.ToDouble(stavka.Iznos9 ?? 0.0M),
                  Iznos10 = Convert.ToDouble(stavka.Iznos10 ?? 0.0M),
                  Iznos11 = Convert.ToDouble(stavka.Iznos11 ?? 0.0M),
                  exist.Id
                }
              );
            }
            else
            {
              newId = con.Insert(stavka);
            }
          }
        }
      }
      return newId;
    }

    /// <summary>
    /// Writes every mapped column through Dapper.Contrib and returns the row as re-read by its Id,
    /// so the caller gets what was stored.
    /// </summary>
    public static BilansStavka UpdateBilanStavka(BilansStavka bilansStavka)
    {
      using (IDbConnection con = NorvovikKonekcija.GetOpenConnection())
      {
        con.Update(bilansStavka);
        return con.Get<BilansStavka>(bilansStavka.Id);
      }
    }

    #endregion

    #region Pd Prijava

    /// <summary>
    /// Reads the PD form definitions for the current year using the year as a string, with no firm
    /// filter; each access runs the query again and returns a new list.
    /// </summary>
    public static IList<PD_Stavka> PdPrijavaList
    {
      get
      {
        using (IDbConnection con = NorvovikKonekcija.GetOpenConnection(_conStr))
        {
          return con.Query<PD_Stavka>("SELECT * from PdDefinicija Where Godina = @Godina", new { Godina = NorvovikSys.GodinaStr }).ToList();
        }
      }
    }


    #endregion
  }
}
