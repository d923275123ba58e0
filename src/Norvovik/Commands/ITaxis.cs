/*
 * Contract for a tax return command: it carries year, month and file name, imports or saves XML
 * with each step reporting success as a bool, has separate methods for pre-2025 forms and holds
 * three form objects.
 */
namespace Norvovik.Commands
{
    internal interface ITaxis
    {
        string Godina { get; set; }
        string Mesec { get; set; }
        string ImeFajla { get; set; }
        bool Import();
        bool SnimiXml();
        bool ImportPre2025();
        bool SnimiXmlPre2025();
        Norvovik.Taxis.Obrasci.PortalVatReturn ObrazacPortalVatReturn { get; set; }
        Norvovik.Taxis.Obrasci.PortalVatReturn2025 ObrazacPortalVatReturn2025 { get; set; }
        Norvovik.Taxis.Obrasci.Irms.PR_PDV_2025 PrPdv2025 { get; set; }
    }
}
