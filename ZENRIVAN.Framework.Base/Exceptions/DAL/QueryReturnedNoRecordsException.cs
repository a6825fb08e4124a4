using System;
using System.Runtime.Serialization;


namespace ZENRIVAN.Framework.Base.Exceptions.DAL
	{
    /// <summary>
    /// This class will handle exceptions when a query retuns no records
    /// </summary>
	[Serializable()]
    public class QueryReturnedNoRecordsException : BaseApplicationException
		{
        /// <summary>
        /// Default constructor
        /// </summary>
        public QueryReturnedNoRecordsException()
            : base("SID_QueryReturnedNoRecordsException", true)
			{
			}

        /// <summary>
        /// Constructor that accepts a message
        /// </summary>
        /// <param name="message"></param>
        public QueryReturnedNoRecordsException(String message): base(message)
			{
			}
        /// <summary>
        /// Constructor that accepts a message and inner exception
        /// </summary>
        /// <param name="message"></param>
        /// <param name="innerException"></param>
        public QueryReturnedNoRecordsException(string message, Exception innerException)
			: base(message, innerException)
			{
			}

        /// <summary>
        /// Constructor that accepts a message, inner exception and a boolean that determines if the message
        /// is localized or not
        /// </summary>
        /// <param name="message"></param>
        /// <param name="inner"></param>
        /// <param name="bLocalizeString"></param>
        public QueryReturnedNoRecordsException(string message, Exception inner, bool bLocalizeString)
            : base(message, inner, bLocalizeString)
			{
			}

        /// <summary>
        /// Serialize constructor
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected QueryReturnedNoRecordsException(SerializationInfo info, StreamingContext context)
			: base(info, context)
			{
			}
		}// class QueryReturnedNoRecordsException : BaseApplicationException
	}// namespace ZENRIVAN.Framework.Base.Exceptions.DAL
