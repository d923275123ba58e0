namespace Norvovik.Util {
	#region Prenos

	/// <summary>
	/// Koja akcija je u pitanju:
	/// 0 - ništa, 1 - progres, 2 - poruka, 3 - greška, 4 - kraj, 5 - početak
	/// Ostala imena su drugi nazivi istih akcija.
	/// </summary>
	public enum ProgresAkcija {
		None,
		Progres,
		Poruka,
		Greska,
		Kraj,
		Pocetak,
		Start = Pocetak,
		Postavi = Pocetak,
		Zavrseno = Kraj,
		Zavrsio = Kraj,
		Uradjeno = Kraj,
		End = Kraj,
		Ukupno = Kraj
	}
	#endregion

	public static class Konstante {
		/// <summary>Vrsta promjene izlaznog računa.</summary>
		public const int PR_IZLAZNI_RACUN = 229;

		/// <summary>Vrsta promjene profakture.</summary>
		public const int PR_PROFAKTURA = 224;

		/// <summary>Partner po šifri (@PartnerId), sa kolonama pod imenima modela Partneri.</summary>
		public const string PartnerById = "select *, NazivFirme as Naziv, Ulica as Adresa, RegBroj as Pdv, Partner2 as PartnerGk from Partneri where Partner = @PartnerId";
	}

	public enum NorvovikEventType {
		Information,
		Warning,
		Error
	}

	/// <summary>
	/// Vrsta konekcije na bazu.
	/// </summary>
	public enum TipKonekcije {
		SqlServer = 1,
		Access = 2,
		Nema = 3,
		SQLite = 4,
		// drugi nazivi za SQL Server
		SQLServer = SqlServer,
		Sql = SqlServer,
		SQL = SqlServer,
		MsSql = SqlServer,
		Glavna = SqlServer,
		Klasican = SqlServer,
		// drugi nazivi za Access (Jet/OleDb, #datum# u SQL-u)
		MSAccess = Access,
		Jet = Access,
		Oledb = Access,
		AccessDirekto = Access,
		Oblak = Access,
		Win = Access,
		Firebird = Access,
		NPG = Access
	}
}
