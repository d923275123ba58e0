/*
 * An entity's change state. Deleted is 4 rather than 3, so the nonzero values are separate bits.
 */
namespace VelriTec.Domain
{
    public enum ObjectState
    {
        Unchanged  = 0,
        Added      = 1,
        Modified   = 2,
        Deleted    = 4
    }
}
