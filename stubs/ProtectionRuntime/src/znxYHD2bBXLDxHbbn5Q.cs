// Stand-in for the protection runtime's licence verifier. No licence, confirmation code or
// reactivation code can be verified here, so none is ever accepted and the licence state is left
// as it is.
namespace X8fwul2ReKxRTUSxO58
{
    public class znxYHD2bBXLDxHbbn5Q
    {
        /// <summary>
        /// Loads a licence: it is never accepted, so the state stays unlicensed.
        /// </summary>
        public void norW5Vy72P(byte[] License)
        {
        }

        /// <summary>
        /// Invalidates the loaded licence and returns its confirmation code. No licence is ever
        /// loaded, so there is no code.
        /// </summary>
        public static string mnXVjhLkuzfP()
        {
            return string.Empty;
        }

        /// <summary>
        /// Checks a confirmation code against a hardware id: never accepted.
        /// </summary>
        public static bool ZrRNvHlikiwq(string HardwareId, string ConfirmationCode)
        {
            return false;
        }

        /// <summary>
        /// Reactivates a licence with the given code: never.
        /// </summary>
        public static bool goi348hf283zrnAR(string Code)
        {
            return false;
        }
    }
}
