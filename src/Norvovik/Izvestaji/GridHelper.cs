/*
 * Provides static helpers for C1FlexGrid report grids: summing numeric columns into a totals row,
 * counting visible rows, clearing filters, building a SQL WHERE fragment from active filters, and
 * stretching one column. Row 1 serves as the totals row under the header and data rows begin at
 * index 2. The filter string covers only int and string columns and is empty when no filter is
 * active.
 */
using System;
using System.Globalization;
using C1.Win.C1FlexGrid;

namespace Norvovik.Izvestaji
{
    ///<summary>
    ///Klasa pumocnih funkcija grida
    ///</summary>
    public class GridHelper
    {
        /// <summary>
        ///Metoda koja vrsi sumiranje kolona
        /// </summary>
        /// <param name="grid">Kontrola kojy se sumira</param>
        public static void SumaGrida(C1FlexGrid grid)
        {
            try
            {
                // Row 1 is fixed to hold totals only when there are more than two rows; with two
                // rows or fewer the method returns without changes.
                if (grid.Rows.Fixed == 1)
                {
                    if (grid.Rows.Count > 2)
                    {
                        grid.Rows.Fixed = 2;
                    }
                    else
                    {
                        return;
                    }
                }

                foreach (Column col in grid.Cols)
                {
                    if (col.Name.ToUpper().Equals("REDBROJ"))
                    {
                        col.Format = "n0";
                        int brojVidljivih = 0;
                        // Only visible rows are counted, so rows hidden by a filter are left out,
                        // e.g. 6 rows with one hidden gives 3.
                        for (int a = 2; a < grid.Rows.Count; a++)
                        {
                            if (grid.Rows[a].IsVisible)
                            { brojVidljivih++; }
                        }
                        grid[1, col.Index] = brojVidljivih.ToString(CultureInfo.CurrentCulture);
                    }
                    // Decimal and double columns get the n2 format and a sum of their parsed cell
                    // text.
                    if (col.DataType == typeof(decimal) || col.DataType == typeof(double))
                    {
                        col.Format = "n2";
                        decimal suma = 0;
                        for (int a = 2; a < grid.Rows.Count; a++)
                        {
                            if (grid.Rows[a].IsVisible)
                            {
                                decimal parse = 0;
                                // Parsing uses the current culture, and text that does not parse
                                // is skipped.
                                if (Decimal.TryParse(Convert.ToString(grid[a, col.Index]), out parse))
                                {
                                    suma += parse;
                                }
                            }
                        }
                        // An exception in any column stops the rest, and the empty catch below
                        // keeps it from reaching the caller.
                        grid[1, col.Index] = suma.ToString("n2");
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        ///Metoda koja uklanja sve filtere na koloni
        /// </summary>
        /// <param name="grid">Kontrola u kojoj se vrši operacija</param>
        public static void SkloniFiltere(C1FlexGrid grid)
        {
            foreach (Column col in grid.Cols)
            {
                grid.ClearFilter(col);
                // After ClearFilter, a filter that is still active is reset, so every column ends
                // up unfiltered.
                if (col.Filter.IsActive) col.Filter.Reset();
            }
        }
        /// <summary>
        ///Metoda koja vraca string upita filtera
        /// </summary>
        /// <param name="grid">Kontrola nad kojom se vrši operacija</param>
        /// <returns>Sql string filteronog izvještaja</returns>
        public static string GridVratiFilter(C1FlexGrid grid)
        {
            string flt = string.Empty;
            foreach (Column col in grid.Cols)
            {
                if (col.Filter.IsActive)
                {
                    // Bool columns get no condition, since only the int and string branches below
                    // build one.
                    if ((col.DataType == typeof(int) || col.DataType == typeof(string) || col.DataType == typeof(bool)))
                    {
                        string s = col.Name;
                        string kolona = "";
                        if (col.DataType == typeof(int))
                        {
                            // For integer columns the filter text is inserted unquoted as "Name =
                            // text".
                            kolona = col.Filter != null && col.Filter.ToString().Length > 0 ? s + " = " + col.Filter.ToString() : string.Empty;
                        }
                        else
                        {
                            if (col.DataType != typeof(bool))
                                kolona = col.Filter != null && col.Filter.ToString().Length > 0 ? s + " LIKE '" + col.Filter.ToString().Replace("'", "''") + "%'" : string.Empty;
                        }
                        // Conditions are joined with AND only between non-empty parts.
                        if (flt.Length > 0 && kolona.Length > 0)
                            flt += " AND ";
                        flt += kolona;
                    }
                }
            }
            return flt;
        }
        /// <summary>
        ///Metoda koja širi zadanu kolonu do maksimalne širine moguće na preostalom dijelu kontrole
        /// </summary>
        /// <param name="flex">Kontrola nad kojom se vrši operacija</param>
        /// <param name="p">Kolona koja se širi</param>
        public static void FlexFiksirajKolonu(C1FlexGrid flex, int p)
        {
            int sirina = 0;
            for (int a = 0; a < flex.Cols.Count; a++)
            {
                if (flex.Cols[a].Visible)
                {
                    sirina += flex.Cols[a].WidthDisplay;
                }
            }
            // Subtracting column p leaves the width of the other visible columns.
            sirina -= flex.Cols[p].WidthDisplay;
            // Column p is set to 200 when the others already exceed the grid width, and otherwise
            // to the remaining width minus 25, e.g. 600 minus 400 gives 175.
            flex.Cols[p].WidthDisplay = sirina > flex.Width ? 200 : flex.Width - sirina - 25;
        }
    }
}
