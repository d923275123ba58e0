/*
 * Element balance definicije bilansa (balances/balance u NORVOVIK_Bilans2011.xml), tip svojstva
 * Obrazac.BilansObr; proračun čita čvor direktno (klasa Bilans).
 */
namespace Norvovik.Bilans {

    public partial class balancesBalance {
    }
}
