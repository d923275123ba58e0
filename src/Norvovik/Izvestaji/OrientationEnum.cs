/*
 * Three orientations numbered 0 to 2 in declaration order, so Auto is the default.
 */
namespace Norvovik.Izvestaji
{
    public enum OrientationEnum 
    {
        Auto,
        Portrait,
        Landscape
    }
}
