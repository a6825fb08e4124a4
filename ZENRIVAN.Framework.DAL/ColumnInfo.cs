using System;
using System.Data;
using System.Reflection;

namespace ZENRIVAN.Framework.DAL
{
	/// <summary>
	/// Fills the fields of a table class that carry ColumnAttributes from a data row.
	/// </summary>
	public class ColumnInfo
	{
		/// <summary>
		/// Sets each marked field from the column of that name; a DBNull or missing column leaves
		/// the field's default.
		/// </summary>
		protected void SetFields(DataRow oRow)
		{
			foreach (FieldInfo oField in GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
			{
				foreach (ColumnAttributes oColumn in oField.GetCustomAttributes(typeof(ColumnAttributes), true))
				{
					object oValue = oRow.Table.Columns.Contains(oColumn.ColumnName) ? oRow[oColumn.ColumnName] : DBNull.Value;
					Type oType = oField.FieldType;

					oField.SetValue(this, oValue == DBNull.Value
						? (oType.IsValueType ? Activator.CreateInstance(oType) : null)
						: Convert.ChangeType(oValue, oType));
				}
			}
		}
	}
}
