/*
 * Carries one SQL statement to event handlers, along with the OriginalSQL text and whether a
 * statement terminator was found. All three values are set in the constructor and exposed
 * read-only.
 */
using System;
using TORTALIX.General;

namespace TORTALIX.Database
{
    public class SQLStatementEventArgs : EventArgs
    {
	    private string _SQL;
	    private string _OriginalSQL;
        private bool _StatementTerminatorFound;

	    public SQLStatementEventArgs(string SQL, string OriginalSQL, bool StatementTerminatorFound)
	    {
		    _SQL = SQL;
		    _OriginalSQL = OriginalSQL;
            _StatementTerminatorFound = StatementTerminatorFound;
        }
	    public string SQL
	    {
		    get
		    {
			    return _SQL;
		    }
	    }
	    public string OriginalSQL
	    {
		    get
		    {
			    return _OriginalSQL;
		    }
	    }
	    public bool StatementTerminatorFound
	    {
		    get
		    {
                return _StatementTerminatorFound;
            }
        }
    }
}
