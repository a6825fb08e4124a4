using System;
using System.Data;
using System.Collections.Specialized;

using ZENRIVAN.Framework.Utils;
using zalroZa;

namespace FSQ_Reporting.Reports
{
	/// <summary>
	/// A Report generator class to report on File usage.
	/// </summary>
    public class ReportDataAllocationByDirectory: ReportObject, IReportObject
	{
		#region Class Methods


        private TreeVolumeProcessorWrapper m_oVolume;
        public ReportDataAllocationByDirectory()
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

        /// <summary>
        /// Reports the live count during a scan, or the count saved at the end otherwise.
        /// </summary>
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
        /// Builds the per-directory table with recursive totals, then copies every row out with the
        /// sizes formatted for display.
        /// </summary>
        public void Process()
        {
            try
            {
                lock (this)
                {
                    m_bProcessing = true;
                    m_oVolume = new TreeVolumeProcessorWrapper();
                }

                // We will always want it to be recursive
                string sSQLQuery = "SELECT DATA_SIZE, DIRECTORY_NAME FROM MTF";

                if ((m_sWHERESQLQuery != null) && (m_sWHERESQLQuery.Length > 0))
                {
                    sSQLQuery += " WHERE " + m_sWHERESQLQuery;
                }

                m_RecordsProcessed = 0;
                
                if (!m_bSlow)
                    m_oVolume.Process(m_sDrive, sSQLQuery, true);
                else
                    m_oVolume.ProcessSlow(m_sDrive, sSQLQuery, true);
                
                m_RecordsProcessed = m_oVolume.RecordsProcessed;

                
                // Check and see if cancel was called on the object?
                if (!m_oVolume.Cancelled)
                {
                    // Create the Data Table....
                    DataTable dtTable = new DataTable();
                    DataColumn dcDirectoryName = dtTable.Columns.Add("Directory", typeof(string));
                    dtTable.Columns.Add("Files", typeof(int));
                    dtTable.Columns.Add("Data Size", typeof(UInt64));
                    dtTable.Columns.Add("Allocated Space", typeof(UInt64));
                    dtTable.Columns.Add("Aggregated Data Size", typeof(UInt64));
                    // Path key lets AggregateOnParents find each ancestor by its path.
                    dtTable.PrimaryKey = new DataColumn[] { dcDirectoryName };
                    AddFolderInfoToDataTable(ref dtTable, m_oVolume, "\\");

                    // What will we be returning to the caller?
                    CreateNewDataTable();
                    CreateNewChartTable();

                    foreach(DataRow dr in dtTable.Rows)
                    {
                        // Data Size and Allocated Space cover this folder only; Aggregated Data
                        // Size includes subfolders. Files stays the folder's own count here.
                        m_dtTable.Rows.Add(new Object[]{dr[0], dr[1], ReportContainer.BytesToHumanReadableString((UInt64)dr[2]), ReportContainer.BytesToHumanReadableString((UInt64)dr[3]), ReportContainer.BytesToHumanReadableString((UInt64)dr[4])});                   
                        // The chart uses the aggregated size, so a parent's bar includes its
                        // children.
                        InsertChartRow((string)dr[0], (UInt64)dr[4], Convert.ToUInt64(dr[1]));
                        System.Windows.Forms.Application.DoEvents();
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

        private void AddFolderInfoToDataTable(ref DataTable dtTable, TreeVolumeProcessorWrapper oVolume, string sFolder)
        {


            // Now, we need to do something with it....
            StringCollection files = null, childDirectories = null;
            try
            {
                ulong ulFolderDataSize=0, ulFolderAllocatedSpace=0;
                ValueType dataSize = 0;
                ValueType allocatedSpace=0;

                oVolume.GetFolderInfo(sFolder, ref childDirectories, ref files, ref dataSize, ref allocatedSpace);

                ulFolderDataSize = Convert.ToUInt64(dataSize);
                ulFolderAllocatedSpace = Convert.ToUInt64(allocatedSpace);

                // We can throw away one of .. or . or the root .. or .
                if ((sFolder != "") && (sFolder !="."))
                {
                    // Aggregated Data Size starts at the folder's own size and grows as
                    // descendants are visited later.
                    DataRow dr = dtTable.Rows.Add(new Object[] { sFolder, files.Count, ulFolderDataSize, ulFolderAllocatedSpace, ulFolderDataSize });

                    // We also want to update the parent
                    // So we have two versions one for Aggregated and ones for just the current folder
                    // Lets deal with the Aggregated version
                    if (sFolder.Length > 1)
                    {

                        // Get the Parent Folder; for a folder directly under the root it is "\".
                        int iChopParentIndex = Math.Max(sFolder.LastIndexOf("\\"), 1);
                        if ((iChopParentIndex != -1) && (iChopParentIndex > 0))
                        {
                            AggregateOnParents(ref dtTable, sFolder.Substring(0, iChopParentIndex), ulFolderDataSize);
                        }
                    }
                }


                // We still want to do child recursive, even if it has .. or . at the end
                // For some reason it wants to wipe out the ending \ on a folder, so we add it.
                if (sFolder != "\\")
                    sFolder += "\\";

                // A duplicate key raises ConstraintException, which ends this folder's loop, so
                // its remaining children are not walked.
                foreach (string sChildDirectory in childDirectories)
                {
                    // Throw away the non ending ones
                    if ((sChildDirectory != "") && (sChildDirectory != "."))
                        AddFolderInfoToDataTable(ref dtTable, oVolume, sFolder + sChildDirectory);
                }

            }
            catch (System.Data.ConstraintException Ex)
            {
                System.Diagnostics.Debug.WriteLine("Exception inserting row on folder : " + sFolder + " : " + Ex.Message);
            }



        }

        /// <summary>
        /// Unlike the share report, only the size is rolled up; the file counts stay per-folder.
        /// </summary>
        private void AggregateOnParents(ref DataTable dtTable, string sFolder, ulong ulAggregateValue)
        {
            // Find This folder
            DataRow dr;
            dr = dtTable.Rows.Find(sFolder);

            if (dr != null)
            {
                dr[4] = (ulong)dr.ItemArray[4] + ulAggregateValue;
                // The last backslash ends the parent's path: "\A\B" climbs to "\A", then to "\".
                int iNextLevel = sFolder.LastIndexOf("\\");
                if (iNextLevel != -1)
                {
                    if ((sFolder != "\\") && (iNextLevel == 0))
                    {
                        iNextLevel = 1;
                    }

                    AggregateOnParents(ref dtTable, sFolder.Substring(0, iNextLevel), ulAggregateValue);
                }
            }        
        
        
        }


        #endregion

        #region Contracted Methods


        public string ReportTitle
        {
            get
            {
                return "Data Allocation: By Directory";
            }
        }


        public void ProcessSlow()
        {
            m_bSlow = true;
            Process();
        }

        public override bool EnableCharting
        {
            get { return false; }
        }

        #endregion
        
        protected override void CreateNewDataTable()
        {
            base.CreateNewDataTable();
            DataColumn dcDirectoryName = m_dtTable.Columns.Add("Directory", typeof(string));
            m_dtTable.Columns.Add("Files", typeof(int));
            m_dtTable.Columns.Add("Data Size", typeof(string));
            m_dtTable.Columns.Add("Allocated Space", typeof(string));
            m_dtTable.Columns.Add("Aggregated Data Size", typeof(string));
            m_dtTable.PrimaryKey = new DataColumn[] { dcDirectoryName };
        }

	}
}
