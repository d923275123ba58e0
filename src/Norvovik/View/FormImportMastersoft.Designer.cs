using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Norvovik.View;

partial class FormImportMastersoft
{
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormImportMastersoft));
            flexResult = new C1.Win.C1FlexGrid.C1FlexGrid();
            toolTip1 = new ToolTip(components);
            btnImportSve = new Button();
            btnPrepisFirme = new Button();
            btnPartneri = new Button();
            btnKonta = new Button();
            btnArtikli = new Button();
            btnRadnici = new Button();
            btnGk = new Button();
            dockingTabImport = new C1.Win.C1Command.C1DockingTab();
            tabImport = new C1.Win.C1Command.C1DockingTabPage();
            lblProgres = new Label();
            progressBar1 = new ProgressBar();
            txtPassword = new TextBox();
            label4 = new Label();
            btnOtvoriFajl = new Button();
            txtMastersoftBaza = new TextBox();
            label1 = new Label();
            txtGodina = new TextBox();
            label3 = new Label();
            txtPutanja = new TextBox();
            label2 = new Label();
            bindingSource1 = new BindingSource(components);
            ((ISupportInitialize)flexResult).BeginInit();
            ((ISupportInitialize)dockingTabImport).BeginInit();
            ((Control)dockingTabImport).SuspendLayout();
            ((Control)tabImport).SuspendLayout();
            ((ISupportInitialize)bindingSource1).BeginInit();
            SuspendLayout();
            // 
            // flexResult
            // 
            flexResult.AllowEditing = false;
            flexResult.AllowFiltering = true;
            flexResult.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            flexResult.ColumnInfo = "10,1,0,0,0,95,Columns:";
            flexResult.Font = new Font("Arial", 8.25F);
            flexResult.Location = new Point(24, 197);
            flexResult.Margin = new Padding(4, 5, 4, 5);
            flexResult.Name = "flexResult";
            flexResult.Rows.DefaultSize = 19;
            flexResult.Size = new Size(1410, 459);
            flexResult.StyleInfo = resources.GetString("flexResult.StyleInfo");
            flexResult.TabIndex = 5;
            flexResult.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.Custom;
            // 
            // btnImportSve
            // 
            btnImportSve.Enabled = false;
            btnImportSve.Location = new Point(825, 72);
            btnImportSve.Margin = new Padding(4, 5, 4, 5);
            btnImportSve.Name = "btnImportSve";
            btnImportSve.Size = new Size(182, 46);
            btnImportSve.TabIndex = 13;
            btnImportSve.Text = "Kreiraj NORVOVIK baze";
            toolTip1.SetToolTip(btnImportSve, "Kreiraj baze za velritec i plate");
            btnImportSve.UseVisualStyleBackColor = true;
            btnImportSve.Click += btnImportSve_Click;
            // 
            // btnPrepisFirme
            // 
            btnPrepisFirme.Enabled = false;
            btnPrepisFirme.Location = new Point(825, 17);
            btnPrepisFirme.Margin = new Padding(4, 5, 4, 5);
            btnPrepisFirme.Name = "btnPrepisFirme";
            btnPrepisFirme.Size = new Size(182, 46);
            btnPrepisFirme.TabIndex = 21;
            btnPrepisFirme.Text = "Prepis Firme";
            toolTip1.SetToolTip(btnPrepisFirme, "Prepiši sve firme u tabelu firma");
            btnPrepisFirme.UseVisualStyleBackColor = true;
            btnPrepisFirme.Click += btnPrepisFirme_Click;
            // 
            // btnPartneri
            // 
            btnPartneri.Enabled = false;
            btnPartneri.Location = new Point(1058, 15);
            btnPartneri.Margin = new Padding(4, 5, 4, 5);
            btnPartneri.Name = "btnPartneri";
            btnPartneri.Size = new Size(152, 46);
            btnPartneri.TabIndex = 22;
            btnPartneri.Text = "Prepis Partnera";
            toolTip1.SetToolTip(btnPartneri, "Prepiši sve poslovne partnere");
            btnPartneri.UseVisualStyleBackColor = true;
            btnPartneri.Click += btnPartneri_Click;
            // 
            // btnKonta
            // 
            btnKonta.Enabled = false;
            btnKonta.Location = new Point(1058, 72);
            btnKonta.Margin = new Padding(4, 5, 4, 5);
            btnKonta.Name = "btnKonta";
            btnKonta.Size = new Size(152, 46);
            btnKonta.TabIndex = 23;
            btnKonta.Text = "Prepis Konta";
            toolTip1.SetToolTip(btnKonta, "Prepiši sva konta iz kontnog plana");
            btnKonta.UseVisualStyleBackColor = true;
            btnKonta.Click += btnKonta_Click;
            // 
            // btnArtikli
            // 
            btnArtikli.Enabled = false;
            btnArtikli.Location = new Point(1216, 15);
            btnArtikli.Margin = new Padding(4, 5, 4, 5);
            btnArtikli.Name = "btnArtikli";
            btnArtikli.Size = new Size(152, 46);
            btnArtikli.TabIndex = 24;
            btnArtikli.Text = "Prepis Artikala";
            toolTip1.SetToolTip(btnArtikli, "Prepiši sve Artikle");
            btnArtikli.UseVisualStyleBackColor = true;
            btnArtikli.Click += btnArtikli_Click;
            // 
            // btnRadnici
            // 
            btnRadnici.Enabled = false;
            btnRadnici.Location = new Point(1216, 72);
            btnRadnici.Margin = new Padding(4, 5, 4, 5);
            btnRadnici.Name = "btnRadnici";
            btnRadnici.Size = new Size(152, 46);
            btnRadnici.TabIndex = 25;
            btnRadnici.Text = "Prepis Radnika";
            toolTip1.SetToolTip(btnRadnici, "Prepiši sve radnike u baze za plate");
            btnRadnici.UseVisualStyleBackColor = true;
            btnRadnici.Click += btnRadnici_Click;
            // 
            // btnGk
            // 
            btnGk.Enabled = false;
            btnGk.Location = new Point(1377, 17);
            btnGk.Margin = new Padding(4, 5, 4, 5);
            btnGk.Name = "btnGk";
            btnGk.Size = new Size(152, 46);
            btnGk.TabIndex = 26;
            btnGk.Text = "Glavna Knjiga";
            toolTip1.SetToolTip(btnGk, "Prepiši glavnu knjigu za selektovanu firmu ili za sve firme");
            btnGk.UseVisualStyleBackColor = true;
            btnGk.Click += btnGk_Click;
            // 
            // dockingTabImport
            // 
            ((Control)dockingTabImport).Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            ((Control)dockingTabImport).Controls.Add(tabImport);
            ((Control)dockingTabImport).Location = new Point(18, 18);
            ((Control)dockingTabImport).Margin = new Padding(4, 5, 4, 5);
            ((Control)dockingTabImport).Name = "dockingTabImport";
            ((Control)dockingTabImport).Size = new Size(1443, 725);
            ((Control)dockingTabImport).TabIndex = 12;
            dockingTabImport.TabsSpacing = 5;
            dockingTabImport.VisualStyle = (C1.Win.C1Command.VisualStyle)3;
            dockingTabImport.VisualStyleBase = (C1.Win.C1Command.VisualStyle)3;
            // 
            // tabImport
            // 
            tabImport.Controls.Add(lblProgres);
            tabImport.Controls.Add(progressBar1);
            tabImport.Controls.Add(txtPassword);
            tabImport.Controls.Add(label4);
            tabImport.Controls.Add(btnOtvoriFajl);
            tabImport.Controls.Add(btnGk);
            tabImport.Controls.Add(btnRadnici);
            tabImport.Controls.Add(btnArtikli);
            tabImport.Controls.Add(btnKonta);
            tabImport.Controls.Add(btnPartneri);
            tabImport.Controls.Add(btnPrepisFirme);
            tabImport.Controls.Add(txtMastersoftBaza);
            tabImport.Controls.Add(label1);
            tabImport.Controls.Add(txtGodina);
            tabImport.Controls.Add(label3);
            tabImport.Controls.Add(txtPutanja);
            tabImport.Controls.Add(label2);
            tabImport.Controls.Add(btnImportSve);
            tabImport.Controls.Add(flexResult);
            tabImport.Location = new Point(1, 30);
            tabImport.Name = "tabImport";
            tabImport.Size = new Size(1441, 694);
            tabImport.TabIndex = 969;
            tabImport.Text = "Importer";
            // 
            // lblProgres
            // 
            lblProgres.Location = new Point(829, 127);
            lblProgres.Name = "lblProgres";
            lblProgres.Size = new Size(539, 60);
            lblProgres.TabIndex = 31;
            lblProgres.Text = ".";
            // 
            // progressBar1
            // 
            progressBar1.Dock = DockStyle.Bottom;
            progressBar1.Location = new Point(0, 664);
            progressBar1.Name = "progressBar1";
            progressBar1.Size = new Size(1441, 30);
            progressBar1.TabIndex = 30;
            progressBar1.Visible = false;
            // 
            // txtPassword
            // 
            txtPassword.Location = new Point(214, 152);
            txtPassword.Margin = new Padding(4, 5, 4, 5);
            txtPassword.Name = "txtPassword";
            txtPassword.PasswordChar = '*';
            txtPassword.Size = new Size(222, 26);
            txtPassword.TabIndex = 28;
            txtPassword.Text = "CHANGE_ME";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new Point(26, 158);
            label4.Margin = new Padding(4, 0, 4, 0);
            label4.Name = "label4";
            label4.Size = new Size(157, 20);
            label4.TabIndex = 29;
            label4.Text = "Mastersoft password";
            // 
            // btnOtvoriFajl
            // 
            btnOtvoriFajl.Location = new Point(776, 109);
            btnOtvoriFajl.Margin = new Padding(4, 5, 4, 5);
            btnOtvoriFajl.Name = "btnOtvoriFajl";
            btnOtvoriFajl.Size = new Size(40, 35);
            btnOtvoriFajl.TabIndex = 27;
            btnOtvoriFajl.Text = "...";
            btnOtvoriFajl.UseVisualStyleBackColor = true;
            btnOtvoriFajl.Click += btnOtvoriFajl_Click;
            // 
            // txtMastersoftBaza
            // 
            txtMastersoftBaza.Location = new Point(214, 112);
            txtMastersoftBaza.Margin = new Padding(4, 5, 4, 5);
            txtMastersoftBaza.Name = "txtMastersoftBaza";
            txtMastersoftBaza.Size = new Size(562, 26);
            txtMastersoftBaza.TabIndex = 19;
            txtMastersoftBaza.TextChanged += txtMastersoftBaza_TextChanged;
            txtMastersoftBaza.Validating += txtMastersoftBaza_Validating;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(26, 118);
            label1.Margin = new Padding(4, 0, 4, 0);
            label1.Name = "label1";
            label1.Size = new Size(124, 20);
            label1.TabIndex = 20;
            label1.Text = "Mastersoft baza";
            // 
            // txtGodina
            // 
            txtGodina.Location = new Point(214, 72);
            txtGodina.Margin = new Padding(4, 5, 4, 5);
            txtGodina.MaxLength = 4;
            txtGodina.Name = "txtGodina";
            txtGodina.Size = new Size(62, 26);
            txtGodina.TabIndex = 18;
            txtGodina.Text = "2023";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(26, 72);
            label3.Margin = new Padding(4, 0, 4, 0);
            label3.Name = "label3";
            label3.Size = new Size(61, 20);
            label3.TabIndex = 17;
            label3.Text = "Godina";
            // 
            // txtPutanja
            // 
            txtPutanja.Location = new Point(214, 26);
            txtPutanja.Margin = new Padding(4, 5, 4, 5);
            txtPutanja.Name = "txtPutanja";
            txtPutanja.Size = new Size(562, 26);
            txtPutanja.TabIndex = 14;
            txtPutanja.TextChanged += txtPutanja_TextChanged;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(26, 31);
            label2.Margin = new Padding(4, 0, 4, 0);
            label2.Name = "label2";
            label2.Size = new Size(179, 20);
            label2.TabIndex = 15;
            label2.Text = "VelriTec Foler sa bazama";
            // 
            // FormImportMastersoft
            // 
            AutoScaleDimensions = new SizeF(9F, 20F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1479, 762);
            Controls.Add(dockingTabImport);
            Margin = new Padding(4, 5, 4, 5);
            Name = "FormImportMastersoft";
            Text = "Import podataka iz Mastersoft baze";
            ((ISupportInitialize)flexResult).EndInit();
            ((ISupportInitialize)dockingTabImport).EndInit();
            ((Control)dockingTabImport).ResumeLayout(false);
            ((Control)tabImport).ResumeLayout(false);
            ((Control)tabImport).PerformLayout();
            ((ISupportInitialize)bindingSource1).EndInit();
            ResumeLayout(false);
        }

    #endregion

    private C1.Win.C1FlexGrid.C1FlexGrid flexResult;
    private ToolTip toolTip1;
    private C1.Win.C1Command.C1DockingTab dockingTabImport;
    private C1.Win.C1Command.C1DockingTabPage tabImport;
    private Button btnImportSve;
    private TextBox txtPutanja;
    private Label label2;
    private Label label3;
    private TextBox txtGodina;
    private TextBox txtMastersoftBaza;
    private Label label1;
    private Button btnPrepisFirme;
    private Button btnKonta;
    private Button btnPartneri;
    private Button btnRadnici;
    private Button btnArtikli;
    private Button btnGk;
    private Button btnOtvoriFajl;
    private TextBox txtPassword;
    private Label label4;
    private ProgressBar progressBar1;
    private Label lblProgres;
    private BindingSource bindingSource1;
}
