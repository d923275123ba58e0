/*
 * Builds one report's rows from an XML form definition and ledger data. On first read, the static
 * path properties write embedded resource text to disk when no copy exists yet. Kreiraj loads the
 * visible balance definitions once per instance and picks one by BilansId. It computes the
 * current-period rows into BilansDS, computes a second set for the comparison period, and copies
 * each second-set v1 into the first set's v2 by matching aop. UcitajIzDs builds the same rows
 * without querying the ledger; callers set BilansId, DatumOd, DatumDo and Zaokruzi before either
 * call.
 */
namespace Norvovik.Bilans {
    using System;
    using System.Collections;
    using System.Data;
    using System.IO;
    using System.Reflection;
    using System.Xml;
    using Norvovik.Bilans.Data;
    using Norvovik.Util;
    
    
    /// <summary>
    ///Opis šablona za bilans. Sadrži definisanje izrazala za formiranje bilReportanih stavki
    ///kao i izrazala za validaciju
    ///</summary>
    public class Obrazac {
        
        /// <summary>
        ///Bilansi predstavlja kolekciju definicija bilansa dobijenih parsiranjem xml
        ///file-a-definicija(_fajlDefinicija).
        ///Koriste se u procedurama inicijalizacije, Kreiraj(), UcitajIzDs() pri čemu se
        ///kreira strob za vršeniej proračuna.
        ///</summary>
        private ArrayList _bilansi;
        
        /// <summary>
        ///Postavlja period na tekuću godinu i kreira prazne skupove podataka.
        ///</summary>
        public Obrazac() {
            // The default period runs from the first day of the current year up to today, so a
            // caller that only sets BilansId gets a year-to-date report.
            this.DatumDo = System.DateTime.Today;
            this.DatumOd = new DateTime(System.DateTime.Today.Year, 1, 1);
            this.BilansDS = new DataSetBilans();
            this.Bdata = new BilansData();
        }
        
        #region Osnovni elementi

        /// <summary>
        ///Identifikator bilansa u ovom slučaju redni broj bilansa u objektu _bilansi
        ///</summary>
        public int BilansId { get; set; }
        
        /// <summary>
        ///Od datuma za koji se priprema bilans
        ///</summary>
        public DateTime DatumOd { get; set; }
        
        /// <summary>
        ///Do datuma za koji se priprema bilans
        ///</summary>
        public DateTime DatumDo { get; set; }
        
        /// <summary>
        /// Obrazac opisuje način formiranja podataka u bilansu (obrazac je tipa Bilansi).
        /// Definicija bilansa za određenu godinu
        /// </summary>
        public balancesBalance BilansObr { get; set; }
        
        /// <summary>
        /// Model podataka koji se puni proračunom bilansa.
        /// </summary>
        public DataSetBilans BilansDS { get; set; }
        
        /// <summary>
        /// Bdata je typed dataset koji sadrži atribute za bilans
        /// </summary>
        public BilansData Bdata { get; set; }
        
        /// <summary>
        ///Putanja do fajla sa definicijom formulara; pri prvom pristupu se definicija kopira iz resursa u folder Formulari.
        ///</summary>
        private static string _fajlDefinicije = string.Empty;
        /// <summary>
        /// Returns the local copy next to the executing assembly, not the server copy. Each copy is
        /// written only when its file is missing, so an edited file on disk is never overwritten by
        /// the embedded text. A value set through the setter skips all of this, and setting an
        /// empty string makes the next read redo the copy.
        /// </summary>
        public static string FajlDefinicije {
            get {
                if (string.IsNullOrEmpty(Obrazac._fajlDefinicije)) {
                    string Ini = NorvovikSys.NorvovikLokIni;
                    // The server copy lives in a Bilansi subfolder under PutBaze, created here on
                    // demand.
                    string VServSharedPath = Path.Combine(NorvovikSys.PutBaze, "Bilansi");
                    if (!Directory.Exists(VServSharedPath)) {
                        Directory.CreateDirectory(VServSharedPath);
                    }

                    // Definiši putanju lokalne kopije definicija.
                    string VLokalSharedPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    VLokalSharedPath = Path.Combine(VLokalSharedPath, "Formulari");
                    if (!Directory.Exists(VLokalSharedPath)) {
                        Directory.CreateDirectory(VLokalSharedPath);
                    }

                    // Napravi kopije
                    string VFO1 = (VServSharedPath + @"\NORVOVIK_Bilans2011.xml");
                    FileInfo VFI1 = new FileInfo(VFO1);
                    // Written from the embedded definition only when no file exists at that path
                    // yet.
                    if (!VFI1.Exists) {
                        string VImportDefinicije = Norvovik.Bilans.Properties.Resources.NORVOVIK_Bilans2011;
                        using (StreamWriter VREF = new StreamWriter(VFO1)) {
                            VREF.Write(VImportDefinicije); VREF.Flush(); VREF.Close();}
                    }
                    
                    VLokalSharedPath = VLokalSharedPath + @"\NORVOVIK_Bilans2011.xml";
                    FileInfo VFI2 = new FileInfo(VLokalSharedPath);
                    
                     // Ukoliko lokalna kopija definicije Bilansa ne postoji, napravi je.
                    if (!VFI2.Exists) {
                        string VImportDefinicije =
                            Norvovik.Bilans.Properties.Resources.NORVOVIK_Bilans2011;

                        using (StreamWriter VReportDef = new StreamWriter(VLokalSharedPath)) {
                            VReportDef.Write(VImportDefinicije); VReportDef.Flush(); VReportDef.Close();}
                    }

                    // Cached in a static field, so every Obrazac in the process shares this path
                    // after the first read.
                    Obrazac._fajlDefinicije = VLokalSharedPath;
                }

                return Obrazac._fajlDefinicije;
            }
            set {
                _fajlDefinicije = value;
            }
        }
        
        /// <summary>
        ///Fajl sa definicijom report-a (u ovom slučaju Bilans iz FlexCell Grid-a)
        ///</summary>
        private static string _fajlReport = string.Empty;
        /// <summary>
        /// Unlike FajlDefinicije, the folder here is the relative path Formulari, so it resolves
        /// against the process's current working directory rather than the assembly's folder.
        /// </summary>
        public static string FajlReport {
            get {
                if (string.IsNullOrEmpty(Obrazac._fajlReport)) {

                    string Ini = NorvovikSys.NorvovikLokIni;

                    // Definiši putanju lokalne kopije definicija.
                    string VLokalSharedPath = "Formulari";
                    if (!Directory.Exists(VLokalSharedPath)) {
                        Directory.CreateDirectory(VLokalSharedPath);
                    }

                    VLokalSharedPath = VLokalSharedPath + @"\BilansiReport.flxr";
                    FileInfo VFI2 = new FileInfo(VLokalSharedPath);

                    // Ukoliko lokalna kopija definicije Bilansa ne postoji, napravi je.
                    if (!VFI2.Exists) {
                        string VImportDefinicije =
                            Norvovik.Bilans.Properties.Resources.bilansireport;

                        using (StreamWriter VReportDef = new StreamWriter(VLokalSharedPath)) {
                            VReportDef.Write(VImportDefinicije); VReportDef.Flush(); VReportDef.Close();}
                    }

                    Obrazac._fajlReport = VLokalSharedPath;
                }

                return Obrazac._fajlReport;
            }
            set {
                _fajlReport = value;
            }
        }
        
        /// <summary>
        /// Koristi se u proceduri kreiranja obrasca.
        /// </summary>
        public Bilans BilansObrazac { get; set; }
        
        /// <summary>
        /// Zaokruzuje se
        /// </summary>
        public bool Zaokruzi { get; set; }
    
        #endregion Osnovni elementi

        #region Public metodi
        
        /// <summary>
        /// Procedura Kreira Definiciju BilansObrazac pri čemu se inicijalizuje collekcija _bilansi
        /// </summary>
        public  void Kreiraj() {
            
            // Definitions are parsed only on the first call per instance; later calls reuse
            // _bilansi even if the definition file changes on disk.
            if (this._bilansi == null) {
                
                // Učitavanje xml-a
                FileInfo VFi = new FileInfo(Obrazac.FajlDefinicije);
                XmlDocument Doc = new XmlDocument();
                Doc.Load(VFi.FullName);
                this._bilansi = new ArrayList();
                XmlNodeList VBnl = Doc.SelectNodes("balances/balance");
               
                        // Parsiranje definicija i punjenej _bilansi
                if (VBnl != null) {
                    foreach (XmlNode VBn in VBnl) {
                        // Only balance nodes with a visible value above zero are kept, so BilansId
                        // counts visible definitions only: with three nodes where the second has
                        // visible 0, BilansId 1 selects the third node.
                        if ((VBn.Attributes != null) && (Convert.ToInt32(VBn.Attributes["visible"].Value) > 0)) {
                            Bilans VBilans = new Bilans(VFi.FullName, VBn.Attributes["name"].Value, VBn);
                            this._bilansi.Add(VBilans);
                        }
                    }
                }
            }
            
            // BilansId must be a valid index into the visible list, otherwise the ArrayList
            // indexer throws ArgumentOutOfRangeException.
            this.BilansObrazac = ((Bilans)(this._bilansi[this.BilansId]));
            // Start is passed by ref into Compute and is not reset before the comparison
            // computation below, so the second Compute continues from the value the first one
            // left.
            int Start = 1;
            // Fresh datasets on every call, so rows from a previous Kreiraj never carry over into
            // BilansDS.
            this.Bdata = new BilansData();
            this.BilansDS = new DataSetBilans();
            
            // Pripremanje strob-a za računanje stavki u izveštaju
            DAL.GetBilansData(this.DatumOd, this.DatumDo, 90, this.Bdata);
            this.BilansObrazac.Compute(this.Bdata, this.BilansDS, ref Start, this.Zaokruzi);
            foreach (DataRow VDr in this.BilansDS.bilans.Rows) {
                // Any v1 or v2 whose text equals this exact literal is reset to 0 before the row
                // is used.
                if ((VDr["v1"].ToString() == "-79228162514264337593543950335")) {
                    VDr["v1"] = 0;
                }

                if ((VDr["v2"].ToString() == "-79228162514264337593543950335")) {
                    VDr["v2"] = 0;
                }

                // Rows record the report period as it stands now, before the comparison branch
                // below may change DatumOd and DatumDo.
                VDr["d1"] = this.DatumOd;
                VDr["d2"] = this.DatumDo;

            }

            BilansData VBdata2 = new BilansData();
            DataSetBilans VBilansDS2 = new DataSetBilans();
            // DAL.ConnStr is static and shared by all data access; its value is kept here so it
            // can be put back after reading another year's database.
            string conn = Norvovik.Util.Data.DAL.ConnStr;
            DateTime VDatumOd = this.DatumOd;
            DateTime VDatumDo = this.DatumDo;
            bool konekcijaPromijenjena = false;
            try
            {

            // The previous year's database is used only for this combination of start year and
            // balance name; every other case reads comparison data through the current connection.
            if (DatumOd.Year == 2020 && BilansObrazac.bname == "BILANS USPJEHA")
            {
                var knjigovodstvo = NorvovikSys.KnjStr;
                var prosleGodinaint = NorvovikSys.GodinaInt - 1;
                var prosleGodina = prosleGodinaint.ToString();
                var godineBe = NorvovikSys.GetGodine(knjigovodstvo, prosleGodina);
                if (godineBe != null)
                {
                    if (!string.IsNullOrWhiteSpace(godineBe.Konekcija))
                    {
                        // When the year record has an OLE DB style connection text, the provider
                        // part is removed and Baza is prepended as Data Source; otherwise its
                        // ConString is used as it stands.
                        Norvovik.Util.Data.DAL.ConnStr = "Data Source=" + godineBe.Baza + ";" + godineBe.Konekcija.Replace("Provider=SQLOLEDB.1;", "");
                    }
                    else
                    {
                        Norvovik.Util.Data.DAL.ConnStr = godineBe.ConString;
                    }
                    // DatumOd and DatumDo are overwritten with the prior year's full span and are
                    // set back before Kreiraj returns, so callers keep their own period
                    // afterward.
                    this.DatumOd = new DateTime(2019, 1, 1);
                    this.DatumDo = new DateTime(2019, 12, 31);
                    konekcijaPromijenjena = true;
                    
                    DAL.GetBilansData(this.DatumOd, this.DatumDo, 90, VBdata2);
                }
                else
                {
                    // Without a year record the comparison query runs from DatumOd to DatumOd, a
                    // one-day span.
                    DAL.GetBilansData(this.DatumOd, this.DatumOd, 90, VBdata2);
                }
                
            }
            else
            {
                DAL.GetBilansData(this.DatumOd, this.DatumOd, 90, VBdata2);
            }

            


            // The same definition is evaluated against the comparison data; only the resulting v1
            // column is used below.
            this.BilansObrazac.Compute(VBdata2, VBilansDS2, ref Start, this.Zaokruzi);
            foreach (DataRow VDr in VBilansDS2.bilans.Rows)
            {
                if ((VDr["v1"].ToString() == "-79228162514264337593543950335"))
                {
                    VDr["v1"] = 0;
                }

                if ((VDr["v2"].ToString() == "-79228162514264337593543950335"))
                {
                    VDr["v2"] = 0;
                }



                if ((VDr["v3"].ToString() == "-79228162514264337593543950335"))
                {
                    VDr["v3"] = 0;
                }

            }

            // Find needs a DataView sorted on AOP; it searches that sort key and returns -1 when
            // no row matches.
            DataView VDv = new DataView(VBilansDS2.bilans);
            VDv.Sort = "AOP";

            foreach (DataRow VDr in BilansDS.bilans.Rows)
            {
                string VAop = VDr["aop"].ToString();
                int VIdx = VDv.Find(VAop);
                if (VIdx > -1)
                {
                    // Each current row's v2 is replaced by the comparison row's v1 for the same
                    // aop. For example, a current row with aop 0002 whose comparison match has v1
                    // 1500 ends with v2 1500, whatever Compute put there; rows without a match
                    // keep their own v2.
                    VDr["v2"] = Convert.ToDecimal(VDv[VIdx].Row["v1"].ToString());
                }
            }

            }
            finally
            {
                // Restored only when the connection was switched; in the other branches ConnStr was
                // never changed.
                if (konekcijaPromijenjena)
                {
                    Norvovik.Util.Data.DAL.ConnStr = conn;
                    this.DatumOd = VDatumOd;
                    this.DatumDo = VDatumDo;
                }
            }

        }
        
        /// <summary>
        /// Kreiraj - procedura pravi bilans za određenu godinu, određeni period i određeni bilans... konkretno određeni tip(id) Bilansa.
        /// Pri ovome inicijalizuje BilansObrazac
        /// </summary>
        /// <param name="bilansId">Redni broj bilansa u kolekciji učitanih definicija</param>
        /// <param name="datumOd">Datum od kada vrši obračun bilansa</param>
        /// <param name="datumDo">Datum do kada vrši obračun bilansa</param>
        public  void Kreiraj(int bilansId, DateTime datumOd, DateTime datumDo) {
            // Sets the period and index, then runs the parameterless Kreiraj, which reads these
            // properties.
            this.DatumDo = datumDo;
            this.DatumOd = datumOd;
            this.BilansId = bilansId;
            this.Kreiraj();
        }
        
        /// <summary>
        /// Za određeni BilansObrazac puni odgovarajući datatable unutar BilansDS formu
        /// </summary>
        public  void UcitajIzDs() {
            
            if (this._bilansi == null) {
                FileInfo VFi = new FileInfo(Obrazac.FajlDefinicije);
                XmlDocument Doc = new XmlDocument();
                Doc.Load(VFi.FullName);
                this._bilansi = new ArrayList();
                XmlNodeList VBnl = Doc.SelectNodes("balances/balance");
                if ((VBnl != null) && (VBnl.Count > 0)) {
                    foreach (XmlNode VBn in VBnl) {
                        if ((VBn.Attributes != null) && (Convert.ToInt32(VBn.Attributes["visible"].Value) > 0)) {
                            Bilans VBilans = new Bilans(VFi.FullName, VBn.Attributes["name"].Value, VBn);
                            this._bilansi.Add(VBilans);
                        }
                    }
                }
            }
            
            // Same index rule as in Kreiraj: BilansId counts only visible definitions.
            this.BilansObrazac = ((Bilans)(this._bilansi[this.BilansId]));
            int Start = 1;
            // Bdata is replaced with an empty set and no ledger query is made. BilansDS is not
            // recreated here, so ComputeInit works on whatever dataset the object currently holds.
            this.Bdata = new BilansData();

            this.BilansObrazac.ComputeInit(this.Bdata, this.BilansDS, ref Start, this.Zaokruzi);
            // The same literal check as in Kreiraj, extended to v3.
            foreach (DataRow VDr in this.BilansDS.bilans.Rows)
            {
                if ((VDr["v1"].ToString() == "-79228162514264337593543950335"))
                {
                    VDr["v1"] = 0;
                }

                if ((VDr["v2"].ToString() == "-79228162514264337593543950335"))
                {
                    VDr["v2"] = 0;
                }

                if ((VDr["v3"].ToString() == "-79228162514264337593543950335"))
                {
                    VDr["v3"] = 0;
                }

            }
            
        }
        #endregion
    }
}
