/*
 * Five file formats with no explicit values, so they are numbered 0 to 4 in declaration order.
 */
namespace Norvovik.Izvestaji.Model
{
    public enum FileFormatXl
    {
        Biff8,
        OpaqueBiff8,
        OpenXml,
        OpenXmlTemplate,
        Csv
    }
}
