/*
 * Exception type for a document that cannot be accepted; it adds no members and only forwards the
 * standard Exception constructors.
 */
using System;
using System.Runtime.Serialization;

namespace BrisaZo.Exceptions
{
    [Serializable]
    public class InvalidDocumentException : Exception
    {
        public InvalidDocumentException()
        {
        }

        public InvalidDocumentException(string message) : base(message)
        {
        }

        public InvalidDocumentException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Serialization constructor that goes with the Serializable attribute, restoring the
        /// exception from SerializationInfo.
        /// </summary>
        protected InvalidDocumentException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
