namespace Norvovik.View
{
    partial class FormUlazniRacun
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
            this.btnProvjeri = new System.Windows.Forms.Button();
            this.lblProdavac = new System.Windows.Forms.Label();
            this.lblRacun = new System.Windows.Forms.Label();
            this.lblIznos = new System.Windows.Forms.Label();
            this.btnArtikli = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.txtDokument = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.dtDatum = new System.Windows.Forms.DateTimePicker();
            this.label4 = new System.Windows.Forms.Label();
            this.txtObjekat = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtKontoTroska = new System.Windows.Forms.TextBox();
            this.btnKnjizi = new System.Windows.Forms.Button();
            this.grdStavke = new System.Windows.Forms.DataGridView();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdStavke)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnKnjizi);
            this.panel1.Controls.Add(this.txtKontoTroska);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.txtObjekat);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.dtDatum);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.txtDokument);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.btnArtikli);
            this.panel1.Controls.Add(this.lblIznos);
            this.panel1.Controls.Add(this.lblRacun);
            this.panel1.Controls.Add(this.lblProdavac);
            this.panel1.Controls.Add(this.btnProvjeri);
            this.panel1.Controls.Add(this.txtQrCode);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Size = new System.Drawing.Size(744, 128);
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
            // btnProvjeri
            // 
            this.btnProvjeri.Location = new System.Drawing.Point(646, 7);
            this.btnProvjeri.Size = new System.Drawing.Size(90, 23);
            this.btnProvjeri.Text = "Provjeri";
            this.btnProvjeri.UseVisualStyleBackColor = true;
            this.btnProvjeri.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnProvjeri.Click += new System.EventHandler(this.btnProvjeri_Click);
            this.btnProvjeri.Name = "btnProvjeri";
            // 
            // lblProdavac
            // 
            this.lblProdavac.AutoSize = true;
            this.lblProdavac.Location = new System.Drawing.Point(8, 38);
            this.lblProdavac.Text = "";
            this.lblProdavac.Name = "lblProdavac";
            // 
            // lblRacun
            // 
            this.lblRacun.AutoSize = true;
            this.lblRacun.Location = new System.Drawing.Point(8, 58);
            this.lblRacun.Text = "";
            this.lblRacun.Name = "lblRacun";
            // 
            // lblIznos
            // 
            this.lblIznos.AutoSize = true;
            this.lblIznos.Location = new System.Drawing.Point(8, 78);
            this.lblIznos.Text = "";
            this.lblIznos.Name = "lblIznos";
            // 
            // btnArtikli
            // 
            this.btnArtikli.Location = new System.Drawing.Point(646, 35);
            this.btnArtikli.Size = new System.Drawing.Size(90, 23);
            this.btnArtikli.Text = "Artikli...";
            this.btnArtikli.UseVisualStyleBackColor = true;
            this.btnArtikli.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnArtikli.Enabled = false;
            this.btnArtikli.Click += new System.EventHandler(this.btnArtikli_Click);
            this.btnArtikli.Name = "btnArtikli";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 103);
            this.label2.Text = "Dokument";
            this.label2.Name = "label2";
            // 
            // txtDokument
            // 
            this.txtDokument.Location = new System.Drawing.Point(100, 100);
            this.txtDokument.Size = new System.Drawing.Size(120, 20);
            this.txtDokument.Name = "txtDokument";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(230, 103);
            this.label3.Text = "Datum";
            this.label3.Name = "label3";
            // 
            // dtDatum
            // 
            this.dtDatum.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtDatum.Location = new System.Drawing.Point(275, 100);
            this.dtDatum.Size = new System.Drawing.Size(100, 20);
            this.dtDatum.Name = "dtDatum";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(385, 103);
            this.label4.Text = "Objekat";
            this.label4.Name = "label4";
            // 
            // txtObjekat
            // 
            this.txtObjekat.Location = new System.Drawing.Point(435, 100);
            this.txtObjekat.Size = new System.Drawing.Size(60, 20);
            this.txtObjekat.Name = "txtObjekat";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(505, 103);
            this.label5.Text = "Konto troška";
            this.label5.Name = "label5";
            // 
            // txtKontoTroska
            // 
            this.txtKontoTroska.Location = new System.Drawing.Point(580, 100);
            this.txtKontoTroska.Size = new System.Drawing.Size(60, 20);
            this.txtKontoTroska.Name = "txtKontoTroska";
            // 
            // btnKnjizi
            // 
            this.btnKnjizi.Location = new System.Drawing.Point(646, 98);
            this.btnKnjizi.Size = new System.Drawing.Size(90, 23);
            this.btnKnjizi.Text = "Knjiži";
            this.btnKnjizi.UseVisualStyleBackColor = true;
            this.btnKnjizi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnKnjizi.Enabled = false;
            this.btnKnjizi.Click += new System.EventHandler(this.btnKnjizi_Click);
            this.btnKnjizi.Name = "btnKnjizi";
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
            // FormUlazniRacun
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(744, 480);
            this.Controls.Add(this.grdStavke);
            this.Controls.Add(this.panel1);
            this.Name = "FormUlazniRacun";
            this.Text = "Ulazni račun";
            ((System.ComponentModel.ISupportInitialize)(this.grdStavke)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtQrCode;
        private System.Windows.Forms.Button btnProvjeri;
        private System.Windows.Forms.Label lblProdavac;
        private System.Windows.Forms.Label lblRacun;
        private System.Windows.Forms.Label lblIznos;
        private System.Windows.Forms.Button btnArtikli;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtDokument;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.DateTimePicker dtDatum;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtObjekat;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtKontoTroska;
        private System.Windows.Forms.Button btnKnjizi;
        private System.Windows.Forms.DataGridView grdStavke;
    }
}
