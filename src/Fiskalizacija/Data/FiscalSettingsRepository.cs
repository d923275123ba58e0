/*
 * Keeps fiscal settings as a JSON array in data/fiskalSetting.json and reads or rewrites the whole
 * file on every call. GetSettings, and its synchronous counterpart LoadSettings, create the data
 * folder, deserialize the array and can filter it by PIB; every lookup, Add and RemoveTcr read
 * through them. Add and RemoveTcr change the unfiltered list and pass all of it to SaveSetting,
 * which overwrites the file. Entries are keyed by PIB, business unit code and TCR code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Fiskalizacija.Models;

namespace Fiskalizacija.Data
{
    public class FiscalSettingsRepository : IFiscalSettingsRepository
    {
        /// <summary>
        /// The constructor replaces this value, and the path is relative, so it resolves against
        /// the process working directory.
        /// </summary>
        private String _fileName = "fiskalSetting.json";

        /// <summary>
        /// Reads and writes share these options, so the camelCase names that SaveSetting writes
        /// deserialize back into the same properties.
        /// </summary>
        JsonSerializerOptions options = new JsonSerializerOptions
        {
            WriteIndented = true,
            PropertyNamingPolicy = JsonNamingPolicy.CamelCase
        };

        public FiscalSettingsRepository()
        {
            _fileName = Path.Combine("data", "fiskalSetting.json");
        }

        /// <summary>
        /// Upserts by the PIB, business unit code and TCR code triple. If that triple already
        /// exists, its other fields are overwritten and that entry is returned. If not, the setting
        /// is appended and the result is null. Example: the same three codes with a new Description
        /// update one entry in place, while a different TCR code adds a second entry.
        /// </summary>
        public async Task<FiscalSettings> Add(FiscalSettings setting)
        {
            // The read is unfiltered so that the save writes back every PIB's entries, and it also
            // creates the data folder that SaveSetting writes into.
            var settings = await GetSettings();

            var exist = settings.FirstOrDefault(x => x.Pib == setting.Pib && x.BusinessUnitCode == setting.BusinessUnitCode && x.TcrCode == setting.TcrCode);
            if (exist != null)
            {
                exist.SoftwareCode = setting.SoftwareCode;
                exist.OperaterCode = setting.OperaterCode;
                exist.SoftwareMaintCode = setting.SoftwareMaintCode;
                exist.SoftwarePrCode = setting.SoftwarePrCode;
                exist.Description = setting.Description;
                exist.Kasa = setting.Kasa;
                exist.Objekat = setting.Objekat;
                exist.Demo = setting.Demo;
                exist.IsNotVatPayer = setting.IsNotVatPayer;
            }
            else
            {
                settings.Add(setting);
            }

            SaveSetting(settings);
            return exist;
        }

        /// <summary>
        /// Synchronous version of GetSettings with the same folder creation and the same rule that
        /// a blank or whitespace PIB means no filter.
        /// </summary>
        private List<FiscalSettings> LoadSettings(string pib = null)
        {
            if (!Directory.Exists("data"))
            {
                Directory.CreateDirectory("data");
            }
            if (File.Exists(_fileName))
            {
                string body = File.ReadAllText(_fileName);
                var setting = JsonSerializer.Deserialize<List<FiscalSettings>>(body, options);
                if (!string.IsNullOrWhiteSpace(pib))
                {
                    return setting.Where(x => x.Pib == pib).ToList();
                }

                return setting;
            }
            return new List<FiscalSettings>();
        }

        public async Task<List<FiscalSettings>> GetSettings(string pib = null)
        {
            if (!Directory.Exists("data"))
            {
                Directory.CreateDirectory("data");
            }
            if (File.Exists(_fileName))
            {
                string body = File.ReadAllText(_fileName);
                var setting = JsonSerializer.Deserialize<List<FiscalSettings>>(body, options);
                if (!string.IsNullOrWhiteSpace(pib))
                {
                    return setting.Where(x => x.Pib == pib).ToList();
                }

                return setting;
            }
            return await Task.FromResult(new List<FiscalSettings>());
        }
        /// <summary>
        /// Overwrites the file with the list given, so callers must pass the full unfiltered list
        /// or entries left out of it disappear.
        /// </summary>
        private void SaveSetting(List<FiscalSettings> settings)
        {
            var json = JsonSerializer.Serialize(settings, options);
            File.WriteAllText(_fileName, json);
        }

        public async Task<List<FiscalSettings>> GetByPib(string pib)
        {
            return await GetSettings(pib);
        }

        /// <summary>
        /// Filters by PIB while reading, then takes the first entry with the TCR code, or null.
        /// </summary>
        public async Task<FiscalSettings> GetByTcr(string pib, string tcr)
        {
            var seetings = await GetSettings(pib);
            return seetings.FirstOrDefault(x => x.Pib == pib && x.TcrCode == tcr);
        }

        public FiscalSettings GetByKasa(string kasa, string pib)
        {
            var seetings = LoadSettings(pib);
            return seetings.FirstOrDefault(x => x.Kasa == kasa && x.Pib == pib);
        }

        /// <summary>
        /// When the TCR code matches, the entry is removed and the whole list is saved, so settings
        /// belonging to other PIBs are kept. A blank PIB matches any PIB.
        /// </summary>
        public async Task RemoveTcr(string pib, string tcr)
        {
            var settings = await GetSettings();
            // Only the first match in file order is removed.
            var exist = settings.FirstOrDefault(x => (string.IsNullOrWhiteSpace(pib) || x.Pib == pib) && x.TcrCode == tcr);
            if (exist != null)
            {
                settings.Remove(exist);
                SaveSetting(settings);
            }

        }
    }
}
