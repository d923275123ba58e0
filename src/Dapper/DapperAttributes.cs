using System;

namespace Dapper
{
    using System.Data.Common;
    using System.Dynamic;

    /// <summary>
    /// The table name mapper for this POCO type
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class TableAttribute : Attribute
    {
        /// <summary>
        /// Create a Table mapping
        /// </summary>
        /// <param name="tableName">The name of this table in the database</param>
        public TableAttribute(string tableName)
        {
            // Stored as given; no check is made for null or empty names, so callers must pass the
            // real table name.
            Name = tableName;
        }

        /// <summary>
        /// The name of the table in the database
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// The DB schema in which the target resides
        /// </summary>
        public string Schema { get; set; }
    }

    /// <summary>
    /// The (database) column name mapper for this POCO property
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ColumnAttribute : Attribute
    {
        /// <summary>
        /// Create a Column mapping
        /// </summary>
        /// <param name="columnName">The name of this column in the database</param>
        public ColumnAttribute(string columnName)
        {
            // Stored unchanged; the mapper uses this name in place of the property name when
            // building column lists.
            Name = columnName;
        }

        /// <summary>
        /// The name of the column in the database
        /// </summary>
        public string Name { get; private set; }
    }

    /// <summary>
    /// Denotes the property as being a key in the database
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class KeyAttribute : Attribute
    {
    }

    /// <summary>
    /// Denotes the property as being explicitly not part of the database mapping
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class NotMappedAttribute : Attribute { }

    /// <summary>
    /// Denotes the property as being mandatory
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class RequiredAttribute : Attribute { }

    /// <summary>
    /// Denotes the allowance of a property to be inserted into
    /// A value of <c>True</c> means insert is allowed, <c>False</c> not allowed.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class EditableAttribute : Attribute
    {
        /// <summary>
        /// Create an Editable Attribute
        /// </summary>
        /// <param name="iseditable">Can the property be inserted into the database</param>
        public EditableAttribute(bool iseditable)
        {
            // True keeps the property in inserts and false drops it; the meaning is opposite to
            // ReadOnlyAttribute's flag.
            AllowEdit = iseditable;
        }

        /// <summary>
        /// Allow insert into database
        /// </summary>
        public bool AllowEdit { get; private set; }
    }

    /// <summary>
    /// Denotes the allowance of a property to be inserted or updated in the database.
    /// A value of <c>True</c> means insert and update are not allowed, <c>False</c> insert and update are allowed.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ReadOnlyAttribute : Attribute
    {
        /// <summary>
        /// Create a ReadOnly Attribute
        /// </summary>
        /// <param name="isReadOnly">Can the property be inserted into or updated in the database</param>
        public ReadOnlyAttribute(bool isReadOnly)
        {
            // True excludes the property from both inserts and updates, which is the inverse sense
            // of EditableAttribute.
            IsReadOnly = isReadOnly;
        }

        /// <summary>
        /// Property cannot be inserted or updated in the database
        /// </summary>
        public bool IsReadOnly { get; private set; }
    }

    /// <summary>
    /// Denotes the property as being ignorable by selects
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class IgnoreSelectAttribute : Attribute { }

    /// <summary>
    /// Denotes the insertable property as being ignorable by inserts
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class IgnoreInsertAttribute : Attribute { }

    /// <summary>
    /// Denotes the writeable property as being ignorable by updates
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class IgnoreUpdateAttribute : Attribute { }
}
