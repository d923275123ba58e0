namespace Norvovik.View
{
    partial class FormSnimiIrmsPrijavu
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
            this.lblPrijava = new System.Windows.Forms.Label();
            this.txtFajl = new System.Windows.Forms.TextBox();
            this.btnIzbor = new System.Windows.Forms.Button();
            this.chkSnimi = new System.Windows.Forms.CheckBox();
            this.chkClipboard = new System.Windows.Forms.CheckBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblPrijava
            // 
            this.lblPrijava.AutoSize = true;
            this.lblPrijava.Location = new System.Drawing.Point(12, 12);
            this.lblPrijava.Name = "lblPrijava";
            this.lblPrijava.Size = new System.Drawing.Size(40, 13);
            this.lblPrijava.TabIndex = 0;
            this.lblPrijava.Text = "Prijava";
            // 
            // txtFajl
            // 
            this.txtFajl.Location = new System.Drawing.Point(12, 36);
            this.txtFajl.Name = "txtFajl";
            this.txtFajl.Size = new System.Drawing.Size(480, 20);
            this.txtFajl.TabIndex = 1;
            // 
            // btnIzbor
            // 
            this.btnIzbor.Location = new System.Drawing.Point(498, 34);
            this.btnIzbor.Name = "btnIzbor";
            this.btnIzbor.Size = new System.Drawing.Size(30, 23);
            this.btnIzbor.TabIndex = 2;
            this.btnIzbor.Text = "...";
            this.btnIzbor.UseVisualStyleBackColor = true;
            this.btnIzbor.Click += new System.EventHandler(this.btnIzbor_Click);
            // 
            // chkSnimi
            // 
            this.chkSnimi.AutoSize = true;
            this.chkSnimi.Location = new System.Drawing.Point(12, 66);
            this.chkSnimi.Name = "chkSnimi";
            this.chkSnimi.Size = new System.Drawing.Size(110, 17);
            this.chkSnimi.TabIndex = 3;
            this.chkSnimi.Text = "Snimi u XML fajl";
            this.chkSnimi.UseVisualStyleBackColor = true;
            // 
            // chkClipboard
            // 
            this.chkClipboard.AutoSize = true;
            this.chkClipboard.Location = new System.Drawing.Point(12, 89);
            this.chkClipboard.Name = "chkClipboard";
            this.chkClipboard.Size = new System.Drawing.Size(120, 17);
            this.chkClipboard.TabIndex = 4;
            this.chkClipboard.Text = "Kopiraj u Clipboard";
            this.chkClipboard.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(372, 112);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 5;
            this.btnOk.Text = "Snimi";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(453, 112);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Odustani";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // FormSnimiIrmsPrijavu
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(540, 147);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.chkClipboard);
            this.Controls.Add(this.chkSnimi);
            this.Controls.Add(this.btnIzbor);
            this.Controls.Add(this.txtFajl);
            this.Controls.Add(this.lblPrijava);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSnimiIrmsPrijavu";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Snimanje prijave";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label lblPrijava;
        private System.Windows.Forms.TextBox txtFajl;
        private System.Windows.Forms.Button btnIzbor;
        private System.Windows.Forms.CheckBox chkSnimi;
        private System.Windows.Forms.CheckBox chkClipboard;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
    }
}
