using System;

namespace Enterprise.Eka.Interfaces
{
    public interface IEkaTracer
    {
    }

    /// <summary>
    /// A failed eka call. HResult carries the bit pattern of the eka result code.
    /// </summary>
    public class EkaException : Exception
    {
        public EkaException(string message, uint errorCode)
            : base(message)
        {
            HResult = (int)errorCode;
        }
    }
}
