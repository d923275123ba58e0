/*
 * Edits one recurring-invoice template (FakturaPodloga) together with its invoice lines and the
 * per-customer contracts (Ugovor) that point at it. Prikaz loads lookups, the template's lines and
 * the customers already attached, fills the controls and only then shows the dialog. Edits live in
 * the bindable lists _stavke and _naUgovoru, while removals of rows that are already stored are
 * queued in _obrisaneStavke and _obrisaniKupci. SnimiAsync writes the header first, then applies
 * the queued deletions, then updates or creates lines and contracts, and closes with OK. A
 * customer's special price is kept only while the template has exactly one line, and the form
 * enforces this when a line is added, when the form is shown and when it is saved.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Dapper;
using VelriTec.Models;
using VelriTec.Models.Fakture;
using VelriTec.Repositories;
using Norvovik.Util;
using Norvovik.Util.Forme;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Norvovik.View
{
    /// <summary>
    /// „Ugovor prema kupcu” (ugovori s partnerima).
    /// 
    /// Ugovor je podloga za ponavljajuće fakture: uslugu se naplaćuje više puta na
    /// istim stavkama, pa se šablonu dodaju svi kupci koji je naplaćuju:
    /// 
    ///     šablon (FakturaPodloga)  — zajednički tekst, stavke, rok, do kada se izdaje
    ///         └─ ugovori (Ugovor)  — svaki kupac, pojedinačni uslovi
    /// </summary>
    internal sealed class FormUgovor : Form
    {
        /// <summary>
        /// The two markers are swapped in both directions: StavkaRed.Iz turns the stored form into
        /// the display form and StavkaRed.U turns it back, so the user only ever sees and types the
        /// display form.
        /// </summary>
        private const string OznakaMjesecaBaza = "#M#";     // kako je napisano u bazi
        private const string OznakaMjesecaPrikaz = "{mjesec}";    // kako se prikazuje i upisuje na formi

        /// <summary>
        /// The array order is the item order of _cboUcestalost, so on save a combo index maps
        /// straight to an enum value, and on load Array.FindIndex maps the stored value back to an
        /// index.
        /// </summary>
        private static readonly (TipPodlogeEnum Vrijednost, string Naziv)[] Ucestalosti =
        {
            (TipPodlogeEnum.Mjesecno, "Mjesečno"),
            (TipPodlogeEnum.Godisnje, "Godišnje"),
            (TipPodlogeEnum.Jednokratno, "Jednokratno"),
            (TipPodlogeEnum.PremaUplati, "Prema uplati"),
        };

        /// <summary>
        /// One shared font instance, assigned to several panels instead of creating a new font for
        /// each.
        /// </summary>
        private static readonly Font Obican = new Font("Segoe UI", 9.75f);

        // ---------------------------------------------------------------------
        // Stavka šablona na ekranu
        // ---------------------------------------------------------------------
        internal sealed class StavkaRed : INotifyPropertyChanged
        {
            /// <summary>
            /// One row of the template's lines in the grid; it raises PropertyChanged so the bound
            /// grid repaints the companion price when one of the two prices is typed.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// 0 for a line not yet stored, otherwise the stored id; U copies it so SnimiAsync can
            /// choose between update and create.
            /// </summary>
            public int DbId { get; set; }
            public int Sifra { get; set; }
            public string Artikal { get; set; }
            public string UslugaNaziv { get; set; }

            /// <summary>Šta se vidi u tabeli: šifra i eventualni naziv.</summary>
            public string Usluga
            {
                // Example: Artikal "A1" with Sifra 12 and no catalog name shows "A1 (šifra 12)";
                // with a name it shows "A1 – name".
                get => string.IsNullOrWhiteSpace(UslugaNaziv)
                    ? $"{Artikal} (šifra {Sifra})"
                    : $"{Artikal} – {UslugaNaziv}";
            }

            public string Opis { get; set; }
            /// <summary>
            /// Iz writes these fields directly, so values read from the database are taken as
            /// stored, without one price being recomputed from the other and without change events.
            /// _racunam is raised while one price setter is computing the other price.
            /// </summary>
            decimal _cena, _cenaSaPdv, _stopa;
            bool _racunam;
            public decimal Kolicina { get; set; }
            public string Tarifa { get; set; }
            public decimal Rabat { get; set; }
            public string Konto { get; set; }
            public string Objekat { get; set; }

            // Uneta cijena je ono što se od kupca traži. Cijena bez i cijena sa porezom računaju se jedna iz druge po stopi PDV-a.

            decimal Faktor => 1 + _stopa / 100m;

            /// <summary>Stopa PDV-a stavke, u procentima.</summary>
            public decimal Stopa
            {
                // Setting the rate recalculates neither price; it only notifies the grid. This is
                // why DodajStavkuAsync sets Stopa before Cena in its initializer.
                get => _stopa;
                set
                {
                    _stopa = value;
                    Javi(nameof(Stopa));
                }
            }

            public decimal Cena
            {
                get => _cena;
                set
                {
                    _cena = value;
                    // Cijena sa PDV-om prati cijenu bez PDV-a.
                    if (!_racunam)
                    {
                        _racunam = true;
                        // Example: Stopa 21 gives Faktor 1.21, so typing Cena 100 stores CenaSaPdv
                        // 121.0000, rounded to four decimals, and both columns are notified.
                        _cenaSaPdv = Math.Round(value * Faktor, 4);
                        _racunam = false;
                        Javi(nameof(CenaSaPdv));
                    }

                    Javi(nameof(Cena));
                }
            }

            public decimal CenaSaPdv
            {
                get => _cenaSaPdv;
                set
                {
                    _cenaSaPdv = value;
                    // Faktor is zero only at a rate of -100; the check keeps the division from
                    // throwing. Example: CenaSaPdv 121 at 21% gives Cena 121 / 1.21 = 100.0000.
                    if (!_racunam && Faktor != 0)
                    {
                        _racunam = true;
                        _cena = Math.Round(value / Faktor, 4);
                        _racunam = false;
                        Javi(nameof(Cena));
                    }

                    Javi(nameof(CenaSaPdv));
                }
            }

            /// <summary>
            /// Raises PropertyChanged for one property name; with no subscriber nothing happens.
            /// </summary>
            private void Javi(string svojstvo)
                => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(svojstvo));

            /// <summary>
            /// Builds a grid row from a stored line. nazivArtikla is the catalog name, or null when
            /// the code was not found, which makes Usluga fall back to the code form; a null Naziv
            /// becomes an empty description.
            /// </summary>
            public static StavkaRed Iz(FakturaPodlogaStavka st, string nazivArtikla)
                => new StavkaRed
                {
                    DbId = st.Id,
                    Sifra = st.Sifra,
                    Artikal = st.Artikal,
                    UslugaNaziv = nazivArtikla,
                    Opis = (st.Naziv ?? "").Replace(OznakaMjesecaBaza, OznakaMjesecaPrikaz),
                    Kolicina = st.Kolicina,
                    _cena = st.Cena,
                    _stopa = st.Stopa,
                    _cenaSaPdv = st.CenaSaPdv,
                    Tarifa = st.Tarifa,
                    Rabat = st.Rabat,
                    Konto = st.Konto,
                    Objekat = st.Objekat
                };

            /// <summary>
            /// Converts the row back for saving; redBroj is the row's position in the grid, so the
            /// grid order becomes the stored order.
            /// </summary>
            public FakturaPodlogaStavka U(int podlogaId, int redBroj)
            {
                // A blank description falls back to the catalog name and then to an empty string,
                // so the stored Naziv is never null.
                return new FakturaPodlogaStavka
                {
                    Id = DbId,              // >0 ako je postojeća (UPDATE), 0 ako je nova (CREATE)
                    FakturaPodlogaId = podlogaId,
                    RedBroj = redBroj,
                    Sifra = Sifra,
                    Artikal = Artikal,
                    Naziv = !string.IsNullOrWhiteSpace(Opis)
                        ? Opis.Replace(OznakaMjesecaPrikaz, OznakaMjesecaBaza)
                        : UslugaNaziv ?? "",
                    Tarifa = Tarifa ?? "",
                    Stopa = Stopa,
                    Kolicina = Kolicina,
                    Rabat = Rabat,
                    Cena = Cena,
                    CenaSaPdv = CenaSaPdv,
                    Konto = Konto,
                    Objekat = Objekat
                };
            }
        }

        // ---------------------------------------------------------------------
        // Red u tabeli kupaca na ugovoru
        // ---------------------------------------------------------------------
        internal sealed class KupacIzbor
        {
            /// <summary>
            /// One partner in the pick list. The pick grid binds to these same instances from
            /// _sviKupci, so an Izabran tick stays on the object when the filter hides the row, and
            /// it is still counted and added later.
            /// </summary>
            public bool Izabran { get; set; }
            public string Partner { get; set; }
            public string Naziv { get; set; }
            public string Mjesto { get; set; }
            public string Pib { get; set; }
            public string Email { get; set; }
        }

        internal sealed class KupacRed
        {
            /// <summary>
            /// Oznacen only marks a row for "Ukloni izabrane"; ticking it is not treated as a
            /// change to the contract.
            /// </summary>
            public bool Oznacen { get; set; }
            public int UgovorId { get; set; }       // >0 ako je već snimljen
            public string Partner { get; set; }
            public string Naziv { get; set; }
            public string Pib { get; set; }
            public string Email { get; set; }

            // Za prikaz u tabeli: PIB ili „nema”, a za email „ima”/„nema”.
            public string PibPrikaz => string.IsNullOrWhiteSpace(Pib) ? "nema" : Pib.Trim();
            /// <summary>
            /// Only says whether an email exists; the address itself is not shown in the grid.
            /// </summary>
            public string EmailPrikaz => string.IsNullOrWhiteSpace(Email) ? "nema" : "ima";

            // Posebna cijena važi uz jednu stavku u šablonu, dok sa više stavki odlučuju cijene stavki.
            public decimal? PosebnaCijena { get; set; }
            /// <summary>
            /// PosebnaCijenaSaPdv has no grid column; SnimiAsync recomputes it from PosebnaCijena
            /// and the single line's rate just before saving.
            /// </summary>
            public decimal? PosebnaCijenaSaPdv { get; set; }
            public string BrojUgovora { get; set; }
            public DateTime? DatumUgovora { get; set; }
            public bool Aktivan { get; set; }
            public int Kolicina { get; set; }
            public string TipOznaka { get; set; }
            /// <summary>
            /// The customer's own billing frequency as loaded; null for a customer added in this
            /// session, who then takes the template's frequency when saved.
            /// </summary>
            public TipPodlogeEnum? TipUgovora { get; set; }

            /// <summary>
            /// Builds a row from a stored contract. kupac is null when the partner code is not
            /// among the loaded partners, and the name then shows the code instead. Prices of zero
            /// or less load as null, meaning "no special price".
            /// </summary>
            public static KupacRed Iz(Ugovor u, KupacIzbor kupac)
                => new KupacRed
                {
                    UgovorId = u.Id,
                    Partner = u.Partner,
                    Naziv = kupac?.Naziv ?? "(šifra " + u.Partner + ")",
                    Pib = kupac?.Pib,
                    Email = kupac?.Email,
                    PosebnaCijena = u.Cena > 0 ? (decimal?)u.Cena : null,
                    PosebnaCijenaSaPdv = u.CenaSaPdv > 0 ? (decimal?)u.CenaSaPdv : null,
                    BrojUgovora = u.BrojUgovora,
                    DatumUgovora = u.DatumUgovora,
                    Aktivan = u.PraviFakture,
                    Kolicina = u.Kolicina,
                    TipOznaka = u.Tip,
                    TipUgovora = u.TipUgovora
                };

            /// <summary>
            /// Converts the row back to a contract of this template; a missing special price is
            /// written as 0, which Iz reads back as null. Example: template monthly, customer
            /// yearly; saving with the template's frequency unchanged keeps yearly, while changing
            /// the template to one-off gives every customer one-off.
            /// </summary>
            public Ugovor U(FakturaPodloga podloga, bool ucestalostPromijenjena)
                => new Ugovor
                {
                    Id = UgovorId,
                    Partner = Partner,
                    FakturaPodlogaId = podloga.Id,
                    // Dok se učestalost šablona ne promijeni, kupac zadržava svoju; promjenom šablona svi dobijaju novu.
                    TipUgovora = !ucestalostPromijenjena && TipUgovora != null ? TipUgovora.Value : podloga.Tip,
                    Cena = PosebnaCijena ?? 0m,
                    CenaSaPdv = PosebnaCijenaSaPdv ?? 0m,
                    BrojUgovora = BrojUgovora,
                    DatumUgovora = DatumUgovora,
                    PraviFakture = Aktivan,
                    Kolicina = Kolicina,
                    Tip = TipOznaka
                };
        }

        // ---------------------------------------------------------------------

        private readonly FakturaPodloga _podloga;           // se čuva u repozitorijumu
        /// <summary>
        /// True when the constructor got null; it decides between create and update in SnimiAsync
        /// and skips loading attached customers.
        /// </summary>
        private readonly bool _nova;
        private bool _kreirana;
        /// <summary>
        /// Frequency at the moment the form opened; compared on save to decide whether every
        /// customer's own frequency is overwritten by the template's.
        /// </summary>
        private readonly TipPodlogeEnum _pocetnaUcestalost;

        /// <summary>
        /// The three repositories are resolved from the application's service provider when the
        /// form is constructed, before the constructor body runs.
        /// </summary>
        private readonly IFakturaPodlogaRepository _podloge = Servisi.ServiceProvider.GetRequiredService<IFakturaPodlogaRepository>();
        private readonly IUgovoriRepository _ugovori = Servisi.ServiceProvider.GetRequiredService<IUgovoriRepository>();
        private readonly ILookupsRepository _lookups = Servisi.ServiceProvider.GetRequiredService<ILookupsRepository>();

        /// <summary>
        /// Every partner read at load; the pick list is always a filtered view of this list.
        /// </summary>
        private List<KupacIzbor> _sviKupci = new List<KupacIzbor>();
        private List<Objekti> _objekti = new List<Objekti>();
        /// <summary>
        /// Document kinds offered in _cboDokument, in item order. The template's own kind is
        /// appended at load if missing, so its index can always be selected and mapped back on
        /// save.
        /// </summary>
        private List<int> _promeneIzbor = new List<int> { Konstante.PR_IZLAZNI_RACUN, Konstante.PR_PROFAKTURA };

        private readonly TextBox _txtNaziv = new TextBox { Width = 330 };
        private readonly ComboBox _cboUcestalost = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 130 };
        private readonly ComboBox _cboDokument = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 130 };   // Račun / Profaktura
        private readonly ComboBox _cboObjekat = new ComboBox
        {
            DropDownStyle = ComboBoxStyle.DropDownList,
            Width = 230
        };
        private readonly NumericUpDown _numRok = new NumericUpDown { Minimum = 0, Maximum = 999, Width = 70 };
        private readonly CheckBox _chkAktivan = new CheckBox { Text = "Ugovor je aktivan", AutoSize = true };

        /// <summary>
        /// All three grids share NovaTabela's base setup; the lines grid and the customers grid
        /// later get single-click editing from UnosKlikomIliKucanjem.
        /// </summary>
        private readonly DataGridView _gridStavke = NovaTabela();
        private readonly DataGridView _gridIzbor = NovaTabela();
        private readonly DataGridView _gridKupci = NovaTabela();
        private readonly TextBox _txtTraziKupca = new TextBox { Width = 300 };
        private readonly Button _btnDodajIzabrane = new Button { Text = "Dodaj izabrane →", AutoSize = true };
        private readonly Button _btnUkloniIzabrane = new Button { Text = "Ukloni izabrane", AutoSize = true };
        private readonly Label _lblKupciBroj = new Label { AutoSize = true, ForeColor = SystemColors.GrayText };

        private readonly BindingList<StavkaRed> _stavke = new BindingList<StavkaRed>();
        private readonly BindingList<KupacRed> _naUgovoru = new BindingList<KupacRed>();
        /// <summary>
        /// Lines and contracts removed in the form but already stored. They are deleted only inside
        /// SnimiAsync, so closing without saving leaves them in the database.
        /// </summary>
        private readonly List<FakturaPodlogaStavka> _obrisaneStavke = new List<FakturaPodlogaStavka>();
        private readonly List<Ugovor> _obrisaniKupci = new List<Ugovor>();
        /// <summary>
        /// Debounce timer for the customer search box: every keystroke restarts it.
        /// </summary>
        private readonly Timer _odlaganje = new Timer { Interval = 300 };
        /// <summary>
        /// _ucitano stays false while UcitajAsync fills the controls, so the filling itself is not
        /// counted as an edit; _izmijenjeno records any edit after that and drives the prompt on
        /// close.
        /// </summary>
        private bool _ucitano;
        private bool _izmijenjeno;

        public FormUgovor(FakturaPodloga podloga)
        {
            // null means a new template; it gets default header values and Id 0 until SnimiAsync
            // assigns a real id.
            _nova = podloga == null;
            _podloga = podloga ?? new FakturaPodloga { Id = 0, Naziv = "", Promena = Konstante.PR_IZLAZNI_RACUN, Objekat = "40", Tip = TipPodlogeEnum.Mjesecno, RokPlacanja = 10 };
            // Captured after defaulting, so a new template's starting frequency is the default
            // one.
            _pocetnaUcestalost = _podloga.Tip;

            Text = _nova ? "Novi ugovor" : "Ugovor · " + _podloga.Naziv;
            StartPosition = FormStartPosition.CenterParent;
            Size = new Size(1180, 820);
            MinimumSize = new Size(980, 640);
            WindowState = FormWindowState.Maximized;
            Font = new Font("Segoe UI", 9.75f);
            KeyPreview = true;

            // The layout must exist first: ZavrsiUnosNaKlik walks the control tree as it is at
            // this moment, and controls added later get no hook.
            Sloziraspored();
            ZavrsiUnosNaKlik(this);

            FormClosing += (s, e) => PitajPrijeZatvaranja(e);
            // When the form appears, it warns once if the loaded data already has more than one
            // line together with customers holding a special price. Nothing is changed here; the
            // choice is made on save.
            Shown += (s, e) =>
            {
                var bezPonude = KupciSaPosebnomCijenom();
                if (_stavke.Count > 1 && bezPonude.Any())
                    MessageBox.Show("Ovaj ugovor ima " + BrojStavki(_stavke.Count) + ", a ovi kupci imaju posebnu cijenu za jednu stavku:" + Environment.NewLine + Environment.NewLine
                        + SpisakKupaca(bezPonude) + Environment.NewLine + Environment.NewLine
                        + "Pri fakturisanju se ta posebna cijena ne primjenjuje: faktura ide po cijenama stavki. Uklonite višak stavki ili poništite posebnu cijenu; program će vas pitati pri snimanju.",
                        "Posebna cijena kupaca", MessageBoxButtons.OK, MessageBoxIcon.Information);
            };
        }

        /// <summary>
        /// Loading runs before ShowDialog so the dialog opens already filled; the result is true
        /// only when SnimiAsync has set DialogResult to OK.
        /// </summary>
        public async Task<bool> Prikaz()
        {
            await UcitajAsync();
            return ShowDialog() == DialogResult.OK;
        }

        // ---------------------------------------------------------------------
        // Raspored: četiri grupe jedna ispod druge.
        // ---------------------------------------------------------------------
        private void Sloziraspored()
        {
            // Four rows: the header sized to its content, the lines at a fixed 230 pixels, the
            // customers taking all remaining height, and the buttons sized to content.
            TableLayoutPanel glavna = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 4, Padding = new Padding(10) };
            glavna.RowStyles.Add(new RowStyle(SizeType.AutoSize));                  // osnovno
            glavna.RowStyles.Add(new RowStyle(SizeType.Absolute, 230f));            // stavke
            glavna.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));             // kupci
            glavna.RowStyles.Add(new RowStyle(SizeType.AutoSize));                  // Snimi ugovor

            // -------- Osnovno ------------------------------------------------
            GroupBox grpOsnovno = Grupa("1. Osnovno");
            FlowLayoutPanel redOsnovno = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, WrapContents = true, Padding = new Padding(4, 2, 4, 2) };
            redOsnovno.Controls.Add(Polje("Naziv ugovora", _txtNaziv));
            redOsnovno.Controls.Add(Polje("Fakturiše se", _cboUcestalost));
            redOsnovno.Controls.Add(Polje("Dokument", _cboDokument));
            redOsnovno.Controls.Add(Polje("Objekat", _cboObjekat));
            redOsnovno.Controls.Add(Polje("Rok plaćanja (dana)", _numRok));
            _chkAktivan.Margin = new Padding(10, 24, 3, 3);
            redOsnovno.Controls.Add(_chkAktivan);
            grpOsnovno.Controls.Add(redOsnovno);
            grpOsnovno.AutoSize = true;
            
            // Items are added in Ucestalosti order, which the index mapping in UcitajAsync and
            // SnimiAsync relies on.
            foreach (var u in Ucestalosti)
                _cboUcestalost.Items.Add(u.Naziv);

            PretragaPomoc.Primjer(_txtNaziv, "npr. Knjigovodstvene usluge – mjesečno");

            // -------- Stavke -------------------------------------------------
            GroupBox grpStavke = Grupa("2. Stavke na fakturi");
            FlowLayoutPanel redDugmici = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            Button btnDodaj = new Button { Text = "+ Dodaj uslugu ili artikal", AutoSize = true };
            btnDodaj.Click += async (s, e) => await DodajStavkuAsync();
            Button btnUkloni = new Button { Text = "Ukloni stavku", AutoSize = true };
            btnUkloni.Click += (s, e) => UkloniStavku();
            redDugmici.Controls.Add(btnDodaj);
            redDugmici.Controls.Add(btnUkloni);
            redDugmici.Font = Obican;
            redOsnovno.Font = Obican;
            redDugmici.Controls.Add(new Label
            {
                Text = "U opisu „{mjesec}” postaje period (npr. 11/2026).",
                AutoSize = true,
                ForeColor = SystemColors.GrayText,
                Font = new Font("Segoe UI", 9f),
                Margin = new Padding(12, 8, 3, 3),
                UseMnemonic = false
            });
            PodesiTabeluStavki();
            // The Fill grid is added before the Top button row; docking handles the last-added
            // control first, so the button row claims its edge and the grid fills what is left.
            grpStavke.Controls.Add(_gridStavke);
            grpStavke.Controls.Add(redDugmici);

            // -------- Kupci --------------------------------------------------
            GroupBox grpKupci = Grupa("3. Kupci na ugovoru");
            // The customer area is split 42/58 between the pick list on the left and the customers
            // on the contract on the right.
            TableLayoutPanel podjela = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 1 };
            podjela.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 42f));
            podjela.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 58f));

            // lijevo: izbor
            Panel izbor = new Panel { Dock = DockStyle.Fill, Padding = new Padding(0, 0, 8, 0) };
            FlowLayoutPanel redPretraga = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            redPretraga.Controls.Add(Polje("Traži kupca (naziv, PIB, mjesto)", _txtTraziKupca));
            PretragaPomoc.Primjer(_txtTraziKupca, "npr. podgorica ili 0234");
            FlowLayoutPanel redIzbor = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };

            _btnDodajIzabrane.Click += (s, e) => DodajIzabrane();
            Button btnSviIzbor = new Button { Text = "Označi sve prikazane", AutoSize = true };
            btnSviIzbor.Click += (s, e) => OznaciSvePrikazane();
            redIzbor.Controls.Add(btnSviIzbor);
            redIzbor.Controls.Add(_btnDodajIzabrane);
            PodesiTabeluIzbora();

            // Same ordering rule: the Fill grid first, then the bottom and top rows, so both rows
            // keep their edges.
            izbor.Controls.Add(_gridIzbor);
            izbor.Controls.Add(redIzbor);
            izbor.Controls.Add(redPretraga);

            // desno: kupci na ugovoru
            Panel naUgovoru = new Panel { Dock = DockStyle.Fill };
            FlowLayoutPanel redKupci = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            Button btnSviKupci = new Button { Text = "Označi sve", AutoSize = true };
            btnSviKupci.Click += (s, e) => OznaciSveNaUgovoru();
            _btnUkloniIzabrane.Click += (s, e) => UkloniIzabrane();
            _lblKupciBroj.Margin = new Padding(10, 8, 3, 3);
            redKupci.Controls.Add(btnSviKupci);
            redKupci.Controls.Add(_btnUkloniIzabrane);
            redKupci.Controls.Add(_lblKupciBroj);
            podjela.Font = Obican;
            Label napomenaKupci = Pomoc(
                "„nema” PIB: Poreska neće prihvatiti fakturu. „nema” email: faktura ne može emailom. Posebna cijena važi samo uz jednu stavku.", 24);
            PodesiTabeluKupaca();
            naUgovoru.Controls.Add(_gridKupci);
            naUgovoru.Controls.Add(napomenaKupci);
            naUgovoru.Controls.Add(redKupci);

            podjela.Controls.Add(izbor, 0, 0);
            podjela.Controls.Add(naUgovoru, 1, 0);
            grpKupci.Controls.Add(podjela);

            // -------- Snimi --------------------------------------------------
            FlowLayoutPanel suma = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Padding = new Padding(0, 6, 0, 0) };
            Button btnOdustani = new Button { Text = "Zatvori", Width = 110, Height = 32 };
            // Setting Cancel closes the modal form, which runs PitajPrijeZatvaranja and asks about
            // unsaved edits.
            btnOdustani.Click += (s, e) => DialogResult = DialogResult.Cancel;
            Button btnSnimi = new Button { Text = "Snimi ugovor", Width = 130, Height = 32, Font = new Font("Segoe UI", 9.75f, FontStyle.Bold) };
            // Exceptions from saving are caught and shown inside SnimiAsync itself.
            btnSnimi.Click += async (s, e) => await SnimiAsync();
            suma.Controls.Add(btnOdustani);
            suma.Controls.Add(btnSnimi);

            glavna.Controls.Add(grpOsnovno, 0, 0);
            glavna.Controls.Add(grpStavke, 0, 1);
            glavna.Controls.Add(grpKupci, 0, 2);
            glavna.Controls.Add(suma, 0, 3);
            Controls.Add(glavna);

            // Odložena pretraga: filtrira se tek kad se kucanje zaustavi.
            _txtTraziKupca.TextChanged += (s, e) => { _odlaganje.Stop(); _odlaganje.Start(); };
            // The Tick stops the timer before filtering, so one pause of 300 ms after typing
            // filters exactly once.
            _odlaganje.Tick += (s, e) => { _odlaganje.Stop(); FiltrirajKupce(); };
            // Any change to the line list re-locks or unlocks the special-price column, because
            // the one-line rule depends on the count.
            _stavke.ListChanged += (s, e) => OsvjeziPosebneCijene();
            _naUgovoru.ListChanged += (s, e) => _lblKupciBroj.Text = $"Kupaca na ugovoru: {_naUgovoru.Count}";

            // Izmjena koja nije snimljena: pri zatvaranju pita da li da se snimi ili odbaci.
            _txtNaziv.TextChanged += (s, e) => Izmjena();
            _cboUcestalost.SelectedIndexChanged += (s, e) => Izmjena();
            _cboDokument.SelectedIndexChanged += (s, e) => Izmjena();
            _cboObjekat.SelectedIndexChanged += (s, e) => Izmjena();
            _numRok.ValueChanged += (s, e) => Izmjena();
            _chkAktivan.CheckedChanged += (s, e) => Izmjena();
            // Reset is raised when the whole list is refreshed or rebound, not by an edit, so it
            // is ignored.
            _stavke.ListChanged += (s, e) => { if (e.ListChangedType != ListChangedType.Reset) Izmjena(); };
            // Only additions and removals count here; edits inside customer rows arrive through
            // the grid's CellValueChanged.
            _naUgovoru.ListChanged += (s, e) => { if (e.ListChangedType == ListChangedType.ItemAdded || e.ListChangedType == ListChangedType.ItemDeleted) Izmjena(); };
            _gridStavke.CellValueChanged += (s, e) => Izmjena();
            // Ticking Oznacen only selects rows for removal, so that column is excluded from
            // change tracking.
            _gridKupci.CellValueChanged += (s, e) => { if (e.ColumnIndex >= 0 && _gridKupci.Columns[e.ColumnIndex].DataPropertyName != nameof(KupacRed.Oznacen)) Izmjena(); };
        }

        // Računa se samo kad je ugovor učitan, jer se pri učitavanju kontrole pune.
        private void Izmjena() { if (_ucitano) _izmijenjeno = true; }

        // Zatvaranje bez snimanja pita za izmjene koje nisu snimljene.
        private void PitajPrijeZatvaranja(FormClosingEventArgs e)
        {
            // A successful save sets OK, and then the form closes without asking.
            if (DialogResult == DialogResult.OK) return;
            ZavrsiUnos();           // nedovršen upis u ćeliju se uračunava
            if (!_izmijenjeno) return;

            var odgovor = MessageBox.Show("Ugovor ima izmjene koje nisu snimljene. Snimiti ih prije zatvaranja?",
                "Ugovor", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (odgovor == DialogResult.No) return;          // odluka je 'ne želim da se snimi' — zatvaraj

            // Yes and Cancel both keep the form open. For Yes the save is started after this
            // handler returns; a successful save sets OK, which closes the form and re-enters this
            // handler, which then returns at once. If the save fails the form simply stays open.
            e.Cancel = true;
            if (odgovor == DialogResult.Yes)
                BeginInvoke((Action)(async () => await SnimiAsync()));
        }

        // -------------------------------------------------------------------
        // Pomoćni alati za raspored
        // -------------------------------------------------------------------
        private static GroupBox Grupa(string naslov)
            => new GroupBox
            {
                Text = naslov,
                Dock = DockStyle.Fill,
                Padding = new Padding(8, 6, 8, 8),
                Font = new Font("Segoe UI", 9.75f, FontStyle.Bold)
            };

        /// <summary>
        /// Wraps a control in a vertical panel with a small grey caption above it, and gives the
        /// control the standard font.
        /// </summary>
        private static Control Polje(string natpis, Control kontrola)
        {
            FlowLayoutPanel panel = new FlowLayoutPanel
            {
                FlowDirection = FlowDirection.TopDown,
                AutoSize = true,
                WrapContents = false,
                Margin = new Padding(3, 3, 12, 3)
            };
            panel.Controls.Add(new Label
            {
                Text = natpis,
                AutoSize = true,
                ForeColor = SystemColors.GrayText,
                Font = new Font("Segoe UI", 9f),
                UseMnemonic = false
            });
            kontrola.Font = new Font("Segoe UI", 9.75f);
            panel.Controls.Add(kontrola);
            return panel;
        }

        /// <summary>
        /// Fixed-height grey help label docked at the top of its parent, with no access-key
        /// handling of the text.
        /// </summary>
        private static Label Pomoc(string tekst, int visina)
            => new Label
            {
                Text = tekst,
                Dock = DockStyle.Top,
                AutoSize = false,
                Height = visina,
                ForeColor = SystemColors.GrayText,
                Font = new Font("Segoe UI", 9f),
                UseMnemonic = false,
                Padding = new Padding(2, 4, 2, 0)
            };

        /// <summary>
        /// Base settings shared by every grid: only declared columns, no rows added or deleted by
        /// the user, one full row selected at a time.
        /// </summary>
        private static DataGridView NovaTabela()
        {
            DataGridView tabela = new DataGridView
            {
                Dock = DockStyle.Fill,
                AutoGenerateColumns = false,        // samo propisane kolone
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = false,
                BackgroundColor = SystemColors.Window,
                Font = new Font("Segoe UI", 9.75f),
                EditMode = DataGridViewEditMode.EditOnEnter
            };
            PretragaPomoc.UrediTabelu(tabela);
            return tabela;
        }

        /// <summary>
        /// Text column factory; read-only columns are also greyed, so the user can see which cells
        /// accept typing.
        /// </summary>
        private static DataGridViewTextBoxColumn Kolona(string svojstvo, string naslov, int sirina,
            bool samoCitanje = false, string format = null, bool desno = false)
        {
            DataGridViewTextBoxColumn kolona = new DataGridViewTextBoxColumn
            {
                DataPropertyName = svojstvo,
                HeaderText = naslov,
                Width = sirina,
                ReadOnly = samoCitanje,
                SortMode = DataGridViewColumnSortMode.NotSortable
            };
            if (format != null) kolona.DefaultCellStyle.Format = format;
            if (desno) kolona.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            if (samoCitanje) kolona.DefaultCellStyle.ForeColor = SystemColors.GrayText;
            return kolona;
        }

        // -------------------------------------------------------------------
        // Stavke šablona
        // -------------------------------------------------------------------
        private void PodesiTabeluStavki()
        {
            // Cell selection instead of full-row selection, so a click targets the single cell
            // that should go into edit mode.
            _gridStavke.SelectionMode = DataGridViewSelectionMode.CellSelect;
            _gridStavke.Columns.Add(Kolona(nameof(StavkaRed.Usluga), "Usluga / artikal", 230, samoCitanje: true));

            DataGridViewTextBoxColumn opis = Kolona(nameof(StavkaRed.Opis), "Opis na fakturi", 330);
            opis.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            // The description is capped at 100 characters at input.
            opis.MaxInputLength = 100;
            opis.ToolTipText = "„{mjesec}” u opisu se na fakturi mijenja periodom, npr. „11/2026”. "
                             + "Cijena se upisuje bez PDV-a ili sa PDV-om, a druga se računa sama po stopi PDV-a stavke.";
            _gridStavke.Columns.Add(opis);

            _gridStavke.Columns.Add(Kolona(nameof(StavkaRed.Kolicina), "Količina", 80, false, "0.##", true));
            _gridStavke.Columns.Add(Kolona(nameof(StavkaRed.Cena), "Cijena bez PDV", 120, false, "N2", true));
            _gridStavke.Columns.Add(Kolona(nameof(StavkaRed.Stopa), "PDV %", 70, samoCitanje: true, "0.##", desno: true));
            _gridStavke.Columns.Add(Kolona(nameof(StavkaRed.CenaSaPdv), "Cijena sa PDV", 120, false, "N2", true));
            _gridStavke.Columns.Add(Kolona(nameof(StavkaRed.Tarifa), "Tarifa", 60, samoCitanje: true));

            _gridStavke.DataSource = _stavke;
            UnosKlikomIliKucanjem(_gridStavke);

            // Text that cannot be parsed into a decimal property raises DataError; the exception
            // is suppressed and the user is asked to type a number.
            _gridStavke.DataError += (s, e) =>
            {
                e.ThrowException = false;
                MessageBox.Show("Upišite broj, npr. 100,00.", "Ugovor", MessageBoxButtons.OK, MessageBoxIcon.Information);
            };
        }

        // -------------------------------------------------------------------
        // Izbor kupaca
        // -------------------------------------------------------------------
        private void PodesiTabeluIzbora()
        {
            // Tick column bound to Izabran on the shared KupacIzbor objects.
            DataGridViewCheckBoxColumn izb = new DataGridViewCheckBoxColumn
            {
                DataPropertyName = nameof(KupacIzbor.Izabran),
                HeaderText = "",
                Width = 32
            };
            _gridIzbor.Columns.Add(izb);
            DataGridViewTextBoxColumn naziv = Kolona(nameof(KupacIzbor.Naziv), "Kupac", 200, samoCitanje: true);
            naziv.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            naziv.DefaultCellStyle.ForeColor = SystemColors.WindowText;
            _gridIzbor.Columns.Add(naziv);
            _gridIzbor.Columns.Add(Kolona(nameof(KupacIzbor.Pib), "PIB", 100, samoCitanje: true));
            _gridIzbor.Columns.Add(Kolona(nameof(KupacIzbor.Mjesto), "Mjesto", 110, samoCitanje: true));

            // klik na kvačicu se odmah upisuje
            _gridIzbor.CellContentClick += (s, e) =>
            {
                if (e.ColumnIndex != 0) return;
                // A checkbox cell otherwise stays in edit mode until the cell is left, so the
                // bound value and the button counter would lag one click behind.
                _gridIzbor.CommitEdit(DataGridViewDataErrorContexts.Commit);
                OsvjeziDugmeDodaj();
            };

            _gridIzbor.CellDoubleClick += (s, e) =>
            {
                // Double-click ticks the row and then adds it together with every other ticked
                // partner, including ticks that the filter currently hides.
                if (e.RowIndex >= 0 && _gridIzbor.Rows[e.RowIndex].DataBoundItem is KupacIzbor k)
                {
                    k.Izabran = true;
                    DodajIzabrane();
                }
            };
        }

        private void PodesiTabeluKupaca()
        {
            // Cell selection so a single click can open a price or date cell for typing.
            _gridKupci.SelectionMode = DataGridViewSelectionMode.CellSelect;

            _gridKupci.Columns.Add(new DataGridViewCheckBoxColumn
            {
                DataPropertyName = nameof(KupacRed.Oznacen),
                HeaderText = "",
                Width = 32
            });
            DataGridViewTextBoxColumn naziv = Kolona(nameof(KupacRed.Naziv), "Kupac", 200, samoCitanje: true);
            naziv.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            naziv.MinimumWidth = 140;
            naziv.DefaultCellStyle.ForeColor = SystemColors.WindowText;
            _gridKupci.Columns.Add(naziv);
            _gridKupci.Columns.Add(Kolona(nameof(KupacRed.PibPrikaz), "PIB", 95, samoCitanje: true));    // PIB ili „nema”, nikad prazno
            _gridKupci.Columns.Add(Kolona(nameof(KupacRed.EmailPrikaz), "Email", 65, samoCitanje: true));

            // Only the special price without VAT is editable; OsvjeziPosebneCijene locks it unless
            // the template has exactly one line.
            DataGridViewTextBoxColumn cijena = Kolona(nameof(KupacRed.PosebnaCijena), "Posebna cijena bez PDV", 170, false, "N2", desno: true);
            cijena.ToolTipText = "Važi samo za ugovor sa jednom stavkom. Prazno znači cijenu iz stavke.";
            _gridKupci.Columns.Add(cijena);
            _gridKupci.Columns.Add(Kolona(nameof(KupacRed.DatumUgovora), "Od datuma", 100, false, "dd.MM.yyyy"));
            _gridKupci.Columns.Add(new DataGridViewCheckBoxColumn
            {
                DataPropertyName = nameof(KupacRed.Aktivan),
                HeaderText = "Aktivan",
                Width = 70
            });

            // klik na kvačicu se odmah upisuje
            _gridKupci.CellContentClick += (s, e) =>
            {
                if (e.ColumnIndex != 0) return;
                // Same immediate commit as in the pick grid, so the removal counter follows each
                // click.
                _gridKupci.CommitEdit(DataGridViewDataErrorContexts.Commit);
                OsvjeziDugmeUkloni();
            };

            _gridKupci.DataSource = _naUgovoru;
            UnosKlikomIliKucanjem(_gridKupci);

            _gridKupci.CellFormatting += (s, e) =>
            {
                string svojstvo = _gridKupci.Columns[e.ColumnIndex].DataPropertyName;
                // Only the "nema" placeholder is coloured red; real PIB values and "ima" keep the
                // default colour.
                if ((svojstvo == nameof(KupacRed.PibPrikaz) && Equals(e.Value, "nema")) ||
                    (svojstvo == nameof(KupacRed.EmailPrikaz) && Equals(e.Value, "nema")))
                    e.CellStyle.ForeColor = Color.Firebrick;
            };

            _gridKupci.DataError += (s, e) =>
            {
                // A value that cannot be parsed as a number or a date is rejected without an
                // exception, and the user gets a hint about the expected format.
                e.ThrowException = false;
                MessageBox.Show("Upišite ispravan broj ili datum (dd.mm.gggg).", "Ugovor", MessageBoxButtons.OK, MessageBoxIcon.Information);
            };
        }

        // -------------------------------------------------------------------
        // Učitavanje
        // -------------------------------------------------------------------
        private async Task UcitajAsync()
        {
            Cursor = Cursors.WaitCursor;
            try
            {

                // Objects are sorted by code; _objekti and the items of _cboObjekat are kept at
                // matching indexes, which TrenutniObjekat relies on.
                _objekti = (await _lookups.GetObjektiAsync())?.OrderBy(x => x.Sifra).ToList() ?? new List<Objekti>();
                var stope = new Dictionary<string, decimal>(StringComparer.OrdinalIgnoreCase);
                var tarife = await _lookups.GetTarifeAsync();
                foreach (var tarifa in tarife ?? Enumerable.Empty<Tarife>())
                    if (!string.IsNullOrWhiteSpace(tarifa.Tarifa))
                        stope[tarifa.Tarifa.Trim()] = tarifa.Stopa;
                var artikli = await _lookups.GetArtikliAsync(true);
                // Articles keyed by Id; each line looks up its catalog name with its Sifra.
                var ucitaniArtikli = artikli?.ToDictionary(x => x.Id, x => x) ?? new Dictionary<int, Artikli>();
                _sviKupci = UcitajKupce();

                // zaglavlje
                _txtNaziv.Text = _podloga.Naziv ?? "";
                // A stored frequency that is not in Ucestalosti selects the first item.
                int ucestalost = Array.FindIndex(Ucestalosti, u => u.Vrijednost == _podloga.Tip);
                _cboUcestalost.SelectedIndex = ucestalost >= 0 ? ucestalost : 0;
                // Adds the template's kind when it is not offered, so IndexOf below always finds
                // it.
                if (!_promeneIzbor.Contains(_podloga.Promena))
                    _promeneIzbor.Add(_podloga.Promena);
                foreach (var p in _promeneIzbor)
                    _cboDokument.Items.Add(p == Konstante.PR_IZLAZNI_RACUN ? "Račun" : (p == Konstante.PR_PROFAKTURA ? "Profaktura" : $"Vrsta {p}"));
                _cboDokument.SelectedIndex = _promeneIzbor.IndexOf(_podloga.Promena);
                foreach (var o in _objekti)
                    _cboObjekat.Items.Add(o.Sifra + " – " + o.Naziv);
                // Codes are compared trimmed and ignoring case.
                int indeksObjekta = _objekti.FindIndex(o => string.Equals(o.Sifra?.Trim(), _podloga.Objekat?.Trim(), StringComparison.OrdinalIgnoreCase));
                if (indeksObjekta < 0 && !string.IsNullOrWhiteSpace(_podloga.Objekat))
                {
                    // Podloga ima objekat koji nije u šifarniku; bez ovoga bi se sačuvala prazna.
                    _objekti.Add(new Objekti { Sifra = _podloga.Objekat, Naziv = "(nije u šifarniku)" });
                    _cboObjekat.Items.Add(_podloga.Objekat + " – (nije u šifarniku)");
                    // The extra entry is appended to both the list and the combo so their indexes
                    // stay aligned.
                    indeksObjekta = _objekti.Count - 1;
                }
                _cboObjekat.SelectedIndex = indeksObjekta;
                // A missing term defaults to 10 days, and the value is clamped to the control's
                // 0–999 range, outside of which setting Value would throw.
                _numRok.Value = Math.Max(0, Math.Min(999, _podloga.RokPlacanja ?? 10));
                // The template stores the inverse flag, so it is negated for the checkbox.
                _chkAktivan.Checked = !_podloga.NeAktivna;

                // stavke šablona
                foreach (var st in (_podloga.Stavke ?? new List<FakturaPodlogaStavka>()).OrderBy(x => x.RedBroj))
                {
                    // A code missing from the catalog leaves a null, which gives the code-only
                    // label.
                    ucitaniArtikli.TryGetValue(st.Sifra, out Artikli a);
                    _stavke.Add(StavkaRed.Iz(st, a?.NazivArtikla));
                }

                // kupci: svi partneri koji su već sa ovim šablonom
                if (!_nova)
                {
                    // Partners keyed by trimmed code, ignoring case; when codes repeat, the first
                    // row wins.
                    var kupci = _sviKupci.GroupBy(x => (x.Partner ?? "").Trim(), StringComparer.OrdinalIgnoreCase)
                                         .ToDictionary(g => g.Key, g => g.First(), StringComparer.OrdinalIgnoreCase);
                    // All contracts are fetched and filtered to this template, in Id order.
                    foreach (var u in _ugovori.GetList().Where(x => x.FakturaPodlogaId == _podloga.Id).OrderBy(x => x.Id))
                    {
                        kupci.TryGetValue((u.Partner ?? "").Trim(), out KupacIzbor kupac);
                        _naUgovoru.Add(KupacRed.Iz(u, kupac));
                    }
                }

                // Filtering after the contract list is filled removes partners already on the
                // contract from the pick list.
                FiltrirajKupce();
                OsvjeziPosebneCijene();
                _lblKupciBroj.Text = $"Kupaca na ugovoru: {_naUgovoru.Count}";
                // Set last, so from here on control changes count as edits; if loading throws it
                // stays false, and finally still restores the cursor.
                _ucitano = true;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private static List<KupacIzbor> UcitajKupce()
        {
            // The connection is opened here and disposed when the using block ends, on both query
            // paths.
            using (IDbConnection cnn = NorvovikKonekcija.GetOpenConnection())
            {
                // Kolona eMail možda ne postoji u ovoj verziji baze: tada se kupci čitaju bez emaila.
                try
                {
                    return cnn.Query<KupacIzbor>("select Partner, NazivFirme as Naziv, Mesto as Mjesto, Pib, eMail as Email from Partneri order by NazivFirme").ToList();
                }
                catch (Exception)
                {
                    // Any failure of the first query, not only a missing column, runs this one,
                    // which leaves Email null, so every customer then shows "nema" for email.
                    return cnn.Query<KupacIzbor>("select Partner, NazivFirme as Naziv, Mesto as Mjesto, Pib from Partneri order by NazivFirme").ToList();
                }
            }
        }

        // -------------------------------------------------------------------
        // Stavke
        // -------------------------------------------------------------------
        private async Task DodajStavkuAsync()
        {
            // Pending cell text is committed first, so the check below sees typed special prices.
            ZavrsiUnos();
            var bezPonude = KupciSaPosebnomCijenom();
            // A second line would break the one-line rule; the user either clears every special
            // price or cancels adding. Button2 makes "No" the default answer.
            if (_stavke.Count >= 1 && bezPonude.Any())
            {
                if (MessageBox.Show(
                        "Dodajete novu uslugu ili artikal na ugovor, a ovim kupcima ste odobrili posebnu cijenu za jednu stavku:" + Environment.NewLine + Environment.NewLine
                        + SpisakKupaca(bezPonude) + Environment.NewLine + Environment.NewLine
                        + "Posebna cijena važi samo dok ugovor ima jednu stavku. Sa dvije stavke faktura bi išla po cijenama stavki." + Environment.NewLine + Environment.NewLine
                        + "Poništiti posebnu cijenu za sve ove kupce i dodati novu stavku?" + Environment.NewLine
                        + "(„Ne” znači da odustajete od dodavanja stavke, a posebne cijene ostaju.)",
                        "Posebna cijena kupaca", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                    return;
                PonistiPosebneCijene(bezPonude);
            }

            // U šablon unosi se samo usluga ili artikal (šifra iz šifarnika artikala, kao na računu).
            FormArtikliTrazi forma = new FormArtikliTrazi();
            // null when the search form is closed without a choice, and then nothing is added.
            Artikli art = await forma.Prikaz();
            if (art == null) return;

            // Fallback rate chosen by tariff code; it is replaced by the looked-up rate when that
            // lookup returns a tariff, and kept when it returns null or throws.
            decimal stopa = art.Tarifa == "P1" ? 21m : 7m;
            try
            {
                var tar = await _lookups.GetTarifaAsync(art.Tarifa);
                if (tar != null) stopa = tar.Stopa;
            }
            catch (Exception)
            {
            }

            // Stopa comes before Cena in the initializer so the Cena setter computes CenaSaPdv
            // with this line's rate. With Cena first, Faktor would be 1 and a price of 100 would
            // give 100 instead of 121 at 21%.
            _stavke.Add(new StavkaRed
            {
                Sifra = art.Id,
                Artikal = art.Artikal,
                UslugaNaziv = art.NazivArtikla,
                Opis = art.NazivArtikla,     // podrazumijevan opis može se odmah preurediti
                Kolicina = 1m,
                Stopa = stopa,
                Cena = art.Cena ?? 0m,
                Tarifa = art.Tarifa,
                Objekat = TrenutniObjekat()
            });
        }

        private void UkloniStavku()
        {
            // Does nothing when the grid has no current row.
            if (!(_gridStavke.CurrentRow?.DataBoundItem is StavkaRed stavka)) return;

            // Only a stored line needs a delete on save; a new line just disappears from the list.
            if (stavka.DbId > 0)
                _obrisaneStavke.Add(new FakturaPodlogaStavka { Id = stavka.DbId, FakturaPodlogaId = _podloga.Id });
            _stavke.Remove(stavka);
        }

        // -------------------------------------------------------------------
        // Lakši unos u tabele: jedan klik otvara tekstualnu ćeliju za upis.
        // -------------------------------------------------------------------
        private void ZavrsiUnos()
        {
            // EndEdit pushes typed text into the bound object in both grids, so checks and saves
            // work on what the user sees.
            foreach (DataGridView grid in new[] { _gridStavke, _gridKupci })
                if (grid.IsCurrentCellInEditMode)
                    grid.EndEdit();
        }

        private static void UnosKlikomIliKucanjem(DataGridView tabela)
        {
            // Replaces the EditOnEnter set by NovaTabela: typing or F2 starts editing, and the
            // click handler below adds single-click editing.
            tabela.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
            tabela.CellClick += (s, e) =>
            {
                if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
                DataGridViewColumn kolona = tabela.Columns[e.ColumnIndex];
                // Checkbox and read-only cells are skipped; BeginEdit(true) selects the existing
                // text so typing replaces it.
                if (!kolona.ReadOnly && !(kolona is DataGridViewCheckBoxColumn) && !tabela.IsCurrentCellInEditMode)
                    tabela.BeginEdit(true);
            };
        }

        // Klik bilo gdje van tabele (dugme, drugi padajući izbornik…) završava upis u tabeli.
        private void ZavrsiUnosNaKlik(Control roditelj)
        {
            // Runs recursively over the whole tree. Grids end their edit on Leave instead of
            // MouseDown, because a MouseDown hook on a grid would end the edit on every click
            // inside it.
            foreach (Control kontrola in roditelj.Controls)
            {
                if (kontrola is DataGridView)
                    kontrola.Leave += (s, e) => ZavrsiUnos();
                else
                {
                    kontrola.MouseDown += (s, e) => ZavrsiUnos();
                    ZavrsiUnosNaKlik(kontrola);
                }
            }
        }

        // -------------------------------------------------------------------
        // Izbor kupaca: filter, dodavanje, uklanjanje
        // -------------------------------------------------------------------
        private void FiltrirajKupce()
        {
            // Partners already on the contract are left out of the pick list, compared ignoring
            // case.
            var vec = new HashSet<string>(_naUgovoru.Select(x => x.Partner ?? ""), StringComparer.OrdinalIgnoreCase);
            // Splitting with an empty separator array splits on any whitespace. Example:
            // "podgorica 0234" gives two words, and a partner matches only if both occur.
            string[] rijeci = Normalizuj(_txtTraziKupca.Text).Split(new char[0], StringSplitOptions.RemoveEmptyEntries);
            // Each partner's name, PIB, place and code are normalised into one string that must
            // contain every word; an empty search matches everyone. At most 500 rows are shown,
            // while ticks on the other partners remain.
            List<KupacIzbor> prikaz = _sviKupci
                .Where(k => !vec.Contains(k.Partner ?? ""))
                .Where(k => rijeci.All(r => Normalizuj(k.Naziv + " " + k.Pib + " " + k.Mjesto + " " + k.Partner).Contains(r)))
                .Take(500)
                .ToList();
            // A new BindingList over the same instances, so ticks made in the grid land on the
            // objects in _sviKupci.
            _gridIzbor.DataSource = new BindingList<KupacIzbor>(prikaz);
            OsvjeziDugmeDodaj();
        }

        private void OsvjeziDugmeDodaj()
        {
            // Counts ticks across all partners, including those the current filter hides.
            int n = _sviKupci.Count(x => x.Izabran);
            _btnDodajIzabrane.Text = n > 0 ? $"Dodaj izabrane ({n}) →" : "Dodaj izabrane →";
        }

        private void DodajIzabrane()
        {
            var zaDodati = _sviKupci.Where(x => x.Izabran).ToList();
            // With nothing ticked, the row in focus is added instead.
            if (!zaDodati.Any() && _gridIzbor.CurrentRow?.DataBoundItem is KupacIzbor tekuci)
                zaDodati.Add(tekuci);        // ništa nije izabrano: dodaj red u fokusu

            var vec = new HashSet<string>(_naUgovoru.Select(x => x.Partner ?? ""), StringComparer.OrdinalIgnoreCase);
            foreach (var k in zaDodati)
            {
                // The tick is cleared even when the partner is skipped, so it is not counted
                // again.
                k.Izabran = false;
                if (vec.Contains(k.Partner ?? "")) continue;     // već na ugovoru
                // A new customer is active, dated today, and has UgovorId 0 and no own frequency,
                // so it is created on save with the template's frequency.
                _naUgovoru.Add(new KupacRed
                {
                    Partner = k.Partner,
                    Naziv = k.Naziv,
                    Pib = k.Pib,
                    Email = k.Email,
                    Aktivan = true,
                    DatumUgovora = DateTime.Today
                });
            }
            FiltrirajKupce();               // dodati nestaju iz liste izbora
            OsvjeziPosebneCijene();
        }

        private void OznaciSvePrikazane()
        {
            if (_gridIzbor.DataSource is BindingList<KupacIzbor> lista)
            {
                // Toggles: if every shown row is already ticked, all are cleared; otherwise all
                // shown are ticked. An empty list changes nothing.
                bool sve = lista.Count > 0 && lista.All(x => x.Izabran);
                foreach (var k in lista) k.Izabran = !sve;
                _gridIzbor.Refresh();
                OsvjeziDugmeDodaj();
            }
        }

        private void OznaciSveNaUgovoru()
        {
            // Ends any edit first, so a box just clicked is included in the check.
            _gridKupci.EndEdit();
            bool sve = _naUgovoru.Count > 0 && _naUgovoru.All(x => x.Oznacen);
            foreach (var k in _naUgovoru) k.Oznacen = !sve;
            _gridKupci.Refresh();
            OsvjeziDugmeUkloni();
        }

        private void OsvjeziDugmeUkloni()
        {
            int n = _naUgovoru.Count(x => x.Oznacen);
            _btnUkloniIzabrane.Text = n > 0 ? $"Ukloni izabrane ({n})" : "Ukloni izabrane";
        }

        private void UkloniIzabrane()
        {
            _gridKupci.EndEdit();
            var zaUkloniti = _naUgovoru.Where(x => x.Oznacen).ToList();
            // With nothing ticked, the customer in focus is removed instead.
            if (!zaUkloniti.Any() && _gridKupci.CurrentRow?.DataBoundItem is KupacRed tekuci)
                zaUkloniti.Add(tekuci);
            if (!zaUkloniti.Any()) return;

            // Confirmation is asked only when more than one customer is being removed.
            if (zaUkloniti.Count > 1 &&
                MessageBox.Show($"Ukloniti {zaUkloniti.Count} kupaca sa ugovora? Promjena se upisuje tek kad kliknete „Snimi ugovor”.",
                    "Ugovor", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            foreach (var k in zaUkloniti)
            {
                // Only stored contracts are queued for deletion; new rows are just removed.
                if (k.UgovorId > 0)
                    _obrisaniKupci.Add(new Ugovor { Id = k.UgovorId });
                _naUgovoru.Remove(k);
            }
            // Removed partners reappear in the pick list.
            FiltrirajKupce();
            OsvjeziDugmeUkloni();
        }

        /// <summary>Kupci na ugovoru kojima je odobrena posebna cijena.</summary>
        private List<KupacRed> KupciSaPosebnomCijenom()
            => _naUgovoru.Where(k => k.PosebnaCijena.HasValue && k.PosebnaCijena.Value > 0).ToList();

        /// <summary>
        /// Plural form of the word "stavka". Example: 2, 3, 4 and 22 give "stavke"; 5, 11, 12 and
        /// 14 give "stavki", because endings 12–14 are excluded.
        /// </summary>
        private static string BrojStavki(int n)
            => n % 10 >= 2 && n % 10 <= 4 && (n % 100 < 12 || n % 100 > 14) ? $"{n} stavke" : $"{n} stavki";

        private static string SpisakKupaca(List<KupacRed> kupci)
        {
            // Lists at most ten customers, each as name with code, or code alone when the name is
            // blank; 13 customers give ten lines plus "… i još 3".
            string spisak = string.Join(Environment.NewLine, kupci.Take(10).Select(k => "• " + (string.IsNullOrWhiteSpace(k.Naziv) ? k.Partner : k.Naziv + " (" + k.Partner + ")")));
            if (kupci.Count > 10) spisak += $"{Environment.NewLine}… i još {kupci.Count - 10}";
            return spisak;
        }

        /// <summary>
        /// Clears both prices; the grid is refreshed by hand because KupacRed raises no change
        /// events.
        /// </summary>
        private void PonistiPosebneCijene(List<KupacRed> kupci)
        {
            foreach (var k in kupci)
            {
                k.PosebnaCijena = null;
                k.PosebnaCijenaSaPdv = null;
            }
            _gridKupci.Refresh();
        }

        /// <summary>Posebna cijena važi samo uz jednu stavku šablona: inače se ćelija zaključava.</summary>
        private void OsvjeziPosebneCijene()
        {
            // The column is editable only with exactly one line; it is locked and shown greyed
            // with none or with several.
            bool dozvoljena = _stavke.Count == 1;
            foreach (DataGridViewColumn k in _gridKupci.Columns)
                if (k.DataPropertyName == nameof(KupacRed.PosebnaCijena) || k.DataPropertyName == nameof(KupacRed.PosebnaCijenaSaPdv))
                {
                    k.ReadOnly = !dozvoljena;
                    k.DefaultCellStyle.BackColor = dozvoljena ? SystemColors.Window : SystemColors.Control;
                }
        }

        /// <summary>
        /// With no selection, the template's stored object code is used.
        /// </summary>
        private string TrenutniObjekat()
            => _cboObjekat.SelectedIndex < 0 ? _podloga.Objekat : _objekti[_cboObjekat.SelectedIndex].Sifra;

        // -------------------------------------------------------------------
        // Snimanje
        // -------------------------------------------------------------------
        private async Task SnimiAsync()
        {
            // Pending cell text is committed first, so validation and saving see it.
            ZavrsiUnos();
            if (string.IsNullOrWhiteSpace(_txtNaziv.Text))
            {
                MessageBox.Show("Upišite naziv ugovora.", "Ugovor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                _txtNaziv.Focus();
                return;
            }
            // An inactive template may still be saved without lines.
            if (_stavke.Count == 0 && _chkAktivan.Checked)
            {
                // Aktivan šablon bez ijedne stavke ne može napraviti fakturu.
                MessageBox.Show("Aktivan ugovor mora imati bar jednu stavku (uslugu ili artikal) koja ide na fakturu." + Environment.NewLine
                                + "Dodajte stavku, ili isključite „Ugovor je aktivan” pa snimite.",
                    "Ugovor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            var saPosebnomCijenom = KupciSaPosebnomCijenom();
            // Same rule as when adding a line: "No" returns without saving anything, and the
            // default button is "No".
            if (_stavke.Count > 1 && saPosebnomCijenom.Any())
            {
                if (MessageBox.Show(
                        "Ugovor ima " + BrojStavki(_stavke.Count) + ", a ovi kupci imaju posebnu cijenu za jednu stavku:" + Environment.NewLine + Environment.NewLine
                        + SpisakKupaca(saPosebnomCijenom) + Environment.NewLine + Environment.NewLine
                        + "Kad ugovor ima više stavki, posebna cijena se pri fakturisanju ne primjenjuje: faktura ide po cijenama stavki."
                        + Environment.NewLine + Environment.NewLine
                        + "Poništiti posebnu cijenu za ove kupce i snimiti ugovor?" + Environment.NewLine
                        + "(„Ne” znači da se ugovor ne snima, pa možete ukloniti stavku.)",
                        "Posebna cijena kupaca", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                    return;
                PonistiPosebneCijene(saPosebnomCijenom);
            }

            // Recomputed from the single line's rate; example: 50 at 21% gives 60.5000. In every
            // other case it becomes null and is stored as 0.
            foreach (var kupac in _naUgovoru)
                kupac.PosebnaCijenaSaPdv = kupac.PosebnaCijena > 0 && _stavke.Count == 1 ? decimal.Round(kupac.PosebnaCijena.Value * (1 + _stavke[0].Stopa / 100m), 4) : (decimal?)null;

            Cursor = Cursors.WaitCursor;
            try
            {
                _podloga.Naziv = _txtNaziv.Text.Trim();
                // Math.Max turns an index of -1 into the first item, so a value is always written.
                _podloga.Tip = Ucestalosti[Math.Max(0, _cboUcestalost.SelectedIndex)].Vrijednost;
                _podloga.Promena = _promeneIzbor[Math.Max(0, _cboDokument.SelectedIndex)];
                _podloga.Objekat = TrenutniObjekat();
                _podloga.RokPlacanja = (int)_numRok.Value;
                _podloga.NeAktivna = !_chkAktivan.Checked;
                // Example: a line with CenaSaPdv 121 and quantity 2 contributes 242.
                _podloga.Iznos = _stavke.Sum(x => x.CenaSaPdv * x.Kolicina);   // iznos podloge = iznos svih stavki (kao na računu)

                if (_nova && !_kreirana)
                {
                    // A new template takes the highest existing Id plus one, or 1 when none exist,
                    // then is created and immediately updated with the same object.
                    var postojece = _podloge.GetPodlogeList();
                    _podloga.Id = postojece.Any() ? postojece.Max(x => x.Id) + 1 : 1;
                    await _podloge.CreateAsync(_podloga);
                    _kreirana = true;
                    await _podloge.UpdateAsync(_podloga.Id, _podloga);
                }
                else
                {
                    await _podloge.UpdateAsync(_podloga.Id, _podloga);
                }

                // stavke šablona
                foreach (FakturaPodlogaStavka st in _obrisaneStavke)
                    await _podloge.DeleteStavkaAsync(st);
                // Each line is stored with its position i + 1 as its order number.
                for (int i = 0; i < _stavke.Count; i++)
                {
                    FakturaPodlogaStavka st = _stavke[i].U(_podloga.Id, i + 1);
                    if (st.Id > 0) await _podloge.UpdateStavkaAsync(st);
                    else _stavke[i].DbId = (await _podloge.CreateStavkaAsync(st)).Id;
                }

                // kupci na ugovoru
                foreach (var o in _obrisaniKupci)
                    await _ugovori.DeleteAsync(o);
                // Compared with the frequency at opening, which decides whether customers keep
                // their own frequency.
                bool ucestalostPromijenjena = _podloga.Tip != _pocetnaUcestalost;
                foreach (var red in _naUgovoru)
                {
                    Ugovor u = red.U(_podloga, ucestalostPromijenjena);
                    // A positive Id updates the stored contract; 0 creates a new one, whose Id
                    // is kept so a later save updates it.
                    if (u.Id > 0) await _ugovori.UpdateAsync(u.Id, u);
                    else red.UgovorId = (await _ugovori.Create(u)).Id;
                }

                // Setting OK closes the modal dialog and makes Prikaz return true.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // On failure DialogResult is not set, so the form stays open with all its data.
                MsgBox.Greska("Ugovor nije snimljen", ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == (Keys.S | Keys.Control))
            {
                // Started without awaiting; exceptions are caught and shown inside SnimiAsync.
                _ = SnimiAsync();
                return true;
            }
            if (keyData == Keys.Enter && (_gridStavke.IsCurrentCellInEditMode || _gridKupci.IsCurrentCellInEditMode))
            {
                // Enter završava ćeliju umjesto da kuca novi red u njoj.
                ZavrsiUnos();
                // Returning true keeps the key from reaching the grid.
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void Dispose(bool disposing)
        {
            // The timer is not in the Controls collection, so it is disposed here.
            if (disposing) _odlaganje.Dispose();
            base.Dispose(disposing);
        }

        // Nema š/č i dijakritika: sve tako upisano nalazi se ovako da je Subotica = subotica = Šubotica
        private static string Normalizuj(string tekst)
        {
            // null and empty both give an empty string, which every search word list matches.
            if (string.IsNullOrEmpty(tekst)) return string.Empty;
            var sb = new StringBuilder(tekst.Length);
            // FormD splits letters such as č or š into a base letter and a combining mark, and the
            // marks are skipped below.
            string niz = tekst.Normalize(NormalizationForm.FormD);
            for (int i = 0; i < niz.Length; i++)
            {
                char c = niz[i];
                if (CharUnicodeInfo.GetUnicodeCategory(c) == UnicodeCategory.NonSpacingMark)
                    continue;
                // đ has no decomposition, so it is written as "dj"; example: "Đurić" becomes
                // "djuric".
                if (c == 'đ' || c == 'Đ') { sb.Append("dj"); continue; }
                // Invariant lowercase, so the result does not depend on the current culture.
                sb.Append(Char.ToLowerInvariant(c));
            }
            return sb.ToString();
        }
    }
}
