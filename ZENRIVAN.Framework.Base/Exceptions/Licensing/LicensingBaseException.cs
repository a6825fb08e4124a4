using System;
using System.Runtime.Serialization;

namespace ZENRIVAN.Framework.Base.Exceptions.Licensing
    {
    /// <summary>
    /// This class will handle base exception raised for licensing exceptions
    /// </summary>
    [Serializable()]
    public class LicensingBaseException : BaseApplicationException
        {
        /// <summary>
        /// Default constructor
        /// </summary>
        public LicensingBaseException()
            : base()
            {  
            }

        /// <summary>
        /// Constructor that accepts a message
        /// </summary>
        /// <param name="message"></param>
        public LicensingBaseException(string message)
            : base(message)
            {
            }

        /// <summary>
        /// Constructor that accepts a message and inner exception
        /// </summary>
        /// <param name="message"></param>
        /// <param name="innerException"></param>
        public LicensingBaseException(string message, Exception innerException)
            : base(message, innerException)
            {
            }

        /// <summary>
        /// Serialize constructor
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected LicensingBaseException(SerializationInfo info, StreamingContext context)
            : base(info, context)
            {
            }
        }
    }
