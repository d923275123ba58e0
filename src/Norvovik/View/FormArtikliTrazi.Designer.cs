namespace Norvovik.View
{
    partial class FormArtikliTrazi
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormArtikliTrazi));
            this.panel1 = new System.Windows.Forms.Panel();
            this.flexArtikli = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.txtNaziv = new System.Windows.Forms.TextBox();
            this.txtSifra = new System.Windows.Forms.TextBox();
            this.txtBarkod = new System.Windows.Forms.TextBox();
            this.txtArtikal = new System.Windows.Forms.TextBox();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexArtikli)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.txtArtikal);
            this.panel1.Controls.Add(this.txtBarkod);
            this.panel1.Controls.Add(this.txtNaziv);
            this.panel1.Controls.Add(this.txtSifra);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(863, 44);
            this.panel1.TabIndex = 0;
            // 
            // flexArtikli
            // 
            this.flexArtikli.AllowEditing = false;
            this.flexArtikli.AllowFiltering = true;
            this.flexArtikli.AutoGenerateColumns = false;
            this.flexArtikli.AutoSearch = C1.Win.C1FlexGrid.AutoSearchEnum.FromCursor;
            this.flexArtikli.ColumnInfo = resources.GetString("flexArtikli.ColumnInfo");
            this.flexArtikli.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flexArtikli.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.flexArtikli.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.None;
            this.flexArtikli.Location = new System.Drawing.Point(0, 44);
            this.flexArtikli.Margin = new System.Windows.Forms.Padding(2);
            this.flexArtikli.Name = "flexArtikli";
            this.flexArtikli.Size = new System.Drawing.Size(863, 469);
            this.flexArtikli.StyleInfo = resources.GetString("flexArtikli.StyleInfo");
            this.flexArtikli.TabIndex = 5;
            this.flexArtikli.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.Office2010Black;
            this.flexArtikli.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.flexKonta_PreviewKeyDown);
            // 
            // txtNaziv
            // 
            this.txtNaziv.Location = new System.Drawing.Point(162, 12);
            this.txtNaziv.Name = "txtNaziv";
            this.txtNaziv.Size = new System.Drawing.Size(381, 20);
            this.txtNaziv.TabIndex = 1;
            this.txtNaziv.TextChanged += new System.EventHandler(this.txtNaziv_TextChanged);
            this.txtNaziv.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNaziv_KeyDown);
            // 
            // txtSifra
            // 
            this.txtSifra.Location = new System.Drawing.Point(45, 12);
            this.txtSifra.Name = "txtSifra";
            this.txtSifra.Size = new System.Drawing.Size(100, 20);
            this.txtSifra.TabIndex = 4;
            this.txtSifra.TextChanged += new System.EventHandler(this.txtSifra_TextChanged);
            this.txtSifra.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSifra_KeyDown);
            // 
            // txtBarkod
            // 
            this.txtBarkod.Location = new System.Drawing.Point(640, 12);
            this.txtBarkod.Name = "txtBarkod";
            this.txtBarkod.Size = new System.Drawing.Size(120, 20);
            this.txtBarkod.TabIndex = 3;
            this.txtBarkod.TextChanged += new System.EventHandler(this.txtBarkod_TextChanged);
            // 
            // txtArtikal
            // 
            this.txtArtikal.Location = new System.Drawing.Point(549, 12);
            this.txtArtikal.Name = "txtArtikal";
            this.txtArtikal.Size = new System.Drawing.Size(85, 20);
            this.txtArtikal.TabIndex = 2;
            this.txtArtikal.TextChanged += new System.EventHandler(this.txtArtikal_TextChanged);
            this.txtArtikal.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtArtikal_KeyDown);
            // 
            // FormArtikliTrazi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(863, 513);
            this.Controls.Add(this.flexArtikli);
            this.Controls.Add(this.panel1);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "FormArtikliTrazi";
            this.Text = "Artikli Traženje";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexArtikli)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel1;
        private C1.Win.C1FlexGrid.C1FlexGrid flexArtikli;
        private System.Windows.Forms.TextBox txtBarkod;
        private System.Windows.Forms.TextBox txtNaziv;
        private System.Windows.Forms.TextBox txtSifra;
        private System.Windows.Forms.TextBox txtArtikal;
    }
}
