/*
 * Escapes text for XML by replacing the five predefined entity characters, and turns those
 * entities back into characters when reverse is true.
 */
using System;
using System.Text;

namespace Norvovik.Util.Utils
{
	/// <summary>
	/// Klasa koja sadrži isključivo statičke metode za rad sa Xml iz .Net-a.
	/// </summary>
	public class Xml
	{
		private Xml() { }

		/// <summary>
		/// Works in one pass per character, so existing entities are escaped again: "&amp;lt;"
		/// becomes "&amp;amp;lt;".
		/// </summary>
		public static string FixForXml(string input)
		{
			StringBuilder result = new StringBuilder();
			string ulaz = input;
			for (int i = 0; i < ulaz.Length; i++)
			{
				char inCh = ulaz[i];
				switch (inCh)
				{
					case '&':
						result.Append("&amp;"); break;
					case '\'':
						result.Append("&apos;"); break;
					case '"':
						result.Append("&quot;"); break;
					case '<':
						result.Append("&lt;"); break;
					case '>':
						result.Append("&gt;"); break;
					default:
						result.Append(inCh); break;
				}
			}
			return result.ToString();
		}

		public static string FixForXml(string input, bool reverse)
		{
			if (reverse == false)
				return FixForXml(input);
			else
			{
				// "&amp;" is replaced first, so "&amp;lt;" ends as "<" after the following "&lt;"
				// step.
				input = input.Replace("&amp;", "&");
				input = input.Replace("&lt;", "<");
				input = input.Replace("&gt;", ">");
				input = input.Replace("&apos;", "'");
				input = input.Replace("&quot;", "\"");
				return input;
			}
		}
	}
}
