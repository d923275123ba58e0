namespace Norvovik.Util.Forme
{
    /// <summary>
    /// Slučaj PDV greške Poreske (PdvStatus.Odredi).
    /// </summary>
    public enum SlucajPdv
    {
        ProgramKasni,
        PoreskaKasni,
        RazlicitoPoKasama,
        IpakOdbijen
    }
}
