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
            this.grdStavke = new System.Windows.Forms.DataGridView();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdStavke)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnArtikli);
            this.panel1.Controls.Add(this.lblIznos);
            this.panel1.Controls.Add(this.lblRacun);
            this.panel1.Controls.Add(this.lblProdavac);
            this.panel1.Controls.Add(this.btnProvjeri);
            this.panel1.Controls.Add(this.txtQrCode);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Size = new System.Drawing.Size(744, 96);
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
        private System.Windows.Forms.DataGridView grdStavke;
    }
}
