/*
 * The error window that MsgBox.Greska and MsgBox.Poruka open: the translated title in bold, the
 * text, the advice, and the caller's buttons (or "U redu"). When technical details are given,
 * "Detalji" unfolds them below and "Kopiraj za podršku" puts the whole message with the details on
 * the clipboard. ShowDialog returns the result of the button pressed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Norvovik.Util.Forme
{
    public partial class FormGreska : Form
    {
        private readonly PrevodGreske _prevod;

        private readonly string _detalji;

        public FormGreska(PrevodGreske prevod, string detalji, string program)
            : this(prevod, detalji, program, VrstaPoruke.Greska, null)
        {
        }

        public FormGreska(PrevodGreske prevod, string detalji, string program, VrstaPoruke vrsta, DugmePoruke[] dugmad)
        {
            InitializeComponent();
            _prevod = prevod ?? new PrevodGreske();
            _detalji = detalji;

            this.Text = string.IsNullOrEmpty(program) ? MsgBox.ImePrograma : program;
            this.picIkona.Image = (vrsta == VrstaPoruke.Informacija ? SystemIcons.Information
                                   : vrsta == VrstaPoruke.Upozorenje ? SystemIcons.Warning : SystemIcons.Error).ToBitmap();
            this.lblNaslov.Text = _prevod.Naslov ?? "";
            this.lblTekst.Text = _prevod.Tekst ?? "";
            this.lblSavjet.Text = _prevod.Savjet ?? "";
            this.lblSavjet.Visible = !string.IsNullOrWhiteSpace(_prevod.Savjet);
            this.txtDetalji.Text = detalji ?? "";

            bool imaDetalje = !string.IsNullOrWhiteSpace(detalji);
            this.btnDetalji.Visible = imaDetalje;
            this.btnKopiraj.Visible = imaDetalje;

            if (dugmad == null || dugmad.Length == 0)
                dugmad = new[] { new DugmePoruke("U redu", DialogResult.OK) };
            // Dugmad idu zdesna nalijevo, pa se dodaju od posljednjeg; prvo je podrazumijevano.
            for (int i = dugmad.Length - 1; i >= 0; i--)
            {
                Button dugme = new Button
                {
                    Text = dugmad[i].Tekst,
                    DialogResult = dugmad[i].Rezultat,
                    AutoSize = true,
                    MinimumSize = new Size(80, 26)
                };
                this.pnlDugmad.Controls.Add(dugme);
                if (i == 0) this.AcceptButton = dugme;
                if (dugmad[i].Rezultat == DialogResult.Cancel || dugmad.Length == 1) this.CancelButton = dugme;
            }
            // Detalji i Kopiraj stoje lijevo od dugmadi poruke.
            this.pnlDugmad.Controls.SetChildIndex(this.btnDetalji, this.pnlDugmad.Controls.Count - 1);
            this.pnlDugmad.Controls.SetChildIndex(this.btnKopiraj, this.pnlDugmad.Controls.Count - 1);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Rasporedi();
        }

        /// <summary>
        /// Slaže natpise jedan ispod drugog, sa visinom prelomljenog teksta, i prilagođava visinu
        /// prozora. Radi se pri učitavanju, kad je prozor već prilagođen fontu.
        /// </summary>
        private void Rasporedi()
        {
            int sirina = this.ClientSize.Width - this.lblNaslov.Left - this.picIkona.Left;
            foreach (Label natpis in new[] { this.lblNaslov, this.lblTekst, this.lblSavjet })
                natpis.Size = new Size(sirina, TextRenderer.MeasureText(natpis.Text, natpis.Font, new Size(sirina, int.MaxValue), TextFormatFlags.WordBreak).Height);
            this.lblTekst.Top = this.lblNaslov.Bottom + 8;
            this.lblSavjet.Top = this.lblTekst.Bottom + 8;
            int dno = Math.Max(this.picIkona.Bottom, this.lblSavjet.Visible ? this.lblSavjet.Bottom : this.lblTekst.Bottom) + 12;
            this.txtDetalji.Top = dno;
            if (this.txtDetalji.Visible) dno = this.txtDetalji.Bottom + 12;
            this.ClientSize = new Size(this.ClientSize.Width, dno + this.pnlDugmad.Height);
        }

        private void btnDetalji_Click(object sender, EventArgs e)
        {
            this.txtDetalji.Visible = !this.txtDetalji.Visible;
            Rasporedi();
        }

        private void btnKopiraj_Click(object sender, EventArgs e)
        {
            try
            {
                Clipboard.SetText(_prevod.Naslov + Environment.NewLine + _prevod.Tekst + Environment.NewLine +
                                  (string.IsNullOrWhiteSpace(_prevod.Savjet) ? "" : _prevod.Savjet + Environment.NewLine) +
                                  Environment.NewLine + _detalji);
            }
            // Zauzet clipboard ne smije zatvoriti poruku.
            catch (Exception) { }
        }
    }
}
