/*
 * Version manifest entry; its Url is what VelriTecUpdateClient downloads.
 */
namespace ZaltaRio.Client.VelriTec
{
    public class VerzijaPrograma
    {
        public string Datum { get; set; }

        public string Verzija { get; set; }

        public string Url { get; set; }

        public bool SlanjePopunjenogStatistickogAneksa { get; set; }
    }
}
