/*
 * Turns pipe-delimited text lines into a worksheet and adds a SUM row below the data for numeric
 * columns, then saves and opens the book. A header description gives each column a caption and a
 * type, and each text line is parsed into typed cells. Napravi calls ParsirajZaglavlje, which
 * fills kolonaInfos, then ParsirajRed for each line, FormulaInt for each total and getFileFormat
 * for the save format. ParsirajRed reads the kolonaInfos field, so ParsirajZaglavlje must run
 * first. Every call on one instance reuses the same C1XLBook.
 */
namespace Norvovik.Izvestaji.Model
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text;
    using C1.C1Excel;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;

	public class ExcelExporter
    {
        #region Fields


        /// <summary>
        /// One workbook per exporter. Napravi writes into its first sheet, so a second call writes
        /// over the same sheet and adds columns again.
        /// </summary>
        readonly C1XLBook _knjiga;
        private XLStyle stilBroj;
        private XLStyle stilDatum;

        string _naslov;
        string _imeFajlaExcel = "Knjiga.xlsx";
        string _inputFajl = @"c:\VelriTec\dldizv\ex70554.txt";
        string[] _tekstRedovaStrings = {
            "101001|COLG.TP MAX WHITE MEN 75ML|KOM|12|2.424,00|2,24|2,666|5.429,76|2.1.2015",
            "101002|COLG. ZP MAX WHITE 75ML|KOM|12|2.016,00|1,46|1,737|2.943,36|25.1.2015",
            "101004|COLG. ZP MAX WHITE ONE ACTIVE 75ML|KOM|12|2.664,00|2,24|2,666|5.967,36|2.8.2015",
            "101008|COLG. PLAX MAX WHITE ONE 250 ML|KOM|12|900,00|1,90|2,261|1.710,00|5.11.2015" };

        /// <summary>
        /// Header description: the first field is the title, stored in _naslov, and each later
        /// field is Caption:format. A format starting with n, d or c makes the column Number,
        /// DateTime or Currency, and any part after a second colon is not read.
        /// </summary>
        string _prviRed = "Lager Lista|Šifra|Naziv|Jm|Pakovanje|Zalihe:n2:N|Cena:n2|Cena Sa Pdv:n2|Iznos:n2|Datum:d";

        List<KolonaInfo> kolonaInfos;
        #endregion

        /// <summary>
        /// Builds the two shared styles, bold two-decimal numbers and short dates, each converted
        /// from a .NET format string using the current culture.
        /// </summary>
        public ExcelExporter()
        {
            _knjiga = new C1XLBook();
            Font fBold = new Font(_knjiga.DefaultFont.FontFamily, 10, FontStyle.Bold);

            stilBroj = new XLStyle(_knjiga) { 
                Format = C1.C1Excel.XLStyle.FormatDotNetToXL("n2", CultureInfo.CurrentCulture),
                Font = fBold
            };
            stilDatum = new XLStyle(_knjiga) { 
                Format = C1.C1Excel.XLStyle.FormatDotNetToXL("d", CultureInfo.CurrentCulture),
            };
        }

        public string InputFajl
        {
            get { return _inputFajl; }
            set {_inputFajl = value; }
        }

        /// <summary>
        /// Reads the input lines when the file exists; otherwise it keeps the lines already held,
        /// which on a new instance are the built-in sample rows. It then writes the title cell,
        /// captions, data and totals and saves the book. The header always comes from _prviRed,
        /// never from the input file.
        /// </summary>
        public void Napravi(string inputFajl = null, string imeFajlaExcel = "Knjiga.xlsx", FileFormatXl fileFormatXl = FileFormatXl.OpenXml)
        {
            int sledeciRed = 0;
            _inputFajl = inputFajl ?? _inputFajl;
            
            if (File.Exists(_inputFajl))
            {
                // Code page 1250 is read with replacement fallbacks, so bytes that don't decode
                // become a replacement character instead of throwing.
                _tekstRedovaStrings = File.ReadAllLines(_inputFajl, Encoding.GetEncoding(
			1250,
			EncoderFallback.ReplacementFallback,
			DecoderFallback.ReplacementFallback));
			}
			_imeFajlaExcel = imeFajlaExcel;

            // Set author property
            _knjiga.Author = "VelriTec Aplikacija -Studio NORVOVIK ";
            _knjiga.CompatibilityMode = CompatibilityMode.Excel2007;

            int brojReda = _tekstRedovaStrings.Length;
            // The column count comes from the first line, so an input with no lines throws here.
            // Every later line must split into at least that many fields.
            int brojKolona = _tekstRedovaStrings[0].Split('|').Length;
            // Sheet rows are zero-based: row 0 holds a caption, row 2 the column captions, and
            // data starts at row 3.
            int pocetak = 3;

            kolonaInfos = ParsirajZaglavlje(_prviRed);

            // Access first worksheet in the book
            XLSheet sheet = _knjiga.Sheets[0];

            for (int j = 0; j < brojKolona; j++)
            {
                XLColumn col = new XLColumn();
                sheet.Columns.Add(col);
            }

            // Fill  wiht some values
            sheet[0, 0].Value = _naslov;
            for (int j = 0; j < brojKolona; j++)
            {
                sheet[pocetak -1, j].Value = kolonaInfos[j].Zaglavlje;
            }
            // Input line k goes to sheet row k + 3, so four lines fill rows 3 to 6.
            for (int redTekst = pocetak; redTekst < (brojReda + pocetak); redTekst++)
            {
                IList<CellEx> celije = ParsirajRed(_tekstRedovaStrings[redTekst-pocetak]);
                for (int j = 0; j < brojKolona; j++)
                {
                     sheet[redTekst, j].Value = celije[j].Value;
                }
            }

            // Totals go in the row right after the data; four lines put them in row 7.
            sledeciRed = brojReda + pocetak;

            for (int j = 0; j < kolonaInfos.Count; j++)
            {
                // The range spans rows 3 to brojReda + 3, which is the data plus the totals row,
                // so the style also reaches the total cell.
                XLCellRange range = new XLCellRange(sheet, (pocetak), (brojReda + pocetak), j, j);
                if (kolonaInfos[j].Tip == DataType.Number || kolonaInfos[j].Tip == DataType.Currency )
                {
                    range.Style = stilBroj;
                    // kolonaInfos is built only by ParsirajZaglavlje, which never sets Suma, so a
                    // total is written exactly when Format is "n2". Zalihe, Cena, Cena Sa Pdv and
                    // Iznos all qualify.
                    if (kolonaInfos[j].Suma || kolonaInfos[j].Format == "n2")
                    {
                        // With four lines and column index 4 (E, Zalihe) the formula is
                        // =SUM(E3:E7). FormulaInt writes the zero-based rows 3 and 7 unchanged
                        // into one-based A1 notation, so the range covers the caption row and the
                        // four data rows. SUM passes over the caption text.
                        sheet[sledeciRed, j].Formula = "=SUM(" + FormulaInt(range) + ")";
                        sheet[sledeciRed, j].Style = stilBroj;
                    }
                       
                }
                if (kolonaInfos[j].Tip == DataType.DateTime)
                {
                    range.Style = stilDatum;
                }
                    
                
            }
            // Name worksheet
            sheet.Name = "Strana1";

            // Otvori export fajl
            {
                try
                {
                    // The book is saved in the chosen format; a name without a folder is saved
                    // relative to the current working directory. If the file then exists, it is
                    // opened with the program Windows associates with its extension.
                    _knjiga.Save(_imeFajlaExcel, getFileFormat(fileFormatXl));
                    if (File.Exists(_imeFajlaExcel))
                    {
                        Process.Start(_imeFajlaExcel);
                    }

                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }
        private string FormulaInt(XLCellRange range)
        {
            return FormulaInt(range.ColumnFrom, range.RowFrom, range.ColumnTo, range.RowTo);
        }

        /// <summary>
        /// Maps column indexes through a 26-letter table, so only columns 0 to 25 (A to Z) work; a
        /// higher index throws IndexOutOfRangeException. Row numbers are written exactly as given.
        /// </summary>
        private string FormulaInt(int kolona, int red, int kolonaDo, int redDo)
        {
            var kolone = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            return $"{kolone[kolona]}{red}:{kolone[kolonaDo]}{redDo}";
        }
       

        /// <summary>
        /// Splits the header on pipes, keeps field 0 as the title and turns each later field into a
        /// KolonaInfo, so data column j matches header field j + 1. A null header returns null.
        /// </summary>
        List<KolonaInfo> ParsirajZaglavlje(string prviRed)
        {
            if (prviRed != null)
            {
                string[] zaglavlje = prviRed.Split('|');
                _naslov = zaglavlje[0];
                List<KolonaInfo> kolonaInfos = new List<KolonaInfo>(); 

                for (int i = 1; i < zaglavlje.Length; i++)
                {
                    var zaglavlje2 = zaglavlje[i].Split(':');
                    var tekst = zaglavlje2[0];
                    var format = zaglavlje2.Length > 1 ? zaglavlje2[1] : null;
                    KolonaInfo kolonaInfo = new KolonaInfo() { Zaglavlje = tekst, Format = format };
                    if (format != null)
                    {
                        if (format.StartsWith("n"))
                        {
                            kolonaInfo.Tip = DataType.Number;
                            kolonaInfo.Format = format;
                             
                        }
                        else if (format.StartsWith("d"))
                        {
                            kolonaInfo.Tip = DataType.DateTime;
                            kolonaInfo.Format = format;
                           
                        }
                        else if (format.StartsWith("c"))
                        {
                            kolonaInfo.Tip = DataType.Currency;
                            kolonaInfo.Format = format;
                        }
                    }
                    kolonaInfos.Add(kolonaInfo);
                }
                return kolonaInfos;
            }
            return null;
        }

        /// <summary>
        /// Splits one line on pipes and converts each field by its column's Tip using the current
        /// culture: Number and Currency become decimal, DateTime becomes DateTime, anything else
        /// stays text. A line with more fields than kolonaInfos has entries throws here. A value
        /// the culture can't read throws FormatException and stops the export; the sample value
        /// 2.424,00 reads as 2424 only in a culture with dot grouping and comma decimals.
        /// </summary>
        internal IList<CellEx> ParsirajRed(string red)
        {
            var celije = red.Split('|');
            IList<CellEx> celiijeEx = new List<CellEx>(celije.Length);
            for (int i = 0; i < celije.Length; i++)
            {
                CellEx cellEx = new CellEx();
                cellEx.Text = celije[i];
                var tip = kolonaInfos[i].Tip;
                if (tip == DataType.Number || tip == DataType.Currency)
                {
                    cellEx.Value = Convert.ToDecimal(cellEx.Text, CultureInfo.CurrentCulture);
                }
                else if (tip == DataType.DateTime)
                {
                    cellEx.Value = Convert.ToDateTime(cellEx.Text, CultureInfo.CurrentCulture);
                }
                else
                {
                    cellEx.Value = cellEx.Text;
                }

                celiijeEx.Add(cellEx);
            }
            return celiijeEx;
        }

        /// <summary>
        /// Maps the exporter's own format enum to the C1Excel one. OpaqueBiff8 maps to BiffX, and
        /// any value outside the listed cases throws ArgumentOutOfRangeException.
        /// </summary>
        private static FileFormat getFileFormat(FileFormatXl fileFormatXl)
        {
            FileFormat outputfileFormat = FileFormat.OpenXml;
            switch (fileFormatXl)
            {
                case FileFormatXl.Biff8:
                    outputfileFormat = FileFormat.Biff8;
                    break;
                case FileFormatXl.OpaqueBiff8:
                    outputfileFormat = FileFormat.BiffX;
                    break;
                case FileFormatXl.OpenXml:
                    outputfileFormat = FileFormat.OpenXml;
                    break;
                case FileFormatXl.OpenXmlTemplate:
                    outputfileFormat = FileFormat.OpenXmlTemplate;
                    break;
                case FileFormatXl.Csv:
                    outputfileFormat = FileFormat.Csv;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("fileFormatXl", fileFormatXl, null);
            }
            return outputfileFormat;
        }
    }


}
