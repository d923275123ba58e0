// The typed DataSet behind the IOPPD form: its tables, columns, auto-increment ids and the
// relations Obrazac uses. Izvjestaj.cs holds the row classes of Ukupno, TeretOsiguraonika,
// TeretIsplatioca, PojedinacniObracun and Unos and part of PoslodavacRow; the rest is here.
namespace Plate.Obrasci.SnimiXml
{
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Izvjestaj : global::System.Data.DataSet
    {
        private ZaglavljeDataTable tableZaglavlje;
        private PodnosilacDataTable tablePodnosilac;
        private OperacijaDataTable tableOperacija;
        private SluzbenikDataTable tableSluzbenik;
        private PoslodavacDataTable tablePoslodavac;
        private PojedinacniObracunDataTable tablePojedinacniObracun;
        private UnosDataTable tableUnos;
        private UkupnoDataTable tableUkupno;
        private TeretOsiguraonikaDataTable tableTeretOsiguraonika;
        private TeretIsplatiocaDataTable tableTeretIsplatioca;
        private DoprinosZbogNezaposljavanjaInvalidaDataTable tableDoprinosZbogNezaposljavanjaInvalida;

        public Izvjestaj()
        {
            DataSetName = "Izvjestaj";
            tableZaglavlje = new ZaglavljeDataTable();
            tablePodnosilac = new PodnosilacDataTable();
            tableOperacija = new OperacijaDataTable();
            tableSluzbenik = new SluzbenikDataTable();
            tablePoslodavac = new PoslodavacDataTable();
            tablePojedinacniObracun = new PojedinacniObracunDataTable();
            tableUnos = new UnosDataTable();
            tableUkupno = new UkupnoDataTable();
            tableTeretOsiguraonika = new TeretOsiguraonikaDataTable();
            tableTeretIsplatioca = new TeretIsplatiocaDataTable();
            tableDoprinosZbogNezaposljavanjaInvalida = new DoprinosZbogNezaposljavanjaInvalidaDataTable();
            Tables.Add(tableZaglavlje);
            Tables.Add(tablePodnosilac);
            Tables.Add(tableOperacija);
            Tables.Add(tableSluzbenik);
            Tables.Add(tablePoslodavac);
            Tables.Add(tablePojedinacniObracun);
            Tables.Add(tableUnos);
            Tables.Add(tableUkupno);
            Tables.Add(tableTeretOsiguraonika);
            Tables.Add(tableTeretIsplatioca);
            Tables.Add(tableDoprinosZbogNezaposljavanjaInvalida);
            Relations.Add(new global::System.Data.DataRelation("Zaglavlje_Podnosilac", tableZaglavlje.Zaglavlje_IdColumn, tablePodnosilac.Zaglavlje_IdColumn) { Nested = true });
            Relations.Add(new global::System.Data.DataRelation("Zaglavlje_Operacija", tableZaglavlje.Zaglavlje_IdColumn, tableOperacija.Zaglavlje_IdColumn) { Nested = true });
            Relations.Add(new global::System.Data.DataRelation("Zaglavlje_Sluzbenik", tableZaglavlje.Zaglavlje_IdColumn, tableSluzbenik.Zaglavlje_IdColumn) { Nested = true });
            Relations.Add(new global::System.Data.DataRelation("PojedinacniObracun_Unos", tablePojedinacniObracun.PojedinacniObracun_IdColumn, tableUnos.PojedinacniObracun_IdColumn) { Nested = true });
            Relations.Add(new global::System.Data.DataRelation("Ukupno_TeretOsiguraonika", tableUkupno.Ukupno_IdColumn, tableTeretOsiguraonika.Ukupno_IdColumn) { Nested = true });
            Relations.Add(new global::System.Data.DataRelation("Ukupno_TeretIsplatioca", tableUkupno.Ukupno_IdColumn, tableTeretIsplatioca.Ukupno_IdColumn) { Nested = true });
        }

        public ZaglavljeDataTable Zaglavlje { get { return tableZaglavlje; } }
        public PodnosilacDataTable Podnosilac { get { return tablePodnosilac; } }
        public OperacijaDataTable Operacija { get { return tableOperacija; } }
        public SluzbenikDataTable Sluzbenik { get { return tableSluzbenik; } }
        public PoslodavacDataTable Poslodavac { get { return tablePoslodavac; } }
        public PojedinacniObracunDataTable PojedinacniObracun { get { return tablePojedinacniObracun; } }
        public UnosDataTable Unos { get { return tableUnos; } }
        public UkupnoDataTable Ukupno { get { return tableUkupno; } }
        public TeretOsiguraonikaDataTable TeretOsiguraonika { get { return tableTeretOsiguraonika; } }
        public TeretIsplatiocaDataTable TeretIsplatioca { get { return tableTeretIsplatioca; } }
        public DoprinosZbogNezaposljavanjaInvalidaDataTable DoprinosZbogNezaposljavanjaInvalida { get { return tableDoprinosZbogNezaposljavanjaInvalida; } }

        public override global::System.Data.DataSet Clone()
        {
            Izvjestaj cln = (Izvjestaj)base.Clone();
            cln.InitVars();
            return cln;
        }

        /// <summary>
        /// Ponovo vezuje polja za tabele kopije (Clone/Copy prave tabele iznova).
        /// </summary>
        internal void InitVars()
        {
            tableZaglavlje = (ZaglavljeDataTable)Tables["Zaglavlje"];
            tableZaglavlje?.InitVars();
            tablePodnosilac = (PodnosilacDataTable)Tables["Podnosilac"];
            tablePodnosilac?.InitVars();
            tableOperacija = (OperacijaDataTable)Tables["Operacija"];
            tableOperacija?.InitVars();
            tableSluzbenik = (SluzbenikDataTable)Tables["Sluzbenik"];
            tableSluzbenik?.InitVars();
            tablePoslodavac = (PoslodavacDataTable)Tables["Poslodavac"];
            tablePoslodavac?.InitVars();
            tablePojedinacniObracun = (PojedinacniObracunDataTable)Tables["PojedinacniObracun"];
            tablePojedinacniObracun?.InitVars();
            tableUnos = (UnosDataTable)Tables["Unos"];
            tableUnos?.InitVars();
            tableUkupno = (UkupnoDataTable)Tables["Ukupno"];
            tableUkupno?.InitVars();
            tableTeretOsiguraonika = (TeretOsiguraonikaDataTable)Tables["TeretOsiguraonika"];
            tableTeretOsiguraonika?.InitVars();
            tableTeretIsplatioca = (TeretIsplatiocaDataTable)Tables["TeretIsplatioca"];
            tableTeretIsplatioca?.InitVars();
            tableDoprinosZbogNezaposljavanjaInvalida = (DoprinosZbogNezaposljavanjaInvalidaDataTable)Tables["DoprinosZbogNezaposljavanjaInvalida"];
            tableDoprinosZbogNezaposljavanjaInvalida?.InitVars();
        }

        /// <summary>
        /// Osnova tipiziranih tabela: kolone po imenu, brojanje, indeks i pravljenje redova.
        /// </summary>
        public abstract class IzvjestajTabela<TRow> : global::System.Data.DataTable, global::System.Collections.IEnumerable where TRow : global::System.Data.DataRow
        {
            protected IzvjestajTabela(string ime) : base(ime) { }

            public int Count { get { return Rows.Count; } }

            public TRow this[int index] { get { return (TRow)Rows[index]; } }

            public global::System.Collections.IEnumerator GetEnumerator() { return Rows.GetEnumerator(); }

            public override global::System.Data.DataTable Clone()
            {
                var cln = (IzvjestajTabela<TRow>)base.Clone();
                cln.InitVars();
                return cln;
            }

            protected override global::System.Type GetRowType() { return typeof(TRow); }

            protected global::System.Data.DataColumn Kolona(string ime, global::System.Type tip, bool id = false)
            {
                var kolona = new global::System.Data.DataColumn(ime, tip, null, id ? global::System.Data.MappingType.Hidden : global::System.Data.MappingType.Element);
                Columns.Add(kolona);
                return kolona;
            }

            protected global::System.Data.DataColumn Brojac(string ime)
            {
                var kolona = Kolona(ime, typeof(int), true);
                kolona.AutoIncrement = true;
                kolona.AllowDBNull = false;
                kolona.Unique = true;
                return kolona;
            }

            internal abstract void InitVars();
        }

        public class ZaglavljeDataTable : IzvjestajTabela<ZaglavljeRow>
        {
            private global::System.Data.DataColumn columnObracunskiPeriodGodina;
            private global::System.Data.DataColumn columnObracunskiPeriodMjesec;
            private global::System.Data.DataColumn columnZaglavlje_Id;

            public ZaglavljeDataTable() : base("Zaglavlje")
            {
                columnObracunskiPeriodGodina = Kolona("ObracunskiPeriodGodina", typeof(string));
                columnObracunskiPeriodMjesec = Kolona("ObracunskiPeriodMjesec", typeof(string));
                columnZaglavlje_Id = Brojac("Zaglavlje_Id");
            }

            public global::System.Data.DataColumn ObracunskiPeriodGodinaColumn { get { return columnObracunskiPeriodGodina; } }
            public global::System.Data.DataColumn ObracunskiPeriodMjesecColumn { get { return columnObracunskiPeriodMjesec; } }
            public global::System.Data.DataColumn Zaglavlje_IdColumn { get { return columnZaglavlje_Id; } }

            public ZaglavljeRow NewZaglavljeRow() { return (ZaglavljeRow)NewRow(); }

            public void AddZaglavljeRow(ZaglavljeRow row) { Rows.Add(row); }

            protected override global::System.Data.DataTable CreateInstance() { return new ZaglavljeDataTable(); }

            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new ZaglavljeRow(builder); }

            internal override void InitVars()
            {
                columnObracunskiPeriodGodina = Columns["ObracunskiPeriodGodina"];
                columnObracunskiPeriodMjesec = Columns["ObracunskiPeriodMjesec"];
                columnZaglavlje_Id = Columns["Zaglavlje_Id"];
            }
        }

        public class PodnosilacDataTable : IzvjestajTabela<PodnosilacRow>
        {
            private global::System.Data.DataColumn column_Podnosilac_Naziv;
            private global::System.Data.DataColumn column_Podnosilac_PIB;
            private global::System.Data.DataColumn columnZaglavlje_Id;

            public PodnosilacDataTable() : base("Podnosilac")
            {
                column_Podnosilac_Naziv = Kolona("Podnosilac-Naziv", typeof(string));
                column_Podnosilac_PIB = Kolona("Podnosilac-PIB", typeof(string));
                columnZaglavlje_Id = Kolona("Zaglavlje_Id", typeof(int), true);
            }

            public global::System.Data.DataColumn _Podnosilac_NazivColumn { get { return column_Podnosilac_Naziv; } }
            public global::System.Data.DataColumn _Podnosilac_PIBColumn { get { return column_Podnosilac_PIB; } }
            public global::System.Data.DataColumn Zaglavlje_IdColumn { get { return columnZaglavlje_Id; } }

            public PodnosilacRow NewPodnosilacRow() { return (PodnosilacRow)NewRow(); }

            public void AddPodnosilacRow(PodnosilacRow row) { Rows.Add(row); }

            protected override global::System.Data.DataTable CreateInstance() { return new PodnosilacDataTable(); }

            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new PodnosilacRow(builder); }

            internal override void InitVars()
            {
                column_Podnosilac_Naziv = Columns["Podnosilac-Naziv"];
                column_Podnosilac_PIB = Columns["Podnosilac-PIB"];
                columnZaglavlje_Id = Columns["Zaglavlje_Id"];
            }
        }

        public class OperacijaDataTable : IzvjestajTabela<OperacijaRow>
        {
            private global::System.Data.DataColumn columnNaziv;
            private global::System.Data.DataColumn columnZaglavlje_Id;

            public OperacijaDataTable() : base("Operacija")
            {
                columnNaziv = Kolona("Naziv", typeof(string));
                columnZaglavlje_Id = Kolona("Zaglavlje_Id", typeof(int), true);
            }

            public global::System.Data.DataColumn NazivColumn { get { return columnNaziv; } }
            public global::System.Data.DataColumn Zaglavlje_IdColumn { get { return columnZaglavlje_Id; } }

            public OperacijaRow NewOperacijaRow() { return (OperacijaRow)NewRow(); }

            public void AddOperacijaRow(OperacijaRow row) { Rows.Add(row); }

            protected override global::System.Data.DataTable CreateInstance() { return new OperacijaDataTable(); }

            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new OperacijaRow(builder); }

            internal override void InitVars()
            {
                columnNaziv = Columns["Naziv"];
                columnZaglavlje_Id = Columns["Zaglavlje_Id"];
            }
        }

        public class SluzbenikDataTable : IzvjestajTabela<SluzbenikRow>
        {
            private global::System.Data.DataColumn column_Sluzbenik_DatumPrijema;
            private global::System.Data.DataColumn columnZaglavlje_Id;

            public SluzbenikDataTable() : base("Sluzbenik")
            {
                column_Sluzbenik_DatumPrijema = Kolona("Sluzbenik-DatumPrijema", typeof(System.DateTime));
                columnZaglavlje_Id = Kolona("Zaglavlje_Id", typeof(int), true);
            }

            public global::System.Data.DataColumn _Sluzbenik_DatumPrijemaColumn { get { return column_Sluzbenik_DatumPrijema; } }
            public global::System.Data.DataColumn Zaglavlje_IdColumn { get { return columnZaglavlje_Id; } }

            public SluzbenikRow NewSluzbenikRow() { return (SluzbenikRow)NewRow(); }

            public void AddSluzbenikRow(SluzbenikRow row) { Rows.Add(row); }

            protected override global::System.Data.DataTable CreateInstance() { return new SluzbenikDataTable(); }

            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new SluzbenikRow(builder); }

            internal override void InitVars()
            {
                column_Sluzbenik_DatumPrijema = Columns["Sluzbenik-DatumPrijema"];
                columnZaglavlje_Id = Columns["Zaglavlje_Id"];
            }
        }

        public class PoslodavacDataTable : IzvjestajTabela<PoslodavacRow>
        {
            private global::System.Data.DataColumn column_Poslodavac_PIB;
            private global::System.Data.DataColumn column_Poslodavac_Naziv;
            private global::System.Data.DataColumn column_Poslodavac_PunNaziv;
            private global::System.Data.DataColumn column_Poslodavac_Email;
            private global::System.Data.DataColumn column_Poslodavac_Telefon;

            public PoslodavacDataTable() : base("Poslodavac")
            {
                column_Poslodavac_PIB = Kolona("Poslodavac-PIB", typeof(string));
                column_Poslodavac_Naziv = Kolona("Poslodavac-Naziv", typeof(string));
                column_Poslodavac_PunNaziv = Kolona("Poslodavac-PunNaziv", typeof(string));
                column_Poslodavac_Email = Kolona("Poslodavac-Email", typeof(string));
                column_Poslodavac_Telefon = Kolona("Poslodavac-Telefon", typeof(string));
            }

            public global::System.Data.DataColumn _Poslodavac_PIBColumn { get { return column_Poslodavac_PIB; } }
            public global::System.Data.DataColumn _Poslodavac_NazivColumn { get { return column_Poslodavac_Naziv; } }
            public global::System.Data.DataColumn _Poslodavac_PunNazivColumn { get { return column_Poslodavac_PunNaziv; } }
            public global::System.Data.DataColumn _Poslodavac_EmailColumn { get { return column_Poslodavac_Email; } }
            public global::System.Data.DataColumn _Poslodavac_TelefonColumn { get { return column_Poslodavac_Telefon; } }

            public PoslodavacRow NewPoslodavacRow() { return (PoslodavacRow)NewRow(); }

            public void AddPoslodavacRow(PoslodavacRow row) { Rows.Add(row); }

            protected override global::System.Data.DataTable CreateInstance() { return new PoslodavacDataTable(); }

            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new PoslodavacRow(builder); }

            internal override void InitVars()
            {
                column_Poslodavac_PIB = Columns["Poslodavac-PIB"];
                column_Poslodavac_Naziv = Columns["Poslodavac-Naziv"];
                column_Poslodavac_PunNaziv = Columns["Poslodavac-PunNaziv"];
                column_Poslodavac_Email = Columns["Poslodavac-Email"];
                column_Poslodavac_Telefon = Columns["Poslodavac-Telefon"];
            }
        }

        public class PojedinacniObracunDataTable : IzvjestajTabela<PojedinacniObracunRow>
        {
            private global::System.Data.DataColumn columnPojedinacniObracun_Id;

            public PojedinacniObracunDataTable() : base("PojedinacniObracun")
            {
                columnPojedinacniObracun_Id = Brojac("PojedinacniObracun_Id");
            }

            public global::System.Data.DataColumn PojedinacniObracun_IdColumn { get { return columnPojedinacniObracun_Id; } }

            public PojedinacniObracunRow NewPojedinacniObracunRow() { return (PojedinacniObracunRow)NewRow(); }

            public void AddPojedinacniObracunRow(PojedinacniObracunRow row) { Rows.Add(row); }

            protected override global::System.Data.DataTable CreateInstance() { return new PojedinacniObracunDataTable(); }

            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new PojedinacniObracunRow(builder); }

            internal override void InitVars()
            {
                columnPojedinacniObracun_Id = Columns["PojedinacniObracun_Id"];
            }
        }

        public class UnosDataTable : IzvjestajTabela<UnosRow>
        {
            private global::System.Data.DataColumn columnIndex;
            private global::System.Data.DataColumn column_Unos_PIB;
            private global::System.Data.DataColumn column_Unos_PrezimeIIme;
            private global::System.Data.DataColumn column_Unos_PeriodOd;
            private global::System.Data.DataColumn column_Unos_PeriodDo;
            private global::System.Data.DataColumn column_Unos_OsnovID;
            private global::System.Data.DataColumn column_Unos_Osnov;
            private global::System.Data.DataColumn column_Unos_BrutoOsnov;
            private global::System.Data.DataColumn column_Unos_TeretOsiguranikaPorez;
            private global::System.Data.DataColumn column_Unos_TeretOsiguranikaPIO;
            private global::System.Data.DataColumn column_Unos_TeretOsiguranikaRFZO;
            private global::System.Data.DataColumn column_Unos_TeretOsiguranikaZZZ;
            private global::System.Data.DataColumn column_Unos_TeretIsplatiocaPIO;
            private global::System.Data.DataColumn column_Unos_TeretIsplatiocaRFZO;
            private global::System.Data.DataColumn column_Unos_TeretIsplatiocaZZZ;
            private global::System.Data.DataColumn column_Unos_TeretIsplatiocaFondRada;
            private global::System.Data.DataColumn columnPojedinacniObracun_Id;

            public UnosDataTable() : base("Unos")
            {
                columnIndex = Kolona("Index", typeof(long));
                column_Unos_PIB = Kolona("Unos-PIB", typeof(string));
                column_Unos_PrezimeIIme = Kolona("Unos-PrezimeIIme", typeof(string));
                column_Unos_PeriodOd = Kolona("Unos-PeriodOd", typeof(System.DateTime));
                column_Unos_PeriodDo = Kolona("Unos-PeriodDo", typeof(System.DateTime));
                column_Unos_OsnovID = Kolona("Unos-OsnovID", typeof(int));
                column_Unos_Osnov = Kolona("Unos-Osnov", typeof(string));
                column_Unos_BrutoOsnov = Kolona("Unos-BrutoOsnov", typeof(decimal));
                column_Unos_TeretOsiguranikaPorez = Kolona("Unos-TeretOsiguranikaPorez", typeof(decimal));
                column_Unos_TeretOsiguranikaPIO = Kolona("Unos-TeretOsiguranikaPIO", typeof(decimal));
                column_Unos_TeretOsiguranikaRFZO = Kolona("Unos-TeretOsiguranikaRFZO", typeof(decimal));
                column_Unos_TeretOsiguranikaZZZ = Kolona("Unos-TeretOsiguranikaZZZ", typeof(decimal));
                column_Unos_TeretIsplatiocaPIO = Kolona("Unos-TeretIsplatiocaPIO", typeof(decimal));
                column_Unos_TeretIsplatiocaRFZO = Kolona("Unos-TeretIsplatiocaRFZO", typeof(decimal));
                column_Unos_TeretIsplatiocaZZZ = Kolona("Unos-TeretIsplatiocaZZZ", typeof(decimal));
                column_Unos_TeretIsplatiocaFondRada = Kolona("Unos-TeretIsplatiocaFondRada", typeof(decimal));
                columnPojedinacniObracun_Id = Kolona("PojedinacniObracun_Id", typeof(int), true);
            }

            public global::System.Data.DataColumn IndexColumn { get { return columnIndex; } }
            public global::System.Data.DataColumn _Unos_PIBColumn { get { return column_Unos_PIB; } }
            public global::System.Data.DataColumn _Unos_PrezimeIImeColumn { get { return column_Unos_PrezimeIIme; } }
            public global::System.Data.DataColumn _Unos_PeriodOdColumn { get { return column_Unos_PeriodOd; } }
            public global::System.Data.DataColumn _Unos_PeriodDoColumn { get { return column_Unos_PeriodDo; } }
            public global::System.Data.DataColumn _Unos_OsnovIDColumn { get { return column_Unos_OsnovID; } }
            public global::System.Data.DataColumn _Unos_OsnovColumn { get { return column_Unos_Osnov; } }
            public global::System.Data.DataColumn _Unos_BrutoOsnovColumn { get { return column_Unos_BrutoOsnov; } }
            public global::System.Data.DataColumn _Unos_TeretOsiguranikaPorezColumn { get { return column_Unos_TeretOsiguranikaPorez; } }
            public global::System.Data.DataColumn _Unos_TeretOsiguranikaPIOColumn { get { return column_Unos_TeretOsiguranikaPIO; } }
            public global::System.Data.DataColumn _Unos_TeretOsiguranikaRFZOColumn { get { return column_Unos_TeretOsiguranikaRFZO; } }
            public global::System.Data.DataColumn _Unos_TeretOsiguranikaZZZColumn { get { return column_Unos_TeretOsiguranikaZZZ; } }
            public global::System.Data.DataColumn _Unos_TeretIsplatiocaPIOColumn { get { return column_Unos_TeretIsplatiocaPIO; } }
            public global::System.Data.DataColumn _Unos_TeretIsplatiocaRFZOColumn { get { return column_Unos_TeretIsplatiocaRFZO; } }
            public global::System.Data.DataColumn _Unos_TeretIsplatiocaZZZColumn { get { return column_Unos_TeretIsplatiocaZZZ; } }
            public global::System.Data.DataColumn _Unos_TeretIsplatiocaFondRadaColumn { get { return column_Unos_TeretIsplatiocaFondRada; } }
            public global::System.Data.DataColumn PojedinacniObracun_IdColumn { get { return columnPojedinacniObracun_Id; } }

            public UnosRow NewUnosRow() { return (UnosRow)NewRow(); }

            public void AddUnosRow(UnosRow row) { Rows.Add(row); }

            protected override global::System.Data.DataTable CreateInstance() { return new UnosDataTable(); }

            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new UnosRow(builder); }

            internal override void InitVars()
            {
                columnIndex = Columns["Index"];
                column_Unos_PIB = Columns["Unos-PIB"];
                column_Unos_PrezimeIIme = Columns["Unos-PrezimeIIme"];
                column_Unos_PeriodOd = Columns["Unos-PeriodOd"];
                column_Unos_PeriodDo = Columns["Unos-PeriodDo"];
                column_Unos_OsnovID = Columns["Unos-OsnovID"];
                column_Unos_Osnov = Columns["Unos-Osnov"];
                column_Unos_BrutoOsnov = Columns["Unos-BrutoOsnov"];
                column_Unos_TeretOsiguranikaPorez = Columns["Unos-TeretOsiguranikaPorez"];
                column_Unos_TeretOsiguranikaPIO = Columns["Unos-TeretOsiguranikaPIO"];
                column_Unos_TeretOsiguranikaRFZO = Columns["Unos-TeretOsiguranikaRFZO"];
                column_Unos_TeretOsiguranikaZZZ = Columns["Unos-TeretOsiguranikaZZZ"];
                column_Unos_TeretIsplatiocaPIO = Columns["Unos-TeretIsplatiocaPIO"];
                column_Unos_TeretIsplatiocaRFZO = Columns["Unos-TeretIsplatiocaRFZO"];
                column_Unos_TeretIsplatiocaZZZ = Columns["Unos-TeretIsplatiocaZZZ"];
                column_Unos_TeretIsplatiocaFondRada = Columns["Unos-TeretIsplatiocaFondRada"];
                columnPojedinacniObracun_Id = Columns["PojedinacniObracun_Id"];
            }
        }

        public class UkupnoDataTable : IzvjestajTabela<UkupnoRow>
        {
            private global::System.Data.DataColumn column_Ukupno_BrojLica;
            private global::System.Data.DataColumn column_Ukupno_BrutoIznos;
            private global::System.Data.DataColumn columnUkupno_Id;

            public UkupnoDataTable() : base("Ukupno")
            {
                column_Ukupno_BrojLica = Kolona("Ukupno-BrojLica", typeof(uint));
                column_Ukupno_BrutoIznos = Kolona("Ukupno-BrutoIznos", typeof(decimal));
                columnUkupno_Id = Brojac("Ukupno_Id");
            }

            public global::System.Data.DataColumn _Ukupno_BrojLicaColumn { get { return column_Ukupno_BrojLica; } }
            public global::System.Data.DataColumn _Ukupno_BrutoIznosColumn { get { return column_Ukupno_BrutoIznos; } }
            public global::System.Data.DataColumn Ukupno_IdColumn { get { return columnUkupno_Id; } }

            public UkupnoRow NewUkupnoRow() { return (UkupnoRow)NewRow(); }

            public void AddUkupnoRow(UkupnoRow row) { Rows.Add(row); }

            protected override global::System.Data.DataTable CreateInstance() { return new UkupnoDataTable(); }

            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new UkupnoRow(builder); }

            internal override void InitVars()
            {
                column_Ukupno_BrojLica = Columns["Ukupno-BrojLica"];
                column_Ukupno_BrutoIznos = Columns["Ukupno-BrutoIznos"];
                columnUkupno_Id = Columns["Ukupno_Id"];
            }
        }

        public class TeretOsiguraonikaDataTable : IzvjestajTabela<TeretOsiguraonikaRow>
        {
            private global::System.Data.DataColumn column_TeretOsiguraonika_Porez;
            private global::System.Data.DataColumn column_TeretOsiguraonika_PIO;
            private global::System.Data.DataColumn column_TeretOsiguraonika_RFZO;
            private global::System.Data.DataColumn column_TeretOsiguraonika_ZZZ;
            private global::System.Data.DataColumn columnUkupno_Id;

            public TeretOsiguraonikaDataTable() : base("TeretOsiguraonika")
            {
                column_TeretOsiguraonika_Porez = Kolona("TeretOsiguraonika-Porez", typeof(decimal));
                column_TeretOsiguraonika_PIO = Kolona("TeretOsiguraonika-PIO", typeof(decimal));
                column_TeretOsiguraonika_RFZO = Kolona("TeretOsiguraonika-RFZO", typeof(decimal));
                column_TeretOsiguraonika_ZZZ = Kolona("TeretOsiguraonika-ZZZ", typeof(decimal));
                columnUkupno_Id = Kolona("Ukupno_Id", typeof(int), true);
            }

            public global::System.Data.DataColumn _TeretOsiguraonika_PorezColumn { get { return column_TeretOsiguraonika_Porez; } }
            public global::System.Data.DataColumn _TeretOsiguraonika_PIOColumn { get { return column_TeretOsiguraonika_PIO; } }
            public global::System.Data.DataColumn _TeretOsiguraonika_RFZOColumn { get { return column_TeretOsiguraonika_RFZO; } }
            public global::System.Data.DataColumn _TeretOsiguraonika_ZZZColumn { get { return column_TeretOsiguraonika_ZZZ; } }
            public global::System.Data.DataColumn Ukupno_IdColumn { get { return columnUkupno_Id; } }

            public TeretOsiguraonikaRow NewTeretOsiguraonikaRow() { return (TeretOsiguraonikaRow)NewRow(); }

            public void AddTeretOsiguraonikaRow(TeretOsiguraonikaRow row) { Rows.Add(row); }

            protected override global::System.Data.DataTable CreateInstance() { return new TeretOsiguraonikaDataTable(); }

            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new TeretOsiguraonikaRow(builder); }

            internal override void InitVars()
            {
                column_TeretOsiguraonika_Porez = Columns["TeretOsiguraonika-Porez"];
                column_TeretOsiguraonika_PIO = Columns["TeretOsiguraonika-PIO"];
                column_TeretOsiguraonika_RFZO = Columns["TeretOsiguraonika-RFZO"];
                column_TeretOsiguraonika_ZZZ = Columns["TeretOsiguraonika-ZZZ"];
                columnUkupno_Id = Columns["Ukupno_Id"];
            }
        }

        public class TeretIsplatiocaDataTable : IzvjestajTabela<TeretIsplatiocaRow>
        {
            private global::System.Data.DataColumn column_TeretIsplatioca_PIO;
            private global::System.Data.DataColumn column_TeretIsplatioca_RFZO;
            private global::System.Data.DataColumn column_TeretIsplatioca_ZZZ;
            private global::System.Data.DataColumn column_TeretIsplatioca_FondRada;
            private global::System.Data.DataColumn columnUkupno_Id;

            public TeretIsplatiocaDataTable() : base("TeretIsplatioca")
            {
                column_TeretIsplatioca_PIO = Kolona("TeretIsplatioca-PIO", typeof(decimal));
                column_TeretIsplatioca_RFZO = Kolona("TeretIsplatioca-RFZO", typeof(decimal));
                column_TeretIsplatioca_ZZZ = Kolona("TeretIsplatioca-ZZZ", typeof(decimal));
                column_TeretIsplatioca_FondRada = Kolona("TeretIsplatioca-FondRada", typeof(decimal));
                columnUkupno_Id = Kolona("Ukupno_Id", typeof(int), true);
            }

            public global::System.Data.DataColumn _TeretIsplatioca_PIOColumn { get { return column_TeretIsplatioca_PIO; } }
            public global::System.Data.DataColumn _TeretIsplatioca_RFZOColumn { get { return column_TeretIsplatioca_RFZO; } }
            public global::System.Data.DataColumn _TeretIsplatioca_ZZZColumn { get { return column_TeretIsplatioca_ZZZ; } }
            public global::System.Data.DataColumn _TeretIsplatioca_FondRadaColumn { get { return column_TeretIsplatioca_FondRada; } }
            public global::System.Data.DataColumn Ukupno_IdColumn { get { return columnUkupno_Id; } }

            public TeretIsplatiocaRow NewTeretIsplatiocaRow() { return (TeretIsplatiocaRow)NewRow(); }

            public void AddTeretIsplatiocaRow(TeretIsplatiocaRow row) { Rows.Add(row); }

            protected override global::System.Data.DataTable CreateInstance() { return new TeretIsplatiocaDataTable(); }

            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new TeretIsplatiocaRow(builder); }

            internal override void InitVars()
            {
                column_TeretIsplatioca_PIO = Columns["TeretIsplatioca-PIO"];
                column_TeretIsplatioca_RFZO = Columns["TeretIsplatioca-RFZO"];
                column_TeretIsplatioca_ZZZ = Columns["TeretIsplatioca-ZZZ"];
                column_TeretIsplatioca_FondRada = Columns["TeretIsplatioca-FondRada"];
                columnUkupno_Id = Columns["Ukupno_Id"];
            }
        }

        public class DoprinosZbogNezaposljavanjaInvalidaDataTable : IzvjestajTabela<DoprinosZbogNezaposljavanjaInvalidaRow>
        {
            private global::System.Data.DataColumn columnUkupanBrojZaposlenih;
            private global::System.Data.DataColumn columnBrojZaposlenihInvalida;
            private global::System.Data.DataColumn columnStopa;
            private global::System.Data.DataColumn columnOsnovica;
            private global::System.Data.DataColumn columnIznos;

            public DoprinosZbogNezaposljavanjaInvalidaDataTable() : base("DoprinosZbogNezaposljavanjaInvalida")
            {
                columnUkupanBrojZaposlenih = Kolona("UkupanBrojZaposlenih", typeof(int));
                columnBrojZaposlenihInvalida = Kolona("BrojZaposlenihInvalida", typeof(int));
                columnStopa = Kolona("Stopa", typeof(decimal));
                columnOsnovica = Kolona("Osnovica", typeof(decimal));
                columnIznos = Kolona("Iznos", typeof(decimal));
            }

            public global::System.Data.DataColumn UkupanBrojZaposlenihColumn { get { return columnUkupanBrojZaposlenih; } }
            public global::System.Data.DataColumn BrojZaposlenihInvalidaColumn { get { return columnBrojZaposlenihInvalida; } }
            public global::System.Data.DataColumn StopaColumn { get { return columnStopa; } }
            public global::System.Data.DataColumn OsnovicaColumn { get { return columnOsnovica; } }
            public global::System.Data.DataColumn IznosColumn { get { return columnIznos; } }

            public DoprinosZbogNezaposljavanjaInvalidaRow NewDoprinosZbogNezaposljavanjaInvalidaRow() { return (DoprinosZbogNezaposljavanjaInvalidaRow)NewRow(); }

            public void AddDoprinosZbogNezaposljavanjaInvalidaRow(DoprinosZbogNezaposljavanjaInvalidaRow row) { Rows.Add(row); }

            protected override global::System.Data.DataTable CreateInstance() { return new DoprinosZbogNezaposljavanjaInvalidaDataTable(); }

            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new DoprinosZbogNezaposljavanjaInvalidaRow(builder); }

            internal override void InitVars()
            {
                columnUkupanBrojZaposlenih = Columns["UkupanBrojZaposlenih"];
                columnBrojZaposlenihInvalida = Columns["BrojZaposlenihInvalida"];
                columnStopa = Columns["Stopa"];
                columnOsnovica = Columns["Osnovica"];
                columnIznos = Columns["Iznos"];
            }
        }

        public partial class ZaglavljeRow : global::System.Data.DataRow
        {
            private ZaglavljeDataTable tableZaglavlje;

            internal ZaglavljeRow(global::System.Data.DataRowBuilder rb) : base(rb)
            {
                tableZaglavlje = (ZaglavljeDataTable)Table;
            }

            public string ObracunskiPeriodGodina
            {
                get
                {
                    try { return (string)this[tableZaglavlje.ObracunskiPeriodGodinaColumn]; }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'ObracunskiPeriodGodina\' in table \'Zaglavlje\' is DBNull.", e); }
                }
                set { this[tableZaglavlje.ObracunskiPeriodGodinaColumn] = value; }
            }

            public string ObracunskiPeriodMjesec
            {
                get
                {
                    try { return (string)this[tableZaglavlje.ObracunskiPeriodMjesecColumn]; }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'ObracunskiPeriodMjesec\' in table \'Zaglavlje\' is DBNull.", e); }
                }
                set { this[tableZaglavlje.ObracunskiPeriodMjesecColumn] = value; }
            }

            public int Zaglavlje_Id
            {
                get { return (int)this[tableZaglavlje.Zaglavlje_IdColumn]; }
                set { this[tableZaglavlje.Zaglavlje_IdColumn] = value; }
            }
        }

        public partial class PodnosilacRow : global::System.Data.DataRow
        {
            private PodnosilacDataTable tablePodnosilac;

            internal PodnosilacRow(global::System.Data.DataRowBuilder rb) : base(rb)
            {
                tablePodnosilac = (PodnosilacDataTable)Table;
            }

            public string _Podnosilac_Naziv
            {
                get
                {
                    try { return (string)this[tablePodnosilac._Podnosilac_NazivColumn]; }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Podnosilac-Naziv\' in table \'Podnosilac\' is DBNull.", e); }
                }
                set { this[tablePodnosilac._Podnosilac_NazivColumn] = value; }
            }

            public string _Podnosilac_PIB
            {
                get
                {
                    try { return (string)this[tablePodnosilac._Podnosilac_PIBColumn]; }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Podnosilac-PIB\' in table \'Podnosilac\' is DBNull.", e); }
                }
                set { this[tablePodnosilac._Podnosilac_PIBColumn] = value; }
            }

            public int Zaglavlje_Id
            {
                get
                {
                    try { return (int)this[tablePodnosilac.Zaglavlje_IdColumn]; }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Zaglavlje_Id\' in table \'Podnosilac\' is DBNull.", e); }
                }
                set { this[tablePodnosilac.Zaglavlje_IdColumn] = value; }
            }
        }

        public partial class OperacijaRow : global::System.Data.DataRow
        {
            private OperacijaDataTable tableOperacija;

            internal OperacijaRow(global::System.Data.DataRowBuilder rb) : base(rb)
            {
                tableOperacija = (OperacijaDataTable)Table;
            }

            public string Naziv
            {
                get
                {
                    try { return (string)this[tableOperacija.NazivColumn]; }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Naziv\' in table \'Operacija\' is DBNull.", e); }
                }
                set { this[tableOperacija.NazivColumn] = value; }
            }

            public int Zaglavlje_Id
            {
                get
                {
                    try { return (int)this[tableOperacija.Zaglavlje_IdColumn]; }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Zaglavlje_Id\' in table \'Operacija\' is DBNull.", e); }
                }
                set { this[tableOperacija.Zaglavlje_IdColumn] = value; }
            }
        }

        public partial class SluzbenikRow : global::System.Data.DataRow
        {
            private SluzbenikDataTable tableSluzbenik;

            internal SluzbenikRow(global::System.Data.DataRowBuilder rb) : base(rb)
            {
                tableSluzbenik = (SluzbenikDataTable)Table;
            }

            public System.DateTime _Sluzbenik_DatumPrijema
            {
                get
                {
                    try { return (global::System.DateTime)this[tableSluzbenik._Sluzbenik_DatumPrijemaColumn]; }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Sluzbenik-DatumPrijema\' in table \'Sluzbenik\' is DBNull.", e); }
                }
                set { this[tableSluzbenik._Sluzbenik_DatumPrijemaColumn] = value; }
            }

            public int Zaglavlje_Id
            {
                get
                {
                    try { return (int)this[tableSluzbenik.Zaglavlje_IdColumn]; }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Zaglavlje_Id\' in table \'Sluzbenik\' is DBNull.", e); }
                }
                set { this[tableSluzbenik.Zaglavlje_IdColumn] = value; }
            }
        }

        public partial class PoslodavacRow : global::System.Data.DataRow
        {
            private PoslodavacDataTable tablePoslodavac;

            internal PoslodavacRow(global::System.Data.DataRowBuilder rb) : base(rb)
            {
                tablePoslodavac = (PoslodavacDataTable)Table;
            }

            public string _Poslodavac_PIB
            {
                get
                {
                    try { return (string)this[tablePoslodavac._Poslodavac_PIBColumn]; }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Poslodavac-PIB\' in table \'Poslodavac\' is DBNull.", e); }
                }
                set { this[tablePoslodavac._Poslodavac_PIBColumn] = value; }
            }

            public string _Poslodavac_Naziv
            {
                get
                {
                    try { return (string)this[tablePoslodavac._Poslodavac_NazivColumn]; }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Poslodavac-Naziv\' in table \'Poslodavac\' is DBNull.", e); }
                }
                set { this[tablePoslodavac._Poslodavac_NazivColumn] = value; }
            }

            public string _Poslodavac_PunNaziv
            {
                get
                {
                    try { return (string)this[tablePoslodavac._Poslodavac_PunNazivColumn]; }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Poslodavac-PunNaziv\' in table \'Poslodavac\' is DBNull.", e); }
                }
                set { this[tablePoslodavac._Poslodavac_PunNazivColumn] = value; }
            }

            public string _Poslodavac_Email
            {
                get
                {
                    try { return (string)this[tablePoslodavac._Poslodavac_EmailColumn]; }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Poslodavac-Email\' in table \'Poslodavac\' is DBNull.", e); }
                }
                set { this[tablePoslodavac._Poslodavac_EmailColumn] = value; }
            }

            public string _Poslodavac_Telefon
            {
                get
                {
                    try { return (string)this[tablePoslodavac._Poslodavac_TelefonColumn]; }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Poslodavac-Telefon\' in table \'Poslodavac\' is DBNull.", e); }
                }
                set { this[tablePoslodavac._Poslodavac_TelefonColumn] = value; }
            }
        }

        public partial class DoprinosZbogNezaposljavanjaInvalidaRow : global::System.Data.DataRow
        {
            private DoprinosZbogNezaposljavanjaInvalidaDataTable tableDoprinosZbogNezaposljavanjaInvalida;

            internal DoprinosZbogNezaposljavanjaInvalidaRow(global::System.Data.DataRowBuilder rb) : base(rb)
            {
                tableDoprinosZbogNezaposljavanjaInvalida = (DoprinosZbogNezaposljavanjaInvalidaDataTable)Table;
            }

            public int UkupanBrojZaposlenih
            {
                get
                {
                    try { return (int)this[tableDoprinosZbogNezaposljavanjaInvalida.UkupanBrojZaposlenihColumn]; }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'UkupanBrojZaposlenih\' in table \'DoprinosZbogNezaposljavanjaInvalida\' is DBNull.", e); }
                }
                set { this[tableDoprinosZbogNezaposljavanjaInvalida.UkupanBrojZaposlenihColumn] = value; }
            }

            public int BrojZaposlenihInvalida
            {
                get
                {
                    try { return (int)this[tableDoprinosZbogNezaposljavanjaInvalida.BrojZaposlenihInvalidaColumn]; }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'BrojZaposlenihInvalida\' in table \'DoprinosZbogNezaposljavanjaInvalida\' is DBNull.", e); }
                }
                set { this[tableDoprinosZbogNezaposljavanjaInvalida.BrojZaposlenihInvalidaColumn] = value; }
            }

            public decimal Stopa
            {
                get
                {
                    try { return (decimal)this[tableDoprinosZbogNezaposljavanjaInvalida.StopaColumn]; }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Stopa\' in table \'DoprinosZbogNezaposljavanjaInvalida\' is DBNull.", e); }
                }
                set { this[tableDoprinosZbogNezaposljavanjaInvalida.StopaColumn] = value; }
            }

            public decimal Osnovica
            {
                get
                {
                    try { return (decimal)this[tableDoprinosZbogNezaposljavanjaInvalida.OsnovicaColumn]; }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Osnovica\' in table \'DoprinosZbogNezaposljavanjaInvalida\' is DBNull.", e); }
                }
                set { this[tableDoprinosZbogNezaposljavanjaInvalida.OsnovicaColumn] = value; }
            }

            public decimal Iznos
            {
                get
                {
                    try { return (decimal)this[tableDoprinosZbogNezaposljavanjaInvalida.IznosColumn]; }
                    catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Iznos\' in table \'DoprinosZbogNezaposljavanjaInvalida\' is DBNull.", e); }
                }
                set { this[tableDoprinosZbogNezaposljavanjaInvalida.IznosColumn] = value; }
            }
        }
    }
}
