/*
 * Runs a query typed by the user on the open company database and shows the rows it returns; a
 * statement that returns no rows shows an empty table.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Norvovik.Util;
using Norvovik.Util.Forme;

namespace Norvovik.View
{
    public partial class UpitSQL : Form
    {
        public UpitSQL()
        {
            InitializeComponent();
        }

        private void btnIzvrsi_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtSql.Text))
                return;
            try
            {
                Cursor = Cursors.WaitCursor;
                DataTable dt = NorvovikKonekcija.GetDataTable(txtSql.Text);
                grdRezultat.DataSource = dt;
                lblStatus.Text = "Zapisa: " + (dt?.Rows.Count ?? 0);
            }
            catch (Exception ex)
            {
                lblStatus.Text = "Greška";
                MsgBox.Greska("Greška kod izvršavanja upita", ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
    }
}
