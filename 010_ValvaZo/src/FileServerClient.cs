using System;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.ServiceModel;
using System.Threading;
using TelvoDex;

namespace ValvaZo
{
    public class FileServerClient : FileServerClientBase
    {
        private string _HostName = "localhost";
        private int _Port = 50000;
        private string _ServiceName = "TORTALIXFileServer";
        private bool _UseSSL;

        //Protected Functions
        protected override IFileServerService MakeServiceClient()
        {
            var EndPoint = new System.ServiceModel.EndpointAddress("http" + (UseSSL?"s":"") +"://" + HostName + ":" + Port.ToString() + "/" + this.ServiceName);
            var SvcBinding = new System.ServiceModel.BasicHttpBinding();
            // Raised to the largest allowed size so large file replies are not rejected by the
            // binding's default limit.
            SvcBinding.MaxReceivedMessageSize = Int32.MaxValue;
            if (UseSSL)
                SvcBinding.Security.Mode = BasicHttpSecurityMode.Transport;

            // Both timeouts are fifteen minutes so long file transfers are not cut off.
            SvcBinding.SendTimeout = new TimeSpan(0, 15, 00);
            SvcBinding.ReceiveTimeout = new TimeSpan(0, 15, 00);

            ChannelFactory<IFileServerService> MyChannelFactory = new ChannelFactory<IFileServerService>(SvcBinding, EndPoint);

            return (IFileServerService)new CallWithoutSyncContext(MyChannelFactory.CreateChannel()).GetTransparentProxy();
        }

        /// <summary>
        /// Makes each call on the channel with no SynchronizationContext. Under Mono the web request
        /// behind a call awaits with the caller's context, so on a window's thread the rest of the
        /// request is posted to that thread while the call holds it waiting for the reply.
        /// </summary>
        private class CallWithoutSyncContext : RealProxy
        {
            private IFileServerService _Channel;

            public CallWithoutSyncContext(IFileServerService Channel) : base(typeof(IFileServerService))
            {
                _Channel = Channel;
            }

            public override IMessage Invoke(IMessage Msg)
            {
                IMethodCallMessage Call = (IMethodCallMessage)Msg;
                SynchronizationContext Context = SynchronizationContext.Current;
                SynchronizationContext.SetSynchronizationContext(null);
                try
                {
                    return new ReturnMessage(Call.MethodBase.Invoke(_Channel, Call.Args), null, 0, Call.LogicalCallContext, Call);
                }
                catch (System.Reflection.TargetInvocationException E)
                {
                    return new ReturnMessage(E.InnerException, Call);
                }
                finally
                {
                    SynchronizationContext.SetSynchronizationContext(Context);
                }
            }
        }


        //Public Properties

        //Hostname of where the file server is running.
        public string HostName
        {
            get {return _HostName;}
            set {_HostName = value;}
        }

        //Whether to use ssl or not.
        public bool UseSSL
        {
            get {return _UseSSL;}
            set {_UseSSL = value;}
        }

        //Port of the file server.
        public int Port
        {
            get {return _Port;}
            set {_Port = value;}
        }
        //What the service name is.
        public string ServiceName
        {
            get {return _ServiceName;}
            set {_ServiceName = value;}
        }
    }
}
