namespace Norvovik
{
    partial class FormFiskalPodesavanja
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblPib = new System.Windows.Forms.Label();
            this.lstKase = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtPoslovnaJedinica = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtKasa = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtOpis = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtOperater = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtObjekat = new System.Windows.Forms.TextBox();
            this.chkDemo = new System.Windows.Forms.CheckBox();
            this.chkNijePdv = new System.Windows.Forms.CheckBox();
            this.chkPecat = new System.Windows.Forms.CheckBox();
            this.btnRegistruj = new System.Windows.Forms.Button();
            this.btnOdjavi = new System.Windows.Forms.Button();
            this.btnSnimi = new System.Windows.Forms.Button();
            this.btnSertifikat = new System.Windows.Forms.Button();
            this.btnIzlaz = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblPib
            // 
            this.lblPib.AutoSize = true;
            this.lblPib.Location = new System.Drawing.Point(12, 12);
            this.lblPib.Name = "lblPib";
            this.lblPib.Size = new System.Drawing.Size(30, 13);
            this.lblPib.TabIndex = 0;
            this.lblPib.Text = "PIB";
            // 
            // lstKase
            // 
            this.lstKase.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstKase.FormattingEnabled = true;
            this.lstKase.Location = new System.Drawing.Point(12, 32);
            this.lstKase.Name = "lstKase";
            this.lstKase.Size = new System.Drawing.Size(560, 108);
            this.lstKase.TabIndex = 1;
            this.lstKase.SelectedIndexChanged += new System.EventHandler(this.lstKase_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 153);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(90, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Poslovna jedinica";
            // 
            // txtPoslovnaJedinica
            // 
            this.txtPoslovnaJedinica.Location = new System.Drawing.Point(130, 150);
            this.txtPoslovnaJedinica.Name = "txtPoslovnaJedinica";
            this.txtPoslovnaJedinica.Size = new System.Drawing.Size(120, 20);
            this.txtPoslovnaJedinica.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 179);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Interna oznaka kase";
            // 
            // txtKasa
            // 
            this.txtKasa.Location = new System.Drawing.Point(130, 176);
            this.txtKasa.Name = "txtKasa";
            this.txtKasa.Size = new System.Drawing.Size(120, 20);
            this.txtKasa.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 205);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(28, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Opis";
            // 
            // txtOpis
            // 
            this.txtOpis.Location = new System.Drawing.Point(130, 202);
            this.txtOpis.Name = "txtOpis";
            this.txtOpis.Size = new System.Drawing.Size(250, 20);
            this.txtOpis.TabIndex = 7;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 231);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(72, 13);
            this.label4.TabIndex = 8;
            this.label4.Text = "Kod operatera";
            // 
            // txtOperater
            // 
            this.txtOperater.Location = new System.Drawing.Point(130, 228);
            this.txtOperater.Name = "txtOperater";
            this.txtOperater.Size = new System.Drawing.Size(120, 20);
            this.txtOperater.TabIndex = 9;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 257);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(43, 13);
            this.label5.TabIndex = 10;
            this.label5.Text = "Objekat";
            // 
            // txtObjekat
            // 
            this.txtObjekat.Location = new System.Drawing.Point(130, 254);
            this.txtObjekat.Name = "txtObjekat";
            this.txtObjekat.Size = new System.Drawing.Size(120, 20);
            this.txtObjekat.TabIndex = 11;
            // 
            // chkDemo
            // 
            this.chkDemo.AutoSize = true;
            this.chkDemo.Location = new System.Drawing.Point(280, 150);
            this.chkDemo.Name = "chkDemo";
            this.chkDemo.Size = new System.Drawing.Size(120, 17);
            this.chkDemo.TabIndex = 12;
            this.chkDemo.Text = "Demo (test servis)";
            this.chkDemo.UseVisualStyleBackColor = true;
            // 
            // chkNijePdv
            // 
            this.chkNijePdv.AutoSize = true;
            this.chkNijePdv.Location = new System.Drawing.Point(280, 176);
            this.chkNijePdv.Name = "chkNijePdv";
            this.chkNijePdv.Size = new System.Drawing.Size(120, 17);
            this.chkNijePdv.TabIndex = 13;
            this.chkNijePdv.Text = "Nije PDV obveznik";
            this.chkNijePdv.UseVisualStyleBackColor = true;
            // 
            // chkPecat
            // 
            this.chkPecat.AutoSize = true;
            this.chkPecat.Location = new System.Drawing.Point(280, 228);
            this.chkPecat.Name = "chkPecat";
            this.chkPecat.Size = new System.Drawing.Size(120, 17);
            this.chkPecat.TabIndex = 14;
            this.chkPecat.Text = "Sertifikat pečat";
            this.chkPecat.UseVisualStyleBackColor = true;
            // 
            // btnRegistruj
            // 
            this.btnRegistruj.Location = new System.Drawing.Point(12, 290);
            this.btnRegistruj.Name = "btnRegistruj";
            this.btnRegistruj.Size = new System.Drawing.Size(100, 29);
            this.btnRegistruj.TabIndex = 15;
            this.btnRegistruj.Text = "&Registruj kasu";
            this.btnRegistruj.UseVisualStyleBackColor = true;
            this.btnRegistruj.Click += new System.EventHandler(this.btnRegistruj_Click);
            // 
            // btnOdjavi
            // 
            this.btnOdjavi.Location = new System.Drawing.Point(118, 290);
            this.btnOdjavi.Name = "btnOdjavi";
            this.btnOdjavi.Size = new System.Drawing.Size(90, 29);
            this.btnOdjavi.TabIndex = 16;
            this.btnOdjavi.Text = "&Odjavi kasu";
            this.btnOdjavi.UseVisualStyleBackColor = true;
            this.btnOdjavi.Click += new System.EventHandler(this.btnOdjavi_Click);
            // 
            // btnSnimi
            // 
            this.btnSnimi.Location = new System.Drawing.Point(214, 290);
            this.btnSnimi.Name = "btnSnimi";
            this.btnSnimi.Size = new System.Drawing.Size(70, 29);
            this.btnSnimi.TabIndex = 17;
            this.btnSnimi.Text = "&Snimi";
            this.btnSnimi.UseVisualStyleBackColor = true;
            this.btnSnimi.Click += new System.EventHandler(this.btnSnimi_Click);
            // 
            // btnSertifikat
            // 
            this.btnSertifikat.Location = new System.Drawing.Point(290, 290);
            this.btnSertifikat.Name = "btnSertifikat";
            this.btnSertifikat.Size = new System.Drawing.Size(80, 29);
            this.btnSertifikat.TabIndex = 18;
            this.btnSertifikat.Text = "S&ertifikat";
            this.btnSertifikat.UseVisualStyleBackColor = true;
            this.btnSertifikat.Click += new System.EventHandler(this.btnSertifikat_Click);
            // 
            // btnIzlaz
            // 
            this.btnIzlaz.Location = new System.Drawing.Point(499, 290);
            this.btnIzlaz.Name = "btnIzlaz";
            this.btnIzlaz.Size = new System.Drawing.Size(73, 29);
            this.btnIzlaz.TabIndex = 19;
            this.btnIzlaz.Text = "Izlaz";
            this.btnIzlaz.UseVisualStyleBackColor = true;
            this.btnIzlaz.Click += new System.EventHandler(this.btnIzlaz_Click);
            this.btnIzlaz.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnIzlaz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // FormFiskalPodesavanja
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnIzlaz;
            this.ClientSize = new System.Drawing.Size(584, 331);
            this.Controls.Add(this.btnIzlaz);
            this.Controls.Add(this.btnSertifikat);
            this.Controls.Add(this.btnSnimi);
            this.Controls.Add(this.btnOdjavi);
            this.Controls.Add(this.btnRegistruj);
            this.Controls.Add(this.chkPecat);
            this.Controls.Add(this.chkNijePdv);
            this.Controls.Add(this.chkDemo);
            this.Controls.Add(this.txtObjekat);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txtOperater);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtOpis);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtKasa);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtPoslovnaJedinica);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lstKase);
            this.Controls.Add(this.lblPib);
            this.Name = "FormFiskalPodesavanja";
            this.Text = "Podešavanja fiskalizacije";
            this.Load += new System.EventHandler(this.FormFiskalPodesavanja_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblPib;
        private System.Windows.Forms.ListBox lstKase;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtPoslovnaJedinica;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtKasa;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtOpis;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtOperater;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtObjekat;
        private System.Windows.Forms.CheckBox chkDemo;
        private System.Windows.Forms.CheckBox chkNijePdv;
        private System.Windows.Forms.CheckBox chkPecat;
        private System.Windows.Forms.Button btnRegistruj;
        private System.Windows.Forms.Button btnOdjavi;
        private System.Windows.Forms.Button btnSnimi;
        private System.Windows.Forms.Button btnSertifikat;
        private System.Windows.Forms.Button btnIzlaz;
    }
}
