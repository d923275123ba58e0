namespace VelriTec.Domain
{
    /// <summary>
    /// A record that belongs to one company and one year.
    /// </summary>
    public interface IFirmaGodina
    {
        int? FirmaId { get; set; }
        short Godina { get; set; }
    }
}
