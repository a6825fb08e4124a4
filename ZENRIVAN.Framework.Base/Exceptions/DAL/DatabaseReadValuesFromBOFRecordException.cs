using System;
using System.Runtime.Serialization;


namespace ZENRIVAN.Framework.Base.Exceptions.DAL
	{
    /// <summary>
    /// This class will handle exceptions when reading values BOF rows
    /// </summary>
	[Serializable()]
    public class DatabaseReadValuesFromBOFRecordException : BaseApplicationException
		{
        /// <summary>
        /// Default constructor
        /// </summary>
        public DatabaseReadValuesFromBOFRecordException()
            : base("SID_GENERAL_DatabaseReadValuesFromBOFRecordException", true)
			{
			}

        /// <summary>
        /// Constructor that accepts a message
        /// </summary>
        /// <param name="message"></param>
        public DatabaseReadValuesFromBOFRecordException(string message)
            : base(message)
			{
			}

        /// <summary>
        /// Constructor that accepts a message and inner exception
        /// </summary>
        /// <param name="message"></param>
        /// <param name="innerException"></param>
        public DatabaseReadValuesFromBOFRecordException(string message, Exception innerException)
			: base(message, innerException)
			{
			}
          
        /// <summary>
        /// Serialize constructor
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected DatabaseReadValuesFromBOFRecordException(SerializationInfo info, StreamingContext context)
			: base(info, context)
			{
			}
	
		}// class DatabaseReadValuesFromBOFRecordException : BaseApplicationException

	}// namespace ZENRIVAN.Framework.Base.Exceptions.DAL
