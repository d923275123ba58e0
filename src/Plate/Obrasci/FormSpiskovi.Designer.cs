namespace Plate.Obrasci
{
    partial class FormSpiskovi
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
            this.cmbObracun = new System.Windows.Forms.ComboBox();
            this.gridSpisak = new System.Windows.Forms.DataGridView();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSpisak)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblUkupno);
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
            this.cmbObracun.SelectedIndexChanged += new System.EventHandler(this.cmbObracun_SelectedIndexChanged);
            // 
            // lblUkupno
            // 
            this.lblUkupno.AutoSize = true;
            this.lblUkupno.Location = new System.Drawing.Point(12, 42);
            this.lblUkupno.Name = "lblUkupno";
            this.lblUkupno.Size = new System.Drawing.Size(0, 13);
            this.lblUkupno.TabIndex = 4;
            // 
            // gridSpisak
            // 
            this.gridSpisak.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridSpisak.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridSpisak.Location = new System.Drawing.Point(0, 66);
            this.gridSpisak.Name = "gridSpisak";
            this.gridSpisak.ReadOnly = true;
            this.gridSpisak.Size = new System.Drawing.Size(884, 495);
            this.gridSpisak.TabIndex = 1;
            // 
            // FormSpiskovi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 561);
            this.Controls.Add(this.gridSpisak);
            this.Controls.Add(this.panel1);
            this.Name = "FormSpiskovi";
            this.Text = "Platni spisak";
            this.Load += new System.EventHandler(this.FormSpiskovi_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSpisak)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblUkupno;
        private System.Windows.Forms.ComboBox cmbObracun;
        private System.Windows.Forms.DataGridView gridSpisak;
    }
}
