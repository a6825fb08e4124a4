using System;
using System.Data;
using System.Collections;
using ZENRIVAN.Framework.Utils;
using ZENRIVAN.Framework.Base;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace ZENRIVAN.Framework.DAL
{
	/// <summary>
	/// Represents collection of parameters relevant to a database command.
	/// Add IDataParameter Object in this array for Execction of Data-Base Command
	/// </summary>
	public sealed class SqlParameterArray : ArrayList
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public SqlParameterArray()
		{
		}

		/// <summary>
		/// Add IDataParameter in Array for Command Execuation
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public override int Add(object value) 
		{			
			// Check for Integrity of IDataParameter Object to System.Data.SqlClient.SqlParameter
			if (AppConfig.DatabaseType == Enums.e_DbType.MSSql) 
			{
				// Only SqlParameter itself is accepted when the provider is SQL; a null value
				// passes the check and is stored. Adding the wrong provider's parameter throws
				// before the list changes.
				if (value != null && value.GetType() != typeof(SqlParameter) && value.GetType().UnderlyingSystemType != typeof(SqlParameter))
				{
					// Exception due to object invalidity
					throw new InvalidOperationException();
				}
			}
			else if (AppConfig.DatabaseType == Enums.e_DbType.MSAccess) 
			{
				// Same rule for OLE DB: only OleDbParameter or null may be added while OLE DB is
				// the configured provider.
				if (value != null && value.GetType() != typeof(OleDbParameter) && value.GetType().UnderlyingSystemType != typeof(OleDbParameter))
				{
					// Exception due to object invalidity
					throw new InvalidOperationException();
				}
			}
			else 
			{
				// Any other configured database type rejects every Add, including null.
				throw new NotSupportedException("Invalid Database Type");
			}
			// Add IDataParameter in Array
			return base.Add(value);
		}


		/// <summary>
		/// Get IDbDataParameter
		/// </summary>
		/// <returns></returns>
		public static IDbDataParameter GetNewParamObject() 
		{
			// The parameter type follows AppConfig.DatabaseType at call time, so it matches what
			// Add will accept under the same setting.
			if (AppConfig.DatabaseType == Enums.e_DbType.MSSql) 
			{
				return new SqlParameter();
			}
			else if (AppConfig.DatabaseType == Enums.e_DbType.MSAccess) 
			{
				return new OleDbParameter();
			}
			else 
			{
				throw new NotSupportedException("Invalid Database Type");
			}
		}
	}
}
