namespace Norvovik.View
{
    partial class FormFiskalizacijaLista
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormFiskalizacijaLista));
            this.panel1 = new System.Windows.Forms.Panel();
            this.chkVeceOdDatuma = new System.Windows.Forms.CheckBox();
            this.btnEmail = new System.Windows.Forms.Button();
            this.btnStampa = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.partnerTextBox = new System.Windows.Forms.TextBox();
            this.btnFiskalizuj = new System.Windows.Forms.Button();
            this.btnPrikaz = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.datumTextBox = new System.Windows.Forms.TextBox();
            this.flexFakture = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexFakture)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.chkVeceOdDatuma);
            this.panel1.Controls.Add(this.btnEmail);
            this.panel1.Controls.Add(this.btnStampa);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.partnerTextBox);
            this.panel1.Controls.Add(this.btnFiskalizuj);
            this.panel1.Controls.Add(this.btnPrikaz);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.datumTextBox);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(862, 40);
            this.panel1.TabIndex = 0;
            // 
            // chkVeceOdDatuma
            // 
            this.chkVeceOdDatuma.AutoSize = true;
            this.chkVeceOdDatuma.Location = new System.Drawing.Point(165, 15);
            this.chkVeceOdDatuma.Name = "chkVeceOdDatuma";
            this.chkVeceOdDatuma.Size = new System.Drawing.Size(66, 17);
            this.chkVeceOdDatuma.TabIndex = 9;
            this.chkVeceOdDatuma.Text = "do danas";
            this.toolTip1.SetToolTip(this.chkVeceOdDatuma, "Prikaži račune od ovog datuma do danas");
            this.chkVeceOdDatuma.UseVisualStyleBackColor = true;
            // 
            // btnEmail
            // 
            this.btnEmail.DataBindings.Add(new System.Windows.Forms.Binding("Visible", global::Norvovik.Properties.Settings.Default, "emailSlanje", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.btnEmail.DialogResult = System.Windows.Forms.DialogResult.Ignore;
            this.btnEmail.Location = new System.Drawing.Point(698, 9);
            this.btnEmail.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btnEmail.Name = "btnEmail";
            this.btnEmail.Size = new System.Drawing.Size(66, 29);
            this.btnEmail.TabIndex = 8;
            this.btnEmail.Text = "Email";
            this.toolTip1.SetToolTip(this.btnEmail, "Pošalji na email sve selektovane račune");
            this.btnEmail.UseVisualStyleBackColor = true;
            this.btnEmail.Visible = global::Norvovik.Properties.Settings.Default.emailSlanje;
            // 
            // btnStampa
            // 
            this.btnStampa.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnStampa.Location = new System.Drawing.Point(628, 9);
            this.btnStampa.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btnStampa.Name = "btnStampa";
            this.btnStampa.Size = new System.Drawing.Size(66, 29);
            this.btnStampa.TabIndex = 7;
            this.btnStampa.Text = "Stam&pa";
            this.toolTip1.SetToolTip(this.btnStampa, "Štampaj sve selektovane račune");
            this.btnStampa.UseVisualStyleBackColor = true;
            this.btnStampa.Visible = false;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(781, 8);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(73, 29);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Izlaz";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(240, 17);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(60, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Kupac šifra";
            // 
            // partnerTextBox
            // 
            this.partnerTextBox.Location = new System.Drawing.Point(304, 14);
            this.partnerTextBox.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.partnerTextBox.Name = "partnerTextBox";
            this.partnerTextBox.Size = new System.Drawing.Size(56, 20);
            this.partnerTextBox.TabIndex = 4;
            // 
            // btnFiskalizuj
            // 
            this.btnFiskalizuj.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.btnFiskalizuj.Location = new System.Drawing.Point(463, 8);
            this.btnFiskalizuj.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btnFiskalizuj.Name = "btnFiskalizuj";
            this.btnFiskalizuj.Size = new System.Drawing.Size(161, 29);
            this.btnFiskalizuj.TabIndex = 3;
            this.btnFiskalizuj.Text = "&Fiskalizuj Sve Selektovane";
            this.toolTip1.SetToolTip(this.btnFiskalizuj, "Fiskalizuj sve selektovane račune");
            this.btnFiskalizuj.UseVisualStyleBackColor = true;
            this.btnFiskalizuj.Click += new System.EventHandler(this.btnFiskalizuj_Click);
            // 
            // btnPrikaz
            // 
            this.btnPrikaz.Location = new System.Drawing.Point(386, 8);
            this.btnPrikaz.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btnPrikaz.Name = "btnPrikaz";
            this.btnPrikaz.Size = new System.Drawing.Size(73, 29);
            this.btnPrikaz.TabIndex = 2;
            this.btnPrikaz.Text = "Prikaz";
            this.btnPrikaz.UseVisualStyleBackColor = true;
            this.btnPrikaz.Click += new System.EventHandler(this.btnPrikaz_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 16);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(79, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Datum Računa";
            // 
            // datumTextBox
            // 
            this.datumTextBox.Location = new System.Drawing.Point(90, 14);
            this.datumTextBox.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.datumTextBox.Name = "datumTextBox";
            this.datumTextBox.Size = new System.Drawing.Size(70, 20);
            this.datumTextBox.TabIndex = 0;
            this.datumTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.datumTextBox_Validating);
            // 
            // flexFakture
            // 
            this.flexFakture.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flexFakture.AutoGenerateColumns = false;
            this.flexFakture.ColumnInfo = resources.GetString("flexFakture.ColumnInfo");
            this.flexFakture.Location = new System.Drawing.Point(8, 44);
            this.flexFakture.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.flexFakture.Name = "flexFakture";
            this.flexFakture.Size = new System.Drawing.Size(847, 311);
            this.flexFakture.TabIndex = 1;
            this.flexFakture.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flexFakture_AfterEdit);
            this.flexFakture.Click += new System.EventHandler(this.flexFakture_Click);
            // 
            // FormFiskalizacijaLista
            // 
            this.AcceptButton = this.btnPrikaz;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(862, 361);
            this.Controls.Add(this.flexFakture);
            this.Controls.Add(this.panel1);
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.Name = "FormFiskalizacijaLista";
            this.Text = "Fiskalizacija Više Faktura";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexFakture)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel1;
        private C1.Win.C1FlexGrid.C1FlexGrid flexFakture;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox datumTextBox;
        private System.Windows.Forms.Button btnFiskalizuj;
        private System.Windows.Forms.Button btnPrikaz;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox partnerTextBox;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnEmail;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button btnStampa;
        private System.Windows.Forms.CheckBox chkVeceOdDatuma;
    }
}
