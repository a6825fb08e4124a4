using System;
using System.Runtime.Serialization;

namespace ZENRIVAN.Framework.Base.Exceptions.Licensing
	{
    /// <summary>
    /// This class will handle exceptions thrown when there is no license key found for the application.
    /// </summary>
	[Serializable()]
    public class LicenseKeyNotFoundException : LicensingBaseException
		{
        /// <summary>
        /// Default constructor
        /// </summary>
        public LicenseKeyNotFoundException()
            : base("There was no license key found.")
			{
			}
        /// <summary>
        /// Constructor that accepts a message
        /// </summary>
        /// <param name="message"></param>
        public LicenseKeyNotFoundException(string message)
            : base(message)
			{
			}

        /// <summary>
        /// Constructor that accepts a message and inner exception
        /// </summary>
        /// <param name="message"></param>
        /// <param name="innerException"></param>
        public LicenseKeyNotFoundException(string message, Exception innerException)
			: base(message, innerException)
			{
			}

        /// <summary>
        /// Serialize constructor 
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected LicenseKeyNotFoundException(SerializationInfo info, StreamingContext context)
			: base(info, context)
			{
			}
		}// class LicenseKeyNotFoundException : LicensingBaseException

	}// namespace ZENRIVAN.Framework.Base.Exceptions.Licensing
