/*
 * Finansijski iskazi za tekucu godinu: zaglavlje (BilansZaglavlje, uredjuje se u
 * ZaglavljeIzvestajaForm), stavke svakog iskaza u tabeli BilansStavka (Tip = vrsta iskaza) i
 * snimanje iskaza u XML (FinansijskiIskazi) u fajl i/ili Clipboard, samo uz ispravnu licencu
 * (ProveriVb). Sve cuvanje ide kroz TaxisContext.
 */
using Norvovik.Taxis;
using Norvovik.Taxis.DataAccess;
using Norvovik.Taxis.Model;
using Norvovik.Taxis.Obrasci.Irms;
using Norvovik.Util;
using Norvovik.Util.Forme;
using Norvovik.Util.Model;
using Norvovik.Util.Provera;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Norvovik.View
{
    public partial class FinansijskiIskazForm : Form
    {
        /// <summary>
        /// Header for the current year. It stays null until Load succeeds, and every handler
        /// returns early while it is null.
        /// </summary>
        private BilansZaglavlje _zaglavlje;
        /// <summary>
        /// Rows of the iskaz selected in the combo. Each combo change replaces this list with a new
        /// one from the database, so unsaved edits are dropped.
        /// </summary>
        private BindingList<BilansStavka> _stavke;
        /// <summary>
        /// Set from the combo; the save stamps it onto every row.
        /// </summary>
        private BilansTipEnum _tip;
        /// <summary>
        /// Set only by ProveriLic in the constructor; it is the only gate on XML export.
        /// </summary>
        private bool _aktivan;
        private string _aktivanPoruka = "";

        public FinansijskiIskazForm()
        {
            InitializeComponent();
            // The order must match the indexes in TipIskaza: 0 bilans stanja, 1 bilans uspjeha, 2
            // statisticki aneks, 3 tokovi gotovine.
            cmbIskaz.Items.AddRange(new object[] { Constants.BilansStanjaNaziv, Constants.BilansUspjehaNaziv, Constants.StatistickiAneksNaziv, Constants.IskazOTokovimaGotovineNaziv });
            // Kao kod prijave poreza na dobit: bez licence se samo upozorava, a snimanje u XML se ne dozvoljava.
            if (!ProveriLic())
            {
                // The form still opens; only the XML button is blocked later.
                MsgBox.Show(_aktivanPoruka, "Licenca neispravna");
            }
        }

        /// <summary>
        /// Ista provjera licence kao u PrijavaPdFormIrms: licenca mora postojati i biti aktivna (ili u
        /// probnom periodu), sa modulima VelriTec i Bilansi.
        /// </summary>
        private bool ProveriLic()
        {
            try
            {
                // The first check that fails picks the message, and only when all pass does
                // _aktivan become true.
                var pv = new ProveriVb();
                // With ProveriVb, ProbnaIstekla is the negation of Aktivan, so any licence the
                // server has not confirmed ends here.
                if (!pv.Postoji || (!pv.Aktivan && pv.ProbnaIstekla))
                    _aktivanPoruka = Norvovik.Bilans.Properties.Resources.porukaBilansLic;
                else if (pv.Aktivan && !pv.VelriTec)
                    _aktivanPoruka = Norvovik.Bilans.Properties.Resources.porukaBilansLic2;
                else if (pv.Aktivan && !pv.Bilansi)
                    _aktivanPoruka = Norvovik.Bilans.Properties.Resources.porukBilansLic3;
                else
                    return _aktivan = true;
            }
            catch (Exception)
            {
                // Any exception, including one from reading the resources, gives this fixed
                // message and leaves the licence inactive.
                _aktivanPoruka = "Greška kod startovanja programa err: 1001";
            }
            // Every path that does not pass all checks arrives here.
            return _aktivan = false;
        }

        private void FinansijskiIskazForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Must run before any TaxisContext query below.
                TaxisContext.Inic(NorvovikKonekcija.ConString);
                // Snimanje stavki azurira i arhivu bilansa (bilans_arh_stavka), koju pravi DAL bilansa.
                Norvovik.Bilans.Data.DAL.ProveriBazu();
                int zaGodinu = NorvovikSys.GodinaInt;
                // Uses the stored header for the year; if there is none, GetBilansZaglavlje makes
                // one from a new BilansZaglavlje for that year.
                _zaglavlje = TaxisContext.BilansZaglavljes.FirstOrDefault(z => z.Godina == zaGodinu)
                             ?? TaxisContext.GetBilansZaglavlje(new BilansZaglavlje(zaGodinu));
                Text = $"Finansijski iskazi {_zaglavlje.Godina} - {_zaglavlje.NazivObveznika}";
                // The combo starts with no selection (-1), so this fires
                // cmbIskaz_SelectedIndexChanged. _zaglavlje is already set here, so that handler
                // loads the rows instead of returning early.
                cmbIskaz.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                // After a failure _zaglavlje stays null, so the grid stays empty and the buttons
                // do nothing, apart from the licence message on XML.
                MsgBox.Greska(string.Format(Constants.GreskaPriOtvaranju, ex.Message), ex);
            }
        }

        /// <summary>
        /// Vrsta iskaza po redu u listi: bilans stanja, bilans uspjeha, statisticki aneks, tokovi
        /// gotovine.
        /// </summary>
        private static BilansTipEnum TipIskaza(int index)
        {
            // Index -1, or any other value not listed, falls to bilans stanja.
            switch (index)
            {
                case 1: return BilansTipEnum.BilansUspeha;
                case 2: return BilansTipEnum.StatistickiAneks;
                case 3: return BilansTipEnum.TokoviGotovineDir;
                default: return BilansTipEnum.BilansStanje;
            }
        }

        private void cmbIskaz_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_zaglavlje == null) return;
            _tip = TipIskaza(cmbIskaz.SelectedIndex);
            // Rows come from the database sorted by RedniBroj, not from the grid.
            _stavke = new BindingList<BilansStavka>(TaxisContext.PdList(_zaglavlje, _tip).OrderBy(s => s.RedniBroj).ToList());
            gridStavke.DataSource = _stavke;
            // The grid generates its columns from BilansStavka properties. Contains guards against
            // a name that is not among them; hidden are the keys, the link to the header, and
            // fields the user does not type in.
            foreach (var kolona in new[] { "Id", "BilansZaglavljeId", "Tip", "BilansZaglavlje", "BoldProperties", "Formula", "Iznos3", "Iznos4" })
            {
                if (gridStavke.Columns.Contains(kolona)) gridStavke.Columns[kolona].Visible = false;
            }
        }

        /// <summary>
        /// Nova stavka iskaza (redni broj, pozicija, iznosi se upisuju u tabeli); novi red same tabele je
        /// iskljucen, jer ga DataGridView pod Mono-om ne podnosi.
        /// </summary>
        private void btnDodaj_Click(object sender, EventArgs e)
        {
            if (_stavke == null) return;
            // A blank row. Because AllowUserToAddRows is off, it is the grid's last row.
            _stavke.Add(new BilansStavka());
            // Puts the cursor on the RedniBroj cell of that new row so typing starts there.
            gridStavke.CurrentCell = gridStavke.Rows[gridStavke.Rows.Count - 1].Cells["RedniBroj"];
            gridStavke.Focus();
        }

        private void btnZaglavlje_Click(object sender, EventArgs e)
        {
            if (_zaglavlje == null) return;
            using (var forma = new ZaglavljeIzvestajaForm())
            {
                // Only OK copies the edited header back and stores it; on Cancel the old header
                // stays in use.
                if (forma.Prikaz(_zaglavlje) == DialogResult.OK)
                {
                    try
                    {
                        _zaglavlje = forma.Zaglavlje;
                        TaxisContext.UpdateZaglavlje(_zaglavlje);
                    }
                    catch (Exception ex)
                    {
                        MsgBox.Greska(string.Format(Constants.GreskaPriSnimanju, ex.Message), ex);
                    }
                }
            }
        }

        private void btnSnimi_Click(object sender, EventArgs e)
        {
            if (_stavke == null) return;
            // Commits the cell still being edited, so its value is in _stavke before the save.
            gridStavke.EndEdit();
            try
            {
                foreach (var stavka in _stavke)
                {
                    // Rows added with btnDodaj have no header id or type yet, so every row is
                    // stamped before the insert.
                    stavka.BilansZaglavljeId = _zaglavlje.Id;
                    stavka.Tip = (int)_tip;
                }
                // Receives the whole list of the current iskaz, not just the changed rows.
                TaxisContext.InsertBilanStavke(_stavke.ToList());
                // Reloads from the database so the grid shows what was stored.
                cmbIskaz_SelectedIndexChanged(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                MsgBox.Greska(string.Format(Constants.GreskaPriSnimanju, ex.Message), ex);
            }
        }

        private void btnXml_Click(object sender, EventArgs e)
        {
            // The licence is checked before the header, so without a licence only the message
            // appears.
            if (!_aktivan)
            {
                MessageBox.Show(_aktivanPoruka, "Neispravna licenca", MessageBoxButtons.OK);
                return;
            }
            if (_zaglavlje == null) return;
            try
            {
                // Built from the stored rows of all four iskazi, so unsaved grid edits are not
                // exported.
                var iskazi = Iskazi(_zaglavlje);

                // Desktop\Obrasci\FinansijskiIskazi, created when missing.
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "Obrasci", "FinansijskiIskazi");
                if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);
                string firma = NorvovikStr.FileNameClear(_zaglavlje.NazivObveznika ?? "").Trim();
                // For a company "Firma" this is "Firma_<godina>_FinansijskiIskazi.xml", after
                // FileNameClear has cleaned the name.
                string fajl = $"{firma}_{_zaglavlje.Godina}_FinansijskiIskazi.xml";

                using (var forma = new FormSnimiIrmsPrijavu())
                {
                    // Cancelling the dialog leaves without writing anything and without a message.
                    if (forma.Prikaz(folder, fajl, TipPoreskePrijave.FinansijskiIskaz, Properties.Settings.Default.KopirajPrijaveClipboard, "12", _zaglavlje.Godina.ToString(), _zaglavlje.MaticniBroj, _zaglavlje.NazivObveznika) != DialogResult.OK)
                        return;
                    // Serialized once and used for both the file and the clipboard.
                    string xml = XmlSerializerExtension.SerializeWithoutDeclaration(iskazi);
                    if (forma.SnimanjeuXml)
                        File.WriteAllText(forma.FileName, xml);
                    if (forma.KopirajUClipboard)
                        Clipboard.SetText(xml);
                }
                // Shown after any OK, even when neither the file nor the clipboard was chosen.
                MsgBox.Show(Constants.UspesnoSnimljeno);
            }
            catch (Exception ex)
            {
                MsgBox.Greska(string.Format(Constants.GreskaPriSnimanju, ex.Message), ex);
            }
        }

        /// <summary>
        /// Finansijski iskazi za XML: zaglavlje i snimljene stavke svakog iskaza.
        /// </summary>
        internal static FinansijskiIskazi Iskazi(BilansZaglavlje zaglavlje)
        {
            // TipPromjene.Nema is left null and Konsolidovani is written as "true" or "false".
            // Only bilans stanja carries Iznos3, and tokovi gotovine has no GrupaRacuna or
            // NapomenaBroj.
            return new FinansijskiIskazi
            {
                Zaglavlje = new FinansijskiIskaziZaglavlje
                {
                    Godina = zaglavlje.Godina.ToString(),
                    DatumOd = zaglavlje.DatumOd,
                    DatumDo = zaglavlje.DatumDo,
                    NazivObveznika = zaglavlje.NazivObveznika,
                    SjedisteObveznika = zaglavlje.SjedisteObveznika,
                    SifraDjelatnosti = zaglavlje.SifraDjelatnosti,
                    MaticniBroj = zaglavlje.MaticniBroj,
                    TipPromjene = zaglavlje.TipPromjene == TipPromjene.Nema ? null : ((int)zaglavlje.TipPromjene).ToString(),
                    Konsolidovani = zaglavlje.Konsolidovani ? "true" : "false",
                    LiceKojeSastavljaIskaz_Naziv = zaglavlje.LiceKojeSastavljaIskazNaziv,
                    LiceKojeSastavljaIskaz_JMBG = zaglavlje.LiceKojeSastavljaIskazJmbg,
                    LiceKojeSastavljaIskaz_Email = zaglavlje.LiceKojeSastavljaIskazEmail,
                    OdgovornoLice_Ime = zaglavlje.OdgovornoLiceIme,
                    OdgovornoLice_Prezime = zaglavlje.OdgovornoLicePrezime,
                    OdgovornoLice_JMBG = zaglavlje.OdgovornoLiceJmbg,
                    FinansijskiIzvestajSastavljenNaDan = zaglavlje.FinansijskiIzvestajSastavljenNaDan
                },
                BilanStanja = Stavke(zaglavlje, BilansTipEnum.BilansStanje).Select(s => new BilanStanjaStavka { RedniBroj = s.RedniBroj, Pozicija = s.Pozicija, GrupaRacuna = s.GrupaRacuna, NapomenaBroj = s.Napomena, Iznos1 = s.Iznos1, Iznos2 = s.Iznos2, Iznos3 = s.Iznos3 }).ToArray(),
                BilanUspjeha = Stavke(zaglavlje, BilansTipEnum.BilansUspeha).Select(s => new BilanUspjehaStavka { RedniBroj = s.RedniBroj, Pozicija = s.Pozicija, GrupaRacuna = s.GrupaRacuna, NapomenaBroj = s.Napomena, Iznos1 = s.Iznos1, Iznos2 = s.Iznos2 }).ToArray(),
                StatistickiAneks = Stavke(zaglavlje, BilansTipEnum.StatistickiAneks).Select(s => new StatistickiAneksStavka { RedniBroj = s.RedniBroj, Pozicija = s.Pozicija, GrupaRacuna = s.GrupaRacuna, NapomenaBroj = s.Napomena, Iznos1 = s.Iznos1, Iznos2 = s.Iznos2 }).ToArray(),
                IskazOTokovimaGotovine = Stavke(zaglavlje, BilansTipEnum.TokoviGotovineDir).Select(s => new IskazOTokovimaGotovineStavka { RedniBroj = s.RedniBroj, Pozicija = s.Pozicija, Iznos1 = s.Iznos1, Iznos2 = s.Iznos2 }).ToArray()
            };
        }

        /// <summary>
        /// The same query and order as the combo handler, so the XML matches what the grid shows
        /// after a save.
        /// </summary>
        private static IList<BilansStavka> Stavke(BilansZaglavlje zaglavlje, BilansTipEnum tip)
        {
            return TaxisContext.PdList(zaglavlje, tip).OrderBy(s => s.RedniBroj).ToList();
        }
    }
}
