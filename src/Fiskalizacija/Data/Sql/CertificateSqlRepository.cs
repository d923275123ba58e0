/*
 * Stores certificate records as JSON in the Setting table, one row per tax ID (Pib), under the
 * setting type held in tipCert. Add looks up the row for the certificate's Pib. It then either
 * overwrites that row's Data column or inserts a new row with a fresh GUID id. GetCertifikates and
 * GetSertifikat read rows back and deserialize them with the shared Konstante.JsonOptions. Each
 * method opens its own connection from the injected factory and disposes it before returning, so
 * calls share no connection state.
 */
using Dapper;
using VelriTec.Data;
using Fiskalizacija.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;

namespace Fiskalizacija.Data.Sql
{
    public class CertificateSqlRepository : ICertificateRepository
    {
        private readonly VelriTec.Data.IConnectionFactory _connectionFactory;

        /// <summary>
        /// Setting type value that scopes every query and insert here; all three methods filter on
        /// it, so rows written by Add are the ones the readers find.
        /// </summary>
        private readonly int tipCert = 3;

        public CertificateSqlRepository(VelriTec.Data.IConnectionFactory connectionFactory)
        {
            _connectionFactory = connectionFactory;
        }


        /// <summary>
        /// Upserts by Pib and returns the same instance it was given, without reloading it from the
        /// database. The created and updated audit columns are filled from the local clock and
        /// GlobalSettings.UserName.
        /// </summary>
        public async Task<Sertifikat> Add(Sertifikat sertifikat)
        {
            using (var con = _connectionFactory.GetOpenConnection())
            {
                var setting = await con.QueryFirstOrDefaultAsync<Setting>
                    ($"select * from Setting where SettingType = @tip and Pib = @pib ;", 
                    new { tip = tipCert, pib = sertifikat.Pib });
                if (setting != null)
                {
                    // The stored JSON is read back only as a check. If it deserializes to null,
                    // for example when Data holds the JSON literal null, the row is left unchanged
                    // and nothing is written.
                    var data = JsonSerializer.Deserialize<Sertifikat>(setting.Data, Konstante.JsonOptions);
                    if (data != null && setting.Pib == sertifikat.Pib)
                    {
                        // The whole certificate replaces the old Data; no fields from the stored
                        // copy are merged in.
                        var serWrite = JsonSerializer.Serialize(sertifikat, Konstante.JsonOptions);
                        con.Execute("UPDATE Setting set Data = @data, UpdatedDate = @danas, UpdatedBy = @korisnik Where Id = @id",
                            new
                            {
                                data = serWrite,
                                danas = DateTime.Now,
                                korisnik = GlobalSettings.UserName,
                                id = setting.Id
                            });
                    }
                }
                else
                {
                    // No row exists for this Pib yet, so a new one is inserted with a GUID string
                    // id and only the Created columns set.
                    var ser = JsonSerializer.Serialize(sertifikat, Konstante.JsonOptions);
                    await con.ExecuteAsync(
                            "INSERT INTO Setting (Id, SettingType, Pib, Data, CreatedDate, CreatedBy) values (@id, @SettingType, @Pib, @Data, @danas, @korisnik)"
                            ,
                            new
                            {
                                id = Guid.NewGuid().ToString(),
                                SettingType = tipCert,
                                sertifikat.Pib,
                                Data = ser,
                                danas = DateTime.Now,
                                korisnik = GlobalSettings.UserName
                            });
                }

                return sertifikat;
                

            }
        }

        /// <summary>
        /// Returns certificates for every Pib, in the order the database yields the rows; when no
        /// rows match, the result is an empty list, not null.
        /// </summary>
        public async Task<List<Sertifikat>> GetCertifikates()
        { 
            List <Sertifikat> result = new List<Sertifikat>();
            using (var con = _connectionFactory.GetOpenConnection())
            {
                var setting = await con.QueryAsync<Setting>
                    ($"select * from Setting where SettingType = @tip;", new { tip = tipCert });
                if (setting != null && setting.Any())
                {
                    foreach (var item in setting)
                    {
                        // Each row is deserialized on its own, so malformed JSON in any single row
                        // throws and aborts the whole call.
                        var data = JsonSerializer.Deserialize<Sertifikat>(item.Data, Konstante.JsonOptions);
                        result.Add(data);
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Returns the certificate from the first row matching the Pib, or null when no such row
        /// exists.
        /// </summary>
        public async Task<Sertifikat> GetSertifikat(string pib, bool stamp)
        {
            using (var con = _connectionFactory.GetOpenConnection())
            {
                var setting = await con.QueryFirstOrDefaultAsync<Setting>
                    ($"select * from Setting where SettingType = @tip and Pib = @pib;", 
                    new { tip = tipCert, pib = pib}) ;
                if (setting != null)
                {
                    return JsonSerializer.Deserialize<Sertifikat>(setting.Data, Konstante.JsonOptions);
                }
            }

            return null;    
        }
    }
}
