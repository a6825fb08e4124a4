/*
 * Contract for a report that takes a drive and SQL query, runs through Process or ProcessSlow, and
 * returns result and chart DataTables, with progress, cancellation and license checks.
 */
using System.Data;
using System.Collections;

namespace FSQ_Reporting.Reports
{
    public interface IReportObject
    {
        void SetParameters(string sDrive, string sSQLQuery);
        void Process();
        void ProcessSlow();
        DataTable GetDataTableResult();
        DataTable GetChartInfo();
        void SetChartInfo(ArrayList oArray);
        void SetDataTableResult(ArrayList oArray);

        void Cancel();

        ulong ProcessedRecords
        {
            get;
        }

        string ReportTitle
        {
            get; 
        }

        bool IsProcessing
        {
            get;
        }

        bool EnableCharting
        {
            get;
        }

        bool RequiresFullOrDemoLicense(string sLicenseKey);
    }
}
