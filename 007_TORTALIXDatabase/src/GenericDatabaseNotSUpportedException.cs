using System;
using TORTALIX.General;

namespace TORTALIX.Database
{
    /// <summary>
    /// Exception when database is not supported
    /// </summary>
    public class GenericDatabaseNotSUpportedException : GenericDatabaseConnectionException
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GenericDatabaseNotSUpportedException()
          : base("Database type not supported", null)
        {

        }

    }
}
