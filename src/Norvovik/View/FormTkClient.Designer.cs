namespace Norvovik.View
{
    partial class FormTkClient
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
            this.dtOdDatuma = new System.Windows.Forms.DateTimePicker();
            this.btnZaduzenja = new System.Windows.Forms.Button();
            this.btnNalozi = new System.Windows.Forms.Button();
            this.btnPartneri = new System.Windows.Forms.Button();
            this.txtPoruke = new System.Windows.Forms.TextBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnPartneri);
            this.panel1.Controls.Add(this.btnNalozi);
            this.panel1.Controls.Add(this.btnZaduzenja);
            this.panel1.Controls.Add(this.dtOdDatuma);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Size = new System.Drawing.Size(640, 40);
            this.panel1.Name = "panel1";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 12);
            this.label1.Text = "Od datuma";
            this.label1.Name = "label1";
            // 
            // dtOdDatuma
            // 
            this.dtOdDatuma.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtOdDatuma.Location = new System.Drawing.Point(75, 8);
            this.dtOdDatuma.Size = new System.Drawing.Size(100, 20);
            this.dtOdDatuma.Name = "dtOdDatuma";
            // 
            // btnZaduzenja
            // 
            this.btnZaduzenja.Location = new System.Drawing.Point(190, 7);
            this.btnZaduzenja.Size = new System.Drawing.Size(120, 23);
            this.btnZaduzenja.Text = "Pošalji zaduženja";
            this.btnZaduzenja.UseVisualStyleBackColor = true;
            this.btnZaduzenja.Click += new System.EventHandler(this.btnZaduzenja_Click);
            this.btnZaduzenja.Name = "btnZaduzenja";
            // 
            // btnNalozi
            // 
            this.btnNalozi.Location = new System.Drawing.Point(316, 7);
            this.btnNalozi.Size = new System.Drawing.Size(120, 23);
            this.btnNalozi.Text = "Pošalji naloge";
            this.btnNalozi.UseVisualStyleBackColor = true;
            this.btnNalozi.Click += new System.EventHandler(this.btnNalozi_Click);
            this.btnNalozi.Name = "btnNalozi";
            // 
            // btnPartneri
            // 
            this.btnPartneri.Location = new System.Drawing.Point(442, 7);
            this.btnPartneri.Size = new System.Drawing.Size(90, 23);
            this.btnPartneri.Text = "Partneri";
            this.btnPartneri.UseVisualStyleBackColor = true;
            this.btnPartneri.Click += new System.EventHandler(this.btnPartneri_Click);
            this.btnPartneri.Name = "btnPartneri";
            // 
            // txtPoruke
            // 
            this.txtPoruke.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtPoruke.Multiline = true;
            this.txtPoruke.ReadOnly = true;
            this.txtPoruke.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtPoruke.Name = "txtPoruke";
            // 
            // FormTkClient
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(640, 400);
            this.Controls.Add(this.txtPoruke);
            this.Controls.Add(this.panel1);
            this.Name = "FormTkClient";
            this.Text = "Slanje podataka";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DateTimePicker dtOdDatuma;
        private System.Windows.Forms.Button btnZaduzenja;
        private System.Windows.Forms.Button btnNalozi;
        private System.Windows.Forms.Button btnPartneri;
        private System.Windows.Forms.TextBox txtPoruke;
    }
}
