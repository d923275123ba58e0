/*
 * Holds one tax line (base, rate and tax) and splits the tax into deductible and non-deductible
 * parts when Proc is set.
 */
namespace Norvovik.ViewModel;

using System.ComponentModel.DataAnnotations;

public class PoreziViewModel {
	private decimal _neOdbiProc;
	public decimal Osnovica { get; set; }
	public decimal Stopa { get; set; }
	public decimal Porez { get; set; }

	/// <summary>
	///     Ovde postaljamo procenat koji je neodbitni
	///     Ovde se racuna i Por Odbi
	/// </summary>
	[Display(Name = "Neodbiti porez Procenat")]
	public decimal Proc
	{
		get => _neOdbiProc;
		// Setting Proc recomputes from the current Porez, so Porez must be set first, and later
		// changes to Porez are not reflected. Porez 1,000 with Proc 20 gives PorNeOdbi 200 and
		// PorOdbi 800. Values above 100 reset Proc to 0; negative values are stored without
		// recomputing.
		set {
			if (value == _neOdbiProc) {
				return;
			}

			_neOdbiProc = value;

			if (value == 0) {
				PorNeOdbi = 0;
				PorOdbi = Porez;
				return;
			}

			if (value > 100) {
				PorNeOdbi = 0;
				PorOdbi = Porez;
				_neOdbiProc = 0;
				return;
			}

			if (value > 0) {
				PorNeOdbi = decimal.Round(Porez * (value / 100), 2);
				PorOdbi = Porez - PorNeOdbi;
			}
		}
	}

	public decimal PorOdbi { get; set; }
	public decimal PorNeOdbi { get; set; }
	public string Konto { get; set; }
	public string Tarifa { get; set; }
}
