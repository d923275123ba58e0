/*
 * Lists tax return kinds with display names. Values start at 1, and each alias repeats its
 * primary's value and display name.
 */
using System.ComponentModel.DataAnnotations;

namespace Norvovik.Util
{
	public enum TipPoreskePrijave
	{
		[Display(Name = "PDV Prijava")]
		PdvPrijava = 1,
		[Display(Name = "IOPPD Prijava")]
		IoppdPrijava,
		[Display(Name = "Finansijski Iskaz")]
		FinansijskiIskaz,
		[Display(Name = "PD Prijava Poreza Na Dobit")]
		PdPrijavaPorezaNaDobit,
		[Display(Name = "PDV Prijava")]
		PdvObrazac = PdvPrijava,
		[Display(Name = "IOPPD Prijava")]
		IOPPD = IoppdPrijava,
		[Display(Name = "PD Prijava Poreza Na Dobit")]
		Pd_Irms = PdPrijavaPorezaNaDobit
  }
}
