/*
 * Registers AutoMapper conversions in one profile, in two groups. One group maps master-data and
 * invoice entities to and from the application DTOs. The other maps the fiscal verify-invoice
 * types to and from the archive types, with converters that shift offset timestamps to local time.
 * Nothing is converted here: the rules only take effect once this profile is added to an
 * AutoMapper configuration.
 */
using System;
using AutoMapper;
using VelriTec.Models;
using Artikal = VelriTec.Application.Sifarnici.Dto.ArtikliDto;


namespace VelriTec
{
    public class AutoMapperProfileConfiguration : Profile
    {
        /// <summary>
        /// Both groups are registered on the same profile, so one configuration that loads it gets
        /// entity, DTO and fiscal archive maps together.
        /// </summary>
        public AutoMapperProfileConfiguration()
        {
            MapirajVelriTec();
            MapirajFiskalizaciju();

        }

        private void MapirajFiskalizaciju()
        {

            // new DateTimeOffset(d) takes its offset from d.Kind: a Utc value gets a zero offset,
            // while Local or Unspecified values get the machine's local offset.
            CreateMap<DateTime, DateTimeOffset?>().ConvertUsing(d => new DateTimeOffset(d));
            // A null offset becomes default(DateTime), i.e. DateTime.MinValue. Otherwise it is
            // converted to machine local time, so 10:00+00:00 on a UTC+1 host becomes 11:00 with
            // Kind Local.
            CreateMap<DateTimeOffset?, DateTime>().ConvertUsing(d => d.HasValue ? d.Value.LocalDateTime : default(DateTime));
            CreateMap<DateTimeOffset, DateTime>().ConvertUsing(d => d.LocalDateTime);

            //Verify Invoice
            CreateMap<Fiskalizacija.VerifyInvoice.Seller, VelriTec.Arhiva.Seller>().ReverseMap();
            CreateMap<Fiskalizacija.VerifyInvoice.Buyer, VelriTec.Arhiva.Buyer>().ReverseMap();
            CreateMap<Fiskalizacija.VerifyInvoice.SameTax, VelriTec.Arhiva.SameTax>().ReverseMap();
            CreateMap<Fiskalizacija.VerifyInvoice.Item, VelriTec.Arhiva.Item>().ReverseMap();
            CreateMap<Fiskalizacija.VerifyInvoice.PaymentMethod, VelriTec.Arhiva.PaymentMethod>().ReverseMap();
            // The ForMember after ReverseMap configures the reversed Invoice→VerifyInvoiceResponse
            // map. Its Id is left as it is on the destination instead of being copied from
            // Invoice.
            CreateMap<Fiskalizacija.VerifyInvoice.VerifyInvoiceResponse, VelriTec.Arhiva.Invoice>()
                .ReverseMap()
                .ForMember(a => a.Id, options => { options.Ignore(); });

            // Pib is filled from IdNum; the other members are spelled out even though their names
            // match. ReverseMap also creates the SellerDto→Seller map.
            CreateMap<Fiskalizacija.VerifyInvoice.Seller, VelriTec.Arhiva.SellerDto>()
                .ForMember(a => a.Name, options => { options.MapFrom(x => x.Name); })
                .ForMember(a => a.Pib, options => { options.MapFrom(x => x.IdNum); })
                .ForMember(a => a.Address, options => { options.MapFrom(x => x.Address); })
                .ForMember(a => a.Town, options => { options.MapFrom(x => x.Town); })
                .ReverseMap();

            // Country is never filled from Buyer, so it keeps whatever the destination already
            // holds; Pib comes from IdNum as for the seller.
            CreateMap<Fiskalizacija.VerifyInvoice.Buyer, VelriTec.Arhiva.BuyerDto>()
                .ForMember(a => a.Country, options => { options.Ignore(); })
                .ForMember(a => a.Name, options => { options.MapFrom(x => x.Name); })
                .ForMember(a => a.Pib, options => { options.MapFrom(x => x.IdNum); })
                .ForMember(a => a.Address, options => { options.MapFrom(x => x.Address); })
                .ForMember(a => a.Town, options => { options.MapFrom(x => x.Town); })
                
                .ReverseMap();

            // Unit feeds both UnitName and UnitId. Price takes the pre-VAT price, so a line priced
            // 100 before VAT maps to Price 100 whatever its VatRate.
            CreateMap<Fiskalizacija.VerifyInvoice.Item, VelriTec.Arhiva.BillLineDto>()
                .ForMember(a => a.UnitName, options => { options.MapFrom(x => x.Unit); })
                .ForMember(a => a.UnitId, options => { options.MapFrom(x => x.Unit); })
                .ForMember(a => a.ProductName, options => { options.MapFrom(x => x.Name); })
                .ForMember(a => a.Price, options => { options.MapFrom(x => x.PriceBeforeVat); })
                .ForMember(a => a.TaxRate, options => { options.MapFrom(x => x.VatRate); })
                .ForMember(a => a.Quantity, options => { options.MapFrom(x => x.Quantity); })
                .ReverseMap();

            // The two fiscal codes move under different names: Iic becomes Ikof and Fic becomes
            // Jikr. IssuerTaxNumber becomes Pib and TotalVATAmount becomes TaxAmount.
            CreateMap<Fiskalizacija.VerifyInvoice.VerifyInvoiceResponse, VelriTec.Arhiva.Bill>()
                .ForMember(a => a.OrderDate, options => { options.MapFrom(x => x.DateTimeCreated); })
                .ForMember(a => a.DueDate, options => { options.MapFrom(x => x.PayDeadline); })
                .ForMember(a => a.InvOrdNum, options => { options.MapFrom(x => x.InvoiceOrderNumber); })
                .ForMember(a => a.InvNum, options => { options.MapFrom(x => x.InvoiceNumber); })
                .ForMember(a => a.TotalPrice, options => { options.MapFrom(x => x.TotalPrice); })
                .ForMember(a => a.Pib, options => { options.MapFrom(x => x.IssuerTaxNumber); })
                .ForMember(a => a.TaxAmount, options => { options.MapFrom(x => x.TotalVATAmount); })
                .ForMember(a => a.TaxPeriod, options => { options.MapFrom(x => x.TaxPeriod); })
                .ForMember(a => a.Ikof, options => { options.MapFrom(x => x.Iic); })
                .ForMember(a => a.Jikr, options => { options.MapFrom(x => x.Fic); })
                .ForMember(a => a.BusinessUnitCode, options => { options.MapFrom(x => x.BusinessUnit); })
                .ForMember(a => a.OperaterCode, options => { options.MapFrom(x => x.OperatorCode); })
                .ForMember(a => a.TcrCode, options => { options.MapFrom(x => x.TcrCode); })
                .ForMember(a => a.SoftwareCode, options => { options.MapFrom(x => x.SoftwareCode); })
                .ForMember(a => a.Notes, options => { options.MapFrom(x => x.Note); })
                .ReverseMap();

            // This is an explicit Bill→VerifyInvoiceResponse map for the same pair that the
            // ReverseMap above also produces. It converts the two dates through LocalDateTime.
            CreateMap<VelriTec.Arhiva.Bill, Fiskalizacija.VerifyInvoice.VerifyInvoiceResponse>()
                .ForMember(a => a.DateTimeCreated, options => { options.MapFrom(x => x.OrderDate.LocalDateTime); })
                .ForMember(a => a.PayDeadline, options => { options.MapFrom(x => x.DueDate.HasValue ? x.DueDate.Value.LocalDateTime : x.OrderDate.LocalDateTime); });
        }

        /// <summary>
        /// Every map into a Sifarnici DTO in this method ignores SifraNaziv, so mapping never fills
        /// it. Maps with ReverseMap also convert back to the entity.
        /// </summary>
        private void MapirajVelriTec()
        {

            CreateMap<Objekti, VelriTec.Application.Sifarnici.Dto.ObjekatDto>()
                .ForMember(u => u.SifraNaziv, options => { options.Ignore(); })
                .ReverseMap();

            CreateMap<Partneri, VelriTec.Application.Sifarnici.Dto.KupacDto>()
                .ForMember(u => u.SifraNaziv, options => { options.Ignore(); })
                .ReverseMap();

            // There is no ReverseMap here, so PartnerDto cannot be mapped back to Partneri;
            // KupacDto is the two-way DTO for the same entity.
            CreateMap<Partneri, VelriTec.Application.Sifarnici.Dto.PartnerDto>()
                .ForMember(u => u.SifraNaziv, options => { options.Ignore(); });

            CreateMap<Artikli, Artikal>()
                .ForMember(u => u.SifraNaziv, options => { options.Ignore(); })
                .ReverseMap();

            CreateMap<Kategorije, VelriTec.Application.Sifarnici.Dto.KategorijaDto>()
                .ForMember(u => u.SifraNaziv, options => { options.Ignore(); })
                .ReverseMap();

            CreateMap<Promene, VelriTec.Application.Sifarnici.Dto.PromenaDto>()
                .ForMember(u => u.SifraNaziv, options => { options.Ignore(); })
                .ReverseMap();

            CreateMap<Tarife, VelriTec.Application.Sifarnici.Dto.TarifaDto>()
                .ForMember(u => u.SifraNaziv, options => { options.Ignore(); });

            // This is the reverse of the TarifaDto map, declared on its own. It uses plain name
            // matching with no ignored members.
            CreateMap<VelriTec.Application.Sifarnici.Dto.TarifaDto, VelriTec.Models.Tarife>();
                

            CreateMap<Godine, VelriTec.Application.GodinaDto>().ReverseMap();

            CreateMap<Firma, VelriTec.Application.FirmaDto>().ReverseMap();

            CreateMap<Faktura, VelriTec.Application.Faktura.Dto.FakturaDto>();
            // Firma and Kupac are skipped so that mapping a DTO onto an existing Faktura leaves
            // those members unchanged.
            CreateMap<VelriTec.Application.Faktura.Dto.FakturaDto, Faktura>()
                .ForMember(a => a.Firma, options => { options.Ignore(); })
                .ForMember(a => a.Kupac, options => { options.Ignore(); });

            // Racun0 shares FakturaDto with Faktura and is mapped back with the same two members
            // skipped.
            CreateMap<Racun0, VelriTec.Application.Faktura.Dto.FakturaDto>();
            CreateMap<VelriTec.Application.Faktura.Dto.FakturaDto, Racun0>()
                .ForMember(a => a.Kupac, options => { options.Ignore(); })
                .ForMember(a => a.Firma, options => { options.Ignore(); });

            // Neither CenaSaPdv nor IznosSaPdv is set by this map or by the FakturaStavka map
            // below. Both keep their default unless other code fills them.
            CreateMap<VelriTec.Models.Racun, VelriTec.Application.Faktura.Dto.FakturaStavkaDto>()
                .ForMember(a => a.IznosSaPdv, options => { options.Ignore(); })
                .ForMember(a => a.CenaSaPdv, options => { options.Ignore(); });

            // FakturaDto maps to Racun by name matching only, with no members ignored.
            CreateMap<VelriTec.Application.Faktura.Dto.FakturaDto, VelriTec.Models.Racun>();

            CreateMap<VelriTec.Models.FakturaStavka, VelriTec.Application.Faktura.Dto.FakturaStavkaDto>()
                .ForMember(f => f.CenaSaPdv, options => { options.Ignore(); })
                .ForMember(f => f.IznosSaPdv, options => { options.Ignore(); });

            // Art is ignored, so a line item mapped from its DTO keeps its existing Art value.
            CreateMap<VelriTec.Application.Faktura.Dto.FakturaStavkaDto, VelriTec.Models.FakturaStavka>()
                .ForMember(a => a.Art, options => { options.Ignore(); });


        }

    }
}
