using C1.Win.C1Document;
using C1.Win.C1Document.Export;
using C1.Win.C1TrueDBGrid;
using C1.Win.FlexReport;
using C1.Win.FlexViewer;
using C1.Win.Ribbon;
using Norvovik.Util;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace Norvovik.Izvestaji
{


    /// <summary>
    /// Callers set data, variables and options through the properties before calling a public entry
    /// point, because LoadReport and the StartReport handler read them at that moment.
    /// </summary>
    public class IzvestajiFlex : Form
    {
        #region Domen

        /// <summary>
        /// Set only by SnimiUPdf and cleared again when its Stampa call returns, so only that call
        /// writes the PDF file instead of opening the print dialog.
        /// </summary>
        private bool pdfDirekt = false;
        private bool _pdfOtvori = false;
        /// <summary>
        /// True when Varijable holds a ZiroRacun key (PostaviPodatkeFirme sets it from the current
        /// variables, PostaviVarijable sets it when the key is present), so the bank-account field
        /// takes its text from that variable.
        /// </summary>
        private bool imaZiroRacun;
        private string _pdfFajl = "";
        private string _xmlFajl = "";
        private string _lokReport = "";
        private string _conString;
        private string _recordSource = "";
        /// <summary>
        /// When non-null this takes priority over ConString wherever a data source is chosen; null
        /// means the report opens its own connection.
        /// </summary>
        private object _recordSet;
        /// <summary>
        /// Recordsets for the subreports named by Subreport1 and Subreport2; PoveziSubreport falls
        /// back to ConString when one of them is null.
        /// </summary>
        private object _recordSetSubreport;
        private object _recordSetSubreport2;
        /// <summary>
        /// These hold field names inside the main layout, not file names; PostaviVarijable recurses
        /// only into the field named by Subreport1.
        /// </summary>
        private string _subreport1;
        private string _subreport2;
        private bool _potpisSertifikatom;
        private System.ComponentModel.IContainer components;
        private C1.Win.FlexViewer.C1FlexViewer ppc;
        /// <summary>
        /// PoveziSubreport applies this only when the subreport sits in a plain Field; a
        /// SubreportField keeps its designed visibility.
        /// </summary>
        public bool Subreport1Visible { get; set; } = true;
        public bool Subreport2Visible { get; set; } = false;
        /// <summary>
        /// When true, no letterhead image is loaded and the TekstMemo, AdresaFirme, ImeFirme and
        /// PibFirme header fields are hidden.
        /// </summary>
        public bool BezMemorandumaISlike { get; set; } = false;
        /// <summary>
        /// The stamp image goes into the page footer's PecatDno field only when this is true and
        /// the company data also has a stamp path.
        /// </summary>
        public bool Pecat { get; set; } = false;
        /// <summary>
        /// Written to the same TekstDnoFix footer field after TekstDnoFix, so when both are set the
        /// instruction text is what prints.
        /// </summary>
        public string Instrukcija { get; set; }
        public string Potpis1 { get; set; }
        public string Potpis2 { get; set; }
        public string Potpis3 { get; set; }
        public string TekstDno { get; set; }
        public string TekstDnoFix { get; set; }
        /// <summary>
        /// Keys are matched exactly against field names in PostaviVarijable; a field whose name
        /// equals a key gets that entry's value as its text.
        /// </summary>
        private NameValueCollection _varijable = new NameValueCollection();
        private FirmaPodaci firma;
        /// <summary>
        /// Copy count offered by the print dialog; it stays 0 until the constructor finds a stored
        /// value.
        /// </summary>
        private short _kopija;
        /// <summary>
        /// Verzija 3.9.5 =>  Kolicina=#.###.000;Cena=#.###.000;Iznos=#.###.00
        /// </summary>
        public string FormatCenaSaPdv { get; set; } = "#,##0.000"; // format za cenu sa pdv-om 3 decimale dok je ispod za cene bez pdv-a 2 decimale
        /// <summary>
        /// Used by PostaviVarijable for CenaCtl and CCenaPDV fields that are not plain Field
        /// objects; 1234.5 becomes 1,234.50, with grouping and two decimals in the separators of
        /// the formatting culture.
        /// </summary>
        public string FormatCenaBezPdv { get; set; } = "#,##0.00";
        /// <summary>
        /// Applied to IznosCtl in every case, and to CenaCtl and CCenaPDV when they are plain Field
        /// objects.
        /// </summary>
        public string FormatIznos { get; set; } = "#,##0.00";
        public string XmlFajl
        {
            get { return _xmlFajl; }
            set { _xmlFajl = value; }
        }
        public string LokReport
        {
            get { return _lokReport; }
            set { _lokReport = value; }
        }
        public string ConString
        {
            get { return _conString; }
            set { _conString = value; }
        }
        public NameValueCollection Varijable
        {
            get { return _varijable; }
            set { _varijable = value; }
        }
        public string RecordSource
        {
            get { return _recordSource; }
            set { _recordSource = value; }
        }
        public object RecordSet
        {
            get { return _recordSet; }
            set { _recordSet = value; }
        }
        public object RecordSetSubreport
        {
            get { return _recordSetSubreport; }
            set { _recordSetSubreport = value; }
        }
        public object RecordSetSubreport2
        {
            get { return _recordSetSubreport2; }
            set { _recordSetSubreport2 = value; }
        }
        public string Subreport1
        {
            get { return _subreport1; }
            set { _subreport1 = value; }
        }
        public string Subreport2
        {
            get { return _subreport2; }
            set { _subreport2 = value; }
        }
        /// <summary>
        /// Setting the value stores it at once, as text, under the current user's registry options
        /// key that the constructor reads. Any registry failure is ignored, and then only the
        /// in-memory value changes.
        /// </summary>
        public short Kopija
        {
            get { return _kopija; }
            set
            {
                _kopija = value;
                try
                {
                    using (RegistryKey r = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(
                        "SOFTWARE\\" +
                        "VB and VBA Program Settings\\"
                        + "Norvovik Pro\\Opcije"))
                    {
                        if (r != null)
                        {
                            // Written as a string, e.g. 3 becomes "3", which Convert.ToByte in the
                            // constructor parses back.
                            r.SetValue("Kopija", _kopija.ToString());//pise ga kao string
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        private string _naslovdokumenta = "";
        /// <summary>
        /// Only RenderGrid reads this, to choose the page orientation and the printable width.
        /// </summary>
        private OrientationEnum _orjentacija = OrientationEnum.Portrait;//za dokumente u PDV-u
        /// <summary>
        /// Filter expression passed to Prikaz or Stampa; an empty string means no filter is
        /// applied.
        /// </summary>
        private string filter = string.Empty;
        public string NaslovDokumenta { get => _naslovdokumenta; set => _naslovdokumenta = value; }
        public OrientationEnum Orjentacija { get => _orjentacija; set => _orjentacija = value; }
        public bool PotpisSertifikatom { get => _potpisSertifikatom; set => _potpisSertifikatom = value; }
        /// <summary>
        /// Kad se stampa artikal, menja se labela "artikal" na "barkod"
        /// </summary>
        public bool BarkodArtikla { get; set; } = false;
        #endregion
        #region C1Report Manipulacije
        /// <summary>
        /// One report engine serves every entry point. Each Load or Clear replaces its definition,
        /// while the event handlers attached in the constructor stay in place.
        /// </summary>
        C1.Win.FlexReport.C1FlexReport c1r = new C1.Win.FlexReport.C1FlexReport();
        /// <summary>
        /// Sluzi  da se prosledi polja koja se ne zalepe kako treba ili je prekrivena zbog varijabilne duzine teksta
        /// </summary>
        private readonly Dictionary<TextField, (string expression, double height, AutoSizeBehavior autoHeight, bool wordWrap, bool bold)> _poljaJikr =
            new Dictionary<TextField, (string, double, AutoSizeBehavior, bool, bool)>();
        #endregion
        #region Metode
        #region Izvestaji
        /// <summary>
        /// Hooks the engine events before any report is loaded, so StartReport and StartSection run
        /// for every render. It then relabels the viewer and reads the remembered copy count.
        /// Failures in both steps are swallowed, so the form always opens.
        /// </summary>
        public IzvestajiFlex()
        {
            InitializeComponent();
            c1r.StartSection += new ReportEventHandler(c1r_StartSection);
            c1r.StartReport += c1r_StartReport;
            c1r.ReportError += C1r_ReportError;
            try
            {
                // Changes the culture of the calling thread, so number and date formatting
                // elsewhere on that thread follows it once this form has been created.
                ChangeLanguage("sr-Latn-ME");
            }
            catch (Exception)
            {
            }
            //citanje korisnickih opcija
            try
            {
                using (RegistryKey k = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(
"SOFTWARE\\" +
"VB and VBA Program Settings\\"
+ "Norvovik Pro\\Opcije"))
                {
                    // Without a stored value _kopija stays 0.
                    if (k != null && k.GetValue("Kopija") != null)
                    {
                        // A value above 255 or non-numeric text makes Convert.ToByte throw; the
                        // catch ignores it and _kopija keeps 0.
                        _kopija = Convert.ToByte(k.GetValue("Kopija", (object)1));
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sets the thread culture, then replaces the captions of the viewer's built-in ribbon
        /// groups and buttons, looking each button up by its internal item name. A name that
        /// doesn't resolve to a RibbonButton yields null and is skipped.
        /// </summary>
        private void ChangeLanguage(string lang)
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(GetType());
            // Culture info for the given language.
            System.Globalization.CultureInfo cultureInfo = System.Globalization.CultureInfo.CreateSpecificCulture(lang);
            // Changing thread culture affects framework code like message boxes 
            // and calendar controls.
            System.Threading.Thread.CurrentThread.CurrentCulture = cultureInfo;
            System.Threading.Thread.CurrentThread.CurrentUICulture = cultureInfo;

            //ppc nas C1FlexViewer

            ppc.RibbonGroups.Tools.Text = "Alat";

            RibbonButton rb = ppc.RibbonGroups.Tools.RibbonGroup.Items["_printButton"] as RibbonButton;
            if (rb != null)
            {
                rb.Text = "Štampa";
                rb.ToolTip = "Štampa dokumenta";
            }
            rb = ppc.RibbonGroups.Tools.RibbonGroup.Items["_exportButton"] as RibbonButton;
            if (rb != null)
            {
                rb.Text = "Eksport";
                rb.ToolTip = "Eksport u Fajl";
            }
            rb = ppc.RibbonGroups.Tools.RibbonGroup.Items["_findTextButton"] as RibbonButton;
            if (rb != null)
            {
                rb.Text = "Traži";
                rb.ToolTip = "Nadji tekst u dokumentu";
            }
            rb = ppc.RibbonGroups.Tools.RibbonGroup.Items["_handToolButton"] as RibbonButton;
            if (rb != null)
            {
                rb.Text = "Ruka Alat";
            }
            rb = ppc.RibbonGroups.Tools.RibbonGroup.Items["_selectToolButton"] as RibbonButton;
            if (rb != null)
            {
                rb.Text = "Tekst Selekt";
            }
            rb = ppc.RibbonGroups.Tools.RibbonGroup.Items["_copyTextButton"] as RibbonButton;
            if (rb != null)
            {
                rb.Text = "Kopiraj Tekst";
            }

            ppc.RibbonGroups.View.Text = "Izgled";
            rb = ppc.RibbonGroups.View.RibbonGroup.Items["_paginatedButton"] as RibbonButton;
            if (rb != null)
            {
                rb.Text = "Izgled Strane";
            }
            rb = ppc.RibbonGroups.View.RibbonGroup.Items["_refreshButton"] as RibbonButton;
            if (rb != null)
            {
                rb.Text = "Osvježi";
            }
            rb = ppc.RibbonGroups.View.RibbonGroup.Items["_parametersButton"] as RibbonButton;
            if (rb != null)
            {
                rb.Text = "Parametri";
            }


            ppc.RibbonGroups.Pages.Text = "Strane";
            rb = ppc.RibbonGroups.Pages.RibbonGroup.Items["_portraitButton"] as RibbonButton;
            if (rb != null)
            {
                rb.Text = "Portret";
            }
            rb = ppc.RibbonGroups.Pages.RibbonGroup.Items["_pageSetupButton"] as RibbonButton;
            if (rb != null)
            {
                rb.Text = "Podesi Stranu";
            }
        }

        #endregion
        #region Event

        /// <summary>
        /// Marks every report error that carries an exception as handled, so the engine keeps
        /// rendering instead of passing the error to Prikaz or Stampa, and appends its message to
        /// GreskaIzvestaj.log.
        /// </summary>
        private void C1r_ReportError(object sender, ReportErrorEventArgs e)
        {
            if (e.Exception != null)
            {
                var err = e.Exception.InnerException;
                //kucamo da je greska obradjena
                e.Handled = true;
                var norvovik = new NorvovikEventLog();
                norvovik.Add(NorvovikEventType.Error, "greska izvestaj", (err ?? e.Exception).Message);
                norvovik.WriteToFile("GreskaIzvestaj.log");
            }
        }


        /// <summary>
        /// Shows the form first and pumps messages with DoEvents so the window paints before the
        /// possibly slow load, then stores the filter and calls RenderReport. Any exception from
        /// loading or binding appears in a message box and does not reach the caller.
        /// </summary>
        public void Prikaz(string izvestaj, string xmlFajl, string strFilter = "", IWin32Window owner = null)
        {
            //ovo je ucitavanje izvestaja
            XmlFajl = xmlFajl;
            LokReport = izvestaj;
            if (owner == null)
                Show();
            else
                Show(owner);
            Application.DoEvents();
            this.filter = strFilter;
            // With a caller recordset the connection string is left alone; LoadReport assigns the
            // recordset after it loads the layout.
            if (_recordSet == null)
            {
                c1r.DataSource.ConnectionString = ConString;
            }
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
        /// Ucitava izvestaj u c1r
        /// </summary>
        /// <returns></returns>
        bool LoadReport()
        {
            // Without a report name nothing is loaded, and callers stop at the false result.
            if (LokReport.Length == 0)
                return false;
            bool success = true;
            if (Visible)
                ShowStatus(string.Format("[{0}]: Učitavam...", LokReport));
            try
            {
                // Load replaces the whole definition in c1r with the named report from XmlFajl, so
                // every setting below has to come after it.
                c1r.Load(XmlFajl, LokReport);
            }
            catch (Exception ex)
            {

                // After a failed load the method still applies company data and the data source to
                // whatever c1r holds, but it returns false so callers don't render.
                MessageBox.Show("Greška kod učitavanja izveštaja:\r\n" + ex.Message);
                success = false;
            }
            try
            {
                // Failures while filling company data never stop the load; the affected fields
                // keep their designed text.
                PostaviPodatkeFirme();
            }
            catch (Exception)
            {
            }

            // Data source choice: the caller's recordset if one is given, otherwise ConString. The
            // filter and record source are applied only when they are non-empty.
            if (_recordSet != null)
            {
                c1r.DataSource.Recordset = _recordSet;
            }
            else
            {
                c1r.DataSource.ConnectionString = ConString;
            }

            if (filter.Length > 0)
            {
                c1r.DataSource.Filter = filter;

            }
            if (_recordSource != null && _recordSource.Length > 0)
            {
                c1r.DataSource.RecordSource = RecordSource;
            }
            // Status text is written only while the form is on screen, since Stampa and SnimiUPdf
            // can run without showing it.
            if (Visible)
            {
                Cursor = Cursors.Default;
                ShowStatus("Spreman");
            }
            return success;

        }

        /// <summary>
        /// Loads the layout, sets the viewer to one page at a time fitted to the page width,
        /// applies the data source again and then hands c1r to the viewer, which produces the
        /// preview. It returns false only when loading fails.
        /// </summary>
        private bool RenderReport()
        {

            if (!(LoadReport()))
                return false;

            C1.Win.FlexViewer.C1FlexViewerPane ppcPane = ppc.Pane;
            ppcPane.PageRows = 1;
            ppcPane.PageColumns = 1;
            ppcPane.ZoomMode = C1.Win.FlexViewer.FlexViewerZoomMode.PageWidth;

            if (_recordSet != null)
            {
                // Sets the recordset only if loading left none, so the value LoadReport assigned
                // is kept.
                if (c1r.DataSource.Recordset == null)
                {
                    c1r.DataSource.Recordset = _recordSet;
                }
            }
            else
            {
                c1r.DataSource.ConnectionString = ConString;
            }
            if (filter.Length > 0)
            {
                c1r.DataSource.Filter = filter;
                // The record source is applied again here only together with a filter; in the
                // unfiltered case LoadReport has already set it.
                if (_recordSource != null && _recordSource.Length > 0)
                {
                    c1r.DataSource.RecordSource = RecordSource;
                }

            }
            ppc.DocumentSource = c1r;
            return true;
        }

        /// <summary>
        /// Dialog za stampu 
        /// Global setovanje stampe 
        /// </summary>
        /// <param name="izvestaj"></param>
        /// <param name="xmlFajl"></param>
        /// <param name="strFilter"></param>
        public void Stampa(string izvestaj, string xmlFajl, string strFilter)
        {
            // Prints the report, or writes a PDF when pdfDirekt is set, without going through the
            // viewer. LoadReport applies these data source settings again after it loads the
            // layout.
            XmlFajl = xmlFajl;
            LokReport = izvestaj;
            Application.DoEvents();
            this.filter = strFilter;
            if (_recordSet != null)
            {
                c1r.DataSource.Recordset = _recordSet;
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
                if (!LoadReport())
                    return;


                // PDF path: renders the report, then writes it to _pdfFajl as A4 portrait with
                // embedded fonts and compression and no options dialog. When _pdfOtvori is set,
                // the file is then opened with its associated program.
                if (pdfDirekt)
                {
                    try
                    {
                        c1r.Render();
                        var f = new PdfFilter
                        {
                            ShowOptions = false,
                            FileName = _pdfFajl,
                            DocumentInfo = new DocumentInfo
                            {
                                Title = Path.GetFileName(_pdfFajl),
                                Author = Environment.UserName,
                                CreationTime = DateTime.Now,
                                Producer = "Kreirano iz programa VelriTec (c) Studio NORVOVIK",
                                Subject = LokReport
                            },
                            EmbedFonts = true,
                            PdfSecurityOptions = { AllowEditAnnotations = false },
                            UseCompression = true,

                            PageSettings = new C1.Win.C1Document.C1PageSettings
                            {
                                PaperSize = System.Drawing.Printing.PaperKind.A4,
                                Landscape = false
                            }
                        };
                        c1r.RenderToFilter(f);
                        if (_pdfOtvori)
                            Process.Start(_pdfFajl);
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
                else
                {
                    // Print path: the dialog starts with the remembered copy count. If the user
                    // picks another count, assigning Kopija also stores it in the registry for
                    // next time. Cancelling the dialog prints nothing.
                    var doc = c1r.Document;
                    c1r.Render();
                    PrintDialog pd = new PrintDialog();
                    pd.PrinterSettings.Copies = Kopija;
                    if (pd.ShowDialog() == DialogResult.OK)
                    {
                        if (pd.PrinterSettings.Copies != Kopija)
                            Kopija = pd.PrinterSettings.Copies;
                        c1r.Print(pd.PrinterSettings);
                    }
                    pd.Dispose();
                }

            }
            catch (Exception ex)
            {
                // Errors from loading, rendering or PDF export end here as a message box; the
                // caller gets no exception.
                MessageBox.Show("Greška kod pripreme izveštaja: " + ex.Message);
            }

        }
        /// <summary>
        /// Postavlja podatke o firmi iz svojstva
        /// prvo stampa ovo generalno osim u koliki se iz reporta salje neka od druge varijable
        /// </summary>
        private void PostaviPodatkeFirme()
        {

            // Company data is fetched once per form and cached in firma. If fetching fails, firma
            // stays null and no header, footer or stamp field is touched.
            if (firma == null)
            {
                try
                {
                    firma = NorvovikSys.GetFirmaPodaci();
                }
                catch (Exception)
                {
                    firma = null;
                }
            }
            if (firma != null)
            {
                //ziro racun je u page headeru ili u group headeru
                Section s = c1r.Sections.FindSection(SectionTypeEnum.PageHeader);
                // Bank accounts: the page header is tried first, and the first group header only
                // when the page header lacks ZiroRacuni. A ZiroRacun variable overrides the
                // company's accounts and is trimmed at the end.
                if (s != null && s.Fields.Contains("ZiroRacuni"))
                {
                    Field f2 = (Field)s.Fields["ZiroRacuni"];
                    imaZiroRacun = Varijable.AllKeys.Any(x => x == "ZiroRacun");
                    if (imaZiroRacun)
                    {
                        f2.Text = Varijable.Get("ZiroRacun").TrimEnd();
                    }
                    else
                    {
                        f2.Text = firma.ZiroRacuni;
                    }

                }
                else
                {
                    //proveravaj u group headeru
                    Section sp = c1r.Sections.FindSection(SectionTypeEnum.GroupHeader1);
                    if (sp != null)
                    {
                        s = sp;
                        if (s.Fields.Contains("ZiroRacuni"))
                        {
                            Field f2 = (Field)s.Fields["ZiroRacuni"];
                            imaZiroRacun = Varijable.AllKeys.Any(x => x == "ZiroRacun");
                            if (imaZiroRacun)
                            {
                                f2.Text = Varijable.Get("ZiroRacun").TrimEnd();
                            }
                            else
                            {
                                f2.Text = firma.ZiroRacuni;
                            }


                        }
                    }
                }
                //Memorandum
                bool postaviSliku = false;
                // Without a page header the method ends here, leaving group header, footer and
                // signature fields as designed.
                s = c1r.Sections.FindSection(SectionTypeEnum.PageHeader);
                if (s == null) return;
                // The letterhead image is loaded only when its path is set, the file exists and
                // the layout has a Memorandum field. Once it is loaded, postaviSliku hides the
                // TekstMemo, AdresaFirme, ImeFirme and PibFirme text fields.
                if (!String.IsNullOrEmpty(firma.Slika) && s.Fields.Contains("Memorandum") && File.Exists(firma.Slika))
                {
                    Field f2 = (Field)s.Fields["Memorandum"];
                    if (BezMemorandumaISlike)
                        postaviSliku = false;
                    else
                    {
                        using (Image slika = Image.FromFile(firma.Slika))
                            f2.Picture = new Bitmap(slika);
                        postaviSliku = true;
                    }
                }
                if (s.Fields.Contains("TekstMemo"))
                {
                    Field f2 = (Field)s.Fields["TekstMemo"];
                    if (BezMemorandumaISlike)
                        f2.Visible = false;
                    else
                    {
                        if (postaviSliku)
                            f2.Visible = false;
                        else
                            f2.Text = firma.Naziv;
                    }
                }
                if (s.Fields.Contains("AdresaFirme"))
                {
                    Field f2 = (Field)s.Fields["AdresaFirme"];
                    if (postaviSliku || BezMemorandumaISlike)
                        f2.Visible = false;
                    else
                        f2.Text = firma.AdresaPuna;
                }
                // The place fields are filled in every case, even when the letterhead is
                // suppressed.
                if (s.Fields.Contains("MestoFirme"))
                {
                    Field f2 = (Field)s.Fields["MestoFirme"];
                    f2.Text = firma.Mesto;
                }
                if (s.Fields.Contains("MestoPj"))
                {
                    Field f2 = (Field)s.Fields["MestoPj"];
                    f2.Text = firma.Mesto;
                }
                if (s.Fields.Contains("ImeFirme"))
                {
                    Field f2 = (Field)s.Fields["ImeFirme"];
                    if (postaviSliku || BezMemorandumaISlike)
                        f2.Visible = false;
                    else
                        f2.Text = firma.Ime;
                }
                if (s.Fields.Contains("PibFirme"))
                {
                    Field f2 = (Field)s.Fields["PibFirme"];
                    if (postaviSliku || BezMemorandumaISlike)
                        f2.Visible = false;
                    else
                        f2.Text = firma.PibIPdv;
                }
                // With a title set and a NaslovDokumenta field in the page header, the title is
                // written there.
                if (!String.IsNullOrEmpty(_naslovdokumenta) && s.Fields.Contains("NaslovDokumenta"))
                {
                    Field f2 = (Field)s.Fields["NaslovDokumenta"];
                    f2.Text = _naslovdokumenta;
                }
                //naziv PDV firme
                s = c1r.Sections.FindSection(SectionTypeEnum.GroupHeader1);
                // Tax ID and VAT number go into the first group header; the title is also written
                // there when that header has a NaslovDokumenta field.
                if (s != null)
                {
                    if (s.Fields.Contains("PIB1"))
                    {
                        Field f2 = (Field)s.Fields["PIB1"];
                        f2.Text = firma.Pib;
                    }
                    if (s.Fields.Contains("PDV1"))
                    {
                        Field f2 = (Field)s.Fields["PDV1"];
                        f2.Text = firma.Pdv;
                    }
                    if (s != null && !String.IsNullOrEmpty(_naslovdokumenta) && s.Fields.Contains("NaslovDokumenta"))
                    {
                        Field f2 = (Field)s.Fields["NaslovDokumenta"];
                        f2.Text = _naslovdokumenta;
                    }
                }
                //dno
                Section s1 = c1r.Sections.FindSection(SectionTypeEnum.GroupFooter1);

                if (s1 != null)
                {
                    // Both checks write TekstDnoFix, so when both properties are set Instrukcija
                    // is written last and is what appears. Calculated is switched off so the text
                    // prints literally instead of being evaluated as an expression.
                    if (!String.IsNullOrWhiteSpace(TekstDnoFix) && s1.Fields.Contains("TekstDnoFix"))
                    {
                        Field tf = (Field)s1.Fields["TekstDnoFix"];
                        tf.Calculated = false;
                        tf.Text = TekstDnoFix;
                    }
                    if (!String.IsNullOrWhiteSpace(Instrukcija) && s1.Fields.Contains("TekstDnoFix"))
                    {
                        Field tf = (Field)s1.Fields["TekstDnoFix"];
                        tf.Calculated = false;
                        tf.Text = Instrukcija;
                    }
                }
                //potpisi i pecat
                s1 = c1r.Sections.FindSection(SectionTypeEnum.PageFooter);

                // Signatures are written only for non-blank values into fields that exist. The
                // stamp also needs Pecat true, a stamp path in the company data and a PecatDno
                // field, and it is clipped rather than scaled.
                if (s1 != null)
                {
                    //potpis1
                    if (!String.IsNullOrWhiteSpace(Potpis1) && s1.Fields.Contains("Potpis1"))
                    {
                        Field tf = (Field)s1.Fields["Potpis1"];
                        tf.Text = Potpis1;
                    }
                    //potpis2
                    if (!String.IsNullOrWhiteSpace(Potpis2) && s1.Fields.Contains("Potpis2"))
                    {
                        Field tf = (Field)s1.Fields["Potpis2"];
                        tf.Text = Potpis2;
                    }
                    //potpis3
                    if (!String.IsNullOrWhiteSpace(Potpis3) && s1.Fields.Contains("Potpis3"))
                    {
                        Field tf = (Field)s1.Fields["Potpis3"];
                        tf.Text = Potpis3;
                    }
                    if (Pecat && !String.IsNullOrWhiteSpace(firma.Pecat) && s1.Fields.Contains("PecatDno"))
                    {
                        ImageField pdno = (ImageField)s1.Fields["PecatDno"];
                        pdno.Picture = firma.PecatImage;
                        pdno.PictureScale = PictureScaleEnum.Clip;
                    }
                }
            }
        }

        /// <summary>
        /// Prints whatever c1r currently holds and returns true only when the user confirms the
        /// dialog. A changed copy count is stored through Kopija.
        /// </summary>
        private bool PrintReport()
        {
            using (PrintDialog pd = new PrintDialog())
            {
                pd.PrinterSettings.Copies = _kopija;
                if (pd.ShowDialog() == DialogResult.OK)
                {
                    if (pd.PrinterSettings.Copies != Kopija)
                        Kopija = pd.PrinterSettings.Copies;
                    c1r.Print(pd.PrinterSettings);
                    return true;
                }
                return false;
            }
        }


        /// <summary>
        /// Reloads the layout, then opens a modal print preview dialog. It returns false when no
        /// report is chosen, loading fails or an exception occurs.
        /// </summary>
        private bool PreviewReport()
        {
            if (LokReport.Length == 0)
            {
                MessageBox.Show("Nemate izabran izveštaj za prikaz.");
                return false;
            }
            else
            {
                try
                {
                    if (!LoadReport())
                        return false;
                    using (PrintPreviewDialog c = new PrintPreviewDialog())
                    {
                        c.Document = c1r.Document;
                        c.ShowDialog();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Greška kod pregledanja izveštaja: " + ex.Message);
                    return false;
                }
                return true;
            }

        }
        #endregion
        #region Status
        /// <summary>
        /// Writes to the viewer's own status bar.
        /// </summary>
        internal void ShowStatus(string msg)
        {
            ppc.StatusBar.Text = msg;
        }

        #endregion
        #region Event

        /// <summary>
        /// Form-level key handling, which works because KeyPreview is on. Esc cancels a running
        /// render, or otherwise closes the form. P or S prints and D opens the preview dialog, but
        /// only while the viewer's text search is inactive, so those letters can still be typed
        /// into the search.
        /// </summary>
        private void Izvestaji_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 27 && c1r.IsBusy)
            {
                c1r.Cancel = true;
                return;
            }
            if (e.KeyChar == 27)
            {
                Close();
                return;
            }

            if (e.KeyChar == 'P' || e.KeyChar == 'p' || e.KeyChar == 'S' || e.KeyChar == 's')
            {
                if (!ppc.SearchStarted)
                {
                    e.Handled = true;
                    PrintReport();
                    return;
                }
            }

            if (e.KeyChar == 'D' || e.KeyChar == 'd')
            {
                if (!ppc.SearchStarted)
                {
                    e.Handled = true;
                    PreviewReport();
                    return;
                }
            }


        }
        #endregion
        #region Grid

        #region Print
        /// <summary>
        /// Generise izvestaj u exceal  i otvara ga
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="dt"></param>
        /// <param name="naslov"></param>
        public void GridUExcel(C1.Win.C1TrueDBGrid.C1TrueDBGrid grid, DataTable dt, string naslov)
        {
            // Builds the report from the grid, then exports it to Excel and opens the file,
            // without showing this form.
            RenderGrid(grid, dt, naslov);
            ExportUExcel(naslov);
        }
        /// <summary>
        /// Aalternativa MigradfoPrint koji nema odgovarajacu metodu
        /// </summary>
        /// <param name="grid">Grid koji se stampa</param>
        /// <param name="naslov"></param>
        public void GridPrint(C1.Win.C1TrueDBGrid.C1TrueDBGrid grid, DataTable dt, String naslov)
        {
            // Shows the form; RenderGrid then hands the built report to the viewer.
            Show();
            RenderGrid(grid, dt, naslov);
        }
        private void RenderGrid(C1.Win.C1TrueDBGrid.C1TrueDBGrid grid, object dv, string naslov)
        {
            // A render in progress makes this a no-op; otherwise Clear wipes the loaded layout
            // before the sections are rebuilt.
            if (c1r.IsBusy) return;
            c1r.Clear();
            c1r.Font.Name = "Tahoma";
            c1r.Font.Size = 8;
            c1r.ReportName = naslov;

            Field f1;
            //kreiramo sekcije: 1-naslov, 4-linija, 3-zaglavlje kolona, 0-detalji
            DataSource myDs = c1r.DataSource;
            DataTable temp;
            // A DataTable and any other object are bound the same way. The grid's columns supply
            // only the layout; the rows come from this source.
            if (dv is DataTable)
            {
                temp = (DataTable)dv;
                myDs.Recordset = temp;
            }
            else
            {
                myDs.Recordset = dv;
            }


            //stranica
            C1.Win.FlexReport.Layout layout0 = c1r.Layout;
            // Margins are equal on all four sides, and the printable width is fixed per
            // orientation; the columns are later scaled to fill that width.
            layout0.Orientation = _orjentacija;
            layout0.MarginLeft = 567;//567  = 1cm jednako i svi ostali marginini
            layout0.MarginRight = 567;
            layout0.MarginTop = 567;
            layout0.MarginBottom = 567;
            if (_orjentacija == OrientationEnum.Landscape)
            {
                layout0.Width = 15309;
            }
            else
            {
                layout0.Width = 10773;
            }
            // Report header: a single grey band holding the title in bold dark red across the full
            // width.
            Section s0 = c1r.Sections[SectionTypeEnum.Header];
            s0.Height = 567; //jed = 1cm
            s0.Visible = true;
            s0.BackColor = Color.FromArgb(200, 200, 200);//Light Gray
            TextField ft = new TextField("FldTitle", naslov, 0, 0, layout0.Width, 567);
            f1 = (Field)s0.Fields.Add(ft);
            f1.Font.Size = 14;
            f1.Font.Bold = true;
            f1.ForeColor = Color.FromArgb(100, 0, 0);//Dark red

            // The page footer holds only a thin dark blue rule.
            s0 = c1r.Sections[SectionTypeEnum.PageFooter];
            s0.Height = 150;
            s0.Visible = true;
            f1 = (Field)s0.Fields.Add(new TextField("FldLine", "", 0, 0, c1r.Layout.Width, 20));
            f1.ShapeType = C1.Win.C1Document.ShapeType.Line;
            f1.Border.Style = C1.Win.C1Document.DashStyle.Solid;
            f1.Border.Color = Color.FromArgb(0, 0, 100);//Dark Blue


            // The page header gets one caption label per visible column, plus a grey underline.
            s0 = c1r.Sections[SectionTypeEnum.PageHeader];
            s0.Height = 567; //jed = 1cm
            s0.Visible = true;

            //width
            int w = 0;
            int colWidth;
            int c = 0;
            // The first pass sums the widths of visible columns with non-zero width. Both field
            // passes below use the same filter, so captions and values line up.
            foreach (C1DisplayColumn col in grid.Splits[0].DisplayColumns)
            {
                C1.Win.C1TrueDBGrid.C1DataColumn dcol = col.DataColumn;
                if (col.Visible)
                {

                    if (col.Width > 0)
                    {
                        w += col.Width;
                    }
                }
            }
            //sirina svih polja
            double pw = layout0.Width / w;

            w = 0;
            colWidth = 100;

            foreach (C1DisplayColumn col in grid.Splits[0].DisplayColumns)
            {
                C1.Win.C1TrueDBGrid.C1DataColumn dcol = col.DataColumn;
                if (col.Visible)
                {
                    if (col.Width > 0)
                    {
                        // pw scales grid widths to report units. Each field is 50 units narrower
                        // than its scaled share, while w advances by the full share, leaving a
                        // 50-unit gap after every column. Example: portrait width 10773 and
                        // columns 100 and 33 wide (sum 133) give pw 81, fields 8050 and 2623 wide,
                        // and a second field starting at 8100.
                        colWidth = int.Parse(Math.Round(((double)col.Width * pw), 0).ToString("0")) - 50;
                        //sirina kolone
                        f1 = (Field)s0.Fields.Add(new TextField("lbl" + dcol.Caption, dcol.Caption, w, 50, colWidth, 500));

                        // Caption alignment follows the grid column's horizontal alignment;
                        // anything other than near, far or center falls back to GeneralBaseline.
                        if (col.Style.HorizontalAlignment == AlignHorzEnum.Near)
                        {
                            f1.Align = FieldAlignEnum.LeftTop;
                        }
                        else if (col.Style.HorizontalAlignment == AlignHorzEnum.Far)
                        {
                            f1.Align = FieldAlignEnum.RightTop;
                        }
                        else if (col.Style.HorizontalAlignment == AlignHorzEnum.Center)
                        {
                            f1.Align = FieldAlignEnum.CenterTop;
                        }
                        else
                        {
                            f1.Align = FieldAlignEnum.GeneralBaseline;
                        }

                        f1.Font.Size = col.Style.Font.Size;
                        w = w + colWidth + 50;
                    }
                }
            }

            //underline
            c1r.Font.Bold = false;
            // The underline sits at 500 in the 567-high page header and spans the full layout
            // width.
            f1 = (Field)s0.Fields.Add(new TextField("FldLine", "", 0, 500, c1r.Layout.Width, 20));
            f1.ShapeType = C1.Win.C1Document.ShapeType.Line;
            f1.Border.Width = 40;
            f1.Border.Style = C1.Win.C1Document.DashStyle.Solid;
            f1.Border.Color = Color.FromArgb(100, 100, 100);

            //detalji
            s0 = c1r.Sections[SectionTypeEnum.Detail];
            // Detail band: one 250-high row whose fields use the same positions and widths as the
            // captions.
            s0.Height = 250;
            s0.Visible = true;


            w = 0;
            c = 0;
            //felovi

            foreach (C1DisplayColumn col in grid.Splits[0].DisplayColumns)
            {
                C1.Win.C1TrueDBGrid.C1DataColumn dcol = col.DataColumn;
                if (col.Visible)
                {
                    if (col.Width > 0)
                    {
                        colWidth = int.Parse(Math.Round(((double)col.Width * pw), 0).ToString("0")) - 50;
                        // The text "[DataField]" is an expression, so each row shows that column's
                        // value; Calculated below marks it for evaluation.
                        f1 = (Field)s0.Fields.Add(new TextField("Fld" + dcol.Caption, "[" + dcol.DataField + "]", w, 0, colWidth, 250));//odredjuje poziciju polja u redu
                        f1.Font.Size = (float)8.25;
                        // The grid's "d" format is replaced by dd.MM.yy; any other number format
                        // passes through unchanged.
                        if (dcol.NumberFormat == "d")
                        {
                            f1.Format = "dd.MM.yy";
                        }
                        else
                        {
                            f1.Format = dcol.NumberFormat;
                        }


                        if (col.Style.HorizontalAlignment == AlignHorzEnum.Near)
                        {
                            f1.Align = FieldAlignEnum.LeftTop;
                        }
                        else if (col.Style.HorizontalAlignment == AlignHorzEnum.Far)
                        {
                            f1.Align = FieldAlignEnum.RightTop;
                        }
                        else if (col.Style.HorizontalAlignment == AlignHorzEnum.Center)
                        {
                            f1.Align = FieldAlignEnum.CenterTop;
                        }
                        else
                        {
                            f1.Align = FieldAlignEnum.GeneralBaseline;
                        }
                        f1.Calculated = true; //da izracunava za float decimalu
                        w = w + colWidth + 50;
                        c = c + colWidth + 50;
                    }
                }
            }

            c = 0;
            // The definition is saved to disk each time, replacing the previous file, and is then
            // shown in the viewer.
            SnimiIzvestaj(naslov);
            ppc.DocumentSource = c1r;
        }
        /// <summary>
        /// Exports the current c1r definition to an Excel file whose name comes from
        /// Report.GetExcelFileName, then opens the file with its associated program if it was
        /// created.
        /// </summary>
        private void ExportUExcel(string naslov)
        {
            string fname = Report.GetExcelFileName(naslov);
            XlsFilter flt = new XlsFilter();
            flt.FileName = fname;
            // Export uses c1r as it stands, so the report must already have been built or loaded.
            c1r.Export(flt);
            try
            {
                if (File.Exists(fname))
                    Process.Start(fname);
            }
            catch (Exception ex)
            {
                throw (ex);
            }
        }

        private void SnimiIzvestaj(string naslov)
        {
            // Always the same file next to the executable, so each grid report overwrites the
            // previous one, and the process needs write access to that folder.
            string putanja = Path.GetDirectoryName(Application.ExecutablePath) + @"\MojiIzvestaji.flxr";

            // Encoding.Default is the system's ANSI code page; c1r.Save writes its report element
            // inside a Reports root element.
            using (XmlTextWriter xmlw = new XmlTextWriter(putanja, System.Text.Encoding.Default))
            {
                xmlw.Formatting = Formatting.Indented;
                xmlw.Indentation = 2;
                xmlw.WriteStartDocument();
                xmlw.WriteStartElement("Reports");
                c1r.ReportName = naslov;
                c1r.Save(xmlw);
                xmlw.WriteEndElement();
                xmlw.Close();
            }

        }
        #endregion
        #endregion

        #endregion

        #region Eventi i kod reporta

        /// <summary>
        /// Runs at the start of every section. The first time it meets a given fldJikr instance it
        /// snapshots the expression, height, auto-height, wrap and bold settings. In each section
        /// it then either swaps in the offline warning or restores that snapshot. Example: empty
        /// Jikr with a non-empty Ikof shows the warning, while a present Jikr brings back the saved
        /// expression.
        /// </summary>
        void PostaviNapomenuOffline(Section s)
        {
            // === Bezbedna logika za poruku u offline režimu ===

            // 1) Osiguraj da sekcija postoji i da ima polje "fldJikr"
            if (s == null || !s.Fields.Contains("fldJikr"))
                return;

            // 2) Uzmi polje kao TextField
            var fld = s.Fields["fldJikr"] as TextField;
            if (fld == null)
                return;

            try
            {
                // 3) Osiguraj zapis default stanja (jednom, pri prvom prolazu)
                if (!_poljaJikr.ContainsKey(fld))
                {
                    // The design state is captured before any change, because later sections
                    // overwrite Text, Bold, WordWrap and AutoHeight on the same instance.
                    _poljaJikr[fld] = (
                        fld.Text.Expression,
                        fld.Height,
                        fld.AutoHeight,
                        fld.WordWrap,
                        fld.Font.Bold
                    );
                }

                // 4) Evaluiraj oznake iz izvještaja (ne diraj UI)
                //    - ako report ima (ili nema) polja "Jikr"/"Ikof" na DataTable-u
                bool offlineJikr;
                try
                {
                    // Evaluate reads values from the current data. If either column is missing,
                    // the catch treats the row as online, which restores the snapshot.
                    string jikr = Convert.ToString(c1r.Evaluate("Jikr"));
                    string ikof = Convert.ToString(c1r.Evaluate("Ikof"));

                    // "offline režim" se tumači kao: nema Jikr, a postoji Ikof
                    offlineJikr = string.IsNullOrWhiteSpace(jikr) && !string.IsNullOrWhiteSpace(ikof);
                }
                catch
                {
                    // Ako evaluacija padne ili nema tih kolona, ne mijenjamo postojeći izgled
                    offlineJikr = false;
                }

                // 5) Primijeni poruku ili vrati sačuvano stanje
                var sacuvano = _poljaJikr[fld];

                // Setting Text replaces the expression with a fixed message; bold, word wrap and
                // CanGrow let the long message fit.
                if (offlineJikr)
                {
                    // Kratka, jasna poruka — ostale stavke NE diramo
                    fld.Text = "PAŽNJA! Račun je fiskalizovan u offline režimu. Račun će biti naknadno fiskalizovan i ponovo poslat kupcu!";
                    fld.Font.Bold = true;
                    fld.WordWrap = true;
                    fld.AutoHeight = AutoSizeBehavior.CanGrow;
                }
                else
                {
                    // Restauriramo default ako je bio promijenjen
                    if (!string.IsNullOrEmpty(sacuvano.expression))
                    {
                        // Only a snapshot with a non-empty expression is restored.
                        fld.Text.Expression = sacuvano.expression;
                        fld.Font.Bold = sacuvano.bold;
                        fld.WordWrap = sacuvano.wordWrap;
                        fld.AutoHeight = sacuvano.autoHeight;
                        fld.Height = sacuvano.height;
                    }
                }
            }
            catch
            {
                // Ako se nešto ipak desi unutar FlexReport-a, tiho ignorišemo da ne ruši štampu.
            }
        }

        /// <summary>
        /// Event koji se poziva prilikom pristupa reportu. Koristimo u izvestajima u povezivanju subreporotva
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1r_StartSection(object sender, ReportEventArgs e)
        {
            // Adjustments made just before each section renders, so they see the current row's
            // values: the offline note in every section, QR visibility in the first two group
            // headers, the article caption in the detail band and the amount in words in the first
            // two group footers.
            PostaviNapomenuOffline(c1r.Sections[e.Section]);
            if (e.Section == SectionTypeEnum.GroupHeader1 || e.Section == SectionTypeEnum.GroupHeader2)
            {
                var s = c1r.Sections[e.Section];
                if (s.Fields.Contains("fldQrCode"))
                {
                    var c1BarCode = (BarCodeField)s.Fields["fldQrCode"];
                    // The QR code is hidden whenever its evaluated text is empty, and shown again
                    // otherwise.
                    if (c1BarCode.Text.ValueAsString == "")
                        c1BarCode.Visible = false;
                    else
                        c1BarCode.Visible = true;
                }
            }

            if (e.Section == SectionTypeEnum.Detail)
            {
                var s = c1r.Sections[e.Section];
                try
                {
                    if (s.Fields.Contains("ArtikalCtl"))
                    {
                        Field fArtikal = (Field)s.Fields["ArtikalCtl"];
                        // BarkodArtikla switches the caption to Barkod at size 7, otherwise
                        // Artikal at size 8. Both branches write, so every row gets the right
                        // caption.
                        if (BarkodArtikla)
                        {
                            fArtikal.Text = "Barkod";
                            fArtikal.Font.Size = 7;
                        }
                        else
                        {
                            fArtikal.Text = "Artikal";
                            fArtikal.Font.Size = 8;
                        }

                    }
                }
                catch (Exception)
                {
                }
            }

            if (e.Section == SectionTypeEnum.GroupFooter1 || e.Section == SectionTypeEnum.GroupFooter2)
            {
                var s = c1r.Sections[e.Section];
                try
                {
                    // FSvega's value is parsed to a decimal and turned into words by
                    // BrojSlovima.Slovima, with "Slovima: " in front. Both fields must exist: when
                    // only one does, looking up the other throws, the catch swallows it and the
                    // design text stays.
                    if (s.Fields.Contains("Slovima") || s.Fields.Contains("FSvega"))
                    {
                        Field fSlovima = (Field)s.Fields["Slovima"];
                        var Slovima = BrojSlovima.Slovima((decimal)NorvovikStr.Val(((Field)s.Fields["FSvega"]).Value.ToString()));
                        fSlovima.Text = "Slovima: " + Slovima;
                    }
                }
                catch (Exception)
                {
                }




            }

        }

        private void c1r_EndSection(object sender, ReportEventArgs e)
        {

        }



        /// <summary>
        /// Ako se na nekom dijelu reporta pojavi neka greska (npr kad nemademo podatak za barcode)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1r_ReportError(object sender, ReportEventArgs e)
        {
            ShowStatus(string.Format("[{0}]: Greška u izvršavanju izveštaja...", e.Section));
        }

        /// <summary>
        /// Gives the viewer keyboard focus once the form first appears; failures are ignored.
        /// </summary>
        private void FormIzvestaji_Shown(object sender, EventArgs e)
        {
            //ovo kontrolise vase aktivno stanje kod diferentnih kontrola
            try
            {
                ppc.Focus();
            }
            catch (Exception) { }
        }




        /// <summary>
        /// Acts only when the report already has a non-empty connection string. It replaces that
        /// string with ConString, writes ConString into a field named conString and pushes it into
        /// every subreport, recursing so nested subreports get it too. Reports bound only to a
        /// recordset are left untouched.
        /// </summary>
        private void CorrectConnectionString(C1.Win.FlexReport.C1FlexReport rep)
        {//provrava da oba izvestaja imaju istu rec za konekciju
            string conStr;

            conStr = rep.DataSource.ConnectionString;
            if (conStr != null && conStr.Length > 0)
            {
                rep.DataSource.ConnectionString = ConString;
                foreach (C1.Win.FlexReport.FieldBase f in rep.Fields)
                {
                    if (f.Name == "conString")
                    {
                        ((Field)f).Text = ConString;
                    }
                    // This first pass handles only fields whose name starts with Subreport; the
                    // second pass below covers every SubreportField, whatever its name.
                    if (f.Name.StartsWith("Subreport"))
                    {
                        SubreportField sfi = f as SubreportField;
                        if (sfi != null && sfi.Subreport != null)
                            sfi.Subreport.DataSource.ConnectionString = ConString;
                    }
                }

                foreach (FieldBase f in rep.Fields)
                {
                    if (f is SubreportField)
                    {
                        SubreportField sf = f as SubreportField;
                        if (sf.Subreport != null)
                        {
                            sf.Subreport.DataSource.ConnectionString = ConString;
                            // The recursive call sees the connection string just set, so it always
                            // descends into that subreport.
                            CorrectConnectionString(sf.Subreport);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies each Varijable entry into the field of the same name and sets the number formats
        /// of price and amount fields. The field named by Subreport1 is recursed into, so its
        /// subreport's fields receive the same variables. Any exception silently ends the whole
        /// pass.
        /// </summary>
        void PostaviVarijable(C1FlexReport rep)
        {
            if (this.Varijable == null) return;
            try
            {
                foreach (FieldBase f in rep.Fields)
                {
                    for (int i = 0; i < Varijable.Count; i++)
                    {
                        // This check sits inside the variable loop, so the subreport is visited
                        // once per variable; with three variables it is filled three times with
                        // the same values.
                        if (f.Name.Equals(this.Subreport1))
                        {
                            if (f is SubreportField sf)
                            {
                                PostaviVarijable(sf.Subreport);
                            }
                        }
                        if (Varijable.Keys[i] == "ZiroRacun")
                            imaZiroRacun = true;
                        // Exact, case-sensitive name match: a variable BrojRacuna with value 15
                        // sets the text of a field named BrojRacuna to 15.
                        if (f.Name.Equals(Varijable.Keys[i]))
                        {
                            (f as Field).Text = Varijable[i];
                        }
                    }
                    //3.9.5 polja u izvestaju su koriguju tacke i zareze po zagradi =COLUMN("CenaCtl");Format;=COLUMN("CenaCtl").Format
                    if (f.Name == "CenaCtl")
                    {
                        // Price and amount formats: a plain Field gets FormatIznos, and any other
                        // field type is handled as a TextField and gets FormatCenaBezPdv. IznosCtl
                        // is the exception and gets FormatIznos either way.
                        if ((f as Field) != null)
                            (f as Field).Format = FormatIznos;
                        else
                            (f as TextField).Format = FormatCenaBezPdv;

                    }
                    if (f.Name == "CCenaPDV")
                    {
                        if ((f as Field) != null)
                            (f as Field).Format = FormatIznos;
                        else
                            (f as TextField).Format = FormatCenaBezPdv;

                    }
                    if (f.Name == "IznosCtl")
                    {
                        if ((f as Field) != null)
                            (f as Field).Format = FormatIznos;
                        else
                            (f as TextField).Format = FormatIznos;
                    }
                }
            }
            catch (Exception)
            {
            }

        }


        /// <summary>
        /// Order matters here. Connection strings are corrected first, variables and formats are
        /// pushed next, and subreports are bound last, so a recordset given for a subreport
        /// replaces the connection string set a moment earlier.
        /// </summary>
        private void c1r_StartReport(object sender, EventArgs e)
        {
            CorrectConnectionString(c1r);
            PostaviVarijable(c1r);

            PoveziSubreport(Subreport1, RecordSetSubreport, Subreport1Visible);
            PoveziSubreport(Subreport2, RecordSetSubreport2, Subreport2Visible);
        }

        /// <summary>
        /// Binds one named subreport; a null, empty or unknown name does nothing. A plain Field
        /// holding a subreport also gets the visibility flag, while a SubreportField only gets
        /// data. A given recordset wins; otherwise the subreport uses ConString.
        /// </summary>
        private void PoveziSubreport(string subreport1, object recordSetSubreport, bool visible)
        {
            //subreport1
            if (subreport1 == null) return;
            if (subreport1.Length == 0) return;

            if (!c1r.Fields.Contains(subreport1)) return;
            FieldBase fld = c1r.Fields.FindByName(subreport1);
            if (fld != null)
            {
                C1FlexReport mysub1 = null;
                if (fld is Field)
                {
                    Field fldMaster = (Field)fld;
                    if (fldMaster.Subreport != null)
                    {
                        fldMaster.Visible = visible;
                        mysub1 = fldMaster.Subreport;
                    }
                }
                else if (fld is SubreportField)
                {
                    SubreportField fldSub = (SubreportField)fld;
                    if (fldSub.Subreport != null)
                    {
                        mysub1 = fldSub.Subreport;
                    }
                }

                if (mysub1 != null && recordSetSubreport != null)
                {
                    mysub1.DataSource.Recordset = recordSetSubreport;
                }
                else if (mysub1 != null)
                    mysub1.DataSource.ConnectionString = ConString;
            }
        }

        #region export
        /// <summary>
        /// Sluzi za export u pdf bez pojavljivanja prozora 
        ///     iz: VPsIzvodBO.cs
        ///             VPsIzvodNew.cs
        /// </summary>
        /// <param name="izvestaj"></param>
        /// <param name="xmlFajl"></param>
        /// <param name="strFilter"></param>
        /// <param name="imePDFa"></param>
        public void SnimiUPdf(string izvestaj, string xmlFajl, string strFilter, string imePDFa, bool pdfOtvori)
        {
            // Writes the report to imePDFa without the viewer and optionally opens it; pdfDirekt
            // is cleared afterwards.
            _pdfFajl = imePDFa;
            _pdfOtvori = pdfOtvori;
            pdfDirekt = true;
            Stampa(izvestaj, xmlFajl, strFilter);
            pdfDirekt = false;
        }
        #endregion


        #endregion

        private void Izvestaji_Activated(object sender, EventArgs e)
        {

        }




        /// <summary>
        /// Viewer errors appear as plain text in the status bar instead of a dialog.
        /// </summary>
        private void ppc_OperationError(object sender, OperationErrorEventArgs e)
        {
            if (e.Exception != null)
            {
                ShowStatus(e.Exception.Message);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
                c1r.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup: the viewer fills the maximized form and its export options are hidden.
        /// KeyPreview lets the form's KeyPress handler see keys before the viewer does. Shown,
        /// Activated, KeyPress and OperationError are wired here, while the report engine's events
        /// are wired in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ppc = new C1.Win.FlexViewer.C1FlexViewer();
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
            this.ppc.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ppc.Name = "ppc";
            this.ppc.ShowExportOptions = false;
            this.ppc.Size = new System.Drawing.Size(1192, 775);
            this.ppc.TabIndex = 0;
            this.ppc.UseWaitCursor = false;
            this.ppc.OperationError += new System.EventHandler<C1.Win.FlexViewer.OperationErrorEventArgs>(this.ppc_OperationError);
            // 
            // IzvestajiFlex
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
