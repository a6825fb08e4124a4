/*
 * Builds the "Data Allocation: By Size" report. Process queries DATA_SIZE for the chosen drive,
 * optionally narrowed by a WHERE clause, lets the processor group sizes into buckets, and writes
 * each accepted bucket as a row of both the display table and the chart table. Buckets carry only
 * an upper bound, so the lower bound in each label comes from the previously shown bucket. Cancel,
 * ProcessedRecords and the start and end of Process share the processor field under a lock on this
 * instance.
 */
using System;

namespace FSQ_Reporting.Reports
{
    public class ReportDataAllocationBySize: ReportObject, IReportObject
    {
        /// <summary>
        /// Exists only while Process runs and is null outside a run.
        /// </summary>
        zalroZa.DataVolumeProcessorWrapper m_oVolume = null;

        public ReportDataAllocationBySize()
            : base()
        {
        }

        public void Cancel()
        {
            lock (this)
            {
                if (m_oVolume != null)
                {
                    m_oVolume.Cancel();
                }
            }
        }

        public ulong ProcessedRecords
        {
            get
            {
                lock (this)
                {
                    // Once the processor is gone, falls back to the count saved when the last run
                    // ended.
                    if(m_oVolume == null)
                    {
                        return m_RecordsProcessed;
                    }
                    else
                    {
                        return m_oVolume.RecordsProcessed;
                    }
                }
            }
        }

        public void Process()
        {
            try
            {
                string sSQLQuery;
                zalroZa.DataBucketCollection oDataBuckets;
                ulong ulLastBucketSize;
                string sBucketLabel;

                lock (this)
                {
                    m_bProcessing = true;
                    m_oVolume = new zalroZa.DataVolumeProcessorWrapper();
                }

                sSQLQuery = "SELECT DATA_SIZE FROM MTF";

                // A null or empty filter leaves the query unfiltered; otherwise the text is
                // appended as given.
                if ((m_sWHERESQLQuery != null) && (m_sWHERESQLQuery.Length > 0))
                {
                    sSQLQuery = sSQLQuery + " WHERE " + m_sWHERESQLQuery;
                }

                m_RecordsProcessed = 0;
                
                if (!m_bSlow)
                {
                    m_oVolume.Process(m_sDrive, sSQLQuery, false);
                }
                else
                {
                    m_oVolume.ProcessSlow(m_sDrive, sSQLQuery, false);
                }
                m_RecordsProcessed = m_oVolume.RecordsProcessed;

                // A cancelled run leaves m_dtTable and m_dtChartTable as they were, holding any
                // earlier result or null.
                if (!m_oVolume.Cancelled)
                {
                    this.CreateNewDataTable();
                    this.CreateNewChartTable();

                    m_oVolume.GetBuckets(out oDataBuckets);

                    if (oDataBuckets != null)
                    {
                        // The lower bound for the first label is zero. For example, bucket bounds
                        // of 1024 and then 4096 give the ranges 0 to 1024 and 1024 to 4096, shown
                        // in human-readable form.
                        ulLastBucketSize = 0;
                        foreach (zalroZa.DataBucketObject oDataBucket in oDataBuckets)
                        {
                            if (this.BucketCanBeAdded(oDataBucket.TotalDataSize, oDataBucket.FileCount))
                            {
                                sBucketLabel = ReportContainer.BytesToHumanReadableString(ulLastBucketSize) + " to " + ReportContainer.BytesToHumanReadableString(oDataBucket.BucketSize);
                                m_dtTable.Rows.Add(new object[] { 
                                    sBucketLabel,
                                    string.Format("{0:#,##0}", oDataBucket.FileCount),
                                    ReportContainer.BytesToHumanReadableString(oDataBucket.TotalDataSize) 
                                });
                                this.InsertChartRow(sBucketLabel, oDataBucket.TotalDataSize, oDataBucket.FileCount);

                                // Updated only for shown buckets, so when a bucket is skipped, the
                                // next label's range starts at the last shown bound and also
                                // covers the skipped range.
                                ulLastBucketSize = oDataBucket.BucketSize;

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

        public string ReportTitle
        {
            get
            {
                return "Data Allocation: By Size";
            }
        }

        public void ProcessSlow()
        {
            m_bSlow = true;
            this.Process();
        }

        protected override void CreateNewDataTable()
        {
            base.CreateNewDataTable();
            m_dtTable.Columns.Add("Bucket Size", typeof(System.String));
            m_dtTable.Columns.Add("File Count", typeof(System.String));
            m_dtTable.Columns.Add("Total Data Size", typeof(System.String));
        }
    }
}
