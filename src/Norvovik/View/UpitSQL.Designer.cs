namespace Norvovik.View
{
    partial class UpitSQL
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
            this.txtSql = new System.Windows.Forms.TextBox();
            this.btnIzvrsi = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.grdRezultat = new System.Windows.Forms.DataGridView();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdRezultat)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblStatus);
            this.panel1.Controls.Add(this.btnIzvrsi);
            this.panel1.Controls.Add(this.txtSql);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Size = new System.Drawing.Size(792, 130);
            this.panel1.Name = "panel1";
            // 
            // txtSql
            // 
            this.txtSql.Location = new System.Drawing.Point(8, 8);
            this.txtSql.Size = new System.Drawing.Size(660, 112);
            this.txtSql.Multiline = true;
            this.txtSql.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtSql.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSql.Font = new System.Drawing.Font("Consolas", 9.75F);
            this.txtSql.Name = "txtSql";
            // 
            // btnIzvrsi
            // 
            this.btnIzvrsi.Location = new System.Drawing.Point(680, 8);
            this.btnIzvrsi.Size = new System.Drawing.Size(100, 23);
            this.btnIzvrsi.Text = "Izvrši";
            this.btnIzvrsi.UseVisualStyleBackColor = true;
            this.btnIzvrsi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnIzvrsi.Click += new System.EventHandler(this.btnIzvrsi_Click);
            this.btnIzvrsi.Name = "btnIzvrsi";
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(680, 40);
            this.lblStatus.Text = "";
            this.lblStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStatus.Name = "lblStatus";
            // 
            // grdRezultat
            // 
            this.grdRezultat.AllowUserToAddRows = false;
            this.grdRezultat.AllowUserToDeleteRows = false;
            this.grdRezultat.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdRezultat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdRezultat.ReadOnly = true;
            this.grdRezultat.Name = "grdRezultat";
            // 
            // UpitSQL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(792, 480);
            this.Controls.Add(this.grdRezultat);
            this.Controls.Add(this.panel1);
            this.Name = "UpitSQL";
            this.Text = "SQL upit";
            ((System.ComponentModel.ISupportInitialize)(this.grdRezultat)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox txtSql;
        private System.Windows.Forms.Button btnIzvrsi;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.DataGridView grdRezultat;
    }
}
