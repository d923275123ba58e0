/*
 * Builds the raw EPL command text for one label. Opcije holds process-wide firm and
 * inventory-number strings. Printer converts the tape sizes from OsSettings into printer dots.
 * PrintEPL combines a Printer and an Etiketa into one print job string.
 */
using System;
using System.Text;

namespace Norvovik.Os.LabelPrint
{

    /// <summary>
    /// Static, so a single firm and inventory number are shared by every caller in the process;
    /// InvBroj starts as an empty string and Firma as null.
    /// </summary>
    public static class Opcije
    {
        public static String Firma
        {
            get; set;
        }
        static String _invBroj= String.Empty;
        public static String InvBroj
        {
            get { return _invBroj; }
            set {
                _invBroj = value;
            }
        }
    }
    public class Printer
    {
        public string naziv;
        public string jezik;
        public double rez;
        public double sirina;
        public double duzina;
        public double gap;
        public double referenca;
        OsSettings _settings = new OsSettings();
        public Printer()
        {
            naziv = _settings.Printer_Name;
            jezik = _settings.Printer_Lang;
            rez = Convert.ToDouble(_settings.Printer_Rezolucija);
            var s = Convert.ToDouble(_settings.Traka_Sirina); var d = Convert.ToDouble(_settings.Traka_Duzina); var r = Convert.ToDouble(_settings.Traka_Razmak);
            // Multiplying by rez and dividing by 2.54 turns centimetres into dots when rez is dots
            // per inch; for example, rez 203 and a width of 5 give 203 × 5 / 2.54 = 399.6, rounded
            // to 400.
            sirina = Math.Round(rez * s / 2.54);
            duzina = Math.Round(rez * d / 2.54);
            gap = Math.Round(rez * r / 2.54);
            // Centres the label within the 831-dot width that PrintEPL sets with q831; a width of
            // 400 gives (831 − 400) / 2 = 215.5, which Math.Round takes to the even 216.
            referenca = Math.Round((831 - sirina) / 2);
            gap = 19;

        }
    }

    public  class RawLabel
    {
        private string upc;


        /// <summary>
        /// A null argument throws at construction rather than later.
        /// </summary>
        public RawLabel(string upc)
        {
            if (upc == null) throw new ArgumentNullException("upc");
            this.upc = upc;
        }

        /// <summary>
        /// Each call reads settings again through a new Printer and Etiketa; firm and name text
        /// pass through EscapeEpl before being placed inside quotes.
        /// </summary>
        public String PrintEPL(string barKod, string naziv, string lokacija, string firma)
        {
            StringBuilder sb;



            Printer p = new Printer();
            Etiketa e = new Etiketa();

            sb = new StringBuilder();
            sb.AppendLine();
            sb.AppendLine();
            // Label length and gap are given in the dots computed by Printer.
            sb.AppendLine(string.Format("Q{0},{1}", p.duzina, p.gap));
            sb.AppendLine("q831");
            sb.AppendLine("rN");
            sb.AppendLine("S4");
            sb.AppendLine("D7");
            sb.AppendLine("ZT");
            sb.AppendLine("JB");
            sb.AppendLine("O");
            // Shifts the print origin by the centring offset, so the field x positions are counted
            // from the label's left edge.
            sb.AppendLine(string.Format("R{0},0", p.referenca));
            // N clears the image buffer before the fields are drawn, and P1 at the end prints a
            // single copy.
            sb.AppendLine("N");
            sb.AppendLine(string.Format("A{0},{1},{2},{3},{4},{5},N,\"{6}\"", e.Firma_x, e.Firma_y, e.Firma_r, e.Firma_f, e.Firma_hm, e.Firma_vm, EscapeEpl(firma)));
            sb.AppendLine(string.Format("B{0},{1},{2},3,{3},{4},{5},B,\"{6}\"", e.BarKod_x, e.BarKod_y, e.BarKod_r, e.BarKod_nw, e.BarKod_w, e.BarKod_h, barKod));
            sb.AppendLine(string.Format("A{0},{1},{2},{3},{4},{5},N,\"{6}\"", e.Naziv_x, e.Naziv_y, e.Naziv_r, e.Naziv_f, e.Naziv_hm, e.Naziv_vm, EscapeEpl(naziv)));
            sb.AppendLine("P1");



            return sb.ToString();
        }

        private static string EscapeEpl(string s)
        {
            // Backslashes are doubled before quotes are escaped; in the reverse order, the
            // backslash added before each quote would be doubled as well. For example, a"b becomes
            // a\"b. A null input is returned as null.
            return s == null ? s : s.Replace("\\", "\\\\").Replace("\"", "\\\"");
        }
    }
}
