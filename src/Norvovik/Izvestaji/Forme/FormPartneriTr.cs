/*
 * Izbor kupca (F4 na formi FormFakture): spisak učitanih partnera; dvoklik, Enter ili "U redu"
 * zatvara formu sa DialogResult.OK, a Partner je šifra izabranog reda.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Norvovik.Izvestaji.Forme
{
    public partial class FormPartneriTr : Form
    {
        /// <summary>
        /// A modal picker that shows a partner table in a read-only grid; once a row is chosen, it
        /// sets Partner and closes with DialogResult.OK.
        /// </summary>
        public FormPartneriTr()
        {
            InitializeComponent();
        }

        public string Partner { get; private set; }

        public void Prikaz(DataSetDokumenti.PartneriDataTable partneri)
        {
            grdPartneri.DataSource = partneri;
            ShowDialog();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            Izaberi();
        }

        private void grdPartneri_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A RowIndex of -1 is the header row.
            if (e.RowIndex >= 0)
                Izaberi();
        }

        private void grdPartneri_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Stops the grid's own Enter handling, which would move to the next row before
                // CurrentRow is read.
                e.Handled = true;
                Izaberi();
            }
        }

        private void Izaberi()
        {
            // With no current row nothing happens, the form stays open, and Partner keeps its
            // previous value.
            DataRowView red = grdPartneri.CurrentRow == null ? null : grdPartneri.CurrentRow.DataBoundItem as DataRowView;
            if (red == null)
                return;
            Partner = Convert.ToString(red["Partner"]);
            DialogResult = DialogResult.OK;
        }
    }
}
