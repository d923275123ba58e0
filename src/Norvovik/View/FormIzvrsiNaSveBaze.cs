/*
 * Runs one SQL statement on every Access database (*.mdb) in a folder and lists the result per
 * database: the number of rows read or changed, or the error. With "Upiši firme u NorvovikSys" the
 * statement reads the company row of each database, and the companies found are entered in
 * NorvovikSys.
 */
using System;
using System.Windows.Forms;
using Norvovik.Util.Forme;
using Norvovik.ViewModel;

namespace Norvovik.View
{
    public partial class FormIzvrsiNaSveBaze : Form
    {
        private readonly ImportMastersoftViewModel _importer = new ImportMastersoftViewModel();

        public FormIzvrsiNaSveBaze()
        {
            InitializeComponent();
        }

        private void btnPutanja_Click(object sender, EventArgs e)
        {
            using (var dialog = new FolderBrowserDialog { SelectedPath = txtPutanja.Text })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    txtPutanja.Text = dialog.SelectedPath;
            }
        }

        private void btnIzvrsi_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtSql.Text))
                return;
            try
            {
                Cursor = Cursors.WaitCursor;
                grdOdgovori.DataSource = _importer.IzvrsiSqlSve(txtSql.Text, txtPutanja.Text, chkIzvrsi.Checked, chkNorvovikSys.Checked);
            }
            catch (Exception ex)
            {
                MsgBox.Greska("Greška kod izvršavanja upita", ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
    }
}
