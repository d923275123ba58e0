namespace Norvovik.Util.mail
{
    partial class FormListaPoruka
    {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.DataGridView dataGridView1;

        private System.Windows.Forms.BindingSource bindingSource1;

        private System.Windows.Forms.DataGridViewTextBoxColumn fromemailDataGridViewTextBoxColumn;

        private System.Windows.Forms.DataGridViewTextBoxColumn subjectDataGridViewTextBoxColumn;

        private System.Windows.Forms.DataGridViewTextBoxColumn toemailDataGridViewTextBoxColumn;

        private System.Windows.Forms.DataGridViewTextBoxColumn statusDataGridViewTextBoxColumn;

        private System.Windows.Forms.DataGridViewTextBoxColumn openscountDataGridViewTextBoxColumn;

        private System.Windows.Forms.DataGridViewTextBoxColumn clickscountDataGridViewTextBoxColumn;

        private System.Windows.Forms.DataGridViewTextBoxColumn lasteventtimeDataGridViewTextBoxColumn;

        private System.Windows.Forms.Button btnOtvori;

        private System.Windows.Forms.TextBox txtToEmail;

        private System.Windows.Forms.TextBox txtBrojPoruka;

        private System.Windows.Forms.ComboBox statusComboBox;

        private System.Windows.Forms.ToolTip toolTip1;

        private System.Windows.Forms.Label lblTo;

        private System.Windows.Forms.DateTimePicker startDateTimePicker;

        private System.Windows.Forms.Label label1;

        private System.Windows.Forms.Label label2;

        private System.Windows.Forms.Label label3;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.btnOtvori = new System.Windows.Forms.Button();
            this.txtToEmail = new System.Windows.Forms.TextBox();
            this.txtBrojPoruka = new System.Windows.Forms.TextBox();
            this.statusComboBox = new System.Windows.Forms.ComboBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.lblTo = new System.Windows.Forms.Label();
            this.startDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.fromemailDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.subjectDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toemailDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.statusDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.openscountDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clickscountDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lasteventtimeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.AutoGenerateColumns = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.fromemailDataGridViewTextBoxColumn,
            this.subjectDataGridViewTextBoxColumn,
            this.toemailDataGridViewTextBoxColumn,
            this.statusDataGridViewTextBoxColumn,
            this.openscountDataGridViewTextBoxColumn,
            this.clickscountDataGridViewTextBoxColumn,
            this.lasteventtimeDataGridViewTextBoxColumn});
            this.dataGridView1.DataSource = this.bindingSource1;
            this.dataGridView1.Location = new System.Drawing.Point(12, 118);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersWidth = 62;
            this.dataGridView1.RowTemplate.Height = 28;
            this.dataGridView1.Size = new System.Drawing.Size(1138, 692);
            this.dataGridView1.TabIndex = 0;
            // 
            // btnOtvori
            // 
            this.btnOtvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOtvori.Location = new System.Drawing.Point(1020, 16);
            this.btnOtvori.Name = "btnOtvori";
            this.btnOtvori.Size = new System.Drawing.Size(130, 47);
            this.btnOtvori.TabIndex = 1;
            this.btnOtvori.Text = "Prikaz";
            this.btnOtvori.UseVisualStyleBackColor = true;
            this.btnOtvori.Click += new System.EventHandler(this.btnOtvori_Click);
            // 
            // txtToEmail
            // 
            this.txtToEmail.Location = new System.Drawing.Point(136, 16);
            this.txtToEmail.Name = "txtToEmail";
            this.txtToEmail.Size = new System.Drawing.Size(226, 26);
            this.txtToEmail.TabIndex = 2;
            // 
            // txtBrojPoruka
            // 
            this.txtBrojPoruka.Location = new System.Drawing.Point(532, 56);
            this.txtBrojPoruka.MaxLength = 4;
            this.txtBrojPoruka.Name = "txtBrojPoruka";
            this.txtBrojPoruka.Size = new System.Drawing.Size(63, 26);
            this.txtBrojPoruka.TabIndex = 3;
            this.txtBrojPoruka.Text = "50";
            this.toolTip1.SetToolTip(this.txtBrojPoruka, "Broj poruka za prikaz 50 default");
            // 
            // statusComboBox
            // 
            this.statusComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.statusComboBox.FormattingEnabled = true;
            this.statusComboBox.Items.AddRange(new object[] {
            "SVI SATUSI",
            "delivered",
            "not_delivered",
            "processing"});
            this.statusComboBox.Location = new System.Drawing.Point(532, 22);
            this.statusComboBox.Name = "statusComboBox";
            this.statusComboBox.Size = new System.Drawing.Size(142, 28);
            this.statusComboBox.TabIndex = 4;
            this.toolTip1.SetToolTip(this.statusComboBox, "Status poruke na serveru");
            // 
            // lblTo
            // 
            this.lblTo.AutoSize = true;
            this.lblTo.Location = new System.Drawing.Point(12, 16);
            this.lblTo.Name = "lblTo";
            this.lblTo.Size = new System.Drawing.Size(118, 20);
            this.lblTo.TabIndex = 5;
            this.lblTo.Text = "Email Primaoca";
            // 
            // startDateTimePicker
            // 
            this.startDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.startDateTimePicker.Location = new System.Drawing.Point(136, 48);
            this.startDateTimePicker.Name = "startDateTimePicker";
            this.startDateTimePicker.Size = new System.Drawing.Size(226, 26);
            this.startDateTimePicker.TabIndex = 6;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 48);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(95, 20);
            this.label1.TabIndex = 7;
            this.label1.Text = "Od Datuma:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(431, 25);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(60, 20);
            this.label2.TabIndex = 8;
            this.label2.Text = "Status:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(431, 59);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(94, 20);
            this.label3.TabIndex = 9;
            this.label3.Text = "Broj poruka:";
            // 
            // fromemailDataGridViewTextBoxColumn
            // 
            this.fromemailDataGridViewTextBoxColumn.DataPropertyName = "From_email";
            this.fromemailDataGridViewTextBoxColumn.HeaderText = "Email od";
            this.fromemailDataGridViewTextBoxColumn.MinimumWidth = 8;
            this.fromemailDataGridViewTextBoxColumn.Name = "fromemailDataGridViewTextBoxColumn";
            this.fromemailDataGridViewTextBoxColumn.Width = 150;
            // 
            // subjectDataGridViewTextBoxColumn
            // 
            this.subjectDataGridViewTextBoxColumn.DataPropertyName = "Subject";
            this.subjectDataGridViewTextBoxColumn.HeaderText = "Subject";
            this.subjectDataGridViewTextBoxColumn.MinimumWidth = 8;
            this.subjectDataGridViewTextBoxColumn.Name = "subjectDataGridViewTextBoxColumn";
            this.subjectDataGridViewTextBoxColumn.Width = 150;
            // 
            // toemailDataGridViewTextBoxColumn
            // 
            this.toemailDataGridViewTextBoxColumn.DataPropertyName = "To_email";
            this.toemailDataGridViewTextBoxColumn.HeaderText = "Email primaoca";
            this.toemailDataGridViewTextBoxColumn.MinimumWidth = 8;
            this.toemailDataGridViewTextBoxColumn.Name = "toemailDataGridViewTextBoxColumn";
            this.toemailDataGridViewTextBoxColumn.Width = 150;
            // 
            // statusDataGridViewTextBoxColumn
            // 
            this.statusDataGridViewTextBoxColumn.DataPropertyName = "Status";
            this.statusDataGridViewTextBoxColumn.HeaderText = "Status";
            this.statusDataGridViewTextBoxColumn.MinimumWidth = 8;
            this.statusDataGridViewTextBoxColumn.Name = "statusDataGridViewTextBoxColumn";
            this.statusDataGridViewTextBoxColumn.Width = 150;
            // 
            // openscountDataGridViewTextBoxColumn
            // 
            this.openscountDataGridViewTextBoxColumn.DataPropertyName = "Opens_count";
            this.openscountDataGridViewTextBoxColumn.HeaderText = "Broj otvaranja";
            this.openscountDataGridViewTextBoxColumn.MinimumWidth = 8;
            this.openscountDataGridViewTextBoxColumn.Name = "openscountDataGridViewTextBoxColumn";
            this.openscountDataGridViewTextBoxColumn.Width = 150;
            // 
            // clickscountDataGridViewTextBoxColumn
            // 
            this.clickscountDataGridViewTextBoxColumn.DataPropertyName = "Clicks_count";
            this.clickscountDataGridViewTextBoxColumn.HeaderText = "Broj Klikova";
            this.clickscountDataGridViewTextBoxColumn.MinimumWidth = 8;
            this.clickscountDataGridViewTextBoxColumn.Name = "clickscountDataGridViewTextBoxColumn";
            this.clickscountDataGridViewTextBoxColumn.Width = 150;
            // 
            // lasteventtimeDataGridViewTextBoxColumn
            // 
            this.lasteventtimeDataGridViewTextBoxColumn.DataPropertyName = "Last_event_time";
            this.lasteventtimeDataGridViewTextBoxColumn.HeaderText = "Datum i vreme";
            this.lasteventtimeDataGridViewTextBoxColumn.MinimumWidth = 8;
            this.lasteventtimeDataGridViewTextBoxColumn.Name = "lasteventtimeDataGridViewTextBoxColumn";
            this.lasteventtimeDataGridViewTextBoxColumn.Width = 150;
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataMember = "Messages";
            this.bindingSource1.DataSource = typeof(MessageList);
            // 
            // FormListaPoruka
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1162, 822);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.startDateTimePicker);
            this.Controls.Add(this.lblTo);
            this.Controls.Add(this.statusComboBox);
            this.Controls.Add(this.txtBrojPoruka);
            this.Controls.Add(this.txtToEmail);
            this.Controls.Add(this.btnOtvori);
            this.Controls.Add(this.dataGridView1);
            this.Name = "FormListaPoruka";
            this.Text = "Lista poslatih Email Poruka";
            this.Shown += new System.EventHandler(this.FormListaPoruka_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
