/*
 * Shows a modal dialog for editing one BilansZaglavlje header, with every input bound through
 * zaglavljeBindingSource. It can also fill the taxpayer's name, seat, address, email and phone
 * from a remote lookup keyed on the text in txtMaticniBroj. Prikaz wraps the record in a one-item
 * list, binds it and shows the dialog. The save button commits pending edits and reads the bound
 * item back into Zaglavlje. UcitajAdrese reads web service addresses from an XML file next to the
 * assembly and falls back to fixed addresses on any exception.
 */
using ZaltaRio.Client.Irms;
using Norvovik.Taxis.Model;
using Norvovik.Util.Forme;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;

namespace Norvovik.View
{
    public partial class ZaglavljeIzvestajaForm : Form
    {
        /// <summary>
        /// Holds the single record being edited, because the binding source needs a list to bind
        /// to.
        /// </summary>
        List<BilansZaglavlje> _zaglavljeList;
        public BilansZaglavlje Zaglavlje { get; set; }
        public AdreseWebServisa Adrese { get; set; }
        public ZaglavljeIzvestajaForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Zaglavlje is set before the dialog opens, so it holds the passed record even when the
        /// user cancels. The returned result comes from the DialogResult values set on btnSnimi
        /// (OK) and btnCancel (Cancel).
        /// </summary>
        public DialogResult Prikaz(BilansZaglavlje zaglavljeIzvestaja)
        {
            _zaglavljeList = new List<BilansZaglavlje>() { zaglavljeIzvestaja };
            zaglavljeBindingSource.DataSource = _zaglavljeList;
            zaglavljeBindingSource.MoveFirst();
            Zaglavlje = zaglavljeIzvestaja;
            return ShowDialog();
        }

        private void btnSnimi_Click(object sender, EventArgs e)
        {
            // Pushes any value still being edited in the focused input into the bound object
            // before Current is read; without it, the last edit could be missing from Zaglavlje.
            zaglavljeBindingSource.EndEdit();
            Zaglavlje = (BilansZaglavlje)zaglavljeBindingSource.Current;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
        }

        private void inputCheckBox1_CheckedChanged(object sender, EventArgs e)
        {

        }
        private void UcitajAdrese()
        {
            try
            {
                XmlDocument xml = new XmlDocument();
                // With no resolver, external DTDs and entities are not fetched while the file
                // loads.
                xml.XmlResolver = null;

                xml.Load($"{Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)}\\{"AdreseWebServisa.xml"}");

                // On the document node, this path matches only a root element named ADRESE, so the
                // loop runs at most once.
                XmlNodeList nodes = xml.SelectNodes("ADRESE");

                if (nodes == null) return;

                foreach (XmlNode node in nodes)
                {
                    string adresaZaFormulare = string.Empty;
                    string adresaZaSlanje = string.Empty;

                    // A missing child element leaves the matching address as an empty string.
                    XmlNode xmlNodeA = node.SelectSingleNode("ADRESA_ZA_FORMULARE");
                    if (xmlNodeA != null)
                    {
                        adresaZaFormulare = xmlNodeA.InnerText;
                    }
                    XmlNode xmlNodeB = node.SelectSingleNode("ADRESA_ZA_SLANJE");
                    if (xmlNodeB != null)
                    {
                        adresaZaSlanje = xmlNodeB.InnerText;
                    }

                    Adrese = new AdreseWebServisa()
                    {
                        Formulari = adresaZaFormulare,
                        Slanje = adresaZaSlanje
                    };

                }
            }
            catch
            {
                // Any failure, such as a missing or malformed file, falls back to one fixed
                // address used for both forms and sending.
                Adrese = new AdreseWebServisa()
                {
                    Formulari = "http://eprijava.tax.gov.me/FinancialStatementService/FinancialStatementService.svc",
                    Slanje = "http://eprijava.tax.gov.me/FinancialStatementService/FinancialStatementService.svc"
                };
            }        
        }       
        
        /// <summary>
        /// Blocks the calling UI thread until the async lookup finishes. On any exception it shows
        /// the error text and returns null, which the caller treats as an invalid PIB.
        /// </summary>
        private ZaltaRio.Client.Irms.BusinessEntityDetailsResponse ProveriPib(string pib)
        {
            string messageErr = string.Empty;            
            Norvovik.Services.IIrmsPortalService servisPortal = Norvovik.Servisi.ServiceProvider.GetRequiredService<Norvovik.Services.IIrmsPortalService>();
            try
            {
                return Task.Run(() => { return servisPortal.GetBusinessEntityAsync(pib); }).Result;

            }
            catch (Exception ex)
            {
                MessageBox.Show("Greška:" + messageErr + "\r\nNapomena: za provjeru Pib-a je neophodna internet veza." + ex.Message);
                return null;
            }

        }

        private void btnProveriPib_Click(object sender, EventArgs e)
        {
            // The wait cursor covers the blocking lookup and is reset before the result is
            // checked.
            Cursor.Current = Cursors.WaitCursor;
            BusinessEntityDetailsResponse pibResponse = ProveriPib(txtMaticniBroj.Text);
            Cursor.Current = Cursors.Default;
            if (pibResponse != null)
            {
                // Each field is overwritten only when it differs, and change records whether any
                // field was replaced. The name is cut to 250 characters, so a 300-character name
                // keeps its first 250.
                string naziv = pibResponse.FullName ?? string.Empty;
                bool change = false;
                if (!txtNazivObveznika.Text.Equals(naziv))
                {
                    txtNazivObveznika.Text = naziv.Length < 250 ? naziv : naziv.Substring(0, 250);
                    change = true;
                }
                if (!txtSjedisteObveznika.Text.Equals(pibResponse.City))
                {
                    txtSjedisteObveznika.Text = pibResponse.City;
                    change = true;
                }
                string adresa = pibResponse.Address ?? string.Empty;
                if (!txtAdresaObveznika.Text.Equals(adresa))
                {
                    // The address is cut the same way, to at most 100 characters.
                    txtAdresaObveznika.Text = adresa.Length < 100 ? adresa : adresa.Substring(0, 100);
                    change = true;
                }
                if (!txtKontaktEmailObveznika.Text.Equals(pibResponse.Email))
                {
                    txtKontaktEmailObveznika.Text = pibResponse.Email;
                    change = true;
                }
                if (!txtTelefonObveznika.Text.Equals(pibResponse.PhoneNumber))
                {
                    txtTelefonObveznika.Text = pibResponse.PhoneNumber;
                    change = true;
                }

                // The user is told to save only when at least one field was actually replaced.
                if (change)
                {
                    MsgBox.Show("Obavezno snimite zaglavlje jer je promenjen naziv ili sjedište prema registraciji u poreskoj");
                }


            }
            else
            {
                MsgBox.Show("  Nekorektan PIB ili obveznik nije registrovan u CRPS.", "Provera PIB-a", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
    }
}
