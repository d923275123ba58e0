namespace Norvovik
{
    partial class FormFiskalizacija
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
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.txtDokument = new System.Windows.Forms.TextBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.dtpDatum = new System.Windows.Forms.DateTimePicker();
            this.btnFiskalizuj = new System.Windows.Forms.Button();
            this.btnStorno = new System.Windows.Forms.Button();
            this.btnStampa = new System.Windows.Forms.Button();
            this.btnEmail = new System.Windows.Forms.Button();
            this.btnLista = new System.Windows.Forms.Button();
            this.btnStampaLista = new System.Windows.Forms.Button();
            this.btnIzlaz = new System.Windows.Forms.Button();
            this.txtPoruke = new System.Windows.Forms.TextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(69, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Broj računa";
            // 
            // txtDokument
            // 
            this.txtDokument.Location = new System.Drawing.Point(100, 12);
            this.txtDokument.Name = "txtDokument";
            this.txtDokument.Size = new System.Drawing.Size(120, 20);
            this.txtDokument.TabIndex = 1;
            this.toolTip1.SetToolTip(this.txtDokument, "Broj (dokument) računa");
            this.txtDokument.Validated += new System.EventHandler(this.txtDokument_Validated);
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(230, 15);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(0, 13);
            this.lblStatus.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 41);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(79, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Datum računa";
            // 
            // dtpDatum
            // 
            this.dtpDatum.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpDatum.Location = new System.Drawing.Point(100, 38);
            this.dtpDatum.Name = "dtpDatum";
            this.dtpDatum.Size = new System.Drawing.Size(120, 20);
            this.dtpDatum.TabIndex = 4;
            this.toolTip1.SetToolTip(this.dtpDatum, "Datum za listu računa");
            // 
            // btnFiskalizuj
            // 
            this.btnFiskalizuj.Location = new System.Drawing.Point(12, 70);
            this.btnFiskalizuj.Name = "btnFiskalizuj";
            this.btnFiskalizuj.Size = new System.Drawing.Size(90, 29);
            this.btnFiskalizuj.TabIndex = 5;
            this.btnFiskalizuj.Text = "&Fiskalizuj";
            this.toolTip1.SetToolTip(this.btnFiskalizuj, "Fiskalizuj račun");
            this.btnFiskalizuj.UseVisualStyleBackColor = true;
            this.btnFiskalizuj.Click += new System.EventHandler(this.btnFiskalizuj_Click);
            // 
            // btnStorno
            // 
            this.btnStorno.Location = new System.Drawing.Point(108, 70);
            this.btnStorno.Name = "btnStorno";
            this.btnStorno.Size = new System.Drawing.Size(70, 29);
            this.btnStorno.TabIndex = 6;
            this.btnStorno.Text = "S&torno";
            this.toolTip1.SetToolTip(this.btnStorno, "Storniraj fiskalizovan račun");
            this.btnStorno.UseVisualStyleBackColor = true;
            this.btnStorno.Click += new System.EventHandler(this.btnStorno_Click);
            // 
            // btnStampa
            // 
            this.btnStampa.Location = new System.Drawing.Point(184, 70);
            this.btnStampa.Name = "btnStampa";
            this.btnStampa.Size = new System.Drawing.Size(70, 29);
            this.btnStampa.TabIndex = 7;
            this.btnStampa.Text = "Stam&pa";
            this.toolTip1.SetToolTip(this.btnStampa, "Štampa računa");
            this.btnStampa.UseVisualStyleBackColor = true;
            this.btnStampa.Click += new System.EventHandler(this.btnStampa_Click);
            // 
            // btnEmail
            // 
            this.btnEmail.Location = new System.Drawing.Point(260, 70);
            this.btnEmail.Name = "btnEmail";
            this.btnEmail.Size = new System.Drawing.Size(70, 29);
            this.btnEmail.TabIndex = 8;
            this.btnEmail.Text = "&Email";
            this.toolTip1.SetToolTip(this.btnEmail, "Pošalji račun na email kupca");
            this.btnEmail.UseVisualStyleBackColor = true;
            this.btnEmail.Click += new System.EventHandler(this.btnEmail_Click);
            // 
            // btnLista
            // 
            this.btnLista.Location = new System.Drawing.Point(336, 70);
            this.btnLista.Name = "btnLista";
            this.btnLista.Size = new System.Drawing.Size(70, 29);
            this.btnLista.TabIndex = 9;
            this.btnLista.Text = "&Lista";
            this.toolTip1.SetToolTip(this.btnLista, "Fiskalizacija više računa od datuma");
            this.btnLista.UseVisualStyleBackColor = true;
            this.btnLista.Click += new System.EventHandler(this.btnLista_Click);
            // 
            // btnStampaLista
            // 
            this.btnStampaLista.Location = new System.Drawing.Point(412, 70);
            this.btnStampaLista.Name = "btnStampaLista";
            this.btnStampaLista.Size = new System.Drawing.Size(90, 29);
            this.btnStampaLista.TabIndex = 10;
            this.btnStampaLista.Text = "Štampa Lista";
            this.toolTip1.SetToolTip(this.btnStampaLista, "Štampa i email fiskalizovanih računa za datum");
            this.btnStampaLista.UseVisualStyleBackColor = true;
            this.btnStampaLista.Click += new System.EventHandler(this.btnStampaLista_Click);
            // 
            // btnIzlaz
            // 
            this.btnIzlaz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnIzlaz.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnIzlaz.Location = new System.Drawing.Point(524, 70);
            this.btnIzlaz.Name = "btnIzlaz";
            this.btnIzlaz.Size = new System.Drawing.Size(73, 29);
            this.btnIzlaz.TabIndex = 11;
            this.btnIzlaz.Text = "Izlaz";
            this.btnIzlaz.UseVisualStyleBackColor = true;
            this.btnIzlaz.Click += new System.EventHandler(this.btnIzlaz_Click);
            // 
            // txtPoruke
            // 
            this.txtPoruke.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPoruke.Location = new System.Drawing.Point(12, 110);
            this.txtPoruke.Multiline = true;
            this.txtPoruke.Name = "txtPoruke";
            this.txtPoruke.ReadOnly = true;
            this.txtPoruke.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtPoruke.Size = new System.Drawing.Size(585, 239);
            this.txtPoruke.TabIndex = 12;
            // 
            // FormFiskalizacija
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnIzlaz;
            this.ClientSize = new System.Drawing.Size(609, 361);
            this.Controls.Add(this.txtPoruke);
            this.Controls.Add(this.btnIzlaz);
            this.Controls.Add(this.btnStampaLista);
            this.Controls.Add(this.btnLista);
            this.Controls.Add(this.btnEmail);
            this.Controls.Add(this.btnStampa);
            this.Controls.Add(this.btnStorno);
            this.Controls.Add(this.btnFiskalizuj);
            this.Controls.Add(this.dtpDatum);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.txtDokument);
            this.Controls.Add(this.label1);
            this.KeyPreview = true;
            this.Name = "FormFiskalizacija";
            this.Text = "Fiskalizacija računa";
            this.Shown += new System.EventHandler(this.FormFiskalizacija_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtDokument;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DateTimePicker dtpDatum;
        private System.Windows.Forms.Button btnFiskalizuj;
        private System.Windows.Forms.Button btnStorno;
        private System.Windows.Forms.Button btnStampa;
        private System.Windows.Forms.Button btnEmail;
        private System.Windows.Forms.Button btnLista;
        private System.Windows.Forms.Button btnStampaLista;
        private System.Windows.Forms.Button btnIzlaz;
        private System.Windows.Forms.TextBox txtPoruke;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
