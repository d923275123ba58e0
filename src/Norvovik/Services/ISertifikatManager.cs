/*
 * Contract for handling fiscal certificates by PIB: loading one, fetching it from the server,
 * saving it, checking whether the server has a newer one, and running a check whose messages are
 * kept in Poruka.
 */
using Norvovik.Commands;
using Norvovik.Properties;
using Norvovik.Util;
using Norvovik.ViewModel;
using Fiskalizacija;
using Fiskalizacija.Models;
using Fiskalizacija.Services;
using Newtonsoft.Json;
using System;
using System.Net.NetworkInformation;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using Sertifikat = Fiskalizacija.Models.Sertifikat;

namespace Norvovik.Services
{
    public interface ISertifikatManager
    {
        (string pib, string naziv) GetPibAndNameFromSubject(string subject);
        Task<Sertifikat?> GetSertifikat(string taxNumber, bool stamp);
        /// <summary>
        /// sertifikatPar is optional, and both GetSertifikat and LoadCertificateAsync may return
        /// null.
        /// </summary>
        Task<X509Certificate2?> LoadCertificateAsync(string pib,Sertifikat sertifikatPar=null);
        Task<string?> PreuzmiSertifikat(string pib, string businessUnitCode, string tcrCode);
        Task<bool> PostojiNoviSertifikatNaServeru(string pib);
        string Poruka { get; set; }
        Task<Tuple<string, string>> ProveraSertifikata();
        Task<Sertifikat?> SaveSertifikat(Sertifikat sertifikat);
    }
}
