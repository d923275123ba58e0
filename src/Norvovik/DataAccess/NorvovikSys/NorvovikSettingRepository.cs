/*
 * Keeps option values as Name/Value rows in a settings table, where ProviderName "G" marks a
 * general row and "K" with a ProviderKey marks a row tied to one sifraKnj value.
 * GetOpcijeUlazniRacun creates the table when it is missing and reads the "Norvovik.UlazniRacuni"
 * rows through GetSettings, taking keyed rows first and general rows only when no keyed rows
 * exist. It then converts each string value into a typed OpcijeUlazniRacun property.
 * SaveOpcijeUlazniRacun goes the other way: it turns the object into rows, copies database Ids
 * onto rows that already exist and hands them to SaveSettingList, which updates by Id or inserts.
 * Connection strings containing ".MDB" switch the DDL and make general rows store an empty
 * ProviderKey instead of null.
 */
using Norvovik.Util;
using Dapper;
using VelriTec.Data;
using VelriTec.Repositories.NorvovikSys;
using VelriTec.Models.NorvovikSys;
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;

namespace Norvovik.DataAccess.NorvovikSys
{
    public class NorvovikSettingRepository : INorvovikSettingRepository
    {
        public NorvovikSettingRepository(IConnectionFactoryNorvovik connectionFactory)
        {
            _connectionFactory = connectionFactory;
        }
        readonly IConnectionFactoryNorvovik _connectionFactory;
        private string _sifraKnj;
        /// <summary>
        /// Builds an OpcijeUlazniRacun for one sifraKnj. Keyed and general rows are not merged: if
        /// even one "K" row exists for this key, general rows are ignored, and any option with no
        /// keyed row keeps whatever value a new OpcijeUlazniRacun has. Rows whose names match no
        /// case below are skipped.
        /// </summary>
        public OpcijeUlazniRacun GetOpcijeUlazniRacun(string sifraKnj)
        {
            _sifraKnj = sifraKnj;
            var opcijeUlazniRacun = new OpcijeUlazniRacun();
            using (var connection = _connectionFactory.GetOpenNorvovikSysConnection())
            {
                // The schema check runs on every call before any read, so a fresh database gets
                // the table the first time these options load. The DDL uses a fixed table name
                // while the check uses OpcijeUlazniRacuniSql.Tabela, so both must name the same
                // table, or the CREATE runs again and fails on the existing table.
                if (NorvovikKonekcija.TabelaPostoji(OpcijeUlazniRacuniSql.Tabela, connection.ConnectionString) == false)
                {
                    // Uppercasing makes the test case-insensitive, so ".mdb" also selects the
                    // Access-style DDL, which uses Memo for Value and an index that rejects nulls.
                    if (connection.ConnectionString.ToUpper().Contains(".MDB"))
                    {
                        connection.Execute("CREATE TABLE NorvovikSettings (Id int NOT NULL IDENTITY(1,1) CONSTRAINT PK_NorvovikSettings PRIMARY KEY,Name nvarchar(128) NOT NULL,[Value] Memo NOT NULL,ProviderName nvarchar(64) NULL,ProviderKey nvarchar(64) NULL) ");

                        // WITH DISALLOW NULL lets no indexed column hold null, which is why the
                        // save methods write an empty ProviderKey for general rows on this kind of
                        // database.
                        connection.Execute("CREATE UNIQUE INDEX IX_NorvovikSettings_Name_ProviderName_ProviderKey ON NorvovikSettings\r\n" + "(\r\n" + "\tName ASC,\r\n" + "\tProviderName ASC,\r\n" + "\tProviderKey ASC\r\n" + ")\r\n" + " WITH DISALLOW NULL\r\n");
                    }
                    else
                    {
                        connection.Execute("CREATE TABLE [dbo].[NorvovikSettings](\r\n" + "\t[Id] [int] NOT NULL IDENTITY(1,1),\r\n" + "\t[Name] [nvarchar](128) NOT NULL,\r\n" + "\t[Value] [nvarchar](2048) NOT NULL,\r\n" + "\t[ProviderName] [nvarchar](64) NULL,\r\n" + "\t[ProviderKey] [nvarchar](64) NULL,\r\n" + "CONSTRAINT [PK_NorvovikSettings] PRIMARY KEY (Id ASC) ) ");
                        // The unique index covers only rows with both ProviderName and ProviderKey
                        // set, so general rows with a null key are not kept unique by the
                        // database. SaveOpcijeUlazniRacun avoids duplicates by matching existing
                        // rows and reusing their Id. Value is capped at 2048 characters here.
                        connection.Execute("CREATE UNIQUE NONCLUSTERED INDEX [IX_NorvovikSettings_Name_ProviderName_ProviderKey] ON [dbo].[NorvovikSettings]\r\n" + "(\r\n" + "\t[Name] ASC,\r\n" + "\t[ProviderName] ASC,\r\n" + "\t[ProviderKey] ASC\r\n" + ")\r\n" + "WHERE ([ProviderName] IS NOT NULL AND [ProviderKey] IS NOT NULL)\r\n");

                    }
                    
                }
                // GetSettings opens its own connection while this one is still held, and with "K"
                // it returns only rows whose ProviderKey equals sifraKnj. When sifraKnj is null,
                // the SQL test ProviderKey = NULL is not true, so no keyed row comes back and the
                // general fallback below applies.
                IList<NorvovikSetting> settings = GetSettings("Norvovik.UlazniRacuni", "K", sifraKnj);
                if (settings != null && settings.Count() == 0)
                {
                    // Example: a key with no "K" rows gives an empty list here, so every general
                    // "G" row of the group is used instead.
                    settings = GetSettings("Norvovik.UlazniRacuni", "G");
                }
                if (settings != null && settings.Count() > 0)
                {
                    // Rows arrive ordered by Name then ProviderName. If two rows share a Name, the
                    // later one overwrites the earlier assignment.
                    foreach (var setting in settings)
                    {
                        switch (setting.Name)
                        {
                            case "Norvovik.UlazniRacuni.UnosNazivaMaloprodaja":
                                // Convert.ToBoolean accepts "True" or "False" in any case, as
                                // written by bool.ToString on save. Null gives false. Any other
                                // text throws FormatException, which ends the whole load.
                                opcijeUlazniRacun.UnosNazivaMaloprodaja = Convert.ToBoolean(setting.Value);
                                break;
                            case "Norvovik.UlazniRacuni.UnosNazivaVeleprodaja":
                                opcijeUlazniRacun.UnosNazivaVeleprodaja = Convert.ToBoolean(setting.Value);
                                break;
                            case "Norvovik.UlazniRacuni.CodeSaUlaznogRacuna":
                                opcijeUlazniRacun.CodeSaUlaznogRacuna = Convert.ToBoolean(setting.Value);
                                break;
                            case "Norvovik.UlazniRacuni.ArtikalSaUlaznogRacuna":
                                opcijeUlazniRacun.ArtikalSaUlaznogRacuna = Convert.ToBoolean(setting.Value);
                                break;
                            case "Norvovik.UlazniRacuni.SifraVisaStopa":
                                // A value that is not an integer falls back to a fixed code: 1
                                // here, and 2, 3 and 4 in the next three cases. So a stored "abc"
                                // reads as 1.
                                if (int.TryParse(setting.Value, out int sifraVisa))
                                {
                                    opcijeUlazniRacun.SifraVisaStopa = sifraVisa;
                                }
                                else
                                {
                                    opcijeUlazniRacun.SifraVisaStopa = 1;
                                }
                                break;
                            case "Norvovik.UlazniRacuni.SifraNizaStopa":
                                if (int.TryParse(setting.Value, out int sifraNiza))
                                {
                                    opcijeUlazniRacun.SifraNizaStopa = sifraNiza;
                                }
                                else
                                {
                                    opcijeUlazniRacun.SifraNizaStopa = 2;
                                }
                                break;
                            case "Norvovik.UlazniRacuni.SifraBezPoreza":
                                if (int.TryParse(setting.Value, out int sifraBezPoreza))
                                {
                                    opcijeUlazniRacun.SifraBezPoreza = sifraBezPoreza;
                                }
                                else
                                {
                                    opcijeUlazniRacun.SifraBezPoreza = 3;
                                }
                                break;
                            case "Norvovik.UlazniRacuni.SifraSnizenaStopa":
                                if (int.TryParse(setting.Value, out int sifraSnizenaStopa))
                                {
                                    opcijeUlazniRacun.SifraSnizenaStopa = sifraSnizenaStopa;
                                }
                                else
                                {
                                    opcijeUlazniRacun.SifraSnizenaStopa = 4;
                                }
                                break;
                            // String options are copied exactly as stored, with no check and no
                            // default, so a null Value stays null.
                            case "Norvovik.UlazniRacuni.KontoDobavljaca":
                                opcijeUlazniRacun.KontoDobavljaca = setting.Value;
                                break;
                            case "Norvovik.UlazniRacuni.KontoUlazniPdv":
                                opcijeUlazniRacun.KontoUlazniPdv = setting.Value;
                                break;
                            case "Norvovik.UlazniRacuni.KontoUlazniPdvNizaStopa":
                                opcijeUlazniRacun.KontoUlazniPdvNizaStopa = setting.Value;
                                break;
                            case "Norvovik.UlazniRacuni.ObjekatMp":
                                opcijeUlazniRacun.ObjekatMp = setting.Value;
                                break;
                            case "Norvovik.UlazniRacuni.ObjekatVp":
                                opcijeUlazniRacun.ObjekatVp = setting.Value;
                                break;
                            case "Norvovik.UlazniRacuni.ObjekatKuf":
                                opcijeUlazniRacun.ObjekatKuf = setting.Value;
                                break;
                            case "Norvovik.UlazniRacuni.KontoTroskaVp":
                                opcijeUlazniRacun.KontoTroskaVp = setting.Value;
                                break;
                            case "Norvovik.UlazniRacuni.KontoTroskaMp":
                                opcijeUlazniRacun.KontoTroskaMp = setting.Value;
                                break;
                            case "Norvovik.UlazniRacuni.KontoTroskaKuf":
                                opcijeUlazniRacun.KontoTroskaKuf = setting.Value;
                                break;
                            case "Norvovik.UlazniRacuni.KontoPrihoda":
                                opcijeUlazniRacun.KontoPrihoda = setting.Value;
                                break;
                            case "Norvovik.UlazniRacuni.ObjekatKif":
                                opcijeUlazniRacun.ObjekatKif = setting.Value;
                                break;
                            case "Norvovik.UlazniRacuni.KontoUlazniPdvSnizenaStopa":
                                opcijeUlazniRacun.KontoUlazniPdvSnizenaStopa = setting.Value;
                                break;

                            case "Norvovik.UlazniRacuni.TipKnjigeUra":
                                // TipKnjigeUra must fit a short, so "70000" fails TryParse and
                                // reads as 1.
                                if(short.TryParse(setting.Value, out short tip))
                                {
                                    opcijeUlazniRacun.TipKnjigeUra = tip;
                                }
                                else
                                {
                                    opcijeUlazniRacun.TipKnjigeUra = 1;
                                }
                                break;
                            case "Norvovik.UlazniRacuni.Datum":
                                // Enum.TryParse matches member names case-sensitively, as written
                                // by the enum's ToString on save. It also accepts any numeric
                                // string, even one that matches no defined member. Anything else
                                // gives DatumOpcije.Datum.
                                if (Enum.TryParse<DatumOpcije>(setting.Value, out var datum))
                                {
                                    opcijeUlazniRacun.Datum = datum;
                                }
                                else
                                {
                                    opcijeUlazniRacun.Datum = DatumOpcije.Datum;
                                }
                                break;
                            case "Norvovik.UlazniRacuni.DatumPrijema":
                                if (Enum.TryParse<DatumOpcije>(setting.Value, out var datum2))
                                {
                                    opcijeUlazniRacun.DatumPrijema = datum2;
                                }
                                else
                                {
                                    opcijeUlazniRacun.DatumPrijema = DatumOpcije.Datum;
                                }
                                break;
                        }
                    }
                }
                // The object is returned even when no rows were found, holding only its initial
                // values.
                return opcijeUlazniRacun;
            }
        }

        /// <summary>
        /// Looks up one setting by exact name: first the keyed row for providerKey, then a general
        /// row, and failing both a new unsaved object carrying defaultValue. providerName is used
        /// in neither query and only appears on that last object. With a null providerKey the first
        /// query cannot match, because ProviderKey = NULL is not true in SQL.
        /// </summary>
        public NorvovikSetting GetSetting(string name, string providerName = null, string providerKey = null, string defaultValue = null)
        {
            using (var connection = _connectionFactory.GetOpenNorvovikSysConnection())
            {
                string sql = "Select * from " + OpcijeUlazniRacuniSql.Tabela + " where Name = @name and ProviderName = 'K' and ProviderKey = @sifraKnj";
                NorvovikSetting setting = connection.QueryFirstOrDefault<NorvovikSetting>(sql, new { name, sifraKnj = providerKey });
                if (setting != null)
                {
                    return setting;
                }

                sql = "Select * from " + OpcijeUlazniRacuniSql.Tabela + " where Name = @name and ProviderName = 'G'";
                setting = connection.QueryFirstOrDefault<NorvovikSetting>(sql, new { name });
                if (setting != null)
                {
                    return setting;
                }
                return new NorvovikSetting() { Name = name, ProviderName = providerName, ProviderKey = providerKey, Value = defaultValue };
            }
        }

        /// <summary>
        /// Returns the rows whose Name starts with namePattern for one provider. The SQL narrows
        /// the candidates, and the LINQ filters below decide the result. If providerName is null or
        /// blank, the query still runs but an empty list is returned.
        /// </summary>
        public IList<NorvovikSetting> GetSettings(string namePattern, string providerName = "G", string providerKey = null)
        {
            using (var connection = _connectionFactory.GetOpenNorvovikSysConnection())
            {
                // The pattern gets "%" appended, so "Norvovik.UlazniRacuni" also matches
                // "Norvovik.UlazniRacuni.KontoPrihoda" and any other name with that prefix. Rows
                // are ordered by Name, then ProviderName, so within one name "G" comes before "K".
                string sql = "Select * from " + OpcijeUlazniRacuniSql.Tabela + " where Name like @namePattern Order by Name, ProviderName";
                // Example for "K" with providerKey "05": stored rows G/X, K/05/X and K/07/X yield
                // G/X and K/05/X from SQL, and the filters below keep only K/05/X. General rows
                // are fetched here but never returned.
                if (providerName == "K")
                {
                    sql = "Select * from " + OpcijeUlazniRacuniSql.Tabela + " where (ProviderName = 'G' or (ProviderName = 'K' and ProviderKey = @providerKey)) and Name like @namePattern Order by Name, ProviderName";
                }
                // LIKE also treats any "_" or "%" inside namePattern as a wildcard. The "." in
                // these names is literal.
                IEnumerable<NorvovikSetting> settings = connection.Query<NorvovikSetting>(sql, new { providerKey, namePattern = namePattern + "%" });
                IList<NorvovikSetting> vratiSettings = new List<NorvovikSetting>();
                if (!string.IsNullOrWhiteSpace(providerName))
                {
                    vratiSettings = settings.Where(x => x.ProviderName == providerName).ToList();
                    // With "G" and no key, only the provider filter applies, so general rows are
                    // returned whatever their ProviderKey holds, null or empty.
                    if (!string.IsNullOrWhiteSpace(providerKey))
                    {
                        vratiSettings = vratiSettings.Where(x => x.ProviderKey == providerKey).ToList();
                    }
                }
                return vratiSettings;

            }
        }

        /// <summary>
        /// Writes all options as one group of rows: general rows when SifraKnj is blank, keyed rows
        /// otherwise. Values are written in the form the read code parses: bools and enums through
        /// ToString, and integers as decimal text.
        /// </summary>
        public void SaveOpcijeUlazniRacun(OpcijeUlazniRacun opcijeUlazniRacun)
        {
            var settings = new List<NorvovikSetting>();
            settings.Add(new NorvovikSetting() { Name = "Norvovik.UlazniRacuni.UnosNazivaMaloprodaja", ProviderName = "G", Value = opcijeUlazniRacun.UnosNazivaMaloprodaja.ToString() });
            settings.Add(new NorvovikSetting() { Name = "Norvovik.UlazniRacuni.UnosNazivaVeleprodaja", ProviderName = "G", Value = opcijeUlazniRacun.UnosNazivaVeleprodaja.ToString() });
            settings.Add(new NorvovikSetting() { Name = "Norvovik.UlazniRacuni.SifraVisaStopa", ProviderName = "G", Value = opcijeUlazniRacun.SifraVisaStopa.ToString() });
            settings.Add(new NorvovikSetting() { Name = "Norvovik.UlazniRacuni.SifraNizaStopa", ProviderName = "G", Value = opcijeUlazniRacun.SifraNizaStopa.ToString() });
            settings.Add(new NorvovikSetting() { Name = "Norvovik.UlazniRacuni.SifraBezPoreza", ProviderName = "G", Value = opcijeUlazniRacun.SifraBezPoreza.ToString() });
            settings.Add(new NorvovikSetting() { Name = "Norvovik.UlazniRacuni.SifraSnizenaStopa", ProviderName = "G", Value = opcijeUlazniRacun.SifraSnizenaStopa.ToString() });
            settings.Add(new NorvovikSetting() { Name = "Norvovik.UlazniRacuni.Datum", ProviderName = "G", Value = opcijeUlazniRacun.Datum.ToString() });
            settings.Add(new NorvovikSetting() { Name = "Norvovik.UlazniRacuni.DatumPrijema", ProviderName = "G", Value = opcijeUlazniRacun.DatumPrijema.ToString() });
            settings.Add(new NorvovikSetting() { Name = "Norvovik.UlazniRacuni.KontoDobavljaca", ProviderName = "G", Value = opcijeUlazniRacun.KontoDobavljaca });
            settings.Add(new NorvovikSetting() { Name = "Norvovik.UlazniRacuni.KontoUlazniPdv", ProviderName = "G", Value = opcijeUlazniRacun.KontoUlazniPdv });
            settings.Add(new NorvovikSetting() { Name = "Norvovik.UlazniRacuni.KontoUlazniPdvSnizenaStopa", ProviderName = "G", Value = opcijeUlazniRacun.KontoUlazniPdvSnizenaStopa });
            settings.Add(new NorvovikSetting() { Name = "Norvovik.UlazniRacuni.KontoTroskaMp", ProviderName = "G", Value = opcijeUlazniRacun.KontoTroskaMp });
            settings.Add(new NorvovikSetting() { Name = "Norvovik.UlazniRacuni.KontoTroskaVp", ProviderName = "G", Value = opcijeUlazniRacun.KontoTroskaVp });
            settings.Add(new NorvovikSetting() { Name = "Norvovik.UlazniRacuni.KontoTroskaKuf", ProviderName = "G", Value = opcijeUlazniRacun.KontoTroskaKuf });
            settings.Add(new NorvovikSetting() { Name = "Norvovik.UlazniRacuni.ObjekatMp", ProviderName = "G", Value = opcijeUlazniRacun.ObjekatMp });
            settings.Add(new NorvovikSetting() { Name = "Norvovik.UlazniRacuni.ObjekatVp", ProviderName = "G", Value = opcijeUlazniRacun.ObjekatVp });
            settings.Add(new NorvovikSetting() { Name = "Norvovik.UlazniRacuni.ObjekatKuf", ProviderName = "G", Value = opcijeUlazniRacun.ObjekatKuf });
            settings.Add(new NorvovikSetting() { Name = "Norvovik.UlazniRacuni.TipKnjigeUra", ProviderName = "G", Value = opcijeUlazniRacun.TipKnjigeUra.ToString() });
            settings.Add(new NorvovikSetting() { Name = "Norvovik.UlazniRacuni.CodeSaUlaznogRacuna", ProviderName = "G", Value = opcijeUlazniRacun.CodeSaUlaznogRacuna.ToString() });
            settings.Add(new NorvovikSetting() { Name = "Norvovik.UlazniRacuni.ArtikalSaUlaznogRacuna", ProviderName = "G", Value = opcijeUlazniRacun.ArtikalSaUlaznogRacuna.ToString() });
            // A null string gives a null Value here, like the plain Value assignments
            // above it.
            settings.Add(new NorvovikSetting() { Name = "Norvovik.UlazniRacuni.KontoPrihoda", ProviderName = "G", Value = opcijeUlazniRacun.KontoPrihoda?.ToString() });
            settings.Add(new NorvovikSetting() { Name = "Norvovik.UlazniRacuni.ObjekatKif", ProviderName = "G", Value = opcijeUlazniRacun.ObjekatKif?.ToString() });
            // A nonblank SifraKnj moves every row from "G" to "K" under that key, so saving for
            // one key never touches the general rows.
            if (!string.IsNullOrWhiteSpace(opcijeUlazniRacun.SifraKnj))
            {
                foreach (var item in settings)
                {
                    item.ProviderName = "K";
                    item.ProviderKey = opcijeUlazniRacun.SifraKnj;
                }
            }
            else
            {
                foreach (var item in settings)
                {
                    // On an Access database a general row's key becomes "" before matching. Rows
                    // stored there hold "" rather than null, and the match step compares keys with
                    // ==. On other databases null stays null and equals the null keys read back.
                    if (string.IsNullOrWhiteSpace(item.ProviderKey) && (_connectionFactory.GetNorvovikSysConnectionString().ToUpper().Contains(".MDB")))
                    {
                        item.ProviderKey = "";
                    }
                }
            }

            IList<NorvovikSetting> settingsInDB;
            if (string.IsNullOrWhiteSpace(opcijeUlazniRacun.SifraKnj))
            {
                // The read uses the same provider as the rows being written, so only rows that
                // could be updated are fetched.
                settingsInDB = GetSettings("Norvovik.UlazniRacuni");
            }
            else
            {
                settingsInDB = GetSettings("Norvovik.UlazniRacuni", "K", opcijeUlazniRacun.SifraKnj);
            }
            foreach (var item in settingsInDB)
            {
                // A row matches only when Name, ProviderName and ProviderKey are all equal.
                // Example: a stored K/05 KontoPrihoda row with Id 17 gives the new KontoPrihoda
                // row Id 17, which SaveSettingList then updates. Unmatched rows keep Id 0 and are
                // inserted.
                var result = settings.FirstOrDefault(x=>x.Name == item.Name && x.ProviderName == item.ProviderName && x.ProviderKey == item.ProviderKey);
                if(result != null)
                {
                    result.Id = item.Id;
                }
            }
            // Rows with a null or blank Value, such as an unset account string, are skipped there,
            // so the stored row keeps its old value.
            SaveSettingList(settings);
        }

        /// <summary>
        /// Inserts or updates one row on its own connection and skips it entirely when Value is
        /// null or blank. An update changes only Value for the row with that Id, never its name or
        /// provider. After an insert the new Id is not read back, so the passed object still has Id
        /// 0, and saving it again attempts another insert.
        /// </summary>
        public void SaveSetting(NorvovikSetting setting)
        {
            using (var connection = _connectionFactory.GetOpenNorvovikSysConnection())
            {
                if (!string.IsNullOrWhiteSpace(setting.Value))
                {
                    if (setting.Id == 0)
                    {
                        // On Access the caller's object is changed in place: a blank ProviderKey
                        // becomes "" to satisfy the index that rejects nulls.
                        if (string.IsNullOrWhiteSpace(setting.ProviderKey) && (connection.ConnectionString.ToUpper().Contains(".MDB")))
                        {
                            setting.ProviderKey = "";
                        }
                        connection.Execute("INSERT INTO NorvovikSettings (Name, ProviderName, ProviderKey, [Value]) values (@Name, @ProviderName, @ProviderKey, @Value)", new
                        {
                            Name = setting.Name,
                            ProviderName = setting.ProviderName,
                            ProviderKey = setting.ProviderKey,
                            Value = setting.Value
                        });
                    }
                    else
                    {
                        connection.Execute("UPDATE NorvovikSettings SET [Value] = @value Where Id = @zid", new
                        {
                            value = setting.Value,
                            zid = setting.Id
                        });
                    }
                }

            }
        }

        /// <summary>
        /// Applies the same per-row insert-or-update as SaveSetting over one shared connection.
        /// Rows are written one by one without a transaction. An exception on one row leaves the
        /// earlier rows saved and the later ones unwritten.
        /// </summary>
        public void SaveSettingList(List<NorvovikSetting> settings)
        {
            using (var connection = _connectionFactory.GetOpenNorvovikSysConnection())
            {
                foreach (var setting in settings)
                {
                    if (!string.IsNullOrWhiteSpace(setting.Value))
                    {
                        if (setting.Id == 0)
                        {
                            // Rows coming from SaveOpcijeUlazniRacun already carry "" here on
                            // Access. This covers other callers that pass a null key.
                            if (string.IsNullOrWhiteSpace(setting.ProviderKey) && (connection.ConnectionString.ToUpper().Contains(".MDB")))
                            {
                                setting.ProviderKey = "";
                            }                            
                            // Only rows with Id 0 are inserted. An Id copied from the database
                            // sends the row to the UPDATE branch instead.
                            connection.Execute("INSERT INTO NorvovikSettings (Name, ProviderName, ProviderKey, [Value]) values (@Name, @ProviderName, @ProviderKey, @Value)", new
                            {
                                Name = setting.Name,
                                ProviderName = setting.ProviderName,
                                ProviderKey = setting.ProviderKey,
                                Value = setting.Value
                            });
                        }
                        else
                        {
                            connection.Execute("UPDATE NorvovikSettings SET [Value] = @value Where Id = @zid", new
                            {
                                value = setting.Value,
                                zid = setting.Id
                            });
                        }
                    }                    
                }
            }
        }
    }
}
