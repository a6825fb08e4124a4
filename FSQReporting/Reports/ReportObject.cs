/*
 * Holds the state and table handling that the report classes share. SetParameters stores the drive
 * and filter that a subclass's Process uses. CreateNewDataTable and CreateNewChartTable give fresh
 * tables, which subclasses fill through m_dtTable and InsertChartRow, and BucketCanBeAdded decides
 * which buckets appear. SetDataTableResult and SetChartInfo rebuild the same tables from stored
 * rows. Two display settings are read from configuration once, when an instance is created.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace FSQ_Reporting.Reports
{
    abstract public class ReportObject
    {
        /// <summary>
        /// Holds the count from the last finished run; subclasses return a live count while their
        /// processor exists.
        /// </summary>
        protected ulong m_RecordsProcessed = 0;
        protected string m_sDrive = null;
        protected string m_sWHERESQLQuery = null;
        protected DataTable m_dtTable = null;
        protected DataTable m_dtChartTable = null;
        /// <summary>
        /// Set and cleared by subclasses around a run, and read through IsProcessing.
        /// </summary>
        protected bool m_bProcessing = false;
        protected bool m_bSlow = false;

        protected bool m_bShowEmptyBuckets = false;
        protected bool m_bDataSizeAsIndicator = false;

        //constructor
        public ReportObject()
        {
            // Settings are read only here, so a configuration change affects report objects
            // created afterwards, not existing ones.
            ConfigValues oConfigValues = new ConfigValues();
            m_bShowEmptyBuckets = oConfigValues.GetBooleanValue(ConfigValues.ShowEmptyBuckets);
            m_bDataSizeAsIndicator = oConfigValues.GetBooleanValue(ConfigValues.UseDataSizeAsIndicator);
        }

        public DataTable GetDataTableResult()
        {
            return m_dtTable;
        }

        /// <summary>
        /// Rebuilds the result table from saved rows, using the column count a subclass gives it:
        /// the second and third values swap back, as btSave_Click stores the size before the count.
        /// </summary>
        public void SetDataTableResult(System.Collections.ArrayList oArray)
        {
            this.CreateNewDataTable();

            if (oArray != null)
            {
                foreach (object[] aoRow in oArray)
                {
                    // For five-column reports, the saved rows keep their last two values in place,
                    // and only positions one and two swap.
                    if (m_dtTable.Columns.Count == 5)
                    {
                        m_dtTable.Rows.Add(new object[] { aoRow[0], aoRow[2], aoRow[1], aoRow[3], aoRow[4] });
                    }
                    else if (m_dtTable.Columns.Count == 4)
                    {
                        //move 'actual value' from 3rd position to 2nd position in the dt grid
                        m_dtTable.Rows.Add(new object[] { aoRow[0], aoRow[2], aoRow[1], aoRow[3] });
                    }
                    else
                    {
                        // Any other column count takes only the first three saved values, with the
                        // same swap.
                        m_dtTable.Rows.Add(new object[] { aoRow[0], aoRow[2], aoRow[1] });
                    }
                }  
            }
        }

        protected virtual void CreateNewDataTable()
        {
            // The base table has no columns; overrides call this first and then add their own, and
            // SetDataTableResult relies on the resulting column count.
            m_dtTable = new DataTable();
        }




        public virtual System.Data.DataTable GetChartInfo()
        {
            return m_dtChartTable;
        }

        public void SetChartInfo(System.Collections.ArrayList oArray)
        {
            this.CreateNewChartTable();

            if (oArray != null)
            {
                string sObjectCount;

                foreach (object[] aoRow in oArray)
                {
                    // Saved object counts hold thousands separators, and removing them lets the
                    // string convert into the UInt64 "File Count" column; a count of zero saved
                    // by an earlier version is an empty string.
                    sObjectCount = (string)aoRow[2];
                    sObjectCount = sObjectCount.Replace(",", "");
                    if (sObjectCount == "")
                        sObjectCount = "0";

                    // The data size is parsed back from its human-readable form into bytes for the
                    // UInt64 column.
                    m_dtChartTable.Rows.Add(new object[] { aoRow[0], ReportContainer.HumanReadableStringToBytes((string)aoRow[1]), sObjectCount });
                }
            }
        }

        public void SetParameters(string sDrive, string sWHERESQLQuery)
        {
            m_sDrive = sDrive;
            m_sWHERESQLQuery = sWHERESQLQuery;
        }

        protected virtual void CreateNewChartTable()
        {
            // Column order matches InsertChartRow and SetChartInfo: label, bytes, file count.
            m_dtChartTable = new DataTable();
            m_dtChartTable.Columns.Add("Bucket Size", typeof(System.String));
            m_dtChartTable.Columns.Add("Data Size", typeof(System.UInt64));
            m_dtChartTable.Columns.Add("File Count", typeof(System.UInt64));
        }

        protected virtual void InsertChartRow(string sName, ulong lDataSize, ulong lObjectCount)
        {
            m_dtChartTable.Rows.Add(new object[] { sName, lDataSize, lObjectCount });
        }



        public bool IsProcessing
        {
            get { return m_bProcessing; }
        }

        public bool Slow
        {
            get { return m_bSlow; }
            set { m_bSlow = value; }
        }

        public virtual bool EnableCharting
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// With ShowEmptyBuckets on, every bucket passes; otherwise the indicator setting decides
        /// which zero excludes a bucket. For example, a bucket of 0 files and 4096 bytes is dropped
        /// when file count is the indicator but kept when data size is.
        /// </summary>
        public virtual bool BucketCanBeAdded(ulong ulDataSize, ulong ulFileCount)
        {
            bool bResult = true;

            if (!m_bShowEmptyBuckets)
            {
                if (m_bDataSizeAsIndicator)
                {
                    if (ulDataSize == 0)
                    {
                        bResult = false;
                    }
                }
                else
                {
                    if (ulFileCount == 0)
                    {
                        bResult = false;
                    }
                }
            }

            return bResult;
        }

        public virtual bool RequiresFullOrDemoLicense(string sLicenseKey)
        {
            // Returns false for any key unless a subclass overrides it.
            return false;
        }
    }
}
