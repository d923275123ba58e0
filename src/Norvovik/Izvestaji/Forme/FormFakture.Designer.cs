namespace Norvovik.Izvestaji.Forme
{
    partial class FormFakture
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormFakture));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.chkPotpisSert = new System.Windows.Forms.CheckBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.btnOtvoriPdf = new System.Windows.Forms.Button();
            this.btnSnimiEmail = new System.Windows.Forms.Button();
            this.btnIzlaz = new System.Windows.Forms.Button();
            this.chkPDFOtvori = new System.Windows.Forms.CheckBox();
            this.chkOd = new System.Windows.Forms.CheckBox();
            this.btnEmail = new System.Windows.Forms.Button();
            this.lbleMail = new System.Windows.Forms.Label();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.chkRacuniUsluge = new System.Windows.Forms.RadioButton();
            this.chkRacuniMP = new System.Windows.Forms.RadioButton();
            this.chkRacuniVP = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.txtPdf = new System.Windows.Forms.TextBox();
            this.btnPdf = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.txtObjekat = new System.Windows.Forms.TextBox();
            this.brnSelekt = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.txtDokument = new System.Windows.Forms.TextBox();
            this.txtKupac = new System.Windows.Forms.TextBox();
            this.dtDatum = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.btnStampa = new System.Windows.Forms.Button();
            this.grdFakture = new C1.Win.C1TrueDBGrid.C1TrueDBGrid();
            this.dokumentiBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.dataSetDokumenti = new DataSetDokumenti();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.fileSystemWatcher1 = new System.IO.FileSystemWatcher();
            this.label5 = new System.Windows.Forms.Label();
            this.cboIzvestaji = new System.Windows.Forms.ComboBox();
            this.chkKnjizna = new System.Windows.Forms.RadioButton();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdFakture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dokumentiBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSetDokumenti)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher1)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.chkKnjizna);
            this.splitContainer1.Panel1.Controls.Add(this.cboIzvestaji);
            this.splitContainer1.Panel1.Controls.Add(this.label5);
            this.splitContainer1.Panel1.Controls.Add(this.chkPotpisSert);
            this.splitContainer1.Panel1.Controls.Add(this.lblStatus);
            this.splitContainer1.Panel1.Controls.Add(this.btnOtvoriPdf);
            this.splitContainer1.Panel1.Controls.Add(this.btnSnimiEmail);
            this.splitContainer1.Panel1.Controls.Add(this.btnIzlaz);
            this.splitContainer1.Panel1.Controls.Add(this.chkPDFOtvori);
            this.splitContainer1.Panel1.Controls.Add(this.chkOd);
            this.splitContainer1.Panel1.Controls.Add(this.btnEmail);
            this.splitContainer1.Panel1.Controls.Add(this.lbleMail);
            this.splitContainer1.Panel1.Controls.Add(this.txtEmail);
            this.splitContainer1.Panel1.Controls.Add(this.chkRacuniUsluge);
            this.splitContainer1.Panel1.Controls.Add(this.chkRacuniMP);
            this.splitContainer1.Panel1.Controls.Add(this.chkRacuniVP);
            this.splitContainer1.Panel1.Controls.Add(this.label2);
            this.splitContainer1.Panel1.Controls.Add(this.txtPdf);
            this.splitContainer1.Panel1.Controls.Add(this.btnPdf);
            this.splitContainer1.Panel1.Controls.Add(this.label4);
            this.splitContainer1.Panel1.Controls.Add(this.txtObjekat);
            this.splitContainer1.Panel1.Controls.Add(this.brnSelekt);
            this.splitContainer1.Panel1.Controls.Add(this.label3);
            this.splitContainer1.Panel1.Controls.Add(this.txtDokument);
            this.splitContainer1.Panel1.Controls.Add(this.txtKupac);
            this.splitContainer1.Panel1.Controls.Add(this.dtDatum);
            this.splitContainer1.Panel1.Controls.Add(this.label1);
            this.splitContainer1.Panel1.Controls.Add(this.btnStampa);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.grdFakture);
            this.splitContainer1.Size = new System.Drawing.Size(806, 461);
            this.splitContainer1.SplitterDistance = 192;
            this.splitContainer1.TabIndex = 0;
            // 
            // chkPotpisSert
            // 
            this.chkPotpisSert.AutoSize = true;
            this.chkPotpisSert.Location = new System.Drawing.Point(72, 143);
            this.chkPotpisSert.Name = "chkPotpisSert";
            this.chkPotpisSert.Size = new System.Drawing.Size(113, 17);
            this.chkPotpisSert.TabIndex = 26;
            this.chkPotpisSert.Text = "Potpiši sertifikatom";
            this.chkPotpisSert.UseVisualStyleBackColor = true;
            this.chkPotpisSert.CheckedChanged += new System.EventHandler(this.chkPotpisSert_CheckedChanged);
            this.chkPotpisSert.Click += new System.EventHandler(this.chkPotpisSert_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(18, 399);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(290, 53);
            this.lblStatus.TabIndex = 25;
            // 
            // btnOtvoriPdf
            // 
            this.btnOtvoriPdf.Enabled = false;
            this.btnOtvoriPdf.Image = global::Norvovik.Izvestaji.Properties.Resources.openHS;
            this.btnOtvoriPdf.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.btnOtvoriPdf.Location = new System.Drawing.Point(771, 57);
            this.btnOtvoriPdf.Name = "btnOtvoriPdf";
            this.btnOtvoriPdf.Size = new System.Drawing.Size(24, 26);
            this.btnOtvoriPdf.TabIndex = 24;
            this.toolTip1.SetToolTip(this.btnOtvoriPdf, "Otvori Acrobat Reader za pregled PDF-a");
            this.btnOtvoriPdf.UseVisualStyleBackColor = true;
            this.btnOtvoriPdf.Click += new System.EventHandler(this.btnOtvoriPdf_Click);
            // 
            // btnSnimiEmail
            // 
            this.btnSnimiEmail.Enabled = false;
            this.btnSnimiEmail.Image = global::Norvovik.Izvestaji.Properties.Resources.saveHS;
            this.btnSnimiEmail.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.btnSnimiEmail.Location = new System.Drawing.Point(765, 106);
            this.btnSnimiEmail.Name = "btnSnimiEmail";
            this.btnSnimiEmail.Size = new System.Drawing.Size(24, 26);
            this.btnSnimiEmail.TabIndex = 23;
            this.toolTip1.SetToolTip(this.btnSnimiEmail, "Snimi ovu e-mail adresu na kupca");
            this.btnSnimiEmail.UseVisualStyleBackColor = true;
            this.btnSnimiEmail.Click += new System.EventHandler(this.btnSnimiEmail_Click);
            // 
            // btnIzlaz
            // 
            this.btnIzlaz.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnIzlaz.Location = new System.Drawing.Point(15, 351);
            this.btnIzlaz.Name = "btnIzlaz";
            this.btnIzlaz.Size = new System.Drawing.Size(104, 30);
            this.btnIzlaz.TabIndex = 22;
            this.btnIzlaz.Text = "Izlaz";
            this.btnIzlaz.UseVisualStyleBackColor = true;
            this.btnIzlaz.Click += new System.EventHandler(this.btnIzlaz_Click);
            // 
            // chkPDFOtvori
            // 
            this.chkPDFOtvori.AutoSize = true;
            this.chkPDFOtvori.Location = new System.Drawing.Point(72, 120);
            this.chkPDFOtvori.Name = "chkPDFOtvori";
            this.chkPDFOtvori.Size = new System.Drawing.Size(76, 17);
            this.chkPDFOtvori.TabIndex = 21;
            this.chkPDFOtvori.Text = "otvori PDF";
            this.chkPDFOtvori.UseVisualStyleBackColor = true;
            // 
            // chkOd
            // 
            this.chkOd.AutoSize = true;
            this.chkOd.Location = new System.Drawing.Point(164, 14);
            this.chkOd.Name = "chkOd";
            this.chkOd.Size = new System.Drawing.Size(38, 17);
            this.chkOd.TabIndex = 20;
            this.chkOd.Text = "od";
            this.chkOd.UseVisualStyleBackColor = true;
            // 
            // btnEmail
            // 
            this.btnEmail.Enabled = false;
            this.btnEmail.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.btnEmail.Location = new System.Drawing.Point(444, 143);
            this.btnEmail.Name = "btnEmail";
            this.btnEmail.Size = new System.Drawing.Size(104, 46);
            this.btnEmail.TabIndex = 19;
            this.btnEmail.Text = "Snimi u PDF i pošalji na e-mail";
            this.toolTip1.SetToolTip(this.btnEmail, "Snimi izveštaj u PDF fajl i otvori masku za slanje na email. Ovo dugme nije dostupno ako niste uneli ispravnu e-mail adresu primaoca");
            this.btnEmail.UseVisualStyleBackColor = true;
            this.btnEmail.Click += new System.EventHandler(this.btnEmail_Click);
            // 
            // lbleMail
            // 
            this.lbleMail.AutoSize = true;
            this.lbleMail.Location = new System.Drawing.Point(337, 113);
            this.lbleMail.Name = "lbleMail";
            this.lbleMail.Size = new System.Drawing.Size(37, 13);
            this.lbleMail.TabIndex = 17;
            this.lbleMail.Text = "e-mail:";
            // 
            // txtEmail
            // 
            this.txtEmail.Location = new System.Drawing.Point(388, 110);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(371, 20);
            this.txtEmail.TabIndex = 16;
            this.txtEmail.TextChanged += new System.EventHandler(this.txtEmail_TextChanged);
            // 
            // chkRacuniUsluge
            // 
            this.chkRacuniUsluge.AutoSize = true;
            this.chkRacuniUsluge.Location = new System.Drawing.Point(204, 61);
            this.chkRacuniUsluge.Name = "chkRacuniUsluge";
            this.chkRacuniUsluge.Size = new System.Drawing.Size(93, 17);
            this.chkRacuniUsluge.TabIndex = 15;
            this.chkRacuniUsluge.Text = "Računi usluge";
            this.chkRacuniUsluge.UseVisualStyleBackColor = true;
            this.chkRacuniUsluge.CheckedChanged += new System.EventHandler(this.chkRacuniUsluge_CheckedChanged);
            // 
            // chkRacuniMP
            // 
            this.chkRacuniMP.AutoSize = true;
            this.chkRacuniMP.Location = new System.Drawing.Point(204, 36);
            this.chkRacuniMP.Name = "chkRacuniMP";
            this.chkRacuniMP.Size = new System.Drawing.Size(78, 17);
            this.chkRacuniMP.TabIndex = 14;
            this.chkRacuniMP.Text = "Računi MP";
            this.chkRacuniMP.UseVisualStyleBackColor = true;
            this.chkRacuniMP.CheckedChanged += new System.EventHandler(this.chkRacuniMP_CheckedChanged);
            // 
            // chkRacuniVP
            // 
            this.chkRacuniVP.AutoSize = true;
            this.chkRacuniVP.Checked = true;
            this.chkRacuniVP.Location = new System.Drawing.Point(204, 13);
            this.chkRacuniVP.Name = "chkRacuniVP";
            this.chkRacuniVP.Size = new System.Drawing.Size(76, 17);
            this.chkRacuniVP.TabIndex = 13;
            this.chkRacuniVP.TabStop = true;
            this.chkRacuniVP.Text = "Računi VP";
            this.chkRacuniVP.UseVisualStyleBackColor = true;
            this.chkRacuniVP.CheckedChanged += new System.EventHandler(this.chkRacuniVP_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(337, 45);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(117, 13);
            this.label2.TabIndex = 12;
            this.label2.Text = "Ime PDF fajla za slanje:";
            // 
            // txtPdf
            // 
            this.txtPdf.Location = new System.Drawing.Point(388, 61);
            this.txtPdf.Multiline = true;
            this.txtPdf.Name = "txtPdf";
            this.txtPdf.Size = new System.Drawing.Size(371, 38);
            this.txtPdf.TabIndex = 11;
            this.txtPdf.Text = "Faktura.PDF";
            this.txtPdf.TextChanged += new System.EventHandler(this.txtPdf_TextChanged);
            // 
            // btnPdf
            // 
            this.btnPdf.Enabled = false;
            this.btnPdf.Image = global::Norvovik.Izvestaji.Properties.Resources.saveHS;
            this.btnPdf.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnPdf.Location = new System.Drawing.Point(204, 351);
            this.btnPdf.Name = "btnPdf";
            this.btnPdf.Size = new System.Drawing.Size(104, 30);
            this.btnPdf.TabIndex = 10;
            this.btnPdf.Text = "Snimi u PDF";
            this.btnPdf.UseVisualStyleBackColor = true;
            this.btnPdf.Click += new System.EventHandler(this.btnPdf_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(18, 64);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(47, 13);
            this.label4.TabIndex = 4;
            this.label4.Text = "Objekat:";
            // 
            // txtObjekat
            // 
            this.txtObjekat.Location = new System.Drawing.Point(72, 61);
            this.txtObjekat.Name = "txtObjekat";
            this.txtObjekat.Size = new System.Drawing.Size(86, 20);
            this.txtObjekat.TabIndex = 5;
            // 
            // brnSelekt
            // 
            this.brnSelekt.Location = new System.Drawing.Point(204, 143);
            this.brnSelekt.Name = "brnSelekt";
            this.brnSelekt.Size = new System.Drawing.Size(104, 46);
            this.brnSelekt.TabIndex = 8;
            this.brnSelekt.Text = "Prikaz";
            this.brnSelekt.UseVisualStyleBackColor = true;
            this.brnSelekt.Click += new System.EventHandler(this.brnSelekt_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(18, 41);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Kupac:";
            // 
            // txtDokument
            // 
            this.txtDokument.Location = new System.Drawing.Point(72, 94);
            this.txtDokument.Name = "txtDokument";
            this.txtDokument.Size = new System.Drawing.Size(86, 20);
            this.txtDokument.TabIndex = 7;
            this.txtDokument.TextChanged += new System.EventHandler(this.txtDokument_TextChanged);
            // 
            // txtKupac
            // 
            this.txtKupac.Location = new System.Drawing.Point(72, 38);
            this.txtKupac.Name = "txtKupac";
            this.txtKupac.Size = new System.Drawing.Size(86, 20);
            this.txtKupac.TabIndex = 3;
            this.txtKupac.TextChanged += new System.EventHandler(this.txtKupac_TextChanged);
            // 
            // dtDatum
            // 
            this.dtDatum.Location = new System.Drawing.Point(15, 12);
            this.dtDatum.Name = "dtDatum";
            this.dtDatum.Size = new System.Drawing.Size(143, 20);
            this.dtDatum.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 97);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(54, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "Račun br:";
            // 
            // btnStampa
            // 
            this.btnStampa.Enabled = false;
            this.btnStampa.Image = global::Norvovik.Izvestaji.Properties.Resources.PrintHS;
            this.btnStampa.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStampa.Location = new System.Drawing.Point(334, 143);
            this.btnStampa.Name = "btnStampa";
            this.btnStampa.Size = new System.Drawing.Size(104, 46);
            this.btnStampa.TabIndex = 9;
            this.btnStampa.Text = "Štampa";
            this.toolTip1.SetToolTip(this.btnStampa, "Štampa selektovanih faktura ili svih faktura koje su u spisku");
            this.btnStampa.UseVisualStyleBackColor = true;
            this.btnStampa.Click += new System.EventHandler(this.brnStampa_Click);
            // 
            // grdFakture
            // 
            this.grdFakture.AllowUpdate = false;
            this.grdFakture.Caption = "Spisak Faktura";
            this.grdFakture.DataSource = this.dokumentiBindingSource;
            this.grdFakture.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdFakture.FilterBar = true;
            this.grdFakture.GroupByCaption = "Drag a column header here to group by that column";
            this.grdFakture.Images.Add(((System.Drawing.Image)(resources.GetObject("grdFakture.Images"))));
            this.grdFakture.Location = new System.Drawing.Point(0, 0);
            this.grdFakture.MultiSelect = C1.Win.C1TrueDBGrid.MultiSelectEnum.Simple;
            this.grdFakture.Name = "grdFakture";
            this.grdFakture.PreviewInfo.Location = new System.Drawing.Point(0, 0);
            this.grdFakture.PreviewInfo.Size = new System.Drawing.Size(0, 0);
            this.grdFakture.PreviewInfo.ZoomFactor = 75D;
            this.grdFakture.PrintInfo.PageSettings = ((System.Drawing.Printing.PageSettings)(resources.GetObject("grdFakture.PrintInfo.PageSettings")));
            this.grdFakture.Size = new System.Drawing.Size(806, 265);
            this.grdFakture.TabIndex = 0;
            this.grdFakture.Text = "c1TrueDBGrid1";
            this.grdFakture.VisualStyle = C1.Win.C1TrueDBGrid.VisualStyle.Office2010Silver;
            this.grdFakture.SelChange += new C1.Win.C1TrueDBGrid.CancelEventHandler(this.grdFakture_SelChange);
            this.grdFakture.PropBag = resources.GetString("grdFakture.PropBag");
            // 
            // dokumentiBindingSource
            // 
            this.dokumentiBindingSource.DataMember = "Dokumenti";
            this.dokumentiBindingSource.DataSource = this.dataSetDokumenti;
            this.dokumentiBindingSource.PositionChanged += new System.EventHandler(this.dokumentiBindingSource_PositionChanged);
            // 
            // dataSetDokumenti
            // 
            this.dataSetDokumenti.DataSetName = "DataSetDokumenti";
            this.dataSetDokumenti.Locale = new System.Globalization.CultureInfo("");
            this.dataSetDokumenti.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // fileSystemWatcher1
            // 
            this.fileSystemWatcher1.EnableRaisingEvents = true;
            this.fileSystemWatcher1.Filter = "*.ccc";
            this.fileSystemWatcher1.SynchronizingObject = this;
            this.fileSystemWatcher1.Changed += new System.IO.FileSystemEventHandler(this.fileSystemWatcher1_Changed);
            this.fileSystemWatcher1.Created += new System.IO.FileSystemEventHandler(this.fileSystemWatcher1_Created);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(337, 14);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(46, 13);
            this.label5.TabIndex = 28;
            this.label5.Text = "Izveštaj:";
            // 
            // cboIzvestaji
            // 
            this.cboIzvestaji.FormattingEnabled = true;
            this.cboIzvestaji.Location = new System.Drawing.Point(389, 11);
            this.cboIzvestaji.Name = "cboIzvestaji";
            this.cboIzvestaji.Size = new System.Drawing.Size(369, 21);
            this.cboIzvestaji.TabIndex = 29;
            // 
            // chkKnjizna
            // 
            this.chkKnjizna.AutoSize = true;
            this.chkKnjizna.Location = new System.Drawing.Point(204, 84);
            this.chkKnjizna.Name = "chkKnjizna";
            this.chkKnjizna.Size = new System.Drawing.Size(109, 17);
            this.chkKnjizna.TabIndex = 30;
            this.chkKnjizna.Text = "Knjižna odobrenja";
            this.chkKnjizna.UseVisualStyleBackColor = true;
            this.chkKnjizna.CheckedChanged += new System.EventHandler(this.chkKnjizna_CheckedChanged);
            // 
            // FormFakture
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnIzlaz;
            this.ClientSize = new System.Drawing.Size(806, 461);
            this.Controls.Add(this.splitContainer1);
            this.KeyPreview = true;
            this.Name = "FormFakture";
            this.Text = "Štampa / slanje faktura na e-mail";
            this.Shown += new System.EventHandler(this.FormFakture_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormFakture_KeyDown);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdFakture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dokumentiBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSetDokumenti)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher1)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Button btnStampa;
        private System.Windows.Forms.TextBox txtDokument;
        private System.Windows.Forms.TextBox txtKupac;
        private System.Windows.Forms.DateTimePicker dtDatum;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button brnSelekt;
        private System.Windows.Forms.Label label3;
        private C1.Win.C1TrueDBGrid.C1TrueDBGrid grdFakture;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtObjekat;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtPdf;
        private System.Windows.Forms.Button btnPdf;
        private System.Windows.Forms.RadioButton chkRacuniUsluge;
        private System.Windows.Forms.RadioButton chkRacuniMP;
        private System.Windows.Forms.RadioButton chkRacuniVP;
        private System.Windows.Forms.Button btnEmail;
        private System.Windows.Forms.Label lbleMail;
        private System.Windows.Forms.TextBox txtEmail;
        private System.Windows.Forms.CheckBox chkOd;
        private System.Windows.Forms.CheckBox chkPDFOtvori;
        private System.Windows.Forms.Button btnIzlaz;
        private System.Windows.Forms.BindingSource dokumentiBindingSource;
        private DataSetDokumenti dataSetDokumenti;
        private System.Windows.Forms.Button btnSnimiEmail;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button btnOtvoriPdf;
        private System.IO.FileSystemWatcher fileSystemWatcher1;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.CheckBox chkPotpisSert;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cboIzvestaji;
        private System.Windows.Forms.RadioButton chkKnjizna;
    }
}
