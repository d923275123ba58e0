/*
 * The message window behind every MsgBox.Show: the program's own form in place of MessageBox, so
 * the button captions are in the local language (or the caller's own texts) and the look is the
 * program's. Prikaz builds the buttons for the MessageBoxButtons set, marks the default one and
 * returns the DialogResult of the button pressed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Norvovik.Util.Forme
{
    public partial class MsgBoxNorvovik : Form
    {
        public MsgBoxNorvovik()
        {
            InitializeComponent();
        }

        /// <summary>Natpis prozora; prazan natpis daje ime programa.</summary>
        public void Naslov(string naslov)
        {
            this.Text = string.IsNullOrEmpty(naslov) ? MsgBox.ImePrograma : naslov;
        }

        /// <summary>
        /// Tekstovi dugmadi idu redom kojim su dugmad u skupu (npr. Da, Ne, Otkaži); prazan ili
        /// nepostojeći tekst daje podrazumijevani natpis.
        /// </summary>
        public DialogResult Prikaz(string poruka, string naslov, MessageBoxButtons dugmad, MessageBoxIcon ikona,
                                   MessageBoxDefaultButton defaultDugme, string[] tekstDugmadi)
        {
            Naslov(naslov);
            this.lblPoruka.Text = poruka ?? "";
            Icon slika = Ikona(ikona);
            this.picIkona.Visible = slika != null;
            if (slika != null)
                this.picIkona.Image = slika.ToBitmap();

            DialogResult[] rezultati = Rezultati(dugmad);
            int podrazumijevano = defaultDugme == MessageBoxDefaultButton.Button3 ? 2 : defaultDugme == MessageBoxDefaultButton.Button2 ? 1 : 0;
            if (podrazumijevano >= rezultati.Length) podrazumijevano = 0;
            Button prvo = null;
            for (int i = rezultati.Length - 1; i >= 0; i--)
            {
                Button dugme = new Button
                {
                    Text = tekstDugmadi != null && i < tekstDugmadi.Length && !string.IsNullOrEmpty(tekstDugmadi[i]) ? tekstDugmadi[i] : Natpis(rezultati[i]),
                    DialogResult = rezultati[i],
                    AutoSize = true,
                    MinimumSize = new Size(80, 26)
                };
                this.pnlDugmad.Controls.Add(dugme);
                if (i == podrazumijevano) prvo = dugme;
                if (rezultati[i] == DialogResult.Cancel || (rezultati.Length == 1))
                    this.CancelButton = dugme;
            }
            this.AcceptButton = prvo;
            this.ActiveControl = prvo;

            return this.ShowDialog();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Rasporedi();
        }

        /// <summary>
        /// Tekst se prelama do najveće širine, a prozor se prilagođava tekstu i dugmadi. Radi se
        /// pri učitavanju, kad je prozor već prilagođen fontu.
        /// </summary>
        private void Rasporedi()
        {
            this.lblPoruka.Left = this.picIkona.Visible ? this.picIkona.Right + 12 : this.picIkona.Left;
            this.lblPoruka.Size = TextRenderer.MeasureText(this.lblPoruka.Text, this.lblPoruka.Font, new Size(this.lblPoruka.MaximumSize.Width, int.MaxValue), TextFormatFlags.WordBreak);
            int sirina = Math.Max(this.lblPoruka.Right + this.picIkona.Left, this.pnlDugmad.PreferredSize.Width);
            int visina = Math.Max(this.lblPoruka.Bottom, this.picIkona.Visible ? this.picIkona.Bottom : 0) + 12 + this.pnlDugmad.Height;
            this.ClientSize = new Size(Math.Max(sirina, 260), visina);
        }

        private static DialogResult[] Rezultati(MessageBoxButtons dugmad)
        {
            switch (dugmad)
            {
                case MessageBoxButtons.OKCancel: return new[] { DialogResult.OK, DialogResult.Cancel };
                case MessageBoxButtons.AbortRetryIgnore: return new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
                case MessageBoxButtons.YesNoCancel: return new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
                case MessageBoxButtons.YesNo: return new[] { DialogResult.Yes, DialogResult.No };
                case MessageBoxButtons.RetryCancel: return new[] { DialogResult.Retry, DialogResult.Cancel };
                default: return new[] { DialogResult.OK };
            }
        }

        private static string Natpis(DialogResult rezultat)
        {
            switch (rezultat)
            {
                case DialogResult.Cancel: return "Otkaži";
                case DialogResult.Abort: return "Prekini";
                case DialogResult.Retry: return "Ponovi";
                case DialogResult.Ignore: return "Zanemari";
                case DialogResult.Yes: return "Da";
                case DialogResult.No: return "Ne";
                default: return "U redu";
            }
        }

        private static Icon Ikona(MessageBoxIcon ikona)
        {
            switch (ikona)
            {
                case MessageBoxIcon.Error: return SystemIcons.Error;
                case MessageBoxIcon.Question: return SystemIcons.Question;
                case MessageBoxIcon.Warning: return SystemIcons.Warning;
                case MessageBoxIcon.Information: return SystemIcons.Information;
                default: return null;
            }
        }
    }
}
