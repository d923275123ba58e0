namespace Norvovik.View
{
    partial class FormLogin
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
            this.label1 = new System.Windows.Forms.Label();
            this.txtKorisnik = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtLozinka = new System.Windows.Forms.TextBox();
            this.lblPoruka = new System.Windows.Forms.Label();
            this.btnPrijava = new System.Windows.Forms.Button();
            this.btnOdustani = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Text = "Korisničko ime";
            this.label1.Name = "label1";
            // 
            // txtKorisnik
            // 
            this.txtKorisnik.Location = new System.Drawing.Point(110, 12);
            this.txtKorisnik.Size = new System.Drawing.Size(200, 20);
            this.txtKorisnik.Name = "txtKorisnik";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 43);
            this.label2.Text = "Lozinka";
            this.label2.Name = "label2";
            // 
            // txtLozinka
            // 
            this.txtLozinka.Location = new System.Drawing.Point(110, 40);
            this.txtLozinka.Size = new System.Drawing.Size(200, 20);
            this.txtLozinka.UseSystemPasswordChar = true;
            this.txtLozinka.Name = "txtLozinka";
            // 
            // lblPoruka
            // 
            this.lblPoruka.AutoSize = true;
            this.lblPoruka.Location = new System.Drawing.Point(12, 70);
            this.lblPoruka.Text = "";
            this.lblPoruka.ForeColor = System.Drawing.Color.DarkRed;
            this.lblPoruka.Name = "lblPoruka";
            // 
            // btnPrijava
            // 
            this.btnPrijava.Location = new System.Drawing.Point(154, 92);
            this.btnPrijava.Size = new System.Drawing.Size(75, 23);
            this.btnPrijava.Text = "Prijava";
            this.btnPrijava.UseVisualStyleBackColor = true;
            this.btnPrijava.Click += new System.EventHandler(this.btnPrijava_Click);
            this.btnPrijava.Name = "btnPrijava";
            // 
            // btnOdustani
            // 
            this.btnOdustani.Location = new System.Drawing.Point(235, 92);
            this.btnOdustani.Size = new System.Drawing.Size(75, 23);
            this.btnOdustani.Text = "Odustani";
            this.btnOdustani.UseVisualStyleBackColor = true;
            this.btnOdustani.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnOdustani.Name = "btnOdustani";
            // 
            // FormLogin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(322, 127);
            this.Controls.Add(this.btnOdustani);
            this.Controls.Add(this.btnPrijava);
            this.Controls.Add(this.lblPoruka);
            this.Controls.Add(this.txtLozinka);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtKorisnik);
            this.Controls.Add(this.label1);
            this.AcceptButton = this.btnPrijava;
            this.CancelButton = this.btnOdustani;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Name = "FormLogin";
            this.Text = "Prijava na server";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtKorisnik;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtLozinka;
        private System.Windows.Forms.Label lblPoruka;
        private System.Windows.Forms.Button btnPrijava;
        private System.Windows.Forms.Button btnOdustani;
    }
}
