namespace Norvovik.View
{
    partial class FormImportCasino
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
            this.txtFajl = new System.Windows.Forms.TextBox();
            this.btnOtvoriFajl = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.dtDatum = new System.Windows.Forms.DateTimePicker();
            this.label3 = new System.Windows.Forms.Label();
            this.txtNalog = new System.Windows.Forms.TextBox();
            this.btnNapraviNalog = new System.Windows.Forms.Button();
            this.btnKnjizi = new System.Windows.Forms.Button();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.grdCasino = new System.Windows.Forms.DataGridView();
            this.grdNalog = new System.Windows.Forms.DataGridView();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdCasino)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdNalog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnKnjizi);
            this.panel1.Controls.Add(this.btnNapraviNalog);
            this.panel1.Controls.Add(this.txtNalog);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.dtDatum);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.btnOtvoriFajl);
            this.panel1.Controls.Add(this.txtFajl);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Size = new System.Drawing.Size(744, 68);
            this.panel1.Name = "panel1";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 11);
            this.label1.Text = "Fajl";
            this.label1.Name = "label1";
            // 
            // txtFajl
            // 
            this.txtFajl.Location = new System.Drawing.Point(80, 8);
            this.txtFajl.Size = new System.Drawing.Size(560, 20);
            this.txtFajl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFajl.ReadOnly = true;
            this.txtFajl.Name = "txtFajl";
            // 
            // btnOtvoriFajl
            // 
            this.btnOtvoriFajl.Location = new System.Drawing.Point(646, 7);
            this.btnOtvoriFajl.Size = new System.Drawing.Size(90, 23);
            this.btnOtvoriFajl.Text = "Otvori...";
            this.btnOtvoriFajl.UseVisualStyleBackColor = true;
            this.btnOtvoriFajl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOtvoriFajl.Click += new System.EventHandler(this.btnOtvoriFajl_Click);
            this.btnOtvoriFajl.Name = "btnOtvoriFajl";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 40);
            this.label2.Text = "Datum naloga";
            this.label2.Name = "label2";
            // 
            // dtDatum
            // 
            this.dtDatum.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtDatum.Location = new System.Drawing.Point(80, 36);
            this.dtDatum.Size = new System.Drawing.Size(100, 20);
            this.dtDatum.Name = "dtDatum";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(190, 40);
            this.label3.Text = "Nalog";
            this.label3.Name = "label3";
            // 
            // txtNalog
            // 
            this.txtNalog.Location = new System.Drawing.Point(230, 36);
            this.txtNalog.Size = new System.Drawing.Size(90, 20);
            this.txtNalog.ReadOnly = true;
            this.txtNalog.Name = "txtNalog";
            // 
            // btnNapraviNalog
            // 
            this.btnNapraviNalog.Location = new System.Drawing.Point(330, 35);
            this.btnNapraviNalog.Size = new System.Drawing.Size(100, 23);
            this.btnNapraviNalog.Text = "Napravi nalog";
            this.btnNapraviNalog.UseVisualStyleBackColor = true;
            this.btnNapraviNalog.Click += new System.EventHandler(this.btnNapraviNalog_Click);
            this.btnNapraviNalog.Name = "btnNapraviNalog";
            // 
            // btnKnjizi
            // 
            this.btnKnjizi.Location = new System.Drawing.Point(436, 35);
            this.btnKnjizi.Size = new System.Drawing.Size(90, 23);
            this.btnKnjizi.Text = "Knjiži";
            this.btnKnjizi.UseVisualStyleBackColor = true;
            this.btnKnjizi.Enabled = false;
            this.btnKnjizi.Click += new System.EventHandler(this.btnKnjizi_Click);
            this.btnKnjizi.Name = "btnKnjizi";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.grdCasino);
            this.splitContainer1.Panel2.Controls.Add(this.grdNalog);
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Name = "splitContainer1";
            // 
            // grdCasino
            // 
            this.grdCasino.AllowUserToAddRows = false;
            this.grdCasino.AllowUserToDeleteRows = false;
            this.grdCasino.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdCasino.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdCasino.ReadOnly = true;
            this.grdCasino.Name = "grdCasino";
            // 
            // grdNalog
            // 
            this.grdNalog.AllowUserToAddRows = false;
            this.grdNalog.AllowUserToDeleteRows = false;
            this.grdNalog.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdNalog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdNalog.ReadOnly = true;
            this.grdNalog.Name = "grdNalog";
            // 
            // FormImportCasino
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(744, 520);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.panel1);
            this.Name = "FormImportCasino";
            this.Text = "Import casino izvještaja";
            ((System.ComponentModel.ISupportInitialize)(this.grdCasino)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdNalog)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtFajl;
        private System.Windows.Forms.Button btnOtvoriFajl;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DateTimePicker dtDatum;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtNalog;
        private System.Windows.Forms.Button btnNapraviNalog;
        private System.Windows.Forms.Button btnKnjizi;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.DataGridView grdCasino;
        private System.Windows.Forms.DataGridView grdNalog;
    }
}
