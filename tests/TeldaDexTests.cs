/*
 * Checks TeldaDex with German and invariant output: patterns, formatting and reading back of
 * single values and DataTable columns, and the fallbacks for a malformed locale, blank or
 * unparseable text and a neutral locale. Every fallback and read-back string expected here is
 * written for the invariant culture, which the constructor sets before each test because xUnit
 * builds a new instance for each test.
 */
using System;
using System.Data;
using System.Globalization;
using Xunit;

namespace RalleLia.Tests
{
	public class TeldaDexTests
	{
		private static readonly DateTime dtSample = new DateTime(2024, 3, 9, 14, 5, 0);

		public TeldaDexTests()
		{
			// Fallbacks, table cells and read-back numbers go through the current culture.
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		}

		/// <summary>
		/// Builds a one-row table with a single column named Value of the given type, which the
		/// one-cell column tests pass by name.
		/// </summary>
		private static DataTable OneCell(Type ColumnType, object Value)
		{
			DataTable Table = new DataTable();
			Table.Columns.Add("Value", ColumnType);
			Table.Rows.Add(Value);
			return Table;
		}

		[Fact]
		public void CultureAndPatterns()
		{
			Assert.Equal("de-DE", TeldaDex.getCultureInfo("de-DE").Name);
			Assert.Equal(CultureInfo.InvariantCulture, TeldaDex.getCultureInfo(""));
			Assert.Equal("dd.MM.yyyy", TeldaDex.getDateFormat("de-DE"));
			Assert.Equal("dd.MM.yyyy HH:mm", TeldaDex.getDateTimeFormat("de-DE"));
			Assert.Equal("MM/dd/yyyy HH:mm", TeldaDex.getDateTimeFormat(""));
		}

		[Fact]
		public void LocalizedDate()
		{
			Assert.Equal("09.03.2024", TeldaDex.getLocalizedDate("de-DE", dtSample));
		}

		[Fact]
		public void LocalizedDateColumnKeepsPlaceAndEmptyCells()
		{
			DataTable Table = new DataTable();
			Table.Columns.Add("Id", typeof(int));
			Table.Columns.Add("Date", typeof(DateTime));
			Table.Columns.Add("Note", typeof(string));
			Table.Rows.Add(1, dtSample, "a");
			Table.Rows.Add(2, DBNull.Value, "b");

			// The unknown name Missing must be skipped without an exception, and the Date column
			// must keep its place between Id and Note while becoming a string column.
			TeldaDex.getLocalizedDate("de-DE", Table, new string[] { "Missing", "Date" });

			Assert.Equal(new string[] { "Id", "Date", "Note" }, new string[] { Table.Columns[0].ColumnName, Table.Columns[1].ColumnName, Table.Columns[2].ColumnName });
			Assert.Equal(typeof(string), Table.Columns["Date"].DataType);
			Assert.Equal("09.03.2024", Table.Rows[0]["Date"]);
			Assert.Equal(DBNull.Value, Table.Rows[1]["Date"]);
		}

		[Fact]
		public void DateValue()
		{
			// The expected text is the invariant culture's general date format, which the
			// constructor makes current, and the parsed date has a midnight time.
			Assert.Equal("03/09/2024 00:00:00", TeldaDex.getDateValue("de-DE", "09.03.2024"));
		}

		[Fact]
		public void LocalizedDateTime()
		{
			Assert.Equal("09.03.2024 14:05", TeldaDex.getLocalizedDateTime("de-DE", dtSample));
		}

		[Fact]
		public void LocalizedDateTimeColumn()
		{
			DataTable Table = TeldaDex.getLocalizedDateTime("de-DE", OneCell(typeof(DateTime), dtSample), new string[] { "Value" });
			Assert.Equal("09.03.2024 14:05", Table.Rows[0]["Value"]);
		}

		[Fact]
		public void DateTimeValueIsUtc()
		{
			// The clock time is kept on a server outside UTC too.
			string strZone = Environment.GetEnvironmentVariable("TZ");
			// Tokyo is nine hours ahead of UTC, so a local-to-UTC shift of the parsed value would
			// show 05:05 instead of 14:05; clearing the cache makes TimeZoneInfo.Local read the
			// new TZ.
			Environment.SetEnvironmentVariable("TZ", "Asia/Tokyo");
			TimeZoneInfo.ClearCachedData();
			try
			{
				Assert.Equal("03/09/2024 14:05:00", TeldaDex.getDateTimeValue("de-DE", "09.03.2024 14:05"));
			}
			finally
			{
				// The old value is restored and the cache cleared again, so later tests run in the
				// machine's own zone.
				Environment.SetEnvironmentVariable("TZ", strZone);
				TimeZoneInfo.ClearCachedData();
			}
		}

		[Fact]
		public void CurrencyCode()
		{
			Assert.Equal("EUR", TeldaDex.getCurrencyCode("de-DE"));
		}

		[Fact]
		public void LocalizedInteger()
		{
			Assert.Equal("1.234.567", TeldaDex.getLocalizedInteger("de-DE", 1234567));
		}

		[Fact]
		public void LocalizedIntegerColumn()
		{
			DataTable Table = TeldaDex.getLocalizedInteger("de-DE", OneCell(typeof(int), 1234567), new string[] { "Value" });
			Assert.Equal("1.234.567", Table.Rows[0]["Value"]);
		}

		[Fact]
		public void LocalizedDecimal()
		{
			// Two fraction digits are expected even though the value has only one.
			Assert.Equal("1.234,50", TeldaDex.getLocalizedDecimal("de-DE", 1234.5));
		}

		[Fact]
		public void LocalizedDecimalColumn()
		{
			DataTable Table = TeldaDex.getLocalizedDecimal("de-DE", OneCell(typeof(double), 1234.5), new string[] { "Value" });
			Assert.Equal("1.234,50", Table.Rows[0]["Value"]);
		}

		[Fact]
		public void NumericValue()
		{
			Assert.Equal("1234.5", TeldaDex.getNumericValue("de-DE", "1.234,50"));
		}

		[Fact]
		public void NumericValueColumn()
		{
			DataTable Table = TeldaDex.getNumericValue("de-DE", OneCell(typeof(string), "1.234,50"), new string[] { "Value" });
			Assert.Equal("1234.5", Table.Rows[0]["Value"]);
		}

		[Fact]
		public void MalformedLocaleFallsBack()
		{
			// With an unusable locale, the formatting calls are expected to fall back to the
			// current culture, so these are invariant results, while the currency code comes back
			// empty.
			Assert.Equal(dtSample.ToString(), TeldaDex.getLocalizedDate("not a locale", dtSample));
			Assert.Equal(dtSample.ToString(), TeldaDex.getLocalizedDateTime("not a locale", dtSample));
			Assert.Equal("1234567", TeldaDex.getLocalizedInteger("not a locale", 1234567));
			Assert.Equal("1234.50", TeldaDex.getLocalizedDecimal("not a locale", 1234.5));
			Assert.Equal("1234.5", TeldaDex.getNumericValue("not a locale", "1234.5"));
			Assert.Equal("", TeldaDex.getCurrencyCode("not a locale"));
		}

		[Fact]
		public void BlankTextComesBackUnchanged()
		{
			Assert.Equal("  ", TeldaDex.getDateValue("de-DE", "  "));
			Assert.Equal("  ", TeldaDex.getDateTimeValue("de-DE", "  "));
			Assert.Equal("", TeldaDex.getNumericValue("de-DE", ""));
		}

		[Fact]
		public void TextThatIsNoDateGivesEmpty()
		{
			// Unlike blank text, text that fails to parse as a date gives an empty string, whereas
			// unparseable numbers are returned as they came in.
			Assert.Equal("", TeldaDex.getDateValue("de-DE", "no date"));
			Assert.Equal("", TeldaDex.getDateTimeValue("de-DE", "no date"));
		}

		[Fact]
		public void TextThatIsNoNumberComesBackUnchanged()
		{
			Assert.Equal("no number", TeldaDex.getNumericValue("de-DE", "no number"));
		}

		[Fact]
		public void NeutralLocaleHasNoCurrencyCode()
		{
			// A neutral locale names a language without a country, so the empty string is
			// expected.
			Assert.Equal("", TeldaDex.getCurrencyCode("en"));
		}
	}
}
