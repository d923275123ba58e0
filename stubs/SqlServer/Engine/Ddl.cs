// SQL Server stand-in: T-SQL DDL on SQLite: CREATE/ALTER TABLE (IDENTITY, constraints, multi-column ADD,
// ALTER COLUMN by table rebuild), views (nested joins, column types kept), procedures (stored and run by name),
// indexes, DROP.
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using SQLitePCL;

namespace SqlServerStandIn.Engine;

public sealed partial class Session
{
    // ---------------- column definitions ----------------

    sealed class ColSpec
    {
        public string Name;
        public SqlType Type;
        public bool Identity;
        public long Seed = 1;
        public bool NotNull, Pk, Unique;
        public string Default;      // SQLite expression text
        public string Collate;
        public string References;   // REFERENCES ... clause
        public string Computed;

        public string ToElement()
        {
            var sb = new StringBuilder(Q(Name));
            if (Computed != null) return sb.Append(" AS (").Append(Computed).Append(')').ToString();
            // An identity column always becomes SQLite's rowid key, INTEGER PRIMARY KEY
            // AUTOINCREMENT, whatever its declared type and without a DEFAULT, COLLATE or
            // REFERENCES part. In SQL Server an identity column keeps its declared type, such as
            // bigint or decimal, and is a key only when a PRIMARY KEY or UNIQUE constraint makes
            // it one.
            if (Identity) { sb.Append(" INTEGER PRIMARY KEY AUTOINCREMENT"); return sb.ToString(); }
            sb.Append(' ').Append(Type.ToSqliteDecl());
            if (NotNull || Pk) sb.Append(" NOT NULL");
            if (Default != null) sb.Append(" DEFAULT (").Append(Default).Append(')');
            if (Collate != null) sb.Append(" COLLATE ").Append(Collate);
            if (References != null) sb.Append(' ').Append(References);
            return sb.ToString();
        }
    }

    ColSpec BuildColumn(ColumnDefinition cd, Translator tr)
    {
        var c = new ColSpec { Name = cd.ColumnIdentifier.Value };
        if (cd.ComputedColumnExpression != null)
        {
            tr.Prepare(cd.ComputedColumnExpression);
            c.Computed = tr.Emit(cd.ComputedColumnExpression);
            return c;
        }
        var typeText = OriginalText(cd.DataType);
        c.Type = SqlType.Parse(typeText) ?? throw new SqlError(2715, $"Column, parameter, or variable #1: Cannot find data type {typeText}.");
        if (cd.IdentityOptions != null)
        {
            c.Identity = true;
            // Only the seed is read; the increment is ignored, so generated values step by one.
            // SQL Server honours IDENTITY(seed, increment): IDENTITY(1, 2) gives 1, 3, 5, while
            // here it gives 1, 2, 3.
            if (cd.IdentityOptions.IdentitySeed != null && long.TryParse(OriginalText(cd.IdentityOptions.IdentitySeed).Replace(" ", ""), out var seed)) c.Seed = seed;
        }
        c.Collate = c.Type.SqliteCollation;
        // Only two cases are told apart: a collation name containing _CS or _BIN becomes the
        // case-sensitive TSQL_CS, and any other name keeps the type's default collation. SQL
        // Server applies the named collation itself, including its accent and width rules.
        if (cd.Collation != null && (cd.Collation.Value.Contains("_CS") || cd.Collation.Value.Contains("_BIN"))) c.Collate = "TSQL_CS";
        if (cd.DefaultConstraint != null) c.Default = DefaultText(cd.DefaultConstraint.Expression, tr);
        foreach (var con in cd.Constraints)
        {
            switch (con)
            {
                case NullableConstraintDefinition n: c.NotNull = !n.Nullable; break;
                case UniqueConstraintDefinition u: if (u.IsPrimaryKey) c.Pk = true; else c.Unique = true; break;
                case ForeignKeyConstraintDefinition fk: ValidateForeignKey(fk); c.References = ReferencesClause(fk); break;
                case DefaultConstraintDefinition dc: c.Default = DefaultText(dc.Expression, tr); break;
            }
        }
        return c;
    }

    string DefaultText(ScalarExpression e, Translator tr)
    {
        tr.Prepare(e);
        return tr.Emit(e);
    }

    static string ReferencesClause(ForeignKeyConstraintDefinition fk)
    {
        var sb = new StringBuilder("REFERENCES ").Append(Q(fk.ReferenceTableName.BaseIdentifier.Value));
        if (fk.ReferencedTableColumns.Count > 0) sb.Append(" (").Append(string.Join(", ", fk.ReferencedTableColumns.Select(c => Q(c.Value)))).Append(')');
        sb.Append(Action(" ON DELETE ", fk.DeleteAction)).Append(Action(" ON UPDATE ", fk.UpdateAction));
        return sb.ToString();
    }

    static string Action(string prefix, DeleteUpdateAction a) => a switch
    {
        DeleteUpdateAction.Cascade => prefix + "CASCADE",
        DeleteUpdateAction.SetNull => prefix + "SET NULL",
        DeleteUpdateAction.SetDefault => prefix + "SET DEFAULT",
        _ => ""
    };

    static string ColList(IEnumerable<ColumnWithSortOrder> cols) =>
        string.Join(", ", cols.Select(c => Q(c.Column.MultiPartIdentifier.Identifiers.Last().Value)));

    string ConstraintElement(ConstraintDefinition con, string table, List<ColSpec> cols)
    {
        var name = con.ConstraintIdentifier?.Value;
        var prefix = name != null ? $"CONSTRAINT {Q(name)} " : "";
        switch (con)
        {
            case UniqueConstraintDefinition u:
                {
                    var list = u.Columns.Select(c => c.Column.MultiPartIdentifier.Identifiers.Last().Value).ToList();
                    var ident = cols?.FirstOrDefault(c => c.Identity);
                    if (u.IsPrimaryKey && ident != null && list.Count == 1 && list[0].Equals(ident.Name, StringComparison.OrdinalIgnoreCase))
                        return null; // the identity column is the rowid primary key already
                    if (u.IsPrimaryKey && ident == null)
                    {
                        if (cols != null) foreach (var c in cols) if (list.Contains(c.Name, StringComparer.OrdinalIgnoreCase)) c.NotNull = true;
                        return prefix + "PRIMARY KEY (" + ColList(u.Columns) + ")";
                    }
                    // When the table has an identity column, a table-level primary key on any
                    // other columns becomes a UNIQUE constraint, and its columns are not made NOT
                    // NULL. In SQL Server it stays the primary key, and the identity column is not
                    // a key unless declared so.
                    return prefix + "UNIQUE (" + ColList(u.Columns) + ")";
                }
            case ForeignKeyConstraintDefinition fk:
                if (!table.StartsWith("#")) ValidateForeignKey(fk);
                return prefix + "FOREIGN KEY (" + string.Join(", ", fk.Columns.Select(c => Q(c.Value))) + ") " + ReferencesClause(fk);
        }
        // Any other table constraint, such as CHECK, gives null, so it is left out of the table
        // and never enforced. SQL Server enforces CHECK constraints on every insert and update.
        return null;
    }

    // ---------------- CREATE TABLE ----------------

    string creatingTable;

    void CreateTable(CreateTableStatement st, Ctx ctx)
    {
        var name = st.SchemaObjectName.BaseIdentifier.Value;
        creatingTable = name;
        bool temp = name.StartsWith("#");
        var tr = new Translator(st, new Cat(this, ctx));
        var cols = st.Definition.ColumnDefinitions.Select(cd => BuildColumn(cd, tr)).ToList();
        var elements = new List<string>();
        var extra = new List<string>();
        var constraints = new List<string>();
        foreach (var con in st.Definition.TableConstraints)
        {
            if (con is DefaultConstraintDefinition dc && dc.Column != null)
            {
                var c = cols.FirstOrDefault(x => x.Name.Equals(dc.Column.Value, StringComparison.OrdinalIgnoreCase));
                if (c != null) c.Default = DefaultText(dc.Expression, tr);
                continue;
            }
            var el = ConstraintElement(con, name, cols);
            if (el != null) constraints.Add(el);
        }
        var ident = cols.FirstOrDefault(c => c.Identity);
        var pkCols = cols.Where(c => c.Pk && !c.Identity).ToList();
        foreach (var c in cols)
        {
            // Two or more column-level PRIMARY KEY columns, or one beside an identity column, are
            // each turned into a NOT NULL UNIQUE column. SQL Server rejects more than one PRIMARY
            // KEY constraint on a table with error 8110, and keeps a single declared primary key
            // as the key even when an identity column exists.
            if (c.Pk && !c.Identity && (ident != null || pkCols.Count > 1)) { c.Pk = false; c.NotNull = true; c.Unique = true; }
            var e = c.ToElement();
            if (c.Pk && !c.Identity) e += " PRIMARY KEY";
            if (c.Unique) e += " UNIQUE";
            elements.Add(e);
        }
        elements.AddRange(constraints);
        var sql = $"CREATE {(temp ? "TEMP " : "")}TABLE {Q(name)} (\n  " + string.Join(",\n  ", elements) + "\n)";
        Exec(sql);
        if (ident != null && ident.Seed != 1)
            Exec($"INSERT INTO {(temp ? "temp." : "")}sqlite_sequence(name, seq) VALUES('{name.Replace("'", "''")}', {ident.Seed - 1})");
        foreach (var ix in st.Definition.Indexes)
        {
            var ixName = ix.Name?.Value ?? $"IX_{name}_{Guid.NewGuid():N}";
            Exec($"CREATE {(ix.Unique ? "UNIQUE " : "")}INDEX {Q(ixName)} ON {Q(name)} ({ColList(ix.Columns)})");
        }
        InvalidateCatalog();
    }

    // ---------------- ALTER TABLE ----------------

    void AlterAdd(AlterTableAddTableElementStatement st, Ctx ctx)
    {
        var table = st.SchemaObjectName.BaseIdentifier.Value;
        RequireTable(table);
        var tr = new Translator(st, new Cat(this, ctx));
        foreach (var cd in st.Definition.ColumnDefinitions)
        {
            var c = BuildColumn(cd, tr);
            if (TableColumns(table)?.Any(x => x.Item1.Equals(c.Name, StringComparison.OrdinalIgnoreCase)) == true)
                throw new SqlError(2705, $"Column names in each table must be unique. Column name '{c.Name}' in table '{table}' is specified more than once.");
            bool simple = !c.Identity && !c.Pk && !c.Unique && (!c.NotNull || c.Default != null) && c.Computed == null;
            bool done = false;
            if (simple)
            {
                try { Exec($"ALTER TABLE {Q(table)} ADD COLUMN {c.ToElement()}"); done = true; }
                catch (SqlError) { }
            }
            if (!done)
            {
                if (c.NotNull && c.Default == null && !c.Identity && Query($"SELECT 1 FROM {Q(table)} LIMIT 1").Count > 0)
                    throw new SqlError(4901, $"ALTER TABLE only allows columns to be added that can contain nulls, or have a DEFAULT definition specified, or the column being added is an identity or timestamp column, or alternatively if none of the previous conditions are satisfied the table must be empty to allow addition of this column. Column '{c.Name}' cannot be added to non-empty table '{table}' because it does not satisfy these conditions.");
                Rebuild(table, els =>
                {
                    if (c.Identity)
                    {
                        // only one rowid key: a former primary key becomes a unique constraint
                        for (int i = 0; i < els.Count; i++)
                        {
                            els[i] = Regex.Replace(els[i], @"\bPRIMARY KEY\b(?!\s*AUTOINCREMENT)(\s*\()", "UNIQUE$1", RegexOptions.IgnoreCase);
                            els[i] = Regex.Replace(els[i], @"\s+PRIMARY KEY\s*$", " UNIQUE", RegexOptions.IgnoreCase);
                        }
                    }
                    var e = c.ToElement() + (c.Pk && !c.Identity ? " PRIMARY KEY" : "") + (c.Unique ? " UNIQUE" : "");
                    int firstConstraint = els.FindIndex(x => !IsColumnElement(x));
                    if (firstConstraint < 0) els.Add(e); else els.Insert(firstConstraint, e);
                });
            }
            InvalidateCatalog();
        }
        foreach (var con in st.Definition.TableConstraints)
        {
            switch (con)
            {
                case UniqueConstraintDefinition u:
                    {
                        var cname = u.ConstraintIdentifier?.Value ?? $"{(u.IsPrimaryKey ? "PK" : "UQ")}_{table}";
                        var list = u.Columns.Select(c => c.Column.MultiPartIdentifier.Identifiers.Last().Value).ToList();
                        if (u.IsPrimaryKey)
                        {
                            var pk = PrimaryKeyColumns(table);
                            if (pk.Count > 0 && pk.SequenceEqual(list, StringComparer.OrdinalIgnoreCase)) break; // identity column: already the rowid key
                            if (pk.Count > 0 && !IsRowidKey(table)) throw new SqlError(1779, $"Table '{table}' already has a primary key defined on it.");
                        }
                        // A primary key added here becomes only a unique index. Its columns are
                        // not made NOT NULL, and PrimaryKeyColumns does not see it, so a second
                        // ADD PRIMARY KEY also succeeds. SQL Server makes it the table's primary
                        // key, requires non-null columns and refuses a second one with error 1779.
                        Exec($"CREATE UNIQUE INDEX {Q(cname)} ON {Q(table)} ({ColList(u.Columns)})");
                        break;
                    }
                case ForeignKeyConstraintDefinition fk:
                    {
                        var el = ConstraintElement(fk, table, null);
                        Rebuild(table, els => els.Add(el));
                        break;
                    }
                case DefaultConstraintDefinition dc:
                    {
                        var colName = dc.Column.Value;
                        var def = DefaultText(dc.Expression, tr);
                        Rebuild(table, els =>
                        {
                            int i = els.FindIndex(e => ElementName(e)?.Equals(colName, StringComparison.OrdinalIgnoreCase) == true);
                            if (i < 0) throw new SqlError(1752, $"Column '{colName}' in table '{table}' is invalid for creating a default constraint.");
                            els[i] = SetDefault(els[i], def);
                        });
                        break;
                    }
                // CHECK constraints are accepted and not enforced
            }
        }
        InvalidateCatalog();
    }

    List<string> PrimaryKeyColumns(string table) =>
        Query("SELECT name FROM pragma_table_info(?1) WHERE pk > 0 ORDER BY pk", table).Select(r => (string)r[0]).ToList();

    bool IsRowidKey(string table) =>
        Query("SELECT 1 FROM pragma_table_info(?1) WHERE pk = 1 AND upper(type) = 'INTEGER'", table).Count > 0
        && Query("SELECT 1 FROM pragma_table_info(?1) WHERE pk > 1", table).Count == 0;

    /// <summary>SQL Server refuses a foreign key whose referenced columns are not a primary key or unique.</summary>
    void ValidateForeignKey(ForeignKeyConstraintDefinition fk)
    {
        var parent = fk.ReferenceTableName.BaseIdentifier.Value;
        if (parent.Equals(creatingTable, StringComparison.OrdinalIgnoreCase)) return;
        if (!TableExists(parent))
            throw new SqlError(1767, $"Foreign key '{fk.ConstraintIdentifier?.Value}' references invalid table '{parent}'.");
        var cols = fk.ReferencedTableColumns.Select(c => c.Value).ToList();
        var pk = PrimaryKeyColumns(parent);
        if (cols.Count == 0) { if (pk.Count > 0) return; }
        else
        {
            if (pk.Count == cols.Count && pk.All(p => cols.Contains(p, StringComparer.OrdinalIgnoreCase))) return;
            foreach (var ix in Query("SELECT name FROM pragma_index_list(?1) WHERE \"unique\" = 1", parent))
            {
                var ic = Query("SELECT name FROM pragma_index_info(?1)", (string)ix[0]).Select(r => (string)r[0]).ToList();
                if (ic.Count == cols.Count && ic.All(p => cols.Contains(p, StringComparer.OrdinalIgnoreCase))) return;
            }
        }
        throw new SqlError(1776, $"There are no primary or candidate keys in the referenced table '{parent}' that match the referencing column list in the foreign key '{fk.ConstraintIdentifier?.Value}'.");
    }

    void RequireTable(string table)
    {
        if (!TableExists(table)) throw new SqlError(4902, $"Cannot find the object \"{table}\" because it does not exist or you do not have permissions.");
    }

    void AlterColumn(AlterTableAlterColumnStatement st, Ctx ctx)
    {
        var table = st.SchemaObjectName.BaseIdentifier.Value;
        RequireTable(table);
        var colName = st.ColumnIdentifier.Value;
        if (st.DataType == null) return; // ADD/DROP ROWGUIDCOL, PERSISTED ...
        var t = SqlType.Parse(OriginalText(st.DataType)) ?? throw new SqlError(2715, $"Cannot find data type {OriginalText(st.DataType)}.");
        bool notNull = st.AlterTableAlterColumnOption == AlterTableAlterColumnOption.NotNull;
        var cols = TableColumns(table);
        var cur = cols?.FirstOrDefault(c => c.Item1.Equals(colName, StringComparison.OrdinalIgnoreCase));
        if (cur?.Item1 == null) throw new SqlError(4924, $"ALTER TABLE ALTER COLUMN failed because column '{colName}' does not exist in table '{table}'.");
        string collate = t.SqliteCollation;
        if (st.Collation != null && (st.Collation.Value.Contains("_CS") || st.Collation.Value.Contains("_BIN"))) collate = "TSQL_CS";
        Rebuild(table, els =>
        {
            int i = els.FindIndex(e => ElementName(e)?.Equals(colName, StringComparison.OrdinalIgnoreCase) == true);
            if (i < 0) return;
            var e = els[i];
            if (Regex.IsMatch(e, @"INTEGER PRIMARY KEY", RegexOptions.IgnoreCase)) return; // identity stays
            var m = Regex.Match(e, @"^\s*(""(?:[^""]|"""")+""|\S+)\s+(\S+?(?:\([^)]*\))?)(\s.*)?$", RegexOptions.Singleline);
            if (!m.Success) return;
            var rest = m.Groups[3].Success ? m.Groups[3].Value : "";
            bool pk = Regex.IsMatch(rest, @"\bPRIMARY KEY\b", RegexOptions.IgnoreCase);
            rest = Regex.Replace(rest, @"\s+NOT NULL\b", "", RegexOptions.IgnoreCase);
            rest = Regex.Replace(rest, @"\s+COLLATE\s+\w+", "", RegexOptions.IgnoreCase);
            var sb = new StringBuilder(m.Groups[1].Value).Append(' ').Append(t.ToSqliteDecl());
            if (notNull || pk) sb.Append(" NOT NULL");
            sb.Append(rest);
            if (collate != null) sb.Append(" COLLATE ").Append(collate);
            els[i] = sb.ToString();
        }, convert: (colName, t));
        InvalidateCatalog();
    }

    void AlterDrop(AlterTableDropTableElementStatement st, Ctx ctx)
    {
        var table = st.SchemaObjectName.BaseIdentifier.Value;
        foreach (var el in st.AlterTableDropTableElements)
        {
            var n = el.Name.Value;
            switch (el.TableElementType)
            {
                case TableElementType.Column:
                    if (el.IsIfExists && TableColumns(table)?.Any(c => c.Item1.Equals(n, StringComparison.OrdinalIgnoreCase)) != true) break;
                    // When SQLite refuses the drop, the table is rebuilt without the column. A
                    // column that still has a default or belongs to an index is therefore dropped
                    // anyway, and an index that cannot be recreated is lost without an error. A
                    // name that is no column at all also ends without error. SQL Server refuses
                    // both: it fails while a constraint or index depends on the column, and error
                    // 4924 for a missing one.
                    try { Exec($"ALTER TABLE {Q(table)} DROP COLUMN {Q(n)}"); }
                    catch (SqlError)
                    {
                        Rebuild(table, els => els.RemoveAll(e => ElementName(e)?.Equals(n, StringComparison.OrdinalIgnoreCase) == true));
                    }
                    break;
                default:
                    // constraint: a unique index of that name, or a named table constraint
                    if (Query("SELECT 1 FROM sqlite_master WHERE type = 'index' AND name = ?1 COLLATE NOCASE AND sql IS NOT NULL", n).Count > 0)
                        Exec($"DROP INDEX {Q(n)}");
                    else
                    {
                        // A name found neither as a unique index nor as a CONSTRAINT element
                        // changes nothing and raises no error, where SQL Server fails for an
                        // unknown constraint. Column-level constraint names, including named
                        // defaults, are not kept by ToElement, so dropping such a constraint
                        // leaves the default in place.
                        var sql = Query("SELECT sql FROM sqlite_master WHERE type = 'table' AND name = ?1 COLLATE NOCASE", table);
                        if (sql.Count > 0 && ((string)sql[0][0]).Contains($"CONSTRAINT {Q(n)}", StringComparison.OrdinalIgnoreCase))
                            Rebuild(table, els => els.RemoveAll(e => e.TrimStart().StartsWith($"CONSTRAINT {Q(n)}", StringComparison.OrdinalIgnoreCase)));
                    }
                    break;
            }
        }
        InvalidateCatalog();
    }

    static string SetDefault(string element, string def)
    {
        // remove an existing DEFAULT (...) and add the new one before COLLATE/REFERENCES
        int i = element.IndexOf(" DEFAULT (", StringComparison.OrdinalIgnoreCase);
        if (i >= 0)
        {
            int depth = 0, j = i + 9;
            for (; j < element.Length; j++)
            {
                if (element[j] == '(') depth++;
                else if (element[j] == ')') { depth--; if (depth == 0) break; }
                else if (element[j] == '\'') { j = element.IndexOf('\'', j + 1); if (j < 0) break; }
            }
            element = element.Remove(i, Math.Min(element.Length, j + 1) - i);
        }
        var m = Regex.Match(element, @"\s(COLLATE|REFERENCES|PRIMARY KEY|UNIQUE)\b", RegexOptions.IgnoreCase);
        var ins = " DEFAULT (" + def + ")";
        return m.Success ? element.Insert(m.Index, ins) : element + ins;
    }

    static readonly HashSet<string> ConstraintWords = new(StringComparer.OrdinalIgnoreCase) { "CONSTRAINT", "PRIMARY", "UNIQUE", "FOREIGN", "CHECK" };

    static bool IsColumnElement(string e)
    {
        var t = e.TrimStart();
        var w = Regex.Match(t, @"^\w+").Value;
        return !(w.Length > 0 && ConstraintWords.Contains(w) && !t.StartsWith("\""));
    }

    static string ElementName(string e)
    {
        if (!IsColumnElement(e)) return null;
        var t = e.TrimStart();
        if (t.StartsWith("\"")) { int end = t.IndexOf('"', 1); while (end > 0 && end + 1 < t.Length && t[end + 1] == '"') end = t.IndexOf('"', end + 2); return t[1..end].Replace("\"\"", "\""); }
        if (t.StartsWith("[")) return t[1..t.IndexOf(']')];
        return Regex.Match(t, @"^[^\s(]+").Value;
    }

    static List<string> SplitElements(string body)
    {
        var list = new List<string>();
        int depth = 0, start = 0;
        for (int i = 0; i < body.Length; i++)
        {
            char ch = body[i];
            if (ch == '\'' || ch == '"' || ch == '[' || ch == '`')
            {
                char close = ch == '[' ? ']' : ch;
                int j = body.IndexOf(close, i + 1);
                i = j < 0 ? body.Length : j;
                continue;
            }
            if (ch == '(') depth++;
            else if (ch == ')') depth--;
            else if (ch == ',' && depth == 0) { list.Add(body[start..i].Trim()); start = i + 1; }
        }
        var last = body[start..].Trim();
        if (last.Length > 0) list.Add(last);
        return list;
    }

    /// <summary>Recreates a table with edited column/constraint elements, keeping its rows, indexes and sequence.</summary>
    void Rebuild(string table, Action<List<string>> edit, (string col, SqlType type)? convert = null)
    {
        var rows = Query("SELECT name, sql FROM sqlite_master WHERE type = 'table' AND name = ?1 COLLATE NOCASE", table);
        if (rows.Count == 0) throw new SqlError(4902, $"Cannot find the object \"{table}\" because it does not exist or you do not have permissions.");
        var realName = (string)rows[0][0];
        var sql = (string)rows[0][1];
        int open = sql.IndexOf('(');
        int close = sql.LastIndexOf(')');
        var els = SplitElements(sql.Substring(open + 1, close - open - 1));
        var oldCols = els.Select(ElementName).Where(n => n != null).ToList();
        edit(els);
        var newCols = els.Select(ElementName).Where(n => n != null).ToList();
        var common = oldCols.Where(o => newCols.Contains(o, StringComparer.OrdinalIgnoreCase)).ToList();
        var indexes = Query("SELECT sql FROM sqlite_master WHERE type = 'index' AND tbl_name = ?1 AND sql IS NOT NULL", realName).Select(r => (string)r[0]).ToList();
        var seq = TableExists("sqlite_sequence") ? Query("SELECT seq FROM sqlite_sequence WHERE name = ?1", realName) : new List<object[]>();
        var tmp = "__tsql_new_" + realName;
        bool ownTran = TranCount == 0;
        if (ownTran) Exec("PRAGMA foreign_keys=OFF");
        Exec("PRAGMA legacy_alter_table=ON");
        try
        {
            if (ownTran) Exec("BEGIN IMMEDIATE");
            try
            {
                Exec($"CREATE TABLE {Q(tmp)} (\n  " + string.Join(",\n  ", els) + "\n)");
                var selectList = common.Select(c =>
                    convert != null && c.Equals(convert.Value.col, StringComparison.OrdinalIgnoreCase)
                        ? $"tsql_convert('{convert.Value.type}', {Q(c)})" : Q(c));
                if (common.Count > 0)
                    Exec($"INSERT INTO {Q(tmp)} ({string.Join(", ", common.Select(Q))}) SELECT {string.Join(", ", selectList)} FROM {Q(realName)}");
                Exec($"DROP TABLE {Q(realName)}");
                Exec($"ALTER TABLE {Q(tmp)} RENAME TO {Q(realName)}");
                foreach (var ix in indexes)
                {
                    try { Exec(ix); } catch (SqlError) { }
                }
                if (seq.Count > 0)
                    Exec($"UPDATE sqlite_sequence SET seq = max(seq, {Values.ToInt64(seq[0][0])}) WHERE name = '{realName.Replace("'", "''")}'");
                if (ownTran) Exec("COMMIT");
            }
            catch
            {
                if (ownTran) try { Exec("ROLLBACK"); } catch { }
                throw;
            }
        }
        finally
        {
            Exec("PRAGMA legacy_alter_table=OFF");
            if (ownTran) Exec("PRAGMA foreign_keys=ON");
        }
        InvalidateCatalog();
    }

    // ---------------- views, procedures, indexes, drop ----------------

    void CreateView(SchemaObjectName nameObj, IList<Identifier> columns, SelectStatement select, TSqlStatement whole, bool replace, Ctx ctx)
    {
        var name = nameObj.BaseIdentifier.Value;
        var tr = new Translator(select, new Cat(this, ctx));
        var body = tr.Translate(select);
        var hints = tr.SelectHints(select.QueryExpression);
        var colText = columns.Count > 0 ? " (" + string.Join(", ", columns.Select(c => Q(c.Value))) + ")" : "";
        if (replace)
        {
            Exec($"DROP VIEW IF EXISTS {Q(name)}");
            Exec($"DELETE FROM __tsql_modules WHERE name = '{name.Replace("'", "''")}' AND type = 'V'");
        }
        Exec($"CREATE VIEW {Q(name)}{colText} AS {body}");
        var types = new StringBuilder();
        if (hints != null)
            for (int i = 0; i < hints.Count; i++)
            {
                var n = columns.Count > i ? columns[i].Value : hints[i].Name;
                if (n != null && hints[i].Type != null) types.Append(n).Append('\t').Append(hints[i].Type).Append('\n');
            }
        Query("INSERT OR REPLACE INTO __tsql_modules(name, type, definition, coltypes) VALUES(?1, 'V', ?2, ?3)", name, SourceText(whole), types.ToString());
        InvalidateCatalog();
    }

    void CreateProcedure(ProcedureStatementBodyBase st, bool replace, Ctx ctx)
    {
        var name = st switch
        {
            CreateProcedureStatement c => c.ProcedureReference.Name.BaseIdentifier.Value,
            AlterProcedureStatement a => a.ProcedureReference.Name.BaseIdentifier.Value,
            CreateOrAlterProcedureStatement ca => ca.ProcedureReference.Name.BaseIdentifier.Value,
            _ => throw new SqlError(40000, "procedure")
        };
        var exists = Query("SELECT 1 FROM __tsql_modules WHERE name = ?1 AND type = 'P'", name).Count > 0;
        if (exists && !replace) throw new SqlError(2714, $"There is already an object named '{name}' in the database.");
        if (!exists && st is AlterProcedureStatement) throw new SqlError(208, $"Invalid object name '{name}'.");
        var text = SourceText(st);
        // store it as a CREATE so it parses the same way when run
        text = Regex.Replace(text, @"^\s*(ALTER|CREATE\s+OR\s+ALTER)\s+", "CREATE ", RegexOptions.IgnoreCase);
        Query("INSERT OR REPLACE INTO __tsql_modules(name, type, definition, coltypes) VALUES(?1, 'P', ?2, NULL)", name, text);
    }

    void CreateIndex(CreateIndexStatement st, Ctx ctx)
    {
        var table = st.OnName.BaseIdentifier.Value;
        var name = st.Name.Value;
        string where = "";
        if (st.FilterPredicate != null)
        {
            var tr = new Translator(st, new Cat(this, ctx));
            tr.Prepare(st.FilterPredicate);
            where = " WHERE " + tr.Emit(st.FilterPredicate);
        }
        var cols = string.Join(", ", st.Columns.Select(c => Q(c.Column.MultiPartIdentifier.Identifiers.Last().Value) + (c.SortOrder == SortOrder.Descending ? " DESC" : "")));
        Exec($"CREATE {(st.Unique ? "UNIQUE " : "")}INDEX {Q(name)} ON {Q(table)} ({cols}){where}");
    }

    void DropObjects(IEnumerable<SchemaObjectName> names, string kind, bool ifExists)
    {
        foreach (var o in names)
        {
            var n = o.BaseIdentifier.Value;
            switch (kind)
            {
                case "TABLE":
                    if (!TableExists(n)) { if (ifExists) continue; throw new SqlError(3701, $"Cannot drop the table '{n}', because it does not exist or you do not have permission."); }
                    Exec($"DROP TABLE {Q(n)}");
                    break;
                case "VIEW":
                    if (Query("SELECT 1 FROM sqlite_master WHERE type = 'view' AND name = ?1 COLLATE NOCASE", n).Count == 0)
                    { if (ifExists) continue; throw new SqlError(3701, $"Cannot drop the view '{n}', because it does not exist or you do not have permission."); }
                    Exec($"DROP VIEW {Q(n)}");
                    Query("DELETE FROM __tsql_modules WHERE name = ?1 AND type = 'V'", n);
                    break;
                case "PROCEDURE":
                    if (Query("SELECT 1 FROM __tsql_modules WHERE name = ?1 AND type = 'P'", n).Count == 0)
                    { if (ifExists) continue; throw new SqlError(3701, $"Cannot drop the procedure '{n}', because it does not exist or you do not have permission."); }
                    Query("DELETE FROM __tsql_modules WHERE name = ?1 AND type = 'P'", n);
                    break;
            }
        }
        InvalidateCatalog();
    }

    void DropIndex(DropIndexStatement st)
    {
        foreach (var c in st.DropIndexClauses)
        {
            string n = c switch
            {
                DropIndexClause d => d.Index.Value,
                BackwardsCompatibleDropIndexClause b => b.Index.ChildIdentifier?.Value ?? b.Index.BaseIdentifier.Value,
                _ => null
            };
            if (n == null) continue;
            if (st.IsIfExists && Query("SELECT 1 FROM sqlite_master WHERE type = 'index' AND name = ?1 COLLATE NOCASE", n).Count == 0) continue;
            Exec($"DROP INDEX {Q(n)}");
        }
    }
}
