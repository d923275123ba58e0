/*
 * Shows, prints and saves report layouts from a report definition file in a maximized viewer
 * window. Callers set the data (a connection string or a record set, plus subreport record sets),
 * the variables, the signatures and the flags, then call Prikaz to preview, Stampa to print,
 * SnimiUPdf to write a PDF, or GridPrint or GridUExcel to build a report from a grid's visible
 * columns. Each report path loads the layout through LoadReport, which fills in the company
 * details and then binds the data source. When rendering starts, the StartReport handler repairs
 * connection strings, writes variables and number formats and binds subreports, while StartSection
 * adjusts QR codes, the item column heading and the amount in words.
 */
using System;
using System.IO;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using System.Xml;

using C1.C1Pdf;
using System.Security.Cryptography.X509Certificates;
using Norvovik.Util;
using Microsoft.Win32;

namespace Norvovik.Izvestaji
{
    /// <summary>
    /// Holds one FlexReport instance, c1r, for the form's whole life, so each load, grid build or
    /// render replaces what the viewer showed before.
    /// </summary>
    public class IzvestajiFlex : System.Windows.Forms.Form
	{
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Viewer control docked over the whole form; RenderReport and RenderGrid hand it c1r as
        /// its document source, and ShowStatus writes to its status bar.
        /// </summary>
        private C1.Win.FlexViewer.C1FlexViewer ppc;
        /// <summary>
        /// Set by SnimiUPdf for its own Stampa call and cleared afterwards, so later Stampa calls
        /// on the same form print again.
        /// </summary>
        private bool pdfDirekt = false;
        /// <summary>
        /// When true, the saved PDF is opened with the shell's default program right after export.
        /// </summary>
        private bool _pdfOtvori = false;
        /// <summary>
        /// Set once the variables contain a "ZiroRacun" key and never reset; while true and the
        /// variable is present, the ZiroRacuni field shows it instead of the company's own accounts.
        /// </summary>
        private bool imaZiroRacun = false;

        public string XmlFajl { get { return _xmlFajl; } set { _xmlFajl = value; } }
        public string LokReport { get { return _lokReport; } set { _lokReport = value; } }
        public string ConString { get { return _conString; } set { _conString = value; } }
        public NameValueCollection Varijable { get { return _varijable; } set { _varijable = value; } }
        public string RecordSource { get { return _recordSource; } set { _recordSource = value; } }
        /// <summary>
        /// Display format applied to the CCenaPDV field in PostaviVarijable, three decimals by
        /// default.
        /// </summary>
        public string FormatCenaSaPdv { get; set; } = "#,##0.000";
        /// <summary>
        /// Display format applied to the CenaCtl field in PostaviVarijable.
        /// </summary>
        public string FormatCenaBezPdv { get; set; } = "#,##0.00";
        /// <summary>
        /// Display format applied to the IznosCtl field in PostaviVarijable.
        /// </summary>
        public string FormatIznos { get; set; } = "#,##0.00";

        private string _conString;
        /// <summary>
        /// When non-null, this object is bound as the report's record set and the connection string
        /// is not used for the main report.
        /// </summary>
        private object _recordSet;
        public object RecordSet { get { return _recordSet; } set { _recordSet = value; } }
        /// <summary>
        /// Created with the form and given its StartSection, StartReport and ReportError handlers
        /// in the constructor, so every render runs through them.
        /// </summary>
        private C1.Win.FlexReport.C1FlexReport c1r = new C1.Win.FlexReport.C1FlexReport();
        /// <summary>
        /// Record set bound to the subreport named by Subreport1 when the report starts; when null,
        /// that subreport uses ConString instead.
        /// </summary>
        private object _recordSetSubreport = null;
        public object RecordSetSubreport { get { return _recordSetSubreport; } set { _recordSetSubreport = value; } }
        private object _recordSetSubreport2 = null;
        public object RecordSetSubreport2 { get { return _recordSetSubreport2; } set { _recordSetSubreport2 = value; } }
        /// <summary>
        /// Field name of a subreport; PoveziSubreport binds it, and PostaviVarijable also pushes
        /// the variables into it.
        /// </summary>
        private string _subreport1 = null;
        public string Subreport1 { get { return _subreport1; } set { _subreport1 = value; } }
        private string _subreport2 = null;
        public string Subreport2 { get { return _subreport2; } set { _subreport2 = value; } }
        /// <summary>
        /// When true, the page header shows neither the memorandum picture nor the company name,
        /// address and tax number fields.
        /// </summary>
        public bool BezMemorandumaISlike { get; set; } = false;

        /// <summary>
        /// When true and the company has a stamp, the stamp picture goes into the PecatDno field of
        /// the page footer.
        /// </summary>
        public bool Pecat { get; set; }
        public string Instrukcija { get; set; }
        public string Potpis1 { get; set; }
        public string Potpis2 { get; set; }
        public string Potpis3 { get; set; }
        public string TekstDno { get; set; }
        public string TekstDnoFix { get; set; }
        /// <summary>
        /// Number of copies suggested in the print dialog; the value persists across sessions in
        /// the current user's registry.
        /// </summary>
        public short Kopija
        {
            get { return _kopija; }
            set
            {
                // Stored before the registry write, so the in-memory count is kept even if saving
                // fails.
                _kopija = value;
                // Registry failures are swallowed so that changing the copy count never interrupts
                // printing.
                try
                {
                    // CreateSubKey opens the key if it exists and creates it otherwise; the value
                    // is written as a string, which the constructor later converts back.
                    using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\\VB and VBA Program Settings\\Norvovik Pro\\Opcije"))
                    {
                        if (key != null)
                        {
                            key.SetValue("Kopija", _kopija.ToString());
                        }
                    }
                }
                catch (Exception)
                {

                }
            }
        }
        public string NaslovDokumenta { get { return _naslovdokumenta; } set { _naslovdokumenta = value; } }
        public OrientationEnum Orjentacija { get { return _orjentacija; } set { _orjentacija = value; } }
        public bool PotpisSertifikatom { get { return _potpisSertifikatom; } set { _potpisSertifikatom = value; } }
        public bool BarkodArtikla { get; set; } = false;

        private string _pdfFajl = "";
        private bool _potpisSertifikatom = false;
        private string _xmlFajl = "";
        private string _lokReport = "";
        private string _recordSource = "";
        private NameValueCollection _varijable = new NameValueCollection();
        private string _naslovdokumenta = "";
        private OrientationEnum _orjentacija = OrientationEnum.Portrait;
        /// <summary>
        /// Company data loaded once on first use by PostaviPodatkeFirme and reused for every later
        /// load on this form.
        /// </summary>
        private FirmaPodaci firma;
        /// <summary>
        /// Memorandum picture read once from the company's picture file and reused for later loads.
        /// </summary>
        private Image memorandumSlika;
        /// <summary>
        /// Starts at 1 and is overwritten by the constructor from the registry when a saved value
        /// exists.
        /// </summary>
        private short _kopija = 1;

        /// <summary>
        /// Filter expression handed to the data source; Prikaz and Stampa set it, and LoadReport
        /// and RenderReport reapply it after a layout is loaded.
        /// </summary>
        private string filter = string.Empty;

        /// <summary>
        /// Builds the viewer, hooks the report events, localizes the viewer and restores the saved
        /// copy count, in that order, because ChangeLanguage needs the viewer that
        /// InitializeComponent creates.
        /// </summary>
        public IzvestajiFlex()
		{
            InitializeComponent();

            c1r.StartSection += new C1.Win.FlexReport.ReportEventHandler(c1r_StartSection);
            c1r.StartReport += new EventHandler(c1r_StartReport);
            c1r.ReportError += new C1.Win.FlexReport.ReportErrorEventHandler(C1r_ReportError);
            try
            {
                // A failure to switch culture or relabel buttons is ignored, leaving the viewer's
                // default texts.
                ChangeLanguage(@"sr-Latn-ME");
            }
            catch (Exception)
            {
            }

            try
            {
                // Only reads the value here; the Kopija setter creates the key when it saves a
                // value.
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\VB and VBA Program Settings\Norvovik Pro\Opcije"))
                {
                    if (key != null && key.GetValue("Kopija") != null)
                    {
                        // Assigns the field directly so the setter does not write the value
                        // straight back; a stored string such as "3" becomes 3, and a value that
                        // can't be converted to a byte throws into the catch below, leaving the
                        // copy count at 1.
                        _kopija = Convert.ToByte(key.GetValue("Kopija", (object)1));
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Switches the current thread's culture and UI culture, which affects number and date
        /// formatting for everything that runs on it afterwards, then renames the viewer's ribbon
        /// groups and buttons.
        /// </summary>
        void ChangeLanguage(string lang)
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(this.GetType());

            CultureInfo culture = CultureInfo.CreateSpecificCulture(lang);
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;

            ppc.RibbonGroups.Tools.Text = "Alat";
            // Buttons are looked up by their item keys; a key that is absent, or an item that
            // isn't a RibbonButton, yields null and is simply left with its default text.
            var btn = ppc.RibbonGroups.Tools.RibbonGroup.Items["_printButton"] as C1.Win.Ribbon.RibbonButton;
            if (btn != null)
            {
                btn.Text = "Štampa";
                btn.ToolTip = "Štampa dokumenta";
            }
            btn = ppc.RibbonGroups.Tools.RibbonGroup.Items["_exportButton"] as C1.Win.Ribbon.RibbonButton;
            if (btn != null)
            {
                btn.Text = "Eksport";
                btn.ToolTip = "Eksport u Fajl";
            }
            btn = ppc.RibbonGroups.Tools.RibbonGroup.Items["_findTextButton"] as C1.Win.Ribbon.RibbonButton;
            if (btn != null)
            {
                btn.Text = "Traži";
                btn.ToolTip = "Nadji tekst u dokumentu";
            }
            btn = ppc.RibbonGroups.Tools.RibbonGroup.Items["_handToolButton"] as C1.Win.Ribbon.RibbonButton;
            if (btn != null)
            {
                btn.Text = "Ruka Alat";
            }
            btn = ppc.RibbonGroups.Tools.RibbonGroup.Items["_selectToolButton"] as C1.Win.Ribbon.RibbonButton;
            if (btn != null)
            {
                btn.Text = "Tekst Selekt";
            }
            btn = ppc.RibbonGroups.Tools.RibbonGroup.Items["_copyTextButton"] as C1.Win.Ribbon.RibbonButton;
            if (btn != null)
            {
                btn.Text = "Kopiraj Tekst";
            }

            ppc.RibbonGroups.View.Text = "Izgled";
            btn = ppc.RibbonGroups.View.RibbonGroup.Items["_paginatedButton"] as C1.Win.Ribbon.RibbonButton;
            if (btn != null)
            {
                btn.Text = "Izgled Strane";
            }
            btn = ppc.RibbonGroups.View.RibbonGroup.Items["_refreshButton"] as C1.Win.Ribbon.RibbonButton;
            if (btn != null)
            {
                btn.Text = "Osvježi";
            }
            btn = ppc.RibbonGroups.View.RibbonGroup.Items["_parametersButton"] as C1.Win.Ribbon.RibbonButton;
            if (btn != null)
            {
                btn.Text = "Parametri";
            }
            ppc.RibbonGroups.Pages.Text = "Strane";
            btn = ppc.RibbonGroups.Pages.RibbonGroup.Items["_portraitButton"] as C1.Win.Ribbon.RibbonButton;
            if (btn != null)
            {
                btn.Text = "Portret";
            }
            btn = ppc.RibbonGroups.Pages.RibbonGroup.Items["_pageSetupButton"] as C1.Win.Ribbon.RibbonButton;
            if (btn != null)
            {
                btn.Text = "Podesi Stranu";
            }
        }

        /// <summary>
        /// Marks every report error that carries an exception as handled and appends its message
        /// to GreskaIzvestaj.log.
        /// </summary>
        private void C1r_ReportError(object sender, C1.Win.FlexReport.ReportErrorEventArgs e)
        {
            if (e.Exception != null)
            {
                var inex = e.Exception.InnerException;
                e.Handled = true;
                var norvovik = new NorvovikEventLog();
                norvovik.Add(NorvovikEventType.Error, "greska izvestaj", (inex ?? e.Exception).Message);
                norvovik.WriteToFile("GreskaIzvestaj.log");
            }
        }

        /// <summary>
        /// Preview entry point: shows the window first and pumps messages so it paints before the
        /// possibly slow load and render that follow.
        /// </summary>
        public void Prikaz(string izvestaj, string xmlFajl, string strFilter)
        {
            XmlFajl = xmlFajl;
            LokReport = izvestaj;
            Show();
            Application.DoEvents();

            filter = strFilter;
            // The culture value is read and not used afterwards.
            var c = c1r.ActualCulture;
            if (RecordSet == null)
            {
                // Sets the connection string before RenderReport runs; LoadReport sets the data
                // source again after the layout is loaded.
                c1r.DataSource.ConnectionString = ConString;
            }
            // An empty filter leaves any filter stored in the layout untouched.
            if (filter.Length > 0)
            {
                c1r.DataSource.Filter = strFilter;
            }
            try
            {
                RenderReport();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Greška kod pripreme izveštaja: " + ex.Message);
            }
        }
        /// <summary>
        /// Loads the layout named by LokReport from XmlFajl, fills in company data, then binds the
        /// data source, filter and record source.
        /// </summary>
        private bool LoadReport()
        // If report is successfully loaded, this function returns True and 
        // returns False otherwise.
        {
            // Check if a report has been selected.
            if (LokReport.Length == 0)
            {
                return false;
            }

            bool ret = true;
            // The status bar is only updated when the form is on screen, so printing and PDF
            // export without Prikaz run silently.
            if (Visible)
            {
                ShowStatus(string.Format("[{0}]: Učitavam...", LokReport));
            }

            // Load the report definition.
            try
            {
                c1r.Load(XmlFajl, LokReport);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Greška kod učitavanja izveštaja:\r\n" + ex.Message);
                // Returns false on load failure, but the steps below still run against whatever
                // definition c1r held before.
                ret = false;
            }
            try
            {
                // Errors while filling company data are ignored, so the report still renders
                // without them.
                PostaviPodatkeFirme();
            }
            catch (Exception ex)
            {
            }
            // Binding runs after Load because loading a definition brings in that layout's own
            // data source settings, which would replace anything set earlier.
            if (RecordSet != null)
            {
                c1r.DataSource.Recordset = RecordSet;
            }
            else
            {
                c1r.DataSource.ConnectionString = ConString;
            }
            if (filter.Length > 0)
            {
                c1r.DataSource.Filter = filter;
            }
            // A record source is only applied when one was given; otherwise the layout's own
            // record source query is used.
            if (_recordSource != null && _recordSource.Length > 0)
            {
                c1r.DataSource.RecordSource = RecordSource;
            }

            if (Visible)
            {
                // Resets the cursor and status even when loading failed.
                this.Cursor = Cursors.Default;
                ShowStatus("Spreman");
            }
            return ret;
        }

        /// <summary>
        /// Loads the layout, sets the viewer to one page per view at page width, rebinds the data
        /// source and hands the report to the viewer, which renders it.
        /// </summary>
        private bool RenderReport()
        // Render the report to the viewer.  Returns True on success.
        {
            // Make sure report is loaded.
            if (!LoadReport())
            {
                return false;
            }

            // Set up rendering parameters.
            C1.Win.FlexViewer.C1FlexViewerPane pane = this.ppc.Pane;
            // One row and one column of pages, with zoom following the page width.
            pane.PageRows = 1;
            pane.PageColumns = 1;
            pane.ZoomMode = C1.Win.FlexViewer.FlexViewerZoomMode.PageWidth;

            if (RecordSet != null)
            {
                // A record set already set by LoadReport is kept; only an unbound source receives
                // RecordSet.
                if (c1r.DataSource.Recordset == null)
                {
                    c1r.DataSource.Recordset = RecordSet;
                }
            }
            else
            {
                c1r.DataSource.ConnectionString = ConString;
            }
            if (filter.Length > 0)
            {
                c1r.DataSource.Filter = filter;
                // Here the record source is reapplied only together with a filter, unlike in
                // LoadReport, where it is applied whenever it is non-empty.
                if (_recordSource != null && _recordSource.Length > 0)
                {
                    c1r.DataSource.RecordSource = RecordSource;
                }
            }

            // Assigning the document source is what starts the render in the viewer, and with it
            // the StartReport and StartSection handlers.
            ppc.DocumentSource = c1r;

            return true; // success
        }

        /// <summary>
        /// Prints without showing the preview, or exports to PDF when SnimiUPdf has set pdfDirekt.
        /// </summary>
        public void Stampa(string izvestaj, string xmlFajl, string strFilter)
        {
            XmlFajl = xmlFajl;
            LokReport = izvestaj;
            Application.DoEvents();

            filter = strFilter;

            // These data source settings are made before LoadReport, and LoadReport sets them
            // again once the layout is loaded.
            if (RecordSet != null)
            {
                c1r.DataSource.Recordset = RecordSet;
            }
            else
            {
                c1r.DataSource.ConnectionString = ConString;
            }
            if (filter.Length > 0)
            {
                c1r.DataSource.Filter = strFilter;
            }
            if (_recordSource != null && _recordSource.Length > 0)
            {
                c1r.DataSource.RecordSource = RecordSource;
            }

            try
            {
                // On load failure the message box has already been shown in LoadReport, so this
                // returns silently.
                if (!LoadReport())
                {
                    return;
                }
                if (pdfDirekt)
                {
                    try
                    {
                        // Render runs the StartReport and StartSection handlers before the export
                        // filter writes the file.
                        c1r.Render();
                        C1.Win.C1Document.Export.PdfFilter pdfFlt = new C1.Win.C1Document.Export.PdfFilter();
                        // No options dialog, A4 portrait, embedded fonts and compression; the
                        // document title is the file name without its folder, and the subject is
                        // the report name.
                        pdfFlt.ShowOptions = false;
                        pdfFlt.FileName = _pdfFajl;
                        pdfFlt.DocumentInfo = new C1.Win.C1Document.DocumentInfo();
                        pdfFlt.DocumentInfo.Title = Path.GetFileName(_pdfFajl);
                        pdfFlt.DocumentInfo.Author = Environment.UserName;
                        pdfFlt.DocumentInfo.CreationTime = DateTime.Now;
                        pdfFlt.DocumentInfo.Producer = "Kreirano iz programa VelriTec (c) Studio NORVOVIK";
                        pdfFlt.DocumentInfo.Subject = LokReport;
                        pdfFlt.EmbedFonts = true;
                        pdfFlt.PdfSecurityOptions.AllowEditAnnotations = false;
                        pdfFlt.UseCompression = true;
                        pdfFlt.PageSettings = new C1.Win.C1Document.C1PageSettings();
                        pdfFlt.PageSettings.PaperSize = System.Drawing.Printing.PaperKind.A4;
                        pdfFlt.PageSettings.Landscape = false;
                        c1r.RenderToFilter(pdfFlt);
                        if (_pdfOtvori)
                        {
                            // Starting a document path opens it in the program associated with PDF
                            // files.
                            Process.Start(_pdfFajl);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Export errors are rethrown to the outer catch, which shows them in a
                        // message box.
                        throw ex;
                    }
                }
                else
                {
                    var pdfDok = c1r.Document;
                    c1r.Render();
                    // The dialog starts with the saved copy count; if the user picks another
                    // count, it is stored through Kopija so the next print dialog suggests it.
                    PrintDialog pd = new PrintDialog();
                    pd.PrinterSettings.Copies = Kopija;
                    if (pd.ShowDialog() == DialogResult.OK)
                    {
                        if (pd.PrinterSettings.Copies != Kopija)
                        {
                            Kopija = pd.PrinterSettings.Copies;
                        }
                        c1r.Print(pd.PrinterSettings);
                    }
                    // The dialog is disposed whether the user printed or cancelled.
                    pd.Dispose();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Greška kod pripreme izveštaja: " + ex.Message);
            }
        }

        /// <summary>
        /// Adds a visible signature field, signed with the certificate Sertifikat.UzmiCert returns
        /// for OpcijeIzvestaji.SertifikatID, to a C1Pdf document; returns false when no certificate
        /// is found or any step throws.
        /// </summary>
        private bool DodajSertifikat(C1PdfDocument pdfDok)
        {
            try
            {
                PdfSignature pecat = new PdfSignature();
                var cert = Sertifikat.UzmiCert(OpcijeIzvestaji.SertifikatID);
                if (cert == null)
                {
                    return false;
                }
                pecat.Reason = "Potpis dokumenta";
                pecat.Certificate = cert;
                pecat.Visibility = FieldVisibility.Visible;
                pecat.Handler = SignatureHandler.Default;
                // With a stamp picture the field is borderless and shows the picture; without one
                // it shows a green-bordered text in Tahoma 8 bold italic.
                if (firma.PecatImage != null)
                {
                    pecat.BorderWidth = FieldBorderWidth.None;
                    pecat.BorderColor = Color.White;
                    pecat.BackColor = Color.Transparent;
                    pecat.Image = firma.PecatImage;
                }
                else
                {
                    pecat.BorderWidth = FieldBorderWidth.Medium;
                    pecat.BorderColor = Color.Green;
                    pecat.BackColor = Color.Transparent;
                    pecat.Text = "Dokument" + Environment.NewLine + "potpisan sertifikatom";
                    pecat.Font = new Font("Tahoma", 8f, FontStyle.Bold | FontStyle.Italic);
                }
                // The 90 by 90 box sits 190 units from the right edge and 120 from the bottom; on
                // a 612 by 792 page it spans x 422 to 512 and y 672 to 762.
                RectangleF pageRect = pdfDok.PageRectangle;
                pdfDok.AddField(pecat, new RectangleF(pageRect.Width - 190, pageRect.Height - 120, 90, 90));
                return true;
            }
            catch (Exception ex)
            {
                // Errors are appended to GreskaIzvestaj.log rather than shown, and the caller only
                // sees false.
                var norvovik = new NorvovikEventLog();
                norvovik.Add(NorvovikEventType.Error, "greska", ex.Message);
                norvovik.WriteToFile("GreskaIzvestaj.log");
                return false;
            }
        }

        /// <summary>
        /// Draws the company stamp picture into the same 90 by 90 box near the bottom right that
        /// DodajSertifikat uses; returns false when there is no picture or drawing fails.
        /// </summary>
        private bool DodajPecat(C1PdfDocument pdfDok)
        {
            try
            {
                if (firma.PecatImage == null)
                {
                    return false;
                }
                RectangleF pageRect = pdfDok.PageRectangle;
                pdfDok.DrawImage(firma.PecatImage, new RectangleF(pageRect.Width - 190, pageRect.Height - 120, 90, 90));
                return true;
            }
            catch (Exception ex)
            {
                var norvovik = new NorvovikEventLog();
                norvovik.Add(NorvovikEventType.Error, "greska pecat", ex.Message);
                norvovik.WriteToFile("GreskaIzvestaj.log");
                return false;
            }
        }

        /// <summary>
        /// Writes company data and the caller's texts into named fields of the loaded layout;
        /// fields a layout lacks are skipped, so one method serves many layouts.
        /// </summary>
        private void PostaviPodatkeFirme()
        {
            if (firma == null)
            {
                try
                {
                    // Fetched only when not yet cached; if fetching fails, firma stays null and no
                    // company field is filled on this load.
                    firma = NorvovikSys.GetFirmaPodaci();
                }
                catch (Exception ex)
                {
                    firma = null;
                }
            }
            if (firma != null)
            {
                var sek = c1r.Sections.FindSection(C1.Win.FlexReport.SectionTypeEnum.PageHeader);
                // Bank accounts go to the page header field if it exists, otherwise to the first
                // group header.
                if (sek != null && sek.Fields.Contains("ZiroRacuni"))
                {
                    var tx = (C1.Win.FlexReport.Field)sek.Fields["ZiroRacuni"];
                    if (Varijable.AllKeys.Any(x => x == "ZiroRacun"))
                    {
                        imaZiroRacun = true;
                    }
                    if (imaZiroRacun && Varijable.Get("ZiroRacun") != null)
                    {
                        // The variable's text is trimmed at the end before display.
                        tx.Text = Varijable.Get("ZiroRacun").TrimEnd();
                    }
                    else
                    {
                        tx.Text = firma.ZiroRacuni;
                    }
                }
                else
                {
                    var sek1 = c1r.Sections.FindSection(C1.Win.FlexReport.SectionTypeEnum.GroupHeader1);
                    if (sek1 != null)
                    {
                        sek = sek1;
                        if (sek.Fields.Contains("ZiroRacuni"))
                        {
                            var tx = (C1.Win.FlexReport.Field)sek.Fields["ZiroRacuni"];
                            if (Varijable.AllKeys.Any(x => x == "ZiroRacun"))
                            {
                                imaZiroRacun = true;
                            }
                            if (imaZiroRacun && Varijable.Get("ZiroRacun") != null)
                            {
                                tx.Text = Varijable.Get("ZiroRacun").TrimEnd();
                            }
                            else
                            {
                                tx.Text = firma.ZiroRacuni;
                            }
                        }
                    }
                }

                // Records whether the memorandum picture was placed; when it was, the text fields
                // that would repeat the company data are hidden.
                bool memo = false;
                sek = c1r.Sections.FindSection(C1.Win.FlexReport.SectionTypeEnum.PageHeader);
                if (sek == null)
                {
                    // A layout without a page header gets no further company data, titles,
                    // signatures or stamp.
                    return;
                }
                // The picture is used only when a path is set, the field exists and the file is on
                // disk; otherwise memo stays false and the text fields are filled.
                if (    !string.IsNullOrEmpty(firma.Slika) 
                    && sek.Fields.Contains("Memorandum") 
                    && File.Exists(firma.Slika))
                {
                    var tx = (C1.Win.FlexReport.Field)sek.Fields["Memorandum"];
                    if (!BezMemorandumaISlike)
                    {
                        // The picture is read from the file once and reused on later loads.
                        if (memorandumSlika == null)
                        {
                            using (Image img = Image.FromFile(firma.Slika))
                            {
                                memorandumSlika = new Bitmap(img);
                            }
                        }
                        tx.Picture = memorandumSlika;
                        memo = true;
                    }
                    else
                    {
                        memo = false;
                    }
                }
                // The company name is shown here only when neither the picture nor
                // BezMemorandumaISlike hides it.
                if (sek.Fields.Contains("TekstMemo"))
                {
                    var tx = (C1.Win.FlexReport.Field)sek.Fields["TekstMemo"];
                    if (BezMemorandumaISlike)
                    {
                        tx.Visible = false;
                    }
                    else if (memo)
                    {
                        tx.Visible = false;
                    }
                    else
                    {
                        tx.Text = firma.Naziv;
                    }
                }
                if (sek.Fields.Contains("AdresaFirme"))
                {
                    var tx = (C1.Win.FlexReport.Field)sek.Fields["AdresaFirme"];
                    if (memo || BezMemorandumaISlike)
                    {
                        tx.Visible = false;
                    }
                    else
                    {
                        tx.Text = firma.AdresaPuna;
                    }
                }
                // The place field is filled even when the memorandum hides the other company
                // fields.
                if (sek.Fields.Contains("MestoFirme"))
                {
                    var tx = (C1.Win.FlexReport.Field)sek.Fields["MestoFirme"];
                    tx.Text = firma.Mesto;
                }
                if (sek.Fields.Contains("MestoPj"))
                {
                    var tx = (C1.Win.FlexReport.Field)sek.Fields["MestoPj"];
                    tx.Text = firma.Mesto;
                }
                if (sek.Fields.Contains("ImeFirme"))
                {
                    var tx = (C1.Win.FlexReport.Field)sek.Fields["ImeFirme"];
                    if (memo || BezMemorandumaISlike)
                    {
                        tx.Visible = false;
                    }
                    else
                    {
                        tx.Text = firma.Ime;
                    }
                }
                if (sek.Fields.Contains("PibFirme"))
                {
                    var tx = (C1.Win.FlexReport.Field)sek.Fields["PibFirme"];
                    if (memo || BezMemorandumaISlike)
                    {
                        tx.Visible = false;
                    }
                    else
                    {
                        tx.Text = firma.PibIPdv;
                    }
                }
                // When the page header has a title field, the method ends here, so the group
                // header, group footer and page footer below are not filled for such layouts.
                if (!string.IsNullOrEmpty(_naslovdokumenta) && sek.Fields.Contains("NaslovDokumenta"))
                {
                    var tx = (C1.Win.FlexReport.Field)sek.Fields["NaslovDokumenta"];
                    tx.Text = _naslovdokumenta;
                    return;
                }

                // Layouts without a title field in the page header get the tax numbers and title
                // in the first group header instead.
                sek = c1r.Sections.FindSection(C1.Win.FlexReport.SectionTypeEnum.GroupHeader1);
                if (sek != null)
                {
                    if (sek.Fields.Contains("PIB1"))
                    {
                        var tx = (C1.Win.FlexReport.Field)sek.Fields["PIB1"];
                        tx.Text = firma.Pib;
                    }
                    if (sek.Fields.Contains("PDV1"))
                    {
                        var tx = (C1.Win.FlexReport.Field)sek.Fields["PDV1"];
                        tx.Text = firma.Pdv;
                    }
                    if (sek != null && !string.IsNullOrEmpty(_naslovdokumenta) && sek.Fields.Contains("NaslovDokumenta"))
                    {
                        var tx = (C1.Win.FlexReport.Field)sek.Fields["NaslovDokumenta"];
                        tx.Text = _naslovdokumenta;
                    }
                }
                sek = c1r.Sections.FindSection(C1.Win.FlexReport.SectionTypeEnum.GroupFooter1);
                if (sek != null)
                {
                    // Calculated is switched off so the text is printed as typed and not evaluated
                    // as an expression.
                    if (!string.IsNullOrWhiteSpace(TekstDnoFix) && sek.Fields.Contains("TekstDnoFix"))
                    {
                        var tx = (C1.Win.FlexReport.Field)sek.Fields["TekstDnoFix"];
                        tx.Calculated = false;
                        tx.Text = TekstDnoFix;
                    }
                    // Both texts target the same field; when both are given, Instrukcija is
                    // written second and is the one that shows.
                    if (!string.IsNullOrWhiteSpace(Instrukcija) && sek.Fields.Contains("TekstDnoFix"))
                    {
                        var tx = (C1.Win.FlexReport.Field)sek.Fields["TekstDnoFix"];
                        tx.Calculated = false;
                        tx.Text = Instrukcija;
                    }
                }
                sek = c1r.Sections.FindSection(C1.Win.FlexReport.SectionTypeEnum.PageFooter);
                if (sek != null)
                {
                    // Each signature is written only when non-blank, so a blank value keeps the
                    // layout's own text.
                    if (!string.IsNullOrWhiteSpace(Potpis1) && sek.Fields.Contains("Potpis1"))
                    {
                        var tx = (C1.Win.FlexReport.Field)sek.Fields["Potpis1"];
                        tx.Text = Potpis1;
                    }
                    if (!string.IsNullOrWhiteSpace(Potpis2) && sek.Fields.Contains("Potpis2"))
                    {
                        var tx = (C1.Win.FlexReport.Field)sek.Fields["Potpis2"];
                        tx.Text = Potpis2;
                    }
                    if (!string.IsNullOrWhiteSpace(Potpis3) && sek.Fields.Contains("Potpis3"))
                    {
                        var tx = (C1.Win.FlexReport.Field)sek.Fields["Potpis3"];
                        tx.Text = Potpis3;
                    }
                    if (Pecat)
                    {
                        // The stamp is placed only when the company has a stamp set, Pecat is true
                        // and the footer has a PecatDno field; the picture is clipped, not scaled.
                        if (!string.IsNullOrWhiteSpace(firma.Pecat) && sek.Fields.Contains("PecatDno"))
                        {
                            var tx = (C1.Win.FlexReport.ImageField)sek.Fields["PecatDno"];
                            tx.Picture = firma.PecatImage;
                            tx.PictureScale = C1.Win.FlexReport.PictureScaleEnum.Clip;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Opens the print dialog preset to the saved copy count and prints the current report as
        /// it stands, without reloading it; returns false when the user cancels.
        /// </summary>
        private bool PrintReport()
        // Print the report. Returns true if the document is sent to the printer.
        {
            PrintDialog pd = new PrintDialog();
            pd.PrinterSettings.Copies = _kopija;
            if (pd.ShowDialog() == DialogResult.OK)
            {
                if (pd.PrinterSettings.Copies != Kopija)
                {
                    Kopija = pd.PrinterSettings.Copies;
                }
                c1r.Print(pd.PrinterSettings);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Reloads the layout and opens a separate preview dialog; returns false when no report is
        /// chosen, loading fails or an exception occurs.
        /// </summary>
        private bool PreviewReport()
        {
            if (LokReport.Length == 0)
            {
                MessageBox.Show("Nemate izabran izveštaj za prikaz.");
                return false;
            }

            try
            {
                if (!LoadReport())
                {
                    return false;
                }
                using (PrintPreviewDialog ppd = new PrintPreviewDialog())
                {
                    ppd.Document = c1r.Document;
                    ppd.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Greška kod pregledanja izveštaja: " + ex.Message);
                return false;
            }
            return true;
        }

        internal void ShowStatus(string msg)
        {
            ppc.StatusBar.Text = msg;
        }


        private void Izvestaji_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Escape during a render cancels it; only when no render is running does Escape close
            // the form.
            if (e.KeyChar == (char)Keys.Escape && c1r.IsBusy)
            {
                c1r.Cancel = true;
            }
            else if (e.KeyChar == 27) // Escape char
            {
                Close();
            }
            else if (e.KeyChar == 'P' || e.KeyChar == 'p' || e.KeyChar == 'S' || e.KeyChar == 's')
            {
                if (!ppc.SearchStarted)
                {
                    e.Handled = true;
                    PrintReport();
                }
            }
            else if (e.KeyChar == 'D' || e.KeyChar == 'd')
            {
                if (!ppc.SearchStarted)
                {
                    e.Handled = true;
                    PreviewReport();
                }
            }
        }

        /// <summary>
        /// Builds a report from the grid's visible columns and exports it straight to an Excel
        /// file.
        /// </summary>
        public void GridUExcel(C1.Win.C1TrueDBGrid.C1TrueDBGrid grid, DataTable dt, string naslov)
        {
            RenderGrid(grid, dt, naslov);
            ExportUExcel(naslov);
        }
        /// <summary>
        /// Shows the form and builds the grid report into the viewer for preview and printing.
        /// </summary>
        public void GridPrint(C1.Win.C1TrueDBGrid.C1TrueDBGrid grid, DataTable dt, string naslov)
        {
            Show();
            RenderGrid(grid, dt, naslov);
        }
        /// <summary>
        /// Replaces c1r's content with a generated layout: a grey title header, a page header with
        /// column captions and a rule, one detail row per record, and a thin line in the page
        /// footer.
        /// </summary>
        private void RenderGrid(C1.Win.C1TrueDBGrid.C1TrueDBGrid grid, Object dv, string naslov)
        {
            // While a render is running the call does nothing, since clearing the report
            // mid-render is not attempted.
            if (c1r.IsBusy)
            {
                return;
            }
            // Clear the last report from the viewer.
            c1r.Clear();
            c1r.Font.Name = "Tahoma";
            c1r.Font.Size = 8;
            c1r.ReportName = naslov;

            C1.Win.FlexReport.Field f;

            // Add a data source.
            C1.Win.FlexReport.DataSource ds = c1r.DataSource;

            // Set data source
            // Documentation says that only  DataTable data source may store the 
            // external data, but test shows that this also works with IEnumerable interface
            // it would be the best if we could store all information in report
            System.Data.DataTable dt = null;
            // A DataTable is bound as is; any other object, such as a DataView, is passed to the
            // record set unchanged.
            if (dv is DataTable)
            {
                dt = (DataTable)dv;
                ds.Recordset = dt;
            }
            else
            {
                ds.Recordset = dv;
            }

            // Set the page layout.
            C1.Win.FlexReport.Layout loPage = c1r.Layout;
            loPage.Orientation = _orjentacija;
            // All four margins are 567 twips; the portrait width of 10773 plus both margins gives
            // 11907 twips across the paper.
            loPage.MarginLeft = 567;
            loPage.MarginRight = 567;
            loPage.MarginTop = 567;
            loPage.MarginBottom = 567;
            if (_orjentacija == OrientationEnum.Landscape)
            {
                loPage.Width = 15309;
            }
            else
            {
                loPage.Width = 10773;
            }

            // Set the Report Header.
            var sek = c1r.Sections[C1.Win.FlexReport.SectionTypeEnum.Header];
            sek.Height = 567;
            sek.Visible = true;
            sek.BackColor = Color.FromArgb(200, 200, 200);
            //-----------
            // Position, Size and caption are in twips = 1/20 of point
            // We could use inches or mm as intermediate, but noninteger values are 
            // causing difficult-to-control rounding errors on more complex reports

            C1.Win.FlexReport.TextField tf = new C1.Win.FlexReport.TextField("FldTitle", naslov, 0, 0, loPage.Width, 567);

            f = (C1.Win.FlexReport.Field)sek.Fields.Add(tf);
            f.Font.Size = 14;
            f.Font.Bold = true;
            f.ForeColor = Color.FromArgb(100, 000, 000);

            // PageFooter section
            sek = c1r.Sections[C1.Win.FlexReport.SectionTypeEnum.PageFooter];
            sek.Height = 150;
            sek.Visible = true;
            // Standard height is 283, line height 20, space between lines 100
            f = (C1.Win.FlexReport.Field)sek.Fields.Add(new C1.Win.FlexReport.TextField("FldLine", "", 0, 0, c1r.Layout.Width, 20));
            f.ShapeType = C1.Win.C1Document.ShapeType.Rectangle;
            f.Border.Style = C1.Win.C1Document.DashStyle.Solid;
            f.Border.Color = Color.FromArgb(000, 000, 100);

            // Column headers section
            sek = c1r.Sections[C1.Win.FlexReport.SectionTypeEnum.PageHeader];
            sek.Height = 567;
            sek.Visible = true;

            // Loop through all DisplayColumns to get there width;
            int w = 0;
            C1.Win.C1TrueDBGrid.C1DataColumn col;
            // First pass sums the widths of visible columns with a positive width; the second and
            // third passes scale each column by the same ratio so the columns fill the layout
            // width.
            foreach (C1.Win.C1TrueDBGrid.C1DisplayColumn disCol in grid.Splits[0].DisplayColumns)
            {
                col = disCol.DataColumn;
                if (disCol.Visible == true && disCol.Width > 0)
                {
                    w = w + disCol.Width;
                }
            }
            // Calculate relative sizes
            double relation;
            // Example: visible widths 100, 200 and 300 give w = 600 and relation = 10773 / 600 =
            // 17.955; if no column is visible, w is 0 and relation is infinite, but then the loops
            // below add no fields.
            relation = ((double)loPage.Width / (double)w);
            w = 0;
            int nw = 100;
            foreach (C1.Win.C1TrueDBGrid.C1DisplayColumn disCol in grid.Splits[0].DisplayColumns)
            {
                col = disCol.DataColumn;

                if (disCol.Visible == true && disCol.Width > 0)
                {
                    // Scaled width minus a 50-twip gap: 100 × 17.955 = 1795.5 rounds to 1796,
                    // giving a 1746-wide field at x = 0, and the next column starts at 1796.
                    nw = (int.Parse(Math.Round((double)disCol.Width * relation).ToString("0"))) - 50;
                    // Captions sit 50 twips below the top in a 500-twip-high field, taking the
                    // font size and horizontal alignment the grid column uses.
                    f = (C1.Win.FlexReport.Field)sek.Fields.Add(new C1.Win.FlexReport.TextField("lbl" + col.Caption, col.Caption, w, 50, nw, 500));
                    if (disCol.Style.HorizontalAlignment == C1.Win.C1TrueDBGrid.AlignHorzEnum.Near)
                    {
                        f.Align = C1.Win.FlexReport.FieldAlignEnum.LeftTop;
                    }
                    else if (disCol.Style.HorizontalAlignment == C1.Win.C1TrueDBGrid.AlignHorzEnum.Center)
                    {
                        f.Align = C1.Win.FlexReport.FieldAlignEnum.CenterTop;
                    }
                    else if (disCol.Style.HorizontalAlignment == C1.Win.C1TrueDBGrid.AlignHorzEnum.Far)
                    {
                        f.Align = C1.Win.FlexReport.FieldAlignEnum.RightTop;
                    }
                    else
                    {
                        f.Align = C1.Win.FlexReport.FieldAlignEnum.Automatic;
                    }
                    f.Font.Size = disCol.Style.Font.Size;
                    w = w + nw + 50;
                }
            }
            c1r.Font.Bold = false;

            // Rule at y 500 under the captions, with a 40-twip border.
            f = (C1.Win.FlexReport.Field)sek.Fields.Add(new C1.Win.FlexReport.TextField("FldLine", "", 0, 500, c1r.Layout.Width, 20));
            f.ShapeType = C1.Win.C1Document.ShapeType.Rectangle;
            f.Border.Width = 40;
            f.Border.Style = C1.Win.C1Document.DashStyle.Solid;
            f.Border.Color = Color.FromArgb(100, 100, 100);

            // Detail section
            sek = c1r.Sections[C1.Win.FlexReport.SectionTypeEnum.Detail];
            sek.Height = 250;
            sek.Visible = true;
            w = 0;
            foreach (C1.Win.C1TrueDBGrid.C1DisplayColumn disCol in grid.Splits[0].DisplayColumns)
            {
                col = disCol.DataColumn;
                if (disCol.Visible == true && disCol.Width > 0)
                {
                    // Uses the same width and position arithmetic as the caption loop, so each
                    // value lines up under its caption.
                    nw = (int.Parse(Math.Round((double)disCol.Width * relation).ToString("0"))) - 50;
                    // The text is the data field name in brackets and Calculated is set to true,
                    // so each record's value is evaluated into the field.
                    f = (C1.Win.FlexReport.Field)sek.Fields.Add(new C1.Win.FlexReport.TextField("Fld" + col.Caption, "[" + col.DataField + "]", w, 0, nw, 250));

                    f.Font.Size = 8.25f;
                    // A grid column formatted "d" is shown as day.month.two-digit year; any other
                    // format string is passed on as is.
                    if (col.NumberFormat == "d")
                    {
                        f.Format = "dd.MM.yy";
                    }
                    else
                    {
                        f.Format = col.NumberFormat;
                    }
                    if (disCol.Style.HorizontalAlignment == C1.Win.C1TrueDBGrid.AlignHorzEnum.Near)
                    {
                        f.Align = C1.Win.FlexReport.FieldAlignEnum.LeftTop;
                    }
                    else if (disCol.Style.HorizontalAlignment == C1.Win.C1TrueDBGrid.AlignHorzEnum.Center)
                    {
                        f.Align = C1.Win.FlexReport.FieldAlignEnum.CenterTop;
                    }
                    else if (disCol.Style.HorizontalAlignment == C1.Win.C1TrueDBGrid.AlignHorzEnum.Far)
                    {
                        f.Align = C1.Win.FlexReport.FieldAlignEnum.RightTop;
                    }
                    else
                    {
                        f.Align = C1.Win.FlexReport.FieldAlignEnum.Automatic;
                    }
                    f.Calculated = true;
                    w = w + nw + 50;
                }
            }
            // The generated layout is saved before being shown, so it can later be reloaded by
            // name from the saved file.
            SnimiIzvestaj(naslov);
            ppc.DocumentSource = c1r;
        }

        /// <summary>
        /// Exports c1r to an Excel file whose name comes from Report.GetExcelFileName, then opens
        /// the file if the export created it.
        /// </summary>
        private void ExportUExcel(string naslov)
        {
            string par1 = Report.GetExcelFileName(naslov);
            C1.Win.C1Document.Export.XlsFilter flt = new C1.Win.C1Document.Export.XlsFilter();
            flt.FileName = par1;
            c1r.Export(flt);
            try
            {
                if (System.IO.File.Exists(par1))
                {
                    Process.Start(par1);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Overwrites MojiIzvestaji.flxr in the executable's folder with a Reports element holding
        /// only the current layout, saved under the given title.
        /// </summary>
        private void SnimiIzvestaj(string naslov)
        {
            using (XmlTextWriter tw = new XmlTextWriter(Path.GetDirectoryName(Application.ExecutablePath) + @"\MojiIzvestaji.flxr", System.Text.Encoding.Default))
            {
                tw.Formatting = Formatting.Indented;
                tw.Indentation = 2;
                tw.WriteStartDocument();
                tw.WriteStartElement("Reports");
                c1r.ReportName = naslov;
                c1r.Save(tw);
                tw.WriteEndElement();
                tw.Close();
            }
        }

        /// <summary>
        /// Runs before each section prints, so changes made here apply to that occurrence of the
        /// section.
        /// </summary>
        private void c1r_StartSection(object sender, C1.Win.FlexReport.ReportEventArgs e)
        {
            // In the first two group headers the QR code is hidden when its text evaluates to an
            // empty string.
            if (e.Section == C1.Win.FlexReport.SectionTypeEnum.GroupHeader1 || e.Section == C1.Win.FlexReport.SectionTypeEnum.GroupHeader2)
            {
                C1.Win.FlexReport.Section rsek = c1r.Sections[e.Section];
                if (rsek.Fields.Contains("fldQrCode"))
                {
                    C1.Win.FlexReport.BarCodeField bar = (C1.Win.FlexReport.BarCodeField)rsek.Fields["fldQrCode"];
                    if (bar.Text.ValueAsString == "")
                    {
                        bar.Visible = false;
                    }
                    else
                    {
                        bar.Visible = true;
                    }
                }
            }
            if (e.Section == C1.Win.FlexReport.SectionTypeEnum.Detail)
            {
                var sek = c1r.Sections[e.Section];
                try
                {
                    // The ArtikalCtl heading follows BarkodArtikla: "Barkod" at size 7, or
                    // "Artikal" at size 8.
                    if (sek.Fields.Contains("ArtikalCtl"))
                    {
                        C1.Win.FlexReport.Field poz = (C1.Win.FlexReport.Field)sek.Fields["ArtikalCtl"];
                        if (BarkodArtikla)
                        {
                            poz.Text = "Barkod";
                            poz.Font.Size = 7;
                        }
                        else
                        {
                            poz.Text = "Artikal";
                            poz.Font.Size = 8;
                        }
                    }
                }
                catch (Exception ex)
                {

                }
            }
            if (e.Section == C1.Win.FlexReport.SectionTypeEnum.GroupFooter1 || e.Section == C1.Win.FlexReport.SectionTypeEnum.GroupFooter2)
            {
                var sek = c1r.Sections[e.Section];
                try
                {
                    // Reads the total from FSvega and writes it in words into Slovima; if either
                    // field is missing, the lookup throws and the catch leaves the footer
                    // unchanged.
                    if (sek.Fields.Contains("Slovima") || sek.Fields.Contains("FSvega"))
                    {
                        C1.Win.FlexReport.Field rsl = (C1.Win.FlexReport.Field)sek.Fields["Slovima"];
                        var izn = NorvovikStr.Val(((C1.Win.FlexReport.Field)sek.Fields["FSvega"]).Value.ToString());
                        var pom = BrojSlovima.Slovima((decimal)izn);
                        rsl.Text = "Slovima: " + pom;
                    }
                }
                catch (Exception ex)
                {

                }
            }
        }
        private void c1r_EndSection(object sender, C1.Win.FlexReport.ReportEventArgs e)
        {
        }
        /// <summary>
        /// Puts the section of the event into the status bar with an error note.
        /// </summary>
        private void c1r_ReportError(object sender, C1.Win.FlexReport.ReportEventArgs e)
        {
            ShowStatus(string.Format("[{0}]: Greška u izvršavanju izveštaja...", e.Section));
        }

        private void FormIzvestaji_Shown(object sender, System.EventArgs e)
        {
            try
            {
                // Focus goes to the viewer once the form is first shown; a failure is ignored.
                ppc.Focus();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Points the report and its subreports at ConString, but only when the layout already has
        /// a non-empty connection string.
        /// </summary>
        private void CorrectConnectionString(C1.Win.FlexReport.C1FlexReport rep)
        {
            var cs = rep.DataSource.ConnectionString;
            if (cs == null || cs.Length <= 0)
            {
                return;
            }
            rep.DataSource.ConnectionString = ConString;
            foreach (C1.Win.FlexReport.FieldBase f in rep.Fields)
            {
                // A field named conString receives the connection string as its text.
                if (f.Name == "conString")
                {
                    ((C1.Win.FlexReport.Field)f).Text = ConString;
                }
                // Fields whose names start with "Subreport" and hold a subreport get the
                // connection string directly.
                if (f.Name.StartsWith("Subreport"))
                {
                    var fl2 = f as C1.Win.FlexReport.Field;
                    if (fl2 != null && fl2.Subreport != null)
                    {
                        fl2.Subreport.DataSource.ConnectionString = ConString;
                    }
                }
            }
            // A second pass recurses into each subreport field, so nested subreports at any depth
            // are also redirected.
            foreach (C1.Win.FlexReport.FieldBase f in rep.Fields)
            {
                if (f is C1.Win.FlexReport.SubreportField)
                {
                    var fl = f as C1.Win.FlexReport.SubreportField;
                    if (fl.Subreport != null)
                    {
                        fl.Subreport.DataSource.ConnectionString = ConString;
                        CorrectConnectionString(fl.Subreport);
                    }
                }
            }
        }

        /// <summary>
        /// Copies each variable into the field whose name equals its key, then applies the price
        /// and amount formats; with a null collection nothing is changed.
        /// </summary>
        private void PostaviVarijable(C1.Win.FlexReport.C1FlexReport rep)
        {
            if (Varijable == null)
            {
                return;
            }
            try
            {
                foreach (C1.Win.FlexReport.FieldBase f in rep.Fields)
                {
                    for (int i = 0; i < Varijable.Count; i++)
                    {
                        // The subreport named by Subreport1 receives the same variables through a
                        // recursive call.
                        if (f.Name.Equals(Subreport1))
                        {
                            C1.Win.FlexReport.SubreportField fs = f as C1.Win.FlexReport.SubreportField;
                            if (fs != null)
                            {
                                C1.Win.FlexReport.C1FlexReport sub = fs.Subreport;
                                PostaviVarijable(sub);
                            }
                        }
                        // Seeing a "ZiroRacun" key sets the flag that later decides which bank
                        // account text is shown.
                        if (Varijable.Keys[i] == "ZiroRacun")
                        {
                            imaZiroRacun = true;
                        }
                        if (f.Name.Equals(Varijable.Keys[i]))
                        {
                            (f as C1.Win.FlexReport.Field).Text = Varijable[i];
                        }
                    }
                    if (f.Name == "CenaCtl")
                    {
                        ((C1.Win.FlexReport.Field)f).Format = FormatCenaBezPdv;

                    }
                    if (f.Name == "CCenaPDV")
                    {
                        ((C1.Win.FlexReport.Field)f).Format = FormatCenaSaPdv;

                    }
                    if (f.Name == "IznosCtl")
                    {
                        ((C1.Win.FlexReport.Field)f).Format = FormatIznos;
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Runs when rendering starts: connection strings first, then variable values and formats,
        /// then subreport data, each reaching fields a layout may contain.
        /// </summary>
        private void c1r_StartReport(object sender, EventArgs e)
        {
            CorrectConnectionString(c1r);
            PostaviVarijable(c1r);
            PoveziSubreport(Subreport1, RecordSetSubreport);
            PoveziSubreport(Subreport2, RecordSetSubreport2);
        }

        /// <summary>
        /// Finds the named subreport on a Field or a SubreportField and binds the given record set,
        /// or ConString when no record set is given.
        /// </summary>
        private void PoveziSubreport(string subreport1, object recordSetSubreport)
        {
            // No name means the report has no such subreport to bind.
            if (subreport1 == null || subreport1.Length == 0)
            {
                return;
            }
            if (c1r.Fields.Contains(subreport1))
            {
                var fl = c1r.Fields.FindByName(subreport1);
                if (fl != null)
                {
                    C1.Win.FlexReport.C1FlexReport rep = null;
                    if (fl is C1.Win.FlexReport.Field)
                    {
                        var field = (C1.Win.FlexReport.Field)fl;
                        if (field.Subreport != null)
                        {
                            rep = field.Subreport;
                        }
                    }

                    else if (fl is C1.Win.FlexReport.SubreportField)
                    {
                        var fld = (C1.Win.FlexReport.SubreportField)fl;
                        if (fld.Subreport != null)
                        {
                            rep = fld.Subreport;
                        }
                    }
                    if (rep != null && recordSetSubreport != null)
                    {
                        rep.DataSource.Recordset = recordSetSubreport;
                    }
                    else if (rep != null)
                    {
                        rep.DataSource.ConnectionString = ConString;
                    }
                }
            }
        }

        /// <summary>
        /// Stores the file name and the open flag and switches Stampa to PDF export, then runs it.
        /// </summary>
        public void SnimiUPdf(string izvestaj, string xmlFajl, string strFilter, string imePDFa, bool pdfOtvori)
        {
            _pdfFajl = imePDFa;
            _pdfOtvori = pdfOtvori;
            pdfDirekt = true;
            Stampa(izvestaj, xmlFajl, strFilter);
            pdfDirekt = false;
        }

        private void Izvestaji_Activated(object sender, EventArgs e)
        {

        }

        private void ppc_OperationError(object sender, C1.Win.FlexViewer.OperationErrorEventArgs e)
        {
            // Errors the viewer reports during its own operations go to the status bar instead of
            // a dialog.
            if (e.Exception != null)
            {
                ShowStatus(e.Exception.Message);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only when called from Dispose, not from a finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (memorandumSlika != null)
                {
                    memorandumSlika.Dispose();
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
            ppc = new C1.Win.FlexViewer.C1FlexViewer();
            ((System.ComponentModel.ISupportInitialize)(this.ppc)).BeginInit();
            this.SuspendLayout();
            // 
            // ppc
            // 
            this.ppc.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.ppc.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.ppc.Cursor = System.Windows.Forms.Cursors.Default;
            this.ppc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ppc.Location = new System.Drawing.Point(0, 0);
            this.ppc.Margin = new System.Windows.Forms.Padding(4);
            this.ppc.Name = "ppc";
            this.ppc.ShowExportOptions = false;
            this.ppc.Size = new System.Drawing.Size(1192, 775);
            this.ppc.TabIndex = 0;
            this.ppc.UseWaitCursor = false;
            this.ppc.OperationError += new System.EventHandler<C1.Win.FlexViewer.OperationErrorEventArgs>(this.ppc_OperationError);
            // 
            // Izvestaji
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1192, 775);
            this.Controls.Add(this.ppc);
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "IzvestajiFlex";
            this.Text = "Izvestaji";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Activated += new System.EventHandler(this.Izvestaji_Activated);
            this.Shown += new System.EventHandler(this.FormIzvestaji_Shown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Izvestaji_KeyPress);
            ((System.ComponentModel.ISupportInitialize)(this.ppc)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
