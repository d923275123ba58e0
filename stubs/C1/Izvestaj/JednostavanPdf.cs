// Helper of the report stand-ins (C1FlexReport, FastReport): lays a report out as a simple table on
// pages and writes it as a plain PDF (Helvetica, Central European letters through a /Differences
// encoding) or draws it on a printer page. It stands in for the vendors' rendering engines, which are
// not rebuilt here.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace Stubs.Izvestaj
{
    /// <summary>What a report engine produced: title, lines above and below, and a table.</summary>
    internal sealed class Rezultat
    {
        public string Naslov = "";
        public List<string> Zaglavlje = new List<string>();
        public List<string> Kolone = new List<string>();
        public List<bool> Desno = new List<bool>();
        public List<string[]> Redovi = new List<string[]>();
        public List<string> Dno = new List<string>();
        public bool Polozeno;

        public System.Data.DataTable KaoTabela()
        {
            var t = new System.Data.DataTable(Naslov);
            var imena = new HashSet<string>();
            foreach (var k in Kolone)
            {
                var ime = string.IsNullOrEmpty(k) ? "Kolona" : k;
                while (!imena.Add(ime)) ime += "_";
                t.Columns.Add(ime);
            }
            foreach (var r in Redovi) t.Rows.Add(r.Cast<object>().ToArray());
            return t;
        }
    }

    internal struct Potez
    {
        public float X, Y, X2, Y2, Velicina;
        public bool Bold, Linija;
        public string Tekst;
    }

    /// <summary>Breaks a Rezultat into pages of draw operations, in points from the top-left corner.</summary>
    internal static class Raspored
    {
        public static List<List<Potez>> Strane(Rezultat r, float sirina, float visina)
        {
            const float margina = 36f, red = 11f, velicina = 8f;
            var strane = new List<List<Potez>>();
            var strana = new List<Potez>();
            float y = margina;
            float korisno = sirina - 2 * margina;

            void Nova()
            {
                strane.Add(strana);
                strana = new List<Potez>();
                y = margina;
            }

            void Tekst(float x, string t, float vel, bool bold, float maks)
            {
                strana.Add(new Potez { X = x, Y = y, Tekst = Skrati(t ?? "", vel, maks), Velicina = vel, Bold = bold });
            }

            if (!string.IsNullOrEmpty(r.Naslov))
            {
                Tekst(margina, r.Naslov, 14f, true, korisno);
                y += 22f;
            }
            foreach (var z in r.Zaglavlje)
            {
                Tekst(margina, z, 9f, false, korisno);
                y += 12f;
            }
            y += 6f;

            int n = r.Kolone.Count;
            var sirine = new float[n];
            if (n > 0)
            {
                var duzine = Enumerable.Range(0, n).Select(i => Math.Max(4, Math.Min(40,
                    Math.Max((r.Kolone[i] ?? "").Length, r.Redovi.Select(x => i < x.Length ? (x[i] ?? "").Length : 0).DefaultIfEmpty(0).Max())))).ToArray();
                float zbir = duzine.Sum();
                for (int i = 0; i < n; i++) sirine[i] = korisno * duzine[i] / zbir;
            }

            void ZaglavljeTabele()
            {
                float x = margina;
                for (int i = 0; i < n; i++)
                {
                    Tekst(x, r.Kolone[i], velicina, true, sirine[i] - 3);
                    x += sirine[i];
                }
                y += red;
                strana.Add(new Potez { X = margina, Y = y - 2, X2 = margina + korisno, Y2 = y - 2, Linija = true });
                y += 2f;
            }

            if (n > 0) ZaglavljeTabele();
            foreach (var vr in r.Redovi)
            {
                if (y + red > visina - margina)
                {
                    Nova();
                    ZaglavljeTabele();
                }
                float x = margina;
                for (int i = 0; i < n; i++)
                {
                    var t = i < vr.Length ? vr[i] ?? "" : "";
                    t = Skrati(t, velicina, sirine[i] - 3);
                    float dx = i < r.Desno.Count && r.Desno[i] ? sirine[i] - 3 - Sirina(t, velicina) : 0;
                    strana.Add(new Potez { X = x + dx, Y = y, Tekst = t, Velicina = velicina });
                    x += sirine[i];
                }
                y += red;
            }
            if (n > 0)
            {
                strana.Add(new Potez { X = margina, Y = y, X2 = margina + korisno, Y2 = y, Linija = true });
                y += 8f;
            }
            foreach (var d in r.Dno)
            {
                if (y + 12f > visina - margina) Nova();
                Tekst(margina, d, 9f, false, korisno);
                y += 12f;
            }
            strane.Add(strana);
            return strane;
        }

        /// <summary>Helvetica is about half an em wide on average.</summary>
        public static float Sirina(string t, float velicina) => t.Length * velicina * 0.5f;

        private static string Skrati(string t, float velicina, float maks)
        {
            t = t.Replace("\r", " ").Replace("\n", " ");
            int staje = (int)(maks / (velicina * 0.5f));
            return t.Length <= staje ? t : t.Substring(0, Math.Max(0, staje));
        }

        /// <summary>Draws one page on a printer Graphics (page units: hundredths of an inch).</summary>
        public static void Crtaj(Graphics g, IEnumerable<Potez> potezi)
        {
            g.PageUnit = GraphicsUnit.Point;
            foreach (var p in potezi)
            {
                if (p.Linija)
                {
                    g.DrawLine(Pens.Black, p.X, p.Y, p.X2, p.Y2);
                    continue;
                }
                using (var f = new Font("Arial", p.Velicina, p.Bold ? FontStyle.Bold : FontStyle.Regular, GraphicsUnit.Point))
                    g.DrawString(p.Tekst, f, Brushes.Black, p.X, p.Y - p.Velicina * 0.1f);
            }
        }

        /// <summary>Prints the report on the printer of the given settings.</summary>
        public static void Stampaj(Rezultat r, PrinterSettings podesavanja, string ime) => Dokument(() => r, podesavanja, ime).Print();

        /// <summary>A print document that draws the report's pages; the report is taken when printing begins.</summary>
        public static PrintDocument Dokument(Func<Rezultat> rezultat, PrinterSettings podesavanja, string ime)
        {
            var doc = new PrintDocument { DocumentName = ime ?? "" };
            if (podesavanja != null) doc.PrinterSettings = podesavanja;
            Rezultat r = null;
            List<List<Potez>> strane = null;
            int i = 0;
            doc.BeginPrint += (s, e) =>
            {
                r = rezultat();
                doc.DefaultPageSettings.Landscape = r.Polozeno;
                strane = null;
                i = 0;
            };
            doc.PrintPage += (s, e) =>
            {
                if (strane == null)
                    strane = Strane(r, e.PageBounds.Width * 72f / 100f, e.PageBounds.Height * 72f / 100f);
                Crtaj(e.Graphics, strane[i]);
                i++;
                e.HasMorePages = i < strane.Count;
            };
            return doc;
        }
    }

    /// <summary>Writes pages of draw operations as a PDF 1.4 file.</summary>
    internal static class JednostavanPdf
    {
        // Codes 128.. are given the glyphs of the letters below through /Differences.
        private static readonly (char slovo, string glif)[] Dodatna =
        {
            ('č', "ccaron"), ('Č', "Ccaron"), ('ć', "cacute"), ('Ć', "Cacute"), ('đ', "dcroat"), ('Đ', "Dcroat"),
            ('š', "scaron"), ('Š', "Scaron"), ('ž', "zcaron"), ('Ž', "Zcaron"), ('é', "eacute"), ('ë', "edieresis"),
            ('ö', "odieresis"), ('ü', "udieresis"), ('ä', "adieresis"), ('ß', "germandbls"), ('€', "Euro"), ('·', "periodcentered"),
            ('°', "degree"), ('–', "endash"), ('—', "emdash"), ('„', "quotedblbase"), ('“', "quotedblleft"), ('”', "quotedblright")
        };

        public static void Snimi(string putanja, Rezultat r, string naslov, string autor)
        {
            float w = r.Polozeno ? 842f : 595f, h = r.Polozeno ? 595f : 842f;
            var strane = Raspored.Strane(r, w, h);
            var objekti = new List<string>();
            int Dodaj(string o) { objekti.Add(o); return objekti.Count; }

            var razlike = new StringBuilder("/Differences [128");
            foreach (var d in Dodatna) razlike.Append(" /").Append(d.glif);
            razlike.Append("]");
            int enc = Dodaj("<< /Type /Encoding /BaseEncoding /WinAnsiEncoding " + razlike + " >>");
            int f1 = Dodaj("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding " + enc + " 0 R >>");
            int f2 = Dodaj("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica-Bold /Encoding " + enc + " 0 R >>");
            int strObj = Dodaj(null);
            var deca = new List<int>();
            foreach (var s in strane)
            {
                var sb = new StringBuilder();
                foreach (var p in s)
                {
                    if (p.Linija)
                        sb.AppendFormat(CultureInfo.InvariantCulture, "0.5 w {0:0.##} {1:0.##} m {2:0.##} {3:0.##} l S\n", p.X, h - p.Y, p.X2, h - p.Y2);
                    else
                        sb.AppendFormat(CultureInfo.InvariantCulture, "BT /{0} {1:0.##} Tf {2:0.##} {3:0.##} Td ({4}) Tj ET\n",
                            p.Bold ? "F2" : "F1", p.Velicina, p.X, h - p.Y - p.Velicina, Niska(p.Tekst));
                }
                var sadrzaj = sb.ToString();
                int c = Dodaj("<< /Length " + Latin(sadrzaj).Length + " >>\nstream\n" + sadrzaj + "endstream");
                deca.Add(Dodaj(string.Format(CultureInfo.InvariantCulture,
                    "<< /Type /Page /Parent {0} 0 R /MediaBox [0 0 {1:0.##} {2:0.##}] /Resources << /Font << /F1 {3} 0 R /F2 {4} 0 R >> >> /Contents {5} 0 R >>",
                    strObj, w, h, f1, f2, c)));
            }
            objekti[strObj - 1] = "<< /Type /Pages /Kids [" + string.Join(" ", deca.Select(d => d + " 0 R")) + "] /Count " + deca.Count + " >>";
            int katalog = Dodaj("<< /Type /Catalog /Pages " + strObj + " 0 R >>");
            int info = Dodaj("<< /Title (" + Niska(naslov ?? "") + ") /Author (" + Niska(autor ?? "") + ") /CreationDate (D:" + DateTime.Now.ToString("yyyyMMddHHmmss") + ") >>");

            using (var fs = new FileStream(putanja, FileMode.Create, FileAccess.Write))
            {
                var pomeraji = new List<long>();
                void Pisi(string t)
                {
                    var b = Latin(t);
                    fs.Write(b, 0, b.Length);
                }
                Pisi("%PDF-1.4\n");
                for (int i = 0; i < objekti.Count; i++)
                {
                    pomeraji.Add(fs.Position);
                    Pisi((i + 1) + " 0 obj\n" + objekti[i] + "\nendobj\n");
                }
                long xref = fs.Position;
                var sb = new StringBuilder();
                sb.Append("xref\n0 ").Append(objekti.Count + 1).Append("\n0000000000 65535 f \n");
                foreach (var p in pomeraji) sb.Append(p.ToString("0000000000")).Append(" 00000 n \n");
                sb.Append("trailer\n<< /Size ").Append(objekti.Count + 1).Append(" /Root ").Append(katalog).Append(" 0 R /Info ").Append(info)
                    .Append(" 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
                Pisi(sb.ToString());
            }
        }

        /// <summary>A PDF string literal body; letters outside Latin-1 get the codes of Dodatna.</summary>
        private static string Niska(string t)
        {
            var sb = new StringBuilder();
            foreach (var ch in t)
            {
                int i = Array.FindIndex(Dodatna, d => d.slovo == ch);
                char c = i >= 0 ? (char)(128 + i) : ch;
                if (c == '(' || c == ')' || c == '\\') sb.Append('\\').Append(c);
                else if (c < 32) sb.Append(' ');
                else if (c > 255) sb.Append('?');
                else if (c >= 128 && i < 0 && c < 160) sb.Append('?');
                else sb.Append(c);
            }
            return sb.ToString();
        }

        private static byte[] Latin(string t) => t.Select(c => c > 255 ? (byte)'?' : (byte)c).ToArray();
    }
}
