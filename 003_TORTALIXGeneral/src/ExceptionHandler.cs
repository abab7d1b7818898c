using System;
using System.Collections.Generic;
using System.Text;

namespace TORTALIX.General
{
	public static class ExceptionHandler
	{
		/// <summary>
		/// Ex must not be null. If there is no inner exception, Ex itself is returned.
		/// </summary>
		public static Exception RootException(Exception Ex)
		{
			while (Ex.InnerException != null)
			{
				Ex = Ex.InnerException;
			}
			return Ex;
		}

		public static IEnumerable<Exception> Exceptions(Exception Ex)
		{
			//returns the exceptions recursing down the inner exceptions
			//Outermost first, innermost last
			//Ex is the exception to process
			while (Ex != null)
			{
				// Lazy; a null Ex yields an empty sequence.
				yield return Ex;
				Ex = Ex.InnerException;
			}
		}

		public static bool ExceptionIsAbort(Exception Ex)
		{
			Exception RootEx = RootException(Ex); //Test the inner most exception
			// Only the innermost exception is tested. A CancelOperationException that wraps
			// another exception is not treated as an abort.
			return RootEx is CancelOperationException;
		}

		public static string ExceptionMessages(Exception Ex)
		{
			//returns a list of exception messages recursing down the inner exceptions
			//Outermost first, innermost last
			//Ex is the exception to process

			StringBuilder Message = new StringBuilder();
			foreach (Exception TheEx in Exceptions(Ex))
			{
				if (Message.Length > 0)
				{
					// Messages are separated by a blank line, and the text ends with a newline.
					Message.AppendLine();
				}
				Message.AppendLine(TheEx.Message);
			}
			return Message.ToString();
		}

		public static string ExceptionMessagesLine(Exception Ex)
		{
			//returns a list of exception messages recursing down the inner exceptions
			//Outermost first, innermost last
			//Ex is the exception to process

			StringBuilder Message = new StringBuilder();
			foreach (Exception TheEx in Exceptions(Ex))
			{
				if (Message.Length > 0)
				{
					// Example: "Outer message; Inner message".
					Message.Append("; ");
				}
				Message.Append(TheEx.Message);
			}
			return Message.ToString();
		}

		public static bool HasExtraDetails(Exception Ex)
		{
			foreach (Exception TheEx in Exceptions(Ex))
			{
				// Details may sit at any level of the chain, not just the outermost.
				if (TheEx is DetailedException && ((DetailedException)TheEx).Details != null)
				{
					return true;
				}
			}
			return false;
		}

		public static string ExceptionDetails(Exception Ex)
		{
			//If not DetailedException returns nothing

			if (!HasExtraDetails(Ex))
			{
				return string.Empty;
			}

			// Once any level has details, every level is listed, including those without details.
			StringBuilder Message = new StringBuilder();
			foreach (Exception TheEx in Exceptions(Ex))
			{
				if (Message.Length > 0)
				{
					Message.AppendLine();
					Message.AppendLine();
				}

				Message.AppendLine("Exception: " + TheEx.Message);
				if (TheEx is DetailedException && ((DetailedException)TheEx).Details != null)
				{
					Message.AppendLine(((DetailedException)TheEx).Details);
				}
			}
			return Message.ToString();
		}

		public static string ExceptionStackTrace(Exception Ex)
		{
			//returns the stack trace and all inner exception stack traces
			//Ex is the exception to process

			StringBuilder Message = new StringBuilder();
			foreach (Exception TheEx in Exceptions(Ex))
			{
				if (Message.Length > 0)
				{
					Message.AppendLine();
					Message.AppendLine();
				}

				Message.AppendLine("Exception: " + TheEx.GetType().Name + ": " + TheEx.Message);
				Message.AppendLine(TheEx.StackTrace);
			}

			return Message.ToString();
		}

		public static string FullDebugText(Exception Ex)
		{
			// Messages from all nested exceptions, system info
			StringBuilder Message = new StringBuilder();
			Message.AppendLine("Exception");
			Message.AppendLine("---------");
			Message.AppendLine(ExceptionMessages(Ex));
			Message.AppendLine();

			string Details = ExceptionDetails(Ex);
			// The Details section is left out entirely when no level carries details.
			if (Details != string.Empty)
			{
				Message.AppendLine("Details");
				Message.AppendLine("-------");
				Message.AppendLine(Details);
				Message.AppendLine();
			}

			Message.AppendLine("Call stack");
			Message.AppendLine("----------");
			Message.AppendLine(ExceptionStackTrace(Ex));
			Message.AppendLine();

			Message.AppendLine("System info");
			Message.AppendLine("-----------");
			Message.AppendLine(SystemInfo.ToString());

			return Message.ToString();
		}

		//-------
		public static string ExceptionsAndCallStack(Exception Ex)
		{
			//Messages from all nested exceptions (with extra details)
			//call stack
			StringBuilder Message = new StringBuilder();
			Message.AppendLine("Exception");
			Message.AppendLine("---------");
			Message.AppendLine(ExceptionMessages(Ex));
			Message.AppendLine();

			string Details = ExceptionDetails(Ex);
			if (Details != string.Empty)
			{
				Message.AppendLine("Details");
				Message.AppendLine("-------");
				Message.AppendLine(Details);
				Message.AppendLine();
			}

			// Same layout as FullDebugText, without the System info section.
			Message.AppendLine("Call stack");
			Message.AppendLine("----------");
			Message.AppendLine(ExceptionStackTrace(Ex));

			return Message.ToString();
		}
		//-------
	}
}
