/*
 * Lists financial statement and tax form kinds, several alias names sharing one numeric value.
 */
using Norvovik.Util.Data;
using Norvovik.Util.Forme;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Norvovik.Util.Model
{
	public enum BilansTipEnum
	{
		BilansStanje,
		BilansUspeha,
		StatistickiAneks,
		TokoviGotovineDir,
		TokoviGotovineInd,
		BilansStanjeKonsolidovani,
		BilansUspehaKonsolidovani,
		ObracunAmortizacije,
		PromeneKapitala,
		/// <summary>
		/// Numbering jumps to 101 here, which keeps the tax forms apart from the implicitly
		/// numbered statements 0 through 8.
		/// </summary>
		PorezNaDobit = 101,
		PorezNaDobitPg = 102,
		// drugi nazivi istih obrazaca (Tip se čuva kao broj)
		ObrazacAmortizacije = ObracunAmortizacije,
		Pd = PorezNaDobit,
		PdObrazac = PorezNaDobit,
		PD_OPSTI = PorezNaDobit,
		PoreskiBilans = PorezNaDobit,
		Pg = PorezNaDobitPg,
		PdPg1 = PorezNaDobitPg,
		PdObrazacPg = PorezNaDobitPg,
		PD_PODACI_O_POSLOVANJU_U_GRUPI = PorezNaDobitPg,
		BilansObrazac = PorezNaDobitPg
	}
}
