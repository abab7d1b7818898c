using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using TORTALIX.General;

namespace TORTALIX.General
{
    /// <summary>
    /// Functions for managing Secure Sockects Layer (SSL) Certificates in Windows
    /// </summary>
    public static class SSLCertificateTools
    {
        /// <summary>
        /// Return all port bindings
        /// </summary>
        /// <returns></returns>
        public static IEnumerable<SSLCertificateBinding> GetPortBindings(int Port = 0)
        {
            StringBuilder Arguments = new StringBuilder();
            Arguments.Append("http show sslcert");
            // A port of 0 or below means no filter; a positive port narrows the netsh query to
            // that port on 0.0.0.0.
            if (Port > 0)
            {
                Arguments.Append(" ipport=0.0.0.0:" + Port.ToString());
            }
            string Output = FileTools.RunProgramGetStdOut("netsh", Arguments.ToString());
            SSLCertificateBinding ItemFound = null;
            foreach (string Line in StrTools.Split(Output, Environment.NewLine, true, true))
            {
                //parse each line of the output and fill the current item found
                string[] Parts = StrTools.Split(Line, ":", true, true);
                if (Parts.Length == 0)
                {
                    continue;
                }
                switch (Parts[0])
                {
                    case "IP":
                        // Each "IP" line starts a new binding, so the previous one is yielded
                        // first. A binding whose port does not match the filter sets ItemFound to
                        // null, so its hash and application lines are skipped.
                        if (Parts.Length > 3)
                        {
                            //return the item found if it exists
                            if (ItemFound != null)
                            {
                                yield return ItemFound;
                            }
                            //create a new item
                            if (Port == 0 || Port.ToString() == Parts[3])
                            {
                                ItemFound = new SSLCertificateBinding();
                                ItemFound.Port = int.Parse(Parts[3]);
                            }
                            else
                            {
                                ItemFound = null;
                            }
                        }
                        break;
                    case "Certificate Hash":
                        if (Parts.Length > 1 && ItemFound != null)
                        {
                            ItemFound.CertificateHash = Parts[1];
                        }
                        break;
                    case "Application ID":
                        if (Parts.Length > 1 && ItemFound != null)
                        {
                            // Guid.Parse throws on an unparsable value, and the exception reaches
                            // the caller while it is enumerating.
                            ItemFound.ApplicationId = Guid.Parse(Parts[1]);
                        }
                        break;
                }
            }
            // The last binding has no following "IP" line to yield it, so it is returned here.
            if(ItemFound!=null)
            {
                yield return ItemFound;
            }
        }

        /// <summary>
        /// Add an SSLCert port binding by thumbprint
        /// </summary>
        /// <param name="Port"></param>
        /// <param name="CertificateHash"></param>
        /// <param name="ApplicationId"></param>
        public static void AddPortBinding(int Port, string CertificateHash,Guid ApplicationId)
        {
            StringBuilder Arguments = new StringBuilder();
            Arguments.Append("http add sslcert ipport=0.0.0.0:");
            Arguments.Append(Port.ToString());
            Arguments.Append(" certhash=");
            // Only hex digits of the hash are kept, which drops spaces or other separators in a
            // pasted thumbprint; a null hash becomes an empty certhash.
            Arguments.Append(new string((CertificateHash ?? string.Empty).Where(Uri.IsHexDigit).ToArray()));
            // Guid.ToString() gives the format without braces, so the braces are added around it.
            Arguments.Append(" appid={");
            Arguments.Append(ApplicationId.ToString());
            Arguments.Append("}");
            FileTools.RunProgramGetStdOut("netsh", Arguments.ToString());
        }

        public static void DeletePortBinding(int Port)
        {
            StringBuilder Arguments = new StringBuilder();
            Arguments.Append("http delete sslcert ipport=0.0.0.0:");
            Arguments.Append(Port.ToString());
            FileTools.RunProgramGetStdOut("netsh", Arguments.ToString());
        }

    }

}
