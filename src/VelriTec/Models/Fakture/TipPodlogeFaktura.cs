/*
 * Lists four TipPodlogeEnum members as pairs of their integer value and name, in a fixed order.
 */
using System.Collections.Generic;

namespace VelriTec.Models.Fakture
{
    public class TipPodlogeFaktura
    {
        public int Tip { get; set; }
        public string Naziv { get; set; }

        /// <summary>
        /// Builds a new list on each call, so a caller may change its copy without affecting later
        /// calls. Naziv is the enum member's name from ToString, not a separate display text.
        /// </summary>
        public static List<TipPodlogeFaktura> GetTipoviLista ()
        {
            var lista = new List<TipPodlogeFaktura>();

            lista.Add(new TipPodlogeFaktura { Tip=((int)TipPodlogeEnum.Mesecno), Naziv=TipPodlogeEnum.Mesecno.ToString() });
            lista.Add(new TipPodlogeFaktura { Tip = ((int)TipPodlogeEnum.Godisnje), Naziv = TipPodlogeEnum.Godisnje.ToString() });
            lista.Add(new TipPodlogeFaktura { Tip = ((int)TipPodlogeEnum.Jednokratno), Naziv = TipPodlogeEnum.Jednokratno.ToString() });
            lista.Add(new TipPodlogeFaktura { Tip = ((int)TipPodlogeEnum.PremaUplati), Naziv = TipPodlogeEnum.PremaUplati.ToString() });

            return lista;
        }
    }
}
