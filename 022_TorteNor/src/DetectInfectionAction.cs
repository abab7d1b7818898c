/*
 * Defines three named choices: Abort, Confirm and Warn, numbered 0 to 2.
 */
using System.Management;
using System.Security.Cryptography;
using TorteNor.Licensing;

namespace TorteNor
{
    public enum DetectInfectionAction
    {
        Abort,
        Confirm,
        Warn,
    }
}
