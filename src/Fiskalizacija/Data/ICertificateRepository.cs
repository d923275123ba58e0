/*
 * Declares certificate lookup by PIB with a stamp flag, and adding a certificate.
 */
using Fiskalizacija.Models;
using System.Threading.Tasks;

namespace Fiskalizacija.Data
{
    public interface ICertificateRepository
    {
        Task<Sertifikat> GetSertifikat(string pib, bool stamp);
        Task<Sertifikat> Add(Sertifikat sertifikat);
    }
}
