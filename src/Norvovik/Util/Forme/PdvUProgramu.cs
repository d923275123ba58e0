namespace Norvovik.Util.Forme
{
    /// <summary>
    /// PDV status firme kako ga program vodi po kasama (PdvStatus.UProgramu).
    /// </summary>
    public enum PdvUProgramu
    {
        NijePostavljeno,
        NemaKasa,
        Obveznik,
        NijeObveznik,
        Razlicito
    }
}
