namespace Norvovik.Util.Forme
{
    partial class frmKnj
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label lblFirme;

        private System.Windows.Forms.ListBox lstFirme;

        private System.Windows.Forms.Label lblGodine;

        private System.Windows.Forms.ListBox lstGodine;

        private System.Windows.Forms.Button btnOk;

        private System.Windows.Forms.Button btnOdustani;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblFirme = new System.Windows.Forms.Label();
            this.lstFirme = new System.Windows.Forms.ListBox();
            this.lblGodine = new System.Windows.Forms.Label();
            this.lstGodine = new System.Windows.Forms.ListBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnOdustani = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblFirme
            // 
            this.lblFirme.AutoSize = true;
            this.lblFirme.Location = new System.Drawing.Point(12, 9);
            this.lblFirme.Name = "lblFirme";
            this.lblFirme.Size = new System.Drawing.Size(38, 15);
            this.lblFirme.TabIndex = 0;
            this.lblFirme.Text = "Firma";
            // 
            // lstFirme
            // 
            this.lstFirme.FormattingEnabled = true;
            this.lstFirme.ItemHeight = 15;
            this.lstFirme.Location = new System.Drawing.Point(12, 28);
            this.lstFirme.Name = "lstFirme";
            this.lstFirme.Size = new System.Drawing.Size(300, 274);
            this.lstFirme.TabIndex = 1;
            this.lstFirme.SelectedIndexChanged += new System.EventHandler(this.lstFirme_SelectedIndexChanged);
            // 
            // lblGodine
            // 
            this.lblGodine.AutoSize = true;
            this.lblGodine.Location = new System.Drawing.Point(324, 9);
            this.lblGodine.Name = "lblGodine";
            this.lblGodine.Size = new System.Drawing.Size(46, 15);
            this.lblGodine.TabIndex = 2;
            this.lblGodine.Text = "Godina";
            // 
            // lstGodine
            // 
            this.lstGodine.FormattingEnabled = true;
            this.lstGodine.ItemHeight = 15;
            this.lstGodine.Location = new System.Drawing.Point(324, 28);
            this.lstGodine.Name = "lstGodine";
            this.lstGodine.Size = new System.Drawing.Size(100, 274);
            this.lstGodine.TabIndex = 3;
            this.lstGodine.SelectedIndexChanged += new System.EventHandler(this.lstGodine_SelectedIndexChanged);
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Enabled = false;
            this.btnOk.Location = new System.Drawing.Point(258, 312);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(80, 26);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "U redu";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // btnOdustani
            // 
            this.btnOdustani.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnOdustani.Location = new System.Drawing.Point(344, 312);
            this.btnOdustani.Name = "btnOdustani";
            this.btnOdustani.Size = new System.Drawing.Size(80, 26);
            this.btnOdustani.TabIndex = 5;
            this.btnOdustani.Text = "Odustani";
            this.btnOdustani.UseVisualStyleBackColor = true;
            // 
            // frmKnj
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnOdustani;
            this.ClientSize = new System.Drawing.Size(436, 350);
            this.Controls.Add(this.btnOdustani);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lstGodine);
            this.Controls.Add(this.lblGodine);
            this.Controls.Add(this.lstFirme);
            this.Controls.Add(this.lblFirme);
            this.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmKnj";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Izbor firme i godine";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
