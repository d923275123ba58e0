/*
 * Ini values kept in the system database instead of the files: table Ini with one row per file
 * name, section and key (Fajl, Sekcija, Kljuc, Vrijednost). Ini.GetINIValue asks here first when
 * NorvovikSys.IniKoristiSql is set, and falls back to the file when the table has no value. The
 * file is matched by name only, because the same ini lies in different folders on each machine.
 */
using System;
using System.Data;
using System.IO;
using Dapper;

namespace Norvovik.Util
{
	public class IniDb
	{
		private static IniDb _ini;

		public static IniDb GetIni()
		{
			if (_ini == null)
			{
				_ini = new IniDb();
			}
			return _ini;
		}

		/// <summary>
		/// Prazan string kad vrijednost ne postoji.
		/// </summary>
		public string GetIniValue(string filename, string section, string key)
		{
			using (IDbConnection idbCon = NorvovikKonekcija.GetOpenConnection(NorvovikSys.conStringSys))
			{
				object vrijednost = idbCon.ExecuteScalar("Select Vrijednost from Ini Where Fajl = @fajl and Sekcija = @sekcija and Kljuc = @kljuc",
					new { fajl = Path.GetFileName(filename ?? ""), sekcija = section, kljuc = key });
				return vrijednost == null || vrijednost is DBNull ? string.Empty : vrijednost.ToString();
			}
		}
	}
}
