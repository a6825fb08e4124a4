/*
 * Data layer exception for a failed stored procedure, holding its name and return value. The main
 * constructor builds a localized, formatted message from those two values. The other constructors
 * leave the return value at 0 and the name empty. Both fields are written to and read back from
 * serialization data alongside the base class's machine name.
 */
using System;
using System.Runtime.Serialization;
using ZENRIVAN.Framework.Localization;

namespace ZENRIVAN.Framework.Base.Exceptions.DAL
{
    // datalayer exceptions
    [Serializable]
    public class StoredProcedureException : BaseApplicationException
    {
        private int m_ReturnValue = 0;
        private string m_spName = String.Empty;

        /// <summary>
        /// Name fills {0} and the return value, as a string, fills {1} of the localized format
        /// text; e.g. name "X" with -1 gives "X" and "-1".
        /// </summary>
        public StoredProcedureException(int iRetVal, string sName)
            : base("SID_StoredProcedureException_FORMAT", new object[] { sName, iRetVal.ToString()}, true)
        {
            m_ReturnValue = iRetVal;
            m_spName = sName;
        }

        /// <summary>
        /// Uses a localized default message key.
        /// </summary>
        public StoredProcedureException()
            : base("SID_StoredProcedureException", true)
        {
            ;
        }

        public StoredProcedureException(string message)
            : base(message)
        {
            ;
        }

        public StoredProcedureException(string message, Exception innerException)
            : base(message, innerException)
        {
            ;
        }

        public StoredProcedureException(string message, Exception inner, bool bLocalizeString)
            : base(message, inner, bLocalizeString)
        {
            ;
        }

        protected StoredProcedureException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // GetInt32 and GetString throw if these keys are absent, so they must match
            // GetObjectData.
            m_ReturnValue = info.GetInt32("ReturnValue");
            m_spName = info.GetString("StoredProcedure");
        }


        public int ReturnValue
        {
            get { return m_ReturnValue; }
        }

        public string StoredProcedure
        {
            get { return m_spName; }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base call adds the message data and machine name, then this class appends its
            // own two values.
            base.GetObjectData(info, context);
            info.AddValue("ReturnValue", m_ReturnValue);
            info.AddValue("StoredProcedure", m_spName);
        }
    }
}
