/*
 * Adds a summed amount to the paged invoice result.
 */
namespace VelriTec.Application.Faktura.Dto
{
    public interface IFakturaOutput: IPagedResult<FakturaDto>
    {
        decimal Iznos { get; set; }
    }
}
