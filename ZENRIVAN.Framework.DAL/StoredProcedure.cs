using System;
using System.Data;
using ZENRIVAN.Framework.Utils;

namespace ZENRIVAN.Framework.DAL
{
	/// <summary>
	/// Runs stored procedures and looks them up.
	/// </summary>
	public sealed class StoredProcedure
	{
		/// <summary>
		/// Private Constructor
		/// </summary>
		private StoredProcedure(){}

		/// <summary>
		/// True when a stored procedure of that name exists.
		/// </summary>
		public static bool Exists(string strName)
		{
			using (IDbConnection objConn = BaseTable.CreateConnection(AppConfig.ConnectionString))
			{
				using (IDbCommand objCmd = objConn.CreateCommand())
				{
					objCmd.CommandText = "SELECT COUNT(*) FROM sysobjects WHERE name = @name AND xtype = 'P'";
					IDbDataParameter oParam = SqlParameterArray.GetNewParamObject();
					oParam.ParameterName = "@name";
					oParam.Value = strName;
					objCmd.Parameters.Add(oParam);

					objConn.Open();
					return Convert.ToInt32(objCmd.ExecuteScalar()) > 0;
				}
			}
		}

		/// <summary>
		/// Executes the procedure on the configured database and returns its return value.
		/// </summary>
		public static int Execute(string strName, SqlParameterArray arrParams, out SqlParameterArray arrOutput)
		{
			return Execute(AppConfig.ConnectionString, strName, arrParams, out arrOutput);
		}

		/// <summary>
		/// Executes the procedure and returns its return value; arrOutput holds the parameters that
		/// came back: output, input-output and the return value.
		/// </summary>
		public static int Execute(string strConnectionString, string strName, SqlParameterArray arrParams, out SqlParameterArray arrOutput)
		{
			using (IDbConnection objConn = BaseTable.CreateConnection(strConnectionString))
			{
				using (IDbCommand objCmd = objConn.CreateCommand())
				{
					objCmd.CommandText = strName;
					objCmd.CommandType = CommandType.StoredProcedure;

					// The callers name their parameters without the "@" prefix.
					foreach (IDbDataParameter oParam in arrParams)
					{
						if (!oParam.ParameterName.StartsWith("@"))
						{
							oParam.ParameterName = "@" + oParam.ParameterName;
						}
						objCmd.Parameters.Add(oParam);
					}

					IDbDataParameter oReturn = SqlParameterArray.GetNewParamObject();
					oReturn.ParameterName = "@RETURN_VALUE";
					oReturn.DbType = DbType.Int32;
					oReturn.Direction = ParameterDirection.ReturnValue;
					objCmd.Parameters.Add(oReturn);

					objConn.Open();
					objCmd.ExecuteNonQuery();

					arrOutput = new SqlParameterArray();
					foreach (IDbDataParameter oParam in objCmd.Parameters)
					{
						if (oParam.Direction != ParameterDirection.Input)
						{
							arrOutput.Add(oParam);
						}
					}
					return Convert.ToInt32(oReturn.Value);
				}
			}
		}
	}
}
