namespace Norvovik.Util {
	#region Prenos

	/// <summary>
	/// Koja akcija je u pitanju:
	/// 0 - ništa, 1 - progres, 2 - poruka, 3 - greška, 4 - kraj
	/// </summary>
	public enum ProgresAkcija {
		None,
		Progres,
		Poruka,
		Greska,
		Kraj
	}
	#endregion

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
		Nema = 3
	}
}
