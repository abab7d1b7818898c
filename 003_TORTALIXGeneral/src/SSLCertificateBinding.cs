/*
 * Holds a port, a certificate hash string and an application Guid as a plain settable record, with
 * no checks or behavior of its own.
 */
using System;

namespace TORTALIX.General
{
	public class SSLCertificateBinding
	{
		public SSLCertificateBinding()
		{
		}

		private int _Port;
		private string _CertificateHash;
		private Guid _ApplicationId;

		public int Port { get { return _Port; } set { _Port = value; } }
		
		public string CertificateHash { get { return _CertificateHash; } set { _CertificateHash = value; } }
		
		public Guid ApplicationId { get { return _ApplicationId; } set { _ApplicationId = value; } }
	}
}
