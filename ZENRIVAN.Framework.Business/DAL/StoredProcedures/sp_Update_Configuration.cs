/*
 * Generates the T-SQL that creates a procedure updating config_type and config_value of the
 * Configuration rows whose config_name matches, and runs that procedure with three string inputs.
 * GetSQLCreationCode reads AppConfig.DatabaseType and returns the CREATE text, which must exist on
 * the database before Execute can call the procedure by ms_strProcedureName. Execute builds one
 * input parameter per column and passes them with AppConfig.ConnectionString to
 * StoredProcedure.Execute. It returns true only when the procedure returns 0 and nothing throws;
 * exceptions are logged, not rethrown.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using static ZENRIVAN.Framework.Base.Enums;
using ZENRIVAN.Framework.Utils;
using ZENRIVAN.Framework.DAL;


namespace ZENRIVAN.Framework.Business.DAL.StoredProcedures
{
   ////////////////////////////////////////////////////////////////////////////
   // Stored Procedure Name: sp_Update_Configuration
   ////////////////////////////////////////////////////////////////////////////
   /// <summary>
   /// A class that will execute a stored procedure against the chosen
   /// RDBMS's.  The code for the stored procedure was auto-generated from
   /// the developer work bench tool.
   /// </summary>
   public class sp_Update_Configuration : IBaseStoredProcedure
   {
		/// <summary>Procedure name for the SQL database... </summary>
      public const string ms_strProcedureName = "sp_Update_Configuration";


      ///////////////////////////////////////////////////////////////////////
      /// <summary>
      /// Constructor: sp_Update_Configuration
      /// </summary>
      ///////////////////////////////////////////////////////////////////////
      public sp_Update_Configuration(  )
      {
      }


      //////////////////////////////////////////////////////////////////////////
      /// <summary>
      /// Gets the SQL code to create this stored procedure/query.  This code
      /// has been genrated based on the current database type selected for
      /// this application.
      /// </summary>
      /// <returns>The string value of the SQL code used to create this SP</returns>
      //////////////////////////////////////////////////////////////////////////
      public string GetSQLCreationCode()
      {
         // The text is appended one line at a time; the trailing \n on each piece keeps tokens on
         // adjacent pieces apart in the final batch.
         string u_SqlDDL = "";

         // Only the MSSql type yields text. No branch throws here, so for any other DatabaseType
         // the method returns the empty string it started with.
         if( AppConfig.DatabaseType == e_DbType.MSSql )
         {
           u_SqlDDL+= "CREATE PROCEDURE [dbo].[sp_Update_Configuration]\n";
           u_SqlDDL+= "      @config_name               nvarchar(255),\n";
           u_SqlDDL+= "      @config_type               nvarchar(255),\n";
           u_SqlDDL+= "      @config_value              ntext\n";
           u_SqlDDL+= "   AS\n";
           u_SqlDDL+= "\n";
           u_SqlDDL+= "   BEGIN\n";
           u_SqlDDL+= "      DECLARE @saveError   int\n";
           u_SqlDDL+= "      SET NOCOUNT ON\n";
           // With XACT_ABORT OFF a failing UPDATE leaves the transaction open, so the saved
           // @@ERROR below decides between rollback and commit.
           u_SqlDDL+= "      SET XACT_ABORT OFF\n";
           u_SqlDDL+= "      SET TRANSACTION ISOLATION LEVEL SERIALIZABLE\n";
           u_SqlDDL+= "      BEGIN TRANSACTION\n";
           u_SqlDDL+= "\n";
           // Every row with the given config_name is updated; config_name itself is never changed.
           u_SqlDDL+= "      UPDATE [dbo].[Configuration] SET [config_type] = @config_type, \n";
           u_SqlDDL+= "                                       [config_value] = @config_value \n";
           // A name with no matching row updates zero rows without raising an error, so the
           // procedure still returns 0 and Execute reports true although no data changed.
           u_SqlDDL+= "                                   WHERE [config_name] = @config_name\n";
           // Copied right after the UPDATE because each later statement resets @@ERROR.
           u_SqlDDL+= "      SET @saveError = @@ERROR\n";
           u_SqlDDL+= "      IF( @saveError != 0 )\n";
           u_SqlDDL+= "         BEGIN\n";
           u_SqlDDL+= "            ROLLBACK TRANSACTION\n";
           // The nonzero error number is returned to the caller, where Execute maps it to false.
           u_SqlDDL+= "            return @saveError\n";
           u_SqlDDL+= "         END   \n";
           u_SqlDDL+= "   \n";
           u_SqlDDL+= "      COMMIT TRANSACTION\n";
           u_SqlDDL+= "      return 0\n";
           u_SqlDDL+= "   END\n";
         }
         else if( AppConfig.DatabaseType == e_DbType.MSSql )
         {
            u_SqlDDL+="CREATE PROC sp_Update_Configuration ( @config_name  nvarchar(255),  @config_type  nvarchar(255), @config_value nvarchar(4000) ) ";
            u_SqlDDL+="AS UPDATE [Configuration] SET [config_type] = @config_type, [config_value] = @config_value  WHERE [config_name] = @config_name;";
         }
         return u_SqlDDL;
      }  // public string GetSQLCreationCode()


      //////////////////////////////////////////////////////////////////////////
      /// <summary>
      /// Executes this procedure against the proper type database. 
      /// </summary>
      //////////////////////////////////////////////////////////////////////////
      public static bool Execute(  
                                  string      strName, 
                                  string      strType, 
                                  string      strValue
                                 )
      {
         int u_nReturn = 0;

         // Inputs are added in the order config_name, config_type, config_value; pram_OutputData
         // only receives the out argument and is not read later.
         SqlParameterArray  pram_List           = new SqlParameterArray(  );
         IDbDataParameter       pram_Param;
         SqlParameterArray  pram_OutputData     = null;

         try
         {
            ///////////////////////////////////////////////////////////////////
            // Define paramaters to pass to the procedure
            ///////////////////////////////////////////////////////////////////
            pram_Param = SqlParameterArray.GetNewParamObject(  );
            // Names match the procedure's parameters without the leading @; all three are sent as
            // DbType.String even though config_value is ntext on the server.
            pram_Param.ParameterName             = "config_name";
            pram_Param.DbType                    = DbType.String;
            pram_Param.Direction                 = ParameterDirection.Input;
            pram_Param.Value                     = strName;
            pram_List.Add ( pram_Param );
            pram_Param = SqlParameterArray.GetNewParamObject(  );
            pram_Param.ParameterName             = "config_type";
            pram_Param.DbType                    = DbType.String;
            pram_Param.Direction                 = ParameterDirection.Input;
            pram_Param.Value                     = strType;
            pram_List.Add ( pram_Param );
            pram_Param = SqlParameterArray.GetNewParamObject(  );
            pram_Param.ParameterName             = "config_value";
            pram_Param.DbType                    = DbType.String;
            pram_Param.Direction                 = ParameterDirection.Input;
            pram_Param.Value                     = strValue;
            pram_List.Add ( pram_Param );

            ///////////////////////////////////////////////////////////////////
            // Execute the stored procedure, retrieve result
            ///////////////////////////////////////////////////////////////////
            u_nReturn = StoredProcedure.Execute(   AppConfig.ConnectionString,
                                                         ms_strProcedureName,
                                                         pram_List,
                                                     out pram_OutputData);
            // Any nonzero return, such as the @@ERROR number after a rollback, gives false.
            if ( u_nReturn != 0 )
               return false;
         }
         catch ( Exception exc )
         {
            // All exceptions are logged under the procedure name and swallowed, so failures reach
            // callers only as false.
            Logging.LogException ( "SID_ErrorExecuting_FORMAT", exc, new string[]{(ms_strProcedureName)} );
            return false;
         }
         return true;
      }  // public static bool Execute( ... )

   }  // public class sp_Update_Configuration
}
