namespace Norvovik.View
{
    partial class FormImportBraverio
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormImportBraverio));
            this.c1DockingTab1 = new C1.Win.C1Command.C1DockingTab();
            this.c1DockingTabFakture = new C1.Win.C1Command.C1DockingTabPage();
            this.flexFaktureStavke = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnKreirajFakture = new System.Windows.Forms.Button();
            this.txtExcelDir = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.btnPutanjaImportInv = new System.Windows.Forms.Button();
            this.btnImport = new System.Windows.Forms.Button();
            this.txtPutanjaInvAnal = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.datumDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.flexFakture = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.c1DockingTabPage1 = new C1.Win.C1Command.C1DockingTabPage();
            this.btnImportSuppliers = new System.Windows.Forms.Button();
            this.flexSuppliers = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.c1DockingTabPage2 = new C1.Win.C1Command.C1DockingTabPage();
            this.btnImportTourOperaters = new System.Windows.Forms.Button();
            this.flexTourOperaters = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.c1DockingTabPage3 = new C1.Win.C1Command.C1DockingTabPage();
            this.btnImportServiceArtikli = new System.Windows.Forms.Button();
            this.flexServiceType = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.c1DockingTabPage4 = new C1.Win.C1Command.C1DockingTabPage();
            this.btnImportTransferAreas = new System.Windows.Forms.Button();
            this.flexTransferArea = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.c1DockingTabPage5 = new C1.Win.C1Command.C1DockingTabPage();
            this.btnImportBillTypes = new System.Windows.Forms.Button();
            this.flexBillType = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.c1DockingTabPage6 = new C1.Win.C1Command.C1DockingTabPage();
            this.txtPutanjaExcelTansferKalkulacija = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.flexTransferKalkulacija = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btnImportTransferKalkulacija = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab1)).BeginInit();
            this.c1DockingTab1.SuspendLayout();
            this.c1DockingTabFakture.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexFaktureStavke)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexFakture)).BeginInit();
            this.c1DockingTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexSuppliers)).BeginInit();
            this.c1DockingTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexTourOperaters)).BeginInit();
            this.c1DockingTabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexServiceType)).BeginInit();
            this.c1DockingTabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexTransferArea)).BeginInit();
            this.c1DockingTabPage5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexBillType)).BeginInit();
            this.c1DockingTabPage6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexTransferKalkulacija)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            this.SuspendLayout();
            // 
            // c1DockingTab1
            // 
            this.c1DockingTab1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.c1DockingTab1.Controls.Add(this.c1DockingTabFakture);
            this.c1DockingTab1.Controls.Add(this.c1DockingTabPage1);
            this.c1DockingTab1.Controls.Add(this.c1DockingTabPage2);
            this.c1DockingTab1.Controls.Add(this.c1DockingTabPage3);
            this.c1DockingTab1.Controls.Add(this.c1DockingTabPage4);
            this.c1DockingTab1.Controls.Add(this.c1DockingTabPage5);
            this.c1DockingTab1.Controls.Add(this.c1DockingTabPage6);
            this.c1DockingTab1.Location = new System.Drawing.Point(12, 12);
            this.c1DockingTab1.Name = "c1DockingTab1";
            this.c1DockingTab1.Size = new System.Drawing.Size(770, 406);
            this.c1DockingTab1.TabIndex = 0;
            this.c1DockingTab1.SelectedIndexChanged += new System.EventHandler(this.c1DockingTab1_SelectedIndexChanged);
            // 
            // c1DockingTabFakture
            // 
            this.c1DockingTabFakture.Controls.Add(this.flexFaktureStavke);
            this.c1DockingTabFakture.Controls.Add(this.panel1);
            this.c1DockingTabFakture.Controls.Add(this.flexFakture);
            this.c1DockingTabFakture.Location = new System.Drawing.Point(1, 24);
            this.c1DockingTabFakture.Name = "c1DockingTabFakture";
            this.c1DockingTabFakture.Size = new System.Drawing.Size(768, 381);
            this.c1DockingTabFakture.TabIndex = 0;
            this.c1DockingTabFakture.Text = "Fakture za import";
            // 
            // flexFaktureStavke
            // 
            this.flexFaktureStavke.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flexFaktureStavke.ColumnInfo = "10,1,0,0,0,-1,Columns:";
            this.flexFaktureStavke.Location = new System.Drawing.Point(3, 230);
            this.flexFaktureStavke.Name = "flexFaktureStavke";
            this.flexFaktureStavke.Size = new System.Drawing.Size(765, 156);
            this.flexFaktureStavke.StyleInfo = resources.GetString("flexFaktureStavke.StyleInfo");
            this.flexFaktureStavke.TabIndex = 2;
            this.flexFaktureStavke.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.Custom;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnKreirajFakture);
            this.panel1.Controls.Add(this.txtExcelDir);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.btnPutanjaImportInv);
            this.panel1.Controls.Add(this.btnImport);
            this.panel1.Controls.Add(this.txtPutanjaInvAnal);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.datumDateTimePicker);
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(760, 68);
            this.panel1.TabIndex = 0;
            // 
            // btnKreirajFakture
            // 
            this.btnKreirajFakture.Location = new System.Drawing.Point(682, 7);
            this.btnKreirajFakture.Name = "btnKreirajFakture";
            this.btnKreirajFakture.Size = new System.Drawing.Size(75, 35);
            this.btnKreirajFakture.TabIndex = 8;
            this.btnKreirajFakture.Text = "Fakture";
            this.toolTip1.SetToolTip(this.btnKreirajFakture, "Kreiraj fakture za redove markirane za import");
            this.btnKreirajFakture.UseVisualStyleBackColor = true;
            this.btnKreirajFakture.Click += new System.EventHandler(this.btnKreirajFakture_Click);
            // 
            // txtExcelDir
            // 
            this.txtExcelDir.Location = new System.Drawing.Point(253, 39);
            this.txtExcelDir.Name = "txtExcelDir";
            this.txtExcelDir.Size = new System.Drawing.Size(301, 20);
            this.txtExcelDir.TabIndex = 7;
            this.txtExcelDir.Text = "c:\\Import\\";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(179, 41);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(74, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Putanja excel:";
            // 
            // btnPutanjaImportInv
            // 
            this.btnPutanjaImportInv.Location = new System.Drawing.Point(560, 8);
            this.btnPutanjaImportInv.Name = "btnPutanjaImportInv";
            this.btnPutanjaImportInv.Size = new System.Drawing.Size(39, 35);
            this.btnPutanjaImportInv.TabIndex = 5;
            this.btnPutanjaImportInv.TabStop = false;
            this.btnPutanjaImportInv.Text = "...";
            this.toolTip1.SetToolTip(this.btnPutanjaImportInv, "Selektujte fajl za import");
            this.btnPutanjaImportInv.UseVisualStyleBackColor = true;
            this.btnPutanjaImportInv.Click += new System.EventHandler(this.btnPutanjaImportInv_Click);
            // 
            // btnImport
            // 
            this.btnImport.Location = new System.Drawing.Point(605, 7);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(75, 35);
            this.btnImport.TabIndex = 4;
            this.btnImport.Text = "Import";
            this.toolTip1.SetToolTip(this.btnImport, "Importuj podatke iz CSV fajla");
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // txtPutanjaInvAnal
            // 
            this.txtPutanjaInvAnal.Location = new System.Drawing.Point(253, 16);
            this.txtPutanjaInvAnal.Name = "txtPutanjaInvAnal";
            this.txtPutanjaInvAnal.Size = new System.Drawing.Size(301, 20);
            this.txtPutanjaInvAnal.TabIndex = 3;
            this.txtPutanjaInvAnal.Text = "c:\\Import\\DocumentImport.xlsx";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(179, 18);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(68, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Putanja fajla:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(27, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Datum:";
            // 
            // datumDateTimePicker
            // 
            this.datumDateTimePicker.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.datumDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.datumDateTimePicker.Location = new System.Drawing.Point(74, 13);
            this.datumDateTimePicker.Name = "datumDateTimePicker";
            this.datumDateTimePicker.Size = new System.Drawing.Size(97, 23);
            this.datumDateTimePicker.TabIndex = 0;
            this.datumDateTimePicker.Value = new System.DateTime(2024, 3, 21, 0, 0, 0, 0);
            // 
            // flexFakture
            // 
            this.flexFakture.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flexFakture.ColumnInfo = resources.GetString("flexFakture.ColumnInfo");
            this.flexFakture.DataSource = this.bindingSource1;
            this.flexFakture.Location = new System.Drawing.Point(3, 78);
            this.flexFakture.Name = "flexFakture";
            this.flexFakture.Rows.Count = 1;
            this.flexFakture.Size = new System.Drawing.Size(765, 146);
            this.flexFakture.StyleInfo = resources.GetString("flexFakture.StyleInfo");
            this.flexFakture.TabIndex = 1;
            this.flexFakture.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.Custom;
            // 
            // c1DockingTabPage1
            // 
            this.c1DockingTabPage1.Controls.Add(this.btnImportSuppliers);
            this.c1DockingTabPage1.Controls.Add(this.flexSuppliers);
            this.c1DockingTabPage1.Location = new System.Drawing.Point(1, 24);
            this.c1DockingTabPage1.Name = "c1DockingTabPage1";
            this.c1DockingTabPage1.Size = new System.Drawing.Size(768, 381);
            this.c1DockingTabPage1.TabIndex = 1;
            this.c1DockingTabPage1.Text = "Suppliers";
            // 
            // btnImportSuppliers
            // 
            this.btnImportSuppliers.Location = new System.Drawing.Point(4, 3);
            this.btnImportSuppliers.Name = "btnImportSuppliers";
            this.btnImportSuppliers.Size = new System.Drawing.Size(89, 28);
            this.btnImportSuppliers.TabIndex = 5;
            this.btnImportSuppliers.Text = "Import";
            this.toolTip1.SetToolTip(this.btnImportSuppliers, "Importuj podatke i kreiraj fakture");
            this.btnImportSuppliers.UseVisualStyleBackColor = true;
            this.btnImportSuppliers.Click += new System.EventHandler(this.btnImportSuppliers_Click);
            // 
            // flexSuppliers
            // 
            this.flexSuppliers.AllowFiltering = true;
            this.flexSuppliers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flexSuppliers.ColumnInfo = "10,1,0,0,0,-1,Columns:";
            this.flexSuppliers.Location = new System.Drawing.Point(4, 38);
            this.flexSuppliers.Name = "flexSuppliers";
            this.flexSuppliers.Size = new System.Drawing.Size(762, 347);
            this.flexSuppliers.StyleInfo = resources.GetString("flexSuppliers.StyleInfo");
            this.flexSuppliers.TabIndex = 2;
            this.flexSuppliers.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.Office2010Black;
            // 
            // c1DockingTabPage2
            // 
            this.c1DockingTabPage2.Controls.Add(this.btnImportTourOperaters);
            this.c1DockingTabPage2.Controls.Add(this.flexTourOperaters);
            this.c1DockingTabPage2.Location = new System.Drawing.Point(1, 24);
            this.c1DockingTabPage2.Name = "c1DockingTabPage2";
            this.c1DockingTabPage2.Size = new System.Drawing.Size(768, 381);
            this.c1DockingTabPage2.TabIndex = 2;
            this.c1DockingTabPage2.Text = "Tour Operaters";
            // 
            // btnImportTourOperaters
            // 
            this.btnImportTourOperaters.Location = new System.Drawing.Point(4, 6);
            this.btnImportTourOperaters.Name = "btnImportTourOperaters";
            this.btnImportTourOperaters.Size = new System.Drawing.Size(89, 28);
            this.btnImportTourOperaters.TabIndex = 6;
            this.btnImportTourOperaters.Text = "Import";
            this.toolTip1.SetToolTip(this.btnImportTourOperaters, "Importuj podatke i kreiraj fakture");
            this.btnImportTourOperaters.UseVisualStyleBackColor = true;
            this.btnImportTourOperaters.Click += new System.EventHandler(this.btnImportTourOperaters_Click);
            // 
            // flexTourOperaters
            // 
            this.flexTourOperaters.AllowFiltering = true;
            this.flexTourOperaters.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flexTourOperaters.ColumnInfo = "10,1,0,0,0,-1,Columns:";
            this.flexTourOperaters.Location = new System.Drawing.Point(4, 40);
            this.flexTourOperaters.Name = "flexTourOperaters";
            this.flexTourOperaters.Size = new System.Drawing.Size(762, 347);
            this.flexTourOperaters.StyleInfo = resources.GetString("flexTourOperaters.StyleInfo");
            this.flexTourOperaters.TabIndex = 3;
            this.flexTourOperaters.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.Office2010Black;
            // 
            // c1DockingTabPage3
            // 
            this.c1DockingTabPage3.Controls.Add(this.btnImportServiceArtikli);
            this.c1DockingTabPage3.Controls.Add(this.flexServiceType);
            this.c1DockingTabPage3.Location = new System.Drawing.Point(1, 24);
            this.c1DockingTabPage3.Name = "c1DockingTabPage3";
            this.c1DockingTabPage3.Size = new System.Drawing.Size(768, 381);
            this.c1DockingTabPage3.TabIndex = 3;
            this.c1DockingTabPage3.Text = "Services Artikli";
            // 
            // btnImportServiceArtikli
            // 
            this.btnImportServiceArtikli.Location = new System.Drawing.Point(4, 8);
            this.btnImportServiceArtikli.Name = "btnImportServiceArtikli";
            this.btnImportServiceArtikli.Size = new System.Drawing.Size(89, 28);
            this.btnImportServiceArtikli.TabIndex = 7;
            this.btnImportServiceArtikli.Text = "Import";
            this.toolTip1.SetToolTip(this.btnImportServiceArtikli, "Importuj podatke i kreiraj fakture");
            this.btnImportServiceArtikli.UseVisualStyleBackColor = true;
            this.btnImportServiceArtikli.Click += new System.EventHandler(this.btnImportServiceTypes_Click);
            // 
            // flexServiceType
            // 
            this.flexServiceType.AllowFiltering = true;
            this.flexServiceType.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flexServiceType.ColumnInfo = "10,1,0,0,0,-1,Columns:";
            this.flexServiceType.Location = new System.Drawing.Point(4, 42);
            this.flexServiceType.Name = "flexServiceType";
            this.flexServiceType.Size = new System.Drawing.Size(758, 341);
            this.flexServiceType.StyleInfo = resources.GetString("flexServiceType.StyleInfo");
            this.flexServiceType.TabIndex = 4;
            this.flexServiceType.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.Office2010Black;
            // 
            // c1DockingTabPage4
            // 
            this.c1DockingTabPage4.Controls.Add(this.btnImportTransferAreas);
            this.c1DockingTabPage4.Controls.Add(this.flexTransferArea);
            this.c1DockingTabPage4.Location = new System.Drawing.Point(1, 24);
            this.c1DockingTabPage4.Name = "c1DockingTabPage4";
            this.c1DockingTabPage4.Size = new System.Drawing.Size(768, 381);
            this.c1DockingTabPage4.TabIndex = 4;
            this.c1DockingTabPage4.Text = "Transfer Area";
            // 
            // btnImportTransferAreas
            // 
            this.btnImportTransferAreas.Location = new System.Drawing.Point(4, 3);
            this.btnImportTransferAreas.Name = "btnImportTransferAreas";
            this.btnImportTransferAreas.Size = new System.Drawing.Size(89, 28);
            this.btnImportTransferAreas.TabIndex = 8;
            this.btnImportTransferAreas.Text = "Import";
            this.toolTip1.SetToolTip(this.btnImportTransferAreas, "Importuj podatke i kreiraj fakture");
            this.btnImportTransferAreas.UseVisualStyleBackColor = true;
            this.btnImportTransferAreas.Click += new System.EventHandler(this.btnImportTransferAreas_Click);
            // 
            // flexTransferArea
            // 
            this.flexTransferArea.AllowFiltering = true;
            this.flexTransferArea.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flexTransferArea.ColumnInfo = "10,1,0,0,0,-1,Columns:";
            this.flexTransferArea.Location = new System.Drawing.Point(4, 38);
            this.flexTransferArea.Name = "flexTransferArea";
            this.flexTransferArea.Size = new System.Drawing.Size(762, 330);
            this.flexTransferArea.StyleInfo = resources.GetString("flexTransferArea.StyleInfo");
            this.flexTransferArea.TabIndex = 4;
            this.flexTransferArea.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.Office2010Black;
            // 
            // c1DockingTabPage5
            // 
            this.c1DockingTabPage5.Controls.Add(this.btnImportBillTypes);
            this.c1DockingTabPage5.Controls.Add(this.flexBillType);
            this.c1DockingTabPage5.Location = new System.Drawing.Point(1, 24);
            this.c1DockingTabPage5.Name = "c1DockingTabPage5";
            this.c1DockingTabPage5.Size = new System.Drawing.Size(768, 381);
            this.c1DockingTabPage5.TabIndex = 5;
            this.c1DockingTabPage5.Text = "Bill Type";
            // 
            // btnImportBillTypes
            // 
            this.btnImportBillTypes.Location = new System.Drawing.Point(4, 3);
            this.btnImportBillTypes.Name = "btnImportBillTypes";
            this.btnImportBillTypes.Size = new System.Drawing.Size(89, 28);
            this.btnImportBillTypes.TabIndex = 9;
            this.btnImportBillTypes.Text = "Import";
            this.toolTip1.SetToolTip(this.btnImportBillTypes, "Importuj podatke i kreiraj fakture");
            this.btnImportBillTypes.UseVisualStyleBackColor = true;
            this.btnImportBillTypes.Click += new System.EventHandler(this.btnImportBillTypes_Click);
            // 
            // flexBillType
            // 
            this.flexBillType.AllowFiltering = true;
            this.flexBillType.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flexBillType.ColumnInfo = "10,1,0,0,0,-1,Columns:";
            this.flexBillType.Location = new System.Drawing.Point(4, 38);
            this.flexBillType.Name = "flexBillType";
            this.flexBillType.Size = new System.Drawing.Size(762, 347);
            this.flexBillType.StyleInfo = resources.GetString("flexBillType.StyleInfo");
            this.flexBillType.TabIndex = 4;
            this.flexBillType.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.Office2010Black;
            // 
            // c1DockingTabPage6
            // 
            this.c1DockingTabPage6.Controls.Add(this.txtPutanjaExcelTansferKalkulacija);
            this.c1DockingTabPage6.Controls.Add(this.label4);
            this.c1DockingTabPage6.Controls.Add(this.flexTransferKalkulacija);
            this.c1DockingTabPage6.Controls.Add(this.btnImportTransferKalkulacija);
            this.c1DockingTabPage6.Location = new System.Drawing.Point(1, 24);
            this.c1DockingTabPage6.Name = "c1DockingTabPage6";
            this.c1DockingTabPage6.Size = new System.Drawing.Size(768, 381);
            this.c1DockingTabPage6.TabIndex = 6;
            this.c1DockingTabPage6.Text = "Transfer Kalkulacija";
            // 
            // txtPutanjaExcelTansferKalkulacija
            // 
            this.txtPutanjaExcelTansferKalkulacija.Location = new System.Drawing.Point(178, 8);
            this.txtPutanjaExcelTansferKalkulacija.Name = "txtPutanjaExcelTansferKalkulacija";
            this.txtPutanjaExcelTansferKalkulacija.Size = new System.Drawing.Size(301, 20);
            this.txtPutanjaExcelTansferKalkulacija.TabIndex = 12;
            this.txtPutanjaExcelTansferKalkulacija.Text = "c:\\Import\\";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(104, 10);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(74, 13);
            this.label4.TabIndex = 11;
            this.label4.Text = "Putanja excel:";
            // 
            // flexTransferKalkulacija
            // 
            this.flexTransferKalkulacija.AllowFiltering = true;
            this.flexTransferKalkulacija.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flexTransferKalkulacija.ColumnInfo = "10,1,0,0,0,-1,Columns:";
            this.flexTransferKalkulacija.Location = new System.Drawing.Point(3, 42);
            this.flexTransferKalkulacija.Name = "flexTransferKalkulacija";
            this.flexTransferKalkulacija.Size = new System.Drawing.Size(762, 330);
            this.flexTransferKalkulacija.StyleInfo = resources.GetString("flexTransferKalkulacija.StyleInfo");
            this.flexTransferKalkulacija.TabIndex = 10;
            this.flexTransferKalkulacija.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.Office2010Black;
            this.flexTransferKalkulacija.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flexTransferKalkulacija_AfterEdit);
            // 
            // btnImportTransferKalkulacija
            // 
            this.btnImportTransferKalkulacija.Location = new System.Drawing.Point(3, 3);
            this.btnImportTransferKalkulacija.Name = "btnImportTransferKalkulacija";
            this.btnImportTransferKalkulacija.Size = new System.Drawing.Size(89, 28);
            this.btnImportTransferKalkulacija.TabIndex = 9;
            this.btnImportTransferKalkulacija.Text = "Import";
            this.toolTip1.SetToolTip(this.btnImportTransferKalkulacija, "Importuj podatke i kreiraj fakture");
            this.btnImportTransferKalkulacija.UseVisualStyleBackColor = true;
            this.btnImportTransferKalkulacija.Click += new System.EventHandler(this.btnImportTransferKalkulacija_Click);
            // 
            // bindingSource1
            // 
            this.bindingSource1.AllowNew = false;
            this.bindingSource1.DataSource = typeof(Norvovik.Model.Braverio.RacunImport);
            // 
            // FormImportBraverio
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(788, 421);
            this.Controls.Add(this.c1DockingTab1);
            this.Name = "FormImportBraverio";
            this.Text = "Import podataka Braverio";
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab1)).EndInit();
            this.c1DockingTab1.ResumeLayout(false);
            this.c1DockingTabFakture.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flexFaktureStavke)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexFakture)).EndInit();
            this.c1DockingTabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flexSuppliers)).EndInit();
            this.c1DockingTabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flexTourOperaters)).EndInit();
            this.c1DockingTabPage3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flexServiceType)).EndInit();
            this.c1DockingTabPage4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flexTransferArea)).EndInit();
            this.c1DockingTabPage5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flexBillType)).EndInit();
            this.c1DockingTabPage6.ResumeLayout(false);
            this.c1DockingTabPage6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexTransferKalkulacija)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            this.ResumeLayout(false);

        }

        private C1.Win.C1Command.C1DockingTab c1DockingTab1;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabFakture;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.DateTimePicker datumDateTimePicker;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.TextBox txtPutanjaInvAnal;
        private C1.Win.C1FlexGrid.C1FlexGrid flexFakture;
        private System.Windows.Forms.Button btnPutanjaImportInv;
        private System.Windows.Forms.ToolTip toolTip1;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage1;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage2;
        private C1.Win.C1FlexGrid.C1FlexGrid flexSuppliers;
        private C1.Win.C1FlexGrid.C1FlexGrid flexTourOperaters;
        private System.Windows.Forms.TextBox txtExcelDir;
        private System.Windows.Forms.Label label3;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage3;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage4;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage5;
        private C1.Win.C1FlexGrid.C1FlexGrid flexServiceType;
        private C1.Win.C1FlexGrid.C1FlexGrid flexTransferArea;
        private C1.Win.C1FlexGrid.C1FlexGrid flexBillType;
        private System.Windows.Forms.Button btnImportSuppliers;
        private System.Windows.Forms.Button btnImportTourOperaters;
        private System.Windows.Forms.Button btnImportServiceArtikli;
        private System.Windows.Forms.Button btnImportTransferAreas;
        private System.Windows.Forms.Button btnImportBillTypes;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage6;
        private C1.Win.C1FlexGrid.C1FlexGrid flexTransferKalkulacija;
        private System.Windows.Forms.Button btnImportTransferKalkulacija;
        private System.Windows.Forms.TextBox txtPutanjaExcelTansferKalkulacija;
        private System.Windows.Forms.Label label4;
        private C1.Win.C1FlexGrid.C1FlexGrid flexFaktureStavke;
        private System.Windows.Forms.Button btnKreirajFakture;
    }
}
