/*
 * Runs a Dropbox login from the command line and writes the result to a file. The first non-switch
 * parameter is the app key and the second is the output path. On success the file holds four
 * lines: access token, refresh token, user id and account id. On an exception it holds "Error:"
 * and the chained exception messages. When the login reports failure, no file is written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace TaldeTia
{
    class Program
    {
        static void Main(string[] args)
        {
            string[] Params = CommandLine.GetParameterArray();

            DropboxLogin Login = new DropboxLogin();
            Login.ApiKey = Params[0];
            string Result = Params[1];
            try
            {
                if (!Login.Login()) { return; }

                SaveText(Result,
                    Login.AccessToken + Environment.NewLine +
                    Login.RefreshToken + Environment.NewLine +
                    Login.UserId + Environment.NewLine +
                    Login.AccountId);
            }
            catch (Exception Ex)
            {
                SaveText(Result, "Error:" + Environment.NewLine + ExceptionMessages(Ex));
            }
        }

        /// <summary>
        /// Walks from the outermost exception inward through InnerException and stops at null.
        /// </summary>
        public static IEnumerable<Exception> Exceptions(Exception Ex)
        {
            while (Ex != null)
            {
                yield return Ex;
                Ex = Ex.InnerException;
            }
        }

        /// <summary>
        /// Joins the chain outermost first. An outer "A" around an inner "B" gives "A&lt;--B", and
        /// CRLF inside a message becomes ":".
        /// </summary>
        public static string ExceptionMessages(Exception Ex)
        {
            StringBuilder Result = new StringBuilder();
            foreach (Exception E in Exceptions(Ex))
            {
                if (Result.Length > 0) { Result.Append("<--"); }
                Result.Append(E.Message.Replace("\r\n", ":"));
            }
            return Result.ToString();
        }

        /// <summary>
        /// FileMode.Create overwrites any existing file. The default encoding is UTF-8 without a
        /// BOM and throws on invalid characters instead of replacing them.
        /// </summary>
        public static void SaveText(string FileName, string Text, Encoding Encoding = null, bool EncodingBOM = false)
        {
            if (Encoding == null) { Encoding = new UTF8Encoding(EncodingBOM, true); }

            using (FileStream fs = new FileStream(FileName, FileMode.Create, FileAccess.Write, FileShare.Read))
            {
                using (StreamWriter sw = new StreamWriter(fs, Encoding))
                { sw.Write(Text); }
            }
        }
    }
}
