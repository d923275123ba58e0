namespace Norvovik.View
{
    partial class FormImportEpitome
    {
        private System.ComponentModel.IContainer components;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormImportEpitome));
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
            this.btnImport.Location = new System.Drawing.Point(832, 18);
            this.btnImport.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(162, 35);
            this.btnImport.TabIndex = 0;
            this.btnImport.Text = "Import";
            this.toolTip1.SetToolTip(this.btnImport, "Importuj podatke iz excel fajla");
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(208, 22);
            this.textBox1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(562, 26);
            this.textBox1.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 26);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(170, 20);
            this.label1.TabIndex = 3;
            this.label1.Text = "Putanja Fajla za import";
            // 
            // btnOtvoriFajl
            // 
            this.btnOtvoriFajl.Location = new System.Drawing.Point(783, 18);
            this.btnOtvoriFajl.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnOtvoriFajl.Name = "btnOtvoriFajl";
            this.btnOtvoriFajl.Size = new System.Drawing.Size(40, 35);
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
            this.flexCasino.ColumnPickerInfo.SearchMode = C1.Win.C1FlexGrid.ColumnPickerSearchMode.None;
            this.flexCasino.ColumnPickerInfo.ShowColumnMenuItem = false;
            this.flexCasino.ColumnPickerInfo.ShowToolButton = false;
            this.flexCasino.Font = new System.Drawing.Font("Arial", 8.25F);
            this.flexCasino.Location = new System.Drawing.Point(24, 63);
            this.flexCasino.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.flexCasino.Name = "flexCasino";
            this.flexCasino.Rows.DefaultSize = 19;
            this.flexCasino.Size = new System.Drawing.Size(1309, 607);
            this.flexCasino.StyleInfo = resources.GetString("flexCasino.StyleInfo");
            this.flexCasino.TabIndex = 5;
            this.flexCasino.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.Custom;
            // 
            // btnKnjizi
            // 
            this.btnKnjizi.Enabled = false;
            this.btnKnjizi.Location = new System.Drawing.Point(483, 6);
            this.btnKnjizi.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnKnjizi.Name = "btnKnjizi";
            this.btnKnjizi.Size = new System.Drawing.Size(182, 35);
            this.btnKnjizi.TabIndex = 6;
            this.btnKnjizi.Text = "Knjiži";
            this.toolTip1.SetToolTip(this.btnKnjizi, "Knjiži nalog u automatske naloge");
            this.btnKnjizi.UseVisualStyleBackColor = true;
            this.btnKnjizi.Click += new System.EventHandler(this.btnKnjizi_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(22, 14);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(177, 20);
            this.label2.TabIndex = 8;
            this.label2.Text = "Broj Naloga za knjiženje";
            // 
            // txtNal
            // 
            this.txtNal.Location = new System.Drawing.Point(212, 9);
            this.txtNal.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.txtNal.Name = "txtNal";
            this.txtNal.Size = new System.Drawing.Size(122, 26);
            this.txtNal.TabIndex = 7;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(22, 54);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(111, 20);
            this.label3.TabIndex = 10;
            this.label3.Text = "Datum Naloga";
            // 
            // dtDatum
            // 
            this.dtDatum.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtDatum.Location = new System.Drawing.Point(212, 54);
            this.dtDatum.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.dtDatum.Name = "dtDatum";
            this.dtDatum.Size = new System.Drawing.Size(166, 26);
            this.dtDatum.TabIndex = 11;
            // 
            // btnNalogUExcel
            // 
            this.btnNalogUExcel.Location = new System.Drawing.Point(483, 55);
            this.btnNalogUExcel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnNalogUExcel.Name = "btnNalogUExcel";
            this.btnNalogUExcel.Size = new System.Drawing.Size(182, 35);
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
            this.dockingTabImport.Location = new System.Drawing.Point(18, 18);
            this.dockingTabImport.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.dockingTabImport.Name = "dockingTabImport";
            this.dockingTabImport.Size = new System.Drawing.Size(1342, 725);
            this.dockingTabImport.TabIndex = 12;
            this.dockingTabImport.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Silver;
            this.dockingTabImport.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Silver;
            this.dockingTabImport.SelectedIndexChanged += new System.EventHandler(this.dockingTabImport_SelectedIndexChanged);
            // 
            // tabImport
            // 
            this.tabImport.Controls.Add(this.textBox1);
            this.tabImport.Controls.Add(this.flexCasino);
            this.tabImport.Controls.Add(this.label1);
            this.tabImport.Controls.Add(this.btnOtvoriFajl);
            this.tabImport.Controls.Add(this.btnImport);
            this.tabImport.Location = new System.Drawing.Point(1, 30);
            this.tabImport.Name = "tabImport";
            this.tabImport.Size = new System.Drawing.Size(1340, 694);
            this.tabImport.TabIndex = 969;
            this.tabImport.Text = "Import";
            // 
            // tabNalog
            // 
            this.tabNalog.Controls.Add(this.flexNalog);
            this.tabNalog.Controls.Add(this.panel1);
            this.tabNalog.Location = new System.Drawing.Point(1, 30);
            this.tabNalog.Name = "tabNalog";
            this.tabNalog.Size = new System.Drawing.Size(1340, 694);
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
            this.flexNalog.ColumnPickerInfo.SearchMode = C1.Win.C1FlexGrid.ColumnPickerSearchMode.None;
            this.flexNalog.ColumnPickerInfo.ShowColumnMenuItem = false;
            this.flexNalog.ColumnPickerInfo.ShowToolButton = false;
            this.flexNalog.Font = new System.Drawing.Font("Arial", 8.25F);
            this.flexNalog.Location = new System.Drawing.Point(14, 129);
            this.flexNalog.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.flexNalog.Name = "flexNalog";
            this.flexNalog.Rows.DefaultSize = 19;
            this.flexNalog.Size = new System.Drawing.Size(1309, 541);
            this.flexNalog.StyleInfo = resources.GetString("flexNalog.StyleInfo");
            this.flexNalog.TabIndex = 6;
            this.flexNalog.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.Custom;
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
            this.panel1.Location = new System.Drawing.Point(4, 5);
            this.panel1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1330, 115);
            this.panel1.TabIndex = 0;
            // 
            // FormImportEpitome
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1378, 762);
            this.Controls.Add(this.dockingTabImport);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "FormImportEpitome";
            this.Text = "Import Epitome";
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
    }
}
