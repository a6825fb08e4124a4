using System;
using System.Data;
using System.Collections.Specialized;
using System.Runtime.InteropServices;

using ZENRIVAN.Framework.Utils;
using zalroZa;

namespace FSQ_Reporting.Reports
{
	/// <summary>
	/// A Report generator class to report on File usage.
	/// </summary>
    public class ReportDataAllocationByShare: ReportObject, IReportObject
	{
		#region Class Methods


        /// <summary>
        /// Set only while Process runs; Cancel and ProcessedRecords read it under the same lock, so
        /// they see either the live wrapper or null.
        /// </summary>
        private TreeVolumeProcessorWrapper m_oVolume;
        public ReportDataAllocationByShare()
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
        /// While a scan runs this reports the wrapper's live count; afterwards it falls back to the
        /// count saved before the wrapper was disposed.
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
        /// Scans the volume into a per-directory table, then keeps only the directories that are
        /// local share paths on the scanned drive, one row per share.
        /// </summary>
        public void Process()
        {
            try
            {
                lock (this)
                {
                    m_bProcessing = true;
                    // Created under the lock so a concurrent Cancel never sees a half-assigned
                    // field.
                    m_oVolume = new TreeVolumeProcessorWrapper();
                }

                // We will always want it to be recursive
                string sSQLQuery = "SELECT DATA_SIZE, DIRECTORY_NAME FROM MTF";

                // An empty or null filter leaves the query unfiltered rather than appending a bare
                // WHERE.
                if ((this.m_sWHERESQLQuery != null) && (this.m_sWHERESQLQuery.Length > 0))
                {
                    sSQLQuery += " WHERE " + this.m_sWHERESQLQuery;
                }

                m_RecordsProcessed = 0;
                
                if (!m_bSlow)
                    m_oVolume.Process(m_sDrive, sSQLQuery, true);
                else
                    m_oVolume.ProcessSlow(m_sDrive, sSQLQuery, true);
                
                // Copied out before the finally block disposes the wrapper, so ProcessedRecords
                // still has a value afterwards.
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
                    // Directory path is the key, so Rows.Find can locate a parent folder or a
                    // share's path in one lookup.
                    dtTable.PrimaryKey = new DataColumn[] { dcDirectoryName };
                    // The walk starts at the root, keyed as a single backslash.
                    AddFolderInfoToDataTable(ref dtTable, m_oVolume, "\\");

                    // What will we be returning to the caller?
                    CreateNewDataTable();
                    CreateNewChartTable();

                    // We need now to join this up with what was passed in, in order to
                    // get the share names that we seek.......
                    int entriesRead=0, totalEntries=0, resumeHandle=0;
                    // Used to step through the unmanaged array of share records that NetShareEnum
                    // returns.
                    int dataStructSize = Marshal.SizeOf(typeof(ZENRIVAN.Framework.Utils.Win32.SHARE_INFO_2));
                    IntPtr lpBuff = IntPtr.Zero;

                    // Query the server
                    int rc = ZENRIVAN.Framework.Utils.Win32.NetShareEnum(null, 2, ref lpBuff, uint.MaxValue, ref entriesRead, ref totalEntries, ref resumeHandle);

                    if (rc == 0) // = success
                    {
                        // The buffer was allocated by NetShareEnum and is released with the
                        // matching API call, also when a row fails.
                        try
                        {
                            IntPtr structPointer = lpBuff;
                            for (int i = 0; i < entriesRead; i++)
                            {
                                ZENRIVAN.Framework.Utils.Win32.SHARE_INFO_2 shareInfo;
                                shareInfo = (ZENRIVAN.Framework.Utils.Win32.SHARE_INFO_2) Marshal.PtrToStructure(structPointer, typeof(ZENRIVAN.Framework.Utils.Win32.SHARE_INFO_2));
                                // Keeps shares whose path starts with the same drive letter as the
                                // scanned drive, e.g. C:\Data against drive C.
                                if ((shareInfo.shi2_path != "") && (shareInfo.shi2_path.Substring(0,1) == m_sDrive.Substring(0,1)))
                                {
                                    // See if we can find the row with this value?
                                    DataRow dr = dtTable.Rows.Find(shareInfo.shi2_path.Substring(2));
                                    if (dr != null)
                                    {
                                        // Column 1 is the file count summed over subfolders and
                                        // column 4 the aggregated data size, so each share row
                                        // covers its whole subtree.
                                        m_dtTable.Rows.Add(new Object[]{shareInfo.shi2_netname, Convert.ToInt64(dr[1]), ReportContainer.BytesToHumanReadableString((ulong)dr[4]), shareInfo.shi2_path});
                                        InsertChartRow(shareInfo.shi2_netname, (ulong)dr[4], Convert.ToUInt64(dr[1]));
                                    }
                                }
                            
                                // Moves to the next record by adding the struct size to the pointer.
                                structPointer = new IntPtr(structPointer.ToInt64() + dataStructSize);
                            }
                        }
                        finally
                        {
                            Win32.NetApiBufferFree(lpBuff);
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
                // Runs on success, cancel or exception, so the wrapper is always disposed and the
                // field reset to null.
                lock (this)
                {
                    m_bProcessing = false;
                    m_oVolume.Dispose();
                    m_oVolume = null;
                }
            }



        }

        /// <summary>
        /// Adds one row for this folder, adds its size and file count to every ancestor row, then
        /// recurses into the children. Parents are added before children, so the ancestor rows
        /// already exist when aggregation runs.
        /// </summary>
        private void AddFolderInfoToDataTable(ref DataTable dtTable, TreeVolumeProcessorWrapper oVolume, string sFolder)
        {


            // Now, we need to do something with it....
            StringCollection files = null, childDirectories = null;
            try
            {
                ulong ulFolderDataSize=0, ulFolderAllocatedSpace=0;
                ValueType dataSize = 0;
                ValueType allocatedSpace=0;

                // Fills the child names, file names, own data size and allocated space for this
                // folder only.
                oVolume.GetFolderInfo(sFolder, ref childDirectories, ref files, ref dataSize, ref allocatedSpace);

                ulFolderDataSize = Convert.ToUInt64(dataSize);
                ulFolderAllocatedSpace = Convert.ToUInt64(allocatedSpace);

                // We can throw away one of .. or . or the root .. or .
                if ((sFolder != "") && (sFolder !="."))
                {
                    // Aggregated Data Size starts equal to the folder's own size; children add to
                    // it as they are visited.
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
                            // The file count travels with the size, so each ancestor's Files
                            // column becomes a recursive count.
                            AggregateOnParents(ref dtTable, sFolder.Substring(0, iChopParentIndex), ulFolderDataSize, files.Count);
                        }
                    }
                }


                // We still want to do child recursive, even if it has .. or . at the end
                // For some reason it wants to wipe out the ending \ on a folder, so we add it.
                if (sFolder != "\\")
                    sFolder += "\\";

                // A duplicate path throws ConstraintException from the primary key; the catch
                // below then abandons that folder's remaining children.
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
        /// Adds a descendant's size and file count to sFolder and then walks upward. A folder
        /// missing from the table stops the climb.
        /// </summary>
        private void AggregateOnParents(ref DataTable dtTable, string sFolder, ulong ulAggregateValue, int iFileCount)
        {
            // Find This folder
            DataRow dr;
            dr = dtTable.Rows.Find(sFolder);

            if (dr != null)
            {
                dr[1] = (int)dr.ItemArray[1] + iFileCount;
                dr[4] = (ulong)dr.ItemArray[4] + ulAggregateValue;
                // The last backslash ends the parent's path: "\A\B" climbs to "\A", then to "\".
                int iNextLevel = sFolder.LastIndexOf("\\");
                if (iNextLevel != -1)
                {
                    if ((sFolder != "\\") && (iNextLevel == 0))
                    {
                        iNextLevel = 1;
                    }

                    // For the root "\" the next level is "", which Find does not hold, so the climb ends.
                    AggregateOnParents(ref dtTable, sFolder.Substring(0, iNextLevel), ulAggregateValue, iFileCount);
                }
            }        
        
        
        }


        #endregion

        #region Contracted Methods


        public string ReportTitle
        {
            get
            {
                return "Data Allocation: By Share";
            }
        }

        /// <summary>
        /// Sets the slow-scan flag, which stays set for any later Process call on this object.
        /// </summary>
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
            DataColumn dcDirectoryName = m_dtTable.Columns.Add("Share Name", typeof(string));
            m_dtTable.Columns.Add("Recursive File Count", typeof(Int64));
            m_dtTable.Columns.Add("Aggregated Data Size", typeof(string));
            m_dtTable.Columns.Add("Local Path", typeof(string));
            m_dtTable.PrimaryKey = new DataColumn[] { dcDirectoryName };
        }

	}
}
