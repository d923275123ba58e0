/*
 * Static helpers over ADO.NET DataTable, DataRow and DataView. They compare cell values with
 * DBNull treated as a value, gather a column into an ArrayList, copy tables with or without rows,
 * collect distinct values, look up a value, turn a filtered view into a table, pick random members
 * and sum rows by group. Each returns a new table or list, except SumTableByGroup, which clears
 * and fills the destination table it is given.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;

namespace Norvovik.Util.Utils
{
	/// <summary>
	/// Klasa sa statičkim metodama za rad sa tabelama i izvorima tabela npr DataView
	/// </summary>
	public class Tables
	{
		private Tables() { }

		/// <summary>
		/// Porediće dve komponente bez obzira da li su obe NULL ili imaju istu vrednost
		/// </summary>
		public static bool ColumnEqual(object a, object b)
		{
			// Two DBNulls count as equal and one DBNull against a value as unequal; otherwise
			// b.Equals(a) decides, so types must match: a boxed int 1 and a long 1 are unequal.
			if ((a == DBNull.Value && b == DBNull.Value) ||
				(a != DBNull.Value && b != DBNull.Value && b.Equals(a))
				)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Iz zadate tabele na osnovu uslova uzima vrednost u okviru kolone i vraća je
		/// kao ArrayList tip
		/// </summary>
		public static ArrayList ColumnToArrayList(DataTable dt, string columnName, string condition)
		{
			ArrayList ret = new ArrayList();
			// A missing column gives an empty list instead of an exception; condition is a
			// DataTable.Select filter expression applied to current rows only.
			if (dt.Columns[columnName] != null)
				foreach (DataRow dr in dt.Select(condition, "", DataViewRowState.CurrentRows))
				{
					ret.Add(dr[columnName]);
				}
			return ret;
		}
		/// <summary>
		/// Kopira definiciju tabele sa podacima
		/// </summary>
		public static DataTable CopyTable(DataTable izvor)
		{
			return CopyTable(izvor, true);
		}
		/// <summary>
		/// Kopira definiciju tabele ako sa ili bez podataka, zavisno od parametra
		/// </summary>
		public static DataTable CopyTable(DataTable izvor, bool kopirajVrednosti)
		{
			DataTable rez = new DataTable(izvor.TableName);
			foreach (DataColumn dcR in izvor.Columns)
			{
				// Only column names and data types are copied, not keys, constraints or defaults.
				rez.Columns.Add(dcR.ColumnName).DataType = dcR.DataType;
			}
			if (kopirajVrednosti)
			{
				foreach (DataRow dr in izvor.Rows)
				{
					// Deleted rows are skipped because their current values cannot be read;
					// AcceptChanges then leaves every copied row Unchanged.
					if (dr.RowState != DataRowState.Deleted)
						rez.Rows.Add(dr.ItemArray);
				}
				rez.AcceptChanges();
			}
			return rez;
		}

		/// <summary>
		/// Vraća DataTable u okviru koga se nalaze samo distinktivne komponente iz kolone.
		/// </summary>
		public static DataTable DistinctValues(DataRow[] redovi, string columnName)
		{
			// Null, not an empty table, is returned for no rows or an unknown column, so callers
			// must check for it.
			if (redovi.Length == 0) return null;
			if (redovi[0].Table.Columns[columnName] == null) return null;
			DataTable prazna = redovi[0].Table.Clone();
			if (prazna.Columns[columnName] == null) return null;

			DataTable tabRez = new DataTable("distinct");
			tabRez.Columns.Add(columnName, prazna.Columns[columnName].DataType);

			// Deleted and Detached rows are skipped. Values are made distinct through object
			// equality and sorted ascending, and DBNull is kept as one of them.
			foreach (object o in (from x in redovi.AsEnumerable() where x.RowState != DataRowState.Deleted && x.RowState != DataRowState.Detached select x[columnName]).Distinct().OrderBy(x => x == DBNull.Value ? null : x))
			{
				tabRez.Rows.Add(o);
			}
			return tabRez;
		}

		/// <summary>
		/// Pretražuje tabelu tražeći zadatu vrednost u određenoj koloni i kada ga nađe
		/// u istom redu vraća vrednost iz zadate kolone
		/// </summary>
		public static string FindValueInTable(DataTable tabela, string ulaznaVrednost, string nazivUlKolone, string nazivIzlKolone)
		{
			string rez = "";
			try
			{
				// The filter is built by concatenation, so a text value must carry its own quotes:
				// "'ABC'" yields "Sifra = 'ABC'". Only the first match is used, and any error,
				// including a bad filter or unknown column, returns "".
				DataRow[] dra = tabela.Select(nazivUlKolone + " = " + ulaznaVrednost);
				if (dra.Length > 0) rez = Convert.ToString(dra[0][nazivIzlKolone]);

			}
			catch { }
			return rez;
		}

		/// <summary>
		/// Iz DataViewa sa primenjenim filtrima vraća tabelu u kojoj ostaju samo zapisi
		/// koji pripadaju primenjenom filteru.
		/// </summary>
		/// <param name="dv">DataView izvor podataka</param>
		public static DataTable GetTableFromDV(DataView dv)
		{
			// Clone copies the schema only. Enumerating the DataView follows its RowFilter and
			// Sort, so the result holds just the visible rows in view order, all Unchanged.
			DataTable rez = dv.Table.Clone();
			foreach (DataRowView drv in dv)
			{
				DataRow r = rez.NewRow();
				r.ItemArray = drv.Row.ItemArray;
				rez.Rows.Add(r);
			}
			rez.AcceptChanges();
			return rez;
		}
		/// <summary>
		/// Pronalazi slučajnim slučajem određen broj članova originalnog ArrayLista
		/// </summary>
		/// <param name="original">Original ArrayList</param>
		/// <param name="noOfMembers">Broj članova koji treba izabrati</param>
		public static ArrayList RandomArrayMembers(ArrayList original, int noOfMembers)
		{
			ArrayList rez = new ArrayList();
			// A count of zero or less gives an empty list. A count above the list size returns a
			// shallow copy in the original order. Otherwise members are drawn without repetition
			// by removing each pick from a working copy, so a count equal to the size returns all
			// members in random order.
			if (noOfMembers > 0)
			{
				if (noOfMembers > original.Count)
				{
					return (ArrayList)original.Clone();
				}

				else
				{
					ArrayList kopija = (ArrayList)original.Clone();
					Random rnd = new Random();
					for (int i = 0; i < noOfMembers; i++)
					{
						int p = rnd.Next(kopija.Count);
						rez.Add(kopija[p]);
						kopija.RemoveAt(p);
					}
				}
			}
			return rez;
		}

		/// <summary>
		/// Analizira sve redove tabele source i vrši zbirove kolona koje se nalaze u sumColums parametu prema 
		/// grupama koje se nalaze u groupColumns parametru. Zbirovi se prenose u tabelu destination
		/// </summary>
		public static void SumTableByGroup(DataTable source, ArrayList sumColumns, ArrayList groupColumns, DataTable destination)
		{
			// The destination is cleared first. It needs the group and sum columns under the same
			// names, and a column layout matching the source, because each new group row is added
			// from the source ItemArray.
			destination.Clear();

			DataRow[] rows = source.Select("", "", DataViewRowState.CurrentRows);
			foreach (DataRow dr in rows)
			{
				bool found = false;
				foreach (DataRow drDest in destination.Rows)
				{
					bool drugaGrupa = false;
					foreach (string s in groupColumns)
					{
						// drugaGrupa becomes true when any group column differs, meaning this
						// destination row belongs to another group.
						if (!ColumnEqual(dr[s], drDest[s]))
						{
							drugaGrupa = true;
							break;
						}
					}
					if (drugaGrupa == false)
					{
						foreach (string s in sumColumns)
						{
							// Chosen by type name: Decimal, Int32, Int16 and Double are added,
							// String is concatenated, and other types keep the first row's value.
							// A DBNull source value is skipped and a DBNull total counts as zero,
							// e.g. two rows of group A with 2 and 3 give one row A with 5.
							switch (drDest.Table.Columns[s].DataType.Name)
							{
								case "Decimal":
									if (dr[s] != DBNull.Value)
										drDest[s] = (drDest[s] != DBNull.Value ? (decimal)drDest[s] : Decimal.Zero) + (decimal)dr[s];
									break;
								case "Int32":
									if (dr[s] != DBNull.Value)
										drDest[s] = (drDest[s] != DBNull.Value ? (Int32)drDest[s] : 0) + (Int32)dr[s];
									break;
								case "Int16":
									if (dr[s] != DBNull.Value)
										drDest[s] = Convert.ToInt16((drDest[s] != DBNull.Value ? (Int16)drDest[s] : 0) + (Int16)dr[s]);
									break;
								case "Double":
									if (dr[s] != DBNull.Value)
										drDest[s] = (drDest[s] != DBNull.Value ? (Double)drDest[s] : 0.0) + (Double)dr[s];
									break;
								case "String":
									if (dr[s] != DBNull.Value)
										drDest[s] = (drDest[s] != DBNull.Value ? (string)drDest[s] : "") + (string)dr[s];
									break;
								default:
									break;
							}
						}
						found = true;
						break;
					}
				}
				if (found == false)
				{
					// The first row of each group is copied whole, so columns that are neither
					// group nor sum keep that first row's values.
					destination.Rows.Add(dr.ItemArray);
				}
			}
		}
	}
}
