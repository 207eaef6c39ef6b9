/*
 * Declares an exception that carries only a caller-supplied message, passed to Exception.
 */
using System;

namespace Validation
{
    public class MessageException : Exception
    {
        public MessageException(string message) : base(message)
        {
        }
    }
}
