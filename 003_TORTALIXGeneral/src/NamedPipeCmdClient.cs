/*
 * Sends one command with string parameters to a named-pipe command server and, on request, reads
 * back a success flag, a message and return parameters. The pipe name is the server name, plus the
 * session id when UniqueToSession is set, so both sides must agree on that setting. Each
 * SendCommand resets the previous results, and the properties are read afterwards.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Pipes;

namespace TORTALIX.General
{
    public class NamedPipeCmdClient
    {
        private string _ServerName;
        /// <summary>
        /// Connection timeout in milliseconds.
        /// </summary>
        private const int ConnectTimeOut = 2000;
        private string _Command;
        private List<KeyValuePair<string, string>> _Parameters = new List<KeyValuePair<string, string>>();
        private bool _ReturnRequired;
        private bool _Success;
        private string _ReturnMessage;
        private Dictionary<string, object> _ReturnParameters = new Dictionary<string, object>();
        /// <summary>
        /// Defaults to true, which appends the current session id to the pipe name, so only a
        /// server in the same session is reached.
        /// </summary>
        private bool _UniqueToSession = true;

        public NamedPipeCmdClient(string ServerName)
        {
            _ServerName = ServerName;
        }

        public string Command
        {
            get { return _Command; }

            set { _Command = value; }
        }

        public List<KeyValuePair<string, string>> Parameters
        {
            get { return _Parameters; }
        }

        public void AddParameter(string Name, string Value)
        {
            Parameters.Add(new KeyValuePair<string, string>(Name, Value));
        }

        public bool ReturnRequired
        {
            get { return _ReturnRequired; }
            set { _ReturnRequired = value; }
        }

        /// <summary>
        /// Resets only the command and parameters; ReturnRequired and UniqueToSession keep their
        /// values for the next send.
        /// </summary>
        public void Clear()
        {
            Command = null;
            Parameters.Clear();
        }

        public bool UniqueToSession
        {
            get { return _UniqueToSession; }
            set { _UniqueToSession = value; }
        }

        /// <summary>
        /// The return value says whether the exchange completed, not whether the command succeeded;
        /// that is reported by Success. Any exception, including a failed connect within the
        /// timeout, makes it return false.
        /// </summary>
        public bool SendCommand()
        {
            _Success = false;
            _ReturnMessage = null;
            _ReturnParameters.Clear();
            string Server = _ServerName;
            if (UniqueToSession)
                Server += Process.GetCurrentProcess().SessionId.ToString(); // pipe specific to same session
            try
            {
                using (NamedPipeClientStream PipeClient = new NamedPipeClientStream(Server))
                {
                    PipeClient.Connect(ConnectTimeOut);
                    ArchiveFormatter.WriteVariable(PipeClient, "Command", Command);
                    // ReturnRequired is written only when it is true. The server treats a missing
                    // entry as false.
                    if (ReturnRequired)
                        ArchiveFormatter.WriteVariable(PipeClient, "ReturnRequired", ReturnRequired.ToString());
                    // The parameters are written as a list ended by the "*end*" marker, which the
                    // server reads up to.
                    ArchiveFormatter.WriteVariableList(PipeClient, Parameters, "*end*");
                    if (!ReturnRequired)
                    {
                        // With no reply expected, the command counts as a success once it has been
                        // written.
                        _Success = true;
                        return true;
                    }

                    #region wait for response
                    // Blocks until the server has written its reply list, ended by "*end*".
                    List<KeyValuePair<string, string>> ReturnValues = ArchiveFormatter.ReadVariableList(PipeClient, "*end*");

                    // Parse the return values
                    bool? Success = null;
                    foreach (KeyValuePair<string, string> Entry in ReturnValues)
                    {
                        // Names are lower-cased, so the reserved names match case-insensitively
                        // and return parameter keys are always lower case.
                        string Name = Entry.Key.ToLower();
                        string Value = Entry.Value;
                        // Only the first success and returnmessage entries are taken. Any later
                        // entries with those names are stored as ordinary return parameters.
                        if (Name == "success" && !Success.HasValue)
                            Success = StrTools.ToBool(Entry.Value);
                        else if (Name == "returnmessage" && _ReturnMessage == null)
                            _ReturnMessage = Entry.Value;
                        else
                        {
                            object ExistingValue;
                            // A repeated name turns its value into a List<string>. For example,
                            // "file=a" then "file=b" gives ["a", "b"], while a single "file=a"
                            // stays a plain string.
                            if (ReturnParameters.TryGetValue(Name, out ExistingValue))
                            {
                                if (ExistingValue is List<string>)
                                    ((List<string>)ExistingValue).Add(Value);
                                else
                                {
                                    List<string> Strings = new List<string>();
                                    Strings.Add(ExistingValue.ToString());
                                    Strings.Add(Value);
                                    ReturnParameters[Name] = Strings;
                                }
                            }
                            else
                                ReturnParameters.Add(Name, Value);
                        }
                    }
                    // If the reply has no success entry, Success stays false.
                    if (Success.HasValue)
                        _Success = Success.Value;
                    #endregion
                }

                return true;
            }
            catch
            {
                return false;
            }
        }


        public bool Success
        {
            get { return _Success; }
        }

        public string ReturnMessage
        {
            get { return _ReturnMessage; }
        }

        public Dictionary<string, object> ReturnParameters
        {
            get { return _ReturnParameters; }
        }
    }
}
