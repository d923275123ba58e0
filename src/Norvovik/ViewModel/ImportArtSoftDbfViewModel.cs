/*
 * Imports chart-of-account, ledger, partner and payroll data from per-company DBF folder trees and
 * copies it into each company's Jet (Access) databases; it can also create those databases from
 * template files. The Import* methods each read one DBF through ParseDBF.ReadDBF into an in-memory
 * list, trimming, cutting and de-duplicating by code. ImportGlKnjiga and ImportRadnika call the
 * simpler readers first and join their results. The Kopiraj* methods loop over the companies from
 * GetFirme, pass each company's Ime to the matching Import* method as the DBF subfolder, and
 * insert into that company's database only keys that are not there yet. Progress goes out through
 * ProgresKopiranja, using one PrenosProgressCancelEventArgs per run whose Max, Value and Poruka
 * are changed and raised again.
 */
using Norvovik.DataAccess;
using Norvovik.DataAccess.Gk;
using Norvovik.Model.ArtSoft;
using Norvovik.Util;
using Norvovik.Util.Sql;
using Norvovik.Util.SqlExt;

using VelriTec;
using VelriTec.Data;
using VelriTec.Models;
using VelriTec.Models.Gk;

using Plate.Obrasci.Models;

using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

using Microsoft.Extensions.Logging;

namespace Norvovik.ViewModel
{

    /// <summary>
    /// Apart from the logger and the event, the class keeps no state between calls. Each public
    /// method opens and disposes its own connections, so any of them can be called on its own.
    /// </summary>
    public class ImportArtSoftDbfViewModel
    {
        /// <summary>
        /// The category type is FiskalizacijaRacunUsluge. Only ImportGlKnjiga writes to it, for
        /// rows with an unknown account and for nalogs whose balance is off.
        /// </summary>
        private ILogger<FiskalizacijaRacunUsluge> _logger;
        /// <summary>
        /// Raised through OnProgress. The copy and create methods raise the same args object again
        /// after changing it, so a handler that stores the object will later see other values.
        /// </summary>
        public event ProgresEventHandler ProgresKopiranja;

        public ImportArtSoftDbfViewModel()
        {
            // The logger comes from the shared ApplicationLogging.LoggerFactory, so its output
            // follows whatever providers that factory was set up with.
            _logger = LoggerFactoryExtensions.CreateLogger<FiskalizacijaRacunUsluge>(ApplicationLogging.LoggerFactory);
        }

        /// <summary>
        /// Reads KONTA.DBF into KontniPlan entries. KopirajKontniPlan uses it to get the source
        /// accounts, and ImportGlKnjiga uses it only to check each ledger row's account.
        /// </summary>
        public List<KontniPlan> ImportKonta(string dbfBaza, string folder)
        {
            // The path is <dbfBaza>\<folder>\ZAV\KONTA.DBF, and folder is the company's Ime. Every
            // reader in this class builds its path the same way from these two arguments.
            var dt = DataAccess.ParseDBF.ReadDBF(Path.Combine(dbfBaza, folder, "ZAV", "KONTA.DBF"));
            var lista = new List<KontniPlan>();

            var artKonta = dt.AsEnumerable().ToList().Select(x => new Konta
            {
                NazKont = x.Field<string>("NAZKONT"),
                BrKont = x.Field<string>("BRKONT"),
                Analit = x.Field<string>("ANALIT")
            }).ToList();

            if (artKonta != null)
                foreach (var k in artKonta)
                {
                    // BRKONT, NAZKONT and ANALIT are trimmed without a null check, so a DBNull in
                    // any of them throws here and the whole import fails.
                    lista.Add(new KontniPlan
                    {
                        Konto = k.BrKont.Trim(),
                        Opis = k.NazKont.Trim(),
                        Analitika = k.Analit.Trim() == "A"
                    });
                }
            return lista;
        }

        /// <summary>
        /// Reads GKNJIG.DBF and returns one NalogArt per nalog, with totals and its rows. The rows
        /// are cleaned first and then grouped by Nalog.
        /// </summary>
        public List<NalogArt> ImportGlKnjiga(string dbfBaza, string folder)
        {
            // The account list is used only for the lookup that logs unknown accounts. Rows with
            // such accounts are still imported.
            var listaKonta = ImportKonta(dbfBaza, folder);
            var dt = DataAccess.ParseDBF.ReadDBF(Path.Combine(dbfBaza, folder, "ZAV", "GKNJIG.DBF"));

            var listaDnevnik = new List<GlKnjiga>();


            // DATUMN, DUGUJE and POTRAZ are read as non-nullable, so a DBNull in them throws.
            // VALUTA is read as DateTime? and may be empty.
            var artNalozi = dt.AsEnumerable().ToList().Select(x => new GlKnjiga
            {
                Nalog = x.Field<string>("NALOG"),
                DatumN = x.Field<DateTime>("DATUMN"),
                Opis = x.Field<string>("OPIS"),
                Duguje = x.Field<decimal>("DUGUJE"),
                Potrazuje = x.Field<decimal>("POTRAZ"),
                BrKont = x.Field<string>("BRKONT"),
                Stavka = x.Field<string>("STAVKA"),
                Storno = x.Field<string>("STORNO"),
                SifDob = x.Field<string>("SIFDOB"),
                Podbr = x.Field<string>("PODBR"),
                Valuta = x.Field<DateTime?>("VALUTA"),
                OpNal = x.Field<string>("OPNAL")
            }).ToList();

            if (artNalozi != null)
                foreach (var stavka in artNalozi)
                {
                    // SifDob keeps only its last four characters, and only when the trimmed value
                    // is exactly six long. "001234" becomes "1234", while "12345", a blank or null
                    // become null.
                    var sifDob = stavka.SifDob;
                    if (!string.IsNullOrWhiteSpace(sifDob))
                    {
                        if (sifDob.Trim().Length == 6)
                        {
                            sifDob = sifDob?.Trim().Substring(2, 4);
                        }
                        else
                        {
                            sifDob = null;
                        }
                    }
                    else
                    {
                        sifDob = null;
                    }
                    var red = new GlKnjiga
                    {
                        Nalog = stavka.Nalog.Trim(),
                        BrKont = stavka.BrKont.Trim(),
                        Opis = stavka.Opis?.Trim(),
                        OpNal = stavka.OpNal?.Trim(),
                        Podbr = stavka.Podbr.Trim(),
                        Stavka = stavka.Stavka.Trim(),
                        SifDob = sifDob,
                        Storno = stavka.Storno.Trim(),
                        Duguje = stavka.Duguje,
                        Potrazuje = stavka.Potrazuje,
                        DatumN = stavka.DatumN,
                        Valuta = stavka.Valuta ?? null,
                        Dinar = stavka.Dinar
                    };
                    // skrati opis
                    if (red.Opis?.Length > 20)
                    {
                        // Opis is cut to its first 20 characters. A 25-character text keeps
                        // characters 0 to 19, and null or shorter text is left as it is.
                        red.Opis = red.Opis.Substring(0, 20);
                    }
                    listaDnevnik.Add(red);

                    // This is a linear search over the account list for each ledger row. When the
                    // account is missing it only logs the folder, nalog and account; the row still
                    // goes into listaDnevnik.
                    if (listaKonta.FirstOrDefault(x => x.Konto == red.BrKont) == null)
                    {
                        _logger.LogInformation("Neisprava konto za knj. {0} u nalogu {1} konto: {2}", folder, red.Nalog, red.BrKont);
                    }

                }

            // Only nalogs with two or more rows pass the Count() > 1 filter. A nalog with a single
            // row is left out of the result completely. The date and Podbr come from the group's
            // first row in DBF order.
            var listaNaloga = listaDnevnik.GroupBy(x => x.Nalog)
                .Where(g => g.Count() > 1)
                .Select(y => new       // elementi kolone
                {
                    Nalog = y.Key,
                    DatumNaloga = y.First().DatumN,
                    VrstaStr = y.First().Podbr,
                    Stavki = y.Count(),
                    UkupnoDuguje = y.Sum(s => s.Duguje),
                    UkupnoPotrazuje = y.Sum(s => s.Potrazuje)
                })
                .OrderBy(x => x.Nalog).ToList();

            var art = new List<NalogArt>();

            foreach (var n in listaNaloga)
            {
                // Vrsta starts at 5. "000" gives 0; otherwise the zeros are removed and the rest
                // is parsed, so "020" gives 2, "100" gives 1 and "105" gives 15. When nothing
                // parses, for example letters, Vrsta stays 5.
                int vrstaNaloga = 5;

                if (n.VrstaStr == "000")
                    vrstaNaloga = 0;
                else
                    if (int.TryParse(n.VrstaStr.Replace("0", ""), out int temp))
                    vrstaNaloga = temp;

                var nalog = new NalogArt
                {
                    Nalog = n.Nalog,
                    Vrsta = vrstaNaloga,
                    Stavki = n.Stavki,
                    UkupnoDuguje = n.UkupnoDuguje,
                    UkupnoPotrazuje = n.UkupnoPotrazuje,
                    Knjizeno = true,
                    Saldo = n.UkupnoDuguje - n.UkupnoPotrazuje,
                    DatumNaloga = n.DatumNaloga
                };
                // A difference of up to 0.05 in either direction is accepted without logging. A
                // saldo of 0.06 or -0.06 is logged, but the nalog is still returned and marked
                // Knjizeno.
                if (Math.Abs(nalog.Saldo) > 0.05m)
                {
                    _logger.LogInformation("Neisprava saldo za knj. {0} u nalogu {1} saldo: {2:n2}", folder, nalog.Nalog, nalog.Saldo);
                }
                // Rows are ordered by Podbr and then by Stavka as strings, so "010" comes before
                // "100" and "10" comes before "9". KopirajGlavnuKnjigu numbers the rows in this
                // order.
                var stavke = listaDnevnik.Where(x => x.Nalog == n.Nalog).OrderBy(x => x.Podbr).ThenBy(x => x.Stavka).Select(x => x).ToList();
                nalog.Stavke.AddRange(stavke);
                art.Add(nalog);
            }

            // The list is sorted by Nalog as a string, because of the OrderBy on the grouped
            // result.
            return art;

        }

        /// <summary>
        /// Reads KUPAC.DBF into Partneri. KopirajPartnere uses the result.
        /// </summary>
        public List<Partneri> ImportPartnera(string dbfBaza, string folder)
        {
            var dt = DataAccess.ParseDBF.ReadDBF(Path.Combine(dbfBaza, folder, "ZAV", "KUPAC.DBF"));
            var partneri = new List<Partneri>();
            // Polje trims and cuts each field; for example SIFDOB is cut to 6 characters, which
            // KopirajPartnere relies on when it takes Substring(2, 4). ULICA is only trimmed, so
            // it is not cut, and a null ULICA throws.
            var listaPartnera = dt.AsEnumerable().ToList().Select(x => new Partneri
            {
                Partner = Polje(x.Field<string>("SIFDOB"), 6),
                Naziv = Polje(x.Field<string>("NAZKUP"), 50),
                Mesto = Polje(x.Field<string>("GRAD"), 20),
                Adresa = x.Field<string>("ULICA").Trim(),
                ZiroRacun = Polje(x.Field<string>("ZIRO"), 20),
                Pib = Polje(x.Field<string>("PIB"), 13),
                Pdv = Polje(x.Field<string>("PDV"), 13)
            }).ToList();

            if (listaPartnera != null)
                foreach (var p in listaPartnera)
                {
                    partneri.Add(p);
                }
            // Collects each Partner code that appears more than once, together with how many times
            // it appears.
            var dtPart = partneri
                .GroupBy(x => x.Partner)
                .Where(g => g.Count() > 1)
                .Select(y => new       // elementi kolone
                {
                    Partner = y.Key,
                    Brojac = y.Count()
                })
                .ToList();

            if (dtPart.Any())
            {
                foreach (var item in dtPart)
                {
                    // Both branches do the same thing: they remove only the last entry with that
                    // code. A code seen twice keeps its first entry, and a code seen three times
                    // still keeps two entries.
                    if (item.Brojac > 2)
                    {
                        var pp = partneri.LastOrDefault(x => x.Partner == item.Partner);
                        partneri.Remove(pp);
                    }
                    else
                    {
                        var pp = partneri.LastOrDefault(x => x.Partner == item.Partner);
                        partneri.Remove(pp);
                    }
                }
            }

            return partneri;
        }

        /// <summary>
        /// Reads NOMRAM.DBF into RadnaMesta. ImportRadnika uses the result to fill each worker's
        /// Kvalifikacija.
        /// </summary>
        public List<RadnaMesta> ImportRadnihMesta(string dbfBaza, string folder)
        {
            var dtRadnaMesta = DataAccess.ParseDBF.ReadDBF(Path.Combine(dbfBaza, folder, "PLATE", "UZ", "NOMRAM.DBF"));

            // RadnoMesto is characters 3 to 5 of SIFRAM, so "ABC123" gives "123". SIFRAM must be
            // at least six characters long, or Substring throws. ImportRadnika cuts worker codes
            // the same way, so the two stay comparable.
            var radnaMest = dtRadnaMesta.AsEnumerable().ToList().Select(x => new RadnaMesta
            {
                RadnoMesto = x.Field<string>("SIFRAM").Substring(3, 3),
                Naziv = x.Field<string>("NAZIV").Trim(),
                Sprema = x.Field<string>("SPREMA").Trim(),
                Koef = x.Field<decimal>("KOEF")
            }).ToList();

            var dt = radnaMest
                .GroupBy(x => x.RadnoMesto)
                .Where(g => g.Count() > 1)
                .Select(x => new       // elementi kolone
                {
                    Sifra = x.Key,
                    Brojac = x.Count()
                })
                .ToList();

            // For each duplicated code, the first entry is kept and moved to the end of the list.
            // For example [A1, B, A2, C] becomes [B, C, A1].
            if (dt != null & dt.Any())
            {
                foreach (var item in dt)
                {
                    var radmesto = radnaMest.Where(x => x.RadnoMesto == item.Sifra).FirstOrDefault();
                    radnaMest.RemoveAll(x => x.RadnoMesto == item.Sifra);
                    radnaMest.Add(radmesto);
                }
            }
            return radnaMest;
        }

        /// <summary>
        /// Reads NOMSPREM.DBF into Kvalifikacije. KopirajRadnike writes these into the
        /// Kvalifikacije table.
        /// </summary>
        public List<Kvalifikacije> ImportSprema(string dbfBaza, string folder)
        {
            var dtls = DataAccess.ParseDBF.ReadDBF(Path.Combine(dbfBaza, folder, "PLATE", "UZ", "NOMSPREM.DBF"));
            var lKval = dtls.AsEnumerable().ToList().Select(x => new Kvalifikacije
            {
                Kvalifikacija = x.Field<string>("SPREMA").Trim(),
                Naziv = x.Field<string>("NAZIV").Trim()
            }).ToList();


            var dt = lKval
                .GroupBy(x => x.Kvalifikacija)
                .Where(g => g.Count() > 1)
                .Select(x => new       // elementi kolone
                {
                    Sifra = x.Key,
                    Brojac = x.Count()
                })
                .ToList();

            // Duplicates are handled as in ImportRadnihMesta: only the first entry per
            // Kvalifikacija is kept, and it moves to the end of the list.
            if (dt != null & dt.Any())
            {
                foreach (var item in dt)
                {
                    var kval = lKval.Where(x => x.Kvalifikacija == item.Sifra).FirstOrDefault();
                    lKval.RemoveAll(x => x.Kvalifikacija == item.Sifra);
                    lKval.Add(kval);
                }
            }

            return lKval;
        }

        /// <summary>
        /// Reads HRONRAD.DBF and keeps only the rows of the latest period, with one row per MB.
        /// </summary>
        public List<ObracunMilenex> ImportObracuna(string dbfBaza, string folder)
        {
            var dtObr = DataAccess.ParseDBF.ReadDBF(Path.Combine(dbfBaza, folder, "PLATE", "UZ", "HRONRAD.DBF"));
            var obrRad = dtObr.AsEnumerable().ToList().Select(x => new ObracunMilenex
            {
                Mb = x.Field<int>("MB"),
                GodMje = x.Field<int>("GODMJE"),
                Bneakti = x.Field<decimal>("BNEAKTI"),
                Dop12 = x.Field<decimal>("DOP12"),
                Dop05 = x.Field<decimal>("DOP05"),
                UkPoM4 = x.Field<decimal>("UKPOM4")
            }).ToList();

            if (obrRad.Any())
            {
                // Only rows with the highest GODMJE are kept. If the values are 7 and 8, every row
                // with 7 is dropped. An empty table skips this step.
                var maxObr = obrRad.Max(x => x.GodMje);
                obrRad.RemoveAll(x => x.GodMje < maxObr);
            }

            var dt = obrRad
              .GroupBy(x => x.Mb)
              .Where(g => g.Count() > 1)
              .Select(x => new       // elementi kolone
              {
                  Sifra = x.Key,
                  Brojac = x.Count()
              })
              .ToList();

            // When one MB still has several rows in the latest period, the first is kept and moved
            // to the end of the list.
            if (dt != null & dt.Any())
            {
                foreach (var item in dt)
                {
                    var obrRadnik = obrRad.Where(x => x.Mb == item.Sifra).FirstOrDefault();
                    obrRad.RemoveAll(x => x.Mb == item.Sifra);
                    obrRad.Add(obrRadnik);
                }
            }
            return obrRad;
        }

        /// <summary>
        /// Builds a PlataMilenex from four DBFs. The three helper lists are loaded first because
        /// the worker loop below looks up Obracuni and RadnaMesta for each worker.
        /// </summary>
        public PlataMilenex ImportRadnika(string dbfBaza, string folder)
        {
            PlataMilenex radFirma = new PlataMilenex();
            radFirma.Kvalifikacije = ImportSprema(dbfBaza, folder);
            radFirma.RadnaMesta = ImportRadnihMesta(dbfBaza, folder);
            radFirma.Obracuni = ImportObracuna(dbfBaza, folder);


            var dt = DataAccess.ParseDBF.ReadDBF(Path.Combine(dbfBaza, folder, "PLATE", "UZ", "RADNIK.DBF"));
            var radnici = dt.AsEnumerable().ToList().Select(x =>
            {
                Radnik r = new Radnik();
                var mb = x.Field<int>("MB");
                // The MB is formatted to at least four digits: 7 becomes "0007" and 12345 stays
                // "12345". KopirajRadnike compares this code with the Radnik column of the target
                // database.
                r.Sifra = mb.ToString("0000");
                // Every worker gets the same fixed starting date, parsed from the literal.
                r.DatumZaposlenja = DateTime.Parse("2024-01-01");
                r.Prezime = Polje(x.Field<string>("PREZIME"), 25);
                r.Ime = Polje(x.Field<string>("IME"), 25);
                r.ImeRoditelja = Polje(x.Field<string>("IMEOCA"), 25);
                r.Jmbg = Polje(x.Field<string>("MATBR"), 13);
                // The worker is active only when INDIK is exactly "A". Inactive workers are
                // removed further down.
                r.Aktivan = x.Field<string>("INDIK") == "A";
                mb = x.Field<int>("PESTAZ");
                // PESTAZ is padded to six digits and split into three two-digit parts for years,
                // months and days. 120305 gives 12, 3 and 5, and 30507 becomes "030507", giving 3,
                // 5 and 7.
                r.staz_god = short.Parse(mb.ToString("000000").Substring(0, 2));
                mb = x.Field<int>("PESTAZ");
                r.staz_mes = short.Parse(mb.ToString("000000").Substring(2, 2));
                mb = x.Field<int>("PESTAZ");
                r.staz_dan = short.Parse(mb.ToString("000000").Substring(4, 2));
                r.Koeficijent = x.Field<decimal>("BODPRA");
                // The same three-character cut as in ImportRadnihMesta, so the lookup on
                // RadnaMesta further down can match.
                r.RadnoMesto = x.Field<string>("SIFRAM").Substring(3, 3);
                // SPREMA is left-padded with zeros and then cut to three characters, so "5"
                // becomes "005" and "12345" becomes "123".
                r.StrucnaSprema = x.Field<string>("SPREMA").PadLeft(3,'0').Substring(0,3);
                // This is integer division, so the result is a multiple of 5. 176 hours gives 176
                // / 22 = 8, times 5 = 40, and 170 gives 7 × 5 = 35.
                r.RadnoVreme = x.Field<int>("CASOVI") / 22 * 5;
                // This uses the same formula as RadnoVreme but reads CASOVI as nullable and casts
                // the result to short?.
                r.NedeljnoRadnoVreme = (short?)(x.Field<int?>("CASOVI") / 22 * 5);
                r.Pol = x.Field<string>("POL");
                r.Plata = x.Field<decimal>("FIKSLD");
                r.NetoPlata = 0;

                return r;
            })
                .ToList();

            // Duplicate Sifra values are resolved as in the other readers: the first worker is
            // kept and moved to the end of the list.
            var dtRad = radnici
               .GroupBy(x => x.Sifra)
               .Where(g => g.Count() > 1)
               .Select(x => new       // elementi kolone
               {
                   Sifra = x.Key,
                   Brojac = x.Count()
               })
               .ToList();

            if (dtRad != null & dtRad.Any())
            {
                foreach (var item in dtRad)
                {
                    var radnik = radnici.Where(x => x.Sifra == item.Sifra).FirstOrDefault();
                    radnici.RemoveAll(x => x.Sifra == item.Sifra);
                    radnici.Add(radnik);
                }
            }

            // Polje returns null for an empty input but "" for spaces only, so this removes
            // surnames that were all spaces. Null surnames stay in the list.
            radnici.RemoveAll(x => x.Prezime == "");
            radnici.RemoveAll(x => !x.Aktivan);

            foreach (var item in radnici)
            {
                // If the latest-period payroll row for this worker exists, its Bneakti replaces
                // the FIKSLD pay read above and its Neto sets NetoPlata. Otherwise NetoPlata keeps
                // the 0 set earlier.
                var rad = radFirma.Obracuni.FirstOrDefault(x => x.Radnik == item.Sifra);
                if (rad != null)
                {
                    item.Plata = rad.Bneakti;
                    item.NetoPlata = rad.Neto;
                }

                // Kvalifikacija is taken from the matching work place's Sprema. It stays unset
                // when the worker's RadnoMesto has no entry.
                var m = radFirma.RadnaMesta.FirstOrDefault(x => x.RadnoMesto == item.RadnoMesto);
                if (m != null)
                {
                    item.Kvalifikacija = m.Sprema;
                }

                // The first seven JMBG characters are read as day, month and a three-digit year. A
                // year part starting with 9 gets a leading 1, so "985" becomes 1985, and any other
                // gets a leading 2, so "012" becomes 2012.
                if (!string.IsNullOrEmpty(item.Jmbg) && item.Jmbg.Length == 13)
                {
                    var datum = item.Jmbg.Substring(0, 7);
                    var dan = datum.Substring(0, 2);
                    var mes = datum.Substring(2, 2);
                    var god = datum.Substring(4, 3);

                    int danInt = int.Parse(dan);
                    int mesInt = int.Parse(mes);
                    if (god.StartsWith("9"))
                    {
                        god = "1" + god;
                    }
                    else
                    {
                        god = "2" + god;
                    }
                    int godInt = int.Parse(god);
                    // Non-digits throw FormatException in int.Parse, and an impossible day or
                    // month throws in the DateTime constructor. Either exception leaves the
                    // method, so no PlataMilenex is returned.
                    item.DatumRodjenja = new DateTime(godInt, mesInt, danInt);
                }
            }

            radFirma.Radnici = radnici;

            return radFirma;
        }

        /// <summary>
        /// Builds a dBASE III OLEDB string whose Data Source is the directory that contains the
        /// path given, not the path itself.
        /// </summary>
        private string GetArtSoftConnString(string dbfBaza)
        {
            var folder = new FileInfo(dbfBaza).DirectoryName;
            return "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + folder + ";Extended Properties=dBASE III;User ID=Admin;Password=;";
        }

        /// <summary>
        /// Raises ProgresKopiranja only when at least one handler is attached, so calls without
        /// subscribers do nothing.
        /// </summary>
        private void OnProgress(PrenosProgressCancelEventArgs e)
        {
            if (ProgresKopiranja != null)
                ProgresKopiranja(this, e);
        }

        /// <summary>
        /// Reads a text file with one DoprinosiKontaZaImport per line, parsed by that type's
        /// constructor. A null argument falls back to the default file name, and a missing file
        /// gives an empty list.
        /// </summary>
        public List<DoprinosiKontaZaImport> DoprinosiReadFajlToList(string fajl)
        {
            fajl = fajl ?? "doprinosi2022.txt";
            var lista = new List<DoprinosiKontaZaImport>();
            if (File.Exists(fajl))
            {
                var lines = File.ReadAllLines(fajl);
                foreach (string line in lines)
                {
                    DoprinosiKontaZaImport dk = new DoprinosiKontaZaImport(line);

                    if (dk != null)
                    {
                        // A line whose Opstina parses as the literal text "opstina" is not added.
                        if (dk.Opstina != "opstina")
                            lista.Add(dk);
                    }
                }
            }
            return lista;
        }

        /// <summary>
        /// Produces an SQL literal for inline statements. Null or empty gives the bare keyword
        /// null. Apostrophes become spaces so they cannot end the literal, and the text is cut to
        /// duzina characters when duzina &gt; 0, e.g. SqlLiteral("O'Neil", 3) gives 'O N'.
        /// </summary>
        private string SqlLiteral(string field, int duzina = 0)
        {
            if (string.IsNullOrEmpty(field))
                return "null";

            field = field.Replace("'", " ");

            if (duzina > 0 && field.Length > duzina)
            {
                string n = field.Substring(0, duzina);
                return "'" + n + "'";
            }
            return "'" + field + "'";
        }

        /// <summary>
        /// Like SqlLiteral, but returns plain text for parameters. The text is trimmed before it is cut, and
        /// null or empty gives null, e.g. Polje("  Beograd  ", 4) gives "Beog".
        /// </summary>
        private string Polje(string field, int duzina = 0)
        {
            if (string.IsNullOrEmpty(field))
                return null;

            field = field.Replace("'", " ");
            // Apostrophes are replaced before the trim, so a trailing apostrophe becomes a space
            // and is then trimmed away.
            field = field.Trim();

            if (duzina > 0 && field.Length > duzina)
            {
                return field.Substring(0, duzina);
            }
            return field;
        }

        /// <summary>
        /// Sets Sifra in each .mdb in the folder to the system code of the company with the same
        /// Pib. Only the top folder is searched.
        /// </summary>
        public void AzurirajSifruPlate(string putanja)
        {
            // If the system has no companies, no file is opened.
            var firmeNorvovik = NorvovikSys.GetFirmaPodaciLista();

            if (firmeNorvovik.Count > 0)
            {
                DirectoryInfo d = new DirectoryInfo(putanja);
                foreach (FileInfo file in d.GetFiles("*.mdb"))
                {
                    var konekcija = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + file.FullName;
                    var sql = new SqlOdgovor(file.Name);

                    try
                    {
                        using (var con = NorvovikKonekcija.GetOpenConnection(konekcija))
                        {
                            // Only the first Firma row is read; the alias exposes the Firma column
                            // as Naziv.
                            var firma = SqlMapper.Query<FirmaPodaci>(con, "select Firma as Naziv, * from Firma").FirstOrDefault();
                            if (firma != null)
                            {

                                var fd = firmeNorvovik.FirstOrDefault(x => x.Pib == firma.Pib);
                                if (fd != null)
                                {
                                    // The UPDATE has no WHERE clause, so it changes Sifra on every
                                    // row of the file's Firma table.
                                    SqlMapper.Execute(con, "Update Firma set Sifra = @Sifra", new { fd.Sifra });
                                }
                            }

                        }
                    }
                    catch (Exception)
                    {
                        // The exception is rethrown, so a file that fails to open or query stops
                        // the loop over the remaining files.
                        throw;
                    }
                }
            }
        }

        public List<FirmaDto> GetFirme()
        {
            return NorvovikSys.GetFirmaDtoLista();
        }

        /// <summary>
        /// Builds a Jet OLEDB string for an .mdb file and adds the database password only when one
        /// is given.
        /// </summary>
        private string GetMastersoftConnString(string artSoftBaza, string password)
        {
            if (!string.IsNullOrEmpty(password))
            {
                return "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + artSoftBaza + ";Jet OLEDB:Database Password=" + password + ";";
            }
            else
            {
                return "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + artSoftBaza;
            }
        }

        /// <summary>
        /// Copies partners from each company's KUPAC.DBF into the Partneri table of its Baza. It
        /// returns only the partners it inserted, with their four-character codes.
        /// </summary>
        public List<Partneri> KopirajPartnere(string godina, string artSoftBaza, string pass = "PASSWORD_PLACEHOLDER")
        {
            var god = int.Parse(godina);
            var firme = GetFirme();
            var preneseni = new List<Partneri>();
            var e = new PrenosProgressCancelEventArgs(ProgresAkcija.Pocetak);
            // When the DBF root folder is missing, the method returns an empty list without
            // raising any progress.
            if (!Directory.Exists(artSoftBaza))
            {
                return preneseni;
            }
            foreach (var firma in firme)
            {
                // Ime is the company's DBF subfolder, so a company without it has nothing to read.
                if (string.IsNullOrEmpty(firma.Ime)) continue;
                var listaOld = ImportPartnera(artSoftBaza, firma.Ime);
                if (listaOld.Count == 0)
                    continue;

                List<VelriTec.Models.Partneri> listaPartnera = new List<VelriTec.Models.Partneri>();
                var constring = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + firma.Baza;
                using (System.Data.IDbConnection c = NorvovikKonekcija.GetOpenConnection(constring))
                {
                    // Existing partner codes are loaded once per company. The duplicate check
                    // below runs against this list, not against the database.
                    listaPartnera = SqlMapper.Query<VelriTec.Models.Partneri>(c, "select Partner, NazivFirme as Naziv, Mesto, Ulica as Adresa, Pib, RegBroj as Pdv, ZiroRacun, Tip, PartnerId from Partneri order by Partner").ToList();
                    // Max and Value are reset for each company, so progress restarts for every
                    // company that has partners.
                    e.Max = listaOld.Count;
                    e.Value = 0;
                    OnProgress(e);
                    foreach (var partner in listaOld)
                    {
                        if (string.IsNullOrEmpty(partner.Naziv)) continue;
                        if (string.IsNullOrEmpty(partner.Partner)) continue;
                        // The code "000001" is never copied.
                        if (partner.Partner == "000001") continue;
                        // The code is left-padded with zeros to six characters and its last
                        // four are kept; "001234" and "1234" both give "1234".
                        var sifra = partner.Partner.PadLeft(6, '0').Substring(2, 4);
                        // In ImportPartnera, Polje cut the code to at most six characters, so the
                        // padded value is always exactly six long and Substring(2, 4) cannot run
                        // past its end.
                        var sifraPostoji = listaPartnera.FirstOrDefault(x => x.Partner == sifra);
                        if (sifraPostoji != null)
                        {
                            continue;
                        }
                        else
                        {
                            partner.Partner = sifra;
                            e.Value++;
                            e.Poruka = sifra + " " + partner.Naziv;
                            OnProgress(e);
                            // Kupac and Dobavljac are always written as 1. ImportPartnera never
                            // sets Tip, so the Partneri default is what gets stored.
                            string q = "INSERT INTO Partneri (Partner, NazivFirme, Mesto, Ulica, Pib, RegBroj, ZiroRacun, Tip, Kupac, Dobavljac) values (@Partner, @Naziv, @Mesto, @Adresa, @Pib, @Pdv, @ZiroRacun, @Tip, 1, 1)";
                            SqlMapper.Execute(c, q, new
                            {
                                Partner = sifra,
                                partner.Naziv,
                                partner.Mesto,
                                partner.Adresa,
                                partner.Pib,
                                partner.Pdv,
                                partner.ZiroRacun,
                                partner.Tip
                            });
                            preneseni.Add(partner);
                            // The new code is added to the lookup list, so a later DBF row that
                            // gives the same four characters is skipped. For example, "991234"
                            // after "001234" both give "1234".
                            listaPartnera.Add(new VelriTec.Models.Partneri { Partner = sifra });
                        }
                    }
                }
            }
            // Zavrseno is raised once, after every company has been handled.
            e.Akcija = ProgresAkcija.Zavrseno;
            OnProgress(e);
            return preneseni;
        }

        /// <summary>
        /// Merges each company's KONTA.DBF into the KontniPlan table of its Baza. It inserts
        /// missing accounts and rewrites existing ones whose description differs, and returns only
        /// the inserted accounts.
        /// </summary>
        public List<KontniPlan> KopirajKontniPlan(string godina, string artSoftBaza, string pass = "PASSWORD_PLACEHOLDER")
        {
            var god = int.Parse(godina);
            var firme = GetFirme();
            var konta = new List<KontniPlan>();
            if (!Directory.Exists(artSoftBaza))
            {
                return konta;
            }
            var e = new PrenosProgressCancelEventArgs(ProgresAkcija.Pocetak);
            // Max counts all companies, but Value goes up only for companies whose account list is
            // not empty. The bar can therefore finish below Max.
            e.Max = firme.Count;
            e.Value = 0;
            var lista = new List<KontniPlan>();
            foreach (var firma in firme)
            {
                if (string.IsNullOrEmpty(firma.Ime)) continue;
                var old = ImportKonta(artSoftBaza, firma.Ime);

                if (old.Count == 0)
                    continue;
                e.Value++;

                var baza = firma.Baza;

                var konekcija = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + baza;

                using (System.Data.IDbConnection c = NorvovikKonekcija.GetOpenConnection(konekcija))
                {
                    // The existing chart is loaded once per company, and the existence check below
                    // runs against this list.
                    konta = SqlMapper.Query<KontniPlan>(c, "select Konto, Opis, Analitika, Kupci, Dobavljaci from KontniPlan order by Konto").ToList();
                    foreach (var k in old)
                    {
                        if (string.IsNullOrEmpty(k.Konto)) continue;
                        if (string.IsNullOrEmpty(k.Opis)) continue;
                        // Flags are set only for analytic accounts: codes starting "20" get Kupci,
                        // codes starting "43" get Dobavljaci, and all others get neither.
                        // Non-analytic accounts keep whatever ImportKonta left.
                        if (k.Analitika)
                        {
                            if (k.Konto.StartsWith("20"))
                            {
                                k.Kupci = true;
                                k.Dobavljaci = false;
                            }
                            else if (k.Konto.StartsWith("43"))
                            {
                                k.Kupci = false;
                                k.Dobavljaci = true;
                            }
                            else
                            {
                                k.Kupci = false;
                                k.Dobavljaci = false;
                            }
                        }
                        var postojiKonto = konta.FirstOrDefault(x => x.Konto == k.Konto);
                        if (postojiKonto != null)
                        {
                            // An existing account is written back only when its Opis differs. A
                            // change in Analitika alone with the same text updates nothing.
                            if (postojiKonto.Opis != k.Opis)
                            {
                                var q1 = "UPDATE KontniPlan set Opis = @popis, Analitika = @panal, Dobavljaci = @pdobavljaci, Kupci = @pkupci Where Konto = @pkonto";

                                SqlMapper.Execute(c, q1, new
                                {
                                    popis = k.Opis,
                                    panal = k.Analitika,
                                    pdobavljaci = k.Dobavljaci,
                                    pkupci = k.Kupci,
                                    pkonto = k.Konto
                                });
                            }
                        }
                        else
                        {
                            // The insert takes its values from prom, which is built with false for
                            // the last two constructor arguments, not from k. Kupci and Dobavljaci
                            // set above reach the database only through the UPDATE.
                            var prom = new KontniPlan(k.Konto, k.Opis, k.Analitika, false, false);
                            string q = "INSERT INTO KontniPlan (Konto, Opis, Analitika, Kupci, Dobavljaci) values (@konto, @opis, @analitika, @kupci, @dobavljaci)";
                            SqlMapper.Execute(c, q, new
                            {
                                prom.Konto,
                                prom.Opis,
                                prom.Analitika,
                                prom.Kupci,
                                prom.Dobavljaci
                            });
                            lista.Add(prom);
                        }
                    }

                    // Progress is raised once per company after all of its accounts are done. This
                    // method raises no Zavrseno event.
                    OnProgress(e);
                }
            }
            return lista;
        }

        /// <summary>
        /// Replaces work places and qualifications in each company's BazaPlate with the DBF
        /// contents, and adds DBF workers whose code is new. It returns the inserted workers.
        /// </summary>
        public List<Radnik> KopirajRadnike(string godina, string artSoftBaza, string pass = "PASSWORD_PLACEHOLDER")
        {
            var god = int.Parse(godina);
            var firme = GetFirme();
            var radnici = new List<Radnik>();
            if (!Directory.Exists(artSoftBaza))
            {
                return radnici;
            }

            foreach (var firma in firme)
            {
                if (string.IsNullOrEmpty(firma.Ime))
                    continue;

                // ImportRadnika has already dropped inactive workers, blank surnames and duplicate
                // codes, so old holds unique active workers.
                var plataFirma = ImportRadnika(artSoftBaza, firma.Ime);

                var old = plataFirma.Radnici;

                if (old.Count == 0)
                    continue;

                List<Radnik> listaPR = new List<Radnik>();
                var konekcija = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + firma.BazaPlate;

                using (System.Data.IDbConnection c = NorvovikKonekcija.GetOpenConnection(konekcija))
                {

                    // All existing RadnaMesta and Kvalifikacije rows are deleted before the
                    // reinsert. After each run these tables hold exactly the DBF lists.
                    SqlMapper.Execute(c, "DELETE FROM RadnaMesta");
                    SqlMapper.Execute(c, "DELETE FROM Kvalifikacije");

                    foreach (var radnaMesto in plataFirma.RadnaMesta)
                    {
                        // Koef is formatted with three decimals, and a decimal comma is turned
                        // into a point so the inline SQL number parses; 1.25 becomes 1.250. The
                        // same value goes into koef and koef_zak.
                        var koef = radnaMesto.Koef.ToString("0.000").Replace(",", ".");
                        string q = "INSERT INTO RadnaMesta (RadnoMesto, Naziv, koef, koef_zak) VALUES (@radnoMesto, @naziv, " + koef + ", " + koef + ")";
                        SqlMapper.Execute(c, q, new
                        {
                            radnoMesto = radnaMesto.RadnoMesto,
                            naziv = Polje(radnaMesto.Naziv, 30)
                        });
                    }

                    foreach (var item in plataFirma.Kvalifikacije)
                    {
                        string q = "INSERT INTO Kvalifikacije (Kvalifikacija, Naziv) VALUES (@kval, @naziv)";
                        SqlMapper.Execute(c, q, new
                        {
                            kval = item.Kvalifikacija,
                            naziv = item.Naziv
                        });
                    }
                    // When the Drzavljanstvo column is missing, extra Radnik columns are added and
                    // four text columns are resized. This happens once per database, before the
                    // insert below that uses those columns.
                    if (!NorvovikKonekcija.PoljePostoji("Drzavljanstvo", "Radnik", konekcija))
                    {
                        var query = @"ALTER TABLE Radnik ADD COLUMN ImeRoditelja nvarchar(50) NULL,
DevojackoPrezime nvarchar(50) NULL,
MestoRodjenja nvarchar(50) NULL,
OpstinaRodjenja nvarchar(50) NULL,
DrzavaRodjenja nvarchar(50) NULL,
Drzavljanstvo nvarchar(50) NULL,
VrstaIdDokumenta nvarchar(20) NULL,
BrojIdDokumenta nvarchar(20) NULL,
IzdatOd nvarchar(50) NULL,
Zanimanje nvarchar(50) NULL,
RbOj nvarchar(50) NULL,
OsnovOsiguranja nvarchar(50) NULL,
JprDatum datetime NULL,
Kod42 nvarchar(3) NULL,
Kod51 nvarchar(3) NULL,
Sati int NULL,
BrojKnjizice nvarchar(20) NULL,
StrucnaSprema nvarchar(50) NULL,
MestoRada nvarchar(50) NULL,
Pol nvarchar(1) NULL,
ExternalId int NULL,
StatusText nvarchar(3) NULL";
                        SqlMapper.Execute(c, query);
                        SqlMapper.Execute(c, "ALTER TABLE RADNIK Alter Column Ime nvarchar(25)");
                        SqlMapper.Execute(c, "ALTER TABLE RADNIK Alter Column Prezime nvarchar(25)");
                        SqlMapper.Execute(c, "ALTER TABLE RADNIK Alter Column Adresa nvarchar(50)");
                        SqlMapper.Execute(c, "ALTER TABLE RADNIK Alter Column Mesto nvarchar(50)");
                    }

                    // Existing worker codes are read once per company. Because old has no
                    // duplicate codes, the list needs no update inside the loop.
                    listaPR = SqlMapper.Query<Radnik>(c, "select Radnik as Sifra, * from Radnik order by Radnik").ToList();
                    foreach (var radnik in old)
                    {
                        var sifra = radnik.Sifra;
                        var sifraPostoji = listaPR.FirstOrDefault(x => x.Sifra == sifra);
                        if (sifraPostoji != null)
                        {
                            // An existing worker is skipped, except for a row with code "0001", an
                            // all-zero JMBG and the surname "Direktor". That row and its Broj = 1
                            // rows in Obracun, IOPDobr and IOPPD are deleted, and the DBF worker
                            // with that code is inserted instead.
                            if (sifraPostoji.Sifra == "0001" && sifraPostoji.Jmbg == "0000000000000" && sifraPostoji.Prezime == "Direktor")
                            {
                                SqlMapper.Execute(c, "delete from Obracun Where Broj = 1");
                                SqlMapper.Execute(c, "delete from IOPDobr Where Broj = 1");
                                SqlMapper.Execute(c, "delete from IOPPD Where Broj = 1");
                                SqlMapper.Execute(c, "delete from Radnik where Radnik = '0001'");
                            }
                            else
                            {
                                continue;
                            }
                        }
                        
                        // Workers with a JMBG shorter than 13 characters, or without one, are not
                        // inserted. A longer JMBG is cut to its first 13 characters.
                        if (!string.IsNullOrEmpty(radnik.Jmbg) && radnik.Jmbg.Length >= 13)
                        {
                            var jmbg = radnik.Jmbg;
                            if (jmbg.Length > 13)
                            {
                                jmbg = jmbg.Substring(0, 13);
                            }

                            // Text fields go through StringDuzine and are cut to the column sizes
                            // set above. Status, Aktivan, Opstina and NacinIsplate are fixed
                            // values, and MestoRada and MestoRodjenja both copy Mesto.
                            var r = new Radnik
                            {
                                Sifra = sifra,
                                Ime = StringDuzine(radnik.Ime, 25),
                                Prezime = StringDuzine(radnik.Prezime, 25),
                                Status = 1,
                                ImeRoditelja =StringDuzine(radnik.ImeRoditelja, 25),
                                Koeficijent = radnik.Koeficijent,
                                Plata = radnik.Plata,
                                NetoPlata = radnik.NetoPlata,
                                Jmbg = jmbg,
                                DatumRodjenja = radnik.DatumRodjenja,
                                DatumZaposlenja = radnik.DatumZaposlenja,
                                DatumDo = radnik.DatumDo,
                                Adresa = StringDuzine(radnik.Adresa,50),
                                Mesto = StringDuzine(radnik.Mesto, 50),
                                Aktivan = true,
                                Pol = radnik.Pol,
                                NedeljnoRadnoVreme = radnik.NedeljnoRadnoVreme,
                                staz_god = radnik.staz_god,
                                staz_mes = radnik.staz_mes,
                                staz_dan = radnik.staz_dan,
                                Kvalifikacija = radnik.Kvalifikacija,
                                Opstina = "003",
                                MestoRada = radnik.Mesto,
                                MestoRodjenja = radnik.Mesto,
                                NacinIsplate = "1",
                                RadnoMesto = radnik.RadnoMesto,
                                RadnoVreme = radnik.RadnoVreme,
                                RbOj = radnik.RbOj,
                                Sati = radnik.Sati
                            };

                            // These three numbers go into the SQL text with a point separator and
                            // two decimals, whatever the machine's culture, so a Koeficijent of
                            // 1.255 is written as 1.26.
                            string ne = r.NetoPlata?.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
                            string pl = r.Plata?.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
                            string ko = r.Koeficijent?.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);

                            // The numbers and the dates are concatenated into the SQL text; all
                            // other columns are bound from the anonymous object below.
                            string q = "INSERT INTO Radnik (Radnik, Ime, Prezime, Status, ImeRoditelja, Kvalifikacija, RadnoMesto, Koeficijent, Plata, NetoPlata, Jmbg, DatumRodjenja, DatumZaposlenja, DatumDo, Adresa, Mesto, Aktivan, Pol, NedeljnoRadnoVreme, Partija, staz_god, staz_mes, staz_dan, Opstina, DevojackoPrezime, OpstinaRodjenja, DrzavaRodjenja, Drzavljanstvo, VrstaIdDokumenta, BrojIdDokumenta, IzdatOd, Zanimanje, RbOj, OsnovOsiguranja, JprDatum, Kod42, Kod51, Sati, BrojKnjizice, StrucnaSprema, MestoRada, ExternalId,StatusText)values (@Radnik, @Ime, @Prezime, @Status, @ImeRoditelja, @Kvalifikacija, @RadnoMesto, " + ko + ", " + pl + ", " + ne + ", @Jmbg, " + r.DatumRodjenja.ToSqlParam() + " , " + r.DatumZaposlenja.ToSqlParam() + ", " + r.DatumDo.ToSqlParam() + ", @Adresa, @Mesto, @Aktivan, @Pol, @NedeljnoRadnoVreme, @Partija, @staz_god, @staz_mes, @staz_dan, @Opstina,@DevojackoPrezime, @OpstinaRodjenja, @DrzavaRodjenja, @Drzavljanstvo, @VrstaIdDokumenta, @BrojIdDokumenta, @IzdatOd, @Zanimanje, @RbOj, @OsnovOsiguranja, " + r.JprDatum.ToSqlParam() + ", @Kod42, @Kod51, @Sati, @BrojKnjizice, @StrucnaSprema, @MestoRada, @ExternalId, @StatusText)";
                            SqlMapper.Execute(c, q, new
                            {
                                Radnik = r.Sifra,
                                r.Ime,
                                r.Prezime,
                                r.Status,
                                r.ImeRoditelja,
                                r.Kvalifikacija,
                                r.RadnoMesto,
                                r.Jmbg,
                                r.Adresa,
                                r.Mesto,
                                r.Aktivan,
                                r.Pol,
                                r.NedeljnoRadnoVreme,
                                r.Partija,
                                r.staz_god,
                                r.staz_mes,
                                r.staz_dan,
                                r.Opstina,
                                r.DevojackoPrezime,
                                r.OpstinaRodjenja,
                                r.DrzavaRodjenja,
                                r.Drzavljanstvo,
                                r.VrstaIdDokumenta,
                                r.BrojIdDokumenta,
                                r.IzdatOd,
                                r.Zanimanje,
                                r.RbOj,
                                r.OsnovOsiguranja,
                                r.Kod42,
                                r.Kod51,
                                r.Sati,
                                r.BrojKnjizice,
                                r.StrucnaSprema,
                                r.MestoRada,
                                r.ExternalId,
                                r.StatusText
                            });

                            radnici.Add(r);

                        }
                    }
                }
            }
            return radnici;
        }

        /// <summary>
        /// Copies GKNJIG.DBF nalogs of the given year into each company's year database through
        /// PrometBr (headers) and Promet (rows). It returns the nalogs it wrote, each marked with
        /// the company code and name.
        /// </summary>
        public async Task<List<NalogArt>> KopirajGlavnuKnjigu(string godina, string artSoftBaza)
        {
            var god = int.Parse(godina);
            var firme = GetFirme();
            var lista = new List<NalogArt>();
            if (!Directory.Exists(artSoftBaza))
            {
                return lista;
            }
            var e = new PrenosProgressCancelEventArgs(ProgresAkcija.Pocetak);
            e.Max = firme.Count;
            e.Value = 0;
            foreach (var firma in firme)
            {
                // A company is handled only if it has a Godine entry for the year and that entry's
                // database file exists.
                var bk = firma.Godine.FirstOrDefault(x => x.Godina == god);

                if (bk is null)
                    continue;

                if (new FileInfo(bk.Baza).Exists == false)
                    continue;

                var olddldId = firma.NorvovikId ?? 0;

                e.Poruka = "Import Glavne knjige za " + firma.Naziv;
                e.Id = firma.NorvovikId;
                // Max is reset to the nalog count for each company, and Value restarts at 0.
                var listaNaloga = ImportGlKnjiga(artSoftBaza, firma.Ime);
                if (listaNaloga.Count == 0)
                {
                    continue;
                }
                else
                {
                    e.Value = 0;
                    e.Max = listaNaloga.Count;
                }

                var konekcija = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + bk.Baza;

                // Both repositories point at the same year database. Headers go to PrometBr and
                // rows to Promet.
                var prometBrRepo = new PrometBrRepository(new ConnectionFactoryNorvovik());
                prometBrRepo.SetConnectionString(konekcija);
                var prometRepo = new PrometRepository(new ConnectionFactoryNorvovik());
                prometRepo.SetConnectionString(konekcija);

                var nalozi = await prometBrRepo.FindAllPrometBr();
                // When the year database has no headers yet, every nalog header is created in one
                // batch. Only the rows of nalogs dated in the year are then written.
                if (!(nalozi.Any()))
                {
                    var nalogiBr = listaNaloga.Select(x => new PrometBrDataModel
                    {
                        Nalog = x.Nalog,
                        Vrsta = (short)x.Vrsta,
                        DatumNaloga = x.DatumNaloga,
                        Knjizeno = x.Knjizeno,
                        UkupnoDuguje = x.UkupnoDuguje,
                        UkupnoPotrazuje = x.UkupnoPotrazuje,
                        Saldo = x.Saldo,
                        Stavki = x.Stavki
                    }).ToList();

                    // The batch includes headers for nalogs dated outside the year, even though
                    // the loop below skips their rows.
                    await prometBrRepo.CreatePrometBrNalozi(nalogiBr);

                    foreach (var nal in listaNaloga)
                    {
                        var listaDnevnik = nal.Stavke;

                        if (!(listaDnevnik.Any()))
                            continue;

                        if (nal.DatumNaloga.Year != god)
                            continue;

                        var novaStavkaL = new List<PrometDataModel>();
                        int stavkaInt = 0;
                        string nalogStr = "";
                        foreach (var stavka in listaDnevnik)
                        {
                            // Every row in nal.Stavke carries nal.Nalog, so nalogOld is always
                            // nal. stavkaInt then counts 1, 2, 3 within the nalog, following the
                            // Podbr and Stavka order from ImportGlKnjiga.
                            var nalogOld = listaNaloga.FirstOrDefault(x => x.Nalog == stavka.Nalog);
                            if (nalogOld != null)
                            {
                                if (nalogOld.Nalog != nalogStr)
                                {
                                    stavkaInt = 0;
                                    nalogStr = nalogOld.Nalog;
                                }
                                stavkaInt++;

                                string d1 = null;

                                int vrstaPlacanja = 5;

                                // "000" gives 0, "200" and "600" are kept whole, and other values
                                // lose their zeros before parsing: "010" gives 1, "099" gives 99,
                                // "105" gives 15. A value that does not parse keeps 5.
                                if (stavka.Podbr == "000")
                                    vrstaPlacanja = 0;
                                else if (stavka.Podbr == "200" || stavka.Podbr == "600")
                                    vrstaPlacanja = int.Parse(stavka.Podbr);
                                else if (int.TryParse(stavka.Podbr.Replace("0", ""), out int temp))
                                    vrstaPlacanja = temp;

                                // 200 becomes 20, 99 becomes 30, 600 becomes 40, and any other
                                // value from 90 up becomes 1. For example "095" gives 95, which
                                // becomes 1. Values up to 89 pass through unchanged.
                                if (vrstaPlacanja > 89)
                                {
                                    if (vrstaPlacanja == 200)
                                    {
                                        vrstaPlacanja = 20;
                                    }
                                    else if (vrstaPlacanja == 99)
                                    {
                                        vrstaPlacanja = 30;
                                    }
                                    else if (vrstaPlacanja == 600)
                                    {
                                        vrstaPlacanja = 40;
                                    }
                                    else
                                    {
                                        vrstaPlacanja = 1;
                                    }
                                }

                                var brojNaloga = nalogOld.Nalog;
                                var stavka1 = stavkaInt;
                                int? idPromet = 0;
                                var knjiga = d1;
                                var konto = stavka.BrKont;
                                var dugujeP = stavka.SifDob;
                                var datumNaloga = stavka.DatumN;
                                int? vrstaP = vrstaPlacanja;
                                var opnal = stavka.OpNal;
                                var duguje = stavka.Duguje;
                                var potrazuje = stavka.Potrazuje;
                                var valuta = stavka.Valuta;
                                var datumDok = stavka.DatumN;
                                int? dinar1 = null;

                                string opis = stavka.Opis; 

                                // The row number is the new sequence, not the DBF STAVKA. SifDob
                                // goes in the sixth argument, and both dates come from DatumN.
                                var prometData = new PrometDataModel(
                                    brojNaloga,
                                    stavka1,
                                    idPromet,
                                    knjiga,
                                    konto,
                                    dugujeP,
                                    opis,
                                    datumNaloga,
                                    vrstaP,
                                    opnal,
                                    duguje,
                                    potrazuje,
                                    valuta,
                                    datumDok,
                                    dinar1
                                    );

                                novaStavkaL.Add(prometData);
                            }
                        }
                        // One repository call per nalog writes all of its rows. Progress is raised
                        // only for nalogs that reached this point.
                        await prometRepo.CreatePrometNalog(novaStavkaL);
                        e.Value++;
                        OnProgress(e);
                    }

                    // On this path the result lists every nalog from the DBF, including those
                    // whose rows were skipped because of the year.
                    lista.AddRange(listaNaloga.Select(x=> new NalogArt {
                        Nalog = x.Nalog,
                        DatumNaloga = x.DatumNaloga,
                        UkupnoDuguje = x.UkupnoDuguje,
                        UkupnoPotrazuje = x.UkupnoPotrazuje,
                        Saldo = x.Saldo,
                        Stavki = x.Stavki,
                        Knjizeno = x.Knjizeno,
                        Vrsta = x.Vrsta,
                        Opis = firma.Sifra + " - " + firma.Naziv
                    }));
                }
                else
                {
                    // Incremental path: progress counts every nalog, but only nalogs of the year
                    // that are not yet in PrometBr are written.
                    e.Max = listaNaloga.Count;
                    e.Value = 0;
                    foreach (var nal in listaNaloga)
                    {
                        e.Value++;
                        OnProgress(e);
                        var listaDnevnik = nal.Stavke;

                        if (nal.DatumNaloga.Year != god)
                            continue;

                        // Once a nalog's header exists it is never touched again, so rows added
                        // later to the same DBF nalog are not copied on a second run.
                        if (!nalozi.Any(x => x.Nalog == nal.Nalog))
                        {
                            await prometBrRepo.CreatePrometBr(
                               nal.Nalog,
                               true,
                               nal.Vrsta,
                               nal.DatumNaloga,
                               nal.UkupnoDuguje,
                               nal.UkupnoPotrazuje,
                               (nal.UkupnoDuguje - nal.UkupnoPotrazuje),
                               nal.Stavki
                               );

                            // Rows are written only when Promet holds none for this nalog, so a
                            // header created here next to rows that are already there adds
                            // nothing.
                            var art = await prometRepo.GetPrometNalog(nal.Nalog);

                            if (!(art?.Count() > 0))
                            {
                                var novaStavkaL = new List<PrometDataModel>();
                                int stavkaInt = 0;

                                foreach (var stavka in listaDnevnik)
                                {
                                    // The row number restarts at 1 for each nalog, because the
                                    // counter is declared inside the nalog loop.
                                    stavkaInt++;
                                    string d1 = null;

                                    int vrstaPlacanja = 5;

                                    // As in the empty-database path, "000" gives 0.
                                    if (stavka.Podbr == "000")
                                        vrstaPlacanja = 0;
                                    else if (stavka.Podbr == "200" || stavka.Podbr == "600")
                                        vrstaPlacanja = int.Parse(stavka.Podbr);
                                    else if (int.TryParse(stavka.Podbr.Replace("0", ""), out int temp))
                                        vrstaPlacanja = temp;

                                    if (vrstaPlacanja > 89)
                                    {
                                        if (vrstaPlacanja == 200)
                                        {
                                            vrstaPlacanja = 20;
                                        }
                                        else if (vrstaPlacanja == 99)
                                        {
                                            vrstaPlacanja = 30;
                                        }
                                        else if (vrstaPlacanja == 600)
                                        {
                                            vrstaPlacanja = 40;
                                        }
                                        else
                                        {
                                            vrstaPlacanja = 1;
                                        }
                                    }

                                    var brojNaloga = nal.Nalog;
                                    var stavka1 = stavkaInt;
                                    int? idPromet = 0;
                                    var knjiga = d1;
                                    var konto = stavka.BrKont;
                                    var dugujeP = stavka.SifDob;
                                    var datumNaloga = stavka.DatumN;
                                    int? vrstaP = vrstaPlacanja;
                                    var opnal = stavka.OpNal;
                                    var duguje = stavka.Duguje;
                                    var potrazuje = stavka.Potrazuje;
                                    var valuta = stavka.Valuta;
                                    var datumDok = stavka.DatumN;
                                    int? dinar1 = null;

                                    var opis = stavka.Opis;

                                    var prometData = new PrometDataModel(
                                        brojNaloga,
                                        stavka1,
                                        idPromet,
                                        knjiga,
                                        konto,
                                        dugujeP,
                                        opis,
                                        datumNaloga,
                                        vrstaP,
                                        opnal,
                                        duguje,
                                        potrazuje,
                                        valuta,
                                        datumDok,
                                        dinar1
                                        );

                                    novaStavkaL.Add(prometData);
                                }

                                await prometRepo.CreatePrometNalog(novaStavkaL);

                                // Only nalogs that got new rows here are returned, each with the
                                // company code and name in Opis.
                                nal.Opis = firma.Sifra + " - " + firma.Naziv;
                                lista.Add(nal);
                            }
                        }
                    }
                }
            }
            // Zavrseno is raised once for the whole run, after all companies.
            e.Akcija = ProgresAkcija.Zavrseno;
            OnProgress(e);

            return lista;
        }


        /// <summary>
        /// Cuts to dug characters before trimming, so StringDuzine("abc   ", 4) gives "abc" and
        /// StringDuzine("  abcdef", 4) gives "ab". Null and empty are returned as they are.
        /// </summary>
        private string StringDuzine(string vrednost, int dug)
        {
            if (!string.IsNullOrEmpty(vrednost) && vrednost.Length > dug)
                return vrednost.Substring(0, dug).Trim();
            else if (!string.IsNullOrEmpty(vrednost))
                return vrednost.Trim();
            else
                return vrednost;
        }

        /// <summary>
        /// For each system company that has no entry for the year, adds a FirmaPlate row and
        /// creates the year and payroll .mdb files from templates. It stores the new paths back in
        /// FIRMA and shows a message box when done.
        /// </summary>
        public List<SqlOdgovor> KreirajBazeIzTabeleFirma(string putanja, string godina, string artSoftBaza)
        {
            if (!Directory.Exists(putanja))
            {
                return new List<SqlOdgovor>();
            }
            var lista = new List<SqlOdgovor>();
            DirectoryInfo d = new DirectoryInfo(putanja);
            var firme = NorvovikSys.GetFirmaDtoLista();
            var e = new PrenosProgressCancelEventArgs(ProgresAkcija.Pocetak);
            e.Max = firme.Count;
            e.Value = 0;
            OnProgress(e);
            if (firme.Count > 0)
            {
                using (var dc = NorvovikKonekcija.GetOpenConnection(NorvovikSys.GetconStringSys()))
                {
                    // The FirmaPlate table in the system database is created only when it does not
                    // exist yet.
                    if (!NorvovikKonekcija.TabelaPostoji("FirmaPlate", dc, NorvovikSys.conTip))
                    {
                        SqlMapper.Execute(dc, "create table FirmaPlate (Id int identity(1, 1), Sifra nvarchar(6), Naziv nvarchar(250), Ime nvarchar(250),  Mesto nvarchar(100), Adresa nvarchar(100), Pib nvarchar(14), RegBroj nvarchar(15), Pdv nvarchar(13), MaticniBroj nvarchar(13), Direktor nvarchar(100), PibRadnika nvarchar(13), ZiroRacun nvarchar(25), ZiroRacun1 nvarchar(25), ZiroRacun2 nvarchar(25), Banka nvarchar(50), Banka1 nvarchar(50), Banka2 nvarchar(50), Telefon nvarchar(50), Fax nvarchar(30), SifraDelatnosti nvarchar(6), SifraPoslovnice nvarchar(3), Opstina nvarchar(50), Baza nvarchar(250), BazaPlate nvarchar(250), Slika nvarchar(250), Pecat nvarchar(250), Email nvarchar(150), Konfiguracija nvarchar(100))");
                    }

                    foreach (var firma in firme)
                    {
                        e.Id = firma.NorvovikId;
                        e.Poruka = firma.Naziv;
                        e.Value++;
                        OnProgress(e);
                        // A company still named "NAZIV FIRME", in any letter case, is skipped,
                        // though it is counted in progress.
                        if (firma.Naziv.ToUpper().Equals("NAZIV FIRME"))
                            continue;
                        var god = short.Parse(godina);
                        // The try block below is the single statement under this if, so a company
                        // that already has the year is skipped completely.
                        if (!firma.Godine.Any(x => x.Godina == god))

                            try
                            {
                                // The file-safe name loses its dots, so a name like "Alfa d.o.o."
                                // cannot add extra dots to the file name.
                                var dL = NorvovikStr.FileNameClear(firma.Naziv);
                                dL = dL.Replace(".", "");
                                var basePath = d.Parent.FullName;
                                var basePathPlate = basePath + "\\Plate\\";
                                // The year database goes in
                                // <parent>\<godina>\<Sifra><godina>-<name>.mdb, and the payroll
                                // database in <parent>\Plate\<Sifra>_<name>.mdb. Both are placed
                                // under the parent of the folder given.
                                firma.Baza = basePath + "\\" + godina + "\\" + firma.Sifra + godina + "-" + dL + ".mdb";
                                firma.Baza = firma.Baza.Replace("..", ".");
                                firma.BazaPlate = basePathPlate + firma.Sifra + "_" + dL + ".mdb";

                                // Each value goes through SqlLiteral, which turns apostrophes into
                                // spaces, cuts to the given length and writes the bare word null
                                // for an empty value.
                                var q = "insert into FirmaPlate ([Sifra], [Naziv], [Ime], [Mesto], [Adresa], [Telefon], [Fax], [Pib], [RegBroj], [ZiroRacun], [Banka], [SifraDelatnosti], [Direktor], [PibRadnika], [Email], [Baza], [BazaPlate], [Konfiguracija]) values (" + SqlLiteral(firma.Sifra) + ", " + SqlLiteral(firma.Naziv, 100) + ", " + SqlLiteral(firma.Ime) + ", " + SqlLiteral(firma.Mesto, 20) + ", " + SqlLiteral(firma.Adresa, 50) + ", " + SqlLiteral(firma.Telefon, 50) + ", " + SqlLiteral(firma.Fax, 20) + ", " + SqlLiteral(firma.Pib, 13) + ", " + SqlLiteral(firma.Pdv, 13) + ", " + SqlLiteral(firma.ZiroRacun, 22) + ", " + SqlLiteral(firma.Banka, 30) + ", " + SqlLiteral(firma.SifraDelatnosti, 6) + ", " + SqlLiteral(firma.Direktor, 50) + ", " + SqlLiteral(firma.PibRadnika, 13) + ", " + SqlLiteral(firma.Email, 100) + ", " + SqlLiteral(firma.Baza, 250) + ", " + SqlLiteral(firma.BazaPlate, 250) + ", 'norvovik')";
                                SqlMapper.Execute(dc, q);

                                var putanjaSabloniFirma = Path.Combine(basePath, "BAZABLANKO.MDB");
                                var putanjaSabloniPlata = Path.Combine(basePathPlate, "PLATABLANKO.MDB");

                                // The template is copied only when it exists and the target file
                                // does not. An existing year database is left untouched and gets
                                // no GODINE row.
                                if (File.Exists(putanjaSabloniFirma) && !File.Exists(firma.Baza))
                                {
                                    // A path longer than 250 characters falls back to a name
                                    // without the company text, so the path fits the column size
                                    // used for Baza.
                                    if (firma.Baza.Length > 250)
                                    {
                                        firma.Baza = basePath + "\\" + godina + "\\" + firma.Sifra + godina + ".mdb";
                                        firma.Baza = firma.Baza.Replace("..", ".");
                                    }

                                    File.Copy(putanjaSabloniFirma, firma.Baza);
                                    q = "INSERT INTO GODINE (Sifra, Godina, Baza) values (@Sifra, @Godina, @Baza)";
                                    SqlMapper.Execute(dc, q, new { firma.Sifra, Godina = godina, firma.Baza });
                                    using (var c2 = NorvovikKonekcija.GetOpenConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + firma.Baza))
                                    {
                                        q = "insert into Firma ([Sifra], [Firma], [Ime], [Mesto], [Adresa], [Telefon], [Fax], [Pib], [RegBroj], [ZiroRacun], [Banka], [ZiroRacun1], [Banka1], [ZiroRacun2], [Banka2], [SifraDelatnosti], [Direktor]) values (" + SqlLiteral(firma.Sifra) + ", " + SqlLiteral(firma.Naziv.Trim(), 50) + ", " + SqlLiteral(firma.Ime) + ", " + SqlLiteral(firma.Mesto, 20) + ", " + SqlLiteral(firma.Adresa, 50) + ", " + SqlLiteral(firma.Telefon, 30) + ", " + SqlLiteral(firma.Fax, 20) + ", " + SqlLiteral(firma.Pib, 13) + ", " + SqlLiteral(firma.Pdv, 13) + ", " + SqlLiteral(firma.ZiroRacun, 22) + ", " + SqlLiteral(firma.Banka, 30) + ", " + SqlLiteral(firma.ZiroRacun1, 22) + ", " + SqlLiteral(firma.Banka1, 30) + ", " + SqlLiteral(firma.ZiroRacun2, 22) + ", " + SqlLiteral(firma.Banka2, 30) + ", " + SqlLiteral(firma.SifraDelatnosti, 6) + ", " + SqlLiteral(firma.Direktor, 50) + ")";
                                        // Any rows the template's Firma table already holds are
                                        // deleted first, so the file ends up with exactly this one
                                        // company row.
                                        SqlMapper.Execute(c2, "delete from firma");
                                        SqlMapper.Execute(c2, q);
                                    }
                                }

                                // The payroll database is handled like the year database above:
                                // copied only if missing, then its Firma table is cleared and gets
                                // one row.
                                if (File.Exists(putanjaSabloniPlata) && !File.Exists(firma.BazaPlate))
                                {
                                    File.Copy(putanjaSabloniPlata, firma.BazaPlate);
                                    using (var c3 = NorvovikKonekcija.GetOpenConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + firma.BazaPlate))
                                    {
                                        q = "insert into Firma ([Sifra], [Firma], [Ime], [Mesto], [Adresa], [Telefon], [Fax], [Pib], [RegBroj], [ZiroRacun], [Banka], [SifraDelatnosti], [Direktor], [PibRadnika], [Email], [Baza]) values (" + SqlLiteral(firma.Sifra) + ", " + SqlLiteral(firma.Naziv, 50) + ", " + SqlLiteral(firma.Ime) + ", " + SqlLiteral(firma.Mesto, 20) + ", " + SqlLiteral(firma.Adresa, 50) + ", " + SqlLiteral(firma.Telefon, 30) + ", " + SqlLiteral(firma.Fax, 20) + ", " + SqlLiteral(firma.Pib, 13) + ", " + SqlLiteral(firma.Pdv, 13) + ", " + SqlLiteral(firma.ZiroRacun, 22) + ", " + SqlLiteral(firma.Banka, 30) + ", " + SqlLiteral(firma.SifraDelatnosti, 6) + ", " + SqlLiteral(firma.Direktor, 50) + ", " + SqlLiteral(firma.PibRadnika, 13) + ", " + SqlLiteral(firma.Email, 50) + ", " + SqlLiteral(firma.Baza, 250) + ")";
                                        SqlMapper.Execute(c3, "delete from firma");
                                        SqlMapper.Execute(c3, q);
                                    }
                                }
                                // Baza and BazaPlate are written to FIRMA even when no file was
                                // copied, so the stored paths always follow the naming above.
                                q = "UPDATE FIRMA SET Baza = @Baza, BazaPlate = @BazaPlate where ID = @FirmaId";
                                SqlMapper.Execute(dc, q, new { firma.Baza, firma.BazaPlate, FirmaId = firma.NorvovikId });
                            }
                            catch (Exception ee)
                            {
                                // The error is stored on the args, but no progress event is raised
                                // for it. The rethrow ends the whole run, and the message box is
                                // not shown.
                                e.Greska = ee;
                                e.Poruka = ee.Message;
                                throw;
                            }
                    }
                }
            }
            e.Akcija = ProgresAkcija.Zavrseno;
            OnProgress(e);

            System.Windows.Forms.MessageBox.Show("Završeno kreiranje baza", "Norvovik Baza podataka");

            return lista;
        }

        /// <summary>
        /// Inserts accounts missing from KontniPlan, and for existing accounts replaces only the
        /// descriptions of codes starting with "52".
        /// </summary>
        public void ImportKonta(IList<KontaZaImport> kontaZaImports, string konekcija = null)
        {
            try
            {
                using (var d = NorvovikKonekcija.GetOpenConnection(konekcija))
                {
                    var opisKonta = SqlMapper.Query<KontaZaImport>(d, "select konto, opis from KontniPlan order by Konto").ToList();

                    foreach (var konto in kontaZaImports)
                    {
                        var aktivan = true;
                        var kontoPostoji = opisKonta.FirstOrDefault(k => k.Konto == konto.Konto);
                        if (kontoPostoji == null)
                        {
                            // New accounts with fewer than four characters are stored inactive:
                            // "520" is inactive, while "5200" is active.
                            if (konto.Konto.Length < 4)
                                aktivan = false;
                            string q = "INSERT INTO KontniPlan (Konto, Opis, Aktivan) values (@Konto, @Opis, @aktivan)";
                            SqlMapper.Execute(d, q, new
                            {
                                konto.Konto,
                                konto.Opis,
                                aktivan
                            });
                        }
                        else
                        {
                            if (konto.Konto.StartsWith("52"))
                            {
                                // uvek uzmi tekst za plate jer je nov
                                SqlMapper.Execute(d, "update KontniPlan set Opis = @opis where Konto = @konto", new
                                {
                                    opis = konto.Opis,
                                    konto = konto.Konto
                                });
                            }
                        }
                    }
                }
            }
            catch (Exception x)
            {
                // Errors are shown and not rethrown. Accounts handled before the failure stay
                // written, and the ones after it are not processed.
                MessageBox.Show("Greška kod importa konta " + x.Message, "Import konta", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Updates only existing Doprinosi rows, matched on Opstina and Doprinos. Input rows with
        /// no match are ignored, not inserted.
        /// </summary>
        public void ImportDoprinosa(IList<DoprinosiKontaZaImport> kontaZaImports, string konekcija = null)
        {
            try
            {
                using (var c = NorvovikKonekcija.GetOpenConnection(konekcija))
                {
                    var opisKonta = SqlMapper.Query<DoprinosiKontaZaImport>(c, "select Opstina, Doprinos, k2 as Konto4, k4 as Konto5, Stopa from Doprinosi order by Opstina, Doprinos").ToList();

                    foreach (var konto in kontaZaImports)
                    {
                        var dp = opisKonta.FirstOrDefault(k => k.Opstina == konto.Opstina && k.Doprinos == konto.Doprinos);

                        if (dp != null)
                        {
                            // Accounts are rewritten only when Konto4 is longer than three
                            // characters and either account differs. A null Konto4 throws, and the
                            // catch below ends the remaining rows.
                            if (konto.Konto4.Length > 3)
                            {
                                if (dp.Konto4 != konto.Konto4 || dp.Konto5 != konto.Konto5)
                                {
                                    SqlMapper.Execute(c, "update Doprinosi set k2 = @k2, k4 = @k4 where Doprinos = @doprinos and Opstina = @opstina", new
                                    {
                                        k2 = konto.Konto4,
                                        k4 = konto.Konto5,
                                        doprinos = konto.Doprinos,
                                        opstina = konto.Opstina
                                    });
                                }
                            }
                            // A zero or negative Stopa leaves the stored rate alone. Otherwise it
                            // is written with two decimals and a point separator, so 18.5 becomes
                            // 18.50.
                            if (konto.Stopa > 0m)
                            {
                                if (dp.Stopa != konto.Stopa)
                                {
                                    var stopa = konto.Stopa.ToString("0.00").Replace(",", ".");
                                    SqlMapper.Execute(c, "update Doprinosi set Stopa = " + stopa + " where Doprinos = @doprinos and Opstina = @opstina", new
                                    {
                                        doprinos = konto.Doprinos,
                                        opstina = konto.Opstina
                                    });
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception x)
            {
                // Errors end the loop and are shown in a message box, with the same title and text
                // prefix as ImportKonta.
                MessageBox.Show("Greška kod importa konta " + x.Message, "Import konta", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
    }
}
