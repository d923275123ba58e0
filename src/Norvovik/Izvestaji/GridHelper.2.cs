/*
 * Sets TrueDBGrid column footers to row counts and numeric totals computed from the bound
 * DataTable. The totals are limited by a filter expression built from each column's FilterText.
 * The file also holds FlexGrid helpers that fill a summary row, clear filters, build a filter
 * expression and size one column. The TrueDBGrid SumaGrida calls GridVratiFilter first, so its
 * totals follow the rows the column filters leave. All members are static and keep no state
 * between calls.
 */
using C1.Win.C1TrueDBGrid;
using System;
using System.Collections;
using System.Windows.Forms;

namespace Norvovik.Izvestaji
{
    public class GridHelper
    {
        /// <summary>
        /// proračunava sumu grida
        /// </summary>
        public static void SumaGrida(C1.Win.C1TrueDBGrid.C1TrueDBGrid grid)
        {
            #region Proračun sume

            try
            {
                System.Data.DataTable dataTable = null;
                // The filter is built first so that DataTable.Compute totals only the matching
                // rows. An empty string makes Compute take every row.
                string filter = GridVratiFilter(grid);
                // The table is found through a BindingSource whose List is a DataView, a bound
                // DataTable, or a bound DataView. Any other source leaves dataTable null. A
                // BindingSource over a list that is not a DataView throws a cast exception, which
                // the empty catch swallows before footers are turned on.
                if (grid.DataSource is BindingSource) { dataTable = (System.Data.DataTable)((System.Data.DataView)((BindingSource)grid.DataSource).List).Table; }
                else if (grid.DataSource is System.Data.DataTable) { dataTable = (System.Data.DataTable)grid.DataSource; }
                else if (grid.DataSource is System.Data.DataView) { dataTable = (System.Data.DataTable)((System.Data.DataView)(grid.DataSource)).Table; }


                // objSum is shared by all columns. When there is no DataTable, a footer shows the
                // last value computed, and a null objSum in the REDBROJ branch throws and ends the
                // pass silently.
                object objSum = null;
                if (grid.ColumnFooters == false) { grid.ColumnFooters = true; }
                foreach (C1.Win.C1TrueDBGrid.C1DataColumn c in grid.Columns)
                {
                    C1.Win.C1TrueDBGrid.C1DisplayColumn colExt = grid.Splits[0].DisplayColumns[c];
                    string sColumnName = c.DataField;
                    // In GroupBy view the grid aggregates per group: SIFRA counts and numeric
                    // columns sum. The REDBROJ footer is set only in Normal view, while numeric
                    // footers are set in both views.
                    if (sColumnName.ToUpper().Equals("SIFRA") && grid.DataView == DataViewEnum.GroupBy)
                    {
                        colExt.DataColumn.Aggregate = AggregateEnum.Count;
                    }
                    if (sColumnName.ToUpper().Equals("REDBROJ") && grid.DataView == DataViewEnum.Normal)
                    {
                        colExt.DataColumn.NumberFormat = "n0";
                        if (dataTable != null)
                        {
                            // COUNT gives the number of filtered rows whose REDBROJ value is not
                            // null. A failed conversion stores 0.0, which still parses to 0 for
                            // the n0 footer.
                            object obj = dataTable.Compute(string.Format("COUNT({0})", sColumnName), filter);
                            if (obj == null || obj == DBNull.Value) { objSum = 0; }
                            else
                            {
                                try { objSum = System.Convert.ToDecimal(obj); } catch (Exception) { objSum = 0.0; }
                            }
                        }
                        c.FooterText = decimal.Parse(objSum.ToString()).ToString("n0");
                    }
                    if (c.DataType == typeof(Decimal) || c.DataType == typeof(Double))
                    {
                        if (grid.DataView == DataViewEnum.GroupBy)
                        {
                            colExt.DataColumn.Aggregate = AggregateEnum.Sum;
                        }
                        colExt.DataColumn.NumberFormat = "n2";
                        if (dataTable != null)
                        {
                            // SUM totals the column over the filtered rows, and a DBNull result
                            // becomes 0. The value goes through ToString and decimal.Parse under
                            // the current culture, so 1200.5 and 300 show as 1,500.50 under an
                            // English culture.
                            object obj = dataTable.Compute(string.Format("SUM({0})", sColumnName), filter);
                            if (obj == null || obj == DBNull.Value) { objSum = 0; }
                            else
                            {
                                try { objSum = System.Convert.ToDecimal(obj); } catch (Exception) { objSum = 0.0; }
                            }
                        }
                        if (objSum != null)
                        {
                            c.FooterText = decimal.Parse(objSum.ToString()).ToString("n2");
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            #endregion
        }

        public static Hashtable GetSumaGrida(C1.Win.C1TrueDBGrid.C1TrueDBGrid grid)
        {
            // Always returns a new empty Hashtable, and the grid is not read.
            return new Hashtable();
        }

        public static string GridVratiFilter(C1.Win.C1TrueDBGrid.C1TrueDBGrid grid)
        {
            string res = string.Empty;

            foreach (C1.Win.C1TrueDBGrid.C1DataColumn c in grid.Columns)
            {
                // Only columns with non-empty FilterText of type int, string or bool add a clause;
                // other types are skipped even when filtered. Clauses are joined with AND. For
                // example, Sifra with 5 and Naziv with ab give Sifra = 5 AND Naziv LIKE 'ab%'.
                if (c.FilterText != null && c.FilterText.Length > 0)
                {
                    if (c.DataType == typeof(int) || c.DataType == typeof(string) || c.DataType == typeof(bool))
                    {
                        string sFilterName = c.DataField;
                        string sFilter;

                        if (c.DataType == typeof(int))
                        {
                            int iFilter;
                            sFilter = c.FilterText != null && c.FilterText.Length > 0 && int.TryParse(c.FilterText, out iFilter) ? sFilterName + " = " + c.FilterText : string.Empty;

                        }
                        else if (c.DataType == typeof(bool))
                        {
                            // Int and bool text is inserted unquoted and unchanged, so it must
                            // already be a valid literal in the expression. Int text that is not
                            // a whole number adds no clause.
                            sFilter = c.FilterText != null && c.FilterText.Length > 0 ? sFilterName + " = " + (c.FilterText) : string.Empty;
                        }
                        else
                        {
                            // Single quotes are doubled so the text stays inside the quoted
                            // pattern, and ab'c becomes Naziv LIKE 'ab''c%'. The trailing %
                            // matches values that start with the text.
                            sFilter = c.FilterText != null && c.FilterText.Length > 0 ? sFilterName + " LIKE '" + c.FilterText.Replace("'", "''") + "%'" : string.Empty;
                        }

                        if (res.Length > 0 && sFilter.Length > 0)
                        {
                            res += " AND ";
                        }

                        res += sFilter;
                    } // if int ili string
                } // if FilterText

            }

            return res;
        }

        /// <summary>
        /// proračunava sumu grida
        /// </summary>
        public static void SumaGrida(C1.Win.C1FlexGrid.C1FlexGrid grid)
        {
            #region Proračun sume

            try
            {
                // With exactly one fixed row and at least three rows, row 1 is frozen as the
                // summary row. Data is read from row 2 whatever the fixed count was.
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
                        // Only visible rows are counted, so the count follows whatever the user
                        // has filtered out.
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
                        for (int row = 2; row < grid.Rows.Count; row++)
                        {
                            if (grid.Rows[row].IsVisible == true)
                            {
                                decimal dtemp = 0;
                                // Text that decimal.TryParse cannot read under the current culture
                                // is skipped. A null cell reads as empty text and is skipped too.
                                if (decimal.TryParse(System.Convert.ToString(grid[row, c.Index]), out dtemp) == true)
                                {
                                    dSum += dtemp;
                                }
                            }
                        }
                        // The total is written as n2 text into summary row 1. Visible cells 2.5
                        // and 1.25 give 3.75.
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
                // ClearFilter runs on every column, and Reset then clears any filter that still
                // reports active.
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
                // Bool columns pass the type check but reach no branch, so sFilter stays empty and
                // they add neither a clause nor an AND.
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
            for (int i=0; i<flex.Cols.Count; i++)
            {
                if (flex.Cols[i].Visible == true)
                {
                    iResetWidth = iResetWidth + flex.Cols[i].WidthDisplay;
                }

            }
            // The target is taken out of the visible total so it is not counted against itself.
            // Width 600 with the others at 400 gives 600 - 400 - 25 = 175. If the others exceed
            // the grid width, the column gets 200.
            iResetWidth = iResetWidth - flex.Cols[iBrKol].WidthDisplay;

            flex.Cols[iBrKol].WidthDisplay = iResetWidth > flex.Width ? 200 : flex.Width - iResetWidth - 25;

        }

    }
}
