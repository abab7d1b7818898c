using TORTALIX.General;
using System;
using System.Text;

namespace TORTALIX.Database
{
    /// <summary>
    /// Exception based upon SQLException but using 'diagnosis'
    /// </summary>
    public class GenericDatabaseConnectionException : DetailedException
    {
        // persistent database diagnosis
        private DatabaseErrorType _DatabaseErrorType;

        /// <summary>
        /// Constructor which calls the base non-default constructor [Message string, inner exception]
        /// </summary>
        /// <param name="Message">Message</param>
        /// <param name="InnerException">Inner exception</param>
        public GenericDatabaseConnectionException(DatabaseType DatabaseType, string SQLOriginal, string SQL, GenericDBParameters Parameters ,string Message, Exception InnerException, DateTime? StartTime = null)
          : base(Message, String.Empty, InnerException)
        {

            // The diagnosis is only set when an inner exception is given; otherwise it stays at
            // the enum default.
            if (InnerException != null)
            {
                // this does a pretty thorough job of diagnosing common problems
                _DatabaseErrorType = DBError.Diagnose(DatabaseType, InnerException.Message);
            }

            // Taken at construction, so the failed time is when this exception was built.
            DateTime EndTime = DateTime.Now;


            // SQL details
            StringBuilder SB = new StringBuilder();

            if (StartTime != null)
            {
                SB.AppendLine();
                SB.AppendLine("Start time: " + StartTime.ToString());
                SB.AppendLine("Failed time: " + EndTime.ToString());
            }



            // custom info
            if (SQL != String.Empty)
            {
                SB.AppendLine();
                SB.AppendLine("SQL");
                SB.AppendLine("---");
                SB.AppendLine(SQL);
            }


            // custom info
            if (SQLOriginal != String.Empty)
            {
                SB.AppendLine();
                SB.AppendLine("Original SQL");
                SB.AppendLine("------------");
                SB.AppendLine(SQLOriginal);
            }


            // Parameters
            if (Parameters != null && Parameters.Count > 0)
            {
                SB.AppendLine();
                SB.AppendLine("Parameters");
                SB.AppendLine("----------");

                foreach (GenericDBParameter P in Parameters)
                {
                    SB.AppendLine(P.ToString());
                }
            }



            // The collected text replaces the empty details given to the base constructor.
            Details = SB.ToString();


        }

        /// <summary>
        /// Constructor which calls the base non-default constructor [Message string, inner exception]
        /// </summary>
        /// <param name="Message">Message</param>
        /// <param name="InnerException">Inner exception</param>
        public GenericDatabaseConnectionException(string Message, Exception InnerException = null)
          : base(Message, InnerException)
        {

        }

        /// <summary>
        /// The error type returned by DBError, based upon the SQLException.
        /// </summary>
        public DatabaseErrorType DatabaseErrorType
        {
            get
            {
                return _DatabaseErrorType;
            }
        }
    }
}
