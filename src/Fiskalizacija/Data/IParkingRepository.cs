/*
 * Declares parking storage keyed by a POS id, with lookup and add-or-update.
 */
using Fiskalizacija.Models;
using Fiskalizacija.Models.Parking;
using System.Threading.Tasks;

namespace Fiskalizacija.Data
{
    public interface IParkingRepository
    {
        Task<ParkingCreateUpdateDto> Get(string PosId);

        Task<ParkingCreateUpdateDto> Add(ParkingCreateUpdateDto parking);
    }
}
