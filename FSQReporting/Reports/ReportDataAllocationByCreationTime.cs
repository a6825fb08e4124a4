/*
 * Builds the "Data Allocation: By Creation Time" report by running a size and creation-time query
 * through a time-bucketing processor and copying each accepted bucket into the report's table and
 * chart. Process holds the processor only for the length of a run. Cancel and ProcessedRecords
 * reach it under the same lock, so they can be called from another thread while Process runs.
 */
using System;
using dotnetCHARTING.WinForms;
using zalroZa;

namespace FSQ_Reporting.Reports
{
	public class ReportDataAllocationByCreationTime : ReportObject, IReportObject
	{
		private TimeVolumeProcessorWrapper m_oVolume = null;

		public ReportDataAllocationByCreationTime()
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

        public UInt64 ProcessedRecords
        {
            get
            {
                lock (this)
                {
                    // Between runs the processor is null, so the count saved at the end of the
                    // last run is returned instead.
                    if (m_oVolume == null)
                        return m_RecordsProcessed;
                    else
                        return m_oVolume.RecordsProcessed;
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

				String sSQL = "SELECT DATA_SIZE, CREATION_TIME FROM MTF";

				// The filter is appended as it is; a null or empty filter queries every row.
				if (m_sWHERESQLQuery != null && m_sWHERESQLQuery.Length > 0)
					sSQL += " WHERE " + m_sWHERESQLQuery;

				m_RecordsProcessed = 0;
				// Sets the processor's time type.
				m_oVolume.TimeType = (int)ZENRIVAN.Framework.Base.Enums.e_BaseFileSystemFields.CreationTime;

                if (!m_bSlow)
                    m_oVolume.Process(this.m_sDrive, sSQL);
                else
                    m_oVolume.ProcessSlow(this.m_sDrive, sSQL);

                m_RecordsProcessed = m_oVolume.RecordsProcessed;

				// A cancelled run leaves the table and chart unbuilt.
				if (m_oVolume.Cancelled == false)
				{
					CreateNewDataTable();
					CreateNewChartTable();

					TimeBucketCollection oBuckets;
					m_oVolume.GetBuckets(out oBuckets);

					if (oBuckets != null)
					{
						foreach (TimeBucketObject oBucket in oBuckets)
						{
							if (BucketCanBeAdded(oBucket.TotalDataSize, oBucket.FileCount))
							{
								// The row values follow the column order set in
								// CreateNewDataTable. With a comma as the group separator, the
								// count format turns 1234567 into "1,234,567".
								m_dtTable.Rows.Add(new object[] {oBucket.BucketDates, String.Format("{0:#,##0}",oBucket.FileCount), ReportContainer.BytesToHumanReadableString(oBucket.TotalDataSize)});
								InsertChartRow(oBucket.BucketDates, oBucket.TotalDataSize, oBucket.FileCount);
								// Pumps the message queue for each bucket so the UI stays
								// responsive when Process runs on the UI thread.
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
                // Runs after an exception too, so the processor is disposed and cleared under the
                // lock that Cancel uses.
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
				return "Data Allocation: By Creation Time";
			}
		}

		public void ProcessSlow()
		{
            base.m_bSlow = true;
            this.Process();
		}


		protected override void CreateNewDataTable()
		{
			base.CreateNewDataTable();

			m_dtTable.Columns.Add("Bucket Size", typeof(String));
			m_dtTable.Columns.Add("File Count", typeof(String));
			m_dtTable.Columns.Add("Total Data Size", typeof(String));
		}		
	}
}
