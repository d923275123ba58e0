/*
 * Keeps fiscal register settings as a JSON list per tax ID in the Setting table, under the setting
 * type in _tip, with one list entry per register code (TcrCode). Add merges a setting into that
 * list by TcrCode or creates the row, and RemoveTcr deletes an entry. The readers load each
 * matching row, flatten their lists and then filter in memory by Pib, TcrCode or Kasa.
 * LoadSettings is a synchronous copy of GetSettings used by GetByKasa. Add and RemoveTcr replace
 * the whole Data column with the re-serialized list.
 */
using Dapper;
using VelriTec.Data;
using Fiskalizacija.Models;
using Fiskalizacija.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;

namespace Fiskalizacija.Data.Sql
{
    public class FiscalSettingsSqlRepository : IFiscalSettingsRepository
    {
        private readonly VelriTec.Data.IConnectionFactory _connectionFactory;
        /// <summary>
        /// Setting type that separates these rows from other payloads in the same Setting table;
        /// every read and write here filters or inserts with it.
        /// </summary>
        private int _tip = 4;
        public FiscalSettingsSqlRepository(VelriTec.Data.IConnectionFactory connectionFactory)
        {
            _connectionFactory = connectionFactory;
        }

        /// <summary>
        /// Matches on TcrCode only within the row for setting.Pib. A matching entry keeps its own
        /// TcrCode and Pib, the fields listed below are copied over it, and any field not assigned
        /// keeps its stored value. Returns the argument, not the stored entry.
        /// </summary>
        public async Task<FiscalSettings> Add(FiscalSettings setting)
        {
            // Used only on the insert path, where the new row's Data becomes a one-element list.
            var lista = new List<FiscalSettings>();
            using (var con = _connectionFactory.GetOpenConnection())
            {
                var red = await con.QueryFirstOrDefaultAsync<Setting>
                    ($"select * from Setting where SettingType = @tip and Pib = @pib ;", 
                    new { tip = _tip, pib = setting.Pib });
                if (red != null)
                {
                    var llSetting = JsonSerializer.Deserialize<List<FiscalSettings>>(red.Data, Konstante.JsonOptions)
                        ?? new List<FiscalSettings>();
                    // When the stored list is empty or null, the new setting starts a fresh list.
                    if (llSetting != null)
                    {
                        // Only the first entry with this TcrCode is updated; if the list holds
                        // duplicates, the later ones stay unchanged.
                        var tcrzadovoljenUslov = llSetting.FirstOrDefault(x => x.TcrCode == setting.TcrCode);
                        if (tcrzadovoljenUslov != null)
                        {
                            tcrzadovoljenUslov.BusinessUnitCode = setting.BusinessUnitCode;
                            tcrzadovoljenUslov.Description = setting.Description;
                            tcrzadovoljenUslov.DepositDefault = setting.DepositDefault;
                            tcrzadovoljenUslov.Kasa = setting.Kasa;
                            tcrzadovoljenUslov.Objekat = setting.Objekat;
                            tcrzadovoljenUslov.OperaterCode = setting.OperaterCode;
                            tcrzadovoljenUslov.SoftwareCode = setting.SoftwareCode;
                            tcrzadovoljenUslov.SoftwareMaintCode = setting.SoftwareMaintCode;
                            tcrzadovoljenUslov.SoftwarePrCode = setting.SoftwarePrCode;
                            tcrzadovoljenUslov.Demo = setting.Demo;
                            tcrzadovoljenUslov.IsNotVatPayer = setting.IsNotVatPayer;
                        }
                        else
                        {
                            llSetting.Add(setting);
                        }

                        // The whole merged list, not just the changed entry, is written back to
                        // the row found above.
                        var ser = JsonSerializer.Serialize(llSetting, Konstante.JsonOptions);
                        {
                            con.Execute("UPDATE Setting set Data = @data, UpdatedDate = @danas, UpdatedBy = @korisnik Where Id = @id",
                                new
                                {
                                    data = ser,
                                    danas = DateTime.Now,
                                    korisnik = GlobalSettings.UserName,
                                    id = red.Id
                                });
                        }

                    }
                }
                else
                {
                    lista.Add(setting);
                    var ser = JsonSerializer.Serialize(lista, Konstante.JsonOptions);
                    await con.ExecuteAsync(
                            "INSERT INTO Setting (Id, SettingType, Pib, Data, CreatedDate, CreatedBy) values (@id, @SettingType, @Pib, @Data, @danas, @korisnik)"
                            ,
                            new
                            {
                                id = Guid.NewGuid().ToString(),
                                SettingType = _tip,
                                setting.Pib,
                                Data = ser,
                                danas = DateTime.Now,
                                korisnik = GlobalSettings.UserName
                            });
                }

                return setting;
            }
        }

        /// <summary>
        /// Synchronous counterpart of GetSettings; a blank pib loads the rows of every tax ID.
        /// buffered: true reads all rows before the connection is disposed.
        /// </summary>
        private List<FiscalSettings> LoadSettings(string pib = null)
        {
            var result = new List<FiscalSettings>();
            using (var con = _connectionFactory.GetOpenConnection())
            {
                var selectUpit = $"select * from Setting where SettingType = @tip;";
                if (!string.IsNullOrWhiteSpace(pib))
                {
                    selectUpit = $"select * from Setting where SettingType = @tip and Pib = @pib;";
                }
                var setting = con.Query<Setting>
                    (selectUpit, new { tip = _tip, pib }, buffered: true);
                if (setting != null && setting.Any())
                {
                    foreach (var item in setting)
                    {
                        // Each row holds a list, so entries from several rows are concatenated in
                        // row order; a row whose Data is the JSON literal null makes AddRange
                        // throw.
                        var llsetting = JsonSerializer.Deserialize<List<FiscalSettings>>(item.Data, Konstante.JsonOptions);
                        result.AddRange(llsetting);
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Returns the flattened entries of all matching rows. A null, empty or whitespace pib
        /// drops the Pib filter, and no matching rows gives an empty list.
        /// </summary>
        public async Task<List<FiscalSettings>> GetSettings(string pib = null)
        {
            var result = new List<FiscalSettings>();
            using (var con = _connectionFactory.GetOpenConnection())
            {
                var selectUpit = $"select * from Setting where SettingType = @tip;";
                if (!string.IsNullOrWhiteSpace(pib))
                {
                    selectUpit = $"select * from Setting where SettingType = @tip and Pib = @pib;";
                }
                var setting = await con.QueryAsync<Setting>
                    (selectUpit, new { tip = _tip, pib });
                if (setting != null && setting.Any())
                {
                    foreach (var item in setting)
                    {
                        var llsetting = JsonSerializer.Deserialize<List<FiscalSettings>>(item.Data, Konstante.JsonOptions);
                        result.AddRange(llsetting);
                    }
                }
                return result;
            }
        }
    
        /// <summary>
        /// The extra Where keeps only entries whose own Pib equals the argument. With a null pib,
        /// every tax ID is loaded but only entries whose Pib is null survive.
        /// </summary>
        public async Task<List<FiscalSettings>> GetByPib(string pib)
        {
            return (await GetSettings(pib)).Where(x => x.Pib == pib).ToList();
        }

        /// <summary>
        /// Searches only the loaded tax ID's entries; with a blank pib, the first entry with that
        /// TcrCode across all tax IDs is returned.
        /// </summary>
        public async Task<FiscalSettings> GetByTcr(string pib, string tcr)
        {
            var list = await GetSettings(pib);
            return list.FirstOrDefault(x => x.TcrCode == tcr);
        }

        /// <summary>
        /// Uses the synchronous loader and returns null when no entry matches both Kasa and Pib.
        /// </summary>
        public FiscalSettings GetByKasa(string kasa, string pib)
        {
            List<FiscalSettings> lista = LoadSettings(pib);
            return lista.FirstOrDefault(x => x.Kasa == kasa && x.Pib == pib);
        }

        /// <summary>
        /// Removes the first entry with this TcrCode from the first row of this tax ID that has
        /// one, writes that row back and stops. If no entry matches, nothing is written.
        /// </summary>
        public async Task RemoveTcr(string pib, string tcr)
        {
            using (var con = _connectionFactory.GetOpenConnection())
            {
                var setting = await con.QueryAsync<Setting>
                    ($"select * from Setting where SettingType = @tip and Pib = @pib;", new { tip = _tip, pib });
                if (setting != null && setting.Any())
                {
                    foreach (var item in setting)
                    {

                        var llsett = JsonSerializer.Deserialize<List<FiscalSettings>>(item.Data, Konstante.JsonOptions);
                        // Rows whose list is null or empty are skipped rather than rewritten.
                        if (llsett != null && llsett.Any())
                        {
                            var fiscal = llsett.FirstOrDefault(x => x.TcrCode == tcr);
                            if (fiscal != null)
                            {
                                llsett.Remove(fiscal);
                                var ser = JsonSerializer.Serialize(llsett, Konstante.JsonOptions);
                                con.Execute("UPDATE Setting set Data = @data, UpdatedDate = @danas, UpdatedBy = @korisnik Where Id = @id",
                                new
                                {
                                    data = ser,
                                    danas = DateTime.Now,
                                    korisnik = GlobalSettings.UserName,
                                    id = item.Id
                                });
                                return;
                            }
                        }

                    }
                }
            }
        }

    }
}
