/*
 * A Windows form that hosts FastReport display of payroll report templates. Callers pass template
 * paths, a connection string and an optional parameter map. Prikaz shows one template, while
 * PrikazMultiReport prepares several templates into one run of pages before showing them. In both
 * methods the template's first dictionary connection is pointed at the given connection string and
 * renamed PlateConnection, and the Radnik parameter is taken from the map. The constructor
 * switches FastReport's interface resources to the Serbian locale.
 */
using FastReport;
using FastReport.Preview;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Norvovik.Izvestaji
{
    public class IzvestajFast : System.Windows.Forms.Form
    {
        private object _recordSet;
        private System.ComponentModel.IContainer components;
        public IzvestajFast()
        {
            InitializeComponent();
            var culture = CultureInfo.GetCultureInfo("sr");
            if (culture != null)
            {
                // If the locale resources fail to load, the exception is swallowed and FastReport
                // keeps its current language.
                try
                {
                    FastReport.Utils.Res.LoadLocale(culture);
                }
                catch (Exception)
                {
                }
            }

        }
        public object RecordSet
        {
            get => _recordSet;
            set => _recordSet = value;
        }

        /// <summary>
        /// Returns a new, empty report that is not tied to this form.
        /// </summary>
        public FastReport.Report GetReport()
        {
            return new FastReport.Report();
        }
        public void Design(FastReport.Report report)
        {
            report.Design();
        }
        public void ShowReport(FastReport.Report report)
        {
            report.Show();
        }
        /// <summary>
        /// The template must define at least one connection, or Connections[0] throws. A non-empty
        /// param map must contain the key Radnik, or the lookup throws.
        /// </summary>
        public void Prikaz(string reportPath, string konekcija, IDictionary<string, string> param)
        {
            FastReport.Report report = new FastReport.Report();

            // With no connection string given, it falls back to a Jet OLE DB connection to a fixed
            // .mdb file.
            if (string.IsNullOrEmpty(konekcija))
            {
                string path = @"f:\Arhiva\Agencija\VelriTec\Plate\001_PRIMER.mdb";
                konekcija = $"Provider=Microsoft.Jet.OLEDB.4.0;Data Source={path}";
            }
            string name = "PlateConnection";

            report.Report.Load(reportPath);
            report.Report.Dictionary.Connections[0].ConnectionString = konekcija;
            report.Report.Dictionary.Connections[0].Name = name;
            if (param != null && param.Count > 0)
            {
                report.Report.SetParameterValue("Radnik", param["Radnik"]);
            }

            // Show prepares the report and opens it in FastReport's own preview window.
            report.Show();
            report.Dispose();
        }

        public void PrikazMultiReport(string[] reportsPath, string konekcija, IDictionary<string, string> param)
        {
            FastReport.Report report = new FastReport.Report();
            string name = "PlateConnection";
            // An empty array throws here. Unlike Prikaz, an empty konekcija is passed through
            // unchanged.
            report.Report.Load(reportsPath[0]);
            report.Report.Dictionary.Connections[0].ConnectionString = konekcija;
            report.Report.Dictionary.Connections[0].Name = name;
            if (param != null && param.Count > 0)
            {
                report.Report.SetParameterValue("Radnik", param["Radnik"]);

            }
            // Prepares the first template so that the later templates can append their pages after
            // it.
            report.Prepare();
            for (int i = 1; i < reportsPath.Length; i++)
            {
                // Each further template is loaded into the same Report object and gets its
                // connection reset, but Radnik is not set again. With three paths, the pages come
                // out in order: first, second, third.
                report.Load(reportsPath[i]);
                report.Report.Dictionary.Connections[0].ConnectionString = konekcija;
                report.Report.Dictionary.Connections[0].Name = name;
                report.Prepare(appendPages: true);
            }
            // Shows the pages already accumulated without preparing again, so the appended pages
            // are kept.
            report.ShowPrepared();
            report.Dispose();
        }
        /// <summary>
        /// Empty handler, wired to the form's Load event in InitializeComponent.
        /// </summary>
        private void IzvestajFast_Load(object sender, EventArgs e)
        {

        }
        private void previewControl1_Load(object sender, EventArgs e)
        {

        }
        #region Windows Form Designer generated code


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is released only on an explicit Dispose, not from the finalizer path.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // IzvestajFast
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1234, 629);
            this.Name = "IzvestajFast";
            this.Text = "IzvestajFast";
            this.Load += new System.EventHandler(this.IzvestajFast_Load);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
