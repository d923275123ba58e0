/*
 * Runs a SQL script batch by batch through DAL.Exec, splitting it on GO lines and reading optional
 * header comments for a version range and a command timeout. When a batch fails with a
 * SqlException, the user is shown the error and can go on, go on without further messages, or
 * stop. The result is true only if no batch failed.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Data.SqlClient;

using Norvovik.Util.Data;
using System.Linq;
using System.Windows.Forms;

namespace Norvovik.Util.Utils
{
	/// <summary>
	/// Klasa koja sadrži samo statičke metode za rad sa bazama podataka
	/// </summary>
	public class SQLUtils
	{
		private SQLUtils() { }

		public static bool IzvrsiSqlScript(string script)
		{
			return IzvrsiSqlScript(script, "");
		}
		public static bool IzvrsiSqlScript(string script, string scriptName)
		{
			bool rez = true;
			bool isMessaging = true;
			string[] regSplit = new string[1];
			regSplit[0] = "\r\nGO\r\n";
			// Turns every whitespace-delimited uppercase GO, including one at the very start or
			// end, into CRLF GO CRLF so a single split separates batches. For example "A\nGO\nB"
			// becomes the batches "A" and "B".
			script = Regex.Replace(script, @"((^)|(\s+))GO((\s+)|$)", "\r\nGO\r\n");
			string[] commands = script.Split(regSplit, StringSplitOptions.RemoveEmptyEntries);
			int dbVersionNo;
			using (SqlConnection conn = DAL.CreateConnection())
				dbVersionNo = int.Parse(conn.ServerVersion.Split('.')[0]);
			foreach (string sqlbatch in commands)
			{
				// Header hints are read from the top of the batch; the scan stops at the first
				// non-empty line that is none of the three hints. A value such as "--
				// MINSQLVERSION:9" gives 9, and an unparsable value restores the default.
				var lines = sqlbatch.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).Where(x => x.Trim().Length > 0);
				int minVersion = 0;
				int maxVersion = int.MaxValue;
				int cmdTimeout = -1;
				foreach (var item in lines)
				{
					if (item.Trim().StartsWith("-- MINSQLVERSION:"))
					{
						string v = item.Trim().Remove(0, "-- MINSQLVERSION:".Length);
						if (v != "")
							if (!int.TryParse(v, out minVersion))
								minVersion = 0;
					}
					else if (item.Trim().StartsWith("-- MAXSQLVERSION:"))
					{
						string v = item.Trim().Remove(0, "-- MAXSQLVERSION:".Length);
						if (v != "")
							if (!int.TryParse(v, out maxVersion))
								maxVersion = int.MaxValue;
					}
					else if (item.Trim().StartsWith("-- COMMANDTIMEOUT:"))
					{
						string v = item.Trim().Remove(0, "-- COMMANDTIMEOUT:".Length);
						if (v != "")
							if (!int.TryParse(v, out cmdTimeout))
								cmdTimeout = -1;
					}
					else
						break;
				}

				// dbVersionNo is the server's major version (15 for "15.00.2000"); a batch runs
				// only when it lies within the batch's min/max range.
				if (dbVersionNo == 0 || (dbVersionNo >= minVersion && dbVersionNo <= maxVersion))
				{
					try
					{
						// A timeout hint of 0 or more replaces DAL.CommandTimeout for this batch;
						// -1 means no hint was given.
						if (cmdTimeout >= 0)
						{
							DAL.Exec(sqlbatch, new object[0], cmdTimeout);
						}
						else
						{
							DAL.Exec(sqlbatch, new object[0], DAL.CommandTimeout);
						}
					}
					catch (SqlException ex)
					{
						// Only SqlException is caught. The failure is recorded, Cancel returns
						// false at once, No keeps running without messages, and Yes keeps showing
						// them.
						rez = false;
						if (isMessaging)
						{
							Errors.DisplayError(ex);
							DialogResult dr = MessageBox.Show("Dogodila se greška prilikom primene sql skripta" + scriptName + Environment.NewLine + "[/NTR]." +
								" Da li želite da se i dalje ispisuje poruka o greškama ako se dogode",
								"Greška",
								MessageBoxButtons.YesNoCancel,
								MessageBoxIcon.Warning);
							if (dr == DialogResult.Cancel)
								return rez;
							else if (dr == DialogResult.No)
								isMessaging = false;
						}
					}
				}
			}
			return rez;
		}


	}
}
