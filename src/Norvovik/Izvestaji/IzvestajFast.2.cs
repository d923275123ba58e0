/*
 * Loads payroll report templates and points each template's first data connection at the given
 * connection string. It then sets the Radnik parameter and previews either one template or several
 * joined into one prepared report. The constructor loads the Serbian FastReport locale. Design and
 * ShowReport work on a Report obtained from GetReport.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Globalization;
using FastReport;
using FastReport.Utils;

namespace Norvovik.Izvestaji {
    public partial class IzvestajFast : Form {
       
        public IzvestajFast() {
            InitializeComponent();

            //podesavanje kultura
            CultureInfo culture = CultureInfo.GetCultureInfo("sr");
            if (culture != null) {
                try {
                    // Switches FastReport's own interface strings to Serbian. Any exception from
                    // loading is caught, so the form still opens.
                    Res.LoadLocale(culture);
                }
                catch (Exception x) {
                    if (x.Message == "Invalid locale") {
                        ;
                    }
                }
            }


        }

        private object _recordSet;
        public object RecordSet {
            get { return _recordSet; }
            set { _recordSet = value; }
        }

        /// <summary>
        /// Returns a new, empty Report on every call, so a template must be loaded into it before
        /// Design or ShowReport.
        /// </summary>
        public Report GetReport() {  
            return new Report();
        }
        
        public void Design(Report report) {
			report.Design();
        }
        
        public void ShowReport(Report report) {
            report.Show();
        }

        public void Prikaz(string reportPath, string konekcija, IDictionary<string, string> param) {
            Report report = new Report();

                 // With no connection string, a fixed local .mdb file opened through the Jet 4.0
                 // OLE DB provider is used instead.
                 if (string.IsNullOrEmpty(konekcija)){
                    string fileName = "f:\\Arhiva\\Agencija\\VelriTec\\Plate\\001_PRIMER.mdb";
                    konekcija = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + fileName;
                }
                string nazivKonekcije = "PlateConnection";

                report.Load(reportPath);
                // The template must define at least one connection. Its first one gets the
                // connection string and the name PlateConnection.
                report.Dictionary.Connections[0].ConnectionString = konekcija;
                report.Dictionary.Connections[0].Name = nazivKonekcije;
                if (param != null)
                {
                    // A non-empty dictionary must contain the key Radnik, or the indexer throws
                    // KeyNotFoundException. No other key is read.
                    if (param.Count > 0)
                    {
                        report.SetParameterValue("Radnik", param["Radnik"]);
                    }
                }
                report.Show();
                report.Dispose();
        }
        /// <summary>
        /// Prikaz vise izvestaja spojenih u jedan pripremljeni izvestaj
        /// </summary>
        /// <param name="reportsPath"></param>
        /// <param name="konekcija"></param>
        /// <param name="param"></param>
        public void PrikazMultiReport(string[] reportsPath,string konekcija,IDictionary<string,string> param) {
            Report report = new Report();

            string nazivKonekcije = "PlateConnection";
            // reportsPath must hold at least one path, and the first template becomes the base
            // report. Here konekcija is used as given, with no fallback file.
            string reportPath = reportsPath[0];
            report.Load(reportPath);
            report.Dictionary.Connections[0].ConnectionString = konekcija;
            report.Dictionary.Connections[0].Name = nazivKonekcije;
            // Unlike Prikaz, an empty dictionary is not skipped, so any non-null param needs
            // Radnik. The parameter is set only for the first template.
            if (param != null) {                
                report.SetParameterValue("Radnik", param["Radnik"]);               
            }
            report.Prepare();

            for (int i = 1; i < reportsPath.Length; i++)
            {
                report.Load(reportsPath[i]);
                report.Dictionary.Connections[0].ConnectionString = konekcija;
                report.Dictionary.Connections[0].Name = nazivKonekcije;
                // Prepare(true) appends this template's pages to those already prepared, so three
                // paths give one preview with all their pages in order.
                report.Prepare(true);
            }
            // Previews the accumulated pages without preparing the report again.
            report.ShowPrepared();
            report.Dispose();
        }

        private void IzvestajFast_Load(object sender, EventArgs e) {

        }

        private void previewControl1_Load(object sender, EventArgs e) {

        }
    }
}
