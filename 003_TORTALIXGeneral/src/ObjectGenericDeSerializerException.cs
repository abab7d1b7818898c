using System;

namespace TORTALIX.General
{
    /// <summary>
    /// An exception to throw when there is a problem with generically deserializing an object
    /// </summary>
    public class ObjectGenericDeSerializerException : Exception
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Message">The message to give</param>
        public ObjectGenericDeSerializerException(string Message) : base(Message) { }
    }
}
