namespace Norvovik.Util.Forme
{
    partial class ErrHandler
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TextBox txtGreska;

        private System.Windows.Forms.Button btnOk;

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
            this.txtGreska = new System.Windows.Forms.TextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtGreska
            // 
            this.txtGreska.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtGreska.Location = new System.Drawing.Point(12, 12);
            this.txtGreska.Multiline = true;
            this.txtGreska.Name = "txtGreska";
            this.txtGreska.ReadOnly = true;
            this.txtGreska.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtGreska.Size = new System.Drawing.Size(560, 300);
            this.txtGreska.TabIndex = 0;
            this.txtGreska.WordWrap = false;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(492, 324);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(80, 26);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "U redu";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // ErrHandler
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnOk;
            this.ClientSize = new System.Drawing.Size(584, 362);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.txtGreska);
            this.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.MinimizeBox = false;
            this.Name = "ErrHandler";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Greška";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
