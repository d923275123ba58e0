/*
 * Progress window that Zip opens when nobody listens to its ZipProgress event. Zip calls
 * ProgresZip for every progress report and reads bPrekini after it, so "Prekini" stops the work at
 * the next report.
 */
using System;
using System.Windows.Forms;

namespace Norvovik.Util.Forme
{
    public partial class ProgresForma : Form
    {
        /// <summary>Obrada progresa koju Zip poziva; postavlja je forma.</summary>
        public Zip.ZipProgressEventHandler ProgresZip;

        /// <summary>Postaje true kad korisnik klikne Prekini.</summary>
        public bool bPrekini;

        public ProgresForma()
        {
            InitializeComponent();
            ProgresZip = Prikazi;
        }

        private void Prikazi(object sender, ZipEventArgs e)
        {
            this.lblFajl.Text = e.UkupnoFajlova > 0
                ? e.FileName + " (" + e.BrojFajla + "/" + e.UkupnoFajlova + ")"
                : e.FileName;
            this.progressBar1.Maximum = (int)Math.Max(1, Math.Min(e.Max, int.MaxValue));
            this.progressBar1.Value = (int)Math.Max(0, Math.Min(e.Value, this.progressBar1.Maximum));
            // Obrada teče na UI niti, pa se dugme Prekini obrađuje ovdje.
            Application.DoEvents();
        }

        private void btnPrekini_Click(object sender, EventArgs e)
        {
            bPrekini = true;
        }
    }
}
