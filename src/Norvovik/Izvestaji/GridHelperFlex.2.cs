/*
 * Fills a FlexGrid summary row with a count of visible rows and totals of numeric columns, clears
 * column filters, builds a filter expression from active filters, and widens one column to take
 * the leftover width. All methods are static and read or write only the grid passed in. SumaGrida
 * uses row 1 as the summary row by turning it into a second fixed row, so data is expected from
 * row 2 on.
 */
using C1.Win.C1FlexGrid;
using System;
using System.Windows.Forms;

namespace Norvovik.Izvestaji
{
    public class GridHelperFlex
    {
        /// <summary>
        /// proračunava sumu grida
        /// </summary>
        public static void SumaGrida(C1.Win.C1FlexGrid.C1FlexGrid grid)
        {
            #region Proračun sume

            try
            {
                // With one fixed row, row 1 is frozen as the summary row by raising the fixed
                // count to 2. With two rows or fewer there is no data row after it, so the method
                // returns and changes nothing.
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

                foreach (C1.Win.C1FlexGrid.Column c in grid.Cols)
                {
                    if (c.Name.ToUpper().Equals("REDBROJ"))
                    {
                        c.Format = "n0"; // OVO OBAVEZNO 
                        int iMax = 0;
                        // Only rows that are still visible are counted, so rows hidden by a filter
                        // are left out. For example, five rows with one of rows 2 to 4 hidden give
                        // 2.
                        for (int row = 2; row < grid.Rows.Count; row++)
                        {
                            if (grid.Rows[row].IsVisible == true)
                            {
                                iMax++;
                            }
                        }

                        grid[1, c.Index] = iMax.ToString(System.Globalization.CultureInfo.CurrentCulture);
                    }
                    if (c.DataType == typeof(Decimal) || c.DataType == typeof(Double))
                    {
                        c.Format = "n2";
                        decimal dSum = 0;
                        // Each visible cell's text is parsed under the current culture, and text
                        // that does not parse is skipped. A null cell reads as empty text and is
                        // skipped as well.
                        for (int row = 2; row < grid.Rows.Count; row++)
                        {
                            if (grid.Rows[row].IsVisible == true)
                            {
                                decimal dtemp = 0;
                                if (decimal.TryParse(Convert.ToString(grid[row, c.Index]), out dtemp) == true)
                                {
                                    dSum += dtemp;
                                }
                            }
                        }
                        grid[1, c.Index] = dSum.ToString("n2");
                    }
                }
            }
            catch (Exception)
            {
            }
            #endregion
        }

        public static void SkloniFiltere(C1.Win.C1FlexGrid.C1FlexGrid grid)
        {
            foreach (C1.Win.C1FlexGrid.Column c in grid.Cols)
            {
                // Reset runs only on filters that still report active after ClearFilter, and it
                // drops their conditions.
                grid.ClearFilter(c);
                if (c.Filter.IsActive == true)
                {
                    c.Filter.Reset();
                }
            }
        }

        public static string GridVratiFilter(C1.Win.C1FlexGrid.C1FlexGrid grid)
        {
            string res = string.Empty;

            foreach (C1.Win.C1FlexGrid.Column c in grid.Cols)
            {
                // Only int, string and bool columns with an active filter are read. A bool column
                // reaches no branch, so it adds neither a clause nor an AND. Int gives Name = text
                // and string gives Name LIKE 'text%', both built from the filter's ToString.
                if (c.Filter.IsActive == true)
                {
                    if (c.DataType == typeof(int) || c.DataType == typeof(string) || c.DataType == typeof(bool))
                    {
                        string sFilterName = c.Name;
                        string sFilter = "";
                        if (c.DataType == typeof(int))
                        {
                            sFilter = c.Filter != null && c.Filter.ToString().Length > 0 ? sFilterName + " = " + c.Filter.ToString() : string.Empty;

                        }
                        else if (c.DataType != typeof(bool))
                        {
                            sFilter = c.Filter != null && c.Filter.ToString().Length > 0 ? sFilterName + " LIKE '" + c.Filter.ToString().Replace("'", "''") + "%'" : string.Empty;

                        }

                        if (res.Length > 0 && sFilter.Length > 0)
                        {
                            res += " AND ";
                        }

                        res += sFilter;
                    } // if int ili string
                } // if Filter.IsActive

            }

            return res;
        }

        public static void FlexFiksirajKolonu(C1.Win.C1FlexGrid.C1FlexGrid flex, int iBrKol)
        {
            int iResetWidth = 0;
            for (int i = 0; i < flex.Cols.Count; i++)
            {
                if (flex.Cols[i].Visible == true)
                {
                    iResetWidth = iResetWidth + flex.Cols[i].WidthDisplay;
                }

            }
            // Takes the target out of the total width of visible columns. iBrKol must be a valid
            // column index. Width 800 with the other columns at 500 gives 800 - 500 - 25 = 275. If
            // the others exceed the grid width, the column gets 200.
            iResetWidth = iResetWidth - flex.Cols[iBrKol].WidthDisplay;

            flex.Cols[iBrKol].WidthDisplay = iResetWidth > flex.Width ? 200 : flex.Width - iResetWidth - 25;

        }

    }// end class GridHelperFlex
}
