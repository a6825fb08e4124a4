using System;
using System.Runtime.Serialization;

namespace ZENRIVAN.Framework.Base.Exceptions.Licensing
	{
    /// <summary>
    /// This class will handle exceptions thrown when the license key contains an invalid product name
    /// </summary>
    [Serializable()]
    public class InvalidProductNameException : LicensingBaseException
        {
        /// <summary>
        /// Default constructor
        /// </summary>
        public InvalidProductNameException()
            : base("The product name does not match the license type.")
            {
            }
        /// <summary>
        /// Constructor that accepts a message
        /// </summary>
        /// <param name="message"></param>
        public InvalidProductNameException(string message)
            : base(message)
            {
            }

        /// <summary>
        /// Constructor that accepts a message and inner exception
        /// </summary>
        /// <param name="message"></param>
        /// <param name="innerException"></param>
        public InvalidProductNameException(string message, Exception innerException)
            : base(message, innerException)
            {
            }

        /// <summary>
        /// Serialize constructor 
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected InvalidProductNameException(SerializationInfo info, StreamingContext context)
            : base(info, context)
            {
            }
        }// class InvalidProductNameException : LicensingBaseException

    }// namespace ZENRIVAN.Framework.Base.Exceptions.Licensing
