/*
 * Filters the rows of a FlexGrid bound to StavkeViewModel items through a search strip placed
 * above the grid. Each keystroke restarts a 500 ms timer, and its tick runs Primijeni. The
 * checkbox and the public methods run Primijeni at once. Primijeni hides the rows that fail the
 * word match or the no-price option, then Prebroj updates the counter label. A visible "Cena"
 * column switches on the price features, and Enter links the search box and the price cell in both
 * directions.
 */
using C1.Win.C1FlexGrid;
using Norvovik.ViewModel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

namespace Norvovik.View
{
    internal sealed class QrStavkePretraga
    {
        private readonly C1FlexGrid _grid;
        private readonly FlowLayoutPanel _traka = new FlowLayoutPanel();
        private readonly TextBox _txtTrazi = new TextBox();
        private readonly CheckBox _chkBezCijene = new CheckBox();
        private readonly Label _lblBrojac = new Label();
        private readonly Timer _odlaganje = new Timer();
        /// <summary>
        /// Set in grid_KeyDownEdit while the price cell is being edited, then read and cleared in
        /// grid_AfterEdit once the edit ends.
        /// </summary>
        private bool _naPretraguPoslijeUnosa;

        public QrStavkePretraga(C1FlexGrid grid)
        {
            _grid = grid;
            var lblTrazi = new Label {Text = "Traži stavku:", AutoSize = true, Margin = new Padding(3, 6, 3, 0)};
            _txtTrazi.Width = 260;
            _txtTrazi.Margin = new Padding(3, 3, 3, 0);
            _chkBezCijene.Text = "Samo bez prodajne cijene";
            _chkBezCijene.AutoSize = true;
            _chkBezCijene.TabStop = false;
            _chkBezCijene.Margin = new Padding(15, 5, 3, 0);
            _lblBrojac.AutoSize = true;
            _lblBrojac.Margin = new Padding(15, 6, 3, 0);
            _traka.WrapContents = false;
            _traka.Font = grid.Font;
            _traka.Controls.AddRange(new Control[] {lblTrazi, _txtTrazi, _chkBezCijene, _lblBrojac});
            _traka.Height = _txtTrazi.PreferredHeight + 6;
            var parent = grid.Parent;
            if (grid.Dock == DockStyle.Fill)
            {
                _traka.Dock = DockStyle.Top;
                parent.Controls.Add(_traka);
            }
            else
            {
                // Without Fill docking, the strip takes the grid's old position and the grid moves
                // down and shrinks by the strip height. For example, with a 26 px strip, Top 0 /
                // height 400 becomes Top 26 / height 374.
                _traka.Location = grid.Location;
                _traka.Width = grid.Width;
                _traka.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                grid.Top += _traka.Height;
                grid.Height -= _traka.Height;
                parent.Controls.Add(_traka);
                _traka.BringToFront();
            }

            _odlaganje.Interval = 500;
            // Stopping the timer makes each pause in typing filter only once, and nothing runs
            // after the grid is disposed.
            _odlaganje.Tick += (s, e) => { _odlaganje.Stop(); if (!_grid.IsDisposed) Primijeni(); };
            // Restarting the timer on every change means filtering waits for 500 ms without
            // typing.
            _txtTrazi.TextChanged += (s, e) => { _odlaganje.Stop(); _odlaganje.Start(); };
            _txtTrazi.KeyDown += txtTrazi_KeyDown;
            _chkBezCijene.CheckedChanged += (s, e) => Primijeni();
            _grid.KeyDownEdit += grid_KeyDownEdit;
            _grid.AfterEdit += grid_AfterEdit;
            // The timer is disposed together with the grid.
            grid.Disposed += (s, e) => _odlaganje.Dispose();
            Osvjezi();
        }

        public void NoviRacun()
        {
            int col = _grid.Cols.IndexOf("Id");
            if (col >= 0) _grid.Cols[col].Caption = "R.br.";
            _txtTrazi.Clear();
            _chkBezCijene.Checked = false;
            // Clear raises TextChanged, which starts the timer, so it is stopped before filtering
            // at once.
            _odlaganje.Stop();
            Primijeni();
        }

        public void Osvjezi()
        {
            // With no visible price column the option is hidden, and Primijeni also ignores it
            // when it is still checked.
            _chkBezCijene.Visible = KolonaCijene() >= 0;
            Primijeni();
        }

        public bool ObrisiAkoJeAktivna()
        {
            // Returns true only when the box has focus and a filter is active. It then clears both
            // filters, so the caller knows the key was consumed.
            if (!_txtTrazi.Focused || (_txtTrazi.TextLength == 0 && !_chkBezCijene.Checked)) return false;
            _txtTrazi.Clear();
            _chkBezCijene.Checked = false;
            _odlaganje.Stop();
            Primijeni();
            return true;
        }

        private void Primijeni()
        {
            // Splitting on an empty separator array splits on whitespace. The words go through the
            // same normalization as the item text.
            var rijeci = Normalizuj(_txtTrazi.Text).Split(new char[0], StringSplitOptions.RemoveEmptyEntries);
            bool bezCijene = KolonaCijene() >= 0 && _chkBezCijene.Checked;
            // BeginUpdate with EndUpdate in finally groups all visibility changes into one
            // repaint, even if an exception occurs.
            _grid.BeginUpdate();
            try
            {
                for (int i = _grid.Rows.Fixed; i < _grid.Rows.Count; i++)
                {
                    var stavka = _grid.Rows[i].DataSource as StavkeViewModel;
                    // Rows that are not bound to an item keep their current visibility.
                    if (stavka != null)
                        _grid.Rows[i].Visible = Odgovara(stavka, rijeci) && (!bezCijene || !ImaProdajnuCijenu(stavka));
                }
            }
            finally { _grid.EndUpdate(); }
            Prebroj();
        }

        private void Prebroj()
        {
            int ukupno = 0, prikazano = 0, unesene = 0;
            for (int i = _grid.Rows.Fixed; i < _grid.Rows.Count; i++)
            {
                if (!(_grid.Rows[i].DataSource is StavkeViewModel stavka)) continue;
                ukupno++;
                if (_grid.Rows[i].Visible) prikazano++;
                // Priced items are counted over all item rows, not only the visible ones.
                if (ImaProdajnuCijenu(stavka)) unesene++;
            }
            _lblBrojac.Text = KolonaCijene() >= 0
                ? string.Format("Prikazano {0} od {1} · obrađeno {2} od {3}", prikazano, ukupno, unesene, ukupno)
                : string.Format("Prikazano {0} od {1}", prikazano, ukupno);
        }

        private static bool Odgovara(StavkeViewModel stavka, string[] rijeci)
        {
            // Every word must match (logical AND). A word matches when it is a substring of the
            // normalized text, or when it parses as a price equal to UnitPriceAfterVat or to a
            // positive Cena. For example, "mlij 12,5" matches "Mlijeko" at 12.50.
            if (rijeci.Length == 0) return true;
            // A Sifra of zero or less is left out, so it cannot match the word "0".
            string sifra = stavka.Sifra > 0 ? stavka.Sifra.ToString(CultureInfo.InvariantCulture) : string.Empty;
            string tekst = Normalizuj(stavka.Name + " " + stavka.Code + " " + stavka.Artikal + " " + sifra);
            foreach (string rijec in rijeci)
            {
                if (tekst.Contains(rijec)) continue;
                decimal cijena;
                if (!JeCijena(rijec, out cijena) ||
                    (!Isto(stavka.UnitPriceAfterVat, cijena) && !(stavka.Cena > 0 && Isto(stavka.Cena, cijena))))
                    return false;
            }
            return true;
        }

        private static bool ImaProdajnuCijenu(StavkeViewModel stavka)
        {
            // The net unit price is PriceBeforeVat divided by Quantity, falling back to
            // UnitPriceBeforeVat when Quantity is zero to avoid division by zero. Cena must be at
            // least one cent above it: a base of 10.004 gives a threshold of 10.01, so a Cena of
            // 10.00 is not priced. A negative base gives a threshold of 0.01.
            decimal baza = stavka.Quantity != 0 ? stavka.PriceBeforeVat / stavka.Quantity : stavka.UnitPriceBeforeVat;
            decimal prag = Math.Max(Math.Round(baza, 2, MidpointRounding.AwayFromZero), 0) + 0.01m;
            return Math.Round(stavka.Cena, 2, MidpointRounding.AwayFromZero) >= prag;
        }

        private static bool JeCijena(string rijec, out decimal cijena)
        {
            // Both "12,5" and "12.5" parse. No sign or thousands separator is allowed, so "-5" is
            // not a price.
            return decimal.TryParse(rijec.Replace(',', '.'), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out cijena);
        }

        private static bool Isto(decimal a, decimal b)
        {
            // Math.Round here uses rounding to even: 2.345 becomes 2.34.
            return Math.Round(a, 2) == Math.Round(b, 2);
        }

        private static string Normalizuj(string tekst)
        {
            if (string.IsNullOrEmpty(tekst)) return string.Empty;
            var sb = new StringBuilder(tekst.Length);
            // FormD splits accented letters, and the marks are dropped, so "č" becomes "c". "đ"
            // does not decompose, so it is mapped to "dj", and "djak" finds "Đak".
            string ulaz = tekst.Normalize(NormalizationForm.FormD);
            for (int k = 0; k < ulaz.Length; k++)
            {
                char a = ulaz[k];
                if (CharUnicodeInfo.GetUnicodeCategory(a) == UnicodeCategory.NonSpacingMark) continue;
                if (a == 'đ' || a == 'Đ') sb.Append("dj");
                else sb.Append(char.ToLowerInvariant(a));
            }
            return sb.ToString();
        }

        private int KolonaCijene()
        {
            int col = _grid.Cols.IndexOf("Cena");
            return col >= 0 && _grid.Cols[col].Visible ? col : -1;
        }

        private int PrviPrikazaniRed()
        {
            for (int i = _grid.Rows.Fixed; i < _grid.Rows.Count; i++)
                if (_grid.Rows[i].Visible) return i;
            return -1;
        }

        private void txtTrazi_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return) return;
            e.Handled = e.SuppressKeyPress = true;
            _odlaganje.Stop();
            Primijeni();
            int red = PrviPrikazaniRed();
            if (red < 0) return;
            int cijena = KolonaCijene();
            // The target is the price cell when it can be edited. Otherwise it is Name, and when
            // Name is missing (IndexOf gives -1) it is the first non-fixed column.
            int target = cijena >= 0 && _grid.AllowEditing ? cijena
                : Math.Max(_grid.Cols.IndexOf("Name"), _grid.Cols.Fixed);
            _grid.Focus();
            _grid.Select(red, target);
            _grid.ShowCell(red, target);
            if (target == cijena) _grid.StartEditing(red, target);
        }

        private void grid_KeyDownEdit(object sender, KeyEditEventArgs e)
        {
            // The key is recorded here because AfterEdit does not report which key ended the edit.
            // It is set only when a search is active.
            _naPretraguPoslijeUnosa = e.KeyCode == Keys.Return && e.Col == KolonaCijene() && _txtTrazi.TextLength > 0;
        }

        private void grid_AfterEdit(object sender, RowColEventArgs e)
        {
            Prebroj();
            if (!_naPretraguPoslijeUnosa) return;
            _naPretraguPoslijeUnosa = false;
            // BeginInvoke moves focus back only after the grid finishes its own end-of-edit
            // handling. SelectAll lets the next typing replace the query.
            _grid.BeginInvoke(new Action(() => { _txtTrazi.Focus(); _txtTrazi.SelectAll(); }));
        }
    }
}
