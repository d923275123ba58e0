namespace Norvovik.View
{
    partial class FormBilansi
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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.cboBilans = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.dtpOd = new System.Windows.Forms.DateTimePicker();
            this.label3 = new System.Windows.Forms.Label();
            this.dtpDo = new System.Windows.Forms.DateTimePicker();
            this.chkZaokruzi = new System.Windows.Forms.CheckBox();
            this.btnObracunaj = new System.Windows.Forms.Button();
            this.btnZaglavlje = new System.Windows.Forms.Button();
            this.btnSnimi = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.cboArhiva = new System.Windows.Forms.ComboBox();
            this.btnUcitaj = new System.Windows.Forms.Button();
            this.grdBilans = new System.Windows.Forms.DataGridView();
            this.colGrupaRacuna = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colOpis = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colAop = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colNapomena = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colV1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colV2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bilansBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdBilans)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bilansBindingSource)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.cboBilans);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.dtpOd);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.dtpDo);
            this.panel1.Controls.Add(this.chkZaokruzi);
            this.panel1.Controls.Add(this.btnObracunaj);
            this.panel1.Controls.Add(this.btnZaglavlje);
            this.panel1.Controls.Add(this.btnSnimi);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.cboArhiva);
            this.panel1.Controls.Add(this.btnUcitaj);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(984, 76);
            this.panel1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(37, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Bilans:";
            // 
            // cboBilans
            // 
            this.cboBilans.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBilans.FormattingEnabled = true;
            this.cboBilans.Location = new System.Drawing.Point(64, 12);
            this.cboBilans.Name = "cboBilans";
            this.cboBilans.Size = new System.Drawing.Size(240, 21);
            this.cboBilans.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(318, 15);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(24, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Od:";
            // 
            // dtpOd
            // 
            this.dtpOd.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpOd.Location = new System.Drawing.Point(348, 12);
            this.dtpOd.Name = "dtpOd";
            this.dtpOd.Size = new System.Drawing.Size(100, 20);
            this.dtpOd.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(458, 15);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(24, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Do:";
            // 
            // dtpDo
            // 
            this.dtpDo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpDo.Location = new System.Drawing.Point(488, 12);
            this.dtpDo.Name = "dtpDo";
            this.dtpDo.Size = new System.Drawing.Size(100, 20);
            this.dtpDo.TabIndex = 5;
            // 
            // chkZaokruzi
            // 
            this.chkZaokruzi.AutoSize = true;
            this.chkZaokruzi.Location = new System.Drawing.Point(602, 14);
            this.chkZaokruzi.Name = "chkZaokruzi";
            this.chkZaokruzi.Size = new System.Drawing.Size(104, 17);
            this.chkZaokruzi.TabIndex = 6;
            this.chkZaokruzi.Text = "Zaokruži iznose";
            this.toolTip1.SetToolTip(this.chkZaokruzi, "Iznosi se zaokružuju na cijeli broj");
            this.chkZaokruzi.UseVisualStyleBackColor = true;
            // 
            // btnObracunaj
            // 
            this.btnObracunaj.Location = new System.Drawing.Point(720, 8);
            this.btnObracunaj.Name = "btnObracunaj";
            this.btnObracunaj.Size = new System.Drawing.Size(80, 28);
            this.btnObracunaj.TabIndex = 7;
            this.btnObracunaj.Text = "Obračunaj";
            this.toolTip1.SetToolTip(this.btnObracunaj, "Proračun izabranog bilansa iz glavne knjige za period");
            this.btnObracunaj.UseVisualStyleBackColor = true;
            this.btnObracunaj.Click += new System.EventHandler(this.btnObracunaj_Click);
            // 
            // btnZaglavlje
            // 
            this.btnZaglavlje.Location = new System.Drawing.Point(806, 8);
            this.btnZaglavlje.Name = "btnZaglavlje";
            this.btnZaglavlje.Size = new System.Drawing.Size(80, 28);
            this.btnZaglavlje.TabIndex = 8;
            this.btnZaglavlje.Text = "Zaglavlje";
            this.toolTip1.SetToolTip(this.btnZaglavlje, "Podaci o obvezniku i licima za finansijske iskaze");
            this.btnZaglavlje.UseVisualStyleBackColor = true;
            this.btnZaglavlje.Click += new System.EventHandler(this.btnZaglavlje_Click);
            // 
            // btnSnimi
            // 
            this.btnSnimi.Location = new System.Drawing.Point(892, 8);
            this.btnSnimi.Name = "btnSnimi";
            this.btnSnimi.Size = new System.Drawing.Size(80, 28);
            this.btnSnimi.TabIndex = 9;
            this.btnSnimi.Text = "Arhiviraj";
            this.toolTip1.SetToolTip(this.btnSnimi, "Snimanje prikazanog bilansa u arhivu");
            this.btnSnimi.UseVisualStyleBackColor = true;
            this.btnSnimi.Click += new System.EventHandler(this.btnSnimi_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 48);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(43, 13);
            this.label4.TabIndex = 10;
            this.label4.Text = "Arhiva:";
            // 
            // cboArhiva
            // 
            this.cboArhiva.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboArhiva.FormattingEnabled = true;
            this.cboArhiva.Location = new System.Drawing.Point(64, 45);
            this.cboArhiva.Name = "cboArhiva";
            this.cboArhiva.Size = new System.Drawing.Size(524, 21);
            this.cboArhiva.TabIndex = 11;
            // 
            // btnUcitaj
            // 
            this.btnUcitaj.Location = new System.Drawing.Point(602, 41);
            this.btnUcitaj.Name = "btnUcitaj";
            this.btnUcitaj.Size = new System.Drawing.Size(104, 28);
            this.btnUcitaj.TabIndex = 12;
            this.btnUcitaj.Text = "Učitaj iz arhive";
            this.btnUcitaj.UseVisualStyleBackColor = true;
            this.btnUcitaj.Click += new System.EventHandler(this.btnUcitaj_Click);
            // 
            // grdBilans
            // 
            this.grdBilans.AllowUserToAddRows = false;
            this.grdBilans.AllowUserToDeleteRows = false;
            this.grdBilans.AutoGenerateColumns = false;
            this.grdBilans.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colGrupaRacuna,
            this.colOpis,
            this.colAop,
            this.colNapomena,
            this.colV1,
            this.colV2});
            this.grdBilans.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdBilans.Location = new System.Drawing.Point(0, 76);
            this.grdBilans.Name = "grdBilans";
            this.grdBilans.ReadOnly = true;
            this.grdBilans.RowHeadersVisible = false;
            this.grdBilans.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grdBilans.Size = new System.Drawing.Size(984, 463);
            this.grdBilans.TabIndex = 1;
            // 
            // colGrupaRacuna
            // 
            this.colGrupaRacuna.DataPropertyName = "grupa_racuna";
            this.colGrupaRacuna.HeaderText = "Grupa računa";
            this.colGrupaRacuna.Name = "colGrupaRacuna";
            this.colGrupaRacuna.ReadOnly = true;
            this.colGrupaRacuna.Width = 110;
            // 
            // colOpis
            // 
            this.colOpis.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colOpis.DataPropertyName = "opis";
            this.colOpis.HeaderText = "Pozicija";
            this.colOpis.Name = "colOpis";
            this.colOpis.ReadOnly = true;
            // 
            // colAop
            // 
            this.colAop.DataPropertyName = "aop";
            this.colAop.HeaderText = "AOP";
            this.colAop.Name = "colAop";
            this.colAop.ReadOnly = true;
            this.colAop.Width = 60;
            // 
            // colNapomena
            // 
            this.colNapomena.DataPropertyName = "napomena";
            this.colNapomena.HeaderText = "Napomena";
            this.colNapomena.Name = "colNapomena";
            this.colNapomena.ReadOnly = true;
            this.colNapomena.Width = 70;
            // 
            // colV1
            // 
            this.colV1.DataPropertyName = "v1";
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle1.Format = "N2";
            this.colV1.DefaultCellStyle = dataGridViewCellStyle1;
            this.colV1.HeaderText = "Tekuća godina";
            this.colV1.Name = "colV1";
            this.colV1.ReadOnly = true;
            this.colV1.Width = 130;
            // 
            // colV2
            // 
            this.colV2.DataPropertyName = "v2";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle2.Format = "N2";
            this.colV2.DefaultCellStyle = dataGridViewCellStyle2;
            this.colV2.HeaderText = "Prethodna godina";
            this.colV2.Name = "colV2";
            this.colV2.ReadOnly = true;
            this.colV2.Width = 130;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblStatus});
            this.statusStrip1.Location = new System.Drawing.Point(0, 539);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(984, 22);
            this.statusStrip1.TabIndex = 2;
            // 
            // lblStatus
            // 
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(0, 17);
            // 
            // FormBilansi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 561);
            this.Controls.Add(this.grdBilans);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.statusStrip1);
            this.Name = "FormBilansi";
            this.Text = "Bilansi";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormBilansi_FormClosing);
            this.Load += new System.EventHandler(this.FormBilansi_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdBilans)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bilansBindingSource)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cboBilans;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DateTimePicker dtpOd;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.DateTimePicker dtpDo;
        private System.Windows.Forms.CheckBox chkZaokruzi;
        private System.Windows.Forms.Button btnObracunaj;
        private System.Windows.Forms.Button btnZaglavlje;
        private System.Windows.Forms.Button btnSnimi;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cboArhiva;
        private System.Windows.Forms.Button btnUcitaj;
        private System.Windows.Forms.DataGridView grdBilans;
        private System.Windows.Forms.DataGridViewTextBoxColumn colGrupaRacuna;
        private System.Windows.Forms.DataGridViewTextBoxColumn colOpis;
        private System.Windows.Forms.DataGridViewTextBoxColumn colAop;
        private System.Windows.Forms.DataGridViewTextBoxColumn colNapomena;
        private System.Windows.Forms.DataGridViewTextBoxColumn colV1;
        private System.Windows.Forms.DataGridViewTextBoxColumn colV2;
        private System.Windows.Forms.BindingSource bilansBindingSource;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel lblStatus;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
