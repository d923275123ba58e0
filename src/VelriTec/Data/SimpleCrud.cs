/*
 * CRUD helpers over Dapper for the repositories in VelriTec.Data. The SQL is built from the entity's
 * attributes, matched by name so that both the DataAnnotations attributes of the models and the
 * Dapper.* ones are honoured: [Table] gives the table (else the class name), [Column] the column
 * (else the property name), [Key] the key (else a property named Id), and [NotMapped] or a
 * non-simple type leaves a property out; [Editable(false)], [ReadOnly(true)] and the Ignore*
 * attributes leave it out of writes. An int or long key is an identity column and is not inserted;
 * any other key (a code, marked [Required]) is. Conditions are SQL text starting with "where",
 * with their values as parameters. The dialect is global and set by the repositories
 * (SetDialect); it decides name quoting, paging and how the new identity is read back.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Dapper;

namespace VelriTec.Data
{
    public static class SimpleCrud
    {
        /// <summary>
        /// SqlServer is an alias with the same value as SQLServer, so either spelling selects the
        /// same behaviour.
        /// </summary>
        public enum Dialect
        {
            SQLServer,
            SQLite,
            MSAccess,
            SqlServer = SQLServer
        }

        /// <summary>
        /// A single setting for the whole process. SQL is built anew on each call from the current
        /// value, so a change applies at once to every later query on every connection.
        /// </summary>
        private static Dialect _dialect = Dialect.SQLServer;

        /// <summary>
        /// Reflection results per entity type, built on first use by OpisTipa and reused
        /// afterwards. Names and dialect quoting are not cached, only the property lists and table
        /// name.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, Opis> Opisi = new ConcurrentDictionary<Type, Opis>();

        public static void SetDialect(Dialect dialect)
        {
            _dialect = dialect;
        }

        public static Dialect GetDialect()
        {
            return _dialect;
        }

        #region Asinhroni metodi (IDbConnection)

        public static async Task<T> GetAsync<T>(this IDbConnection connection, object id, IDbTransaction transaction = null, int? commandTimeout = null)
        {
            Opis opis = OpisTipa(typeof(T));
            // Returns default(T) when no row matches.
            return (await connection.QueryAsync<T>(SelectPoKljucu(opis), ParametriKljuca(opis, id), transaction, commandTimeout)).FirstOrDefault();
        }

        public static Task<IEnumerable<T>> GetListAsync<T>(this IDbConnection connection)
        {
            // Empty conditions select every row of the table.
            return connection.GetListAsync<T>("", null);
        }

        public static Task<IEnumerable<T>> GetListAsync<T>(this IDbConnection connection, string conditions, object parameters = null,
            IDbTransaction transaction = null, int? commandTimeout = null, bool buffered = true)
        {
            Opis opis = OpisTipa(typeof(T));
            // conditions are appended after a space, so non-empty text must begin with "where".
            // parameters supplies the values it refers to.
            return connection.QueryAsync<T>(new CommandDefinition(Select(opis) + " " + conditions, parameters, transaction, commandTimeout,
                flags: buffered ? CommandFlags.Buffered : CommandFlags.None));
        }

        /// <summary>
        /// Jedna strana (od 1) po rowsPerPage redova, po redoslijedu orderby.
        /// </summary>
        public static async Task<IEnumerable<T>> GetListPagedAsync<T>(this IDbConnection connection, int pageNumber, int rowsPerPage, string conditions,
            string orderby, object parameters = null, IDbTransaction transaction = null, int? commandTimeout = null, bool buffered = true)
        {
            Opis opis = OpisTipa(typeof(T));
            // A page below 1 is read as page 1.
            if (pageNumber < 1) pageNumber = 1;
            // With no order given, rows are ordered by the key columns in declaration order.
            if (string.IsNullOrWhiteSpace(orderby)) orderby = string.Join(", ", opis.Kljucevi.Select(k => Ime(Kolona(k))));
            string sql = Select(opis) + " " + conditions + " order by " + orderby;

            if (_dialect == Dialect.MSAccess)
            {
                // Access nema OFFSET: čita se do kraja strane i preskače u memoriji.
                var svi = await connection.QueryAsync<T>(new CommandDefinition(sql, parameters, transaction, commandTimeout));
                // Example: page 3 with 20 rows per page skips 40 rows and returns rows 41–60. All
                // matching rows are fetched to do this.
                return svi.Skip((pageNumber - 1) * rowsPerPage).Take(rowsPerPage).ToList();
            }

            // Wraps the caller's parameters and adds the skip and page size under names unlikely
            // to clash with the caller's own.
            DynamicParameters parametri = new DynamicParameters(parameters);
            parametri.Add("SimpleCrudPreskoci", (pageNumber - 1) * rowsPerPage);
            parametri.Add("SimpleCrudRedova", rowsPerPage);
            // SQL Server's OFFSET … FETCH needs an ORDER BY, which the SQL above always has.
            // SQLite uses LIMIT/OFFSET with the same two values.
            sql += _dialect == Dialect.SQLite
                ? " limit @SimpleCrudRedova offset @SimpleCrudPreskoci"
                : " offset @SimpleCrudPreskoci rows fetch next @SimpleCrudRedova rows only";
            return await connection.QueryAsync<T>(new CommandDefinition(sql, parametri, transaction, commandTimeout,
                flags: buffered ? CommandFlags.Buffered : CommandFlags.None));
        }

        public static Task<int> RecordCountAsync<T>(this IDbConnection connection, string conditions = "", object parameters = null,
            IDbTransaction transaction = null, int? commandTimeout = null)
        {
            Opis opis = OpisTipa(typeof(T));
            // Counts straight from the table name; conditions follow the same "where …" form as in
            // GetListAsync.
            return connection.ExecuteScalarAsync<int>("select count(1) from " + Ime(opis.Tabela) + " " + conditions, parameters, transaction, commandTimeout);
        }

        /// <summary>
        /// Upisuje red i vraća njegov ključ: novi identity, ili upisanu vrijednost ključa koji nije identity.
        /// </summary>
        public static async Task<TKey> InsertAsync<TKey>(this IDbConnection connection, object entityToInsert, IDbTransaction transaction = null, int? commandTimeout = null)
        {
            Upis upis = PripremiInsert(entityToInsert);
            object novi;
            // A non-identity key is written with the row, so its value is read back from the
            // entity. It is null when the type has no key at all.
            if (!upis.Identity)
            {
                await connection.ExecuteAsync(upis.Sql, entityToInsert, transaction, commandTimeout);
                novi = upis.Kljuc?.GetValue(entityToInsert, null);
            }
            else if (_dialect == Dialect.MSAccess)
            {
                await connection.ExecuteAsync(upis.Sql, entityToInsert, transaction, commandTimeout);
                // Access cannot batch two statements, so the identity is read with a second
                // command on the same connection right after the insert.
                novi = await connection.ExecuteScalarAsync("select @@IDENTITY", null, transaction, commandTimeout);
            }
            else
                novi = await connection.ExecuteScalarAsync(upis.Sql + upis.NoviKljuc, entityToInsert, transaction, commandTimeout);
            // Converts whatever came back into TKey, with null or DBNull giving default(TKey).
            return UKljuc<TKey>(novi);
        }

        /// <summary>
        /// Mijenja red po ključu; vraća broj izmijenjenih redova.
        /// </summary>
        public static Task<int> UpdateAsync<TEntity>(this IDbConnection connection, TEntity entityToUpdate, IDbTransaction transaction = null, int? commandTimeout = null)
        {
            // Sets every writable non-key column and matches the row by its key. Throws
            // DataException when the type has no key.
            return connection.ExecuteAsync(UpdateSql(entityToUpdate), entityToUpdate, transaction, commandTimeout);
        }

        #endregion

        #region Sinhroni metodi (RepositoryEx)

        internal static T Get<T>(IDbConnection connection, object id, IDbTransaction transaction = null, int? commandTimeout = null)
        {
            Opis opis = OpisTipa(typeof(T));
            return connection.Query<T>(SelectPoKljucu(opis), ParametriKljuca(opis, id), transaction, commandTimeout: commandTimeout).FirstOrDefault();
        }

        /// <summary>
        /// Svaka javna osobina objekta whereConditions je uslov "kolona = vrijednost"; null daje sve redove.
        /// </summary>
        internal static IEnumerable<T> GetList<T>(IDbConnection connection, object whereConditions, IDbTransaction transaction = null, int? commandTimeout = null)
        {
            // whereConditions serves both as the source of the where text and as the parameter
            // object.
            return connection.Query<T>(ListaSql(typeof(T), whereConditions), whereConditions, transaction, commandTimeout: commandTimeout);
        }

        internal static string ListaSql(Type tip, object whereConditions)
        {
            Opis opis = OpisTipa(tip);
            return Select(opis) + UslovIzObjekta(opis, whereConditions);
        }

        internal static TKey Insert<TKey>(IDbConnection connection, object entityToInsert, IDbTransaction transaction = null, int? commandTimeout = null)
        {
            Upis upis = PripremiInsert(entityToInsert);
            object novi;
            if (!upis.Identity)
            {
                connection.Execute(upis.Sql, entityToInsert, transaction, commandTimeout);
                novi = upis.Kljuc?.GetValue(entityToInsert, null);
            }
            else if (_dialect == Dialect.MSAccess)
            {
                connection.Execute(upis.Sql, entityToInsert, transaction, commandTimeout);
                novi = connection.ExecuteScalar("select @@IDENTITY", null, transaction, commandTimeout);
            }
            else
                novi = connection.ExecuteScalar(upis.Sql + upis.NoviKljuc, entityToInsert, transaction, commandTimeout);
            return UKljuc<TKey>(novi);
        }

        internal static int Update(IDbConnection connection, object entityToUpdate, IDbTransaction transaction = null, int? commandTimeout = null)
        {
            return connection.Execute(UpdateSql(entityToUpdate), entityToUpdate, transaction, commandTimeout);
        }

        internal static int Delete(IDbConnection connection, object entityToDelete, IDbTransaction transaction = null, int? commandTimeout = null)
        {
            Opis opis = OpisTipa(entityToDelete.GetType());
            // The entity itself supplies the key values for the @Name parameters of the where
            // clause.
            return connection.Execute("delete from " + Ime(opis.Tabela) + UslovKljuca(opis), entityToDelete, transaction, commandTimeout);
        }

        #endregion

        #region Upis

        /// <summary>
        /// Built on each insert from the cached Opis and the current dialect; it is not cached
        /// itself.
        /// </summary>
        private class Upis
        {
            public string Sql;
            public bool Identity;
            public PropertyInfo Kljuc;
            /// <summary>Naredba koja, dodata iza insert-a, vraća novi identity.</summary>
            public string NoviKljuc;
        }

        private static Upis PripremiInsert(object entity)
        {
            Opis opis = OpisTipa(entity.GetType());
            PropertyInfo kljuc = opis.Kljucevi.FirstOrDefault();
            // Identity is assumed only for a single key that JeIdentity accepts. With a composite
            // key, every key column is inserted with its value.
            bool identity = kljuc != null && opis.Kljucevi.Count == 1 && JeIdentity(kljuc);
            // Kolone already leaves out read-only properties. This also drops the identity key and
            // any [IgnoreInsert] property.
            List<PropertyInfo> kolone = opis.Kolone.Where(p => !(identity && p == kljuc) && !Ima(p, "IgnoreInsertAttribute")).ToList();
            return new Upis
            {
                Sql = "insert into " + Ime(opis.Tabela) + " (" + string.Join(", ", kolone.Select(p => Ime(Kolona(p)))) +
                      ") values (" + string.Join(", ", kolone.Select(p => "@" + p.Name)) + ")",
                Identity = identity,
                Kljuc = kljuc,
                NoviKljuc = _dialect == Dialect.SQLite ? "; select last_insert_rowid()" : "; select cast(scope_identity() as bigint)"
            };
        }

        private static string UpdateSql(object entity)
        {
            Opis opis = OpisTipa(entity.GetType());
            // Key columns are never set. They only form the where clause added by UslovKljuca.
            List<PropertyInfo> kolone = opis.Kolone.Where(p => !opis.Kljucevi.Contains(p) && !Ima(p, "IgnoreUpdateAttribute")).ToList();
            return "update " + Ime(opis.Tabela) + " set " + string.Join(", ", kolone.Select(p => Ime(Kolona(p)) + " = @" + p.Name)) +
                   UslovKljuca(opis);
        }

        private static TKey UKljuc<TKey>(object novi)
        {
            // For example, TKey int gives 0 and TKey int? gives null.
            if (novi == null || novi is DBNull) return default(TKey);
            Type tip = Nullable.GetUnderlyingType(typeof(TKey)) ?? typeof(TKey);
            // ChangeType cannot target Nullable<T>, hence the unwrapping. For example, long 42
            // with TKey int? converts to int 42, which is then cast to int?.
            return (TKey)Convert.ChangeType(novi, tip);
        }

        #endregion

        #region Opis tipa

        /// <summary>
        /// Kljucevi drives where clauses and identity detection. Kolone drives insert and update,
        /// and ZaCitanje drives select lists and condition lookups.
        /// </summary>
        private class Opis
        {
            public string Tabela;
            public List<PropertyInfo> Kljucevi;
            /// <summary>Kolone za upis (bez Editable(false), ReadOnly(true)).</summary>
            public List<PropertyInfo> Kolone;
            /// <summary>Kolone za čitanje.</summary>
            public List<PropertyInfo> ZaCitanje;
        }

        private static Opis OpisTipa(Type tip)
        {
            return Opisi.GetOrAdd(tip, t =>
            {
                // A property is mapped only if it is public, instance, readable and writable, not
                // an indexer, accepted by IsSimpleType, and not [NotMapped].
                List<PropertyInfo> mapirane = t.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && p.PropertyType.IsSimpleType() && !Ima(p, "NotMappedAttribute"))
                    .ToList();
                List<PropertyInfo> kljucevi = mapirane.Where(p => Ima(p, "KeyAttribute")).ToList();
                if (kljucevi.Count == 0)
                    kljucevi = mapirane.Where(p => string.Equals(p.Name, "Id", StringComparison.OrdinalIgnoreCase)).ToList();

                Attribute tabela = Atribut(t, "TableAttribute");
                // A [Table] with Name "Stavka" and Schema "dbo" gives "dbo.Stavka", which Ime
                // later quotes part by part as [dbo].[Stavka].
                string ime = tabela == null ? t.Name : (string)Vrijednost(tabela, "Name");
                string sema = tabela == null ? null : Vrijednost(tabela, "Schema") as string;
                return new Opis
                {
                    Tabela = string.IsNullOrEmpty(sema) ? ime : sema + "." + ime,
                    Kljucevi = kljucevi,
                    Kolone = mapirane.Where(p => !JeSamoZaCitanje(p)).ToList(),
                    ZaCitanje = mapirane.Where(p => !Ima(p, "IgnoreSelectAttribute")).ToList()
                };
            });
        }

        private static bool JeSamoZaCitanje(PropertyInfo p)
        {
            Attribute editable = Atribut(p, "EditableAttribute");
            // Such properties are still read; they are only left out of insert and update.
            if (editable != null && Vrijednost(editable, "AllowEdit") is bool dozvoljeno && !dozvoljeno) return true;
            Attribute readOnly = Atribut(p, "ReadOnlyAttribute");
            return readOnly != null && Vrijednost(readOnly, "IsReadOnly") is bool samoCitanje && samoCitanje;
        }

        /// <summary>Ključ tipa int ili long bez [Required] puni baza (identity).</summary>
        private static bool JeIdentity(PropertyInfo kljuc)
        {
            Type tip = Nullable.GetUnderlyingType(kljuc.PropertyType) ?? kljuc.PropertyType;
            // short keys count as identity as well. [Required] marks a key whose value the caller
            // supplies.
            return (tip == typeof(int) || tip == typeof(long) || tip == typeof(short)) && !Ima(kljuc, "RequiredAttribute");
        }

        private static string Kolona(PropertyInfo p)
        {
            Attribute kolona = Atribut(p, "ColumnAttribute");
            string ime = kolona == null ? null : Vrijednost(kolona, "Name") as string;
            // A [Column] with an empty name falls back to the property name.
            return string.IsNullOrEmpty(ime) ? p.Name : ime;
        }

        private static string Select(Opis opis)
        {
            return "select " + string.Join(", ", opis.ZaCitanje.Select(p =>
            {
                string kolona = Kolona(p);
                // Aliases a renamed column back to the property so Dapper can map it; for example,
                // [Column("naz")] on Naziv gives [naz] as [Naziv].
                return kolona == p.Name ? Ime(kolona) : Ime(kolona) + " as " + Ime(p.Name);
            })) + " from " + Ime(opis.Tabela);
        }

        private static string SelectPoKljucu(Opis opis)
        {
            if (opis.Kljucevi.Count == 1)
                return Select(opis) + " where " + Ime(Kolona(opis.Kljucevi[0])) + " = @id";
            return Select(opis) + UslovKljuca(opis);
        }

        /// <summary>Jedan ključ: vrijednost je sam id; više ključeva: id je objekat sa osobinama ključa.</summary>
        private static object ParametriKljuca(Opis opis, object id)
        {
            if (opis.Kljucevi.Count == 1)
                return new { id };
            // With several keys, id must expose properties named like the key properties, because
            // UslovKljuca uses @PropertyName.
            return id;
        }

        private static string UslovKljuca(Opis opis)
        {
            if (opis.Kljucevi.Count == 0)
                throw new DataException("Tabela " + opis.Tabela + " nema ključ ([Key] ili Id).");
            // Keys Broj and RedBroj give " where [Broj] = @Broj and [RedBroj] = @RedBroj".
            return " where " + string.Join(" and ", opis.Kljucevi.Select(k => Ime(Kolona(k)) + " = @" + k.Name));
        }

        private static string UslovIzObjekta(Opis opis, object uslovi)
        {
            if (uslovi == null) return "";
            List<string> delovi = new List<string>();
            foreach (PropertyInfo p in uslovi.GetType().GetProperties())
            {
                PropertyInfo polje = opis.ZaCitanje.FirstOrDefault(x => x.Name == p.Name);
                // A condition property that matches a read property by name uses that property's
                // column name. Otherwise its own name is taken as the column. For example, new {
                // Partner = "P1" } gives " where [Partner] = @Partner".
                delovi.Add(Ime(polje == null ? p.Name : Kolona(polje)) + " = @" + p.Name);
            }
            // An object with no public properties adds no condition, so all rows are read.
            return delovi.Count == 0 ? "" : " where " + string.Join(" and ", delovi);
        }

        private static string Ime(string ime)
        {
            if (ime.Contains("."))
                return string.Join(".", ime.Split('.').Select(Ime));
            // Double quotes for SQLite and square brackets otherwise, which covers both SQL Server
            // and Access.
            return _dialect == Dialect.SQLite ? "\"" + ime + "\"" : "[" + ime + "]";
        }

        private static bool Ima(MemberInfo clan, string imeAtributa)
        {
            return Atribut(clan, imeAtributa) != null;
        }

        private static Attribute Atribut(MemberInfo clan, string imeAtributa)
        {
            // Attributes are matched by type name alone, without namespace, so the DataAnnotations
            // and Dapper attributes of the same name are both found. Inherited attributes are
            // included.
            return clan.GetCustomAttributes(true).OfType<Attribute>().FirstOrDefault(a => a.GetType().Name == imeAtributa);
        }

        private static object Vrijednost(Attribute atribut, string osobina)
        {
            // An attribute without the named property yields null, which callers treat as not set.
            return atribut.GetType().GetProperty(osobina)?.GetValue(atribut, null);
        }

        #endregion
    }
}
