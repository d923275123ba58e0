/*
 * An exception type with the usual four constructors: no arguments, a message, a message with an
 * inner exception, and the serialization constructor.
 */
using System;
using System.Runtime.Serialization;

namespace ZaltaRio.Client
{
    [Serializable]
    public class UnauthorizedException : Exception
    {
        public UnauthorizedException()
        {
        }

        public UnauthorizedException(string message) : base(message)
        {
        }

        public UnauthorizedException(string message, Exception inner) : base(message, inner)
        {
        }

        protected UnauthorizedException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
