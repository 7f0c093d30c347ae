/*
 * Exception type for an invalid acknowledgement, with the standard constructors.
 */
using System;
using System.Runtime.Serialization;

namespace BrisaZo.Hardware;

#nullable disable

[Serializable]
public class InvalidAckException : Exception
{
    public InvalidAckException() { }
    public InvalidAckException(string message) : base(message) { }
    public InvalidAckException(string message, Exception innerException) : base(message, innerException) { }
    /// <summary>
    /// Rebuilds the exception from serialized data, the constructor that [Serializable] exception
    /// types provide.
    /// </summary>
    protected InvalidAckException(
      SerializationInfo info,
      StreamingContext context) : base(info, context) { }
}
