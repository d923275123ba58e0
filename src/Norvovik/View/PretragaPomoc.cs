/*
 * Adds common behaviour to search dialogs without subclassing, by attaching controls and event
 * handlers to forms, panels and grids passed in by the caller. A grey hint in an empty text field
 * is set through a Win32 message. Captions get their own row at the top of a panel. A bottom row
 * holds help text and buttons that close a modal form through DialogResult. Grid helpers select a
 * row by double-click, check whether a data row is selected, and give a DataGridView fixed header
 * and row heights.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Norvovik.View
{
    /// <summary>
    /// Pomoćne statičke metode za prozore pretrage.
    /// </summary>
    internal static class PretragaPomoc
    {
        // Placeholder (cue banner) za TextBox.
        private const int EM_SETCUEBANNER = 0x1501;

        /// <summary>
        /// Default help text for Dno when the caller passes none.
        /// </summary>
        public const string PomocStandard = "Enter ili dvoklik bira red · Esc prvo briše pretragu, pa zatvara prozor";

        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Unicode)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, string lParam);

        /// <summary>
        /// Prazno polje pretrage prikazuje sivi tekst koji nestaje ukucavanjem.
        /// Ako handle polja još nije napravljen, poruka se šalje na
        /// Control.HandleCreated – poziv prije toga pao bi na Handle.
        /// </summary>
        public static void Primjer(TextBox polje, string tekst)
        {
            if (polje.IsHandleCreated) { Postavi(); return; }
            // The handler stays attached, so the hint is sent again whenever the handle is
            // recreated.
            polje.HandleCreated += (s, e) => Postavi();

            // Passing 1 as wParam keeps the hint visible while the field has focus, until typing
            // starts.
            void Postavi() => SendMessage(polje.Handle, EM_SETCUEBANNER, (IntPtr)1, tekst);
        }

        /// <summary>
        /// Natpis iznad svakog polja, u dodatnom retku koji se dodaje na vrh trake.
        /// </summary>
        public static void Natpisi(Panel traka, params (Control polje, string natpis)[] polja)
        {
            traka.Height += 18;
            // Existing controls move down first, and polje.Top is read after the move: a field at
            // Top 5 moves to 23, and its caption goes at 6. A second call adds another row.
            foreach (Control k in traka.Controls) k.Top += 18;
            foreach (var (polje, natpis) in polja)
            {
                traka.Controls.Add(new Label
                {
                    Text = natpis,
                    AutoSize = true,
                    Location = new Point(polje.Left, polje.Top - 18 + 1),
                    ForeColor = SystemColors.GrayText,
                    UseMnemonic = false
                });
            }
        }

        /// <summary>
        /// Redak s tekstom pomoći i dugmadima u dnu pretrage. Odustani zatvara
        /// formu s Cancel; Izaberi zatvara s OK samo ako <paramref name="izaberi"/>
        /// vrati true, inače forma ostaje otvorena.
        /// </summary>
        public static void Dno(Form forma, Func<bool> izaberi,
            string pomoc = PomocStandard)
        {
            // Later-added controls dock first, so Odustani ends up rightmost, then the spacer,
            // then Izaberi, and the label fills what remains.
            var panel = new Panel { Dock = DockStyle.Bottom, Height = 42, Padding = new Padding(8, 6, 8, 6) };
            var lbl = new Label {
                Text = pomoc, Dock = DockStyle.Fill,
                TextAlign = System.Drawing.ContentAlignment.MiddleLeft,
                ForeColor = System.Drawing.SystemColors.GrayText,
                UseMnemonic = false
            };
            var odustani = new Button { Text = "Odustani", Dock = DockStyle.Right, Width = 100, UseVisualStyleBackColor = true };
            // Setting DialogResult on a form shown with ShowDialog closes it.
            odustani.Click += (s, e) => forma.DialogResult = DialogResult.Cancel;
            panel.Controls.Add(lbl);
            // With a null izaberi there is no Izaberi button, only Odustani.
            if (izaberi != null)
            {
                var izaberiBtn = new Button { Text = "Izaberi", Dock = DockStyle.Right, Width = 100, UseVisualStyleBackColor = true };
                izaberiBtn.Click += (s, e) => { if (izaberi()) forma.DialogResult = DialogResult.OK; };
                panel.Controls.Add(izaberiBtn);
                // Razmak između dugmadi.
                panel.Controls.Add(new Panel { Dock = DockStyle.Right, Width = 8 });
            }
            panel.Controls.Add(odustani);
            forma.Controls.Add(panel);
        }

        public static void DvoklikBira(C1.Win.C1FlexGrid.C1FlexGrid grid, Form forma)
        {
            grid.MouseDoubleClick += (s, e) =>
            {
                var hit = grid.HitTest(e.X, e.Y);
                // The check on Rows.Fixed leaves out header rows, so clicks on a header or empty
                // area do nothing.
                if (hit.Type == C1.Win.C1FlexGrid.HitTestTypeEnum.Cell && hit.Row >= grid.Rows.Fixed)
                {
                    // The row is set before closing, so the caller can read grid.Row after
                    // ShowDialog returns OK.
                    grid.Row = hit.Row;
                    forma.DialogResult = DialogResult.OK;
                }
            };
        }

        /// <summary>
        /// Zaglavlje tabele fiksne visine u jednoj liniji i jednaka visina redova.
        /// </summary>
        public static void UrediTabelu(DataGridView tabela)
        {
            // Turning off resizing keeps the height of 34, which automatic sizing would otherwise
            // replace.
            tabela.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            tabela.ColumnHeadersHeight = 34;
            tabela.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
            tabela.ColumnHeadersDefaultCellStyle.Padding = new Padding(4, 0, 4, 0);
            // The template applies only to rows created after this call.
            tabela.RowTemplate.Height = 26;
        }

        public static bool ImaIzabranRed(C1.Win.C1FlexGrid.C1FlexGrid grid)
        {
            // With one fixed row, Row 0 (the header) gives false and Row 1 gives true.
            return grid.Row >= grid.Rows.Fixed && grid.Row < grid.Rows.Count;
        }
    }
}
