/*
 * Turns a fiscalized bill DTO into a stored invoice, either a goods invoice (Faktura) or a
 * services invoice (Racunu0). Header fields and fiscal identifiers are copied from the bill, and
 * the caller supplies partner, posting and VAT defaults. Each bill line becomes an item, numbered
 * from 1 in bill order, with its article code found by matching the line's product code against
 * the optional article list.
 */
using VelriTec.Repositories;
using Fiskalizacija.Models;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Security.Policy;

namespace VelriTec.Models;

public static class FakturaExtension
{
    /// <summary>
    /// Builds a Faktura with Knjizeno false and BrojCash 0, and copies the bill's invoice order
    /// number into BrojNoCash.
    /// </summary>
    public static Faktura ToFaktura(this BillDto bill, string partner, int? promena = Norvovik.Util.Konstante.PR_IZLAZNI_RACUN, string konto = "2020", string naslov = "Račun",
                int? placanje = 1, short? tipkPdv = 1, short? tipuPdv = 1, List<Artikli> artikli = null)
    {

        var faktura = new Faktura
        {
            Id = bill.Broj,
            Datum = bill.OrderDate,
            Iznos = bill.TotalPrice,
            Dokument = bill.Dokument,
            Knjizeno = false,
            Objekat = bill.Objekat,
            Partner = partner,
            Placanje = placanje,
            Promena = promena,
            Naslov = naslov,
            Konto = konto,
            TipkPdv = tipkPdv,
            TipuPdv = tipuPdv,
            Valuta = bill.DueDate,

            Ikof = bill.Ikof,
            Jikr = bill.Jikr,
            QrCode = bill.QrCode,
            BuCode = bill.BusinessUnitCode,
            TcrCode = bill.TcrCode,
            OperaterCode = bill.OperaterCode,
            DatumFiskal = bill.DatumFiskal,
            BrojNoCash = bill.InvOrdNum,
            BrojCash = 0,
            InvNum = bill.InvNum,
        };

        int realId = 0;
        foreach(var item in bill.BillLines)
        {
            realId++;

            // Code 1 is used when no article list is given or no article's Artikal equals the
            // line's ProductCode; the first match wins.
            int sifra = 1;
            if (artikli is not null && artikli.Count > 0)
            {
                var artikal = artikli.FirstOrDefault(x => x.Artikal == item.ProductCode);
                if(artikal is not null)
                {
                    sifra = artikal.Id;
                }
            }

            // Id and RedBroj both use the running position. Iznos is quantity times price rounded
            // to 2 decimals, with the discount left out; decimal.Round uses round-half-to-even, so
            // 3 × 1.335 = 4.005 becomes 4.00.
            var fs = new FakturaStavka
            {
                FakturaId = faktura.Id,
                Id = realId,
                RedBroj = realId,
                Kolicina = item.Quantity,
                Rabat = item.Discount,
                Cena = item.Price,
                Iznos = decimal.Round(item.Quantity * item.Price, 2),
                Opis = item.ProductName,
                Tarifa = item.TaxId,
                Stopa = item.TaxRate,
                Sifra = sifra
            };
            faktura.Stavke.Add(fs);
        }

        return faktura;
    }

    /// <summary>
    /// Same mapping as ToFaktura, but it fills a Racunu0 header and Racunu lines, so changes to one
    /// method usually need to be made in the other as well.
    /// </summary>
    public static Racunu0 ToFakturaUsluge(this BillDto bill, string partner, int? promena = Norvovik.Util.Konstante.PR_IZLAZNI_RACUN, string konto = "2020", string naslov = "Račun",
                int? placanje = 1, short? tipkPdv = 1, short? tipuPdv = 1, List<Artikli> artikli = null)
    {

        var faktura = new Racunu0
        {
            Id = bill.Broj,
            Datum = bill.OrderDate,
            Iznos = bill.TotalPrice,
            Dokument = bill.Dokument,
            Knjizeno = false,
            Objekat = bill.Objekat,
            Partner = partner,
            Placanje = placanje,
            Promena = promena,
            Naslov = naslov,
            Konto = konto,
            TipkPdv = tipkPdv,
            TipuPdv = tipuPdv,
            Valuta = bill.DueDate,

            Ikof = bill.Ikof,
            Jikr = bill.Jikr,
            QrCode = bill.QrCode,
            BuCode = bill.BusinessUnitCode,
            TcrCode = bill.TcrCode,
            OperaterCode = bill.OperaterCode,
            DatumFiskal = bill.DatumFiskal,
            BrojNoCash = bill.InvOrdNum,
            BrojCash = 0,
            InvNum = bill.InvNum,
        };

        int realId = 0;
        foreach (var item in bill.BillLines)
        {
            realId++;

            int sifra = 1;
            if (artikli is not null && artikli.Count > 0)
            {
                var artikal = artikli.FirstOrDefault(x => x.Artikal == item.ProductCode);
                if (artikal is not null)
                {
                    sifra = artikal.Id;
                }
            }

            var fs = new Racunu
            {
                FakturaId = faktura.Id,
                Id = realId,
                RedBroj = realId,
                Kolicina = item.Quantity,
                Rabat = item.Discount,
                Cena = item.Price,
                Iznos = decimal.Round(item.Quantity * item.Price, 2),
                Opis = item.ProductName,
                Tarifa = item.TaxId,
                Stopa = item.TaxRate,
                Sifra = sifra
            };
            faktura.Stavke.Add(fs);
        }

        return faktura;
    }
}
