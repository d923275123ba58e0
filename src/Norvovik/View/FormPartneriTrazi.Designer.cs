namespace Norvovik.View
{
    partial class FormPartneriTrazi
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPartneriTrazi));
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnIzmena = new System.Windows.Forms.Button();
            this.btnNovi = new System.Windows.Forms.Button();
            this.chkFilter = new System.Windows.Forms.CheckBox();
            this.lblPib = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblNaziv = new System.Windows.Forms.Label();
            this.textBoxPib = new System.Windows.Forms.TextBox();
            this.txtNaziv = new System.Windows.Forms.TextBox();
            this.txtPartner = new System.Windows.Forms.TextBox();
            this.flex = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnSelektuj = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flex)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnSelektuj);
            this.panel1.Controls.Add(this.btnIzmena);
            this.panel1.Controls.Add(this.btnNovi);
            this.panel1.Controls.Add(this.chkFilter);
            this.panel1.Controls.Add(this.lblPib);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.lblNaziv);
            this.panel1.Controls.Add(this.textBoxPib);
            this.panel1.Controls.Add(this.txtNaziv);
            this.panel1.Controls.Add(this.txtPartner);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(746, 67);
            this.panel1.TabIndex = 0;
            // 
            // btnIzmena
            // 
            this.btnIzmena.Location = new System.Drawing.Point(695, 20);
            this.btnIzmena.Name = "btnIzmena";
            this.btnIzmena.Size = new System.Drawing.Size(39, 35);
            this.btnIzmena.TabIndex = 8;
            this.btnIzmena.Text = "...";
            this.toolTip1.SetToolTip(this.btnIzmena, "Izmena selektovanog partnera");
            this.btnIzmena.UseVisualStyleBackColor = true;
            this.btnIzmena.Click += new System.EventHandler(this.btnIzmena_Click);
            // 
            // btnNovi
            // 
            this.btnNovi.Location = new System.Drawing.Point(650, 20);
            this.btnNovi.Name = "btnNovi";
            this.btnNovi.Size = new System.Drawing.Size(39, 35);
            this.btnNovi.TabIndex = 7;
            this.btnNovi.Text = "+";
            this.toolTip1.SetToolTip(this.btnNovi, "Unos novog partnera");
            this.btnNovi.UseVisualStyleBackColor = true;
            this.btnNovi.Click += new System.EventHandler(this.btnNovi_Click);
            // 
            // chkFilter
            // 
            this.chkFilter.AutoSize = true;
            this.chkFilter.Location = new System.Drawing.Point(477, 50);
            this.chkFilter.Name = "chkFilter";
            this.chkFilter.Size = new System.Drawing.Size(48, 17);
            this.chkFilter.TabIndex = 6;
            this.chkFilter.TabStop = false;
            this.chkFilter.Text = "&Filter";
            this.toolTip1.SetToolTip(this.chkFilter, "Filtritaj naziv - prikaži samo partnere koji sadrže uneti naziv");
            this.chkFilter.UseVisualStyleBackColor = true;
            // 
            // lblPib
            // 
            this.lblPib.Location = new System.Drawing.Point(474, 10);
            this.lblPib.Name = "lblPib";
            this.lblPib.Size = new System.Drawing.Size(138, 16);
            this.lblPib.TabIndex = 5;
            this.lblPib.Text = "Pib:";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(41, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(81, 16);
            this.label1.TabIndex = 4;
            this.label1.Text = "Partner";
            // 
            // lblNaziv
            // 
            this.lblNaziv.Location = new System.Drawing.Point(128, 10);
            this.lblNaziv.Name = "lblNaziv";
            this.lblNaziv.Size = new System.Drawing.Size(334, 15);
            this.lblNaziv.TabIndex = 3;
            this.lblNaziv.Text = "Naziv";
            // 
            // textBoxPib
            // 
            this.textBoxPib.Location = new System.Drawing.Point(477, 28);
            this.textBoxPib.Name = "textBoxPib";
            this.textBoxPib.Size = new System.Drawing.Size(93, 20);
            this.textBoxPib.TabIndex = 2;
            this.textBoxPib.TextChanged += new System.EventHandler(this.TextBoxPib_TextChanged);
            this.textBoxPib.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TextBoxPib_KeyUp);
            // 
            // txtNaziv
            // 
            this.txtNaziv.Location = new System.Drawing.Point(128, 28);
            this.txtNaziv.Name = "txtNaziv";
            this.txtNaziv.Size = new System.Drawing.Size(334, 20);
            this.txtNaziv.TabIndex = 1;
            this.txtNaziv.TextChanged += new System.EventHandler(this.Naziv_TextChanged);
            this.txtNaziv.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Naziv_KeyUp);
            // 
            // txtPartner
            // 
            this.txtPartner.Location = new System.Drawing.Point(44, 28);
            this.txtPartner.Name = "txtPartner";
            this.txtPartner.Size = new System.Drawing.Size(78, 20);
            this.txtPartner.TabIndex = 0;
            this.txtPartner.TextChanged += new System.EventHandler(this.Partner_TextChanged);
            this.txtPartner.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Partner_KeyUp);
            // 
            // flex
            // 
            this.flex.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flex.AllowEditing = false;
            this.flex.AllowFiltering = true;
            this.flex.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flex.AutoGenerateColumns = false;
            this.flex.AutoSearch = C1.Win.C1FlexGrid.AutoSearchEnum.FromCursor;
            this.flex.ColumnInfo = resources.GetString("flex.ColumnInfo");
            this.flex.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.flex.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.None;
            this.flex.Location = new System.Drawing.Point(0, 71);
            this.flex.Margin = new System.Windows.Forms.Padding(2);
            this.flex.Name = "flex";
            this.flex.Size = new System.Drawing.Size(746, 442);
            this.flex.StyleInfo = resources.GetString("flex.StyleInfo");
            this.flex.TabIndex = 3;
            this.flex.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.Office2010Black;
            this.flex.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.flexKonta_PreviewKeyDown);
            // 
            // btnSelektuj
            // 
            this.btnSelektuj.Location = new System.Drawing.Point(576, 20);
            this.btnSelektuj.Name = "btnSelektuj";
            this.btnSelektuj.Size = new System.Drawing.Size(68, 35);
            this.btnSelektuj.TabIndex = 9;
            this.btnSelektuj.Text = "Selektuj";
            this.toolTip1.SetToolTip(this.btnSelektuj, "Selektuj partnera i zatvori formu");
            this.btnSelektuj.UseVisualStyleBackColor = true;
            this.btnSelektuj.Click += new System.EventHandler(this.btnSelektuj_Click);
            // 
            // FormPartneriTrazi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(746, 513);
            this.Controls.Add(this.flex);
            this.Controls.Add(this.panel1);
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "FormPartneriTrazi";
            this.Text = "Dobavljači Traženje";
            this.Load += new System.EventHandler(this.FormPartneriTrazi_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flex)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel1;
        private C1.Win.C1FlexGrid.C1FlexGrid flex;
        private System.Windows.Forms.TextBox txtNaziv;
        private System.Windows.Forms.TextBox txtPartner;
        private System.Windows.Forms.TextBox textBoxPib;
        private System.Windows.Forms.Label lblNaziv;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblPib;
        private System.Windows.Forms.CheckBox chkFilter;
        private System.Windows.Forms.Button btnIzmena;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button btnNovi;
        private System.Windows.Forms.Button btnSelektuj;
    }
}
