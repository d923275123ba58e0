namespace Norvovik.View
{
    partial class FormImportArtsoft
    {
        private System.ComponentModel.IContainer components = null;

        private C1.Win.C1FlexGrid.C1FlexGrid flexResult;
        private System.Windows.Forms.ToolTip toolTip1;
        private C1.Win.C1Command.C1DockingTab dockingTabImport;
        private C1.Win.C1Command.C1DockingTabPage tabImport;
        private System.Windows.Forms.Button btnImportSve;
        private System.Windows.Forms.TextBox txtPutanja;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtGodina;
        private System.Windows.Forms.TextBox txtArtsoftBaza;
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
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormImportArtsoft));
            flexResult = new C1.Win.C1FlexGrid.C1FlexGrid();
            toolTip1 = new System.Windows.Forms.ToolTip(components);
            btnImportSve = new System.Windows.Forms.Button();
            btnPartneri = new System.Windows.Forms.Button();
            btnKonta = new System.Windows.Forms.Button();
            btnRadnici = new System.Windows.Forms.Button();
            btnGk = new System.Windows.Forms.Button();
            dockingTabImport = new C1.Win.C1Command.C1DockingTab();
            tabImport = new C1.Win.C1Command.C1DockingTabPage();
            lblProgres = new System.Windows.Forms.Label();
            progressBar1 = new System.Windows.Forms.ProgressBar();
            btnOtvoriFajl = new System.Windows.Forms.Button();
            txtArtsoftBaza = new System.Windows.Forms.TextBox();
            label1 = new System.Windows.Forms.Label();
            txtGodina = new System.Windows.Forms.TextBox();
            label3 = new System.Windows.Forms.Label();
            txtPutanja = new System.Windows.Forms.TextBox();
            label2 = new System.Windows.Forms.Label();
            bindingSource1 = new System.Windows.Forms.BindingSource(components);
            btnExcel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)flexResult).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dockingTabImport).BeginInit();
            dockingTabImport.SuspendLayout();
            tabImport.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)bindingSource1).BeginInit();
            SuspendLayout();
            // 
            // flexResult
            // 
            flexResult.AllowEditing = false;
            flexResult.AllowFiltering = true;
            flexResult.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            flexResult.ColumnInfo = "10,1,0,0,0,95,Columns:";
            flexResult.Font = new System.Drawing.Font("Arial", 8.25F);
            flexResult.Location = new System.Drawing.Point(24, 197);
            flexResult.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            flexResult.Name = "flexResult";
            flexResult.Rows.DefaultSize = 19;
            flexResult.Size = new System.Drawing.Size(1410, 456);
            flexResult.StyleInfo = resources.GetString("flexResult.StyleInfo");
            flexResult.TabIndex = 5;
            flexResult.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.Custom;
            // 
            // btnImportSve
            // 
            btnImportSve.Enabled = false;
            btnImportSve.Location = new System.Drawing.Point(832, 18);
            btnImportSve.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            btnImportSve.Name = "btnImportSve";
            btnImportSve.Size = new System.Drawing.Size(218, 46);
            btnImportSve.TabIndex = 13;
            btnImportSve.Text = "Kreiraj NORVOVIK baze";
            toolTip1.SetToolTip(btnImportSve, "Kreiraj baze za velritec i plate");
            btnImportSve.UseVisualStyleBackColor = true;
            btnImportSve.Click += btnImportSve_Click;
            // 
            // btnPartneri
            // 
            btnPartneri.Enabled = false;
            btnPartneri.Location = new System.Drawing.Point(1058, 15);
            btnPartneri.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            btnPartneri.Name = "btnPartneri";
            btnPartneri.Size = new System.Drawing.Size(152, 46);
            btnPartneri.TabIndex = 22;
            btnPartneri.Text = "Prepis Partnera";
            toolTip1.SetToolTip(btnPartneri, "Prepiši sve poslovne partnere");
            btnPartneri.UseVisualStyleBackColor = true;
            btnPartneri.Click += btnPartneri_Click;
            // 
            // btnKonta
            // 
            btnKonta.Enabled = false;
            btnKonta.Location = new System.Drawing.Point(1058, 72);
            btnKonta.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            btnKonta.Name = "btnKonta";
            btnKonta.Size = new System.Drawing.Size(152, 46);
            btnKonta.TabIndex = 23;
            btnKonta.Text = "Prepis Konta";
            toolTip1.SetToolTip(btnKonta, "Prepiši sva konta iz kontnog plana");
            btnKonta.UseVisualStyleBackColor = true;
            btnKonta.Click += btnKonta_Click;
            // 
            // btnRadnici
            // 
            btnRadnici.Enabled = false;
            btnRadnici.Location = new System.Drawing.Point(1216, 72);
            btnRadnici.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            btnRadnici.Name = "btnRadnici";
            btnRadnici.Size = new System.Drawing.Size(152, 46);
            btnRadnici.TabIndex = 25;
            btnRadnici.Text = "Prepis Radnika";
            toolTip1.SetToolTip(btnRadnici, "Prepiši sve radnike u baze za plate");
            btnRadnici.UseVisualStyleBackColor = true;
            btnRadnici.Click += btnRadnici_Click;
            // 
            // btnGk
            // 
            btnGk.Enabled = false;
            btnGk.Location = new System.Drawing.Point(1218, 15);
            btnGk.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            btnGk.Name = "btnGk";
            btnGk.Size = new System.Drawing.Size(152, 46);
            btnGk.TabIndex = 26;
            btnGk.Text = "Glavna Knjiga";
            toolTip1.SetToolTip(btnGk, "Prepiši glavnu knjigu za selektovanu firmu ili za sve firme");
            btnGk.UseVisualStyleBackColor = true;
            btnGk.Click += btnGk_Click;
            // 
            // dockingTabImport
            // 
            dockingTabImport.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            dockingTabImport.Controls.Add(tabImport);
            dockingTabImport.Location = new System.Drawing.Point(18, 18);
            dockingTabImport.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            dockingTabImport.Name = "dockingTabImport";
            dockingTabImport.Size = new System.Drawing.Size(1443, 725);
            dockingTabImport.TabIndex = 12;
            dockingTabImport.VisualStyle = C1.Win.C1Command.VisualStyle.Office2003Blue;
            dockingTabImport.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2003Blue;
            // 
            // tabImport
            // 
            tabImport.Controls.Add(btnExcel);
            tabImport.Controls.Add(lblProgres);
            tabImport.Controls.Add(progressBar1);
            tabImport.Controls.Add(btnOtvoriFajl);
            tabImport.Controls.Add(btnGk);
            tabImport.Controls.Add(btnRadnici);
            tabImport.Controls.Add(btnKonta);
            tabImport.Controls.Add(btnPartneri);
            tabImport.Controls.Add(txtArtsoftBaza);
            tabImport.Controls.Add(label1);
            tabImport.Controls.Add(txtGodina);
            tabImport.Controls.Add(label3);
            tabImport.Controls.Add(txtPutanja);
            tabImport.Controls.Add(label2);
            tabImport.Controls.Add(btnImportSve);
            tabImport.Controls.Add(flexResult);
            tabImport.Location = new System.Drawing.Point(1, 30);
            tabImport.Name = "tabImport";
            tabImport.Size = new System.Drawing.Size(1441, 694);
            tabImport.TabIndex = 969;
            tabImport.Text = "Importer";
            tabImport.Click += tabImport_Click;
            // 
            // lblProgres
            // 
            lblProgres.Location = new System.Drawing.Point(830, 128);
            lblProgres.Name = "lblProgres";
            lblProgres.Size = new System.Drawing.Size(538, 60);
            lblProgres.TabIndex = 31;
            lblProgres.Text = ".";
            lblProgres.Click += lblProgres_Click;
            // 
            // progressBar1
            // 
            progressBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            progressBar1.Location = new System.Drawing.Point(0, 663);
            progressBar1.Name = "progressBar1";
            progressBar1.Size = new System.Drawing.Size(1441, 31);
            progressBar1.TabIndex = 30;
            progressBar1.Visible = false;
            // 
            // btnOtvoriFajl
            // 
            btnOtvoriFajl.Location = new System.Drawing.Point(776, 109);
            btnOtvoriFajl.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            btnOtvoriFajl.Name = "btnOtvoriFajl";
            btnOtvoriFajl.Size = new System.Drawing.Size(40, 35);
            btnOtvoriFajl.TabIndex = 27;
            btnOtvoriFajl.Text = "...";
            btnOtvoriFajl.UseVisualStyleBackColor = true;
            // 
            // txtArtsoftBaza
            // 
            txtArtsoftBaza.Location = new System.Drawing.Point(214, 112);
            txtArtsoftBaza.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            txtArtsoftBaza.Name = "txtArtsoftBaza";
            txtArtsoftBaza.Size = new System.Drawing.Size(562, 26);
            txtArtsoftBaza.TabIndex = 19;
            txtArtsoftBaza.Text = @"F:\firma1";
            txtArtsoftBaza.TextChanged += txtMastersoftBaza_TextChanged;
            txtArtsoftBaza.Validating += txtMastersoftBaza_Validating;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(26, 118);
            label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(101, 20);
            label1.TabIndex = 20;
            label1.Text = "Artsoft folder";
            // 
            // txtGodina
            // 
            txtGodina.Location = new System.Drawing.Point(214, 72);
            txtGodina.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            txtGodina.MaxLength = 4;
            txtGodina.Name = "txtGodina";
            txtGodina.Size = new System.Drawing.Size(62, 26);
            txtGodina.TabIndex = 18;
            txtGodina.Text = "2023";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(26, 72);
            label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(61, 20);
            label3.TabIndex = 17;
            label3.Text = "Godina";
            // 
            // txtPutanja
            // 
            txtPutanja.Location = new System.Drawing.Point(214, 26);
            txtPutanja.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            txtPutanja.Name = "txtPutanja";
            txtPutanja.Size = new System.Drawing.Size(562, 26);
            txtPutanja.TabIndex = 14;
            txtPutanja.TextChanged += txtPutanja_TextChanged;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(26, 31);
            label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(179, 20);
            label2.TabIndex = 15;
            label2.Text = "VelriTec Foler sa bazama";
            // 
            // btnExcel
            // 
            btnExcel.Location = new System.Drawing.Point(24, 153);
            btnExcel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            btnExcel.Name = "btnExcel";
            btnExcel.Size = new System.Drawing.Size(129, 35);
            btnExcel.TabIndex = 32;
            btnExcel.Text = "Excel";
            btnExcel.UseVisualStyleBackColor = true;
            btnExcel.Click += btnExcel_Click;
            // 
            // FormImportArtsoft
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(1479, 762);
            Controls.Add(dockingTabImport);
            Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            Name = "FormImportArtsoft";
            Text = "Import podataka iz Artsoft baze";
            ((System.ComponentModel.ISupportInitialize)flexResult).EndInit();
            ((System.ComponentModel.ISupportInitialize)dockingTabImport).EndInit();
            dockingTabImport.ResumeLayout(false);
            tabImport.ResumeLayout(false);
            tabImport.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)bindingSource1).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
