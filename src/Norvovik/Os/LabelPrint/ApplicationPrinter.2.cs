/*
 * Lists the installed printers in ordinal order and picks the first whose name contains
 * Printer_Name from OsSettings.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;

namespace Norvovik.Os.LabelPrint
{
    public class ApplicationPrinter
    {
        private OsSettings Settings = new OsSettings();
        public ApplicationPrinter()
        {

        }

        public IList<string> InstalledPrinters()
        {
            return ToSortedStringArray(PrinterSettings.InstalledPrinters);
        }

        public string DefaultZebraPrinter()
        {
            // Because the list is sorted ordinally, which is case-sensitive, the first matching
            // name in that order wins.
            foreach (var item in InstalledPrinters())
            {
                if (!string.IsNullOrEmpty(item))
                {
                    if (item.Contains(Settings.Printer_Name)) return item;
                }
            }
            // Returns null when no installed printer's name contains the configured text.
            return null;
        }

        private IList<string> ToSortedStringArray(PrinterSettings.StringCollection printers)
        {
            List<string> result = new List<string>();
            foreach (string printer in printers)
            {
                result.Add(printer);
            }
            result.Sort(StringComparer.Ordinal);
            return result;
        }

    }
}
