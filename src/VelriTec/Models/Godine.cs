/*
 * Holds one company and year entry and builds its database connection string from Konekcija or
 * Baza.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VelriTec.Models
{
	public class Godine
	{
		/// <summary>
		/// Sifra and Godina form a composite key in that order.
		/// </summary>
		[Key, Column("Sifra", Order = 1)]
		public string Sifra { get; set; }
		[Key, Column("Godina", Order = 2)]
		public string Godina { get; set; }
		public string Baza { get; set; }
		public string Konekcija { get; set; }

		/// <summary>
		/// Removes the OLE DB provider part from Konekcija and then appends Baza as the Data Source
		/// if none is present. Example: Konekcija "Provider=SQLOLEDB.1;Initial Catalog=X" with Baza
		/// "srv" gives "Initial Catalog=X;Data Source=srv".
		/// </summary>
		public string ConnectionString
		{
			get
			{
				string konekcija = Konekcija;
				if (konekcija?.Length > 0)
				{
					if (konekcija.Contains("Provider=SQLOLEDB.1;"))
					{
						konekcija = konekcija.Replace("Provider=SQLOLEDB.1;", "");
					}

					if (konekcija.Contains("Data Source"))
					{
						return konekcija;
					}

					return konekcija + ";Data Source=" + Baza;
				}

				// When Konekcija is empty, a connection string is built only if Baza contains an
				// initial catalog. Otherwise the result is an empty string.
				if (Baza.ToLower().Contains("initial catalog="))
				{
					return "Data Source=" + Baza+";User ID=sa;Password=<password>";
				}
				else
				{
					return "";
				}
			}
		}

	}
}
