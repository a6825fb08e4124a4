using System;
using System.Runtime.Serialization;

namespace ZENRIVAN.Framework.Base.Exceptions.Licensing
	{
    /// <summary>
    /// This class will handle exceptions thrown when the company name is invalid
    /// </summary>
    [Serializable()]
    public class InvalidCompanyNameException : LicensingBaseException
        {
        /// <summary>
        /// Default constructor
        /// </summary>
        public InvalidCompanyNameException()
            : base("The company name does not match the one on the license key.")
            {
            }
        /// <summary>
        /// Constructor that accepts a message
        /// </summary>
        /// <param name="message"></param>
        public InvalidCompanyNameException(string message)
            : base(message)
            {
            }

        /// <summary>
        /// Constructor that accepts a message and inner exception
        /// </summary>
        /// <param name="message"></param>
        /// <param name="innerException"></param>
        public InvalidCompanyNameException(string message, Exception innerException)
            : base(message, innerException)
            {
            }

        /// <summary>
        /// Serialize constructor 
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected InvalidCompanyNameException(SerializationInfo info, StreamingContext context)
            : base(info, context)
            {
            }
        }// class InvalidCompanyNameException : LicensingBaseException

    }// namespace ZENRIVAN.Framework.Base.Exceptions.Licensing
