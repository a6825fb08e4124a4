/*
 * Describes one row of the SavedReportBuckets table as a BaseTable subclass. Each public field
 * carries a ColumnAttributes tag naming its column, and a paired const string repeats that name so
 * callers can refer to the column without a literal.
 */
using ZENRIVAN.Framework.DAL;

namespace FSQ_Reporting.DAL.Tables
{
    public class SavedReportBuckets : BaseTable
    {
        public SavedReportBuckets()
        {
            // Both constructors set InternalTableName from the static TableName, so an instance
            // built either way targets the same table.
            this.InternalTableName = TableName;

        }

        /// <summary>
        /// Hands the connection string to BaseTable; the parameterless constructor passes none.
        /// </summary>
        public SavedReportBuckets(string strConnectionString)
            : base(strConnectionString)
        {
            this.InternalTableName = TableName;
        }

        [ColumnAttributes("bucket_id")]
        public int bucket_id;
        public const string ms_fld_bucket_id = "bucket_id";

        [ColumnAttributes("report_id")]
        public int report_id;
        public const string ms_fld_report_id = "report_id";

        [ColumnAttributes("bucket_displayname")]
        public string bucket_displayname;
        public const string ms_fld_bucket_displayname = "bucket_displayname";

        [ColumnAttributes("bucket_cookie")]
        public int bucket_cookie;
        public const string ms_fld_bucket_cookie = "bucket_cookie";

        /// <summary>
        /// Size and count values are held as strings, so arithmetic or sorting on them needs
        /// parsing first.
        /// </summary>
        [ColumnAttributes("bucket_datasize")]
        public string bucket_datasize;
        public const string ms_fld_bucket_datasize = "bucket_datasize";

        [ColumnAttributes("bucket_objectcount")]
        public string bucket_objectcount;
        public const string ms_fld_bucket_objectcount = "bucket_objectcount";

        [ColumnAttributes("bucket_aggregateddatasize")]
        public string bucket_aggregateddatasize;
        public const string ms_fld_bucket_aggregateddatasize = "bucket_aggregateddatasize";

        [ColumnAttributes("bucket_aggregatedobjectcount")]
        public string bucket_aggregatedobjectcount;
        public const string ms_fld_bucket_aggregatedobjectcount = "bucket_aggregatedobjectcount";

        /// <summary>
        /// Static, so the table name is available without an instance.
        /// </summary>
        public static string TableName
        {
            get { return "SavedReportBuckets"; }
        }
    }
}
