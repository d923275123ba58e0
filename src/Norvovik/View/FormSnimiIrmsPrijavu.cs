/*
 * Save dialog for a tax return in the IRMS format. It proposes the folder and file name the caller
 * built, and lets the user choose whether the XML is written to the file, copied to the clipboard,
 * or both. The caller reads FileName, SnimanjeuXml and KopirajUClipboard after an OK.
 */
using Norvovik.Util;
using System;
using System.IO;
using System.Windows.Forms;

namespace Norvovik.View
{
    public partial class FormSnimiIrmsPrijavu : Form
    {
        public FormSnimiIrmsPrijavu()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Puna putanja XML fajla.
        /// </summary>
        public string FileName { get; private set; }

        public bool KopirajUClipboard { get; private set; }

        public bool SnimanjeuXml { get; private set; }

        /// <summary>
        /// Shows the dialog modally with folder\fajl proposed; the result is also left in
        /// DialogResult.
        /// </summary>
        public DialogResult Prikaz(string folder, string fajl, TipPoreskePrijave tip, bool kopiraj, string mjesec, string godina, string pib, string firma)
        {
            lblPrijava.Text = $"{tip}: {firma}, PIB {pib}, period {mjesec}/{godina}";
            txtFajl.Text = Path.Combine(folder ?? "", fajl ?? "");
            chkSnimi.Checked = true;
            chkClipboard.Checked = kopiraj;
            return ShowDialog();
        }

        private void btnIzbor_Click(object sender, EventArgs e)
        {
            using (var dlg = new SaveFileDialog())
            {
                dlg.Filter = "XML fajl (*.xml)|*.xml|Svi Fajlovi (*.*)|*.* ";
                dlg.InitialDirectory = Path.GetDirectoryName(txtFajl.Text);
                dlg.FileName = Path.GetFileName(txtFajl.Text);
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    txtFajl.Text = dlg.FileName;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            FileName = txtFajl.Text;
            SnimanjeuXml = chkSnimi.Checked;
            KopirajUClipboard = chkClipboard.Checked;
            DialogResult = DialogResult.OK;
        }
    }
}
