/*
 * Bulk work on payment orders (Virman) for the list screen: export to the Office Banking XML
 * (pmtorderrq, one pmtorder per order) and to the Hipotekarna banka text file, import of the same
 * XML layout from the e-banking program, and marking, payer-account change and delete through the
 * repository.
 *
 * The HB text file has one line per order, fixed width, laid out like the items of the bank's own
 * statement file (see Model/HbClick): payer account [0,18), payee account [18,36) (the 18 digits,
 * without dashes), payee name [36,71), payee place [71,81), amount in cents [81,94), debit model
 * and reference [94,96) [96,118), credit model and reference [118,120) [120,142), payment code
 * [142,145), purpose [145,181), due date ddMMyyyy [181,189). Lines end with CRLF, text in
 * Windows-1250.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using VelriTec.Models;
using VelriTec.Models.Virmani;

namespace VelriTec.Data
{
    public class VirmaniService
    {
        private readonly IVirmanRepository _virmanRepository;

        public VirmaniService(IVirmanRepository virmanRepository)
        {
            _virmanRepository = virmanRepository;
        }

        public void OtvoriKonekciju(string konekcija)
        {
            _virmanRepository.OtvoriKonekciju(konekcija);
        }

        public void IzveziNalogeOfficeBankingXml(List<Virman> virmani, string fileName)
        {
            var zahtjev = new VelriTec.Models.Virmani.pmtorderrq
            {
                count = virmani.Count.ToString(CultureInfo.InvariantCulture),
                pmtorder = virmani.Select(UNalog).ToArray()
            };
            File.WriteAllText(fileName, zahtjev.ToXml(), Encoding.Unicode);
        }

        public void IzveziNalogeZaHbTekstualniFormat(List<Virman> virmani, string fileName)
        {
            var sb = new StringBuilder();
            foreach (var v in virmani)
            {
                sb.Append(Polje(Racun(v.Zr), 18))
                  .Append(Polje(Racun(v.Ziro), 18))
                  .Append(Polje(v.NazivPrimaoca, 35))
                  .Append(Polje(v.Mest1, 10))
                  .Append(Math.Round(v.Iznos * 100).ToString("0000000000000", CultureInfo.InvariantCulture))
                  .Append(Polje(v.S_Poziv1, 2)).Append(Polje(v.S_Poziv2, 22))
                  .Append(Polje(v.Sifra21, 2)).Append(Polje(v.Sifra22, 22))
                  .Append(Polje(v.Sifra1, 3))
                  .Append(Polje(v.OpisPlacanja, 36))
                  .Append(v.DatValuta.ToString("ddMMyyyy", CultureInfo.InvariantCulture))
                  .Append("\r\n");
            }
            File.WriteAllText(fileName, sb.ToString(), Encoding.GetEncoding(1250));
        }

        public void MarkirajNaloge(List<Virman> virmani, bool ok)
        {
            _virmanRepository.MarkirajOk(virmani.Select(v => v.Id).ToList(), ok);
            virmani.ForEach(v => v.Ok = ok);
        }

        public void PromeniRacunPlatioca(List<Virman> virmani, string noviRacunPlatioca)
        {
            _virmanRepository.PromeniRacunPlatioca(virmani.Select(v => v.Id).ToList(), noviRacunPlatioca);
            virmani.ForEach(v => v.Zr = noviRacunPlatioca);
        }

        public void BrisiNaloge(List<Virman> virmani)
        {
            _virmanRepository.BrisiNaloge(virmani.Select(v => v.Id).ToList());
        }

        /// <summary>
        /// Upisuje naloge iz XML fajla (pmtorderrq) kao nove virmane; brojNaloga je broj upisanih.
        /// </summary>
        public void UveziNalogeIzEmonXmlFajla(string fileName, out int brojNaloga)
        {
            brojNaloga = 0;
            VelriTec.Models.Virmani.pmtorderrq zahtjev;
            var ser = new XmlSerializer(typeof(VelriTec.Models.Virmani.pmtorderrq));
            using (var reader = XmlReader.Create(fileName, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }))
            {
                zahtjev = (VelriTec.Models.Virmani.pmtorderrq)ser.Deserialize(reader);
            }

            foreach (var n in zahtjev?.pmtorder ?? new pmtorderrqPmtorder[0])
            {
                var v = new Virman
                {
                    Zr = n.accountinfo?.acctid ?? string.Empty,
                    Sediste = Skrati(n.companyinfo?.city, Virman.SedisteLength),
                    Ziro = n.payeeaccountinfo?.acctid ?? string.Empty,
                    Mest1 = Skrati(n.payeecompanyinfo?.city, Virman.Mest1Length),
                    Iznos = n.trnamt,
                    Dat_Up = n.dtdue.Date,
                    DatValuta = n.dtdue.Date,
                    Mesto = Skrati(n.trnplace, Virman.MestoLength),
                    Sifra1 = n.purposecode.ToString(CultureInfo.InvariantCulture),
                    Valuta = string.IsNullOrEmpty(n.curdef) ? "EUR" : n.curdef,
                    S_Poziv1 = Tekst(n.refmodel),
                    S_Poziv2 = n.refnumber > 0 ? n.refnumber.ToString(CultureInfo.InvariantCulture) : null,
                    Sifra21 = Tekst(n.payeerefmodel),
                    Sifra22 = n.payeerefnumber > 0 ? n.payeerefnumber.ToString(CultureInfo.InvariantCulture) : null
                };
                v.NazivPlatioca = n.companyinfo?.name;
                v.NazivPrimaoca = n.payeecompanyinfo?.name;
                v.OpisPlacanja = n.purpose;
                if (_virmanRepository.Insert(v) != null)
                    brojNaloga++;
            }
        }

        private static pmtorderrqPmtorder UNalog(Virman v)
        {
            return new pmtorderrqPmtorder
            {
                companyinfo = new pmtorderrqPmtorderCompanyinfo { name = v.NazivPlatioca, city = v.Sediste },
                accountinfo = new pmtorderrqPmtorderAccountinfo { acctid = v.Zr },
                payeecompanyinfo = new pmtorderrqPmtorderPayeecompanyinfo { name = v.NazivPrimaoca, city = v.Mest1 },
                payeeaccountinfo = new pmtorderrqPmtorderPayeeaccountinfo { acctid = v.Ziro },
                trnuid = (uint)Math.Max(v.Id, 0),
                dtdue = v.DatValuta,
                trnamt = v.Iznos,
                trnplace = v.Mesto,
                purpose = v.OpisPlacanja,
                purposecode = ushort.TryParse(v.Sifra1, out var sifra) ? sifra : (ushort)0,
                curdef = v.Valuta,
                refmodel = string.IsNullOrWhiteSpace(v.S_Poziv1) ? null : v.S_Poziv1,
                refnumber = Broj(v.S_Poziv2),
                payeerefmodel = string.IsNullOrWhiteSpace(v.Sifra21) ? null : v.Sifra21,
                payeerefnumber = Broj(v.Sifra22),
                urgency = pmtorderrqPmtorderUrgency.ACH.ToString()
            };
        }

        /// <summary>
        /// Reference numbers in the XML are whole numbers: the digits are kept, and a reference
        /// that has none or does not fit gives 0.
        /// </summary>
        private static uint Broj(string tekst)
        {
            var cifre = new string((tekst ?? "").Where(char.IsDigit).ToArray());
            return uint.TryParse(cifre, out var broj) ? broj : 0;
        }

        private static string Tekst(object vrijednost)
        {
            if (vrijednost is XmlNode[] cvorovi)
                return string.Concat(cvorovi.Select(c => c.InnerText));
            return vrijednost?.ToString();
        }

        private static string Skrati(string tekst, int duzina)
        {
            return tekst != null && tekst.Length > duzina ? tekst.Substring(0, duzina) : tekst;
        }

        /// <summary>
        /// Accounts go into the text file as their 18 digits, without the dashes.
        /// </summary>
        private static string Racun(string racun)
        {
            return (racun ?? "").Replace("-", "");
        }

        private static string Polje(string tekst, int duzina)
        {
            return (Skrati(tekst ?? "", duzina) ?? "").PadRight(duzina);
        }
    }
}
