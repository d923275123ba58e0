/*
 * Loads asset rows and location rows from the database into two DataViews, each bound through its
 * own BindingSource to a grid on its own tab, after first rewriting every location's Nalaz column
 * so the location query can read it back as Barkod. Two text boxes narrow the asset view to an
 * inventory number range, and each print button walks the rows its view currently shows, sending
 * one EPL label per row with the company name to the printer named in the settings. The tab
 * control moves the single navigator between the two binding sources. The views stay null until
 * the Load handler has run OtvoriDb successfully.
 */
using System;
using System.Windows.Forms;
using C1.Win.C1TrueDBGrid;
using Norvovik.Util;
using System.Drawing.Printing;
using System.Text;
using System.Data;
using VelriTec;
using System.Threading;

namespace Norvovik.Os.LabelPrint
{
    public  class FormStampaOsLabela : Form
    {
        /// <summary>
        /// Created once with the form; Printer_Name is read again at the start of each print run.
        /// </summary>
        OsSettings _osSettings = new OsSettings();

        DataView _dwOsn;
        DataView _dwLokacije;
        /// <summary>
        /// Set in the Load handler and converted into the company line printed on every label.
        /// </summary>
        string _strFirma;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.BindingNavigator osnBN;
        private System.Windows.Forms.ToolStripLabel bindingNavigatorCountItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveFirstItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMovePreviousItem;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator;
        private System.Windows.Forms.ToolStripTextBox bindingNavigatorPositionItem;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator1;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveNextItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveLastItem;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator2;
        private System.Windows.Forms.Button btnSett;
        private System.Windows.Forms.Label lblStampaDo;
        private System.Windows.Forms.Label lblStampaOd;
        private System.Windows.Forms.TextBox txtBrojDo;
        private System.Windows.Forms.TextBox txtBrojOd;
        private System.Windows.Forms.Button btnStampa;
        private System.Windows.Forms.Button btnIzlaz;
        private System.Windows.Forms.Label lblFirma;
        private C1.Win.C1TrueDBGrid.C1TrueDBGrid grdOsn;
        private System.Windows.Forms.BindingSource OsnBindingSource;
        private DataTable _dt;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel sb;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage SredstvaTabPage;
        private System.Windows.Forms.TabPage LokacijeTabPage;
        private C1.Win.C1TrueDBGrid.C1TrueDBGrid grdLokacije;
        private System.Windows.Forms.Button btnStampaLokacija;
        private System.Windows.Forms.BindingSource LokacijeBindingSource;

        public FormStampaOsLabela()
        {
            InitializeComponent();
            // Setting these raises TextChanged before Load has run, which is harmless because the
            // filter handler returns while _dwOsn is null.
            txtBrojOd.Text = "000001";
            txtBrojDo.Text = "000001";
        }

        public void frmStampa_Load(object sender, EventArgs e)
        {
            // Must run before the company name and before any filtering or printing, since it
            // creates both views.
            OtvoriDb();
            _strFirma = NorvovikSys.GetFirmaPodaci().Naziv;

            lblFirma.Text = _strFirma;
        }
        private void OtvoriDb()
        {
            try
            {
                // The LEFT OUTER JOINs keep assets that have no matching object or location, with
                // null name columns; rows come back ordered by InvBroj.
                _dt = NorvovikKonekcija.GetDataTable("SELECT        Osn.InvBroj, Osn.Naziv, Osn.Objekat AS ObjekatSifra, Objekat.Naziv AS Objekat, Osn.Lokacija AS LokacijaSifra, OsLokacije.Naziv AS Lokacija FROM  Osn LEFT OUTER JOIN OsLokacije ON Osn.Objekat = OsLokacije.Objekat AND Osn.Lokacija = OsLokacije.Lokacija LEFT OUTER JOIN Objekat ON Osn.Objekat = Objekat.Objekat Order by Osn.InvBroj");

                // Runs on every open and writes to every OsLokacije row: the object code is
                // left-padded to three characters, then '000  ' and the location code follow, with
                // '1111' when the location is null; for text values '7' and '25' Nalaz becomes
                // '007000  25'.
                string osUpdate = "UPDATE OsLokacije set Nalaz = right('000' + Objekat,3) + '000  ' + IsNull(Lokacija, '1111')";
                NorvovikKonekcija.ExecuteNonQuery(osUpdate);
                // Must run after the update so Barkod holds the freshly composed value.
                DataTable dtLok = NorvovikKonekcija.GetDataTable("Select Objekat, Lokacija, Naziv, Nalaz as Barkod from OsLokacije Order by Objekat, Lokacija");


                _dwLokacije = new DataView(dtLok);
                LokacijeBindingSource.DataSource = _dwLokacije;
                _dwOsn = new DataView(_dt);
                OsnBindingSource.DataSource = _dwOsn;


                grdOsn.Rebind(true);
                grdLokacije.Rebind(true);

            }
            catch (Exception ex)
            {
                // On failure both views stay null, so later filtering is skipped and printing
                // fails into its own catch.
                Util.Forme.MsgBox.Greska("Greška kod pristupa podacima: ", ex);
            }

        }
        private void btnSett_Click(object sender, EventArgs e)
        {
            FormPodesavanjaOsLabel frmSett = new FormPodesavanjaOsLabel();
            frmSett.Show();
        }

        private void btnIzlaz_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Prints every row that passes the current range filter, not just the selected one; an
        /// exception stops the loop, but labels already sent are not recalled.
        /// </summary>
        private void btnStampa_Click(object sender, EventArgs e)
        {
            string Barcode;
            string Text;
            string Naziv;
            string tekstSave;
            string utf8;
            RawLabel oLabel = new RawLabel("string");
            try
            {
                //TEKST SA FIRMOM
                utf8 = this.strConv(_strFirma);
                Barcode = "";
                Text = "";
                Naziv = "";
                tekstSave = "";
                string Printer = _osSettings.Printer_Name;

                for (int i = 0; i < _dwOsn.Count; i++)
                {
                    //Stampa 
                    System.Threading.Thread.Sleep(500);
                    Barcode = _dwOsn[i]["InvBroj"].ToString();
                    Naziv = _dwOsn[i]["Naziv"].ToString();
                    // Names are cut to their first 30 characters before encoding.
                    if (Naziv.Length > 30)
                    {
                        Naziv = Naziv.Substring(0, 30);
                    }
                    Text = this.strConv(Naziv);
                    tekstSave = oLabel.PrintEPL(Barcode, Text, "", utf8);
                    RawPrinterHelper.SendStringToPrinter(Printer, tekstSave);
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show("Greška: " + ex.ToString());

            }

        }
        /// <summary>
        /// Round-trips through UTF-8 bytes into ISO-8859-1, so every returned character fits in one
        /// byte; characters outside Latin-1 go through the encoding's replacement fallback, by
        /// default '?'.
        /// </summary>
        public string strConv(string strA)
        {

            System.Text.Encoding iso = System.Text.Encoding.GetEncoding("ISO-8859-1");
            System.Text.Encoding utf8 = System.Text.Encoding.UTF8;
            byte[] utfBytes = utf8.GetBytes(strA);
            byte[] isoBytes = System.Text.Encoding.Convert(utf8, iso, utfBytes);
            String msg = iso.GetString(isoBytes);
            return msg;
        }

        /// <summary>
        /// Both range boxes use this handler. Their text is spliced in unquoted, so "000010" and
        /// "000020" give "InvBroj &gt;= 000010 and InvBroj &lt;= 000020", read as numbers 10 and
        /// 20; an empty or non-numeric box makes the expression invalid and the error shows in the
        /// status bar.
        /// </summary>
        private void txtBrojDo_TextChanged(object sender, EventArgs e)
        {
            if (_dwOsn == null) return;
            try
            {
                _dwOsn.RowFilter = $"InvBroj >= {txtBrojOd.Text} and InvBroj <= {txtBrojDo.Text}";
            }
            catch (Exception ex)
            {
                sb.Text = "Greška: " + ex.Message;
            }
        }

        private void btnStampaLokacija_Click(object sender, EventArgs e)
        {
            StampaLokacija();
        }
        /// <summary>
        /// Mirrors the asset print loop over the location view, taking the barcode from Barkod,
        /// which holds the Nalaz value composed on load.
        /// </summary>
        private void StampaLokacija() {

            string Barcode;
            string Text;
            string Naziv;
            string tekstSave;
            string utf8;
            RawLabel oLabel = new RawLabel("string");
            try
            {
                //TEKST SA FIRMOM
                utf8 = this.strConv(_strFirma);
                Barcode = "";
                Text = "";
                Naziv = "";
                tekstSave = "";
                string Printer = _osSettings.Printer_Name;

                for (int i = 0; i < _dwLokacije.Count; i++)
                {
                    //Stampa 
                    System.Threading.Thread.Sleep(500);
                    Barcode = _dwLokacije[i]["Barkod"].ToString();
                    Naziv = _dwLokacije[i]["Naziv"].ToString();
                    if (Naziv.Length > 30)
                    {
                        Naziv = Naziv.Substring(0, 30);
                    }
                    Text = this.strConv(Naziv);
                    tekstSave = oLabel.PrintEPL(Barcode, Text, "", utf8);
                    RawPrinterHelper.SendStringToPrinter(Printer, tekstSave);
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show("Greška: " + ex.ToString());

            }
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Tab index 0 is the assets tab; any other index switches the navigator to the
            // locations source.
            if (tabControl1.SelectedIndex == 0)
            {
                osnBN.BindingSource = OsnBindingSource;
                return;
            }
            osnBN.BindingSource = LokacijeBindingSource;
        }

        protected override void Dispose(bool disposing)
    {
            // The container owns the navigator and both binding sources, so they are released
            // here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; besides placement it hooks the Load handler, both print buttons, the
        /// tab switch, and the same filter handler to both range boxes.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormStampaOsLabela));
            this.osnBN = new System.Windows.Forms.BindingNavigator(this.components);
            this.OsnBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.bindingNavigatorCountItem = new System.Windows.Forms.ToolStripLabel();
            this.bindingNavigatorMoveFirstItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMovePreviousItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.bindingNavigatorPositionItem = new System.Windows.Forms.ToolStripTextBox();
            this.bindingNavigatorSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.bindingNavigatorMoveNextItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMoveLastItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnSett = new System.Windows.Forms.Button();
            this.lblStampaDo = new System.Windows.Forms.Label();
            this.lblStampaOd = new System.Windows.Forms.Label();
            this.txtBrojDo = new System.Windows.Forms.TextBox();
            this.txtBrojOd = new System.Windows.Forms.TextBox();
            this.btnStampa = new System.Windows.Forms.Button();
            this.btnIzlaz = new System.Windows.Forms.Button();
            this.lblFirma = new System.Windows.Forms.Label();
            this.grdOsn = new C1.Win.C1TrueDBGrid.C1TrueDBGrid();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.sb = new System.Windows.Forms.ToolStripStatusLabel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.SredstvaTabPage = new System.Windows.Forms.TabPage();
            this.LokacijeTabPage = new System.Windows.Forms.TabPage();
            this.grdLokacije = new C1.Win.C1TrueDBGrid.C1TrueDBGrid();
            this.LokacijeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.btnStampaLokacija = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.osnBN)).BeginInit();
            this.osnBN.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.OsnBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdOsn)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.SredstvaTabPage.SuspendLayout();
            this.LokacijeTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdLokacije)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LokacijeBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // osnBN
            // 
            this.osnBN.AddNewItem = null;
            this.osnBN.BindingSource = this.OsnBindingSource;
            this.osnBN.CountItem = this.bindingNavigatorCountItem;
            this.osnBN.CountItemFormat = "od {0}";
            this.osnBN.DeleteItem = null;
            this.osnBN.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bindingNavigatorMoveFirstItem,
            this.bindingNavigatorMovePreviousItem,
            this.bindingNavigatorSeparator,
            this.bindingNavigatorPositionItem,
            this.bindingNavigatorCountItem,
            this.bindingNavigatorSeparator1,
            this.bindingNavigatorMoveNextItem,
            this.bindingNavigatorMoveLastItem,
            this.bindingNavigatorSeparator2});
            this.osnBN.Location = new System.Drawing.Point(0, 0);
            this.osnBN.MoveFirstItem = this.bindingNavigatorMoveFirstItem;
            this.osnBN.MoveLastItem = this.bindingNavigatorMoveLastItem;
            this.osnBN.MoveNextItem = this.bindingNavigatorMoveNextItem;
            this.osnBN.MovePreviousItem = this.bindingNavigatorMovePreviousItem;
            this.osnBN.Name = "osnBN";
            this.osnBN.PositionItem = this.bindingNavigatorPositionItem;
            this.osnBN.Size = new System.Drawing.Size(614, 25);
            this.osnBN.TabIndex = 0;
            this.osnBN.Text = "bindingNavigator1";
            // 
            // bindingNavigatorCountItem
            // 
            this.bindingNavigatorCountItem.Name = "bindingNavigatorCountItem";
            this.bindingNavigatorCountItem.Size = new System.Drawing.Size(38, 22);
            this.bindingNavigatorCountItem.Text = "od {0}";
            this.bindingNavigatorCountItem.ToolTipText = "Total number of items";
            // 
            // bindingNavigatorMoveFirstItem
            // 
            this.bindingNavigatorMoveFirstItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveFirstItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMoveFirstItem.Image")));
            this.bindingNavigatorMoveFirstItem.Name = "bindingNavigatorMoveFirstItem";
            this.bindingNavigatorMoveFirstItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMoveFirstItem.Size = new System.Drawing.Size(23, 22);
            this.bindingNavigatorMoveFirstItem.Text = "Move first";
            // 
            // bindingNavigatorMovePreviousItem
            // 
            this.bindingNavigatorMovePreviousItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMovePreviousItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMovePreviousItem.Image")));
            this.bindingNavigatorMovePreviousItem.Name = "bindingNavigatorMovePreviousItem";
            this.bindingNavigatorMovePreviousItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMovePreviousItem.Size = new System.Drawing.Size(23, 22);
            this.bindingNavigatorMovePreviousItem.Text = "Move previous";
            // 
            // bindingNavigatorSeparator
            // 
            this.bindingNavigatorSeparator.Name = "bindingNavigatorSeparator";
            this.bindingNavigatorSeparator.Size = new System.Drawing.Size(6, 25);
            // 
            // bindingNavigatorPositionItem
            // 
            this.bindingNavigatorPositionItem.AccessibleName = "Position";
            this.bindingNavigatorPositionItem.AutoSize = false;
            this.bindingNavigatorPositionItem.Name = "bindingNavigatorPositionItem";
            this.bindingNavigatorPositionItem.Size = new System.Drawing.Size(50, 21);
            this.bindingNavigatorPositionItem.Text = "0";
            this.bindingNavigatorPositionItem.ToolTipText = "Current position";
            // 
            // bindingNavigatorSeparator1
            // 
            this.bindingNavigatorSeparator1.Name = "bindingNavigatorSeparator1";
            this.bindingNavigatorSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // bindingNavigatorMoveNextItem
            // 
            this.bindingNavigatorMoveNextItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveNextItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMoveNextItem.Image")));
            this.bindingNavigatorMoveNextItem.Name = "bindingNavigatorMoveNextItem";
            this.bindingNavigatorMoveNextItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMoveNextItem.Size = new System.Drawing.Size(23, 22);
            this.bindingNavigatorMoveNextItem.Text = "Move next";
            // 
            // bindingNavigatorMoveLastItem
            // 
            this.bindingNavigatorMoveLastItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveLastItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMoveLastItem.Image")));
            this.bindingNavigatorMoveLastItem.Name = "bindingNavigatorMoveLastItem";
            this.bindingNavigatorMoveLastItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMoveLastItem.Size = new System.Drawing.Size(23, 22);
            this.bindingNavigatorMoveLastItem.Text = "Move last";
            // 
            // bindingNavigatorSeparator2
            // 
            this.bindingNavigatorSeparator2.Name = "bindingNavigatorSeparator2";
            this.bindingNavigatorSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // btnSett
            // 
            this.btnSett.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSett.Location = new System.Drawing.Point(13, 390);
            this.btnSett.Name = "btnSett";
            this.btnSett.Size = new System.Drawing.Size(80, 38);
            this.btnSett.TabIndex = 2;
            this.btnSett.Text = "Podesavanja";
            this.btnSett.UseVisualStyleBackColor = true;
            this.btnSett.Click += new System.EventHandler(this.btnSett_Click);
            // 
            // lblStampaDo
            // 
            this.lblStampaDo.AutoSize = true;
            this.lblStampaDo.Location = new System.Drawing.Point(162, 16);
            this.lblStampaDo.Name = "lblStampaDo";
            this.lblStampaDo.Size = new System.Drawing.Size(69, 13);
            this.lblStampaDo.TabIndex = 11;
            this.lblStampaDo.Text = "Do Inv. Broja";
            // 
            // lblStampaOd
            // 
            this.lblStampaOd.AutoSize = true;
            this.lblStampaOd.Location = new System.Drawing.Point(6, 16);
            this.lblStampaOd.Name = "lblStampaOd";
            this.lblStampaOd.Size = new System.Drawing.Size(69, 13);
            this.lblStampaOd.TabIndex = 10;
            this.lblStampaOd.Text = "Od Inv. Broja";
            // 
            // txtBrojDo
            // 
            this.txtBrojDo.Location = new System.Drawing.Point(237, 13);
            this.txtBrojDo.Name = "txtBrojDo";
            this.txtBrojDo.Size = new System.Drawing.Size(75, 20);
            this.txtBrojDo.TabIndex = 8;
            this.txtBrojDo.TextChanged += new System.EventHandler(this.txtBrojDo_TextChanged);
            // 
            // txtBrojOd
            // 
            this.txtBrojOd.Location = new System.Drawing.Point(81, 13);
            this.txtBrojOd.Name = "txtBrojOd";
            this.txtBrojOd.Size = new System.Drawing.Size(75, 20);
            this.txtBrojOd.TabIndex = 7;
            this.txtBrojOd.TextChanged += new System.EventHandler(this.txtBrojDo_TextChanged);
            // 
            // btnStampa
            // 
            this.btnStampa.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnStampa.Location = new System.Drawing.Point(480, 6);
            this.btnStampa.Name = "btnStampa";
            this.btnStampa.Size = new System.Drawing.Size(96, 33);
            this.btnStampa.TabIndex = 9;
            this.btnStampa.Text = "Štampa";
            this.btnStampa.UseVisualStyleBackColor = true;
            this.btnStampa.Click += new System.EventHandler(this.btnStampa_Click);
            // 
            // btnIzlaz
            // 
            this.btnIzlaz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnIzlaz.Location = new System.Drawing.Point(496, 391);
            this.btnIzlaz.Name = "btnIzlaz";
            this.btnIzlaz.Size = new System.Drawing.Size(96, 36);
            this.btnIzlaz.TabIndex = 12;
            this.btnIzlaz.Text = "Izlaz";
            this.btnIzlaz.UseVisualStyleBackColor = true;
            this.btnIzlaz.Click += new System.EventHandler(this.btnIzlaz_Click);
            // 
            // lblFirma
            // 
            this.lblFirma.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblFirma.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFirma.Location = new System.Drawing.Point(99, 390);
            this.lblFirma.Name = "lblFirma";
            this.lblFirma.Size = new System.Drawing.Size(328, 36);
            this.lblFirma.TabIndex = 13;
            this.lblFirma.Text = "Primer Firma A.D.";
            // 
            // grdOsn
            // 
            this.grdOsn.AllowUpdate = false;
            this.grdOsn.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdOsn.DataSource = this.OsnBindingSource;
            this.grdOsn.GroupByCaption = "Drag a column header here to group by that column";
            this.grdOsn.Images.Add(((System.Drawing.Image)(resources.GetObject("grdOsn.Images"))));
            this.grdOsn.Location = new System.Drawing.Point(6, 45);
            this.grdOsn.Name = "grdOsn";
            this.grdOsn.PreviewInfo.Location = new System.Drawing.Point(0, 0);
            this.grdOsn.PreviewInfo.Size = new System.Drawing.Size(0, 0);
            this.grdOsn.PreviewInfo.ZoomFactor = 75D;
            this.grdOsn.PrintInfo.PageSettings = ((System.Drawing.Printing.PageSettings)(resources.GetObject("grdOsn.PrintInfo.PageSettings")));
            this.grdOsn.Size = new System.Drawing.Size(570, 273);
            this.grdOsn.TabIndex = 14;
            this.grdOsn.Text = "c1TrueDBGrid1";
            this.grdOsn.VisualStyle = C1.Win.C1TrueDBGrid.VisualStyle.Office2010Silver;
            this.grdOsn.PropBag = resources.GetString("grdOsn.PropBag");
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sb});
            this.statusStrip1.Location = new System.Drawing.Point(0, 429);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(614, 22);
            this.statusStrip1.TabIndex = 15;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // sb
            // 
            this.sb.Name = "sb";
            this.sb.Size = new System.Drawing.Size(10, 17);
            this.sb.Text = ".";
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.SredstvaTabPage);
            this.tabControl1.Controls.Add(this.LokacijeTabPage);
            this.tabControl1.Location = new System.Drawing.Point(12, 37);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(590, 350);
            this.tabControl1.TabIndex = 16;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // SredstvaTabPage
            // 
            this.SredstvaTabPage.Controls.Add(this.btnStampa);
            this.SredstvaTabPage.Controls.Add(this.grdOsn);
            this.SredstvaTabPage.Controls.Add(this.lblStampaOd);
            this.SredstvaTabPage.Controls.Add(this.txtBrojOd);
            this.SredstvaTabPage.Controls.Add(this.lblStampaDo);
            this.SredstvaTabPage.Controls.Add(this.txtBrojDo);
            this.SredstvaTabPage.Location = new System.Drawing.Point(4, 22);
            this.SredstvaTabPage.Name = "SredstvaTabPage";
            this.SredstvaTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.SredstvaTabPage.Size = new System.Drawing.Size(582, 324);
            this.SredstvaTabPage.TabIndex = 0;
            this.SredstvaTabPage.Text = "Sredstva";
            this.SredstvaTabPage.UseVisualStyleBackColor = true;
            // 
            // LokacijeTabPage
            // 
            this.LokacijeTabPage.Controls.Add(this.grdLokacije);
            this.LokacijeTabPage.Controls.Add(this.btnStampaLokacija);
            this.LokacijeTabPage.Location = new System.Drawing.Point(4, 22);
            this.LokacijeTabPage.Name = "LokacijeTabPage";
            this.LokacijeTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.LokacijeTabPage.Size = new System.Drawing.Size(582, 324);
            this.LokacijeTabPage.TabIndex = 1;
            this.LokacijeTabPage.Text = "Lokacije";
            this.LokacijeTabPage.UseVisualStyleBackColor = true;
            // 
            // grdLokacije
            // 
            this.grdLokacije.AllowUpdate = false;
            this.grdLokacije.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdLokacije.DataSource = this.LokacijeBindingSource;
            this.grdLokacije.FilterBar = true;
            this.grdLokacije.GroupByCaption = "Drag a column header here to group by that column";
            this.grdLokacije.Images.Add(((System.Drawing.Image)(resources.GetObject("grdLokacije.Images"))));
            this.grdLokacije.Location = new System.Drawing.Point(6, 52);
            this.grdLokacije.Name = "grdLokacije";
            this.grdLokacije.PreviewInfo.Location = new System.Drawing.Point(0, 0);
            this.grdLokacije.PreviewInfo.Size = new System.Drawing.Size(0, 0);
            this.grdLokacije.PreviewInfo.ZoomFactor = 75D;
            this.grdLokacije.PrintInfo.PageSettings = ((System.Drawing.Printing.PageSettings)(resources.GetObject("grdLokacije.PrintInfo.PageSettings")));
            this.grdLokacije.Size = new System.Drawing.Size(570, 266);
            this.grdLokacije.TabIndex = 11;
            this.grdLokacije.Text = "c1TrueDBGrid1";
            this.grdLokacije.VisualStyle = C1.Win.C1TrueDBGrid.VisualStyle.Office2010Black;
            this.grdLokacije.PropBag = resources.GetString("grdLokacije.PropBag");
            // 
            // btnStampaLokacija
            // 
            this.btnStampaLokacija.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnStampaLokacija.Location = new System.Drawing.Point(480, 6);
            this.btnStampaLokacija.Name = "btnStampaLokacija";
            this.btnStampaLokacija.Size = new System.Drawing.Size(96, 33);
            this.btnStampaLokacija.TabIndex = 10;
            this.btnStampaLokacija.Text = "Štampa";
            this.btnStampaLokacija.UseVisualStyleBackColor = true;
            this.btnStampaLokacija.Click += new System.EventHandler(this.btnStampaLokacija_Click);
            // 
            // frmStampa
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(614, 451);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.lblFirma);
            this.Controls.Add(this.btnIzlaz);
            this.Controls.Add(this.btnSett);
            this.Controls.Add(this.osnBN);
            this.Name = "frmStampa";
            this.Text = "Stampa Etiketa za Osnovna sredstva";
            this.Load += new System.EventHandler(this.frmStampa_Load);
            ((System.ComponentModel.ISupportInitialize)(this.osnBN)).EndInit();
            this.osnBN.ResumeLayout(false);
            this.osnBN.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.OsnBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdOsn)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.SredstvaTabPage.ResumeLayout(false);
            this.SredstvaTabPage.PerformLayout();
            this.LokacijeTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdLokacije)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LokacijeBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
