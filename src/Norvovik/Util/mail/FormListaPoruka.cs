/*
 * Modal window that lists sent messages for one Email's sender address by querying its Sender.
 * Prikaz stores the Email and shows the dialog; the Shown event and the button both run
 * PrikazPoruka. PrikazPoruka builds a SendGridQueryFilter from the filter controls, calls
 * Sender.MessagesList, deserialises the JSON body into a MessageList and binds it to the grid.
 * Prikaz must run first with Sender set, because PrikazPoruka reads both.
 */
namespace Norvovik.Util.mail
{
    using System;
    using System.ComponentModel;
    using System.Threading.Tasks;
    using System.Windows.Forms;

    using Newtonsoft.Json;

    public partial class FormListaPoruka : Form
    {
        #region Privates

        private Email _mailPoruka;

        #endregion

        #region Constructors and Destructors

        public FormListaPoruka()
        {
            this.InitializeComponent();
            // Matches the filter's own default start of three days before today.
            this.startDateTimePicker.Value = DateTime.Today.AddDays(-3);
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The prikaz.
        /// </summary>
        /// <param name="mailPoruka">
        /// The mail poruka.
        /// </param>
        public void Prikaz(Email mailPoruka)
        {
            this._mailPoruka = mailPoruka;
            this.ShowDialog();
        }

        #endregion

        #region Methods

        /// <summary>
        /// The poveži poruke.
        /// </summary>
        /// <param name="lista">
        /// The lista.
        /// </param>
        private void PoveziPoruke(MessageList lista)
        {
            // A null list leaves the rows that are already shown.
            if (lista != null)
            {
                this.dataGridView1.ReadOnly = true;
                // The designer sets DataMember to "Messages", so the grid shows the list's
                // Messages entries.
                this.bindingSource1.DataSource = lista;
                this.dataGridView1.Refresh();
            }
        }

        private async void btnOtvori_Click(object sender, EventArgs e)
        {
            await this.PrikazPoruka();
        }

        /// <summary>
        /// The prikaz poruka.
        /// </summary>
        private async Task PrikazPoruka()
        {
            // Disables the button so queries cannot overlap; DoEvents lets the cursor and button
            // state repaint before the await.
            this.Cursor = Cursors.WaitCursor;
            this.btnOtvori.Enabled = false;
            Application.DoEvents();

            var filter = new SendGridQueryFilter();
            filter.From_email = this._mailPoruka.From;
            filter.StartDate = this.startDateTimePicker.Value;
            int broj;
            // Empty or non-numeric text keeps the filter's default of 20; larger counts are
            // capped, e.g. "5000" becomes 1000.
            if ((this.txtBrojPoruka.Text != "") && int.TryParse(this.txtBrojPoruka.Text, out broj))
            {
                filter.limit = broj;
            }

            if (filter.limit > 1000)
            {
                filter.limit = 1000;
            }

            if (this.txtToEmail.Text != "")
            {
                filter.To_email = this.txtToEmail.Text;
            }

            if (this.txtToEmail.Text != "")
            {
                filter.To_email = this.txtToEmail.Text;
            }

            // Index 0 is the all-statuses entry, so only a specific status adds a filter, sent as
            // the item's text.
            if (this.statusComboBox.SelectedIndex > 0)
            {
                filter.Status = this.statusComboBox.Text;
            }

            var sendGridRezultat = await this._mailPoruka.Sender.MessagesList(filter);
            // Only a status of exactly "OK" is treated as success; otherwise the user is told and
            // the controls are restored.
            if (sendGridRezultat.Status != "OK")
            {
                MessageBox.Show(@"Greška kod pregleda e-mail poruka", @"Arhiva poslatih poruka");
                this.Cursor = Cursors.Default;
                this.btnOtvori.Enabled = true;
                Application.DoEvents();
                return;
            }

            var listaPoruka = JsonConvert.DeserializeObject<MessageList>(sendGridRezultat.Body);
            if (listaPoruka != null)
            {
                this.PoveziPoruke(listaPoruka);
            }

            this.Cursor = Cursors.Default;
            this.btnOtvori.Enabled = true;
            Application.DoEvents();
        }

        private async void FormListaPoruka_Shown(object sender, EventArgs e)
        {
            await this.PrikazPoruka();
        }

        #endregion
    }
}
