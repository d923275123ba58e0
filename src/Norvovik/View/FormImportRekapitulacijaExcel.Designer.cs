namespace Norvovik.View
{
    partial class FormImportRekapitulacijaExcel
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormImportRekapitulacijaExcel));
            this.btnImport = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnOtvoriFajl = new System.Windows.Forms.Button();
            this.flexCasino = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btnKnjizi = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.txtNal = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.dtDatum = new System.Windows.Forms.DateTimePicker();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnNalogUExcel = new System.Windows.Forms.Button();
            this.dockingTabImport = new C1.Win.C1Command.C1DockingTab();
            this.tabImport = new C1.Win.C1Command.C1DockingTabPage();
            this.tabNalog = new C1.Win.C1Command.C1DockingTabPage();
            this.flexNalog = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtImeFajlaPodloga = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.dtDatumNalogaPicker = new System.Windows.Forms.DateTimePicker();
            this.label5 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.flexCasino)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockingTabImport)).BeginInit();
            this.dockingTabImport.SuspendLayout();
            this.tabImport.SuspendLayout();
            this.tabNalog.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexNalog)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnImport
            // 
            this.btnImport.Location = new System.Drawing.Point(555, 3);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(108, 32);
            this.btnImport.TabIndex = 0;
            this.btnImport.Text = "Import";
            this.toolTip1.SetToolTip(this.btnImport, "Importuj podatke iz excel fajla");
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(164, 14);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(351, 20);
            this.textBox1.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(31, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(113, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Putanja Fajla za import";
            // 
            // btnOtvoriFajl
            // 
            this.btnOtvoriFajl.Location = new System.Drawing.Point(522, 12);
            this.btnOtvoriFajl.Name = "btnOtvoriFajl";
            this.btnOtvoriFajl.Size = new System.Drawing.Size(27, 23);
            this.btnOtvoriFajl.TabIndex = 4;
            this.btnOtvoriFajl.Text = "...";
            this.btnOtvoriFajl.UseVisualStyleBackColor = true;
            this.btnOtvoriFajl.Click += new System.EventHandler(this.btnOtvoriFajl_Click);
            // 
            // flexCasino
            // 
            this.flexCasino.AllowEditing = false;
            this.flexCasino.AllowFiltering = true;
            this.flexCasino.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flexCasino.ColumnInfo = "10,1,0,0,0,95,Columns:";
            this.flexCasino.Font = new System.Drawing.Font("Arial", 8.25F);
            this.flexCasino.Location = new System.Drawing.Point(16, 94);
            this.flexCasino.Name = "flexCasino";
            this.flexCasino.Rows.DefaultSize = 19;
            this.flexCasino.Size = new System.Drawing.Size(874, 349);
            this.flexCasino.StyleInfo = resources.GetString("flexCasino.StyleInfo");
            this.flexCasino.TabIndex = 5;
            // 
            // btnKnjizi
            // 
            this.btnKnjizi.Enabled = false;
            this.btnKnjizi.Location = new System.Drawing.Point(322, 4);
            this.btnKnjizi.Name = "btnKnjizi";
            this.btnKnjizi.Size = new System.Drawing.Size(121, 23);
            this.btnKnjizi.TabIndex = 6;
            this.btnKnjizi.Text = "Knjiži";
            this.toolTip1.SetToolTip(this.btnKnjizi, "Knjiži nalog u automatske naloge");
            this.btnKnjizi.UseVisualStyleBackColor = true;
            this.btnKnjizi.Click += new System.EventHandler(this.btnKnjizi_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(120, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "Broj Naloga za knjiženje";
            // 
            // txtNal
            // 
            this.txtNal.Location = new System.Drawing.Point(141, 6);
            this.txtNal.Name = "txtNal";
            this.txtNal.Size = new System.Drawing.Size(83, 20);
            this.txtNal.TabIndex = 7;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(15, 35);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(75, 13);
            this.label3.TabIndex = 10;
            this.label3.Text = "Datum Naloga";
            // 
            // dtDatum
            // 
            this.dtDatum.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtDatum.Location = new System.Drawing.Point(141, 35);
            this.dtDatum.Name = "dtDatum";
            this.dtDatum.Size = new System.Drawing.Size(112, 20);
            this.dtDatum.TabIndex = 11;
            // 
            // btnNalogUExcel
            // 
            this.btnNalogUExcel.Location = new System.Drawing.Point(322, 36);
            this.btnNalogUExcel.Name = "btnNalogUExcel";
            this.btnNalogUExcel.Size = new System.Drawing.Size(121, 23);
            this.btnNalogUExcel.TabIndex = 12;
            this.btnNalogUExcel.Text = "Excel";
            this.toolTip1.SetToolTip(this.btnNalogUExcel, "Snimi nalog u Excel");
            this.btnNalogUExcel.UseVisualStyleBackColor = true;
            this.btnNalogUExcel.Click += new System.EventHandler(this.btnNalogUExcel_Click);
            // 
            // dockingTabImport
            // 
            this.dockingTabImport.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dockingTabImport.Controls.Add(this.tabImport);
            this.dockingTabImport.Controls.Add(this.tabNalog);
            this.dockingTabImport.Location = new System.Drawing.Point(12, 12);
            this.dockingTabImport.Name = "dockingTabImport";
            this.dockingTabImport.Size = new System.Drawing.Size(895, 471);
            this.dockingTabImport.TabIndex = 12;
            this.dockingTabImport.TabsSpacing = 5;
            this.dockingTabImport.TabStyle = C1.Win.C1Command.TabStyleEnum.Office2007;
            this.dockingTabImport.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Black;
            this.dockingTabImport.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Black;
            this.dockingTabImport.SelectedIndexChanged += new System.EventHandler(this.dockingTabImport_SelectedIndexChanged);
            // 
            // tabImport
            // 
            this.tabImport.Controls.Add(this.dtDatumNalogaPicker);
            this.tabImport.Controls.Add(this.label5);
            this.tabImport.Controls.Add(this.txtImeFajlaPodloga);
            this.tabImport.Controls.Add(this.label4);
            this.tabImport.Controls.Add(this.textBox1);
            this.tabImport.Controls.Add(this.flexCasino);
            this.tabImport.Controls.Add(this.label1);
            this.tabImport.Controls.Add(this.btnOtvoriFajl);
            this.tabImport.Controls.Add(this.btnImport);
            this.tabImport.Location = new System.Drawing.Point(1, 24);
            this.tabImport.Name = "tabImport";
            this.tabImport.Size = new System.Drawing.Size(893, 446);
            this.tabImport.TabIndex = 969;
            this.tabImport.Text = "Import";
            // 
            // tabNalog
            // 
            this.tabNalog.Controls.Add(this.flexNalog);
            this.tabNalog.Controls.Add(this.panel1);
            this.tabNalog.Location = new System.Drawing.Point(1, 24);
            this.tabNalog.Name = "tabNalog";
            this.tabNalog.Size = new System.Drawing.Size(893, 446);
            this.tabNalog.TabIndex = 1;
            this.tabNalog.Text = "Nalog";
            // 
            // flexNalog
            // 
            this.flexNalog.AllowEditing = false;
            this.flexNalog.AllowFiltering = true;
            this.flexNalog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flexNalog.ColumnInfo = "10,1,0,0,0,95,Columns:";
            this.flexNalog.Font = new System.Drawing.Font("Arial", 8.25F);
            this.flexNalog.Location = new System.Drawing.Point(9, 84);
            this.flexNalog.Name = "flexNalog";
            this.flexNalog.Rows.DefaultSize = 19;
            this.flexNalog.Size = new System.Drawing.Size(874, 359);
            this.flexNalog.StyleInfo = resources.GetString("flexNalog.StyleInfo");
            this.flexNalog.TabIndex = 6;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.btnNalogUExcel);
            this.panel1.Controls.Add(this.dtDatum);
            this.panel1.Controls.Add(this.btnKnjizi);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.txtNal);
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(887, 75);
            this.panel1.TabIndex = 0;
            // 
            // txtImeFajlaPodloga
            // 
            this.txtImeFajlaPodloga.Location = new System.Drawing.Point(164, 40);
            this.txtImeFajlaPodloga.Name = "txtImeFajlaPodloga";
            this.txtImeFajlaPodloga.Size = new System.Drawing.Size(351, 20);
            this.txtImeFajlaPodloga.TabIndex = 6;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(13, 43);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(131, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Putanja Fajla sa podlogom";
            // 
            // dtDatumNalogaPicker
            // 
            this.dtDatumNalogaPicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtDatumNalogaPicker.Location = new System.Drawing.Point(164, 66);
            this.dtDatumNalogaPicker.Name = "dtDatumNalogaPicker";
            this.dtDatumNalogaPicker.Size = new System.Drawing.Size(112, 20);
            this.dtDatumNalogaPicker.TabIndex = 13;
            this.dtDatumNalogaPicker.ValueChanged += new System.EventHandler(this.dtDatumNalogaPicker_ValueChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(69, 72);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(75, 13);
            this.label5.TabIndex = 12;
            this.label5.Text = "Datum Naloga";
            // 
            // FormImportRekapitulacijaExcel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(919, 495);
            this.Controls.Add(this.dockingTabImport);
            this.Name = "FormImportRekapitulacijaExcel";
            this.Text = "Knjiženje Plata iz Excel rekapitulacije";
            ((System.ComponentModel.ISupportInitialize)(this.flexCasino)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockingTabImport)).EndInit();
            this.dockingTabImport.ResumeLayout(false);
            this.tabImport.ResumeLayout(false);
            this.tabImport.PerformLayout();
            this.tabNalog.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flexNalog)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnOtvoriFajl;
        private C1.Win.C1FlexGrid.C1FlexGrid flexCasino;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button btnKnjizi;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtNal;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.DateTimePicker dtDatum;
        private C1.Win.C1Command.C1DockingTab dockingTabImport;
        private C1.Win.C1Command.C1DockingTabPage tabImport;
        private C1.Win.C1Command.C1DockingTabPage tabNalog;
        private System.Windows.Forms.Panel panel1;
        private C1.Win.C1FlexGrid.C1FlexGrid flexNalog;
        private System.Windows.Forms.Button btnNalogUExcel;
        private System.Windows.Forms.DateTimePicker dtDatumNalogaPicker;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtImeFajlaPodloga;
        private System.Windows.Forms.Label label4;
    }
}
