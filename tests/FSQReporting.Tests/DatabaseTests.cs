/*
 * Exercises the settings table and the data-access helpers against a live SQL Server database,
 * through ConfigValues, the stored-procedure wrappers, NonQuery and the Configuration table class.
 * Values are read back through a new ConfigValues instance, so a passing check means the value
 * came through the database. All tests share the database's Configuration table, so they either
 * use names beginning with DbTest. or delete the rows they rely on before asserting.
 */
using System;
using System.Data.SqlClient;
using NUnit.Framework;
using ZENRIVAN.Framework.Base.Exceptions;
using ZENRIVAN.Framework.Business.DAL.StoredProcedures;
using ZENRIVAN.Framework.Business.DAL.Tables;
using ZENRIVAN.Framework.DAL;
using ConfigValues = FSQ_Reporting.ConfigValues;

namespace FSQReporting.Tests
{
	/// <summary>
	/// The settings values in the database, through the SQL Server stand-in that `make test` starts.
	/// </summary>
	public class DatabaseTests
	{
		[Test]
		public void FirstUseCreatesTheProceduresAndStoresProductInstalled()
		{
			// Emptying the table gives the ConfigValues created next a database with no
			// ProductInstalled row, the first-use state this test checks.
			NonQuery.Execute("DELETE FROM Configuration");

			// A name with no row reads as null; the asserts below show that this same first read
			// also left the four procedures and a true ProductInstalled value behind.
			Assert.IsNull(new ConfigValues().GetValue("ProductInstalled"));

			Assert.IsTrue(StoredProcedure.Exists("sp_Insert_Configuration"));
			Assert.IsTrue(StoredProcedure.Exists("sp_Update_Configuration"));
			Assert.IsTrue(StoredProcedure.Exists("sp_Insert_SavedReports"));
			Assert.IsTrue(StoredProcedure.Exists("sp_Insert_SavedReportBuckets"));
			Assert.IsTrue(new ConfigValues().GetBooleanValue("ProductInstalled"));
		}

		[Test]
		public void SetValuesAreReadBackAndReplaced()
		{
			ConfigValues oValues = new ConfigValues();
			// Reading once before any write runs the first-use setup shown in the test above, so
			// the SetValue calls below meet a prepared database.
			oValues.GetValue("DbTest.Text");

			oValues.SetValue("DbTest.Text", typeof(string), "first");
			oValues.SetValue("DbTest.Flag", typeof(bool), true);
			oValues.SetValue("DbTest.Count", typeof(int), 7);
			// Setting the same name twice checks that SetValue replaces the stored value: the read
			// below must give 42, not 7.
			oValues.SetValue("DbTest.Count", typeof(int), 42);

			// A separate instance does the reading, so each value must have been stored by the
			// writes above.
			ConfigValues oRead = new ConfigValues();
			Assert.AreEqual("first", oRead.GetStringValue("DbTest.Text"));
			Assert.IsTrue(oRead.GetBooleanValue("DbTest.Flag"));
			Assert.AreEqual(42, oRead.GetInt32Value("DbTest.Count"));
		}

		[Test]
		public void SetValueOfANameStoredTwiceKeepsTheNewValue()
		{
			// Runs the first-use setup so sp_Insert_Configuration exists before it is called
			// directly below.
			new ConfigValues().GetValue("DbTest.Twice");
			// Inserting through the procedure twice stores the name twice before SetValue is
			// called; the type is passed as its full name, System.String.
			sp_Insert_Configuration.Execute("DbTest.Twice", typeof(string).ToString(), "old");
			sp_Insert_Configuration.Execute("DbTest.Twice", typeof(string).ToString(), "old");
			try
			{
				new ConfigValues().SetValue("DbTest.Twice", typeof(string), "new");
				Assert.AreEqual("new", new ConfigValues().GetStringValue("DbTest.Twice"));
			}
			finally
			{
				// The rows are deleted in finally so they are gone even when an assert fails.
				NonQuery.Execute("DELETE FROM Configuration WHERE config_name = 'DbTest.Twice'");
			}
		}

		[Test]
		public void NullDateAndBitReadAsTheirDefaults()
		{
			using (Configuration oTable = new Configuration())
			{
				// A one-row result with two NULL columns checks the typed getters' null handling:
				// a null date reads as DateTime.MinValue and a null bit as false.
				oTable.QuerySQL("SELECT NULL AS d, NULL AS b");
				Assert.AreEqual(DateTime.MinValue, oTable.GetDateTime("d"));
				Assert.IsFalse(oTable.GetBit("b"));
			}
		}

		[Test]
		public void NameNotStoredGivesTheProgramsDefault()
		{
			// With no stored row, GetStringValue falls back to the program's own default for
			// DefaultSourceVolume, while a name that has no default gives null.
			NonQuery.Execute("DELETE FROM Configuration WHERE config_name = 'DefaultSourceVolume'");

			Assert.AreEqual(@"C:\", new ConfigValues().GetStringValue(ConfigValues.DefaultSourceVolume));
			Assert.IsNull(new ConfigValues().GetValue("DbTest.NeverStored"));
		}

		[Test]
		public void FailingStatementsReachTheCallerAsBaseApplicationException()
		{
			// A SQL error from NonQuery arrives wrapped, with the SqlException kept as the
			// BaseApplicationException's InnerException.
			BaseApplicationException oError = Assert.Throws<BaseApplicationException>(() => NonQuery.Execute("DELETE FROM NoSuchTable"));
			Assert.IsInstanceOf<SqlException>(oError.InnerException);

			using (Configuration oTable = new Configuration())
			{
				// An unknown column in Criteria makes Query fail in the same wrapped way.
				oTable.Criteria = "no_such_column = 1";
				Assert.Throws<BaseApplicationException>(() => oTable.Query());
			}
		}
	}
}
