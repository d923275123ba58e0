namespace Plate.Obrasci
{
    partial class FormIOPPD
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblUkupno = new System.Windows.Forms.Label();
            this.btnOtvori = new System.Windows.Forms.Button();
            this.btnSnimi = new System.Windows.Forms.Button();
            this.btnUcitaj = new System.Windows.Forms.Button();
            this.cmbObracun = new System.Windows.Forms.ComboBox();
            this.gridUnos = new System.Windows.Forms.DataGridView();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridUnos)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblUkupno);
            this.panel1.Controls.Add(this.btnOtvori);
            this.panel1.Controls.Add(this.btnSnimi);
            this.panel1.Controls.Add(this.btnUcitaj);
            this.panel1.Controls.Add(this.cmbObracun);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(884, 66);
            this.panel1.TabIndex = 0;
            // 
            // cmbObracun
            // 
            this.cmbObracun.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbObracun.FormattingEnabled = true;
            this.cmbObracun.Location = new System.Drawing.Point(12, 10);
            this.cmbObracun.Name = "cmbObracun";
            this.cmbObracun.Size = new System.Drawing.Size(200, 21);
            this.cmbObracun.TabIndex = 0;
            this.cmbObracun.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cmbObracun_Format);
            // 
            // btnUcitaj
            // 
            this.btnUcitaj.Location = new System.Drawing.Point(218, 8);
            this.btnUcitaj.Name = "btnUcitaj";
            this.btnUcitaj.Size = new System.Drawing.Size(90, 23);
            this.btnUcitaj.TabIndex = 1;
            this.btnUcitaj.Text = "Učitaj obračun";
            this.btnUcitaj.UseVisualStyleBackColor = true;
            this.btnUcitaj.Click += new System.EventHandler(this.btnUcitaj_Click);
            // 
            // btnSnimi
            // 
            this.btnSnimi.Location = new System.Drawing.Point(314, 8);
            this.btnSnimi.Name = "btnSnimi";
            this.btnSnimi.Size = new System.Drawing.Size(90, 23);
            this.btnSnimi.TabIndex = 2;
            this.btnSnimi.Text = "Snimi XML";
            this.btnSnimi.UseVisualStyleBackColor = true;
            this.btnSnimi.Click += new System.EventHandler(this.btnSnimi_Click);
            // 
            // btnOtvori
            // 
            this.btnOtvori.Location = new System.Drawing.Point(410, 8);
            this.btnOtvori.Name = "btnOtvori";
            this.btnOtvori.Size = new System.Drawing.Size(90, 23);
            this.btnOtvori.TabIndex = 3;
            this.btnOtvori.Text = "Otvori XML";
            this.btnOtvori.UseVisualStyleBackColor = true;
            this.btnOtvori.Click += new System.EventHandler(this.btnOtvori_Click);
            // 
            // lblUkupno
            // 
            this.lblUkupno.AutoSize = true;
            this.lblUkupno.Location = new System.Drawing.Point(12, 42);
            this.lblUkupno.Name = "lblUkupno";
            this.lblUkupno.Size = new System.Drawing.Size(0, 13);
            this.lblUkupno.TabIndex = 4;
            // 
            // gridUnos
            // 
            this.gridUnos.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridUnos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridUnos.Location = new System.Drawing.Point(0, 66);
            this.gridUnos.Name = "gridUnos";
            this.gridUnos.Size = new System.Drawing.Size(884, 495);
            this.gridUnos.TabIndex = 1;
            // 
            // FormIOPPD
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 561);
            this.Controls.Add(this.gridUnos);
            this.Controls.Add(this.panel1);
            this.Name = "FormIOPPD";
            this.Text = "IOPPD obrazac";
            this.Load += new System.EventHandler(this.FormIOPPD_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridUnos)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblUkupno;
        private System.Windows.Forms.Button btnOtvori;
        private System.Windows.Forms.Button btnSnimi;
        private System.Windows.Forms.Button btnUcitaj;
        private System.Windows.Forms.ComboBox cmbObracun;
        private System.Windows.Forms.DataGridView gridUnos;
    }
}
