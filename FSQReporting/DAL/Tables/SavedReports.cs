/*
 * Maps one row of the SavedReports table onto public fields, each tagged with ColumnAttributes
 * naming its column through the matching constant, and both constructors set InternalTableName so
 * BaseTable works against this table.
 */
using System;
using ZENRIVAN.Framework.DAL;

namespace FSQ_Reporting.DAL.Tables
{
    public class SavedReports: BaseTable
    {
        /// <summary>
        /// Column names are kept as constants so the attributes below and any query text share one
        /// spelling.
        /// </summary>
        public const string ms_fld_report_id = "report_id";
        public const string ms_fld_report_type = "report_type";
        public const string ms_fld_report_creationdate = "report_creationdate";
        public const string ms_fld_report_sourcevolume = "report_sourcevolume";
        public const string ms_fld_report_filesystemreader = "report_filesystemreader";

        [ColumnAttributes(ms_fld_report_id)] public int report_id;
        [ColumnAttributes(ms_fld_report_type)] public string report_type;
        [ColumnAttributes(ms_fld_report_creationdate)] public DateTime report_creationdate;
        [ColumnAttributes(ms_fld_report_sourcevolume)] public string report_sourcevolume;
        [ColumnAttributes(ms_fld_report_filesystemreader)] public string report_filesystemreader;

        public static string TableName { get { return "SavedReports"; } }

        #region Class Constructors

        public SavedReports() { this.InternalTableName = TableName; }
        /// <summary>
        /// Passes the connection string on to BaseTable; the parameterless constructor above uses
        /// BaseTable's default constructor instead, and both set the same table name.
        /// </summary>
        public SavedReports(string strConnectionString) : base(strConnectionString) { this.InternalTableName = TableName; }

        #endregion
    }
}
