/*
 * Copies company, partner, account, article, staff and general-ledger data from a source Jet
 * (Access) database into the system database and into per-firm year and payroll .mdb files. It
 * also runs bulk SQL and account or contribution updates over every .mdb file in a folder. Each
 * public method opens and disposes its own connections through NorvovikKonekcija and reads source
 * rows into lists. It compares them by key with rows already in the target, inserts only the
 * missing ones and returns what it inserted. The firm records created by PrepisFirme and
 * KreirajBazeIzTabeleFirma drive the later copy methods, which skip any firm whose year or payroll
 * file does not exist. Progress goes out through ProgresKopiranja, using one args object per run
 * that starts as Postavi and ends as Uradjeno.
 */
using Norvovik.DataAccess.Gk;
using VelriTec;
using VelriTec.Data;
using VelriTec.Models;
using VelriTec.Models.Gk;
using Plate.Obrasci.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using static Norvovik.DataAccess.Gk.PrometRepository;
using Norvovik.Util;
using Norvovik.Model.Mastersoft;
using Norvovik.Util.SqlExt;
using System.Dynamic;
using Norvovik.Util.Sql;

namespace Norvovik.ViewModel
{
   /// <summary>
   /// Holds no state besides the progress event, so calls do not affect each other except through
   /// the data they leave in the databases.
   /// </summary>
   public class ImportMastersoftViewModel
   {

      /// <summary>
      /// The copy methods raise the same PrenosProgressCancelEventArgs object many times, changing
      /// Value, Max, Poruka and Akcija in place, so a handler that keeps the reference later sees
      /// the newer values.
      /// </summary>
      public event ProgresEventHandler ProgresKopiranja;

      public ImportMastersoftViewModel()
      {

      }

      /// <summary>
      /// The null check lets a run without any subscribed handler proceed without a
      /// NullReferenceException.
      /// </summary>
      private void OnProgress(PrenosProgressCancelEventArgs e)
      {
         if (ProgresKopiranja != null)
            this.ProgresKopiranja(this, e);
      }

      /// <summary>
      /// Turns a value into a quoted SQL text literal for the string-built INSERT statements. Null
      /// or empty gives the bare word null, every apostrophe becomes a space so it cannot close the
      /// literal early, and a positive duzina cuts the text to that many characters. Example:
      /// ("O'Neil", 3) becomes "O Neil", then "O N", returned as 'O N'.
      /// </summary>
      private string SqlLiteral(string field, int duzina = 0)
      {
         // Empty strings map to SQL null as well, so this helper never produces ''.
         if (string.IsNullOrEmpty(field))
            return "null";

         // The replacement runs before the length cut, so the limit counts the text after
         // replacement.
         field = field.Replace("'", " ");
         // A duzina of zero or less means no length limit.
         if (duzina > 0 && field.Length > duzina)
         {
            var n = field.Substring(0, duzina);
            return "'" + n + "'";
         }

         return "'" + field + "'";
      }

      /// <summary>
      /// For each .mdb in putanja, reads the file's Firma row, finds the system firm with the same
      /// Pib and writes that firm's Sifra back into the file. Nothing happens when the system has
      /// no firms, and files with no row or no Pib match are left unchanged.
      /// </summary>
      public void AzurirajSifruPlate(string putanja)
      {
         var firmePodaci = NorvovikSys.GetFirmaPodaciLista();
         if (firmePodaci.Count > 0)
         {
            var putanjaInfo = new DirectoryInfo(putanja);
            foreach (var fi in putanjaInfo.GetFiles("*.mdb"))
            {
               var connString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + fi.FullName;
               var resp = new SqlOdgovor(fi.Name);
               try
               {
                  using (var con = NorvovikKonekcija.GetOpenConnection(connString))
                  {
                     // The Firma column is aliased as Naziv so it maps onto FirmaPodaci, and only
                     // the first row of the table is used.
                     var firma = con.Query<FirmaPodaci>("select Firma as Naziv, * from Firma").FirstOrDefault();
                     if (firma != null)
                     {
                        var pib = firma.Pib;
                        var firmaSiPodaci = firmePodaci.FirstOrDefault(x => x.Pib == pib);
                        if (firmaSiPodaci != null)
                        {
                           // The UPDATE has no WHERE clause, so every row in that file's Firma
                           // table receives the same Sifra.
                           con.Execute("Update Firma set Sifra = @Sifra", new { firmaSiPodaci.Sifra });
                        }
                     }
                  }
               }
               catch (Exception ex)
               {
                  throw;
               }
            }
         }
      }

      /// <summary>
      /// Runs strSql against every .mdb in putanja and returns one SqlOdgovor per file holding a
      /// row count or the error text. With execute set, the SQL runs as a command. With norvovikSys
      /// set, its rows are read as FirmaPlate and each file is registered as a new firm with a year
      /// database copied from a template. Otherwise the rows are only counted. A missing folder
      /// returns an empty list and shows no message.
      /// </summary>
      public List<SqlOdgovor> IzvrsiSqlSve(string strSql, string putanja, bool execute = false, bool norvovikSys = false)
      {
         if (!Directory.Exists(putanja))
            return new List<SqlOdgovor>();

         var outLista = new List<SqlOdgovor>();

         var putanjaInfo = new DirectoryInfo(putanja);
         // GetFiles with a pattern searches only the top folder, not its subfolders.
         var bazeInfo = putanjaInfo.GetFiles("*.mdb");

         var firmeLista = new List<FirmaPlate>();
         // brojac numbers the accepted firms in file order and supplies each firm's Id and
         // three-digit Sifra.
         int brojac = 0;

         foreach (var fi in bazeInfo)
         {
            var connString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + fi.FullName;
            var resp = new SqlOdgovor(fi.Name);
            try
            {
               using (var con = NorvovikKonekcija.GetOpenConnection(connString))
               {
                  if (execute)
                  {
                     // The value is the affected-row count. execute takes priority when both flags
                     // are true.
                     resp.BrojZapisa = con.Execute(strSql);
                  }
                  else if (norvovikSys)
                  {
                     var firme = con.Query<FirmaPlate>(strSql);
                     resp.BrojZapisa = firme.Count();
                     if (resp.BrojZapisa > 0)
                     {
                        // Only the first row of each file is treated as that file's firm.
                        var firma = firme.FirstOrDefault();
                        // A firm named "NAZIV FIRME" in any letter case is skipped. The continue
                        // also bypasses outLista.Add, so that file gets no entry in the result.
                        if (firma.Naziv.ToUpper().Equals("NAZIV FIRME"))
                           continue;

                        brojac++;
                        firma.Id = brojac;
                        // Example: brojac 7 gives "7", padded to "007".
                        firma.Sifra = $"{brojac}".PadLeft(3,'0');
                        var god = NorvovikSys.GodinaStr;
                        // The year-database path is built from the year string, the Sifra and the
                        // source file name. For Sifra 007, year string G and file A.mdb, it ends
                        // in \G\007GA-... no: it ends in \G\007G-A.mdb.
                        firma.Baza = "c:\\VelriTec\\" + god + "\\" + firma.Sifra + god + "-" + fi.Name;
                        // Any ".." in the built path is reduced to a single dot.
                        firma.Baza = firma.Baza.Replace("..", ".");
                        firma.BazaPlate = "c:\\VelriTec\\Plate\\" + fi.Name;
                        firmeLista.Add(firma);
                        resp.Opis = firma.Naziv;
                     }
                  }
                  else
                  {
                     // Query
                     var results = con.Query(strSql);
                     resp.BrojZapisa = results.Count();
                  }
               }
            }
            catch (Exception ex)
            {
               resp.IsError = true;
               resp.Opis = ex.Message;
            }
            outLista.Add(resp);
         }

         // kreiraj u dldsys kreiranje firme
         if (firmeLista.Count > 0)
         {
            // Second phase: all collected firms are registered over one system-database
            // connection.
            using (var condldsys = NorvovikKonekcija.GetOpenConnection(NorvovikSys.GetconStringSys()))
            {
               // Creates FirmaPlate the first time it is needed. Id is an identity column, so the
               // Id set on each object is not written by the INSERT below.
               if (!NorvovikKonekcija.TabelaPostoji("FirmaPlate", condldsys, NorvovikSys.conTip))
               {
                  condldsys.Execute("create table FirmaPlate (Id int identity(1, 1), Sifra nvarchar(6), Naziv nvarchar(250), Ime nvarchar(250), "
                           + " Mesto nvarchar(100), Adresa nvarchar(100), Pib nvarchar(14), RegBroj nvarchar(15), Pdv nvarchar(15), MaticniBroj nvarchar(15), Direktor nvarchar(150),"
                           + "  PibRadnika nvarchar(13), ZiroRacun nvarchar(25), ZiroRacun1 nvarchar(25), ZiroRacun2 nvarchar(25), Banka nvarchar(50), Banka1 nvarchar(50), Banka2 nvarchar(50), "
                           + "  Telefon nvarchar(50), Fax nvarchar(30), SifraDelatnosti nvarchar(6), SifraPoslovnice nvarchar(3), Opstina nvarchar(50), Baza nvarchar(250), BazaPlate nvarchar(250), "
                           + "  Slika nvarchar(250), Pecat nvarchar(250), Email nvarchar(150), Konfiguracija nvarchar(100))");
               }

               var god = NorvovikSys.GodinaStr;
               foreach (var firma in firmeLista)
               {
                  if (firma.Naziv.ToUpper().Equals("NAZIV FIRME"))
                     continue;
                  try
                  {
                     // kreiraj firme
                     var strSqlInsert = "insert into FirmaPlate ([Sifra], [Naziv], [Ime], [Mesto], [Adresa], [Telefon], [Fax], [Pib], [RegBroj], [ZiroRacun], [Banka], [ZiroRacun1], [Banka1],"
                           + "  [ZiroRacun2], [Banka2], [SifraDelatnosti], [Direktor], [PibRadnika], [Email], [Baza], [BazaPlate], [Konfiguracija]) values ("
                           + SqlLiteral(firma.Sifra, 0) + ", " + SqlLiteral(firma.Naziv, 0) + ", " + SqlLiteral(firma.Ime, 0) + ", " + SqlLiteral(firma.Mesto, 0) + ", " + SqlLiteral(firma.Adresa, 0) + ", "
                           + SqlLiteral(firma.Telefon, 0) + ", " + SqlLiteral(firma.Fax, 0) + ", " + SqlLiteral(firma.Pib, 0) + ", " + SqlLiteral(firma.RegBroj, 0) + ", "
                           + SqlLiteral(firma.ZiroRacun, 0) + ", " + SqlLiteral(firma.Banka, 0) + ", " + SqlLiteral(firma.ZiroRacun1, 0) + ", " + SqlLiteral(firma.Banka1, 0) + ", "
                           + SqlLiteral(firma.ZiroRacun2, 0) + ", " + SqlLiteral(firma.Banka2, 0) + ", " + SqlLiteral(firma.SifraDelatnosti, 4) + ", " + SqlLiteral(firma.Direktor, 0) + ", "
                           + SqlLiteral(firma.PibRadnika, 0) + ", " + SqlLiteral(firma.Email, 0) + ", " + SqlLiteral(firma.Baza, 0) + ", " + SqlLiteral(firma.BazaPlate, 0) + ", 'norvovik')";
                     // Values are spliced into the SQL text through SqlLiteral. SifraDelatnosti is
                     // cut to 4 characters, and Konfiguracija is always the text 'norvovik'.
                     condldsys.Execute(strSqlInsert);

                     // The BAZABLANKO.MDB template is looked for in the parent of putanja. Without
                     // it, the firm is only registered and no year database is created.
                     var putanjaSabloni = Path.Combine(putanjaInfo.Parent.FullName, "BAZABLANKO.MDB");
                     if (File.Exists(putanjaSabloni))
                     {
                        // The same values also go into the system Firma table, with Naziv written
                        // to its Firma column.
                        strSqlInsert = "insert into Firma ([Sifra], [Firma], [Ime], [Mesto], [Adresa], [Telefon], [Fax], [Pib], [RegBroj], [ZiroRacun], [Banka], [ZiroRacun1], [Banka1],"
                           + "  [ZiroRacun2], [Banka2], [SifraDelatnosti], [Direktor], [PibRadnika], [Email], [Baza], [BazaPlate], [Konfiguracija]) values ("
                           + SqlLiteral(firma.Sifra, 0) + ", " + SqlLiteral(firma.Naziv, 0) + ", " + SqlLiteral(firma.Ime, 0) + ", " + SqlLiteral(firma.Mesto, 0) + ", " + SqlLiteral(firma.Adresa, 0) + ", "
                           + SqlLiteral(firma.Telefon, 0) + ", " + SqlLiteral(firma.Fax, 0) + ", " + SqlLiteral(firma.Pib, 0) + ", " + SqlLiteral(firma.RegBroj, 0) + ", "
                           + SqlLiteral(firma.ZiroRacun, 0) + ", " + SqlLiteral(firma.Banka, 0) + ", " + SqlLiteral(firma.ZiroRacun1, 0) + ", " + SqlLiteral(firma.Banka1, 0) + ", "
                           + SqlLiteral(firma.ZiroRacun2, 0) + ", " + SqlLiteral(firma.Banka2, 0) + ", " + SqlLiteral(firma.SifraDelatnosti, 4) + ", " + SqlLiteral(firma.Direktor, 0) + ", "
                           + SqlLiteral(firma.PibRadnika, 0) + ", " + SqlLiteral(firma.Email, 0) + ", " + SqlLiteral(firma.Baza, 0) + ", " + SqlLiteral(firma.BazaPlate, 0) + ", 'norvovik')";
                        condldsys.Execute(strSqlInsert);


                        // With overwrite false, File.Copy throws if the target already exists or
                        // its folder is missing. The exception then leaves the method.
                        File.Copy(putanjaSabloni, firma.Baza, false);
                        // Links the firm's Sifra to the copied file for year god.
                        strSqlInsert = "INSERT INTO GODINE (Sifra, Godina, Baza) values (@Sifra, @Godina, @Baza)";
                        condldsys.Execute(strSqlInsert, new { firma.Sifra, Godina = god, firma.Baza });
                     }

                  }
                  catch (Exception ex)
                  {
                     throw;
                  }
               }
            }
         }

         // The completion box appears even when some files failed. Those failures are reported
         // only in the returned list.
         MessageBox.Show("Završen upit", "Sql Upit");
         return outLista;
      }

      /// <summary>
      /// Loads the firm list from the system database. The copy methods read each firm's
      /// NorvovikId, Godine and BazaPlate from it.
      /// </summary>
      public List<FirmaDto> GetFirme()
      {
         return NorvovikSys.GetFirmaDtoLista();
      }

      /// <summary>
      /// Builds a Jet OLE DB connection string for the source file. The database-password setting
      /// is added only when password is non-empty.
      /// </summary>
      private string GetMastersoftConnString(string masterSoftBaza, string password)
      {
         if (!string.IsNullOrEmpty(password))
            return "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + masterSoftBaza + ";Jet OLEDB:Database Password=" + password + ";";
         return "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + masterSoftBaza;
      }

      /// <summary>
      /// Reads the given year's firms from the source preduzece_tabela and creates, through
      /// CreateFirme, those whose three-digit Sifra is not yet in the system. It returns the firms
      /// it passed to CreateFirme, even if that call failed. A missing source file returns an empty
      /// list, and a non-numeric year makes int.Parse throw.
      /// </summary>
      public List<FirmaDto> PrepisFirme(string masterSoftBaza, string godinaStr, string pass = "<mastersoft-db-password>")
      {
         var godinaInt = int.Parse(godinaStr);
         var firme = GetFirme();
         var outLista = new List<FirmaDto>();
         if (!File.Exists(masterSoftBaza))
         {
            return outLista;
         }

         var listaFirme = new List<PreduzeceTabela>();
         using (var conMaster = NorvovikKonekcija.GetOpenConnection(GetMastersoftConnString(masterSoftBaza, pass)))
         {
            // godinaInt is an int, so interpolation puts a plain number into the SQL. A firm
            // qualifies if it has journal rows in dnevnik dated in that year, or if it has any
            // staff rows in kadrovi_tabela for any year.
            var sql = $"select * from preduzece_tabela where godina = {godinaInt} and (firma_id IN" + 
               $" (select firma_id from dnevnik where year(datum_dok) = {godinaInt} group by firma_id having count(*) > 0 ) " +
               " or firma_id IN (select firma_id from kadrovi_tabela group by firma_id having count(*) > 0 )) order by firma_id";
            listaFirme = conMaster.Query<PreduzeceTabela>(sql).ToList();
         }

         using (var con = NorvovikKonekcija.GetOpenConnection(NorvovikSys.GetconStringSys()))
         {
            foreach (var fmast in listaFirme)
            {
               // Rows with no PIB, or with a name shorter than two characters, are dropped.
               if (string.IsNullOrEmpty(fmast.pib)) continue;

               if ((fmast.naziv ?? "").Length < 2) continue;

               // Source fields are cut to the target lengths by StringDuzine. A null firma_id
               // gives Sifra "000" and NorvovikId 0. An id of 5 gives "005", while 1234 stays
               // "1234". Telefon uses fiksni_tel and falls back to mobil_tel when fiksni_tel is
               // blank.
               var firma = new FirmaDto()
               {
                  Sifra = fmast.firma_id.GetValueOrDefault().ToString("000"),
                  Naziv = StringDuzine(fmast.naziv, 100),
                  NorvovikId = fmast.firma_id ?? 0,
                  Adresa = StringDuzine(fmast.ulica, 50),
                  Mesto = StringDuzine(fmast.adresa, 20),
                  Pib = StringDuzine(fmast.pib, 13),
                  Registracija = StringDuzine(fmast.broj_rjesenja, 15),
                  Pdv = StringDuzine(fmast.pdv, 13),
                  Direktor = StringDuzine(fmast.direktor, 50),
                  PibRadnika = StringDuzine(fmast.jmbg_direktor, 13),
                  Telefon = StringDuzine(string.IsNullOrWhiteSpace(fmast.fiksni_tel)? fmast.mobil_tel : fmast.fiksni_tel, 50),
                  Email = StringDuzine(fmast.e_mail, 100),
                  SifraDelatnosti = StringDuzine(fmast.sifra_djelatnosti, 6),
                  Banka = StringDuzine(fmast.banka, 30),
                  ZiroRacun = StringDuzine(fmast.ziro_racun, 22),
                  ZiroRacun1 = StringDuzine(fmast.ziro_racun_1, 22)
               };
               // Existing firms are matched by Sifra only. A source firm whose id formats to an
               // existing code counts as already present, whatever its other data.
               if (firme.FirstOrDefault(x => x.Sifra == firma.Sifra) == null)
                  outLista.Add(firma);
            }

            try
            {
               // All new firms are created in one call. A failure is shown in a message box and
               // not rethrown, so the returned list can contain firms that were not saved.
               NorvovikSys.CreateFirme(outLista);
            }
            catch(Exception ex)
            {
               MessageBox.Show("Greška kod prepisa firmi: " + ex.Message, "Greška");
            }

         }

         return outLista;
      }

      /// <summary>
      /// Copies partners from dobavljaci_tabela into the Partneri table on the connection opened
      /// without a connection string. Only codes not already present are inserted, and extra bank
      /// accounts are stored in ZiroR. Progress Max is the total number of source rows, but Value
      /// advances only for inserted partners, so it can end below Max.
      /// </summary>
      public List<Partneri> KopirajPartnere(string godina, string masterSoftBaza, string pass = "<mastersoft-db-password>")
      {
         var godinaInt = int.Parse(godina);
         var firme = GetFirme();
         var outLista = new List<Partneri>();
         if (!File.Exists(masterSoftBaza))
            return outLista;

         var listaMaster = new List<DobavljaciTabela>();
         string conStringMaster= GetMastersoftConnString(masterSoftBaza, pass);

         // This single args object is reused for the rest of the run.
         var prengosEventArgs = new PrenosProgressCancelEventArgs(ProgresAkcija.Postavi);

         using (var conMaster = NorvovikKonekcija.GetOpenConnection(conStringMaster))
         {
            // Source rows are read in full and the connection is closed before any writes begin.
            listaMaster = conMaster.Query<DobavljaciTabela>("select * from dobavljaci_tabela order by sifra").ToList();
         }

         var listaGlavna = new List<Partneri>();
         using (var conGlavna = NorvovikKonekcija.GetOpenConnection())
         {
            // Existing partners are loaded once. Rows inserted during the loop are not added to
            // listaGlavna, so a code repeated in the source is inserted each time it appears.
            listaGlavna = conGlavna.Query<Partneri>("select Partner, NazivFirme as Naziv, Mesto, Ulica as Adresa, Pib, RegBroj as Pdv, ZiroRacun, Tip, PartnerId " +
               "from Partneri order by Partner").ToList();

            prengosEventArgs.Max = listaMaster.Count;
            prengosEventArgs.Value = 0;
            OnProgress(prengosEventArgs);

            foreach (var p in listaMaster)
            {
               // The source code is formatted to at least four digits, e.g. 42 becomes "0042", to
               // compare with Partneri.Partner.
               var sifra = $"{p.sifra:0000}";
               if (listaGlavna.FirstOrDefault(x => x.Partner == sifra) == null)
               {
                  prengosEventArgs.Value++;
                  prengosEventArgs.Poruka = sifra + " " + p.naziv;
                  OnProgress(prengosEventArgs);
                  var ziroRacun = p.racun;
                  var ziroR = new List<ZiroRacuni>();
                  // The account text is split only when it is longer than 22 characters and
                  // contains a comma. Any other text is kept whole, even if it is longer than 22.
                  if (!string.IsNullOrEmpty(p.racun) && p.racun.Length > 22)
                  {
                     if (p.racun.Contains(","))
                     {
                        // The first comma-separated part, trimmed and cut to 22 characters,
                        // becomes the main account.
                        var brojevi = ziroRacun.Split(',');
                        ziroRacun = brojevi[0].Trim();
                        if (ziroRacun.Length > 22)
                        {
                           ziroRacun = ziroRacun.Substring(0, 22);
                        }
                        if (brojevi.Length > 1)
                        {
                           // Every part, including the first, goes to ZiroR when its first three
                           // characters parse as an int, and that number becomes IdBanke. Parts
                           // are not trimmed, and int.TryParse accepts a leading space, so "
                           // 555-..." gives IdBanke 55.
                           foreach (var bank in brojevi)
                           {
                              if (bank.Length >= 3 && int.TryParse(bank.Substring(0, 3), out int ib))
                              {
                                 ziroR.Add(new ZiroRacuni() { ZiroRacun = bank, Partner = sifra, IdBanke = ib });
                              }
                           }
                        }
                     }
                  }

                  // Name, place, address, PIB and PDV are cut to 100, 20, 50, 13 and 13
                  // characters.
                  var part = new Partneri()
                  {
                     Partner = sifra,
                     Naziv = StringDuzine(p.naziv, 100),
                     Mesto = StringDuzine(p.mjesto, 20),
                     Adresa = StringDuzine(p.adresa, 50),
                     Pib = StringDuzine(p.pib_broj, 13),
                     Pdv = StringDuzine(p.pdv_broj, 13),
                     ZiroRacun = ziroRacun,
                     Tip = p.tip
                  };

                  var sql = "INSERT INTO Partneri (Partner, NazivFirme, Mesto, Ulica, Pib, RegBroj, ZiroRacun, Tip) " +
                     "values (@Partner, @Naziv, @Mesto, @Adresa, @Pib, @Pdv, @ZiroRacun, @Tip)";
                  // Pdv is written to the RegBroj column, mirroring the "RegBroj as Pdv" alias
                  // used when reading.
                  conGlavna.Execute(sql, new { part.Partner, part.Naziv, part.Mesto, part.Adresa, part.Pib, part.Pdv, part.ZiroRacun, part.Tip });
                  if (ziroR.Count > 0)
                  {
                     // The partner's old ZiroR rows are deleted first so the account list is
                     // replaced rather than added to. This happens only when new accounts were
                     // found.
                     conGlavna.Execute("delete from ZiroR where Partner = @partner", new { partner = sifra });
                     foreach (var ziroK in ziroR)
                     {
                        string sql1 = "INSERT INTO ZiroR (Partner, ZiroRacun, IDBanke) values (@partner, @ziroracun, @idBanke)";
                        conGlavna.Execute(sql1, new { partner = ziroK.Partner, ziroracun = ziroK.ZiroRacun, idBanke = ziroK.IdBanke });
                     }
                  }
                  outLista.Add(part);
               }
            }
         }

         // Uradjeno is raised even when nothing was inserted. A missing source file returns
         // earlier, before any progress event.
         prengosEventArgs.Akcija = ProgresAkcija.Uradjeno;
         OnProgress(prengosEventArgs);
         return outLista;
      }

      /// <summary>
      /// Copies kontni_plan rows into KontniPlan on the connection opened without a connection
      /// string, inserting only accounts whose Konto is missing. Kupci and Dobavljaci are always
      /// false, and no progress events are raised.
      /// </summary>
      public List<KontniPlan> KopirajKontniPlan(string godina, string masterSoftBaza, string pass = "<mastersoft-db-password>")
      {
         var godinaInt = int.Parse(godina);
         var firme = GetFirme();
         var outLista = new List<KontniPlan>();
         if (!File.Exists(masterSoftBaza))
            return outLista;

         var listaMaster = new List<KontniPlanTabela>();
         string conStringMaster = GetMastersoftConnString(masterSoftBaza, pass);

         using (var conMaster = NorvovikKonekcija.GetOpenConnection(conStringMaster))
         {
            listaMaster = conMaster.Query<KontniPlanTabela>("select * from kontni_plan order by konto").ToList();
         }

         var listaGlavna = new List<KontniPlan>();
         using (var conGlavna = NorvovikKonekcija.GetOpenConnection())
         {
            listaGlavna = conGlavna.Query<KontniPlan>("select Konto, Opis, Analitika, Kupci, Dobavljaci from KontniPlan order by Konto").ToList();
            foreach (var p in listaMaster)
            {
               // Matching is exact string equality on Konto. Accounts inserted in this loop are
               // not added to listaGlavna.
               if (listaGlavna.FirstOrDefault(x => x.Konto == p.konto) == null)
               {
                  var kontoz = new KontniPlan(p.konto, p.naziv, p.analitika, false, false);

                  string sql = "INSERT INTO KontniPlan (Konto, Opis, Analitika, Kupci, Dobavljaci) values (@konto, @opis, @analitika, @kupci, @dobavljaci)";
                  conGlavna.Execute(sql, new { kontoz.Konto, kontoz.Opis, kontoz.Analitika, kontoz.Kupci, kontoz.Dobavljaci });
                  outLista.Add(kontoz);
               }
            }
         }

         return outLista;
      }

      /// <summary>
      /// For each firm with a Godine entry for the year whose database file exists, copies that
      /// firm's articles for the year from artikli_tabela into the file's Artikli table, skipping
      /// ids already there. Each returned article carries the firm's NorvovikId in Dobavljac, so
      /// results from several firms can be told apart.
      /// </summary>
      public List<Artikli> KopirajArtikle(string godina, string masterSoftBaza, string pass = "<mastersoft-db-password>")
      {
         var godinaInt = int.Parse(godina);
         var firme = GetFirme();
         var outLista = new List<Artikli>();
         if (!File.Exists(masterSoftBaza))
            return outLista;

         // samo ako ne postoji u baza ..\firmagodina.mdb
         foreach (var firma in firme)
         {
            // Firms without an entry for this year, or whose year file is missing, are skipped
            // without any message.
            var god = firma.Godine.FirstOrDefault(x => x.Godina == godinaInt);
            if (god != null)
            {
               var fiBaza = new FileInfo(god.Baza);
               if (fiBaza.Exists)
               {
                  var listaMaster = new List<ArtikliTabela>();
                  using (var conMaster = NorvovikKonekcija.GetOpenConnection(GetMastersoftConnString(masterSoftBaza, pass)))
                  {
                     // The source is opened once per firm. sifra > 0 excludes articles with code
                     // zero or less.
                     listaMaster = conMaster.Query<ArtikliTabela>("select * from artikli_tabela where firma_id = @firma and godina = @godina and sifra > 0 order by sifra", new { firma = firma.NorvovikId, godina = godinaInt }).ToList();
                  }
                  if (listaMaster.Count > 0)
                  {
                     var listaGlavna = new List<Artikli>();
                     string connFirma = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + god.Baza;
                     using (var conFirma = NorvovikKonekcija.GetOpenConnection(connFirma))
                     {
                        // Sifra is aliased as Id so it compares numerically with the source sifra.
                        listaGlavna = conFirma.Query<Artikli>("select Sifra as Id, Artikal, NazivArtikla, Jm, Tarifa, Cena, VPCena from Artikli order by Sifra").ToList();

                        foreach (var p in listaMaster)
                        {
                           if (listaGlavna.FirstOrDefault(x => x.Id == p.sifra) == null)
                           {
                              // novi artikal 
                              string tarifa = "P1";
                              // Maps the VAT rate to a tariff: above 20 gives P1, above 6 up to 20
                              // gives P2, and 6 or less gives 0. A null rate fails both
                              // comparisons and gives 0. Example: 17 gives P2, 21 gives P1.
                              if (p.pdv_stopa > 20)
                                 tarifa = "P1";
                              else if (p.pdv_stopa > 6)
                                 tarifa = "P2";
                              else
                                 tarifa = "0";
                              // A null sifra gives Id 0, and Artikal formats that null as an empty
                              // string. Barkod is kept only when it is longer than 7 characters.
                              // jm is trimmed directly, so it must not be null.
                              var artikal = new Artikli()
                              {
                                 Id = p.sifra ?? 0,
                                 NazivArtikla = p.artikl,
                                 Tarifa = tarifa,
                                 Artikal = $"{p.sifra:0000}",
                                 Jm = p.jm.Trim(),
                                 Barkod = p.bar_kod?.Length > 7 ? p.bar_kod : null,
                                 Pakovanje = (decimal?)p.komada_u_paketu,
                                 Cena = (decimal?)p.cijena_sa_pdv,
                                 VpCena = (decimal?)p.cijena_bez_pdv,
                                 FakCena = (decimal?)p.nc
                              };

                              // The unit is cut to 3 characters and the name to 65 before the
                              // insert.
                              if (artikal.Jm.Length > 3)
                                 artikal.Jm = artikal.Jm.Substring(0, 3);

                              if (artikal.NazivArtikla.Length > 65)
                                 artikal.NazivArtikla = artikal.NazivArtikla.Substring(0, 65);

                              // Pakovanje, Barkod and FakCena are set on the object but not
                              // written by this INSERT. Grupa and Kategorija are always 1.
                              string sql = "INSERT INTO Artikli (Sifra, Artikal, NazivArtikla, Jm, Tarifa, Cena, VpCena, Grupa, Kategorija) values (@Sifra, @Artikal, @NazivArtikla, @Jm, @Tarifa, @Cena, @VpCena, @Grupa, @Kategorija)";
                              try
                              {
                                 // Any insert error leaves the method, so the articles inserted
                                 // earlier stay in the file but no list is returned.
                                 conFirma.Execute(sql, new { Sifra = artikal.Id, artikal.Artikal, artikal.NazivArtikla, artikal.Jm, artikal.Tarifa, artikal.Cena, artikal.VpCena, Grupa = 1, Kategorija = 1 });                              
                              }
                              catch(Exception ex)
                              {
                                 throw ex;
                              }

                              artikal.Dobavljac = firma.NorvovikId.ToString();
                              outLista.Add(artikal);
                           }
                        }
                     }
                  }
               }
            }
         }
         return outLista;
      }

      /// <summary>
      /// For each firm whose payroll database (BazaPlate) exists, copies staff from kadrovi_tabela
      /// into its Radnik table. The extra Radnik columns are added first when Drzavljanstvo is
      /// missing. Existing codes are skipped, except worker 0001 with a JMBG of thirteen zeros and
      /// surname Direktor, which is deleted along with the rows having Broj 1 and then replaced.
      /// Only rows with a JMBG of at least 13 characters are inserted.
      /// </summary>
      public List<Radnik> KopirajRadnike(string godina, string masterSoftBaza, string pass = "<mastersoft-db-password>")
      {
         var godinaInt = int.Parse(godina);
         var firme = GetFirme();
         var outLista = new List<Radnik>();
         if (!File.Exists(masterSoftBaza))
            return outLista;

         // samo ako ne postoji u baza ..\firmagodina.mdb
         foreach (var firma in firme)
         {
            // Firms are filtered by the payroll file, not by a year entry, so the year only
            // reaches the source query parameters.
            if (File.Exists(firma.BazaPlate))
            {
               var listaMaster = new List<KadroviTabela>();
               using (var conMaster = NorvovikKonekcija.GetOpenConnection(GetMastersoftConnString(masterSoftBaza, pass)))
               {
                  // The SQL filters by firm only. godina is passed but has no @godina in the text,
                  // so staff rows from every year come through.
                  listaMaster = conMaster.Query<KadroviTabela>("select * from kadrovi_tabela where firma_id = @firma and sifra > 0 order by sifra", new { firma = firma.NorvovikId, godina = godinaInt }).ToList();
               }
               if (listaMaster.Count > 0)
               {
                  var listaGlavna = new List<Radnik>();
                  string conStringPlata = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + firma.BazaPlate;
                  using (var con = NorvovikKonekcija.GetOpenConnection(conStringPlata))
                  {
                     // Drzavljanstvo acts as the marker for the whole column set. If it exists,
                     // none of the ALTER statements run.
                     if (!NorvovikKonekcija.PoljePostoji("Drzavljanstvo","Radnik", conStringPlata))
                     {
                        con.Execute("ALTER TABLE Radnik ADD COLUMN ImeRoditelja nvarchar(50) NULL," +
                           "DevojackoPrezime nvarchar(50) NULL,MestoRodjenja nvarchar(50) NULL,OpstinaRodjenja nvarchar(50) NULL,DrzavaRodjenja nvarchar(50) NULL," +
                           "Drzavljanstvo nvarchar(50) NULL,VrstaIdDokumenta nvarchar(20) NULL,BrojIdDokumenta nvarchar(20) NULL," +
                           "IzdatOd nvarchar(50) NULL,Zanimanje nvarchar(50) NULL,RbOj nvarchar(50) NULL,OsnovOsiguranja nvarchar(50) NULL,JprDatum datetime NULL," +
                           "Kod42 nvarchar(3) NULL,Kod51 nvarchar(3) NULL,Sati int NULL,BrojKnjizice nvarchar(20) NULL,StrucnaSprema nvarchar(50) NULL,MestoRada nvarchar(50) NULL,Pol nvarchar(1) NULL,ExternalId int NULL,StatusText nvarchar(3) NULL");

                        // Sets Ime and Prezime to 25 characters and Adresa and Mesto to 50, the
                        // same lengths StringDuzine uses below.
                        con.Execute("ALTER TABLE RADNIK Alter Column Ime nvarchar(25)");
                        con.Execute("ALTER TABLE RADNIK Alter Column Prezime nvarchar(25)");
                        con.Execute("ALTER TABLE RADNIK Alter Column Adresa nvarchar(50)");
                        con.Execute("ALTER TABLE RADNIK Alter Column Mesto nvarchar(50)");
                     }

                     // Radnik is aliased as Sifra so it compares with the four-digit codes built
                     // from the source.
                     listaGlavna = con.Query<Radnik>("select Radnik as Sifra, * from Radnik order by Radnik").ToList();

                     foreach (var p in listaMaster)
                     {
                        var sifra = $"{p.sifra:0000}";

                        var postojeci = listaGlavna.FirstOrDefault(x => x.Sifra == sifra);
                        if (postojeci != null)
                        {
                           // Any other existing worker with this code is left untouched and not
                           // copied again.
                           if (postojeci.Sifra != "0001" || postojeci.Jmbg != "0000000000000" || postojeci.Prezime != "Direktor")
                              continue;

                           // obrisi radnika
                           con.Execute("delete from Obracun Where Broj = 1");
                           con.Execute("delete from IOPDobr Where Broj = 1");
                           con.Execute("delete from IOPPD Where Broj = 1");
                           con.Execute("delete from Radnik where Radnik = '0001'");
                        }

                        // An empty JMBG, or one shorter than 13 characters, means the worker is
                        // not copied. Longer values are cut to 13.
                        if (!string.IsNullOrEmpty(p.jmbg) && p.jmbg.Length >= 13)
                        {
                           var jmbg = p.jmbg;
                           if (jmbg.Length > 13)
                              jmbg = jmbg.Substring(0, 13);

                           var aktivan = true;
                           // A worker becomes inactive only when the end date is before today. No
                           // end date, or today or later, keeps the worker active.
                           if (p.datum_prestanka_ro.HasValue)
                           {
                              if (p.datum_prestanka_ro < DateTime.Today)
                                 aktivan = false;
                           }
                           // Several values are fixed: Opstina 003, RadnoMesto 002, NacinIsplate
                           // 1. Pol is M for pol 1 and Z for any other value, including null.
                           var kp = new Radnik()
                           {
                              Sifra = sifra,
                              Ime = StringDuzine(p.Ime, 25),
                              Prezime = StringDuzine(p.Prezime, 25),
                              Status = (short?)p.status,
                              ImeRoditelja = StringDuzine(p.ime_roditelja,25),
                              Koeficijent = (decimal?)p.koeficijent,
                              Plata = (decimal?)p.bruto_plata,
                              NetoPlata = (decimal?)p.neto_plata,
                              Jmbg = jmbg,
                              DatumRodjenja = p.datum_rodjenja,
                              DatumZaposlenja = p.datum_zasnivanja_ro,
                              DatumDo = p.datum_prestanka_ro,
                              Adresa = StringDuzine(p.adresa,50),
                              Mesto = StringDuzine(p.prebiv_mjesto,50),
                              Aktivan = aktivan,
                              Pol = p.pol == 1? "M": "Z",
                              ExternalId = p.id,
                              NedeljnoRadnoVreme = (short?)p.radno_vrijeme,
                              TekuciRacun = StringDuzine(p.racun, 20),
                              staz_god = (short?)p.minuli_rad,
                              Opstina = "003",
                              Telefon = StringDuzine(p.prebiv_tel, 20),
                              BrojIdDokumenta = StringDuzine(p.bid, 20),
                              BrojKnjizice = StringDuzine(p.brk, 20),
                              DevojackoPrezime = p.djev_prezime,
                              DrzavaRodjenja = p.drzava_rodjenja,
                              Drzavljanstvo = p.drzavljanstvo,
                              IzdatOd = p.izdat_od,
                              JprDatum = p.jpr_datum,
                              Kod42 = StringDuzine(p.kod42,3),
                              Kod51 = StringDuzine(p.kod51,3),
                              MestoRada = p.mjesto_rada,
                              MestoRodjenja = p.mjesto_rodjenja,
                              OpstinaRodjenja = p.opst_rodjenja,
                              OsnovOsiguranja = p.osnov_osig,
                              NacinIsplate = "1",
                              PrebivDrzava = p.prebiv_drzava,
                              PrebivOpstina = p.prebiv_opstina,
                              RadnoMesto = "002",
                              RadnoVreme = p.radno_vrijeme,
                              RbOj = p.rboj,
                              Sati = p.sati,
                              StatusText = StringDuzine(p.status_text, 3),
                              StrucnaSprema = p.strucna_sprema,
                              VrstaIdDokumenta = StringDuzine(p.vid,20),
                              Zanimanje = p.zanimanje
                           };
                           // InvariantCulture keeps a dot as the decimal separator in the SQL
                           // text. Example: 1234.5 gives 1234.50, and null gives the word null.
                           var str = kp.NetoPlata?.ToString("0.00", CultureInfo.InvariantCulture) ?? "null";

                           // Plata is written as 0.0 instead of the bruto value. NetoPlata and the
                           // four dates are spliced in as SQL text through ToSqlParam, and the
                           // other columns bind by name from the object below. Partija is not set
                           // in the initializer above.
                           var sql = "INSERT INTO Radnik (Radnik, Ime, Prezime, Status, Koeficijent, Plata, NetoPlata, Jmbg, DatumRodjenja, DatumZaposlenja, DatumDo, Adresa, Mesto, Aktivan, Pol, NedeljnoRadnoVreme, Partija, staz_god, Opstina, "
                              + "ImeRoditelja,DevojackoPrezime, OpstinaRodjenja, DrzavaRodjenja, Drzavljanstvo, VrstaIdDokumenta, BrojIdDokumenta, IzdatOd, Zanimanje, RbOj, OsnovOsiguranja, JprDatum, Kod42, Kod51, Sati, BrojKnjizice, StrucnaSprema, MestoRada, ExternalId,"
                              + "StatusText)"
                              + "values (@Radnik, @Ime, @Prezime, @Status, @Koeficijent, 0.0, " + str + ", @Jmbg, " + kp.DatumRodjenja.ToSqlParam(true, false) + " , " + kp.DatumZaposlenja.ToSqlParam(true, false) + ", "
                              + kp.DatumDo.ToSqlParam(true, false) + ", @Adresa, @Mesto, @Aktivan, @Pol, @NedeljnoRadnoVreme, @Partija, @staz_god, @Opstina,"
                              + "@ImeRoditelja,@DevojackoPrezime, @OpstinaRodjenja, @DrzavaRodjenja, @Drzavljanstvo, @VrstaIdDokumenta, @BrojIdDokumenta, @IzdatOd, @Zanimanje, @RbOj, @OsnovOsiguranja, " + kp.JprDatum.ToSqlParam(true, false) + ", @Kod42, @Kod51, @Sati, @BrojKnjizice, @StrucnaSprema, @MestoRada, @ExternalId," +
                              " @StatusText)";
                           con.Execute(sql, new 
                           { Radnik = kp.Sifra, kp.Ime, kp.Prezime, kp.Status, kp.Koeficijent, kp.NetoPlata, kp.Jmbg, kp.Adresa, kp.Mesto, kp.Aktivan, kp.Pol, kp.NedeljnoRadnoVreme, kp.Partija, kp.staz_god, 
                              kp.Opstina, kp.ImeRoditelja, kp.DevojackoPrezime, kp.OpstinaRodjenja, kp.DrzavaRodjenja, kp.Drzavljanstvo, kp.VrstaIdDokumenta, kp.BrojIdDokumenta, kp.IzdatOd,
                              kp.Zanimanje, kp.RbOj, kp.OsnovOsiguranja, kp.Kod42, kp.Kod51, kp.Sati, kp.BrojKnjizice, kp.StrucnaSprema, kp.MestoRada, kp.ExternalId, kp.StatusText});
                           outLista.Add(kp);
                        }
                     }
                  }
               }
            }
         }
         return outLista;
      }

      /// <summary>
      /// Copies one year of the general-ledger journal (dnevnik) for each firm into its year
      /// database. Order headers are written through PrometBrRepository and lines through
      /// PrometRepository. Headers come from grouping dnevnik by firm, order number and document
      /// type, with sums rounded to two decimals. If the target already has headers, each missing
      /// order is created with its lines one at a time. If the target has none, all headers and all
      /// lines are inserted in bulk.
      /// </summary>
      public async Task<List<NalogMaster>> KopirajGlavnuKnjigu(string godina, string masterSoftBaza, string pass = "<mastersoft-db-password>")
      {
         var godinaInt = int.Parse(godina);
         var firme = GetFirme();
         var lista = new List<NalogMaster>();
         if (!File.Exists(masterSoftBaza))
            return lista;

         var prengosEventArgs = new PrenosProgressCancelEventArgs(ProgresAkcija.Postavi);
         // Max starts as the number of firms, but the per-order path resets it to that firm's
         // order count.
         prengosEventArgs.Max = firme.Count;
         prengosEventArgs.Value = 0;

         foreach (var firma in firme)
         {
            var god = firma.Godine.FirstOrDefault(x => x.Godina == godinaInt);
            if (god != null)
            {
               var fiBaza = new FileInfo(god.Baza);
               if (fiBaza.Exists)
               {
                  // firmaId is an int, so interpolating it gives a plain number. A null NorvovikId
                  // becomes 0.
                  var firmaId = firma.NorvovikId ?? 0;
                  prengosEventArgs.Poruka = "Import Glavne knjige za " + firma.Naziv;
                  prengosEventArgs.Id = firma.NorvovikId;
                  var listaNalogaMaster = new List<NalogMaster>();
                  string conStringNova = GetMastersoftConnString(masterSoftBaza, pass);
                  using (var conMaster = NorvovikKonekcija.GetOpenConnection(conStringNova))
                  {
                     // max(datum_dok) gives each order the date of its latest line, and Saldo is
                     // the difference of the two rounded sums.
                     var sql = $"SELECT firma_id as FirmaId, broj_naloga as BrojNaloga, vrsta_dok as Vrsta, max(datum_dok) as DatumNaloga, Round(SUM(duguje),2) as UkupnoDuguje, Round(sum(potrazuje),2) as UkupnoPotrazuje, Round(SUM(duguje),2) - Round(sum(potrazuje),2) as Saldo, Count(*) as Stavki FROM dnevnik where firma_id = {firmaId} and year(datum_dok) = {godinaInt} group by firma_id, broj_naloga, vrsta_dok";

                     var res = conMaster.Query< NalogMaster>(sql);
                     listaNalogaMaster = res.ToList();
                  }

                  if (listaNalogaMaster.Count > 0)
                  {
                     var connFirmaGlav = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + god.Baza;
                     // Promet.Analitika is the marker. When it is missing, the Analitika column is
                     // added to Promet, tPromet and Nalog together.
                     if (!NorvovikKonekcija.PoljePostoji("Analitika", "Promet", connFirmaGlav))
                     {
                        using (var conGlavna = NorvovikKonekcija.GetOpenConnection(connFirmaGlav))
                        {
                           conGlavna.Execute("ALTER TABLE Promet ADD COLUMN Analitika int NULL");
                           conGlavna.Execute("ALTER TABLE tPromet ADD Column Analitika int NULL");
                           conGlavna.Execute("ALTER TABLE Nalog ADD Column Analitika int NULL");
                        }
                     }

                     var prometRepo = new PrometBrRepository(new ConnectionFactoryNorvovik());
                     prometRepo.SetConnectionString(connFirmaGlav);

                     var prometRepos = new PrometRepository(new ConnectionFactoryNorvovik());
                     prometRepos.SetConnectionString(connFirmaGlav);

                     // The existing headers decide the path: incremental when any exist, bulk when
                     // the table is empty.
                     var nalozi = await prometRepo.FindAllPrometBr();

                     if (nalozi.Any())
                     {
                        prengosEventArgs.Max = listaNalogaMaster.Count;
                        prengosEventArgs.Value = 0;
                        foreach (var nal in listaNalogaMaster)
                        {
                           prengosEventArgs.Value++;
                           OnProgress(prengosEventArgs);
                           var stavke = new List<Dnevnik>();
                           // Orders whose Nalog already exists in the target are skipped
                           // completely, including their lines.
                           if (!nalozi.Any(x => x.Nalog == nal.Nalog))
                           {
                              // The header is created before its lines. Saldo is passed as debit
                              // total minus credit total.
                              await prometRepo.CreatePrometBr(nal.Nalog, true, nal.Vrsta, nal.DatumNaloga, nal.UkupnoDuguje, nal.UkupnoPotrazuje,
                                 nal.UkupnoDuguje - nal.UkupnoPotrazuje, nal.Stavki);

                              // Lines are added only when the target has none for this Nalog, so
                              // running again does not duplicate them.
                              var postojeci = await prometRepos.GetPrometNalog(nal.Nalog);
                              if (postojeci == null || postojeci.Count() == 0)
                              {
                                 using (var conMaster = NorvovikKonekcija.GetOpenConnection(conStringNova))
                                 {
                                    var sql = "select dnevnik_id as Id, * from dnevnik where firma_id = @p01 and year(datum_dok) = @p02 and broj_naloga = @p03 and vrsta_dok = @p04 order by vrsta_dok, broj_naloga, rb";
                                    // The line query uses the order's number and type from the
                                    // grouped header, sorted by the source rb column.
                                    stavke = conMaster.Query<Dnevnik>(sql, new { p01 = firmaId, p02 = godinaInt, p03 = nal.BrojNaloga, p04 = nal.Vrsta }).ToList();
                                 }

                                 var promet = new List<PrometDataModel>();
                                 int rb = 0;
                                 foreach (var item in stavke)
                                 {
                                    rb++;

                                    string analitika = null;
                                    // An oj above 1 becomes the Analitika text. 0, 1 or null give
                                    // null.
                                    if (item.oj > 1)
                                    {
                                       analitika = item.oj.ToString();
                                    }
                                    // Document-type mapping: null becomes 1 and values below 90
                                    // stay as they are. 200 becomes 20, 99 becomes 30, 600 becomes
                                    // 40, and any other value of 90 or more becomes 1. Example: 95
                                    // gives 1.
                                    var vrsta = (item.vrsta_dok ?? 1);
                                    if (vrsta >= 90)
                                    {
                                       if (vrsta == 200) vrsta = 20;
                                       else if (vrsta == 99) vrsta = 30;
                                       else if (vrsta == 600) vrsta = 40;
                                       else
                                          vrsta = 1;
                                    }

                                    var stavka = new PrometDataModel(nal.Nalog, rb, item.GetAnalitika(), analitika, item.konto, item.GetPartner(), item.broj.ToString(), item.datum_dok, vrsta, item.opis, item.duguje, item.potrazuje, item.valuta, item.datum, null);
                                    promet.Add(stavka);
                                 }
                                 // All lines of one order are written in a single call, and the
                                 // order is added to the result only after that call succeeds.
                                 await prometRepos.CreatePrometNalog(promet);
                                 lista.Add(nal);
                              }
                           }
                        }
                     }
                     else
                     {
                        // Bulk path: each grouped order becomes a header with its totals and
                        // Saldo, and Vrsta is cast to short.
                        var transList = listaNalogaMaster.Select(x => new PrometBrDataModel() { Nalog = x.Nalog, Vrsta = (short)x.Vrsta, DatumNaloga = x.DatumNaloga,
                           Knjizeno = x.Knjizeno, UkupnoDuguje = x.UkupnoDuguje, UkupnoPotrazuje = x.UkupnoPotrazuje,
                           Saldo = x.Saldo, Stavki = x.Stavki});
                        await prometRepo.CreatePrometBrNalozi(transList);

                        using (var conMaster = NorvovikKonekcija.GetOpenConnection(conStringNova))
                        {
                           // Reads every line for the firm and year in one query. The sort keeps
                           // each order's lines together, so rb restarts at 1 whenever Nalog
                           // changes.
                           var sql = "select dnevnik_id as Id, * from dnevnik where firma_id = @p01 and year(datum_dok) = @p02 order by vrsta_dok, broj_naloga, rb";
                           var res = conMaster.Query< Dnevnik>(sql, new { p01 = firmaId, p02 = godinaInt });

                           var stavke = res.ToList();

                           var promet = new List<PrometDataModel>();
                           int rb = 0;
                           var nalog = "";
                           foreach (var item in stavke)
                           {
                              // Each line finds its header by document type and order number. A
                              // line with no match is dropped.
                              var nal = listaNalogaMaster.FirstOrDefault(x => x.Vrsta == item.vrsta_dok && x.BrojNaloga == item.broj_naloga);
                              if (nal != null)
                              {
                                 if (nal.Nalog != nalog)
                                 {
                                    rb =  0;
                                    nalog = nal.Nalog;
                                 }
                                 rb++;

                                 string analitika = null;
                                 if (item.oj > 1)
                                 {
                                    analitika = item.oj.ToString();
                                 }
                                 var vrsta = (item.vrsta_dok ?? 1);
                                 if (vrsta >= 90)
                                 {
                                    // This is the same mapping as the incremental path. The
                                    // branches are in a different order, but each value maps to
                                    // the same result.
                                    if (vrsta == 200) vrsta = 20;
                                    else if (vrsta == 600) vrsta = 40;
                                    else if (vrsta == 99) vrsta = 30;
                                    else
                                       vrsta = 1;
                                 }

                                 var stavka = new PrometDataModel(nal.Nalog, rb, item.GetAnalitika(), analitika, item.konto, item.GetPartner(), item.broj.ToString(), item.datum_dok, vrsta, item.opis, item.duguje, item.potrazuje, item.valuta, item.datum, null);
                                 promet.Add(stavka);
                              }
                           }
                           await prometRepos.CreatePrometNalog(promet);
                           // In the bulk path, Value advances once per firm, after all of that
                           // firm's lines.
                           prengosEventArgs.Value++;
                           OnProgress(prengosEventArgs);
                        }
                        // Every grouped order is reported as copied.
                        lista.AddRange(listaNalogaMaster);
                     }
                  }
               }
            }
         }

         // Uradjeno is raised once at the end of the run, after all firms.
         prengosEventArgs.Akcija = ProgresAkcija.Uradjeno;
         OnProgress(prengosEventArgs);
         return lista;
      }

      /// <summary>
      /// Cuts vrednost to at most dug characters. Null, empty and shorter values come back
      /// unchanged. Example: ("Beograd", 3) gives "Beo".
      /// </summary>
      private string StringDuzine(string vrednost, int dug)
      {
         if (!string.IsNullOrEmpty(vrednost) && vrednost.Length > dug)
            return vrednost.Substring(0, dug);
         return vrednost;
      }

      /// <summary>
      /// For each system firm without a year entry for godina, builds year and payroll file paths
      /// under the parent of putanja and registers the firm in FirmaPlate. It copies the
      /// BAZABLANKO.MDB and PLATABLANKO.MDB templates to those paths when the targets do not exist,
      /// fills each new file's Firma table, records the year in GODINE and saves both paths on the
      /// FIRMA row. The first error stops the whole run.
      /// </summary>
      public List<SqlOdgovor> KreirajBazeIzTabeleFirma(string putanja, string godina, string masterSoftBaza)
      {
         if (!Directory.Exists(putanja))
            return new List<SqlOdgovor>();

         var outLista = new List<SqlOdgovor>();

         var putanjaInfo = new DirectoryInfo(putanja);

         var firmeLista = NorvovikSys.GetFirmaDtoLista();

         var prengosEventArgs = new PrenosProgressCancelEventArgs(ProgresAkcija.Postavi);
         prengosEventArgs.Max = firmeLista.Count;
         prengosEventArgs.Value = 0;
         // The initial Postavi event lets a listener size its display before the loop starts.
         OnProgress(prengosEventArgs);

         if (firmeLista.Count > 0)
         {
            using (var condldsys = NorvovikKonekcija.GetOpenConnection(NorvovikSys.GetconStringSys()))
            {
               if (!NorvovikKonekcija.TabelaPostoji("FirmaPlate", condldsys, NorvovikSys.conTip))
               {
                  condldsys.Execute("create table FirmaPlate (Id int identity(1, 1), Sifra nvarchar(6), Naziv nvarchar(250), Ime nvarchar(250), "
                           + " Mesto nvarchar(100), Adresa nvarchar(100), Pib nvarchar(14), RegBroj nvarchar(15), Pdv nvarchar(13), MaticniBroj nvarchar(13), Direktor nvarchar(100),"
                           + "  PibRadnika nvarchar(13), ZiroRacun nvarchar(25), ZiroRacun1 nvarchar(25), ZiroRacun2 nvarchar(25), Banka nvarchar(50), Banka1 nvarchar(50), Banka2 nvarchar(50), "
                           + "  Telefon nvarchar(50), Fax nvarchar(30), SifraDelatnosti nvarchar(6), SifraPoslovnice nvarchar(3), Opstina nvarchar(50), Baza nvarchar(250), BazaPlate nvarchar(250), "
                           + "  Slika nvarchar(250), Pecat nvarchar(250), Email nvarchar(150), Konfiguracija nvarchar(100))");
               }

               foreach (var firma in firmeLista)
               {
                  prengosEventArgs.Id = firma.NorvovikId;
                  prengosEventArgs.Poruka = firma.Naziv;
                  prengosEventArgs.Value++;
                  OnProgress(prengosEventArgs);

                  // "NAZIV FIRME" is skipped only after progress has been raised, so Value still
                  // counts it.
                  if (firma.Naziv.ToUpper().Equals("NAZIV FIRME"))
                     continue;
                  // godina must parse as a short, otherwise short.Parse throws on the first firm
                  // checked.
                  var godinaInt = short.Parse(godina);
                  // Firms that already have this year are left alone, so running again touches
                  // only new ones.
                  if (!firma.Godine.Any(x=> x.Godina == godinaInt))
                  {
                     try
                     {
                        // The name part of the file name is the firm name after FileNameClear,
                        // with every dot removed.
                        var naz = NorvovikStr.FileNameClear(firma.Naziv);
                        naz = naz.Replace(".", "");
                        var baza = putanjaInfo.Parent.FullName;
                        var baze = baza + "\\Plate\\";

                        // Example: Sifra 005, godina G and name Alfa give <parent>\G\005G-Alfa.mdb
                        // and <parent>\Plate\005_Alfa.mdb.
                        firma.Baza = baza + "\\" + godina + "\\" + firma.Sifra + godina + "-" + naz + ".mdb";
                        firma.Baza = firma.Baza.Replace("..", ".");
                        firma.BazaPlate = baze + firma.Sifra + "_" + naz + ".mdb";

                        var strSqlInsertPlate = "insert into FirmaPlate ([Sifra], [Naziv], [Ime], [Mesto], [Adresa], [Telefon], [Fax], [Pib], [RegBroj], [ZiroRacun], [Banka],"
                              + " [SifraDelatnosti], [Direktor], [PibRadnika], [Email], [Baza], [BazaPlate], [Konfiguracija]) values ("
                              + SqlLiteral(firma.Sifra, 0) + ", " + SqlLiteral(firma.Naziv, 100) + ", " + SqlLiteral(firma.Ime, 0) + ", " + SqlLiteral(firma.Mesto, 20) + ", " + SqlLiteral(firma.Adresa, 50) + ", "
                              + SqlLiteral(firma.Telefon, 50) + ", " + SqlLiteral(firma.Fax, 20) + ", " + SqlLiteral(firma.Pib, 13) + ", " + SqlLiteral(firma.Pdv, 13) + ", "
                              + SqlLiteral(firma.ZiroRacun, 22) + ", " + SqlLiteral(firma.Banka, 30) + ", " + SqlLiteral(firma.SifraDelatnosti, 6) + ", " + SqlLiteral(firma.Direktor, 50) + ", "
                              + SqlLiteral(firma.PibRadnika, 13) + ", " + SqlLiteral(firma.Email, 100) + ", " + SqlLiteral(firma.Baza, 250) + ", " + SqlLiteral(firma.BazaPlate, 250) + ", 'norvovik')";

                        // The FirmaPlate row is inserted before any file is copied, and a later
                        // failure leaves it in place. Pdv is written into RegBroj.
                        condldsys.Execute(strSqlInsertPlate);
                        var putanjaSabloniFirma = Path.Combine(baza, "BAZABLANKO.MDB");
                        var putanjaSabloniPlata = Path.Combine(baze, "PLATABLANKO.MDB");

                        // If the year file already exists, it is neither replaced nor recorded in
                        // GODINE.
                        if (File.Exists(putanjaSabloniFirma) && !File.Exists(firma.Baza))
                        {
                           // A path longer than 250 characters falls back to a name without the
                           // firm-name part. FirmaPlate has already received the long path cut to
                           // 250.
                           if (firma.Baza.Length > 250)
                           {
                              firma.Baza = baza + "\\" + godina + "\\" + firma.Sifra + godina + ".mdb";
                              firma.Baza = firma.Baza.Replace("..", ".");
                           }
                           // The existence check above keeps this copy from failing on an existing
                           // file. A missing year folder still makes it throw.
                           File.Copy(putanjaSabloniFirma, firma.Baza, false);
                           strSqlInsertPlate = "INSERT INTO GODINE (Sifra, Godina, Baza) values (@Sifra, @Godina, @Baza)";
                           // Godina is the string parameter here, not the parsed short.
                           condldsys.Execute(strSqlInsertPlate, new { firma.Sifra, Godina = godina, firma.Baza });

                           using (var conf = NorvovikKonekcija.GetOpenConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + firma.Baza))
                           {
                              strSqlInsertPlate = "insert into Firma ([Sifra], [Firma], [Ime], [Mesto], [Adresa], [Telefon], [Fax], [Pib], [RegBroj], [ZiroRacun], [Banka], [ZiroRacun1], [Banka1],"
                              + "  [ZiroRacun2], [Banka2], [SifraDelatnosti], [Direktor]) values ("
                              + SqlLiteral(firma.Sifra, 0) + ", " + SqlLiteral(firma.Naziv, 50) + ", " + SqlLiteral(firma.Ime, 0) + ", " + SqlLiteral(firma.Mesto, 20) + ", " + SqlLiteral(firma.Adresa, 50) + ", "
                              + SqlLiteral(firma.Telefon, 30) + ", " + SqlLiteral(firma.Fax, 20) + ", " + SqlLiteral(firma.Pib, 13) + ", " + SqlLiteral(firma.Pdv, 13) + ", "
                              + SqlLiteral(firma.ZiroRacun, 22) + ", " + SqlLiteral(firma.Banka, 30) + ", " + SqlLiteral(firma.ZiroRacun1, 22) + ", " + SqlLiteral(firma.Banka1, 30) + ", "
                              + SqlLiteral(firma.ZiroRacun2, 22) + ", " + SqlLiteral(firma.Banka2, 30) + ", " + SqlLiteral(firma.SifraDelatnosti, 6) + ", " + SqlLiteral(firma.Direktor, 50) + ")";
                              // The template's Firma rows are cleared so the new file holds only
                              // this firm's row.
                              conf.Execute("delete from firma");
                              conf.Execute(strSqlInsertPlate);
                           }
                        }
                        // The payroll file is created only when its template exists and the target
                        // does not. Existing payroll files keep their data.
                        if (File.Exists(putanjaSabloniPlata) && !File.Exists(firma.BazaPlate))
                        {
                           File.Copy(putanjaSabloniPlata, firma.BazaPlate, false);

                           using (var conp = NorvovikKonekcija.GetOpenConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + firma.BazaPlate))
                           {
                              strSqlInsertPlate = "insert into Firma ([Sifra], [Firma], [Ime], [Mesto], [Adresa], [Telefon], [Fax], [Pib], [RegBroj], [ZiroRacun], [Banka], [SifraDelatnosti], [Direktor], [PibRadnika], [Email], [Baza]) values ("
                              + SqlLiteral(firma.Sifra, 0) + ", " + SqlLiteral(firma.Naziv, 50) + ", " + SqlLiteral(firma.Ime, 0) + ", " + SqlLiteral(firma.Mesto, 20) + ", " + SqlLiteral(firma.Adresa, 50) + ", "
                              + SqlLiteral(firma.Telefon, 30) + ", " + SqlLiteral(firma.Fax, 20) + ", " + SqlLiteral(firma.Pib, 13) + ", " + SqlLiteral(firma.Pdv, 13) + ", "
                              + SqlLiteral(firma.ZiroRacun, 22) + ", " + SqlLiteral(firma.Banka, 30) + ", " + SqlLiteral(firma.SifraDelatnosti, 6) + ", " + SqlLiteral(firma.Direktor, 50) + ", "
                              + SqlLiteral(firma.PibRadnika, 13) + ", " + SqlLiteral(firma.Email, 50) + ", " + SqlLiteral(firma.Baza, 250) + ")";
                              conp.Execute("delete from firma");
                              conp.Execute(strSqlInsertPlate);
                           }
                        }

                        // The paths are saved on the FIRMA row whose ID equals NorvovikId, even
                        // when neither file was copied in this run.
                        strSqlInsertPlate = "UPDATE FIRMA SET Baza = @Baza, BazaPlate = @BazaPlate where ID = @FirmaId";
                        condldsys.Execute(strSqlInsertPlate, new { firma.Baza, firma.BazaPlate, FirmaId = firma.NorvovikId });
                     }
                     catch (Exception ex)
                     {
                        // The error is stored on the args, but no progress event is raised for it
                        // before the rethrow ends the run. Firms handled earlier keep their
                        // changes.
                        prengosEventArgs.Greska = ex;
                        prengosEventArgs.Poruka = ex.Message;
                        throw;
                     }
                  }
               }
            }
         }

         prengosEventArgs.Akcija = ProgresAkcija.Uradjeno;
         OnProgress(prengosEventArgs);

         MessageBox.Show("Završeno kreiranje baza", "Norvovik Baza podataka");
         return outLista;
      }

      /// <summary>
      /// Runs ImportKonta on every top-level .mdb in putanja. Because ImportKonta shows and
      /// swallows its own errors, this catch is reached only by exceptions that escape it. Returns
      /// false only when the folder is missing.
      /// </summary>
      public bool ImportSve(IList<KontaZaImport> konta, string putanja)
      {
         if (!Directory.Exists(putanja))
            return false;
         var putanjaInfo = new DirectoryInfo(putanja);
         foreach (var fi in putanjaInfo.GetFiles("*.mdb"))
         {
            var connString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + fi.FullName; ;
            try
            {
               ImportKonta(konta, connString);
            }
            catch (Exception ex)
            {
               MessageBox.Show("Greška kod importa konta za " + fi.FullName + ": " + ex.Message, "Greška kod importa konta");
            }
         }

         MessageBox.Show("Završen import konta", "Konta Import");
         return true;
      }

      /// <summary>
      /// Runs ImportDoprinosa on every top-level .mdb in putanja, with the same error handling as
      /// ImportSve. Returns false only when the folder is missing.
      /// </summary>
      public bool ImportSveDoprinose(IList<DoprinosiKontaZaImport> doprinosi, string putanja)
      {
         if (!Directory.Exists(putanja))
            return false;
         var putanjaInfo = new DirectoryInfo(putanja);
         foreach (var fi in putanjaInfo.GetFiles("*.mdb"))
         {
            var connString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + fi.FullName; ;
            try
            {
               ImportDoprinosa(doprinosi, connString);
            }
            catch (Exception ex)
            {
               MessageBox.Show("Greška kod importa doprinosa za " + fi.FullName + ": " + ex.Message, "Greška kod importa konta");
            }
         }

         MessageBox.Show("Završen import Doprinosa", "Import Doprinosa");
         return true;
      }

      /// <summary>
      /// Adds each given account that is missing from KontniPlan, inserting accounts shorter than
      /// four characters as inactive. Existing accounts are left unchanged, except those starting
      /// with 52, whose Opis is overwritten with the given text.
      /// </summary>
      public void ImportKonta(IList<KontaZaImport> kontaZaImports, string konekcija = null)
      {
         try
         {
            using (var con = NorvovikKonekcija.GetOpenConnection(konekcija))
            {
               // Existing accounts are loaded once, so an account listed twice in kontaZaImports
               // is inserted twice.
               var konta = con.Query<KontaZaImport>("select konto, opis from KontniPlan order by Konto").ToList();

               foreach (var konto in kontaZaImports)
               {
                  var aktivan = true;
                  if (konta.FirstOrDefault(k => k.Konto == konto.Konto) == null)
                  {
                     // Example: "20" is inserted inactive, "2010" active.
                     if (konto.Konto.Length < 4)
                        aktivan = false;
                     string sql = "INSERT INTO KontniPlan (Konto, Opis, Aktivan) values (@Konto, @Opis, @aktivan)";
                     con.Execute(sql, new { konto.Konto, konto.Opis, aktivan });
                  }
                  else
                  {
                     if (konto.Konto.StartsWith("52"))
                     {
                        con.Execute("update KontniPlan set Opis = @opis where Konto = @konto", new { konto.Opis, konto.Konto });
                     }
                  }
               }
            }
         }
         catch (Exception ex)
         {
            // Errors are shown and swallowed. Rows changed before the failure stay changed,
            // because no transaction wraps the loop.
            MessageBox.Show("Greška kod importa konta " + ex.Message, "Import konta", MessageBoxButtons.OK, MessageBoxIcon.Error);
         }
      }

      /// <summary>
      /// Updates Doprinosi rows matched by Opstina and Doprinos; nothing is inserted, and entries
      /// without a match are ignored. The k2 and k4 accounts are replaced when the given Konto4 is
      /// longer than three characters and either account differs. The rate is replaced when the
      /// given Stopa is positive and differs.
      /// </summary>
      public void ImportDoprinosa(IList<DoprinosiKontaZaImport> kontaZaImports, string konekcija = null)
      {
         try
         {
            using (var con = NorvovikKonekcija.GetOpenConnection(konekcija))
            {
               // k2 and k4 are read as Konto4 and Konto5 so they compare directly with the import
               // objects.
               var doprinosi = con.Query<DoprinosiKontaZaImport>("select Opstina, Doprinos, k2 as Konto4, k4 as Konto5, Stopa from Doprinosi order by Opstina, Doprinos").ToList();

               foreach (var konto in kontaZaImports)
               {
                  var dopr = doprinosi.FirstOrDefault(k => k.Opstina == konto.Opstina && k.Doprinos == konto.Doprinos);
                  if (dopr != null)
                  {
                     // A null Konto4 throws here, and the catch turns that into a message that
                     // ends this database's import.
                     if (konto.Konto4.Length > 3)
                     {
                        if (dopr.Konto4 != konto.Konto4 || dopr.Konto5 != konto.Konto5)
                        {
                           con.Execute("update Doprinosi set k2 = @k2, k4 = @k4 where Doprinos = @Doprinos and Opstina = @Opstina",
                              new { k2 = konto.Konto4, k4 = konto.Konto5, konto.Doprinos, konto.Opstina });
                        }
                     }
                     if (konto.Stopa > 0)
                     {
                        if (dopr.Stopa != konto.Stopa)
                        {
                           // Formats with two decimals and replaces a comma with a dot, so the
                           // literal reads as a number whatever the current culture. Example: 10.5
                           // gives "10.50".
                           var stopa = konto.Stopa.ToString("0.00").Replace(",", ".");
                           con.Execute("update Doprinosi set Stopa = " + stopa + " where Doprinos = @Doprinos and Opstina = @Opstina",
                              new { konto.Doprinos, konto.Opstina });
                        }
                     }
                  }
               }
            }
         }
         catch (Exception ex)
         {
            // As in ImportKonta, errors are shown and swallowed, and updates made before the
            // failure remain.
            MessageBox.Show("Greška kod importa konta " + ex.Message, "Import konta", MessageBoxButtons.OK, MessageBoxIcon.Error);
         }
      }
   }
}
