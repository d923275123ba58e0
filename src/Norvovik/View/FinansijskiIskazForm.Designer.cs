namespace Norvovik.View
{
    partial class FinansijskiIskazForm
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
            this.btnXml = new System.Windows.Forms.Button();
            this.btnDodaj = new System.Windows.Forms.Button();
            this.btnSnimi = new System.Windows.Forms.Button();
            this.btnZaglavlje = new System.Windows.Forms.Button();
            this.cmbIskaz = new System.Windows.Forms.ComboBox();
            this.gridStavke = new System.Windows.Forms.DataGridView();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridStavke)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnDodaj);
            this.panel1.Controls.Add(this.btnXml);
            this.panel1.Controls.Add(this.btnSnimi);
            this.panel1.Controls.Add(this.btnZaglavlje);
            this.panel1.Controls.Add(this.cmbIskaz);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(884, 40);
            this.panel1.TabIndex = 0;
            // 
            // cmbIskaz
            // 
            this.cmbIskaz.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbIskaz.FormattingEnabled = true;
            this.cmbIskaz.Location = new System.Drawing.Point(12, 10);
            this.cmbIskaz.Name = "cmbIskaz";
            this.cmbIskaz.Size = new System.Drawing.Size(420, 21);
            this.cmbIskaz.TabIndex = 0;
            this.cmbIskaz.SelectedIndexChanged += new System.EventHandler(this.cmbIskaz_SelectedIndexChanged);
            // 
            // btnZaglavlje
            // 
            this.btnZaglavlje.Location = new System.Drawing.Point(450, 8);
            this.btnZaglavlje.Name = "btnZaglavlje";
            this.btnZaglavlje.Size = new System.Drawing.Size(90, 23);
            this.btnZaglavlje.TabIndex = 1;
            this.btnZaglavlje.Text = "Zaglavlje";
            this.btnZaglavlje.UseVisualStyleBackColor = true;
            this.btnZaglavlje.Click += new System.EventHandler(this.btnZaglavlje_Click);
            // 
            // btnSnimi
            // 
            this.btnSnimi.Location = new System.Drawing.Point(546, 8);
            this.btnSnimi.Name = "btnSnimi";
            this.btnSnimi.Size = new System.Drawing.Size(90, 23);
            this.btnSnimi.TabIndex = 2;
            this.btnSnimi.Text = "Snimi";
            this.btnSnimi.UseVisualStyleBackColor = true;
            this.btnSnimi.Click += new System.EventHandler(this.btnSnimi_Click);
            // 
            // btnXml
            // 
            this.btnXml.Location = new System.Drawing.Point(642, 8);
            this.btnXml.Name = "btnXml";
            this.btnXml.Size = new System.Drawing.Size(90, 23);
            this.btnXml.TabIndex = 3;
            this.btnXml.Text = "Snimi XML";
            this.btnXml.UseVisualStyleBackColor = true;
            this.btnXml.Click += new System.EventHandler(this.btnXml_Click);
            // 
            // btnDodaj
            // 
            this.btnDodaj.Location = new System.Drawing.Point(738, 8);
            this.btnDodaj.Name = "btnDodaj";
            this.btnDodaj.Size = new System.Drawing.Size(90, 23);
            this.btnDodaj.TabIndex = 4;
            this.btnDodaj.Text = "Dodaj stavku";
            this.btnDodaj.UseVisualStyleBackColor = true;
            this.btnDodaj.Click += new System.EventHandler(this.btnDodaj_Click);
            // 
            // gridStavke
            // 
            this.gridStavke.AllowUserToAddRows = false;
            this.gridStavke.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridStavke.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridStavke.Location = new System.Drawing.Point(0, 40);
            this.gridStavke.Name = "gridStavke";
            this.gridStavke.Size = new System.Drawing.Size(884, 521);
            this.gridStavke.TabIndex = 1;
            // 
            // FinansijskiIskazForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 561);
            this.Controls.Add(this.gridStavke);
            this.Controls.Add(this.panel1);
            this.Name = "FinansijskiIskazForm";
            this.Text = "Finansijski iskazi";
            this.Load += new System.EventHandler(this.FinansijskiIskazForm_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridStavke)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnXml;
        private System.Windows.Forms.Button btnDodaj;
        private System.Windows.Forms.Button btnSnimi;
        private System.Windows.Forms.Button btnZaglavlje;
        private System.Windows.Forms.ComboBox cmbIskaz;
        private System.Windows.Forms.DataGridView gridStavke;
    }
}
