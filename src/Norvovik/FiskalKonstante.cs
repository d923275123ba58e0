/*
 * Constant software codes used for fiscalization, in three pairs (base, Pr and Maint), each with a
 * Demo counterpart. The class is internal, so only this assembly reads them. SoftwareCode and
 * SoftwareCodeDemo are the codes FiskalizacijaRacunVp requires of the register settings.
 */
using System.Windows.Forms;

namespace Norvovik
{
    /// <summary>
    /// Šifre softvera za fiskalizaciju.
    /// </summary>
    internal static class FiskalKonstante
    {
        public const string SoftwareCode         = "rb172cj201";
        public const string SoftwareCodeDemo     = "md094lw779";
        public const string SoftwarePrCode       = "SOFTWARE_PR_CODE";
        public const string SoftwarePrCodeDemo   = "SOFTWARE_PR_CODE_DEMO";
        public const string SoftwareMaintCode    = "SOFTWARE_MAINT_CODE";
        public const string SoftwareMaintCodeDemo = "SOFTWARE_MAINT_CODE_DEMO";
    }
}
