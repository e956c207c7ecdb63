/*
 * Converts dates, date-times, integers and decimals between a locale's display text and parsed or
 * invariant values, one value at a time or across named DataTable columns. Each DataTable overload
 * adds a string column, fills it row by row through the single-value method of the same name,
 * removes the source column and gives the new one its name, so the caller's table is changed in
 * place and also returned. An empty locale means the invariant culture. Formatting and parsing
 * failures come back as fallback values rather than exceptions.
 */
using System;
using System.Data;
using System.Globalization;

namespace RalleLia
{
	public class TeldaDex
	{	
		public TeldaDex()
		{
		}

		/// <summary>
		/// Both branches hand the name to the CultureInfo constructor, and "" yields the invariant
		/// culture. An unknown name throws here and is left to the caller's catch.
		/// </summary>
		public static System.Globalization.CultureInfo getCultureInfo(string Locale)
		{
			if ( Locale == "")
				return  new System.Globalization.CultureInfo("");
			else
			{
				return new System.Globalization.CultureInfo(Locale);
			}
		}

		//**************************************
		//Date
		//**************************************
		private static string getDefaultDateFormat()
		{
			// The invariant short date pattern is "MM/dd/yyyy".
			System.Globalization.CultureInfo cul = new System.Globalization.CultureInfo("");
			return cul.DateTimeFormat.ShortDatePattern;
		}

		public static string getDateFormat(string Locale) 
		{
			if (Locale == "")
				return getDefaultDateFormat();
			else
			{
				System.Globalization.CultureInfo cul = new System.Globalization.CultureInfo(Locale);
				return cul.DateTimeFormat.ShortDatePattern;
			}
		}
		/// <summary>
		/// An unknown locale makes getDateFormat throw, and the fallback then formats with the
		/// thread's current culture. With "de-DE" the pattern is "dd.MM.yyyy".
		/// </summary>
		public static string getLocalizedDate(string Locale, DateTime Value)
		{
			try
			{
				return Value.ToString(getDateFormat(Locale));
			}
			catch(Exception)
			{
				return Value.ToString();
			}
		}

		/// <summary>
		/// Cells are read with DateTime.TryParse under the current culture, and text that doesn't
		/// parse is copied unchanged.
		/// </summary>
		public static DataTable getLocalizedDate(string Locale, DataTable Table, string[] ColumnNames)
		{
			try
			{
				System.Data.DataColumn dataColumn = null;

				foreach(string strColumnName in ColumnNames)
				{
					// Names missing from the table are skipped silently.
					if (!Table.Columns.Contains(strColumnName)) continue;
					// If a column with this name already exists, Add throws and the outer catch
					// stops the run, leaving earlier columns converted.
					string newColName = strColumnName + "_Temp";
					dataColumn = new System.Data.DataColumn(newColName, System.Type.GetType("System.String"));
					Table.Columns.Add(dataColumn);
					// Moving the new column to the source's ordinal shifts the source right, so
					// after removal the renamed column sits where the original was.
					dataColumn.SetOrdinal(Table.Columns[strColumnName].Ordinal);


					foreach (DataRow dr in Table.Rows) 
					{
						// DBNull and empty text both stringify to "", so those cells stay DBNull
						// in the new column.
						if (dr[strColumnName].ToString() != "")
							dr[newColName] =   DateTime.TryParse(dr[strColumnName].ToString(), out DateTime dtValue) ? getLocalizedDate(Locale, dtValue) : dr[strColumnName].ToString();
					}

					// The source must be removed before renaming, or the rename would clash with
					// its still-present name.
					Table.Columns.Remove(strColumnName);
					Table.Columns[newColName].ColumnName =strColumnName;
				}
			}
			catch (Exception)
			{
			}
			return Table;
		}

		/// <summary>
		/// Parses text by the locale's rules and rewrites it as invariant "MM/dd/yyyy HH:mm:ss".
		/// Day-first "de-DE" input therefore becomes month-first with a midnight time. Blank input
		/// is returned as given and unparseable input gives "". A null argument throws before the
		/// try.
		/// </summary>
		public static string getDateValue(string Locale, string LocalizedDate)
		{
			if (LocalizedDate.Trim().Length < 1) return LocalizedDate;

			try
			{
				DateTime dtDate   = DateTime.Parse(LocalizedDate, getCultureInfo(Locale));
				return dtDate.ToString(System.Globalization.CultureInfo.InvariantCulture);
			}
			catch (Exception)
			{
				return "";
			}
		}

		//**************************************
		//Date and Time
		//**************************************
		private static string getDefaultDateTimeFormat()
		{
			System.Globalization.CultureInfo cul = new System.Globalization.CultureInfo("");
			// For the invariant culture this gives "MM/dd/yyyy HH:mm", so seconds are not shown.
			return cul.DateTimeFormat.ShortDatePattern + " " + cul.DateTimeFormat.ShortTimePattern;
		}

		public static string getDateTimeFormat(string Locale) 
		{
			if (Locale == "")
				return getDefaultDateTimeFormat();
			else
			{
				System.Globalization.CultureInfo cul = new System.Globalization.CultureInfo(Locale);
				return cul.DateTimeFormat.ShortDatePattern + " " + cul.DateTimeFormat.ShortTimePattern;
			}
		}
		public static string getLocalizedDateTime(string Locale, DateTime Value)
		{
			try
			{
				return Value.ToString(getDateTimeFormat(Locale));
			}
			catch(Exception)
			{
				return Value.ToString();
			}
		}

		/// <summary>
		/// Works like the date-only table overload, but each cell goes through
		/// getLocalizedDateTime.
		/// </summary>
		public static DataTable getLocalizedDateTime(string Locale, DataTable Table, string[] ColumnNames)
		{
			try
			{
				System.Data.DataColumn dataColumn = null;

				foreach(string strColumnName in ColumnNames)
				{
					if (!Table.Columns.Contains(strColumnName)) continue;
					string newColName = strColumnName + "_Temp";
					dataColumn = new System.Data.DataColumn(newColName, System.Type.GetType("System.String"));
					Table.Columns.Add(dataColumn);
					dataColumn.SetOrdinal(Table.Columns[strColumnName].Ordinal);

					foreach (DataRow dr in Table.Rows) 
					{
						if (dr[strColumnName].ToString() != "")
							dr[newColName] =   DateTime.TryParse(dr[strColumnName].ToString(), out DateTime dtValue) ? getLocalizedDateTime(Locale, dtValue) : dr[strColumnName].ToString();
					}

					Table.Columns.Remove(strColumnName);
					Table.Columns[newColName].ColumnName =strColumnName;
				}
			}
			catch (Exception)
			{
			}
			return Table;
		}

		public static string getDateTimeValue(string Locale, string LocalizedDateTime)
		{
			// Blank text is returned untouched, and parse failures below give "".
			if (LocalizedDateTime.Trim().Length < 1) return LocalizedDateTime;

			try
			{
				DateTime dtDate   = DateTime.Parse(LocalizedDateTime, getCultureInfo(Locale), System.Globalization.DateTimeStyles.AdjustToUniversal | System.Globalization.DateTimeStyles.AssumeUniversal);
				// The parse converts to UTC. Text without an offset is taken as UTC, so like the
				// date-only sibling it keeps its clock time whatever the server's time zone.
				return dtDate.ToString(System.Globalization.CultureInfo.InvariantCulture);
			}
			catch (Exception)
			{
				return "";
			}
		}

		//**************************************
		//Currency
		//**************************************

		public static string getCurrencyCode(string Locale)
		{
			try
			{
				System.Globalization.CultureInfo cul = getCultureInfo(Locale);
				// The culture is rebuilt from its name and its LCID is used to find the region,
				// e.g. "fr-FR" gives "EUR". A neutral or invariant culture has no region, so the
				// constructor throws and "" comes back.
				System.Globalization.RegionInfo ri = new RegionInfo(new System.Globalization.CultureInfo(cul.Name).LCID);
				return ri.ISOCurrencySymbol;
			}
			catch (Exception)
			{
				return "";
			}
		}

		//**************************************
		//Numeric
		//**************************************
		public static string getLocalizedInteger(string Locale, int Value)
		{
			try 
			{
				// "#,#" uses the locale's group separator, e.g. 1234567 under "de-DE" gives
				// "1.234.567". Zero formats as "" because "#" has no required digit.
				return String.Format(getCultureInfo(Locale),"{0:#,#}",Value);
			}
			catch(Exception)
			{
				return Value.ToString("#0");
			}
			
		}

		public static DataTable getLocalizedInteger(string Locale, DataTable Table, string[] ColumnNames)
		{
			try 
			{
				System.Data.DataColumn dataColumn = null;

				foreach(string strColumnName in ColumnNames)
				{
					if (!Table.Columns.Contains(strColumnName)) continue;
					string newColName = strColumnName + "_Temp";
					dataColumn = new System.Data.DataColumn(newColName, System.Type.GetType("System.String"));
					Table.Columns.Add(dataColumn);
					dataColumn.SetOrdinal(Table.Columns[strColumnName].Ordinal);


					foreach (DataRow dr in Table.Rows) 
					{
						// int.TryParse uses the current culture without group separators, so text
						// like "1,234" or "12.5" is copied as is.
						if (dr[strColumnName].ToString() != "")
							dr[newColName] =   int.TryParse(dr[strColumnName].ToString(), out int intValue) ? getLocalizedInteger(Locale, intValue) : dr[strColumnName].ToString();
					}

					Table.Columns.Remove(strColumnName);
					Table.Columns[newColName].ColumnName =strColumnName;
				}
			}
			catch (Exception)
			{
			}
			return Table;
		}

		public static string getLocalizedDecimal(string Locale, double Value)
		{
			try 
			{
				// "#,#.00" rounds to two places: 1234.5 under "en-US" gives "1,234.50" and 0.5
				// gives ".50".
				return String.Format(getCultureInfo(Locale),"{0:#,#.00}",Value);
			}
			catch(Exception)
			{
				return Value.ToString("#0.00");
			}
			
		}

		public static DataTable getLocalizedDecimal(string Locale, DataTable Table, string[] ColumnNames)
		{
			try 
			{
				System.Data.DataColumn dataColumn = null;

				foreach(string strColumnName in ColumnNames)
				{
					if (!Table.Columns.Contains(strColumnName)) continue;
					string newColName = strColumnName + "_Temp";
					dataColumn = new System.Data.DataColumn(newColName, System.Type.GetType("System.String"));
					Table.Columns.Add(dataColumn);
					dataColumn.SetOrdinal(Table.Columns[strColumnName].Ordinal);


					foreach (DataRow dr in Table.Rows) 
					{
						// Cells that double.TryParse rejects under the current culture keep their
						// original text.
						if (dr[strColumnName].ToString() != "")
							dr[newColName] =   double.TryParse(dr[strColumnName].ToString(), out double doubleValue) ? getLocalizedDecimal(Locale, doubleValue) : dr[strColumnName].ToString();
					}

					Table.Columns.Remove(strColumnName);
					Table.Columns[newColName].ColumnName =strColumnName;
				}
			}
			catch (Exception)
			{
			}
			return Table;
		}

		/// <summary>
		/// Parses by the locale, then stringifies with the current culture. For example, "1.234,5"
		/// under "de-DE" becomes 1234.5 and, with an "en-US" thread culture, "1234.5". A null
		/// argument throws at the first line.
		/// </summary>
		public static object getNumericValue(string Locale, object LocalizedValue) 
		{
			if (LocalizedValue.ToString() == "") return LocalizedValue;
			
			object valueGet = LocalizedValue;

			try
			{
				valueGet = double.Parse(LocalizedValue.ToString(), getCultureInfo(Locale)).ToString();
			}
			catch (Exception)
			{
				try
				{
					System.Convert.ToDouble(LocalizedValue.ToString());
					valueGet = LocalizedValue;
				}
				catch (Exception)
				{
					valueGet = LocalizedValue;
				}								
			}
			return valueGet;
		}

		/// <summary>
		/// Each non-empty cell goes through getNumericValue as text, and the object it returns is
		/// stored in the new string column.
		/// </summary>
		public static DataTable getNumericValue(string Locale, DataTable Table, string[] ColumnNames)
		{
			try 
			{
				System.Data.DataColumn dataColumn = null;

				foreach(string strColumnName in ColumnNames)
				{
					if (!Table.Columns.Contains(strColumnName)) continue;
					string newColName = strColumnName + "_Temp";
					dataColumn = new System.Data.DataColumn(newColName, System.Type.GetType("System.String"));
					Table.Columns.Add(dataColumn);
					dataColumn.SetOrdinal(Table.Columns[strColumnName].Ordinal);


					foreach (DataRow dr in Table.Rows) 
					{
						if (dr[strColumnName].ToString() != "")
							dr[newColName] =   getNumericValue(Locale, dr[strColumnName].ToString());
					}

					Table.Columns.Remove(strColumnName);
					Table.Columns[newColName].ColumnName =strColumnName;
				}
			}
			catch (Exception)
			{
			}
			return Table;
		}		
	}
}
