/*
 * Shows billing contracts (podloge) in a read-only grid and lets the user search, create, open,
 * copy and invoice them. OsvjeziAsync loads contracts, their customer links, last billed periods
 * and customer names, builds one RedUgovora per contract into _svi, and Prikazi filters _svi by
 * the search box into the grid. Every action that may change data ends with a reload, usually
 * passing the affected contract id so the same row is selected again. Typing in the search box is
 * debounced by a timer, so filtering runs once after the user pauses.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using VelriTec.Models.Fakture;
using VelriTec.Repositories;

namespace Norvovik.View
{
    // Lista ugovora sa pregledom, osvježavanjem i izborom fakturisanja na ekranu.
    internal sealed class FormUgovoriSpisak : Form
    {
        /// <summary>
        /// Both repositories are resolved once when the form is built and reused by every load and
        /// copy.
        /// </summary>
        readonly IFakturaPodlogaRepository _podloge = Norvovik.Servisi.ServiceProvider.GetRequiredService<IFakturaPodlogaRepository>();
        readonly IUgovoriRepository _ugovori = Norvovik.Servisi.ServiceProvider.GetRequiredService<IUgovoriRepository>();
        readonly TextBox _txtTrazi = new TextBox { Width = 320 };
        readonly DataGridView _grid = new DataGridView
        {
            Dock = DockStyle.Fill,
            AutoGenerateColumns = false,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            ReadOnly = true,
            RowHeadersVisible = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect,
            MultiSelect = false,
            BackgroundColor = SystemColors.Window,
            Font = new Font("Segoe UI", 9.75f),
        };
        readonly Label _lblPrazno = new Label
        {
            Text = "Još nema nijednog ugovora. Kliknite „+ Novi ugovor”: upišete naziv, dodate stavke koje idu na fakturu i izaberete kupce.",
            Dock = DockStyle.Top, Height = 34, ForeColor = SystemColors.GrayText, Padding = new Padding(4, 8, 4, 0), Visible = false,
        };
        /// <summary>
        /// Full unfiltered row set, replaced on each reload; Prikazi only reads it, so filtering
        /// never needs another database round trip.
        /// </summary>
        List<RedUgovora> _svi = new List<RedUgovora>();

        public FormUgovoriSpisak()
        {
            Name = nameof(FormUgovoriSpisak);
            Text = "Ugovori za fakturisanje";
            Size = new Size(1120, 640);
            MinimumSize = new Size(820, 420);
            StartPosition = FormStartPosition.CenterParent;
            Font = new Font("Segoe UI", 9.75f);

            Sloziraspored();
            // Data is loaded on Load rather than in the constructor, so the first query runs when
            // the form is shown.
            Load += async (s, e) => await OsvjeziAsync();
        }

        void Sloziraspored()
        {
            var traka = new FlowLayoutPanel
            {
                Dock = DockStyle.Top, AutoSize = true, Padding = new Padding(8, 8, 8, 4), WrapContents = true,
            };
            var trazi = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, WrapContents = false, Margin = new Padding(0, 0, 16, 0) };
            trazi.Controls.Add(new Label { Text = "Traži ugovor ili kupca", AutoSize = true, ForeColor = SystemColors.GrayText, Font = new Font("Segoe UI", 9f) });
            trazi.Controls.Add(_txtTrazi);
            PretragaPomoc.Primjer(_txtTrazi, "naziv ugovora ili kupca…");
            traka.Controls.Add(trazi);
            traka.Controls.Add(Dugme("+ Novi ugovor", async () => await NoviAsync(), istaknuto: true));
            traka.Controls.Add(Dugme("Otvori", async () => await OtvoriAsync()));
            traka.Controls.Add(Dugme("Kopiraj", async () => await KopirajAsync()));
            // Invoicing is a synchronous dialog, wrapped in a completed task so it fits the same
            // Dugme signature and its error handling.
            traka.Controls.Add(Dugme("Fakturiši…", () => { Fakturisi(); return System.Threading.Tasks.Task.CompletedTask; }, istaknuto: true));

            PretragaPomoc.UrediTabelu(_grid);
            Kolona("Naziv", "Ugovor", 0, fill: true);
            Kolona("Ucestalost", "Fakturiše se", 110);
            Kolona("Dokument", "Dokument", 90);
            Kolona("Kupaca", "Kupaca", 70, desno: true);
            Kolona("IznosSaPdv", "Iznos sa PDV", 110, desno: true, format: "N2");
            Kolona("Rok", "Rok", 70, desno: true);
            Kolona("Posljednje", "Posljednje fakturisano", 170);
            Kolona("Stanje", "Stanje", 100);
            // Header clicks give RowIndex -1, so only real rows open a contract.
            _grid.CellDoubleClick += async (_, e) => { if (e.RowIndex >= 0) await OtvoriAsync(); };
            _grid.CellFormatting += (_, e) =>
            {
                // Relies on the exact text "nije aktivan" set for Stanje in OsvjeziAsync; changing
                // one without the other silently drops the highlight.
                if (_grid.Columns[e.ColumnIndex].DataPropertyName == nameof(RedUgovora.Stanje) && Equals(e.Value, "nije aktivan"))
                    e.CellStyle.ForeColor = Color.DarkGoldenrod;
            };
            _grid.KeyDown += async (_, e) => { if (e.KeyCode == Keys.Enter) { e.Handled = true; await OtvoriAsync(); } };

            var uputstvo = new Label
            {
                Text = "Dvoklik ili Enter otvara ugovor. „Fakturiši…” prvo prikaže pregled: koje fakture će se napraviti, a koje se preskaču i zašto.",
                Dock = DockStyle.Bottom, Height = 26, ForeColor = SystemColors.GrayText, Padding = new Padding(8, 5, 8, 0), Font = new Font("Segoe UI", 9f),
            };

            // Docking is laid out from the last-added control first, so traka and the hint take
            // the top and bottom edges, _lblPrazno sits under traka, and the grid, added first,
            // fills what is left.
            Controls.Add(_grid);
            Controls.Add(_lblPrazno);
            Controls.Add(uputstvo);
            Controls.Add(traka);

            // A Windows Forms timer, so Tick runs on the UI thread and can touch the grid
            // directly; every keystroke restarts the 300 ms wait, and Tick stops the timer so
            // Prikazi runs once per pause.
            var odlaganje = new Timer { Interval = 300 };
            _txtTrazi.TextChanged += (s, e) => { odlaganje.Stop(); odlaganje.Start(); };
            odlaganje.Tick += (s, e) => { odlaganje.Stop(); Prikazi(); };
            // The timer is not a child control, so it is disposed together with the form here.
            Disposed += (s, e) => odlaganje.Dispose();
        }

        /// <summary>
        /// Builds a toolbar button whose click awaits radnja; any exception thrown while awaiting
        /// is caught and shown in an error box instead of escaping the async event handler.
        /// </summary>
        Button Dugme(string tekst, Func<System.Threading.Tasks.Task> radnja, bool istaknuto = false)
        {
            var dugme = new Button
            {
                Text = tekst, AutoSize = true, Height = 30,
                Margin = new Padding(0, 18, 8, 0),
            };
            if (istaknuto) dugme.Font = new Font("Segoe UI", 9.75f, FontStyle.Bold);
            dugme.Click += async (s, args) =>
            {
                try { await radnja(); }
                catch (Exception e) { Norvovik.Util.Forme.MsgBox.Greska("Greška u radu sa ugovorima", e); }
            };
            return dugme;
        }

        /// <summary>
        /// Adds a text column bound to a RedUgovora property by name; a width of 0 falls back to
        /// 200, and format takes a .NET format string such as "N2" for two decimals with group
        /// separators.
        /// </summary>
        void Kolona(string svojstvo, string naslov, int sirina, bool fill = false, bool desno = false, string format = null)
        {
            var kolona = new DataGridViewTextBoxColumn
            {
                DataPropertyName = svojstvo,
                HeaderText = naslov,
                Width = sirina > 0 ? sirina : 200,
            };
            if (fill) kolona.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            if (desno) kolona.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            if (format != null) kolona.DefaultCellStyle.Format = format;
            _grid.Columns.Add(kolona);
        }

        /// <summary>
        /// Reloads everything, rebuilds _svi and redraws through Prikazi, selecting the row of
        /// oznaciPodlogu when it is still visible after filtering.
        /// </summary>
        async System.Threading.Tasks.Task OsvjeziAsync(int? oznaciPodlogu = null)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                // Podlošci se čitaju jednim upitom, pa se ugovori preuzimaju u memoriji.
                var podloge = _podloge.GetPodlogeList();
                var ugovori = _ugovori.GetList();

                Dictionary<int, int> posljednje;
                // Last billed periods are optional: if that query fails, every row shows "—"
                // instead of the whole load failing.
                try { posljednje = await _ugovori.PosljednjeFakturisanoAsync(); }
                catch (Exception) { posljednje = new Dictionary<int, int>(); }

                // Šifarnik kupaca se učitava jednom.
                Dictionary<string, string> nazivi;
                // Customer codes are trimmed and compared case-insensitively, and duplicates keep
                // the first name; if the lookup fails, search falls back to the raw partner codes.
                try
                {
                    nazivi = Norvovik.ServiceProviderServiceExtensions.GetRequiredService<IPartnerRepository>(Norvovik.Servisi.ServiceProvider).GetKupci()
                        .Where(x => !string.IsNullOrEmpty(x.Partner))
                        .GroupBy(x => x.Partner.Trim(), StringComparer.OrdinalIgnoreCase)
                        .ToDictionary(g => g.Key, g => g.First().Naziv ?? "", StringComparer.OrdinalIgnoreCase);
                }
                catch (Exception) { nazivi = new Dictionary<string, string>(); }

                // Each contract becomes one row: Kupaca counts its contract links, IznosSaPdv sums
                // CenaSaPdv times Kolicina over its items, a missing RokPlacanja shows as "10
                // dana", and Pretraga joins the contract name with each customer's name, or code
                // when unknown, normalized once so filtering compares prepared strings.
                _svi = podloge.Select(p =>
                {
                    var koji = ugovori.Where(u => u.FakturaPodlogaId == p.Id).ToList();
                    // per holds year times 100 plus month, as the formatting shows: 202403 prints
                    // as "03/2024". An absent id leaves per at 0, shown as "—".
                    posljednje.TryGetValue(p.Id, out int per);
                    return new RedUgovora
                    {
                        Podloga = p,
                        Naziv = p.Naziv,
                        Ucestalost = NazivUcestalosti(p.Tip),
                        Dokument = p.Promena == Norvovik.Util.Konstante.PR_IZLAZNI_RACUN ? "Račun" : (p.Promena == Norvovik.Util.Konstante.PR_PROFAKTURA ? "Profaktura" : $"Vrsta {p.Promena}"),
                        Kupaca = koji.Count,
                        IznosSaPdv = (p.Stavke ?? new List<FakturaPodlogaStavka>()).Sum(s => s.CenaSaPdv * s.Kolicina),
                        Rok = $"{p.RokPlacanja ?? 10} dana",
                        Posljednje = per > 0 ? $"{per % 100:00}/{per / 100}" : "—",
                        Stanje = p.NeAktivna ? "nije aktivan" : "aktivan",
                        Pretraga = Normalizuj($"{p.Naziv} {string.Join(" ", koji.Select(u => (nazivi.TryGetValue(u.Partner?.Trim() ?? "", out var n) ? n : u.Partner)))}"),
                    };
                }).ToList();

                Prikazi(oznaciPodlogu);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        void Prikazi(int? oznaciPodlogu = null)
        {
            // A null separator splits on any whitespace; the query goes through the same
            // Normalizuj as Pretraga, so case and accents are ignored and "Dj" matches "Đ".
            var rijeci = Normalizuj(_txtTrazi.Text).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            // Every word must appear somewhere in the row text, in any order; an empty query gives
            // no words, and All over none is true, so all rows show.
            var filtrirani = _svi.Where(r => rijeci.All(w => r.Pretraga.Contains(w))).ToList();
            _grid.DataSource = new BindingList<RedUgovora>(filtrirani);
            // Depends on _svi rather than the filtered list, so the hint shows only when no
            // contract exists, not when a search finds nothing.
            _lblPrazno.Visible = _svi.Count == 0;

            if (oznaciPodlogu.HasValue)
            {
                // Row indices match filtrirani because the grid is bound to it in the same order;
                // a contract hidden by the filter is simply not selected.
                int i = filtrirani.FindIndex(r => r.Podloga.Id == oznaciPodlogu.Value);
                if (i >= 0) _grid.CurrentCell = _grid.Rows[i].Cells[0];
            }
        }

        /// <summary>
        /// Null when the grid has no current row, which every action checks or passes on.
        /// </summary>
        RedUgovora Izabran() => _grid.CurrentRow?.DataBoundItem as RedUgovora;

        async System.Threading.Tasks.Task NoviAsync()
        {
            var forma = new FormUgovor(null);
            // The list is reloaded only when Prikaz reports true.
            if (await forma.Prikaz()) await OsvjeziAsync();
        }

        async System.Threading.Tasks.Task OtvoriAsync()
        {
            var izabran = Izabran();
            if (izabran == null) return;
            var forma = new FormUgovor(izabran.Podloga);
            // After editing, the same contract is selected again.
            if (await forma.Prikaz()) await OsvjeziAsync(izabran.Podloga.Id);
        }

        /// <summary>
        /// Copies the selected contract's header and items into a new, inactive contract without
        /// its customer links, then reloads and selects the copy.
        /// </summary>
        async System.Threading.Tasks.Task KopirajAsync()
        {
            var izabran = Izabran();
            if (izabran == null) return;
            var izvor = izabran.Podloga;

            // The new id is one above the highest existing id, or 1 when none exist; the name gets
            // a "Kopija – " prefix and is cut to 100 characters by Skrati.
            var svi = _podloge.GetPodlogeList();
            var kopija = new FakturaPodloga
            {
                Id = svi.Any() ? svi.Max(x => x.Id) + 1 : 1,
                Naziv = Skrati($"Kopija – {izvor.Naziv}", 100),
                Tip = izvor.Tip,
                Promena = izvor.Promena,
                Objekat = izvor.Objekat,
                Iznos = izvor.Iznos,
                RokPlacanja = izvor.RokPlacanja,
                NeAktivna = true,
            };
            // The copy is created before its items, because each item refers to kopija.Id.
            await _podloge.CreateAsync(kopija);
            await _podloge.UpdateAsync(kopija.Id, kopija);

            // Items keep their RedBroj, prices, rates and accounts; a contract with null Stavke
            // copies no items.
            foreach (var stavka in izvor.Stavke ?? new List<FakturaPodlogaStavka>())
            {
                await _podloge.CreateStavkaAsync(new FakturaPodlogaStavka
                {
                    FakturaPodlogaId = kopija.Id,
                    RedBroj = stavka.RedBroj,
                    Sifra = stavka.Sifra,
                    Artikal = stavka.Artikal,
                    Naziv = stavka.Naziv,
                    Tarifa = stavka.Tarifa,
                    Stopa = stavka.Stopa,
                    Kolicina = stavka.Kolicina,
                    Rabat = stavka.Rabat,
                    Cena = stavka.Cena,
                    CenaSaPdv = stavka.CenaSaPdv,
                    Konto = stavka.Konto,
                    Objekat = stavka.Objekat,
                });
            }

            await OsvjeziAsync(kopija.Id);
            MessageBox.Show("Napravljena je kopija ugovora, bez kupaca i za sada neaktivna. Otvorite je, dodajte kupce i uključite „Ugovor je aktivan”.",
                "Ugovori", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Opens the invoicing dialog for the selected contract's type and id, or with nulls when
        /// nothing is selected, then reloads without awaiting, keeping the same row selected.
        /// </summary>
        void Fakturisi()
        {
            var izabran = Izabran();
            using (var forma = new FormUgovoriFakturisanje(izabran?.Podloga.Tip, izabran?.Podloga.Id))
                forma.ShowDialog(this);
            _ = OsvjeziAsync(izabran?.Podloga.Id).ContinueWith(
                t => Norvovik.Util.Forme.MsgBox.Greska("Greška u radu sa ugovorima", t.Exception.GetBaseException()),
                System.Threading.CancellationToken.None,
                System.Threading.Tasks.TaskContinuationOptions.OnlyOnFaulted,
                System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Enum values without a case here fall back to their enum name.
        /// </summary>
        static string NazivUcestalosti(TipPodlogeEnum tip)
        {
            switch (tip)
            {
                case TipPodlogeEnum.Mjesecna:  return "Mjesečno";
                case TipPodlogeEnum.Godisnja:  return "Godišnje";
                case TipPodlogeEnum.Jednokratna: return "Jednokratno";
                case TipPodlogeEnum.Outpayment: return "Prema uplati";
                default: return tip.ToString();
            }
        }

        /// <summary>
        /// Keeps the first duzina characters; shorter text is returned unchanged.
        /// </summary>
        static string Skrati(string tekst, int duzina) => tekst.Length > duzina ? tekst.Substring(0, duzina) : tekst;

        /// <summary>
        /// Builds the comparison form used by search: empty or null gives an empty string;
        /// otherwise text is decomposed to FormD, combining marks are dropped so č, ć, š and ž
        /// become c, c, s and z, letters are lower-cased invariantly, and đ or Đ is written as "dj"
        /// because it has no decomposition. Example: "Đurić" becomes "djuric".
        /// </summary>
        static string Normalizuj(string tekst)
        {
            if (string.IsNullOrEmpty(tekst)) return string.Empty;
            var rezultat = new System.Text.StringBuilder(tekst.Length);
            foreach (var znak in tekst.Normalize(System.Text.NormalizationForm.FormD))
            {
                if (System.Globalization.CharUnicodeInfo.GetUnicodeCategory(znak) == System.Globalization.UnicodeCategory.NonSpacingMark) continue;
                if (znak == 'đ' || znak == 'Đ') rezultat.Append("dj");
                else rezultat.Append(char.ToLowerInvariant(znak));
            }
            return rezultat.ToString();
        }

        /// <summary>
        /// One grid row per contract; the grid binds the display properties by name, Podloga keeps
        /// the source for opening, copying and invoicing, and Pretraga has no column and serves
        /// only searching.
        /// </summary>
        sealed class RedUgovora
        {
            public FakturaPodloga Podloga { get; set; }
            public string Naziv { get; set; }
            public string Ucestalost { get; set; }
            public string Dokument { get; set; }
            public int Kupaca { get; set; }
            public decimal IznosSaPdv { get; set; }
            public string Rok { get; set; }
            public string Posljednje { get; set; }
            public string Stanje { get; set; }
            public string Pretraga { get; set; }
        }
    }
}
