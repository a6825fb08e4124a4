/*
 * Holds the framework's shared enumerations and product code strings in one non-instantiable
 * container, plus a reflection helper that turns an enum value into display text. Members of
 * e_DbType carry a private attribute that resolves a resource key through ResourceHandler;
 * GetLocalizedDescription looks that attribute up on the value's named member. Values with no
 * attribute, or no named member, fall back to their ToString text.
 */
using System;

using ZENRIVAN.Framework.Localization;

namespace ZENRIVAN.Framework.Base
{
    public sealed class Enums
    {
        /// <summary>
        /// The private constructor keeps the class a pure container; everything in it is nested or
        /// static.
        /// </summary>
        Enums() {}
        
        /// <summary>
        /// Private, so only enums declared in this class can carry it.
        /// </summary>
        private class LocalizationDescription : Attribute
        {
            public String Text;
            
            public LocalizationDescription(String text)
            {
                // The key is resolved when reflection builds the attribute instance, so the text
                // follows whatever ResourceHandler returns at lookup time, not at compile time.
                Text = ResourceHandler.GetLocalizedString(text);                
            }
        }

        // software product enums
        public enum e_ProductNames : uint
        {
            FSQReports = 0,
            CEDPServer = 16
        }

        public class s_ProductCode
        {
            public static String FSQReports = "FSQR";
	    
	        public static String CEDPServer = "CEDP";
	    }

        // database enums
        public enum e_DbType : int
        {
            [LocalizationDescription("SID_MSSQL")]
            MSSql = 0,
            [LocalizationDescription("SID_MSAccess")]
            MSAccess = 1,
            [LocalizationDescription("SID_MySQL")]
            MySql = 2,
            [LocalizationDescription("SID_XMLDb")]
            XMLDb = 3,
            [LocalizationDescription("SID_Oracle")]
            Oracle = 4,
        }

        public static String GetLocalizedDescription(Enum en)
        {
           Type type = en.GetType();
           
           // An undefined value such as (e_DbType)9 yields ToString "9", so no member matches and
           // the method returns "9".
           System.Reflection.MemberInfo[] memInfo = type.GetMember(en.ToString());
           
           if (null != memInfo && memInfo.Length > 0)
           {
              object[] attrs = memInfo[0].GetCustomAttributes(typeof(LocalizationDescription), false);
              
              if (null != attrs && attrs.Length > 0)
              {
                 // Only the first attribute is used.
                 return ((LocalizationDescription)attrs[0]).Text;
              }
           }
           
           return en.ToString();
        }
             
        
        /// <summary>
        /// Names and values follow the Win32 GetDriveType results.
        /// </summary>
        public enum e_DriveType : uint
        {
            DRIVE_UNKNOWN   = 0,
            DRIVE_NO_ROOT_DIR = 1,
            DRIVE_REMOVABLE  = 2,
            DRIVE_FIXED = 3,
            DRIVE_REMOTE = 4,
            DRIVE_CDROM  = 5,
            DRIVE_RAMDISK = 6
        }

        /// <summary>
        /// Each value is a single bit, so fields can be OR-ed into one 64-bit mask, e.g. Name |
        /// DataSize = 32 + 256 = 288.
        /// </summary>
        public enum e_BaseFileSystemFields : UInt64
        {
            CreationTime	= 1UL,
            LastAccessTime	= 2UL,
            LastWriteTime	= 4UL,
            ChangeTime	= 8UL,
            FileFlags	= 16UL,
            Name	= 32UL,
            DirectoryName	= 64UL,
            IsDirectory	= 128UL,
            DataSize = 256UL,	
            AllocatedSize  = 512UL,
            FileAttributes = 1024UL
        }

    }
}
