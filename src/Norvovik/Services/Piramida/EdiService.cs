/*
 * Reads an EDI invoice XML into documents, checks each document's VAT, and writes the importable
 * ones into the output-invoice book. ReadXml deserializes the file and runs ProveriStavke, which
 * clears the header Import flag and sets Greska when a check fails. UpisKnjigaIra later skips
 * every header whose Import is false. It first makes sure each buyer exists as a partner, then
 * inserts one Ira row per new document with consecutive sequence numbers, mapping headers through
 * EdiDokumentZaglavljeToIra.
 */
using Norvovik.Model;
using Norvovik.Model.Piramida;
using VelriTec.Application.Sifarnici.Dto;
using VelriTec.Models;
using VelriTec.Repositories;
using Microsoft.Extensions.DependencyInjection;
using Serilog;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;

namespace Norvovik.Services.Piramida
{
    public class EdiService
    {
        public List<EdiDokument> ReadXml(string path)
        {
            // A null or empty path falls back to a fixed default file.
            if(string.IsNullOrEmpty(path))
            {
                path = @"c:\ImportEdi\Racun_Piramida.xml";
            }
            var encLatin = Encoding.GetEncoding("Windows-1250");
            // Open a file for reading
            using (StreamReader sr = new StreamReader(path, encLatin))
            {
                // The XmlReader receives text that is already decoded, so the file is read as
                // Windows-1250 whatever encoding the XML declaration names.
                using (var xmlReader = XmlReader.Create(sr))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(Edi));
                    var edi = (Edi)serializer.Deserialize(xmlReader);
                    // Validation runs before the list is returned, so callers get Import and
                    // Greska already set.
                    ProveriStavke(edi);
                    return edi.dokument.ToList();
                }

            }
        }

        /// <summary>
        /// Marks a document not importable when any item has a VAT rate other than 21, or when item
        /// VAT does not add up to the header VAT within 0.03. It only ever sets Import to false,
        /// and a later failed check overwrites the Greska text of an earlier one.
        /// </summary>
        private void ProveriStavke(Edi edi)
        {
            foreach (var dokument in edi.dokument)
            {
                decimal pdv = 0;
                if (dokument.stavke != null)
                {
                    foreach (var stavka in dokument.stavke)
                    {
                        if (stavka.StopaPDV != 21)
                        {
                            dokument.zaglavlje.Greska = $"PDV nije 21% na artiklu {stavka.SifArtDob} {stavka.NazArt}";
                            dokument.zaglavlje.Import = false;
                        }
                        if (stavka.PDV != 0)
                        {
                            pdv += stavka.PDV;
                        }
                    }
                }
                // Example: header PDV 100.00 and an item sum of 99.98 give 0.02 and pass, while an
                // item sum of 99.96 gives 0.04 and fails. A document with no items sums to 0, so
                // it passes only if its header PDV is at most 0.03.
                var razlika = Math.Abs(dokument.zaglavlje.PDV - pdv);
                if (razlika > 0.03M)
                {
                    dokument.zaglavlje.Greska = $"Iznos sa PDV ({dokument.zaglavlje.PDV:n2}) nije jednak zbiru iznosa PDV u stavkama {pdv:n2}";
                    dokument.zaglavlje.Import = false;
                }
            }
        }

        public async Task UpisKnjigaIra(List<EdiDokumentZaglavlje> list, string kontoPrihoda = "6020", string kontoKupca = "2020")
        {

            var partneri = list
                .Select(edi => new Partneri { Partner = edi.sifraKupca, Naziv = edi.nazivKupca, Pib = edi.PIBKupca, Mesto = edi.mestoKupca });

            // Distinct compares the codes as read, before the padding below.
            var partneriDist = partneri.Distinct(new DistinctPartneriComparer());

            var partnerRepository = Servisi.ServiceProvider.GetRequiredService<IPartnerRepository>();

            // The customer list is loaded once, so partners created in this loop are not added to
            // it.
            var partneriKupci = await partnerRepository.GetKupciAsync(false);

            foreach (var partner in partneriDist)
            {
                // Codes shorter than four characters are zero-padded, "12" becoming "0012", before
                // the existence check. The ledger rows below use the same padded code.
                if (partner.Partner.Length < 4)
                {
                    partner.Partner = partner.Partner.PadLeft(4, '0');
                }
                if (partneriKupci.FirstOrDefault(x => x.Partner == partner.Partner) == null)
                {
                    await partnerRepository.CreatePartnerAsync(partner);
                }
            }

            var irList = new List<Ira>();
            var iraRepository = Servisi.ServiceProvider.GetRequiredService<IIraRepository>();
            // One connection is held for the ProveraStrukture call and for every insert.
            using (IDbConnection conn = iraRepository.GetConnection())
            {
                iraRepository.ProveraStrukture(conn);
                var racuni = iraRepository.GetAll();
                // Sequence numbers continue from the repository's next number for type 1, which is
                // the type every row here gets.
                int rbr = await iraRepository.NextRedBroj(1);
                foreach (var edi in list)
                {
                    if (!edi.Import) continue;
                    var ira = EdiDokumentZaglavljeToIra(edi);
                    // A document is skipped when the same document number and partner already
                    // exist in the book or were inserted earlier in this run.
                    if (racuni.FirstOrDefault(x => x.Dokument == ira.Dokument && x.Partner == ira.Partner) == null
                        && irList.FirstOrDefault(x => x.Dokument == ira.Dokument && x.Partner == ira.Partner) == null)
                    {
                        ira.Tip = 1;
                        ira.RedBroj = rbr;
                        ira.Konto = kontoPrihoda;
                        ira.KontoKd = kontoKupca;
                        var noviId = await iraRepository.CreateAsync(ira, conn);
                        // The counter advances only after a successful insert, so a failed row
                        // leaves no gap. Starting at 57 with three new documents where the second
                        // insert fails, the first gets 57 and the third gets 58.
                        if (noviId > 0)
                        {
                            ira.Id = noviId;
                            irList.Add(ira);
                            rbr++;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Maps a header to an Ira with all special-rate fields zeroed. The net base is gross minus
        /// VAT, for example 121.00 with PDV 21.00 gives 100.00. RedBroj -1 is replaced by
        /// UpisKnjigaIra. The partner code is left-padded with zeros to four characters, as in the
        /// partner loop, and PadLeft leaves longer codes unchanged.
        /// </summary>
        private Ira EdiDokumentZaglavljeToIra(EdiDokumentZaglavlje zaglavlje)
        {
            return new Ira
            {
                Dokument = zaglavlje.brDok,
                Datum = zaglavlje.DatumDokumenta,
                Dospece = zaglavlje.DatumDospeca,
                Objekat = "01",
                IznosRn = zaglavlje.IznosSaPDV,
                OsnObvez = zaglavlje.IznosSaPDV - zaglavlje.PDV,
                PorObvez = zaglavlje.PDV,
                NePodl = 0,
                Oslob = 0,
                Nulta = 0,
                OsnPotr = 0,
                OsnPotrNs = 0,
                PorPotr = 0,
                PorPotrNs = 0,
                OsnovicaNs = 0,
                OsnObvezNs = 0,
                PorObvezNs = 0,
                Partner = zaglavlje.sifraKupca.PadLeft(4, '0'),
                Naziv = zaglavlje.nazivKupca,
                Pib = zaglavlje.PIBKupca,
                Placen = false,
                Protokol = 0,
                RedBroj = -1,
                Tip = 1,
            };
        }
    }
}
