/*
 * Works out where the configuration files and databases live, builds connection strings for the
 * system database and the per-company working database, and loads company and year records from
 * the system database. GetNorvovikLokIni finds the local ini, maps a network drive when asked, and
 * derives the server ini path. GetAppTitle picks the ini section prefix. GetconStringSys and
 * GetconString then read those ini files and store connection strings and types in static fields
 * that later calls reuse. Firma and Godine rows are kept in static lists that are loaded only
 * while null. The class also checks a workstation licence over HTTP, creates the subscriber table
 * on first use, and writes Firma rows from DTOs.
 */
using System;
using Norvovik.Util.Sql;
using System.Text;
using System.IO;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using Norvovik.Util.Licenca;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.OleDb;
using Norvovik.Util.Forme;

namespace Norvovik.Util
{
	public class NorvovikSys
	{
		/// <summary>
		/// Current company; the FirmaP getter reloads it through GetFirmaPodaci when it is null or
		/// has a blank Pib.
		/// </summary>
		private static FirmaPodaci _firmaP;

		/// <summary>
		/// Filled by Otvori from the licence table: the Kljuc column on SQL Server, the first
		/// column under Access.
		/// </summary>
		public string RegKod;

		/// <summary>
		/// Section prefix cached by GetAppTitle on its first call; it is never cleared, so later
		/// changes to AppTitle or MultiUser do not reach it.
		/// </summary>
		private static string _sAppTitle;

		/// <summary>
		/// All Godine rows, ordered by Sifra and then by Godina descending; loaded once by
		/// GetGodine or GetGodineLista when null.
		/// </summary>
		private static List<Godine> _lGodine;

		/// <summary>
		/// Firma rows cached by GetFirmaPodaci; GetFirmaPodaciLista replaces them with active rows
		/// only.
		/// </summary>
		private static List<FirmaPodaci> _lFirmaPodaci;

		private static string _putBaze = @"c:\velritec";

		/// <summary>
		/// Replaced by GetNorvovikLokIni with PutBaze plus "\norvovik.ini". Several methods read
		/// this field directly, so they see this default until the local ini has been resolved.
		/// </summary>
		private static string _norvovikIni = @"c:\velritec\norvovik.ini";

		/// <summary>
		/// Empty means not yet resolved; the NorvovikLokIni getter fills it on first read.
		/// </summary>
		private static string _norvovikLokIni = string.Empty;

		private static string _sysBaza = "NorvovikSys";

		private static string _sysBazaServer = "local";

		private static string _conString = string.Empty;

		private static string _conStringSys = string.Empty;

		private static TipKonekcije _conTip = TipKonekcije.SqlServer;

		private static TipKonekcije _conTipSys = TipKonekcije.SqlServer;

		/// <summary>
		/// Once non-empty, this and _velriTecServer take precedence over the ImeBaze value in
		/// GetconString and GetOLEDbconString; the first call of those methods fills them from the
		/// ini.
		/// </summary>
		private static string _velriTecBaza = string.Empty;

		private static string _velriTecServer = string.Empty;

		/// <summary>
		/// Access connection strings are this prefix followed by "Data Source=" and a file path.
		/// </summary>
		private static string _konekcijaJet = "PROVIDER=Microsoft.Jet.OLEDB.4.0;Persist Security Info=False;";

		private static string _konekcijaSql = string.Empty;

		public static FirmaPodaci FirmaP
		{
			get
			{
				// The reload uses KnjStr, so KnjStr must be set before the first read. A reload is
				// attempted on every read until a record with a Pib is cached.
				if (_firmaP == null || String.IsNullOrWhiteSpace(_firmaP.Pib))
				{
					_firmaP = GetFirmaPodaci();
				}
				return _firmaP;
			}
			set
			{
				_firmaP = value;
			}
		}

		/// <summary>
		/// Set by GetconString when the Godine list of FirmaP has a row for the ini year; a
		/// non-empty Konekcija on it overrides the KonekcijaSQL value from the ini.
		/// </summary>
		public static Godine GodinaP
		{
			get;
			set;
		}

		public static string GodinaStr
		{
			get;
			set;
		}

		public static int GodinaInt
		{
			get
			{
				// An unset year falls back to the current year in invariant digits and is stored
				// in GodinaStr; non-numeric text in GodinaStr makes int.Parse throw
				// FormatException.
				if (String.IsNullOrEmpty(GodinaStr))
				{
					GodinaStr = DateTime.Today.Year.ToString(System.Globalization.CultureInfo.InvariantCulture);
				}
				return int.Parse(GodinaStr);
			}
		}

		public static string KnjStr
		{
			get;
			set;
		}

		public static string KonekcijaJet
		{
			get
			{
				return _konekcijaJet;
			}
		}

		public static string KonekcijaSql
		{
			get
			{
				// Computed once and then cached. The key is read from section AppTitle + "Baza"
				// without the per-user suffix from GetAppTitle. GetconStringSys also overwrites
				// this cache.
				if (String.IsNullOrEmpty(_konekcijaSql))
				{
					string strKon = Ini.GetINIValue(_norvovikIni, AppTitle + "Baza", "KonekcijaSQL");
					if (!String.IsNullOrEmpty(GodinaP?.Konekcija))
					{
						strKon = GodinaP.Konekcija;
					}
					_konekcijaSql = ParsirajKonString(strKon).ToString();
				}
				return _konekcijaSql;
			}
		}

		/// <summary>
		/// Set by GetFirmaPodaci(string) to whether the system database contains a table named Ini.
		/// </summary>
		public static bool IniKoristiSql
		{
			get;
			set;
		}

		public static string PutBaze
		{
			get
			{
				return _putBaze;
			}
			set
			{
				_putBaze = value;
			}
		}

		public static string NorvovikIni
		{
			get
			{
				// Because the field starts with a default path, this getter only resolves the path
				// after something has emptied it.
				if (String.IsNullOrEmpty(_norvovikIni))
				{
					_norvovikIni = GetNorvovikIni();
				}
				return _norvovikIni;
			}
			set
			{
				_norvovikIni = value;
			}
		}

		public static TipKonekcije conTip
		{
			get
			{
				return _conTip;
			}
			set
			{
				_conTip = value;
			}
		}

		public static TipKonekcije ConTipSys
		{
			get
			{
				return _conTipSys;
			}
			set
			{
				_conTipSys = value;
			}
		}

		public static string SysBaza
		{
			get
			{
				return _sysBaza;
			}
			set
			{
				_sysBaza = value;
			}
		}

		public static string SysBazaServer
		{
			get
			{
				return _sysBazaServer;
			}
			set
			{
				_sysBazaServer = value;
			}
		}

		public static string conString
		{
			get
			{
				return _conString;
			}
			set
			{
				_conString = value;
			}
		}

		public static string conStringSys
		{
			get
			{
				return _conStringSys;
			}
			set
			{
				_conStringSys = value;
			}
		}

		public static string VelriTecBaza
		{
			get
			{
				return _velriTecBaza;
			}
			set
			{
				// With a non-empty value, conString is rebuilt. GetconString already uses the new
				// catalog, and the name is then written as InitialCatalog for SQL Server or as
				// DataSource (a file path) for other types. Null or empty only stores the value
				// and leaves conString unchanged.
				_velriTecBaza = value;
				if (!String.IsNullOrEmpty(_velriTecBaza))
				{
					string s = GetconString();
					if (conTip == TipKonekcije.SqlServer)
					{
						SqlConnectionStringBuilder scs = new SqlConnectionStringBuilder(s);
						scs.InitialCatalog = _velriTecBaza;
						conString = scs.ConnectionString;
					}
					else
					{
						OleDbConnectionStringBuilder scs = new OleDbConnectionStringBuilder(s);
						scs.DataSource = _velriTecBaza;
						conString = scs.ConnectionString;
					}
				}
			}
		}

		public static string VelriTecServer
		{
			get
			{
				return _velriTecServer;
			}
			set
			{
				_velriTecServer = value;
			}
		}

		/// <summary>
		/// Drive letter of the server share, default "c"; GetNorvovikLokIni stores it in lower
		/// case.
		/// </summary>
		public static string SlovoServera
		{
			get;
			private set;
		} = "c";

		public static bool Mreza
		{
			get;
			private set;
		} = false;

		public static string NorvovikLokIni
		{
			get
			{
				if (string.IsNullOrEmpty(_norvovikLokIni))
				{
					_norvovikLokIni = GetNorvovikLokIni();
				}
				return _norvovikLokIni;
			}
		}

		/// <summary>
		/// Base for every ini section name; after GetAppTitle has cached its prefix, changing this
		/// value only affects code that reads AppTitle directly.
		/// </summary>
		public static string AppTitle
		{
			get;
			set;
		} = "Norvovik Pro";

		/// <summary>
		/// Probes three locations in a fixed order and uses the first match. When none exists, the
		/// ini path and both database paths are emptied. Every call repeats the whole resolution,
		/// including any drive mapping.
		/// </summary>
		public static string GetNorvovikLokIni()
		{
			string lokIni;
			if (Directory.Exists(@"c:\velritec"))
			{
				lokIni = @"c:\velritec\dldlokal.ini";
			}
			else if (Directory.Exists(@"c:\dldini"))
			{
				lokIni = @"c:\dldini\dldlokal.ini";
			}
			else if (File.Exists(@"c:\dldlokal.ini"))
			{
				lokIni = @"c:\dldlokal.ini";
			}
			else
			{
				lokIni = "";
				_putBaze = "";
				_norvovikIni = "";
			}
			object INIValue = Ini.GetINIValue(lokIni, "SERVER", "MultiUser");
			string strUserName = Environment.UserName;
			string sAppTitle;
			// Empty, "false" or "0" (any case) selects the shared section AppTitle + "SERVER". Any
			// other value selects a per-user section, e.g. "Norvovik Pro_user1_SERVER" for user
			// user1.
			if (INIValue == null || INIValue.ToString().Equals(string.Empty) || INIValue.ToString().ToLower().Equals("false") || INIValue.ToString().ToLower().Equals("0"))
			{
				sAppTitle = AppTitle + "SERVER";
			}
			else
			{
				sAppTitle = String.Format("{0}_{1}_SERVER", AppTitle, strUserName);
			}
			_putBaze = Ini.GetINIValue(lokIni, sAppTitle, "PutBaze");
			SlovoServera = Ini.GetINIValue(lokIni, sAppTitle, "SlovoServera");
			string strMreza = Ini.GetINIValue(lokIni, sAppTitle, "Mreza");
			string strImeServera = Ini.GetINIValue(lokIni, sAppTitle, "ImeServera");
			string imeSqlServera = Ini.GetINIValue(lokIni, sAppTitle, "ImeSQLServera");
			// Convert.ToBoolean accepts only "true" or "false" in any case, so a non-blank value
			// such as "1" throws FormatException.
			Mreza = !String.IsNullOrWhiteSpace(strMreza) && Convert.ToBoolean(strMreza);
			if (String.IsNullOrEmpty(SlovoServera))
			{
				SlovoServera = "c";
			}
			SlovoServera = SlovoServera.ToLower();
			// Mapping is tried only in network mode, with a server name, a drive other than c, and
			// a drive that is not mapped yet. A failure is shown to the user and startup
			// continues.
			if (Mreza && !String.IsNullOrEmpty(strImeServera) && !(SlovoServera.Equals("c")) && !NetworkDrive.IsDriveMapped(SlovoServera))
			{

				try
				{
					NetworkDrive.MapNetworkDrive(SlovoServera, strImeServera);
				}
				catch (Exception ex)
				{
					MsgBox.Greska("Nije moguće mapirati mrežni disk. Verovatno server nije dostupan", ex);
				}
				
			}
			// Example: PutBaze "s:\data" gives "s:\data\norvovik.ini"; an empty PutBaze gives
			// "\norvovik.ini".
			_norvovikIni = _putBaze + @"\norvovik.ini";
			return lokIni;
		}

		public static string GetGodinaIzInija()
		{
			string lokIni = NorvovikLokIni;
			// In multi-user mode GetAppTitle ends with an underscore, so the section becomes e.g.
			// "Norvovik Pro_user1_Baza", matching the per-user SERVER section.
			string sAppTitle = GetAppTitle() + "Baza";
			return Ini.GetINIValue(lokIni, sAppTitle, "Godina");
		}

		public static string GetKnjIzInija()
		{
			string lokIni = NorvovikLokIni;
			string sAppTitle = GetAppTitle() + "Baza";
			string strKnj = Ini.GetINIValue(lokIni, sAppTitle, "Knj");
			if (!String.IsNullOrEmpty(strKnj))
			{
				strKnj = strKnj.Trim().ToUpper();
			}
			return strKnj;
		}

		/// <summary>
		/// Stores both values in the static properties and returns them joined, e.g. "A1;2023". The
		/// Knj part is already trimmed and upper-cased.
		/// </summary>
		public static string GetKnjGodina()
		{
			string strKnj = GetKnjIzInija();
			KnjStr = strKnj;
			string strGod = GetGodinaIzInija();
			GodinaStr = strGod;
			return strKnj + ";" + strGod;
		}

		public static string GetAppTitle()
		{
			if (!String.IsNullOrEmpty(_sAppTitle))
			{
				return _sAppTitle;
			}
			_sAppTitle = AppTitle;
			object INIValue = Ini.GetINIValue(NorvovikLokIni, "SERVER", "MultiUser");
			string strUserName = Environment.UserName;
			// Same MultiUser rule as GetNorvovikLokIni, but the result gets a trailing underscore
			// so callers can append "Baza" or "SERVER".
			if (INIValue == null || INIValue.ToString().Equals(string.Empty) || INIValue.ToString().ToLower().Equals("false") || INIValue.ToString().ToLower().Equals("0"))
			{
				_sAppTitle = AppTitle;
			}
			else
			{
				_sAppTitle = _sAppTitle + "_" + strUserName + "_";
			}
			return _sAppTitle;
		}

		/// <summary>
		/// Runs the full local ini resolution only to return the derived server ini path.
		/// </summary>
		public static string GetNorvovikIni()
		{
			string s = GetNorvovikLokIni();
			return _norvovikIni;
		}

		/// <summary>
		/// Runs the full local ini resolution only to return PutBaze.
		/// </summary>
		public static string GetNorvovikPutBaze()
		{
			string s = GetNorvovikLokIni();
			return _putBaze;
		}

		public static string GetconStringSys()
		{
			_conTipSys = TipKonekcije.SqlServer;
			string lokIni = NorvovikLokIni;
			string sAppTitle = GetAppTitle() + "SERVER";
			_conTipSys = TipKonekcije.SqlServer;
			if (Ini.GetINIValue(lokIni, sAppTitle, "ImeSQLServera") == string.Empty)
			{
				_conTipSys = TipKonekcije.Access;
			}
			// The type that stays is decided by SisBaza alone: a value ending in .MDB means
			// Access, anything else means SQL Server.
			string strSysBaza = Ini.GetINIValue(_norvovikIni, AppTitle + "Baza", "SisBaza");
			if (strSysBaza.ToUpper().EndsWith(".MDB"))
			{
				_conTipSys = TipKonekcije.Access;
			}
			else
			{
				_conTipSys = TipKonekcije.SqlServer;
			}
			if (_conTipSys == TipKonekcije.Access)
			{
				_conStringSys = _konekcijaJet + "Data Source=" + strSysBaza;
			}
			else
			{
				// The parsed KonekcijaSQL is cached in _konekcijaSql before the server and catalog
				// are applied. SisBaza must look like "SRV1;Initial Catalog=NorvovikSys"; the 16
				// characters of "Initial Catalog=" are stripped, giving catalog NorvovikSys. A
				// value without a second part throws IndexOutOfRangeException.
				SqlConnectionStringBuilder scs = ParsirajKonString(Ini.GetINIValue(_norvovikIni, AppTitle + "Baza", "KonekcijaSQL"));
				_konekcijaSql = scs.ToString();
				string[] strBaza = strSysBaza.Split(';');
				scs.DataSource = strBaza[0];
				scs.InitialCatalog = strBaza[1].Remove(0, 16);
				_conStringSys = scs.ConnectionString;
			}
			return _conStringSys;
		}

		/// <summary>
		/// Reads ImeBaze, Knj and Godina from the local ini and updates GodinaStr and KnjStr
		/// without trimming. Reading FirmaP here can load the company from the system database, so
		/// the system ini settings must be usable.
		/// </summary>
		public static string GetconString()
		{
			string lokIni = NorvovikLokIni;
			string sAppTitle = GetAppTitle() + "Baza";
			string strBaza = Ini.GetINIValue(lokIni, sAppTitle, "ImeBaze");
			string strKnj = Ini.GetINIValue(lokIni, sAppTitle, "Knj");
			string strGod = Ini.GetINIValue(lokIni, sAppTitle, "Godina");
			GodinaStr = strGod;
			KnjStr = strKnj;
			if (FirmaP != null)
			{
				FirmaP.Godina = GodinaStr;
			}
			// This method only ever switches _conTip to Access; otherwise it keeps whatever value
			// was set earlier.
			if (strBaza.Equals(string.Empty))
			{
				_conTip = TipKonekcije.Access;
			}
			if (strBaza.ToUpper().Contains(".MDB"))
			{
				_conTip = TipKonekcije.Access;
			}
			if (_conTip == TipKonekcije.Access)
			{
				// Replaces the drive letter with the server drive, e.g. "c:\data\fin.mdb" with
				// SlovoServera "s" becomes "s:\data\fin.mdb". An empty ImeBaze reaches
				// Substring(0, 1) and throws ArgumentOutOfRangeException.
				if (!(strBaza.ToLower().Substring(0, 1).Equals(SlovoServera)))
				{
					strBaza = SlovoServera + strBaza.Substring(1, strBaza.Length - 1);
				}
				_conString = _konekcijaJet + "Data Source=" + strBaza;
			}
			else
			{
				// Unlike KonekcijaSql and GetconStringSys, this read goes through the NorvovikIni
				// property and the per-user section from GetAppTitle.
				string strKon = Ini.GetINIValue(NorvovikIni, GetAppTitle() + "Baza", "KonekcijaSQL");
				// When no year matches, the earlier GodinaP stays in force.
				Godine godPar = FirmaP?.GodineLista.FirstOrDefault(g => g.Godina == strGod);
				if (godPar != null)
				{
					GodinaP = godPar;
				}
				if (!String.IsNullOrEmpty(GodinaP?.Konekcija))
				{
					strKon = GodinaP.Konekcija;
				}
				SqlConnectionStringBuilder scs = ParsirajKonString(strKon);
				string[] strBazaArr = strBaza.Split(';');
				// The first call stores the server and catalog, so later changes to ImeBaze are
				// ignored until VelriTecServer or VelriTecBaza are set again.
				if (!_velriTecServer.Equals(string.Empty))
				{
					scs.DataSource = _velriTecServer;
				}
				else
				{
					scs.DataSource = strBazaArr[0];
					_velriTecServer = scs.DataSource;
				}
				if (!_velriTecBaza.Equals(string.Empty))
				{
					scs.InitialCatalog = _velriTecBaza;
				}
				else
				{
					// Example: ImeBaze "SRV1;Initial Catalog=Fin2023" gives catalog Fin2023.
					scs.InitialCatalog = strBazaArr[1].Remove(0, 16);
					_velriTecBaza = scs.InitialCatalog;
				}
				_conString = scs.ConnectionString;
			}
			// Only this method publishes the chosen type to NorvovikKonekcija.
			NorvovikKonekcija.ConTip = _conTip;
			return _conString;
		}
		public static string GetOLEDbconString()
		{
			string lokIni = NorvovikLokIni;
			string sAppTitle = GetAppTitle() + "Baza";
			string strBaza = Ini.GetINIValue(lokIni, sAppTitle, "ImeBaze");
			string strKnj = Ini.GetINIValue(lokIni, sAppTitle, "Knj");
			GodinaStr = Ini.GetINIValue(lokIni, sAppTitle, "Godina");
			KnjStr = strKnj;
			string konekcijaOleDb = "";
			if (strBaza.Equals(string.Empty))
			{
				_conTip = TipKonekcije.Access;
			}
			if (strBaza.ToUpper().EndsWith(".MDB"))
			{
				_conTip = TipKonekcije.Access;
			}
			if (_conTip == TipKonekcije.Access)
			{
				_conString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + strBaza;
			}
			else
			{
				// The OLE DB base comes from the "Konekcija" key of the local ini, not from
				// KonekcijaSQL in the server ini; the server and catalog are then applied with the
				// same caching as GetconString.
				OleDbConnectionStringBuilder scs = new OleDbConnectionStringBuilder(Ini.GetINIValue(lokIni, GetAppTitle() + "Baza", "Konekcija"));
				string[] strBazaArr = strBaza.Split(';');
				if (!_velriTecServer.Equals(string.Empty))
				{
					scs.DataSource = _velriTecServer;
				}
				else
				{
					scs.DataSource = strBazaArr[0];
					_velriTecServer = scs.DataSource;
				}
				if (!_velriTecBaza.Equals(string.Empty))
				{
					scs.Add("Initial Catalog", _velriTecBaza);
				}
				else
				{
					scs.Add("Initial Catalog", strBazaArr[1].Remove(0, 16));
					_velriTecBaza = strBazaArr[1].Remove(0, 16);
				}
				konekcijaOleDb = scs.ConnectionString;
			}
			return konekcijaOleDb;
		}

		/// <summary>
		/// Converts a SQL Server connection string or an Access path into an OLE DB string, and
		/// sets _conTip as a side effect according to the .MDB suffix.
		/// </summary>
		public static string GetOLEDbconString(string sqlkonekcija)
		{
			string sqlkon = sqlkonekcija;
			string konekcijaOleDb = "";
			if (sqlkon.Equals(string.Empty))
			{
				_conTip = TipKonekcije.Access;
			}
			if (sqlkon.ToUpper().EndsWith(".MDB"))
			{
				_conTip = TipKonekcije.Access;
			}
			else
			{
				_conTip = TipKonekcije.SqlServer;
			}
			if (_conTip == TipKonekcije.Access)
			{
				// A string that is already a Jet connection string is normalised through the
				// builder; anything else is treated as a file path, e.g. "d:\x\a.mdb" becomes
				// "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=d:\x\a.mdb".
				if (sqlkon.ToUpper().StartsWith("PROVIDER=MICROSOFT.JET.OLEDB.4.0;"))
				{
					OleDbConnectionStringBuilder scs = new OleDbConnectionStringBuilder(sqlkon);
					scs.Provider = "Microsoft.Jet.OLEDB.4.0";
					scs.DataSource = scs.DataSource;
					konekcijaOleDb = scs.ConnectionString;
				}
				else
				{
					konekcijaOleDb = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + sqlkon;
				}
			}
			else
			{
				SqlConnectionStringBuilder sqlscs = new SqlConnectionStringBuilder(sqlkonekcija);
				// A plain builder: Mono's OleDbConnectionStringBuilder throws "OleDb is not implemented".
				System.Data.Common.DbConnectionStringBuilder scs = new System.Data.Common.DbConnectionStringBuilder();
				scs["Provider"] = "SQLOLEDB.1";
				scs["Data Source"] = sqlscs.DataSource;
				scs.Add("Initial Catalog", sqlscs.InitialCatalog);
				// Only the server, catalog, authentication and Persist Security Info are carried
				// over. Integrated security is written as SSPI, and the user and password only
				// when they are non-empty.
				if (sqlscs.IntegratedSecurity)
				{
					scs.Add("Integrated Security", "SSPI");
				}
				if (!sqlscs.UserID.Equals(string.Empty))
				{
					scs.Add("User ID", sqlscs.UserID);
				}
				if (!sqlscs.Password.Equals(string.Empty))
				{
					scs.Add("Password", sqlscs.Password);
				}
				scs["Persist Security Info"] = sqlscs.PersistSecurityInfo;
				konekcijaOleDb = scs.ConnectionString;
			}
			return konekcijaOleDb;
		}

		/// <summary>
		/// Builds conString lazily, then opens and closes the connection to check the server is
		/// reachable. The connection is returned closed, so callers must open it again; a
		/// SqlException reaches the caller.
		/// </summary>
		public static SqlConnection GetVelriTecConnection()
		{
			if (conString.Equals(string.Empty))
			{
				GetconString();
			}
			SqlConnection con = new SqlConnection(conString);
			try
			{
				con.Open();
				con.Close();
				return con;
			}
			catch (SqlException sEx)
			{
				throw sEx;
			}
		}

		/// <summary>
		/// Recomputes the system connection string on every call, then tests it the same way and
		/// returns the connection closed.
		/// </summary>
		public static SqlConnection GetNorvovikSysConnection()
		{
			SqlConnection conSis = new SqlConnection(GetconStringSys());
			try
			{
				conSis.Open();
				conSis.Close();
				return conSis;
			}
			catch (SqlException sEx)
			{
				throw sEx;
			}
		}

		/// <summary>
		/// Splits on ';' and matches only the keys below by case-insensitive prefix, so other keys
		/// such as Provider or Connect Timeout are dropped. Values keep their original case, and
		/// spaces around '=' prevent a match. Example: "Data Source=SRV1;Initial
		/// Catalog=Fin;Integrated Security=True" gives server SRV1, catalog Fin and integrated
		/// security. An empty input becomes integrated security.
		/// </summary>
		public static SqlConnectionStringBuilder ParsirajKonString(string strKonekcija)
		{
			SqlConnectionStringBuilder scs = new SqlConnectionStringBuilder();
			if (strKonekcija.Equals(string.Empty))
			{
				strKonekcija = "Integrated Security=SSPI;Persist Security Info=False";
			}
			string[] part = strKonekcija.Split(';');
			foreach (string s in part)
			{
				if (s.Equals(string.Empty))
				{
					continue;
				}
				if (s.ToUpper().StartsWith("DATA SOURCE="))
				{
					scs.DataSource = s.Remove(0, 12);
					continue;
				}
				if (s.ToUpper().StartsWith("INITIAL CATALOG="))
				{
					scs.InitialCatalog = s.Remove(0, 16);
					continue;
				}
				if (s.ToUpper().Equals("INTEGRATED SECURITY=SSPI") || s.ToUpper().Equals("INTEGRATED SECURITY=TRUE"))
				{
					scs.IntegratedSecurity = true;
					continue;
				}
				if (s.ToUpper().Equals("PERSIST SECURITY INFO=FALSE"))
				{
					scs.PersistSecurityInfo = false;
					continue;
				}
				if (s.ToUpper().Equals("PERSIST SECURITY INFO=TRUE"))
				{
					scs.PersistSecurityInfo = true;
					continue;
				}
				if (s.ToUpper().StartsWith("USER ID="))
				{
					scs.UserID = s.Remove(0, 8);
					continue;
				}
				if (s.ToUpper().StartsWith("PASSWORD="))
				{
					scs.Password = s.Remove(0, 9);
				}
			}
			return scs;
		}

		public static FirmaPodaci GetFirmaPodaci()
		{
			// A null KnjStr makes the overload throw NullReferenceException at ToUpper.
			return GetFirmaPodaci(KnjStr);
		}
		public static FirmaPodaci GetFirmaPodaci(string strKnj)
		{
			// Codes are compared in upper case. A match gets its year list, becomes the cached
			// _firmaP and updates KnjStr. With no match, an empty FirmaPodaci is returned and
			// _firmaP is left as it was.
			strKnj = strKnj.ToUpper();
			using (IDbConnection idbCon = NorvovikKonekcija.GetOpenConnection(GetconStringSys()))
			{
				IniKoristiSql = NorvovikKonekcija.TabelaPostoji("Ini", idbCon, _conTipSys);
				var p = new
				{
					@Sifra = strKnj
				};
				FirmaPodaci firP = new FirmaPodaci { Sifra = strKnj };
				if (_lFirmaPodaci == null)
				{
					// The aliases map RegBroj and Firma onto the Pdv and Naziv properties. This
					// first load includes inactive firms; after GetFirmaPodaciLista runs, the
					// shared cache holds active firms only.
					_lFirmaPodaci = idbCon.Query<FirmaPodaci>("Select *, RegBroj as Pdv, Firma AS Naziv from Firma Order By Sifra", p).ToList();
				}

				FirmaPodaci fp = _lFirmaPodaci.FirstOrDefault(o => o.Sifra.ToUpper() == strKnj);
				if (fp != null)
				{
					fp.Godina = GodinaStr;
					fp.GodineLista = GetGodineLista(fp.Sifra);
					fp.Godina = GodinaStr;
					fp.Sifra = fp.Sifra.ToUpper();
					KnjStr = fp.Sifra.ToUpper();
					_firmaP = fp;
					return fp;
				}
				else
				{
					return new FirmaPodaci();
				}
			}
		}

		public static List<FirmaPodaci> GetFirmaPodaciLista()
		{
			using (IDbConnection idbCon = NorvovikKonekcija.GetOpenConnection(GetconStringSys()))
			{
				// Reloads every time and replaces the shared cache, attaching upper-cased codes
				// and year lists to each firm.
				_lFirmaPodaci = idbCon.Query<FirmaPodaci>("Select *, Firma AS Naziv, RegBroj as Pdv from Firma Where Aktivno <> 0 Order By Sifra", new { }).ToList<FirmaPodaci>();
				foreach(FirmaPodaci fp in _lFirmaPodaci)
				{
					fp.Godina = GodinaStr;
					fp.Sifra = fp.Sifra.ToUpper();
					fp.GodineLista = GetGodineLista(fp.Sifra);

				}

				return _lFirmaPodaci;
			}
		}

		public static List<FirmaDto> GetFirmaDtoLista()
		{
			using (IDbConnection idbCon = NorvovikKonekcija.GetOpenConnection(GetconStringSys()))
			{
				// Not cached. Id is aliased to NorvovikId, and each year becomes a GodinaDto with
				// Id 0. A year text that is not a number makes short.Parse throw.
				List<FirmaDto> firmeList = idbCon.Query<FirmaDto>("Select *, Firma AS Naziv, RegBroj as Pdv, Id as NorvovikId from Firma Where Aktivno <> 0 Order By Sifra", new { }).ToList<FirmaDto>();

				foreach (FirmaDto f in firmeList)
				{
					f.Sifra = f.Sifra.ToUpper();
					List <GodinaDto> lgd = GetGodineLista(f.Sifra).Select(g => (new GodinaDto { Id = 0, Baza = g.Baza, Godina = short.Parse(g.Godina) })).ToList<GodinaDto>();
					f.Godine = lgd;
				}
				return firmeList;
			}
		}

		/// <summary>
		/// Shows the company picker. Only on OK with a selection are KnjStr and GodinaStr updated;
		/// otherwise null is returned. FirmaP is not changed here.
		/// </summary>
		public static FirmaPodaci FirmaIzborKnj()
		{
			try
			{
				frmKnj f = new frmKnj();
				FirmaPodaci fp = null;
				f.Prikaz();
				if (f.DialogResult == DialogResult.OK && f.FirmaPod != null)
				{
					fp = f.FirmaPod;
					KnjStr = fp.Sifra.ToUpper();
					GodinaStr = f.Godina.Godina;
				}
				f.Dispose();
				return fp;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Shows the year picker for the upper-cased code, then takes the chosen year and code into
		/// GodinaStr and KnjStr.
		/// </summary>
		public static Godine GodineIzbor(string strKnj)
		{
			try
			{
				strKnj = strKnj.ToUpper();
				frmGodine f = new frmGodine();
				f.Prikaz(strKnj);
				GodinaStr = f.Godina.Godina;
				KnjStr = strKnj;
				return f.Godina;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Uses the conStringSys field as it stands, so GetconStringSys must have run first; a
		/// ".MDB" in it selects Access column types. On first use this creates NorvovikKorisnik,
		/// adds three columns to Firma, inserts one inactive row and stamps every Firma row with
		/// its Id. A failure in that first-use setup is rethrown, while a failure in the fallback
		/// setup below returns null.
		/// </summary>
		public static NorvovikKorisnikDto GetPretplatnik(NorvovikKorisnikDto pretplata)
		{
			string strCon = conStringSys;
			TipKonekcije tipCon = TipKonekcije.SqlServer;
			string strAlter = @"ALTER TABLE dbo.Firma ADD NorvovikFirmaId bigint not null DEFAULT (0), RedGuid nvarchar(40) null, NorvovikKorisnikId nvarchar(40) null ";
			if (strCon.ToUpper().Contains(".MDB"))
			{
				tipCon = TipKonekcije.Access;
				strAlter = @"ALTER TABLE Firma ADD NorvovikFirmaId DECIMAL(18,0) NULL, RedGuid nvarchar(40) NULL, NorvovikKorisnikId nvarchar(40) NULL ";
			}
			using (IDbConnection idbCon = NorvovikKonekcija.GetOpenConnection(strCon))
			{
				if (!NorvovikKonekcija.TabelaPostoji("NorvovikKorisnik", idbCon, tipCon))
				{
					if (String.IsNullOrEmpty(pretplata.Id))
					{
						// Format "D" gives 36 characters with hyphens, which fits the nvarchar(40)
						// key.
						pretplata.Id = Guid.NewGuid().ToString("D");
					}
					try
					{
						var olderId = new
						{
							@id = pretplata.Id,
							@naziv = pretplata.Naziv,
							@sifra = pretplata.Sifra
						};
						idbCon.Execute(@"CREATE TABLE NorvovikKorisnik (Id nvarchar(40) not null, Naziv nvarchar(250), Sifra nvarchar(10), Aktiviran bit null, CONSTRAINT PK_NorvovikKorisnik_Id PRIMARY KEY (Id)) ");
						idbCon.Execute(strAlter);
						if (tipCon == TipKonekcije.Access)
						{
							strAlter = @"UPDATE Firma SET NorvovikFirmaId = 0";
						}
						idbCon.Execute("INSERT INTO NorvovikKorisnik (Id, Naziv, Sifra, Aktiviran) values (@id, @naziv, @sifra, 0)", olderId);
						idbCon.Execute("UPDATE Firma set NorvovikKorisnikId = @id", new { @id = pretplata.Id });
					}
					catch (Exception ex)
					{
						Console.WriteLine(ex);
						throw;
					}
				}
				NorvovikKorisnikDto pretplatnik = idbCon.Query<NorvovikKorisnikDto>("Select top 1 * from NorvovikKorisnik").FirstOrDefault();
				if (pretplatnik == null && !NorvovikKonekcija.PoljePostoji("NorvovikFirmaId", "Firma", strCon))
				{
					try
					{

						idbCon.Execute(strAlter);
						if (tipCon == TipKonekcije.Access)
						{
							strAlter = @"UPDATE Firma SET NorvovikFirmaId = 0";
						}
						var olderId = new
						{
							@id = pretplata.Id,
							@naziv = pretplata.Naziv,
							@sifra = pretplata.Sifra
						};
						idbCon.Execute("INSERT INTO NorvovikKorisnik (Id, Naziv, Sifra, Aktiviran) values (@id, @naziv, @sifra, 0)", olderId);
						idbCon.Execute("UPDATE Firma set NorvovikKorisnikId = @id", new { @id = pretplata.Id });

					}
					catch (Exception ex)
					{
						Console.WriteLine(ex);
						return null;
					}
				}
				if (pretplatnik != null)
				{
					// Only active firms with at least one year of 2014 or later are attached; a
					// firm with only 2012 and 2013 is left out. A firm without its own subscriber
					// id takes the Id of the stored subscriber row.
					List <FirmaDto> fdl= GetFirmaDtoLista().Where(f => f.Godine.Any(g => g.Godina >=2014)).ToList();

					foreach (var fd in fdl)
					{
						FirmaDto fok = new FirmaDto
						{
							NorvovikFirmaId = fd.NorvovikFirmaId,
							Sifra = fd.Sifra,
							Naziv = fd.Naziv,
							Adresa = fd.Adresa,
							NorvovikKorisnikId = fd.NorvovikKorisnikId ?? pretplatnik.Id,
							Direktor = fd.Direktor,
							Email = fd.Email,
							Mesto = fd.Mesto,
							Pib = fd.Pib,
							Pdv = fd.Pdv,
							PibRadnika = fd.PibRadnika,
							Telefon = fd.Telefon,
							Fax = fd.Fax,
							ZiroRacun = fd.ZiroRacun,
							Banka = fd.Banka,
							Ime = fd.Ime,
							NorvovikId = fd.NorvovikId,
							Konfiguracija = fd.Konfiguracija,
							SifraDelatnosti = fd.SifraDelatnosti,
							Godine = fd.Godine,
							RedGuid = fd.RedGuid
						};
						pretplatnik.Firme.Add(fok);
					}
				}
				return pretplatnik;
			}
		}
		/// <summary>
		/// The stored Sifra is compared without upper-casing, so rows saved with lower-case codes
		/// never match. A copy is returned so callers can change it without touching the cache.
		/// </summary>
		public static Godine GetGodine(string strKnj, string strGodina)
		{
			strKnj = strKnj.ToUpper();
			if (_lGodine == null)
			{
				using (IDbConnection idbCon = NorvovikKonekcija.GetOpenConnection(conStringSys))
				{
					_lGodine = idbCon.Query<Godine>("Select * from Godine Order By Sifra, Godina desc", new { }).ToList<Godine>();
				}

			}
			if (_lGodine != null)
			{
				return _lGodine.Where(godine => godine.Sifra.Equals(strKnj)).Where(godine => godine.Godina.Equals(strGodina)).Select(godine => new Godine
				{
					Godina = godine.Godina,
					Sifra = godine.Sifra.ToUpper(),
					Konekcija = godine.Konekcija,
					Baza = godine.Baza
				}).FirstOrDefault();
			}

			return null;
		}

		/// <summary>
		/// Trims and upper-cases the code, and returns copies in the cached order (newest year
		/// first), or an empty list.
		/// </summary>
		public static List<Godine> GetGodineLista(string strKnj)
		{
			strKnj = strKnj.ToUpper().Trim();
			if(_lGodine == null)
			{
				using (IDbConnection idbCon = NorvovikKonekcija.GetOpenConnection(conStringSys))
				{
					_lGodine = idbCon.Query<Godine>("Select * from Godine Order By Sifra, Godina desc", new { }).ToList<Godine>();
				}
				
			}
			if(_lGodine != null)
			{
				return _lGodine.Where(godine => godine.Sifra.Equals(strKnj)).Select(godine => new Godine
				{
					Baza = godine.Baza,
					Godina = godine.Godina,
					Sifra = godine.Sifra.ToUpper(),
					Konekcija = godine.Konekcija
				}).ToList<Godine>();
			}
			
	
			return new List<Godine>();

		}

		/// <summary>
		/// Copies a Firma DataRow into FirmaP, whose getter may load the company first. Pecat is
		/// optional; any other column missing from the row throws ArgumentException.
		/// </summary>
		private static void UcitajRedFirma(DataRow red)
		{
			FirmaP.Sifra = red["Sifra"].ToString();
			FirmaP.Naziv = red["Firma"].ToString();
			FirmaP.Ime = red["Ime"].ToString();
			FirmaP.Mesto = red["Mesto"].ToString();
			FirmaP.Adresa = red["Adresa"].ToString();
			FirmaP.Telefon = red["Telefon"].ToString();
			FirmaP.Fax = red["Fax"].ToString();
			FirmaP.Pib = red["Pib"].ToString();
			FirmaP.Pdv = red["Pdv"].ToString();
			FirmaP.ZiroRacun = red["ZiroRacun"].ToString();
			FirmaP.Banka = red["Banka"].ToString();
			FirmaP.ZiroRacun1 = red["ZiroRacun1"].ToString();
			FirmaP.Banka1 = red["Banka1"].ToString();
			FirmaP.Slika = red["Slika"].ToString();
			FirmaP.SifraDelatnosti = red["SifraDelatnosti"].ToString();
			if (red.Table.Columns.Contains("Pecat"))
			{
				FirmaP.Pecat = red["Pecat"].ToString();
			}
			FirmaP.Godina = GodinaStr;
			FirmaP.GodineLista = GetGodineLista(FirmaP.Sifra);

		}

		/// <summary>
		/// Besides filling the year object, this also makes its code the current KnjStr.
		/// </summary>
		private static void UcitajRedGodina(DataRow red, Godine GodinePar)
		{
			GodinePar.Sifra = red["Sifra"].ToString();
			GodinePar.Godina = red["Godina"].ToString();
			GodinePar.Baza = red["Baza"].ToString();
			KnjStr = GodinePar.Sifra;
		}

		public string Otvori(string verzija)
		{
			string regKod = null;
			string wstation = string.Empty;
			string program = "Norvovik Pro";

			if (verzija.Equals(String.Empty))
			{
				verzija = "VELRITEC";
			}

			// A name ending in four digits loses its last five characters (separator plus digits),
			// e.g. "DLDFIN_1234" becomes "DLDFIN". An unknown name keeps the default program.
			if (NorvovikStr.IsNumeric(NorvovikStr.Right(verzija, 4)))
			{
				verzija = NorvovikStr.Left(verzija, verzija.Length - 5);
			}

			switch (verzija)
			{
				case "VELRITEC":
					program = "Norvovik Pro";
					break;
				case "DLDBOF":
					program = "Norvovik Bof";
					break;
				case "DLDFIN":
					program = "Norvovik Fin";
					break;
				case "PLATEH":
					program = "PlateHit";
					break;
				case "PLATE":
					program = "Plate";
					break;
			}

			// Sets _conTipSys, which picks the branch below.
			GetconStringSys();

			if (_conTipSys == TipKonekcije.Access)
			{
				OleDbConnection conPro = new OleDbConnection(conStringSys);
				try
				{
					conPro.Open();
				}
				catch (Exception)
				{
					return string.Empty;
				}
				string wstationNew = Environment.MachineName;
				// OleDb binds ? parameters by position, so the Wstation and Program parameters
				// must stay in this order. The workstation here is the machine name.
				string sqlUi = "Select * from norvovik_licence Where Wstation = ? and Program = ?";
				OleDbCommand comPro = new OleDbCommand(sqlUi, conPro);
				comPro.Parameters.AddWithValue("@Wstation", wstationNew);
				comPro.Parameters.AddWithValue("@Program", program);
				OleDbDataReader reader1 = null;
				try
				{
					reader1 = comPro.ExecuteReader();
				}
				catch (Exception)
				{
					return "";
				}
				if (reader1.HasRows)
				{
					// The first column of every row is appended to the code. RegKod ends up with
					// the value from the last row read.
					while (reader1.Read())
					{
						wstation += reader1.GetString(0);
						RegKod = reader1.GetString(0);
					}
				}
				conPro.Close();
				reader1.Close();
				comPro.Dispose();
				conPro.Dispose();
			}
			else
			{
				SqlConnection conPro = new SqlConnection(conStringSys);
				try
				{
					conPro.Open();
				}
				catch (Exception)
				{
					return string.Empty;
				}
				// On SQL Server the workstation id of the connection is used instead of the
				// machine name.
				string wstationNew = conPro.WorkstationId;
				string sqlUi = "Select Code, Kljuc from norvovik_licence Where Wstation = @Wstation and Program = @Program";
				SqlCommand comPro = new SqlCommand(sqlUi, conPro);
				comPro.Parameters.AddWithValue("@Wstation", wstationNew);
				comPro.Parameters.AddWithValue("@Program", program);
				SqlDataReader reader1 = null;
				try
				{
					reader1 = comPro.ExecuteReader();
				}
				catch (Exception)
				{
					return "";
				}
				if (reader1.HasRows)
				{
					while (reader1.Read())
					{
						wstation += reader1.GetString(0);
						RegKod = reader1.GetString(1);
					}
				}
				else
				{
					RegKod = string.Empty;
				}
				conPro.Close();
				reader1.Close();
				comPro.Dispose();
				conPro.Dispose();
			}
			// The code built from the licence rows is what gets validated and returned. Any
			// failure to open, query or validate gives an empty string.
			wstation = (wstation ?? "").Trim();
			regKod = wstation;
			if (!ValidateLicence(regKod))
			{
				return "";
			}

			return regKod;
		}

		/// <summary>
		/// Sends a GET request; only a non-empty response that starts with "1" counts as valid. Any
		/// network error counts as invalid.
		/// </summary>
		private bool ValidateLicence(string sCode)
		{
			string strUrl = Opcije.NorvovikLicencaServer + "/data2/validate.aspx?scode=" + sCode + "&skljuc=" + sCode;
			WebClient wc = new WebClient();
			string sVerOd = null;
			try
			{
				sVerOd = wc.DownloadString(strUrl);
				wc.Dispose();
			}
			catch (Exception)
			{
				return false;
			}

			if (String.IsNullOrEmpty(sVerOd))
			{
				return false;
			}
			if (sVerOd.StartsWith("1"))
			{
				return true;
			}
			else
			{
				return false;
			}


		}

		/// <summary>
		/// Returns the server's text, or a fixed error message on failure; callers can only tell
		/// the two apart by that text.
		/// </summary>
		private string IdiKodMaxa(object sKodPr)
		{
			WebClient wc = new WebClient();
			string strKodPr = sKodPr.ToString();
			string strUrl = "http://code-service.example/servis/getCode.php?kod=" + strKodPr;
			try
			{
				string odg = wc.DownloadString(strUrl);
				wc.Dispose();
				return odg;
			}
			catch (Exception)
			{
				return "Zahtevani ključ nije dobijen od servera";
			}
		}

		/// <summary>
		/// Encrypts the input with RijndaelEnhanced using the fixed key, IV and settings below,
		/// then returns the uppercase MD5 hex of the encrypted text.
		/// </summary>
		public static string GetCode(string kod)
		{
			string sKlj = "<ENCRYPTION_KEY>";
			string sIvKod = "abcdefghijklmnop";
			string sUlaz = kod;
			RijndaelEnhanced rijndael = new RijndaelEnhanced(sKlj, sIvKod, -1, 0, 128, "MD5");

			string aEncr = rijndael.Encrypt(sUlaz);

			var simpleAES = Md5(aEncr);

			return simpleAES;

		}

		public static string Md5(string password)
		{
			// Encoding.Default is the system code page on .NET Framework, so hashes of non-ASCII
			// text can differ between machines.
			var textBytes = Encoding.Default.GetBytes(password);
			try
			{
				MD5CryptoServiceProvider cryptHandler = new MD5CryptoServiceProvider();
				byte[] hash = cryptHandler.ComputeHash(textBytes);
				string ret = "";
				foreach (byte a in hash)
				{
					// Pads single-digit bytes so every byte gives two characters, e.g. 0x0A
					// becomes "0a". The result is 32 hex characters, upper-cased at the end.
					if (a < 16)
						ret += "0" + a.ToString("x");
					else
						ret += a.ToString("x");
				}
				return ret.ToUpper();
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Produces the same uppercase 32-character hex as Md5, using the "X2" format.
		/// </summary>
		private static string GetMd5(string input)
		{
			var md5 = MD5.Create();

			var data = md5.ComputeHash(Encoding.Default.GetBytes(input));

			var sb = new StringBuilder();

			for (int i = 0; i < data.Length; i++)
			{

				sb.Append(data[i].ToString("X2"));
			}

			return sb.ToString();
		}

		/// <summary>
		/// Lowercase hex with two characters per byte, e.g. {0x0A, 0xFF} gives "0aff".
		/// </summary>
		private static string Bin2Hex(byte[] bin)
		{
			StringBuilder sb = new StringBuilder(bin.Length * 2);

			foreach (byte b in bin)
			{

				sb.Append(b.ToString("x").PadLeft(2, '0'));
			}

			return sb.ToString();
		}

		public static void CreateFirme(IEnumerable<FirmaDto> firme)
		{
			using (IDbConnection idbCon = NorvovikKonekcija.GetOpenConnection(conStringSys))
			{
				// IDENTITY_INSERT lets the explicit Id values from NorvovikId be stored. It is
				// scoped to the session, so every insert must run on this same connection.
				idbCon.Execute("SET IDENTITY_INSERT Firma ON");
				foreach (FirmaDto f in firme)
				{
					// Each row is built as literal SQL through Fld; NorvovikId goes in without
					// quotes as a number. Some fields are cut to the lengths given to Fld.
					string sSql = "insert into Firma ([Id], [Sifra], [Firma], [Ime], [Mesto], [Adresa], [Telefon], [Fax], [Pib], [RegBroj], [ZiroRacun], [Banka], [ZiroRacun1], [Banka1], [ZiroRacun2], [Banka2], [SifraDelatnosti], [Direktor], [PibRadnika], [Email], [Registracija]) " +
						String.Format("values ({0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9}, {10}, {11}, ", f.NorvovikId, Fld(f.Sifra),
						Fld(f.Naziv), Fld(f.Ime), Fld(f.Mesto, 20), Fld(f.Adresa, 50), Fld(f.Telefon), Fld(f.Fax), Fld(f.Pib), Fld(f.Pdv), Fld(f.ZiroRacun), Fld(f.Banka)) +
						Fld(f.ZiroRacun1, 22) + ", " + Fld(f.Banka1, 30) + ", " + Fld(f.ZiroRacun2, 22) + ", " + Fld(f.Banka2, 30) + ", " +
						Fld(f.SifraDelatnosti, 6) + ", " + Fld(f.Direktor) + ", " + Fld(f.PibRadnika, 13) + ", " +
						Fld(f.Email, 100) + ", " + Fld(f.Registracija, 15) + ")";

					idbCon.Execute(sSql);
				}

				idbCon.Execute("SET IDENTITY_INSERT Firma OFF");
			}
		}
		/// <summary>
		/// Null or empty gives the SQL keyword null. Single quotes become spaces, and a positive
		/// duzina truncates the value, e.g. Fld("ab'cdef", 4) gives "'ab c'".
		/// </summary>
		private static string Fld(string field, int duzina = 0)
		{
			if (String.IsNullOrEmpty(field))
			{
				return "null";
			}
			field = field.Replace("'", " ");
			if (duzina > 0 && field.Length > duzina)
			{
				string s = field.Substring(0, duzina);
				return "'" + s + "'";
			}
			else
			{
				return "'" + field + "'";
			}
		}

		/// <summary>
		/// Updates each firm by Sifra and takes the subscriber id from the first DTO. The single
		/// subscriber row is then activated, and its Id is renamed when it differs. An empty
		/// sequence changes nothing.
		/// </summary>
		public static void AzurirajFirme(IEnumerable<FirmaDto> firme)
		{
			string strCon = conStringSys;
			string norvovikKorisnikId = "";

			using (IDbConnection idbCon = NorvovikKonekcija.GetOpenConnection(strCon))
			{
				bool first = true;
				foreach (FirmaDto f in firme)
				{
					if (first)
					{
						norvovikKorisnikId = f.NorvovikKorisnikId;
					}
					first = false;
					var firm = new
					{
						@NorvovikFirmaId = f.NorvovikFirmaId,
						@NorvovikKorisnikId = f.NorvovikKorisnikId,
						@RedGuid = f.RedGuid,
						@Sifra = f.Sifra
					};

					idbCon.Execute("UPDATE Firma set NorvovikFirmaId = @NorvovikFirmaId, NorvovikKorisnikId = @NorvovikKorisnikId, RedGuid = @RedGuid Where Sifra = @Sifra", firm);
				}
				if (!String.IsNullOrEmpty(norvovikKorisnikId))
				{
					NorvovikKorisnikDto pre = idbCon.Query<NorvovikKorisnikDto>("select * from NorvovikKorisnik").FirstOrDefault();
					if (pre != null)
					{
						if (pre.Id != norvovikKorisnikId)
						{

							idbCon.Execute("UPDATE NorvovikKorisnik set Id = @noviId, Aktiviran = 1 Where Id = @id", new { @noviId = norvovikKorisnikId, @id = pre.Id });
						}
						else
						{
							idbCon.Execute("UPDATE NorvovikKorisnik set Aktiviran = 1 Where Id = @id", new { @id = norvovikKorisnikId });
						}
					}
				}
			}
		}

		/// <summary>
		/// Marks every NorvovikKorisnik row as activated.
		/// </summary>
		public static void AzurirajFirmedDuplikat(string dldkorId)
		{
			using (IDbConnection idbCon = NorvovikKonekcija.GetOpenConnection(conStringSys))
			{
				idbCon.Execute("UPDATE NorvovikKorisnik set Aktiviran = 1");
			}
		}

		/// <summary>
		/// Removes each invalid file-name character rather than replacing it, e.g. "a:b?.txt"
		/// becomes "ab.txt". A null name throws.
		/// </summary>
		public static string SanitizeFileName(string fileName)
		{
			foreach (char c in System.IO.Path.GetInvalidFileNameChars())
			{
				fileName = fileName.Replace(c.ToString(), "");
			}
			return fileName;
		}
	}
}
