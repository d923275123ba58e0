/*
 * Bilansi: izbor bilansa iz definicija (Obrazac.FajlDefinicije) i perioda, proračun iz glavne
 * knjige (Obrazac.Kreiraj), prikaz redova, arhiviranje u bilans_arh / bilans_arh_stavka
 * (DAL.UpdateBilans) i učitavanje arhiviranog bilansa (DAL.GetBilans, Obrazac.UcitajIzDs).
 * Podatke o obvezniku za arhivu daje zaglavlje finansijskih iskaza (ZaglavljeIzvestajaForm).
 * Bez ispravne licence forma javlja poruku; kao kod ostalih finansijskih iskaza licenca brani izvoz
 * i štampu, ne snimanje u bazu, pa se i bez nje bilans arhivira. Poruku "BILANS;KNJ"
 * koju šalje Interfejs.BilansPrikaz obrađuje ObradiPoruku: ponovo računa izabrani bilans.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Norvovik.Bilans;
using Norvovik.Taxis.DataAccess;
using Norvovik.Taxis.Model;
using Norvovik.Util;
using Norvovik.Util.Forme;
using Norvovik.Util.Provera;
using DAL = Norvovik.Bilans.Data.DAL;
using Poruke = Norvovik.Bilans.Properties.Resources;

namespace Norvovik.View
{
    public partial class FormBilansi : Form
    {
        /// <summary>
        /// The calculator and holder of the shown data; the grid is bound to its BilansDS.bilans
        /// table, and Obracunaj, Snimi and btnUcitaj_Click all work on that same data set.
        /// </summary>
        private readonly Obrazac _obrazac = new Obrazac();
        /// <summary>
        /// A separate data set that only UcitajArhivu fills, so reloading the archive list never
        /// touches the balance rows shown from _obrazac.BilansDS.
        /// </summary>
        private readonly DataSetBilans _arhiva = new DataSetBilans();
        /// <summary>
        /// Archive ids in the same order as the cboArhiva entries; btnUcitaj_Click maps
        /// SelectedIndex to an id through this list, so both are cleared and filled together.
        /// </summary>
        private readonly List<int> _arhivaId = new List<int>();
        /// <summary>
        /// Imena (atribut name) vidljivih definicija, istim redom kao BilansId.
        /// </summary>
        private readonly List<string> _imena = new List<string>();
        /// <summary>
        /// Cached header; it stays null until UcitajZaglavlje reads it from the database or the
        /// header dialog returns OK.
        /// </summary>
        private BilansZaglavlje _zaglavlje;
        /// <summary>
        /// Archive number of the shown balance: 0 after a fresh calculation, so Snimi picks a new
        /// number; otherwise the number it was loaded from or last saved under, so saving again
        /// reuses it.
        /// </summary>
        private int _bilansArhId;
        /// <summary>
        /// True while a calculated balance has not been archived; FormClosing and ObradiPoruku ask
        /// about saving only then.
        /// </summary>
        private bool _izmene;
        /// <summary>
        /// Set by ProveriLic, which also returns it; Load uses the result only to decide whether
        /// _aktivanPoruka is shown.
        /// </summary>
        private bool _aktivan;
        private string _aktivanPoruka = "";

        public FormBilansi()
        {
            // InitializeComponent must run first so the binding source and grid exist before they
            // are bound.
            InitializeComponent();
            // DataGridView pod Mono-om vezuje kolone samo za BindingSource koji već ima listu.
            bilansBindingSource.DataSource = _obrazac.BilansDS.bilans;
            // The grid is bound to the binding source rather than to the table, so later code only
            // swaps bilansBindingSource.DataSource.
            grdBilans.DataSource = bilansBindingSource;
        }

        private void FormBilansi_Load(object sender, EventArgs e)
        {
            // The pickers start from the period defaults held by the Obrazac.
            dtpOd.Value = _obrazac.DatumOd;
            dtpDo.Value = _obrazac.DatumDo;
            // Definitions load before the licence check, so the balance list is filled even when
            // the warning appears.
            OtvoriXML();
            if (!ProveriLic())
            {
                MsgBox.Show(_aktivanPoruka, Poruke.Upozorenje, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            btnSnimi.Enabled = false;
            try
            {
                // The database check and the archive list share one try, so if ProveriBazu throws,
                // the archive list stays empty and only the error is shown.
                DAL.ProveriBazu();
                UcitajArhivu();
            }
            catch (Exception ex)
            {
                MsgBox.Show(ex.Message, Poruke.FormBilansi_Greska, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Puni izbor bilansa vidljivim definicijama (visible veće od 0), istim redom kojim ih
        /// Obrazac broji u BilansId.
        /// </summary>
        private void OtvoriXML()
        {
            // Any failure reading the file or an attribute, such as a missing or non-numeric
            // visible attribute, stops the loop with one message; entries added before the failure
            // stay in both lists.
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(new FileInfo(Obrazac.FajlDefinicije).FullName);
                cboBilans.Items.Clear();
                _imena.Clear();
                // Only balance elements directly under the balances root are read, in document
                // order.
                foreach (XmlNode bn in doc.SelectNodes("balances/balance"))
                {
                    // Example: visible="0" skips the entry and visible="1" adds it, so cboBilans
                    // index i and _imena[i] both refer to the i-th visible definition, the index
                    // later passed to Kreiraj and BilansId.
                    if (bn.Attributes != null && Convert.ToInt32(bn.Attributes["visible"].Value) > 0)
                    {
                        _imena.Add(bn.Attributes["name"].Value);
                        // The title is display text only; archived balances are matched by the
                        // name kept in _imena.
                        cboBilans.Items.Add(bn.Attributes["title"] != null ? bn.Attributes["title"].Value : bn.Attributes["name"].Value);
                    }
                }
                // Selecting the first entry lets Obracunaj run without a user choice; with no
                // visible definitions the index stays -1 and Obracunaj returns at once.
                if (cboBilans.Items.Count > 0)
                    cboBilans.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                MsgBox.Show(Poruke.FormBilansi_OtvoriXML_Greška_kod_čitanja_definicija_izveštaja + "\n" + ex.Message,
                    Poruke.FormBilansi_Greska, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Isto pravilo kao kod ostalih finansijskih iskaza: bez licence, bez modula VelriTec ili
        /// Bilansi _aktivan je false, a _aktivanPoruka kaže zašto.
        /// </summary>
        private bool ProveriLic()
        {
            try
            {
                var pv = new ProveriVb();
                if (!pv.Postoji)
                {
                    _aktivanPoruka = Poruke.porukaBilansLic;
                    _aktivan = false;
                    return _aktivan;
                }

                // An inactive licence still counts as active while the trial has not expired; only
                // an expired trial disables it, and then porukaBilansLic is kept for the warning.
                if (!pv.Aktivan)
                {
                    _aktivanPoruka = Poruke.porukaBilansLic;
                    if (pv.ProbnaIstekla)
                    {
                        _aktivan = false;
                    }
                    else
                    {
                        _aktivan = true;
                        _aktivanPoruka = "";
                    }

                    return _aktivan;
                }

                // Module checks come after the licence checks, so the first missing piece decides
                // which message is shown.
                if (!pv.VelriTec)
                {
                    _aktivanPoruka = Poruke.porukaBilansLic2;
                    _aktivan = false;
                    return _aktivan;
                }

                if (!pv.Bilansi)
                {
                    _aktivanPoruka = Poruke.porukBilansLic3;
                    _aktivan = false;
                    return _aktivan;
                }

                _aktivan = true;
                return _aktivan;
            }
            catch (Exception)
            {
                // Any exception during the check is treated as a missing licence.
                _aktivanPoruka = "Greška kod startovanja programa err: 1001";
                _aktivan = false;
                return _aktivan;
            }
        }

        private void btnObracunaj_Click(object sender, EventArgs e)
        {
            Obracunaj();
        }

        private void Obracunaj()
        {
            // With no selected definition there is nothing to calculate; this also covers calls
            // from ObradiPoruku.
            if (cboBilans.SelectedIndex < 0)
                return;
            try
            {
                Cursor = Cursors.WaitCursor;
                // Rounding is read only when calculating, so toggling the box alone does not
                // change the shown values.
                _obrazac.Zaokruzi = chkZaokruzi.Checked;
                // Mono's DataGridView moves its current cell to the old position on rebinding, past the end of fewer rows.
                bilansBindingSource.Position = 0;
                // Only the date part of each picker is passed, so a time of day does not shift the
                // period.
                _obrazac.Kreiraj(cboBilans.SelectedIndex, dtpOd.Value.Date, dtpDo.Value.Date);
                // Rebinding after Kreiraj makes the grid pick up the refilled table.
                bilansBindingSource.DataSource = _obrazac.BilansDS.bilans;
                // A fresh calculation is not tied to any archive entry, so saving it creates a new
                // number.
                _bilansArhId = 0;
                _izmene = true;
                btnSnimi.Enabled = true;
                // The status shows the definition title followed by both period dates in
                // dd.MM.yyyy form.
                lblStatus.Text = string.Format("{0}: {1:dd.MM.yyyy} - {2:dd.MM.yyyy}", _obrazac.BilansObrazac.bname, dtpOd.Value, dtpDo.Value);
            }
            catch (Exception ex)
            {
                MsgBox.Show(ex.Message, Poruke.FormBilansi_Greska, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // The cursor is restored even when Kreiraj throws.
                Cursor = Cursors.Default;
            }
        }

        private void btnZaglavlje_Click(object sender, EventArgs e)
        {
            try
            {
                ZaglavljeIzvestajaForm frm = new ZaglavljeIzvestajaForm();
                // The dialog gets the cached or freshly read header; only on OK does the edited
                // header replace the cache and get written back through TaxisContext.
                if (frm.Prikaz(UcitajZaglavlje()) == DialogResult.OK)
                {
                    _zaglavlje = frm.Zaglavlje;
                    TaxisContext.UpdateZaglavlje(_zaglavlje);
                }
            }
            catch (Exception ex)
            {
                MsgBox.Show(ex.Message, Poruke.FormBilansi_Greska, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private BilansZaglavlje UcitajZaglavlje()
        {
            // The database is read once per form; later calls return the cached object, including
            // edits made in the dialog.
            if (_zaglavlje == null)
            {
                TaxisContext.Inic(NorvovikSys.conString);
                _zaglavlje = TaxisContext.GetBilansZaglavlje();
            }
            return _zaglavlje;
        }

        private void btnSnimi_Click(object sender, EventArgs e)
        {
            Snimi();
        }

        /// <summary>
        /// Arhivira prikazani bilans: zaglavlje u bilans_arh (podaci obveznika iz zaglavlja
        /// finansijskih iskaza) i redove u bilans_arh_stavka. Bilans učitan iz arhive zadržava
        /// svoj broj, novi dobija sledeći.
        /// </summary>
        private bool Snimi()
        {
            // Nothing is archived before a calculation or load has set BilansObrazac, or when it
            // produced no rows; the false result makes FormClosing keep the form open.
            if (_obrazac.BilansObrazac == null || _obrazac.BilansDS.bilans.Rows.Count == 0)
                return false;
            try
            {
                Cursor = Cursors.WaitCursor;
                BilansZaglavlje z = UcitajZaglavlje();
                DataSetBilans ds = _obrazac.BilansDS;
                int id = _bilansArhId;
                if (id == 0)
                {
                    object max = DAL.ExecScalar("SELECT MAX(bilans_arh_id) FROM bilans_arh", new object[0]);
                    // MAX over an empty table gives NULL, so the first number is 1; otherwise it
                    // is the highest plus one, e.g. ids 1, 2 and 5 give 6.
                    id = (max == null || max == DBNull.Value) ? 1 : Convert.ToInt32(max) + 1;
                }

                // Clearing both archive tables first means the data set passed to UpdateBilans
                // holds only this header and its items.
                ds.bilans_arh.Clear();
                ds.bilans_arh_stavka.Clear();
                DataRow h = ds.bilans_arh.NewRow();
                h["bilans_arh_id"] = id;
                h["cp_preduzece_id"] = 0;
                h["fk_kp_kontni_plan_id"] = 0;
                // Period and year are taken from the pickers as they stand at save time.
                h["datum_od"] = dtpOd.Value.Date;
                h["datum_do"] = dtpDo.Value.Date;
                h["name"] = _obrazac.BilansObrazac.name;
                h["naslov"] = _obrazac.BilansObrazac.bname;
                h["maticni_broj"] = z.MaticniBroj;
                h["sifra_delatnosti"] = z.SifraDjelatnosti;
                h["pib"] = z.MaticniBroj;
                h["vrsta_posla"] = "";
                h["naziv"] = z.NazivObveznika;
                h["sediste"] = z.SjedisteObveznika;
                h["Datum"] = z.FinansijskiIzvestajSastavljenNaDan;
                h["Godina"] = dtpDo.Value.Year.ToString();
                ds.bilans_arh.Rows.Add(h);

                // One item per shown row, in table order; di and ob go to col1 and col2, and grupa
                // goes to pozicija.
                foreach (DataRow r in ds.bilans.Rows)
                {
                    DataRow s = ds.bilans_arh_stavka.NewRow();
                    s["bilans_arh_id"] = id;
                    s["opis"] = r["opis"];
                    s["AOP"] = r["aop"];
                    s["grupa_racuna"] = r["grupa_racuna"];
                    s["napomena"] = r["napomena"];
                    s["pozicija"] = r["grupa"];
                    s["nivo"] = r["nivo"];
                    s["col1"] = r["di"];
                    s["col2"] = r["ob"];
                    s["v1"] = r["v1"];
                    s["v2"] = r["v2"];
                    s["v3"] = r["v3"];
                    s["v4"] = r["v4"];
                    s["name"] = r["name"];
                    s["naslov"] = r["naslov"];
                    ds.bilans_arh_stavka.Rows.Add(s);
                }

                // State changes only after UpdateBilans returns; if it throws, _bilansArhId and
                // _izmene keep their old values and the catch reports the error.
                DAL.UpdateBilans(ds);
                _bilansArhId = id;
                _izmene = false;
                // Reloading the list makes the new or overwritten entry selectable.
                UcitajArhivu();
                lblStatus.Text = string.Format("{0} arhiviran pod brojem {1}", _obrazac.BilansObrazac.bname, id);
                return true;
            }
            catch (Exception ex)
            {
                MsgBox.Show(ex.Message, Poruke.FormBilansi_Snimanje_obrasca, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Spisak arhiviranih bilansa (DAL.GetBilansi) za izbor u cboArhiva.
        /// </summary>
        private void UcitajArhivu()
        {
            // GetBilansi fills _arhiva, and the combo and _arhivaId are rebuilt from its
            // bilans_arh rows so their indexes stay matched.
            DAL.GetBilansi(_arhiva);
            cboArhiva.Items.Clear();
            _arhivaId.Clear();
            foreach (DataRow r in _arhiva.bilans_arh.Rows)
            {
                _arhivaId.Add(Convert.ToInt32(r["bilans_arh_id"]));
                cboArhiva.Items.Add(string.Format("{0} - {1} {2:dd.MM.yyyy} - {3:dd.MM.yyyy}", r["bilans_arh_id"], r["naslov"], r["datum_od"], r["datum_do"]));
            }
        }

        private void btnUcitaj_Click(object sender, EventArgs e)
        {
            if (cboArhiva.SelectedIndex < 0)
                return;
            try
            {
                int id = _arhivaId[cboArhiva.SelectedIndex];
                // Reset for the same reason as in Obracunaj, before GetBilans refills the bound
                // table.
                bilansBindingSource.Position = 0;
                DAL.GetBilans(id, _obrazac.BilansDS);
                // The header is read from the first bilans_arh row that GetBilans loaded into the
                // shown data set.
                DataRow h = _obrazac.BilansDS.bilans_arh.Rows[0];
                int indeks = _imena.IndexOf(Convert.ToString(h["name"]));
                // If the archived name is not among the visible definitions, loading ends without
                // a message; the pickers, the selection and the state fields stay as they were.
                if (indeks < 0)
                    return;
                cboBilans.SelectedIndex = indeks;
                dtpOd.Value = Convert.ToDateTime(h["datum_od"]);
                dtpDo.Value = Convert.ToDateTime(h["datum_do"]);
                // BilansId is set directly instead of calling Kreiraj, and UcitajIzDs then builds
                // the shown rows from the loaded archive data.
                _obrazac.BilansId = indeks;
                _obrazac.Zaokruzi = chkZaokruzi.Checked;
                _obrazac.UcitajIzDs();
                bilansBindingSource.DataSource = _obrazac.BilansDS.bilans;
                // Keeping the archive number makes a later save overwrite this entry rather than
                // add one; _izmene is false because the rows match the archive.
                _bilansArhId = id;
                _izmene = false;
                btnSnimi.Enabled = true;
                lblStatus.Text = cboArhiva.Text;
            }
            catch (Exception ex)
            {
                MsgBox.Show(ex.Message, Poruke.FormBilansi_Greska, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void FormBilansi_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!_izmene)
                return;
            DialogResult odg = MsgBox.Show(Poruke.FormBilansi_PostojeIzmene, Poruke.FormBilansi_Snimanje_obrasca, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            // Cancel, or Yes followed by a failed save, keeps the form open; No closes without
            // saving.
            if (odg == DialogResult.Cancel || (odg == DialogResult.Yes && !Snimi()))
                e.Cancel = true;
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == MessageHelper.WM_COPYDATA)
            {
                // WM_COPYDATA carries data sent by another window; its lpData is read as the
                // message text.
                MessageHelper.COPYDATASTRUCT cds = (MessageHelper.COPYDATASTRUCT)m.GetLParam(typeof(MessageHelper.COPYDATASTRUCT));
                ObradiPoruku(cds.lpData);
            }
            // The base handler still runs for every message, including WM_COPYDATA.
            base.WndProc(ref m);
        }

        /// <summary>
        /// "BILANS;KNJ": prikaz bilansa za tekuću knjigu; nesnimljeni obračun se prvo može
        /// arhivirati, pa se izabrani bilans računa ponovo.
        /// </summary>
        private void ObradiPoruku(string poruka)
        {
            // Any text starting with BILANS is accepted; whatever follows, such as ;KNJ, is not
            // checked.
            if (string.IsNullOrEmpty(poruka) || !poruka.StartsWith("BILANS"))
                return;
            if (WindowState == FormWindowState.Minimized)
                WindowState = FormWindowState.Normal;
            // The window is brought forward before any question so the dialog appears over it.
            Activate();
            if (_izmene &&
                MsgBox.Show(Poruke.FormBilansi_PostojeIzmene, Poruke.FormBilansi_ObradiPoruku_Pitanje, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // The save result is not checked; Obracunaj runs whether the save succeeded, was
                // declined or failed, and replaces the unsaved rows.
                Snimi();
            }
            Obracunaj();
        }
    }
}
