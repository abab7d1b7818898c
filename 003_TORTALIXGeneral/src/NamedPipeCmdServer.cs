/*
 * Serves commands sent by NamedPipeCmdClient over a single-instance asynchronous named pipe,
 * handling one client at a time. Each connection is read up to "*end*" and split into the command,
 * the ReturnRequired flag and the other parameters. It is then passed to the Command event. When a
 * reply is required, the handler's results are written back before the client is released. After
 * each client the server waits for the next one, unless the handler set EndServer. The pipe name
 * gets the same session-id suffix as the client when UniqueToSession is set.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Pipes;

namespace TORTALIX.General
{
    public class NamedPipeCmdServer
    {
        public delegate void CommandEventHandler(object Sender, CmdServerCommandEventArgs e);
        /// <summary>
        /// Raised on a thread-pool callback, not on the thread that called Start.
        /// </summary>
        public event CommandEventHandler Command;
        private string _ServerName;
        private bool _IsOpen;
        private System.IO.Pipes.NamedPipeServerStream _Server;
        private object _LockToken = new object();
        /// <summary>
        /// Must match the client's setting, or the two sides build different pipe names.
        /// </summary>
        private bool _UniqueToSession = true;

        public NamedPipeCmdServer(string ServerName)
        {
            _ServerName = ServerName;
        }

        public bool IsOpen
        {
            get { lock (_LockToken) return _IsOpen; }
        }

        /// <summary>
        /// Returns true when the server is already open. Otherwise it returns false if creating the
        /// pipe throws, for example because another server already holds the name.
        /// </summary>
        public bool TryStart()
        {
            if (IsOpen)
                return true;
            try
            {
                Start();
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        public bool UniqueToSession
        {
            get { return _UniqueToSession; }
            set { _UniqueToSession = value; }
        }

        public void Start()
        {
            if (IsOpen)
                return;
            string Server = _ServerName;
            if (UniqueToSession)
                Server += Process.GetCurrentProcess().SessionId.ToString(); // pipe specific to same session
            // A maximum of one instance means a second server with the same name cannot be created
            // while this one exists.
            _Server = new NamedPipeServerStream(Server, PipeDirection.InOut, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
            _IsOpen = true;
            // Starts the accept loop; each callback starts the next wait itself.
            _Server.BeginWaitForConnection(WaitForConnectionAsyncCallback, null);
        }

        /// <summary>
        /// Closing the stream also completes any pending wait; that callback then finds IsOpen
        /// false and returns.
        /// </summary>
        public void End()
        {
            if (!IsOpen)
                return;
            lock (_LockToken)
            {
                _IsOpen = false;
                _Server.Close();
            }
        }

        private void WaitForConnectionAsyncCallback(IAsyncResult result)
        {
            // Guards against the callback that is raised when End closes the pipe.
            if (!IsOpen)
                return;
            // Records whether the next wait has already been started, so that the catch block does
            // not start a second one.
            bool WaitStarted = false;
            try
            {
                this._Server.EndWaitForConnection(result);

                // Blocks until the client has sent its full list, ended by "*end*".
                List<KeyValuePair<string, string>> ParameterValues = ArchiveFormatter.ReadVariableList(_Server, "*end*");

                // Extract Command and ReturnRequired parameters
                string Command = null;
                bool? ReturnRequired = null;
                Dictionary<string, object> Parameters = new Dictionary<string, object>();
                foreach (KeyValuePair<string, string> Entry in ParameterValues)
                {
                    // Names are lower-cased, and only the first command and returnrequired entries
                    // are extracted. The remaining names, including repeats of those two, go into
                    // Parameters. Repeated names become a List<string>, the same way the client
                    // builds its return parameters.
                    string Name = Entry.Key.ToLower();
                    string Value = Entry.Value;
                    if (Name == "command" && Command == null)
                        Command = Entry.Value;
                    else if (Name == "returnrequired" && !ReturnRequired.HasValue)
                        ReturnRequired = StrTools.ToBool(Entry.Value);
                    else
                    {
                        object ExistingValue;
                        if (Parameters.TryGetValue(Name, out ExistingValue))
                        {
                            if (ExistingValue is List<string>)
                                ((List<string>)ExistingValue).Add(Value);
                            else
                            {
                                List<string> Strings = new List<string>();
                                Strings.Add(ExistingValue.ToString());
                                Strings.Add(Value);
                                Parameters[Name] = Strings;
                            }
                        }
                        else
                            Parameters.Add(Name, Value);
                    }
                }
                // A client that did not send the flag expects no reply.
                if (!ReturnRequired.HasValue)
                    ReturnRequired = false;

                // If no return required, can release client immediately, else do it later
                if (!ReturnRequired.Value)
                {
                    // "Each server instance can only manage one client connection at a time. That's why it's necessary to create a new server instance each time a client connects. 
                    // The server uses the WaitForConnection method to wait for a client connection. Once a connection is made the server can read and write from / to the stream. 
                    // As soon as the connection is closed the stream object can't be reused. The server has to create a new server instance for the next client connection."
                    _Server.Disconnect();
                    // With no reply to send, the client is released and the next wait starts
                    // before the handler runs. This lets another client connect while the handler
                    // is still working.
                    _Server.BeginWaitForConnection(WaitForConnectionAsyncCallback, null);
                    WaitStarted = true;
                }

                CmdServerCommandEventArgs ReceivedCommandEventArgs = new CmdServerCommandEventArgs(Command, Parameters, ReturnRequired.Value);

                // A request without a command skips the handler. Its message is sent back only if
                // a reply was requested.
                if (Command == null)
                    ReceivedCommandEventArgs.ReturnMessage = "No command specified";
                else
                    OnCommand(ReceivedCommandEventArgs);

                if (!ReturnRequired.Value)
                {
                    // In the no-reply path, a newly accepted client may already be connected, so
                    // it is disconnected before the server closes.
                    if (ReceivedCommandEventArgs.EndServer)
                    {
                        if (_Server.IsConnected)
                            _Server.Disconnect();
                        End();
                    }
                    return;
                }

                // Batch up all return values
                ArchiveFormatter.WriteVariable(_Server, "Success", ReceivedCommandEventArgs.Success.ToString());
                // Reply order: Success, then ReturnMessage, then the handler's return parameters
                // ended by "*end*". The client reads all of them as one list.
                ArchiveFormatter.WriteVariable(_Server, "ReturnMessage", ReceivedCommandEventArgs.ReturnMessage);
                ArchiveFormatter.WriteVariableList(_Server, ReceivedCommandEventArgs.ReturnParameters, "*end*");

                // The client is released only after the whole reply has been written.
                _Server.Disconnect();

                if (ReceivedCommandEventArgs.EndServer)
                    End();
                else
                    _Server.BeginWaitForConnection(WaitForConnectionAsyncCallback, null);
            }
            catch (Exception)
            {
                // Release the failed client and wait for the next one, unless a wait is already pending.
                if (!IsOpen || WaitStarted)
                    return;
                // This recovery step is itself guarded; if it throws, the exception is ignored.
                try
                {
                    if (_Server.IsConnected)
                        _Server.Disconnect();
                    _Server.BeginWaitForConnection(WaitForConnectionAsyncCallback, null);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Does nothing when no handler is attached, so Success stays false and ReturnMessage stays
        /// null in the reply.
        /// </summary>
        protected virtual void OnCommand(CmdServerCommandEventArgs e)
        {
            if (this.Command != null)
                this.Command(this, e);
        }
    }

    /// <summary>
    /// Carries the parsed request to the handler and collects the handler's reply. It also carries
    /// EndServer, which the server checks after the handler returns.
    /// </summary>
    public class CmdServerCommandEventArgs : EventArgs
    {
        private string _Command;
        private Dictionary<string, object> _Parameters;
        private bool _ReturnRequired;
        private bool _Success;
        private string _ReturnMessage;
        private List<KeyValuePair<string, string>> _ReturnParameters;
        private bool _EndServer;

        public CmdServerCommandEventArgs(string Command, Dictionary<string, object> Parameters, bool ReturnRequired)
        {
            _Command = Command;
            _Parameters = Parameters;
            _ReturnRequired = ReturnRequired;
        }
        public string Command
        {
            get { return _Command; }
        }

        public Dictionary<string, object> Parameters
        {
            get { return _Parameters; }
        }

        public bool ReturnRequired
        {
            get { return _ReturnRequired; }
        }

        public bool Success
        {
            get { return _Success; }
            set { _Success = value; }
        }

        public string ReturnMessage
        {
            get { return _ReturnMessage; }
            set { _ReturnMessage = value; }
        }

        public List<KeyValuePair<string, string>> ReturnParameters
        {
            get { return _ReturnParameters; }

            set { _ReturnParameters = value; }
        }

        /// <summary>
        /// Creates the list on first use. Repeated names are kept as separate entries, so the
        /// client collects them into a List&lt;string&gt;.
        /// </summary>
        public void AddReturnParameter(string Name, string Value)
        {
            if (ReturnParameters == null)
                ReturnParameters = new List<KeyValuePair<string, string>>();
            ReturnParameters.Add(new KeyValuePair<string, string>(Name, Value));
        }

        /// <summary>
        /// When set by the handler, the server closes after this client instead of waiting for
        /// another.
        /// </summary>
        public bool EndServer
        {
            get { return _EndServer; }
            set { _EndServer = value; }
        }
    }
}
