/*
 * Builds the list of programs the updater manages. The constructor starts from four hardcoded
 * entries and merges in what the JSON file under data supplies, matching entries by name without
 * regard to case. Every new instance reads the file again, so the list reflects the file as it was
 * at construction time. A read or parse failure is swallowed, and the hardcoded list is used
 * instead.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CaldaRel.Models
{
    /// <summary>
    /// Konfiguracija ažuriranja aplikacija. Lista se čita iz
    /// <c>data\AplikacijeKonfiguracija.json</c>; ako fajl ne postoji ili ne može
    /// da se pročita, ostaju hardkodovane početne vrijednosti ispod.
    /// </summary>
    public class AplikacijeKonfiguracija
    {
        /// <summary>
        /// Every default entry uses this address as its DownloadUrl.
        /// </summary>
        public const string ServerAzuriranja = "https://updater.example/api/update/";

        public AplikacijeKonfiguracija()
        {
            UcitajListuIzJsonFajla();
        }
        /// <summary>
        /// The constructor always replaces this list, so the empty initializer never outlives
        /// construction.
        /// </summary>
        public List<AplikacijaKonfiguracija> ListaPrograma { get; set; } = new List<AplikacijaKonfiguracija>();

        /// <summary>
        /// Početne vrijednosti za prvo pokretanje (ili kad fajl ne postoji
        /// / ne može da se pročita). Konverter je jedina aplikacija sa
        /// <see cref="AplikacijaKonfiguracija.InstalirajAkoNema"/>=true.
        /// </summary>
        public static List<AplikacijaKonfiguracija> PodrazumijevaniProgrami()
        {
            // Builds fresh objects on each call, so the merge can replace or change entries
            // without affecting later calls.
            return new List<AplikacijaKonfiguracija>
            {
                new AplikacijaKonfiguracija
                {
                    Naziv = "Norvovik",
                    UkljuciUpdate = true,
                    BackupSamoPreuzeteDatoteke = false,
                    PutanjaLokal = @"k:\VelriTec\Reports\Norvovik.exe",
                    PutanjaServer = @"k:\VelriTec\Reports\Norvovik.exe",
                    DownloadUrl = ServerAzuriranja,
                    KonfiguracijaEndpoint = "norvovik"
                },
                new AplikacijaKonfiguracija
                {
                    Naziv = "BrideNo",
                    UkljuciUpdate = true,
                    BackupSamoPreuzeteDatoteke = true,
                    PutanjaLokal = @"c:\VelriTec\BrideNo.exe",
                    PutanjaServer = @"k:\VelriTec\BrideNo.exe",
                    DownloadUrl = ServerAzuriranja,
                    KonfiguracijaEndpoint = "brideno",
                },
                new AplikacijaKonfiguracija
                {
                    Naziv = "Konverter",
                    UkljuciUpdate = true,
                    BackupSamoPreuzeteDatoteke = false,
                    InstalirajAkoNema = true,
                    PutanjaLokal = @"k:\VelriTec\Konverter\pdf2dld.exe",
                    PutanjaServer = @"k:\VelriTec\Konverter\pdf2dld.exe",
                    DownloadUrl = ServerAzuriranja,
                    KonfiguracijaEndpoint = "konverter",
                },
                new AplikacijaKonfiguracija
                {
                    Naziv = "CaldaRel",
                    UkljuciUpdate = true,
                    BackupSamoPreuzeteDatoteke = false,
                    PutanjaLokal = @"c:\VelriTec\CaldaRel\CaldaRel.exe",
                    PutanjaServer = @"k:\VelriTec\CaldaRel\CaldaRel.exe",
                    DownloadUrl = ServerAzuriranja,
                    KonfiguracijaEndpoint = "updater",
                }
            };
        }

        /// <summary>
        /// Putanja JSON fajla koji se čita na startu. Prvo traži u <c>data\</c> pored exe-a,
        /// pa pada nazad na relativnu putanju.
        /// </summary>
        private static string PutanjaJsona()
        {
            try
            {
                // BaseDirectory is the executable's folder, so this path does not depend on the
                // current working directory.
                var dataPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "AplikacijeKonfiguracija.json");
                if (File.Exists(dataPath))
                    return dataPath;
            }
            catch (Exception)
            {
                // Fallback na relativnu putanju ispod.
            }
            // Also returned when the file is absent next to the executable. This path resolves
            // against the current working directory, and the caller checks again that it exists.
            return ".\\data\\AplikacijeKonfiguracija.json";
        }

        /// <summary>
        /// Učitava listu programa iz <c>data\AplikacijeKonfiguracija.json</c> i njome
        /// zamjenjuje ili dopunjuje početne vrijednosti. <c>InstalirajAkoNema</c> iz
        /// početnih vrijednosti se zadržava ako je tamo uključen.
        /// </summary>
        private void UcitajListuIzJsonFajla()
        {
            var pocetno = PodrazumijevaniProgrami();
            try
            {
                var path = PutanjaJsona();
                if (File.Exists(path))
                {
                    var fileData = File.ReadAllText(path);
                    // Each file entry is a whole new object. Properties missing from the JSON keep
                    // the class initializers, not the hardcoded entry's values. An entry with only
                    // Naziv "BrideNo" therefore ends with PutanjaLokal
                    // c:\VelriTec\Reports\Norvovik.exe and BackupSamoPreuzeteDatoteke false.
                    var lista = JsonConvert.DeserializeObject<List<AplikacijaKonfiguracija>>(fileData);
                    // A JSON null body deserializes to null and leaves the defaults untouched.
                    if (lista != null)
                    {
                        // Null entries and entries without a name are skipped, since they cannot
                        // be matched.
                        foreach (var app in lista.Where(x => x != null && !string.IsNullOrWhiteSpace(x.Naziv)))
                        {
                            // Earlier file entries are already in pocetno, so a duplicate name in
                            // the file replaces its predecessor and the last one wins.
                            var indeks = pocetno.FindIndex(x => string.Equals(x.Naziv, app.Naziv, StringComparison.OrdinalIgnoreCase));
                            if (indeks >= 0)
                            {
                                // InstalirajAkoNema ostaje uključen ako je uključen
                                // u fajlu ili u početnim vrijednostima.
                                app.InstalirajAkoNema = app.InstalirajAkoNema || pocetno[indeks].InstalirajAkoNema;
                                // Replacement keeps the default's position, so hardcoded programs
                                // stay first in their original order and new ones follow in file
                                // order.
                                pocetno[indeks] = app;
                            }
                            else
                            {
                                // Nova aplikacija u fajlu koja nema hardkodovan par —
                                // ostavi onako kako je došla.
                                pocetno.Add(app);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Fajl nedostaje ili ga nije moguće pročitati —
                // ostaju početne vrijednosti.
            }
            // Also assigned after an exception, so ListaPrograma always holds at least the four
            // default programs.
            ListaPrograma = pocetno;
        }
    }
}
