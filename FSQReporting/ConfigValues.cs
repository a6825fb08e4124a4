/*
 * Supplies application defaults for named settings and prepares the database for saved reports.
 * The string constants are the setting keys, and GetDefaultValue matches a requested key against
 * them before deferring to the base class. During application database initialization, the two
 * saved-report insert procedures are dropped if present and then created again. Both saved-report
 * tables are then emptied, and only after that does the base initialization run.
 */
using ZENRIVAN.Framework.DAL;
using ZENRIVAN.Framework.Utils;

namespace FSQ_Reporting
{
   public class ConfigValues : ZENRIVAN.Framework.Business.Objects.ConfigValues
   {

      public ConfigValues()
      {
      }

      /// <summary>
      /// These two strings are values stored under the DefaultFileSystemReader key, not keys
      /// themselves; the first is the default that GetDefaultValue returns for that key.
      /// </summary>
      public static string TaltetixFileSystemReader = "Taltetix Patented Technology";
      public static string Win32FileSystemReader = "Win32 API w/kernel cache";

      /// <summary>
      /// Key names looked up by GetDefaultValue; each field is static but not readonly, so
      /// reassigning one changes which name matches.
      /// </summary>
      public static string DefaultFileSystemReader = "DefaultFileSystemReader";
      public static string DefaultSourceVolume     = "DefaultSourceVolume";
      public static string ShowEmptyBuckets        = "ShowEmptyBuckets";
      public static string UseDataSizeAsIndicator  = "UseDataSizeAsIndicator";
      public static string CheckUpgrades           = "CheckUpgrades";


      public static string GroomReports            = "GroomReports";
      public static string GroomReportsValue       = "GromReportsValue";

      /// <summary>
      /// Returns a boxed bool or string depending on the key, e.g. ShowEmptyBuckets gives false and
      /// DefaultSourceVolume gives "C:\"; GroomReports and any other unmatched name go to the base
      /// class.
      /// </summary>
      protected override object GetDefaultValue( string strValueName )
      {
         if( strValueName == ShowEmptyBuckets )
         {
            return false;
         }
         if( strValueName == UseDataSizeAsIndicator )
         {
            return true;
         }
         if( strValueName == DefaultFileSystemReader )
         {
            return TaltetixFileSystemReader ;
         }

         if( strValueName == DefaultSourceVolume )
         {
             return @"C:\";
         }

         if (strValueName == CheckUpgrades)
         {
             return true;
         }
           
         return base.GetDefaultValue( strValueName );
      }

      /// <summary>
      /// Dropping comes before CREATE because SQL Server's CREATE PROCEDURE fails when a procedure
      /// of that name already exists.
      /// </summary>
      protected override void PerformAppSpecificDatabaseInitialization()
      {
         DAL.StoredProcedures.sp_Insert_SavedReports      oSavedReports  = new DAL.StoredProcedures.sp_Insert_SavedReports();
         DAL.StoredProcedures.sp_Insert_SavedReportBuckets	oSavedBuckets  = new DAL.StoredProcedures.sp_Insert_SavedReportBuckets();

         // If the report procedure exists let's just drop it and re-create it
         if( StoredProcedure.Exists( "sp_Insert_SavedReports" ) )
         {
            NonQuery.Execute( "DROP PROCEDURE sp_Insert_SavedReports" );
         }
         // GetSQLCreationCode throws NotSupportedException for database types other than MSSql and
         // MySql, and nothing here catches it.
         NonQuery.Execute( oSavedReports.GetSQLCreationCode() );

         // If the bucket procedure exists let's just drop it and re-create it
         if( StoredProcedure.Exists( "sp_Insert_SavedReportBuckets" ) )
         {
            NonQuery.Execute( "DROP PROCEDURE sp_Insert_SavedReportBuckets" );
         }
         NonQuery.Execute( oSavedBuckets.GetSQLCreationCode() );
         
         // Clean the tables out for next time
         NonQuery.Execute( "DELETE FROM " + DAL.Tables.SavedReports.TableName );
         // Both DELETEs remove every row with no WHERE clause, so previously saved reports and
         // their buckets are lost on each initialization.
         NonQuery.Execute( "DELETE FROM " + DAL.Tables.SavedReportBuckets.TableName );

         base.PerformAppSpecificDatabaseInitialization ();
      }
   }
}
