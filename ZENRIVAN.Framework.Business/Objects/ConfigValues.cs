using System;
using System.Collections;
using static ZENRIVAN.Framework.Base.Enums;
using ZENRIVAN.Framework.Utils;
using ZENRIVAN.Framework.DAL;
using ZENRIVAN.Framework.Business.DAL.Tables;
using ZENRIVAN.Framework.Business.DAL.StoredProcedures;


namespace ZENRIVAN.Framework.Business.Objects
{
   ///////////////////////////////////////////////////////////////////////////
   // class: ConfigValues
   ///////////////////////////////////////////////////////////////////////////
   /// <summary>
   /// Session object that wraps access to external configuration values, which
   /// are stored in the database.
   /// </summary>
   public class ConfigValues
   {
      /// <summary> The name of the CONFIG object </summary>
      public static string   ms_ObjectName = "Configuration";		

      /// <summary> Cached configuration values, keyed by name </summary>
      protected Hashtable m_Values = new Hashtable();


      ///////////////////////////////////////////////////////////////////////
      //
      // Constructors
      /// <summary> Params:  none</summary>
      public ConfigValues( ) 
      {
      }


      ///////////////////////////////////////////////////////////////////////
      //
      // Methods
      //
      ///////////////////////////////////////////////////////////////////////
		
      /// <summary>
      /// Get a config value by Name
      /// </summary>
      /// <param name="strValueName">Name of value to get</param>
      /// <returns>Value that was found in the database</returns>
      public virtual object GetValue( string strValueName )
      {
         // Stays null when the name is neither cached nor given a default by a subclass, so
         // callers must allow for null.
         object objReturn = null;
         
         lock ( m_Values.SyncRoot )
         {
            // An empty cache is taken to mean nothing has been loaded yet. With an empty table it
            // stays empty, so every call reloads and runs the first-use setup again.
            if( m_Values.Count == 0 )
            {
               // Try to collect the values first...
               CollectValues();
            }

            // Hashtable keys compare by ordinal string equality here, so a name that differs only
            // in case misses the cache and falls through to the default.
            if( m_Values.Contains( strValueName ) )
            {
               objReturn = m_Values[strValueName];
            }
            else
            {
               objReturn = GetDefaultValue( strValueName );
            }
         }
         return objReturn;
      }

      /// <summary>
      /// Gets a boolean value from the site configuration
      /// </summary>
      /// <param name="strValueName">Name of the value to get</param>
      /// <returns>bool value of the config value requested</returns>
      public bool GetBooleanValue( string strValueName )
      {
         // Convert.ToBoolean returns false for null, but throws FormatException for any string
         // other than "True" or "False" (case ignored).
         return Convert.ToBoolean( GetValue( strValueName ) );
      }

      /// <summary>
      /// Gets a int value from the site configuration
      /// </summary>
      /// <param name="strValueName">Name of the value to get</param>
      /// <returns>int value of the config value requested</returns>
      public int GetInt32Value( string strValueName )
      {
         // Convert.ToInt32 returns 0 for null. A stored string such as "42" is parsed, and a value
         // past the Int32 range throws OverflowException.
         return Convert.ToInt32( GetValue( strValueName ) );
      }

      /// <summary>
      /// Gets a string value from the database
      /// </summary>
      /// <param name="strValueName">Key of the value to retrieve</param>
      /// <returns>string value of the config value requested</returns>
      public string GetStringValue( string strValueName )
      {
         // This is a cast, not a conversion, so a value cached as int, long, uint or ulong throws
         // InvalidCastException here.
         return (string) GetValue( strValueName );
      }

      /// <summary>
      /// Sets a config value in the database
      /// </summary>
      /// <param name="strValueName">Config value's name</param>
      /// <param name="eType">Type of value</param>
      /// <param name="obj">Object to store in memory</param>
      public virtual void SetValue( string strValueName, Type eType, object obj )
      {
         try
         {
            // A null obj throws NullReferenceException here, which is logged and rethrown below.
            // The value is always stored as its ToString text.
            string strValue = obj.ToString();
            // Doubling single quotes keeps the name inside the quoted literal of the criteria and
            // DELETE text built below. The stored procedures get the raw name as a parameter.
            string strSafeName = ( strValueName ?? string.Empty ).Replace( "'", "''" );
            // Holding the cache lock across the write and the reload stops a reader from seeing
            // the cache between the delete and the re-insert.
            lock ( m_Values.SyncRoot )
            {
               using( ZENRIVAN.Framework.Business.DAL.Tables.Configuration tblCfg = 
                      new ZENRIVAN.Framework.Business.DAL.Tables.Configuration(  ) )
               {
                  tblCfg.Criteria = string.Format( "{0}='{1}'", 
                                                   ZENRIVAN.Framework.Business.DAL.Tables.Configuration.ms_fld_Name,
                                                   strSafeName );
                  tblCfg.Query(  );

                  // Cannot update the value... insert it instead.
                  if( tblCfg.RecordCount == 0 )
                  {
                     // The Boolean result of Execute is ignored, so a failed insert goes unnoticed
                     // until the reload shows the value missing.
                     sp_Insert_Configuration.Execute( strValueName, eType.ToString(), strValue );
                  }
                  else
                  {
                     // Delete the value and insert a new one.  Updating the value doesn't seem to work... 
                     int nAffected = NonQuery.Execute( string.Format( "DELETE FROM {0} WHERE {1}='{2}'", 
                                                                      ZENRIVAN.Framework.Business.DAL.Tables.Configuration.TableName,  
                                                                      ZENRIVAN.Framework.Business.DAL.Tables.Configuration.ms_fld_Name,
                                                                      strSafeName ) );
                     // The insert runs when one or several rows were removed. With none removed
                     // it calls the update procedure, which after the delete matches nothing.
                     if( nAffected >= 1 )
                     {
                        sp_Insert_Configuration.Execute( strValueName, eType.ToString(), strValue );
                     }
                     else
                     {
                        sp_Update_Configuration.Execute( strValueName, eType.ToString(), strValue );
                     }
                  }
               }
            
               // Refresh the list of system configuration values...
               CollectValues();
            }
         }
         catch( Exception exc )
         {
            // "throw exc" resets the stack trace to this line, so the logged exception holds the
            // original trace.
            Logging.LogException( "SID_ErrorSettingConfigValue_FORMAT", exc, new string[]{(strValueName)}, true );
            throw exc;
         }
      }


      /// <summary>
      /// Gets the values for all site configuration values in the database, converts them to their
      /// respective types and adds them to the list to store
      /// </summary>
      /// <returns>boolean - true if the operation was successful without exception</returns>
      public virtual bool CollectValues( )
      {
         try
         {
            // NOTE: Get all configuration values from the database.
            using ( ZENRIVAN.Framework.Business.DAL.Tables.Configuration tblCfg = 
                    new ZENRIVAN.Framework.Business.DAL.Tables.Configuration() )
            {
               // Re-entering this lock from GetValue or SetValue on the same thread is allowed,
               // because Monitor locks are reentrant.
               lock ( m_Values.SyncRoot )
               {
                  // The table is queried with no criteria, so every row is loaded. The cache is
                  // cleared only after the query succeeds.
                  tblCfg.Query(  );
                  m_Values.Clear();
                  while( ! tblCfg.IsEoF() )
                  {
                     // Type names are compared with full framework names. For example,
                     // typeof(int).ToString() gives "System.Int32".
                     if( tblCfg.SystemType.Equals( typeof( int ).ToString() ) )
                     {
                        // Hashtable.Add throws ArgumentException on a duplicate name. The
                        // exception reaches the catch below, which empties the cache again.
                        m_Values.Add( tblCfg.ConfigName, Convert.ToInt32( tblCfg.ConfigValue ) );
                     }
                     else if( tblCfg.SystemType.Equals( typeof( string ).ToString() ) )
                     {
                        m_Values.Add( tblCfg.ConfigName, tblCfg.ConfigValue );
                     }
                     else if( tblCfg.SystemType.Equals( typeof( long ).ToString() ) )
                     {
                        m_Values.Add( tblCfg.ConfigName, Convert.ToInt64( tblCfg.ConfigValue ) );
                     }
                     else if( tblCfg.SystemType.Equals( typeof( uint ).ToString() ) )
                     {
                        m_Values.Add( tblCfg.ConfigName, Convert.ToUInt32( tblCfg.ConfigValue ) );
                     }
                     else if( tblCfg.SystemType.Equals( typeof( ulong ).ToString() ) )
                     {
                        m_Values.Add( tblCfg.ConfigName, Convert.ToUInt64( tblCfg.ConfigValue ) );
                     }
                     else
                     {
                        // Types not listed, including the "System.Boolean" written at install,
                        // stay cached as their raw string. GetBooleanValue parses that string
                        // back.
                        m_Values.Add( tblCfg.ConfigName, tblCfg.ConfigValue );
                     }

                     tblCfg.MoveNext();
                  }

                  // An empty table means a first run. Setup happens inside the lock, so only one
                  // thread runs it at a time in this object.
                  if( tblCfg.RecordCount == 0 )
                  {
                     PerformAppSpecificDatabaseInitialization();
                  }
               }
            }
         }
         catch ( Exception exc )
         {
            // A partly filled cache would never be reloaded, so it is emptied for the next call.
            m_Values.Clear();
            Logging.LogException ( "SID_ErrorCollectingConfigValues", exc, null, true );
            // A load failure is logged and rethrown, so the true return is the only result callers
            // ever receive.
            throw exc;
         }

         return true;
      }

      /// <summary>
      /// Gives the child object the ability to provide application specific
      /// naming information for certain configuration options to be collected.
      /// </summary>
      /// <param name="strValueName">String containing value to get default of</param>
      /// <returns>Default value of specified config variable</returns>
      protected virtual object GetDefaultValue( string strValueName )
      {
         // The base class has no defaults. Subclasses override this to supply a value for names
         // missing from the table.
         return null;
      }

      /// <summary>
      /// Allows the object to decide if there needs to be any application specific 
      /// database initialization performed.
      /// </summary>
      protected virtual void PerformAppSpecificDatabaseInitialization()
      {
         sp_Insert_Configuration sp1 = new sp_Insert_Configuration();
         // The procedure is dropped before it is recreated, because CREATE PROCEDURE fails when
         // the name already exists.
         if( StoredProcedure.Exists( sp_Insert_Configuration.ms_strProcedureName ) )
         {
            NonQuery.Execute( "DROP PROCEDURE " + sp_Insert_Configuration.ms_strProcedureName );
         }
         // For database types other than MSDE and SQL2000, GetSQLCreationCode throws
         // NotSupportedException, which ends the setup before anything is created.
         NonQuery.Execute( sp1.GetSQLCreationCode() );

         sp_Update_Configuration sp2 = new sp_Update_Configuration();
         if( StoredProcedure.Exists( sp_Update_Configuration.ms_strProcedureName ) )
         {
            NonQuery.Execute( "DROP PROCEDURE " + sp_Update_Configuration.ms_strProcedureName );
         }
         // Unlike the insert version, the update version returns an empty string for unknown
         // database types, and executing that does nothing useful.
         NonQuery.Execute( sp2.GetSQLCreationCode() );

         // This first row makes the table non-empty, so the next load skips this setup. The row is
         // not in the cache until the next reload.
         sp_Insert_Configuration.Execute( "ProductInstalled", typeof(bool).ToString(), true.ToString() );
      }

   }
}
