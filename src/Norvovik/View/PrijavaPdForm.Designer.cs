using C1.Win.C1InputPanel;
using System.ComponentModel;

namespace Norvovik.View
{
    partial class PrijavaPdForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrijavaPdForm));
            this.c1DockingTab1 = new C1.Win.C1Command.C1DockingTab();
            this.pageZaglavlje = new C1.Win.C1Command.C1DockingTabPage();
            this.c1ZaglavljeInputPanel = new C1.Win.C1InputPanel.C1InputPanel();
            this.PdBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.hdrPortalCitReturn = new C1.Win.C1InputPanel.InputGroupHeader();
            this.lblPIB = new C1.Win.C1InputPanel.InputLabel();
            this.txtPIB = new C1.Win.C1InputPanel.InputTextBox();
            this.lblGodina = new C1.Win.C1InputPanel.InputLabel();
            this.numGodina = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblOd = new C1.Win.C1InputPanel.InputLabel();
            this.dtpOd = new C1.Win.C1InputPanel.InputDatePicker();
            this.lblDo = new C1.Win.C1InputPanel.InputLabel();
            this.dtpDo = new C1.Win.C1InputPanel.InputDatePicker();
            this.lblNaziv = new C1.Win.C1InputPanel.InputLabel();
            this.txtNaziv = new C1.Win.C1InputPanel.InputTextBox();
            this.lblAdresa = new C1.Win.C1InputPanel.InputLabel();
            this.txtAdresa = new C1.Win.C1InputPanel.InputTextBox();
            this.lblTelefon = new C1.Win.C1InputPanel.InputLabel();
            this.txtTelefon = new C1.Win.C1InputPanel.InputTextBox();
            this.lblOvlascenoLicePIB = new C1.Win.C1InputPanel.InputLabel();
            this.txtOvlascenoLicePIB = new C1.Win.C1InputPanel.InputTextBox();
            this.lblOvlascenoLicePrezimeIme = new C1.Win.C1InputPanel.InputLabel();
            this.txtOvlascenoLicePrezimeIme = new C1.Win.C1InputPanel.InputTextBox();
            this.lblKontaktEmail = new C1.Win.C1InputPanel.InputLabel();
            this.txtKontaktEmail = new C1.Win.C1InputPanel.InputTextBox();
            this.lblKontaktTelefon = new C1.Win.C1InputPanel.InputLabel();
            this.txtKontaktTelefon = new C1.Win.C1InputPanel.InputTextBox();
            this.chkRezident = new C1.Win.C1InputPanel.InputCheckBox();
            this.chkIzmijenjena = new C1.Win.C1InputPanel.InputCheckBox();
            this.lblIznos1 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos1 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos2 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos2 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos3 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos3 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos4 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos4 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos5 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos5 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos6 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos6 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos7 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos7 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos8 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos8 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos9 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos9 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos10 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos10 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos11 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos11 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos12 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos12 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos13 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos13 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos14 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos14 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos15 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos15 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos16 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos16 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos17 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos17 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos18 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos18 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos19 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos19 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos20 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos20 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos21 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos21 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos22 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos22 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos23 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos23 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos24 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos24 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos25 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos25 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos26 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos26 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos27 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos27 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos28 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos28 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos29 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos29 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos30 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos30 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos31 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos31 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos32 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos32 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos33 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos33 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos34 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos34 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos35 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos35 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos36 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos36 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos37 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos37 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos38 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos38 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos39 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos39 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos40 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos40 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos41 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos41 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos42 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos42 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos43 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos43 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos44 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos44 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos45 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos45 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos46 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos46 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos47 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos47 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos48 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos48 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos49 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos49 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos49a = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos49a = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos49b = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos49b = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos49c = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos49c = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos50 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos50 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos51 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos51 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos52 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos52 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos53 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos53 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos54 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos54 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos55 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos55 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos56 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos56 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos57 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos57 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos58 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos58 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos59 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos59 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos60 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos60 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos61 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos61 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblIznos62 = new C1.Win.C1InputPanel.InputLabel();
            this.numIznos62 = new C1.Win.C1InputPanel.InputNumericBox();
            this.lblBrojDokumentaOrgId = new C1.Win.C1InputPanel.InputLabel();
            this.txtBrojDokumentaOrgId = new C1.Win.C1InputPanel.InputTextBox();
            this.lblBrojDokumentaRbr = new C1.Win.C1InputPanel.InputLabel();
            this.numBrojDokumentaRbr = new C1.Win.C1InputPanel.InputNumericBox();
            this.chkBrojDokumentaRbrSpecified = new C1.Win.C1InputPanel.InputCheckBox();
            this.lblBrojDokumentaGodina = new C1.Win.C1InputPanel.InputLabel();
            this.txtBrojDokumentaGodina = new C1.Win.C1InputPanel.InputTextBox();
            this.lblAkcija = new C1.Win.C1InputPanel.InputLabel();
            this.txtAkcija = new C1.Win.C1InputPanel.InputTextBox();
            this.tabPageStavke = new C1.Win.C1Command.C1DockingTabPage();
            this.gridPd = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tabPagePg1 = new C1.Win.C1Command.C1DockingTabPage();
            this.c1InputPanel1 = new C1.Win.C1InputPanel.C1InputPanel();
            this.inputGroupHeader1 = new C1.Win.C1InputPanel.InputGroupHeader();
            this.inputLabel1 = new C1.Win.C1InputPanel.InputLabel();
            this.inputTextBox1 = new C1.Win.C1InputPanel.InputTextBox();
            this.inputLabel5 = new C1.Win.C1InputPanel.InputLabel();
            this.inputTextBox2 = new C1.Win.C1InputPanel.InputTextBox();
            this.inputLabel12 = new C1.Win.C1InputPanel.InputLabel();
            this.inputNumericBox2 = new C1.Win.C1InputPanel.InputNumericBox();
            this.inputLabel13 = new C1.Win.C1InputPanel.InputLabel();
            this.inputNumericBoxIznosPG1_2 = new C1.Win.C1InputPanel.InputNumericBox();
            this.inputLabelGodinaPg11 = new C1.Win.C1InputPanel.InputLabel();
            this.inputNumericBox4 = new C1.Win.C1InputPanel.InputNumericBox();
            this.inputLabelGodinaPg12 = new C1.Win.C1InputPanel.InputLabel();
            this.inputNumericBox5 = new C1.Win.C1InputPanel.InputNumericBox();
            this.inputLabelGodinaPg13 = new C1.Win.C1InputPanel.InputLabel();
            this.inputNumericBox6 = new C1.Win.C1InputPanel.InputNumericBox();
            this.inputLabelGodinaPg14 = new C1.Win.C1InputPanel.InputLabel();
            this.inputNumericBox7 = new C1.Win.C1InputPanel.InputNumericBox();
            this.inputLabelGodinaPg15 = new C1.Win.C1InputPanel.InputLabel();
            this.inputNumericBox8 = new C1.Win.C1InputPanel.InputNumericBox();
            this.inputLabelIznmosPg3 = new C1.Win.C1InputPanel.InputLabel();
            this.inputNumericBox9 = new C1.Win.C1InputPanel.InputNumericBox();
            this.tabPagePg2 = new C1.Win.C1Command.C1DockingTabPage();
            this.c1InputPanel2 = new C1.Win.C1InputPanel.C1InputPanel();
            this.inputGroupHeader2 = new C1.Win.C1InputPanel.InputGroupHeader();
            this.inputLabel2 = new C1.Win.C1InputPanel.InputLabel();
            this.inputTextBox4 = new C1.Win.C1InputPanel.InputTextBox();
            this.inputLabel3 = new C1.Win.C1InputPanel.InputLabel();
            this.inputTextBox5 = new C1.Win.C1InputPanel.InputTextBox();
            this.inputLabel7 = new C1.Win.C1InputPanel.InputLabel();
            this.inputNumericBox1 = new C1.Win.C1InputPanel.InputNumericBox();
            this.inputLabel8 = new C1.Win.C1InputPanel.InputLabel();
            this.inputNumericBoxIznosPG2_2 = new C1.Win.C1InputPanel.InputNumericBox();
            this.inputLabelGodinaPg21 = new C1.Win.C1InputPanel.InputLabel();
            this.inputNumericBox11 = new C1.Win.C1InputPanel.InputNumericBox();
            this.inputLabelGodinaPg22 = new C1.Win.C1InputPanel.InputLabel();
            this.inputNumericBox12 = new C1.Win.C1InputPanel.InputNumericBox();
            this.inputLabelGodinaPg23 = new C1.Win.C1InputPanel.InputLabel();
            this.inputNumericBox13 = new C1.Win.C1InputPanel.InputNumericBox();
            this.inputLabelGodinaPg24 = new C1.Win.C1InputPanel.InputLabel();
            this.inputNumericBox14 = new C1.Win.C1InputPanel.InputNumericBox();
            this.inputLabelGodinaPg25 = new C1.Win.C1InputPanel.InputLabel();
            this.inputNumericBox15 = new C1.Win.C1InputPanel.InputNumericBox();
            this.inputLabel21 = new C1.Win.C1InputPanel.InputLabel();
            this.inputNumericBox16 = new C1.Win.C1InputPanel.InputNumericBox();
            this.btnNovi = new System.Windows.Forms.Button();
            this.btnSnimiXml = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.chkPreracunajAope = new System.Windows.Forms.CheckBox();
            this.lblNazivFirme = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab1)).BeginInit();
            this.c1DockingTab1.SuspendLayout();
            this.pageZaglavlje.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1ZaglavljeInputPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PdBindingSource)).BeginInit();
            this.tabPageStavke.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridPd)).BeginInit();
            this.tabPagePg1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1InputPanel1)).BeginInit();
            this.tabPagePg2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1InputPanel2)).BeginInit();
            this.SuspendLayout();
            // 
            // c1DockingTab1
            // 
            this.c1DockingTab1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.c1DockingTab1.Controls.Add(this.pageZaglavlje);
            this.c1DockingTab1.Controls.Add(this.tabPageStavke);
            this.c1DockingTab1.Controls.Add(this.tabPagePg1);
            this.c1DockingTab1.Controls.Add(this.tabPagePg2);
            this.c1DockingTab1.Location = new System.Drawing.Point(12, 48);
            this.c1DockingTab1.Name = "c1DockingTab1";
            this.c1DockingTab1.SelectedIndex = 1;
            this.c1DockingTab1.Size = new System.Drawing.Size(852, 388);
            this.c1DockingTab1.TabIndex = 0;
            this.c1DockingTab1.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Blue;
            this.c1DockingTab1.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Blue;
            // 
            // pageZaglavlje
            // 
            this.pageZaglavlje.Controls.Add(this.c1ZaglavljeInputPanel);
            this.pageZaglavlje.Location = new System.Drawing.Point(1, 24);
            this.pageZaglavlje.Name = "pageZaglavlje";
            this.pageZaglavlje.Size = new System.Drawing.Size(850, 363);
            this.pageZaglavlje.TabIndex = 0;
            this.pageZaglavlje.Text = "Zaglavlje";
            this.pageZaglavlje.Enter += new System.EventHandler(this.pageZaglavlje_Enter);
            // 
            // c1ZaglavljeInputPanel
            // 
            this.c1ZaglavljeInputPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.c1ZaglavljeInputPanel.AutoSizeElement = C1.Framework.AutoSizeElement.Both;
            this.c1ZaglavljeInputPanel.DataSource = this.PdBindingSource;
            this.c1ZaglavljeInputPanel.DesignScaleFactor = 1.00016F;
            this.c1ZaglavljeInputPanel.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.c1ZaglavljeInputPanel.Items.Add(this.hdrPortalCitReturn);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblPIB);
            this.c1ZaglavljeInputPanel.Items.Add(this.txtPIB);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblGodina);
            this.c1ZaglavljeInputPanel.Items.Add(this.numGodina);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblOd);
            this.c1ZaglavljeInputPanel.Items.Add(this.dtpOd);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblDo);
            this.c1ZaglavljeInputPanel.Items.Add(this.dtpDo);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblNaziv);
            this.c1ZaglavljeInputPanel.Items.Add(this.txtNaziv);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblAdresa);
            this.c1ZaglavljeInputPanel.Items.Add(this.txtAdresa);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblTelefon);
            this.c1ZaglavljeInputPanel.Items.Add(this.txtTelefon);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblOvlascenoLicePIB);
            this.c1ZaglavljeInputPanel.Items.Add(this.txtOvlascenoLicePIB);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblOvlascenoLicePrezimeIme);
            this.c1ZaglavljeInputPanel.Items.Add(this.txtOvlascenoLicePrezimeIme);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblKontaktEmail);
            this.c1ZaglavljeInputPanel.Items.Add(this.txtKontaktEmail);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblKontaktTelefon);
            this.c1ZaglavljeInputPanel.Items.Add(this.txtKontaktTelefon);
            this.c1ZaglavljeInputPanel.Items.Add(this.chkRezident);
            this.c1ZaglavljeInputPanel.Items.Add(this.chkIzmijenjena);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos1);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos1);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos2);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos2);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos3);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos3);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos4);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos4);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos5);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos5);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos6);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos6);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos7);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos7);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos8);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos8);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos9);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos9);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos10);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos10);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos11);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos11);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos12);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos12);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos13);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos13);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos14);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos14);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos15);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos15);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos16);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos16);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos17);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos17);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos18);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos18);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos19);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos19);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos20);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos20);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos21);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos21);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos22);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos22);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos23);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos23);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos24);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos24);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos25);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos25);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos26);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos26);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos27);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos27);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos28);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos28);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos29);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos29);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos30);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos30);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos31);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos31);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos32);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos32);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos33);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos33);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos34);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos34);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos35);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos35);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos36);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos36);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos37);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos37);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos38);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos38);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos39);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos39);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos40);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos40);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos41);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos41);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos42);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos42);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos43);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos43);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos44);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos44);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos45);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos45);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos46);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos46);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos47);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos47);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos48);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos48);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos49);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos49);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos49a);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos49a);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos49b);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos49b);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos49c);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos49c);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos50);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos50);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos51);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos51);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos52);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos52);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos53);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos53);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos54);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos54);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos55);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos55);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos56);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos56);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos57);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos57);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos58);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos58);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos59);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos59);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos60);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos60);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos61);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos61);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblIznos62);
            this.c1ZaglavljeInputPanel.Items.Add(this.numIznos62);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblBrojDokumentaOrgId);
            this.c1ZaglavljeInputPanel.Items.Add(this.txtBrojDokumentaOrgId);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblBrojDokumentaRbr);
            this.c1ZaglavljeInputPanel.Items.Add(this.numBrojDokumentaRbr);
            this.c1ZaglavljeInputPanel.Items.Add(this.chkBrojDokumentaRbrSpecified);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblBrojDokumentaGodina);
            this.c1ZaglavljeInputPanel.Items.Add(this.txtBrojDokumentaGodina);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblAkcija);
            this.c1ZaglavljeInputPanel.Items.Add(this.txtAkcija);
            this.c1ZaglavljeInputPanel.Location = new System.Drawing.Point(3, 19);
            this.c1ZaglavljeInputPanel.Name = "c1ZaglavljeInputPanel";
            this.c1ZaglavljeInputPanel.Size = new System.Drawing.Size(844, 339);
            this.c1ZaglavljeInputPanel.TabIndex = 2;
            this.c1ZaglavljeInputPanel.Click += new System.EventHandler(this.c1ZaglavljeInputPanel_Click);
            // 
            // PdBindingSource
            // 
            this.PdBindingSource.DataSource = typeof(PortalCitReturn2023);
            // 
            // hdrPortalCitReturn
            // 
            this.hdrPortalCitReturn.Name = "hdrPortalCitReturn";
            this.hdrPortalCitReturn.Text = "&Zaglavlje Prijave PD";
            // 
            // lblPIB
            // 
            this.lblPIB.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblPIB.Name = "lblPIB";
            this.lblPIB.Text = "P&IB:";
            this.lblPIB.Width = 155;
            // 
            // txtPIB
            // 
            this.txtPIB.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "PIB", true));
            this.txtPIB.MaxLength = 13;
            this.txtPIB.Name = "txtPIB";
            // 
            // lblGodina
            // 
            this.lblGodina.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblGodina.Name = "lblGodina";
            this.lblGodina.Text = "&Godina:";
            this.lblGodina.Width = 155;
            // 
            // numGodina
            // 
            this.numGodina.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Godina", true));
            this.numGodina.Format = "0000";
            this.numGodina.Maximum = new decimal(new int[] {
            2029,
            0,
            0,
            0});
            this.numGodina.Minimum = new decimal(new int[] {
            2010,
            0,
            0,
            0});
            this.numGodina.Name = "numGodina";
            this.numGodina.ShowSpinButtons = false;
            // 
            // lblOd
            // 
            this.lblOd.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblOd.Name = "lblOd";
            this.lblOd.Text = "&Od:";
            this.lblOd.Width = 155;
            // 
            // dtpOd
            // 
            this.dtpOd.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Od", true));
            this.dtpOd.Name = "dtpOd";
            // 
            // lblDo
            // 
            this.lblDo.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblDo.Name = "lblDo";
            this.lblDo.Text = "&Do:";
            this.lblDo.Width = 155;
            // 
            // dtpDo
            // 
            this.dtpDo.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Do", true));
            this.dtpDo.Name = "dtpDo";
            // 
            // lblNaziv
            // 
            this.lblNaziv.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblNaziv.Name = "lblNaziv";
            this.lblNaziv.Text = "&Naziv:";
            this.lblNaziv.Width = 155;
            // 
            // txtNaziv
            // 
            this.txtNaziv.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Naziv", true));
            this.txtNaziv.Name = "txtNaziv";
            this.txtNaziv.Width = 200;
            // 
            // lblAdresa
            // 
            this.lblAdresa.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblAdresa.Name = "lblAdresa";
            this.lblAdresa.Text = "&Adresa:";
            this.lblAdresa.Width = 155;
            // 
            // txtAdresa
            // 
            this.txtAdresa.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Adresa", true));
            this.txtAdresa.Name = "txtAdresa";
            this.txtAdresa.Width = 200;
            // 
            // lblTelefon
            // 
            this.lblTelefon.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblTelefon.Name = "lblTelefon";
            this.lblTelefon.Text = "&Telefon:";
            this.lblTelefon.Width = 155;
            // 
            // txtTelefon
            // 
            this.txtTelefon.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Telefon", true));
            this.txtTelefon.Name = "txtTelefon";
            this.txtTelefon.Width = 200;
            // 
            // lblOvlascenoLicePIB
            // 
            this.lblOvlascenoLicePIB.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblOvlascenoLicePIB.Name = "lblOvlascenoLicePIB";
            this.lblOvlascenoLicePIB.Text = "Ovlasceno &Lice PIB:";
            this.lblOvlascenoLicePIB.Width = 155;
            // 
            // txtOvlascenoLicePIB
            // 
            this.txtOvlascenoLicePIB.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "OvlascenoLicePIB", true));
            this.txtOvlascenoLicePIB.Name = "txtOvlascenoLicePIB";
            this.txtOvlascenoLicePIB.Width = 200;
            // 
            // lblOvlascenoLicePrezimeIme
            // 
            this.lblOvlascenoLicePrezimeIme.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblOvlascenoLicePrezimeIme.Name = "lblOvlascenoLicePrezimeIme";
            this.lblOvlascenoLicePrezimeIme.Text = "O&vlasceno Lice Prezime Ime:";
            this.lblOvlascenoLicePrezimeIme.Width = 155;
            // 
            // txtOvlascenoLicePrezimeIme
            // 
            this.txtOvlascenoLicePrezimeIme.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "OvlascenoLicePrezimeIme", true));
            this.txtOvlascenoLicePrezimeIme.Name = "txtOvlascenoLicePrezimeIme";
            this.txtOvlascenoLicePrezimeIme.Width = 200;
            // 
            // lblKontaktEmail
            // 
            this.lblKontaktEmail.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblKontaktEmail.Name = "lblKontaktEmail";
            this.lblKontaktEmail.Text = "&Kontakt Email:";
            this.lblKontaktEmail.Width = 155;
            // 
            // txtKontaktEmail
            // 
            this.txtKontaktEmail.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "KontaktEmail", true));
            this.txtKontaktEmail.Name = "txtKontaktEmail";
            this.txtKontaktEmail.Width = 200;
            // 
            // lblKontaktTelefon
            // 
            this.lblKontaktTelefon.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblKontaktTelefon.Name = "lblKontaktTelefon";
            this.lblKontaktTelefon.Text = "Kontakt T&elefon:";
            this.lblKontaktTelefon.Width = 155;
            // 
            // txtKontaktTelefon
            // 
            this.txtKontaktTelefon.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "KontaktTelefon", true));
            this.txtKontaktTelefon.Name = "txtKontaktTelefon";
            this.txtKontaktTelefon.Width = 200;
            // 
            // chkRezident
            // 
            this.chkRezident.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Rezident", true));
            this.chkRezident.Name = "chkRezident";
            this.chkRezident.Text = "&Rezident";
            // 
            // chkIzmijenjena
            // 
            this.chkIzmijenjena.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Izmijenjena", true));
            this.chkIzmijenjena.Name = "chkIzmijenjena";
            this.chkIzmijenjena.Text = "I&zmijenjena";
            // 
            // lblIznos1
            // 
            this.lblIznos1.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos1.Name = "lblIznos1";
            this.lblIznos1.Text = "Izno&s1:";
            this.lblIznos1.Width = 155;
            // 
            // numIznos1
            // 
            this.numIznos1.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, COL_IZNOS1, true));
            this.numIznos1.DecimalPlaces = 2;
            this.numIznos1.Format = "N2";
            this.numIznos1.Maximum = new decimal(new int[] {
            1410065408,
            2,
            0,
            0});
            this.numIznos1.Name = "numIznos1";
            this.numIznos1.ShowSpinButtons = false;
            // 
            // lblIznos2
            // 
            this.lblIznos2.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos2.Name = "lblIznos2";
            this.lblIznos2.Text = "Iznos2:";
            this.lblIznos2.Width = 155;
            // 
            // numIznos2
            // 
            this.numIznos2.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, COL_IZNOS2, true));
            this.numIznos2.DecimalPlaces = 2;
            this.numIznos2.Format = "N2";
            this.numIznos2.Maximum = new decimal(new int[] {
            1410065408,
            2,
            0,
            0});
            this.numIznos2.Name = "numIznos2";
            this.numIznos2.ShowSpinButtons = false;
            // 
            // lblIznos3
            // 
            this.lblIznos3.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos3.Name = "lblIznos3";
            this.lblIznos3.Text = "Iznos3:";
            this.lblIznos3.Width = 155;
            // 
            // numIznos3
            // 
            this.numIznos3.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos3", true));
            this.numIznos3.DecimalPlaces = 2;
            this.numIznos3.Format = "N2";
            this.numIznos3.Maximum = new decimal(new int[] {
            1410065408,
            2,
            0,
            0});
            this.numIznos3.Name = "numIznos3";
            this.numIznos3.ShowSpinButtons = false;
            // 
            // lblIznos4
            // 
            this.lblIznos4.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos4.Name = "lblIznos4";
            this.lblIznos4.Text = "Iznos4:";
            this.lblIznos4.Width = 155;
            // 
            // numIznos4
            // 
            this.numIznos4.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos4", true));
            this.numIznos4.DecimalPlaces = 2;
            this.numIznos4.Format = "N2";
            this.numIznos4.Maximum = new decimal(new int[] {
            1410065408,
            2,
            0,
            0});
            this.numIznos4.Name = "numIznos4";
            this.numIznos4.ShowSpinButtons = false;
            // 
            // lblIznos5
            // 
            this.lblIznos5.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos5.Name = "lblIznos5";
            this.lblIznos5.Text = "Iznos5:";
            this.lblIznos5.Width = 155;
            // 
            // numIznos5
            // 
            this.numIznos5.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos5", true));
            this.numIznos5.DecimalPlaces = 2;
            this.numIznos5.Format = "N2";
            this.numIznos5.Maximum = new decimal(new int[] {
            1410065408,
            2,
            0,
            0});
            this.numIznos5.Name = "numIznos5";
            this.numIznos5.ShowSpinButtons = false;
            // 
            // lblIznos6
            // 
            this.lblIznos6.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos6.Name = "lblIznos6";
            this.lblIznos6.Text = "Iznos6:";
            this.lblIznos6.Width = 155;
            // 
            // numIznos6
            // 
            this.numIznos6.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos6", true));
            this.numIznos6.DecimalPlaces = 2;
            this.numIznos6.Format = "N2";
            this.numIznos6.Maximum = new decimal(new int[] {
            1410065408,
            2,
            0,
            0});
            this.numIznos6.Name = "numIznos6";
            this.numIznos6.ShowSpinButtons = false;
            // 
            // lblIznos7
            // 
            this.lblIznos7.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos7.Name = "lblIznos7";
            this.lblIznos7.Text = "Iznos7:";
            this.lblIznos7.Width = 155;
            // 
            // numIznos7
            // 
            this.numIznos7.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos7", true));
            this.numIznos7.DecimalPlaces = 2;
            this.numIznos7.Format = "N2";
            this.numIznos7.Maximum = new decimal(new int[] {
            1410065408,
            2,
            0,
            0});
            this.numIznos7.Name = "numIznos7";
            this.numIznos7.ShowSpinButtons = false;
            // 
            // lblIznos8
            // 
            this.lblIznos8.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos8.Name = "lblIznos8";
            this.lblIznos8.Text = "Iznos8:";
            this.lblIznos8.Width = 155;
            // 
            // numIznos8
            // 
            this.numIznos8.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos8", true));
            this.numIznos8.DecimalPlaces = 2;
            this.numIznos8.Format = "N2";
            this.numIznos8.Maximum = new decimal(new int[] {
            1410065408,
            2,
            0,
            0});
            this.numIznos8.Name = "numIznos8";
            this.numIznos8.ShowSpinButtons = false;
            // 
            // lblIznos9
            // 
            this.lblIznos9.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos9.Name = "lblIznos9";
            this.lblIznos9.Text = "Iznos9:";
            this.lblIznos9.Width = 155;
            // 
            // numIznos9
            // 
            this.numIznos9.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos9", true));
            this.numIznos9.DecimalPlaces = 2;
            this.numIznos9.Format = "N2";
            this.numIznos9.Maximum = new decimal(new int[] {
            1410065408,
            2,
            0,
            0});
            this.numIznos9.Name = "numIznos9";
            this.numIznos9.ShowSpinButtons = false;
            // 
            // lblIznos10
            // 
            this.lblIznos10.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos10.Name = "lblIznos10";
            this.lblIznos10.Text = "Iznos1&0:";
            this.lblIznos10.Width = 155;
            // 
            // numIznos10
            // 
            this.numIznos10.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos10", true));
            this.numIznos10.Format = "N2";
            this.numIznos10.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numIznos10.Name = "numIznos10";
            this.numIznos10.ShowSpinButtons = false;
            // 
            // lblIznos11
            // 
            this.lblIznos11.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos11.Name = "lblIznos11";
            this.lblIznos11.Text = "Iznos1&1:";
            this.lblIznos11.Width = 155;
            // 
            // numIznos11
            // 
            this.numIznos11.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos11", true));
            this.numIznos11.Format = "N2";
            this.numIznos11.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numIznos11.Name = "numIznos11";
            this.numIznos11.ShowSpinButtons = false;
            // 
            // lblIznos12
            // 
            this.lblIznos12.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos12.Name = "lblIznos12";
            this.lblIznos12.Text = "Iznos1&2:";
            this.lblIznos12.Width = 155;
            // 
            // numIznos12
            // 
            this.numIznos12.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos12", true));
            this.numIznos12.Format = "N2";
            this.numIznos12.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numIznos12.Name = "numIznos12";
            this.numIznos12.ShowSpinButtons = false;
            // 
            // lblIznos13
            // 
            this.lblIznos13.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos13.Name = "lblIznos13";
            this.lblIznos13.Text = "Iznos1&3:";
            this.lblIznos13.Width = 155;
            // 
            // numIznos13
            // 
            this.numIznos13.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos13", true));
            this.numIznos13.Format = "N2";
            this.numIznos13.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numIznos13.Name = "numIznos13";
            this.numIznos13.ShowSpinButtons = false;
            // 
            // lblIznos14
            // 
            this.lblIznos14.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos14.Name = "lblIznos14";
            this.lblIznos14.Text = "Iznos1&4:";
            this.lblIznos14.Width = 155;
            // 
            // numIznos14
            // 
            this.numIznos14.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos14", true));
            this.numIznos14.Format = "N2";
            this.numIznos14.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numIznos14.Name = "numIznos14";
            this.numIznos14.ShowSpinButtons = false;
            // 
            // lblIznos15
            // 
            this.lblIznos15.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos15.Name = "lblIznos15";
            this.lblIznos15.Text = "Iznos1&5:";
            this.lblIznos15.Width = 155;
            // 
            // numIznos15
            // 
            this.numIznos15.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos15", true));
            this.numIznos15.Format = "N2";
            this.numIznos15.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numIznos15.Name = "numIznos15";
            this.numIznos15.ShowSpinButtons = false;
            // 
            // lblIznos16
            // 
            this.lblIznos16.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos16.Name = "lblIznos16";
            this.lblIznos16.Text = "Iznos1&6:";
            this.lblIznos16.Width = 155;
            // 
            // numIznos16
            // 
            this.numIznos16.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos16", true));
            this.numIznos16.Format = "N2";
            this.numIznos16.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numIznos16.Name = "numIznos16";
            this.numIznos16.ShowSpinButtons = false;
            // 
            // lblIznos17
            // 
            this.lblIznos17.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos17.Name = "lblIznos17";
            this.lblIznos17.Text = "Iznos1&7:";
            this.lblIznos17.Width = 155;
            // 
            // numIznos17
            // 
            this.numIznos17.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos17", true));
            this.numIznos17.Format = "N2";
            this.numIznos17.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numIznos17.Name = "numIznos17";
            this.numIznos17.ShowSpinButtons = false;
            // 
            // lblIznos18
            // 
            this.lblIznos18.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos18.Name = "lblIznos18";
            this.lblIznos18.Text = "Iznos1&8:";
            this.lblIznos18.Width = 155;
            // 
            // numIznos18
            // 
            this.numIznos18.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos18", true));
            this.numIznos18.Format = "N2";
            this.numIznos18.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numIznos18.Name = "numIznos18";
            this.numIznos18.ShowSpinButtons = false;
            // 
            // lblIznos19
            // 
            this.lblIznos19.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos19.Name = "lblIznos19";
            this.lblIznos19.Text = "Iznos1&9:";
            this.lblIznos19.Width = 155;
            // 
            // numIznos19
            // 
            this.numIznos19.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos19", true));
            this.numIznos19.Format = "N2";
            this.numIznos19.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numIznos19.Name = "numIznos19";
            this.numIznos19.ShowSpinButtons = false;
            // 
            // lblIznos20
            // 
            this.lblIznos20.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos20.Name = "lblIznos20";
            this.lblIznos20.Text = "Iznos20:";
            this.lblIznos20.Width = 155;
            // 
            // numIznos20
            // 
            this.numIznos20.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos20", true));
            this.numIznos20.Format = "N2";
            this.numIznos20.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numIznos20.Name = "numIznos20";
            this.numIznos20.ShowSpinButtons = false;
            // 
            // lblIznos21
            // 
            this.lblIznos21.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos21.Name = "lblIznos21";
            this.lblIznos21.Text = "Iznos21:";
            this.lblIznos21.Width = 155;
            // 
            // numIznos21
            // 
            this.numIznos21.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos21", true));
            this.numIznos21.Format = "N2";
            this.numIznos21.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numIznos21.Name = "numIznos21";
            this.numIznos21.ShowSpinButtons = false;
            // 
            // lblIznos22
            // 
            this.lblIznos22.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos22.Name = "lblIznos22";
            this.lblIznos22.Text = "Iznos22:";
            this.lblIznos22.Width = 155;
            // 
            // numIznos22
            // 
            this.numIznos22.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos22", true));
            this.numIznos22.Format = "N2";
            this.numIznos22.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numIznos22.Name = "numIznos22";
            this.numIznos22.ShowSpinButtons = false;
            // 
            // lblIznos23
            // 
            this.lblIznos23.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos23.Name = "lblIznos23";
            this.lblIznos23.Text = "Iznos23:";
            this.lblIznos23.Width = 155;
            // 
            // numIznos23
            // 
            this.numIznos23.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos23", true));
            this.numIznos23.Format = "N2";
            this.numIznos23.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numIznos23.Name = "numIznos23";
            this.numIznos23.ShowSpinButtons = false;
            // 
            // lblIznos24
            // 
            this.lblIznos24.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos24.Name = "lblIznos24";
            this.lblIznos24.Text = "Iznos24:";
            this.lblIznos24.Width = 155;
            // 
            // numIznos24
            // 
            this.numIznos24.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos24", true));
            this.numIznos24.Format = "N2";
            this.numIznos24.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numIznos24.Name = "numIznos24";
            this.numIznos24.ShowSpinButtons = false;
            // 
            // lblIznos25
            // 
            this.lblIznos25.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos25.Name = "lblIznos25";
            this.lblIznos25.Text = "Iznos25:";
            this.lblIznos25.Width = 155;
            // 
            // numIznos25
            // 
            this.numIznos25.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos25", true));
            this.numIznos25.Format = "N2";
            this.numIznos25.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numIznos25.Name = "numIznos25";
            this.numIznos25.ShowSpinButtons = false;
            // 
            // lblIznos26
            // 
            this.lblIznos26.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos26.Name = "lblIznos26";
            this.lblIznos26.Text = "Iznos26:";
            this.lblIznos26.Width = 155;
            // 
            // numIznos26
            // 
            this.numIznos26.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos26", true));
            this.numIznos26.Format = "N2";
            this.numIznos26.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numIznos26.Name = "numIznos26";
            this.numIznos26.ShowSpinButtons = false;
            // 
            // lblIznos27
            // 
            this.lblIznos27.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos27.Name = "lblIznos27";
            this.lblIznos27.Text = "Iznos27:";
            this.lblIznos27.Width = 155;
            // 
            // numIznos27
            // 
            this.numIznos27.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos27", true));
            this.numIznos27.Format = "N2";
            this.numIznos27.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numIznos27.Name = "numIznos27";
            this.numIznos27.ShowSpinButtons = false;
            // 
            // lblIznos28
            // 
            this.lblIznos28.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos28.Name = "lblIznos28";
            this.lblIznos28.Text = "Iznos28:";
            this.lblIznos28.Width = 155;
            // 
            // numIznos28
            // 
            this.numIznos28.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos28", true));
            this.numIznos28.Format = "N2";
            this.numIznos28.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numIznos28.Name = "numIznos28";
            this.numIznos28.ShowSpinButtons = false;
            // 
            // lblIznos29
            // 
            this.lblIznos29.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos29.Name = "lblIznos29";
            this.lblIznos29.Text = "Iznos29:";
            this.lblIznos29.Width = 155;
            // 
            // numIznos29
            // 
            this.numIznos29.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos29", true));
            this.numIznos29.Format = "N2";
            this.numIznos29.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numIznos29.Name = "numIznos29";
            this.numIznos29.ShowSpinButtons = false;
            // 
            // lblIznos30
            // 
            this.lblIznos30.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos30.Name = "lblIznos30";
            this.lblIznos30.Text = "Iznos30:";
            this.lblIznos30.Width = 155;
            // 
            // numIznos30
            // 
            this.numIznos30.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos30", true));
            this.numIznos30.Format = "N2";
            this.numIznos30.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numIznos30.Name = "numIznos30";
            this.numIznos30.ShowSpinButtons = false;
            // 
            // lblIznos31
            // 
            this.lblIznos31.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos31.Name = "lblIznos31";
            this.lblIznos31.Text = "Iznos31:";
            this.lblIznos31.Width = 155;
            // 
            // numIznos31
            // 
            this.numIznos31.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos31", true));
            this.numIznos31.Format = "N2";
            this.numIznos31.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numIznos31.Name = "numIznos31";
            this.numIznos31.ShowSpinButtons = false;
            // 
            // lblIznos32
            // 
            this.lblIznos32.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos32.Name = "lblIznos32";
            this.lblIznos32.Text = "Iznos32:";
            this.lblIznos32.Width = 155;
            // 
            // numIznos32
            // 
            this.numIznos32.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos32", true));
            this.numIznos32.Format = "N2";
            this.numIznos32.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numIznos32.Name = "numIznos32";
            this.numIznos32.ShowSpinButtons = false;
            // 
            // lblIznos33
            // 
            this.lblIznos33.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos33.Name = "lblIznos33";
            this.lblIznos33.Text = "Iznos33:";
            this.lblIznos33.Width = 155;
            // 
            // numIznos33
            // 
            this.numIznos33.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos33", true));
            this.numIznos33.Format = "N2";
            this.numIznos33.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numIznos33.Name = "numIznos33";
            this.numIznos33.ShowSpinButtons = false;
            // 
            // lblIznos34
            // 
            this.lblIznos34.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos34.Name = "lblIznos34";
            this.lblIznos34.Text = "Iznos34:";
            this.lblIznos34.Width = 155;
            // 
            // numIznos34
            // 
            this.numIznos34.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos34", true));
            this.numIznos34.Format = "N2";
            this.numIznos34.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numIznos34.Name = "numIznos34";
            this.numIznos34.ShowSpinButtons = false;
            // 
            // lblIznos35
            // 
            this.lblIznos35.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos35.Name = "lblIznos35";
            this.lblIznos35.Text = "Iznos35:";
            this.lblIznos35.Width = 155;
            // 
            // numIznos35
            // 
            this.numIznos35.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos35", true));
            this.numIznos35.Format = "N2";
            this.numIznos35.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numIznos35.Name = "numIznos35";
            this.numIznos35.ShowSpinButtons = false;
            // 
            // lblIznos36
            // 
            this.lblIznos36.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos36.Name = "lblIznos36";
            this.lblIznos36.Text = "Iznos36:";
            this.lblIznos36.Width = 155;
            // 
            // numIznos36
            // 
            this.numIznos36.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos36", true));
            this.numIznos36.Format = "N2";
            this.numIznos36.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numIznos36.Name = "numIznos36";
            this.numIznos36.ShowSpinButtons = false;
            // 
            // lblIznos37
            // 
            this.lblIznos37.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos37.Name = "lblIznos37";
            this.lblIznos37.Text = "Iznos37:";
            this.lblIznos37.Width = 155;
            // 
            // numIznos37
            // 
            this.numIznos37.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos37", true));
            this.numIznos37.Format = "N2";
            this.numIznos37.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numIznos37.Name = "numIznos37";
            this.numIznos37.ShowSpinButtons = false;
            // 
            // lblIznos38
            // 
            this.lblIznos38.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos38.Name = "lblIznos38";
            this.lblIznos38.Text = "Iznos38:";
            this.lblIznos38.Width = 155;
            // 
            // numIznos38
            // 
            this.numIznos38.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos38", true));
            this.numIznos38.Format = "N2";
            this.numIznos38.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numIznos38.Name = "numIznos38";
            this.numIznos38.ShowSpinButtons = false;
            // 
            // lblIznos39
            // 
            this.lblIznos39.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos39.Name = "lblIznos39";
            this.lblIznos39.Text = "Iznos39:";
            this.lblIznos39.Width = 155;
            // 
            // numIznos39
            // 
            this.numIznos39.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos39", true));
            this.numIznos39.Format = "N2";
            this.numIznos39.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numIznos39.Name = "numIznos39";
            this.numIznos39.ShowSpinButtons = false;
            // 
            // lblIznos40
            // 
            this.lblIznos40.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos40.Name = "lblIznos40";
            this.lblIznos40.Text = "Iznos40:";
            this.lblIznos40.Width = 155;
            // 
            // numIznos40
            // 
            this.numIznos40.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos40", true));
            this.numIznos40.Format = "N2";
            this.numIznos40.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numIznos40.Name = "numIznos40";
            this.numIznos40.ShowSpinButtons = false;
            // 
            // lblIznos41
            // 
            this.lblIznos41.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos41.Name = "lblIznos41";
            this.lblIznos41.Text = "Iznos41:";
            this.lblIznos41.Width = 155;
            // 
            // numIznos41
            // 
            this.numIznos41.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos41", true));
            this.numIznos41.Format = "N2";
            this.numIznos41.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numIznos41.Name = "numIznos41";
            this.numIznos41.ShowSpinButtons = false;
            // 
            // lblIznos42
            // 
            this.lblIznos42.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos42.Name = "lblIznos42";
            this.lblIznos42.Text = "Iznos42:";
            this.lblIznos42.Width = 155;
            // 
            // numIznos42
            // 
            this.numIznos42.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos42", true));
            this.numIznos42.Format = "N2";
            this.numIznos42.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numIznos42.Name = "numIznos42";
            this.numIznos42.ShowSpinButtons = false;
            // 
            // lblIznos43
            // 
            this.lblIznos43.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos43.Name = "lblIznos43";
            this.lblIznos43.Text = "Iznos43:";
            this.lblIznos43.Width = 155;
            // 
            // numIznos43
            // 
            this.numIznos43.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos43", true));
            this.numIznos43.Format = "N2";
            this.numIznos43.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numIznos43.Name = "numIznos43";
            this.numIznos43.ShowSpinButtons = false;
            // 
            // lblIznos44
            // 
            this.lblIznos44.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos44.Name = "lblIznos44";
            this.lblIznos44.Text = "Iznos44:";
            this.lblIznos44.Width = 155;
            // 
            // numIznos44
            // 
            this.numIznos44.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos44", true));
            this.numIznos44.Format = "N2";
            this.numIznos44.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numIznos44.Name = "numIznos44";
            this.numIznos44.ShowSpinButtons = false;
            // 
            // lblIznos45
            // 
            this.lblIznos45.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos45.Name = "lblIznos45";
            this.lblIznos45.Text = "Iznos45:";
            this.lblIznos45.Width = 155;
            // 
            // numIznos45
            // 
            this.numIznos45.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos45", true));
            this.numIznos45.Format = "N2";
            this.numIznos45.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numIznos45.Name = "numIznos45";
            this.numIznos45.ShowSpinButtons = false;
            // 
            // lblIznos46
            // 
            this.lblIznos46.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos46.Name = "lblIznos46";
            this.lblIznos46.Text = "Iznos46:";
            this.lblIznos46.Width = 155;
            // 
            // numIznos46
            // 
            this.numIznos46.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos46", true));
            this.numIznos46.Format = "N2";
            this.numIznos46.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numIznos46.Name = "numIznos46";
            this.numIznos46.ShowSpinButtons = false;
            // 
            // lblIznos47
            // 
            this.lblIznos47.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos47.Name = "lblIznos47";
            this.lblIznos47.Text = "Iznos47:";
            this.lblIznos47.Width = 155;
            // 
            // numIznos47
            // 
            this.numIznos47.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos47", true));
            this.numIznos47.Format = "N2";
            this.numIznos47.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numIznos47.Name = "numIznos47";
            this.numIznos47.ShowSpinButtons = false;
            // 
            // lblIznos48
            // 
            this.lblIznos48.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos48.Name = "lblIznos48";
            this.lblIznos48.Text = "Iznos48:";
            this.lblIznos48.Width = 155;
            // 
            // numIznos48
            // 
            this.numIznos48.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos48", true));
            this.numIznos48.Format = "N2";
            this.numIznos48.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numIznos48.Name = "numIznos48";
            this.numIznos48.ShowSpinButtons = false;
            // 
            // lblIznos49
            // 
            this.lblIznos49.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos49.Name = "lblIznos49";
            this.lblIznos49.Text = "Iznos49:";
            this.lblIznos49.Width = 155;
            this.lblIznos49.DoubleClick += new System.EventHandler(this.lblIznos49_DoubleClick);
            // 
            // numIznos49
            // 
            this.numIznos49.Format = "N2";
            this.numIznos49.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numIznos49.Name = "numIznos49";
            this.numIznos49.ShowSpinButtons = false;
            // 
            // lblIznos49a
            // 
            this.lblIznos49a.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos49a.Name = "lblIznos49a";
            this.lblIznos49a.Text = "Iznos49a:";
            this.lblIznos49a.Width = 155;
            // 
            // numIznos49a
            // 
            this.numIznos49a.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos49a", true));
            this.numIznos49a.Format = "N2";
            this.numIznos49a.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
            this.numIznos49a.Name = "numIznos49a";
            this.numIznos49a.ShowSpinButtons = false;
            // 
            // lblIznos49b
            // 
            this.lblIznos49b.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos49b.Name = "lblIznos49b";
            this.lblIznos49b.Text = "Iznos49b:";
            this.lblIznos49b.Width = 155;
            // 
            // numIznos49b
            // 
            this.numIznos49b.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos49b", true));
            this.numIznos49b.Format = "N2";
            this.numIznos49b.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numIznos49b.Name = "numIznos49b";
            this.numIznos49b.ShowSpinButtons = false;
            // 
            // lblIznos49c
            // 
            this.lblIznos49c.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos49c.Name = "lblIznos49c";
            this.lblIznos49c.Text = "Iznos49c:";
            this.lblIznos49c.Width = 155;
            // 
            // numIznos49c
            // 
            this.numIznos49c.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos49c", true));
            this.numIznos49c.Format = "N2";
            this.numIznos49c.Maximum = new decimal(new int[] {
            -727379968,
            232,
            0,
            0});
            this.numIznos49c.Name = "numIznos49c";
            this.numIznos49c.ShowSpinButtons = false;
            // 
            // lblIznos50
            // 
            this.lblIznos50.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos50.Name = "lblIznos50";
            this.lblIznos50.Text = "Iznos50:";
            this.lblIznos50.Width = 155;
            // 
            // numIznos50
            // 
            this.numIznos50.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos50", true));
            this.numIznos50.Format = "N2";
            this.numIznos50.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numIznos50.Name = "numIznos50";
            this.numIznos50.ShowSpinButtons = false;
            // 
            // lblIznos51
            // 
            this.lblIznos51.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos51.Name = "lblIznos51";
            this.lblIznos51.Text = "Iznos51:";
            this.lblIznos51.Width = 155;
            // 
            // numIznos51
            // 
            this.numIznos51.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos51", true));
            this.numIznos51.Format = "N2";
            this.numIznos51.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numIznos51.Name = "numIznos51";
            this.numIznos51.ShowSpinButtons = false;
            // 
            // lblIznos52
            // 
            this.lblIznos52.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos52.Name = "lblIznos52";
            this.lblIznos52.Text = "Iznos52:";
            this.lblIznos52.Width = 155;
            // 
            // numIznos52
            // 
            this.numIznos52.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos52", true));
            this.numIznos52.Format = "N2";
            this.numIznos52.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numIznos52.Name = "numIznos52";
            this.numIznos52.ShowSpinButtons = false;
            // 
            // lblIznos53
            // 
            this.lblIznos53.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos53.Name = "lblIznos53";
            this.lblIznos53.Text = "Iznos53:";
            this.lblIznos53.Width = 155;
            // 
            // numIznos53
            // 
            this.numIznos53.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos53", true));
            this.numIznos53.Format = "N2";
            this.numIznos53.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numIznos53.Name = "numIznos53";
            this.numIznos53.ShowSpinButtons = false;
            // 
            // lblIznos54
            // 
            this.lblIznos54.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos54.Name = "lblIznos54";
            this.lblIznos54.Text = "Iznos54:";
            this.lblIznos54.Width = 155;
            // 
            // numIznos54
            // 
            this.numIznos54.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos54", true));
            this.numIznos54.Format = "N2";
            this.numIznos54.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numIznos54.Name = "numIznos54";
            this.numIznos54.ShowSpinButtons = false;
            // 
            // lblIznos55
            // 
            this.lblIznos55.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos55.Name = "lblIznos55";
            this.lblIznos55.Text = "Iznos55:";
            this.lblIznos55.Width = 155;
            // 
            // numIznos55
            // 
            this.numIznos55.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos55", true));
            this.numIznos55.Format = "N2";
            this.numIznos55.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numIznos55.Name = "numIznos55";
            this.numIznos55.ShowSpinButtons = false;
            // 
            // lblIznos56
            // 
            this.lblIznos56.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos56.Name = "lblIznos56";
            this.lblIznos56.Text = "Iznos56:";
            this.lblIznos56.Width = 155;
            // 
            // numIznos56
            // 
            this.numIznos56.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos56", true));
            this.numIznos56.Format = "N2";
            this.numIznos56.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numIznos56.Name = "numIznos56";
            this.numIznos56.ShowSpinButtons = false;
            // 
            // lblIznos57
            // 
            this.lblIznos57.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos57.Name = "lblIznos57";
            this.lblIznos57.Text = "Iznos57:";
            this.lblIznos57.Width = 155;
            // 
            // numIznos57
            // 
            this.numIznos57.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos57", true));
            this.numIznos57.Format = "N2";
            this.numIznos57.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numIznos57.Name = "numIznos57";
            this.numIznos57.ShowSpinButtons = false;
            // 
            // lblIznos58
            // 
            this.lblIznos58.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos58.Name = "lblIznos58";
            this.lblIznos58.Text = "Iznos58:";
            this.lblIznos58.Width = 155;
            // 
            // numIznos58
            // 
            this.numIznos58.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos58", true));
            this.numIznos58.Format = "N2";
            this.numIznos58.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numIznos58.Name = "numIznos58";
            this.numIznos58.ShowSpinButtons = false;
            // 
            // lblIznos59
            // 
            this.lblIznos59.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos59.Name = "lblIznos59";
            this.lblIznos59.Text = "Iznos59:";
            this.lblIznos59.Width = 155;
            // 
            // numIznos59
            // 
            this.numIznos59.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos59", true));
            this.numIznos59.Format = "N2";
            this.numIznos59.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numIznos59.Name = "numIznos59";
            this.numIznos59.ShowSpinButtons = false;
            // 
            // lblIznos60
            // 
            this.lblIznos60.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos60.Name = "lblIznos60";
            this.lblIznos60.Text = "Iznos60:";
            this.lblIznos60.Width = 155;
            // 
            // numIznos60
            // 
            this.numIznos60.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos60", true));
            this.numIznos60.Format = "N2";
            this.numIznos60.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numIznos60.Name = "numIznos60";
            this.numIznos60.ShowSpinButtons = false;
            // 
            // lblIznos61
            // 
            this.lblIznos61.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos61.Name = "lblIznos61";
            this.lblIznos61.Text = "Iznos61:";
            this.lblIznos61.Width = 155;
            // 
            // numIznos61
            // 
            this.numIznos61.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos61", true));
            this.numIznos61.Format = "N2";
            this.numIznos61.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
            this.numIznos61.Name = "numIznos61";
            this.numIznos61.ShowSpinButtons = false;
            // 
            // lblIznos62
            // 
            this.lblIznos62.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblIznos62.Name = "lblIznos62";
            this.lblIznos62.Text = "Iznos62:";
            this.lblIznos62.Width = 155;
            // 
            // numIznos62
            // 
            this.numIznos62.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Iznos62", true));
            this.numIznos62.Format = "N2";
            this.numIznos62.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numIznos62.Name = "numIznos62";
            this.numIznos62.ShowSpinButtons = false;
            // 
            // lblBrojDokumentaOrgId
            // 
            this.lblBrojDokumentaOrgId.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblBrojDokumentaOrgId.Name = "lblBrojDokumentaOrgId";
            this.lblBrojDokumentaOrgId.Text = "&Broj Dokumenta Org Id:";
            this.lblBrojDokumentaOrgId.Width = 155;
            // 
            // txtBrojDokumentaOrgId
            // 
            this.txtBrojDokumentaOrgId.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "BrojDokumentaOrgId", true));
            this.txtBrojDokumentaOrgId.Name = "txtBrojDokumentaOrgId";
            this.txtBrojDokumentaOrgId.Width = 200;
            // 
            // lblBrojDokumentaRbr
            // 
            this.lblBrojDokumentaRbr.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblBrojDokumentaRbr.Name = "lblBrojDokumentaRbr";
            this.lblBrojDokumentaRbr.Text = "Bro&j Dokumenta Rbr:";
            this.lblBrojDokumentaRbr.Width = 155;
            // 
            // numBrojDokumentaRbr
            // 
            this.numBrojDokumentaRbr.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "BrojDokumentaRbr", true));
            this.numBrojDokumentaRbr.Format = "0";
            this.numBrojDokumentaRbr.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.numBrojDokumentaRbr.Minimum = new decimal(new int[] {
            -2147483648,
            0,
            0,
            -2147483648});
            this.numBrojDokumentaRbr.Name = "numBrojDokumentaRbr";
            this.numBrojDokumentaRbr.ShowSpinButtons = false;
            // 
            // chkBrojDokumentaRbrSpecified
            // 
            this.chkBrojDokumentaRbrSpecified.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "BrojDokumentaRbrSpecified", true));
            this.chkBrojDokumentaRbrSpecified.Name = "chkBrojDokumentaRbrSpecified";
            this.chkBrojDokumentaRbrSpecified.Text = "Broj Dok&umenta Rbr Specified";
            // 
            // lblBrojDokumentaGodina
            // 
            this.lblBrojDokumentaGodina.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblBrojDokumentaGodina.Name = "lblBrojDokumentaGodina";
            this.lblBrojDokumentaGodina.Text = "Broj Doku&menta Godina:";
            this.lblBrojDokumentaGodina.Width = 155;
            // 
            // txtBrojDokumentaGodina
            // 
            this.txtBrojDokumentaGodina.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "BrojDokumentaGodina", true));
            this.txtBrojDokumentaGodina.Name = "txtBrojDokumentaGodina";
            this.txtBrojDokumentaGodina.Width = 200;
            // 
            // lblAkcija
            // 
            this.lblAkcija.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.lblAkcija.Name = "lblAkcija";
            this.lblAkcija.Text = "Ak&cija:";
            this.lblAkcija.Width = 155;
            // 
            // txtAkcija
            // 
            this.txtAkcija.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Akcija", true));
            this.txtAkcija.Name = "txtAkcija";
            this.txtAkcija.Width = 200;
            // 
            // tabPageStavke
            // 
            this.tabPageStavke.Controls.Add(this.gridPd);
            this.tabPageStavke.Location = new System.Drawing.Point(1, 24);
            this.tabPageStavke.Name = "tabPageStavke";
            this.tabPageStavke.Size = new System.Drawing.Size(850, 363);
            this.tabPageStavke.TabIndex = 1;
            this.tabPageStavke.Text = "Stavke";
            // 
            // gridPd
            // 
            this.gridPd.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.gridPd.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.Both;
            this.gridPd.AutoClipboard = true;
            this.gridPd.AutoGenerateColumns = false;
            this.gridPd.ClipboardCopyMode = C1.Win.C1FlexGrid.ClipboardCopyModeEnum.DataAndRowHeaders;
            this.gridPd.ColumnInfo = resources.GetString("gridPd.ColumnInfo");
            this.gridPd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridPd.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.gridPd.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.Raised;
            this.gridPd.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.gridPd.Location = new System.Drawing.Point(0, 0);
            this.gridPd.Name = "gridPd";
            this.gridPd.Rows.Count = 1;
            this.gridPd.Rows.DefaultSize = 22;
            this.gridPd.Size = new System.Drawing.Size(850, 363);
            this.gridPd.StyleInfo = resources.GetString("gridPd.StyleInfo");
            this.gridPd.TabIndex = 2;
            this.gridPd.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.Custom;
            // 
            // tabPagePg1
            // 
            this.tabPagePg1.Controls.Add(this.c1InputPanel1);
            this.tabPagePg1.Location = new System.Drawing.Point(1, 24);
            this.tabPagePg1.Name = "tabPagePg1";
            this.tabPagePg1.Size = new System.Drawing.Size(850, 363);
            this.tabPagePg1.TabIndex = 2;
            this.tabPagePg1.Text = "Dodatak PG1";
            this.tabPagePg1.Enter += new System.EventHandler(this.tabPagePg1_Enter);
            // 
            // c1InputPanel1
            // 
            this.c1InputPanel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.c1InputPanel1.AutoSizeElement = C1.Framework.AutoSizeElement.Both;
            this.c1InputPanel1.DataSource = this.PdBindingSource;
            this.c1InputPanel1.DesignScaleFactor = 1.00016F;
            this.c1InputPanel1.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.c1InputPanel1.Items.Add(this.inputGroupHeader1);
            this.c1InputPanel1.Items.Add(this.inputLabel1);
            this.c1InputPanel1.Items.Add(this.inputTextBox1);
            this.c1InputPanel1.Items.Add(this.inputLabel5);
            this.c1InputPanel1.Items.Add(this.inputTextBox2);
            this.c1InputPanel1.Items.Add(this.inputLabel12);
            this.c1InputPanel1.Items.Add(this.inputNumericBox2);
            this.c1InputPanel1.Items.Add(this.inputLabel13);
            this.c1InputPanel1.Items.Add(this.inputNumericBoxIznosPG1_2);
            this.c1InputPanel1.Items.Add(this.inputLabelGodinaPg11);
            this.c1InputPanel1.Items.Add(this.inputNumericBox4);
            this.c1InputPanel1.Items.Add(this.inputLabelGodinaPg12);
            this.c1InputPanel1.Items.Add(this.inputNumericBox5);
            this.c1InputPanel1.Items.Add(this.inputLabelGodinaPg13);
            this.c1InputPanel1.Items.Add(this.inputNumericBox6);
            this.c1InputPanel1.Items.Add(this.inputLabelGodinaPg14);
            this.c1InputPanel1.Items.Add(this.inputNumericBox7);
            this.c1InputPanel1.Items.Add(this.inputLabelGodinaPg15);
            this.c1InputPanel1.Items.Add(this.inputNumericBox8);
            this.c1InputPanel1.Items.Add(this.inputLabelIznmosPg3);
            this.c1InputPanel1.Items.Add(this.inputNumericBox9);
            this.c1InputPanel1.Location = new System.Drawing.Point(3, 11);
            this.c1InputPanel1.Name = "c1InputPanel1";
            this.c1InputPanel1.Size = new System.Drawing.Size(844, 339);
            this.c1InputPanel1.TabIndex = 3;
            // 
            // inputGroupHeader1
            // 
            this.inputGroupHeader1.Name = "inputGroupHeader1";
            this.inputGroupHeader1.Text = "Dodatak PG1: PRENOS POSLOVNIH GUBITAKA ";
            // 
            // inputLabel1
            // 
            this.inputLabel1.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.inputLabel1.Name = "inputLabel1";
            this.inputLabel1.Text = "P&IB:";
            this.inputLabel1.Width = 100;
            // 
            // inputTextBox1
            // 
            this.inputTextBox1.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "PIB", true));
            this.inputTextBox1.MaxLength = 13;
            this.inputTextBox1.Name = "inputTextBox1";
            // 
            // inputLabel5
            // 
            this.inputLabel5.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.inputLabel5.Name = "inputLabel5";
            this.inputLabel5.Text = "&Naziv:";
            this.inputLabel5.Width = 100;
            // 
            // inputTextBox2
            // 
            this.inputTextBox2.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Naziv", true));
            this.inputTextBox2.Name = "inputTextBox2";
            this.inputTextBox2.Width = 200;
            // 
            // inputLabel12
            // 
            this.inputLabel12.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.inputLabel12.Name = "inputLabel12";
            this.inputLabel12.Text = "1. Iznos dobiti iskazane pod rednim brojem     38   Poreske prijave";
            this.inputLabel12.Width = 500;
            this.inputLabel12.DoubleClick += new System.EventHandler(this.inputLabel12_DoubleClick);
            // 
            // inputNumericBox2
            // 
            this.inputNumericBox2.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "IznosPG1_1", true));
            this.inputNumericBox2.DecimalPlaces = 2;
            this.inputNumericBox2.Format = "N2";
            this.inputNumericBox2.Maximum = new decimal(new int[] {
            1410065408,
            2,
            0,
            0});
            this.inputNumericBox2.Minimum = new decimal(new int[] {
            100000000,
            0,
            0,
            -2147483648});
            this.inputNumericBox2.Name = "inputNumericBox2";
            this.inputNumericBox2.ShowSpinButtons = false;
            // 
            // inputLabel13
            // 
            this.inputLabel13.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.inputLabel13.Name = "inputLabel13";
            this.inputLabel13.Text = "2. Iznos gubitka  iz prethodnih pet godina:";
            this.inputLabel13.Width = 500;
            // 
            // inputNumericBoxIznosPG1_2
            // 
            this.inputNumericBoxIznosPG1_2.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "IznosPG1_2", true));
            this.inputNumericBoxIznosPG1_2.DecimalPlaces = 2;
            this.inputNumericBoxIznosPG1_2.Format = "N2";
            this.inputNumericBoxIznosPG1_2.Maximum = new decimal(new int[] {
            1410065408,
            2,
            0,
            0});
            this.inputNumericBoxIznosPG1_2.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
            this.inputNumericBoxIznosPG1_2.Name = "inputNumericBoxIznosPG1_2";
            this.inputNumericBoxIznosPG1_2.ShowSpinButtons = false;
            // 
            // inputLabelGodinaPg11
            // 
            this.inputLabelGodinaPg11.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.inputLabelGodinaPg11.HorizontalAlign = C1.Win.C1InputPanel.InputContentAlignment.Far;
            this.inputLabelGodinaPg11.Name = "inputLabelGodinaPg11";
            this.inputLabelGodinaPg11.Text = "_______Godina:";
            this.inputLabelGodinaPg11.Width = 400;
            // 
            // inputNumericBox4
            // 
            this.inputNumericBox4.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "IznosPG1_21", true));
            this.inputNumericBox4.DecimalPlaces = 2;
            this.inputNumericBox4.Format = "N2";
            this.inputNumericBox4.Maximum = new decimal(new int[] {
            1410065408,
            2,
            0,
            0});
            this.inputNumericBox4.Minimum = new decimal(new int[] {
            100000000,
            0,
            0,
            -2147483648});
            this.inputNumericBox4.Name = "inputNumericBox4";
            this.inputNumericBox4.ShowSpinButtons = false;
            this.inputNumericBox4.Validated += new System.EventHandler(this.InputNumericIznosPg12_Validated);
            // 
            // inputLabelGodinaPg12
            // 
            this.inputLabelGodinaPg12.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.inputLabelGodinaPg12.HorizontalAlign = C1.Win.C1InputPanel.InputContentAlignment.Far;
            this.inputLabelGodinaPg12.Name = "inputLabelGodinaPg12";
            this.inputLabelGodinaPg12.Text = "_______Godina:";
            this.inputLabelGodinaPg12.Width = 400;
            // 
            // inputNumericBox5
            // 
            this.inputNumericBox5.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "IznosPG1_22", true));
            this.inputNumericBox5.DecimalPlaces = 2;
            this.inputNumericBox5.Format = "N2";
            this.inputNumericBox5.Maximum = new decimal(new int[] {
            1410065408,
            2,
            0,
            0});
            this.inputNumericBox5.Minimum = new decimal(new int[] {
            100000000,
            0,
            0,
            -2147483648});
            this.inputNumericBox5.Name = "inputNumericBox5";
            this.inputNumericBox5.ShowSpinButtons = false;
            this.inputNumericBox5.Validated += new System.EventHandler(this.InputNumericIznosPg12_Validated);
            // 
            // inputLabelGodinaPg13
            // 
            this.inputLabelGodinaPg13.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.inputLabelGodinaPg13.HorizontalAlign = C1.Win.C1InputPanel.InputContentAlignment.Far;
            this.inputLabelGodinaPg13.Name = "inputLabelGodinaPg13";
            this.inputLabelGodinaPg13.Text = "_______Godina:";
            this.inputLabelGodinaPg13.Width = 400;
            // 
            // inputNumericBox6
            // 
            this.inputNumericBox6.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "IznosPG1_23", true));
            this.inputNumericBox6.DecimalPlaces = 2;
            this.inputNumericBox6.Format = "N2";
            this.inputNumericBox6.Maximum = new decimal(new int[] {
            1410065408,
            2,
            0,
            0});
            this.inputNumericBox6.Minimum = new decimal(new int[] {
            100000000,
            0,
            0,
            -2147483648});
            this.inputNumericBox6.Name = "inputNumericBox6";
            this.inputNumericBox6.ShowSpinButtons = false;
            this.inputNumericBox6.Validated += new System.EventHandler(this.InputNumericIznosPg12_Validated);
            // 
            // inputLabelGodinaPg14
            // 
            this.inputLabelGodinaPg14.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.inputLabelGodinaPg14.HorizontalAlign = C1.Win.C1InputPanel.InputContentAlignment.Far;
            this.inputLabelGodinaPg14.Name = "inputLabelGodinaPg14";
            this.inputLabelGodinaPg14.Text = "_______Godina:";
            this.inputLabelGodinaPg14.Width = 400;
            // 
            // inputNumericBox7
            // 
            this.inputNumericBox7.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "IznosPG1_24", true));
            this.inputNumericBox7.DecimalPlaces = 2;
            this.inputNumericBox7.Format = "N2";
            this.inputNumericBox7.Maximum = new decimal(new int[] {
            1410065408,
            2,
            0,
            0});
            this.inputNumericBox7.Minimum = new decimal(new int[] {
            100000000,
            0,
            0,
            -2147483648});
            this.inputNumericBox7.Name = "inputNumericBox7";
            this.inputNumericBox7.ShowSpinButtons = false;
            this.inputNumericBox7.Validated += new System.EventHandler(this.InputNumericIznosPg12_Validated);
            // 
            // inputLabelGodinaPg15
            // 
            this.inputLabelGodinaPg15.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.inputLabelGodinaPg15.HorizontalAlign = C1.Win.C1InputPanel.InputContentAlignment.Far;
            this.inputLabelGodinaPg15.Name = "inputLabelGodinaPg15";
            this.inputLabelGodinaPg15.Text = "_______Godina:";
            this.inputLabelGodinaPg15.Width = 400;
            // 
            // inputNumericBox8
            // 
            this.inputNumericBox8.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "IznosPG1_25", true));
            this.inputNumericBox8.DecimalPlaces = 2;
            this.inputNumericBox8.Format = "N2";
            this.inputNumericBox8.Maximum = new decimal(new int[] {
            1410065408,
            2,
            0,
            0});
            this.inputNumericBox8.Minimum = new decimal(new int[] {
            100000000,
            0,
            0,
            -2147483648});
            this.inputNumericBox8.Name = "inputNumericBox8";
            this.inputNumericBox8.ShowSpinButtons = false;
            this.inputNumericBox8.Validated += new System.EventHandler(this.InputNumericIznosPg12_Validated);
            // 
            // inputLabelIznmosPg3
            // 
            this.inputLabelIznmosPg3.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.inputLabelIznmosPg3.Name = "inputLabelIznmosPg3";
            this.inputLabelIznmosPg3.Text = "3. Iznos gubitka za pokriće (upisuje se manji od iznosa pod rednim brojem 1 ili 2)" +
    " :";
            this.inputLabelIznmosPg3.Width = 500;
            // 
            // inputNumericBox9
            // 
            this.inputNumericBox9.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "IznosPG1_3", true));
            this.inputNumericBox9.DecimalPlaces = 2;
            this.inputNumericBox9.Format = "N2";
            this.inputNumericBox9.Maximum = new decimal(new int[] {
            1410065408,
            2,
            0,
            0});
            this.inputNumericBox9.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
            this.inputNumericBox9.Name = "inputNumericBox9";
            this.inputNumericBox9.ShowSpinButtons = false;
            // 
            // tabPagePg2
            // 
            this.tabPagePg2.Controls.Add(this.c1InputPanel2);
            this.tabPagePg2.Location = new System.Drawing.Point(1, 24);
            this.tabPagePg2.Name = "tabPagePg2";
            this.tabPagePg2.Size = new System.Drawing.Size(850, 363);
            this.tabPagePg2.TabIndex = 3;
            this.tabPagePg2.Text = "Dodatak PG2";
            this.tabPagePg2.Enter += new System.EventHandler(this.tabPagePg2_Enter);
            // 
            // c1InputPanel2
            // 
            this.c1InputPanel2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.c1InputPanel2.AutoSizeElement = C1.Framework.AutoSizeElement.Both;
            this.c1InputPanel2.DataSource = this.PdBindingSource;
            this.c1InputPanel2.DesignScaleFactor = 1.00016F;
            this.c1InputPanel2.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.c1InputPanel2.Items.Add(this.inputGroupHeader2);
            this.c1InputPanel2.Items.Add(this.inputLabel2);
            this.c1InputPanel2.Items.Add(this.inputTextBox4);
            this.c1InputPanel2.Items.Add(this.inputLabel3);
            this.c1InputPanel2.Items.Add(this.inputTextBox5);
            this.c1InputPanel2.Items.Add(this.inputLabel7);
            this.c1InputPanel2.Items.Add(this.inputNumericBox1);
            this.c1InputPanel2.Items.Add(this.inputLabel8);
            this.c1InputPanel2.Items.Add(this.inputNumericBoxIznosPG2_2);
            this.c1InputPanel2.Items.Add(this.inputLabelGodinaPg21);
            this.c1InputPanel2.Items.Add(this.inputNumericBox11);
            this.c1InputPanel2.Items.Add(this.inputLabelGodinaPg22);
            this.c1InputPanel2.Items.Add(this.inputNumericBox12);
            this.c1InputPanel2.Items.Add(this.inputLabelGodinaPg23);
            this.c1InputPanel2.Items.Add(this.inputNumericBox13);
            this.c1InputPanel2.Items.Add(this.inputLabelGodinaPg24);
            this.c1InputPanel2.Items.Add(this.inputNumericBox14);
            this.c1InputPanel2.Items.Add(this.inputLabelGodinaPg25);
            this.c1InputPanel2.Items.Add(this.inputNumericBox15);
            this.c1InputPanel2.Items.Add(this.inputLabel21);
            this.c1InputPanel2.Items.Add(this.inputNumericBox16);
            this.c1InputPanel2.Location = new System.Drawing.Point(3, 11);
            this.c1InputPanel2.Name = "c1InputPanel2";
            this.c1InputPanel2.Size = new System.Drawing.Size(844, 339);
            this.c1InputPanel2.TabIndex = 4;
            // 
            // inputGroupHeader2
            // 
            this.inputGroupHeader2.Name = "inputGroupHeader2";
            this.inputGroupHeader2.Text = "Dodatak PG2: PRENOS KAPITALNIH GUBITAKA ";
            this.inputGroupHeader2.CollapsedChanged += new System.EventHandler(this.inputGroupHeader2_CollapsedChanged);
            // 
            // inputLabel2
            // 
            this.inputLabel2.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.inputLabel2.Name = "inputLabel2";
            this.inputLabel2.Text = "P&IB:";
            this.inputLabel2.Width = 100;
            // 
            // inputTextBox4
            // 
            this.inputTextBox4.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "PIB", true));
            this.inputTextBox4.MaxLength = 13;
            this.inputTextBox4.Name = "inputTextBox4";
            // 
            // inputLabel3
            // 
            this.inputLabel3.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.inputLabel3.Name = "inputLabel3";
            this.inputLabel3.Text = "&Naziv:";
            this.inputLabel3.Width = 100;
            // 
            // inputTextBox5
            // 
            this.inputTextBox5.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "Naziv", true));
            this.inputTextBox5.Name = "inputTextBox5";
            this.inputTextBox5.Width = 200;
            // 
            // inputLabel7
            // 
            this.inputLabel7.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.inputLabel7.Name = "inputLabel7";
            this.inputLabel7.Text = "Iznos kap.dobiti iskazane pod rednim brojem     44.   Poreske prijave:";
            this.inputLabel7.Width = 500;
            // 
            // inputNumericBox1
            // 
            this.inputNumericBox1.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "IznosPG2_1", true));
            this.inputNumericBox1.DecimalPlaces = 2;
            this.inputNumericBox1.Format = "N2";
            this.inputNumericBox1.Maximum = new decimal(new int[] {
            1410065408,
            2,
            0,
            0});
            this.inputNumericBox1.Name = "inputNumericBox1";
            this.inputNumericBox1.ShowSpinButtons = false;
            // 
            // inputLabel8
            // 
            this.inputLabel8.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.inputLabel8.Name = "inputLabel8";
            this.inputLabel8.Text = "Iznos kap.gubitka  iz prethodnih pet godina:";
            this.inputLabel8.Width = 500;
            // 
            // inputNumericBoxIznosPG2_2
            // 
            this.inputNumericBoxIznosPG2_2.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "IznosPG2_2", true));
            this.inputNumericBoxIznosPG2_2.DecimalPlaces = 2;
            this.inputNumericBoxIznosPG2_2.Format = "N2";
            this.inputNumericBoxIznosPG2_2.Maximum = new decimal(new int[] {
            1410065408,
            2,
            0,
            0});
            this.inputNumericBoxIznosPG2_2.Name = "inputNumericBoxIznosPG2_2";
            this.inputNumericBoxIznosPG2_2.ShowSpinButtons = false;
            // 
            // inputLabelGodinaPg21
            // 
            this.inputLabelGodinaPg21.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.inputLabelGodinaPg21.HorizontalAlign = C1.Win.C1InputPanel.InputContentAlignment.Far;
            this.inputLabelGodinaPg21.Name = "inputLabelGodinaPg21";
            this.inputLabelGodinaPg21.Text = "_______Godina:";
            this.inputLabelGodinaPg21.Width = 400;
            // 
            // inputNumericBox11
            // 
            this.inputNumericBox11.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "IznosPG2_21", true));
            this.inputNumericBox11.DecimalPlaces = 2;
            this.inputNumericBox11.Format = "N2";
            this.inputNumericBox11.Maximum = new decimal(new int[] {
            1410065408,
            2,
            0,
            0});
            this.inputNumericBox11.Name = "inputNumericBox11";
            this.inputNumericBox11.ShowSpinButtons = false;
            this.inputNumericBox11.Validated += new System.EventHandler(this.InputNumericIznosPg12_Validated);
            // 
            // inputLabelGodinaPg22
            // 
            this.inputLabelGodinaPg22.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.inputLabelGodinaPg22.HorizontalAlign = C1.Win.C1InputPanel.InputContentAlignment.Far;
            this.inputLabelGodinaPg22.Name = "inputLabelGodinaPg22";
            this.inputLabelGodinaPg22.Text = "_______Godina:";
            this.inputLabelGodinaPg22.Width = 400;
            // 
            // inputNumericBox12
            // 
            this.inputNumericBox12.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "IznosPG2_22", true));
            this.inputNumericBox12.DecimalPlaces = 2;
            this.inputNumericBox12.Format = "N2";
            this.inputNumericBox12.Maximum = new decimal(new int[] {
            1410065408,
            2,
            0,
            0});
            this.inputNumericBox12.Name = "inputNumericBox12";
            this.inputNumericBox12.ShowSpinButtons = false;
            this.inputNumericBox12.Validated += new System.EventHandler(this.InputNumericIznosPg12_Validated);
            // 
            // inputLabelGodinaPg23
            // 
            this.inputLabelGodinaPg23.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.inputLabelGodinaPg23.HorizontalAlign = C1.Win.C1InputPanel.InputContentAlignment.Far;
            this.inputLabelGodinaPg23.Name = "inputLabelGodinaPg23";
            this.inputLabelGodinaPg23.Text = "_______Godina:";
            this.inputLabelGodinaPg23.Width = 400;
            // 
            // inputNumericBox13
            // 
            this.inputNumericBox13.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "IznosPG2_23", true));
            this.inputNumericBox13.DecimalPlaces = 2;
            this.inputNumericBox13.Format = "N2";
            this.inputNumericBox13.Maximum = new decimal(new int[] {
            1410065408,
            2,
            0,
            0});
            this.inputNumericBox13.Name = "inputNumericBox13";
            this.inputNumericBox13.ShowSpinButtons = false;
            this.inputNumericBox13.Validated += new System.EventHandler(this.InputNumericIznosPg12_Validated);
            // 
            // inputLabelGodinaPg24
            // 
            this.inputLabelGodinaPg24.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.inputLabelGodinaPg24.HorizontalAlign = C1.Win.C1InputPanel.InputContentAlignment.Far;
            this.inputLabelGodinaPg24.Name = "inputLabelGodinaPg24";
            this.inputLabelGodinaPg24.Text = "_______Godina:";
            this.inputLabelGodinaPg24.Width = 400;
            // 
            // inputNumericBox14
            // 
            this.inputNumericBox14.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "IznosPG2_24", true));
            this.inputNumericBox14.DecimalPlaces = 2;
            this.inputNumericBox14.Format = "N2";
            this.inputNumericBox14.Maximum = new decimal(new int[] {
            1410065408,
            2,
            0,
            0});
            this.inputNumericBox14.Name = "inputNumericBox14";
            this.inputNumericBox14.ShowSpinButtons = false;
            this.inputNumericBox14.Validated += new System.EventHandler(this.InputNumericIznosPg12_Validated);
            // 
            // inputLabelGodinaPg25
            // 
            this.inputLabelGodinaPg25.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.inputLabelGodinaPg25.HorizontalAlign = C1.Win.C1InputPanel.InputContentAlignment.Far;
            this.inputLabelGodinaPg25.Name = "inputLabelGodinaPg25";
            this.inputLabelGodinaPg25.Text = "_______Godina:";
            this.inputLabelGodinaPg25.Width = 400;
            // 
            // inputNumericBox15
            // 
            this.inputNumericBox15.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "IznosPG2_25", true));
            this.inputNumericBox15.DecimalPlaces = 2;
            this.inputNumericBox15.Format = "N2";
            this.inputNumericBox15.Maximum = new decimal(new int[] {
            1410065408,
            2,
            0,
            0});
            this.inputNumericBox15.Name = "inputNumericBox15";
            this.inputNumericBox15.ShowSpinButtons = false;
            this.inputNumericBox15.Validated += new System.EventHandler(this.InputNumericIznosPg12_Validated);
            // 
            // inputLabel21
            // 
            this.inputLabel21.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.inputLabel21.Name = "inputLabel21";
            this.inputLabel21.Text = "Iznos gubitka za pokriće (upisuje se manji od iznosa pod rednim brojem 1 ili 2) ";
            this.inputLabel21.Width = 500;
            // 
            // inputNumericBox16
            // 
            this.inputNumericBox16.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.PdBindingSource, "IznosPG2_3", true));
            this.inputNumericBox16.DecimalPlaces = 2;
            this.inputNumericBox16.Format = "N2";
            this.inputNumericBox16.Maximum = new decimal(new int[] {
            1410065408,
            2,
            0,
            0});
            this.inputNumericBox16.Name = "inputNumericBox16";
            this.inputNumericBox16.ShowSpinButtons = false;
            // 
            // btnNovi
            // 
            this.btnNovi.Location = new System.Drawing.Point(13, 12);
            this.btnNovi.Name = "btnNovi";
            this.btnNovi.Size = new System.Drawing.Size(101, 30);
            this.btnNovi.TabIndex = 1;
            this.btnNovi.Text = "Novi Obrazac";
            this.btnNovi.UseVisualStyleBackColor = true;
            this.btnNovi.Click += new System.EventHandler(this.btnNovi_Click);
            // 
            // btnSnimiXml
            // 
            this.btnSnimiXml.Location = new System.Drawing.Point(303, 12);
            this.btnSnimiXml.Name = "btnSnimiXml";
            this.btnSnimiXml.Size = new System.Drawing.Size(101, 30);
            this.btnSnimiXml.TabIndex = 2;
            this.btnSnimiXml.Text = "Snimi XML";
            this.btnSnimiXml.UseVisualStyleBackColor = true;
            this.btnSnimiXml.Click += new System.EventHandler(this.btnSnimiXml_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(437, 12);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(101, 30);
            this.button1.TabIndex = 3;
            this.button1.Text = "Štampa Prijave";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // chkPreracunajAope
            // 
            this.chkPreracunajAope.AutoSize = true;
            this.chkPreracunajAope.Checked = true;
            this.chkPreracunajAope.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkPreracunajAope.Location = new System.Drawing.Point(145, 20);
            this.chkPreracunajAope.Name = "chkPreracunajAope";
            this.chkPreracunajAope.Size = new System.Drawing.Size(111, 17);
            this.chkPreracunajAope.TabIndex = 12;
            this.chkPreracunajAope.Text = "Preračunaj AOP-e";
            this.chkPreracunajAope.UseVisualStyleBackColor = true;
            this.chkPreracunajAope.CheckedChanged += new System.EventHandler(this.chkPreracunajAope_CheckedChanged);
            // 
            // lblNazivFirme
            // 
            this.lblNazivFirme.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblNazivFirme.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.PdBindingSource, "Naziv", true));
            this.lblNazivFirme.Location = new System.Drawing.Point(576, 18);
            this.lblNazivFirme.Name = "lblNazivFirme";
            this.lblNazivFirme.Size = new System.Drawing.Size(284, 19);
            this.lblNazivFirme.TabIndex = 13;
            this.lblNazivFirme.Text = "naziv";
            this.lblNazivFirme.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // PrijavaPdForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(876, 448);
            this.Controls.Add(this.lblNazivFirme);
            this.Controls.Add(this.chkPreracunajAope);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.btnSnimiXml);
            this.Controls.Add(this.btnNovi);
            this.Controls.Add(this.c1DockingTab1);
            this.Name = "PrijavaPdForm";
            this.Text = "Prijava Poreza Na Dobit Obrazac PD";
            this.Load += new System.EventHandler(this.PrijavaPdForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab1)).EndInit();
            this.c1DockingTab1.ResumeLayout(false);
            this.pageZaglavlje.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1ZaglavljeInputPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PdBindingSource)).EndInit();
            this.tabPageStavke.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridPd)).EndInit();
            this.tabPagePg1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1InputPanel1)).EndInit();
            this.tabPagePg2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1InputPanel2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private C1.Win.C1InputPanel.C1InputPanel c1ZaglavljeInputPanel;
        private System.Windows.Forms.BindingSource PdBindingSource;
        private C1.Win.C1InputPanel.InputGroupHeader hdrPortalCitReturn;
        private C1.Win.C1InputPanel.C1InputPanel c1InputPanel2;
        private C1.Win.C1InputPanel.InputGroupHeader inputGroupHeader2;
        private C1.Win.C1InputPanel.InputLabel inputLabel3;
        private C1.Win.C1InputPanel.InputTextBox inputTextBox5;
        private C1.Win.C1InputPanel.InputLabel inputLabel2;
        private C1.Win.C1InputPanel.InputTextBox inputTextBox4;
        private C1.Win.C1InputPanel.InputLabel inputLabel7;
        private C1.Win.C1InputPanel.InputNumericBox inputNumericBox1;
        private C1.Win.C1InputPanel.InputLabel inputLabel8;
        private C1.Win.C1InputPanel.InputNumericBox inputNumericBoxIznosPG2_2;
        private C1.Win.C1InputPanel.InputLabel inputLabelGodinaPg21;
        private C1.Win.C1InputPanel.InputNumericBox inputNumericBox11;
        private C1.Win.C1InputPanel.InputNumericBox inputNumericBox12;
        private C1.Win.C1InputPanel.InputLabel inputLabelGodinaPg22;
        private C1.Win.C1InputPanel.InputNumericBox inputNumericBox13;
        private C1.Win.C1InputPanel.InputLabel inputLabelGodinaPg23;
        private C1.Win.C1InputPanel.InputNumericBox inputNumericBox14;
        private C1.Win.C1InputPanel.InputLabel inputLabelGodinaPg24;
        private C1.Win.C1InputPanel.InputNumericBox inputNumericBox15;
        private C1.Win.C1InputPanel.InputLabel inputLabelGodinaPg25;
        private C1.Win.C1InputPanel.InputLabel inputLabel21;
        private C1.Win.C1InputPanel.InputNumericBox inputNumericBox16;
        private C1.Win.C1InputPanel.C1InputPanel c1InputPanel1;
        private C1.Win.C1InputPanel.InputGroupHeader inputGroupHeader1;
        private C1.Win.C1InputPanel.InputLabel inputLabel1;
        private C1.Win.C1InputPanel.InputTextBox inputTextBox1;
        private C1.Win.C1InputPanel.InputLabel inputLabel5;
        private C1.Win.C1InputPanel.InputTextBox inputTextBox2;
        private C1.Win.C1InputPanel.InputLabel inputLabel12;
        private C1.Win.C1InputPanel.InputNumericBox inputNumericBox2;
        private C1.Win.C1InputPanel.InputLabel inputLabel13;
        private C1.Win.C1InputPanel.InputNumericBox inputNumericBoxIznosPG1_2;
        private C1.Win.C1InputPanel.InputLabel inputLabelGodinaPg11;
        private C1.Win.C1InputPanel.InputNumericBox inputNumericBox4;
        private C1.Win.C1InputPanel.InputLabel inputLabelGodinaPg12;
        private C1.Win.C1InputPanel.InputNumericBox inputNumericBox5;
        private C1.Win.C1InputPanel.InputLabel inputLabelGodinaPg13;
        private C1.Win.C1InputPanel.InputNumericBox inputNumericBox6;
        private C1.Win.C1InputPanel.InputLabel inputLabelGodinaPg14;
        private C1.Win.C1InputPanel.InputNumericBox inputNumericBox7;
        private C1.Win.C1InputPanel.InputLabel inputLabelGodinaPg15;
        private C1.Win.C1InputPanel.InputNumericBox inputNumericBox8;
        private C1.Win.C1InputPanel.InputLabel inputLabelIznmosPg3;
        private C1.Win.C1InputPanel.InputNumericBox inputNumericBox9;
        private C1.Win.C1Command.C1DockingTab c1DockingTab1;
        private C1.Win.C1Command.C1DockingTabPage pageZaglavlje;
        private C1.Win.C1Command.C1DockingTabPage tabPageStavke;
        private C1.Win.C1Command.C1DockingTabPage tabPagePg1;
        private C1.Win.C1Command.C1DockingTabPage tabPagePg2;
        private System.Windows.Forms.Button btnNovi;
        private System.Windows.Forms.Button btnSnimiXml;
        private C1.Win.C1FlexGrid.C1FlexGrid gridPd;
        private System.Windows.Forms.Button button1;
        private C1.Win.C1InputPanel.InputLabel lblPIB;
        private C1.Win.C1InputPanel.InputTextBox txtPIB;
        private C1.Win.C1InputPanel.InputLabel lblGodina;
        private C1.Win.C1InputPanel.InputNumericBox numGodina;
        private C1.Win.C1InputPanel.InputLabel lblOd;
        private C1.Win.C1InputPanel.InputDatePicker dtpOd;
        private C1.Win.C1InputPanel.InputLabel lblDo;
        private C1.Win.C1InputPanel.InputDatePicker dtpDo;
        private C1.Win.C1InputPanel.InputLabel lblNaziv;
        private C1.Win.C1InputPanel.InputTextBox txtNaziv;
        private C1.Win.C1InputPanel.InputLabel lblAdresa;
        private C1.Win.C1InputPanel.InputTextBox txtAdresa;
        private C1.Win.C1InputPanel.InputLabel lblTelefon;
        private C1.Win.C1InputPanel.InputTextBox txtTelefon;
        private C1.Win.C1InputPanel.InputLabel lblOvlascenoLicePIB;
        private C1.Win.C1InputPanel.InputTextBox txtOvlascenoLicePIB;
        private C1.Win.C1InputPanel.InputLabel lblOvlascenoLicePrezimeIme;
        private C1.Win.C1InputPanel.InputTextBox txtOvlascenoLicePrezimeIme;
        private C1.Win.C1InputPanel.InputLabel lblKontaktEmail;
        private C1.Win.C1InputPanel.InputTextBox txtKontaktEmail;
        private C1.Win.C1InputPanel.InputLabel lblKontaktTelefon;
        private C1.Win.C1InputPanel.InputTextBox txtKontaktTelefon;
        private C1.Win.C1InputPanel.InputCheckBox chkRezident;
        private C1.Win.C1InputPanel.InputCheckBox chkIzmijenjena;
        private C1.Win.C1InputPanel.InputLabel lblIznos1;
        private C1.Win.C1InputPanel.InputNumericBox numIznos1;
        private C1.Win.C1InputPanel.InputLabel lblIznos2;
        private C1.Win.C1InputPanel.InputNumericBox numIznos2;
        private C1.Win.C1InputPanel.InputLabel lblIznos3;
        private C1.Win.C1InputPanel.InputNumericBox numIznos3;
        private C1.Win.C1InputPanel.InputLabel lblIznos4;
        private C1.Win.C1InputPanel.InputNumericBox numIznos4;
        private C1.Win.C1InputPanel.InputLabel lblIznos5;
        private C1.Win.C1InputPanel.InputNumericBox numIznos5;
        private C1.Win.C1InputPanel.InputLabel lblIznos6;
        private C1.Win.C1InputPanel.InputNumericBox numIznos6;
        private C1.Win.C1InputPanel.InputLabel lblIznos7;
        private C1.Win.C1InputPanel.InputNumericBox numIznos7;
        private C1.Win.C1InputPanel.InputLabel lblIznos8;
        private C1.Win.C1InputPanel.InputNumericBox numIznos8;
        private C1.Win.C1InputPanel.InputLabel lblIznos9;
        private C1.Win.C1InputPanel.InputNumericBox numIznos9;
        private C1.Win.C1InputPanel.InputLabel lblIznos10;
        private C1.Win.C1InputPanel.InputNumericBox numIznos10;
        private C1.Win.C1InputPanel.InputLabel lblIznos11;
        private C1.Win.C1InputPanel.InputNumericBox numIznos11;
        private C1.Win.C1InputPanel.InputLabel lblIznos12;
        private C1.Win.C1InputPanel.InputNumericBox numIznos12;
        private C1.Win.C1InputPanel.InputLabel lblIznos13;
        private C1.Win.C1InputPanel.InputNumericBox numIznos13;
        private C1.Win.C1InputPanel.InputLabel lblIznos14;
        private C1.Win.C1InputPanel.InputNumericBox numIznos14;
        private C1.Win.C1InputPanel.InputLabel lblIznos15;
        private C1.Win.C1InputPanel.InputNumericBox numIznos15;
        private C1.Win.C1InputPanel.InputLabel lblIznos16;
        private C1.Win.C1InputPanel.InputNumericBox numIznos16;
        private C1.Win.C1InputPanel.InputLabel lblIznos17;
        private C1.Win.C1InputPanel.InputNumericBox numIznos17;
        private C1.Win.C1InputPanel.InputLabel lblIznos18;
        private C1.Win.C1InputPanel.InputNumericBox numIznos18;
        private C1.Win.C1InputPanel.InputLabel lblIznos19;
        private C1.Win.C1InputPanel.InputNumericBox numIznos19;
        private C1.Win.C1InputPanel.InputLabel lblIznos20;
        private C1.Win.C1InputPanel.InputNumericBox numIznos20;
        private C1.Win.C1InputPanel.InputLabel lblIznos21;
        private C1.Win.C1InputPanel.InputNumericBox numIznos21;
        private C1.Win.C1InputPanel.InputLabel lblIznos22;
        private C1.Win.C1InputPanel.InputNumericBox numIznos22;
        private C1.Win.C1InputPanel.InputLabel lblIznos23;
        private C1.Win.C1InputPanel.InputNumericBox numIznos23;
        private C1.Win.C1InputPanel.InputLabel lblIznos24;
        private C1.Win.C1InputPanel.InputNumericBox numIznos24;
        private C1.Win.C1InputPanel.InputLabel lblIznos25;
        private C1.Win.C1InputPanel.InputNumericBox numIznos25;
        private C1.Win.C1InputPanel.InputLabel lblIznos26;
        private C1.Win.C1InputPanel.InputNumericBox numIznos26;
        private C1.Win.C1InputPanel.InputLabel lblIznos27;
        private C1.Win.C1InputPanel.InputNumericBox numIznos27;
        private C1.Win.C1InputPanel.InputLabel lblIznos28;
        private C1.Win.C1InputPanel.InputNumericBox numIznos28;
        private C1.Win.C1InputPanel.InputLabel lblIznos29;
        private C1.Win.C1InputPanel.InputNumericBox numIznos29;
        private C1.Win.C1InputPanel.InputLabel lblIznos30;
        private C1.Win.C1InputPanel.InputNumericBox numIznos30;
        private C1.Win.C1InputPanel.InputLabel lblIznos31;
        private C1.Win.C1InputPanel.InputNumericBox numIznos31;
        private C1.Win.C1InputPanel.InputLabel lblIznos32;
        private C1.Win.C1InputPanel.InputNumericBox numIznos32;
        private C1.Win.C1InputPanel.InputLabel lblIznos33;
        private C1.Win.C1InputPanel.InputNumericBox numIznos33;
        private C1.Win.C1InputPanel.InputLabel lblIznos34;
        private C1.Win.C1InputPanel.InputNumericBox numIznos34;
        private C1.Win.C1InputPanel.InputLabel lblIznos35;
        private C1.Win.C1InputPanel.InputNumericBox numIznos35;
        private C1.Win.C1InputPanel.InputLabel lblIznos36;
        private C1.Win.C1InputPanel.InputNumericBox numIznos36;
        private C1.Win.C1InputPanel.InputLabel lblIznos37;
        private C1.Win.C1InputPanel.InputNumericBox numIznos37;
        private C1.Win.C1InputPanel.InputLabel lblIznos38;
        private C1.Win.C1InputPanel.InputNumericBox numIznos38;
        private C1.Win.C1InputPanel.InputLabel lblIznos39;
        private C1.Win.C1InputPanel.InputNumericBox numIznos39;
        private C1.Win.C1InputPanel.InputLabel lblIznos40;
        private C1.Win.C1InputPanel.InputNumericBox numIznos40;
        private C1.Win.C1InputPanel.InputLabel lblIznos41;
        private C1.Win.C1InputPanel.InputNumericBox numIznos41;
        private C1.Win.C1InputPanel.InputLabel lblIznos42;
        private C1.Win.C1InputPanel.InputNumericBox numIznos42;
        private C1.Win.C1InputPanel.InputLabel lblIznos43;
        private C1.Win.C1InputPanel.InputNumericBox numIznos43;
        private C1.Win.C1InputPanel.InputLabel lblIznos44;
        private C1.Win.C1InputPanel.InputNumericBox numIznos44;
        private C1.Win.C1InputPanel.InputLabel lblIznos45;
        private C1.Win.C1InputPanel.InputNumericBox numIznos45;
        private C1.Win.C1InputPanel.InputLabel lblIznos46;
        private C1.Win.C1InputPanel.InputNumericBox numIznos46;
        private C1.Win.C1InputPanel.InputLabel lblIznos47;
        private C1.Win.C1InputPanel.InputNumericBox numIznos47;
        private C1.Win.C1InputPanel.InputLabel lblIznos48;
        private C1.Win.C1InputPanel.InputNumericBox numIznos48;
        private C1.Win.C1InputPanel.InputLabel lblIznos49;
        private C1.Win.C1InputPanel.InputNumericBox numIznos49;
        private C1.Win.C1InputPanel.InputLabel lblIznos49a;
        private C1.Win.C1InputPanel.InputNumericBox numIznos49a;
        private C1.Win.C1InputPanel.InputLabel lblIznos49b;
        private C1.Win.C1InputPanel.InputNumericBox numIznos49b;
        private C1.Win.C1InputPanel.InputLabel lblIznos49c;
        private C1.Win.C1InputPanel.InputNumericBox numIznos49c;
        private C1.Win.C1InputPanel.InputLabel lblIznos50;
        private C1.Win.C1InputPanel.InputNumericBox numIznos50;
        private C1.Win.C1InputPanel.InputLabel lblIznos51;
        private C1.Win.C1InputPanel.InputNumericBox numIznos51;
        private C1.Win.C1InputPanel.InputLabel lblIznos52;
        private C1.Win.C1InputPanel.InputNumericBox numIznos52;
        private C1.Win.C1InputPanel.InputLabel lblIznos53;
        private C1.Win.C1InputPanel.InputNumericBox numIznos53;
        private C1.Win.C1InputPanel.InputLabel lblIznos54;
        private C1.Win.C1InputPanel.InputNumericBox numIznos54;
        private C1.Win.C1InputPanel.InputLabel lblIznos55;
        private C1.Win.C1InputPanel.InputNumericBox numIznos55;
        private C1.Win.C1InputPanel.InputLabel lblIznos56;
        private C1.Win.C1InputPanel.InputNumericBox numIznos56;
        private C1.Win.C1InputPanel.InputLabel lblIznos57;
        private C1.Win.C1InputPanel.InputNumericBox numIznos57;
        private C1.Win.C1InputPanel.InputLabel lblIznos58;
        private C1.Win.C1InputPanel.InputNumericBox numIznos58;
        private C1.Win.C1InputPanel.InputLabel lblIznos59;
        private C1.Win.C1InputPanel.InputNumericBox numIznos59;
        private C1.Win.C1InputPanel.InputLabel lblIznos60;
        private C1.Win.C1InputPanel.InputNumericBox numIznos60;
        private C1.Win.C1InputPanel.InputLabel lblIznos61;
        private C1.Win.C1InputPanel.InputNumericBox numIznos61;
        private C1.Win.C1InputPanel.InputLabel lblIznos62;
        private C1.Win.C1InputPanel.InputNumericBox numIznos62;
        private C1.Win.C1InputPanel.InputLabel lblBrojDokumentaOrgId;
        private C1.Win.C1InputPanel.InputTextBox txtBrojDokumentaOrgId;
        private C1.Win.C1InputPanel.InputLabel lblBrojDokumentaRbr;
        private C1.Win.C1InputPanel.InputNumericBox numBrojDokumentaRbr;
        private C1.Win.C1InputPanel.InputCheckBox chkBrojDokumentaRbrSpecified;
        private C1.Win.C1InputPanel.InputLabel lblBrojDokumentaGodina;
        private C1.Win.C1InputPanel.InputTextBox txtBrojDokumentaGodina;
        private C1.Win.C1InputPanel.InputLabel lblAkcija;
        private C1.Win.C1InputPanel.InputTextBox txtAkcija;
        private System.Windows.Forms.CheckBox chkPreracunajAope;
        private System.Windows.Forms.Label lblNazivFirme;
    }
}
