using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using ZENRIVAN.Framework.Utils;
using ZENRIVAN.Framework.Base.Exceptions;

namespace ZENRIVAN.Framework.DAL
{
	/// <summary>
	/// Executes commands that return no records.
	/// </summary>
	public sealed class NonQuery
	{
		/// <summary>
		/// Private Constructor
		/// </summary>
		private NonQuery(){}

		/// <summary>
		/// Execute non-Query (of Insert,Update & Delete type) and returns the
		/// number of rows effected due to execution of the query
		/// </summary>
		/// <param name="strCmdText">Non query string</param>
		/// <returns>Number of effected rows</returns>
		public static int Execute(string strCmdText)
		{
			// Execute Query which not in Procedural Format and that will not return any record
			return NonQuery.Execute(AppConfig.ConnectionString,strCmdText); 
		}

        /// <summary>
        /// Execute non-Query (of Insert,Update & Delete type) and returns the 
        /// number of rows effected due to execution of the query
        /// </summary>
        /// <param name="strConnectionString">Data-Base Connection String</param>
        /// <param name="strCmdText">Non query string</param>
        /// <returns>Number of effected rows</returns>
        public static int Execute(string strConnectionString, string strCmdText)
		{
			// Every failure leaves this method as BaseApplicationException. Ones already of that
			// type pass through unlogged; all others are logged once and then wrapped.
			try
			{
				// Creates Database Connection and Command Object
				using (IDbConnection objConn = BaseTable.CreateConnection(strConnectionString))
				{
					using (IDbCommand objCmd = objConn.CreateCommand()) 
					{
						objCmd.CommandText = strCmdText;
						// The text runs as-is with no parameters, so the caller must build it
						// completely and make it safe.
						objCmd.CommandType = CommandType.Text;
						
						// Connection Open and Exeute the Query
						objConn.Open();
						// The count comes from the provider, such as -1 for statements that affect
						// no rows.
						int iRowCount = objCmd.ExecuteNonQuery(); 
						
						// return the Number of records Effected due to execution of the query
						return iRowCount;
					}
				}
			}
			// application exception Handling
			catch (BaseApplicationException)
			{
				// rethrowing the application exception unchanged
				throw; 
			}
			// sql exception Handling
			catch(SqlException eSqlExp)
			{
				// Logging the exception
				Logging.LogException(eSqlExp);
				
				// Raising exception              
				throw new BaseApplicationException(null, eSqlExp);
			}
			// Ole - DB exception Handling
			catch(OleDbException eOledbExp)
			{
				// Logging the exception
				Logging.LogException(eOledbExp);

				// Raising exception              
				throw new BaseApplicationException(null,eOledbExp);
			}
			//all other exception Handling
			catch (Exception eExp)
			{
				// Logging the exception
				Logging.LogException(eExp);
				
				//throwing Base Application exception 
				//for keeping rest of the exceptions at base level      
				throw new BaseApplicationException(null,eExp); 
			}
		}
	}
}
