using System;
using System.Globalization;
using System.Text;
using System.Security.Cryptography;
using System.Text.RegularExpressions;

namespace Norvovik.Util
{
    public static class NorvovikStr
    {



        /// <summary>
        /// Indicates whether a value is numeric.
        /// </summary>
        /// <param name="Expression">The value to check. Any Type.</param>
        /// <returns>Boolean</returns>
        public static bool IsNumeric(object Expression)
        {

            // A null Expression converts to an empty string and returns false; NumberStyles.Any
            // with the invariant culture also accepts thousands commas, currency symbols,
            // parentheses and exponents.
            return double.TryParse(Convert.ToString(Expression), NumberStyles.Any, NumberFormatInfo.InvariantInfo, out double retNum);
        }

        /// <summary>
        /// Accepts only digits, dots and minus signs, at most one dot and at most one minus, shaped
        /// as an integer or a simple decimal, so "1e5", "1,5" and whitespace are rejected. Unlike
        /// IsNumeric, no culture is involved.
        /// </summary>
        public static bool IsNumber(String strNumber)
        {

     

            //Regular expression pattern to indicate not numeric:
            Regex objNotNumberPattern = new Regex("[^0-9.-]");
            Regex objTwoDotPattern = new Regex("[0-9]*[.][0-9]*[.][0-9]*");
            Regex objTwoMinusPattern = new Regex("[0-9]*[-][0-9]*[-][0-9]*");

            //Regular expression pattern to indicate numeric:
            String strValidRealPattern = @"^([-]|[.]|[-.]|[0-9])[0-9]*[.]*[0-9]+$";
            String strValidIntegerPattern = @"^[-]?[0-9]+$";
            Regex objNumberPattern =
            new Regex("(" + strValidRealPattern + ")|(" + strValidIntegerPattern + ")");

            //Checks for existing number:
            return !objNotNumberPattern.IsMatch(strNumber) && 
                    !objTwoDotPattern.IsMatch(strNumber) &&
                    !objTwoMinusPattern.IsMatch(strNumber) &&
                    objNumberPattern.IsMatch(strNumber);
        }

        public static bool IsDate(String datString)
        {
            if (datString == null)
                datString = "";

            if (datString.Length > 0)
            {
                try
                {
                    // Parses with the current culture, so the same string can be a date on one
                    // machine and not on another.
                    return DateTime.TryParse(datString, out DateTime date);
                }
                catch
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Returns the leftmost specified number of characters from the specified string.
        /// </summary>
        /// <param name="param">The string that you want to extract the characters from.</param>
        /// <param name="length">The number of characters that you want to retrieve.</param>
        /// <returns>String</returns>
        public static String Left(String param, int length)
        {
            //we start at 0 since we want to get the characters starting from the
            //left and with the specified lenght and assign it to a variable
            string result = string.Empty;

            if (param == null)
                param = string.Empty;

            if (length < 0)
            {
                length = 0;
                return "";
            }


            // A length greater than the string returns the whole string, so Left("ab", 5) is "ab".
            if (param.Length < length)
            {
                result = param;
            }
            else
            {
                result = param.Substring(0, length);
            }
            //return the result of the operation
            return result;
        }

        /// <summary>
        /// Returns the rightmost specified number of characters from a specified string.
        /// </summary>
        /// <param name="param">The string that you want to extract the characters from.</param>
        /// <param name="length">The number of characters that you want to retrieve.</param>
        /// <returns>String</returns>
        public static String Right(String param, int length)
        {
            //start at the index based on the lenght of the sting minus
            //the specified lenght and assign it a variable
            string result = String.Empty;

            if (param == null)
                param = string.Empty;

            if (length < 0)
            {
                length = 0;
                return "";
            }

            try
            {
            if (param.Length < length)
                {
                result = param;

            } else
                    {
            // Takes the last length characters: Right("abcdef", 2) starts at index 4 and gives
            // "ef".
            result = param.Substring(param.Length - length, length);
            }

            //return the result of the operation
            }
            catch {}

            return result;
        }

        /// <summary>
        /// Removes all leading and trailing white-space characters from a specified string.
        /// </summary>
        /// <param name="param">The String to trim.</param>
        /// <returns>String</returns>
        public static String Trim(String param)
        {


            if (param == null)
                param = string.Empty;

            //trim the string
            return param.Trim();
        }

        /// <summary>
        /// Removes any spaces from the right side of the specified string.
        /// </summary>
        /// <param name="param">The String value to work with</param>
        /// <returns>String</returns>
        public static String RTrim(String param)
        {
            if (param == null)
                param = string.Empty;


            //removes any whitespace from the end of the string.
            return param.TrimEnd(' ');
        }

        /// <summary>
        /// Removes any spaces from the left side of the specified string.
        /// </summary>
        /// <param name="param">The String value to work with</param>
        /// <returns>String</returns>
        public static String LTrim(String param)
        {
            if (param == null)
                param = string.Empty;


            //removes any whitespace from the start of the string.
            return param.TrimStart(' ');
        }

        public static String Mid(String param, int startIndex, int length)
        {
            string result = "";

            if (param == null)
                param = string.Empty;

            //start at the specified index in the string and get N number of
            //characters depending on the lenght and assign it to a variable
            try
            {
                // startIndex is 1-based like Basic: Mid("abcdef", 2, 3) reads from index 1 and
                // gives "bcd". When fewer characters remain than requested, the rest of the string
                // is returned.
                if (param.Length - startIndex < length)
                {
                    result = param.Substring(startIndex - 1);
                }
                else
                {
                    result = param.Substring(startIndex - 1, length);
                }
            }catch
            {
                // A startIndex below 1 or past the end makes Substring throw, so those positions
                // give an empty string.
                result = "";
            }

            //return the result of the operation
            return result;
        }

        /// <summary>
        /// Returns a substring from a specified string.
        /// </summary>
        /// <param name="param">The String to search.</param>
        /// <param name="startIndex">The start of the String.</param>
        /// <returns>String</returns>
        public static String Mid(String param, int startIndex)
        {
            string result = string.Empty;

            if (param == null)
                param = string.Empty;

            //start at the specified index and return all characters after it
            //and assign it to a variable
            try
            {
                // 1-based start: Mid("abcdef", 3) gives "cdef"; an out-of-range start gives an
                // empty string.
                result = param.Substring(startIndex - 1);
            }
            catch { result = ""; }
            //return the result of the operation
            return result;
        }

       /// <summary>
        /// Foramt za sve upite dinamickih f-ja
        /// </summary>
        /// <param name="Broj"></param>
        /// <returns></returns>
        public static string FormatZaFP(decimal Broj)
        {
            try
            {
                return FormatZaFP(Broj, "0.00");
            }
            catch (Exception )
            {
                return "0.00";
            }
        }

        /// <summary>
        /// Foramt za sve upite dinamickih f-ja
        /// </summary>
        /// <param name="Broj"></param>
        /// <returns></returns>
        public static string FormatZaFP(double Broj)
        {
            try
            {
                // Convert.ToDecimal throws OverflowException for NaN, infinity or values beyond
                // the decimal range; those cases return "0.00".
                return FormatZaFP(Convert.ToDecimal(Broj), "0.00");
            }
            catch (Exception )
            {
                return "0.00";
            }
        }

        /// <summary>
        /// Foramt za sve upite dinamickih f-ja
        /// </summary>
        /// <param name="Broj"></param>
        /// <returns></returns>
        public static string FormatZaFP(double Broj, string sFormat)
        {
            try
            {
                return FormatZaFP(Convert.ToDecimal(Broj), sFormat);
            }
            catch (Exception )
            {
                return "0.00";
            }
        }

        /// <summary>
        /// Foramt za sve upite dinamickih f-ja
        /// Conventions: 
        /// "0,000" → 5,123 
        /// "0.00%" → 51.23% 
        /// "C" → 5,123 
        /// "(#,#00.00)" → 45.698.153 
        /// "+#;-#;Zero" → 1,234 
        /// "+#;-#;Zero" → 0 
        /// "+#;-#;Zero" → 1,234 
        /// "#,#.##;(#,#.##);Zero" → 0 
        /// "00000.00##%" → 34.91830%
        /// </summary>
        /// <param name="Broj"></param>
        /// <returns></returns>
        public static string FormatZaFP(decimal Broj, string sFormat)
        {
            try
            {
                //decimalni separator je tacka, a separator hiljada zarez.
                return Broj.ToString(sFormat, CultureInfo.InvariantCulture);
            }
            catch (Exception )
            {
                // An invalid format string throws here again on the zero value, so only the double
                // overloads, which wrap this call, fall back to "0.00".
                return decimal.Zero.ToString(sFormat);
            }
        }

        private static int Strip(string value)
        {
            var str = string.Empty;
            foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(value, @"\d+"))
            {
                str += m.ToString();
            }
            // The digit runs are joined before parsing: "a12b3" gives 123. With no digits the
            // empty string makes int.Parse throw, and more than ten digits overflow.
            return int.Parse(str);
        }


        public static Double Val(string p)
        {
            // Probes the current culture's decimal separator: 1.12 formatted as "n2" yields "1,12"
            // where the comma is the separator, so the character at index 1 tells which one is in
            // use.
            if ((1.12).ToString("n2").Substring(1, 1).Equals(","))
            {
                // Input is written with a dot, so under a comma culture it is rewritten before
                // parsing; without this "1.5" would not parse as one and a half there.
                p = p.Replace('.', ',');
            }

            Double vRez = 0; 
            // Parses with the current culture, so a value that does not parse gives 0 rather than
            // an exception, and a null p fails before this line, at the Replace.
            if (double.TryParse(p, out vRez) == false)
                vRez = 0; 

            return vRez;
        }

        public static string Str(int iBroj)
        {
            return iBroj.ToString("0");
        }

        public static int InStr(int pozicija, string tekst, string karakter)
        {
            int _Broj = 0;

            try
            {
                // pozicija is 1-based and the result is 1-based, so no match gives 0: InStr(1,
                // "abc", "c") is 3, InStr(1, "abc", "x") is 0.
                _Broj = tekst.IndexOf(karakter, pozicija - 1) + 1;
            }
            catch (ArgumentOutOfRangeException )
            {
                // A pozicija below 1 or beyond the text length gives -1, which differs from the 0
                // for no match; a null tekst or karakter still throws.
                _Broj = -1;
            }

            return _Broj;
        }

        /// <summary>
        /// Converts an integer value to it's string ASCII character equivalent.
        /// </summary>
        /// <param name="p_Byte">Integer value between 0 and 255.</param>
        /// <returns>String corresponding to the ASCII character.</returns>
        public static string Chr(int p_Byte)
        {
            if (p_Byte < 0 || p_Byte > 255)
                throw new System.ArgumentOutOfRangeException("p_intByte", p_Byte, "Mora biti izmedju 0 i 255.");

            byte[] bytTemp = { (byte)p_Byte };
            // Code page 1252 maps each byte to one character, so values 128 to 255 give Windows
            // Western characters rather than Latin-1 control codes.
            return System.Text.Encoding.GetEncoding(1252).GetString(bytTemp);
        }

        /// <summary>
        /// Converts the first letter of a string into it's ASCII value.
        /// </summary>
        /// <param name="p_strChar">String 1 character in length.</param>
        /// <returns>Integer value corresponding to the ASCII chracter.</returns>
        public static int Asc1(string p_strChar)
        {
            if (p_strChar.Length != 1)
                throw new System.ArgumentOutOfRangeException("p_strChar", p_strChar, "Mora biti jedan karakter.");
            char[] chrTemp = { System.Convert.ToChar(p_strChar) };
            // Characters that code page 1252 cannot represent are encoded as its replacement byte,
            // not as their Unicode value.
            return System.Text.Encoding.GetEncoding(1252).GetBytes(chrTemp)[0];
         }

        /// <summary>
        /// 8 bitshift pretvara u string prebvorjen u BIN. Za online dekodiranje WGS 84 koordinata.cfg
        /// </summary>
        /// <param name="Value"></param>
        /// <returns></returns>
        public static string DecToBin(byte Value)
        {
            string bits = "";

            for (int n = 0; n <= 7; n++)
            {
                // Bit n is tested from least to most significant and prepended, so the output is
                // most significant first and always eight characters: 5 gives "00000101".
                if ((((int)(System.Math.Pow(2, n))) & Value) > 0)
                {
                    bits = "1" + bits;
                }
                else
                {
                    bits = "0" + bits;
                }
            }

            return bits;
        }


        /// <summary>
        /// Returns the ANSI value of the character in the first letter of the string
        /// </summary>
        /// <param name="p">A single-character string that references a character in the string.</param>
        /// <returns>Integer</returns>
        public static int Asc(string p)
        {
            int result = 0;


            if (p.Length == 1)
            {
                result = char.Parse(p);
                // The first assignment is overwritten; the result is the first byte in the system
                // ANSI code page, which depends on the machine. Any length other than 1 gives 0.
                result = Encoding.Default.GetBytes(p)[0];
            }
            else
            {
                result = 0;
            }

            return result;
        }


        public static string Hex(int iBroj)
        {
            return iBroj.ToString("X");
        }

        public static string ToHex(int z)
        {
            string Ret = null;
            string s = "";

            s = Norvovik.Util.NorvovikStr.Hex(z);
            // Pads only a single digit to two: 10 gives "0A", while 255 gives "FF" and 4096 gives
            // "1000". A negative value gives eight digits of two's complement.
            if (s.Length == 1)
                Ret = "0" + s;
            else
                Ret = s;

            return Ret;
        }

        public static string FileNameReplace(string filename)
        {
            // \w is Unicode-aware, so accented letters are kept; only other characters besides dot
            // and hyphen become underscores.
            return System.Text.RegularExpressions.Regex.Replace(filename, @"[^\w\.-]", "_");
        }

        public static string FileNameClear(string filename)
        {
            filename = filename.Trim();
            // Accented letters are folded before the regex so they become plain letters instead of
            // being kept as they are.
            filename = FileNameClearNasaSlova(filename);
            // Disallowed characters are dropped, so spaces inside the name disappear: "a b.txt"
            // becomes "ab.txt".
            return System.Text.RegularExpressions.Regex.Replace(filename, @"[^\w\.-]", "");
        }

        public static string FileNameClearNasaSlova(string filename)
        {
            filename =  filename.Replace("Š", "S");
            filename = filename.Replace("Đ", "D");
            filename = filename.Replace("Č", "C");
            filename = filename.Replace("Ć", "C");
            filename = filename.Replace("Ž", "Z");
            filename = filename.Replace("š", "s");
            filename = filename.Replace("đ", "d");
            filename = filename.Replace("č", "c");
            filename = filename.Replace("ć", "c");
            filename = filename.Replace("ž", "z");

            return filename;
        }

        public static string FileNameClearEx(this string filename)
        {
            // Disallowed characters become spaces, so the length of the name is kept.
            return System.Text.RegularExpressions.Regex.Replace(filename, @"[^\w\.-]", " ");
        }


        public static int HexToDec(string hBroj)
        {
            // Convert the number expressed in base-16 to an integer.
            hBroj = hBroj.TrimStart().TrimEnd();
            try
            {
                // A "0x" prefix, an invalid digit or an overflow makes the parse fail, and the
                // result is 0, the same as for a real "0" input.
                return Int32.Parse(hBroj, NumberStyles.AllowHexSpecifier);
            }
            catch (Exception )
            {
                return 0;
            }
        }

        public static Byte[] StrToByteArray(String str)
        {
            return new UTF8Encoding().GetBytes(str);
        }

        public static String ByteArrayToStr(Byte[] pByteArr)
        {
            return new UTF8Encoding().GetString(pByteArr);
        }
    }

}
