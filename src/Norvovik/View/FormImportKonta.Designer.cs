namespace Norvovik.View
{
    partial class FormImportKonta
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormImportKonta));
            this.btnImport = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnOtvoriFajl = new System.Windows.Forms.Button();
            this.flexCasino = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnImportSve = new System.Windows.Forms.Button();
            this.btnAzurirajSifraPlate = new System.Windows.Forms.Button();
            this.dockingTabImport = new C1.Win.C1Command.C1DockingTab();
            this.tabImport = new C1.Win.C1Command.C1DockingTabPage();
            this.txtPutanja = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.flexCasino)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockingTabImport)).BeginInit();
            this.dockingTabImport.SuspendLayout();
            this.tabImport.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnImport
            // 
            this.btnImport.Location = new System.Drawing.Point(832, 18);
            this.btnImport.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(162, 45);
            this.btnImport.TabIndex = 0;
            this.btnImport.Text = "Import";
            this.toolTip1.SetToolTip(this.btnImport, "Import konta samo za aktivno knjigovodstvo");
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
            this.flexCasino.Location = new System.Drawing.Point(24, 142);
            this.flexCasino.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.flexCasino.Name = "flexCasino";
            this.flexCasino.Rows.DefaultSize = 19;
            this.flexCasino.Size = new System.Drawing.Size(1309, 529);
            this.flexCasino.StyleInfo = resources.GetString("flexCasino.StyleInfo");
            this.flexCasino.TabIndex = 5;
            this.flexCasino.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.Custom;
            // 
            // btnImportSve
            // 
            this.btnImportSve.Enabled = false;
            this.btnImportSve.Location = new System.Drawing.Point(1004, 17);
            this.btnImportSve.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnImportSve.Name = "btnImportSve";
            this.btnImportSve.Size = new System.Drawing.Size(182, 46);
            this.btnImportSve.TabIndex = 13;
            this.btnImportSve.Text = "Import Sve";
            this.toolTip1.SetToolTip(this.btnImportSve, "Import konta na sva knjiovodstva u tekućoj godini");
            this.btnImportSve.UseVisualStyleBackColor = true;
            this.btnImportSve.Click += new System.EventHandler(this.btnImportSve_Click);
            // 
            // btnAzurirajSifraPlate
            // 
            this.btnAzurirajSifraPlate.Location = new System.Drawing.Point(832, 66);
            this.btnAzurirajSifraPlate.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnAzurirajSifraPlate.Name = "btnAzurirajSifraPlate";
            this.btnAzurirajSifraPlate.Size = new System.Drawing.Size(162, 45);
            this.btnAzurirajSifraPlate.TabIndex = 16;
            this.btnAzurirajSifraPlate.Text = "Šifra Plate";
            this.toolTip1.SetToolTip(this.btnAzurirajSifraPlate, "Upis šifre knjigovodstva u plate");
            this.btnAzurirajSifraPlate.UseVisualStyleBackColor = true;
            this.btnAzurirajSifraPlate.Click += new System.EventHandler(this.btnAzurirajSifraPlate_Click);
            // 
            // dockingTabImport
            // 
            this.dockingTabImport.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dockingTabImport.Controls.Add(this.tabImport);
            this.dockingTabImport.Location = new System.Drawing.Point(18, 18);
            this.dockingTabImport.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.dockingTabImport.Name = "dockingTabImport";
            this.dockingTabImport.Size = new System.Drawing.Size(1342, 725);
            this.dockingTabImport.TabIndex = 12;
            this.dockingTabImport.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Silver;
            this.dockingTabImport.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Silver;
            // 
            // tabImport
            // 
            this.tabImport.Controls.Add(this.btnAzurirajSifraPlate);
            this.tabImport.Controls.Add(this.txtPutanja);
            this.tabImport.Controls.Add(this.label2);
            this.tabImport.Controls.Add(this.btnImportSve);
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
            // txtPutanja
            // 
            this.txtPutanja.Location = new System.Drawing.Point(208, 62);
            this.txtPutanja.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.txtPutanja.Name = "txtPutanja";
            this.txtPutanja.Size = new System.Drawing.Size(562, 26);
            this.txtPutanja.TabIndex = 14;
            this.txtPutanja.TextChanged += new System.EventHandler(this.txtPutanja_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(20, 66);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(127, 20);
            this.label2.TabIndex = 15;
            this.label2.Text = "Foler sa bazama";
            // 
            // FormImportKonta
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1378, 762);
            this.Controls.Add(this.dockingTabImport);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "FormImportKonta";
            this.Text = "Import Konta";
            ((System.ComponentModel.ISupportInitialize)(this.flexCasino)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockingTabImport)).EndInit();
            this.dockingTabImport.ResumeLayout(false);
            this.tabImport.ResumeLayout(false);
            this.tabImport.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnOtvoriFajl;
        private C1.Win.C1FlexGrid.C1FlexGrid flexCasino;
        private System.Windows.Forms.ToolTip toolTip1;
        private C1.Win.C1Command.C1DockingTab dockingTabImport;
        private C1.Win.C1Command.C1DockingTabPage tabImport;
        private System.Windows.Forms.Button btnImportSve;
        private System.Windows.Forms.TextBox txtPutanja;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnAzurirajSifraPlate;
    }
}
