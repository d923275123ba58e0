/*
 * Describes customers in two shapes, a lite one and a fuller KupacDto that extends it with
 * address, postal, tax, contract and ledger fields. Column attributes with Order tie the first two
 * properties to the Partner and NazivFirme columns. JsonProperty names and Order values fix how
 * the lite fields are written. Every field except Partner is dropped from JSON when null.
 */
using VelriTec.Models;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VelriTec.Application.Sifarnici.Dto
{
    public class KupacLiteDto
    {
        /// <summary>
        /// Has no NullValueHandling setting, so it falls under the serializer's default and a null
        /// partner can still appear in the output.
        /// </summary>
        [Column("Partner", Order = 1)]
        [JsonProperty("partner", Order = 1)]
        public string Partner { get; set; }
        /// <summary>
        /// Read from the NazivFirme column but written to JSON as naziv.
        /// </summary>
        [Column("NazivFirme", Order = 2)]
        [JsonProperty("naziv", NullValueHandling = NullValueHandling.Ignore, Order=2)]
        public string Naziv { get; set; }
        [JsonProperty("mesto", NullValueHandling = NullValueHandling.Ignore, Order=3)]
        public string Mesto { get; set; }
        [JsonProperty("sifraNaziv", NullValueHandling = NullValueHandling.Ignore, Order=4)]
        public virtual string SifraNaziv { get; set; }
        [JsonProperty("pib", NullValueHandling = NullValueHandling.Ignore, Order=5)]
        public virtual string Pib { get; set; }
        [JsonProperty("ulica", NullValueHandling = NullValueHandling.Ignore, Order=6)]
        public virtual string Ulica { get; set; }
    }

    /// <summary>
    /// Its added properties carry no JSON Order, unlike the inherited ones.
    /// </summary>
    public class KupacDto : KupacLiteDto
    {
        [JsonProperty("adresa", NullValueHandling = NullValueHandling.Ignore)]
        public string Adresa { get; set; }
        [JsonProperty("brojPoste", NullValueHandling = NullValueHandling.Ignore)]
        public string BrojPoste { get; set; }
        [JsonProperty("pdv", NullValueHandling = NullValueHandling.Ignore)]
        public string Pdv { get; set; }
        [JsonProperty("ugovor", NullValueHandling = NullValueHandling.Ignore)]
        public string Ugovor { get; set; }
        [JsonProperty("partnerGk", NullValueHandling = NullValueHandling.Ignore)]
        public string PartnerGk { get; set; }
    }
}
