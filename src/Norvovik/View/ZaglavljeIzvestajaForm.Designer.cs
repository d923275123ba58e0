namespace Norvovik.View
{
    partial class ZaglavljeIzvestajaForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZaglavljeIzvestajaForm));
            this.zaglavljeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.c1ZaglavljeInputPanel = new C1.Win.C1InputPanel.C1InputPanel();
            this.hdrZaglavljeIzvestaja = new C1.Win.C1InputPanel.InputGroupHeader();
            this.navZaglavljeIzvestaja = new C1.Win.C1InputPanel.InputDataNavigator();
            this.sepLine = new C1.Win.C1InputPanel.InputSeparator();
            this.inputGroupPeriod = new C1.Win.C1InputPanel.InputGroupHeader();
            this.lblGodina = new C1.Win.C1InputPanel.InputLabel();
            this.txtGodina = new C1.Win.C1InputPanel.InputTextBox();
            this.lblDatumOd = new C1.Win.C1InputPanel.InputLabel();
            this.dtpDatumOd = new C1.Win.C1InputPanel.InputDatePicker();
            this.lblDatumDo = new C1.Win.C1InputPanel.InputLabel();
            this.dtpDatumDo = new C1.Win.C1InputPanel.InputDatePicker();
            this.inputGroupFirma = new C1.Win.C1InputPanel.InputGroupHeader();
            this.lblMaticniBroj = new C1.Win.C1InputPanel.InputLabel();
            this.txtMaticniBroj = new C1.Win.C1InputPanel.InputTextBox();
            this.lblNazivObveznika = new C1.Win.C1InputPanel.InputLabel();
            this.txtNazivObveznika = new C1.Win.C1InputPanel.InputTextBox();
            this.lblSjedisteObveznika = new C1.Win.C1InputPanel.InputLabel();
            this.txtSjedisteObveznika = new C1.Win.C1InputPanel.InputTextBox();
            this.lblSifraDjelatnosti = new C1.Win.C1InputPanel.InputLabel();
            this.txtSifraDjelatnosti = new C1.Win.C1InputPanel.InputTextBox();
            this.inputLabel3 = new C1.Win.C1InputPanel.InputLabel();
            this.txtTelefonObveznika = new C1.Win.C1InputPanel.InputTextBox();
            this.inputLabel4 = new C1.Win.C1InputPanel.InputLabel();
            this.txtKontaktEmailObveznika = new C1.Win.C1InputPanel.InputTextBox();
            this.inputLabel6 = new C1.Win.C1InputPanel.InputLabel();
            this.txtAdresaObveznika = new C1.Win.C1InputPanel.InputTextBox();
            this.inputCheckBox1 = new C1.Win.C1InputPanel.InputCheckBox();
            this.inputGroupLiceKojeSastavlja = new C1.Win.C1InputPanel.InputGroupHeader();
            this.inputLabel1 = new C1.Win.C1InputPanel.InputLabel();
            this.lblLiceKojeSastavljaIskazNaziv = new C1.Win.C1InputPanel.InputLabel();
            this.txtLiceKojeSastavljaIskazNaziv = new C1.Win.C1InputPanel.InputTextBox();
            this.lblLiceKojeSastavljaIskazEmail = new C1.Win.C1InputPanel.InputLabel();
            this.txtLiceKojeSastavljaIskazEmail = new C1.Win.C1InputPanel.InputTextBox();
            this.lblLiceKojeSastavljaIskazJmbg = new C1.Win.C1InputPanel.InputLabel();
            this.txtLiceKojeSastavljaIskazJmbg = new C1.Win.C1InputPanel.InputTextBox();
            this.inputLabel2 = new C1.Win.C1InputPanel.InputLabel();
            this.lblOdgovornoLiceIme = new C1.Win.C1InputPanel.InputLabel();
            this.txtOdgovornoLiceIme = new C1.Win.C1InputPanel.InputTextBox();
            this.lblOdgovornoLicePrezime = new C1.Win.C1InputPanel.InputLabel();
            this.txtOdgovornoLicePrezime = new C1.Win.C1InputPanel.InputTextBox();
            this.lblOdgovornoLiceJmbg = new C1.Win.C1InputPanel.InputLabel();
            this.txtOdgovornoLiceJmbg = new C1.Win.C1InputPanel.InputTextBox();
            this.inputLabel5 = new C1.Win.C1InputPanel.InputLabel();
            this.inputTextBox3 = new C1.Win.C1InputPanel.InputTextBox();
            this.inputGroupDno = new C1.Win.C1InputPanel.InputGroupHeader();
            this.chkKonsolidovani = new C1.Win.C1InputPanel.InputCheckBox();
            this.lblTipPromjene = new C1.Win.C1InputPanel.InputLabel();
            this.cmbTipPromjene = new C1.Win.C1InputPanel.InputComboBox();
            this.inputOption3 = new C1.Win.C1InputPanel.InputOption();
            this.inputOption4 = new C1.Win.C1InputPanel.InputOption();
            this.inputOption5 = new C1.Win.C1InputPanel.InputOption();
            this.inputOption6 = new C1.Win.C1InputPanel.InputOption();
            this.inputOption7 = new C1.Win.C1InputPanel.InputOption();
            this.inputOption8 = new C1.Win.C1InputPanel.InputOption();
            this.lblMetodaZaIskazOTokovimaGotovine = new C1.Win.C1InputPanel.InputLabel();
            this.cmbMetodaZaIskazOTokovimaGotovine = new C1.Win.C1InputPanel.InputComboBox();
            this.inputOption1 = new C1.Win.C1InputPanel.InputOption();
            this.inputOption2 = new C1.Win.C1InputPanel.InputOption();
            this.lblFinansijskiIzvestajSastavljenNaDan = new C1.Win.C1InputPanel.InputLabel();
            this.dtpFinansijskiIzvestajSastavljenNaDan = new C1.Win.C1InputPanel.InputDatePicker();
            this.btnSnimi = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnProveriPib = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.zaglavljeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1ZaglavljeInputPanel)).BeginInit();
            this.SuspendLayout();
            // 
            // zaglavljeBindingSource
            // 
            this.zaglavljeBindingSource.AllowNew = false;
            this.zaglavljeBindingSource.DataSource = typeof(Norvovik.Taxis.Model.BilansZaglavlje);
            // 
            // c1ZaglavljeInputPanel
            // 
            this.c1ZaglavljeInputPanel.AutoSizeElement = C1.Framework.AutoSizeElement.Both;
            this.c1ZaglavljeInputPanel.DataSource = this.zaglavljeBindingSource;
            this.c1ZaglavljeInputPanel.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.c1ZaglavljeInputPanel.Items.Add(this.hdrZaglavljeIzvestaja);
            this.c1ZaglavljeInputPanel.Items.Add(this.navZaglavljeIzvestaja);
            this.c1ZaglavljeInputPanel.Items.Add(this.sepLine);
            this.c1ZaglavljeInputPanel.Items.Add(this.inputGroupPeriod);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblGodina);
            this.c1ZaglavljeInputPanel.Items.Add(this.txtGodina);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblDatumOd);
            this.c1ZaglavljeInputPanel.Items.Add(this.dtpDatumOd);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblDatumDo);
            this.c1ZaglavljeInputPanel.Items.Add(this.dtpDatumDo);
            this.c1ZaglavljeInputPanel.Items.Add(this.inputGroupFirma);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblMaticniBroj);
            this.c1ZaglavljeInputPanel.Items.Add(this.txtMaticniBroj);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblNazivObveznika);
            this.c1ZaglavljeInputPanel.Items.Add(this.txtNazivObveznika);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblSjedisteObveznika);
            this.c1ZaglavljeInputPanel.Items.Add(this.txtSjedisteObveznika);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblSifraDjelatnosti);
            this.c1ZaglavljeInputPanel.Items.Add(this.txtSifraDjelatnosti);
            this.c1ZaglavljeInputPanel.Items.Add(this.inputLabel3);
            this.c1ZaglavljeInputPanel.Items.Add(this.txtTelefonObveznika);
            this.c1ZaglavljeInputPanel.Items.Add(this.inputLabel4);
            this.c1ZaglavljeInputPanel.Items.Add(this.txtKontaktEmailObveznika);
            this.c1ZaglavljeInputPanel.Items.Add(this.inputLabel6);
            this.c1ZaglavljeInputPanel.Items.Add(this.txtAdresaObveznika);
            this.c1ZaglavljeInputPanel.Items.Add(this.inputCheckBox1);
            this.c1ZaglavljeInputPanel.Items.Add(this.inputGroupLiceKojeSastavlja);
            this.c1ZaglavljeInputPanel.Items.Add(this.inputLabel1);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblLiceKojeSastavljaIskazNaziv);
            this.c1ZaglavljeInputPanel.Items.Add(this.txtLiceKojeSastavljaIskazNaziv);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblLiceKojeSastavljaIskazEmail);
            this.c1ZaglavljeInputPanel.Items.Add(this.txtLiceKojeSastavljaIskazEmail);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblLiceKojeSastavljaIskazJmbg);
            this.c1ZaglavljeInputPanel.Items.Add(this.txtLiceKojeSastavljaIskazJmbg);
            this.c1ZaglavljeInputPanel.Items.Add(this.inputLabel2);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblOdgovornoLiceIme);
            this.c1ZaglavljeInputPanel.Items.Add(this.txtOdgovornoLiceIme);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblOdgovornoLicePrezime);
            this.c1ZaglavljeInputPanel.Items.Add(this.txtOdgovornoLicePrezime);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblOdgovornoLiceJmbg);
            this.c1ZaglavljeInputPanel.Items.Add(this.txtOdgovornoLiceJmbg);
            this.c1ZaglavljeInputPanel.Items.Add(this.inputLabel5);
            this.c1ZaglavljeInputPanel.Items.Add(this.inputTextBox3);
            this.c1ZaglavljeInputPanel.Items.Add(this.inputGroupDno);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblFinansijskiIzvestajSastavljenNaDan);
            this.c1ZaglavljeInputPanel.Items.Add(this.dtpFinansijskiIzvestajSastavljenNaDan);
            this.c1ZaglavljeInputPanel.Items.Add(this.chkKonsolidovani);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblTipPromjene);
            this.c1ZaglavljeInputPanel.Items.Add(this.cmbTipPromjene);
            this.c1ZaglavljeInputPanel.Items.Add(this.lblMetodaZaIskazOTokovimaGotovine);
            this.c1ZaglavljeInputPanel.Items.Add(this.cmbMetodaZaIskazOTokovimaGotovine);
            this.c1ZaglavljeInputPanel.Location = new System.Drawing.Point(0, 0);
            this.c1ZaglavljeInputPanel.Name = "c1ZaglavljeInputPanel";
            this.c1ZaglavljeInputPanel.Size = new System.Drawing.Size(861, 522);
            this.c1ZaglavljeInputPanel.TabIndex = 0;
            // 
            // hdrZaglavljeIzvestaja
            // 
            this.hdrZaglavljeIzvestaja.Name = "hdrZaglavljeIzvestaja";
            this.hdrZaglavljeIzvestaja.Text = "&Zaglavlje Finansijskih Iskaza";
            // 
            // navZaglavljeIzvestaja
            // 
            this.navZaglavljeIzvestaja.AddNewImage = ((System.Drawing.Image)(resources.GetObject("navZaglavljeIzvestaja.AddNewImage")));
            this.navZaglavljeIzvestaja.AddNewToolTip = "Add New";
            this.navZaglavljeIzvestaja.ApplyImage = ((System.Drawing.Image)(resources.GetObject("navZaglavljeIzvestaja.ApplyImage")));
            this.navZaglavljeIzvestaja.ApplyToolTip = "Apply Changes";
            this.navZaglavljeIzvestaja.CancelImage = ((System.Drawing.Image)(resources.GetObject("navZaglavljeIzvestaja.CancelImage")));
            this.navZaglavljeIzvestaja.CancelToolTip = "Cancel Changes";
            this.navZaglavljeIzvestaja.DataSource = this.zaglavljeBindingSource;
            this.navZaglavljeIzvestaja.DeleteImage = ((System.Drawing.Image)(resources.GetObject("navZaglavljeIzvestaja.DeleteImage")));
            this.navZaglavljeIzvestaja.DeleteToolTip = "Delete";
            this.navZaglavljeIzvestaja.EditImage = ((System.Drawing.Image)(resources.GetObject("navZaglavljeIzvestaja.EditImage")));
            this.navZaglavljeIzvestaja.EditToolTip = "Edit";
            this.navZaglavljeIzvestaja.MoveFirstImage = ((System.Drawing.Image)(resources.GetObject("navZaglavljeIzvestaja.MoveFirstImage")));
            this.navZaglavljeIzvestaja.MoveFirstToolTip = "Move First";
            this.navZaglavljeIzvestaja.MoveLastImage = ((System.Drawing.Image)(resources.GetObject("navZaglavljeIzvestaja.MoveLastImage")));
            this.navZaglavljeIzvestaja.MoveLastToolTip = "Move Last";
            this.navZaglavljeIzvestaja.MoveNextImage = ((System.Drawing.Image)(resources.GetObject("navZaglavljeIzvestaja.MoveNextImage")));
            this.navZaglavljeIzvestaja.MoveNextToolTip = "Move Next";
            this.navZaglavljeIzvestaja.MovePreviousImage = ((System.Drawing.Image)(resources.GetObject("navZaglavljeIzvestaja.MovePreviousImage")));
            this.navZaglavljeIzvestaja.MovePreviousToolTip = "Move Previous";
            this.navZaglavljeIzvestaja.Name = "navZaglavljeIzvestaja";
            this.navZaglavljeIzvestaja.NavigatorItems = C1.Win.C1InputPanel.InputNavigatorItems.MoveFirst
                | C1.Win.C1InputPanel.InputNavigatorItems.MovePrevious
                | C1.Win.C1InputPanel.InputNavigatorItems.Position
                | C1.Win.C1InputPanel.InputNavigatorItems.MoveNext
                | C1.Win.C1InputPanel.InputNavigatorItems.MoveLast
                | C1.Win.C1InputPanel.InputNavigatorItems.AddNew
                | C1.Win.C1InputPanel.InputNavigatorItems.Apply
                | C1.Win.C1InputPanel.InputNavigatorItems.Cancel;
            this.navZaglavljeIzvestaja.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.navZaglavljeIzvestaja.ReloadImage = ((System.Drawing.Image)(resources.GetObject("navZaglavljeIzvestaja.ReloadImage")));
            this.navZaglavljeIzvestaja.ReloadToolTip = "Reload Data";
            this.navZaglavljeIzvestaja.SaveImage = ((System.Drawing.Image)(resources.GetObject("navZaglavljeIzvestaja.SaveImage")));
            this.navZaglavljeIzvestaja.SaveToolTip = "Save Data";
            // 
            // sepLine
            // 
            this.sepLine.Height = 11;
            this.sepLine.Name = "sepLine";
            this.sepLine.Width = 841;
            // 
            // inputGroupPeriod
            // 
            this.inputGroupPeriod.Name = "inputGroupPeriod";
            this.inputGroupPeriod.Text = "Period Iskaza";
            // 
            // lblGodina
            // 
            this.lblGodina.HorizontalAlign = C1.Win.C1InputPanel.InputContentAlignment.Far;
            this.lblGodina.Name = "lblGodina";
            this.lblGodina.Text = "&Godina:";
            this.lblGodina.Width = 110;
            // 
            // txtGodina
            // 
            this.txtGodina.Break = C1.Win.C1InputPanel.BreakType.None;
            this.txtGodina.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.zaglavljeBindingSource, "Godina", true));
            this.txtGodina.MaxLength = 4;
            this.txtGodina.Name = "txtGodina";
            // 
            // lblDatumOd
            // 
            this.lblDatumOd.HorizontalAlign = C1.Win.C1InputPanel.InputContentAlignment.Far;
            this.lblDatumOd.Name = "lblDatumOd";
            this.lblDatumOd.Text = "Datum &Od:";
            this.lblDatumOd.Width = 110;
            // 
            // dtpDatumOd
            // 
            this.dtpDatumOd.Break = C1.Win.C1InputPanel.BreakType.None;
            this.dtpDatumOd.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.zaglavljeBindingSource, "DatumOd", true));
            this.dtpDatumOd.Name = "dtpDatumOd";
            // 
            // lblDatumDo
            // 
            this.lblDatumDo.HorizontalAlign = C1.Win.C1InputPanel.InputContentAlignment.Far;
            this.lblDatumDo.Name = "lblDatumDo";
            this.lblDatumDo.Text = "&Datum Do:";
            this.lblDatumDo.Width = 100;
            // 
            // dtpDatumDo
            // 
            this.dtpDatumDo.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.zaglavljeBindingSource, "DatumDo", true));
            this.dtpDatumDo.Name = "dtpDatumDo";
            // 
            // inputGroupFirma
            // 
            this.inputGroupFirma.Name = "inputGroupFirma";
            this.inputGroupFirma.Text = "Podaci o obvezniku";
            // 
            // lblMaticniBroj
            // 
            this.lblMaticniBroj.Name = "lblMaticniBroj";
            this.lblMaticniBroj.Text = "&Maticni Broj:";
            this.lblMaticniBroj.Width = 110;
            // 
            // txtMaticniBroj
            // 
            this.txtMaticniBroj.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.zaglavljeBindingSource, "MaticniBroj", true));
            this.txtMaticniBroj.MaxLength = 13;
            this.txtMaticniBroj.Name = "txtMaticniBroj";
            this.txtMaticniBroj.Width = 200;
            // 
            // lblNazivObveznika
            // 
            this.lblNazivObveznika.Name = "lblNazivObveznika";
            this.lblNazivObveznika.Text = "&Naziv Obveznika:";
            this.lblNazivObveznika.Width = 110;
            // 
            // txtNazivObveznika
            // 
            this.txtNazivObveznika.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.zaglavljeBindingSource, "NazivObveznika", true));
            this.txtNazivObveznika.Name = "txtNazivObveznika";
            this.txtNazivObveznika.Width = 200;
            // 
            // lblSjedisteObveznika
            // 
            this.lblSjedisteObveznika.Name = "lblSjedisteObveznika";
            this.lblSjedisteObveznika.Text = "Sj&ediste Obveznika:";
            this.lblSjedisteObveznika.Width = 110;
            // 
            // txtSjedisteObveznika
            // 
            this.txtSjedisteObveznika.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.zaglavljeBindingSource, "SjedisteObveznika", true));
            this.txtSjedisteObveznika.Name = "txtSjedisteObveznika";
            this.txtSjedisteObveznika.Width = 200;
            // 
            // lblSifraDjelatnosti
            // 
            this.lblSifraDjelatnosti.Name = "lblSifraDjelatnosti";
            this.lblSifraDjelatnosti.Text = "Sif&ra Djelatnosti:";
            this.lblSifraDjelatnosti.Width = 110;
            // 
            // txtSifraDjelatnosti
            // 
            this.txtSifraDjelatnosti.Break = C1.Win.C1InputPanel.BreakType.Column;
            this.txtSifraDjelatnosti.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.zaglavljeBindingSource, "SifraDjelatnosti", true));
            this.txtSifraDjelatnosti.MaxLength = 6;
            this.txtSifraDjelatnosti.Name = "txtSifraDjelatnosti";
            this.txtSifraDjelatnosti.Width = 200;
            // 
            // inputLabel3
            // 
            this.inputLabel3.Name = "inputLabel3";
            this.inputLabel3.Text = "Telefon";
            this.inputLabel3.Width = 110;
            // 
            // txtTelefonObveznika
            // 
            this.txtTelefonObveznika.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.zaglavljeBindingSource, "Telefon", true));
            this.txtTelefonObveznika.MaxLength = 50;
            this.txtTelefonObveznika.Name = "txtTelefonObveznika";
            this.txtTelefonObveznika.Width = 200;
            // 
            // inputLabel4
            // 
            this.inputLabel4.Name = "inputLabel4";
            this.inputLabel4.Text = "Kontakt EMail";
            this.inputLabel4.Width = 110;
            // 
            // txtKontaktEmailObveznika
            // 
            this.txtKontaktEmailObveznika.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.zaglavljeBindingSource, "KontaktEmail", true));
            this.txtKontaktEmailObveznika.MaxLength = 50;
            this.txtKontaktEmailObveznika.Name = "txtKontaktEmailObveznika";
            this.txtKontaktEmailObveznika.Width = 200;
            // 
            // inputLabel6
            // 
            this.inputLabel6.Name = "inputLabel6";
            this.inputLabel6.Text = "Adresa";
            this.inputLabel6.Width = 110;
            // 
            // txtAdresaObveznika
            // 
            this.txtAdresaObveznika.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.zaglavljeBindingSource, "Adresa", true));
            this.txtAdresaObveznika.MaxLength = 50;
            this.txtAdresaObveznika.Name = "txtAdresaObveznika";
            this.txtAdresaObveznika.Width = 200;
            // 
            // inputCheckBox1
            // 
            this.inputCheckBox1.Break = C1.Win.C1InputPanel.BreakType.Group;
            this.inputCheckBox1.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.zaglavljeBindingSource, "Rezident", true));
            this.inputCheckBox1.Name = "inputCheckBox1";
            this.inputCheckBox1.Text = "&Rezident";
            this.inputCheckBox1.CheckedChanged += new System.EventHandler(this.inputCheckBox1_CheckedChanged);
            // 
            // inputGroupLiceKojeSastavlja
            // 
            this.inputGroupLiceKojeSastavlja.Name = "inputGroupLiceKojeSastavlja";
            // 
            // inputLabel1
            // 
            this.inputLabel1.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.inputLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.inputLabel1.Name = "inputLabel1";
            this.inputLabel1.Text = "Lice koje je odgovorno za sastavljanje finansijskih iskaza";
            // 
            // lblLiceKojeSastavljaIskazNaziv
            // 
            this.lblLiceKojeSastavljaIskazNaziv.Name = "lblLiceKojeSastavljaIskazNaziv";
            this.lblLiceKojeSastavljaIskazNaziv.Text = "Ime i prezime";
            this.lblLiceKojeSastavljaIskazNaziv.Width = 110;
            // 
            // txtLiceKojeSastavljaIskazNaziv
            // 
            this.txtLiceKojeSastavljaIskazNaziv.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.zaglavljeBindingSource, "LiceKojeSastavljaIskazNaziv", true));
            this.txtLiceKojeSastavljaIskazNaziv.Name = "txtLiceKojeSastavljaIskazNaziv";
            this.txtLiceKojeSastavljaIskazNaziv.Width = 200;
            // 
            // lblLiceKojeSastavljaIskazEmail
            // 
            this.lblLiceKojeSastavljaIskazEmail.Name = "lblLiceKojeSastavljaIskazEmail";
            this.lblLiceKojeSastavljaIskazEmail.Text = "E-mail";
            this.lblLiceKojeSastavljaIskazEmail.Width = 110;
            // 
            // txtLiceKojeSastavljaIskazEmail
            // 
            this.txtLiceKojeSastavljaIskazEmail.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.zaglavljeBindingSource, "LiceKojeSastavljaIskazEmail", true));
            this.txtLiceKojeSastavljaIskazEmail.Name = "txtLiceKojeSastavljaIskazEmail";
            this.txtLiceKojeSastavljaIskazEmail.Width = 200;
            // 
            // lblLiceKojeSastavljaIskazJmbg
            // 
            this.lblLiceKojeSastavljaIskazJmbg.Name = "lblLiceKojeSastavljaIskazJmbg";
            this.lblLiceKojeSastavljaIskazJmbg.Text = "JMBG";
            this.lblLiceKojeSastavljaIskazJmbg.Width = 110;
            // 
            // txtLiceKojeSastavljaIskazJmbg
            // 
            this.txtLiceKojeSastavljaIskazJmbg.Break = C1.Win.C1InputPanel.BreakType.Column;
            this.txtLiceKojeSastavljaIskazJmbg.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.zaglavljeBindingSource, "LiceKojeSastavljaIskazJmbg", true));
            this.txtLiceKojeSastavljaIskazJmbg.MaxLength = 13;
            this.txtLiceKojeSastavljaIskazJmbg.Name = "txtLiceKojeSastavljaIskazJmbg";
            this.txtLiceKojeSastavljaIskazJmbg.Width = 200;
            // 
            // inputLabel2
            // 
            this.inputLabel2.Break = C1.Win.C1InputPanel.BreakType.Row;
            this.inputLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.inputLabel2.HorizontalAlign = C1.Win.C1InputPanel.InputContentAlignment.Far;
            this.inputLabel2.Name = "inputLabel2";
            this.inputLabel2.Text = "Odgovorno lice";
            this.inputLabel2.Width = 110;
            // 
            // lblOdgovornoLiceIme
            // 
            this.lblOdgovornoLiceIme.HorizontalAlign = C1.Win.C1InputPanel.InputContentAlignment.Far;
            this.lblOdgovornoLiceIme.Name = "lblOdgovornoLiceIme";
            this.lblOdgovornoLiceIme.Text = "Ime:";
            this.lblOdgovornoLiceIme.Width = 110;
            // 
            // txtOdgovornoLiceIme
            // 
            this.txtOdgovornoLiceIme.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.zaglavljeBindingSource, "OdgovornoLiceIme", true));
            this.txtOdgovornoLiceIme.Name = "txtOdgovornoLiceIme";
            this.txtOdgovornoLiceIme.Width = 200;
            // 
            // lblOdgovornoLicePrezime
            // 
            this.lblOdgovornoLicePrezime.HorizontalAlign = C1.Win.C1InputPanel.InputContentAlignment.Far;
            this.lblOdgovornoLicePrezime.Name = "lblOdgovornoLicePrezime";
            this.lblOdgovornoLicePrezime.Text = "&Prezime:";
            this.lblOdgovornoLicePrezime.VerticalAlign = C1.Win.C1InputPanel.InputContentAlignment.Far;
            this.lblOdgovornoLicePrezime.Width = 110;
            // 
            // txtOdgovornoLicePrezime
            // 
            this.txtOdgovornoLicePrezime.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.zaglavljeBindingSource, "OdgovornoLicePrezime", true));
            this.txtOdgovornoLicePrezime.Name = "txtOdgovornoLicePrezime";
            this.txtOdgovornoLicePrezime.Width = 200;
            // 
            // lblOdgovornoLiceJmbg
            // 
            this.lblOdgovornoLiceJmbg.HorizontalAlign = C1.Win.C1InputPanel.InputContentAlignment.Far;
            this.lblOdgovornoLiceJmbg.Name = "lblOdgovornoLiceJmbg";
            this.lblOdgovornoLiceJmbg.Text = "&Jmbg:";
            this.lblOdgovornoLiceJmbg.VerticalAlign = C1.Win.C1InputPanel.InputContentAlignment.Far;
            this.lblOdgovornoLiceJmbg.Width = 110;
            // 
            // txtOdgovornoLiceJmbg
            // 
            this.txtOdgovornoLiceJmbg.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.zaglavljeBindingSource, "OdgovornoLiceJmbg", true));
            this.txtOdgovornoLiceJmbg.MaxLength = 13;
            this.txtOdgovornoLiceJmbg.Name = "txtOdgovornoLiceJmbg";
            this.txtOdgovornoLiceJmbg.Width = 200;
            // 
            // inputLabel5
            // 
            this.inputLabel5.HorizontalAlign = C1.Win.C1InputPanel.InputContentAlignment.Far;
            this.inputLabel5.Name = "inputLabel5";
            this.inputLabel5.Text = "Kontakt Telefon";
            this.inputLabel5.Width = 110;
            // 
            // inputTextBox3
            // 
            this.inputTextBox3.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.zaglavljeBindingSource, "KontaktTelefon", true));
            this.inputTextBox3.MaxLength = 50;
            this.inputTextBox3.Name = "inputTextBox3";
            this.inputTextBox3.Width = 200;
            // 
            // inputGroupDno
            // 
            this.inputGroupDno.Name = "inputGroupDno";
            this.inputGroupDno.Text = "Opcije";
            // 
            // chkKonsolidovani
            // 
            this.chkKonsolidovani.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.zaglavljeBindingSource, "Konsolidovani", true));
            this.chkKonsolidovani.Name = "chkKonsolidovani";
            this.chkKonsolidovani.Text = "&Konsolidovani";
            // 
            // lblTipPromjene
            // 
            this.lblTipPromjene.Name = "lblTipPromjene";
            this.lblTipPromjene.Text = "Tip Promjene:";
            this.lblTipPromjene.Width = 209;
            // 
            // cmbTipPromjene
            // 
            this.cmbTipPromjene.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.zaglavljeBindingSource, "TipPromjene", true));
            this.cmbTipPromjene.DropDownStyle = C1.Win.C1InputPanel.InputComboBoxStyle.DropDownList;
            this.cmbTipPromjene.Items.Add(this.inputOption3);
            this.cmbTipPromjene.Items.Add(this.inputOption4);
            this.cmbTipPromjene.Items.Add(this.inputOption5);
            this.cmbTipPromjene.Items.Add(this.inputOption6);
            this.cmbTipPromjene.Items.Add(this.inputOption7);
            this.cmbTipPromjene.Items.Add(this.inputOption8);
            this.cmbTipPromjene.Name = "cmbTipPromjene";
            this.cmbTipPromjene.Width = 200;
            // 
            // inputOption3
            // 
            this.inputOption3.Name = "inputOption3";
            this.inputOption3.Text = "Nema";
            // 
            // inputOption4
            // 
            this.inputOption4.Name = "inputOption4";
            this.inputOption4.Text = "StatusnaPromjena";
            // 
            // inputOption5
            // 
            this.inputOption5.Name = "inputOption5";
            this.inputOption5.Text = "Stecaj";
            // 
            // inputOption6
            // 
            this.inputOption6.Name = "inputOption6";
            this.inputOption6.Text = "Likvidacija";
            // 
            // inputOption7
            // 
            this.inputOption7.Name = "inputOption7";
            this.inputOption7.Text = "Novoosnovani";
            // 
            // inputOption8
            // 
            this.inputOption8.Name = "inputOption8";
            this.inputOption8.Text = "Novokonsolidovani";
            // 
            // lblMetodaZaIskazOTokovimaGotovine
            // 
            this.lblMetodaZaIskazOTokovimaGotovine.Name = "lblMetodaZaIskazOTokovimaGotovine";
            this.lblMetodaZaIskazOTokovimaGotovine.Text = "Metoda Za Iskaz O&Tokovima Gotovine:";
            this.lblMetodaZaIskazOTokovimaGotovine.Width = 209;
            // 
            // cmbMetodaZaIskazOTokovimaGotovine
            // 
            this.cmbMetodaZaIskazOTokovimaGotovine.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.zaglavljeBindingSource, "MetodaZaIskazOTokovimaGotovine", true));
            this.cmbMetodaZaIskazOTokovimaGotovine.DropDownStyle = C1.Win.C1InputPanel.InputComboBoxStyle.DropDownList;
            this.cmbMetodaZaIskazOTokovimaGotovine.Items.Add(this.inputOption1);
            this.cmbMetodaZaIskazOTokovimaGotovine.Items.Add(this.inputOption2);
            this.cmbMetodaZaIskazOTokovimaGotovine.Name = "cmbMetodaZaIskazOTokovimaGotovine";
            this.cmbMetodaZaIskazOTokovimaGotovine.Width = 200;
            // 
            // inputOption1
            // 
            this.inputOption1.Name = "inputOption1";
            this.inputOption1.Text = "DirektnaMetoda";
            // 
            // inputOption2
            // 
            this.inputOption2.Name = "inputOption2";
            this.inputOption2.Text = "IndirektnaMetoda";
            // 
            // lblFinansijskiIzvestajSastavljenNaDan
            // 
            this.lblFinansijskiIzvestajSastavljenNaDan.Name = "lblFinansijskiIzvestajSastavljenNaDan";
            this.lblFinansijskiIzvestajSastavljenNaDan.Text = "&Finansijski Izvestaj Sastavljen Na Dan:";
            this.lblFinansijskiIzvestajSastavljenNaDan.Width = 209;
            // 
            // dtpFinansijskiIzvestajSastavljenNaDan
            // 
            this.dtpFinansijskiIzvestajSastavljenNaDan.Break = C1.Win.C1InputPanel.BreakType.None;
            this.dtpFinansijskiIzvestajSastavljenNaDan.DataBindings.Add(new System.Windows.Forms.Binding("BoundValue", this.zaglavljeBindingSource, "FinansijskiIzvestajSastavljenNaDan", true));
            this.dtpFinansijskiIzvestajSastavljenNaDan.Name = "dtpFinansijskiIzvestajSastavljenNaDan";
            // 
            // btnSnimi
            // 
            this.btnSnimi.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSnimi.Location = new System.Drawing.Point(596, 531);
            this.btnSnimi.Name = "btnSnimi";
            this.btnSnimi.Size = new System.Drawing.Size(135, 40);
            this.btnSnimi.TabIndex = 1;
            this.btnSnimi.Text = "Sačuvaj";
            this.btnSnimi.UseVisualStyleBackColor = true;
            this.btnSnimi.Click += new System.EventHandler(this.btnSnimi_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(750, 531);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(111, 40);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Otkaži";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnProveriPib
            // 
            this.btnProveriPib.Location = new System.Drawing.Point(221, 531);
            this.btnProveriPib.Name = "btnProveriPib";
            this.btnProveriPib.Size = new System.Drawing.Size(111, 40);
            this.btnProveriPib.TabIndex = 3;
            this.btnProveriPib.Text = "Proveri PIB";
            this.btnProveriPib.UseVisualStyleBackColor = true;
            this.btnProveriPib.Click += new System.EventHandler(this.btnProveriPib_Click);
            // 
            // ZaglavljeIzvestajaForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(873, 583);
            this.Controls.Add(this.btnProveriPib);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSnimi);
            this.Controls.Add(this.c1ZaglavljeInputPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ZaglavljeIzvestajaForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Zaglavlje Izveštaja";
            ((System.ComponentModel.ISupportInitialize)(this.zaglavljeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1ZaglavljeInputPanel)).EndInit();
            this.ResumeLayout(false);

        }

        private C1.Win.C1InputPanel.C1InputPanel c1ZaglavljeInputPanel;
        private C1.Win.C1InputPanel.InputGroupHeader hdrZaglavljeIzvestaja;
        private C1.Win.C1InputPanel.InputDataNavigator navZaglavljeIzvestaja;
        private C1.Win.C1InputPanel.InputSeparator sepLine;
        private C1.Win.C1InputPanel.InputLabel lblMaticniBroj;
        private C1.Win.C1InputPanel.InputTextBox txtMaticniBroj;
        private C1.Win.C1InputPanel.InputLabel lblNazivObveznika;
        private C1.Win.C1InputPanel.InputTextBox txtNazivObveznika;
        private C1.Win.C1InputPanel.InputLabel lblSjedisteObveznika;
        private C1.Win.C1InputPanel.InputTextBox txtSjedisteObveznika;
        private C1.Win.C1InputPanel.InputLabel lblSifraDjelatnosti;
        private C1.Win.C1InputPanel.InputTextBox txtSifraDjelatnosti;
        private C1.Win.C1InputPanel.InputLabel lblGodina;
        private C1.Win.C1InputPanel.InputTextBox txtGodina;
        private C1.Win.C1InputPanel.InputLabel lblDatumDo;
        private C1.Win.C1InputPanel.InputDatePicker dtpDatumDo;
        private C1.Win.C1InputPanel.InputLabel lblDatumOd;
        private C1.Win.C1InputPanel.InputDatePicker dtpDatumOd;
        private C1.Win.C1InputPanel.InputLabel lblFinansijskiIzvestajSastavljenNaDan;
        private C1.Win.C1InputPanel.InputDatePicker dtpFinansijskiIzvestajSastavljenNaDan;
        private C1.Win.C1InputPanel.InputCheckBox chkKonsolidovani;
        private C1.Win.C1InputPanel.InputLabel lblLiceKojeSastavljaIskazEmail;
        private C1.Win.C1InputPanel.InputTextBox txtLiceKojeSastavljaIskazEmail;
        private C1.Win.C1InputPanel.InputLabel lblLiceKojeSastavljaIskazJmbg;
        private C1.Win.C1InputPanel.InputTextBox txtLiceKojeSastavljaIskazJmbg;
        private C1.Win.C1InputPanel.InputLabel lblLiceKojeSastavljaIskazNaziv;
        private C1.Win.C1InputPanel.InputTextBox txtLiceKojeSastavljaIskazNaziv;
        private C1.Win.C1InputPanel.InputLabel lblMetodaZaIskazOTokovimaGotovine;
        private C1.Win.C1InputPanel.InputComboBox cmbMetodaZaIskazOTokovimaGotovine;
        private C1.Win.C1InputPanel.InputOption inputOption1;
        private C1.Win.C1InputPanel.InputOption inputOption2;
        private C1.Win.C1InputPanel.InputLabel lblOdgovornoLiceIme;
        private C1.Win.C1InputPanel.InputTextBox txtOdgovornoLiceIme;
        private C1.Win.C1InputPanel.InputLabel lblOdgovornoLiceJmbg;
        private C1.Win.C1InputPanel.InputTextBox txtOdgovornoLiceJmbg;
        private C1.Win.C1InputPanel.InputLabel lblOdgovornoLicePrezime;
        private C1.Win.C1InputPanel.InputTextBox txtOdgovornoLicePrezime;
        private C1.Win.C1InputPanel.InputLabel lblTipPromjene;
        private C1.Win.C1InputPanel.InputComboBox cmbTipPromjene;
        private C1.Win.C1InputPanel.InputOption inputOption3;
        private C1.Win.C1InputPanel.InputOption inputOption4;
        private C1.Win.C1InputPanel.InputOption inputOption5;
        private C1.Win.C1InputPanel.InputOption inputOption6;
        private C1.Win.C1InputPanel.InputOption inputOption7;
        private C1.Win.C1InputPanel.InputOption inputOption8;
        private C1.Win.C1InputPanel.InputGroupHeader inputGroupPeriod;
        private C1.Win.C1InputPanel.InputGroupHeader inputGroupFirma;
        private C1.Win.C1InputPanel.InputGroupHeader inputGroupLiceKojeSastavlja;
        private C1.Win.C1InputPanel.InputGroupHeader inputGroupDno;
        private C1.Win.C1InputPanel.InputLabel inputLabel1;
        private C1.Win.C1InputPanel.InputLabel inputLabel2;
        private System.Windows.Forms.Button btnSnimi;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.BindingSource zaglavljeBindingSource;
        private C1.Win.C1InputPanel.InputLabel inputLabel3;
        private C1.Win.C1InputPanel.InputTextBox txtTelefonObveznika;
        private C1.Win.C1InputPanel.InputLabel inputLabel4;
        private C1.Win.C1InputPanel.InputTextBox txtKontaktEmailObveznika;
        private C1.Win.C1InputPanel.InputLabel inputLabel6;
        private C1.Win.C1InputPanel.InputTextBox txtAdresaObveznika;
        private C1.Win.C1InputPanel.InputLabel inputLabel5;
        private C1.Win.C1InputPanel.InputTextBox inputTextBox3;
        private C1.Win.C1InputPanel.InputCheckBox inputCheckBox1;
        private System.Windows.Forms.Button btnProveriPib;
    }
}
