namespace Norvovik.Util.Forme
{
    partial class ProgresForma
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label lblFajl;

        private System.Windows.Forms.ProgressBar progressBar1;

        private System.Windows.Forms.Button btnPrekini;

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
            this.lblFajl = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.btnPrekini = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblFajl
            // 
            this.lblFajl.AutoEllipsis = true;
            this.lblFajl.Location = new System.Drawing.Point(12, 12);
            this.lblFajl.Name = "lblFajl";
            this.lblFajl.Size = new System.Drawing.Size(376, 18);
            this.lblFajl.TabIndex = 0;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(12, 36);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(376, 20);
            this.progressBar1.TabIndex = 1;
            // 
            // btnPrekini
            // 
            this.btnPrekini.Location = new System.Drawing.Point(308, 66);
            this.btnPrekini.Name = "btnPrekini";
            this.btnPrekini.Size = new System.Drawing.Size(80, 26);
            this.btnPrekini.TabIndex = 2;
            this.btnPrekini.Text = "Prekini";
            this.btnPrekini.UseVisualStyleBackColor = true;
            this.btnPrekini.Click += new System.EventHandler(this.btnPrekini_Click);
            // 
            // ProgresForma
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 104);
            this.ControlBox = false;
            this.Controls.Add(this.btnPrekini);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.lblFajl);
            this.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ProgresForma";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Zip/Unzip";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
