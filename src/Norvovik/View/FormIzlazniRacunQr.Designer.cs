namespace Norvovik.View
{
    partial class FormIzlazniRacunQr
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
            this.txtQrCode = new System.Windows.Forms.TextBox();
            this.btnUcitaj = new System.Windows.Forms.Button();
            this.lblKupac = new System.Windows.Forms.Label();
            this.lblIznos = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtDokument = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.dtDatum = new System.Windows.Forms.DateTimePicker();
            this.label4 = new System.Windows.Forms.Label();
            this.txtObjekat = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtKontoPrihoda = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cmbTipKnjige = new System.Windows.Forms.ComboBox();
            this.btnArtikli = new System.Windows.Forms.Button();
            this.btnKnjizi = new System.Windows.Forms.Button();
            this.lstPoruke = new System.Windows.Forms.ListBox();
            this.grdStavke = new System.Windows.Forms.DataGridView();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdStavke)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnKnjizi);
            this.panel1.Controls.Add(this.btnArtikli);
            this.panel1.Controls.Add(this.cmbTipKnjige);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.txtKontoPrihoda);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.txtObjekat);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.dtDatum);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.txtDokument);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.lblIznos);
            this.panel1.Controls.Add(this.lblKupac);
            this.panel1.Controls.Add(this.btnUcitaj);
            this.panel1.Controls.Add(this.txtQrCode);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Size = new System.Drawing.Size(744, 150);
            this.panel1.Name = "panel1";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 11);
            this.label1.Text = "QR kod računa";
            this.label1.Name = "label1";
            // 
            // txtQrCode
            // 
            this.txtQrCode.Location = new System.Drawing.Point(100, 8);
            this.txtQrCode.Size = new System.Drawing.Size(540, 20);
            this.txtQrCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtQrCode.Name = "txtQrCode";
            // 
            // btnUcitaj
            // 
            this.btnUcitaj.Location = new System.Drawing.Point(646, 7);
            this.btnUcitaj.Size = new System.Drawing.Size(90, 23);
            this.btnUcitaj.Text = "Učitaj";
            this.btnUcitaj.UseVisualStyleBackColor = true;
            this.btnUcitaj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUcitaj.Click += new System.EventHandler(this.btnUcitaj_Click);
            this.btnUcitaj.Name = "btnUcitaj";
            // 
            // lblKupac
            // 
            this.lblKupac.AutoSize = true;
            this.lblKupac.Location = new System.Drawing.Point(8, 38);
            this.lblKupac.Text = "";
            this.lblKupac.Name = "lblKupac";
            // 
            // lblIznos
            // 
            this.lblIznos.AutoSize = true;
            this.lblIznos.Location = new System.Drawing.Point(8, 58);
            this.lblIznos.Text = "";
            this.lblIznos.Name = "lblIznos";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 83);
            this.label2.Text = "Dokument";
            this.label2.Name = "label2";
            // 
            // txtDokument
            // 
            this.txtDokument.Location = new System.Drawing.Point(100, 80);
            this.txtDokument.Size = new System.Drawing.Size(120, 20);
            this.txtDokument.Name = "txtDokument";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(230, 83);
            this.label3.Text = "Datum";
            this.label3.Name = "label3";
            // 
            // dtDatum
            // 
            this.dtDatum.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtDatum.Location = new System.Drawing.Point(275, 80);
            this.dtDatum.Size = new System.Drawing.Size(100, 20);
            this.dtDatum.Name = "dtDatum";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(385, 83);
            this.label4.Text = "Objekat";
            this.label4.Name = "label4";
            // 
            // txtObjekat
            // 
            this.txtObjekat.Location = new System.Drawing.Point(435, 80);
            this.txtObjekat.Size = new System.Drawing.Size(60, 20);
            this.txtObjekat.Name = "txtObjekat";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(505, 83);
            this.label5.Text = "Konto prihoda";
            this.label5.Name = "label5";
            // 
            // txtKontoPrihoda
            // 
            this.txtKontoPrihoda.Location = new System.Drawing.Point(585, 80);
            this.txtKontoPrihoda.Size = new System.Drawing.Size(60, 20);
            this.txtKontoPrihoda.Name = "txtKontoPrihoda";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(8, 112);
            this.label6.Text = "Knjiga";
            this.label6.Name = "label6";
            // 
            // cmbTipKnjige
            // 
            this.cmbTipKnjige.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTipKnjige.Location = new System.Drawing.Point(100, 108);
            this.cmbTipKnjige.Size = new System.Drawing.Size(275, 21);
            this.cmbTipKnjige.Name = "cmbTipKnjige";
            // 
            // btnArtikli
            // 
            this.btnArtikli.Location = new System.Drawing.Point(546, 107);
            this.btnArtikli.Size = new System.Drawing.Size(90, 23);
            this.btnArtikli.Text = "Artikli...";
            this.btnArtikli.UseVisualStyleBackColor = true;
            this.btnArtikli.Enabled = false;
            this.btnArtikli.Click += new System.EventHandler(this.btnArtikli_Click);
            this.btnArtikli.Name = "btnArtikli";
            // 
            // btnKnjizi
            // 
            this.btnKnjizi.Location = new System.Drawing.Point(646, 107);
            this.btnKnjizi.Size = new System.Drawing.Size(90, 23);
            this.btnKnjizi.Text = "Knjiži";
            this.btnKnjizi.UseVisualStyleBackColor = true;
            this.btnKnjizi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnKnjizi.Enabled = false;
            this.btnKnjizi.Click += new System.EventHandler(this.btnKnjizi_Click);
            this.btnKnjizi.Name = "btnKnjizi";
            // 
            // lstPoruke
            // 
            this.lstPoruke.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lstPoruke.Size = new System.Drawing.Size(744, 82);
            this.lstPoruke.ForeColor = System.Drawing.Color.DarkRed;
            this.lstPoruke.Name = "lstPoruke";
            // 
            // grdStavke
            // 
            this.grdStavke.AllowUserToAddRows = false;
            this.grdStavke.AllowUserToDeleteRows = false;
            this.grdStavke.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdStavke.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdStavke.ReadOnly = true;
            this.grdStavke.Name = "grdStavke";
            // 
            // FormIzlazniRacunQr
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(744, 540);
            this.Controls.Add(this.grdStavke);
            this.Controls.Add(this.lstPoruke);
            this.Controls.Add(this.panel1);
            this.Name = "FormIzlazniRacunQr";
            this.Text = "Izlazni račun (QR kod)";
            ((System.ComponentModel.ISupportInitialize)(this.grdStavke)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtQrCode;
        private System.Windows.Forms.Button btnUcitaj;
        private System.Windows.Forms.Label lblKupac;
        private System.Windows.Forms.Label lblIznos;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtDokument;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.DateTimePicker dtDatum;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtObjekat;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtKontoPrihoda;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cmbTipKnjige;
        private System.Windows.Forms.Button btnArtikli;
        private System.Windows.Forms.Button btnKnjizi;
        private System.Windows.Forms.ListBox lstPoruke;
        private System.Windows.Forms.DataGridView grdStavke;
    }
}
