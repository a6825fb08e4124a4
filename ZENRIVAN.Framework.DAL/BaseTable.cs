/*
 * Runs a SELECT against the configured database, holds the resulting rows in memory, and lets a
 * caller step through them one at a time while reading and writing typed column values on the
 * current row. Callers set SelectFields, Criteria, GroupBy, OrderBy, Top and Distinct, then Query
 * builds the statement from them and the table name. QuerySQL opens a fresh connection, fills a
 * DataSet, closes the connection, resets the read settings and moves to the first row. MoveNext
 * advances a shared row enumerator and updates the current row and end flag, which the getters and
 * setters depend on.
 */
using System;

using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.Common;
using System.Collections;

using static ZENRIVAN.Framework.Base.Enums;
using ZENRIVAN.Framework.Utils;

namespace ZENRIVAN.Framework.DAL
{
	/// <summary>
	/// BaseTable
	/// </summary>
	public class BaseTable : ColumnInfo, IDisposable
	{
		/// <summary>
		/// Serves both as the FROM target in Query and as the name under which Fill stores the
		/// result and QuerySQL looks it up, so it must be set before Query.
		/// </summary>
		protected string m_TableName = null;

		/// <summary>
		/// Lives only while QuerySQL runs; the finally block there closes, disposes and nulls it.
		/// </summary>
		internal IDbConnection			m_oConnection = null;
		internal DataTable				m_oDataTable = null;
		/// <summary>
		/// Rebuilt on each query over m_oDataTable.Rows; MoveNext is its only consumer.
		/// </summary>
		internal IEnumerator			m_oIEnumerator = null;
		/// <summary>
		/// Null before the first row and after MoveNext(true) passes the last one; every getter and
		/// setter throws while it is null.
		/// </summary>
		internal DataRow				m_oCurrentRow = null;
		internal DataSet				m_oDataSet = null;

		/// <summary>
		/// These five values are read by BuildCommand and cleared by ClearReadInfo, which QuerySQL
		/// calls before and after filling, so they must be set again before each Query.
		/// </summary>
		internal string					m_strSelectFields = "";
		internal string					m_strCriteria = "";
		internal string					m_strOrderBy = "";
		internal int					m_iTop = 0;
		internal string					m_strGroupBy = "";

		/// <summary>
		/// True after ClearReadInfo and after running past the last row, false once MoveNext lands
		/// on a row.
		/// </summary>
		private	bool					m_bIsEof = false;
		private string					m_strConn = null;
		private bool					m_bDistinct;

		#region Properties
		//////////////////////////////////////////////////////////////////////////////////////////
		// used for setting
		protected string InternalTableName 
		{
			set
			{
				m_TableName = value; 
			}
		}

		/// <summary>
		/// Write-only; the name can be read back only through m_TableName in derived classes.
		/// </summary>
		public string _TableName 
		{
			set
			{
				InternalTableName = value;
			}
		}
		#endregion Properties

		#region Constructor
		public BaseTable(string strConnectionString)
		{
			m_strConn = strConnectionString;
		}

		public BaseTable()
		{
			m_strConn = AppConfig.ConnectionString;
		}

		/// <summary>
		/// The field is assigned before the type check, so on an unsupported type the connection is
		/// still held and QuerySQL's finally block closes it.
		/// </summary>
		private void SetConnection(IDbConnection oConnection)
		{
			m_oConnection = oConnection;

			if (m_oConnection.GetType() == typeof(SqlConnection) )
			{
				((SqlConnection)m_oConnection).InfoMessage += new SqlInfoMessageEventHandler(SqlMessageEventHandler);
			}
			else if (m_oConnection.GetType() == typeof(OleDbConnection) )
			{
				((OleDbConnection)m_oConnection).InfoMessage += new OleDbInfoMessageEventHandler(OleDbMessageEventHandler);
			}
			else
			{
				string strErr = m_oConnection.GetType().ToString();
				throw new ZENRIVAN.Framework.Base.Exceptions.DAL.UnsupportedDatabaseTypeException(strErr);
			}
		}
		#endregion Constructor


		#region Public Methods
		/// <summary>
		/// Query
		/// </summary>
		public void Query()
		{
			Query(null);
		}

		public void Query(string strCmdPostFix /* SQL Server use only, exmple: FOR BROWSE */)
		{
			// Throws ArgumentNullException with no parameter name when no table name was set.
			if (m_TableName == null)
			{
				throw new ArgumentNullException();
			}

			string strCmd = BuildCommand(m_TableName, strCmdPostFix);

			QuerySQL(strCmd);
		}

		/// <summary>
		/// Sets the end flag to true, so IsEoF reports end until MoveNext finds a row.
		/// </summary>
		public void ClearReadInfo()
		{
			m_strSelectFields = "";
			m_strCriteria = "";
			m_strOrderBy = "";
			m_iTop = 0;
			m_strGroupBy = "";
			m_bIsEof = true;
			m_bDistinct = false;
		}

		/// <summary>
		/// Build Command statement 
		/// </summary>
		protected string BuildCommand( string strFromTables, string strCmdPostFix)
		{
			// Fragments are joined verbatim without quoting; e.g. Distinct true, Top 10,
			// SelectFields "Id, Name", Criteria "A=1", OrderBy "Name" and table "Customer" give
			// "SELECT  DISTINCT  TOP 10 Id, Name FROM Customer WHERE A=1 ORDER BY Name".
			string strCmd = "SELECT ";

 			if( m_bDistinct )
			{
				strCmd += " DISTINCT ";
			}

			// Zero means no TOP clause; any other value is written into the statement as given.
			if( m_iTop != 0 )
			{
				strCmd  = strCmd + " TOP " + m_iTop.ToString() + " ";
			}

			if (m_strSelectFields == null || m_strSelectFields.Length == 0 )
			{
				strCmd += "*";
			}
			else
			{
				strCmd += m_strSelectFields;
			}
			strCmd += " FROM ";

			strCmd += strFromTables;

			// Criteria
			if (m_strCriteria != null && m_strCriteria.Length > 0)
			{
				strCmd = strCmd + " WHERE " + m_strCriteria;
			}

			// GroupBy
			if (m_strGroupBy != null && m_strGroupBy.Length > 0)
			{
				strCmd = strCmd + " GROUP BY " + m_strGroupBy;
			}

			// OrderBy
			if (m_strOrderBy != null && m_strOrderBy.Length > 0)
			{
				strCmd = strCmd + " ORDER BY " + m_strOrderBy;
			}

			// An empty, non-null postfix still adds a trailing space.
			if (strCmdPostFix != null)
			{
				strCmd += " ";
				strCmd += strCmdPostFix;
			}

			return strCmd;
		}

		/// <summary>
		/// QuerySQL
		/// </summary>
		public void QuerySQL(string strTableName, string strCommand)
		{
			// Needed because the result table is named after m_TableName when filled and looked up
			// by that name.
			InternalTableName = strTableName;

			QuerySQL(strCommand);
		}

		
		public void QuerySQL(string strCommand)
		{
			try
			{
				// The settings are already baked into strCommand, so clearing them here only makes
				// the next query start from defaults.
				ClearReadInfo();
				
				if (m_oConnection != null)
				{
					m_oConnection.Close();
					m_oConnection.Dispose();
					m_oConnection = null;
				}

				// The provider is chosen by AppConfig.DatabaseType rather than by the connection
				// string's contents.
				SetConnection(CreateConnection(m_strConn));

				// Picked by the same AppConfig.DatabaseType switch as the connection, so adapter
				// and connection match.
				IDbDataAdapter oDataAdapter = CreateDataAdapter();
				
				oDataAdapter.SelectCommand = m_oConnection.CreateCommand();
				oDataAdapter.SelectCommand.CommandText = strCommand;

				m_oConnection.Open();
				m_oDataSet = new DataSet();

				((DbDataAdapter)oDataAdapter).Fill(m_oDataSet, m_TableName);
				m_oDataTable = m_oDataSet.Tables[m_TableName];

				m_oIEnumerator = null;
				// The rows are held in memory, so stepping through them still works after the
				// finally block closes the connection.
				m_oIEnumerator = m_oDataTable.Rows.GetEnumerator();
				
				// Leaves the end flag true; the MoveNext that follows clears it only when a first
				// row exists, so an empty result reads as end at once.
				ClearReadInfo();

				MoveNext();
			}
			catch (ZENRIVAN.Framework.Base.Exceptions.BaseApplicationException)
			{
				// Application exceptions pass through unchanged; every other exception is logged
				// and wrapped with a null message.
				throw;
			}
			catch (SqlException sx)
			{
                Logging.LogException(sx);
                throw new ZENRIVAN.Framework.Base.Exceptions.BaseApplicationException(null, sx);
			}
			catch (OleDbException ox)
			{
				Logging.LogException(ox);
                throw new ZENRIVAN.Framework.Base.Exceptions.BaseApplicationException(null, ox);
			}
			catch (Exception x)
			{
                Logging.LogException(x);
                throw new ZENRIVAN.Framework.Base.Exceptions.BaseApplicationException(null, x);
			}
			finally
			{
				// Runs whether or not the fill succeeded; results stay in m_oDataSet after the
				// connection is gone.
				if (m_oConnection != null)
				{
					m_oConnection.Close();
					m_oConnection.Dispose();
					m_oConnection = null;
				}
			}
		}

		public bool Distinct
		{
			set
			{
				m_bDistinct = value;
			}
			get
			{
				return m_bDistinct;
			}
		}
		
		/// <summary>
		/// Counts every filled row, not the rows still ahead of the cursor; 0 before any query.
		/// </summary>
		public int RecordCount
		{
			get
			{
				if (m_oDataTable == null)
				{
					return 0;
				}
				return m_oDataTable.Rows.Count;
			}
		}
		
		/// <summary>
		/// With false, running past the end leaves the last row current and the end flag unchanged,
		/// so its values can still be read. A further call keeps returning false.
		/// </summary>
		public bool MoveNext(bool bAdvanceIfEOFReached)
		{
			// Throws until a query has filled a table.
			if (m_oDataTable == null)
			{
				throw new NullReferenceException("No DataTable supplied to move to next record.");
			}
			
			bool bRet;
			bRet = m_oIEnumerator.MoveNext();

			if (!bRet)
			{
				if (bAdvanceIfEOFReached)
				{
					m_oCurrentRow = null;
					m_bIsEof = true;
				}
				return bRet;
			}
			
			object oCurrentRow = m_oIEnumerator.Current;

			// Accepts only the exact DataRow type; a derived row type is rejected with
			// TypeInitializationException.
			if (!oCurrentRow.GetType().Equals(typeof(DataRow)))
			{
				throw new TypeInitializationException(oCurrentRow.GetType().ToString(), null);
			}
			
			m_oCurrentRow = (DataRow)oCurrentRow;
			// Hands the new current row to SetFields in the base class before clearing the end
			// flag.
			SetFields(m_oCurrentRow);			
			m_bIsEof = false;

			return bRet;
		}

		public bool MoveNext()
		{
			return MoveNext(true);
		}

		public bool IsEoF()
		{
			return m_bIsEof;
		}
		
		/// <summary>
		/// GetInt32
		/// </summary>
		public int GetInt32( string strColumnName)
		{
			return GetDataTableInt32( strColumnName );
		}

		/// <summary>
		/// An unknown column name makes Columns return null, so reading Ordinal throws
		/// NullReferenceException. DBNull gives 0. The cast unboxes, so the stored value must be
		/// exactly int; a smallint column holding Int16 throws InvalidCastException.
		/// </summary>
		protected int GetDataTableInt32( string strColumnName )
		{
			if (m_oCurrentRow == null)
			{
				throw new ZENRIVAN.Framework.Base.Exceptions.DAL.DatabaseReadValuesFromBOFRecordException();
			}

			if (m_oCurrentRow.ItemArray[m_oCurrentRow.Table.Columns[strColumnName].Ordinal] == DBNull.Value)
			{
				return 0;
			}

			return (int)m_oCurrentRow.ItemArray[m_oCurrentRow.Table.Columns[strColumnName].Ordinal];
		}

		/// <summary>
		/// GetDouble
		/// </summary>
		public double GetDouble( string strColumnName)
		{
			return GetDataTableDouble( strColumnName );
		}

		/// <summary>
		/// Same lookup rules as GetDataTableInt32; DBNull gives 0, and only values stored as double
		/// unbox, so a SQL real column holding Single throws.
		/// </summary>
		protected double GetDataTableDouble( string strColumnName )
		{
			if (m_oCurrentRow == null)
			{
				throw new ZENRIVAN.Framework.Base.Exceptions.DAL.DatabaseReadValuesFromBOFRecordException();
			}

			if (m_oCurrentRow.ItemArray[m_oCurrentRow.Table.Columns[strColumnName].Ordinal] == DBNull.Value)
			{
				return 0;
			}
			return (double)m_oCurrentRow.ItemArray[m_oCurrentRow.Table.Columns[strColumnName].Ordinal];
		}

		/// <summary>
		/// GetString
		/// </summary>
		public string GetString(string strColumnName)
		{
			return GetDataTableString ( strColumnName );
		}

		/// <summary>
		/// No DBNull check is needed because DBNull converts to an empty string; other types go
		/// through ToString, e.g. int 42 becomes "42".
		/// </summary>
		protected string GetDataTableString ( string strColumnName )
		{
			if (m_oCurrentRow == null)
			{
				throw new ZENRIVAN.Framework.Base.Exceptions.DAL.DatabaseReadValuesFromBOFRecordException();
			}

			return m_oCurrentRow.ItemArray[m_oCurrentRow.Table.Columns[strColumnName].Ordinal].ToString();
		}

		/// <summary>
		/// GetDecimal
		/// </summary>
		public decimal GetDecimal(string strColumnName)
		{
			return GetDataTableDecimal ( strColumnName );
		}

		protected decimal GetDataTableDecimal ( string strColumnName )
		{
			if (m_oCurrentRow == null)
			{
				throw new ZENRIVAN.Framework.Base.Exceptions.DAL.DatabaseReadValuesFromBOFRecordException();
			}

			if (m_oCurrentRow.ItemArray[m_oCurrentRow.Table.Columns[strColumnName].Ordinal] == DBNull.Value)
			{
				return new decimal(0);
			}

			return (decimal)m_oCurrentRow.ItemArray[m_oCurrentRow.Table.Columns[strColumnName].Ordinal];
		}


		/// <summary>
		/// GetDateTime
		/// </summary>
		public DateTime GetDateTime(string strColumnName)
		{
			return GetDataTableDateTime ( strColumnName );
		}

		/// <summary>
		/// DBNull gives DateTime.MinValue, which callers cannot tell apart from a stored MinValue.
		/// </summary>
		protected DateTime GetDataTableDateTime ( string strColumnName )
		{
			if (m_oCurrentRow == null)
			{
				throw new ZENRIVAN.Framework.Base.Exceptions.DAL.DatabaseReadValuesFromBOFRecordException();
			}

			if (m_oCurrentRow.ItemArray[m_oCurrentRow.Table.Columns[strColumnName].Ordinal] == DBNull.Value)
			{
				return DateTime.MinValue;
			}
			return (DateTime)m_oCurrentRow.ItemArray[m_oCurrentRow.Table.Columns[strColumnName].Ordinal];
		}
		
		/// <summary>
		/// GetBit
		/// </summary>
		public bool GetBit(string strColumnName)
		{
			return GetDataTableBit ( strColumnName );
		}

		/// <summary>
		/// DBNull gives false, the same as a stored false.
		/// </summary>
		protected bool GetDataTableBit ( string strColumnName )
		{
			if (m_oCurrentRow == null)
			{
				throw new ZENRIVAN.Framework.Base.Exceptions.DAL.DatabaseReadValuesFromBOFRecordException();
			}

			if (m_oCurrentRow.ItemArray[m_oCurrentRow.Table.Columns[strColumnName].Ordinal] == DBNull.Value)
			{
				return false;
			}

			return (bool)m_oCurrentRow.ItemArray[m_oCurrentRow.Table.Columns[strColumnName].Ordinal];
		}
		
		#region SetColumnValue
		/// <summary>
		/// Dispatches on the exact runtime type to the typed setters; e.g. Set("Qty", 5L) throws
		/// FormatException because long is not listed. Null stores DBNull.
		/// </summary>
		public void Set( string strColumnName, object oValue )
		{
			if (m_oCurrentRow == null)
			{
				throw new ZENRIVAN.Framework.Base.Exceptions.DAL.DatabaseReadValuesFromBOFRecordException();
			}

			if (oValue != null)
			{
				Type oType = oValue.GetType();

				if ( oType.Equals(typeof(int)) == true )
				{
					SetInt32(strColumnName, Convert.ToInt32(oValue));
				}
				else if ( oType.Equals(typeof(string)) == true )
				{
					SetString(strColumnName, Convert.ToString(oValue));
				}
				else if ( oType.Equals(typeof(DateTime)) == true )
				{
					SetDateTime(strColumnName, Convert.ToDateTime(oValue));
				}
				else if ( oType.Equals(typeof(decimal)) == true )
				{
					SetDecimal(strColumnName, Convert.ToDecimal(oValue));
				}
				else if ( oType.Equals(typeof(bool)) == true )
				{
					SetBit(strColumnName, Convert.ToBoolean(oValue));
				}
				else
				{
					throw new FormatException("Invalid system type " + oValue.GetType().ToString());
				}
			}
			else // Assign as DBNull
			{
				// Changes only the in-memory row; no code here writes the change back to the
				// database.
				m_oCurrentRow.BeginEdit();
				m_oCurrentRow[m_oCurrentRow.Table.Columns[strColumnName].Ordinal] = DBNull.Value;
				m_oCurrentRow.EndEdit();
			}
		}

		/// <summary>
		/// The DataRow indexer converts the value to the column's type or throws if it cannot.
		/// </summary>
		public void SetInt32(string strColumnName, int  iValue )
		{
			if (m_oCurrentRow == null)
			{
				throw new ZENRIVAN.Framework.Base.Exceptions.DAL.DatabaseReadValuesFromBOFRecordException();
			}
			m_oCurrentRow.BeginEdit();
			m_oCurrentRow[m_oCurrentRow.Table.Columns[strColumnName].Ordinal] = iValue;
			m_oCurrentRow.EndEdit();
		}

		public void SetString(string strColumnName, string sValue )
		{
			if (m_oCurrentRow == null)
			{
				throw new ZENRIVAN.Framework.Base.Exceptions.DAL.DatabaseReadValuesFromBOFRecordException();
			}
			m_oCurrentRow.BeginEdit();
			m_oCurrentRow[m_oCurrentRow.Table.Columns[strColumnName].Ordinal] = sValue;
			m_oCurrentRow.EndEdit();
		}

		public void SetBit(string strColumnName, bool bValue )
		{
			if (m_oCurrentRow == null)
			{
				throw new ZENRIVAN.Framework.Base.Exceptions.DAL.DatabaseReadValuesFromBOFRecordException();
			}
			m_oCurrentRow.BeginEdit();
			m_oCurrentRow[m_oCurrentRow.Table.Columns[strColumnName].Ordinal] = bValue;
			m_oCurrentRow.EndEdit();
		}

		public void SetDateTime(string strColumnName, DateTime dtValue )
		{
			if (m_oCurrentRow == null)
			{
				throw new ZENRIVAN.Framework.Base.Exceptions.DAL.DatabaseReadValuesFromBOFRecordException();
			}
			m_oCurrentRow.BeginEdit();
			m_oCurrentRow[m_oCurrentRow.Table.Columns[strColumnName].Ordinal] = dtValue;
			m_oCurrentRow.EndEdit();
		}

		public void SetDecimal(string strColumnName, decimal decValue )
		{
			if (m_oCurrentRow == null)
			{
				throw new ZENRIVAN.Framework.Base.Exceptions.DAL.DatabaseReadValuesFromBOFRecordException();
			}
			m_oCurrentRow.BeginEdit();
			m_oCurrentRow[m_oCurrentRow.Table.Columns[strColumnName].Ordinal] = decValue;
			m_oCurrentRow.EndEdit();
		}

		#endregion 

		#region Properties for building Command

		/// <summary>
		/// Setting appends rather than replaces: "Id" then "Name" gives "Id, Name". Only
		/// ClearReadInfo empties it.
		/// </summary>
		public string SelectFields
		{
			set
			{
				if (m_strSelectFields == null  || m_strSelectFields.Length == 0)
				{
					m_strSelectFields = value;
				}
				else
				{
					m_strSelectFields = m_strSelectFields + ", " + value;
				}
			}
			get
			{
				return m_strSelectFields;
			}
		}

		public string Criteria
		{
			set
			{
				// Null clears all conditions; otherwise each new one is ANDed on. E.g. "A=1" then
				// "B=2 OR C=3" gives "(A=1) AND (B=2 OR C=3)", and a third "D=4" gives "((A=1) AND
				// (B=2 OR C=3)) AND (D=4)".
				if (value == null )
				{
					m_strCriteria = "";
					return;
				}
			
				if (m_strCriteria == null)
				{
					m_strCriteria = "";
				}
				// Each condition keeps its own parentheses, so an OR in one does not take over
				// the AND between them.
				if (m_strCriteria.Length > 0)
				{
					m_strCriteria = "(" + m_strCriteria + ") AND " ;
					value = "(" + value + ")";
				}
				m_strCriteria = m_strCriteria + value;
			}
			get
			{
				return m_strCriteria;
			}
	
		}

		public string OrderBy
		{
			set
			{
				// Unlike SelectFields and Criteria, OrderBy, Top and GroupBy replace the previous
				// value.
				m_strOrderBy = value;
			}
			get
			{
				return m_strOrderBy;
			}
		}

		public int Top
		{
			set
			{
				m_iTop = value;
			}
			get
			{
				return m_iTop;
			}
		}

		public string GroupBy
		{
			set
			{
				m_strGroupBy = value;
			}
			get
			{
				return m_strGroupBy;
			}
		}

		#endregion Properties for building Command
		#endregion Public Methods

		#region Protected Methods
		/// <summary>
		/// EventHandling
		/// </summary>
		private void SqlMessageEventHandler(object sender, SqlInfoMessageEventArgs e)
		{
			// Logs each error in the provider's info message as a warning under a format key with
			// its details; any exception while logging is swallowed so the running command is not
			// interrupted.
			try
			{
				foreach (SqlError oSqlError in e.Errors)
				{
                    string strMessage = "SID_LOG_SQLErrorEventHandler_FORMAT";
					string[] strExtendInfo = { oSqlError.Source, oSqlError.Class.ToString(), oSqlError.State.ToString(), oSqlError.Number.ToString(), 
												oSqlError.LineNumber.ToString(), oSqlError.Procedure, oSqlError.Server, oSqlError.Message };
                    Logging.LogWarnMessage(strMessage, strExtendInfo);
				}
			}
			catch
			{ }
		}

		private void OleDbMessageEventHandler(object sender, OleDbInfoMessageEventArgs e)
		{
			try
			{
				foreach (OleDbError oOleDbError in e.Errors)
				{
                    string strMessage = "SID_LOG_OLEDBLErrorEventHandler_FORMAT";
                    // OleDb errors carry fewer details, so only source, message, native error and
                    // SQL state are logged.
                    string[] strExtendInfo = { oOleDbError.Source, oOleDbError.Message

												,oOleDbError.NativeError.ToString(), oOleDbError.SQLState
											 };
					
                    Logging.LogWarnMessage(strMessage, strExtendInfo);
				}
			}
			catch
			{ }
		}
		#endregion Protected Methods

		#region IDisposable Members	

		/// <summary>
		/// Passes false, so the finalizer touches no managed objects such as the connection.
		/// </summary>
		~BaseTable()
		{
			Dispose(false);
		}

		private bool m_disposed = false;
		void IDisposable.Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The flag is set on every call, so the cleanup runs at most once. The connection is
		/// usually already null here, because QuerySQL releases it in its finally block.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if( !m_disposed )	// Only run once.
			{
				if( disposing )
				{
					if( m_oConnection != null)
					{
						m_oConnection.Close();
						m_oConnection.Dispose();
						m_oConnection = null;
					}					
				}
			}
			m_disposed = true;
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion IDisposable Members	

		#region Static Methods
		/// <summary>
		/// MSAccess maps to OleDb and MSSql to SqlClient; any other setting throws
		/// UnsupportedDatabaseTypeException.
		/// </summary>
		public static IDbConnection CreateConnection(string strConnectionString)
		{
			switch ( AppConfig.DatabaseType )
			{
				case e_DbType.MSAccess:
					return new OleDbConnection(strConnectionString);
				case e_DbType.MSSql:
					return new SqlConnection(strConnectionString);
				default:
					throw new ZENRIVAN.Framework.Base.Exceptions.DAL.UnsupportedDatabaseTypeException(AppConfig.DatabaseType.ToString());
			}
		}
		
		public static DbDataAdapter CreateDataAdapter()
		{
			switch ( AppConfig.DatabaseType )
			{
				case e_DbType.MSAccess:
					return new OleDbDataAdapter();
				case e_DbType.MSSql:
					return new SqlDataAdapter();
				default:
					throw new ZENRIVAN.Framework.Base.Exceptions.DAL.UnsupportedDatabaseTypeException(AppConfig.DatabaseType.ToString());
			}
		}

		/// <summary>
		/// Treats null and a table with no rows alike.
		/// </summary>
		public static bool IsDataTableEmpty(DataTable oDt)
		{
			if (oDt == null || oDt.Rows.Count == 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns null before any query; otherwise a copy of structure and data, so edits to it do
		/// not reach the rows the cursor walks.
		/// </summary>
		public DataTable GetDataTableCopy()
		{
			if (m_oDataTable == null)
			{
				return null;
			}

			return m_oDataTable.Copy();
		}
		#endregion Static Methods

	}
}
