/*
 * Rewrites a byte stream and checks strings: whether text is a decimal in a given separator, all
 * digits, or convertible by Convert to a named type.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Text.RegularExpressions;
using System.IO;

namespace Norvovik.Util.Utils
{
	/// <summary>
	/// Klasa sadrži metode koje vrše konverziju ili ispitivanje određenog tipa promenljive
	/// </summary>
	public class Types
	{

        /// <summary>
        /// Slides a window over the stream that is as long as the UTF-16 bytes of "0x0C1A". When
        /// IsCulture accepts the window, it is replaced by the UTF-16 bytes of "sr-cyrl-cs". Each
        /// new byte pushes the oldest window byte into Output, and at the end of the stream the
        /// rest of the window is flushed. Reading starts at the stream's current position, Output
        /// is sized to the stream length, and the stream is closed before returning.
        /// </summary>
        public static byte[] FixCultureStream(Stream s)
        {
            byte[] Output = new byte[s.Length];
            Queue culture = new Queue();
            int i = 0;

            int len = System.Text.Encoding.Unicode.GetBytes("0x0C1A").Length;

            while (culture.Count < len)
            {
                int b = s.ReadByte();
                if (b == -1) break;
                culture.Enqueue((byte)b);
            }
            while (true)
            {
                
                byte[] Test = new byte[culture.Count];
                object[] obj = culture.ToArray();
                for (int j = 0; j < obj.Length; j++)
                {
                    Test[j] = (byte)obj[j];
                }

                if (IsCulture(Test))
                {
                    culture.Clear();
                    Array.Resize(ref Output, Output.Length + System.Text.Encoding.Unicode.GetBytes("sr-cyrl-cs").Length - len);
                    foreach (byte b in System.Text.Encoding.Unicode.GetBytes("sr-cyrl-cs"))
                    {
                        culture.Enqueue(b);
                    }
                }

                int tmp = s.ReadByte();
                if (tmp == -1)
                {
                    while (culture.Count > 0)
                        Output[i++] = (byte)culture.Dequeue();
                    break;
                }
                culture.Enqueue((byte)tmp);
                while (culture.Count > len)
                    Output[i++] = (byte)culture.Dequeue();
            }

            s.Close();

            return Output;
        }

        static bool IsCulture(byte[] ulaz)
        {
            int len = System.Text.Encoding.Unicode.GetBytes("0x0C1A").Length;
            // The window is decoded as UTF-16 text and lowercased before it is compared.
            string culture = System.Text.Encoding.Unicode.GetString(ulaz).ToLower();
            return culture == "0x0c1a";
        }

		/// <summary>
		/// Proverava da li je uneta vrednost decimalni broj sa separatorom tekuće kulture.
		/// </summary>
		/// <returns>Tačna vrednost ukoliko je ulazni tekst decimalni broj</returns>
		public static bool IsDecimal(string ulazniTekst)
		{

			string Sep = string.Empty;
			// Uses the current culture's currency decimal separator, not the number decimal
			// separator.
			Sep = CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator;

			return IsDecimal(ulazniTekst, Sep);

		}

		/// <summary>
		/// Proverava da li je uneta vrednost decimalni broj sa zadatim separatorom.
		/// </summary>
		/// <returns>Tačna vrednost ukoliko je ulazni tekst decimalni broj</returns>
		public static bool IsDecimal(string ulazniTekst, string sepChar)
		{
			// Empty text is false. The match must cover the whole input: digits, then at most one
			// separator followed by any digits, so "12,5" and "12," pass with "," while ",5" and
			// "-1" fail.
			if (ulazniTekst.Length < 1) return false;
			Regex r = new Regex(@"\d+([" + sepChar + @"]\d*){0,1}");
			Match m = r.Match(ulazniTekst);
			if (m.Success && (m.Value == ulazniTekst)) return true;
			return false;
		}

		/// <summary>
		/// Proverava da li je uneta vrednost sastavljena samo od cifara.Tada se može
		/// bezbedno konvertovati u integer.
		/// </summary>
		/// <returns>Tačna vrednost ukoliko je ulazni tekst integer</returns>
		public static bool IsInteger(string ulazniTekst)
		{
			// Empty text is false, and any character that fails Char.IsDigit gives false, so
			// signs, spaces and separators are all rejected.
			if (ulazniTekst.Length < 1) return false;
			for (int i = 0; i < ulazniTekst.Length; i++)
			{
				if (!Char.IsDigit(ulazniTekst[i])) return false;
			}
			return true;
		}
		/// <summary>
		/// Proverava da li se prosledjeni string može konvertovati u određeni tip
		/// promenljive
		/// </summary>
		public static bool IsOfType(string v, string t)
		{
			// Accepts both the full and the short type name and tests with Convert under the
			// current culture. Any other type name returns true without a check, and a null string
			// passes, since Convert returns defaults for null.
			switch (t)
			{
				case "System.Int32":
					try
					{
						Convert.ToInt32(v);
					}
					catch { return false; };
					break;
				case "Int32":
					try
					{
						Convert.ToInt32(v);
					}
					catch { return false; };
					break;
				case "System.DateTime":
					try
					{
						Convert.ToDateTime(v);
					}
					catch { return false; };
					break;
				case "DateTime":
					try
					{
						Convert.ToDateTime(v);
					}
					catch { return false; };
					break;
				case "System.Decimal":
					try
					{
						Convert.ToDecimal(v);
					}
					catch { return false; };
					break;
				case "Decimal":
					try
					{
						Convert.ToDecimal(v);
					}
					catch { return false; };
					break;
				case "System.Boolean":
					try
					{
						Convert.ToBoolean(v);
					}
					catch { return false; };
					break;
				case "Boolean":
					try
					{
						Convert.ToBoolean(v);
					}
					catch { return false; };
					break;

				default:
					break;
			}
			return true;
		}

	}
}
