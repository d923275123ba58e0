/*
 * Holds two web service address strings, both set to empty so reading them before assignment never
 * yields null.
 */
using System;
namespace Norvovik.Taxis.Model
{
    public class AdreseWebServisa
    {
        public string Slanje { get; set; }

        public string Formulari { get; set; }

        public AdreseWebServisa()
        {
            Slanje = String.Empty;
            Formulari = String.Empty;
        }


    }
}
