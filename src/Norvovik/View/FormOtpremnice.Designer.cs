namespace Norvovik.View
{
    partial class FormOtpremnice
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormOtpremnice));
            this.dockingTabKalk = new C1.Win.C1Command.C1DockingTab();
            this.tabOtpremnica = new C1.Win.C1Command.C1DockingTabPage();
            this.btnOtprExcel = new System.Windows.Forms.Button();
            this.dtpDatumDo = new System.Windows.Forms.DateTimePicker();
            this.btnPrikaz = new System.Windows.Forms.Button();
            this.dtpDatum = new System.Windows.Forms.DateTimePicker();
            this.btnNapraviKalkulaciju = new System.Windows.Forms.Button();
            this.flexOtpremnice = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tabKalkulacijaMp = new C1.Win.C1Command.C1DockingTabPage();
            this.flexKalkulacijaStavke = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cmdStampa = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.txtFakturna = new System.Windows.Forms.TextBox();
            this.btnKalkExcel = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.txtPorezKalk = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.txtNabavna = new System.Windows.Forms.TextBox();
            this.txtProdajna = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.dtDatumKalk = new System.Windows.Forms.DateTimePicker();
            this.btnKreirajKalk = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.txtDokument = new System.Windows.Forms.TextBox();
            this.lblObjekat = new System.Windows.Forms.Label();
            this.txtObjekat = new System.Windows.Forms.TextBox();
            this.otpremniceBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kalkulacijaBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dockingTabKalk)).BeginInit();
            this.dockingTabKalk.SuspendLayout();
            this.tabOtpremnica.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexOtpremnice)).BeginInit();
            this.tabKalkulacijaMp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexKalkulacijaStavke)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.otpremniceBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kalkulacijaBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // dockingTabKalk
            // 
            this.dockingTabKalk.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dockingTabKalk.Controls.Add(this.tabOtpremnica);
            this.dockingTabKalk.Controls.Add(this.tabKalkulacijaMp);
            this.dockingTabKalk.Location = new System.Drawing.Point(12, 12);
            this.dockingTabKalk.Name = "dockingTabKalk";
            this.dockingTabKalk.Size = new System.Drawing.Size(806, 483);
            this.dockingTabKalk.TabIndex = 0;
            this.dockingTabKalk.TabStyle = C1.Win.C1Command.TabStyleEnum.Office2003;
            this.dockingTabKalk.VisualStyle = C1.Win.C1Command.VisualStyle.OfficeXP;
            this.dockingTabKalk.VisualStyleBase = C1.Win.C1Command.VisualStyle.OfficeXP;
            // 
            // tabOtpremnica
            // 
            this.tabOtpremnica.Controls.Add(this.btnOtprExcel);
            this.tabOtpremnica.Controls.Add(this.dtpDatumDo);
            this.tabOtpremnica.Controls.Add(this.btnPrikaz);
            this.tabOtpremnica.Controls.Add(this.dtpDatum);
            this.tabOtpremnica.Controls.Add(this.btnNapraviKalkulaciju);
            this.tabOtpremnica.Controls.Add(this.flexOtpremnice);
            this.tabOtpremnica.Location = new System.Drawing.Point(1, 24);
            this.tabOtpremnica.Name = "tabOtpremnica";
            this.tabOtpremnica.Size = new System.Drawing.Size(804, 458);
            this.tabOtpremnica.TabIndex = 969;
            this.tabOtpremnica.Text = "Otpremnice";
            // 
            // btnOtprExcel
            // 
            this.btnOtprExcel.Location = new System.Drawing.Point(640, 3);
            this.btnOtprExcel.Name = "btnOtprExcel";
            this.btnOtprExcel.Size = new System.Drawing.Size(45, 34);
            this.btnOtprExcel.TabIndex = 5;
            this.btnOtprExcel.Text = "Excel";
            this.btnOtprExcel.UseVisualStyleBackColor = true;
            this.btnOtprExcel.Click += new System.EventHandler(this.btnOtprExcel_Click);
            // 
            // dtpDatumDo
            // 
            this.dtpDatumDo.Location = new System.Drawing.Point(157, 8);
            this.dtpDatumDo.Name = "dtpDatumDo";
            this.dtpDatumDo.Size = new System.Drawing.Size(136, 20);
            this.dtpDatumDo.TabIndex = 1;
            // 
            // btnPrikaz
            // 
            this.btnPrikaz.Location = new System.Drawing.Point(313, 3);
            this.btnPrikaz.Name = "btnPrikaz";
            this.btnPrikaz.Size = new System.Drawing.Size(109, 34);
            this.btnPrikaz.TabIndex = 3;
            this.btnPrikaz.Text = "Prikaz";
            this.btnPrikaz.UseVisualStyleBackColor = true;
            this.btnPrikaz.Click += new System.EventHandler(this.btnPrikaz_Click);
            // 
            // dtpDatum
            // 
            this.dtpDatum.Location = new System.Drawing.Point(3, 8);
            this.dtpDatum.Name = "dtpDatum";
            this.dtpDatum.Size = new System.Drawing.Size(136, 20);
            this.dtpDatum.TabIndex = 0;
            // 
            // btnNapraviKalkulaciju
            // 
            this.btnNapraviKalkulaciju.Location = new System.Drawing.Point(428, 3);
            this.btnNapraviKalkulaciju.Name = "btnNapraviKalkulaciju";
            this.btnNapraviKalkulaciju.Size = new System.Drawing.Size(109, 34);
            this.btnNapraviKalkulaciju.TabIndex = 4;
            this.btnNapraviKalkulaciju.Text = "Prenesi u Diskont";
            this.btnNapraviKalkulaciju.UseVisualStyleBackColor = true;
            this.btnNapraviKalkulaciju.Click += new System.EventHandler(this.btnNapraviKalkulaciju_Click);
            // 
            // flexOtpremnice
            // 
            this.flexOtpremnice.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flexOtpremnice.AutoGenerateColumns = false;
            this.flexOtpremnice.ColumnInfo = resources.GetString("flexOtpremnice.ColumnInfo");
            this.flexOtpremnice.Location = new System.Drawing.Point(3, 43);
            this.flexOtpremnice.Name = "flexOtpremnice";
            this.flexOtpremnice.Rows.Count = 1;
            this.flexOtpremnice.Rows.DefaultSize = 19;
            this.flexOtpremnice.Size = new System.Drawing.Size(798, 412);
            this.flexOtpremnice.TabIndex = 5;
            this.flexOtpremnice.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flexOtpremnice_AfterEdit);
            // 
            // tabKalkulacijaMp
            // 
            this.tabKalkulacijaMp.Controls.Add(this.flexKalkulacijaStavke);
            this.tabKalkulacijaMp.Controls.Add(this.panel1);
            this.tabKalkulacijaMp.Location = new System.Drawing.Point(1, 24);
            this.tabKalkulacijaMp.Name = "tabKalkulacijaMp";
            this.tabKalkulacijaMp.Size = new System.Drawing.Size(804, 458);
            this.tabKalkulacijaMp.TabIndex = 1;
            this.tabKalkulacijaMp.Text = "Kalkulacija";
            // 
            // flexKalkulacijaStavke
            // 
            this.flexKalkulacijaStavke.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flexKalkulacijaStavke.AutoGenerateColumns = false;
            this.flexKalkulacijaStavke.ColumnInfo = resources.GetString("flexKalkulacijaStavke.ColumnInfo");
            this.flexKalkulacijaStavke.Location = new System.Drawing.Point(3, 98);
            this.flexKalkulacijaStavke.Name = "flexKalkulacijaStavke";
            this.flexKalkulacijaStavke.Rows.Count = 1;
            this.flexKalkulacijaStavke.Rows.DefaultSize = 19;
            this.flexKalkulacijaStavke.Size = new System.Drawing.Size(798, 357);
            this.flexKalkulacijaStavke.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.cmdStampa);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.txtFakturna);
            this.panel1.Controls.Add(this.btnKalkExcel);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.txtPorezKalk);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.txtNabavna);
            this.panel1.Controls.Add(this.txtProdajna);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.dtDatumKalk);
            this.panel1.Controls.Add(this.btnKreirajKalk);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.txtDokument);
            this.panel1.Controls.Add(this.lblObjekat);
            this.panel1.Controls.Add(this.txtObjekat);
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(798, 89);
            this.panel1.TabIndex = 0;
            // 
            // cmdStampa
            // 
            this.cmdStampa.Location = new System.Drawing.Point(402, 44);
            this.cmdStampa.Name = "cmdStampa";
            this.cmdStampa.Size = new System.Drawing.Size(75, 34);
            this.cmdStampa.TabIndex = 16;
            this.cmdStampa.Text = "Štampa";
            this.cmdStampa.UseVisualStyleBackColor = true;
            this.cmdStampa.Click += new System.EventHandler(this.cmdStampa_Click);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(692, 24);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(94, 31);
            this.label6.TabIndex = 15;
            this.label6.Text = "Razduženje Magacina";
            // 
            // txtFakturna
            // 
            this.txtFakturna.Location = new System.Drawing.Point(695, 58);
            this.txtFakturna.Name = "txtFakturna";
            this.txtFakturna.ReadOnly = true;
            this.txtFakturna.Size = new System.Drawing.Size(91, 20);
            this.txtFakturna.TabIndex = 14;
            this.txtFakturna.Text = "0";
            // 
            // btnKalkExcel
            // 
            this.btnKalkExcel.Location = new System.Drawing.Point(322, 44);
            this.btnKalkExcel.Name = "btnKalkExcel";
            this.btnKalkExcel.Size = new System.Drawing.Size(62, 34);
            this.btnKalkExcel.TabIndex = 13;
            this.btnKalkExcel.Text = "Excel";
            this.btnKalkExcel.UseVisualStyleBackColor = true;
            this.btnKalkExcel.Click += new System.EventHandler(this.btnKalkExcel_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(483, 61);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(68, 13);
            this.label5.TabIndex = 12;
            this.label5.Text = "Iznos Poreza";
            // 
            // txtPorezKalk
            // 
            this.txtPorezKalk.Location = new System.Drawing.Point(583, 58);
            this.txtPorezKalk.Name = "txtPorezKalk";
            this.txtPorezKalk.ReadOnly = true;
            this.txtPorezKalk.Size = new System.Drawing.Size(91, 20);
            this.txtPorezKalk.TabIndex = 11;
            this.txtPorezKalk.Text = "0";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(483, 35);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(96, 13);
            this.label4.TabIndex = 10;
            this.label4.Text = "Nabavna Vrednost";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(483, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(94, 13);
            this.label3.TabIndex = 9;
            this.label3.Text = "Prodajna Vrednost";
            // 
            // txtNabavna
            // 
            this.txtNabavna.Location = new System.Drawing.Point(583, 32);
            this.txtNabavna.Name = "txtNabavna";
            this.txtNabavna.ReadOnly = true;
            this.txtNabavna.Size = new System.Drawing.Size(91, 20);
            this.txtNabavna.TabIndex = 8;
            this.txtNabavna.Text = "0";
            // 
            // txtProdajna
            // 
            this.txtProdajna.Location = new System.Drawing.Point(583, 6);
            this.txtProdajna.Name = "txtProdajna";
            this.txtProdajna.ReadOnly = true;
            this.txtProdajna.Size = new System.Drawing.Size(91, 20);
            this.txtProdajna.TabIndex = 7;
            this.txtProdajna.Text = "0";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 46);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(38, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Datum";
            // 
            // dtDatumKalk
            // 
            this.dtDatumKalk.Location = new System.Drawing.Point(67, 40);
            this.dtDatumKalk.Name = "dtDatumKalk";
            this.dtDatumKalk.Size = new System.Drawing.Size(136, 20);
            this.dtDatumKalk.TabIndex = 3;
            // 
            // btnKreirajKalk
            // 
            this.btnKreirajKalk.Location = new System.Drawing.Point(322, 6);
            this.btnKreirajKalk.Name = "btnKreirajKalk";
            this.btnKreirajKalk.Size = new System.Drawing.Size(155, 34);
            this.btnKreirajKalk.TabIndex = 4;
            this.btnKreirajKalk.Text = "Kreiraj Kalkulaciju";
            this.btnKreirajKalk.UseVisualStyleBackColor = true;
            this.btnKreirajKalk.Click += new System.EventHandler(this.btnKreirajKalk_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(124, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(79, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Broj Kalkulacije";
            // 
            // txtDokument
            // 
            this.txtDokument.Location = new System.Drawing.Point(209, 14);
            this.txtDokument.Name = "txtDokument";
            this.txtDokument.Size = new System.Drawing.Size(91, 20);
            this.txtDokument.TabIndex = 2;
            this.txtDokument.Text = "1-00000";
            // 
            // lblObjekat
            // 
            this.lblObjekat.AutoSize = true;
            this.lblObjekat.Location = new System.Drawing.Point(16, 17);
            this.lblObjekat.Name = "lblObjekat";
            this.lblObjekat.Size = new System.Drawing.Size(44, 13);
            this.lblObjekat.TabIndex = 1;
            this.lblObjekat.Text = "Objekat";
            // 
            // txtObjekat
            // 
            this.txtObjekat.Location = new System.Drawing.Point(66, 14);
            this.txtObjekat.Name = "txtObjekat";
            this.txtObjekat.Size = new System.Drawing.Size(47, 20);
            this.txtObjekat.TabIndex = 0;
            this.txtObjekat.Text = "1";
            // 
            // otpremniceBindingSource
            // 
            this.otpremniceBindingSource.DataSource = typeof(Norvovik.Izvestaji.Model.Otpremnica);
            // 
            // kalkulacijaBindingSource
            // 
            this.kalkulacijaBindingSource.DataSource = typeof(Norvovik.Izvestaji.Model.KalkulacijaStavka);
            // 
            // FormOtpremnice
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(830, 507);
            this.Controls.Add(this.dockingTabKalk);
            this.Name = "FormOtpremnice";
            this.Text = "Otpremnice za Diskont";
            this.Load += new System.EventHandler(this.FormOtpremnice_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dockingTabKalk)).EndInit();
            this.dockingTabKalk.ResumeLayout(false);
            this.tabOtpremnica.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flexOtpremnice)).EndInit();
            this.tabKalkulacijaMp.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flexKalkulacijaStavke)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.otpremniceBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kalkulacijaBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        private C1.Win.C1Command.C1DockingTab dockingTabKalk;
        private C1.Win.C1Command.C1DockingTabPage tabOtpremnica;
        private C1.Win.C1FlexGrid.C1FlexGrid flexOtpremnice;
        private System.Windows.Forms.Button btnNapraviKalkulaciju;
        private System.Windows.Forms.Button btnPrikaz;
        private System.Windows.Forms.DateTimePicker dtpDatum;
        private System.Windows.Forms.BindingSource otpremniceBindingSource;
        private C1.Win.C1Command.C1DockingTabPage tabKalkulacijaMp;
        private C1.Win.C1FlexGrid.C1FlexGrid flexKalkulacijaStavke;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.BindingSource kalkulacijaBindingSource;
        private System.Windows.Forms.Button btnKreirajKalk;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtDokument;
        private System.Windows.Forms.Label lblObjekat;
        private System.Windows.Forms.TextBox txtObjekat;
        private System.Windows.Forms.DateTimePicker dtpDatumDo;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DateTimePicker dtDatumKalk;
        private System.Windows.Forms.TextBox txtNabavna;
        private System.Windows.Forms.TextBox txtProdajna;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtPorezKalk;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnOtprExcel;
        private System.Windows.Forms.Button btnKalkExcel;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtFakturna;
        private System.Windows.Forms.Button cmdStampa;
    }
}
