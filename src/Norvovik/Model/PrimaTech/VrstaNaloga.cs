/*
 * Holds one journal entry type: its id, name, code and a number.
 */
namespace Norvovik.Model.PrimaTech
{
    public class VrstaNaloga
    {
        public virtual int Id { get; set; }
        public virtual string Naziv { get; set; }
        public virtual string Oznaka { get; set; }
        public virtual int BrNaloga { get; set; }
    }
}
