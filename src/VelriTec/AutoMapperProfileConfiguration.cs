/*
 * Registers the AutoMapper maps that turn database records into their transfer objects and back,
 * and verified fiscal-invoice responses into archive bills, sellers, buyers and line items. The
 * constructor runs two registration methods that share no type pairs. Members with equal names map
 * on their own; ForMember either takes a value from a differently named source (MapFrom) or leaves
 * a destination member out (Ignore). Line items fill both UnitName and UnitId from Unit. When a
 * Bill becomes a response, PayDeadline falls back to OrderDate if DueDate has no value.
 */
using AutoMapper;
using VelriTec.Application;
using VelriTec.Application.Faktura.Dto;
using VelriTec.Application.Sifarnici.Dto;
using System;
using Fiskalizacija;
using VelriTec.Arhiva;

namespace VelriTec
{
    /// <summary>
    /// Profil za AutoMapper koji ima zadatak da uskladi nazive u kodu sa nazivima polja u bazi
    /// Takodje se konfigurisu i sifarnici i drugi objekti ukoliko ne koriste potpuno identicne nazive
    /// </summary>
    public class AutoMapperProfileConfiguration : Profile
    {
        /// <summary>
        /// AutoMapper collects the maps from this profile instance when a mapper configuration is
        /// built, so both registration calls run here, before any mapping happens.
        /// </summary>
        public AutoMapperProfileConfiguration()
        {
            MapirajVelriTec();
            MapirajFiskalizaciju();


        }

        /// <summary>
        /// Date conversions come first, then pairs matched purely by name between response and
        /// archive classes, then maps that rename members for the Dto and Bill targets.
        /// </summary>
        private void MapirajFiskalizaciju()
        {
            // These conversions apply to every map in this profile, so a DateTime member can fill
            // a DateTimeOffset? member and the reverse. The next line covers a non-nullable
            // DateTimeOffset source.
            CreateMap<DateTime, DateTimeOffset?>().ConvertUsing(d => new DateTimeOffset(d));
            CreateMap<DateTimeOffset?, DateTime>().ConvertUsing(d => d.HasValue ? d.Value.LocalDateTime : default(DateTime));
            CreateMap<DateTimeOffset, DateTime>().ConvertUsing(d => d.LocalDateTime);


            // NOTE: entiteti iz Arhive su generisani prema xsd programu od Microsofta, koji spreda svim metodima pravi i property set,
            //   zato nema atributa da definise na koji entitet se map odnosi, pa se map fikezuje na dve strane
            CreateMap<Fiskalizacija.VerifyInvoice.Seller, Arhiva.Seller>()
                .ReverseMap();

            // Like the seller map, these pairs rely only on equal member names in both directions.
            // A member named differently on either side needs its own ForMember.
            CreateMap<Fiskalizacija.VerifyInvoice.Buyer, Arhiva.Buyer>()
                .ReverseMap();

            CreateMap<Fiskalizacija.VerifyInvoice.SameTax, Arhiva.SameTax>()
                .ReverseMap();

            CreateMap<Fiskalizacija.VerifyInvoice.Item, Arhiva.Item>()
                .ReverseMap();

            CreateMap<Fiskalizacija.VerifyInvoice.PaymentMethod, Arhiva.PaymentMethod>()
                .ReverseMap();

            // The Ignore comes after ReverseMap, so it applies only to Invoice to
            // VerifyInvoiceResponse: the response keeps its own Id, while Id still maps from the
            // response to the Invoice.
            CreateMap<Fiskalizacija.VerifyInvoice.VerifyInvoiceResponse, Arhiva.Invoice>()
                .ReverseMap()
                .ForMember(a => a.Id, options => options.Ignore());
       

            // Mapiranje zaglavlja fiskalizovane fakture prilikom online rada "Direct()" (mapira novi entitet iz Fiskalizacija.Invoices u ali model)
            CreateMap<Fiskalizacija.VerifyInvoice.Seller, Arhiva.SellerDto>()
                .ForMember(a => a.Name, options => options.MapFrom(x => x.Name))     // Naziv Izdavaoca
                .ForMember(a => a.Pib, options => options.MapFrom(x => x.IdNum))     // PIB Izdavaoca
                .ForMember(a => a.Address, options => options.MapFrom(x => x.Address))  // Adresa Izdavaoca
                .ForMember(a => a.Town, options => options.MapFrom(x => x.Town))
                .ReverseMap();


            // Country is ignored, so it is not filled from the response buyer. Pib comes from
            // IdNum, which holds either the tax number or the ID card number.
            CreateMap<Fiskalizacija.VerifyInvoice.Buyer, Arhiva.BuyerDto>()
                .ForMember(a => a.Country, options => options.Ignore())    // Stavi IGNORE
                .ForMember(a => a.Name, options => options.MapFrom(x => x.Name))     // Naziv kupca
                .ForMember(a => a.Pib, options => options.MapFrom(x => x.IdNum))     // PIB kupca ili BR.LK
                .ForMember(a => a.Address, options => options.MapFrom(x => x.Address))  // Adresa kupca
                .ForMember(a => a.Town, options => options.MapFrom(x => x.Town))   // Mesto kupca

                .ReverseMap();

            // Mapiranje artikla (pozicija u Račun) prilikom online rada "Direct()" (mapira novi entitet iz Fiskalizacija.Invoices u ali model)

            //  sa imenima i tipovima kakav staje u BillLinije
            CreateMap<Fiskalizacija.VerifyInvoice.Item, Arhiva.BillLineDto>()
                .ForMember(a => a.UnitName, options => options.MapFrom(x => x.Unit)) // Stavi Flag name
                .ForMember(a => a.UnitId, options => options.MapFrom(x => x.Unit)) // Direct vraca null za Flag Id
                .ForMember(a => a.ProductName, options => options.MapFrom(x => x.Name)) // Naziv artikla
                .ForMember(a => a.Price, options => options.MapFrom(x => x.PriceBeforeVat)) // Cena po mere bez PDV
                .ForMember(a => a.TaxRate, options => options.MapFrom(x => x.VatRate)) // PDV% za pojedinacni artikal
                .ForMember(a => a.Quantity, options => options.MapFrom(x => x.Quantity)) // Kolicina 

                .ReverseMap();


            // Mapiranje prilikom online rada "Direct()" (mapira novi entitet iz Fiskalizacija u Ubaci novi Bill i Billline)
            // ali Object ili Dto na Bill -no nikako entitete iz baze!!!
            CreateMap<Fiskalizacija.VerifyInvoice.VerifyInvoiceResponse, Arhiva.Bill>()
                .ForMember(a => a.OrderDate, options => options.MapFrom(x => x.DateTimeCreated))   //  Datum i vreme verifajovanja fakture u fiskalnoj jedinici
                .ForMember(a => a.DueDate, options => options.MapFrom(x => x.PayDeadline))
                .ForMember(a => a.InvOrdNum, options => options.MapFrom(x => x.InvoiceOrderNumber))
                .ForMember(a => a.InvNum, options => options.MapFrom(x => x.InvoiceNumber))
                .ForMember(a => a.TotalPrice, options => options.MapFrom(x => x.TotalPrice))
                .ForMember(a => a.Pib, options => options.MapFrom(x => x.IssuerTaxNumber))
                
                .ForMember(a => a.TaxAmount, options => options.MapFrom(x => x.TotalVATAmount))
                .ForMember(a => a.TaxPeriod, options => options.MapFrom(x => x.TaxPeriod)) 
                .ForMember(a => a.Ikof, options => options.MapFrom(x => x.Iic))
                .ForMember(a => a.Jikr, options => options.MapFrom(x => x.Fic))

                .ForMember(a => a.BusinessUnitCode, options => options.MapFrom(x => x.BusinessUnit))
                .ForMember(a => a.OperaterCode, options => options.MapFrom(x => x.OperatorCode))
                .ForMember(a => a.TcrCode, options => options.MapFrom(x => x.TcrCode))
                .ForMember(a => a.SoftwareCode, options => options.MapFrom(x => x.SoftwareCode))
                .ForMember(a => a.Notes, options => options.MapFrom(x => x.Note))
                .ReverseMap();

            //// Mapiranje prilikom online rada "Direct()" (mapira za Email-ove)
            //// mapira iz Object ili Dto u Sales invoice objekat

            CreateMap<VelriTec.Arhiva.Bill, Fiskalizacija.VerifyInvoice.VerifyInvoiceResponse>()
                .ForMember(a => a.DateTimeCreated, options => options.MapFrom(x => x.OrderDate.LocalDateTime))   //  Datum i vreme verifajovanja fakture u fiskalnoj jedinici u vremenu lokalne fiskalne jedinice
                .ForMember(a => a.PayDeadline, options => options.MapFrom(x =>x.DueDate.HasValue ? x.DueDate.Value.LocalDateTime : x.OrderDate.LocalDateTime)) // direct({deliveryTime + delay})
            ;
        }
        /// <summary>
        /// Maps code-list and invoice records from Models to their DTOs. SifraNaziv is ignored on
        /// every DTO target, so mapping from a record leaves it at its default.
        /// </summary>
        private void MapirajVelriTec()
        {
            CreateMap<Models.Objekti, ObjekatDto>()
                .ForMember(u => u.SifraNaziv, options => options.Ignore())
                .ReverseMap();

            CreateMap<Models.Partneri, KupacDto>()
                .ForMember(u => u.SifraNaziv, options => options.Ignore())
                .ReverseMap();

            // Partneri maps to two DTOs, but only the KupacDto map is reversible. A PartnerDto
            // cannot be mapped back to a record through this profile.
            CreateMap<Models.Partneri, PartnerDto>()
                .ForMember(u => u.SifraNaziv, options => options.Ignore());


            CreateMap<Models.Artikli, ArtikliDto>()
                .ForMember(u => u.SifraNaziv, options => options.Ignore())
                .ReverseMap();

            CreateMap<Models.Kategorije, KategorijaDto>()
                .ForMember(u => u.SifraNaziv, options => options.Ignore())
                .ReverseMap();

            CreateMap<Models.Promene, PromenaDto>()
                .ForMember(u => u.SifraNaziv, options => options.Ignore())
                .ReverseMap();

            // The reverse of this map is declared separately on the next statement rather than
            // through ReverseMap, so that direction carries no options.
            CreateMap<Models.Tarife, TarifaDto>()
                .ForMember(u => u.SifraNaziv, options => options.Ignore());

            CreateMap<Application.Sifarnici.Dto.TarifaDto, Models.Tarife>();


            CreateMap<Models.Godine, GodinaDto>()
                    .ReverseMap();

            CreateMap<Models.Firma, FirmaDto>()
                .ReverseMap();

            CreateMap<Models.Faktura, FakturaDto>();
            // When mapping back, Firma and Kupac are ignored, so mapping a FakturaDto onto an
            // existing record leaves its linked company and customer untouched.
            CreateMap<FakturaDto, Models.Faktura>()
                .ForMember(a => a.Firma, options => options.Ignore())
                .ForMember(a => a.Kupac, options => options.Ignore());

            CreateMap<Models.Racun0, FakturaDto>();

            // Racun0 shares FakturaDto with Faktura and ignores the same two linked members when
            // mapping back.
            CreateMap<FakturaDto, Models.Racun0>()
                .ForMember(a => a.Kupac, options => options.Ignore())
                .ForMember(a => a.Firma, options => options.Ignore());

            // CenaSaPdv and IznosSaPdv are not filled from a Racun row and stay at their defaults.
            CreateMap<Models.Racun, FakturaStavkaDto>()
                .ForMember(a => a.IznosSaPdv, options => options.Ignore())
                .ForMember(a => a.CenaSaPdv, options => options.Ignore());

            // The source here is the header DTO, not FakturaStavkaDto, so only the members whose
            // names match FakturaDto are copied.
            CreateMap<FakturaDto, Models.Racun>();

            // As with Racun, the two with-VAT values are left at their defaults when reading a
            // FakturaStavka.
            CreateMap<Models.FakturaStavka, Application.Faktura.Dto.FakturaStavkaDto>()
                .ForMember(f => f.CenaSaPdv, options => options.Ignore())
                .ForMember(f => f.IznosSaPdv, options => options.Ignore());

            // Art is ignored when a line DTO is mapped back, so the record's article reference is
            // never set from the DTO.
            CreateMap<Application.Faktura.Dto.FakturaStavkaDto, Models.FakturaStavka>()
                .ForMember(a => a.Art, options => options.Ignore());

        }



    }
}
