/*
 * Copies data from PrimaTech SQL Server databases into the open Norvovik books: partners, the
 * chart of accounts and posting orders with their items, plus workers into a payroll database.
 * Each bookkeeping copy opens the source (the given database, or the stored one when it is empty)
 * and finds the Apps row for the open company's PIB and year through GetApp. It then reads that
 * row's data by IdApp, loads the keys already in the target and inserts only the missing rows.
 * Progress goes to ProgresKopiranja: Postavi with Max, then one raise per item, then Uradjeno.
 */
using Norvovik.DataAccess.Gk;
using Norvovik.Model.PrimaTech;
using Norvovik.Util;
using Plate.Obrasci.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using VelriTec.Data;
using VelriTec.Models;
using VelriTec.Models.Gk;

namespace Norvovik.ViewModel
{
   /// <summary>
   /// Prepis iz PrimaTech SQL Server baza (knjigovodstvo i plate) u Norvovik. Firma u PrimaTech bazi je
   /// aplikacija (tabela Apps) sa PIB-om otvorene firme za datu godinu; partneri, konta i nalozi se citaju
   /// po IdApp te aplikacije i upisuju u bazu otvorene knjige, radnici u njenu bazu plata.
   /// </summary>
   public class ImportPrimaTechViewModel
   {
      /// <summary>
      /// Listeners get the same PrenosProgressCancelEventArgs instance on every raise within one
      /// copy, with Value and Poruka changed between raises, so they should read it at once rather
      /// than keep it.
      /// </summary>
      public event ProgresEventHandler ProgresKopiranja;

      /// <summary>
      /// Fallback connection string used when a method's baza argument is null or empty; set
      /// through SetKonekcijaPrimaTech.
      /// </summary>
      private string _konekcija;
      /// <summary>
      /// PrimaTech payroll connection string; GetRadnici falls back to it, and PoveziSvePlate
      /// always uses it.
      /// </summary>
      private string _konekcijaPlate;

      /// <summary>
      /// The null check lets the copy methods run with no subscriber attached.
      /// </summary>
      private void OnProgress(PrenosProgressCancelEventArgs e)
      {
         if (ProgresKopiranja != null)
            this.ProgresKopiranja(this, e);
      }

      public List<FirmaDto> GetFirme()
      {
         return NorvovikSys.GetFirmaDtoLista();
      }

      public void SetKonekcijaPrimaTech(string baza)
      {
         _konekcija = baza;
      }

      public void SetKonekcijaPrimaTechPlate(string baza)
      {
         _konekcijaPlate = baza;
      }

      private IDbConnection PrimaTechKonekcija(string baza)
      {
         // An empty or null baza means the stored _konekcija, so SetKonekcijaPrimaTech must have
         // been called first in that case.
         return NorvovikKonekcija.GetOpenConnection(string.IsNullOrEmpty(baza) ? _konekcija : baza);
      }

      /// <summary>
      /// Aplikacija (firma) PrimaTech baze za PIB otvorene firme i godinu, ili null.
      /// </summary>
      private Apps GetApp(IDbConnection con, string godina)
      {
         // With no company data the PIB is null, and an SQL comparison with NULL is never true, so
         // no app is found.
         var pib = NorvovikSys.GetFirmaPodaci(NorvovikSys.KnjStr)?.Pib;
         // int.Parse throws on a non-numeric year; if several apps share PIB and year, the lowest
         // Id wins.
         return con.Query<Apps>("select * from Apps where VATNumber = @Pib and Godina = @Godina order by Id",
            new { Pib = pib, Godina = int.Parse(godina) }).FirstOrDefault();
      }

      /// <summary>
      /// Baze se prave kao i kod Mastersoft importa, iz centralne liste firmi.
      /// </summary>
      public List<SqlOdgovor> KreirajBazeIzTabeleFirma(string putanja, string godina, string baza)
      {
         var mastersoft = new ImportMastersoftViewModel();
         // Forwards the delegate's progress to this object's own listeners, so one progress window
         // serves both imports.
         mastersoft.ProgresKopiranja += (s, e) => OnProgress(e);
         return mastersoft.KreirajBazeIzTabeleFirma(putanja, godina, baza);
      }

      public List<Partneri> KopirajPartnere(string godina, string baza)
      {
         var outLista = new List<Partneri>();
         var komitenti = new List<Komitent>();
         using (var conPrima = PrimaTechKonekcija(baza))
         {
            var app = GetApp(conPrima, godina);
            // With no matching app the empty list is returned and no progress is raised at all.
            if (app == null)
               return outLista;
            komitenti = conPrima.Query<Komitent>("select * from Komitent where IdApp = @IdApp order by KomitentId", new { IdApp = app.Id }).ToList();
         }

         var prengosEventArgs = new PrenosProgressCancelEventArgs(ProgresAkcija.Postavi);
         prengosEventArgs.Max = komitenti.Count;
         prengosEventArgs.Value = 0;
         OnProgress(prengosEventArgs);

         using (var conGlavna = NorvovikKonekcija.GetOpenConnection())
         {
            // Existing partner codes are read once, before the loop, so every komitent is checked
            // against this snapshot.
            var listaGlavna = conGlavna.Query<Partneri>("select Partner, NazivFirme as Naziv from Partneri order by Partner").ToList();
            foreach (var k in komitenti)
            {
               // The PrimaTech id becomes the partner code, padded to at least four digits: 7
               // gives "0007", 12345 stays "12345".
               var sifra = $"{k.KomitentId:0000}";
               prengosEventArgs.Value++;
               prengosEventArgs.Poruka = sifra + " " + k.Naziv;
               OnProgress(prengosEventArgs);
               // A code already in Partneri is skipped, which lets the import be run again without
               // duplicating partners.
               if (listaGlavna.FirstOrDefault(x => x.Partner == sifra) != null)
                  continue;

               // Every text is cut to its column width by StringDuzine, and RegPdv goes into the
               // RegBroj column through Pdv.
               var part = new Partneri()
               {
                  Partner = sifra,
                  Naziv = StringDuzine(k.Naziv, 100),
                  Mesto = StringDuzine(k.Grad, 20),
                  Adresa = StringDuzine(k.Adresa, 50),
                  Pib = StringDuzine(k.Pib, 13),
                  Pdv = StringDuzine(k.RegPdv, 13),
                  ZiroRacun = StringDuzine(k.ZR, 22),
                  Tip = k.IdTipKomitenta
               };
               conGlavna.Execute("INSERT INTO Partneri (Partner, NazivFirme, Mesto, Ulica, Pib, RegBroj, ZiroRacun, Tip, eMail) " +
                  "values (@Partner, @Naziv, @Mesto, @Adresa, @Pib, @Pdv, @ZiroRacun, @Tip, @Email)",
                  new { part.Partner, part.Naziv, part.Mesto, part.Adresa, part.Pib, part.Pdv, part.ZiroRacun, part.Tip, Email = StringDuzine(k.Email, 100) });
               outLista.Add(part);
            }
         }

         // The same args object is switched to Uradjeno, so the final raise still carries the last
         // Value.
         prengosEventArgs.Akcija = ProgresAkcija.Uradjeno;
         OnProgress(prengosEventArgs);
         return outLista;
      }

      public List<KontniPlan> KopirajKontniPlan(string godina, string baza, string pass)
      {
         var outLista = new List<KontniPlan>();
         var konta = new List<Konto>();
         using (var conPrima = PrimaTechKonekcija(baza))
         {
            var app = GetApp(conPrima, godina);
            if (app == null)
               return outLista;
            konta = conPrima.Query<Konto>("select * from Konto where IdApp = @IdApp order by Oznaka", new { IdApp = app.Id }).ToList();
         }

         using (var conGlavna = NorvovikKonekcija.GetOpenConnection())
         {
            var listaGlavna = conGlavna.Query<KontniPlan>("select Konto, Opis from KontniPlan order by Konto").ToList();
            foreach (var k in konta)
            {
               // Accounts without a code, or whose code is already in KontniPlan, are skipped.
               if (string.IsNullOrEmpty(k.Oznaka) || listaGlavna.FirstOrDefault(x => x.Konto == k.Oznaka) != null)
                  continue;
               // New accounts keep PrimaTech's analytics flag, while the customer and supplier
               // flags are always written as false.
               var kontoz = new KontniPlan(k.Oznaka, StringDuzine(k.Naziv, 100), k.KontoImaAnalitiku, false, false);
               conGlavna.Execute("INSERT INTO KontniPlan (Konto, Opis, Analitika, Kupci, Dobavljaci) values (@Konto, @Opis, @Analitika, @Kupci, @Dobavljaci)",
                  new { kontoz.Konto, kontoz.Opis, kontoz.Analitika, kontoz.Kupci, kontoz.Dobavljaci });
               outLista.Add(kontoz);
            }
         }

         return outLista;
      }

      /// <summary>
      /// Radnici firme (po PIB-u otvorene firme) iz PrimaTech baze plata u bazu plata otvorene firme
      /// ([PlateBaza] kao za JPR/IOPPD).
      /// </summary>
      public List<Radnik> KopirajRadnike(int godina, int mesec, string baza)
      {
         var pib = NorvovikSys.GetFirmaPodaci(NorvovikSys.KnjStr)?.Pib;
         new Plate.Obrasci.SnimiXml.Obrazac();
         // Workers are written to the payroll database named by Plate.Obrasci.Opcije.Konekcija,
         // and are read for the open company's PIB.
         using (var con = NorvovikKonekcija.GetOpenConnection(Plate.Obrasci.Opcije.Konekcija))
         {
            return UpisiRadnike(con, GetRadnici(baza, pib), godina, mesec);
         }
      }

      /// <summary>
      /// Za svaku bazu plata (*.mdb) u folderu upisuje radnike firme sa PIB-om iz njene tabele Firma.
      /// </summary>
      public List<SqlOdgovor> PoveziSvePlate(string putanja, int godina, int mesec)
      {
         var outLista = new List<SqlOdgovor>();
         // A missing folder yields an empty result rather than an exception.
         if (!Directory.Exists(putanja))
            return outLista;

         foreach (var fi in new DirectoryInfo(putanja).GetFiles("*.mdb"))
         {
            var resp = new SqlOdgovor(fi.Name);
            try
            {
               // Each .mdb file is opened through the Jet OLEDB 4.0 provider, and the workers are
               // written into that same file.
               using (var con = NorvovikKonekcija.GetOpenConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + fi.FullName))
               {
                  // Aliasing Firma as Naziv fills the company name; only the first Firma row is
                  // used.
                  var firma = con.Query<FirmaPodaci>("select Firma as Naziv, * from Firma").FirstOrDefault();
                  // A database without a company or PIB is skipped, and because continue jumps
                  // past the Add, it gets no entry in the result.
                  if (firma == null || string.IsNullOrEmpty(firma.Pib))
                     continue;
                  resp.Opis = firma.Naziv;
                  // BrojZapisa is the number of workers actually inserted, not the number read
                  // from PrimaTech.
                  resp.BrojZapisa = UpisiRadnike(con, GetRadnici(_konekcijaPlate, firma.Pib), godina, mesec).Count;
               }
            }
            catch (Exception ex)
            {
               resp.IsError = true;
               resp.Opis = ex.Message;
            }
            outLista.Add(resp);
         }
         return outLista;
      }

      private List<RadnikPrimaTech> GetRadnici(string baza, string pib)
      {
         // An empty baza falls back to _konekcijaPlate.
         using (var conPlate = NorvovikKonekcija.GetOpenConnection(string.IsNullOrEmpty(baza) ? _konekcijaPlate : baza))
         {
            return conPlate.Query<RadnikPrimaTech>("select * from Radnik where Pib = @Pib order by Rbr", new { Pib = pib }).ToList();
         }
      }

      /// <summary>
      /// Upisuje radnike kojih nema (sifra = Rbr na 4 mesta) i koji su zaposleni do kraja meseca; radnik sa
      /// prestankom radnog odnosa pre pocetka meseca je neaktivan.
      /// </summary>
      private List<Radnik> UpisiRadnike(IDbConnection con, List<RadnikPrimaTech> radnici, int godina, int mesec)
      {
         var outLista = new List<Radnik>();
         var pocetak = new DateTime(godina, mesec, 1);
         // Last day of the month: for mesec 2 in a leap year kraj is the 29th. A mesec outside 1
         // to 12 throws in the DateTime constructor.
         var kraj = pocetak.AddMonths(1).AddDays(-1);
         var listaGlavna = con.Query<Radnik>("select Radnik as Sifra, Jmbg from Radnik order by Radnik").ToList();

         var prengosEventArgs = new PrenosProgressCancelEventArgs(ProgresAkcija.Postavi);
         prengosEventArgs.Max = radnici.Count;
         prengosEventArgs.Value = 0;
         OnProgress(prengosEventArgs);

         foreach (var p in radnici)
         {
            var sifra = $"{p.Rbr:0000}";
            prengosEventArgs.Value++;
            prengosEventArgs.Poruka = sifra + " " + p.Prezime + " " + p.Ime;
            OnProgress(prengosEventArgs);

            // Workers who start after the month ends, or whose code already exists, are skipped.
            if (p.DatumPocetkaRO > kraj || listaGlavna.FirstOrDefault(x => x.Sifra == sifra) != null)
               continue;
            // A JMBG shorter than 13 characters skips the worker; a longer one is cut to its first
            // 13.
            if (string.IsNullOrEmpty(p.MaticniBroj) || p.MaticniBroj.Length < 13)
               continue;

            // DateTime.MinValue stands for an empty date and is stored as null. A worker stays
            // active only if PrimaTech marks them active and they have no end date or it falls on
            // or after the first of the month, so an end date inside the month keeps them active.
            // Seniority values are cast to short.
            var kp = new Radnik()
            {
               Sifra = sifra,
               Ime = StringDuzine(p.Ime, 25),
               Prezime = StringDuzine(p.Prezime, 25),
               Jmbg = p.MaticniBroj.Substring(0, 13),
               Status = p.Status,
               Koeficijent = p.KoeficijentSlozenosti,
               Plata = p.BrutoIznos,
               NetoPlata = p.NetoIznos,
               DatumRodjenja = p.DatumRodjenja == DateTime.MinValue ? (DateTime?)null : p.DatumRodjenja,
               DatumZaposlenja = p.DatumPocetkaRO == DateTime.MinValue ? (DateTime?)null : p.DatumPocetkaRO,
               DatumDo = p.DatumPrestankaRO == DateTime.MinValue ? (DateTime?)null : p.DatumPrestankaRO,
               Adresa = StringDuzine(p.AdresaPrebivalista, 50),
               Mesto = StringDuzine(p.MjestoPrebivalista, 50),
               Aktivan = p.Aktivan && (p.DatumPrestankaRO == DateTime.MinValue || p.DatumPrestankaRO >= pocetak),
               Partija = StringDuzine(p.BrojTekucegRacuna, 25),
               staz_god = (short)p.MinuliRadGodina,
               staz_mes = (short)p.MinuliRadMjeseci,
               staz_dan = (short)p.MinuliRadDana
            };

            con.Execute("INSERT INTO Radnik (Radnik, Ime, Prezime, Status, Koeficijent, Plata, NetoPlata, Jmbg, DatumRodjenja, DatumZaposlenja, DatumDo, " +
               "Adresa, Mesto, Aktivan, Partija, staz_god, staz_mes, staz_dan) values (@Sifra, @Ime, @Prezime, @Status, @Koeficijent, @Plata, @NetoPlata, @Jmbg, " +
               "@DatumRodjenja, @DatumZaposlenja, @DatumDo, @Adresa, @Mesto, @Aktivan, @Partija, @staz_god, @staz_mes, @staz_dan)",
               new { kp.Sifra, kp.Ime, kp.Prezime, kp.Status, kp.Koeficijent, kp.Plata, kp.NetoPlata, kp.Jmbg, kp.DatumRodjenja, kp.DatumZaposlenja, kp.DatumDo,
                  kp.Adresa, kp.Mesto, kp.Aktivan, kp.Partija, kp.staz_god, kp.staz_mes, kp.staz_dan });
            outLista.Add(kp);
         }

         prengosEventArgs.Akcija = ProgresAkcija.Uradjeno;
         OnProgress(prengosEventArgs);
         return outLista;
      }

      /// <summary>
      /// Nalozi godine sa stavkama u PrometBr/Promet otvorene knjige; nalog koji vec postoji se preskace.
      /// </summary>
      public async Task<List<PrometBrWsDataModel>> KopirajGlavnuKnjigu(string godina, string baza)
      {
         var lista = new List<PrometBrWsDataModel>();
         var nalozi = new List<NalogPrimaTech>();
         using (var conPrima = PrimaTechKonekcija(baza))
         {
            var app = GetApp(conPrima, godina);
            if (app == null)
               return lista;
            // Only orders dated in the given year are read, and the items are filtered by the same
            // year through a join on their order.
            var par = new { IdApp = app.Id, Godina = int.Parse(godina) };
            // IdNalog is read as text so that it can be compared with each item's IdNalog.
            nalozi = conPrima.Query<NalogPrimaTech>("select IdApp, CONVERT(nvarchar(36), IdNalog) as IdNalog, Nalog, IdObjekat, Rbr, Datum, DatumFakture, DatumValute, " +
               "Referenca, Opis, IdVrstaNaloga, Promena from Nalog where IdApp = @IdApp and YEAR(Datum) = @Godina order by Datum, Nalog", par).ToList();
            var stavke = conPrima.Query<StavkaNalogaPrimaTech>("select s.* from NalogaStavka s inner join Nalog n on n.IdNalog = s.IdNalog " +
               "where n.IdApp = @IdApp and YEAR(n.Datum) = @Godina order by s.Rbr", par).ToList();
            // Items are matched to orders by the id's text, ignoring case, so forms differing only
            // in letter case still match; each order scans the whole item list.
            foreach (var nal in nalozi)
               nal.StavkeNaloga = stavke.Where(s => string.Equals(s.IdNalog.ToString(), nal.IdNalog, StringComparison.OrdinalIgnoreCase)).ToList();
         }

         var prengosEventArgs = new PrenosProgressCancelEventArgs(ProgresAkcija.Postavi);
         prengosEventArgs.Max = nalozi.Count;
         prengosEventArgs.Value = 0;
         prengosEventArgs.Poruka = "Import Glavne knjige";

         var prometRepo = new PrometBrRepository(new ConnectionFactoryNorvovik());
         var prometRepos = new PrometRepository(new ConnectionFactoryNorvovik());
         // Existing orders are loaded once; an order whose Nalog number is already present is
         // skipped.
         var postojeci = await prometRepo.FindAllPrometBr();
         foreach (var nal in nalozi)
         {
            prengosEventArgs.Value++;
            OnProgress(prengosEventArgs);
            if (postojeci.Any(x => x.Nalog == nal.Nalog))
               continue;

            var prom = nal.ToPrometBrDataModel();
            // Each order's header is written before its items, one order at a time, so a failure
            // leaves the earlier orders saved.
            await prometRepo.CreatePrometBrNaloziWs(new[] { prom });
            await prometRepos.CreatePrometNalog(prom.Stavke);
            lista.Add(prom);
         }

         prengosEventArgs.Akcija = ProgresAkcija.Uradjeno;
         OnProgress(prengosEventArgs);
         return lista;
      }

      /// <summary>
      /// Cuts a value to at most dug characters and returns null or empty input as is: "abcdef"
      /// with dug 4 gives "abcd".
      /// </summary>
      private string StringDuzine(string vrednost, int dug)
      {
         if (!string.IsNullOrEmpty(vrednost) && vrednost.Length > dug)
            return vrednost.Substring(0, dug);
         return vrednost;
      }
   }
}
