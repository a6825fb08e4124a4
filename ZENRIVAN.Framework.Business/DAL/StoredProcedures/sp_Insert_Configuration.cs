/*
 * Generates the T-SQL that creates a procedure inserting one row into the Configuration table, and
 * runs that procedure with three string inputs. GetSQLCreationCode reads AppConfig.DatabaseType
 * and returns the CREATE text. That text must be run on the database before the static Execute can
 * call the procedure by the name held in ms_strProcedureName. Execute builds one input parameter
 * per column, calls StoredProcedure.Execute and turns the procedure's return code into a bool:
 * true only for 0, and false for any other code or for any exception, which is logged rather than
 * rethrown.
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
   // Stored Procedure Name: sp_Insert_Configuration
   ////////////////////////////////////////////////////////////////////////////
   /// <summary>
   /// A class that will execute a stored procedure against the chosen
   /// RDBMS's.  The code for the stored procedure was auto-generated from
   /// the developer work bench tool.
   /// </summary>
   public class sp_Insert_Configuration : IBaseStoredProcedure
   {
      /// <summary>Procedure name for the SQL database... </summary>
      public const string ms_strProcedureName = "sp_Insert_Configuration";
      

      ///////////////////////////////////////////////////////////////////////
      /// <summary>
      /// Constructor: sp_Insert_Configuration
      /// </summary>
      ///////////////////////////////////////////////////////////////////////
      public sp_Insert_Configuration(  ) 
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
         // The DDL is built by appending one text line at a time; every piece ends in \n so that
         // keywords and parameter declarations on adjacent pieces stay separated in the final
         // batch.
         string u_SqlDDL = "";

         // Only the MSSql type yields text; any other DatabaseType falls through to the throw
         // below, so callers get NotSupportedException rather than an empty string.
         if( AppConfig.DatabaseType == e_DbType.MSSql )
         {
            u_SqlDDL+= "CREATE PROCEDURE [dbo].[sp_Insert_Configuration]\n";
            u_SqlDDL+= "      @config_name               nvarchar(255),\n";
            u_SqlDDL+= "      @config_type               nvarchar(255),\n";
            u_SqlDDL+= "      @config_value              ntext\n";
            u_SqlDDL+= "   AS\n";
            u_SqlDDL+= "   BEGIN\n";
            u_SqlDDL+= "      DECLARE @saveError   int\n";
            u_SqlDDL+= "      SET NOCOUNT ON\n";
            // With XACT_ABORT OFF a failing INSERT does not abort the transaction by itself, so
            // the @@ERROR test that follows decides between rollback and commit.
            u_SqlDDL+= "      SET XACT_ABORT OFF\n";
            // SERIALIZABLE runs the insert under the strictest isolation level for the span of the
            // explicit transaction opened on the next line.
            u_SqlDDL+= "      SET TRANSACTION ISOLATION LEVEL SERIALIZABLE\n";
            u_SqlDDL+= "      BEGIN TRANSACTION\n";
            u_SqlDDL+= "\n";
            u_SqlDDL+= "      INSERT INTO [dbo].[Configuration] ( [config_name], [config_type], [config_value] )\n";
            u_SqlDDL+= "                                  VALUES ( @config_name,  @config_type,  @config_value )  \n";
            // @@ERROR is reset by every statement, so it is copied right after the INSERT; testing
            // it later would read the status of the SET or IF instead.
            u_SqlDDL+= "      SET @saveError = @@ERROR\n";
            u_SqlDDL+= "      IF( @saveError != 0 )\n";
            u_SqlDDL+= "         BEGIN\n";
            u_SqlDDL+= "            ROLLBACK TRANSACTION\n";
            // The nonzero error number becomes the procedure's return value, which Execute turns
            // into false.
            u_SqlDDL+= "            return @saveError\n";
            u_SqlDDL+= "         END   \n";
            u_SqlDDL+= "   \n";
            u_SqlDDL+= "      COMMIT TRANSACTION\n";
            // 0 is the only success code; Execute compares the return value against it.
            u_SqlDDL+= "      return 0\n";
            u_SqlDDL+= "   END\n";
         }
         else if( AppConfig.DatabaseType == e_DbType.MSSql )
         {
            u_SqlDDL+="CREATE PROC sp_Insert_Configuration ( @config_name  nvarchar(255),  @config_type  nvarchar(255), @config_value nvarchar(4000) ) ";
            u_SqlDDL+="AS INSERT INTO Configuration ( [config_name], [config_type], [config_value] ) VALUES ( @config_name,  @config_type,  @config_value );";
         }
         else
         {
            throw new NotSupportedException( "Database type not supported: "+ AppConfig.DatabaseType );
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

         // pram_List collects the inputs in the order config_name, config_type, config_value;
         // pram_OutputData is only filled by the call as an out argument and is not read
         // afterwards.
         SqlParameterArray  pram_List           = new SqlParameterArray(  );
         IDbDataParameter       pram_Param;
         SqlParameterArray  pram_OutputData     = null;

         try
         {
            ///////////////////////////////////////////////////////////////////
            // Define paramaters to pass to the procedure
            ///////////////////////////////////////////////////////////////////
            pram_Param = SqlParameterArray.GetNewParamObject(  );
            // Each ParameterName matches a procedure parameter declared in the CREATE text above,
            // without the leading @.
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
            // config_value is declared ntext in the procedure but sent as DbType.String like the
            // other two inputs.
            pram_Param.DbType                    = DbType.String;
            pram_Param.Direction                 = ParameterDirection.Input;
            pram_Param.Value                     = strValue;
            pram_List.Add ( pram_Param );

            ///////////////////////////////////////////////////////////////////
            // Execute the stored procedure, retrieve result
            ///////////////////////////////////////////////////////////////////
            u_nReturn = StoredProcedure.Execute(    ms_strProcedureName,
                                                         pram_List,
                                                     out pram_OutputData);
            // Any nonzero return, such as an @@ERROR number passed back after a rollback, maps to
            // false.
            if ( u_nReturn != 0 )
               return false;
         }
         catch ( Exception exc )
         {
            // Every exception, whether from building parameters or from the call, is logged with
            // the procedure name as the format argument and swallowed, so callers only see false.
            Logging.LogException ( "SID_ErrorExecuting_FORMAT", exc, new string[]{(ms_strProcedureName)} );
            return false;
         }
         return true;
      }  // public static bool Execute( ... )

   }
}
