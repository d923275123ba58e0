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
		PorezNaDobit = 101,
		PorezNaDobitPg = 102
	}
}
