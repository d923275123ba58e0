namespace Norvovik.View
{
    partial class FormObjektiTrazi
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormObjektiTrazi));
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtNaziv = new System.Windows.Forms.TextBox();
            this.txtSifra = new System.Windows.Forms.TextBox();
            this.flexObjekti = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexObjekti)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.txtNaziv);
            this.panel1.Controls.Add(this.txtSifra);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(670, 44);
            this.panel1.TabIndex = 0;
            // 
            // txtNaziv
            // 
            this.txtNaziv.Location = new System.Drawing.Point(160, 12);
            this.txtNaziv.Name = "txtNaziv";
            this.txtNaziv.Size = new System.Drawing.Size(381, 20);
            this.txtNaziv.TabIndex = 2;
            this.txtNaziv.TextChanged += new System.EventHandler(this.txtNaziv_TextChanged);
            this.txtNaziv.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNaziv_KeyDown);
            // 
            // txtSifra
            // 
            this.txtSifra.Location = new System.Drawing.Point(43, 12);
            this.txtSifra.Name = "txtSifra";
            this.txtSifra.Size = new System.Drawing.Size(100, 20);
            this.txtSifra.TabIndex = 1;
            this.txtSifra.TextChanged += new System.EventHandler(this.txtSifra_TextChanged);
            this.txtSifra.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSifra_KeyDown);
            // 
            // flexObjekti
            // 
            this.flexObjekti.AllowEditing = false;
            this.flexObjekti.AllowFiltering = true;
            this.flexObjekti.AutoGenerateColumns = false;
            this.flexObjekti.AutoSearch = C1.Win.C1FlexGrid.AutoSearchEnum.FromCursor;
            this.flexObjekti.ColumnInfo = resources.GetString("flexObjekti.ColumnInfo");
            this.flexObjekti.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flexObjekti.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.flexObjekti.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.None;
            this.flexObjekti.Location = new System.Drawing.Point(0, 44);
            this.flexObjekti.Margin = new System.Windows.Forms.Padding(2);
            this.flexObjekti.Name = "flexObjekti";
            this.flexObjekti.Size = new System.Drawing.Size(670, 469);
            this.flexObjekti.StyleInfo = resources.GetString("flexObjekti.StyleInfo");
            this.flexObjekti.TabIndex = 2;
            this.flexObjekti.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.Office2010Black;
            this.flexObjekti.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.flexKonta_PreviewKeyDown);
            // 
            // FormObjektiTrazi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(670, 513);
            this.Controls.Add(this.flexObjekti);
            this.Controls.Add(this.panel1);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "FormObjektiTrazi";
            this.Text = "Objekti Traži";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexObjekti)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel1;
        private C1.Win.C1FlexGrid.C1FlexGrid flexObjekti;
        private System.Windows.Forms.TextBox txtNaziv;
        private System.Windows.Forms.TextBox txtSifra;
    }
}
