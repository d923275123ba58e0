/*
 * Edits the label printer and label layout settings (OsSettings) and saves them for the user;
 * the next label printed reads them anew.
 */
using System;
using System.Windows.Forms;

namespace Norvovik.Os.LabelPrint
{
    public partial class FormPodesavanjaOsLabel : Form
    {
        private readonly OsSettings _settings = new OsSettings();

        public FormPodesavanjaOsLabel()
        {
            InitializeComponent();
            propertyGrid1.SelectedObject = _settings;
        }

        private void btnSnimi_Click(object sender, EventArgs e)
        {
            _settings.Save();
            Close();
        }

        private void btnOdustani_Click(object sender, EventArgs e)
        {
            _settings.Reload();
            Close();
        }
    }
}
