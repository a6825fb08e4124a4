/*
 * Generates the CREATE text for a stored procedure that inserts one row into SavedReports, and
 * calls that procedure with four string values. GetSQLCreationCode picks the SQL text from
 * AppConfig.DatabaseType, and ConfigValues runs that text during database initialization. Execute
 * binds the type, date, source volume and reader values in that order and reports success as a
 * bool. It returns true only when the procedure returns 0 and no exception is raised.
 */
using System;
using System.Data;
using ZENRIVAN.Framework.DAL;
using ZENRIVAN.Framework.Base;
using ZENRIVAN.Framework.Utils;
using ZENRIVAN.Framework.Business.DAL.StoredProcedures;

namespace FSQ_Reporting.DAL.StoredProcedures
{
   public class sp_Insert_SavedReports : IBaseStoredProcedure
   {
      /// <summary>
      /// Execute calls the procedure by this name, so it must match the name in both CREATE texts.
      /// </summary>
      public const string		ms_strProcedureName	= "sp_Insert_SavedReports";

      public sp_Insert_SavedReports()
      {
         
      }

      /// <summary>
      /// Each call builds the text from scratch; the date is passed as text, as nvarchar(50) in the
      /// first branch and nvarchar(100) in the second.
      /// </summary>
      public string GetSQLCreationCode()
      {
         string strReturnCode = "";

         if( AppConfig.DatabaseType == Enums.e_DbType.MSSql )
         {

            strReturnCode += "CREATE PROCEDURE [dbo].[sp_Insert_SavedReports]\n";
            strReturnCode += "      @sType         nvarchar(255),\n"; 
            strReturnCode += "      @oDate         nvarchar(50), \n";
            strReturnCode += "      @sSource       nvarchar(50),\n";
            strReturnCode += "      @sReader       nvarchar(50)\n";
            strReturnCode += "   AS\n";
            strReturnCode += "   BEGIN\n";
            strReturnCode += "      DECLARE @saveError   int\n";
            strReturnCode += "      SET NOCOUNT ON\n";
            // With XACT_ABORT OFF, a failing INSERT does not abort the batch, so the @@ERROR check
            // below still runs and can roll back itself.
            strReturnCode += "      SET XACT_ABORT OFF\n";
            strReturnCode += "      SET TRANSACTION ISOLATION LEVEL SERIALIZABLE\n";
            strReturnCode += "      BEGIN TRANSACTION\n";
            strReturnCode += "      INSERT INTO [SavedReports] ( [report_type], [report_creationdate], [report_sourcevolume], [report_filesystemreader] )\n";
            strReturnCode += "                          VALUES ( @sType,        @oDate,                @sSource,              @sReader )\n";
            // @@ERROR is copied right away because any later statement resets it.
            strReturnCode += "      SET @saveError = @@ERROR\n";

            strReturnCode += "      IF( @saveError != 0 )\n";
            strReturnCode += "         BEGIN\n";

            strReturnCode += "            ROLLBACK TRANSACTION\n";
            // The nonzero error number becomes the return value, which Execute treats as failure.
            strReturnCode += "            return @saveError\n";
            strReturnCode += "         END   \n";
            strReturnCode += "   \n";
            strReturnCode += "      COMMIT TRANSACTION\n";
            strReturnCode += "      return 0\n";
            strReturnCode += "   END\n";
         }
         else if( AppConfig.DatabaseType == Enums.e_DbType.MySql )
         {
            // This branch is a single INSERT with no transaction or error check, so its return
            // value comes from the database rather than from an explicit return.
            strReturnCode += "CREATE PROC sp_Insert_SavedReports ( @sType nvarchar(255), @oDate  nvarchar(100), @sSource nvarchar(50), @sReader nvarchar(50) ) ";
            strReturnCode += "AS INSERT INTO [SavedReports] ( [report_type], [report_creationdate], [report_sourcevolume], [report_filesystemreader] ) VALUES ( @sType, @oDate, @sSource, @sReader );";
         }
         else
         {
            // Any other database type ends here; the message includes the configured type.
            throw new NotSupportedException("Database type not supported: " + AppConfig.DatabaseType );
         }

         return strReturnCode;
      }

      /// <summary>
      /// Every value is bound as DbType.String, and parameter names omit the @ prefix used in the
      /// procedure text. A false result can mean either a nonzero return code, which is not logged,
      /// or an exception, which is logged.
      /// </summary>
      public static bool Execute( string sType, string sDate, string sSource, string sReader )
      { 
         SqlParameterArray  		oParams;
         IDbDataParameter 		oParam;
         SqlParameterArray  		oNothing = null;
         int 				nResult;
   
         try
         {
            oParams = new SqlParameterArray();

            oParam = SqlParameterArray.GetNewParamObject( );
            oParam.ParameterName 	= "sType";
            oParam.DbType 		= DbType.String;
            oParam.Direction 		= ParameterDirection.Input;
            oParam.Value 		= sType;
            oParams.Add( oParam );
            
            oParam = SqlParameterArray.GetNewParamObject( );
            oParam.ParameterName 	= "oDate";
            oParam.DbType 		= DbType.String;
            oParam.Direction 		= ParameterDirection.Input;
            oParam.Value 		= sDate;
            oParams.Add( oParam );
                        
            oParam = SqlParameterArray.GetNewParamObject( );
            oParam.ParameterName 	= "sSource";
            oParam.DbType        = DbType.String;
            oParam.Direction 		= ParameterDirection.Input;
            oParam.Value         = sSource;
            oParams.Add( oParam );

            oParam = SqlParameterArray.GetNewParamObject( );
            oParam.ParameterName        = "sReader";
            oParam.DbType               = DbType.String;
            oParam.Direction            = ParameterDirection.Input;
            oParam.Value                = sReader;
            oParams.Add(oParam);
            
            // The out array (oNothing) is received but not used; only the integer return code
            // decides the result.
            nResult = StoredProcedure.Execute( ms_strProcedureName, oParams, out oNothing );
            if(  nResult != 0 ) 
            {
               // Failed to execute the procedure
               return false;
            }
         }
         catch( Exception oError )
         {
            // The procedure name is passed as the single argument for the logged format key.
            Logging.LogException("SID_ErrorExecuting_FORMAT", oError, new string[]{ ms_strProcedureName } );
            return false;
         }

               
         return true;
      }
   }
}
