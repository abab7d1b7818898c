using System.Net;

namespace TaldeTia
{
    public static class Security
    {
        /// <summary>
        /// Configure this application to use the latest TLS security protocol.
        /// </summary>
        public static void UseLatestTLS()
        {
            // Replaces the whole protocol set, so only TLS 1.2 is allowed.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
        }
    }
}
