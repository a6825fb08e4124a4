// Stand-in for Microsoft SQL Server: a small TDS 7.4 listener on 127.0.0.1 that runs the program's
// SQL on SQLite (Mono.Data.Sqlite). Usage: mono SqlServer.exe <port> <database file>
// A new database file gets the schema FSQReports.sql found beside this program.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Mono.Data.Sqlite;

namespace FSQReports.Stubs
{
	/// <summary>
	/// Answers PRELOGIN, LOGIN7, SQL batches and RPC calls of stored procedures.
	/// </summary>
	public class SqlServer
	{
		private static readonly byte[] ms_Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
		private static SqliteConnection m_oDb;
		private static readonly object m_oLock = new object();

		public static int Main(string[] args)
		{
			bool bNew = !File.Exists(args[1]);
			m_oDb = new SqliteConnection("Data Source=" + args[1]);
			m_oDb.Open();
			// SQL Server's sysobjects lists every object in the database. Here it is an ordinary
			// table that lists only procedures created by a SQL batch, so schema tables never
			// appear in it.
			Run("CREATE TABLE IF NOT EXISTS sysobjects (name nvarchar(128), xtype char(2), text ntext)");
			if (bNew)
			{
				string strSchema = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FSQReports.sql");
				foreach (string strPart in Regex.Split(File.ReadAllText(strSchema), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
				{
					if (strPart.Trim().Length > 0)
					{
						Run(Rewrite(strPart));
					}
				}
			}

			TcpListener oListener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
			oListener.Start();
			Console.WriteLine("SqlServer stand-in listening on 127.0.0.1:" + args[0]);
			while (true)
			{
				TcpClient oClient = oListener.AcceptTcpClient();
				Thread oThread = new Thread(Serve);
				oThread.IsBackground = true;
				oThread.Start(oClient);
			}
		}

		#region Packets
		private static void Serve(object oState)
		{
			using (TcpClient oClient = (TcpClient)oState)
			{
				NetworkStream oStream = oClient.GetStream();
				byte bType;
				byte[] abData;
				try
				{
					while (ReadMessage(oStream, out bType, out abData))
					{
						MemoryStream oReply = new MemoryStream();
						BinaryWriter w = new BinaryWriter(oReply, Encoding.Unicode);
						// All connections share one SQLite connection under one lock, so requests
						// run one at a time. SQL Server runs sessions concurrently.
						lock (m_oLock)
						{
							switch (bType)
							{
								case 0x12: PreLogin(w); break;
								// LOGIN7 is accepted without reading its user name or password,
								// unlike SQL Server, which authenticates the login.
								case 0x10: Login(w); break;
								case 0x01: SqlBatch(w, Encoding.Unicode.GetString(abData, BitConverter.ToInt32(abData, 0), abData.Length - BitConverter.ToInt32(abData, 0))); break;
								case 0x03: Rpc(w, abData); break;
								default: return;
							}
						}
						Send(oStream, oReply.ToArray());
					}
				}
				catch (IOException)
				{
				}
			}
		}

		private static bool ReadMessage(Stream oStream, out byte bType, out byte[] abData)
		{
			MemoryStream oData = new MemoryStream();
			byte[] abHeader = new byte[8];
			bType = 0;
			do
			{
				if (!ReadFully(oStream, abHeader, 8))
				{
					abData = null;
					return false;
				}
				bType = abHeader[0];
				byte[] abPart = new byte[((abHeader[2] << 8) | abHeader[3]) - 8];
				if (!ReadFully(oStream, abPart, abPart.Length))
				{
					abData = null;
					return false;
				}
				oData.Write(abPart, 0, abPart.Length);
			}
			while ((abHeader[1] & 0x01) == 0);
			abData = oData.ToArray();
			return true;
		}

		private static bool ReadFully(Stream oStream, byte[] abBuffer, int iCount)
		{
			int iRead = 0;
			while (iRead < iCount)
			{
				int n = oStream.Read(abBuffer, iRead, iCount - iRead);
				if (n <= 0)
				{
					return false;
				}
				iRead += n;
			}
			return true;
		}

		private static void Send(Stream oStream, byte[] abReply)
		{
			int iPos = 0;
			byte bPacket = 1;
			do
			{
				int iLen = Math.Min(4088, abReply.Length - iPos);
				bool bLast = iPos + iLen == abReply.Length;
				byte[] abPacket = new byte[iLen + 8];
				abPacket[0] = 0x04;
				abPacket[1] = (byte)(bLast ? 0x01 : 0x00);
				abPacket[2] = (byte)((iLen + 8) >> 8);
				abPacket[3] = (byte)(iLen + 8);
				abPacket[6] = bPacket++;
				Array.Copy(abReply, iPos, abPacket, 8, iLen);
				oStream.Write(abPacket, 0, abPacket.Length);
				iPos += iLen;
			}
			while (iPos < abReply.Length);
		}
		#endregion Packets

		#region Login
		private static void PreLogin(BinaryWriter w)
		{
			// VERSION, ENCRYPTION (2 = not supported), INSTOPT, MARS
			w.Write(new byte[] { 0, 0, 21, 0, 6, 1, 0, 27, 0, 1, 2, 0, 28, 0, 1, 4, 0, 29, 0, 1, 0xFF,
				12, 0, 0x07, 0xD0, 0, 0, 2, 0, 0 });
		}

		private static void Login(BinaryWriter w)
		{
			Token(w, 0xE3, delegate(BinaryWriter t) { t.Write((byte)1); BVarChar(t, "FSQReports"); BVarChar(t, "master"); });
			Token(w, 0xE3, delegate(BinaryWriter t) { t.Write((byte)7); t.Write((byte)5); t.Write(ms_Collation); t.Write((byte)0); });
			Token(w, 0xAD, delegate(BinaryWriter t)
			{
				t.Write((byte)1);
				t.Write(new byte[] { 0x74, 0, 0, 0x04 });
				BVarChar(t, "Microsoft SQL Server");
				t.Write(new byte[] { 12, 0, 0x07, 0xD0 });
			});
			Done(w, 0xFD, 0, 0);
		}
		#endregion Login

		#region Requests
		private static void SqlBatch(BinaryWriter w, string strSql)
		{
			Match m = Regex.Match(strSql, @"^\s*(CREATE|DROP)\s+PROC(EDURE)?\s+(\[?dbo\]?\.)?\[?(\w+)\]?", RegexOptions.IgnoreCase);
			try
			{
				if (!m.Success)
				{
					Run(Rewrite(strSql), null, w, 0xFD);
					return;
				}
				string strName = m.Groups[4].Value;
				bool bExists = Convert.ToInt32(Scalar("SELECT COUNT(*) FROM sysobjects WHERE name = @name AND xtype = 'P'", strName, null)) > 0;
				if (m.Groups[1].Value.ToUpper() == "CREATE")
				{
					if (bExists)
					{
						throw new Exception("There is already an object named '" + strName + "' in the database.");
					}
					Scalar("INSERT INTO sysobjects (name, xtype, text) VALUES (@name, 'P', @text)", strName, strSql);
				}
				else
				{
					if (!bExists)
					{
						throw new Exception("Cannot drop the procedure '" + strName + "', because it does not exist or you do not have permission.");
					}
					Scalar("DELETE FROM sysobjects WHERE name = @name AND xtype = 'P'", strName, null);
				}
				Done(w, 0xFD, 0, 0);
			}
			catch (Exception x)
			{
				Error(w, 0xFD, x.Message);
			}
		}

		private static void Rpc(BinaryWriter w, byte[] abData)
		{
			int p = BitConverter.ToInt32(abData, 0);
			int iNameLen = BitConverter.ToUInt16(abData, p);
			p += 2;
			string strProc = "sp_executesql";
			if (iNameLen != 0xFFFF)
			{
				strProc = Encoding.Unicode.GetString(abData, p, iNameLen * 2);
				p += iNameLen * 2;
			}
			else
			{
				p += 2;
			}
			p += 2;

			List<SqliteParameter> aParams = new List<SqliteParameter>();
			List<object> aValues = new List<object>();
			try
			{
				while (p < abData.Length)
				{
					string strName = Encoding.Unicode.GetString(abData, p + 1, abData[p] * 2);
					p += 1 + abData[p] * 2 + 1;
					object oValue = ReadValue(abData, ref p);
					aValues.Add(oValue);
					if (strName.Length > 0)
					{
						aParams.Add(new SqliteParameter(strName, oValue));
					}
				}

				string strSql;
				strProc = Regex.Replace(strProc, @"^(\[?dbo\]?\.)?\[?|\]$", "");
				if (strProc.ToLower() == "sp_executesql")
				{
					strSql = (string)aValues[0];
				}
				else
				{
					object oText = Scalar("SELECT text FROM sysobjects WHERE name = @name AND xtype = 'P'", strProc, null);
					if (oText == null || oText == DBNull.Value)
					{
						throw new Exception("Could not find stored procedure '" + strProc + "'.");
					}
					string strBody = ((string)oText).Substring(Regex.Match((string)oText, @"\bAS\b", RegexOptions.IgnoreCase).Index);
					// Only the first INSERT, UPDATE or DELETE in the stored body is run, and a
					// body with none of these gives an empty statement. SQL Server runs the whole
					// procedure, including its SET, IF and other statements.
					strSql = Regex.Match(strBody, @"\b(INSERT|UPDATE|DELETE)\b[\s\S]*?(?=;|\n\s*(SET|IF|RETURN|COMMIT|ROLLBACK|END|DECLARE)\b|$)", RegexOptions.IgnoreCase).Value;
				}
				if (!Run(Rewrite(strSql), aParams, w, 0xFF))
				{
					Done(w, 0xFE, 0x02, 0);
					return;
				}
				// The return status sent back is always 0, and no output or input-output parameter
				// values are returned. SQL Server returns the procedure's RETURN value and its
				// output parameters.
				w.Write((byte)0x79);
				w.Write(0);
				Done(w, 0xFE, 0, 0);
			}
			catch (Exception x)
			{
				Error(w, 0xFE, x.Message);
			}
		}

		/// <summary>
		/// Reads one RPC parameter value: int, nvarchar (also MAX) or ntext.
		/// </summary>
		private static object ReadValue(byte[] d, ref int p)
		{
			byte bType = d[p++];
			if (bType == 0x26)
			{
				int iLen = d[p + 1];
				p += 2 + iLen;
				return iLen == 0 ? DBNull.Value : (object)(iLen == 8 ? BitConverter.ToInt64(d, p - 8) : (long)BitConverter.ToInt32(d, p - 4));
			}
			if (bType == 0x63)
			{
				p += 4 + 5;
				int iLen = BitConverter.ToInt32(d, p);
				p += 4;
				if (iLen < 0)
				{
					return DBNull.Value;
				}
				p += iLen;
				return Encoding.Unicode.GetString(d, p - iLen, iLen);
			}
			if (bType != 0xE7)
			{
				throw new NotSupportedException("Parameter type 0x" + bType.ToString("X2") + " is not supported.");
			}
			int iMax = BitConverter.ToUInt16(d, p);
			p += 2 + 5;
			if (iMax != 0xFFFF)
			{
				int iLen = BitConverter.ToUInt16(d, p);
				p += 2;
				if (iLen == 0xFFFF)
				{
					return DBNull.Value;
				}
				p += iLen;
				return Encoding.Unicode.GetString(d, p - iLen, iLen);
			}
			long lTotal = BitConverter.ToInt64(d, p);
			p += 8;
			if (lTotal == -1)
			{
				return DBNull.Value;
			}
			StringBuilder sb = new StringBuilder();
			for (int iChunk = BitConverter.ToInt32(d, p); iChunk != 0; iChunk = BitConverter.ToInt32(d, p))
			{
				sb.Append(Encoding.Unicode.GetString(d, p + 4, iChunk));
				p += 4 + iChunk;
			}
			p += 4;
			return sb.ToString();
		}
		#endregion Requests

		#region SQLite
		/// <summary>
		/// The rewrites SQLite needs: no [dbo]. prefix, IDENTITY as AUTOINCREMENT, #date# as a string.
		/// </summary>
		private static string Rewrite(string strSql)
		{
			strSql = Regex.Replace(strSql, @"(\[dbo\]|\bdbo)\.", "", RegexOptions.IgnoreCase);
			strSql = Regex.Replace(strSql, @"\bint\s+IDENTITY\s*(\(\s*\d+\s*,\s*\d+\s*\))?", "INTEGER PRIMARY KEY AUTOINCREMENT", RegexOptions.IgnoreCase);
			return Regex.Replace(strSql, @"#([^#\r\n]*)#", "'$1'");
		}

		private static object Scalar(string strSql, string strName, string strText)
		{
			using (SqliteCommand oCmd = new SqliteCommand(strSql, m_oDb))
			{
				oCmd.Parameters.Add(new SqliteParameter("@name", strName));
				if (strText != null)
				{
					oCmd.Parameters.Add(new SqliteParameter("@text", strText));
				}
				return oCmd.ExecuteScalar();
			}
		}

		private static void Run(string strSql)
		{
			using (SqliteCommand oCmd = new SqliteCommand(strSql, m_oDb))
			{
				oCmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Runs the SQL and writes its result sets and DONE tokens, or an ERROR token; false on error.
		/// </summary>
		private static bool Run(string strSql, List<SqliteParameter> aParams, BinaryWriter w, byte bDone)
		{
			MemoryStream oOut = new MemoryStream();
			BinaryWriter o = new BinaryWriter(oOut, Encoding.Unicode);
			try
			{
				using (SqliteCommand oCmd = new SqliteCommand(strSql, m_oDb))
				{
					if (aParams != null)
					{
						oCmd.Parameters.AddRange(aParams.ToArray());
					}
					long lBefore = (long)new SqliteCommand("SELECT total_changes()", m_oDb).ExecuteScalar();
					bool bResults = false;
					using (SqliteDataReader r = oCmd.ExecuteReader())
					{
						do
						{
							if (r.FieldCount > 0)
							{
								bResults = true;
								WriteResult(o, r, bDone);
							}
						}
						while (r.NextResult());
					}
					long lChanged = (long)new SqliteCommand("SELECT total_changes()", m_oDb).ExecuteScalar() - lBefore;
					if (!bResults)
					{
						bool bDml = Regex.IsMatch(strSql, @"^\s*(INSERT|UPDATE|DELETE)\b", RegexOptions.IgnoreCase);
						Done(o, bDone, (ushort)(bDml ? 0x10 : 0), lChanged);
					}
				}
			}
			catch (Exception x)
			{
				Error(w, bDone, x.Message);
				return false;
			}
			w.Write(oOut.ToArray());
			return true;
		}

		/// <summary>
		/// COLMETADATA and ROW tokens: int, datetime for DATETIME columns, float, else nvarchar (max when long);
		/// the DONE token that follows carries the row count.
		/// </summary>
		private static void WriteResult(BinaryWriter w, SqliteDataReader r, byte bDone)
		{
			int n = r.FieldCount;
			char[] acKind = new char[n];
			List<object[]> aRows = new List<object[]>();
			for (int i = 0; i < n; i++)
			{
				string strDecl = (r.GetDataTypeName(i) ?? "").ToUpper();
				// Column types come from SQLite's declared type and, failing that, from the first
				// non-null value. A SQL Server bit, decimal or money column therefore reaches the
				// client as int, float or nvarchar rather than as its own type.
				acKind[i] = strDecl.Contains("DATE") ? 'd' : strDecl.Contains("INT") ? 'i' : '?';
			}
			while (r.Read())
			{
				object[] aoRow = new object[n];
				for (int i = 0; i < n; i++)
				{
					aoRow[i] = r.IsDBNull(i) ? null : acKind[i] == 'd' ? ParseDate(r.GetString(i)) : r.GetValue(i);
					if (acKind[i] == '?' && aoRow[i] != null)
					{
						acKind[i] = aoRow[i] is long || aoRow[i] is int ? 'i' : aoRow[i] is double ? 'f' : 's';
					}
					if (aoRow[i] is string && ((string)aoRow[i]).Length > 4000)
					{
						acKind[i] = 'm';
					}
				}
				aRows.Add(aoRow);
			}
			for (int i = 0; i < n; i++)
			{
				acKind[i] = acKind[i] == '?' ? 's' : acKind[i];
			}

			w.Write((byte)0x81);
			w.Write((ushort)n);
			for (int i = 0; i < n; i++)
			{
				w.Write(0);
				w.Write((ushort)0x0001);
				switch (acKind[i])
				{
					case 'i': w.Write(new byte[] { 0x26, 4 }); break;
					case 'd': w.Write(new byte[] { 0x6F, 8 }); break;
					case 'f': w.Write(new byte[] { 0x6D, 8 }); break;
					case 'm': w.Write(new byte[] { 0xE7, 0xFF, 0xFF }); w.Write(ms_Collation); break;
					default: w.Write(new byte[] { 0xE7, 0x40, 0x1F }); w.Write(ms_Collation); break;
				}
				BVarChar(w, r.GetName(i));
			}
			foreach (object[] aoRow in aRows)
			{
				w.Write((byte)0xD1);
				for (int i = 0; i < n; i++)
				{
					WriteValue(w, acKind[i], aoRow[i]);
				}
			}
			Done(w, bDone, 0x10, aRows.Count);
		}

		private static void WriteValue(BinaryWriter w, char cKind, object oValue)
		{
			if (cKind == 's' || cKind == 'm')
			{
				byte[] ab = oValue == null ? null : Encoding.Unicode.GetBytes(Convert.ToString(oValue, CultureInfo.InvariantCulture));
				if (cKind == 's')
				{
					w.Write((ushort)(ab == null ? 0xFFFF : ab.Length));
				}
				else
				{
					w.Write(ab == null ? -1L : ab.Length);
					if (ab != null && ab.Length > 0)
					{
						w.Write(ab.Length);
					}
				}
				if (ab != null)
				{
					w.Write(ab);
				}
				if (cKind == 'm' && ab != null)
				{
					w.Write(0);
				}
				return;
			}
			if (oValue == null)
			{
				w.Write((byte)0);
				return;
			}
			switch (cKind)
			{
				case 'i':
					w.Write((byte)4);
					w.Write(Convert.ToInt32(oValue));
					break;
				case 'f':
					w.Write((byte)8);
					w.Write(Convert.ToDouble(oValue));
					break;
				default:
					TimeSpan ts = (DateTime)oValue - new DateTime(1900, 1, 1);
					w.Write((byte)8);
					w.Write(ts.Days);
					w.Write((uint)Math.Round((ts - TimeSpan.FromDays(ts.Days)).TotalMilliseconds * 0.3));
					break;
			}
		}

		/// <summary>
		/// A stored date string as DateTime, in this machine's culture or the invariant one; else null.
		/// </summary>
		private static object ParseDate(string strDate)
		{
			DateTime dt;
			if (DateTime.TryParse(strDate, out dt) || DateTime.TryParse(strDate, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
			{
				return dt;
			}
			return null;
		}
		#endregion SQLite

		#region Tokens
		private static void Token(BinaryWriter w, byte bToken, Action<BinaryWriter> fBody)
		{
			MemoryStream oBody = new MemoryStream();
			fBody(new BinaryWriter(oBody, Encoding.Unicode));
			w.Write(bToken);
			w.Write((ushort)oBody.Length);
			w.Write(oBody.ToArray());
		}

		private static void Done(BinaryWriter w, byte bToken, ushort uStatus, long lCount)
		{
			w.Write(bToken);
			w.Write(uStatus);
			w.Write((ushort)0);
			w.Write(lCount);
		}

		private static void Error(BinaryWriter w, byte bDone, string strMessage)
		{
			Token(w, 0xAA, delegate(BinaryWriter t)
			{
				// Every error goes out with the same fixed number, state and severity. SQL Server
				// reports the actual error's own number and severity.
				t.Write(50000);
				t.Write((byte)1);
				t.Write((byte)16);
				t.Write((ushort)strMessage.Length);
				t.Write(Encoding.Unicode.GetBytes(strMessage));
				BVarChar(t, "127.0.0.1");
				BVarChar(t, "");
				t.Write(1);
			});
			Done(w, bDone, 0x02, 0);
		}

		private static void BVarChar(BinaryWriter w, string s)
		{
			w.Write((byte)s.Length);
			w.Write(Encoding.Unicode.GetBytes(s));
		}
		#endregion Tokens
	}
}
