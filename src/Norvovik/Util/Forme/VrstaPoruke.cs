namespace Norvovik.Util.Forme
{
    /// <summary>
    /// Vrsta poruke u prozoru greške: određuje ikonu. Info i Upz su kraći nazivi istih vrsta.
    /// </summary>
    public enum VrstaPoruke
    {
        Informacija,
        Upozorenje,
        Greska,
        Info = Informacija,
        Upz = Upozorenje
    }
}
