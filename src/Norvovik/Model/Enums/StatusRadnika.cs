/*
 * Status of a worker in the payroll database (Radnik.Status), as the PrimaTech import derives it
 * from the worker's insurance basis (RadnikPrimaTech.Status). Each value is the basis code it is
 * taken from: 001, 002, 004, 047 and 065.
 */
namespace Norvovik.Model.Enums
{
    public enum StatusRadnika : short
    {
        UgovorORadu = 1,
        Preduzetnik = 2,
        Udovica = 4,
        PenzionerT = 47,
        AutorskiHonorar = 65
    }
}
