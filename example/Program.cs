/*
 * Runs each TeldaDex conversion once for a single locale and prints the results, first on single
 * values and then on a DataTable. Each formatted string is passed back to the matching read-back
 * call, so the output shows whether formatting and parsing agree for that locale. The table calls
 * come last and rewrite the named columns of the table they are given, and the final loop prints
 * those rows.
 */
using System;
using System.Data;

namespace RalleLia
{
	// The library's one short example: every job of TeldaDex for the locale given as the first
	// argument, "en-US" when none is given.
	public class Program
	{
		public static void Main(string[] args)
		{
			string Locale = args.Length > 0 ? args[0] : "en-US";
			// The sample time is not midnight, so the date output and the date-time output differ
			// visibly.
			DateTime dtSample = new DateTime(2024, 3, 9, 14, 5, 0);

			string strDate = TeldaDex.getLocalizedDate(Locale, dtSample);
			string strDateTime = TeldaDex.getLocalizedDateTime(Locale, dtSample);
			string strInteger = TeldaDex.getLocalizedInteger(Locale, 1234567);
			string strDecimal = TeldaDex.getLocalizedDecimal(Locale, 1234.5);

			Console.WriteLine("Culture:           " + TeldaDex.getCultureInfo(Locale).DisplayName);
			Console.WriteLine("Date pattern:      " + TeldaDex.getDateFormat(Locale));
			Console.WriteLine("Date-time pattern: " + TeldaDex.getDateTimeFormat(Locale));
			Console.WriteLine("Currency code:     " + TeldaDex.getCurrencyCode(Locale));
			Console.WriteLine("Date:              " + strDate + "  read back: " + TeldaDex.getDateValue(Locale, strDate));
			Console.WriteLine("Date-time:         " + strDateTime + "  read back (UTC): " + TeldaDex.getDateTimeValue(Locale, strDateTime));
			Console.WriteLine("Integer:           " + strInteger + "  read back: " + TeldaDex.getNumericValue(Locale, strInteger));
			Console.WriteLine("Decimal:           " + strDecimal + "  read back: " + TeldaDex.getNumericValue(Locale, strDecimal));

			DataTable Table = new DataTable();
			Table.Columns.Add("Date", typeof(DateTime));
			Table.Columns.Add("DateTime", typeof(DateTime));
			Table.Columns.Add("Integer", typeof(int));
			Table.Columns.Add("Decimal", typeof(double));
			Table.Columns.Add("Number", typeof(string));
			// The Number cell holds the localized decimal text, so converting that column gives
			// the table its own round trip.
			Table.Rows.Add(dtSample, dtSample, 1234567, 1234.5, strDecimal);
			// An all-empty second row shows how each column call handles DBNull cells.
			Table.Rows.Add(DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value);

			TeldaDex.getLocalizedDate(Locale, Table, new string[] { "Date" });
			TeldaDex.getLocalizedDateTime(Locale, Table, new string[] { "DateTime" });
			TeldaDex.getLocalizedInteger(Locale, Table, new string[] { "Integer" });
			TeldaDex.getLocalizedDecimal(Locale, Table, new string[] { "Decimal" });
			TeldaDex.getNumericValue(Locale, Table, new string[] { "Number" });

			// Headers are printed from a literal list, so they must be kept in step with the
			// columns added above.
			Console.WriteLine("Table:             " + String.Join(" | ", new string[] { "Date", "DateTime", "Integer", "Decimal", "Number" }));
			foreach (DataRow dr in Table.Rows)
				Console.WriteLine("                   " + String.Join(" | ", dr.ItemArray));
		}
	}
}
