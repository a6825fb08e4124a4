/*
 * Builds a report that totals file count and data size per group of file types. The constructor
 * loads the groups from FileTypes.Config, with a catch-all "Other Files" group always at index 0.
 * Process queries MTF through a volume processor, folds each returned per-type bucket into a group
 * with InsertChartRow, and then writes one data-table row per group. GetChartInfo fills the chart
 * table from the same groups. Cancel and ProcessedRecords may run on another thread; they lock on
 * the instance to guard the processor, which exists only while Process runs.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using FSQ_Reporting.Reports;

namespace FSQ_Reporting.Reports
{
	public class ReportDataAllocationByFileType : ReportObject, IReportObject
	{
		/// <summary>
		/// Not null only during Process; every read or write of it is done under lock(this).
		/// </summary>
		private zalroZa.FileTypeVolumeProcessorWrapper m_oVolume;
      /// <summary>
      /// Holds FileTypeBucket groups in insertion order; InsertChartRow relies on index 0 being the
      /// catch-all group.
      /// </summary>
      private System.Collections.ArrayList m_ArrayForChart = new System.Collections.ArrayList();

      public ReportDataAllocationByFileType()
      {
         InitializeFileTypes();
      }

      /// <summary>
      /// Does nothing when no run is in progress, because the processor is null then.
      /// </summary>
      public void Cancel()
      {
         lock(this)
         {
            if (m_oVolume != null)
            {
               m_oVolume.Cancel();
            }
         }
      }

      /// <summary>
      /// During a run this reports the live count; afterwards it reports the count saved when
      /// processing finished.
      /// </summary>
      public ulong ProcessedRecords
      {
         get
         {
            lock(this)
            {
               return m_oVolume != null ? m_oVolume.RecordsProcessed : m_RecordsProcessed;
            }
         }
      }

      public void Process()
      {
         try
         {
            string sSql;

            lock(this)
            {
               m_bProcessing = true;
               // The processor is created under the lock, so a concurrent Cancel either sees it or
               // sees null, never a half-set field.
               m_oVolume = new zalroZa.FileTypeVolumeProcessorWrapper();
            }

            sSql = "SELECT DATA_SIZE, FILE_NAME FROM MTF";

            if (m_sWHERESQLQuery != null  &&  m_sWHERESQLQuery.Length > 0)
            {
               // The filter text is appended verbatim after WHERE.
               sSql += " WHERE " + m_sWHERESQLQuery;
            }
            m_RecordsProcessed = 0;

            // ProcessSlow sets m_bSlow, and this class never clears it, so later Process calls on
            // the same instance also take the slow path.
            if (!m_bSlow)
            {
               // Go process these volumes - fast
               m_oVolume.Process(m_sDrive, sSql);
            }
            else
            {
               // Go process these volumes - slow
               m_oVolume.ProcessSlow(m_sDrive, sSql);
            }

            m_RecordsProcessed = m_oVolume.RecordsProcessed;

            // After a cancelled run the tables are not rebuilt and the group totals are not reset.
            if (m_oVolume.Cancelled == false)
            {
               CreateNewDataTable();
               CreateNewChartTable();
               // Each run counts the buckets from zero.
               foreach (FileTypeBucket oBucket in m_ArrayForChart)
               {
                  oBucket.DataSize = 0;
                  oBucket.ObjectCount = 0;
               }

					zalroZa.FileTypeBucketCollection oBuckets;

					// Retrieve the buckets
					m_oVolume.GetBuckets(out oBuckets);

					// Make sure the object was created
					if (oBuckets != null)
					{
						foreach (zalroZa.FileTypeBucketObject oBucket in oBuckets)
						{
                     // Buckets that BucketCanBeAdded rejects are left out of every group,
                     // including Other Files.
                     if (BucketCanBeAdded(oBucket.TotalDataSize, oBucket.FileCount) == true)
                     {
                        // The type is lowercased to match the names stored in lowercase by
                        // InitializeFileTypes, so "TXT" lands in the group that lists "txt".
                        this.InsertChartRow(oBucket.FileType.ToLower(), oBucket.TotalDataSize, oBucket.FileCount);
                        // Pumps pending window messages so the UI stays responsive during long
                        // loops.
                        Application.DoEvents();
                     }
                  }

                  // Now loop through the chart buckets to fill the data table
                  foreach( FileTypeBucket oBucket in m_ArrayForChart )
                  {
                     // Rows follow group order, so Other Files is always first, and the size is
                     // stored as formatted text instead of a number.
                     m_dtTable.Rows.Add( new object[] {oBucket.DisplayName, oBucket.ObjectCount, ReportContainer.BytesToHumanReadableString( oBucket.DataSize ) });
                     Application.DoEvents();
                  }
               }
					
            }

         }
         catch
         {
            // The rethrow keeps the original stack trace, and the finally block below still runs.
            throw;
         }
         finally
         {
            lock(this)
            {
               m_bProcessing = false;
               // Disposal and clearing happen under the lock, so ProcessedRecords falls back to
               // the saved count and Cancel becomes a no-op.
               m_oVolume.Dispose();
               m_oVolume = null;
            }
         }

      }

      public string ReportTitle
      {
         get
         {return "Data Allocation: By File Type";}
      }

		public void ProcessSlow()
		{
			m_bSlow	= true;
			Process();
		}

      /// <summary>
      /// The first group whose list contains the name wins, so a type listed in two groups counts
      /// only toward the earlier one. A type that matches no group, e.g. "xyz", is added to Other
      /// Files at index 0.
      /// </summary>
      protected override void InsertChartRow( string sName, ulong lValue, ulong lObjectCount )
      {
         foreach(FileTypeBucket oBucket in m_ArrayForChart)
         {
            if( oBucket.FileTypes.Contains( sName ) == true )
            {
               oBucket.DataSize += lValue;
               oBucket.ObjectCount += lObjectCount;
               return;
            }
         }
         // If we made it all the way here we can use the other bucket
         ((FileTypeBucket)m_ArrayForChart[0]).DataSize += lValue;
         ((FileTypeBucket)m_ArrayForChart[0]).ObjectCount += lObjectCount;
         return;
      }

      public override DataTable GetChartInfo()
      {
         // Only an empty table is filled: a second call, or one after SetChartInfo, keeps its rows.
         if (m_dtChartTable != null && m_dtChartTable.Rows.Count == 0)
         {
            foreach( FileTypeBucket oBucket in m_ArrayForChart )
            {
               // Chart rows hold the name, the raw size and the count, in that order, unlike the
               // data table, which holds the count and then a formatted size.
               m_dtChartTable.Rows.Add( new object[] { oBucket.DisplayName, oBucket.DataSize, oBucket.ObjectCount });
            }
         }
         return m_dtChartTable;
      }

      /// <summary>
      /// Any failure while loading shows a message box and stops loading; groups added before the
      /// error stay, and Other Files is always present.
      /// </summary>
      private void InitializeFileTypes()
      {
         FileTypeBucket oBucket;

         // This is the first row in the chart...
         oBucket = new FileTypeBucket();
         oBucket.DisplayName = "Other Files";
         oBucket.DataSize = 0;
         oBucket.ObjectCount = 0;
         m_ArrayForChart.Add( oBucket );

         try
         {
            // Pull the data from the configuration file
            XmlDocument doc = new XmlDocument();
            // With no resolver, DTDs and other external references in the file are not fetched.
            doc.XmlResolver = null;
            doc.Load(ms_ConfigFile);

            XmlElement root    = doc.DocumentElement;
            // When the FileTypes element is absent, only Other Files exists and every type falls
            // into it.
            XmlNode    BaseRow = root.SelectSingleNode("/configuration/FileTypes");

            if (BaseRow != null)
            {
               XmlNodeList RowSets = BaseRow.SelectNodes("FileType");

               foreach (XmlNode RowSet in RowSets)
               {
                  oBucket = new FileTypeBucket();

                  // A FileType element without displayname throws here, which ends loading through
                  // the catch below.
                  oBucket.DisplayName = RowSet.Attributes["displayname"].Value;
                  oBucket.DataSize = 0;
                  oBucket.ObjectCount = 0;

                  foreach( XmlNode oNode in RowSet.SelectNodes( "*" ) )
                  {
                     // Every child element is taken as a type name, whatever its tag, and is
                     // lowercased for matching.
                     oBucket.FileTypes.Add( oNode.Attributes["name"].Value.ToLower() );
                  }
                  m_ArrayForChart.Add( oBucket );
               }  
            }
         }
         catch( Exception e )
         {
            MessageBox.Show("There was an error processing the File Type configuration file " + ms_ConfigFile + "\n" + "The error was: " + e.Message);
         }
      }

     protected override void CreateNewDataTable()
      {
         // Call the base first
         base.CreateNewDataTable ();

         // Now add in our specific columns
         m_dtTable.Columns.Add( "File Type",       typeof(string) );
         m_dtTable.Columns.Add( "File Count",      typeof(ulong) );
         m_dtTable.Columns.Add( "Total Data Size", typeof(string) );

      }

      /// <summary>
      /// A relative path, resolved against the process's current working directory when loaded.
      /// </summary>
      private static string ms_ConfigFile = @"FileTypes.Config";
	}

    /// <summary>
    /// One report group: its display name, running size and count totals, and the lowercased file
    /// type names that map to it.
    /// </summary>
    internal class FileTypeBucket
    {
       public string   DisplayName = null;
       public ulong    DataSize    = 0;
       public ulong    ObjectCount = 0 ;
       public System.Collections.Specialized.StringCollection FileTypes = new System.Collections.Specialized.StringCollection();
    }
}
