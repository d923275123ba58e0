namespace Norvovik
{
	partial class FormOpcije
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.Label emailZaPoslovniceLabel;
			System.Windows.Forms.Label lokacijaIzvestajaLabel;
			System.Windows.Forms.Label potpisSertifikatomLabel;
			System.Windows.Forms.Label sertifikatIDLabel;
			System.Windows.Forms.Label lblDefinicijaIzv;
			System.Windows.Forms.Label label1;
			System.Windows.Forms.Label label2;
			System.Windows.Forms.Label label3;
			System.Windows.Forms.Label label4;
			System.Windows.Forms.Label formatNetoLabel;
			System.Windows.Forms.Label formatPdvLabel;
			System.Windows.Forms.Label formatBrutoLabel;
			System.Windows.Forms.Label lblEfiTax;
			System.Windows.Forms.Label label5;
			this.panel1 = new System.Windows.Forms.Panel();
			this.txtImeKnjigovodje = new System.Windows.Forms.TextBox();
			this.settingsBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.checkBox2 = new System.Windows.Forms.CheckBox();
			this.txtJmbgKnjigovodje = new System.Windows.Forms.TextBox();
			this.txtEmailKnjigovodje = new System.Windows.Forms.TextBox();
			this.btnOpen = new System.Windows.Forms.Button();
			this.txtDefinicijaIzvestaja = new System.Windows.Forms.TextBox();
			this.emailZaPoslovniceCheckBox = new System.Windows.Forms.CheckBox();
			this.lokacijaIzvestajaTextBox = new System.Windows.Forms.TextBox();
			this.potpisSertifikatomCheckBox = new System.Windows.Forms.CheckBox();
			this.sertifikatIDTextBox = new System.Windows.Forms.TextBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.panel2 = new System.Windows.Forms.Panel();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.PingServerTextBox = new System.Windows.Forms.TextBox();
			this.txtEfiTaxProduction = new System.Windows.Forms.TextBox();
			this.formatIznosTextBox = new System.Windows.Forms.TextBox();
			this.formatCenaSaPdvTextBox = new System.Windows.Forms.TextBox();
			this.formatCenaBezPdvTextBox = new System.Windows.Forms.TextBox();
			emailZaPoslovniceLabel = new System.Windows.Forms.Label();
			lokacijaIzvestajaLabel = new System.Windows.Forms.Label();
			potpisSertifikatomLabel = new System.Windows.Forms.Label();
			sertifikatIDLabel = new System.Windows.Forms.Label();
			lblDefinicijaIzv = new System.Windows.Forms.Label();
			label1 = new System.Windows.Forms.Label();
			label2 = new System.Windows.Forms.Label();
			label3 = new System.Windows.Forms.Label();
			label4 = new System.Windows.Forms.Label();
			formatNetoLabel = new System.Windows.Forms.Label();
			formatPdvLabel = new System.Windows.Forms.Label();
			formatBrutoLabel = new System.Windows.Forms.Label();
			lblEfiTax = new System.Windows.Forms.Label();
			label5 = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.settingsBindingSource)).BeginInit();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// emailZaPoslovniceLabel
			// 
			emailZaPoslovniceLabel.AutoSize = true;
			emailZaPoslovniceLabel.Location = new System.Drawing.Point(12, 15);
			emailZaPoslovniceLabel.Name = "emailZaPoslovniceLabel";
			emailZaPoslovniceLabel.Size = new System.Drawing.Size(67, 13);
			emailZaPoslovniceLabel.TabIndex = 0;
			emailZaPoslovniceLabel.Text = "Email Slanje:";
			// 
			// lokacijaIzvestajaLabel
			// 
			lokacijaIzvestajaLabel.AutoSize = true;
			lokacijaIzvestajaLabel.Location = new System.Drawing.Point(12, 109);
			lokacijaIzvestajaLabel.Name = "lokacijaIzvestajaLabel";
			lokacijaIzvestajaLabel.Size = new System.Drawing.Size(95, 13);
			lokacijaIzvestajaLabel.TabIndex = 2;
			lokacijaIzvestajaLabel.Text = "Lokacija Izvestaja:";
			// 
			// potpisSertifikatomLabel
			// 
			potpisSertifikatomLabel.AutoSize = true;
			potpisSertifikatomLabel.Location = new System.Drawing.Point(12, 45);
			potpisSertifikatomLabel.Name = "potpisSertifikatomLabel";
			potpisSertifikatomLabel.Size = new System.Drawing.Size(97, 13);
			potpisSertifikatomLabel.TabIndex = 4;
			potpisSertifikatomLabel.Text = "Potpis Sertifikatom:";
			// 
			// sertifikatIDLabel
			// 
			sertifikatIDLabel.AutoSize = true;
			sertifikatIDLabel.Location = new System.Drawing.Point(12, 83);
			sertifikatIDLabel.Name = "sertifikatIDLabel";
			sertifikatIDLabel.Size = new System.Drawing.Size(65, 13);
			sertifikatIDLabel.TabIndex = 6;
			sertifikatIDLabel.Text = "Sertifikat ID:";
			// 
			// lblDefinicijaIzv
			// 
			lblDefinicijaIzv.AutoSize = true;
			lblDefinicijaIzv.Location = new System.Drawing.Point(12, 135);
			lblDefinicijaIzv.Name = "lblDefinicijaIzv";
			lblDefinicijaIzv.Size = new System.Drawing.Size(98, 13);
			lblDefinicijaIzv.TabIndex = 8;
			lblDefinicijaIzv.Text = "Definicija Izveštaja:";
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(13, 194);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(68, 13);
			label1.TabIndex = 11;
			label1.Text = "Prezime i ime";
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Location = new System.Drawing.Point(13, 220);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(36, 13);
			label2.TabIndex = 13;
			label2.Text = "JMBG";
			// 
			// label3
			// 
			label3.AutoSize = true;
			label3.Location = new System.Drawing.Point(13, 246);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(32, 13);
			label3.TabIndex = 15;
			label3.Text = "Email";
			// 
			// label4
			// 
			label4.AutoSize = true;
			label4.Location = new System.Drawing.Point(13, 165);
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size(240, 13);
			label4.TabIndex = 17;
			label4.Text = "Lice odgovorno za sastavljanje finansijskih iskaza";
			// 
			// formatNetoLabel
			// 
			formatNetoLabel.AutoSize = true;
			formatNetoLabel.Location = new System.Drawing.Point(45, 11);
			formatNetoLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			formatNetoLabel.Name = "formatCenaBezPdvLabel";
			formatNetoLabel.Size = new System.Drawing.Size(113, 13);
			formatNetoLabel.TabIndex = 0;
			formatNetoLabel.Text = "Format Cena Bez Pdv:";
			// 
			// formatPdvLabel
			// 
			formatPdvLabel.AutoSize = true;
			formatPdvLabel.Location = new System.Drawing.Point(51, 32);
			formatPdvLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			formatPdvLabel.Name = "formatCenaSaPdvLabel";
			formatPdvLabel.Size = new System.Drawing.Size(108, 13);
			formatPdvLabel.TabIndex = 2;
			formatPdvLabel.Text = "Format Cena Sa Pdv:";
			// 
			// formatBrutoLabel
			// 
			formatBrutoLabel.AutoSize = true;
			formatBrutoLabel.Location = new System.Drawing.Point(283, 11);
			formatBrutoLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			formatBrutoLabel.Name = "formatIznosLabel";
			formatBrutoLabel.Size = new System.Drawing.Size(70, 13);
			formatBrutoLabel.TabIndex = 4;
			formatBrutoLabel.Text = "Format Iznos:";
			// 
			// lblEfiTax
			// 
			lblEfiTax.AutoSize = true;
			lblEfiTax.Location = new System.Drawing.Point(51, 64);
			lblEfiTax.Name = "lblEfiTax";
			lblEfiTax.Size = new System.Drawing.Size(78, 13);
			lblEfiTax.TabIndex = 10;
			lblEfiTax.Text = "Efi Tax adresa:";
			lblEfiTax.Click += new System.EventHandler(this.lblEfiTax_Click);
			// 
			// label5
			// 
			label5.AutoSize = true;
			label5.Location = new System.Drawing.Point(51, 120);
			label5.Name = "label5";
			label5.Size = new System.Drawing.Size(63, 13);
			label5.TabIndex = 12;
			label5.Text = "Ping server:";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.checkBox2);
			this.panel1.Controls.Add(label4);
			this.panel1.Controls.Add(label3);
			this.panel1.Controls.Add(this.txtEmailKnjigovodje);
			this.panel1.Controls.Add(label2);
			this.panel1.Controls.Add(this.txtJmbgKnjigovodje);
			this.panel1.Controls.Add(label1);
			this.panel1.Controls.Add(this.txtImeKnjigovodje);
			this.panel1.Controls.Add(this.btnOpen);
			this.panel1.Controls.Add(lblDefinicijaIzv);
			this.panel1.Controls.Add(this.txtDefinicijaIzvestaja);
			this.panel1.Controls.Add(emailZaPoslovniceLabel);
			this.panel1.Controls.Add(this.emailZaPoslovniceCheckBox);
			this.panel1.Controls.Add(lokacijaIzvestajaLabel);
			this.panel1.Controls.Add(this.lokacijaIzvestajaTextBox);
			this.panel1.Controls.Add(potpisSertifikatomLabel);
			this.panel1.Controls.Add(this.potpisSertifikatomCheckBox);
			this.panel1.Controls.Add(sertifikatIDLabel);
			this.panel1.Controls.Add(this.sertifikatIDTextBox);
			this.panel1.Location = new System.Drawing.Point(17, 19);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(544, 275);
			this.panel1.TabIndex = 0;
			// 
			// txtImeKnjigovodje
			// 
			this.txtImeKnjigovodje.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.settingsBindingSource, "knjigovodjaIme", true));
			this.txtImeKnjigovodje.Location = new System.Drawing.Point(159, 187);
			this.txtImeKnjigovodje.Name = "txtImeKnjigovodje";
			this.txtImeKnjigovodje.Size = new System.Drawing.Size(197, 20);
			this.txtImeKnjigovodje.TabIndex = 12;
			// 
			// settingsBindingSource
			// 
			this.settingsBindingSource.DataSource = typeof(System.Configuration.ApplicationSettingsBase);
			// 
			// checkBox2
			// 
			this.checkBox2.Checked = global::Norvovik.Properties.Settings.Default.KopirajPrijaveClipboard;
			this.checkBox2.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::Norvovik.Properties.Settings.Default, "KopirajPrijaveClipboard", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.checkBox2.Location = new System.Drawing.Point(231, 40);
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.Size = new System.Drawing.Size(268, 24);
			this.checkBox2.TabIndex = 18;
			this.checkBox2.Text = "Kopiraj tekst XML poreskih prijava u Clipboard";
			this.checkBox2.UseVisualStyleBackColor = true;
			// 
			// txtJmbgKnjigovodje
			// 
			this.txtJmbgKnjigovodje.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.settingsBindingSource, "knjigovodjaJMBG", true));
			this.txtJmbgKnjigovodje.Location = new System.Drawing.Point(159, 213);
			this.txtJmbgKnjigovodje.Name = "txtJmbgKnjigovodje";
			this.txtJmbgKnjigovodje.Size = new System.Drawing.Size(197, 20);
			this.txtJmbgKnjigovodje.TabIndex = 14;
			// 
			// txtEmailKnjigovodje
			// 
			this.txtEmailKnjigovodje.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.settingsBindingSource, "knjigovodjaEMail", true));
			this.txtEmailKnjigovodje.Location = new System.Drawing.Point(159, 239);
			this.txtEmailKnjigovodje.Name = "txtEmailKnjigovodje";
			this.txtEmailKnjigovodje.Size = new System.Drawing.Size(197, 20);
			this.txtEmailKnjigovodje.TabIndex = 16;
			// 
			// btnOpen
			// 
			this.btnOpen.Location = new System.Drawing.Point(505, 130);
			this.btnOpen.Name = "btnOpen";
			this.btnOpen.Size = new System.Drawing.Size(28, 23);
			this.btnOpen.TabIndex = 10;
			this.btnOpen.Text = "..";
			this.btnOpen.UseVisualStyleBackColor = true;
			this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
			// 
			// txtDefinicijaIzvestaja
			// 
			this.txtDefinicijaIzvestaja.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.settingsBindingSource, "DefinicijaIzvestaja", true));
			this.txtDefinicijaIzvestaja.Location = new System.Drawing.Point(123, 132);
			this.txtDefinicijaIzvestaja.Name = "txtDefinicijaIzvestaja";
			this.txtDefinicijaIzvestaja.Size = new System.Drawing.Size(376, 20);
			this.txtDefinicijaIzvestaja.TabIndex = 9;
			// 
			// emailZaPoslovniceCheckBox
			// 
			this.emailZaPoslovniceCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.settingsBindingSource, "emailSlanje", true));
			this.emailZaPoslovniceCheckBox.Location = new System.Drawing.Point(123, 10);
			this.emailZaPoslovniceCheckBox.Name = "emailZaPoslovniceCheckBox";
			this.emailZaPoslovniceCheckBox.Size = new System.Drawing.Size(104, 24);
			this.emailZaPoslovniceCheckBox.TabIndex = 1;
			this.emailZaPoslovniceCheckBox.UseVisualStyleBackColor = true;
			// 
			// lokacijaIzvestajaTextBox
			// 
			this.lokacijaIzvestajaTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.settingsBindingSource, "LokacijaIzvestaja", true));
			this.lokacijaIzvestajaTextBox.Location = new System.Drawing.Point(123, 106);
			this.lokacijaIzvestajaTextBox.Name = "lokacijaIzvestajaTextBox";
			this.lokacijaIzvestajaTextBox.Size = new System.Drawing.Size(197, 20);
			this.lokacijaIzvestajaTextBox.TabIndex = 3;
			// 
			// potpisSertifikatomCheckBox
			// 
			this.potpisSertifikatomCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.settingsBindingSource, "PotpisSertifikatom", true));
			this.potpisSertifikatomCheckBox.Location = new System.Drawing.Point(123, 40);
			this.potpisSertifikatomCheckBox.Name = "potpisSertifikatomCheckBox";
			this.potpisSertifikatomCheckBox.Size = new System.Drawing.Size(104, 24);
			this.potpisSertifikatomCheckBox.TabIndex = 5;
			this.potpisSertifikatomCheckBox.UseVisualStyleBackColor = true;
			// 
			// sertifikatIDTextBox
			// 
			this.sertifikatIDTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.settingsBindingSource, "SertifikatID", true));
			this.sertifikatIDTextBox.Location = new System.Drawing.Point(123, 80);
			this.sertifikatIDTextBox.Name = "sertifikatIDTextBox";
			this.sertifikatIDTextBox.Size = new System.Drawing.Size(197, 20);
			this.sertifikatIDTextBox.TabIndex = 7;
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(185, 460);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(104, 28);
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "Prihvati";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(303, 461);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(90, 27);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Odustani";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.checkBox1);
			this.panel2.Controls.Add(label5);
			this.panel2.Controls.Add(this.PingServerTextBox);
			this.panel2.Controls.Add(lblEfiTax);
			this.panel2.Controls.Add(this.txtEfiTaxProduction);
			this.panel2.Controls.Add(formatBrutoLabel);
			this.panel2.Controls.Add(this.formatIznosTextBox);
			this.panel2.Controls.Add(formatPdvLabel);
			this.panel2.Controls.Add(this.formatCenaSaPdvTextBox);
			this.panel2.Controls.Add(formatNetoLabel);
			this.panel2.Controls.Add(this.formatCenaBezPdvTextBox);
			this.panel2.Location = new System.Drawing.Point(17, 299);
			this.panel2.Margin = new System.Windows.Forms.Padding(2);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(543, 156);
			this.panel2.TabIndex = 3;
			// 
			// checkBox1
			// 
			this.checkBox1.Checked = global::Norvovik.Properties.Settings.Default.PingDisabled;
			this.checkBox1.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::Norvovik.Properties.Settings.Default, "PingDisabled", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.checkBox1.Location = new System.Drawing.Point(159, 87);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(268, 24);
			this.checkBox1.TabIndex = 14;
			this.checkBox1.Text = "Isključi Ping pre slanja na fiskalizaciju";
			this.checkBox1.UseVisualStyleBackColor = true;
			// 
			// PingServerTextBox
			// 
			this.PingServerTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::Norvovik.Properties.Settings.Default, "PingServer", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.PingServerTextBox.Location = new System.Drawing.Point(161, 117);
			this.PingServerTextBox.Name = "PingServerTextBox";
			this.PingServerTextBox.Size = new System.Drawing.Size(376, 20);
			this.PingServerTextBox.TabIndex = 13;
			this.PingServerTextBox.Text = global::Norvovik.Properties.Settings.Default.PingServer;
			// 
			// txtEfiTaxProduction
			// 
			this.txtEfiTaxProduction.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.settingsBindingSource, "EfiTaxProduction", true));
			this.txtEfiTaxProduction.Location = new System.Drawing.Point(161, 61);
			this.txtEfiTaxProduction.Name = "txtEfiTaxProduction";
			this.txtEfiTaxProduction.Size = new System.Drawing.Size(376, 20);
			this.txtEfiTaxProduction.TabIndex = 11;
			this.txtEfiTaxProduction.Visible = false;
			// 
			// formatIznosTextBox
			// 
			this.formatIznosTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.settingsBindingSource, "FormatIznos", true));
			this.formatIznosTextBox.Location = new System.Drawing.Point(359, 9);
			this.formatIznosTextBox.Margin = new System.Windows.Forms.Padding(2);
			this.formatIznosTextBox.Name = "formatIznosTextBox";
			this.formatIznosTextBox.Size = new System.Drawing.Size(68, 20);
			this.formatIznosTextBox.TabIndex = 5;
			// 
			// formatCenaSaPdvTextBox
			// 
			this.formatCenaSaPdvTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.settingsBindingSource, "FormatCenaSaPdv", true));
			this.formatCenaSaPdvTextBox.Location = new System.Drawing.Point(161, 31);
			this.formatCenaSaPdvTextBox.Margin = new System.Windows.Forms.Padding(2);
			this.formatCenaSaPdvTextBox.Name = "formatCenaSaPdvTextBox";
			this.formatCenaSaPdvTextBox.Size = new System.Drawing.Size(68, 20);
			this.formatCenaSaPdvTextBox.TabIndex = 3;
			// 
			// formatCenaBezPdvTextBox
			// 
			this.formatCenaBezPdvTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.settingsBindingSource, "FormatCenaBezPdv", true));
			this.formatCenaBezPdvTextBox.Location = new System.Drawing.Point(161, 9);
			this.formatCenaBezPdvTextBox.Margin = new System.Windows.Forms.Padding(2);
			this.formatCenaBezPdvTextBox.Name = "formatCenaBezPdvTextBox";
			this.formatCenaBezPdvTextBox.Size = new System.Drawing.Size(68, 20);
			this.formatCenaBezPdvTextBox.TabIndex = 1;
			// 
			// FormOpcije
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(568, 527);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.panel1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormOpcije";
			this.Text = "Opcije Programa";
			this.Load += new System.EventHandler(this.FormOpcije_Load);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.settingsBindingSource)).EndInit();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.CheckBox emailZaPoslovniceCheckBox;
		private System.Windows.Forms.BindingSource settingsBindingSource;
		private System.Windows.Forms.TextBox lokacijaIzvestajaTextBox;
		private System.Windows.Forms.CheckBox potpisSertifikatomCheckBox;
		private System.Windows.Forms.TextBox sertifikatIDTextBox;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.TextBox txtDefinicijaIzvestaja;
		private System.Windows.Forms.Button btnOpen;
		private System.Windows.Forms.TextBox txtEmailKnjigovodje;
		private System.Windows.Forms.TextBox txtJmbgKnjigovodje;
		private System.Windows.Forms.TextBox txtImeKnjigovodje;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.TextBox formatIznosTextBox;
		private System.Windows.Forms.TextBox formatCenaSaPdvTextBox;
		private System.Windows.Forms.TextBox formatCenaBezPdvTextBox;
		private System.Windows.Forms.TextBox txtEfiTaxProduction;
		private System.Windows.Forms.CheckBox checkBox1;
		private System.Windows.Forms.TextBox PingServerTextBox;
		private System.Windows.Forms.CheckBox checkBox2;
	}
}
