using System;
using System.Runtime.Serialization;


namespace ZENRIVAN.Framework.Base.Exceptions.DAL
	{
    /// <summary>
    /// This class will handle exceptions thrown when application tries to access an unsupported
    /// database type
    /// </summary>
	[Serializable()]
	public class UnsupportedDatabaseTypeException : BaseApplicationException
		{
        /// <summary>
        /// Default constructor
        /// </summary>
		public UnsupportedDatabaseTypeException()
            : base("SID_UnsupportedDatabaseTypeException", true)
    		{
			}

        /// <summary>
        /// Constructor that accepts a message
        /// </summary>
        /// <param name="message"></param>
        public UnsupportedDatabaseTypeException(String message): base(message)
			{
			}

        /// <summary>
        /// Constructor that accepts a message and inner exception
        /// </summary>
        /// <param name="message"></param>
        /// <param name="innerException"></param>
        public UnsupportedDatabaseTypeException(string message, Exception innerException)
			: base(message, innerException)
			{
			}

        /// <summary>
        /// Constructor that takes a message, inner exception and a boolean to determine if the message
        /// is localized or not
        /// </summary>
        /// <param name="message"></param>
        /// <param name="inner"></param>
        /// <param name="bLocalizeString"></param>
        public UnsupportedDatabaseTypeException(string message, Exception inner, bool bLocalizeString)
            : base(message, inner, bLocalizeString)
			{
			}
        /// <summary>
        /// Serialize constructor
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected UnsupportedDatabaseTypeException(SerializationInfo info, StreamingContext context)
			: base(info, context)
			{
			}
		}// class UnsupportedDatabaseTypeException : BaseApplicationException
	}// namespace ZENRIVAN.Framework.Base.Exceptions.DAL
