/*
 * Finansijski iskazi za tekucu godinu: zaglavlje (BilansZaglavlje, uredjuje se u
 * ZaglavljeIzvestajaForm), stavke svakog iskaza u tabeli BilansStavka (Tip = vrsta iskaza) i
 * snimanje iskaza u XML (FinansijskiIskazi) u fajl i/ili Clipboard. Sve cuvanje ide kroz
 * TaxisContext.
 */
using Norvovik.Taxis;
using Norvovik.Taxis.DataAccess;
using Norvovik.Taxis.Model;
using Norvovik.Taxis.Obrasci.Irms;
using Norvovik.Util;
using Norvovik.Util.Forme;
using Norvovik.Util.Model;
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
        private BilansZaglavlje _zaglavlje;
        private BindingList<BilansStavka> _stavke;
        private BilansTipEnum _tip;

        public FinansijskiIskazForm()
        {
            InitializeComponent();
            cmbIskaz.Items.AddRange(new object[] { Constants.BilansStanjaNaziv, Constants.BilansUspjehaNaziv, Constants.StatistickiAneksNaziv, Constants.IskazOTokovimaGotovineNaziv });
        }

        private void FinansijskiIskazForm_Load(object sender, EventArgs e)
        {
            try
            {
                TaxisContext.Inic(NorvovikKonekcija.ConString);
                int zaGodinu = NorvovikSys.GodinaInt;
                _zaglavlje = TaxisContext.BilansZaglavljes.FirstOrDefault(z => z.Godina == zaGodinu)
                             ?? TaxisContext.GetBilansZaglavlje(new BilansZaglavlje(zaGodinu));
                Text = $"Finansijski iskazi {_zaglavlje.Godina} - {_zaglavlje.NazivObveznika}";
                cmbIskaz.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                MsgBox.Greska(string.Format(Constants.GreskaPriOtvaranju, ex.Message), ex);
            }
        }

        /// <summary>
        /// Vrsta iskaza po redu u listi: bilans stanja, bilans uspjeha, statisticki aneks, tokovi
        /// gotovine.
        /// </summary>
        private static BilansTipEnum TipIskaza(int index)
        {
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
            _stavke = new BindingList<BilansStavka>(TaxisContext.PdList(_zaglavlje, _tip).OrderBy(s => s.RedniBroj).ToList());
            gridStavke.DataSource = _stavke;
            foreach (var kolona in new[] { "Id", "BilansZaglavljeId", "Tip", "BilansZaglavlje", "BoldProperties", "Formula", "Iznos3", "Iznos4" })
            {
                if (gridStavke.Columns.Contains(kolona)) gridStavke.Columns[kolona].Visible = false;
            }
        }

        private void btnZaglavlje_Click(object sender, EventArgs e)
        {
            if (_zaglavlje == null) return;
            using (var forma = new ZaglavljeIzvestajaForm())
            {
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
            gridStavke.EndEdit();
            try
            {
                foreach (var stavka in _stavke)
                {
                    stavka.BilansZaglavljeId = _zaglavlje.Id;
                    stavka.Tip = (int)_tip;
                }
                TaxisContext.InsertBilanStavke(_stavke.ToList());
                cmbIskaz_SelectedIndexChanged(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                MsgBox.Greska(string.Format(Constants.GreskaPriSnimanju, ex.Message), ex);
            }
        }

        private void btnXml_Click(object sender, EventArgs e)
        {
            if (_zaglavlje == null) return;
            try
            {
                var iskazi = new FinansijskiIskazi
                {
                    Zaglavlje = new FinansijskiIskaziZaglavlje
                    {
                        Godina = _zaglavlje.Godina.ToString(),
                        DatumOd = _zaglavlje.DatumOd,
                        DatumDo = _zaglavlje.DatumDo,
                        NazivObveznika = _zaglavlje.NazivObveznika,
                        SjedisteObveznika = _zaglavlje.SjedisteObveznika,
                        SifraDjelatnosti = _zaglavlje.SifraDjelatnosti,
                        MaticniBroj = _zaglavlje.MaticniBroj,
                        TipPromjene = _zaglavlje.TipPromjene == TipPromjene.Nema ? null : ((int)_zaglavlje.TipPromjene).ToString(),
                        Konsolidovani = _zaglavlje.Konsolidovani ? "true" : "false",
                        LiceKojeSastavljaIskaz_Naziv = _zaglavlje.LiceKojeSastavljaIskazNaziv,
                        LiceKojeSastavljaIskaz_JMBG = _zaglavlje.LiceKojeSastavljaIskazJmbg,
                        LiceKojeSastavljaIskaz_Email = _zaglavlje.LiceKojeSastavljaIskazEmail,
                        OdgovornoLice_Ime = _zaglavlje.OdgovornoLiceIme,
                        OdgovornoLice_Prezime = _zaglavlje.OdgovornoLicePrezime,
                        OdgovornoLice_JMBG = _zaglavlje.OdgovornoLiceJmbg,
                        FinansijskiIzvestajSastavljenNaDan = _zaglavlje.FinansijskiIzvestajSastavljenNaDan
                    },
                    BilanStanja = Stavke(BilansTipEnum.BilansStanje).Select(s => new BilanStanjaStavka { RedniBroj = s.RedniBroj, Pozicija = s.Pozicija, GrupaRacuna = s.GrupaRacuna, NapomenaBroj = s.Napomena, Iznos1 = s.Iznos1, Iznos2 = s.Iznos2, Iznos3 = s.Iznos3 }).ToArray(),
                    BilanUspjeha = Stavke(BilansTipEnum.BilansUspeha).Select(s => new BilanUspjehaStavka { RedniBroj = s.RedniBroj, Pozicija = s.Pozicija, GrupaRacuna = s.GrupaRacuna, NapomenaBroj = s.Napomena, Iznos1 = s.Iznos1, Iznos2 = s.Iznos2 }).ToArray(),
                    StatistickiAneks = Stavke(BilansTipEnum.StatistickiAneks).Select(s => new StatistickiAneksStavka { RedniBroj = s.RedniBroj, Pozicija = s.Pozicija, GrupaRacuna = s.GrupaRacuna, NapomenaBroj = s.Napomena, Iznos1 = s.Iznos1, Iznos2 = s.Iznos2 }).ToArray(),
                    IskazOTokovimaGotovine = Stavke(BilansTipEnum.TokoviGotovineDir).Select(s => new IskazOTokovimaGotovineStavka { RedniBroj = s.RedniBroj, Pozicija = s.Pozicija, Iznos1 = s.Iznos1, Iznos2 = s.Iznos2 }).ToArray()
                };

                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "Obrasci", "FinansijskiIskazi");
                if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);
                string firma = NorvovikStr.FileNameClear(_zaglavlje.NazivObveznika ?? "").Trim();
                string fajl = $"{firma}_{_zaglavlje.Godina}_FinansijskiIskazi.xml";

                using (var forma = new FormSnimiIrmsPrijavu())
                {
                    if (forma.Prikaz(folder, fajl, TipPoreskePrijave.FinansijskiIskaz, Properties.Settings.Default.KopirajPrijaveClipboard, "12", _zaglavlje.Godina.ToString(), _zaglavlje.MaticniBroj, _zaglavlje.NazivObveznika) != DialogResult.OK)
                        return;
                    string xml = XmlSerializerExtension.SerializeWithoutDeclaration(iskazi);
                    if (forma.SnimanjeuXml)
                        File.WriteAllText(forma.FileName, xml);
                    if (forma.KopirajUClipboard)
                        Clipboard.SetText(xml);
                }
                MsgBox.Show(Constants.UspesnoSnimljeno);
            }
            catch (Exception ex)
            {
                MsgBox.Greska(string.Format(Constants.GreskaPriSnimanju, ex.Message), ex);
            }
        }

        private IList<BilansStavka> Stavke(BilansTipEnum tip)
        {
            return TaxisContext.PdList(_zaglavlje, tip).OrderBy(s => s.RedniBroj).ToList();
        }
    }
}
