/*
 * Podaci forme FormFakture: tabela Dokumenti (računi izabrane vrste, izvor grida) i tabela
 * Partneri (kupci sa e-mail adresom, ključ Partner). Tekstualne kolone reda Dokumenti vraćaju
 * prazan tekst kad vrednost nije upisana.
 */
using System;
using System.Data;

namespace Norvovik.Izvestaji.Forme
{
    /// <summary>
    /// A typed DataSet built by hand for the invoice form. Each table defines its columns in its
    /// constructor and overrides the row type so that rows come out typed. Each table also hides
    /// DataTable.Load with a version that copies reader rows one by one through Ucitaj. Partneri
    /// has Partner as its primary key for lookups; Dokumenti has no key.
    /// </summary>
    public class DataSetDokumenti : DataSet
    {
        private readonly DokumentiDataTable _dokumenti;
        private readonly PartneriDataTable _partneri;

        /// <summary>
        /// Both tables are created once and added to Tables, so the typed properties and
        /// Tables[...] refer to the same objects.
        /// </summary>
        public DataSetDokumenti()
        {
            this.DataSetName = "DataSetDokumenti";
            this._dokumenti = new DokumentiDataTable();
            this._partneri = new PartneriDataTable();
            this.Tables.Add(this._dokumenti);
            this.Tables.Add(this._partneri);
        }

        public DokumentiDataTable Dokumenti
        {
            get { return this._dokumenti; }
        }

        public PartneriDataTable Partneri
        {
            get { return this._partneri; }
        }

        /// <summary>
        /// Puni tabelu redovima čitača, kao DataTable.Load sa OverwriteChanges, ali red po red:
        /// Mono-ov DataView ne prikazuje redove koje doda DataTable.Load (promenu
        /// ChangeCurrentAndOriginal ne prati), pa ni grid ni pozicija BindingSource-a ne vide podatke.
        /// </summary>
        private static void Ucitaj(DataTable tabela, IDataReader reader)
        {
            // The reader is drained into a plain table first. The target only receives new rows,
            // so its existing rows stay and each call appends.
            DataTable procitano = new DataTable();
            procitano.Load(reader);
            foreach (DataRow red in procitano.Rows)
            {
                DataRow novi = tabela.NewRow();
                foreach (DataColumn kolona in procitano.Columns)
                {
                    // Reader columns that the target doesn't define are skipped, and target
                    // columns that the reader lacks stay DBNull. Values are converted to the
                    // target column's type, and a mismatch throws.
                    if (tabela.Columns.Contains(kolona.ColumnName))
                    {
                        novi[kolona.ColumnName] = red[kolona];
                    }
                }
                // In Partneri this checks the key, so a duplicate or null Partner throws, and the
                // rows added before it remain.
                tabela.Rows.Add(novi);
            }
            // Marks every row Unchanged, as OverwriteChanges would, so nothing counts as an
            // unsaved edit.
            tabela.AcceptChanges();
        }

        public class DokumentiDataTable : DataTable
        {
            public DokumentiDataTable() : base("Dokumenti")
            {
                this.Columns.Add("Dokument", typeof(string));
                this.Columns.Add("Objekat", typeof(string));
                this.Columns.Add("Partner", typeof(string));
                this.Columns.Add("NazivFirme", typeof(string));
                this.Columns.Add("Putnik", typeof(string));
                this.Columns.Add("Datum", typeof(DateTime));
                this.Columns.Add("IznosRacuna", typeof(decimal));
                this.Columns.Add("Broj", typeof(int));
                this.Columns.Add("eMail", typeof(string));
            }

            public DokumentiRow this[int index]
            {
                get { return (DokumentiRow)this.Rows[index]; }
            }

            /// <summary>
            /// Hides the base method rather than overriding it: only calls made through a
            /// DokumentiDataTable reference reach Ucitaj, and loadOption is ignored.
            /// </summary>
            public new void Load(IDataReader reader, LoadOption loadOption)
            {
                Ucitaj(this, reader);
            }

            /// <summary>
            /// Together with NewRowFromBuilder, this makes NewRow and loaded rows DokumentiRow,
            /// which the indexer's cast relies on.
            /// </summary>
            protected override Type GetRowType()
            {
                return typeof(DokumentiRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new DokumentiRow(builder);
            }
        }

        public class DokumentiRow : DataRow
        {
            internal DokumentiRow(DataRowBuilder rb) : base(rb)
            {
            }

            /// <summary>
            /// Convert.ToString turns DBNull into an empty string.
            /// </summary>
            public string Partner
            {
                get { return Convert.ToString(this["Partner"]); }
            }

            public string Objekat
            {
                get { return Convert.ToString(this["Objekat"]); }
            }

            public DateTime Datum
            {
                get
                {
                    try
                    {
                        // Unboxing DBNull throws InvalidCastException, which is rethrown as the
                        // typed-dataset exception.
                        return (DateTime)this["Datum"];
                    }
                    catch (InvalidCastException e)
                    {
                        throw new StrongTypingException("The value for column 'Datum' in table 'Dokumenti' is DBNull.", e);
                    }
                }
            }

            public string eMail
            {
                get { return Convert.ToString(this["eMail"]); }
            }
        }

        public class PartneriDataTable : DataTable
        {
            public PartneriDataTable() : base("Partneri")
            {
                DataColumn partner = this.Columns.Add("Partner", typeof(string));
                this.Columns.Add("NazivFirme", typeof(string));
                this.Columns.Add("Mesto", typeof(string));
                this.Columns.Add("Ulica", typeof(string));
                this.Columns.Add("eMail", typeof(string));
                this.Columns.Add("Telefon", typeof(string));
                this.PrimaryKey = new[] { partner };
            }

            public int Count
            {
                get { return this.Rows.Count; }
            }

            /// <summary>
            /// Searches by the primary key and returns null when no row matches.
            /// </summary>
            public PartneriRow FindByPartner(string partner)
            {
                return (PartneriRow)this.Rows.Find(partner);
            }

            /// <summary>
            /// Same hiding and ignored loadOption as in DokumentiDataTable.
            /// </summary>
            public new void Load(IDataReader reader, LoadOption loadOption)
            {
                Ucitaj(this, reader);
            }

            protected override Type GetRowType()
            {
                return typeof(PartneriRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new PartneriRow(builder);
            }
        }

        public class PartneriRow : DataRow
        {
            internal PartneriRow(DataRowBuilder rb) : base(rb)
            {
            }

            public string eMail
            {
                get
                {
                    try
                    {
                        return (string)this["eMail"];
                    }
                    catch (InvalidCastException e)
                    {
                        throw new StrongTypingException("The value for column 'eMail' in table 'Partneri' is DBNull.", e);
                    }
                }
                set { this["eMail"] = value; }
            }

            /// <summary>
            /// Check this before reading eMail, whose getter throws on DBNull.
            /// </summary>
            public bool IseMailNull()
            {
                return this.IsNull("eMail");
            }
        }
    }
}
