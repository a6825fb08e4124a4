using System;
using System.Runtime.Serialization;



namespace ZENRIVAN.Framework.Base.Exceptions.DAL
	{
    /// <summary>
    /// This class will handle exceptions when the MoveNext method is called and no table is found
    /// </summary>
	[Serializable()]
    public class MoveNextNoTableException : BaseApplicationException
		{
        /// <summary>
        /// Default constructor
        /// </summary>
        public MoveNextNoTableException()
            : base("SID_MoveNextNoTableException", true)
			{
			}

        /// <summary>
        /// Constructor that accepts a message
        /// </summary>
        /// <param name="message"></param>
        public MoveNextNoTableException(string message)
            : base(message)
			{
			}
        /// <summary>
        /// Constructor that accepts a message and inner exception
        /// </summary>
        /// <param name="message"></param>
        /// <param name="innerException"></param>
        public MoveNextNoTableException(string message, Exception innerException)
			: base(message, innerException)
			{
			}
        /// <summary>
        /// Constructor that accepts a message, inner exception and a boolean that determines if the message
        /// if localized or not.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="inner"></param>
        /// <param name="bLocalizeString"></param>
        public MoveNextNoTableException(string message, Exception inner, bool bLocalizeString)
            : base(message, inner, bLocalizeString)
			{
			}

        /// <summary>
        /// Serialize constructor
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected MoveNextNoTableException(SerializationInfo info, StreamingContext context)
			: base(info, context)
			{
			}
		}// class MoveNextNoTableException : BaseApplicationException
	}// namespace ZENRIVAN.Framework.Base.Exceptions.DAL
