/*
 * Holds two string settings, Slanje and Formulari; a new instance starts both as empty strings,
 * not null.
 */
namespace Norvovik.Taxis.Model
{
    public class AdreseWebServisa
    {
        public string Slanje { get; set; }
        public string Formulari { get; set; }

        public AdreseWebServisa()
        {
            this.Slanje = string.Empty;
            this.Formulari = string.Empty;
        }
    }
}
