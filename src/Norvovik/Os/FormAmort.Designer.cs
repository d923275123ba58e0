namespace Norvovik.Os
{
    partial class FormAmort
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAmort));
            this.osnBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.lAmortBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.txtInvBroj = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.lblSekundi = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.grdAmortMes = new C1.Win.C1TrueDBGrid.C1TrueDBGrid();
            this.grdPogresne = new C1.Win.C1TrueDBGrid.C1TrueDBGrid();
            this.flexAmort = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btnExcel = new System.Windows.Forms.Button();
            this.btnSnimi = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.osnBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lAmortBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdAmortMes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdPogresne)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.flexAmort)).BeginInit();
            this.SuspendLayout();
            // 
            // osnBindingSource
            // 
            this.osnBindingSource.DataSource = typeof(Norvovik.Os.OsnAmort);
            // 
            // lAmortBindingSource
            // 
            this.lAmortBindingSource.DataMember = "LAmort";
            this.lAmortBindingSource.DataSource = this.osnBindingSource;
            // 
            // txtInvBroj
            // 
            this.txtInvBroj.Location = new System.Drawing.Point(87, 18);
            this.txtInvBroj.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.txtInvBroj.Name = "txtInvBroj";
            this.txtInvBroj.Size = new System.Drawing.Size(116, 26);
            this.txtInvBroj.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 23);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(58, 20);
            this.label1.TabIndex = 3;
            this.label1.Text = "InvBroj";
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(374, 14);
            this.btnOk.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(124, 49);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "Obračunaj";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // lblSekundi
            // 
            this.lblSekundi.AutoSize = true;
            this.lblSekundi.Location = new System.Drawing.Point(620, 23);
            this.lblSekundi.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblSekundi.Name = "lblSekundi";
            this.lblSekundi.Size = new System.Drawing.Size(18, 20);
            this.lblSekundi.TabIndex = 5;
            this.lblSekundi.Text = "0";
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar1.Location = new System.Drawing.Point(756, 14);
            this.progressBar1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(204, 35);
            this.progressBar1.TabIndex = 6;
            this.progressBar1.Visible = false;
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(309, 18);
            this.textBox1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(54, 26);
            this.textBox1.TabIndex = 8;
            this.textBox1.Text = "6";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(240, 23);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 20);
            this.label2.TabIndex = 9;
            this.label2.Text = "Mesec";
            // 
            // grdAmortMes
            // 
            this.grdAmortMes.AllowUpdate = false;
            this.grdAmortMes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grdAmortMes.DataSource = this.lAmortBindingSource;
            this.grdAmortMes.GroupByCaption = "Drag a column header here to group by that column";
            this.grdAmortMes.Images.Add(((System.Drawing.Image)(resources.GetObject("grdAmortMes.Images"))));
            this.grdAmortMes.Location = new System.Drawing.Point(22, 337);
            this.grdAmortMes.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.grdAmortMes.Name = "grdAmortMes";
            this.grdAmortMes.PreviewInfo.Location = new System.Drawing.Point(0, 0);
            this.grdAmortMes.PreviewInfo.Size = new System.Drawing.Size(0, 0);
            this.grdAmortMes.PreviewInfo.ZoomFactor = 75D;
            this.grdAmortMes.PrintInfo.MeasurementDevice = C1.Win.C1TrueDBGrid.PrintInfo.MeasurementDeviceEnum.Screen;
            this.grdAmortMes.PrintInfo.MeasurementPrinterName = null;
            this.grdAmortMes.PrintInfo.PageSettings = ((System.Drawing.Printing.PageSettings)(resources.GetObject("grdAmortMes.PrintInfo.PageSettings")));
            this.grdAmortMes.PropBag = resources.GetString("grdAmortMes.PropBag");
            this.grdAmortMes.Size = new System.Drawing.Size(557, 322);
            this.grdAmortMes.TabIndex = 12;
            this.grdAmortMes.Text = "c1TrueDBGrid2";
            this.grdAmortMes.UseCompatibleTextRendering = false;
            this.grdAmortMes.VisualStyle = C1.Win.C1TrueDBGrid.VisualStyle.Office2016Colorful;
            // 
            // grdPogresne
            // 
            this.grdPogresne.AllowUpdate = false;
            this.grdPogresne.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.grdPogresne.DataSource = this.osnBindingSource;
            this.grdPogresne.FilterBar = true;
            this.grdPogresne.GroupByCaption = "Drag a column header here to group by that column";
            this.grdPogresne.Images.Add(((System.Drawing.Image)(resources.GetObject("grdPogresne.Images"))));
            this.grdPogresne.Location = new System.Drawing.Point(590, 337);
            this.grdPogresne.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.grdPogresne.Name = "grdPogresne";
            this.grdPogresne.PreviewInfo.Location = new System.Drawing.Point(0, 0);
            this.grdPogresne.PreviewInfo.Size = new System.Drawing.Size(0, 0);
            this.grdPogresne.PreviewInfo.ZoomFactor = 75D;
            this.grdPogresne.PrintInfo.MeasurementDevice = C1.Win.C1TrueDBGrid.PrintInfo.MeasurementDeviceEnum.Screen;
            this.grdPogresne.PrintInfo.MeasurementPrinterName = null;
            this.grdPogresne.PrintInfo.PageSettings = ((System.Drawing.Printing.PageSettings)(resources.GetObject("grdPogresne.PrintInfo.PageSettings")));
            this.grdPogresne.PropBag = resources.GetString("grdPogresne.PropBag");
            this.grdPogresne.Size = new System.Drawing.Size(370, 322);
            this.grdPogresne.TabIndex = 13;
            this.grdPogresne.Text = "c1TrueDBGrid2";
            this.grdPogresne.UseCompatibleTextRendering = false;
            this.grdPogresne.VisualStyle = C1.Win.C1TrueDBGrid.VisualStyle.Office2016Colorful;
            // 
            // flexAmort
            // 
            this.flexAmort.AllowEditing = false;
            this.flexAmort.AllowFiltering = true;
            this.flexAmort.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.flexAmort.AutoGenerateColumns = false;
            this.flexAmort.AutoSearch = C1.Win.C1FlexGrid.AutoSearchEnum.FromCursor;
            this.flexAmort.ColumnInfo = resources.GetString("flexAmort.ColumnInfo");
            this.flexAmort.DataSource = this.osnBindingSource;
            this.flexAmort.Location = new System.Drawing.Point(18, 72);
            this.flexAmort.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.flexAmort.Name = "flexAmort";
            this.flexAmort.Rows.Count = 1;
            this.flexAmort.Rows.DefaultSize = 19;
            this.flexAmort.Size = new System.Drawing.Size(940, 255);
            this.flexAmort.StyleInfo = resources.GetString("flexAmort.StyleInfo");
            this.flexAmort.TabIndex = 14;
            this.flexAmort.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.Office2016Colorful;
            // 
            // btnExcel
            // 
            this.btnExcel.Location = new System.Drawing.Point(674, 14);
            this.btnExcel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnExcel.Name = "btnExcel";
            this.btnExcel.Size = new System.Drawing.Size(74, 49);
            this.btnExcel.TabIndex = 15;
            this.btnExcel.Text = "Excel";
            this.btnExcel.UseVisualStyleBackColor = true;
            this.btnExcel.Click += new System.EventHandler(this.btnExcel_Click);
            // 
            // btnSnimi
            // 
            this.btnSnimi.Location = new System.Drawing.Point(507, 14);
            this.btnSnimi.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnSnimi.Name = "btnSnimi";
            this.btnSnimi.Size = new System.Drawing.Size(104, 49);
            this.btnSnimi.TabIndex = 16;
            this.btnSnimi.Text = "Snimi";
            this.btnSnimi.UseVisualStyleBackColor = true;
            this.btnSnimi.Click += new System.EventHandler(this.btnSnimi_Click);
            // 
            // FormAmort
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(978, 678);
            this.Controls.Add(this.btnSnimi);
            this.Controls.Add(this.btnExcel);
            this.Controls.Add(this.flexAmort);
            this.Controls.Add(this.grdPogresne);
            this.Controls.Add(this.grdAmortMes);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.lblSekundi);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtInvBroj);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "FormAmort";
            this.Text = "FormAmort";
            ((System.ComponentModel.ISupportInitialize)(this.osnBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lAmortBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdAmortMes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdPogresne)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.flexAmort)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox txtInvBroj;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Label lblSekundi;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.BindingSource osnBindingSource;
        private System.Windows.Forms.BindingSource lAmortBindingSource;
        private C1.Win.C1TrueDBGrid.C1TrueDBGrid grdAmortMes;
        private C1.Win.C1TrueDBGrid.C1TrueDBGrid grdPogresne;
        private C1.Win.C1FlexGrid.C1FlexGrid flexAmort;
        private System.Windows.Forms.Button btnExcel;
        private System.Windows.Forms.Button btnSnimi;
    }
}
