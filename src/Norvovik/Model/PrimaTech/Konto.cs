/*
 * Holds one ledger account: an id, a name, a code, a former account code, and flags for analytics
 * and synthetic level.
 */
namespace Norvovik.Model.PrimaTech
{
    public class Konto
    {
        public virtual int IdApp { get; set; }
        public virtual int Id { get; set; }
        public virtual string Naziv { get; set; }
        public virtual string Oznaka { get; set; }
        public virtual string StariKonto { get; set; }
        public virtual bool KontoImaAnalitiku { get; set; }
        public virtual bool Sintetika { get; set; }
    }
}
