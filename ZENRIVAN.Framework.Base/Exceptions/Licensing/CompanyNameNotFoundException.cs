using System;
using System.Runtime.Serialization;

namespace ZENRIVAN.Framework.Base.Exceptions.Licensing
	{
    /// <summary>
    /// This class will handle licensing exceptions thrown when the register company name is not found.
    /// </summary>
    [Serializable()]
    public class CompanyNameNotFoundException : LicensingBaseException
        {
        /// <summary>
        /// Default constructor
        /// </summary>
        public CompanyNameNotFoundException()
            : base("Unable to locate  a registered company name.")
            {
            }
        /// <summary>
        /// Constructor that accepts a message
        /// </summary>
        /// <param name="message"></param>
        public CompanyNameNotFoundException(string message)
            : base(message)
            {
            }

        /// <summary>
        /// Constructor that accepts a message and inner exception
        /// </summary>
        /// <param name="message"></param>
        /// <param name="innerException"></param>
        public CompanyNameNotFoundException(string message, Exception innerException)
            : base(message, innerException)
            {
            }

        /// <summary>
        /// Serialize constructor 
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected CompanyNameNotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context)
            {
            }
        }// class CompanyNameNotFoundException : LicensingBaseException

    }// namespace ZENRIVAN.Framework.Base.Exceptions.Licensing
