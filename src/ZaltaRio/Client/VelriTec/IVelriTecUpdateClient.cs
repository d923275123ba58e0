using System.Threading.Tasks;

namespace ZaltaRio.Client.VelriTec
{
    /// <summary>
    /// Interfejs klijenta za proveru verzije i preuzimanje programa
    /// </summary>
    public interface IVelriTecUpdateClient
    {
        Task<VerzijaPrograma> GetVerzijaNorvovik();
        Task<VerzijaPrograma> GetVerzijaZaltaRio();
        Task DownladFile(string fileName);
    }
}
