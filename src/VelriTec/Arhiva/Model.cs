using Newtonsoft.Json;
using System.Collections.Generic;
using System;
using System.CodeDom.Compiler;

namespace VelriTec.Arhiva
{
    [GeneratedCode("NJsonSchema", "14.6.0.0 (NJsonSchema v11.5.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public class PrometBrDto 
    {
        [JsonProperty("id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }
    
        [JsonProperty("tenantId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.Guid? TenantId { get; set; }

        [JsonProperty("nalog", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Nalog { get; set; }

        [JsonProperty("norvovikFirmaId", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public long NorvovikFirmaId { get; set; }

        [JsonProperty("firmaSifra", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string FirmaSifra { get; set; }
    
        [JsonProperty("godina", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int Godina { get; set; }
    
        [JsonProperty("vrsta", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int Vrsta { get; set; }
    
        [JsonProperty("datum", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset Datum { get; set; }
    
        [JsonProperty("stavke", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<PrometDto> Stavke { get; set; }
    }
    
    [GeneratedCode("NJsonSchema", "14.6.0.0 (NJsonSchema v11.5.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public class PrometDto 
    {
        [JsonProperty("nalog", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Nalog { get; set; }

        [JsonProperty("redBroj", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int RedBroj { get; set; }
    
        [JsonProperty("konto", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Konto { get; set; }
    
        [JsonProperty("kontoNaziv", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string KontoNaziv { get; set; }
    
        [JsonProperty("partner", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Partner { get; set; }
    
        [JsonProperty("partnerNaziv", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string PartnerNaziv { get; set; }
    
        [JsonProperty("dokument", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Dokument { get; set; }
    
        [JsonProperty("datum", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset Datum { get; set; }
    
        [JsonProperty("vp", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int Vp { get; set; }
    
        [JsonProperty("opis", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Opis { get; set; }
    
        [JsonProperty("duguje", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public double Duguje { get; set; }

        [JsonProperty("potrazuje", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public double Potrazuje { get; set; }
    
        [JsonProperty("izvod", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Izvod { get; set; }
    
        [JsonProperty("valuta", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.DateTimeOffset? Valuta { get; set; }
    
        [JsonProperty("dnevnik", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int Dnevnik { get; set; }
    
        [JsonProperty("protokol", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Protokol { get; set; }
    
        [JsonProperty("datumDnevnika", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public System.DateTimeOffset DatumDnevnika { get; set; }
    }
    
    [GeneratedCode("NJsonSchema", "14.6.0.0 (NJsonSchema v11.5.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public class Ira 
    {
        [JsonProperty("id", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public long Id { get; set; }
    
        [JsonProperty("tip", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Tip { get; set; }

        [JsonProperty("redBroj", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? RedBroj { get; set; }
    
        [JsonProperty("dokument", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Dokument { get; set; }
    
        [JsonProperty("datum", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset Datum { get; set; }
    
        [JsonProperty("partner", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Partner { get; set; }
    
        [JsonProperty("naziv", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Naziv { get; set; }
    
        [JsonProperty("pib", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Pib { get; set; }
    
        [JsonProperty("napomena", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Napomena { get; set; }

        [JsonProperty("placen", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool Placen { get; set; }
    
        [JsonProperty("iznosRn", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public double? IznosRn { get; set; }
    
        [JsonProperty("nePodl", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public double? NePodl { get; set; }
    
        [JsonProperty("oslob", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public double? Oslob { get; set; }
    
        [JsonProperty("nulta", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public double? Nulta { get; set; }
    
        [JsonProperty("osnObvez", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public double? OsnObvez { get; set; }
    
        [JsonProperty("porObvez", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public double? PorObvez { get; set; }
    
        [JsonProperty("osnPotr", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public double? OsnPotr { get; set; }
    
        [JsonProperty("porPotr", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public double? PorPotr { get; set; }

        [JsonProperty("protokol", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Protokol { get; set; }
    
        [JsonProperty("konto", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Konto { get; set; }

        [JsonProperty("nalog", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Nalog { get; set; }
    
        [JsonProperty("objekat", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Objekat { get; set; }
    
        [JsonProperty("dospece", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.DateTimeOffset? Dospece { get; set; }
    
        [JsonProperty("operater", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Operater { get; set; }
    
        [JsonProperty("kontoKd", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string KontoKd { get; set; }
    
        [JsonProperty("osnovicaNs", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public double? OsnovicaNs { get; set; }

        [JsonProperty("osnObvezNs", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public double? OsnObvezNs { get; set; }

        [JsonProperty("porObvezNs", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public double? PorObvezNs { get; set; }

        [JsonProperty("osnPotrNs", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public double? OsnPotrNs { get; set; }
    
        [JsonProperty("porPotrNs", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public double? PorPotrNs { get; set; }

        [JsonProperty("kontoPr7", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string KontoPr7 { get; set; }
    
        [JsonProperty("stavke", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<Ira1> Stavke { get; set; }
    }
    
    [GeneratedCode("NJsonSchema", "14.6.0.0 (NJsonSchema v11.5.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public class Ira1 
    {
        [JsonProperty("broj", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int Broj { get; set; }


        [JsonProperty("konto", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Konto { get; set; }

        [JsonProperty("iznos", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public double? Iznos { get; set; }

        [JsonProperty("stopa", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public double? Stopa { get; set; }

        [JsonProperty("iznosSaPdv", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public double? IznosSaPdv { get; set; }

        [JsonProperty("provizija", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public double? Provizija { get; set; }

        [JsonProperty("pdv", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public double? Pdv { get; set; }

        [JsonProperty("opis", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Opis { get; set; }

        [JsonProperty("prihod", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? Prihod { get; set; }
    }
    
    [GeneratedCode("NJsonSchema", "14.6.0.0 (NJsonSchema v11.5.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public class PdvKnjiga 
    {
        [JsonProperty("id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }
    
        [JsonProperty("tenantId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.Guid? TenantId { get; set; }
    
        [JsonProperty("norvovikFirmaId", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public long NorvovikFirmaId { get; set; }
    
        [JsonProperty("firmaSifra", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string FirmaSifra { get; set; }
    
        [JsonProperty("godina", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int Godina { get; set; }
    
        [JsonProperty("mesec", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int Mesec { get; set; }
    
        [JsonProperty("pdvPrijava", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public PdvPrijava PdvPrijava { get; set; }
    
        [JsonProperty("kuf", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<Ura> Kuf { get; set; }
    
        [JsonProperty("kif", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<Ira> Kif { get; set; }
    }
    
    [GeneratedCode("NJsonSchema", "14.6.0.0 (NJsonSchema v11.5.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public class PdvPrijava 
    {
        [JsonProperty("id", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int Id { get; set; }
    
        [JsonProperty("pib", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Pib { get; set; }
    
        [JsonProperty("mjesec", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Mjesec { get; set; }
    
        [JsonProperty("godina", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Godina { get; set; }
    
        [JsonProperty("izmijenjenaMjesecnaPrijava", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? IzmijenjenaMjesecnaPrijava { get; set; }

        [JsonProperty("naziv", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Naziv { get; set; }
    
        [JsonProperty("sifraDjelatnosti", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string SifraDjelatnosti { get; set; }
    
        [JsonProperty("adresa", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Adresa { get; set; }
    
        [JsonProperty("telefon", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Telefon { get; set; }
    
        [JsonProperty("ovlascenoLicePib", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string OvlascenoLicePib { get; set; }
    
        [JsonProperty("ovlascenoLicePrezimeIme", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string OvlascenoLicePrezimeIme { get; set; }
    
        [JsonProperty("kontaktTelefon", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string KontaktTelefon { get; set; }
    
        [JsonProperty("pdvRegistracioniBroj", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string PdvRegistracioniBroj { get; set; }
    
        [JsonProperty("bezTransakcija", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? BezTransakcija { get; set; }

        [JsonProperty("iznos10", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public double Iznos10 { get; set; }
    
        [JsonProperty("iznos11", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public double Iznos11 { get; set; }
    
        [JsonProperty("iznos12", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public double Iznos12 { get; set; }
    
        [JsonProperty("iznos13", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public double Iznos13 { get; set; }
    
        [JsonProperty("iznos14", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public double Iznos14 { get; set; }
    
        [JsonProperty("iznos15", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public double Iznos15 { get; set; }
    
        [JsonProperty("iznos16", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public double Iznos16 { get; set; }
    
        [JsonProperty("iznos17", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public double Iznos17 { get; set; }
    
        [JsonProperty("iznos18A", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public double Iznos18A { get; set; }
    
        [JsonProperty("iznos18B", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public double Iznos18B { get; set; }
    
        [JsonProperty("iznos19", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public double Iznos19 { get; set; }
    
        [JsonProperty("iznos20", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public double Iznos20 { get; set; }
    
        [JsonProperty("iznos21", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public double Iznos21 { get; set; }
    
        [JsonProperty("iznos22", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public double Iznos22 { get; set; }
    
        [JsonProperty("iznos23", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public double Iznos23 { get; set; }
    
        [JsonProperty("iznos24", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public double Iznos24 { get; set; }
    
        [JsonProperty("iznos25", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public double Iznos25 { get; set; }
    
        [JsonProperty("zahtjevamPovracaj", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? ZahtjevamPovracaj { get; set; }
    }
    
    
}
