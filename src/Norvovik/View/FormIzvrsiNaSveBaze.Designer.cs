namespace Norvovik.View
{
    partial class FormIzvrsiNaSveBaze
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
            this.txtPutanja = new System.Windows.Forms.TextBox();
            this.btnPutanja = new System.Windows.Forms.Button();
            this.txtSql = new System.Windows.Forms.TextBox();
            this.chkIzvrsi = new System.Windows.Forms.CheckBox();
            this.chkNorvovikSys = new System.Windows.Forms.CheckBox();
            this.btnIzvrsi = new System.Windows.Forms.Button();
            this.grdOdgovori = new System.Windows.Forms.DataGridView();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdOdgovori)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnIzvrsi);
            this.panel1.Controls.Add(this.chkNorvovikSys);
            this.panel1.Controls.Add(this.chkIzvrsi);
            this.panel1.Controls.Add(this.txtSql);
            this.panel1.Controls.Add(this.btnPutanja);
            this.panel1.Controls.Add(this.txtPutanja);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Size = new System.Drawing.Size(718, 170);
            this.panel1.Name = "panel1";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 11);
            this.label1.Text = "Folder sa bazama (*.mdb)";
            this.label1.Name = "label1";
            // 
            // txtPutanja
            // 
            this.txtPutanja.Location = new System.Drawing.Point(150, 8);
            this.txtPutanja.Size = new System.Drawing.Size(520, 20);
            this.txtPutanja.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPutanja.Name = "txtPutanja";
            // 
            // btnPutanja
            // 
            this.btnPutanja.Location = new System.Drawing.Point(676, 7);
            this.btnPutanja.Size = new System.Drawing.Size(30, 23);
            this.btnPutanja.Text = "...";
            this.btnPutanja.UseVisualStyleBackColor = true;
            this.btnPutanja.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPutanja.Click += new System.EventHandler(this.btnPutanja_Click);
            this.btnPutanja.Name = "btnPutanja";
            // 
            // txtSql
            // 
            this.txtSql.Location = new System.Drawing.Point(8, 36);
            this.txtSql.Size = new System.Drawing.Size(698, 96);
            this.txtSql.Multiline = true;
            this.txtSql.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtSql.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSql.Font = new System.Drawing.Font("Consolas", 9.75F);
            this.txtSql.Name = "txtSql";
            // 
            // chkIzvrsi
            // 
            this.chkIzvrsi.AutoSize = true;
            this.chkIzvrsi.Location = new System.Drawing.Point(8, 142);
            this.chkIzvrsi.Text = "Izvrši (izmjena podataka)";
            this.chkIzvrsi.UseVisualStyleBackColor = true;
            this.chkIzvrsi.Name = "chkIzvrsi";
            // 
            // chkNorvovikSys
            // 
            this.chkNorvovikSys.AutoSize = true;
            this.chkNorvovikSys.Location = new System.Drawing.Point(200, 142);
            this.chkNorvovikSys.Text = "Upiši firme u NorvovikSys";
            this.chkNorvovikSys.UseVisualStyleBackColor = true;
            this.chkNorvovikSys.Name = "chkNorvovikSys";
            // 
            // btnIzvrsi
            // 
            this.btnIzvrsi.Location = new System.Drawing.Point(606, 138);
            this.btnIzvrsi.Size = new System.Drawing.Size(100, 23);
            this.btnIzvrsi.Text = "Izvrši";
            this.btnIzvrsi.UseVisualStyleBackColor = true;
            this.btnIzvrsi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnIzvrsi.Click += new System.EventHandler(this.btnIzvrsi_Click);
            this.btnIzvrsi.Name = "btnIzvrsi";
            // 
            // grdOdgovori
            // 
            this.grdOdgovori.AllowUserToAddRows = false;
            this.grdOdgovori.AllowUserToDeleteRows = false;
            this.grdOdgovori.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdOdgovori.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdOdgovori.ReadOnly = true;
            this.grdOdgovori.Name = "grdOdgovori";
            // 
            // FormIzvrsiNaSveBaze
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(718, 460);
            this.Controls.Add(this.grdOdgovori);
            this.Controls.Add(this.panel1);
            this.Name = "FormIzvrsiNaSveBaze";
            this.Text = "Izvrši SQL na svim bazama";
            ((System.ComponentModel.ISupportInitialize)(this.grdOdgovori)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtPutanja;
        private System.Windows.Forms.Button btnPutanja;
        private System.Windows.Forms.TextBox txtSql;
        private System.Windows.Forms.CheckBox chkIzvrsi;
        private System.Windows.Forms.CheckBox chkNorvovikSys;
        private System.Windows.Forms.Button btnIzvrsi;
        private System.Windows.Forms.DataGridView grdOdgovori;
    }
}
