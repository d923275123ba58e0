namespace Norvovik.View
{
    partial class FormImportPrimaTech
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private C1.Win.C1FlexGrid.C1FlexGrid flexResult;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormImportPrimaTech));
            this.flexResult = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnImportSve = new System.Windows.Forms.Button();
            this.btnPartneri = new System.Windows.Forms.Button();
            this.btnKonta = new System.Windows.Forms.Button();
            this.btnRadnici = new System.Windows.Forms.Button();
            this.btnGk = new System.Windows.Forms.Button();
            this.btnPoveziPlate = new System.Windows.Forms.Button();
            this.dockingTabImport = new C1.Win.C1Command.C1DockingTab();
            this.tabImport = new C1.Win.C1Command.C1DockingTabPage();
            this.txtPrimaTechPlate = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.btnExcel = new System.Windows.Forms.Button();
            this.lblProgres = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.btnOtvoriFajl = new System.Windows.Forms.Button();
            this.txtPrimaTechBaza = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtGodina = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtPutanja = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.txtMesec = new System.Windows.Forms.TextBox();

            ((System.ComponentModel.ISupportInitialize)(this.flexResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockingTabImport)).BeginInit();
            this.dockingTabImport.SuspendLayout();
            this.tabImport.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            this.SuspendLayout();
            // 
            // flexResult
            // 
            this.flexResult.AllowEditing = false;
            this.flexResult.AllowFiltering = true;
            this.flexResult.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.flexResult.ColumnInfo = "10,1,0,0,0,95,Columns:";
            this.flexResult.Font = new System.Drawing.Font("Arial", 8.25F);
            this.flexResult.Location = new System.Drawing.Point(16, 154);
            this.flexResult.Name = "flexResult";
            this.flexResult.Rows.DefaultSize = 19;
            this.flexResult.Size = new System.Drawing.Size(941, 375);
            this.flexResult.StyleInfo = resources.GetString("flexResult.StyleInfo");
            this.flexResult.TabIndex = 5;
            this.flexResult.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.Custom;
            // 
            // btnImportSve
            // 
            this.btnImportSve.Enabled = false;
            this.btnImportSve.Location = new System.Drawing.Point(555, 12);
            this.btnImportSve.Name = "btnImportSve";
            this.btnImportSve.Size = new System.Drawing.Size(145, 30);
            this.btnImportSve.TabIndex = 13;
            this.btnImportSve.Text = "Kreiraj NORVOVIK baze";
            this.toolTip1.SetToolTip(this.btnImportSve, "Kreiraj baze za velritec i plate");
            this.btnImportSve.UseVisualStyleBackColor = true;
            this.btnImportSve.Click += new System.EventHandler(this.btnImportSve_Click);
            // 
            // btnPartneri
            // 
            this.btnPartneri.Location = new System.Drawing.Point(705, 10);
            this.btnPartneri.Name = "btnPartneri";
            this.btnPartneri.Size = new System.Drawing.Size(101, 30);
            this.btnPartneri.TabIndex = 22;
            this.btnPartneri.Text = "Prepis Partnera";
            this.toolTip1.SetToolTip(this.btnPartneri, "Prepiši sve poslovne partnere");
            this.btnPartneri.UseVisualStyleBackColor = true;
            this.btnPartneri.Click += new System.EventHandler(this.btnPartneri_Click);
            // 
            // btnKonta
            // 
            this.btnKonta.Location = new System.Drawing.Point(705, 47);
            this.btnKonta.Name = "btnKonta";
            this.btnKonta.Size = new System.Drawing.Size(101, 30);
            this.btnKonta.TabIndex = 23;
            this.btnKonta.Text = "Prepis Konta";
            this.toolTip1.SetToolTip(this.btnKonta, "Prepiši sva konta iz kontnog plana");
            this.btnKonta.UseVisualStyleBackColor = true;
            this.btnKonta.Click += new System.EventHandler(this.btnKonta_Click);
            // 
            // btnRadnici
            // 
            this.btnRadnici.Enabled = false;
            this.btnRadnici.Location = new System.Drawing.Point(811, 47);
            this.btnRadnici.Name = "btnRadnici";
            this.btnRadnici.Size = new System.Drawing.Size(101, 30);
            this.btnRadnici.TabIndex = 25;
            this.btnRadnici.Text = "Prepis Radnika";
            this.toolTip1.SetToolTip(this.btnRadnici, "Prepiši sve radnike u baze za plate");
            this.btnRadnici.UseVisualStyleBackColor = true;
            this.btnRadnici.Click += new System.EventHandler(this.btnRadnici_Click);
            // 
            // btnGk
            // 
            this.btnGk.Enabled = false;
            this.btnGk.Location = new System.Drawing.Point(812, 10);
            this.btnGk.Name = "btnGk";
            this.btnGk.Size = new System.Drawing.Size(101, 30);
            this.btnGk.TabIndex = 26;
            this.btnGk.Text = "Glavna Knjiga";
            this.toolTip1.SetToolTip(this.btnGk, "Prepiši glavnu knjigu za selektovanu firmu ili za sve firme");
            this.btnGk.UseVisualStyleBackColor = true;
            this.btnGk.Click += new System.EventHandler(this.btnGk_Click);
            // 
            // btnPoveziPlate
            // 
            this.btnPoveziPlate.Location = new System.Drawing.Point(599, 48);
            this.btnPoveziPlate.Name = "btnPoveziPlate";
            this.btnPoveziPlate.Size = new System.Drawing.Size(101, 30);
            this.btnPoveziPlate.TabIndex = 35;
            this.btnPoveziPlate.Text = "Učitaj baze plata";
            this.toolTip1.SetToolTip(this.btnPoveziPlate, "Poveži sve plate sa aktivnim knjigovodstvima");
            this.btnPoveziPlate.UseVisualStyleBackColor = true;
            this.btnPoveziPlate.Click += new System.EventHandler(this.btnPoveziPlate_Click);
            // 
            // dockingTabImport
            // 
            this.dockingTabImport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.dockingTabImport.Controls.Add(this.tabImport);
            this.dockingTabImport.Location = new System.Drawing.Point(12, 12);
            this.dockingTabImport.Name = "dockingTabImport";
            this.dockingTabImport.Size = new System.Drawing.Size(962, 570);
            this.dockingTabImport.TabIndex = 12;
            this.dockingTabImport.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Black;
            this.dockingTabImport.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Black;
            // 
            // tabImport
            // 
            this.tabImport.Controls.Add(this.txtMesec);
            this.tabImport.Controls.Add(this.btnPoveziPlate);
            this.tabImport.Controls.Add(this.txtPrimaTechPlate);
            this.tabImport.Controls.Add(this.label4);
            this.tabImport.Controls.Add(this.btnExcel);
            this.tabImport.Controls.Add(this.lblProgres);
            this.tabImport.Controls.Add(this.progressBar1);
            this.tabImport.Controls.Add(this.btnOtvoriFajl);
            this.tabImport.Controls.Add(this.btnGk);
            this.tabImport.Controls.Add(this.btnRadnici);
            this.tabImport.Controls.Add(this.btnKonta);
            this.tabImport.Controls.Add(this.btnPartneri);
            this.tabImport.Controls.Add(this.txtPrimaTechBaza);
            this.tabImport.Controls.Add(this.label1);
            this.tabImport.Controls.Add(this.txtGodina);
            this.tabImport.Controls.Add(this.label3);
            this.tabImport.Controls.Add(this.txtPutanja);
            this.tabImport.Controls.Add(this.label2);
            this.tabImport.Controls.Add(this.btnImportSve);
            this.tabImport.Controls.Add(this.flexResult);
            this.tabImport.Location = new System.Drawing.Point(1, 24);
            this.tabImport.Name = "tabImport";
            this.tabImport.Size = new System.Drawing.Size(960, 545);
            this.tabImport.TabIndex = 969;
            this.tabImport.Text = "Importer";
            this.tabImport.Click += new System.EventHandler(this.tabImport_Click);
            // 
            // txtPrimaTechPlate
            // 
            this.txtPrimaTechPlate.Location = new System.Drawing.Point(143, 100);
            this.txtPrimaTechPlate.Name = "txtPrimaTechPlate";
            this.txtPrimaTechPlate.Size = new System.Drawing.Size(376, 20);
            this.txtPrimaTechPlate.TabIndex = 33;
            this.txtPrimaTechPlate.Text = "Data Source=sqlserver.example;Initial Catalog=LP_WsFinance;User ID=sa;Password=<password>;";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(17, 104);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(84, 13);
            this.label4.TabIndex = 34;
            this.label4.Text = "PrimaTech plate";
            // 
            // btnExcel
            // 
            this.btnExcel.Location = new System.Drawing.Point(16, 125);
            this.btnExcel.Name = "btnExcel";
            this.btnExcel.Size = new System.Drawing.Size(86, 23);
            this.btnExcel.TabIndex = 32;
            this.btnExcel.Text = "Excel";
            this.btnExcel.UseVisualStyleBackColor = true;
            this.btnExcel.Click += new System.EventHandler(this.btnExcel_Click);
            // 
            // lblProgres
            // 
            this.lblProgres.Location = new System.Drawing.Point(553, 83);
            this.lblProgres.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblProgres.Name = "lblProgres";
            this.lblProgres.Size = new System.Drawing.Size(359, 39);
            this.lblProgres.TabIndex = 31;
            this.lblProgres.Text = ".";
            this.lblProgres.Click += new System.EventHandler(this.lblProgres_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressBar1.Location = new System.Drawing.Point(0, 525);
            this.progressBar1.Margin = new System.Windows.Forms.Padding(2);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(960, 20);
            this.progressBar1.TabIndex = 30;
            this.progressBar1.Visible = false;
            // 
            // btnOtvoriFajl
            // 
            this.btnOtvoriFajl.Location = new System.Drawing.Point(517, 71);
            this.btnOtvoriFajl.Name = "btnOtvoriFajl";
            this.btnOtvoriFajl.Size = new System.Drawing.Size(27, 23);
            this.btnOtvoriFajl.TabIndex = 27;
            this.btnOtvoriFajl.Text = "...";
            this.btnOtvoriFajl.UseVisualStyleBackColor = true;
            // 
            // txtPrimaTechBaza
            // 
            this.txtPrimaTechBaza.Location = new System.Drawing.Point(143, 73);
            this.txtPrimaTechBaza.Name = "txtPrimaTechBaza";
            this.txtPrimaTechBaza.Size = new System.Drawing.Size(376, 20);
            this.txtPrimaTechBaza.TabIndex = 19;
            this.txtPrimaTechBaza.Text = "Data Source=sqlserver.example;Initial Catalog=CRM_Knjigovodstvo;User ID=sa;Password=<password>;";
            this.txtPrimaTechBaza.TextChanged += new System.EventHandler(this.txtMastersoftBaza_TextChanged);
            this.txtPrimaTechBaza.Validating += new System.ComponentModel.CancelEventHandler(this.txtMastersoftBaza_Validating);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(17, 77);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(107, 13);
            this.label1.TabIndex = 20;
            this.label1.Text = "PrimaTech konekcija";
            // 
            // txtGodina
            // 
            this.txtGodina.Location = new System.Drawing.Point(143, 47);
            this.txtGodina.MaxLength = 4;
            this.txtGodina.Name = "txtGodina";
            this.txtGodina.Size = new System.Drawing.Size(43, 20);
            this.txtGodina.TabIndex = 18;
            this.txtGodina.Text = "2025";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(17, 47);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 13);
            this.label3.TabIndex = 17;
            this.label3.Text = "Godina";
            // 
            // txtPutanja
            // 
            this.txtPutanja.Location = new System.Drawing.Point(143, 17);
            this.txtPutanja.Name = "txtPutanja";
            this.txtPutanja.Size = new System.Drawing.Size(376, 20);
            this.txtPutanja.TabIndex = 14;
            this.txtPutanja.TextChanged += new System.EventHandler(this.txtPutanja_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(17, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(119, 13);
            this.label2.TabIndex = 15;
            this.label2.Text = "VelriTec Foler sa bazama";
            // 
            // txtMesec
            // 
            this.txtMesec.Location = new System.Drawing.Point(192, 48);
            this.txtMesec.MaxLength = 4;
            this.txtMesec.Name = "txtMesec";
            this.txtMesec.Size = new System.Drawing.Size(43, 20);
            this.txtMesec.TabIndex = 36;
            this.txtMesec.Text = "12";
            this.toolTip1.SetToolTip(this.txtMesec, "Mjesec za koji se gleda poslednji obračun plata");
            // 
            // FormImportPrimaTech
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(986, 594);
            this.Controls.Add(this.dockingTabImport);
            this.Name = "FormImportPrimaTech";
            this.Text = "Import podataka iz PrimaTech baze";
            ((System.ComponentModel.ISupportInitialize)(this.flexResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockingTabImport)).EndInit();
            this.dockingTabImport.ResumeLayout(false);
            this.tabImport.ResumeLayout(false);
            this.tabImport.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.ToolTip toolTip1;
        private C1.Win.C1Command.C1DockingTab dockingTabImport;
        private C1.Win.C1Command.C1DockingTabPage tabImport;
        private System.Windows.Forms.Button btnImportSve;
        private System.Windows.Forms.TextBox txtPutanja;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtGodina;
        private System.Windows.Forms.TextBox txtPrimaTechBaza;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnKonta;
        private System.Windows.Forms.Button btnPartneri;
        private System.Windows.Forms.Button btnRadnici;
        private System.Windows.Forms.Button btnGk;
        private System.Windows.Forms.Button btnOtvoriFajl;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label lblProgres;
        private System.Windows.Forms.BindingSource bindingSource1;
        private System.Windows.Forms.Button btnExcel;
        private System.Windows.Forms.TextBox txtPrimaTechPlate;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnPoveziPlate;
        private System.Windows.Forms.TextBox txtMesec;
    }
}
