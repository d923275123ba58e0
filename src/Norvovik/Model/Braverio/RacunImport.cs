/*
 * Holds one imported invoice with its service lines. FromExcelRacunImport copies the header from
 * an ExcelRacunImport and turns each missing number into zero. SetDokument then builds the
 * document label from Prefix and InvNumb, so call it only after both are set.
 */
using System;
using System.Collections.Generic;

namespace Norvovik.Model.Braverio
{
    public class RacunImport
    {
        public bool Import { get; set; } = true;
        /// <summary>
        /// DatumFakture defaults to today's date with no time part, while DatumImporta keeps the
        /// current time.
        /// </summary>
        public DateTime DatumFakture { get; set; } = DateTime.Today;
        public DateTime DatumImporta { get; set; } = DateTime.Now;

        public List<RacunImportStavka> Stavke { get; set; } = new List<RacunImportStavka>();
        [System.ComponentModel.Browsable(false)]
        public int FileId { get; set; }
        public decimal Iznos { get; set; }
        public string Prefix { get; set; }
        public int InvNumb { get; set; }
        public string Partner { get; set; }
        public int Broj { get; set; }
        public string Dokument { get; set; }
        public string Objekat { get; set; } = "40";

        public decimal IznosNorvovik { get; internal set; }

        public void SetDokument()
        {
            // Pads the number to at least four digits: Prefix "A" with InvNumb 7 gives "A0007",
            // 12345 gives "A12345", and a null Prefix adds nothing.
            Dokument = $"{Prefix}{InvNumb:0000}";
        }

        public static RacunImport FromExcelRacunImport(ExcelRacunImport excelRacun)
        {
            return new RacunImport
            {
                FileId = excelRacun.FileId.GetValueOrDefault(),
                Iznos = excelRacun.InvoicedAmount.GetValueOrDefault(),
                Prefix = excelRacun.InvSeries,
                InvNumb = excelRacun.InvNumber.GetValueOrDefault(),
                Partner = excelRacun.CustomerCode
            };
        }
    }
}
