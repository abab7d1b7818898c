/*
 * Builds one email message and delivers it either over SMTP or through MAPI, with the route chosen
 * by SendVia. Callers set the subject, body, flags and server settings through properties, and add
 * addresses, attachments and embedded images through the Add methods. Send checks the subject,
 * drops duplicate addresses from the To, CC and BCC lists, and then hands off to SendSMTP or
 * SendMapi. Clear empties only the per-message content, so one instance can send several messages
 * with the same server and sender settings.
 */
using System;
using System.Collections.Generic;
using System.Net.Mail;
using System.IO;
using System.Text;
using System.Security.Cryptography.X509Certificates;

namespace TORTALIX.General
{
	//==========================================================
	public class Email
	{
		private SendViaType _SendVia;
		/// <summary>
		/// The send route can also be changed later through SendVia, because Send reads it only at
		/// the moment of sending.
		/// </summary>
		public Email(SendViaType SendVia)
		{
			_SendVia = SendVia;
		}
		//--------------------------------------
		public static string MakeEmailDisplayNameAndAddress(string Name, string Address)
		{
			bool NameSpecified = !string.IsNullOrWhiteSpace(Name);
			bool AddressSpecified = !string.IsNullOrWhiteSpace(Address);

			StringBuilder DisplayName = new StringBuilder();

			if (NameSpecified)
			{
				DisplayName.Append(Name);
				if (AddressSpecified)
				{
					DisplayName.Append(" [");
				}
			}

			if (AddressSpecified)
			{
				DisplayName.Append(Address);
				if (NameSpecified)
				{
					DisplayName.Append("]");
				}
			}

			return DisplayName.ToString();
		}
		//--------------------------------------
		private bool _Interactive = true;
		private string _Subject = string.Empty;
		private string _Body = string.Empty;
		private bool _IsHtml;
		private List<MailAddress> _Recipients = new List<MailAddress>();
		private List<MailAddress> _CopyTo = new List<MailAddress>();
		private List<MailAddress> _BlindCopyTo = new List<MailAddress>();
		private List<string> _AttachedFiles = new List<string>();
		/// <summary>
		/// Paired with _AttachedFiles by index; see the attachment loop in SendSMTP.
		/// </summary>
		private List<Stream> _AttachedStreams = new List<Stream>();
		/// <summary>
		/// Maps a content ID to an image file path; Add throws if the same ID is used twice.
		/// </summary>
		private Dictionary<string, string> _EmbededResources = new Dictionary<string, string>();
		private string _Host = string.Empty;
		private int _Port;
		private bool _SMTPAuthenticationRequired;
		private string _UserName = string.Empty;
		private string _Password = string.Empty;
		private bool _SMTPEnableSSL;
		private System.Security.Cryptography.X509Certificates.X509Certificate _SSLCertificate;
		private MailAddress _SenderAddress;
		private MailAddress _FromAddress;
		private MailAddress _ReplyAddress;
		private bool _HighPriority;
		//------------------------------
		public SendViaType SendVia { get { return _SendVia; } set { _SendVia = value; } }
		public bool Interactive { get { return _Interactive; } set { _Interactive = value; } }
		/// <summary>
		/// "\r\n" is replaced before "\n" so a Windows line break becomes one space, not two:
		/// "A\r\nB" becomes "A B".
		/// </summary>
		public string Subject { get { return _Subject; } set { _Subject = value.Replace("\r\n", " ").Replace("\n", " "); } }
		public string Body { get { return _Body; } set { _Body = value; } }
		public bool IsHtml { get { return _IsHtml; } set { _IsHtml = value; } }
		private IEnumerable<string> SplitAddresses(string EmailAddresses)
		{
			// Commas are turned into semicolons so both separators reach the split as one
			// delimiter.
			EmailAddresses = EmailAddresses.Replace(",", ";");
			string[] Addresses = StrTools.Split(EmailAddresses, ";", true, true);
			foreach (var EmailAddress in Addresses)
			{
				yield return EmailAddress;
			}
		}
		//Recipients
		public List<MailAddress> Recipients { get { return _Recipients; } }
		public void AddRecipient(string EmailAddress, string DisplayName)
		{
			_Recipients.Add(new MailAddress(EmailAddress, DisplayName));
		}
		public void AddRecipient(string EmailAddress)
		{
			AddRecipient(EmailAddress, string.Empty);
		}
		public void AddRecipients(string EmailAddresses)
		{
			//EmailAddresses is a set of email addresses separated by , or ;
			foreach (var EmailAddress in SplitAddresses(EmailAddresses))
			{
				AddRecipient(EmailAddress);
			}
		}
		//CopyTo
		public List<MailAddress> CopyTo { get { return _CopyTo; } }
		public void AddCopyTo(string EmailAddress, string DisplayName)
		{
			_CopyTo.Add(new MailAddress(EmailAddress, DisplayName));
		}
		public void AddCopyTo(string EmailAddress)
		{
			AddCopyTo(EmailAddress, string.Empty);
		}
		public void AddCopyTos(string EmailAddresses)
		{
			//EmailAddresses is a set of email addresses seaparated by , or ;
			foreach (var EmailAddress in SplitAddresses(EmailAddresses))
			{
				AddCopyTo(EmailAddress);
			}
		}
		//BlindCopyTo
		public List<MailAddress> BlindCopyTo { get { return _BlindCopyTo; } }
		public void AddBlindCopyTo(string EmailAddress, string DisplayName)
		{
			_BlindCopyTo.Add(new MailAddress(EmailAddress, DisplayName));
		}
		public void AddBlindCopyTo(string EmailAddress)
		{
			AddBlindCopyTo(EmailAddress, string.Empty);
		}
		public void AddBlindCopyTos(string EmailAddresses)
		{
			//EmailAddresses is a set of email addresses seaparated by , or ;
			foreach (var EmailAddress in SplitAddresses(EmailAddresses))
			{
				AddBlindCopyTo(EmailAddress);
			}
		}
		//AttachedFiles
		public List<string> AttachedFiles { get { return _AttachedFiles; } }
		/// <summary>
		/// If a stream is added to AttachedStreams at the same index, this name is used only as the
		/// attachment's file name and the file itself is not read.
		/// </summary>
		public void AddAttachedFile(string FileName)
		{
			_AttachedFiles.Add(FileName);
		}
		//AttachedStreams
		public List<Stream> AttachedStreams { get { return _AttachedStreams; } }
		//EmbeddedResources
		public void AddEmbeddedResource(string Id, string FileName)
		{
			_EmbededResources.Add(Id, FileName);
		}
		//---------------------
		public string Host
		{
			get
			{
				return _Host;
			}
			set
			{
				_Host = value;
			}
		}
		public int Port
		{
			get
			{
				return _Port;
			}
			set
			{
				_Port = value;
			}
		}
		public bool SMTPAuthenticationRequired
		{
			get
			{
				return _SMTPAuthenticationRequired;
			}
			set
			{
				_SMTPAuthenticationRequired = value;
			}
		}
		public string UserName
		{
			get
			{
				return _UserName;

			}
			set
			{
				_UserName = value;
			}
		}
		public string Password
		{
			get
			{
				return _Password;
			}
			set
			{
				_Password = value;
			}
		}
		public bool SMTPEnableSSL
		{
			get
			{
				return _SMTPEnableSSL;
			}
			set
			{
				_SMTPEnableSSL = value;
			}
		}
		public X509Certificate SSLCertificate
		{
			get
			{
				return _SSLCertificate;
			}
			set
			{
				_SSLCertificate = value;
			}
		}
		public MailAddress SenderAddress
		{
			get
			{
				return _SenderAddress;
			}
			set
			{
				_SenderAddress = value;
			}
		}
		public MailAddress FromAddress
		{
			get
			{
				return _FromAddress;
			}
			set
			{
				_FromAddress = value;
			}
		}
		public MailAddress ReplyAddress
		{
			get
			{
				return _ReplyAddress;
			}
			set
			{
				_ReplyAddress = value;
			}
		}
		public bool HighPriority
		{
			get
			{
				return _HighPriority;
			}
			set
			{
				_HighPriority = value;
			}
		}
		//--------
		public void Clear()
		{
			// The Subject property is used here, not the field, so the value goes through its
			// line-break replacement; addresses, server settings and flags are kept.
			Subject = string.Empty;
			Body = string.Empty;
			_Recipients.Clear();
			_CopyTo.Clear();
			_BlindCopyTo.Clear();
			_AttachedFiles.Clear();
			_AttachedStreams.Clear();
			_EmbededResources.Clear();
		}
		//--------
		private void RemoveDuplicates(List<MailAddress> Recipients)
		{
			if (Recipients == null)
			{
				return;
			}

			Dictionary<string, MailAddress> d = new Dictionary<string, MailAddress>();

			foreach (MailAddress ma in Recipients)
			{
				string address = ma.Address.ToLower(); // case-insensitive
				if (!d.ContainsKey(address))
				{
					d.Add(address, ma);
				}
			}

			Recipients.Clear();
			Recipients.AddRange(d.Values);
		}
		public bool Send()
		{
			// This check runs before the route is chosen, so it applies to MAPI as well as SMTP.
			if (_Subject == string.Empty)
			{
				throw new Exception("Subject must be specified");
			}

			// Duplicates are removed in place, so the public lists stay de-duplicated after Send
			// returns.
			RemoveDuplicates(Recipients);
			RemoveDuplicates(CopyTo);
			RemoveDuplicates(BlindCopyTo);

			switch (SendVia)
			{
				case SendViaType.SMTP:
					return SendSMTP();
				case SendViaType.MAPI:
					return SendMapi();
			}

			// Reached only for a SendVia value that neither case handles.
			throw new Exception("Unknown SendVia type");
		}
		//-----------------
		private bool SendMapi()
		{
			// Only the subject, body, Interactive flag, the three address lists and the attached
			// file paths are handed to MAPI.
			Mapi Mapi = new Mapi();
			string DisplayName;

			foreach (MailAddress Recipient in _Recipients)
			{
				DisplayName = Recipient.DisplayName;
				// An address made with no display name has an empty one, so the address itself is
				// passed as the name.
				if (DisplayName == string.Empty)
				{
					DisplayName = Recipient.Address;
				}
				Mapi.AddRecip(DisplayName, Recipient.Address);
			}

			foreach (MailAddress Copy in _CopyTo)
			{
				DisplayName = Copy.DisplayName;
				if (DisplayName == string.Empty)
				{
					DisplayName = Copy.Address;
				}
				Mapi.AddRecipCC(DisplayName, Copy.Address);
			}

			foreach (MailAddress BlindCopy in _BlindCopyTo)
			{
				DisplayName = BlindCopy.DisplayName;
				if (DisplayName == string.Empty)
				{
					DisplayName = BlindCopy.Address;
				}
				Mapi.AddRecipBCC(DisplayName, BlindCopy.Address);
			}

			foreach (string AttachedFile in _AttachedFiles)
			{
				Mapi.Attach(AttachedFile);
			}

			return Mapi.Send(_Subject, _Body, _Interactive);
		}
		//-----------------
		private bool SendSMTP()
		{
			//Populate and sort out some addresses
			if (_FromAddress == null)
			{
				// From falls back to Sender and then to Reply, and Sender and Reply then fall back
				// to From; with only ReplyAddress set, all three end up equal to it. These values
				// stay in the fields after sending.
				_FromAddress = _SenderAddress;
			}
			if (_FromAddress == null)
			{
				_FromAddress = _ReplyAddress;
			}
			if (_SenderAddress == null)
			{
				_SenderAddress = _FromAddress;
			}
			if (_ReplyAddress == null)
			{
				_ReplyAddress = _FromAddress;
			}

			if (_SenderAddress == null)
			{
				throw new Exception("SenderAddress must be specified");
			}

			if (_Host == string.Empty)
			{
				throw new Exception("Host must be specified");
			}

			SmtpClient SMTP = new SmtpClient(_Host);

			SMTP.EnableSsl = SMTPEnableSSL;
			if (SSLCertificate != null)
			{
				// See https://msdn.microsoft.com/en-us/library/system.net.mail.smtpclient.clientcertificates.aspx
				SMTP.ClientCertificates.Add(SSLCertificate);
			}

			// A port of 0 means not set, so the SmtpClient keeps its own default port.
			if (_Port != 0)
			{
				SMTP.Port = _Port;
			}

			// With authentication off, the client uses the default credentials of the current
			// process instead of UserName and Password.
			if (SMTPAuthenticationRequired)
			{
				System.Net.NetworkCredential NetworkCredential = new System.Net.NetworkCredential(UserName, Password);
				SMTP.UseDefaultCredentials = false;
				SMTP.Credentials = NetworkCredential;
			}
			else
			{
				SMTP.UseDefaultCredentials = true;
			}


			using (MailMessage Message = new MailMessage())
			{

				Message.Subject = _Subject;
				Message.Body = _Body;
				Message.IsBodyHtml = IsHtml;

				Message.Sender = _SenderAddress;
				Message.From = _FromAddress;
				Message.ReplyTo = _ReplyAddress;

				if (HighPriority)
				{
					Message.Priority = System.Net.Mail.MailPriority.High;
				}

				foreach (MailAddress Recipient in _Recipients)
				{
					Message.To.Add(Recipient);
				}

				foreach (MailAddress Copy in _CopyTo)
				{
					Message.CC.Add(Copy);
				}

				foreach (MailAddress BlindCopy in _BlindCopyTo)
				{
					Message.Bcc.Add(BlindCopy);
				}

				// The loop runs over the file list, so stream i is attached under the name taken
				// from file i, a file with no matching stream is read from disk, and any streams
				// beyond the file count are ignored.
				for (int i = 0; i < AttachedFiles.Count; i++)
				{
					if (AttachedStreams.Count > i)
					{
						Message.Attachments.Add(new Attachment(AttachedStreams[i], FileTools.GetFileName(AttachedFiles[i])));
					}
					else
					{
						Message.Attachments.Add(new Attachment(AttachedFiles[i]));
					}
				}

				// The body is added again as an HTML alternate view so that the linked images can
				// be referenced by content ID.
				if (_EmbededResources.Count > 0)
				{
					//We have embedded resources
					AlternateView av1 = AlternateView.CreateAlternateViewFromString(Message.Body, null, "text/html");

					foreach (var Entry in _EmbededResources)
					{
						// The MIME type is "image/" followed by the extension with its dots
						// trimmed, so an extension of ".png" gives "image/png".
						LinkedResource r = new LinkedResource(Entry.Value, "image/" + FileTools.GetFileExt(Entry.Value).Trim(new char[] { '.' }));
						r.ContentId = Entry.Key;
						av1.LinkedResources.Add(r);
					}
					Message.AlternateViews.Add(av1);
				}

				// Called immediately before the message goes out.
				Security.UseLatestTLS();
				SMTP.Send(Message);
				// Mono's MailMessage.Dispose leaves the attachments open, which keeps an attached
				// report file locked for the next run.
				foreach (Attachment A in Message.Attachments) A.Dispose();
			}

			// Any failure while sending comes out as an exception, so this method only ever
			// returns true.
			return true;

		}//SendSMTP
	}//Email
}
