/*
 * Inserts one row into the SavedReportBuckets table through a stored procedure, and also supplies
 * the SQL that creates that procedure. GetSQLCreationCode returns the CREATE text for the
 * configured database type, and that procedure must exist in the database before Execute can
 * succeed. Execute packs its seven arguments into input parameters in the procedure's declared
 * order, calls the procedure by name and turns the outcome into a bool, logging any exception
 * instead of throwing it.
 */
using System;
using System.Data;

using ZENRIVAN.Framework.Business.DAL;
using ZENRIVAN.Framework.Business.DAL.StoredProcedures;
using ZENRIVAN.Framework.DAL;
using ZENRIVAN.Framework.Utils;
using static ZENRIVAN.Framework.Base.Enums;

namespace FSQ_Reporting.DAL.StoredProcedures
{
   public class sp_Insert_SavedReportBuckets : IBaseStoredProcedure
   {
      /// <summary>
      /// Execute calls the procedure by this name and also passes it to the logged error message,
      /// so it must match the name in the CREATE text.
      /// </summary>
      public const string ms_strProcedureName = "sp_Insert_SavedReportBuckets";

      public sp_Insert_SavedReportBuckets()
      {
      }

      /// <summary>
      /// The dialect is chosen from AppConfig.DatabaseType; any type other than the two handled
      /// here throws NotSupportedException rather than returning an empty string.
      /// </summary>
      public string GetSQLCreationCode()
      {
         string strSQL = "";

         if (AppConfig.DatabaseType == e_DbType.MSSql)
         {
         	strSQL += "CREATE PROCEDURE [dbo].[sp_Insert_SavedReportBuckets]\n";
         	strSQL += "      @report_id              int,\n";
         	strSQL += "      @bucket_displayname     nvarchar(255),\n";
         	strSQL += "      @bucket_cookie          int,\n";
         	strSQL += "      @bucket_datasize        nvarchar(255),\n";
         	strSQL += "      @bucket_objectcount     nvarchar(255),\n";
         	strSQL += "      @bucket_aggregateddatasize nvarchar(255),\n";
         	strSQL += "      @bucket_aggregatedobjectcount nvarchar(255)\n";
         	strSQL += "   AS\n";
         	strSQL += "   BEGIN\n";
         	strSQL += "      DECLARE @saveError   int\n";
         	strSQL += "      SET NOCOUNT ON\n";
         	// With XACT_ABORT off, a failed INSERT does not abort the batch, so control reaches
         	// the @@ERROR check below and the procedure rolls back and returns the error number
         	// itself.
         	strSQL += "      SET XACT_ABORT OFF\n";
         	strSQL += "      SET TRANSACTION ISOLATION LEVEL SERIALIZABLE\n";
         	strSQL += "      BEGIN TRANSACTION\n"; 
         	strSQL += "      INSERT INTO [SavedReportBuckets] ( [report_id], [bucket_displayname], [bucket_cookie], [bucket_datasize], [bucket_objectcount], [bucket_aggregateddatasize], [bucket_aggregatedobjectcount] ) \n";
         	strSQL += "                                VALUES ( @report_id,  @bucket_displayname,  @bucket_cookie,  @bucket_datasize,  @bucket_objectcount,  @bucket_aggregateddatasize,  @bucket_aggregatedobjectcount )\n";
         	// Every statement resets @@ERROR, so it is copied right after the INSERT; a return of
         	// 0 means committed, and any other value is the SQL error number.
         	strSQL += "      SET @saveError = @@ERROR\n";
         	strSQL += "      IF( @saveError != 0 )\n";
         	strSQL += "         BEGIN\n";
         	strSQL += "            ROLLBACK TRANSACTION\n";
         	strSQL += "            return @saveError\n";
         	strSQL += "         END   \n";
         	strSQL += "   \n";
         	strSQL += "      COMMIT TRANSACTION\n";
         	strSQL += "      return 0\n";
         	strSQL += "   END\n";
         }
         else if (AppConfig.DatabaseType == e_DbType.MySql)
         {
            // This variant is a single INSERT with no transaction and no explicit return value.
            strSQL += "CREATE PROC sp_Insert_SavedReportBuckets ( @report_id  int, @bucket_displayname nvarchar(255), @bucket_cookie int, @bucket_datasize nvarchar(255), @bucket_objectcount nvarchar(255), @bucket_aggregateddatasize nvarchar(255), @bucket_aggregatedobjectcount nvarchar(255)) ";
         	strSQL += "AS INSERT INTO [SavedReportBuckets] ( [report_id], [bucket_displayname], [bucket_cookie], [bucket_datasize], [bucket_objectcount], [bucket_aggregateddatasize], [bucket_aggregatedobjectcount] ) VALUES ( @report_id, @bucket_displayname, @bucket_cookie, @bucket_datasize, @bucket_objectcount, @bucket_aggregateddatasize, @bucket_aggregatedobjectcount );";
         }
         else
         {
            throw new NotSupportedException("Database type not supported: " + AppConfig.DatabaseType);
         }

         return strSQL;
      }

      /// <summary>
      /// Returns true only when the call completes without an exception and yields 0. Sizes and
      /// counts arrive as already formatted strings and are stored as nvarchar(255).
      /// </summary>
      public static bool Execute(int iReportId, string sDisplayName, int iCookie, string sDataSize, string sObjectCount, string sAggregatedDataSize, string sAggregatedObjectCount)
      {
         int iResult = -1;
         IDbDataParameter oParam;
         SqlParameterArray arrParams = new SqlParameterArray();
         SqlParameterArray arrOutputParams = null;

         try
         {
            oParam = null;
            oParam = SqlParameterArray.GetNewParamObject();
            // Each block builds a fresh parameter; its name is the procedure's parameter name
            // without the @ prefix.
            oParam.ParameterName = "report_id";
            oParam.DbType = DbType.Int32;
            oParam.Direction = ParameterDirection.Input;
            oParam.Value = iReportId;
            arrParams.Add(oParam);
            oParam = null;
            
            oParam = null;
            oParam = SqlParameterArray.GetNewParamObject();
            oParam.ParameterName = "bucket_displayname";
            oParam.DbType = DbType.String;
            oParam.Direction = ParameterDirection.Input;
            oParam.Value = sDisplayName;
            arrParams.Add(oParam);
            oParam = null;
            
            oParam = null;
            oParam = SqlParameterArray.GetNewParamObject();
            oParam.ParameterName = "bucket_cookie";
            oParam.DbType = DbType.Int32;
            oParam.Direction = ParameterDirection.Input;
            oParam.Value = iCookie;
            arrParams.Add(oParam);
            oParam = null;
            
            oParam = null;
            oParam = SqlParameterArray.GetNewParamObject();
            oParam.ParameterName = "bucket_datasize";
            oParam.DbType = DbType.String;
            oParam.Direction = ParameterDirection.Input;
            oParam.Value = sDataSize;
            arrParams.Add(oParam);
            oParam = null;
            oParam = null;
            oParam = SqlParameterArray.GetNewParamObject();
            oParam.ParameterName = "bucket_objectcount";
            oParam.DbType = DbType.String;
            oParam.Direction = ParameterDirection.Input;
            oParam.Value = sObjectCount;
            arrParams.Add(oParam);
            oParam = null;

            oParam = null;
            oParam = SqlParameterArray.GetNewParamObject();
            oParam.ParameterName = "bucket_aggregateddatasize";
            oParam.DbType = DbType.String;
            oParam.Direction = ParameterDirection.Input;
            oParam.Value = sAggregatedDataSize;
            arrParams.Add(oParam);
            oParam = null;
            
            oParam = null;
            oParam = SqlParameterArray.GetNewParamObject();
            oParam.ParameterName = "bucket_aggregatedobjectcount";
            oParam.DbType = DbType.String;
            oParam.Direction = ParameterDirection.Input;
            oParam.Value = sAggregatedObjectCount;
            arrParams.Add(oParam);
            oParam = null;
            
            // A nonzero result maps to false without logging; only exceptions reach the log below.
            iResult = StoredProcedure.Execute(ms_strProcedureName, arrParams, out arrOutputParams);
            if (iResult != 0)
            {
               return false;
            }
            
         }
         catch (Exception exc)
         {
            // The procedure name fills the message's format placeholder; the exception is
            // swallowed, so callers only see false.
            Logging.LogException("SID_ErrorExecuting_FORMAT", exc, new string[] { ms_strProcedureName }, true);
            return false;
         }

         return true;
      }
   }
}
