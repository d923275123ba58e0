/*
 * Carries a category's id, name and level; SifraNaziv is written to JSON as sifraNaziv and skipped
 * when null.
 */
using VelriTec.Models;
using Newtonsoft.Json;

namespace VelriTec.Application.Sifarnici.Dto
{
    public class KategorijaDto
    {
        public int Id { get; set; }
        public string Naziv { get; set; }
        public int Nivo { get; set; }
        [JsonProperty("sifraNaziv", NullValueHandling = NullValueHandling.Ignore)]
        public string SifraNaziv { get; set; }
    }
}
