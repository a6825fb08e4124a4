using System;
namespace ZENRIVAN.Framework.DAL
{
	/// <summary>
	/// Maps a field to a database column.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field,AllowMultiple=true )]
	public class ColumnAttributes : Attribute
	{
		/// <summary>
		/// Empty until the constructor assigns it; as a public field it can be overwritten
		/// afterwards.
		/// </summary>
		public string ColumnName = "";

		/// <summary>
		/// AllowMultiple lets one field carry several column names.
		/// </summary>
		public ColumnAttributes(string DataBaseColumnName)
		{
			ColumnName = DataBaseColumnName;
		}
	}
}
