/*
 * Provides typed row access for the Izvjestaj DataSet, and switches off the missing-XML-comment
 * warning 1591 until the matching restore at the end. Each row class keeps its typed table in a
 * field set by its constructor, and reads or writes columns through the DataRow indexer by
 * unboxing to the column's CLR type. Getters of value-typed columns that may hold DBNull rethrow
 * the unboxing failure as StrongTypingException, so callers test the paired Is...Null method
 * first, and Set...Null stores DBNull. UkupnoRow reaches its TeretOsiguraonika and TeretIsplatioca
 * rows, and PojedinacniObracunRow reaches its Unos rows, through relations looked up by name on
 * every call.
 */
#pragma warning disable 1591

namespace Plate.Obrasci.SnimiXml {
    
    
    public partial class Izvjestaj : global::System.Data.DataSet {
        public partial class PoslodavacRow : global::System.Data.DataRow {
            
            /// <summary>
            /// Returns true when the cell stores DBNull, which is exactly what
            /// Set_Poslodavac_NazivNull below writes. The column object is taken from the
            /// tablePoslodavac field, so the answer always refers to this row's own table.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_Poslodavac_NazivNull() {
                // DataRow.IsNull reads the current version of the row. If the row is deleted,
                // there is no current value and the DataRow throws instead of answering.
                return this.IsNull(this.tablePoslodavac._Poslodavac_NazivColumn);
            }
            
            /// <summary>
            /// Clears the cell by writing Convert.DBNull through the indexer. If the column does
            /// not allow DBNull, the DataRow rejects the write with an exception and the old value
            /// stays.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_Poslodavac_NazivNull() {
                this[this.tablePoslodavac._Poslodavac_NazivColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Use this test before reading the value, so that a DBNull cell is handled as a
            /// missing value rather than met as a cast failure.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_Poslodavac_TelefonNull() {
                return this.IsNull(this.tablePoslodavac._Poslodavac_TelefonColumn);
            }
            
            /// <summary>
            /// Stores DBNull, after which Is_Poslodavac_TelefonNull returns true until a non-null
            /// value is written back through the indexer.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_Poslodavac_TelefonNull() {
                this[this.tablePoslodavac._Poslodavac_TelefonColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Same pattern as the other Poslodavac columns: true only for DBNull, the marker
            /// written by the paired Set method.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_Poslodavac_EmailNull() {
                return this.IsNull(this.tablePoslodavac._Poslodavac_EmailColumn);
            }
            
            /// <summary>
            /// Writes DBNull through the indexer. The change goes through the normal DataRow edit
            /// path, so the row state can change just as it does for any other write.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_Poslodavac_EmailNull() {
                this[this.tablePoslodavac._Poslodavac_EmailColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Checks the full-name column separately from the short-name column above. Either one
            /// can be null while the other holds a value.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_Poslodavac_PunNazivNull() {
                return this.IsNull(this.tablePoslodavac._Poslodavac_PunNazivColumn);
            }
            
            /// <summary>
            /// Clears only the _Poslodavac_PunNaziv cell and leaves the other Poslodavac columns of
            /// the row untouched.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_Poslodavac_PunNazivNull() {
                this[this.tablePoslodavac._Poslodavac_PunNazivColumn] = global::System.Convert.DBNull;
            }
        }

        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class UkupnoRow : global::System.Data.DataRow {
            
            /// <summary>
            /// Typed view of this.Table, cached once in the constructor so that each accessor can
            /// reach column objects such as _Ukupno_BrojLicaColumn without casting the table again.
            /// </summary>
            private UkupnoDataTable tableUkupno;
            
            /// <summary>
            /// Internal, so new rows come from a DataRowBuilder inside this assembly. The cast in
            /// the body assumes the builder's table is an UkupnoDataTable and throws
            /// InvalidCastException for any other table.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal UkupnoRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableUkupno = ((UkupnoDataTable)(this.Table));
            }
            
            /// <summary>
            /// Unboxes the stored object directly to uint, so the boxed value must be exactly a
            /// uint. Any failed unbox, whether from DBNull or from another boxed type, comes out as
            /// StrongTypingException, with the original exception as its InnerException.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public uint _Ukupno_BrojLica {
                get {
                    try {
                        return ((uint)(this[this.tableUkupno._Ukupno_BrojLicaColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Ukupno-BrojLica\' in table \'Ukupno\' is DBNull.", e);
                    }
                }
                // Boxes the uint and hands it to the indexer, which checks it against the column's
                // DataType and constraints before storing it.
                set {
                    this[this.tableUkupno._Ukupno_BrojLicaColumn] = value;
                }
            }
            
            /// <summary>
            /// Example: a cell holding 1250.50m returns 1250.50. After Set_Ukupno_BrutoIznosNull,
            /// the same read throws StrongTypingException, so test Is_Ukupno_BrutoIznosNull first
            /// when the total may be absent.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal _Ukupno_BrutoIznos {
                get {
                    try {
                        return ((decimal)(this[this.tableUkupno._Ukupno_BrutoIznosColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Ukupno-BrutoIznos\' in table \'Ukupno\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUkupno._Ukupno_BrutoIznosColumn] = value;
                }
            }
            
            /// <summary>
            /// This getter has no catch, so a DBNull cell comes out as a plain InvalidCastException
            /// rather than StrongTypingException. UkupnoRow offers no IsUkupno_IdNull or
            /// SetUkupno_IdNull for this column.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Ukupno_Id {
                get {
                    return ((int)(this[this.tableUkupno.Ukupno_IdColumn]));
                }
                // Writing a new id does not by itself rewrite the Ukupno_Id values already stored
                // in child rows. Any such effect depends on the relation's constraint settings.
                set {
                    this[this.tableUkupno.Ukupno_IdColumn] = value;
                }
            }
            
            /// <summary>
            /// True when the count cell holds DBNull. The _Ukupno_BrojLica getter throws in exactly
            /// that case.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_Ukupno_BrojLicaNull() {
                return this.IsNull(this.tableUkupno._Ukupno_BrojLicaColumn);
            }
            
            /// <summary>
            /// Marks the count as missing. Later reads of _Ukupno_BrojLica throw until a uint is
            /// stored again.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_Ukupno_BrojLicaNull() {
                this[this.tableUkupno._Ukupno_BrojLicaColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Guard for the _Ukupno_BrutoIznos getter: check this first whenever the amount may
            /// not have been filled in.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_Ukupno_BrutoIznosNull() {
                return this.IsNull(this.tableUkupno._Ukupno_BrutoIznosColumn);
            }
            
            /// <summary>
            /// Stores DBNull in the amount cell. Note that this differs from storing 0m, which
            /// reads back as a normal value.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_Ukupno_BrutoIznosNull() {
                this[this.tableUkupno._Ukupno_BrutoIznosColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Looks up the Ukupno_TeretOsiguraonika relation by name on each call. When the table
            /// has no child relation of that name, returns a new empty array instead of null, so
            /// callers can loop without a check.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public TeretOsiguraonikaRow[] GetTeretOsiguraonikaRows() {
                if ((this.Table.ChildRelations["Ukupno_TeretOsiguraonika"] == null)) {
                    return new TeretOsiguraonikaRow[0];
                }
                else {
                    // GetChildRows returns a DataRow[]. The cast to TeretOsiguraonikaRow[]
                    // succeeds only when the runtime element type of the returned array is
                    // TeretOsiguraonikaRow, because an array cast does not convert its elements.
                    return ((TeretOsiguraonikaRow[])(base.GetChildRows(this.Table.ChildRelations["Ukupno_TeretOsiguraonika"])));
                }
            }
            
            /// <summary>
            /// Mirrors GetTeretOsiguraonikaRows through the Ukupno_TeretIsplatioca relation. A
            /// missing relation yields an empty array, and a row with no matching children also
            /// yields an empty array.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public TeretIsplatiocaRow[] GetTeretIsplatiocaRows() {
                if ((this.Table.ChildRelations["Ukupno_TeretIsplatioca"] == null)) {
                    return new TeretIsplatiocaRow[0];
                }
                else {
                    // The result is a new array, so adding or removing rows later does not change
                    // an array already returned. Call again to see current children.
                    return ((TeretIsplatiocaRow[])(base.GetChildRows(this.Table.ChildRelations["Ukupno_TeretIsplatioca"])));
                }
            }
        }

        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class TeretOsiguraonikaRow : global::System.Data.DataRow {
            
            /// <summary>
            /// Cached typed table. Every property below reads its column object from it rather than
            /// looking columns up by name.
            /// </summary>
            private TeretOsiguraonikaDataTable tableTeretOsiguraonika;
            
            /// <summary>
            /// The cast throws InvalidCastException if the builder belongs to any table other than
            /// TeretOsiguraonikaDataTable, so rows of this type cannot be attached to another
            /// table.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal TeretOsiguraonikaRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableTeretOsiguraonika = ((TeretOsiguraonikaDataTable)(this.Table));
            }
            
            /// <summary>
            /// Decimal amount read by unboxing. DBNull, or any non-decimal boxed value, makes the
            /// getter throw StrongTypingException.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal _TeretOsiguraonika_Porez {
                get {
                    try {
                        return ((decimal)(this[this.tableTeretOsiguraonika._TeretOsiguraonika_PorezColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        // The message is split across two literals only for line length. At run
                        // time it is one string naming the column and the table.
                        throw new global::System.Data.StrongTypingException("The value for column \'TeretOsiguraonika-Porez\' in table \'TeretOsiguraonika\' is DBN" +
                                "ull.", e);
                    }
                }
                // Stores the decimal as given. Nothing here rounds it or checks its range, so any
                // scale the caller passes is kept.
                set {
                    this[this.tableTeretOsiguraonika._TeretOsiguraonika_PorezColumn] = value;
                }
            }
            
            /// <summary>
            /// Same read rule as _TeretOsiguraonika_Porez. Check Is_TeretOsiguraonika_PIONull first
            /// when the value may be absent.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal _TeretOsiguraonika_PIO {
                get {
                    try {
                        return ((decimal)(this[this.tableTeretOsiguraonika._TeretOsiguraonika_PIOColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'TeretOsiguraonika-PIO\' in table \'TeretOsiguraonika\' is DBNull" +
                                ".", e);
                    }
                }
                set {
                    this[this.tableTeretOsiguraonika._TeretOsiguraonika_PIOColumn] = value;
                }
            }
            
            /// <summary>
            /// Read and write follow the same unbox-or-throw rule as the other TeretOsiguraonika
            /// amounts.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal _TeretOsiguraonika_RFZO {
                get {
                    try {
                        return ((decimal)(this[this.tableTeretOsiguraonika._TeretOsiguraonika_RFZOColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'TeretOsiguraonika-RFZO\' in table \'TeretOsiguraonika\' is DBNu" +
                                "ll.", e);
                    }
                }
                set {
                    this[this.tableTeretOsiguraonika._TeretOsiguraonika_RFZOColumn] = value;
                }
            }
            
            /// <summary>
            /// Last of the four TeretOsiguraonika amounts. Each one has its own Is/Set null pair
            /// below, so the amounts can be null independently.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal _TeretOsiguraonika_ZZZ {
                get {
                    try {
                        return ((decimal)(this[this.tableTeretOsiguraonika._TeretOsiguraonika_ZZZColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'TeretOsiguraonika-ZZZ\' in table \'TeretOsiguraonika\' is DBNul" +
                                "l.", e);
                    }
                }
                set {
                    this[this.tableTeretOsiguraonika._TeretOsiguraonika_ZZZColumn] = value;
                }
            }
            
            /// <summary>
            /// Unlike UkupnoRow.Ukupno_Id, this getter converts a DBNull failure to
            /// StrongTypingException, and IsUkupno_IdNull exists, because a row here may hold no
            /// key value.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Ukupno_Id {
                get {
                    try {
                        return ((int)(this[this.tableTeretOsiguraonika.Ukupno_IdColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Ukupno_Id\' in table \'TeretOsiguraonika\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableTeretOsiguraonika.Ukupno_IdColumn] = value;
                }
            }
            
            /// <summary>
            /// The getter asks the Ukupno_TeretOsiguraonika relation for the parent and returns
            /// null when no UkupnoRow matches. The setter calls SetParentRow, which writes the
            /// parent's key values into this row's relation columns rather than storing a
            /// reference.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UkupnoRow UkupnoRow {
                get {
                    return ((UkupnoRow)(this.GetParentRow(this.Table.ParentRelations["Ukupno_TeretOsiguraonika"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Ukupno_TeretOsiguraonika"]);
                }
            }
            
            /// <summary>
            /// True when the Porez cell holds DBNull. Use this to tell a missing amount apart from
            /// a stored zero.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_TeretOsiguraonika_PorezNull() {
                return this.IsNull(this.tableTeretOsiguraonika._TeretOsiguraonika_PorezColumn);
            }
            
            /// <summary>
            /// After this call, _TeretOsiguraonika_Porez throws on read until a decimal is stored
            /// again.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_TeretOsiguraonika_PorezNull() {
                this[this.tableTeretOsiguraonika._TeretOsiguraonika_PorezColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Null test for PIO, which is independent of the null tests for Porez, RFZO and ZZZ.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_TeretOsiguraonika_PIONull() {
                return this.IsNull(this.tableTeretOsiguraonika._TeretOsiguraonika_PIOColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_TeretOsiguraonika_PIONull() {
                this[this.tableTeretOsiguraonika._TeretOsiguraonika_PIOColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Null test for RFZO. It reads the same cell as the getter, so a true result means the
            /// getter would throw.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_TeretOsiguraonika_RFZONull() {
                return this.IsNull(this.tableTeretOsiguraonika._TeretOsiguraonika_RFZOColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_TeretOsiguraonika_RFZONull() {
                this[this.tableTeretOsiguraonika._TeretOsiguraonika_RFZOColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Null test for ZZZ, paired with Set_TeretOsiguraonika_ZZZNull below.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_TeretOsiguraonika_ZZZNull() {
                return this.IsNull(this.tableTeretOsiguraonika._TeretOsiguraonika_ZZZColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_TeretOsiguraonika_ZZZNull() {
                this[this.tableTeretOsiguraonika._TeretOsiguraonika_ZZZColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// True when the key column that stores the Ukupno id is DBNull. Reading Ukupno_Id then
            /// throws StrongTypingException.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUkupno_IdNull() {
                return this.IsNull(this.tableTeretOsiguraonika.Ukupno_IdColumn);
            }
            
            /// <summary>
            /// Clears the key value. If the relation uses this column, the UkupnoRow getter can no
            /// longer find a parent through it.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUkupno_IdNull() {
                this[this.tableTeretOsiguraonika.Ukupno_IdColumn] = global::System.Convert.DBNull;
            }
        }

        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class TeretIsplatiocaRow : global::System.Data.DataRow {
            
            /// <summary>
            /// Cached typed table, set once in the constructor and used by every accessor of this
            /// row.
            /// </summary>
            private TeretIsplatiocaDataTable tableTeretIsplatioca;
            
            /// <summary>
            /// As with the other row types, the cast requires the builder's table to be a
            /// TeretIsplatiocaDataTable.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal TeretIsplatiocaRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableTeretIsplatioca = ((TeretIsplatiocaDataTable)(this.Table));
            }
            
            /// <summary>
            /// Decimal read with the unbox-or-throw rule. Check Is_TeretIsplatioca_PIONull first
            /// when the value may be missing.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal _TeretIsplatioca_PIO {
                get {
                    try {
                        return ((decimal)(this[this.tableTeretIsplatioca._TeretIsplatioca_PIOColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'TeretIsplatioca-PIO\' in table \'TeretIsplatioca\' is DBNull." +
                                "", e);
                    }
                }
                set {
                    this[this.tableTeretIsplatioca._TeretIsplatioca_PIOColumn] = value;
                }
            }
            
            /// <summary>
            /// Same pattern as PIO. A DBNull cell surfaces as StrongTypingException wrapping the
            /// InvalidCastException.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal _TeretIsplatioca_RFZO {
                get {
                    try {
                        return ((decimal)(this[this.tableTeretIsplatioca._TeretIsplatioca_RFZOColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'TeretIsplatioca-RFZO\' in table \'TeretIsplatioca\' is DBNull." +
                                "", e);
                    }
                }
                set {
                    this[this.tableTeretIsplatioca._TeretIsplatioca_RFZOColumn] = value;
                }
            }
            
            /// <summary>
            /// ZZZ amount for this table, cleared independently of the other amounts through
            /// Set_TeretIsplatioca_ZZZNull.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal _TeretIsplatioca_ZZZ {
                get {
                    try {
                        return ((decimal)(this[this.tableTeretIsplatioca._TeretIsplatioca_ZZZColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'TeretIsplatioca-ZZZ\' in table \'TeretIsplatioca\' is DBNull." +
                                "", e);
                    }
                }
                set {
                    this[this.tableTeretIsplatioca._TeretIsplatioca_ZZZColumn] = value;
                }
            }
            
            /// <summary>
            /// TeretIsplatioca has FondRada where TeretOsiguraonika has Porez. Both tables share
            /// the PIO, RFZO and ZZZ columns.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal _TeretIsplatioca_FondRada {
                get {
                    try {
                        return ((decimal)(this[this.tableTeretIsplatioca._TeretIsplatioca_FondRadaColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'TeretIsplatioca-FondRada\' in table \'TeretIsplatioca\' is DB" +
                                "Null.", e);
                    }
                }
                set {
                    this[this.tableTeretIsplatioca._TeretIsplatioca_FondRadaColumn] = value;
                }
            }
            
            /// <summary>
            /// The getter is wrapped in a catch and IsUkupno_IdNull exists, so a row with no key
            /// value can be detected before reading it.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Ukupno_Id {
                get {
                    try {
                        return ((int)(this[this.tableTeretIsplatioca.Ukupno_IdColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Ukupno_Id\' in table \'TeretIsplatioca\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableTeretIsplatioca.Ukupno_IdColumn] = value;
                }
            }
            
            /// <summary>
            /// Navigates through Ukupno_TeretIsplatioca rather than Ukupno_TeretOsiguraonika.
            /// Assigning a parent copies its key values into this row's relation columns through
            /// SetParentRow.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UkupnoRow UkupnoRow {
                get {
                    return ((UkupnoRow)(this.GetParentRow(this.Table.ParentRelations["Ukupno_TeretIsplatioca"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Ukupno_TeretIsplatioca"]);
                }
            }
            
            /// <summary>
            /// True when the PIO cell stores DBNull, which is the case in which the getter throws.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_TeretIsplatioca_PIONull() {
                return this.IsNull(this.tableTeretIsplatioca._TeretIsplatioca_PIOColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_TeretIsplatioca_PIONull() {
                this[this.tableTeretIsplatioca._TeretIsplatioca_PIOColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Null test for RFZO, independent of the other amount columns of this row.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_TeretIsplatioca_RFZONull() {
                return this.IsNull(this.tableTeretIsplatioca._TeretIsplatioca_RFZOColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_TeretIsplatioca_RFZONull() {
                this[this.tableTeretIsplatioca._TeretIsplatioca_RFZOColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Null test for ZZZ, paired with the Set method below.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_TeretIsplatioca_ZZZNull() {
                return this.IsNull(this.tableTeretIsplatioca._TeretIsplatioca_ZZZColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_TeretIsplatioca_ZZZNull() {
                this[this.tableTeretIsplatioca._TeretIsplatioca_ZZZColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Null test for FondRada, the column this table has in place of Porez.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_TeretIsplatioca_FondRadaNull() {
                return this.IsNull(this.tableTeretIsplatioca._TeretIsplatioca_FondRadaColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_TeretIsplatioca_FondRadaNull() {
                this[this.tableTeretIsplatioca._TeretIsplatioca_FondRadaColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// True when the Ukupno key column is DBNull, so the row carries no key value for its
            /// parent.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUkupno_IdNull() {
                return this.IsNull(this.tableTeretIsplatioca.Ukupno_IdColumn);
            }
            
            /// <summary>
            /// Stores DBNull in the key column. The UkupnoRow getter then has no key value to
            /// match.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUkupno_IdNull() {
                this[this.tableTeretIsplatioca.Ukupno_IdColumn] = global::System.Convert.DBNull;
            }
        }

        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class PojedinacniObracunRow : global::System.Data.DataRow {
            
            /// <summary>
            /// Typed table reference used to reach PojedinacniObracun_IdColumn.
            /// </summary>
            private PojedinacniObracunDataTable tablePojedinacniObracun;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal PojedinacniObracunRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tablePojedinacniObracun = ((PojedinacniObracunDataTable)(this.Table));
            }
            
            /// <summary>
            /// No catch wraps this read, so a DBNull id throws a plain InvalidCastException, and
            /// this class has no null test for it.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int PojedinacniObracun_Id {
                get {
                    return ((int)(this[this.tablePojedinacniObracun.PojedinacniObracun_IdColumn]));
                }
                set {
                    this[this.tablePojedinacniObracun.PojedinacniObracun_IdColumn] = value;
                }
            }
            
            /// <summary>
            /// Returns the Unos rows linked through PojedinacniObracun_Unos, or a new empty array
            /// when the table has no relation of that name. Never returns null.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UnosRow[] GetUnosRows() {
                if ((this.Table.ChildRelations["PojedinacniObracun_Unos"] == null)) {
                    return new UnosRow[0];
                }
                else {
                    // The result is a fresh array. The cast requires the runtime element type of
                    // the returned array to be UnosRow.
                    return ((UnosRow[])(base.GetChildRows(this.Table.ChildRelations["PojedinacniObracun_Unos"])));
                }
            }
        }

        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class UnosRow : global::System.Data.DataRow {
            
            /// <summary>
            /// Cached typed table for the Unos accessors, set once by the constructor.
            /// </summary>
            private UnosDataTable tableUnos;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal UnosRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableUnos = ((UnosDataTable)(this.Table));
            }
            
            /// <summary>
            /// String columns use a plain cast. DBNull cannot be cast to string, so a DBNull cell
            /// throws InvalidCastException directly rather than StrongTypingException.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string _Unos_PIB {
                get {
                    return ((string)(this[this.tableUnos._Unos_PIBColumn]));
                }
                set {
                    this[this.tableUnos._Unos_PIBColumn] = value;
                }
            }
            
            /// <summary>
            /// Same plain-cast rule as _Unos_PIB: a DBNull cell surfaces as InvalidCastException,
            /// while an empty string reads back normally.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string _Unos_PrezimeIIme {
                get {
                    return ((string)(this[this.tableUnos._Unos_PrezimeIImeColumn]));
                }
                set {
                    this[this.tableUnos._Unos_PrezimeIImeColumn] = value;
                }
            }
            
            /// <summary>
            /// An int read with the unbox-or-throw rule. Is_Unos_OsnovIDNull tells whether a value
            /// is present.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int _Unos_OsnovID {
                get {
                    try {
                        return ((int)(this[this.tableUnos._Unos_OsnovIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Unos-OsnovID\' in table \'Unos\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUnos._Unos_OsnovIDColumn] = value;
                }
            }
            
            /// <summary>
            /// Unboxes to long, so the cell must hold a boxed Int64. A boxed Int32 or DBNull fails
            /// the unbox and comes out as StrongTypingException.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public long Index {
                get {
                    try {
                        return ((long)(this[this.tableUnos.IndexColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Index\' in table \'Unos\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUnos.IndexColumn] = value;
                }
            }
            
            /// <summary>
            /// String read with no catch, stored separately from _Unos_OsnovID. Writing one does
            /// not change the other.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string _Unos_Osnov {
                get {
                    return ((string)(this[this.tableUnos._Unos_OsnovColumn]));
                }
                set {
                    this[this.tableUnos._Unos_OsnovColumn] = value;
                }
            }
            
            /// <summary>
            /// Each period bound has its own null pair, so PeriodOd can be set while PeriodDo is
            /// DBNull, or the other way round.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime _Unos_PeriodOd {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableUnos._Unos_PeriodOdColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Unos-PeriodOd\' in table \'Unos\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUnos._Unos_PeriodOdColumn] = value;
                }
            }
            
            /// <summary>
            /// Read with the same rule as _Unos_PeriodOd. Test Is_Unos_PeriodDoNull before reading
            /// an open-ended period.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime _Unos_PeriodDo {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableUnos._Unos_PeriodDoColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Unos-PeriodDo\' in table \'Unos\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUnos._Unos_PeriodDoColumn] = value;
                }
            }
            
            /// <summary>
            /// Decimal base amount. A DBNull cell throws StrongTypingException, so check
            /// Is_Unos_BrutoOsnovNull first.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal _Unos_BrutoOsnov {
                get {
                    try {
                        return ((decimal)(this[this.tableUnos._Unos_BrutoOsnovColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Unos-BrutoOsnov\' in table \'Unos\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUnos._Unos_BrutoOsnovColumn] = value;
                }
            }
            
            /// <summary>
            /// The TeretOsiguranika amounts of one entry (Porez, PIO, RFZO, ZZZ) are stored as four
            /// independent nullable decimals, each read with the same unbox-or-throw rule.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal _Unos_TeretOsiguranikaPorez {
                get {
                    try {
                        return ((decimal)(this[this.tableUnos._Unos_TeretOsiguranikaPorezColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Unos-TeretOsiguranikaPorez\' in table \'Unos\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUnos._Unos_TeretOsiguranikaPorezColumn] = value;
                }
            }
            
            /// <summary>
            /// Independent of the Porez cell: a value here says nothing about whether the other
            /// amounts are set.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal _Unos_TeretOsiguranikaPIO {
                get {
                    try {
                        return ((decimal)(this[this.tableUnos._Unos_TeretOsiguranikaPIOColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Unos-TeretOsiguranikaPIO\' in table \'Unos\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUnos._Unos_TeretOsiguranikaPIOColumn] = value;
                }
            }
            
            /// <summary>
            /// RFZO amount read and written like the other TeretOsiguranika columns.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal _Unos_TeretOsiguranikaRFZO {
                get {
                    try {
                        return ((decimal)(this[this.tableUnos._Unos_TeretOsiguranikaRFZOColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Unos-TeretOsiguranikaRFZO\' in table \'Unos\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUnos._Unos_TeretOsiguranikaRFZOColumn] = value;
                }
            }
            
            /// <summary>
            /// ZZZ amount of the TeretOsiguranika group, with Is and Set null methods of the same
            /// naming pattern.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal _Unos_TeretOsiguranikaZZZ {
                get {
                    try {
                        return ((decimal)(this[this.tableUnos._Unos_TeretOsiguranikaZZZColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Unos-TeretOsiguranikaZZZ\' in table \'Unos\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUnos._Unos_TeretOsiguranikaZZZColumn] = value;
                }
            }
            
            /// <summary>
            /// The TeretIsplatioca amounts of one entry (PIO, RFZO, ZZZ, FondRada) follow the same
            /// unbox-or-throw rule as the TeretOsiguranika group.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal _Unos_TeretIsplatiocaPIO {
                get {
                    try {
                        return ((decimal)(this[this.tableUnos._Unos_TeretIsplatiocaPIOColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Unos-TeretIsplatiocaPIO\' in table \'Unos\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUnos._Unos_TeretIsplatiocaPIOColumn] = value;
                }
            }
            
            /// <summary>
            /// RFZO amount of the TeretIsplatioca group, distinct from _Unos_TeretOsiguranikaRFZO
            /// above.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal _Unos_TeretIsplatiocaRFZO {
                get {
                    try {
                        return ((decimal)(this[this.tableUnos._Unos_TeretIsplatiocaRFZOColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Unos-TeretIsplatiocaRFZO\' in table \'Unos\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUnos._Unos_TeretIsplatiocaRFZOColumn] = value;
                }
            }
            
            /// <summary>
            /// ZZZ amount of the TeretIsplatioca group. A DBNull cell throws StrongTypingException
            /// on read.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal _Unos_TeretIsplatiocaZZZ {
                get {
                    try {
                        return ((decimal)(this[this.tableUnos._Unos_TeretIsplatiocaZZZColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Unos-TeretIsplatiocaZZZ\' in table \'Unos\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUnos._Unos_TeretIsplatiocaZZZColumn] = value;
                }
            }
            
            /// <summary>
            /// FondRada appears only in the TeretIsplatioca group, matching the FondRada column of
            /// TeretIsplatiocaRow.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public decimal _Unos_TeretIsplatiocaFondRada {
                get {
                    try {
                        return ((decimal)(this[this.tableUnos._Unos_TeretIsplatiocaFondRadaColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Unos-TeretIsplatiocaFondRada\' in table \'Unos\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUnos._Unos_TeretIsplatiocaFondRadaColumn] = value;
                }
            }
            
            /// <summary>
            /// Key value for the parent PojedinacniObracun row. DBNull here throws
            /// StrongTypingException rather than the bare cast error of
            /// PojedinacniObracunRow.PojedinacniObracun_Id.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int PojedinacniObracun_Id {
                get {
                    try {
                        return ((int)(this[this.tableUnos.PojedinacniObracun_IdColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'PojedinacniObracun_Id\' in table \'Unos\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUnos.PojedinacniObracun_IdColumn] = value;
                }
            }
            
            /// <summary>
            /// Returns the parent through the PojedinacniObracun_Unos relation, or null when none
            /// matches. The setter rewrites this row's relation columns from the given parent
            /// through SetParentRow.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public PojedinacniObracunRow PojedinacniObracunRow {
                get {
                    return ((PojedinacniObracunRow)(this.GetParentRow(this.Table.ParentRelations["PojedinacniObracun_Unos"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["PojedinacniObracun_Unos"]);
                }
            }
            
            /// <summary>
            /// True when _Unos_OsnovID holds DBNull. It does not look at the _Unos_Osnov string
            /// column.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_Unos_OsnovIDNull() {
                return this.IsNull(this.tableUnos._Unos_OsnovIDColumn);
            }
            
            /// <summary>
            /// Clears only the id. The _Unos_Osnov text keeps whatever value it held.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_Unos_OsnovIDNull() {
                this[this.tableUnos._Unos_OsnovIDColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// True when Index holds DBNull, the case in which the Index getter throws.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsIndexNull() {
                return this.IsNull(this.tableUnos.IndexColumn);
            }
            
            /// <summary>
            /// Stores DBNull in Index. It stays null until a long is written again.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetIndexNull() {
                this[this.tableUnos.IndexColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Guard for _Unos_PeriodOd. Test it before reading a start bound that may be absent.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_Unos_PeriodOdNull() {
                return this.IsNull(this.tableUnos._Unos_PeriodOdColumn);
            }
            
            /// <summary>
            /// Clears only the start bound of the period. The end bound is unchanged.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_Unos_PeriodOdNull() {
                this[this.tableUnos._Unos_PeriodOdColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Guard for _Unos_PeriodDo, independent of the start bound.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_Unos_PeriodDoNull() {
                return this.IsNull(this.tableUnos._Unos_PeriodDoColumn);
            }
            
            /// <summary>
            /// Clears only the end bound of the period.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_Unos_PeriodDoNull() {
                this[this.tableUnos._Unos_PeriodDoColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// True when the base amount is DBNull, as opposed to a stored zero, which reads back
            /// normally.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_Unos_BrutoOsnovNull() {
                return this.IsNull(this.tableUnos._Unos_BrutoOsnovColumn);
            }
            
            /// <summary>
            /// Marks the base amount as missing. Reading it afterwards throws
            /// StrongTypingException.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_Unos_BrutoOsnovNull() {
                this[this.tableUnos._Unos_BrutoOsnovColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Null test for the TeretOsiguranikaPorez cell, paired with the Set method below.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_Unos_TeretOsiguranikaPorezNull() {
                return this.IsNull(this.tableUnos._Unos_TeretOsiguranikaPorezColumn);
            }
            
            /// <summary>
            /// Writes DBNull. The DataRow rejects the write if the column does not allow nulls.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_Unos_TeretOsiguranikaPorezNull() {
                this[this.tableUnos._Unos_TeretOsiguranikaPorezColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Null test for TeretOsiguranikaPIO, which is separate from the Porez test above.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_Unos_TeretOsiguranikaPIONull() {
                return this.IsNull(this.tableUnos._Unos_TeretOsiguranikaPIOColumn);
            }
            
            /// <summary>
            /// Clears the TeretOsiguranikaPIO cell only.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Set_Unos_TeretOsiguranikaPIONull() {
                this[this.tableUnos._Unos_TeretOsiguranikaPIOColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// True when the TeretOsiguranikaRFZO cell holds DBNull. Test this before reading
            /// _Unos_TeretOsiguranikaRFZO, whose getter throws in that case.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Is_Unos_TeretOsiguranikaRFZONull() {
                return this.IsNull(this.tableUnos._Unos_TeretOsiguranikaRFZOColumn);
            }
        }
    }
}

#pragma warning restore 1591
