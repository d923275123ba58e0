/*
 * Stand-in for Dapper.Contrib (NuGet package Dapper.Contrib, namespace Dapper.Contrib.Extensions), which the
 * package registry does not serve. Only what the code uses: the Table, Key, ExplicitKey, Write and Computed
 * attributes and the Get, Insert, Update and Delete extensions. They build real SQL from the attributes and run it
 * through Dapper: the table is [Table] or the class name plus "s", the key is [Key]/[ExplicitKey] or a property
 * named Id, and [Write(false)]/[Computed] properties are not written. Insert returns the new identity
 * (SCOPE_IDENTITY on SQL Server, last_insert_rowid on SQLite, @@IDENTITY on OleDb/Access) and sets it on the key.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;

namespace Dapper.Contrib.Extensions
{
    [AttributeUsage(AttributeTargets.Class)]
    public class TableAttribute : Attribute
    {
        public TableAttribute(string tableName)
        {
            Name = tableName;
        }

        public string Name { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class KeyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class ExplicitKeyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class WriteAttribute : Attribute
    {
        public WriteAttribute(bool write)
        {
            Write = write;
        }

        public bool Write { get; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class ComputedAttribute : Attribute
    {
    }

    public static class SqlMapperExtensions
    {
        private static readonly ConcurrentDictionary<Type, string> Tabele = new ConcurrentDictionary<Type, string>();

        public static T Get<T>(this IDbConnection connection, dynamic id, IDbTransaction transaction = null, int? commandTimeout = null) where T : class
        {
            PropertyInfo kljuc = Kljuc(typeof(T));
            string sql = "select * from " + Tabela(typeof(T)) + " where " + kljuc.Name + " = @id";
            return connection.Query<T>(sql, new { id = (object)id }, transaction, commandTimeout: commandTimeout).FirstOrDefault();
        }

        public static IEnumerable<T> GetAll<T>(this IDbConnection connection, IDbTransaction transaction = null, int? commandTimeout = null) where T : class
        {
            return connection.Query<T>("select * from " + Tabela(typeof(T)), null, transaction, commandTimeout: commandTimeout);
        }

        /// <summary>
        /// A list or array passed as T is written here as one entity, while Dapper.Contrib inserts
        /// each item in turn and returns how many it inserted.
        /// </summary>
        public static long Insert<T>(this IDbConnection connection, T entityToInsert, IDbTransaction transaction = null, int? commandTimeout = null) where T : class
        {
            Type tip = typeof(T);
            PropertyInfo kljuc = Kljuc(tip);
            bool generisan = kljuc.GetCustomAttribute<ExplicitKeyAttribute>() == null;
            List<PropertyInfo> kolone = ZaUpis(tip).Where(p => !generisan || p != kljuc).ToList();
            string sql = "insert into " + Tabela(tip) + " (" + string.Join(", ", kolone.Select(p => "[" + p.Name + "]")) +
                         ") values (" + string.Join(", ", kolone.Select(p => "@" + p.Name)) + ")";
            if (!generisan)
            {
                connection.Execute(sql, entityToInsert, transaction, commandTimeout);
                return 0;
            }

            string vrsta = connection.GetType().Name.ToLowerInvariant();
            object id;
            if (vrsta.Contains("oledb"))
            {
                connection.Execute(sql, entityToInsert, transaction, commandTimeout);
                id = connection.ExecuteScalar("select @@IDENTITY", null, transaction, commandTimeout);
            }
            else if (vrsta.Contains("sqlite"))
                id = connection.ExecuteScalar(sql + "; select last_insert_rowid()", entityToInsert, transaction, commandTimeout);
            else
                id = connection.ExecuteScalar(sql + "; select SCOPE_IDENTITY()", entityToInsert, transaction, commandTimeout);

            long novi = id == null || id is DBNull ? 0 : Convert.ToInt64(id);
            if (kljuc.CanWrite)
                kljuc.SetValue(entityToInsert, Convert.ChangeType(novi, Nullable.GetUnderlyingType(kljuc.PropertyType) ?? kljuc.PropertyType), null);
            return novi;
        }

        public static bool Update<T>(this IDbConnection connection, T entityToUpdate, IDbTransaction transaction = null, int? commandTimeout = null) where T : class
        {
            Type tip = typeof(T);
            PropertyInfo kljuc = Kljuc(tip);
            List<PropertyInfo> kolone = ZaUpis(tip).Where(p => p != kljuc).ToList();
            string sql = "update " + Tabela(tip) + " set " + string.Join(", ", kolone.Select(p => "[" + p.Name + "] = @" + p.Name)) +
                         " where [" + kljuc.Name + "] = @" + kljuc.Name;
            return connection.Execute(sql, entityToUpdate, transaction, commandTimeout) > 0;
        }

        /// <summary>
        /// A null entity is not checked here, while Dapper.Contrib throws an ArgumentException for
        /// it.
        /// </summary>
        public static bool Delete<T>(this IDbConnection connection, T entityToDelete, IDbTransaction transaction = null, int? commandTimeout = null) where T : class
        {
            PropertyInfo kljuc = Kljuc(typeof(T));
            string sql = "delete from " + Tabela(typeof(T)) + " where [" + kljuc.Name + "] = @" + kljuc.Name;
            return connection.Execute(sql, entityToDelete, transaction, commandTimeout) > 0;
        }

        private static string Tabela(Type tip)
        {
            return Tabele.GetOrAdd(tip, t => t.GetCustomAttribute<TableAttribute>(false)?.Name ?? t.Name + "s");
        }

        /// <summary>
        /// Only the first key found is used: a [Key] comes ahead of an [ExplicitKey], which comes
        /// ahead of a property named id. Update and Delete therefore match on that one column only.
        /// Dapper.Contrib instead filters on every key property, and its Get throws when there is
        /// more than one.
        /// </summary>
        private static PropertyInfo Kljuc(Type tip)
        {
            PropertyInfo[] sve = tip.GetProperties();
            PropertyInfo kljuc = sve.FirstOrDefault(p => p.GetCustomAttribute<KeyAttribute>() != null)
                                 ?? sve.FirstOrDefault(p => p.GetCustomAttribute<ExplicitKeyAttribute>() != null)
                                 ?? sve.FirstOrDefault(p => string.Equals(p.Name, "id", StringComparison.OrdinalIgnoreCase));
            if (kljuc == null)
                throw new DataException("Entity must have at least one [Key] or [ExplicitKey] property: " + tip.Name);
            return kljuc;
        }

        private static IEnumerable<PropertyInfo> ZaUpis(Type tip)
        {
            return tip.GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0
                                                  && (p.GetCustomAttribute<WriteAttribute>()?.Write ?? true)
                                                  && p.GetCustomAttribute<ComputedAttribute>() == null);
        }
    }
}
