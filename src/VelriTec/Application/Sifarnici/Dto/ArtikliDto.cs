/*
 * Transfers article data between clients and the Artikli model. Most optional fields get lowercase
 * JSON names and are left out of the output when null. Artikal, NazivArtikla, Tarifa, Pakovanje,
 * Cena and KategorijaId keep the serializer's default naming and null handling. The two ToArtikal
 * methods build the same Artikli, and FromArtikal goes the other way, but all three copy only one
 * subset of fields, so the rest do not survive a round trip.
 */
using VelriTec.Models;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace VelriTec.Application.Sifarnici.Dto
{
    public class ArtikliDto : EntityDto<int>
    {
        public string Artikal { get; set; }
        public string NazivArtikla { get; set; }
        [JsonProperty("jm", NullValueHandling = NullValueHandling.Ignore)]
        public string Jm { get; set; }
        public string Tarifa { get; set; }
        public decimal? Pakovanje { get; set; }
        [JsonProperty("barkod", NullValueHandling = NullValueHandling.Ignore)]
        public string Barkod { get; set; }

        [JsonProperty("dobavljac", NullValueHandling = NullValueHandling.Ignore)]
        public string Dobavljac { get; set; }
        [JsonProperty("sku", NullValueHandling = NullValueHandling.Ignore)]
        public string SifraKodDobavljaca { get; set; }
        [JsonProperty("sastav", NullValueHandling = NullValueHandling.Ignore)]
        public string Sastav { get; set; }
        [JsonProperty("tezina", NullValueHandling = NullValueHandling.Ignore)]
        public float? Tezina { get; set; }
        [JsonProperty("netoTezina", NullValueHandling = NullValueHandling.Ignore)]
        public float? NetoTezina { get; set; }
        [JsonProperty("trPak", NullValueHandling = NullValueHandling.Ignore)]
        public float? TrPak { get; set; }
        public decimal? Cena { get; set; }
        [JsonProperty("vpCena", NullValueHandling = NullValueHandling.Ignore)]
        public decimal? VpCena { get; set; }
        [JsonProperty("mpCena", NullValueHandling = NullValueHandling.Ignore)]
        public decimal? MpCena { get; set; }
        public int? KategorijaId { get; set; }
        [JsonProperty("zemljaUvoza", NullValueHandling=NullValueHandling.Ignore)]
        public string ZemljaUvoza { get; set; }

        /// <summary>
        /// Virtual, so a derived DTO can override it; none of the conversions below reads or sets
        /// it.
        /// </summary>
        [JsonProperty("sifraNaziv", NullValueHandling=NullValueHandling.Ignore)]
        public virtual string SifraNaziv { get; set; }

        /// <summary>
        /// Pakovanje and the three weights start at zero, so the weights, though skipped in JSON
        /// when null, are written as 0 unless a caller sets them to null. FromArtikal goes through
        /// this constructor, so its results carry these zeros too.
        /// </summary>
        public ArtikliDto()
        {
            Pakovanje = 0;
            Tezina = 0f;
            NetoTezina = 0f;
            TrPak = 0f;
        }

        /// <summary>
        /// Id, Artikal, NazivArtikla, Jm and Tarifa go through the Artikli constructor. The
        /// initializer then copies Barkod, SifraKodDobavljaca, Cena and KategorijaId and sets
        /// FakCena and Rabat to zero.
        /// </summary>
        public Artikli ToArtikal()
        {
            return new Artikli(Id, Artikal, NazivArtikla, Jm, Tarifa)
            {
                Barkod = Barkod,
                SifraKodDobavljaca = SifraKodDobavljaca,
                FakCena = 0m,
                Cena = Cena,
                Rabat = 0,
                KategorijaId = KategorijaId,
            };
        }
        /// <summary>
        /// Same mapping as the instance method, usable where a static conversion is needed, such as
        /// a method group passed to Select.
        /// </summary>
        public static Artikli ToArtikal(ArtikliDto dto)
        {
            return new Artikli(dto.Id, dto.Artikal, dto.NazivArtikla, dto.Jm, dto.Tarifa)
            {
                Barkod = dto.Barkod,
                SifraKodDobavljaca = dto.SifraKodDobavljaca,
                FakCena = 0,
                Rabat = 0,
                Cena = dto.Cena,
                KategorijaId = dto.KategorijaId,  
            };
        }
        /// <summary>
        /// Copies back the same fields the ToArtikal methods send, so Dobavljac, Sastav, VpCena,
        /// MpCena and ZemljaUvoza stay null.
        /// </summary>
        public static ArtikliDto FromArtikal(Artikli art)
        {
            return new ArtikliDto()
            {
                Id = art.Id,
                Artikal = art.Artikal,
                Barkod = art.Barkod,
                NazivArtikla = art.NazivArtikla,
                Jm = art.Jm,
                Tarifa = art.Tarifa,
                SifraKodDobavljaca = art.SifraKodDobavljaca,
                Cena = art.Cena,
                KategorijaId = art.KategorijaId
            };
        }

    }
}
