/*
 * Helper.ThrowIfErr throws this for ZenlelixAborted, which lets EventFetcher.Run end its loop
 * while other codes still reach the handler as GenericException. Only the parameterless
 * constructor sets ErrorCode.
 */
using System;
using System.Runtime.Serialization;
using BraleLix.ZENLELIX;

namespace BraleLix.Exceptions
{
    [Serializable]
    class AbortedException : GenericException
    {
        public AbortedException() : base(ZenlelixErr.ZenlelixAborted)
        {
        }

        public AbortedException(string message) : base(message)
        {
        }

        public AbortedException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected AbortedException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
