namespace Norvovik.View
{
    partial class FormImportEdi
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormImportEdi));
            this.btnImport = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnOtvoriFajl = new System.Windows.Forms.Button();
            this.flexDokumenti = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnIra = new System.Windows.Forms.Button();
            this.dockingTabImport = new C1.Win.C1Command.C1DockingTab();
            this.tabImport = new C1.Win.C1Command.C1DockingTabPage();
            this.label3 = new System.Windows.Forms.Label();
            this.txtKontoKupac = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtKontoPrihoda = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.flexDokumenti)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockingTabImport)).BeginInit();
            this.dockingTabImport.SuspendLayout();
            this.tabImport.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnImport
            // 
            this.btnImport.Location = new System.Drawing.Point(519, 8);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(108, 29);
            this.btnImport.TabIndex = 0;
            this.btnImport.Text = "Otvori XML";
            this.toolTip1.SetToolTip(this.btnImport, "Otvori XML fajl sa primljenim podacima izlaznih računa");
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(139, 14);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(344, 20);
            this.textBox1.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(113, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Putanja Fajla za import";
            // 
            // btnOtvoriFajl
            // 
            this.btnOtvoriFajl.Location = new System.Drawing.Point(487, 12);
            this.btnOtvoriFajl.Name = "btnOtvoriFajl";
            this.btnOtvoriFajl.Size = new System.Drawing.Size(27, 23);
            this.btnOtvoriFajl.TabIndex = 4;
            this.btnOtvoriFajl.Text = "...";
            this.btnOtvoriFajl.UseVisualStyleBackColor = true;
            this.btnOtvoriFajl.Click += new System.EventHandler(this.btnOtvoriFajl_Click);
            // 
            // flexDokumenti
            // 
            this.flexDokumenti.AllowEditing = false;
            this.flexDokumenti.AllowFiltering = true;
            this.flexDokumenti.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flexDokumenti.ColumnInfo = "10,1,0,0,0,95,Columns:";
            this.flexDokumenti.Font = new System.Drawing.Font("Arial", 8.25F);
            this.flexDokumenti.Location = new System.Drawing.Point(16, 73);
            this.flexDokumenti.Name = "flexDokumenti";
            this.flexDokumenti.Rows.DefaultSize = 19;
            this.flexDokumenti.Size = new System.Drawing.Size(874, 365);
            this.flexDokumenti.StyleInfo = resources.GetString("flexDokumenti.StyleInfo");
            this.flexDokumenti.TabIndex = 5;
            this.flexDokumenti.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.Custom;
            // 
            // btnIra
            // 
            this.btnIra.Location = new System.Drawing.Point(781, 8);
            this.btnIra.Name = "btnIra";
            this.btnIra.Size = new System.Drawing.Size(108, 29);
            this.btnIra.TabIndex = 6;
            this.btnIra.Text = "Upis Računa u Norvovik";
            this.toolTip1.SetToolTip(this.btnIra, "Upis računa u knjigu izlaznih račuuna");
            this.btnIra.UseVisualStyleBackColor = true;
            this.btnIra.Click += new System.EventHandler(this.btnIra_Click);
            // 
            // dockingTabImport
            // 
            this.dockingTabImport.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dockingTabImport.Controls.Add(this.tabImport);
            this.dockingTabImport.Location = new System.Drawing.Point(12, 12);
            this.dockingTabImport.Name = "dockingTabImport";
            this.dockingTabImport.Size = new System.Drawing.Size(895, 471);
            this.dockingTabImport.TabIndex = 12;
            this.dockingTabImport.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Silver;
            this.dockingTabImport.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Silver;
            // 
            // tabImport
            // 
            this.tabImport.Controls.Add(this.label3);
            this.tabImport.Controls.Add(this.txtKontoKupac);
            this.tabImport.Controls.Add(this.label2);
            this.tabImport.Controls.Add(this.txtKontoPrihoda);
            this.tabImport.Controls.Add(this.btnIra);
            this.tabImport.Controls.Add(this.textBox1);
            this.tabImport.Controls.Add(this.flexDokumenti);
            this.tabImport.Controls.Add(this.label1);
            this.tabImport.Controls.Add(this.btnOtvoriFajl);
            this.tabImport.Controls.Add(this.btnImport);
            this.tabImport.Location = new System.Drawing.Point(1, 24);
            this.tabImport.Name = "tabImport";
            this.tabImport.Size = new System.Drawing.Size(893, 446);
            this.tabImport.TabIndex = 969;
            this.tabImport.Text = "Import";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(222, 41);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 13);
            this.label3.TabIndex = 10;
            this.label3.Text = "Konto kupaca:";
            // 
            // txtKontoKupac
            // 
            this.txtKontoKupac.Location = new System.Drawing.Point(309, 39);
            this.txtKontoKupac.Name = "txtKontoKupac";
            this.txtKontoKupac.Size = new System.Drawing.Size(77, 20);
            this.txtKontoKupac.TabIndex = 9;
            this.txtKontoKupac.Text = "2020";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(52, 41);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(76, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "Konto prihoda:";
            // 
            // txtKontoPrihoda
            // 
            this.txtKontoPrihoda.Location = new System.Drawing.Point(139, 39);
            this.txtKontoPrihoda.Name = "txtKontoPrihoda";
            this.txtKontoPrihoda.Size = new System.Drawing.Size(77, 20);
            this.txtKontoPrihoda.TabIndex = 7;
            this.txtKontoPrihoda.Text = "6020";
            // 
            // FormImportEdi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(919, 495);
            this.Controls.Add(this.dockingTabImport);
            this.Name = "FormImportEdi";
            this.Text = "Import Računa";
            ((System.ComponentModel.ISupportInitialize)(this.flexDokumenti)).EndInit();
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
        private C1.Win.C1FlexGrid.C1FlexGrid flexDokumenti;
        private System.Windows.Forms.ToolTip toolTip1;
        private C1.Win.C1Command.C1DockingTab dockingTabImport;
        private C1.Win.C1Command.C1DockingTabPage tabImport;
        private System.Windows.Forms.Button btnIra;
        private System.Windows.Forms.TextBox txtKontoPrihoda;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtKontoKupac;
    }
}
