/*
 * Defines a file-system exception carrying a message and an optional cause, plus a subclass with a
 * fixed out-of-space message that callers can catch separately.
 */
using System;
 
namespace TORTALIX.General
{
    public class GenericFileSystemException : Exception
    {
        public GenericFileSystemException(string Message, Exception InnerException = null)
            : base(Message, InnerException) { }
    }

    public class GenericFileSystemOutOfSpaceException : GenericFileSystemException
    {
        public GenericFileSystemOutOfSpaceException(Exception InnerException = null)
            : base("Not enough storage space", InnerException) { }
    }
}
