/*
 * Builds an IOPPD report from a payroll database and writes it out as XML. Both constructors
 * resolve the connection and calculation number into the static Opcije settings and _brojObracuna.
 * ImportIzObracuna then fills the typed Izvjestaj dataset from the header and line tables and
 * calls Zbir to total the lines; OtvoriXML can load the dataset from a file instead. Snimi checks
 * the licence, picks a file name, and calls XmlObrasca to map the dataset onto the serializable
 * Izvjestaj model before writing the file or copying it to the clipboard. Snimi and XmlObrasca
 * read row 0 of several tables, so the dataset must be filled before they are called.
 */
using System;
using System.Xml;
using System.Data;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;
using System.Linq;
using VelriTec.Plate.Obrasci;

namespace Plate.Obrasci.SnimiXml
{
    public class Obrazac
    {
        private Izvjestaj _izvjestaj1;
        /// <summary>
        /// Value of ZaglavljeID used by every query in ImportIzObracuna. It stays 0 on a new
        /// instance when neither the option nor the database lookup supplies one.
        /// </summary>
        private int _brojObracuna;
        public Izvjestaj Izvjestaj1
        {
            get { return _izvjestaj1; }
            set { _izvjestaj1 = value; }
        }
        /// <summary>
        /// Vraca ili postavlja interni broj obracuna
        /// </summary>
        public int BrojObracuna
        {
            get { return _brojObracuna; }
            set { _brojObracuna = value; }
        }

        /// <summary>
        /// Vraca ili postavlja string konekcije ka bazi plata
        /// </summary>
        public string KonekcijaPlate
        {
            get { return _konekcijaPlate; }
            set { _konekcijaPlate = value; }
        }

        /// <summary>
        /// Vraca ili postavlja naziv baze plata.
        /// </summary>
        public string ImeBazePlata 
        {
            get { return _imeBazePlata; }
            set { _imeBazePlata = value; }
        }


        /// <summary>
        /// Employer name taken from the header's Naziv column during import, with &amp;, -, ' and "
        /// replaced by spaces. Snimi builds the suggested file name from it, so it is empty until
        /// an import has run.
        /// </summary>
        private string _firma = "";
        private string _konekcijaPlate ="";
        /// <summary>
        /// NORVOVIK BAZA ili promjenljivi naziv fajla
        /// </summary>
        private string _imeBazePlata="";

        /// <summary>
        /// Cita .ini fajl dela o konfiguraciji generisane prijave
        /// kao parametre za uvezivanje poreskih prijava
        /// </summary>
        public Obrazac()
        {
            // Like the other constructor, this one calls Inicijalizacija, which reads ini settings
            // or the database when the object is created.
            _izvjestaj1 = new Izvjestaj();
            Inicijalizacija();
        }
        
        public Obrazac(Izvjestaj izvestaj)
        {
            _izvjestaj1 = izvestaj;
            Inicijalizacija();
        }
        
        /// <summary>
        /// Ucitava se ini fajl iz parametara koji se šalju preko command line prompta 
        /// Postavljaju se parametri konekcije broj obracuna i naziv baze..
        /// </summary>
        private void Inicijalizacija()
        {
            // A non-empty command-line option is used both as the database name and as the whole
            // connection string. Otherwise the two ini values apply, and a missing database name
            // falls back to the company record.
            if (string.IsNullOrEmpty(Opcije.KonekcijaParametar))
            {
                _imeBazePlata = Norvovik.Util.Ini.GetINIValue(Norvovik.Util.NorvovikSys.GetNorvovikLokIni(), "PlateBaza", "ImeBazePlata");
                _konekcijaPlate = Norvovik.Util.Ini.GetINIValue(Norvovik.Util.NorvovikSys.GetNorvovikLokIni(), "PlateBaza", "KonekcijaPlate");
                if (string.IsNullOrEmpty(_imeBazePlata))
                    _imeBazePlata = BazaPlateFirme();
            }
            else
            {
                _imeBazePlata = Opcije.KonekcijaParametar;
                _konekcijaPlate = Opcije.KonekcijaParametar;
            }
            // A name containing .MDB selects Access. Without the option, the name is used as the
            // Jet data source path; with it, the option text is parsed as-is. Opcije.Access later
            // decides which query helper every read uses.
            if (_imeBazePlata.ToUpper().Contains(".MDB"))
            {
                System.Data.OleDb.OleDbConnectionStringBuilder con = string.IsNullOrEmpty(Opcije.KonekcijaParametar) ? new System.Data.OleDb.OleDbConnectionStringBuilder("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + _imeBazePlata) : new System.Data.OleDb.OleDbConnectionStringBuilder(Opcije.KonekcijaParametar);
                Opcije.Konekcija = con.ConnectionString;
                Opcije.Access = true;
            }
            else
            {
                // OLE DB Provider se skida opstim DbConnectionStringBuilder-om (OleDbConnectionStringBuilder ne postoji van Windows-a).
                System.Data.Common.DbConnectionStringBuilder k = new System.Data.Common.DbConnectionStringBuilder { ConnectionString = string.IsNullOrEmpty(Opcije.KonekcijaParametar) ? _konekcijaPlate + _imeBazePlata : Opcije.KonekcijaParametar };
                // Without the option, the connection text is KonekcijaPlate followed directly by
                // ImeBazePlata, with nothing inserted between them.
                k.Remove("Provider");
                // SqlConnectionStringBuilder throws ArgumentException on keywords it does not
                // support, which is why Provider is removed first.
                Opcije.Konekcija = new System.Data.SqlClient.SqlConnectionStringBuilder(k.ConnectionString).ConnectionString;
                Opcije.Access = false;
            }
            // A positive calculation number from the command line takes priority and skips the
            // database lookup.
            if (Opcije.BrojObracunaparametar > 0)
            {
                _brojObracuna = Opcije.BrojObracunaparametar;
                return;
            }
            // MAX over an empty table returns one row holding DBNull; its text is empty, so
            // int.Parse throws and the catch leaves _brojObracuna unchanged. Any other failure of
            // the lookup is swallowed the same way.
            try
            {
                if (Opcije.Access)
                {
                    DataTable dt2 = Norvovik.Util.NorvovikKonekcija.GetDataTableAccess("SELECT MAX(ZaglavljeID) as br from IOPDobr", Opcije.Konekcija);
                    if (dt2 != null)
                    {
                        if (dt2.Rows.Count > 0)
                        {
                            _brojObracuna = int.Parse(dt2.Rows[0][0].ToString());
                        }
                    }
                }
                else
                {
                    DataTable dt3 = Norvovik.Util.NorvovikKonekcija.GetDataTable("SELECT MAX(ZaglavljeID) as br from IOPDobr", Opcije.Konekcija);
                    if (dt3 != null)
                    {
                        if (dt3.Rows.Count > 0)
                        {
                            _brojObracuna = int.Parse(dt3.Rows[0][0].ToString());
                        }
                    }
                }
            }
            catch (Exception)
            { }
        }
        
        /// <summary>
        /// Baza plata upisana za firmu u sistemskoj bazi (Firma.BazaPlate), kad je ini fajl ne navodi.
        /// </summary>
        private static string BazaPlateFirme()
        {
            try
            {
                // A null KnjStr becomes empty. The upper-cased value must equal Sifra exactly, and
                // no match or any exception returns an empty string.
                string knj = (Norvovik.Util.NorvovikSys.KnjStr ?? "").ToUpper();
                var firma = Norvovik.Util.NorvovikSys.GetFirmaDtoLista().FirstOrDefault(f => f.Sifra == knj);
                return firma?.BazaPlate ?? "";
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Uzimaju se podaci iz baze neto plata 
        /// </summary>
        public void ImportIzObracuna()
        {
            DataTable zaglavlje;
            DataTable priznanica;
            if (Opcije.Access)
            {
                // The two branches run the same SQL and differ only in the helper. Lines are
                // ordered by Radnik and then OsnovID, which Zbir's person count relies on.
                zaglavlje = Norvovik.Util.NorvovikKonekcija.GetDataTableAccess(string.Format("SELECT * FROM IOPDobr where ZaglavljeID = {0}", _brojObracuna), Opcije.Konekcija);
                priznanica = Norvovik.Util.NorvovikKonekcija.GetDataTableAccess(string.Format("SELECT IOPPD.*, IOPPDOsnov.Opis FROM IOPPD INNER JOIN IOPPDOsnov ON IOPPD.OsnovID = IOPPDOsnov.OsnovID where IOPPD.ZaglavljeID = {0} Order by IOPPD.Radnik, IOPPD.OsnovID", _brojObracuna), Opcije.Konekcija);
            }
            else
            {
                zaglavlje = Norvovik.Util.NorvovikKonekcija.GetDataTable(string.Format("SELECT * FROM IOPDobr where ZaglavljeID = {0}", _brojObracuna), Opcije.Konekcija);
                priznanica = Norvovik.Util.NorvovikKonekcija.GetDataTable(string.Format("SELECT IOPPD.*, IOPPDOsnov.Opis FROM IOPPD INNER JOIN IOPPDOsnov ON IOPPD.OsnovID = IOPPDOsnov.OsnovID where IOPPD.ZaglavljeID = {0} Order by IOPPD.Radnik, IOPPD.OsnovID", _brojObracuna), Opcije.Konekcija);
            }
            // Clear empties every table, so a repeated import replaces earlier data instead of
            // appending to it.
            _izvjestaj1.Clear();
            //ZAGLAVLJE
            Izvjestaj.ZaglavljeDataTable zaglavljeDataTable = _izvjestaj1.Zaglavlje;
            Izvjestaj.ZaglavljeRow zaglavljeRow = zaglavljeDataTable.NewZaglavljeRow();
            //2017/12/2 ovo je jedna linija preko koje ne ide greska, mora tako sa if
            if (zaglavlje.Rows.Count > 0)
            {
                zaglavljeRow.ObracunskiPeriodGodina = zaglavlje.Rows[0]["Godina"].ToString();
                zaglavljeRow.ObracunskiPeriodMjesec = zaglavlje.Rows[0]["Mjesec"].ToString();
            }
            else
            {
                // With no header row, the period is the current year and the month padded to two
                // digits, for example 3 becomes "03". Values read from the database are taken as
                // text without padding.
                zaglavljeRow.ObracunskiPeriodGodina = DateTime.Today.Year.ToString();
                zaglavljeRow.ObracunskiPeriodMjesec = (DateTime.Today.Month).ToString("00");
            }
            zaglavljeDataTable.AddZaglavljeRow(zaglavljeRow);
            zaglavljeDataTable.AcceptChanges();
            //PODNOSILAC
            Izvjestaj.PodnosilacRow podRow = _izvjestaj1.Podnosilac.NewPodnosilacRow();
            // Each child row is linked through the Zaglavlje_Id read back from the header row
            // after it was added.
            podRow.Zaglavlje_Id = zaglavljeRow.Zaglavlje_Id;
            bool izmena = false;
            if (zaglavlje.Rows.Count > 0)
            {
                string nazivFirme = zaglavlje.Rows[0]["PodnosilacNaziv"].ToString();
                nazivFirme = nazivFirme.Replace('"', ' ');
                nazivFirme = nazivFirme.Replace('\'', ' ');
                podRow._Podnosilac_Naziv = nazivFirme;
                podRow._Podnosilac_PIB = zaglavlje.Rows[0]["PodnosilacPIB"].ToString();
                // bool.Parse accepts only "True" or "False" text, in any case. The resulting flag
                // picks "izmjenjena" or "osnovna" as the operation name.
                izmena = bool.Parse(zaglavlje.Rows[0]["Izmenjena"].ToString());
            }
            else
            {
                // Without a header row, the submitter gets placeholder text and PIB "0" to be
                // filled in later.
                podRow._Podnosilac_Naziv = "UNESITE NAZIV FIRME I PIB";
                podRow._Podnosilac_PIB = "0";
            }
            _izvjestaj1.Podnosilac.AddPodnosilacRow(podRow);
            //OPERACIJA
            Izvjestaj.OperacijaRow oRow = _izvjestaj1.Operacija.NewOperacijaRow();
            oRow.Naziv = izmena ? "izmjenjena" : "osnovna";
            oRow.Zaglavlje_Id = zaglavljeRow.Zaglavlje_Id;
            _izvjestaj1.Operacija.AddOperacijaRow(oRow);
            _izvjestaj1.Operacija.AcceptChanges();
            //SLUZBENIK

            Izvjestaj.SluzbenikRow sluzbenikRow = _izvjestaj1.Sluzbenik.NewSluzbenikRow();
            sluzbenikRow._Sluzbenik_DatumPrijema = DateTime.Today;
            sluzbenikRow.Zaglavlje_Id = zaglavljeRow.Zaglavlje_Id;
            _izvjestaj1.Sluzbenik.AddSluzbenikRow(sluzbenikRow);
            _izvjestaj1.Sluzbenik.AcceptChanges();
            //POSLODAVAC
            _firma = zaglavlje.Rows[0]["Naziv"].ToString();
            _firma =_firma.Replace("&"," ");
            _firma = _firma.Replace("-", " ");
            _firma = _firma.Replace("'", " ");
            _firma = _firma.Replace('"', ' ');
            DataRow dr = zaglavlje.Rows[0];
            Izvjestaj.PoslodavacRow poslodavacRow = _izvjestaj1.Poslodavac.NewPoslodavacRow();
            string pib = zaglavlje.Rows[0]["PIB"].ToString();
            pib = pib.Replace(".", "");
            pib = pib.Replace(" ", "");
            // Dots and spaces are removed, then one zero is added when fewer than 8 characters
            // remain. For example, "1.234.567" becomes "1234567" and then "01234567"; at most one
            // zero is ever added.
            if (pib.Length < 8)
            {
                pib = "0" + pib;
            }
            poslodavacRow._Poslodavac_PIB = pib;
            poslodavacRow._Poslodavac_Naziv = _firma;
            // A NULL email or phone becomes an empty string rather than DBNull text.
            poslodavacRow._Poslodavac_Email = dr.IsNull("email") ? "" : dr["email"].ToString();
            poslodavacRow._Poslodavac_Telefon = dr.IsNull("Telefon") ? "" : dr["Telefon"].ToString();
            _izvjestaj1.Poslodavac.AddPoslodavacRow(poslodavacRow);
            _izvjestaj1.Poslodavac.AcceptChanges();
            //POJEDINACNI OBRACUN
            Izvjestaj.PojedinacniObracunRow porow = _izvjestaj1.PojedinacniObracun.NewPojedinacniObracunRow();
            _izvjestaj1.PojedinacniObracun.AddPojedinacniObracunRow(porow);
            _izvjestaj1.PojedinacniObracun.AcceptChanges();
            int poID = porow.PojedinacniObracun_Id;
            //DOPRINOS ZBOG NEZAPOSLJAVANJA INVALIDA
            decimal stopa = decimal.Parse(zaglavlje.Rows[0]["Stopa"].ToString());
            decimal iznos = decimal.Parse(zaglavlje.Rows[0]["Iznos"].ToString());
            decimal osnovica = decimal.Parse(zaglavlje.Rows[0]["Osnovica"].ToString());
            int brojZaposlenih = int.Parse(zaglavlje.Rows[0]["UkupanBrojZaposlenih"].ToString());
            int brojZaposInval = int.Parse(zaglavlje.Rows[0]["BrojZaposlenihInval"].ToString());

            Izvjestaj.DoprinosZbogNezaposljavanjaInvalidaRow drow = _izvjestaj1.DoprinosZbogNezaposljavanjaInvalida.NewDoprinosZbogNezaposljavanjaInvalidaRow();
            drow.UkupanBrojZaposlenih = brojZaposlenih;
            drow.BrojZaposlenihInvalida = brojZaposInval;
            drow.Stopa = stopa;
            drow.Osnovica = osnovica;
            drow.Iznos = iznos;
            drow.EndEdit();
            
            _izvjestaj1.DoprinosZbogNezaposljavanjaInvalida.AddDoprinosZbogNezaposljavanjaInvalidaRow(drow);
            _izvjestaj1.DoprinosZbogNezaposljavanjaInvalida.AcceptChanges();
            //UNOS
            Izvjestaj.UnosDataTable unosDataTable = _izvjestaj1.Unos;
            // rb numbers the lines from 1 in query order and becomes each row's Index.
            int rb = 0;
            foreach (DataRow row in priznanica.Rows)
            {
                Izvjestaj.UnosRow unosRow = unosDataTable.NewUnosRow();
                unosRow.PojedinacniObracun_Id = poID;
                unosRow._Unos_PIB = row["PIB"].ToString();
                rb++;
                unosRow.Index = rb;
                unosRow._Unos_PrezimeIIme = row["PrezimeIIme"].ToString();
                unosRow._Unos_PeriodOd = DateTime.Parse(row["PeriodOd"].ToString());
                unosRow._Unos_PeriodDo = DateTime.Parse(row["PeriodDo"].ToString());
                unosRow._Unos_OsnovID = int.Parse(row["OsnovID"].ToString());
                unosRow._Unos_Osnov = row["Opis"].ToString();
                // Amounts are rounded to 2 decimals with the default banker's rounding, so 10.125
                // gives 10.12 and 10.135 gives 10.14.
                unosRow._Unos_BrutoOsnov = decimal.Round(decimal.Parse(row["Bruto"].ToString()),2);
                unosRow._Unos_TeretOsiguranikaPorez = decimal.Round(decimal.Parse(row["Porez"].ToString()),2);
                unosRow._Unos_TeretOsiguranikaPIO = decimal.Round(decimal.Parse(row["PIO"].ToString()), 2);
                unosRow._Unos_TeretOsiguranikaRFZO = decimal.Round(decimal.Parse(row["Zdravstvo"].ToString()), 2);
                unosRow._Unos_TeretOsiguranikaZZZ = decimal.Round(decimal.Parse(row["Nezaposleni"].ToString()), 2);
                unosRow._Unos_TeretIsplatiocaPIO = decimal.Round(decimal.Parse(row["PPIO"].ToString()), 2);
                unosRow._Unos_TeretIsplatiocaRFZO = decimal.Round(decimal.Parse(row["PZdravstvo"].ToString()), 2);
                unosRow._Unos_TeretIsplatiocaZZZ = decimal.Round(decimal.Parse(row["PNezaposleni"].ToString()), 2);
                unosRow._Unos_TeretIsplatiocaFondRada = decimal.Round(decimal.Parse(row["PFondRada"].ToString()), 2);
                unosDataTable.AddUnosRow(unosRow);
                unosDataTable.AcceptChanges();
            }
            // Totals are always recomputed from the new Unos rows at the end of an import.
            Zbir();
        }
        
        /// <summary>
        /// Sabiraju se svi ukupni iznosi za izvjestaj XML. 
        /// </summary>
        public void Zbir()
        {
            try
            {
                //ja sam dodao ovaj "_izvjestaj1 != null" jer se desilo da bude null
                //i onda desila se greska
                if (_izvjestaj1 != null)
                    _izvjestaj1.AcceptChanges();
            }
            catch (Exception)
            { }
            //UKUPNO 2017/12/2 ovo je veci izmene
            Izvjestaj.UkupnoDataTable ukDataTable = _izvjestaj1.Ukupno;
            // Ukupno, TeretIsplatioca and TeretOsiguraonika are used as one row each. The else
            // branch assumes that when Ukupno has a row, both other tables have a row 0 too.
            Izvjestaj.UkupnoRow uRow;
            Izvjestaj.TeretIsplatiocaRow tiRow;
            Izvjestaj.TeretOsiguraonikaRow toRow;

            //KADA KORISTI OPCIJU IZMJENJENI OBRACUN JA MORAM DA FORMIRAM UKUPNO NA KONACNOM IZVESTAJU JER SE NEMAJU ISKR KOJI DOLAZE IS DAFT-ROL-a
            if (ukDataTable.Rows.Count == 0)
            {
                // A new Ukupno row is created and the two burden rows are linked to it through
                // Ukupno_Id.
                uRow = ukDataTable.NewUkupnoRow();
                uRow._Ukupno_BrutoIznos = 0M;
                uRow._Ukupno_BrojLica = 0;
                ukDataTable.AddUkupnoRow(uRow);
                ukDataTable.AcceptChanges();
                tiRow = _izvjestaj1.TeretIsplatioca.NewTeretIsplatiocaRow();
                tiRow.Ukupno_Id = uRow.Ukupno_Id;
                _izvjestaj1.TeretIsplatioca.AddTeretIsplatiocaRow(tiRow);
                _izvjestaj1.TeretIsplatioca.AcceptChanges();
                toRow = _izvjestaj1.TeretOsiguraonika.NewTeretOsiguraonikaRow();
                toRow.Ukupno_Id = uRow.Ukupno_Id;
                _izvjestaj1.TeretOsiguraonika.AddTeretOsiguraonikaRow(toRow);
                _izvjestaj1.TeretOsiguraonika.AcceptChanges();
            }
            else
            {
                uRow = ukDataTable[0];
                tiRow = _izvjestaj1.TeretIsplatioca[0];
                toRow = _izvjestaj1.TeretOsiguraonika[0];
            }
            // All totals are reset before summing, so calling Zbir again does not double them.
            uRow._Ukupno_BrutoIznos = 0M;
            uRow._Ukupno_BrojLica = 0;
            tiRow._TeretIsplatioca_FondRada = 0M;
            tiRow._TeretIsplatioca_PIO = 0M;
            tiRow._TeretIsplatioca_ZZZ = 0M;
            tiRow._TeretIsplatioca_RFZO = 0M;
            toRow._TeretOsiguraonika_PIO = 0M;
            toRow._TeretOsiguraonika_ZZZ = 0M;
            toRow._TeretOsiguraonika_RFZO = 0M;
            toRow._TeretOsiguraonika_Porez = 0M;
            uint brojLica = 0;
            string pib = "";
            // brojLica grows whenever the PIB differs from the previous row's, so only adjacent
            // repeats count once. For example, PIBs A, A, B, A count as 3.
            foreach (Izvjestaj.UnosRow unRow in _izvjestaj1.Unos)
            {
                if (pib != unRow._Unos_PIB)
                {
                    brojLica++;
                    pib = unRow._Unos_PIB;
                }
                uRow._Ukupno_BrutoIznos += decimal.Round(unRow._Unos_BrutoOsnov,2,MidpointRounding.ToEven);
                uRow._Ukupno_BrojLica = brojLica;
                uRow.AcceptChanges();
                tiRow._TeretIsplatioca_FondRada += decimal.Round(unRow._Unos_TeretIsplatiocaFondRada,2);
                tiRow._TeretIsplatioca_PIO += decimal.Round(unRow._Unos_TeretIsplatiocaPIO,2);
                tiRow._TeretIsplatioca_ZZZ += decimal.Round(unRow._Unos_TeretIsplatiocaZZZ,2);
                tiRow._TeretIsplatioca_RFZO += decimal.Round(unRow._Unos_TeretIsplatiocaRFZO,2);
                tiRow.AcceptChanges();
                toRow._TeretOsiguraonika_PIO += decimal.Round(unRow._Unos_TeretOsiguranikaPIO,2);
                toRow._TeretOsiguraonika_ZZZ += decimal.Round(unRow._Unos_TeretOsiguranikaZZZ,2);
                toRow._TeretOsiguraonika_RFZO += decimal.Round(unRow._Unos_TeretOsiguranikaRFZO,2);
                toRow._TeretOsiguraonika_Porez += decimal.Round(unRow._Unos_TeretOsiguranikaPorez,2);
                toRow.AcceptChanges();
            }
            // This needs a DoprinosZbogNezaposljavanjaInvalida row; the import adds one, and a
            // loaded file must contain one.
            _izvjestaj1.DoprinosZbogNezaposljavanjaInvalida[0].EndEdit();
            _izvjestaj1.DoprinosZbogNezaposljavanjaInvalida.AcceptChanges();
        }

        /// <summary>
        /// test metoda koja omogucava otvaranje izvestaja i provera uvezivanje pre snimanja.
        /// </summary>
        public void OtvoriXML()
        {
            // Cancelling or choosing a missing file leaves the dataset untouched. A loaded file
            // replaces all tables, and Zbir is not run, so its totals are used as they are.
            OpenFileDialog o = new OpenFileDialog();
            o.InitialDirectory = @"c:\VelriTec\Plate\Obrasci";
            o.Title = "Selektujte xml fajl sa obrascem koji otvarate";
            o.DefaultExt = "xml";
            if (o.ShowDialog() == DialogResult.OK)
            {
                string ime = o.FileName;
                if (File.Exists(ime))
                {
                    _izvjestaj1.Clear();
                    _izvjestaj1.ReadXml(ime);
                }
            }
        }
        
        /// <summary>
        /// Formiranje XML fajla na datoj putanji, ima poziv koji omogućava da se fajl ne snimi na disk n
        /// nego da se iskopira u Clipboard
        /// Uz pomoc XmlSerializera se instancira prilikom de-serializacije (snimanja) nova instanca modela izvjestaj
        /// I zadavanjem putanje snima se Xml fajl.
        /// </summary>
        /// <param name="imeXmlFajla">Putanja do XML fajla na disku</param>
        public void Snimi(string imeXmlFajla,bool ukljuciZaglavlje=false)
        {
            // The clipboard flag starts from the options; when the save form is shown, the form's
            // choice overrides it.
            bool kopirajUClipboard = Opcije.KopirajPrijaveClipboard;
            bool snimiuxml = true;

            try
            {
                SaveFileDialog sfdg;

                try
                {
                    // Each failed licence condition shows a message and returns without saving. If
                    // the check itself throws, only an error is shown and saving continues.
                    Norvovik.Util.Provera.ProveriVb p = new Norvovik.Util.Provera.ProveriVb();
                    if (!p.Postoji)
                    {
                        MessageBox.Show("Program za plate nije pravilno registrovan i aktiviran, molim Vas registrujte program ");
                        return;
                    }
                    if (!p.Probna)
                    {
                        if (!p.Aktivan && p.ProbnaIstekla)
                        {
                            MessageBox.Show("Program za plate nije aktiviran, molim Vas registrujte program ");
                            return;
                        }
                        if (!p.PlateW)
                        {
                            MessageBox.Show("Vaša licenca ne omogućava korišćenje programa za plate, molim Vas nabavite program za Plate ");
                            return;
                        }
                        if (!p.Ioppd)
                        {
                            MessageBox.Show("Vaša licenca ne omogućava korišćenje slanje IOPPD obrasca, molim Vas nabavite licencu za IOPPD obrasce");
                            return;
                        }
                    }
                    else
                    {
                        if (p.ProbnaIstekla)
                        {
                            MessageBox.Show("Program za plate nije aktiviran, molim Vas registrujte program ");
                            return;
                        }
                    }
                }
                catch (Exception)
                {
                    MessageBox.Show("Greška kod provere licence", "Studio NORVOVIK", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                sfdg = new SaveFileDialog();
                _izvjestaj1.AcceptChanges();
                // With a file name passed in, the form is skipped: the file is always written and
                // the clipboard follows the options.
                if (imeXmlFajla == null || imeXmlFajla.Length == 0)
                {
                    //ako je string imeXmlFajl popunjen onda znaci da korisnik pozivom programa Plate.Obrasci.exe sa navedenim filename fajla za obradu.
                    //Provera da li postoje potrebni direktorijumi
                    string dirname = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "Obrasci");
                    if (!Directory.Exists(dirname))
                    {
                        Directory.CreateDirectory(dirname);
                    }
                    dirname = Path.Combine(dirname, "IOPPD");
                    if (!Directory.Exists(dirname))
                    {
                        Directory.CreateDirectory(dirname);
                    }
                    sfdg.InitialDirectory = dirname;
                    string firma = Norvovik.Util.NorvovikStr.FileNameClear(_firma);
                    firma = firma.TrimStart().TrimEnd();
                    string godina = _izvjestaj1.Zaglavlje[0].ObracunskiPeriodGodina;
                    string mjesec = _izvjestaj1.Zaglavlje[0].ObracunskiPeriodMjesec;
                    string pib = _izvjestaj1.Poslodavac[0]._Poslodavac_PIB;
                    // The suggested name joins the cleaned firm name, year and month with
                    // underscores and ends in _IOPPDirms.xml.
                    string imefajla = string.Format("{0}_{1}_{2}_IOPPDirms.xml", firma, godina, mjesec);
                    Norvovik.View.FormSnimiIrmsPrijavu forma = new Norvovik.View.FormSnimiIrmsPrijavu();
                    forma.Prikaz(dirname, imefajla, Norvovik.Util.TipPoreskePrijave.IOPPD, kopirajUClipboard, mjesec, godina, pib, firma);
                    // A cancelled form or an empty file name ends the save silently after the form
                    // is disposed.
                    if (forma.DialogResult != DialogResult.OK || string.IsNullOrEmpty(forma.FileName))
                    {
                        forma.Dispose();
                        return;
                    }
                    imeXmlFajla = forma.FileName;
                    kopirajUClipboard = forma.KopirajUClipboard;
                    snimiuxml = forma.SnimanjeuXml;
                    forma.Dispose();
                }
                try
                {
                    // The XML is built once and the same text goes to both the file and the
                    // clipboard.
                    string tekst = XmlObrasca(ukljuciZaglavlje);
                    if (snimiuxml)
                    {
                        // An existing file is deleted first, so it is always overwritten.
                        if (File.Exists(imeXmlFajla))
                        {
                            File.Delete(imeXmlFajla);
                        }
                        using (StreamWriter outfile = new StreamWriter(imeXmlFajla))
                        {
                            outfile.Write(tekst);
                            outfile.Close();
                            outfile.Dispose();
                        }
                    }

                    // The clipboard copy does not depend on writing the file, so the text can be
                    // copied without saving.
                    if (kopirajUClipboard)
                    {
                        Clipboard.SetText(tekst);
                    }
                }

                catch (Exception exc)
                {
                    throw exc;
                }
            }
            catch (ArgumentException exArg)
            {
                Norvovik.Util.Forme.MsgBox.Greska("Greška u formatu podataka", exArg);
            }
            catch (Exception ex)
            {
                Norvovik.Util.Forme.MsgBox.Greska("Greška kod snimanja obrasca", ex);
            }
        }

        /// <summary>
        /// IOPPD obrazac (VelriTec.Plate.Obrasci.Izvjestaj) iz ucitanog izvjestaja, kao XML tekst bez deklaracije.
        /// </summary>
        public string XmlObrasca(bool ukljuciZaglavlje = false)
        {
            // Mapping works on a copy with constraints off, so nothing done here changes the
            // loaded dataset.
            Izvjestaj tmpIzvjestaj = (Izvjestaj)_izvjestaj1.Copy();//sam dodao jer nece da radi EndEdit()
            tmpIzvjestaj.EnforceConstraints = false;//sam dodao
            // The period text is parsed as a number, so "03" becomes 3; text that is not numeric
            // throws.
            int mjesec = int.Parse(tmpIzvjestaj.Zaglavlje[0].ObracunskiPeriodMjesec);
            int godina = int.Parse(tmpIzvjestaj.Zaglavlje[0].ObracunskiPeriodGodina);
            VelriTec.Plate.Obrasci.Izvjestaj novi = new VelriTec.Plate.Obrasci.Izvjestaj();
            // Header, submitter and employer are written only on request; otherwise the output
            // holds only the totals, lines and the disabled-workers contribution.
            if (ukljuciZaglavlje)
            {
                novi.Zaglavlje = new IzvjestajZaglavlje();
                novi.Zaglavlje.ObracunskiPeriodGodina = godina;
                novi.Zaglavlje.ObracunskiPeriodMjesec = mjesec;
                novi.Zaglavlje.ObracunskiPeriodGodinaSpecified = true;
                novi.Zaglavlje.ObracunskiPeriodMjesecSpecified = true;
                novi.Zaglavlje.Operacija = new IzvjestajZaglavljeOperacija { Naziv = tmpIzvjestaj.Operacija[0].Naziv };
                novi.Zaglavlje.Podnosilac = new IzvjestajZaglavljePodnosilac
                {
                    PodnosilacNaziv = tmpIzvjestaj.Podnosilac[0]._Podnosilac_Naziv,
                    PodnosilacPib = tmpIzvjestaj.Podnosilac[0]._Podnosilac_PIB
                };
                novi.Poslodavac = new IzvjestajPoslodavac
                {
                    PoslodavacNaziv = tmpIzvjestaj.Poslodavac[0]._Poslodavac_Naziv,
                    PoslodavacPib = tmpIzvjestaj.Poslodavac[0]._Poslodavac_PIB,
                    PoslodavacEmail = tmpIzvjestaj.Poslodavac[0]._Poslodavac_Email,
                    PoslodavacTelefon = tmpIzvjestaj.Poslodavac[0]._Poslodavac_Telefon
                };
            }
            novi.Ukupno = new IzvjestajUkupno();
            // Totals come from row 0 as left by Zbir or by a loaded file; they are not recomputed
            // here.
            novi.Ukupno.UkupnoBrojLica = tmpIzvjestaj.Ukupno[0]._Ukupno_BrojLica;
            novi.Ukupno.UkupnoBrutoIznos = tmpIzvjestaj.Ukupno[0]._Ukupno_BrutoIznos;
            novi.Ukupno.TeretOsiguraonika = new IzvjestajUkupnoTeretOsiguraonika
            {
                TeretOsiguraonikaPorez = tmpIzvjestaj.TeretOsiguraonika[0]._TeretOsiguraonika_Porez,
                TeretOsiguraonikaRfzo = tmpIzvjestaj.TeretOsiguraonika[0]._TeretOsiguraonika_RFZO,
                TeretOsiguraonikaZzz = tmpIzvjestaj.TeretOsiguraonika[0]._TeretOsiguraonika_ZZZ,
                TeretOsiguraonikaPio = tmpIzvjestaj.TeretOsiguraonika[0]._TeretOsiguraonika_PIO
            };
            novi.Ukupno.TeretIsplatioca = new IzvjestajUkupnoTeretIsplatioca
            {
                TeretIsplatiocaFondRada = tmpIzvjestaj.TeretIsplatioca[0]._TeretIsplatioca_FondRada,
                TeretIsplatiocaRfzo = tmpIzvjestaj.TeretIsplatioca[0]._TeretIsplatioca_RFZO,
                TeretIsplatiocaZzz = tmpIzvjestaj.TeretIsplatioca[0]._TeretIsplatioca_ZZZ,
                TeretIsplatiocaPio = tmpIzvjestaj.TeretIsplatioca[0]._TeretIsplatioca_PIO
            };
            // Lines are mapped in table order, with the numeric Index turned into text.
            foreach (Izvjestaj.UnosRow row in tmpIzvjestaj.Unos)
            {
                UnosGenericType unos = new UnosGenericType();
                unos.Index = row.Index.ToString();
                unos.UnosOsnov = row._Unos_Osnov;
                unos.UnosOsnovId = row._Unos_OsnovID;
                unos.UnosPeriodDo = row._Unos_PeriodDo;
                unos.UnosPeriodOd = row._Unos_PeriodOd;
                unos.UnosPib = row._Unos_PIB;
                unos.UnosPrezimeIIme = row._Unos_PrezimeIIme;
                unos.UnosBrutoOsnov = row._Unos_BrutoOsnov;
                unos.UnosTeretIsplatiocaFondRada = row._Unos_TeretIsplatiocaFondRada;
                unos.UnosTeretIsplatiocaPio = row._Unos_TeretIsplatiocaPIO;
                unos.UnosTeretIsplatiocaRfzo = row._Unos_TeretIsplatiocaRFZO;
                unos.UnosTeretIsplatiocaZzz = row._Unos_TeretIsplatiocaZZZ;
                unos.UnosTeretOsiguranikaPorez = row._Unos_TeretOsiguranikaPorez;
                unos.UnosTeretOsiguranikaPio = row._Unos_TeretOsiguranikaPIO;
                unos.UnosTeretOsiguranikaRfzo = row._Unos_TeretOsiguranikaRFZO;
                unos.UnosTeretOsiguranikaZzz = row._Unos_TeretOsiguranikaZZZ;
                novi.PojedinacniObracun.Add(unos);
            }
            novi.DoprinosZbogNezaposljavanjaInvalida = new IzvjestajDoprinosZbogNezaposljavanjaInvalida
            {
                UkupanBrojZaposlenih = tmpIzvjestaj.DoprinosZbogNezaposljavanjaInvalida[0].UkupanBrojZaposlenih,
                BrojZaposlenihInvalida = tmpIzvjestaj.DoprinosZbogNezaposljavanjaInvalida[0].BrojZaposlenihInvalida,
                Stopa = tmpIzvjestaj.DoprinosZbogNezaposljavanjaInvalida[0].Stopa,
                Osnovica = tmpIzvjestaj.DoprinosZbogNezaposljavanjaInvalida[0].Osnovica,
                Iznos = tmpIzvjestaj.DoprinosZbogNezaposljavanjaInvalida[0].Iznos
            };
            
            // The result is the serialized model as text, without an XML declaration.
            return Norvovik.Util.XmlSerializerExtension.SerializeWithoutDeclaration(novi);
        }

        /// <summary>
        /// Ovo je test metoda koja vrsi validaciju podataka pre snimanja u .xml format
        /// </summary>
        /// <param name="fajlXml">fajl xml</param>
        /// <returns></returns>
        private bool Validiraj(string fajlXml)
        {
            bool preuzeti = false;
            string semaIoppd = "ioppd.xsd";
            // With no validation handler, a schema error throws while reading, so true is returned
            // only when the whole file passes.
            XmlReaderSettings xmlTestReaderSettings = new XmlReaderSettings();
            xmlTestReaderSettings.ValidationType = ValidationType.Schema;
            // Add XSD file being used and load
            xmlTestReaderSettings.Schemas.Add("urn:IOPD_V1_0.xsd", semaIoppd);
            FileStream f = new FileStream(fajlXml, FileMode.Open);
            XmlReader r = XmlReader.Create(f, xmlTestReaderSettings);
            try
            {
                while (r.Read())
                {
                    string value = r.Value;
                    if (r.HasAttributes)
                    {
                        string elementName = r.GetAttribute(0);
                    }
                }
                preuzeti = true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                f.Close();
            }
            return preuzeti;
        }
    }
}
