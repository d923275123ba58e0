/*
 * Carries a group's id and name, plus a SifraNaziv text that is left out of JSON when null.
 */
using VelriTec.Models;
using Newtonsoft.Json;

namespace VelriTec.Application.Sifarnici.Dto
{
    public class GrupaDto
    {
        public int Id { get; set; }
        public string Naziv { get; set; }

        [JsonProperty("sifraNaziv", NullValueHandling = NullValueHandling.Ignore)]
        public string SifraNaziv { get; set; }
    }
}
