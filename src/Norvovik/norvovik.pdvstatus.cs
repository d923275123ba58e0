/*
 * Reads and changes the VAT-payer flag on every fiscal register that shares a tax ID, and keeps
 * two records of status reviews. Registers come from the fiscal settings repository. PostaviAsync
 * copies the settings file once, then saves each register in turn. ZapisiPotvrduAsync reads the
 * current status back from the registers and stores it in a JSON file that holds at most one entry
 * per tax ID. DatumPdv and UpisiDatumPdv read and write the review date in the Firma table, and
 * the write adds that column first if it is missing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using Norvovik.Util;
using Norvovik.Util.Forme;
using Fiskalizacija.Data;
using Fiskalizacija.Models;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace Norvovik
{
    /// <summary>
    /// Logika oko PDV statusa firme (obveznik / nije PDV obveznik).
    ///
    /// PDV status firme se zakonom određuje za firmu, ali u programu živi kod KASA
    /// (FiscalSettings): svaka kasa ima IsNotVatPayer. Servis se brine da potvrda
    /// (ili promjena) uvijek važi za sve kase na TOM PIB-u.
    /// </summary>
    public class PdvStatusServis
    {
        private readonly ILogger _logger = ApplicationLogging.CreateLogger<PdvStatusServis>();

        /// <summary>
        /// Resolved from the global service provider on every access, so each call uses the current
        /// registration; GetRequiredService throws if none is registered.
        /// </summary>
        private static IFiscalSettingsRepository Repozitorijum =>
            Servisi.ServiceProvider.GetRequiredService<IFiscalSettingsRepository>();

        /// <summary>
        /// Relative path, so it is resolved against the process's current directory, as is
        /// PotvrdaFajl.
        /// </summary>
        private static readonly string PodesavanjaFajl = Path.Combine("data", "fiskalSetting.json");

        /// <summary>Sve kase na PIB-u, bazirano na FiscalSettings-u.</summary>
        public async Task<List<FiscalSettings>> KaseAsync(string pib)
        {
            // A null or blank PIB gives an empty list without touching the repository, so callers
            // can always use Count.
            if (string.IsNullOrWhiteSpace(pib))
                return new List<FiscalSettings>();

            // The PIB is trimmed before lookup, and a null repository result is turned into an
            // empty list.
            return await Repozitorijum.GetByPib(pib.Trim()) ?? new List<FiscalSettings>();
        }

        /// <summary>
        /// Šta program smatra da važi za firmu, iz IsNotVatPayer SVIH kasa na PIB-u.
        /// </summary>
        public async Task<PdvUProgramu> UProgramuAsync(string pib) =>
            PdvStatus.UProgramu((await KaseAsync(pib)).Select(k => k.IsNotVatPayer));

        /// <summary>Opis kasa (Description + kasa + TCR + PDV status) za poruke.</summary>
        public static List<string> OpisKasa(IEnumerable<FiscalSettings> kase) =>
            (kase ?? Enumerable.Empty<FiscalSettings>())
                .Select(k => $"{(string.IsNullOrWhiteSpace(k.Description) ? "Kasa " + k.Kasa : k.Description.Trim())} "
                           + $"({k.TcrCode}): {PdvStatus.Naziv(!(k.IsNotVatPayer ?? false))}")
                .ToList();

        /// <summary>
        /// Postavlja PDV status na sve kase na PIB-u (FiscalSettings).
        /// Vraća koliko je kasa ažurirano. Svaka kasa se snima posebno.
        /// </summary>
        public async Task<int> PostaviAsync(string pib, bool obveznik, string razlog)
        {
            List<FiscalSettings> kase = await KaseAsync(pib);
            // With no registers the method returns 0 before making a backup or logging anything.
            if (kase.Count == 0)
                return 0;

            // The backup is taken once, before any register changes; it is null when the settings
            // file does not exist, and the change still goes ahead.
            string kopija = NapraviKopiju();

            foreach (FiscalSettings e in kase)
            {
                // The stored flag is the inverse of the argument: obveznik true stores
                // IsNotVatPayer false.
                e.IsNotVatPayer = !obveznik;
                // Registers are saved one by one; if Add throws, the loop stops and the exception
                // propagates, leaving later registers untouched.
                await Repozitorijum.Add(e);
            }

            _logger.LogInformation(
                "PDV status promijenjen: PIB {Pib}, sada {Status}, kasa {Broj}, razlog: {Razlog}, kopija: {Kopija}",
                pib, PdvStatus.Naziv(obveznik), kase.Count, razlog, kopija ?? "(nije bilo fajla)");

            return kase.Count;
        }

        /// <summary>Kopija fiskalSetting.json prije promjene — da se uvijek može vratiti nazad.</summary>
        private string NapraviKopiju()
        {
            if (!File.Exists(PodesavanjaFajl))
                return null;

            // The timestamp has one-second resolution, so two backups in the same second share a
            // name and the second copy overwrites the first.
            string kopija = Path.Combine("data", $"fiskalSetting_{DateTime.Now:yyyyMMdd_HHmmss}.bak");
            File.Copy(PodesavanjaFajl, kopija, true);
            return kopija;
        }

        /// <summary>
        /// Datum upisa pregleda PDV statusa na podacima firme (Firma.DatumPdv).
        /// </summary>
        public DateTime? DatumPdv(string sifraFirme)
        {
            if (string.IsNullOrWhiteSpace(sifraFirme))
                return null;

            // Any failure, including a missing DatumPdv column, is logged at debug level and
            // returns null, so callers cannot tell "no date" from "read failed".
            try
            {
                using (IDbConnection Conn = NorvovikKonekcija.GetOpenConnection(NorvovikSys.GetconStringSys()))
                {
                    return Conn.ExecuteScalar<DateTime?>(
                        "SELECT DatumPdv FROM Firma WHERE Sifra = @sifra",
                        new { sifra = sifraFirme.Trim() });
                }
            }
            catch (Exception ex)
            {
                _logger.LogDebug(ex, "Datum PDV firme nije pročitan (kolona možda još ne postoji)");
                return null;
            }
        }

        /// <summary>
        /// Upisuje datum PDV pregleda na podatke firme, automatski dodajući kolonu
        /// Firma.DatumPdv ako ne postoji.
        /// </summary>
        public void UpisiDatumPdv(string sifraFirme, DateTime datum)
        {
            using (IDbConnection Conn = NorvovikKonekcija.GetOpenConnection(NorvovikSys.GetconStringSys()))
            {
                // The column is added only when it is missing, and the SQL dialect is chosen from
                // the connection type.
                if (!NorvovikKonekcija.PoljePostoji("DatumPdv", "Firma", Conn))
                {
                    // Access (OLE DB) ne prihvata "ADD COLUMN ... NULL"
                    string dodajKolonu = Conn is System.Data.OleDb.OleDbConnection
                        ? "ALTER TABLE Firma ADD COLUMN DatumPdv DATETIME"
                        : "ALTER TABLE Firma ADD DatumPdv DATETIME NULL";

                    Conn.Execute(dodajKolonu);
                }

                // Only the date part is stored. If no company has that code, zero rows are updated
                // and this is only logged, not treated as an error.
                int redova = Conn.Execute(
                    "UPDATE Firma SET DatumPdv = @datum WHERE Sifra = @sifra",
                    new { datum = datum.Date, sifra = sifraFirme.Trim() });

                _logger.LogInformation(
                    "Datum PDV upisan u podatke firme {Sifra}: {Datum:dd.MM.yyyy} (redova: {Broj})",
                    sifraFirme, datum, redova);
            }
        }

        /// <summary>Zapis zadnje potvrde PDV statusa za PIB.</summary>
        public class PotvrdaPdv
        {
            public string Pib { get; set; }
            public bool Obveznik { get; set; }
            public string Racun { get; set; }
            /// <summary>
            /// Local time at the moment the confirmation was written.
            /// </summary>
            public DateTime Datum { get; set; }
        }

        /// <summary>
        /// Holds a JSON array of PotvrdaPdv, kept to one entry per PIB by ZapisiPotvrduAsync.
        /// </summary>
        private static readonly string PotvrdaFajl = Path.Combine("data", "pdvStatusPotvrda.json");

        private List<PotvrdaPdv> UcitajPotvrde()
        {
            try
            {
                if (!File.Exists(PotvrdaFajl))
                    return new List<PotvrdaPdv>();

                // A file containing "null" deserializes to null and becomes an empty list.
                return JsonConvert.DeserializeObject<List<PotvrdaPdv>>(File.ReadAllText(PotvrdaFajl))
                       ?? new List<PotvrdaPdv>();
            }
            catch (Exception ex)
            {
                // A malformed file is treated as empty, so the next ZapisiPotvrduAsync overwrites
                // it with only the new entry and the older entries are lost.
                _logger.LogWarning(ex, "Zapis zadnje potvrde PDV statusa nije pročitan ({Fajl})", PotvrdaFajl);
                return new List<PotvrdaPdv>();
            }
        }

        /// <summary>Zadnja upisana potvrda statusa za PIB (ako je ikad bila upisana).</summary>
        public PotvrdaPdv ZadnjaPotvrda(string pib)
        {
            if (string.IsNullOrWhiteSpace(pib))
                return null;

            // The trimmed input is compared case-insensitively with the stored Pib, and the first
            // match wins.
            return UcitajPotvrde().FirstOrDefault(x =>
                string.Equals(x.Pib, pib.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Opis zadnje potvrde za PIB ili null.</summary>
        public string OpisZadnjePotvrde(string pib)
        {
            // Null when the PIB is blank or has no record.
            PotvrdaPdv x = ZadnjaPotvrda(pib);
            return x == null
                ? null
                : PdvStatus.OpisPotvrde(x.Obveznik, x.Racun, x.Datum);
        }

        /// <summary>
        /// Bilježi trenutni status kao zadnju potvrdu. Samo kad je status jasno poznat
        /// (Obveznik ili NijeObveznik) — sa Nepoznato nema šta potvrditi.
        /// </summary>
        public async Task ZapisiPotvrduAsync(string pib, string racun)
        {
            try
            {
                // The status is read back from the registers as they are now, not from a caller's
                // argument, so the record matches what is actually stored.
                PdvUProgramu status = await UProgramuAsync(pib);
                // Any other value, such as mixed flags across registers, writes nothing.
                if (status != PdvUProgramu.Obveznik && status != PdvUProgramu.NijeObveznik)
                    return; // Nepoznato — nema šta potvrditi

                List<PotvrdaPdv> potvrde = UcitajPotvrde();
                // Any earlier entry for this PIB is dropped before adding the new one, which keeps
                // one entry per PIB.
                potvrde.RemoveAll(x =>
                    string.Equals(x.Pib, pib.Trim(), StringComparison.OrdinalIgnoreCase));

                potvrde.Add(new PotvrdaPdv
                {
                    Pib = pib.Trim(),
                    Obveznik = status == PdvUProgramu.Obveznik,
                    Racun = racun?.Trim(),
                    Datum = DateTime.Now
                });

                // Creates the data folder if it is missing, so the first write does not fail.
                Directory.CreateDirectory("data");
                // The whole list is rewritten each time.
                File.WriteAllText(PotvrdaFajl, JsonConvert.SerializeObject(potvrde, Formatting.Indented));
            }
            catch (Exception ex)
            {
                // Nije presudno
                _logger.LogDebug(ex, "Zapis potvrde PDV statusa nije uspio");
            }
        }
    }
}
