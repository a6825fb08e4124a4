/*
 * Base exception for the framework that records the creating machine's name and keeps it across
 * serialization. Its constructors either use the message as given or treat it as a resource key
 * resolved through ResourceHandler, optionally formatted with replacement values. Derived
 * exceptions chain to these constructors and extend GetObjectData and the serialization
 * constructor with their own fields.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using ZENRIVAN.Framework.Localization;

namespace ZENRIVAN.Framework.Base.Exceptions
{
    [Serializable]
    public class BaseApplicationException : ApplicationException
    {
        /// <summary>
        /// Set when the exception is built; the serialization constructor replaces it, so a
        /// deserialized copy reports the machine that threw it.
        /// </summary>
        private string m_strMachineName = Environment.MachineName;

        public BaseApplicationException()
            : base()
        {
            ;
        }

        /// <summary>
        /// The message is a resource key whose localized text is passed to String.Format, so its
        /// placeholders must not exceed the replacement count or Format throws.
        /// </summary>
        public BaseApplicationException(string message, object[] arrReplacements, bool bUseResourceManager)
            : base(bUseResourceManager ? String.Format(ResourceHandler.GetLocalizedString(message), arrReplacements) : message)
        {
            ;
        }

        public BaseApplicationException(string message, bool bUseResourceManager)
            : base(bUseResourceManager ? ResourceHandler.GetLocalizedString(message) : message)
        {
            ;
        }

        /// <summary>
        /// Plain messages are never localized by default.
        /// </summary>
        public BaseApplicationException(string message)
            : this(message, false)
        {
            ;
        }

        public BaseApplicationException(string message, Exception inner, bool bLocalizeString)
            : base(bLocalizeString ? ResourceHandler.GetLocalizedString(message) : message, inner)
        {
            ;
        }

        public BaseApplicationException(string message, Exception inner)
            : this(message, inner, false)
        {
            ;
        }

        protected BaseApplicationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The key must match the one written in GetObjectData.
            m_strMachineName = info.GetString("m_strMachineName");
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Stored before the base data; both sides use the same key.
            info.AddValue("m_strMachineName", m_strMachineName, typeof(String));
            base.GetObjectData(info, context);
        }

        public string MachineName
        {
            get { return m_strMachineName; }
            set { m_strMachineName = value; }
        }
    }
}
