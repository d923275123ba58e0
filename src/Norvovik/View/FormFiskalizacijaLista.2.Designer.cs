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
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1293, 62);
            this.panel1.TabIndex = 0;
            // 
            // chkVeceOdDatuma
            // 
            this.chkVeceOdDatuma.AutoSize = true;
            this.chkVeceOdDatuma.Location = new System.Drawing.Point(286, 23);
            this.chkVeceOdDatuma.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.chkVeceOdDatuma.Name = "chkVeceOdDatuma";
            this.chkVeceOdDatuma.Size = new System.Drawing.Size(44, 24);
            this.chkVeceOdDatuma.TabIndex = 9;
            this.chkVeceOdDatuma.Text = ">";
            this.toolTip1.SetToolTip(this.chkVeceOdDatuma, "Od Datuma");
            this.chkVeceOdDatuma.UseVisualStyleBackColor = true;
            // 
            // btnEmail
            // 
            this.btnEmail.DialogResult = System.Windows.Forms.DialogResult.Ignore;
            this.btnEmail.Location = new System.Drawing.Point(1047, 14);
            this.btnEmail.Name = "btnEmail";
            this.btnEmail.Size = new System.Drawing.Size(99, 45);
            this.btnEmail.TabIndex = 8;
            this.btnEmail.Text = "Email";
            this.toolTip1.SetToolTip(this.btnEmail, "Pošalji na email sve selektovane račune");
            this.btnEmail.UseVisualStyleBackColor = true;
            this.btnEmail.Visible = false;
            // 
            // btnStampa
            // 
            this.btnStampa.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnStampa.Location = new System.Drawing.Point(942, 14);
            this.btnStampa.Name = "btnStampa";
            this.btnStampa.Size = new System.Drawing.Size(99, 45);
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
            this.btnCancel.Location = new System.Drawing.Point(1172, 12);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(110, 45);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Izlaz";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(348, 26);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(88, 20);
            this.label2.TabIndex = 5;
            this.label2.Text = "Kupac šifra";
            // 
            // partnerTextBox
            // 
            this.partnerTextBox.Location = new System.Drawing.Point(444, 22);
            this.partnerTextBox.Name = "partnerTextBox";
            this.partnerTextBox.Size = new System.Drawing.Size(82, 26);
            this.partnerTextBox.TabIndex = 4;
            // 
            // btnFiskalizuj
            // 
            this.btnFiskalizuj.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.btnFiskalizuj.Location = new System.Drawing.Point(694, 12);
            this.btnFiskalizuj.Name = "btnFiskalizuj";
            this.btnFiskalizuj.Size = new System.Drawing.Size(242, 45);
            this.btnFiskalizuj.TabIndex = 3;
            this.btnFiskalizuj.Text = "&Fiskalizuj Sve Selektovane";
            this.toolTip1.SetToolTip(this.btnFiskalizuj, "Fiskalizuj sve selektovane račune");
            this.btnFiskalizuj.UseVisualStyleBackColor = true;
            this.btnFiskalizuj.Click += new System.EventHandler(this.btnFiskalizuj_Click);
            // 
            // btnPrikaz
            // 
            this.btnPrikaz.Location = new System.Drawing.Point(579, 12);
            this.btnPrikaz.Name = "btnPrikaz";
            this.btnPrikaz.Size = new System.Drawing.Size(110, 45);
            this.btnPrikaz.TabIndex = 2;
            this.btnPrikaz.Text = "Prikaz";
            this.btnPrikaz.UseVisualStyleBackColor = true;
            this.btnPrikaz.Click += new System.EventHandler(this.btnPrikaz_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(51, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(117, 20);
            this.label1.TabIndex = 1;
            this.label1.Text = "Datum Računa";
            // 
            // datumTextBox
            // 
            this.datumTextBox.Location = new System.Drawing.Point(174, 22);
            this.datumTextBox.Name = "datumTextBox";
            this.datumTextBox.Size = new System.Drawing.Size(103, 26);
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
            this.flexFakture.Location = new System.Drawing.Point(12, 68);
            this.flexFakture.Name = "flexFakture";
            this.flexFakture.Size = new System.Drawing.Size(1268, 476);
            this.flexFakture.TabIndex = 1;
            this.flexFakture.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flexFakture_AfterEdit);
            this.flexFakture.Click += new System.EventHandler(this.flexFakture_Click);
            // 
            // FormFiskalizacijaLista
            // 
            this.AcceptButton = this.btnPrikaz;
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(1293, 555);
            this.Controls.Add(this.flexFakture);
            this.Controls.Add(this.panel1);
            this.KeyPreview = true;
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
