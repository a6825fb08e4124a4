using System;
using System.Runtime.Serialization;

namespace ZENRIVAN.Framework.Base.Exceptions.Licensing
	{
    /// <summary>
    /// This class will handle exceptions thrown when the license key has expired.
    /// </summary>
    [Serializable()]
    public class LicenseExpiredException : LicensingBaseException
        {
        /// <summary>
        /// Default constructor
        /// </summary>
        public LicenseExpiredException()
            : base("The license key has expired.")
            {
            }
        /// <summary>
        /// Constructor that accepts a message
        /// </summary>
        /// <param name="message"></param>
        public LicenseExpiredException(string message)
            : base(message)
            {
            }

        /// <summary>
        /// Constructor that accepts a message and inner exception
        /// </summary>
        /// <param name="message"></param>
        /// <param name="innerException"></param>
        public LicenseExpiredException(string message, Exception innerException)
            : base(message, innerException)
            {
            }

        /// <summary>
        /// Serialize constructor 
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected LicenseExpiredException(SerializationInfo info, StreamingContext context)
            : base(info, context)
            {
            }
        }// class LicenseExpiredException : LicensingBaseException
    }// namespace ZENRIVAN.Framework.Base.Exceptions.Licensing
