using System;

namespace TORTALIX.General
{
    /// <summary>
    /// An exception to throw when there is an issue with generically serializing an object
    /// </summary>
    public class ObjectGenericSerializerException : Exception
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Message">The message to give</param>
        public ObjectGenericSerializerException(string Message) : base(Message) { }
    }
}
