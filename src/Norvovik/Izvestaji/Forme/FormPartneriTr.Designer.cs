namespace Norvovik.Izvestaji.Forme
{
    partial class FormPartneriTr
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
            this.grdPartneri = new System.Windows.Forms.DataGridView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnOdustani = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.grdPartneri)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // grdPartneri
            // 
            this.grdPartneri.AllowUserToAddRows = false;
            this.grdPartneri.AllowUserToDeleteRows = false;
            this.grdPartneri.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.grdPartneri.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdPartneri.Location = new System.Drawing.Point(0, 0);
            this.grdPartneri.MultiSelect = false;
            this.grdPartneri.Name = "grdPartneri";
            this.grdPartneri.ReadOnly = true;
            this.grdPartneri.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grdPartneri.Size = new System.Drawing.Size(634, 371);
            this.grdPartneri.TabIndex = 0;
            this.grdPartneri.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdPartneri_CellDoubleClick);
            this.grdPartneri.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grdPartneri_KeyDown);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnOk);
            this.panel1.Controls.Add(this.btnOdustani);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 371);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(634, 40);
            this.panel1.TabIndex = 1;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(452, 7);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(80, 26);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "U redu";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnOdustani
            // 
            this.btnOdustani.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnOdustani.Location = new System.Drawing.Point(542, 7);
            this.btnOdustani.Name = "btnOdustani";
            this.btnOdustani.Size = new System.Drawing.Size(80, 26);
            this.btnOdustani.TabIndex = 1;
            this.btnOdustani.Text = "Odustani";
            this.btnOdustani.UseVisualStyleBackColor = true;
            // 
            // FormPartneriTr
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnOdustani;
            this.ClientSize = new System.Drawing.Size(634, 411);
            this.Controls.Add(this.grdPartneri);
            this.Controls.Add(this.panel1);
            this.MinimizeBox = false;
            this.Name = "FormPartneriTr";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Izbor kupca";
            ((System.ComponentModel.ISupportInitialize)(this.grdPartneri)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.DataGridView grdPartneri;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnOdustani;
    }
}
