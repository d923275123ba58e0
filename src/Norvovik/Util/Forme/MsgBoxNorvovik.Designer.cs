namespace Norvovik.Util.Forme
{
    partial class MsgBoxNorvovik
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.PictureBox picIkona;

        private System.Windows.Forms.Label lblPoruka;

        private System.Windows.Forms.FlowLayoutPanel pnlDugmad;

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
            this.lblPoruka = new System.Windows.Forms.Label();
            this.pnlDugmad = new System.Windows.Forms.FlowLayoutPanel();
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
            // lblPoruka
            // 
            this.lblPoruka.Location = new System.Drawing.Point(60, 20);
            this.lblPoruka.MaximumSize = new System.Drawing.Size(520, 0);
            this.lblPoruka.Name = "lblPoruka";
            this.lblPoruka.Size = new System.Drawing.Size(0, 15);
            this.lblPoruka.TabIndex = 1;
            // 
            // pnlDugmad
            // 
            this.pnlDugmad.AutoSize = true;
            this.pnlDugmad.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlDugmad.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.pnlDugmad.Location = new System.Drawing.Point(0, 80);
            this.pnlDugmad.Name = "pnlDugmad";
            this.pnlDugmad.Padding = new System.Windows.Forms.Padding(8);
            this.pnlDugmad.Size = new System.Drawing.Size(300, 48);
            this.pnlDugmad.TabIndex = 2;
            // 
            // MsgBoxNorvovik
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(300, 128);
            this.Controls.Add(this.pnlDugmad);
            this.Controls.Add(this.lblPoruka);
            this.Controls.Add(this.picIkona);
            this.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MsgBoxNorvovik";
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
