/*
 * Builds a report of file count and data size grouped into time buckets by each file's change
 * time. Process creates the volume wrapper under a lock and runs a query over MTF, narrowed by
 * m_sWHERESQLQuery when that is set. Unless the run was cancelled, it copies each bucket that
 * passes BucketCanBeAdded into the data table and the chart table. Cancel and ProcessedRecords
 * take the same lock and use the wrapper only while it exists. The finally block disposes and
 * clears the wrapper, so afterwards ProcessedRecords falls back to the stored count.
 */
using System;

using ZENRIVAN.Framework.Utils;
using zalroZa;

namespace FSQ_Reporting.Reports
{
	/// <summary>
	/// A Report generator class to report on File usage.
	/// </summary>
    public class ReportDataAllocationByChangeTime : ReportObject, IReportObject
	{
		#region Class Methods


        /// <summary>
        /// Non-null only while Process runs; Cancel and ProcessedRecords test it for null under the
        /// lock.
        /// </summary>
        private TimeVolumeProcessorWrapper m_oVolume;


        public ReportDataAllocationByChangeTime()
        {
        }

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
                string sSQLQuery = "SELECT DATA_SIZE, CHANGE_TIME FROM MTF";

                // A null or empty filter leaves the query unfiltered; anything else is appended
                // exactly as given after WHERE.
                if ((m_sWHERESQLQuery != null) && (m_sWHERESQLQuery.Length > 0))
                {
                    sSQLQuery += " WHERE " + m_sWHERESQLQuery;
                }

                m_RecordsProcessed = 0;

                // Bucket key selector.
                m_oVolume.TimeType = (int)ZENRIVAN.Framework.Base.Enums.e_BaseFileSystemFields.ChangeTime; // CHANGE TIME

                // m_bSlow is set by ProcessSlow and is not cleared here, so once ProcessSlow has
                // run, later Process calls on this object also take the slow path.
                if (!m_bSlow)
                    m_oVolume.Process(m_sDrive, sSQLQuery);
                else
                    m_oVolume.ProcessSlow(m_sDrive, sSQLQuery);
                
                // The count is copied before the finally block disposes the wrapper, so
                // ProcessedRecords can still return it after the run.
                m_RecordsProcessed = m_oVolume.RecordsProcessed;

                // Check and see if cancel was called on the object?
                if (!m_oVolume.Cancelled)
                {

                    // The return object
                    CreateNewDataTable();
                    // Both tables are rebuilt only for a run that was not cancelled; after a
                    // cancelled run they keep their earlier contents.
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
                                // Zero counts render as "0" under "#,##0"; large counts get
                                // group separators.
                                m_dtTable.Rows.Add(new Object[] { oBucket.BucketDates, string.Format("{0:#,##0}", oBucket.FileCount), ReportContainer.BytesToHumanReadableString(oBucket.TotalDataSize) });
                                InsertChartRow(oBucket.BucketDates, oBucket.TotalDataSize, oBucket.FileCount);
                                // Pumps pending window messages once per added row, so the UI
                                // keeps responding during long bucket lists.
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
                    // Disposing inside the lock means Cancel cannot reach a disposed wrapper.
                    // Setting the field to null then sends ProcessedRecords back to
                    // m_RecordsProcessed.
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
                return "Data Allocation: By Change Time";
            }
        }

        public void ProcessSlow()
        {
            m_bSlow = true;
            Process();
        }


        #endregion

        /// <summary>
        /// The columns must keep the order of the three values each row in Process supplies: bucket
        /// label, formatted count and readable size.
        /// </summary>
        protected override void CreateNewDataTable()
        {
            base.CreateNewDataTable();
            m_dtTable.Columns.Add("Bucket Size", typeof(string));
            m_dtTable.Columns.Add("File Count", typeof(string));
            m_dtTable.Columns.Add("Total Data Size", typeof(string));
        }

	}
}
