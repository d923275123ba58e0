/*
 * Imports account-plan rows, contribution rates and change types into payroll Access databases,
 * and runs ad hoc SQL across every .mdb in a folder. Text lists are read line by line, and each
 * raw line is passed to the import type's constructor. The ImportSve* methods build a Jet OLE DB
 * connection string for each .mdb in a directory and hand it to ImportKonta, ImportDoprinosa or
 * ImportVrstaPromena, which work on one database at a time. IzvrsiSqlSve can also collect company
 * rows from each file, give them new codes, register them in the central system database and copy
 * a blank template as each year database. AzurirajSifruPlate writes central codes back into each
 * file's Firma table, matched by Pib.
 */
using Plate.Obrasci.Models;
using Norvovik.Model;
using Norvovik.Util;
using Norvovik.Util.Sql;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AutoMapper;

namespace Norvovik.ViewModel
{
    /// <summary>
    /// Has no fields; each method opens its own connections and disposes them before returning.
    /// </summary>
    public class ImportKontaViewModel
    {
        public ImportKontaViewModel()
        {
        }

        /// <summary>
        /// Returns one KontaZaImport for each line of the file. A null path falls back to the
        /// default file name, which resolves against the process's current directory. A missing
        /// file gives an empty list, not an exception. Any line whose Konto comes out as the
        /// literal text konto is dropped, so a header row is skipped wherever it appears.
        /// </summary>
        public List<KontaZaImport> ReadFajlToList(string fajl)
        {
            fajl = fajl ?? "novakonta2020.txt";
            var lista = new List<KontaZaImport>();
            if (File.Exists(fajl))
            {
                var linije = File.ReadAllLines(fajl);
                foreach (var linija in linije)
                {
                    var konto = new KontaZaImport(linija);
                    if (konto != null)
                    {
                        if (konto.Konto == "konto")
                            continue;
                        lista.Add(konto);
                    }
                }

            }
            return lista;

        }

        /// <summary>
        /// Same pattern as ReadFajlToList, for contribution lines: a null path uses the default
        /// name, a missing file gives an empty list, and a row whose Opstina reads opstina is
        /// treated as a header and skipped.
        /// </summary>
        public List<DoprinosiKontaZaImport> DoprinosiReadFajlToList(string fajl)
        {
            fajl = fajl ?? "doprinosi2022.txt";
            var lista = new List<DoprinosiKontaZaImport>();
            if (File.Exists(fajl))
            {
                var linije = File.ReadAllLines(fajl);
                foreach (var linija in linije)
                {
                    var konto = new DoprinosiKontaZaImport(linija);
                    if (konto != null)
                    {
                        if (konto.Opstina == "opstina")
                            continue;
                        lista.Add(konto);
                    }
                }

            }
            return lista;

        }
        /// <summary>
        /// Builds a SQL literal for string concatenation. Null or empty becomes the bare word null,
        /// and embedded single quotes are doubled. When duzina is positive the text is cut to that
        /// length before quoting, so SqlLiteral("O'Neil", 3) gives 'O''' and not a broken literal.
        /// </summary>
        private string SqlLiteral(string field, int duzina = 0)
        {
            if (string.IsNullOrEmpty(field))
                return "null";
            else
            {
                if (duzina > 0 && field.Length > duzina)
                {
                    var vrati = field.Substring(0, duzina);
                    return "'" + vrati.Replace("'", "''") + "'";
                }
                else
                    return "'" + field.Replace("'", "''") + "'";
            }
        }

        /// <summary>
        /// For each .mdb in putanja, reads the first Firma row, finds the central company with the
        /// same Pib, and writes that central Sifra into the file. Nothing happens when the central
        /// list is empty. A file with no Pib match is left untouched. Any exception leaves the loop
        /// and reaches the caller, so later files are not processed.
        /// </summary>
        public void AzurirajSifruPlate(string putanja)
        {
            var lstdldSys = NorvovikSys.GetFirmaPodaciLista();
            if (lstdldSys.Count > 0)
            {
                DirectoryInfo di = new DirectoryInfo(putanja);
                foreach (var f in di.GetFiles("*.mdb"))
                {
                    string bazaMdb = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + f.FullName;
                    var rezAccess = new SqlOdgovor(f.Name);
                    try
                    {
                        using (var db1Connection = NorvovikKonekcija.GetOpenConnection(bazaMdb))
                        {
                            // The Firma column is aliased as Naziv for the mapping into
                            // FirmaPodaci. Only the first row is used, and an empty table skips
                            // the file.
                            var accessFirma = db1Connection.Query<FirmaPodaci>("select Firma as Naziv, * from Firma").FirstOrDefault();
                            if (accessFirma != null)
                            {
                                var pib = accessFirma.Pib;
                                var firmapodatak = lstdldSys.FirstOrDefault(x => x.Pib == pib);
                                if (firmapodatak != null)
                                {
                                    // The update has no where clause, so every row in that file's
                                    // Firma table gets the same code.
                                    db1Connection.Execute("Update Firma set Sifra = @Sifra", new { Sifra = firmapodatak.Sifra });

                                }
                            }
                        }

                    }
                    catch (Exception e)
                    {
                        throw;

                    }
                }


            }

        }
        /// <summary>
        /// Runs strSql against every .mdb file in the folder and returns one SqlOdgovor per file.
        /// Flags pick the mode: execute runs it as a command, compact compacts each file,
        /// norvovikSys reads company rows to register them centrally, and otherwise only rows are
        /// counted. If one file fails, its error goes into that file's result and the loop moves
        /// on.
        /// </summary>
        public List<SqlOdgovor> IzvrsiSqlSve(string strSql, string putanja, bool execute = false, bool norvovikSys = false, bool compact = false)
        {
            // A missing folder returns an empty list at once, with no completion message box.
            if (!Directory.Exists(putanja))
                return new List<SqlOdgovor>();
            var lstOdgovor = new List<SqlOdgovor>();
            DirectoryInfo di = new DirectoryInfo(putanja);
            var fileinfo = di.GetFiles("*.mdb");
            List<FirmaPlate> firmaLst = new List<FirmaPlate>();
            // The central company list serves two purposes: it gives the starting number for new
            // codes, and in norvovikSys mode it is used to skip files that are already registered.
            var lstdldSys = NorvovikSys.GetFirmaDtoLista();
            // New company codes go on from the highest existing central Sifra. Codes are compared
            // as numbers, so "100" ranks above "99". A code that does not parse counts as 0.
            var maxFirmaSifra = lstdldSys.Select(x => int.TryParse(x.Sifra, out var n) ? n : 0).DefaultIfEmpty(0).Max().ToString();
            // maxFirmaSifra always holds an integer's text, so the parse succeeds. For central
            // codes "007", "012" and "x", the maximum is 12, and the next registered company gets
            // 13, padded to "013".
            var zadnjaSifra = 0;
            if (int.TryParse(maxFirmaSifra, out var sifra))
                zadnjaSifra = sifra;

            foreach (var f in fileinfo)
            {
                // The registered path is built from the fixed Plate folder plus the file name, not
                // from putanja. The check below therefore matches a file only by its name under
                // that folder.
                string bazaPlate = @"c:\VelriTec\Plate\" + f.Name;
                // In norvovikSys mode, an already registered file is skipped entirely and gets no
                // result entry.
                if (norvovikSys && lstdldSys.Any(x => x.BazaPlate == bazaPlate))
                    continue;
                string bazaMdb = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + f.FullName;
                var rezAccess = new SqlOdgovor(f.Name);
                try
                {
                    using (var db1Connection = NorvovikKonekcija.GetOpenConnection(bazaMdb))
                    {
                        // The flags are checked in order: execute wins over compact, and compact
                        // wins over norvovikSys. If none is set, the rows returned by strSql are
                        // only counted.
                        if (execute)
                        {
                            rezAccess.BrojZapisa = db1Connection.Execute(strSql);
                        }
                        else
                        {
                            if (compact)
                            {
                                // The connection is closed before compaction so that this
                                // connection does not hold the file open while it is rewritten.
                                // The using block still disposes it afterwards.
                                db1Connection.Close();
                                DataAccess.AccessCompactAndRepair.CompactAccessDB(bazaMdb, f.FullName);
                            }
                            else
                            {
                                if (norvovikSys)
                                {
                                    // strSql must return columns that map onto FirmaPlate. Naziv
                                    // is read just below, and only the first row of each file is
                                    // registered.
                                    IEnumerable<FirmaPlate> jedanLst = db1Connection.Query<FirmaPlate>(strSql); ;
                                    rezAccess.BrojZapisa = jedanLst.Count();
                                    if (rezAccess.BrojZapisa > 0)
                                    {
                                        var firmaPlate = jedanLst.FirstOrDefault();
                                        // The template placeholder company "NAZIV FIRME" is
                                        // skipped before zadnjaSifra is incremented, so it uses no code.
                                        // The continue also means this file gets no SqlOdgovor
                                        // entry.
                                        if (firmaPlate.Naziv.ToUpper().Equals("NAZIV FIRME"))
                                            continue;
                                        // The counter lives outside the file loop, so the
                                        // companies registered in one call get distinct,
                                        // consecutive codes.
                                        zadnjaSifra++;
                                        firmaPlate.Id = zadnjaSifra;
                                        // Codes are zero-padded to three digits: zadnjaSifra 7 gives "007",
                                        // while 1234 stays "1234".
                                        firmaPlate.Sifra = $"{zadnjaSifra}".PadLeft(3, '0');

                                        var g = NorvovikSys.GodinaStr;
                                        // The year database path is built as
                                        // c:\VelriTec\{year}\{Sifra}{year}-{file name}. Any
                                        // ".." is then collapsed to a single dot.
                                        firmaPlate.Baza = $@"c:\VelriTec\{g}\" + $@"{firmaPlate.Sifra}{g}-" + f.Name;
                                        firmaPlate.Baza = firmaPlate.Baza.Replace("..", ".");
                                        firmaPlate.BazaPlate = bazaPlate;

                                        firmaLst.Add(firmaPlate);
                                        rezAccess.Opis = firmaPlate.Naziv;
                                    }

                                }
                                else
                                {
                                    IEnumerable<dynamic> jedanLst = db1Connection.Query(strSql);
                                    rezAccess.BrojZapisa = jedanLst.Count();

                                }
                            }
                        }

                    }
                }
                catch (Exception e)
                {
                    // The exception message takes the place of the company name in Opis.
                    // BrojZapisa keeps whatever value it had before the failure.
                    rezAccess.IsError = true;
                    rezAccess.Opis = e.Message;
                }
                // Every file that is not skipped adds exactly one entry, whether it succeeded or
                // failed.
                lstOdgovor.Add(rezAccess);

            }

            // napravi plate kompanije


            if (firmaLst.Count > 0)
            {
                // Registration starts only after every file has been read, and uses a single
                // connection to the central system database.
                using (var db1Connection = NorvovikKonekcija.GetOpenConnection(NorvovikSys.GetconStringSys()))
                {
                    // The table is created on first use, so the insert below always has a target.
                    // Because Id is an identity column, the Id set earlier is not written.
                    if (!NorvovikKonekcija.TabelaPostoji("FirmaPlate", db1Connection, NorvovikSys.conTip))
                    {
                        db1Connection.Execute(
                            "create table FirmaPlate (Id int identity(1, 1), Sifra nvarchar(6), Naziv nvarchar(250), Ime nvarchar(250),  Mesto nvarchar(100), Adresa nvarchar(100), Pib nvarchar(14), RegBroj nvarchar(15), Pdv nvarchar(15), MaticniBroj nvarchar(15), Direktor nvarchar(150), PibRadnika nvarchar(13), ZiroRacun nvarchar(25), ZiroRacun1 nvarchar(25), ZiroRacun2 nvarchar(25), Banka nvarchar(50), Banka1 nvarchar(50), Banka2 nvarchar(50), Telefon nvarchar(50), Fax nvarchar(30), SifraDelatnosti nvarchar(6), SifraPoslovnice nvarchar(3), Opstina nvarchar(50), Baza nvarchar(250), BazaPlate nvarchar(250), Slika nvarchar(250), Pecat nvarchar(250), Email nvarchar(150), Konfiguracija nvarchar(100))");
                    }

                    var g = NorvovikSys.GodinaStr;
                    foreach (var firmaPlate in firmaLst)
                    {
                        if (firmaPlate.Naziv.ToUpper().Equals("NAZIV FIRME"))
                            continue;

                        try
                        {
                            // Values are inlined through SqlLiteral. Empty fields become SQL null,
                            // SifraDelatnosti is cut to four characters, and Konfiguracija is
                            // always the fixed text norvovik.
                            var strins = $"insert into FirmaPlate ([Sifra], [Naziv], [Ime], [Mesto], [Adresa], [Telefon], [Fax], [Pib], [RegBroj], [ZiroRacun], [Banka], [ZiroRacun1], [Banka1], [ZiroRacun2], [Banka2], [SifraDelatnosti], [Direktor], [PibRadnika], [Email], [Baza], [BazaPlate], [Konfiguracija]) " +
                            $"values ({SqlLiteral(firmaPlate.Sifra)}, {SqlLiteral(firmaPlate.Naziv)}, {SqlLiteral(firmaPlate.Ime)}, {SqlLiteral(firmaPlate.Mesto)}, {SqlLiteral(firmaPlate.Adresa)}, {SqlLiteral(firmaPlate.Telefon)}, {SqlLiteral(firmaPlate.Fax)}, {SqlLiteral(firmaPlate.Pib)}, {SqlLiteral(firmaPlate.RegBroj)}, {SqlLiteral(firmaPlate.ZiroRacun)}, {SqlLiteral(firmaPlate.Banka)}, {SqlLiteral(firmaPlate.ZiroRacun1)}, {SqlLiteral(firmaPlate.Banka1)}, {SqlLiteral(firmaPlate.ZiroRacun2)}, {SqlLiteral(firmaPlate.Banka2)}, {SqlLiteral(firmaPlate.SifraDelatnosti, 4)}, {SqlLiteral(firmaPlate.Direktor)}, {SqlLiteral(firmaPlate.PibRadnika)}, {SqlLiteral(firmaPlate.Email)}, {SqlLiteral(firmaPlate.Baza)}, {SqlLiteral(firmaPlate.BazaPlate)}, 'norvovik')";
                            db1Connection.Execute(strins);
                            // BAZABLANKO.MDB is looked up in the parent folder of putanja. Without
                            // that file, the company goes into FirmaPlate only: no Firma row, no
                            // year database and no GODINE entry.
                            var bazablanko = Path.Combine(di.Parent.FullName, "BAZABLANKO.MDB");
                            if (File.Exists(bazablanko))
                            {
                                // This uses the same values as the FirmaPlate insert, but the
                                // company name goes into the Firma column of the central
                                // database's Firma table.
                                strins =
                                $"insert into Firma ([Sifra], [Firma], [Ime], [Mesto], [Adresa], [Telefon], [Fax], [Pib], [RegBroj], [ZiroRacun], [Banka], [ZiroRacun1], [Banka1], [ZiroRacun2], [Banka2], [SifraDelatnosti], [Direktor], [PibRadnika], [Email], [Baza], [BazaPlate], [Konfiguracija]) " +
                                $"values ({SqlLiteral(firmaPlate.Sifra)}, {SqlLiteral(firmaPlate.Naziv)}, {SqlLiteral(firmaPlate.Ime)}, {SqlLiteral(firmaPlate.Mesto)}, {SqlLiteral(firmaPlate.Adresa)}, {SqlLiteral(firmaPlate.Telefon)}, {SqlLiteral(firmaPlate.Fax)}, {SqlLiteral(firmaPlate.Pib)}, {SqlLiteral(firmaPlate.RegBroj)}, {SqlLiteral(firmaPlate.ZiroRacun)}, {SqlLiteral(firmaPlate.Banka)}, {SqlLiteral(firmaPlate.ZiroRacun1)}, {SqlLiteral(firmaPlate.Banka1)}, {SqlLiteral(firmaPlate.ZiroRacun2)}, {SqlLiteral(firmaPlate.Banka2)}, {SqlLiteral(firmaPlate.SifraDelatnosti, 4)}, {SqlLiteral(firmaPlate.Direktor)}, {SqlLiteral(firmaPlate.PibRadnika)}, {SqlLiteral(firmaPlate.Email)}, {SqlLiteral(firmaPlate.Baza)}, {SqlLiteral(firmaPlate.BazaPlate)}, 'norvovik')";
                                db1Connection.Execute(strins);
                                // An existing year database is kept as it is and is not
                                // overwritten; it is still registered in GODINE.
                                if (!File.Exists(firmaPlate.Baza))
                                    File.Copy(bazablanko, firmaPlate.Baza, false);
                                strins = "INSERT INTO GODINE (Sifra, Godina, Baza) values (@Sifra, @Godina, @Baza)";
                                // GODINE links the company code to year g and to its year database
                                // path.
                                db1Connection.Execute(strins, new { Sifra = firmaPlate.Sifra, Godina = g, Baza = firmaPlate.Baza });

                            }
                        }
                        catch (Exception e)
                        {
                            throw;
                        }
                    }

                }

            }

            // This message box appears on every call that gets here, even when files failed.
            // Failures are reported only through the returned list.
            MessageBox.Show("Završen upit", "Sql Upit");

            return lstOdgovor;

        }

        /// <summary>
        /// Applies ImportKonta to each .mdb in putanja. ImportKonta reports its own errors in a
        /// message box, so one failing file does not stop the loop. Returns false only when the
        /// folder is missing; otherwise it returns true, whatever happened to each file.
        /// </summary>
        public bool ImportSve(IList<KontaZaImport> konta, string putanja)
        {
            if (!Directory.Exists(putanja))
                return false;

            DirectoryInfo di = new DirectoryInfo(putanja);
            var fileinfo = di.GetFiles("*.mdb");
            foreach (var f in fileinfo)
            {
                string bazaMdb = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + f.FullName;
                try
                {
                    ImportKonta(konta, bazaMdb);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Greška kod importa konta za " + f.FullName + ": " + e.Message, "Greška kod importa konta");

                }

            }

            MessageBox.Show("Završen import konta", "Konta Import");
            return true;
        }
        /// <summary>
        /// Same loop as ImportSve, applying ImportDoprinosa to each .mdb in putanja. Returns false
        /// only for a missing folder.
        /// </summary>
        public bool ImportSveDoprinose(IList<DoprinosiKontaZaImport> doprinosi, string putanja)
        {
            if (!Directory.Exists(putanja))
                return false;

            DirectoryInfo di = new DirectoryInfo(putanja);
            var fileinfo = di.GetFiles("*.mdb");
            foreach (var f in fileinfo)
            {
                string bazaMdb = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + f.FullName;
                try
                {
                    ImportDoprinosa(doprinosi, bazaMdb);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Greška kod importa doprinosa za " + f.FullName + ": " + e.Message, "Greška kod importa konta");

                }

            }

            MessageBox.Show("Završen import Doprinosa", "Import Doprinosa");
            return true;
        }
        /// <summary>
        /// Same loop again, for change types. bSve keeps its default of true, so each file first
        /// loses all its change types below 100, and they are then re-inserted from vp.
        /// </summary>
        public bool ImportSveVrstePromena(IList<VrstaPromeneImport> vp, string putanja)
        {
            if (!Directory.Exists(putanja))
                return false;
            DirectoryInfo di = new DirectoryInfo(putanja);
            var fileinfo = di.GetFiles("*.mdb");
            foreach (var f in fileinfo)
            {
                string bazaMdb = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + f.FullName;
                try
                {
                    ImportVrstaPromena(vp, bazaMdb);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Greška kod importa vrsta promena za " + f.FullName + ": " + e.Message, "Greška kod importa vrsta promena");

                }

            }

            MessageBox.Show("Završen import vrsta promena", "Import vrsta promena");
            return true;
        }

        /// <summary>
        /// Returns false when putanja does not exist. Otherwise it imports into the database given
        /// by GetConString with bSve false, so existing types below 100 are kept and only added or
        /// updated.
        /// </summary>
        public bool ImportVrstePromena(IList<VrstaPromeneImport> vp, string putanja)
        {
            if (!Directory.Exists(putanja))
                return false;

            string bazaMdb = NorvovikKonekcija.GetConString();
            try
            {
                ImportVrstaPromena(vp, bazaMdb, false);
            }
            catch (Exception e)
            {
                MessageBox.Show("Greška kod importa vrsta promena", "Greška kod importa vrsta promena");

            }

            MessageBox.Show("Završen import vrsta promena", "Import vrsta promena");
            return true;
        }

        /// <summary>
        /// Reads every KontniPlan account once, then goes through the import list. A Konto that is
        /// not present is inserted. A Konto that is present and starts with 52 gets only its Opis
        /// refreshed, and all other existing accounts stay as they are. Because the snapshot is
        /// never refreshed, a Konto listed twice in the import is inserted twice. An exception ends
        /// the import with a message box, and rows already written stay.
        /// </summary>
        public void ImportKonta(IList<KontaZaImport> kontaZaImports, string konekcija = null)
        {
            try
            {
                using (var db1Connection = NorvovikKonekcija.GetOpenConnection(konekcija))
                {
                    var konta = db1Connection.Query<KontaZaImport>("select konto, opis from KontniPlan order by Konto").ToList();

                    foreach (var konto in kontaZaImports)
                    {
                        var aktivan = true;
                        var exists = konta.FirstOrDefault(k => k.Konto == konto.Konto);
                        if (exists == null)

                        {
                            // Accounts shorter than four characters are inserted as inactive: 52
                            // or 520 gets Aktivan false, while 5200 gets true.
                            if (konto.Konto.Length < 4)  // pocetak 52 je dodat za platu u decembru
                                aktivan = false;
                            string strins = $"INSERT INTO KontniPlan (Konto, Opis, Aktivan) values (@Konto, @Opis, @aktivan)";
                            db1Connection.Execute(strins, new { Konto = konto.Konto, Opis = konto.Opis, aktivan = aktivan });

                        }
                        else if (konto.Konto.StartsWith("52"))
                        {
                            db1Connection.Execute("update KontniPlan set Opis = @opis where Konto = @konto", new { opis = konto.Opis, konto = konto.Konto }); ;
                        }
                    }

                }

            }
            catch (Exception e)
            {
                MessageBox.Show("Greška kod importa konta " + e.Message, "Import konta", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }


        /// <summary>
        /// Inserts change types that are missing. An existing type is updated in OpisPromene,
        /// Prefiks and Duzina only when the import row's Broj is above 0. With bSve true, every
        /// type numbered below 100 is deleted first, while types from 100 up survive. An exception
        /// ends the import with a message box.
        /// </summary>
        public void ImportVrstaPromena(IList<VrstaPromeneImport> vpZaImports, string konekcija = null, bool bSve = true)
        {
            try
            {
                using (var db1Connection = NorvovikKonekcija.GetOpenConnection(konekcija))
                {
                    if (bSve)
                        db1Connection.Execute("DELETE FROM VrstePromena where Promena < 100");
                    // The existing list is read after the delete, so deleted types count as
                    // missing and are inserted again in full below.
                    var vp = db1Connection.Query<VrstaPromeneImport>("select promena, OpisPromene from VrstePromena order by Promena").ToList();

                    foreach (var vpItem in vpZaImports)
                    {
                        var exists = vp.FirstOrDefault(k => k.Promena == vpItem.Promena);
                        if (exists == null)
                        {
                            string strins = $"INSERT INTO VrstePromena (Promena, OpisPromene, VrstaNaloga, Prefiks, Broj, Duzina, KnjigaTK, KFinansijsko, KnjigaPDV, Interni, OsnovnaPromena, OpisDokumenta, Zalihe) values (@Promena, @OpisPromene, @VrstaNaloga, @Prefiks, @Broj, @Duzina, @KnjigaTK, @KFinansijsko, @KnjigaPDV, @Interni, @OsnovnaPromena, @OpisDokumenta, @Zalihe)";
                            db1Connection.Execute(strins, new { Promena = vpItem.Promena, OpisPromene = vpItem.OpisPromene, VrstaNaloga = vpItem.VrstaNaloga, Prefiks = vpItem.Prefiks, Broj = vpItem.Broj, Duzina = vpItem.Duzina, KnjigaTK = vpItem.KnjigaTK, KFinansijsko = vpItem.KFinansijsko, KnjigaPDV = vpItem.KnjigaPDV, Interni = vpItem.Interni, OsnovnaPromena = vpItem.OsnovnaPromena, OpisDokumenta = vpItem.OpisDokumenta, Zalihe = vpItem.Zalihe });

                        }
                        else if (vpItem.Broj > 0)
                        {
                            db1Connection.Execute("update VrstePromena set OpisPromene = @opisPromene, Prefiks = @prefiks, Duzina = @duzina where Promena = @promena", new { opisPromene = vpItem.OpisPromene, prefiks = vpItem.Prefiks, duzina = vpItem.Duzina, promena = vpItem.Promena }); ;
                        }
                    }

                }

            }
            catch (Exception e)
            {
                MessageBox.Show("Greška kod importa konta " + e.Message, "Import konta", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Only updates rows already in Doprinosi, matched on Opstina and Doprinos. Import rows
        /// with no match are ignored and never inserted. Columns k2 and k4 are read as Konto4 and
        /// Konto5 so they can be compared with the import.
        /// </summary>
        public void ImportDoprinosa(IList<DoprinosiKontaZaImport> kontaZaImports, string konekcija = null)
        {
            try
            {
                using (var db1Connection = NorvovikKonekcija.GetOpenConnection(konekcija))
                {
                    var konta = db1Connection.Query<DoprinosiKontaZaImport>("select Opstina, Doprinos, k2 as Konto4, k4 as Konto5, Stopa from Doprinosi order by Opstina, Doprinos").ToList();

                    foreach (var konto in kontaZaImports)
                    {
                        var exists = konta.FirstOrDefault(k => k.Opstina == konto.Opstina && k.Doprinos == konto.Doprinos);
                        if (exists != null)
                        {
                            // Accounts change only when the imported Konto4 is longer than three
                            // characters and one of the two accounts differs from what is stored.
                            if (konto.Konto4.Length > 3)
                            {
                                if (exists.Konto4 != konto.Konto4 || exists.Konto5 != konto.Konto5)
                                { 
                                    db1Connection.Execute("update Doprinosi set k2 = @k2, k4 = @k4 where Doprinos = @doprinos and Opstina = @opstina", new { k2 = konto.Konto4, k4 = konto.Konto5, doprinos = konto.Doprinos, opstina = konto.Opstina });
                                }
                            }

                            // A Stopa of zero or less in the import leaves the stored rate
                            // unchanged. The rate is inlined with two decimals and any comma
                            // turned into a dot, so SQL stays valid under a comma-decimal culture:
                            // 12.5 formats there as 12,50 and is sent as 12.50.
                            if (konto.Stopa> 0 && exists.Stopa != konto.Stopa)
                            {
                                string ss = konto.Stopa.ToString("0.00").Replace(",", ".");
                                db1Connection.Execute($"update Doprinosi set Stopa = {ss} where Doprinos = @doprinos and Opstina = @opstina", new { doprinos = konto.Doprinos, opstina = konto.Opstina });
                            }
                        }
                    }

                }

            }
            catch (Exception e)
            {
                MessageBox.Show("Greška kod importa konta " + e.Message, "Import konta", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

    }
}
