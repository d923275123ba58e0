/*
 * Defines object and price-type enums, the object DTO and several partner DTO variants that extend
 * KupacDto. JSON attributes control property names, omit null values and write Tip as the enum
 * name rather than its number.
 */
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace VelriTec.Application.Sifarnici.Dto
{
    public enum TipObjektaEnum
    {
        ProfitniCentar = 1,
        Magacin = 2,
        Prodavnica = 3,
        Proizvodnja = 4,
        Usluge = 5,
        MestoTroska = 6,
        MagacinMaterijala = 7,
        /// <summary>
        /// Values skip 8–10, and JSON carries the name rather than the number.
        /// </summary>
        Centar = 11
    }

    public enum TipCeneEnum
    {
        Prodajna = 0,
        Nabavna = 1,
    }

    public class ObjekatDto
    {
        public string Sifra { get; set; }
        public string Naziv { get; set; }
        
        /// <summary>
        /// Written as sifraNaziv and left out of the JSON entirely when null.
        /// </summary>
        [JsonProperty(PropertyName = "sifraNaziv", NullValueHandling = NullValueHandling.Ignore)]
        public virtual string SifraNaziv { get; set; }
        /// <summary>
        /// EnumDataType makes validation reject numbers outside the declared members, such as 9.
        /// </summary>
        [EnumDataType(typeof(TipObjektaEnum))]
        [JsonConverter(typeof(StringEnumConverter))]
        public TipObjektaEnum Tip { get; set; }
        //0-prodajna, 1-nabavna
        public int? TipCene { get; set; }
    }

    /// <summary>
    /// Adds nothing to KupacDto and only gives the same shape its own type.
    /// </summary>
    public class PartnerDto : KupacDto
    {
    
    }

    public class DobavljacDto : KupacDto
    {
        /// <summary>
        /// The JSON name kontoTrosak differs from the property name KontoTroska, so payloads must
        /// use the JSON spelling.
        /// </summary>
        [JsonProperty(PropertyName = "kontoTrosak", NullValueHandling = NullValueHandling.Ignore)]
        public string KontoTroska { get; set; }

        [JsonProperty(PropertyName = "pdvBroj", NullValueHandling = NullValueHandling.Ignore)]
        public string PdvBroj { get; set; }

        [JsonProperty(PropertyName = "ziroRacun", NullValueHandling = NullValueHandling.Ignore)]
        public string ZiroRacun { get; set; }
    }

    public class PartnerExDto: KupacDto
    {
        [JsonProperty(PropertyName = "extCode", NullValueHandling = NullValueHandling.Ignore)]
        public string ExtCode { get; set; }
    }
}
