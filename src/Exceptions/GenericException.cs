using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using BraleLix.ZENLELIX;

namespace BraleLix.Exceptions
{
    /// <summary>
    /// The Exception Wrapper for all <see cref="ZenlelixErr"/> messages.
    /// </summary>
    public partial class GenericException : Exception
    {
        public GenericException(ZenlelixErr ec) : this(ToMessage(ec))
        {
            this.ErrorCode = ec;
        }

        /// <summary>
        /// The message is the code's text followed by ": " and the detail.
        /// </summary>
        public GenericException(ZenlelixErr ec, string message) : this(ToMessage(ec) + ": " + message)
        {
            this.ErrorCode = ec;
        }

        public GenericException(string message) : base(message)
        {
        }

        public GenericException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected GenericException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }


        /// <summary>
        /// Status code of the failed API call.
        /// Can be compared with enum values of class <see cref="ZenlelixErr"/>
        /// </summary>
        public ZenlelixErr ErrorCode { get; }

        public override string Message => base.Message;

        /// <summary>
        /// The code's text as zenlelix.GetErrorDescription gives it, or the code's name where that
        /// call does not succeed.
        /// </summary>
        private static unsafe string ToMessage(ZenlelixErr ec)
        {
            var buffer = stackalloc sbyte[512];
            if (zenlelix.GetErrorDescription(ec, buffer, 512) != ZenlelixErr.ZenlelixSuccess)
            {
                return ec.ToString();
            }

            return Marshal.PtrToStringUTF8((IntPtr) buffer);
        }
    }
}
