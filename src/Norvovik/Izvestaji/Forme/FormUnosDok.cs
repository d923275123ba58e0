/*
 * Unos broja dokumenta kad ga poziv (Interfejs.Racun*NaMail) ne donese: Prikaz vraća upisani tekst,
 * a DialogResult kaže da li je potvrđen (OK) ili odustao (Cancel).
 */
using System.Windows.Forms;

namespace Norvovik.Izvestaji.Forme
{
    public partial class FormUnosDok : Form
    {
        public FormUnosDok()
        {
            InitializeComponent();
        }

        public string Prikaz()
        {
            ShowDialog();
            return txtDokument.Text.Trim();
        }
    }
}
