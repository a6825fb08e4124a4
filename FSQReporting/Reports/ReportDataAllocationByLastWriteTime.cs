/*
 * Builds the "Data Allocation: By Last Write Time" report. Process runs a time-bucket query over
 * the drive and filter stored by SetParameters, then turns each returned bucket into one display
 * row and one chart row, skipping buckets that BucketCanBeAdded rejects. The processor object
 * lives only while Process runs. Cancel and ProcessedRecords may be called during a run and reach
 * it under a lock on this instance, and they fall back to the stored count once it is gone.
 */
using System;

namespace FSQ_Reporting.Reports
{
    public class ReportDataAllocationByLastWriteTime : ReportObject, IReportObject
    {
        /// <summary>
        /// Non-null only while Process runs; it is created and cleared under lock(this).
        /// </summary>
        zalroZa.TimeVolumeProcessorWrapper m_oVolume = null;

        public ReportDataAllocationByLastWriteTime()
            : base()
        {
        }

        /// <summary>
        /// Does nothing when no run is active; a cancelled run skips building the tables, so
        /// earlier results stay in place.
        /// </summary>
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

        /// <summary>
        /// Reports the live count during a run, and otherwise the count copied at the end of the
        /// last run.
        /// </summary>
        public ulong ProcessedRecords
        {
            get
            {
                lock (this)
                {
                    if (m_oVolume == null)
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
                zalroZa.TimeBucketCollection oTimeBuckets;

                lock (this)
                {
                    m_bProcessing = true;
                    m_oVolume = new zalroZa.TimeVolumeProcessorWrapper();
                }

                sSQLQuery = "SELECT DATA_SIZE, LAST_WRITE_TIME FROM MTF";

                if ((m_sWHERESQLQuery != null) && (m_sWHERESQLQuery.Length > 0))
                {
                    sSQLQuery = sSQLQuery + " WHERE " + m_sWHERESQLQuery;
                }

                m_RecordsProcessed = 0;
                // Selects last write time as the field the processor buckets by, matching the
                // LAST_WRITE_TIME column in the query above.
                m_oVolume.TimeType = (int)ZENRIVAN.Framework.Base.Enums.e_BaseFileSystemFields.LastWriteTime;

                if (!m_bSlow)
                {
                    m_oVolume.Process(m_sDrive, sSQLQuery);
                }
                else
                {
                    m_oVolume.ProcessSlow(m_sDrive, sSQLQuery);
                }
                // Copied before the processor is disposed so ProcessedRecords still has an answer
                // after the run.
                m_RecordsProcessed = m_oVolume.RecordsProcessed;

                if (!m_oVolume.Cancelled)
                {
                    this.CreateNewDataTable();
                    this.CreateNewChartTable();

                    m_oVolume.GetBuckets(out oTimeBuckets);

                    if (oTimeBuckets != null)
                    {
                        foreach (zalroZa.TimeBucketObject oTimeBucket in oTimeBuckets)
                        {
                            if (this.BucketCanBeAdded(oTimeBucket.TotalDataSize, oTimeBucket.FileCount))
                            {
                                m_dtTable.Rows.Add(new object[] { 
                                    oTimeBucket.BucketDates,
                                    string.Format("{0:#,##0}", oTimeBucket.FileCount),
                                    ReportContainer.BytesToHumanReadableString(oTimeBucket.TotalDataSize)
                                });
                                this.InsertChartRow(oTimeBucket.BucketDates, oTimeBucket.TotalDataSize, oTimeBucket.FileCount);

                                // Lets the Windows Forms message loop run between rows so the
                                // interface keeps responding while a long bucket list is added.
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
                // Runs after a normal finish, a cancel or a rethrown exception, so IsProcessing
                // goes false and the processor is released in each of these cases.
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
                return "Data Allocation: By Last Write Time";
            }
        }

        public void ProcessSlow()
        {
            // The flag stays set after this call, so later Process calls on this instance also
            // take the slow path until Slow is set back to false.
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
