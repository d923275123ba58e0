namespace Norvovik.View
{
    partial class VirmanListaForm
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
            this.label1 = new System.Windows.Forms.Label();
            this.dtOdDatuma = new System.Windows.Forms.DateTimePicker();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbZiroRacun = new System.Windows.Forms.ComboBox();
            this.btnOsvjezi = new System.Windows.Forms.Button();
            this.btnNovi = new System.Windows.Forms.Button();
            this.btnIzmijeni = new System.Windows.Forms.Button();
            this.btnObrisi = new System.Windows.Forms.Button();
            this.btnMarkiraj = new System.Windows.Forms.Button();
            this.btnOdmarkiraj = new System.Windows.Forms.Button();
            this.btnPromijeniRacun = new System.Windows.Forms.Button();
            this.btnBrisiNaloge = new System.Windows.Forms.Button();
            this.btnExportXml = new System.Windows.Forms.Button();
            this.btnExportHb = new System.Windows.Forms.Button();
            this.btnUvoz = new System.Windows.Forms.Button();
            this.grdVirmani = new System.Windows.Forms.DataGridView();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdVirmani)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnUvoz);
            this.panel1.Controls.Add(this.btnExportHb);
            this.panel1.Controls.Add(this.btnExportXml);
            this.panel1.Controls.Add(this.btnBrisiNaloge);
            this.panel1.Controls.Add(this.btnPromijeniRacun);
            this.panel1.Controls.Add(this.btnOdmarkiraj);
            this.panel1.Controls.Add(this.btnMarkiraj);
            this.panel1.Controls.Add(this.btnObrisi);
            this.panel1.Controls.Add(this.btnIzmijeni);
            this.panel1.Controls.Add(this.btnNovi);
            this.panel1.Controls.Add(this.btnOsvjezi);
            this.panel1.Controls.Add(this.cmbZiroRacun);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.dtOdDatuma);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Size = new System.Drawing.Size(860, 70);
            this.panel1.Name = "panel1";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 12);
            this.label1.Text = "Datum od";
            this.label1.Name = "label1";
            // 
            // dtOdDatuma
            // 
            this.dtOdDatuma.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtOdDatuma.Location = new System.Drawing.Point(70, 8);
            this.dtOdDatuma.Size = new System.Drawing.Size(100, 20);
            this.dtOdDatuma.Name = "dtOdDatuma";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(185, 12);
            this.label2.Text = "Račun platioca";
            this.label2.Name = "label2";
            // 
            // cmbZiroRacun
            // 
            this.cmbZiroRacun.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbZiroRacun.Location = new System.Drawing.Point(270, 8);
            this.cmbZiroRacun.Size = new System.Drawing.Size(220, 21);
            this.cmbZiroRacun.Name = "cmbZiroRacun";
            // 
            // btnOsvjezi
            // 
            this.btnOsvjezi.Location = new System.Drawing.Point(500, 7);
            this.btnOsvjezi.Size = new System.Drawing.Size(80, 23);
            this.btnOsvjezi.Text = "Osvježi";
            this.btnOsvjezi.UseVisualStyleBackColor = true;
            this.btnOsvjezi.Click += new System.EventHandler(this.btnOsvjezi_Click);
            this.btnOsvjezi.Name = "btnOsvjezi";
            // 
            // btnNovi
            // 
            this.btnNovi.Location = new System.Drawing.Point(8, 38);
            this.btnNovi.Size = new System.Drawing.Size(70, 23);
            this.btnNovi.Text = "Novi";
            this.btnNovi.UseVisualStyleBackColor = true;
            this.btnNovi.Click += new System.EventHandler(this.btnNovi_Click);
            this.btnNovi.Name = "btnNovi";
            // 
            // btnIzmijeni
            // 
            this.btnIzmijeni.Location = new System.Drawing.Point(82, 38);
            this.btnIzmijeni.Size = new System.Drawing.Size(70, 23);
            this.btnIzmijeni.Text = "Izmijeni";
            this.btnIzmijeni.UseVisualStyleBackColor = true;
            this.btnIzmijeni.Click += new System.EventHandler(this.btnIzmijeni_Click);
            this.btnIzmijeni.Name = "btnIzmijeni";
            // 
            // btnObrisi
            // 
            this.btnObrisi.Location = new System.Drawing.Point(156, 38);
            this.btnObrisi.Size = new System.Drawing.Size(70, 23);
            this.btnObrisi.Text = "Obriši";
            this.btnObrisi.UseVisualStyleBackColor = true;
            this.btnObrisi.Click += new System.EventHandler(this.btnObrisi_Click);
            this.btnObrisi.Name = "btnObrisi";
            // 
            // btnMarkiraj
            // 
            this.btnMarkiraj.Location = new System.Drawing.Point(236, 38);
            this.btnMarkiraj.Size = new System.Drawing.Size(75, 23);
            this.btnMarkiraj.Text = "Markiraj";
            this.btnMarkiraj.UseVisualStyleBackColor = true;
            this.btnMarkiraj.Click += new System.EventHandler(this.btnMarkiraj_Click);
            this.btnMarkiraj.Name = "btnMarkiraj";
            // 
            // btnOdmarkiraj
            // 
            this.btnOdmarkiraj.Location = new System.Drawing.Point(315, 38);
            this.btnOdmarkiraj.Size = new System.Drawing.Size(75, 23);
            this.btnOdmarkiraj.Text = "Odmarkiraj";
            this.btnOdmarkiraj.UseVisualStyleBackColor = true;
            this.btnOdmarkiraj.Click += new System.EventHandler(this.btnOdmarkiraj_Click);
            this.btnOdmarkiraj.Name = "btnOdmarkiraj";
            // 
            // btnPromijeniRacun
            // 
            this.btnPromijeniRacun.Location = new System.Drawing.Point(394, 38);
            this.btnPromijeniRacun.Size = new System.Drawing.Size(100, 23);
            this.btnPromijeniRacun.Text = "Promijeni račun";
            this.btnPromijeniRacun.UseVisualStyleBackColor = true;
            this.btnPromijeniRacun.Click += new System.EventHandler(this.btnPromijeniRacun_Click);
            this.btnPromijeniRacun.Name = "btnPromijeniRacun";
            // 
            // btnBrisiNaloge
            // 
            this.btnBrisiNaloge.Location = new System.Drawing.Point(498, 38);
            this.btnBrisiNaloge.Size = new System.Drawing.Size(95, 23);
            this.btnBrisiNaloge.Text = "Briši izabrane";
            this.btnBrisiNaloge.UseVisualStyleBackColor = true;
            this.btnBrisiNaloge.Click += new System.EventHandler(this.btnBrisiNaloge_Click);
            this.btnBrisiNaloge.Name = "btnBrisiNaloge";
            // 
            // btnExportXml
            // 
            this.btnExportXml.Location = new System.Drawing.Point(603, 38);
            this.btnExportXml.Size = new System.Drawing.Size(80, 23);
            this.btnExportXml.Text = "Izvoz XML";
            this.btnExportXml.UseVisualStyleBackColor = true;
            this.btnExportXml.Click += new System.EventHandler(this.btnExportXml_Click);
            this.btnExportXml.Name = "btnExportXml";
            // 
            // btnExportHb
            // 
            this.btnExportHb.Location = new System.Drawing.Point(687, 38);
            this.btnExportHb.Size = new System.Drawing.Size(75, 23);
            this.btnExportHb.Text = "Izvoz HB";
            this.btnExportHb.UseVisualStyleBackColor = true;
            this.btnExportHb.Click += new System.EventHandler(this.btnExportHb_Click);
            this.btnExportHb.Name = "btnExportHb";
            // 
            // btnUvoz
            // 
            this.btnUvoz.Location = new System.Drawing.Point(766, 38);
            this.btnUvoz.Size = new System.Drawing.Size(80, 23);
            this.btnUvoz.Text = "Uvoz eMon";
            this.btnUvoz.UseVisualStyleBackColor = true;
            this.btnUvoz.Click += new System.EventHandler(this.btnUvoz_Click);
            this.btnUvoz.Name = "btnUvoz";
            // 
            // grdVirmani
            // 
            this.grdVirmani.AllowUserToAddRows = false;
            this.grdVirmani.AllowUserToDeleteRows = false;
            this.grdVirmani.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdVirmani.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdVirmani.ReadOnly = true;
            this.grdVirmani.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grdVirmani.MultiSelect = true;
            this.grdVirmani.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdVirmani_CellDoubleClick);
            this.grdVirmani.Name = "grdVirmani";
            // 
            // VirmanListaForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(860, 520);
            this.Controls.Add(this.grdVirmani);
            this.Controls.Add(this.panel1);
            this.Name = "VirmanListaForm";
            this.Text = "Virmani";
            this.Load += new System.EventHandler(this.VirmanListaForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdVirmani)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DateTimePicker dtOdDatuma;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cmbZiroRacun;
        private System.Windows.Forms.Button btnOsvjezi;
        private System.Windows.Forms.Button btnNovi;
        private System.Windows.Forms.Button btnIzmijeni;
        private System.Windows.Forms.Button btnObrisi;
        private System.Windows.Forms.Button btnMarkiraj;
        private System.Windows.Forms.Button btnOdmarkiraj;
        private System.Windows.Forms.Button btnPromijeniRacun;
        private System.Windows.Forms.Button btnBrisiNaloge;
        private System.Windows.Forms.Button btnExportXml;
        private System.Windows.Forms.Button btnExportHb;
        private System.Windows.Forms.Button btnUvoz;
        private System.Windows.Forms.DataGridView grdVirmani;
    }
}
