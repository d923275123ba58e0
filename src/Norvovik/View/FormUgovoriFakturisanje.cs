/*
 * Builds invoices in bulk for every active contract of one billing type, or for one chosen
 * contract, in three steps: preview, create, and optionally fiscalize. The constructor reads the
 * active contracts once and fills the type, contract, period and date pickers. The Shown event
 * then runs the first preview. PregledAsync records which type, contract and date it used, asks
 * FakturisanjePoUgovorima for proposals and wraps each one in a RedPregleda row. OsvjeziIzabrano
 * is the shared refresh that rebuilds the bottom label, button texts, tooltips and the banner from
 * _svi. Any change of type, contract or date discards the preview through ProvjeriZastarjelo.
 * NapraviAsync asks for confirmation, creates the invoices and may pass the new ones to
 * FiskalizujRedoveAsync. Every async button goes through Sigurno, and _radim locks the controls
 * and blocks closing while work runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Norvovik.Services.Ugovori;
using Norvovik.Util;
using Norvovik.Util.Forme;
using VelriTec.Models.Fakture;
using VelriTec.Repositories;
using Fiskalizacija.Efi;
using Serilog;

namespace Norvovik.View
{
    /// <summary>
    /// Prozor za pravljenje faktura za čitavu vrstu ugovora (npr. svi mjesečni ugovori) odjednom.
    /// Prvo se prikaže pregled svega što će se desiti: koji su kupci na redu, koji se preskaču i
    /// u kakvom je stanju fiskalizacija svake fakture; zatim se fakture prave i po želji fiskalizuju.
    /// </summary>
    internal sealed class FormUgovoriFakturisanje : Form
    {
        /// <summary>
        /// The position in this array is the position in _cboVrsta, because Vrsta and OpisVrste
        /// index it by SelectedIndex. Naziv is the text shown in the combo, and Opis is put into
        /// sentences such as "koji se fakturišu {Opis}". Reordering the entries changes which
        /// billing type each combo item means.
        /// </summary>
        private static readonly (TipPodlogeEnum Tip, string Naziv, string Opis)[] Vrste = new[]
        {
            (TipPodlogeEnum.Mjesecno,  "Mjesečno",       "mjesečno"),
            (TipPodlogeEnum.Godisnje,  "Godišnje",       "godišnje"),
            (TipPodlogeEnum.Jednokratno, "Jednokratno",  "jednokratno"),
            (TipPodlogeEnum.UplataPoslije, "Prema uplati", "prema uplati")
        };

        /// <summary>
        /// Both repositories are taken from the service provider when the form is constructed, so a
        /// missing registration fails before the window appears.
        /// </summary>
        private readonly IFakturaPodlogaRepository _podloge = Norvovik.Servisi.ServiceProvider.GetRequiredService<IFakturaPodlogaRepository>();
        private readonly IUgovoriRepository _ugovori = Norvovik.Servisi.ServiceProvider.GetRequiredService<IUgovoriRepository>();
        /// <summary>
        /// Created on the first preview and reused after that. Creating invoices and fiscalizing
        /// both call it, and they can only run once a preview exists.
        /// </summary>
        private FakturisanjePoUgovorima _servis;
        /// <summary>
        /// Every row of the last preview, whatever the search box shows. Selection counts, totals
        /// and the list of invoices to fiscalize are always computed from this list, not from the
        /// grid.
        /// </summary>
        private List<RedPregleda> _svi = new List<RedPregleda>();
        // Aktivni ugovori za padajući spisak; čitaju se jednom, ne idu u bazu na svaku promjenu vrste.
        private readonly List<FakturaPodloga> _ugovoriIzbor = new List<FakturaPodloga>();

        private readonly ComboBox _cboVrsta = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 150 };
        private readonly ComboBox _cboUgovor = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 320, DropDownWidth = 440 };
        private readonly ComboBox _cboPeriod = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 110 };
        private readonly DateTimePicker _datum = new DateTimePicker { Format = DateTimePickerFormat.Short, Width = 120 };
        /// <summary>
        /// The default customer account goes onto every created invoice. NapraviAsync refuses to
        /// continue while this box is blank.
        /// </summary>
        private readonly TextBox _txtKonto = new TextBox { Width = 80, Text = "2020" };
        private readonly Button _btnPregled = new Button
        {
            Text = "Prikaži pregled", AutoSize = true, Height = 30,
            Font = new Font("Segoe UI", 9.75f, FontStyle.Bold)
        };
        private readonly TextBox _txtTrazi = new TextBox { Width = 260 };
        private readonly Button _btnOznaci = new Button { Text = "Označi sve", AutoSize = true, Height = 28 };
        private readonly Label _lblSazetak = new Label
        {
            AutoSize = true, ForeColor = SystemColors.GrayText,
            Padding = new Padding(0, 6, 0, 0)
        };
        private readonly DataGridView _grid = new DataGridView
        {
            Dock = DockStyle.Fill, AutoGenerateColumns = false,
            AllowUserToAddRows = false, AllowUserToDeleteRows = false, AllowUserToResizeRows = false,
            RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect,
            MultiSelect = false, BackgroundColor = SystemColors.Window,
            EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2,
            Font = new Font("Segoe UI", 9.75f)
        };

        // Traka iznad tabele: poruka poslije rada ili obavještenje da nema novih faktura.
        private readonly Label _lblTraka = new Label
        {
            Dock = DockStyle.Top, AutoSize = false, Height = 46, Padding = new Padding(12, 0, 12, 0),
            TextAlign = ContentAlignment.MiddleLeft, Font = new Font("Segoe UI", 10f, FontStyle.Bold),
            UseMnemonic = false, Visible = false
        };

        /// <summary>
        /// Shows either the summary of the current selection or, while _radim is set, the progress
        /// text written by the Progress callbacks.
        /// </summary>
        private readonly Label _lblIzabrano = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, UseMnemonic = false };
        private readonly Button _btnFiskalizujNapravljene = new Button
        {
            Text = "Fiskalizuj napravljene", AutoSize = true, Height = 32, Visible = false
        };
        /// <summary>
        /// Starts disabled and is enabled only by OsvjeziIzabrano, once a preview exists and at
        /// least one row that can be invoiced is ticked.
        /// </summary>
        private readonly Button _btnNapravi = new Button
        {
            Text = "Napravi i fiskalizuj", AutoSize = true, Height = 32,
            Enabled = false, Font = new Font("Segoe UI", 9.75f, FontStyle.Bold)
        };
        private readonly Button _btnZatvori = new Button { Text = "Zatvori", AutoSize = true, Height = 32, DialogResult = DialogResult.Cancel };
        private readonly Label _lblRezultat = new Label
        {
            Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft,
            UseMnemonic = false, ForeColor = SystemColors.GrayText, Visible = false
        };
        /// <summary>
        /// Shown only after creation has produced at least one document. It opens the fiscalization
        /// window with the first of those documents.
        /// </summary>
        private readonly Button _btnFiskal = new Button { Text = "Štampa i email…", AutoSize = true, Height = 32, Visible = false };
        private readonly ToolTip _savjet = new ToolTip { AutoPopDelay = 8000 };
        /// <summary>
        /// The reason the create button is disabled. It is shown as a manual tooltip over the
        /// button panel, because a disabled button shows no tooltip of its own.
        /// </summary>
        private string _razlogNeMoze;
        /// <summary>
        /// Stops the manual tooltip from being shown again on every MouseMove while the pointer
        /// stays over the disabled button.
        /// </summary>
        private bool _savjetVidljiv;
        /// <summary>
        /// Kept so that the period picker can be hidden for every type except monthly.
        /// </summary>
        private FlowLayoutPanel _poljePeriod;
        /// <summary>
        /// The panel that holds the buttons. Mouse coordinates and the manual tooltip are relative
        /// to it.
        /// </summary>
        private FlowLayoutPanel _dugmad;
        /// <summary>
        /// The result of the last creation or fiscalization. While it is set it takes priority in
        /// the banner, and the next preview clears it.
        /// </summary>
        private string _porukaPosleRada;
        /// <summary>
        /// Chooses the yellow banner instead of the green one for _porukaUpozorenje. It is set
        /// together with _porukaPosleRada.
        /// </summary>
        private bool _porukaUpozorenje;
        // Ugovor biran u padajućem spisku (null = svi ugovori izabrane vrste).
        private int? _izabraniUgovorId;
        // Spisak se puni iz koda; tada se ne reaguje kao na izbor korisnika.
        private bool _punimUgovore;
        // Zašto se prikazuje nešto drugo nego što je traženo (ugovor nije aktivan). Piše se u sažetak.
        private string _napomenaUgovor;
        // Šta je zadnje učitano: promjena ugovora, vrste ili datuma poništava pregled, da se fakture ne
        // naprave nad pregledom koji se ne vidi.
        private TipPodlogeEnum? _vrstaPregleda;
        /// <summary>
        /// The contract id used by the last preview, where 0 means all contracts of the type.
        /// ProvjeriZastarjelo compares it in the same form: _izabraniUgovorId ?? 0.
        /// </summary>
        private int _ugovorPregleda;
        private DateTime? _datumPregleda;
        // Padajući period mijenja se sa datumom fakture dok ga korisnik ne izabere ručno.
        private bool _periodRucno;
        /// <summary>
        /// True while a preview, creation or fiscalization is running. It disables editing, space
        /// toggling and closing, and makes OsvjeziIzabrano return early.
        /// </summary>
        private bool _radim;
        /// <summary>
        /// The result of the last creation and its invoice date. OtvoriFiskalizaciju uses them to
        /// open the first created document.
        /// </summary>
        private RezultatFakturisanja _posljednji;
        private DateTime _datumPosljednjih;

        /// <summary>
        /// The steps run in a fixed order. The layout is built first so that _poljePeriod exists,
        /// the lists and initial values are set next, and only then are the change handlers
        /// attached. Initial SelectedIndex and Value assignments therefore never trigger
        /// PuniUgovore or ProvjeriZastarjelo.
        /// </summary>
        public FormUgovoriFakturisanje(TipPodlogeEnum? vrsta = null, int? ugovorId = null)
        {
            Name = "FormUgovoriFakturisanje";
            Text = "Fakturisanje po ugovorima";
            Size = new Size(1180, 720);
            MinimumSize = new Size(900, 480);
            StartPosition = FormStartPosition.CenterParent;
            Font = new Font("Segoe UI", 9.75f);
            CancelButton = _btnZatvori;
            WindowState = FormWindowState.Maximized;

            SlozRaspored();

            foreach (var v in Vrste)
            {
                _cboVrsta.Items.Add(v.Naziv);
            }

            // Sa zadatim ugovorom prikazuje se vrsta u kojoj je taj ugovor, a ugovor je već izabran
            // kad se spisak napuni.
            var indeksVrste = vrsta.HasValue ? Array.FindIndex(Vrste, v => v.Tip == vrsta.Value) : 0;
            // FindIndex returns -1 for a type that is not in Vrste, and such a type falls back to
            // the first entry.
            _cboVrsta.SelectedIndex = indeksVrste >= 0 ? indeksVrste : 0;

            List<FakturaPodloga> svi;
            try
            {
                // If the contract list cannot be read, the failure is only logged. The window
                // still opens, with just the "all contracts" entry in the contract combo.
                svi = _podloge.GetPodlogeList();
            }
            catch (Exception ex)
            {
                Serilog.Log.Warning(ex, "Spisak ugovora za izbor nije učitan");
                svi = new List<FakturaPodloga>();
            }
            // Only active contracts are kept, sorted by name in the current culture while ignoring
            // case. A null name sorts as an empty string.
            _ugovoriIzbor.AddRange(svi.Where(p => !p.NeAktivna)
                .OrderBy(p => p.Naziv ?? "", StringComparer.CurrentCultureIgnoreCase));
            // A requested contract is looked up only among the active ones. When it is found, the
            // type combo switches to that contract's own type, even if the caller passed a
            // different vrsta.
            var zadan = ugovorId.HasValue ? _ugovoriIzbor.FirstOrDefault(p => p.Id == ugovorId.Value) : null;
            if (zadan != null)
            {
                var u = Array.FindIndex(Vrste, v => v.Tip == zadan.Tip);
                // If the contract's type is not in Vrste, the type chosen earlier stays selected,
                // and PuniUgovore then finds no matching entry and selects "all".
                if (u >= 0) _cboVrsta.SelectedIndex = u;
            }
            else if (ugovorId.HasValue)
            {
                // Zadan neaktivan ugovor: neaktivni se ne prikazuju, pa se prikazuju svi aktivni iste vrste.
                var starI = svi.FirstOrDefault(p => p.Id == ugovorId.Value);
                // The note stays in _napomenaUgovor and is put in front of the preview summary
                // until the user picks a contract in the combo.
                if (starI != null) _napomenaUgovor = $"Ugovor „{starI.Naziv}” nije aktivan, pa se ne fakturiše; prikazani su svi aktivni ugovori ove vrste.";
            }
            // The combo is filled for the type chosen above. A null id selects the "all contracts"
            // entry.
            PuniUgovore(zadan?.Id);

            var godina = NorvovikSys.GodinaInt;
            // The invoice date is limited to the working year. Today is clamped into it, so in a
            // past working year the picker starts on that year's last day.
            _datum.MinDate = new DateTime(godina, 1, 1);
            _datum.MaxDate = new DateTime(godina, 12, 31);
            _datum.Value = DateTime.Today < _datum.MinDate ? _datum.MinDate
                         : DateTime.Today > _datum.MaxDate ? _datum.MaxDate
                         : DateTime.Today;

            // The period list comes from the working year, and the entry matching the invoice
            // month is selected afterwards.
            foreach (var p in PeriodFakture.GetPeriodi(NorvovikSys.GodinaStr))
            {
                _cboPeriod.Items.Add(p.Naziv);
            }
            PostaviPeriodPoDatumu();

            // Changing the type refills the contract list. The old contract stays selected only if
            // it belongs to the new type; otherwise the combo falls back to "all" and
            // _izabraniUgovorId becomes null.
            _cboVrsta.SelectedIndexChanged += (s, e) =>
            {
                _poljePeriod.Visible = Vrsta == TipPodlogeEnum.Mjesecno;
                PuniUgovore(_izabraniUgovorId);
                ProvjeriZastarjelo();
            };
            _cboUgovor.SelectedIndexChanged += (s, e) =>
            {
                // Items.Clear and the SelectedIndex assignment inside PuniUgovore raise this event
                // too. The flag keeps those code-driven changes from overwriting the remembered id
                // or clearing the inactive-contract note.
                if (_punimUgovore) return;
                _izabraniUgovorId = IzabraniUgovor?.Id;
                _napomenaUgovor = null;
                ProvjeriZastarjelo();
            };
            _datum.ValueChanged += (s, e) =>
            {
                // The period follows the date until the user picks one. SelectionChangeCommitted
                // fires only for a choice made by the user, not when PostaviPeriodPoDatumu sets
                // SelectedIndex, so only a manual choice sets _periodRucno.
                if (!_periodRucno) PostaviPeriodPoDatumu();
                ProvjeriZastarjelo();
            };
            _cboPeriod.SelectionChangeCommitted += (s, e) => { _periodRucno = true; };
            _poljePeriod.Visible = Vrsta == TipPodlogeEnum.Mjesecno;

            // Each async action is wrapped in Sigurno, so an exception from the service becomes a
            // message box and the controls are unlocked again.
            _btnPregled.Click += async (s, e) => await Sigurno(PregledAsync);
            _btnNapravi.Click += async (s, e) => await Sigurno(NapraviAsync);
            _btnFiskalizujNapravljene.Click += async (s, e) => await Sigurno(FiskalizujNapravljeneAsync);
            _btnOznaci.Click += (s, e) => OznaciSve();
            _btnFiskal.Click += (s, e) => OtvoriFiskalizaciju();

            _savjet.SetToolTip(_btnFiskal, "Otvara prozor „Fiskalizacija računa” sa prvom napravljenom fakturom: „Štampa Lista” štampa ili šalje emailom.");
            _savjet.SetToolTip(_btnFiskalizujNapravljene, "Fiskalizuje samo fakture iz ovog pregleda koje još nemaju JIKR (ne i druge fakture tog dana).");

            // Closing is refused while _radim is set, so the window cannot be closed in the middle
            // of creating or fiscalizing invoices.
            FormClosing += (s, e) => { if (_radim) e.Cancel = true; };
            Disposed += (s, e) => _savjet.Dispose();
            // Pregled se puni tek kad se prozor pojavi, da se greška prikaže porukom nad prozorom.
            Shown += async (s, e) => await Sigurno(PregledAsync);
        }

        /// <summary>
        /// SelectedIndex can be -1 while the combo is empty, and Math.Max maps that case to the
        /// first type instead of indexing out of range.
        /// </summary>
        private TipPodlogeEnum Vrsta => Vrste[Math.Max(0, _cboVrsta.SelectedIndex)].Tip;
        private string OpisVrste => Vrste[Math.Max(0, _cboVrsta.SelectedIndex)].Opis;

        /// <summary>Mjesec datuma zadnjeg pregleda (prazno ako pregleda nema).</summary>
        private string MjesecPregleda =>
            _datumPregleda.HasValue ? FakturisanjePoUgovorima.Mjesec(_datumPregleda.Value) : "";

        /// <summary>
        /// Rebuilds the same filtered list in the same order as PuniUgovore, so the combo index
        /// maps straight onto it after skipping the "all" entry at index 0. For example, index 3
        /// returns the third contract, and index 0 or an out-of-range index returns null.
        /// </summary>
        private FakturaPodloga IzabraniUgovor
        {
            get
            {
                var aktivni = _ugovoriIzbor.Where(p => p.Tip == Vrsta).ToList();
                int red = _cboUgovor.SelectedIndex - 1; // 0. stavka je „Svi ugovori…”
                return red < 0 || red >= aktivni.Count ? null : aktivni[red];
            }
        }

        /// <summary>
        /// Upisuje spisak ugovora za izabranu vrstu, i pamti koji je bio izabran da izbor ostaje kad
        /// se prelazi na drugu vrstu pa nazad.
        /// </summary>
        private void PuniUgovore(int? oznaci)
        {
            // The flag is reset in finally, so a failure while filling cannot leave the contract
            // combo ignoring user selections for good.
            _punimUgovore = true;
            try
            {
                _cboUgovor.Items.Clear();
                _cboUgovor.Items.Add($"Svi ugovori koji se fakturišu {OpisVrste}");
                var ovi = _ugovoriIzbor.Where(p => p.Tip == Vrsta).ToList();
                foreach (var u in ovi)
                {
                    _cboUgovor.Items.Add(string.IsNullOrWhiteSpace(u.Naziv) ? $"Ugovor {u.Id}" : u.Naziv);
                }
                // A remembered id that is not among the contracts of the current type gives -1,
                // which selects "all" and clears _izabraniUgovorId. A found contract at list
                // position 2 becomes combo index 3.
                var red = oznaci.HasValue ? ovi.FindIndex(p => p.Id == oznaci.Value) : -1;
                _cboUgovor.SelectedIndex = red >= 0 ? red + 1 : 0;
                _izabraniUgovorId = red >= 0 ? oznaci : null;
            }
            finally
            {
                _punimUgovore = false;
            }
        }
        /// <summary>Izabrani period na fakturi; postoji samo za mjesečne ugovore.</summary>
        private string Period => Vrsta == TipPodlogeEnum.Mjesecno ? _cboPeriod.SelectedItem as string ?? "" : "";

        #region Raspored

        /// <summary>
        /// Windows Forms docks controls from the end of the Controls collection first. Adding the
        /// grid first and the top panel last therefore puts gore at the very top, then the note,
        /// the search row and the banner, and leaves the grid to fill the rest above the bottom
        /// panel.
        /// </summary>
        private void SlozRaspored()
        {
            var gore = new FlowLayoutPanel
            {
                Dock = DockStyle.Top, AutoSize = true, Padding = new Padding(8, 8, 8, 0),
                WrapContents = true
            };
            gore.Controls.Add(Polje("Fakturiše se", _cboVrsta));
            gore.Controls.Add(Polje("Ugovor", _cboUgovor));
            _poljePeriod = Polje("Period na fakturi", _cboPeriod);
            gore.Controls.Add(_poljePeriod);
            gore.Controls.Add(Polje("Datum fakture", _datum));
            gore.Controls.Add(Polje("Konto kupca", _txtKonto));
            _btnPregled.Margin = new Padding(0, 18, 8, 0);
            gore.Controls.Add(_btnPregled);

            var napomena = new Label
            {
                Text = "„{mjesec}” u opisu stavke ugovora na fakturi postaje izabrani period. " +
                       "Kod „Mjesečno” se preskače kupac koji u mjesecu datuma fakture već ima fakturu iz istog ugovora.",
                Dock = DockStyle.Top, AutoSize = false, Height = 26, ForeColor = SystemColors.GrayText,
                Padding = new Padding(10, 6, 8, 0), Font = new Font("Segoe UI", 9f), UseMnemonic = false
            };

            var trazi = new FlowLayoutPanel
            {
                Dock = DockStyle.Top, AutoSize = true, Padding = new Padding(8, 6, 8, 4), WrapContents = true
            };
            PretragaPomoc.Primjer(_txtTrazi, "traži kupca ili ugovor…");
            _txtTrazi.Margin = new Padding(0, 3, 8, 0);
            _btnOznaci.Margin = new Padding(0, 0, 16, 0);
            trazi.Controls.Add(_txtTrazi);
            trazi.Controls.Add(_btnOznaci);
            trazi.Controls.Add(_lblSazetak);

            PodesiTabelu();

            var dole = new TableLayoutPanel
            {
                Dock = DockStyle.Bottom, Height = 104, ColumnCount = 2, RowCount = 2,
                Padding = new Padding(8, 4, 8, 6)
            };
            dole.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            dole.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            dole.RowStyles.Add(new RowStyle(SizeType.Absolute, 42f));
            dole.RowStyles.Add(new RowStyle(SizeType.Absolute, 50f));

            var dugmad = new FlowLayoutPanel { AutoSize = true, WrapContents = false, Anchor = AnchorStyles.Right };
            dugmad.Controls.Add(_btnFiskalizujNapravljene);
            dugmad.Controls.Add(_btnNapravi);
            dugmad.Controls.Add(_btnZatvori);
            _dugmad = dugmad;
            dugmad.MouseMove += (s, e) => SavjetPrekoSivogDugmeta(e.Location);
            dugmad.MouseLeave += (s, e) => SakrijSavjet();

            dole.Controls.Add(_lblIzabrano, 0, 0);
            dole.Controls.Add(dugmad, 1, 0);
            dole.Controls.Add(_lblRezultat, 0, 1);
            _btnFiskal.Anchor = AnchorStyles.Right;
            dole.Controls.Add(_btnFiskal, 1, 1);

            Controls.Add(_grid);
            Controls.Add(_lblTraka);
            Controls.Add(trazi);
            Controls.Add(napomena);
            Controls.Add(gore);
            Controls.Add(dole);

            // Filtriranje se radi bez odlaska u bazu, ali se ipak odlaže, da se ne presloži grid pri
            // svakom pritisnutom slovu.
            var odlaganje = new Timer { Interval = 300 };
            _txtTrazi.TextChanged += (s, e) => { odlaganje.Stop(); odlaganje.Start(); };
            odlaganje.Tick += (s, e) => { odlaganje.Stop(); Prikazi(); };
            // The timer is not part of the form's component container, so it is disposed
            // explicitly together with the form.
            Disposed += (s, e) => odlaganje.Dispose();
        }

        /// <summary>
        /// Stacks a grey caption above the given control and returns the pair as a single
        /// FlowLayoutPanel.
        /// </summary>
        private static FlowLayoutPanel Polje(string natpis, Control kontrola)
        {
            return new FlowLayoutPanel
            {
                FlowDirection = FlowDirection.TopDown, AutoSize = true, WrapContents = false,
                Margin = new Padding(0, 0, 16, 0),
                Controls =
                {
                    new Label { Text = natpis, AutoSize = true, ForeColor = SystemColors.GrayText, Font = new Font("Segoe UI", 9f) },
                    kontrola
                }
            };
        }

        /// <summary>
        /// The checkbox column must be added first. ZakljucajRedove locks it by index 0, and
        /// CurrentCellDirtyStateChanged commits it as the only checkbox cell.
        /// </summary>
        private void PodesiTabelu()
        {
            PretragaPomoc.UrediTabelu(_grid);

            var fakt = new DataGridViewCheckBoxColumn
            {
                DataPropertyName = "Izabran", HeaderText = "", Width = 32,
                ToolTipText = "Pravi se faktura (razmak uključuje i isključuje)"
            };
            _grid.Columns.Add(fakt);
            Kolona("Kupac", "Kupac", 0, fill: true);
            Kolona("Pib", "PIB", 100);
            Kolona("Ugovor", "Ugovor", 220);
            Kolona("IznosSaPdv", "Iznos sa PDV", 110, desno: true, format: "N2");
            Kolona("Valuta", "Valuta", 95, format: "dd.MM.yyyy");
            Kolona("Opis", "Šta će se desiti", 330);
            Kolona("Fiskal", "Fiskalizacija", 260);
            // Dvoklik na red prikazuje grešku prve nefiskalizovane fakture tog reda.
            _grid.CellDoubleClick += (s, e) =>
            {
                if (e.RowIndex < 0) return;
                if (_grid.Rows[e.RowIndex].DataBoundItem is RedPregleda red)
                {
                    // Only receipts that are not fiscalized and carry an error text qualify, and
                    // only the first one in the row is shown. A row without such an invoice does
                    // nothing on double-click.
                    var nije = red.P.Fakture.FirstOrDefault(f => f.JeRacun && !f.Fiskalizovana && !string.IsNullOrEmpty(f.Greska));
                    if (nije != null)
                    {
                        var naslov = $"Faktura {nije.Dokument} ({red.Kupac}) nije fiskalizovana";
                        // When the service kept the exception, the full exception is shown;
                        // otherwise the detail text is shown, or the short error if no details
                        // exist.
                        if (nije.GreskaIzuzetak != null) MsgBox.Greska(naslov, nije.GreskaIzuzetak);
                        else MsgBox.Greska(naslov + ": " + (nije.GreskaDetalji ?? nije.Greska));
                    }
                }
            };
            // Kvačica se upisuje odmah, bez napuštanja ćelije.
            _grid.CurrentCellDirtyStateChanged += (s, e) =>
            {
                // A checkbox edit is committed at once, so CellValueChanged fires and the count
                // and total below the grid update without leaving the cell.
                if (_grid.IsCurrentCellDirty && _grid.CurrentCell is DataGridViewCheckBoxCell)
                    _grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            };
            _grid.CellValueChanged += (s, e) => OsvjeziIzabrano();
            _grid.DataBindingComplete += (s, e) => ZakljucajRedove();
            _grid.CellBeginEdit += (s, e) =>
            {
                if (e.RowIndex < 0) return;
                // Editing is cancelled while work runs and for every row whose proposal cannot be
                // invoiced. This guards rows whose cell-level ReadOnly might not be set yet.
                if (!(_radim == false && _grid.Rows[e.RowIndex].DataBoundItem is RedPregleda r && r.P.Moze)) e.Cancel = true;
            };
            // Razmak uključuje i isključuje fakturu u tekućem redu kad ćelija nije u uređivanju.
            _grid.KeyDown += (s, e) =>
            {
                // Space is handled here only when the cell is not being edited. Otherwise the
                // checkbox cell handles it itself, and the row would be toggled twice.
                if (e.KeyCode == Keys.Space && _grid.CurrentRow?.DataBoundItem is RedPregleda r && r.P.Moze && !_radim && !_grid.IsCurrentCellInEditMode)
                {
                    e.Handled = true;
                    r.Izabran = !r.Izabran;
                    _grid.InvalidateRow(_grid.CurrentRow.Index);
                    OsvjeziIzabrano();
                }
            };
            // Boje po stanju fakture i fiskalizacije.
            _grid.CellFormatting += (s, e) =>
            {
                if (e.RowIndex < 0) return;
                if (!(_grid.Rows[e.RowIndex].DataBoundItem is RedPregleda r)) return;
                // The fiscalization column is coloured by its text: exactly "fiskalizovana" is
                // green, text starting with "NIJE" is red, and anything else is amber. Other
                // columns show green for invoices made here, grey for rows that cannot be
                // invoiced, and amber for the description of rows with a warning.
                if (_grid.Columns[e.ColumnIndex].DataPropertyName == "Fiskal")
                {
                    var f = r.Fiskal ?? "";
                    e.CellStyle.ForeColor = f == "fiskalizovana" ? Color.DarkGreen
                        : f.StartsWith("NIJE", StringComparison.Ordinal) ? Color.Firebrick : Color.DarkGoldenrod;
                }
                else if (r.P.Stanje == StanjeFakture.Napravljena)
                    e.CellStyle.ForeColor = Color.DarkGreen;
                else if (!r.P.Moze)
                    e.CellStyle.ForeColor = SystemColors.GrayText;
                else if (r.P.Upozorenje && _grid.Columns[e.ColumnIndex].DataPropertyName == "Opis")
                    e.CellStyle.ForeColor = Color.DarkGoldenrod;
            };
            // Binding errors are swallowed, so a value the grid cannot display does not raise the
            // default error dialog.
            _grid.DataError += (s, e) => { e.ThrowException = false; };
        }

        /// <summary>
        /// Every text column is read-only, since only the checkbox is editable. A width of 0 falls
        /// back to 200, and a fill column keeps at least 160 pixels.
        /// </summary>
        private void Kolona(string svojstvo, string naslov, int sirina, bool fill = false, bool desno = false, string format = null)
        {
            var k = new DataGridViewTextBoxColumn
            {
                DataPropertyName = svojstvo, HeaderText = naslov,
                Width = sirina > 0 ? sirina : 200, ReadOnly = true
            };
            if (fill)
            {
                k.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                k.MinimumWidth = 160;
            }
            if (desno) k.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            if (format != null) k.DefaultCellStyle.Format = format;
            _grid.Columns.Add(k);
        }

        /// <summary>
        /// Kvačica je zaključana u redovima za koje se faktura ne može napraviti.
        /// </summary>
        private void ZakljucajRedove()
        {
            // Runs after every data binding, because a new BindingList from Prikazi recreates the
            // rows and their per-cell ReadOnly flags.
            foreach (DataGridViewRow red in _grid.Rows)
            {
                if (red.DataBoundItem is RedPregleda r)
                    red.Cells[0].ReadOnly = !r.P.Moze;
            }
        }

        /// <summary>
        /// Builds the "MM/year" text from the picked date and the working year, for example "03/"
        /// plus the year for any March date, and selects that period. If no such entry exists, the
        /// last period in the list is selected.
        /// </summary>
        private void PostaviPeriodPoDatumu()
        {
            var mjesec = $"{_datum.Value.Month:00}/{NorvovikSys.GodinaStr}";
            var red = _cboPeriod.Items.IndexOf(mjesec);
            _cboPeriod.SelectedIndex = red >= 0 ? red : _cboPeriod.Items.Count - 1;
        }

        #endregion

        /// <summary>
        /// Greška se prikazuje porukom, a prozor se svakako vrati u upotrebljivo stanje (dugmad, kursor).
        /// </summary>
        private async Task Sigurno(Func<Task> radnja)
        {
            // Radim(false) must come before OsvjeziIzabrano, because OsvjeziIzabrano returns
            // immediately while _radim is still true, and only it re-enables the create button.
            try
            {
                await radnja();
            }
            catch (Exception ex)
            {
                Radim(false);
                OsvjeziIzabrano();
                MsgBox.Greska("Greška kod fakturisanja po ugovorima", ex);
            }
        }

        /// <summary>
        /// Zaključava kontrole i postavlja kursor dok se radi; tekst ispod tabele pokazuje šta se radi.
        /// </summary>
        private void Radim(bool radim, string poruka = null)
        {
            // Radim(false) does not re-enable the create and fiscalize buttons. Callers run
            // OsvjeziIzabrano afterwards, which decides from the current selection whether they
            // should be enabled.
            _radim = radim;
            Cursor = radim ? Cursors.WaitCursor : Cursors.Default;
            foreach (var dugme in new Control[] { _cboVrsta, _cboUgovor, _cboPeriod, _datum, _txtKonto, _btnPregled, _btnOznaci, _btnZatvori, _btnFiskal })
            {
                dugme.Enabled = !radim;
            }
            if (radim)
            {
                SakrijSavjet();
                _btnNapravi.Enabled = false;
                _btnFiskalizujNapravljene.Enabled = false;
                _lblIzabrano.Text = poruka ?? "Radim…";
                // Refresh repaints the label at once, so the status text is visible before the
                // caller starts the long awaited call.
                _lblIzabrano.Refresh();
            }
        }

        #region Pregled

        /// <summary>
        /// The type, contract and date are recorded before any await. ProvjeriZastarjelo compares
        /// against exactly these values, and a change made later discards this preview.
        /// </summary>
        private async Task PregledAsync()
        {
            Radim(true, "Pripremam pregled…");
            _porukaPosleRada = null;
            _vrstaPregleda = Vrsta;
            _ugovorPregleda = _izabraniUgovorId ?? 0;
            _datumPregleda = _datum.Value.Date;

            // Baza se priprema prije čitanja ugovora.
            FakturisanjePoUgovorima.PripremiBazu();
            // PripremiBazu has to run before the contracts are read.
            _servis = _servis ?? new FakturisanjePoUgovorima();

            var podloge = _podloge.GetPodlogeList();
            var ugovori = _ugovori.GetList();
            // With one contract chosen, only the customer contracts linked to that billing basis
            // by FakturaPodlogaId are passed on; otherwise all of them are.
            var odabrani = _izabraniUgovorId.HasValue
                         ? ugovori.Where(u => u.FakturaPodlogaId == _izabraniUgovorId.Value).ToList()
                         : ugovori;
            // Besides the proposals, this returns how many entries were left out because the
            // customer or the contract is inactive. Those counts only appear in the summary text.
            var predlozi = FakturisanjePoUgovorima.ZaFakturisanje(odabrani, podloge, Vrsta,
                out var neaktivnihKupaca, out var naNeaktivnim);

            // The service works out, for each proposal and the invoice date, whether an invoice
            // can be made, why not, and how its fiscalization stands.
            var radovi = await _servis.PripremiAsync(predlozi, podloge, _datum.Value.Date);

            // Rows are sorted by contract name and then by customer, both ignoring case in the
            // current culture. Every row that can be invoiced starts ticked.
            _svi = radovi
                .OrderBy(p => p.Podloga?.Naziv ?? "", StringComparer.CurrentCultureIgnoreCase)
                .ThenBy(p => p.Kupac ?? "", StringComparer.CurrentCultureIgnoreCase)
                .Select(p => new RedPregleda(p) { Izabran = p.Moze })
                .ToList();

            // The lock is released before the summary and the grid are refreshed, because
            // OsvjeziIzabrano skips its work while _radim is set.
            Radim(false);
            _lblSazetak.Text = SazetakPregleda(neaktivnihKupaca, naNeaktivnim);
            Prikazi();
            if (_svi.Count > 0) _grid.Focus();
        }

        private string SazetakPregleda(int neaktivnihKupaca, int naNeaktivnim)
        {
            var napomena = string.IsNullOrEmpty(_napomenaUgovor) ? "" : _napomenaUgovor + " ";
            if (_svi.Count == 0)
            {
                var izabran = IzabraniUgovor;
                var p = new StringBuilder(napomena + (izabran != null
                    ? $"Na ugovoru „{izabran.Naziv}” nema aktivnih kupaca koji se fakturišu {OpisVrste}."
                    : $"Nema aktivnih kupaca na aktivnim ugovorima koji se fakturišu {OpisVrste}."));
                if (neaktivnihKupaca + naNeaktivnim > 0) p.Append(" ").Append(NijePrikazano(neaktivnihKupaca, naNeaktivnim));
                return p.ToString();
            }
            // Counts distinct contracts among the rows. For example, three rows from two contracts
            // give "2 ugovora, 3 kupca.".
            var ugovora = _svi.Select(r => r.P.Ugovor.FakturaPodlogaId).Distinct().Count();
            var s = new StringBuilder(napomena + $"{Broj(ugovora, "ugovor", "ugovora", "ugovora")}, {Broj(_svi.Count, "kupac", "kupca", "kupaca")}.");
            // The missing-PIB and missing-email counts include only rows that can be invoiced, so
            // skipped customers do not inflate them.
            var bezPib = _svi.Count(r => r.P.Moze && string.IsNullOrEmpty(r.P.Pib));
            var bezEmail = _svi.Count(r => r.P.Moze && !r.P.ImaEmail);
            if (bezPib > 0) s.Append($" Bez PIB-a: {bezPib}.");
            if (bezEmail > 0) s.Append($" Bez emaila: {bezEmail}.");
            if (neaktivnihKupaca + naNeaktivnim > 0) s.Append(" ").Append(NijePrikazano(neaktivnihKupaca, naNeaktivnim));
            return s.ToString();
        }

        /// <summary>Koliko je izostalo iz pregleda zbog neaktivnosti kupca ili ugovora.</summary>
        private static string NijePrikazano(int neaktivnihKupaca, int naNeaktivnim)
        {
            // Builds the part about left-out entries. For example, 1 and 3 give "Nije prikazano: 1
            // isključen kupac i 3 kupca na neaktivnim ugovorima.", and a zero count drops its
            // part.
            var djelovi = new List<string>();
            if (neaktivnihKupaca > 0) djelovi.Add(Broj(neaktivnihKupaca, "isključen kupac", "isključena kupca", "isključenih kupaca"));
            if (naNeaktivnim > 0) djelovi.Add(Broj(naNeaktivnim, "kupac na neaktivnom ugovoru", "kupca na neaktivnim ugovorima", "kupaca na neaktivnim ugovorima"));
            return "Nije prikazano: " + string.Join(" i ", djelovi) + ".";
        }

        /// <summary>
        /// The search text is normalized and split on whitespace, and a row must contain every
        /// word. "petrovic doo" matches a row containing both words in any order, and an empty
        /// search shows all rows. A new BindingList is bound each time, which raises
        /// DataBindingComplete and relocks the rows.
        /// </summary>
        private void Prikazi()
        {
            var rijeci = Normalizuj(_txtTrazi.Text).Split(Array.Empty<char>(), StringSplitOptions.RemoveEmptyEntries);
            var filtrirani = _svi.Where(r => rijeci.All(w => r.Pretraga.Contains(w))).ToList();
            _grid.DataSource = new BindingList<RedPregleda>(filtrirani);
            OsvjeziIzabrano();
        }

        /// <summary>
        /// The central refresh. It computes everything from _svi and can be called freely after any
        /// change of selection, state or preview.
        /// </summary>
        private void OsvjeziIzabrano()
        {
            if (_radim) return;

            var izabrani = _svi.Where(r => r.Izabran && r.P.Moze).ToList();
            var iznos = izabrani.Sum(r => r.P.IznosSaPdv ?? 0);

            var s = new StringBuilder();
            if (!_vrstaPregleda.HasValue)
            {
                s.Append("Kliknite „Prikaži pregled”.");
            }
            else if (izabrani.Count == 0)
            {
                s.Append(_svi.Any(r => r.P.Moze) ? "Nije izabrana nijedna faktura." : "Nema faktura za pravljenje.");
            }
            else
            {
                s.Append($"Biće napravljeno {Broj(izabrani.Count, "faktura", "fakture", "faktura")}, ukupno {iznos.ToString("N2", CultureInfo.CurrentCulture)} €.");
                // Koliko izabranih trenutna pretraga ne prikazuje.
                var n = izabrani.Count;
                // prikazanihIzabranih counts the selected rows in the current grid view, and is null when nothing
                // is bound, in which case skrivenihIzabranih becomes 0. For example, 10 selected with 4 of them
                // visible adds "(6 od njih …)".
                var prikazanihIzabranih = (_grid.DataSource as BindingList<RedPregleda>)?.Count(r => r.Izabran && r.P.Moze);
                var skrivenihIzabranih = (n - prikazanihIzabranih) ?? 0;
                if (skrivenihIzabranih > 0) s.Append($" ({skrivenihIzabranih} od njih pretraga trenutno ne prikazuje.)");
            }

            // Šta se preskače i zašto.
            var razlozi = _svi
                .Where(r => !r.P.Moze && r.P.Stanje != StanjeFakture.Napravljena)
                .GroupBy(r => r.P.Stanje)
                .Select(g => $"{NazivRazloga(g.Key)}: {g.Count()}")
                .ToList();
            var iskljuceni = _svi.Count(r => r.P.Moze && !r.Izabran);
            if (iskljuceni > 0) razlozi.Add($"isključeno kvačicom: {iskljuceni}");

            if (razlozi.Any()) s.Append(" Preskače se: ").Append(string.Join(", ", razlozi)).Append(".");
            _lblIzabrano.Text = s.ToString();

            // Dugme kaže da li se prave računi (koji se fiskalizuju) ili samo profakture.
            var imaRacuna = izabrani.Any(JeRacunZaFiskalizaciju);
            // A receipt in the selection makes the button say "Napravi i fiskalizuj"; a selection
            // of pro-formas only says "Napravi profakture". The count is shown in brackets.
            _btnNapravi.Text = izabrani.Count == 0 ? "Napravi i fiskalizuj"
                             : imaRacuna ? $"Napravi i fiskalizuj ({izabrani.Count})"
                             : $"Napravi profakture ({izabrani.Count})";
            _btnNapravi.Enabled = izabrani.Count > 0 && _vrstaPregleda.HasValue;

            // The reasons are checked in order: no preview, then no ticked row although some could
            // be invoiced, then nothing can be invoiced at all.
            _razlogNeMoze = _btnNapravi.Enabled ? null
                          : !_vrstaPregleda.HasValue ? "Prvo kliknite „Prikaži pregled”."
                          : _svi.Any(r => r.P.Moze) ? "Nije izabrana nijedna faktura: uključite kvačicu kod kupca kome se pravi faktura."
                          : "Nema faktura za pravljenje: " + RazlogNemaNista() + ".";
            if (_btnNapravi.Enabled)
                _savjet.SetToolTip(_btnNapravi, imaRacuna
                    ? "Pravi fakture za označene kupce i odmah ih fiskalizuje (prije toga pita)."
                    : "Pravi profakture za označene kupce (profakture se ne fiskalizuju).");
            else
                _savjet.SetToolTip(_btnNapravi, null);

            // Dugme za naknadnu fiskalizaciju: napravljene fakture iz pregleda koje još nisu fiskalizovane.
            // Vidljivo samo kad ih ima.
            var zaFiskalizaciju = _svi.SelectMany(r => r.P.ZaFiskalizaciju).ToList();
            _btnFiskalizujNapravljene.Visible = _vrstaPregleda.HasValue && zaFiskalizaciju.Count > 0;
            // The button is re-enabled here because Radim(true) disables it and Radim(false) does
            // not restore it. Its label switches to retry when any pending invoice already carries
            // an error.
            _btnFiskalizujNapravljene.Enabled = true;
            _btnFiskalizujNapravljene.Text = zaFiskalizaciju.Any(f => !string.IsNullOrEmpty(f.Greska))
                ? $"Ponovi neuspjele ({zaFiskalizaciju.Count})"
                : $"Fiskalizuj napravljene ({zaFiskalizaciju.Count})";
            OsvjeziTraku(zaFiskalizaciju);
        }

        /// <summary>
        /// Račun za fiskalizaciju je profaktura koja se pretvara u račun, ili faktura čija podloga ima
        /// promjenu 229 (ili je nema).
        /// </summary>
        private static bool JeRacunZaFiskalizaciju(RedPregleda r)
            => r.P.Stanje == StanjeFakture.PretvaraProfakturu || (r.P.Podloga?.Promena ?? Konstante.PR_IZLAZNI_RACUN) == Konstante.PR_IZLAZNI_RACUN;

        /// <summary>
        /// If every row was already invoiced, the reason names the preview month. Otherwise it
        /// lists the count for each state, including states that NazivRazloga shows by their enum
        /// name.
        /// </summary>
        private string RazlogNemaNista()
        {
            if (_svi.Count == 0) return "na izabranom ugovoru nema aktivnih kupaca";
            var napravljeni = _svi.Where(r => r.P.Stanje == StanjeFakture.VecFakturisano).ToList();
            if (napravljeni.Count == _svi.Count)
                return (napravljeni.Count == 1 ? "kupac već ima" : "svi kupci već imaju") +
                       " fakturu iz ovog ugovora za " + MjesecPregleda;
            return string.Join(", ", _svi.GroupBy(r => r.P.Stanje).Select(g => $"{NazivRazloga(g.Key)}: {g.Count()}"));
        }

        /// <summary>
        /// Traka iznad tabele: poruka poslije rada, ili, kad nema novih faktura, razlog i stanje
        /// fiskalizacije već napravljenih.
        /// </summary>
        private void OsvjeziTraku(List<FakturaReda> zaFiskalizaciju)
        {
            // A message left by the last creation or fiscalization wins. Without one, the banner
            // appears only when a preview exists and none of its rows can be invoiced.
            string poruka = null;
            bool upozorenje = true;
            if (!string.IsNullOrEmpty(_porukaPosleRada))
            {
                poruka = _porukaPosleRada;
                upozorenje = _porukaUpozorenje;
            }
            else if (_vrstaPregleda.HasValue)
            {
                if (!_svi.Any(r => r.P.Moze))
                {
                    poruka = "Nema novih faktura: " + RazlogNemaNista() + ".";
                    // Collects the distinct document numbers of the receipts attached to the
                    // preview rows, which the banner then lists.
                    var nisuFiskalizovane = _svi.SelectMany(r => r.P.Fakture)
                        .Where(f => f.JeRacun).Select(f => f.Dokument).Distinct().ToList();
                    if (nisuFiskalizovane.Count > 0)
                    {
                        poruka = "Nema novih faktura: " + RazlogNemaNista() + $" ({Spisak(nisuFiskalizovane)}).";
                    }
                    // Pending invoices keep the banner amber and point to the fiscalize button,
                    // quoting its current label. If none are pending but receipts exist, the
                    // banner turns green.
                    if (zaFiskalizaciju.Count > 0)
                    {
                        poruka += $" Nisu fiskalizovane: {Spisak(zaFiskalizaciju.Select(f => f.Dokument).ToList())}. " +
                                  $"Kliknite „{_btnFiskalizujNapravljene.Text}”.";
                    }
                    else if (nisuFiskalizovane.Count > 0)
                    {
                        poruka += " Sve su fiskalizovane.";
                        upozorenje = false;
                    }
                }
            }
            _lblTraka.Visible = poruka != null;
            if (poruka != null)
            {
                _lblTraka.Text = poruka;
                // Žuto za upozorenje, zeleno kad je sve gotovo.
                _lblTraka.BackColor = upozorenje ? Color.FromArgb(255, 243, 205) : Color.FromArgb(223, 240, 216);
                _lblTraka.ForeColor = upozorenje ? Color.FromArgb(102, 77, 3) : Color.FromArgb(39, 84, 39);
            }
        }

        /// <summary>
        /// Lists up to six documents in full. Seven or more show the first five and the rest as a
        /// count, so eight documents end with "i još 3".
        /// </summary>
        private static string Spisak(List<string> dokumenti)
            => dokumenti.Count <= 6 ? string.Join(", ", dokumenti)
             : string.Join(", ", dokumenti.Take(5)) + $" i još {dokumenti.Count - 5}";

        /// <summary>
        /// Onemogućeno dugme ne prikazuje svoj tooltip, pa se razlog prikazuje preko panela sa dugmadima.
        /// </summary>
        private void SavjetPrekoSivogDugmeta(Point mis)
        {
            // The mouse position is relative to the button panel, the same coordinate space as the
            // button's Bounds because the button is a child of that panel. The tooltip is placed
            // 48 pixels above the button.
            var okvir = _btnNapravi.Bounds;
            if (!_btnNapravi.Enabled && okvir.Contains(mis) && !string.IsNullOrEmpty(_razlogNeMoze))
            {
                if (!_savjetVidljiv)
                {
                    _savjet.Show(_razlogNeMoze, _dugmad, okvir.Left, okvir.Top - 48, 8000);
                    _savjetVidljiv = true;
                }
            }
            else SakrijSavjet();
        }

        /// <summary>
        /// The visibility flag is reset even when nothing was shown, so the next hover over the
        /// disabled button shows the tooltip again.
        /// </summary>
        private void SakrijSavjet()
        {
            if (_savjetVidljiv && _dugmad != null) _savjet.Hide(_dugmad);
            _savjetVidljiv = false;
        }

        /// <summary>
        /// States without their own wording fall back to the enum name.
        /// </summary>
        private string NazivRazloga(StanjeFakture stanje)
        {
            switch (stanje)
            {
                case StanjeFakture.VecFakturisano:   return "već fakturisano za " + MjesecPregleda;
                case StanjeFakture.VecImaRacun:      return "kupac već ima račun";
                case StanjeFakture.NemaStavki:       return "ugovor bez stavki";
                case StanjeFakture.NemaKupca:        return "kupca nema u šifarniku";
                case StanjeFakture.Napravljena:      return "napravljeno u ovom prozoru";
                default:                             return stanje.ToString();
            }
        }

        /// <summary>
        /// Promjena vrste, ugovora ili datuma poslije pregleda poništava pregled. Pregled se ne
        /// ponavlja sam, nego se traži novi klik.
        /// </summary>
        private void ProvjeriZastarjelo()
        {
            // Nothing happens without a preview. Otherwise any difference in type, contract or
            // date clears the rows and the recorded date, so the create button cannot act on a
            // preview that no longer matches what is on screen.
            if (!_vrstaPregleda.HasValue) return;
            if (_vrstaPregleda == Vrsta && _ugovorPregleda == (_izabraniUgovorId ?? 0) && _datumPregleda == _datum.Value.Date) return;
            _vrstaPregleda = null;
            _datumPregleda = null;
            _svi = new List<RedPregleda>();
            _lblSazetak.Text = "Promijenili ste vrstu, ugovor ili datum: kliknite „Prikaži pregled”.";
            Prikazi();
        }

        #endregion

        #region Radnje

        /// <summary>
        /// Acts only on rows visible under the current search. If all of them are ticked, it
        /// unticks them; otherwise it ticks all of them. EndEdit first commits any checkbox still
        /// being edited.
        /// </summary>
        private void OznaciSve()
        {
            if (!(_grid.DataSource is BindingList<RedPregleda> prikaz)) return;
            _grid.EndEdit();
            var moguci = prikaz.Where(r => r.P.Moze).ToList();
            var sveUkljuceni = moguci.Count > 0 && moguci.All(r => r.Izabran);
            foreach (var r in moguci) r.Izabran = !sveUkljuceni;
            _grid.Invalidate();
            OsvjeziIzabrano();
        }

        /// <summary>
        /// EndEdit makes sure a checkbox that is still being edited is counted before the selection
        /// is read from _svi.
        /// </summary>
        private async Task NapraviAsync()
        {
            _grid.EndEdit();
            var izabrani = _svi.Where(r => r.Izabran && r.P.Moze).ToList();
            if (izabrani.Count == 0 || !_vrstaPregleda.HasValue) return;
            if (string.IsNullOrWhiteSpace(_txtKonto.Text))
            {
                MessageBox.Show("Upišite konto kupca koji ide na fakture (npr. 2020).", "Fakturisanje po ugovorima",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                _txtKonto.Focus();
                return;
            }

            var datum = _datum.Value.Date;
            var period = Period;
            var ukupno = izabrani.Sum(r => r.P.IznosSaPdv ?? 0);
            // Pro-formas are the selected rows that are not receipts. For example, 5 selected with
            // 1 pro-forma and 1 receipt without a PIB give 4 receipts, 1 pro-forma, and 3 that
            // would actually be fiscalized.
            var racuna = izabrani.Count(JeRacunZaFiskalizaciju);
            var profaktura = izabrani.Count - racuna;
            var bezPib = izabrani.Count(r => JeRacunZaFiskalizaciju(r) && string.IsNullOrEmpty(r.P.Pib));

            // Prije pitanja provjerava se da li je fiskalizacija sada moguća.
            string razlog = null;
            // Fiscalization conditions are checked only if some invoice would really be
            // fiscalized. The finally block runs OsvjeziIzabrano because Radim(false) alone leaves
            // the create button disabled.
            if (racuna - bezPib > 0)
            {
                Radim(true, "Provjeravam uslove fiskalizacije…");
                try { razlog = await FakturisanjePoUgovorima.RazlogZastoNeMozeFiskalizacijaAsync(); }
                finally { Radim(false); OsvjeziIzabrano(); }
            }

            var poruka = new StringBuilder();
            poruka.Append($"Napraviti {Broj(izabrani.Count, "fakturu", "fakture", "faktura")} sa datumom {datum:dd.MM.yyyy}")
                  .Append(string.IsNullOrEmpty(period) ? "" : ", za period " + period)
                  .Append(", ukupno " + ukupno.ToString("N2", CultureInfo.CurrentCulture) + " € sa PDV-om?");
            // When fiscalization is possible, the dialog offers both "Samo napravi" and "Napravi i
            // fiskalizuj"; otherwise it offers only "Napravi".
            var mozeFiskalizacija = racuna - bezPib > 0 && razlog == null;
            if (mozeFiskalizacija)
                poruka.AppendLine().AppendLine()
                      .Append("„Napravi i fiskalizuj” odmah šalje Poreskoj samo ove fakture, ne i druge fakture tog dana. ")
                      .Append("Fiskalizovan račun se ne može obrisati, samo stornirati.").AppendLine()
                      .Append("„Samo napravi” upisuje fakture, a fiskalizujete ih kasnije.");
            else if (racuna - bezPib > 0)
                poruka.AppendLine().AppendLine()
                      .Append("Fiskalizacija sada nije moguća: " + razlog + ". Fakture se mogu napraviti, a fiskalizovati kasnije.");
            if (bezPib > 0)
                poruka.AppendLine().AppendLine()
                      .Append($"Kupci bez PIB-a ({bezPib}) dobijaju fakturu, ali se ona ne fiskalizuje.");
            if (profaktura > 0)
                poruka.AppendLine().AppendLine()
                      .Append($"Profakture ({profaktura}) se ne fiskalizuju.");

            var izbor = PotvrdaFakturisanja.Pitaj(this, poruka.ToString(), mozeFiskalizacija);
            if (izbor == IzborPotvrde.Odustani) return;

            // Progress<int> is created on the UI thread, so its callbacks run there. The _radim
            // check stops a late report from overwriting the label after the work has finished.
            Radim(true, $"Pravim fakture… 0 od {izabrani.Count}");
            RezultatFakturisanja rez;
            var napredak = new Progress<int>(n =>
            {
                if (_radim) _lblIzabrano.Text = $"Pravim fakture… {n} od {izabrani.Count}";
            });

            try
            {
                // Only the ticked proposals that can be invoiced are passed on. The account is
                // trimmed, and the blank case was rejected above.
                rez = await _servis.NapraviAsync(izabrani.Select(r => r.P).ToList(), datum, period, _txtKonto.Text.Trim(), napredak);
            }
            finally
            {
                // Kupci koji se više ne mogu fakturisati skidaju se sa izbora, da ih sljedeći pritisak
                // na dugme ne bi ponovo poslao.
                foreach (var r in izabrani)
                    if (!r.P.Moze) r.Izabran = false;

                Radim(false);
                ZakljucajRedove();
                _grid.Invalidate();
            }

            _posljednji = rez;
            _datumPosljednjih = datum;

            // Fiskalizuju se napravljene fakture samo kad je to izabrano u dijalogu.
            (int Uspjesno, int NijeUspjesno)? fiskal = null;
            // Only rows whose invoices were actually created are fiscalized. The conditions were
            // already checked above, because this choice is offered only when that check passed.
            if (izbor == IzborPotvrde.NapraviIFiskalizuj)
                fiskal = await FiskalizujRedoveAsync(
                    izabrani.Where(r => r.P.Stanje == StanjeFakture.Napravljena).ToList(), true);

            PrikaziRezultat(rez, datum, fiskal, izbor == IzborPotvrde.NapraviIFiskalizuj);
            OsvjeziIzabrano();
            // A stop reason from the service is shown in a warning box, in addition to the banner,
            // after the result text has been written.
            if (rez.Zaustavljeno != null)
                MessageBox.Show(_porukaPosleRada + Environment.NewLine + Environment.NewLine +
                                "Pravljenje je zaustavljeno: " + rez.Zaustavljeno,
                    "Fakturisanje po ugovorima", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Builds the result sentence. For example, three new invoices and one converted pro-forma
        /// give "Napravljeno 3 fakture, profaktura postalo računa: 1" followed by the first–last
        /// document range and the date.
        /// </summary>
        private void PrikaziRezultat(RezultatFakturisanja rez, DateTime datum, (int Uspjesno, int NijeUspjesno)? fiskal, bool trazenaFiskalizacija)
        {
            var dijelovi = new List<string>();
            if (rez.Napravljeno > 0) dijelovi.Add("Napravljeno " + Broj(rez.Napravljeno, "faktura", "fakture", "faktura"));
            if (rez.Pretvoreno > 0)
                dijelovi.Add((rez.Napravljeno > 0 ? "profaktura postalo računa: " : "Profaktura postalo računa: ") + rez.Pretvoreno);
            if (dijelovi.Count == 0) dijelovi.Add("Nije napravljena nijedna faktura");

            var s = string.Join(", ", dijelovi);
            if (rez.Dokumenti.Count == 1) s += " (" + rez.Dokumenti[0] + ")";
            else if (rez.Dokumenti.Count > 1) s += " (" + rez.Dokumenti.First() + "–" + rez.Dokumenti.Last() + ")";
            if (rez.Preskoceno > 0) s += $"; preskočeno jer je u međuvremenu već fakturisano: {rez.Preskoceno}";
            s += $", datum {datum:dd.MM.yyyy}.";

            // Any outcome that needs attention sets trazi, which makes the banner amber instead of
            // green.
            bool trazi = rez.Zaustavljeno != null;
            // U pregledu ostaju i fakture koje su pokušane, ali nisu uspjele.
            var ostalo = _svi.SelectMany(r => r.P.ZaFiskalizaciju).Count();
            if (fiskal != null)
            {
                var ukupno = fiskal.Value.Uspjesno + fiskal.Value.NijeUspjesno;
                s += $" Fiskalizovano {fiskal.Value.Uspjesno} od {ukupno}.";
                if (fiskal.Value.NijeUspjesno > 0)
                {
                    s += " Razlog piše u koloni „Fiskalizacija” (dvoklik na red daje detalje); kliknite „Ponovi neuspjele”.";
                    trazi = true;
                }
            }
            else if (trazenaFiskalizacija && ostalo > 0)
            {
                s += " Fakture nisu fiskalizovane; fiskalizujte ih dugmetom „Fiskalizuj napravljene”.";
                trazi = true;
            }
            else if (ostalo > 0)
            {
                s += $" Nisu fiskalizovane: kad budete spremni, kliknite „Fiskalizuj napravljene ({ostalo})”.";
                trazi = true;
            }
            if (rez.Zaustavljeno != null) s += " Pravljenje je zaustavljeno.";

            _porukaPosleRada = s;
            _porukaUpozorenje = trazi;
            _lblRezultat.Text = "Štampa i slanje emailom: „Štampa i email…” otvara prozor „Fiskalizacija računa”, a tamo „Štampa Lista”.";
            // The print and e-mail hint and button appear only when at least one document was
            // created.
            _lblRezultat.Visible = rez.Dokumenti.Any();
            _btnFiskal.Visible = rez.Dokumenti.Any();
            _btnFiskal.Text = rez.Dokumenti.Any()
                ? "Štampa i email (" + rez.Dokumenti.First() + "…)" : "Štampa i email…";
        }

        /// <summary>
        /// Fiskalizuje samo napravljene fakture iz ovog pregleda koje još nisu fiskalizovane, poslije potvrde.
        /// </summary>
        private async Task FiskalizujNapravljeneAsync()
        {
            // Only rows with pending invoices are taken, and they are passed on together so that
            // FiskalizujRedoveAsync sees every invoice at once.
            var redovi = _svi.Where(r => r.P.ZaFiskalizaciju.Any()).ToList();
            var fakture = redovi.SelectMany(r => r.P.ZaFiskalizaciju).ToList();
            if (fakture.Count == 0) return;

            if (MessageBox.Show(
                    "Fiskalizovati " + Broj(fakture.Count, "fakturu", "fakture", "faktura") +
                    " iz ovog pregleda (" + Spisak(fakture.Select(f => f.Dokument).ToList()) + ")?" + Environment.NewLine + Environment.NewLine +
                    "Šalju se Poreskoj samo ove fakture. Fiskalizovan račun se ne može obrisati, samo stornirati.",
                    "Fiskalizacija", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            // The conditions were not checked for this action yet, so FiskalizujRedoveAsync checks
            // them itself before sending anything.
            var rezultat = await FiskalizujRedoveAsync(redovi, false);
            if (rezultat.HasValue)
            {
                var ukupno = rezultat.Value.Uspjesno + rezultat.Value.NijeUspjesno;
                _porukaPosleRada = $"Fiskalizovano {rezultat.Value.Uspjesno} od {ukupno}." +
                    (rezultat.Value.NijeUspjesno > 0 ? " Razlog piše u koloni „Fiskalizacija” (dvoklik na red daje detalje); kliknite „Ponovi neuspjele”." : "");
                _porukaUpozorenje = rezultat.Value.NijeUspjesno > 0;
            }
            OsvjeziIzabrano();
        }

        /// <summary>
        /// Fiskalizuje fakture datih redova. Za fakture starije od jednog dana traži se razlog
        /// naknadne fiskalizacije; bez njega se ne fiskalizuje ništa.
        /// </summary>
        private async Task<(int Uspjesno, int NijeUspjesno)?> FiskalizujRedoveAsync(List<RedPregleda> redovi, bool vecProvjereno)
        {
            // Returns null when nothing was sent, whether there was nothing to send, conditions
            // blocked it, or the late-fiscalization reason was declined. Callers then leave their
            // result message unchanged.
            var fakture = redovi.SelectMany(r => r.P.ZaFiskalizaciju).ToList();
            if (fakture.Count == 0) return null;

            if (!vecProvjereno)
            {
                Radim(true, "Provjeravam uslove fiskalizacije…");
                string razlog;
                try { razlog = await FakturisanjePoUgovorima.RazlogZastoNeMozeFiskalizacijaAsync(); }
                finally { Radim(false); }

                if (razlog != null)
                {
                    MessageBox.Show("Fiskalizacija sada nije moguća: " + razlog + ".", "Fiskalizacija",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return null;
                }
            }

            SubseqDelivTypeSType? razlogNaknadne = null;
            // The oldest invoice decides the case. If it is more than a day old, one reason for
            // late fiscalization is asked once and used for all invoices.
            var najstarijiDatum = fakture.Min(f => f.Datum);
            if ((DateTime.Now - najstarijiDatum).TotalDays > 1)
            {
                var sada = DateTime.Now;
                // A date with no time part gets the current time of day. For example, an invoice
                // dated at midnight two days ago is shown with that date and the time right now.
                var datumIzmjene = najstarijiDatum.TimeOfDay == TimeSpan.Zero ? najstarijiDatum.Date + sada.TimeOfDay : najstarijiDatum;
                razlogNaknadne = new FormIzborRazloga().Izbor(datumIzmjene);
                if (razlogNaknadne == null)
                {
                    MessageBox.Show("Fakture nisu fiskalizovane, jer nije izabran razlog naknadne fiskalizacije." + Environment.NewLine +
                                    "Možete ih fiskalizovati kasnije dugmetom „Fiskalizuj napravljene”.", "Fiskalizacija",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return null;
                }
            }

            Radim(true, $"Fiskalizujem… 0 od {fakture.Count}");
            var napredak = new Progress<int>(n =>
            {
                if (_radim) _lblIzabrano.Text = $"Fiskalizujem… {n} od {fakture.Count}";
            });

            try
            {
                // The service returns the counts of successful and failed invoices. The finally
                // block unlocks the form and repaints the grid with the new fiscal states.
                return await _servis.FiskalizujAsync(fakture, razlogNaknadne, napredak);
            }
            finally
            {
                Radim(false);
                _grid.Invalidate();
            }
        }

        /// <summary>Upisuje prvu napravljenu fakturu u već otvoren prozor fiskalizacije ili otvara novi.</summary>
        private void OtvoriFiskalizaciju()
        {
            // Nothing happens if nothing has been created in this window yet.
            var dokument = _posljednji?.Dokumenti.FirstOrDefault();
            if (dokument == null) return;

            // FirstOrDefault calls UpisiFakturuUsluga on each open fiscalization window in turn
            // and stops at the first one that returns true. Only when none accepts the document is
            // a new window opened.
            var otvoren = Application.OpenForms.OfType<FormFiskalizacija>()
                                     .FirstOrDefault(f => f.UpisiFakturuUsluga(dokument));
            if (otvoren != null)
            {
                MessageBox.Show($"U otvoren prozor „Fiskalizacija računa” je upisana faktura {dokument} sa datumom {_datumPosljednjih:dd.MM.yyyy}." + Environment.NewLine +
                                "Zatvorite ovaj prozor i ugovore, pa kliknite „Štampa Lista” (štampa i email).",
                    "Fakturisanje po ugovorima", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // The new window is prepared with BezPodloge and then shown with the document number.
            var forma = new FormFiskalizacija(Norvovik.Izvestaji.Forme.TipFakture.Faktura);
            forma.BezPodloge();
            forma.Prikaz(null, dokument, Norvovik.Izvestaji.Forme.TipFakture.Faktura, null);
        }

        #endregion

        #region Pomoćno

        /// <summary>Broj sa imenicom u odgovarajućem obliku: 1 faktura, 2 fakture, 5 faktura; 11 faktura, 21 faktura.</summary>
        private static string Broj(int n, string jedan, string dva, string pet)
        {
            // Chooses the noun form from the last two digits. 1, 21 and 101 take the singular; 2–4
            // and 22–24 take the second form; 11–14, 111–114 and the rest take the third. For
            // example, 12 gives "12 faktura" and 22 gives "22 fakture".
            var od100 = n % 100;
            var od10 = n % 10;
            if (od100 >= 11 && od100 <= 14) return $"{n} {pet}";
            if (od10 == 1) return $"{n} {jedan}";
            if (od10 >= 2 && od10 <= 4) return $"{n} {dva}";
            return $"{n} {pet}";
        }

        /// <summary>Skida dijakritiku i pretvara u mala slova, da pretraga ne zavisi od njih.</summary>
        private static string Normalizuj(string tekst)
        {
            // Null and empty text give an empty string, so a row with missing parts still gets a
            // search key.
            if (string.IsNullOrEmpty(tekst)) return string.Empty;
            var rezultat = new StringBuilder(tekst.Length);
            // FormD splits letters such as č and š into a base letter and a combining mark, and
            // the mark is dropped. Đ has no such decomposition, so it is mapped to "dj" by hand,
            // before lowercasing.
            foreach (var ch in tekst.Normalize(NormalizationForm.FormD))
            {
                if (CharUnicodeInfo.GetUnicodeCategory(ch) == UnicodeCategory.NonSpacingMark) continue;
                if (ch == 'đ' || ch == 'Đ') rezultat.Append("dj");
                else rezultat.Append(char.ToLowerInvariant(ch));
            }
            return rezultat.ToString();
        }

        /// <summary>Jedan red pregleda za tabelu (kvačica je samo izbor u prozoru).</summary>
        private sealed class RedPregleda
        {
            /// <summary>
            /// The search key is built once from customer, PIB, partner and contract name. Null
            /// parts concatenate as empty text, and a later change to the proposal does not update
            /// it.
            /// </summary>
            public RedPregleda(PrijedlogFakture p)
            {
                P = p;
                Pretraga = Normalizuj(p.Kupac + " " + p.Pib + " " + p.Ugovor?.Partner + " " + p.Podloga?.Naziv);
            }

            public PrijedlogFakture P { get; }
            public bool Izabran { get; set; }
            public string Kupac => P.Kupac;
            /// <summary>
            /// An empty PIB is shown as "nema". Code that needs the real value reads P.Pib instead.
            /// </summary>
            public string Pib => string.IsNullOrEmpty(P.Pib) ? "nema" : P.Pib;
            public string Ugovor => P.Podloga?.Naziv ?? "";
            public decimal? IznosSaPdv => P.IznosSaPdv;
            public DateTime? Valuta => P.Valuta;
            public string Opis => P.Opis;
            public string Fiskal => P.StanjeFiskalizacije;
            public string Pretraga { get; }
        }

        /// <summary>
        /// Izbor u dijalogu potvrde.
        /// </summary>
        private enum IzborPotvrde { Odustani, SamoNapravi, NapraviIFiskalizuj }

        /// <summary>
        /// Dijalog potvrde sa izborom: odustani, samo napravi ili napravi i fiskalizuj.
        /// </summary>
        private sealed class PotvrdaFakturisanja : Form
        {
            /// <summary>
            /// Starts as Odustani, the first enum value, so closing the dialog with the window's
            /// close box also returns Odustani.
            /// </summary>
            private IzborPotvrde _izbor;

            /// <summary>
            /// The buttons flow right to left, so Odustani ends up rightmost and the bold main
            /// button leftmost. The main button is the AcceptButton and Odustani the CancelButton,
            /// so Enter and Esc map to them.
            /// </summary>
            private PotvrdaFakturisanja(string tekst, bool mozeFiskalizacija)
            {
                Text = "Fakturisanje po ugovorima";
                Font = new Font("Segoe UI", 9.75f);
                FormBorderStyle = FormBorderStyle.FixedDialog;
                MaximizeBox = false;
                MinimizeBox = false;
                ShowInTaskbar = false;
                StartPosition = FormStartPosition.CenterParent;
                AutoSize = true;
                AutoSizeMode = AutoSizeMode.GrowAndShrink;
                Padding = new Padding(16);

                var tabla = new TableLayoutPanel { AutoSize = true, ColumnCount = 2, RowCount = 2, Dock = DockStyle.Fill };
                var ikona = new PictureBox
                {
                    Image = SystemIcons.Question.ToBitmap(), SizeMode = PictureBoxSizeMode.AutoSize,
                    Margin = new Padding(0, 0, 14, 0)
                };
                var tekstOpis = new Label
                {
                    Text = tekst, AutoSize = true, MaximumSize = new System.Drawing.Size(560, 0),
                    UseMnemonic = false, Margin = new Padding(0, 4, 0, 16)
                };
                var dugmad = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Fill, WrapContents = false };
                var odustani = Dugme("Odustani", IzborPotvrde.Odustani, false);
                dugmad.Controls.Add(odustani);
                CancelButton = odustani;
                if (mozeFiskalizacija)
                {
                    var samo = Dugme("Samo napravi", IzborPotvrde.SamoNapravi, false);
                    var sve = Dugme("Napravi i fiskalizuj", IzborPotvrde.NapraviIFiskalizuj, true);
                    dugmad.Controls.Add(samo);
                    dugmad.Controls.Add(sve);
                    AcceptButton = sve;
                }
                else
                {
                    var napravi = Dugme("Napravi", IzborPotvrde.SamoNapravi, true);
                    dugmad.Controls.Add(napravi);
                    AcceptButton = napravi;
                }

                tabla.Controls.Add(ikona, 0, 0);
                tabla.Controls.Add(tekstOpis, 1, 0);
                tabla.Controls.Add(dugmad, 0, 1);
                tabla.SetColumnSpan(dugmad, 2);
                Controls.Add(tabla);
            }

            /// <summary>
            /// Setting DialogResult on the dialog closes the modal dialog. Every choice except
            /// Odustani returns OK.
            /// </summary>
            private Button Dugme(string tekst, IzborPotvrde izbor, bool glavno)
            {
                var dugme = new Button
                {
                    Text = tekst, AutoSize = true, Height = 32, MinimumSize = new System.Drawing.Size(110, 32),
                    Margin = new Padding(8, 0, 0, 0)
                };
                if (glavno) dugme.Font = new Font("Segoe UI", 9.75f, FontStyle.Bold);
                dugme.Click += (s, e) =>
                {
                    _izbor = izbor;
                    DialogResult = izbor != IzborPotvrde.Odustani ? DialogResult.OK : DialogResult.Cancel;
                };
                return dugme;
            }

            /// <summary>
            /// The choice is read before the using block disposes the dialog.
            /// </summary>
            public static IzborPotvrde Pitaj(IWin32Window vlasnik, string tekst, bool mozeFiskalizacija)
            {
                using (var dijalog = new PotvrdaFakturisanja(tekst, mozeFiskalizacija))
                {
                    dijalog.ShowDialog(vlasnik);
                    return dijalog._izbor;
                }
            }
        }

        #endregion
    }
}
