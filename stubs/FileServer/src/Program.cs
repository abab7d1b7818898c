// Stand-in for the TORTALIX file server program, which these machines do not have. It hosts
// TelvoDex's IFileServerService with BasicHttpBinding at http://HOST:PORT/TORTALIXFileServer and
// serves local folders as shares, with users and shares given on the command line.
using System;
using System.ServiceModel;
using System.Threading;
using TelvoDex;

namespace FileServer
{
    public static class Program
    {
        private const string Usage =
            "FileServer.exe [--host 127.0.0.1] [--port 50000] --user NAME:PASSWORD [--user ...]\n" +
            "               --share PUBLICNAME=LOCALFOLDER [--share ...] [--encrypted-calls PASSWORD]";

        public static int Main(string[] Args)
        {
            FileServerSettings Settings;
            try
            {
                Settings = ParseArgs(Args);
            }
            catch (Exception E)
            {
                Console.Error.WriteLine(E.Message);
                Console.Error.WriteLine(Usage);
                return 2;
            }

            ServiceHost Host = Start(Settings);
            Console.WriteLine("Listening on " + Host.BaseAddresses[0]);
            foreach (SharedPath SP in Settings.SharedPaths)
                Console.WriteLine("Share " + SP);
            new ManualResetEvent(false).WaitOne();
            return 0;
        }

        /// <summary>
        /// Opens the service for the settings' host and port. The caller closes the host.
        /// </summary>
        public static ServiceHost Start(FileServerSettings Settings)
        {
            if (Settings.UseSSL)
                throw new NotSupportedException("The stand-in server serves plain http only");
            Uri Address = new Uri("http://" + Settings.HostName + ":" + Settings.Port.ToString() + "/TORTALIXFileServer");
            BasicHttpBinding Binding = new BasicHttpBinding();
            // Blocks of 1 MiB and more travel in one message.
            Binding.MaxReceivedMessageSize = int.MaxValue;
            Binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            Binding.SendTimeout = new TimeSpan(0, 15, 0);
            Binding.ReceiveTimeout = new TimeSpan(0, 15, 0);
            ServiceHost Host = new ServiceHost(new FileServerService(Settings), Address);
            Host.AddServiceEndpoint(typeof(IFileServerService), Binding, "");
            Host.Open();
            return Host;
        }

        public static FileServerSettings ParseArgs(string[] Args)
        {
            FileServerSettings Settings = new FileServerSettings();
            Settings.HostName = "127.0.0.1";
            for (int i = 0; i < Args.Length; i++)
            {
                string Value = i + 1 < Args.Length ? Args[i + 1] : null;
                if (Value == null)
                    throw new ArgumentException("Missing value for " + Args[i]);
                switch (Args[i])
                {
                    case "--host":
                        Settings.HostName = Value;
                        break;
                    case "--port":
                        Settings.Port = int.Parse(Value);
                        break;
                    case "--user":
                        {
                            int Colon = Value.IndexOf(':');
                            if (Colon <= 0)
                                throw new ArgumentException("--user needs NAME:PASSWORD");
                            Settings.Users.Add(new User(Value.Substring(0, Colon), Value.Substring(Colon + 1)));
                            break;
                        }
                    case "--share":
                        {
                            int Equals = Value.IndexOf('=');
                            if (Equals <= 0)
                                throw new ArgumentException("--share needs PUBLICNAME=LOCALFOLDER");
                            Settings.SharedPaths.Add(new SharedPath(System.IO.Path.GetFullPath(Value.Substring(Equals + 1)), Value.Substring(0, Equals)) { AllowAllUsers = true });
                            break;
                        }
                    case "--encrypted-calls":
                        Settings.AllowEncryptedCalls = true;
                        Settings.EncryptedCallPassword = Value;
                        break;
                    default:
                        throw new ArgumentException("Unknown option " + Args[i]);
                }
                i++;
            }
            if (Settings.Users.Count == 0 || Settings.SharedPaths.Count == 0)
                throw new ArgumentException("At least one --user and one --share are needed");
            return Settings;
        }
    }
}
