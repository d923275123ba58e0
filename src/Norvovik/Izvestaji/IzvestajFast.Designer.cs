namespace Norvovik.Izvestaji {
    partial class IzvestajFast {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // IzvestajFast
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1234, 629);
            this.Name = "IzvestajFast";
            this.Text = "IzvestajFast";
            this.Load += new System.EventHandler(this.IzvestajFast_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
