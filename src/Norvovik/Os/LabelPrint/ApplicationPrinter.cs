/*
 * Lists the installed printers sorted by ordinal comparison, then returns the first name
 * containing the configured Settings.Printer_Name, or null if none matches.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;

namespace Norvovik.Os.LabelPrint
{
    public class ApplicationPrinter
    {
        private OsSettings Settings = new OsSettings();
        public IList<string> InstalledPrinters()
        {
            return ToSortedStringArray(PrinterSettings.InstalledPrinters);
        }

        public string DefaultZebraPrinter()
        {
            foreach (string printer in InstalledPrinters())
            {
                if (printer != null && printer != "")
                {
                    // The match is a case-sensitive substring test, and sorted order decides among
                    // several matches: with "A-Label" and "B-Label" and a setting of "Label",
                    // "A-Label" is returned.
                    if (printer.Contains(Settings.Printer_Name)) return printer;
                }
            }
            return null; // couldn't find any Zebra printer
        }

        private IList<string> ToSortedStringArray(PrinterSettings.StringCollection printers)
        {
            List<string> list = new List<string>();
            foreach (string printer in printers)
            {
                list.Add(printer);
            }
            // Ordinal order puts uppercase before lowercase, so "Zeta" comes before "alpha".
            list.Sort(StringComparer.Ordinal);
            return list;
        }
    } //cls
}//ns
