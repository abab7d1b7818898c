using System;

namespace TORTALIX.General {
/// <summary>
/// Use this class to throw exceptions that you want information in the Details 
/// property to get output with the exception message.
/// </summary>
public class DetailedException : Exception {
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="Message">Main message</param>
		/// <param name="Details">Details</param>
		/// <param name="InnerException">Inner exception</param>
		public DetailedException(string Message,string Details,Exception InnerException) : base(Message,InnerException) {
			// Stored in the exception's Data dictionary rather than a field, so the details travel
			// with the exception wherever Data is read.
			this.Details = Details;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="Message">Main message</param>
		/// <param name="Details">Details</param>
		public DetailedException(string Message,string Details) : base(Message) {
			this.Details = Details;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="Message">Main message</param>
		/// <param name="InnerException">Inner exception</param>
		public DetailedException(string Message,Exception InnerException) : base(Message,InnerException) {
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="Message">Main message</param>
		public DetailedException(string Message) : base(Message) {
		}

		/// <summary>
		/// Gets the details entered when the exception was thrown, or null if there are no details.
		/// Details are set by setting a string into the Data dictionary with the key "Details"
		/// </summary>
		public string Details {
			get {
				if (Data.Contains("Details")) {
					// ToString is used because anything else placed under the "Details" key is
					// still returned as text.
					return Data["Details"] == null ? null : Data["Details"].ToString();
				}
				return null;
			}
			set {
				// Assigning null keeps the key with a null value, which the getter returns as
				// null.
				Data["Details"] = value;
			}
		}
		
	}
}
