using System;
using ZENRIVAN.Framework.DAL;
using ZENRIVAN.Framework.Utils;
using static ZENRIVAN.Framework.Base.Enums;


namespace ZENRIVAN.Framework.Business.DAL.Tables
{
   ///////////////////////////////////////////////////////////////////////////
   // Table Object: Configuration
   ///////////////////////////////////////////////////////////////////////////
   /// <summary>
   ///  A class to provide table access to Configuration.
   /// </summary>
   public class Configuration : BaseTable
   {
      /// <summary>MetaData: config_name</summary>
      public const string     ms_fld_Name = "config_name";
      /// <summary>MetaData: config_type</summary>
      public const string     ms_fld_Type = "config_type";
      /// <summary>MetaData: config_value</summary>
      public const string     ms_fld_Value = "config_value";


      /// <summary>MetaData attributes: config_name: Purpose => Holds the configuration's name </summary>
      [ColumnAttributes( ms_fld_Name )]
      public string ConfigName;

      
      /// <summary>MetaData attributes: config_type: Purpose => Holds the actual type of the configuration value</summary>
      [ColumnAttributes( ms_fld_Type )]
      public string SystemType;

      
      /// <summary>MetaData attributes: config_value: Purpose => Holds the actual configuration value</summary>
      [ColumnAttributes( ms_fld_Value )]
      public string ConfigValue;

      /// <summary>
      /// Gets the name of the table
      /// </summary>
      public static string TableName
      {
         // This name is also written literally into the generated procedure SQL, so a change here
         // must be matched there.
         get { return "Configuration"; }
      }

      /// <summary>
      /// Default constructor
      /// </summary>
      public Configuration() : base()
      {
         // The base table uses InternalTableName for its queries, so each constructor must set it.
         InternalTableName = TableName;
      }

      /// <summary>
      /// Constructor using the database connection property 
      /// </summary>
      /// <param name="strConnectionString">The database connection property</param>
      public  Configuration (string strConnectionString): base (strConnectionString) 
      {
         InternalTableName = TableName;
      }

   }  // public class Configuration
}
