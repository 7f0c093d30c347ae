/*
 * Carries a failed driver status as FtdiStatus so callers can filter on it, as Open's retry policy
 * does.
 */
using System;
using System.Runtime.Serialization;
using static BrisaZo.FTDI.Native;

namespace BrisaZo.FTDI;

[Serializable]
public class FtdiException : Exception
{
    public FtdiException()
    {
    }

    public FtdiException(string message) : base(message)
    {
    }

    public FtdiException(string message, Exception innerException) : base(message, innerException)
    {
    }

    protected FtdiException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }

    public FtdiStatus Status { get; set; }

    /// <summary>
    /// Maps the status by its numeric value, so FtdiStatus must keep the same member order as
    /// FT_STATUS.
    /// </summary>
    internal static void ThrowOnStatusError(FT_STATUS status, string nativeMethodName)
    {
        if (status != FT_STATUS.FT_OK)
        {
            throw new FtdiException(_T.NT($"Call to {nativeMethodName} failed with status code {status}"))
            {
                Status = (FtdiStatus)(status)
            };
        }
    }
}
