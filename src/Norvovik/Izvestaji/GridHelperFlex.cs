/*
 * Adds a totals row, counts visible rows, clears column filters, turns active filters into a SQL
 * condition and widens one column on a C1FlexGrid, with every method static and acting only on the
 * grid passed in. SumaGrida assumes row 0 is the header, row 1 holds totals and data starts at row
 * 2, and it makes row 1 fixed to get that layout. GridVratiFilter reads the filters that
 * SkloniFiltere clears, so calling SkloniFiltere first leaves it returning an empty string.
 */
using C1.Win.C1FlexGrid;
using System;
namespace Norvovik.Izvestaji
{
    ///<summary>
    ///Klasa pumocnih funkcija grida
    ///</summary>
    public class GridHelperFlex
    {
        /// <summary>
        ///Metoda koja vrsi sumiranje kolona
        /// </summary>
        /// <param name="grid">Kontrola kojy se sumira</param>
        public static void SumaGrida(C1FlexGrid grid)
        {
            try
            {
                // With only a header fixed, row 1 becomes a second fixed row for totals; a grid of
                // two rows or fewer has no data row left, so nothing is summed.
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
                        // Counts visible data rows from row 2 on, e.g. with 5 rows and row 3
                        // hidden the result is 2.
                        for (int a = 2; a < grid.Rows.Count; a++)
                        {
                            if (grid.Rows[a].IsVisible)
                            { brojVidljivih++; }
                        }
                        grid[1, col.Index] = brojVidljivih.ToString(System.Globalization.CultureInfo.CurrentCulture);
                    }
                    // Double columns are summed as decimal too, because each cell's text is parsed
                    // rather than its value being read.
                    if (col.DataType == typeof(decimal) || col.DataType == typeof(double))
                    {
                        col.Format = "n2";
                        decimal suma = 0;
                        for (int a = 2; a < grid.Rows.Count; a++)
                        {
                            if (grid.Rows[a].IsVisible)
                            {
                                decimal parse = 0;
                                // TryParse uses the current culture, and any cell text it cannot
                                // parse adds nothing to the sum.
                                if (Decimal.TryParse(Convert.ToString(grid[a, col.Index]), out parse))
                                {
                                    suma += parse;
                                }
                            }
                        }
                        // Any exception ends the loop, and the catch below drops it without a
                        // message, so columns handled before that keep their totals and later ones
                        // get none.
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
                // A filter still active after ClearFilter is reset too, so no column keeps a
                // filter.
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
                    // Bool columns pass this check but build no condition below, so they never add
                    // to the result.
                    if ((col.DataType == typeof(int) || col.DataType == typeof(string) || col.DataType == typeof(bool)))
                    {
                        string s = col.Name;
                        string kolona = "";
                        if (col.DataType == typeof(int))
                        {
                            // Integer filters give "Name = text", using whatever the filter's
                            // ToString returns.
                            kolona = col.Filter != null && col.Filter.ToString().Length > 0 ? s + " = " + col.Filter.ToString() : string.Empty;
                        }
                        else
                        {
                            if (col.DataType != typeof(bool))
                                kolona = col.Filter != null && col.Filter.ToString().Length > 0 ? s + " LIKE '" + col.Filter.ToString().Replace("'", "''") + "%'" : string.Empty;
                        }
                        // AND is added only when both parts are non-empty, so empty conditions
                        // leave no stray AND and no active filter gives an empty string.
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
            // Only the widths of the other visible columns remain, e.g. a total of 700 with column
            // p at 200 leaves 500.
            sirina -= flex.Cols[p].WidthDisplay;
            // If the other columns are wider than the grid, p gets 200; otherwise it fills the
            // rest less 25, e.g. a grid width of 800 minus 500 gives 275.
            flex.Cols[p].WidthDisplay = sirina > flex.Width ? 200 : flex.Width - sirina - 25;
        }
    }
}
