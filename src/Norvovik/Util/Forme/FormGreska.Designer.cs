namespace Norvovik.Util.Forme
{
    partial class FormGreska
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.PictureBox picIkona;

        private System.Windows.Forms.Label lblNaslov;

        private System.Windows.Forms.Label lblTekst;

        private System.Windows.Forms.Label lblSavjet;

        private System.Windows.Forms.TextBox txtDetalji;

        private System.Windows.Forms.FlowLayoutPanel pnlDugmad;

        private System.Windows.Forms.Button btnDetalji;

        private System.Windows.Forms.Button btnKopiraj;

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
            this.picIkona = new System.Windows.Forms.PictureBox();
            this.lblNaslov = new System.Windows.Forms.Label();
            this.lblTekst = new System.Windows.Forms.Label();
            this.lblSavjet = new System.Windows.Forms.Label();
            this.txtDetalji = new System.Windows.Forms.TextBox();
            this.pnlDugmad = new System.Windows.Forms.FlowLayoutPanel();
            this.btnDetalji = new System.Windows.Forms.Button();
            this.btnKopiraj = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.picIkona)).BeginInit();
            this.SuspendLayout();
            // 
            // picIkona
            // 
            this.picIkona.Location = new System.Drawing.Point(16, 16);
            this.picIkona.Name = "picIkona";
            this.picIkona.Size = new System.Drawing.Size(32, 32);
            this.picIkona.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picIkona.TabIndex = 0;
            this.picIkona.TabStop = false;
            // 
            // lblNaslov
            // 
            this.lblNaslov.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
            this.lblNaslov.Location = new System.Drawing.Point(60, 16);
            this.lblNaslov.Name = "lblNaslov";
            this.lblNaslov.Size = new System.Drawing.Size(440, 20);
            this.lblNaslov.TabIndex = 1;
            // 
            // lblTekst
            // 
            this.lblTekst.Location = new System.Drawing.Point(60, 44);
            this.lblTekst.Name = "lblTekst";
            this.lblTekst.Size = new System.Drawing.Size(440, 15);
            this.lblTekst.TabIndex = 2;
            // 
            // lblSavjet
            // 
            this.lblSavjet.ForeColor = System.Drawing.Color.DarkSlateBlue;
            this.lblSavjet.Location = new System.Drawing.Point(60, 68);
            this.lblSavjet.Name = "lblSavjet";
            this.lblSavjet.Size = new System.Drawing.Size(440, 15);
            this.lblSavjet.TabIndex = 3;
            // 
            // txtDetalji
            // 
            this.txtDetalji.Location = new System.Drawing.Point(16, 96);
            this.txtDetalji.Multiline = true;
            this.txtDetalji.Name = "txtDetalji";
            this.txtDetalji.ReadOnly = true;
            this.txtDetalji.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtDetalji.Size = new System.Drawing.Size(484, 180);
            this.txtDetalji.TabIndex = 4;
            this.txtDetalji.Visible = false;
            this.txtDetalji.WordWrap = false;
            // 
            // pnlDugmad
            // 
            this.pnlDugmad.AutoSize = true;
            this.pnlDugmad.Controls.Add(this.btnKopiraj);
            this.pnlDugmad.Controls.Add(this.btnDetalji);
            this.pnlDugmad.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlDugmad.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.pnlDugmad.Location = new System.Drawing.Point(0, 112);
            this.pnlDugmad.Name = "pnlDugmad";
            this.pnlDugmad.Padding = new System.Windows.Forms.Padding(8);
            this.pnlDugmad.Size = new System.Drawing.Size(516, 48);
            this.pnlDugmad.TabIndex = 5;
            // 
            // btnDetalji
            // 
            this.btnDetalji.AutoSize = true;
            this.btnDetalji.Name = "btnDetalji";
            this.btnDetalji.Size = new System.Drawing.Size(80, 26);
            this.btnDetalji.TabIndex = 1;
            this.btnDetalji.Text = "Detalji";
            this.btnDetalji.UseVisualStyleBackColor = true;
            this.btnDetalji.Click += new System.EventHandler(this.btnDetalji_Click);
            // 
            // btnKopiraj
            // 
            this.btnKopiraj.AutoSize = true;
            this.btnKopiraj.Name = "btnKopiraj";
            this.btnKopiraj.Size = new System.Drawing.Size(130, 26);
            this.btnKopiraj.TabIndex = 0;
            this.btnKopiraj.Text = "Kopiraj za podršku";
            this.btnKopiraj.UseVisualStyleBackColor = true;
            this.btnKopiraj.Click += new System.EventHandler(this.btnKopiraj_Click);
            // 
            // FormGreska
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(516, 160);
            this.Controls.Add(this.pnlDugmad);
            this.Controls.Add(this.txtDetalji);
            this.Controls.Add(this.lblSavjet);
            this.Controls.Add(this.lblTekst);
            this.Controls.Add(this.lblNaslov);
            this.Controls.Add(this.picIkona);
            this.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormGreska";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "VelriTec";
            ((System.ComponentModel.ISupportInitialize)(this.picIkona)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
