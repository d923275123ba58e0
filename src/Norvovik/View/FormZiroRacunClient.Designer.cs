namespace Norvovik.View
{
    partial class FormZiroRacunClient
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
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnPosajliRacune = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.txtBrojRacuna = new System.Windows.Forms.TextBox();
            this.btnProveriRacun = new System.Windows.Forms.Button();
            this.txtPib = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.txtPib);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.btnProveriRacun);
            this.panel1.Controls.Add(this.txtBrojRacuna);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.btnPosajliRacune);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(883, 65);
            this.panel1.TabIndex = 1;
            // 
            // btnPosajliRacune
            // 
            this.btnPosajliRacune.Location = new System.Drawing.Point(716, 6);
            this.btnPosajliRacune.Name = "btnPosajliRacune";
            this.btnPosajliRacune.Size = new System.Drawing.Size(122, 39);
            this.btnPosajliRacune.TabIndex = 4;
            this.btnPosajliRacune.Text = "Pošalji žiro račune";
            this.toolTip1.SetToolTip(this.btnPosajliRacune, "Popšalji sve žiro račune na server za evidenciju i preuzimanje žiro računa");
            this.btnPosajliRacune.UseVisualStyleBackColor = true;
            this.btnPosajliRacune.Click += new System.EventHandler(this.btnPosajliRacune_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.textBox2);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 65);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(883, 385);
            this.panel2.TabIndex = 2;
            // 
            // textBox2
            // 
            this.textBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox2.Location = new System.Drawing.Point(0, 0);
            this.textBox2.Multiline = true;
            this.textBox2.Name = "textBox2";
            this.textBox2.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox2.Size = new System.Drawing.Size(883, 385);
            this.textBox2.TabIndex = 0;
            this.textBox2.Text = "Sačekajte da se pojavi poruka da je slanje završeno";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(71, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(90, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Broj Žiro Računa:";
            // 
            // txtBrojRacuna
            // 
            this.txtBrojRacuna.Location = new System.Drawing.Point(167, 16);
            this.txtBrojRacuna.Name = "txtBrojRacuna";
            this.txtBrojRacuna.Size = new System.Drawing.Size(169, 20);
            this.txtBrojRacuna.TabIndex = 6;
            // 
            // btnProveriRacun
            // 
            this.btnProveriRacun.Location = new System.Drawing.Point(351, 6);
            this.btnProveriRacun.Name = "btnProveriRacun";
            this.btnProveriRacun.Size = new System.Drawing.Size(122, 39);
            this.btnProveriRacun.TabIndex = 7;
            this.btnProveriRacun.Text = "Proveri žiro račun";
            this.toolTip1.SetToolTip(this.btnProveriRacun, "Popšalji sve žiro račune na server za evidenciju i preuzimanje žiro računa");
            this.btnProveriRacun.UseVisualStyleBackColor = true;
            this.btnProveriRacun.Click += new System.EventHandler(this.btnProveriRacun_Click);
            // 
            // txtPib
            // 
            this.txtPib.Location = new System.Drawing.Point(167, 42);
            this.txtPib.Name = "txtPib";
            this.txtPib.Size = new System.Drawing.Size(169, 20);
            this.txtPib.TabIndex = 9;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(136, 45);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(25, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "Pib:";
            // 
            // FormZiroRacunClient
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(883, 450);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "FormZiroRacunClient";
            this.Text = "Slanje podataka na Norvovik1C server - Žiro Računi i vlasnici računa";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Button btnPosajliRacune;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button btnProveriRacun;
        private System.Windows.Forms.TextBox txtBrojRacuna;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtPib;
        private System.Windows.Forms.Label label2;
    }
}
