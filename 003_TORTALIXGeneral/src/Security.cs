/*
 * Sets the process-wide ServicePointManager protocol to TLS 1.2 alone.
 */
using System.Net;


namespace TORTALIX.General
{
  public static class Security
  {
    public static void UseLatestTLS()
    {
      ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
    }
  }

}
