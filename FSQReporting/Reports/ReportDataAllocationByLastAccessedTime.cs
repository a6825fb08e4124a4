using System;

using ZENRIVAN.Framework.Utils;
using zalroZa;

namespace FSQ_Reporting.Reports
{
	/// <summary>
	/// A Report generator class to report on File usage.
	/// </summary>
    public class ReportDataAllocationByLastAccessedTime : ReportObject, IReportObject
	{
		#region Class Methods




        public ReportDataAllocationByLastAccessedTime()
        {
        }

        private TimeVolumeProcessorWrapper m_oVolume;

        /// <summary>
        /// Guarded by the same lock as the assignment in Process, so it is never called on a
        /// disposed wrapper.
        /// </summary>
        public void Cancel()
        {
            lock (this)
            {
                if (m_oVolume != null)
                    m_oVolume.Cancel();
            }
        }

        public ulong ProcessedRecords 
        {
            get 
            {
                lock (this)
                {
                    if (m_oVolume != null)
                        return m_oVolume.RecordsProcessed;
                    else
                        return m_RecordsProcessed;
                }

            }

        }


        /// <summary>
        /// Scans last-access times into time buckets and writes one row per bucket that passes
        /// BucketCanBeAdded.
        /// </summary>
        public void Process()
        {
            try
            {
                lock (this)
                {
                    m_bProcessing = true;
                    m_oVolume = new TimeVolumeProcessorWrapper();
                }

                // We are always, always, always going to want to search for child directories
                string sSQLQuery = "SELECT DATA_SIZE, LAST_ACCESS_TIME FROM MTF";

                if ((m_sWHERESQLQuery != null) && (m_sWHERESQLQuery.Length > 0))
                {
                    sSQLQuery += " WHERE " + m_sWHERESQLQuery;
                }

                m_RecordsProcessed = 0;

                // Tells the wrapper which timestamp to bucket by.
                m_oVolume.TimeType = (int)ZENRIVAN.Framework.Base.Enums.e_BaseFileSystemFields.LastAccessTime; // Last Access Time

                if (!m_bSlow)
                    m_oVolume.Process(m_sDrive, sSQLQuery);
                else
                    m_oVolume.ProcessSlow(m_sDrive, sSQLQuery);
                
                // Saved before disposal so ProcessedRecords still reports the total after the scan
                // ends.
                m_RecordsProcessed = m_oVolume.RecordsProcessed;

                // Check and see if cancel was called on the object?
                if (!m_oVolume.Cancelled)
                {

                    // The return object
                    CreateNewDataTable();
                    CreateNewChartTable();

                    // Start getting buckets....
                    TimeBucketCollection returnBuckets;
                    m_oVolume.GetBuckets(out returnBuckets);

                    // Are there some entries to look at
                    if (returnBuckets != null)
                    {
                        foreach(TimeBucketObject oBucket in returnBuckets)
                        {
                            // Add all those buckets from my returns that have no data and no file count
                            if (this.BucketCanBeAdded(oBucket.TotalDataSize, oBucket.FileCount))
                            {
                                // Column order matches CreateNewDataTable: bucket label, file
                                // count, size. With "#,##0", a count of 12345 prints as 12,345 and
                                // zero prints as 0.
                                m_dtTable.Rows.Add(new Object[] { oBucket.BucketDates, string.Format("{0:#,##0}", oBucket.FileCount), ReportContainer.BytesToHumanReadableString(oBucket.TotalDataSize) });
                                InsertChartRow(oBucket.BucketDates, oBucket.TotalDataSize, oBucket.FileCount);
                                // Keeps the Windows Forms UI responsive while rows are added on
                                // the UI thread.
                                System.Windows.Forms.Application.DoEvents();
                            }
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                lock (this)
                {
                    m_bProcessing = false;
                    m_oVolume.Dispose();
                    m_oVolume = null;
                }
            }

            
        }
        #endregion

        #region Contracted Methods


        public string ReportTitle
        {
            get
            {
                return "Data Allocation: By Last Accessed Time";
            }
        }

        /// <summary>
        /// The slow flag stays set for later Process calls.
        /// </summary>
        public void ProcessSlow()
        {
            m_bSlow = true;
            Process();
        }

        #endregion

        protected override void CreateNewDataTable()
        {
            base.CreateNewDataTable();
            m_dtTable.Columns.Add("Bucket Size", typeof(string));
            m_dtTable.Columns.Add("File Count", typeof(string));
            m_dtTable.Columns.Add("Total Data Size", typeof(string));
        }

	}
}
