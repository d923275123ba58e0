/*
 * Reads a dBASE III/IV table (.DBF) into a DataTable without any driver. Column types follow the
 * field types: C text (trailing spaces removed, never null), N/F with no decimals int, with
 * decimals decimal, D DateTime, L bool; an empty number or date is DBNull. Deleted records are
 * skipped. Text is decoded with the code page the file's language byte names, DOS Latin-2 (852)
 * when it names none.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;

namespace Norvovik.DataAccess
{
    /// <summary>
    /// The class holds no state. ReadDBF does all the work, and the private helpers below only map
    /// a single field descriptor or a single value.
    /// </summary>
    public static class ParseDBF
    {
        /// <summary>
        /// Holds one field descriptor from the header: the name, the type letter, the width in
        /// bytes and the decimal count.
        /// </summary>
        private sealed class Polje
        {
            public string Naziv;
            public char Tip;
            public int Duzina;
            public int Decimale;
        }

        /// <summary>
        /// The file is read sequentially and the whole table is built in memory. The using block
        /// closes the stream even when parsing throws, and exceptions from opening the file reach
        /// the caller.
        /// </summary>
        public static DataTable ReadDBF(string putanja)
        {
            using (var br = new BinaryReader(File.OpenRead(putanja)))
            {
                // The 32-byte file header supplies the record count at offset 4, the header length
                // at 8, the record length at 10 and the language byte at 29. BitConverter reads
                // them in the machine's byte order.
                byte[] zaglavlje = br.ReadBytes(32);
                int brojSlogova = BitConverter.ToInt32(zaglavlje, 4);
                short duzinaZaglavlja = BitConverter.ToInt16(zaglavlje, 8);
                short duzinaSloga = BitConverter.ToInt16(zaglavlje, 10);
                Encoding kodiranje = Kodiranje(zaglavlje[29]);

                var polja = new List<Polje>();
                // Field descriptors are 32 bytes each and the list ends at a 0x0D byte. If that
                // byte is missing, ReadByte throws at end of file.
                while (true)
                {
                    byte prvi = br.ReadByte();
                    if (prvi == 0x0D)
                        break;
                    // The 31 bytes after the first one hold name bytes 2 to 11, then the type
                    // letter at opis[10], the width at opis[15] and the decimal count at opis[16].
                    // Because the width is a single byte, no field is wider than 255.
                    byte[] opis = br.ReadBytes(31);
                    var ime = new byte[11];
                    ime[0] = prvi;
                    Array.Copy(opis, 0, ime, 1, 10);
                    polja.Add(new Polje
                    {
                        Naziv = Encoding.ASCII.GetString(ime).TrimEnd('\0', ' ').ToUpperInvariant(),
                        Tip = (char)opis[10],
                        Duzina = opis[15],
                        Decimale = opis[16]
                    });
                }

                // The table is named after the file, so a path ending in KONTA.DBF gives KONTA.
                var tabela = new DataTable(Path.GetFileNameWithoutExtension(putanja));
                foreach (var p in polja)
                {
                    tabela.Columns.Add(p.Naziv, TipKolone(p));
                }

                // The reader seeks to the header length from the file header instead of continuing
                // after the terminator, because bytes can follow the terminator inside the header.
                br.BaseStream.Seek(duzinaZaglavlja, SeekOrigin.Begin);
                // The loop is bounded by the header's record count, and a short read ends it early
                // instead of throwing.
                for (int i = 0; i < brojSlogova; i++)
                {
                    byte[] slog = br.ReadBytes(duzinaSloga);
                    if (slog.Length < duzinaSloga)
                        break;
                    // Byte 0 of each record is the deletion flag, so the field data starts at
                    // position 1.
                    if (slog[0] == '*')
                        continue;

                    DataRow red = tabela.NewRow();
                    int pozicija = 1;
                    foreach (var p in polja)
                    {
                        // Fields are cut by fixed widths in descriptor order. For example, widths
                        // 10 and 8 take bytes 1-10 and 11-18.
                        string tekst = kodiranje.GetString(slog, pozicija, p.Duzina);
                        pozicija += p.Duzina;
                        red[p.Naziv] = Vrijednost(p, tekst);
                    }
                    tabela.Rows.Add(red);
                }
                return tabela;
            }
        }

        /// <summary>
        /// N and F fields with zero decimals become int columns, so N(10,0) maps to int and N(10,2)
        /// to decimal. Any unlisted type letter maps to string.
        /// </summary>
        private static Type TipKolone(Polje p)
        {
            switch (p.Tip)
            {
                case 'N':
                case 'F':
                    return p.Decimale == 0 ? typeof(int) : typeof(decimal);
                case 'D':
                    return typeof(DateTime);
                case 'L':
                    return typeof(bool);
                default:
                    return typeof(string);
            }
        }

        private static object Vrijednost(Polje p, string tekst)
        {
            // The fully trimmed copy is used for numbers, dates and logicals. Text fields keep
            // their leading spaces.
            string t = tekst.Trim();
            switch (p.Tip)
            {
                case 'N':
                case 'F':
                    // A numeric value that is blank or starts with '*' becomes DBNull. A value
                    // outside int range makes int.Parse throw OverflowException.
                    if (t.Length == 0 || t.StartsWith("*"))
                        return DBNull.Value;
                    if (p.Decimale == 0)
                        return int.Parse(t, NumberStyles.Integer, CultureInfo.InvariantCulture);
                    return decimal.Parse(t, NumberStyles.Number, CultureInfo.InvariantCulture);
                case 'D':
                    DateTime datum;
                    // The date must be exactly 8 digits in yyyyMMdd form, and a blank or malformed
                    // value becomes DBNull.
                    if (DateTime.TryParseExact(t, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out datum))
                        return datum;
                    return DBNull.Value;
                case 'L':
                    // Only T, t, Y or y give true. Anything else, including blank or '?', gives
                    // false and never DBNull.
                    return t == "T" || t == "t" || t == "Y" || t == "y";
                default:
                    return tekst.TrimEnd(' ', '\0');
            }
        }

        /// <summary>
        /// Maps the language byte to a code page: 0x03 and 0x57 both give 1252, and any unlisted
        /// byte gives 852.
        /// </summary>
        private static Encoding Kodiranje(byte jezik)
        {
            int kodnaStrana;
            switch (jezik)
            {
                case 0x01: kodnaStrana = 437; break;
                case 0x02: kodnaStrana = 850; break;
                case 0x03: kodnaStrana = 1252; break;
                case 0x57: kodnaStrana = 1252; break;
                case 0xC8: kodnaStrana = 1250; break;
                default: kodnaStrana = 852; break;
            }
            try
            {
                return Encoding.GetEncoding(kodnaStrana);
            }
            catch (Exception)
            {
                // This is reached when the runtime cannot supply the code page, for example when
                // no code-pages provider is registered.
                return Encoding.Default;
            }
        }
    }
}
