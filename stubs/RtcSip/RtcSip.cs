// Stand-in for Microsoft.Rtc.Sip, the SIP server's application API, which is not to be had here.
// It holds the members that the SIP hook (008) calls. There is no server: the host program or a
// test hands requests to the ServerAgent with Deliver, which queues them and signals WaitHandle;
// ProcessEvent hands each to the application method that the manifest's Dispatch("...") names.
// What the application sends is recorded on the transactions (ServerTransaction.Responses and
// Branches, ClientTransaction.Request) so that it can be read back; ReceiveResponse hands a
// response to a client transaction, and DropConnection raises ConnectionDropped.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;

namespace Microsoft.Rtc.Sip
{
    public class CompilerErrorException : Exception
    {
        public CompilerErrorException(string message, Exception inner) : base(message, inner) { }
    }

    public class UnauthorizedException : Exception
    {
        public UnauthorizedException(string message) : base(message) { }
    }

    public enum ConnectionDroppedReason { NetworkDisconnected, ServerShutdown }

    public class ConnectionDroppedEventArgs : EventArgs
    {
        public ConnectionDroppedEventArgs(ConnectionDroppedReason reason) { Reason = reason; }
        public ConnectionDroppedReason Reason { get; }
    }

    public delegate void ConnectionDroppedEventHandler(object sender, ConnectionDroppedEventArgs e);

    public delegate void ResponseReceivedEventHandler(object sender, ResponseReceivedEventArgs e);

    public class ApplicationManifest
    {
        private readonly string m_text;

        private ApplicationManifest(string text) { m_text = text; }

        internal string DispatchMethod { get; private set; }

        public static ApplicationManifest CreateFromFile(string path)
        {
            return new ApplicationManifest(File.ReadAllText(path));
        }

        /// <summary>The manifest must be well-formed XML whose script names a Dispatch method.</summary>
        public void Compile()
        {
            try
            {
                new XmlDocument().LoadXml(m_text);
            }
            catch (XmlException e)
            {
                throw new CompilerErrorException(e.Message, e);
            }
            // Compile here only checks that the manifest is well-formed XML and finds the first
            // Dispatch("name") by pattern; the real manifest compile also compiles the script, so
            // script errors the server would reject pass here.
            Match m = Regex.Match(m_text, "Dispatch\\(\\s*\"(\\w+)\"");
            if (!m.Success)
                throw new CompilerErrorException("The manifest dispatches to no method.", null);
            DispatchMethod = m.Groups[1].Value;
        }
    }

    public class ServerAgent : IDisposable
    {
        private static readonly BlockingCollection<ServerAgent> s_created = new BlockingCollection<ServerAgent>();

        private readonly object m_application;
        private readonly string m_dispatch;
        private readonly Queue<RequestReceivedEventArgs> m_queue = new Queue<RequestReceivedEventArgs>();
        private readonly AutoResetEvent m_signal = new AutoResetEvent(false);

        public event ConnectionDroppedEventHandler ConnectionDropped;

        /// <summary>
        /// Returns at once in this stub, without waiting; the real method waits up to the given
        /// time for the server to become available.
        /// </summary>
        public static void WaitForServerAvailable(int seconds) { }

        public ServerAgent(object application, ApplicationManifest manifest)
        {
            if (manifest.DispatchMethod == null)
                throw new InvalidOperationException("The manifest is not compiled.");
            m_application = application;
            m_dispatch = manifest.DispatchMethod;
            s_created.Add(this);
        }

        public WaitHandle WaitHandle { get { return m_signal; } }

        /// <summary>Hands every queued request to the application's dispatch method.</summary>
        public void ProcessEvent(object reserved)
        {
            while (true)
            {
                RequestReceivedEventArgs args;
                lock (m_queue)
                {
                    if (m_queue.Count == 0)
                        return;
                    args = m_queue.Dequeue();
                }
                m_application.GetType().GetMethod(m_dispatch).Invoke(m_application, new object[] { this, args });
            }
        }

        /// <summary>
        /// Does nothing in this stub, while the real agent's Dispose releases its connection to the
        /// server.
        /// </summary>
        public void Dispose() { }

        /// <summary>Stand-in only: the next ServerAgent created, once there is one.</summary>
        public static ServerAgent WaitForAgent(int millisecondsTimeout)
        {
            ServerAgent agent;
            return s_created.TryTake(out agent, millisecondsTimeout) ? agent : null;
        }

        /// <summary>Stand-in only: a request arrives; its server transaction records the answer.</summary>
        public ServerTransaction Deliver(Request request)
        {
            ServerTransaction transaction = new ServerTransaction(request);
            lock (m_queue)
                m_queue.Enqueue(new RequestReceivedEventArgs(request, transaction));
            m_signal.Set();
            return transaction;
        }

        /// <summary>Stand-in only: the connection to the server is lost.</summary>
        public void DropConnection(ConnectionDroppedReason reason)
        {
            if (ConnectionDropped != null)
                ConnectionDropped(this, new ConnectionDroppedEventArgs(reason));
        }
    }

    public class Header
    {
        public Header(string type, string value)
        {
            Type = type;
            Value = value;
        }

        public string Type { get; }
        public string ValueNoParameters { get; set; }
        public NameValueCollection Parameters { get; set; }

        /// <summary>The value with its ";name=value" parameters.</summary>
        public string Value
        {
            get
            {
                StringBuilder sb = new StringBuilder(ValueNoParameters);
                foreach (string key in Parameters.AllKeys)
                    sb.Append(';').Append(key).Append(Parameters[key] == null ? "" : "=" + Parameters[key]);
                return sb.ToString();
            }
            set
            {
                string[] parts = value.Split(';');
                ValueNoParameters = parts[0];
                Parameters = new NameValueCollection();
                for (int i = 1; i < parts.Length; i++)
                {
                    int eq = parts[i].IndexOf('=');
                    Parameters.Add(eq < 0 ? parts[i] : parts[i].Substring(0, eq), eq < 0 ? null : parts[i].Substring(eq + 1));
                }
            }
        }
    }

    public class HeaderCollection : List<Header> { }

    public class ResponseCollection : List<Response> { }

    public class Message
    {
        public HeaderCollection AllHeaders { get; } = new HeaderCollection();
        public byte[] RawContent { get; set; } = new byte[0];
        public string Stamp { get; set; } = "";
        public DateTime TimeReceived { get; } = DateTime.Now;

        public string Content
        {
            get { return Encoding.UTF8.GetString(RawContent); }
            set { RawContent = Encoding.UTF8.GetBytes(value); }
        }

        public IEnumerator GetHeaders(string type)
        {
            return AllHeaders.FindAll(h => string.Compare(h.Type, type, true) == 0).GetEnumerator();
        }

        protected void CopyTo(Message other)
        {
            foreach (Header h in AllHeaders)
                other.AllHeaders.Add(new Header(h.Type, h.Value));
            other.RawContent = (byte[])RawContent.Clone();
            other.Stamp = Stamp;
        }
    }

    public enum StandardMethodType { Unknown, Invite, Ack, Bye, Cancel, Options, Register, Message, Info, Notify, Subscribe, Refer }

    public class Request : Message
    {
        public Request(string method, string requestUri)
        {
            Method = method;
            RequestUri = requestUri;
        }

        public string Method { get; }
        public string RequestUri { get; }

        public StandardMethodType StandardMethod
        {
            get
            {
                StandardMethodType m;
                return Enum.TryParse(Method, true, out m) ? m : StandardMethodType.Unknown;
            }
        }

        public Request Clone()
        {
            Request r = new Request(Method, RequestUri);
            CopyTo(r);
            return r;
        }

        /// <summary>A response carrying the request's dialog headers.</summary>
        public Response CreateResponse(int statusCode)
        {
            Response r = new Response(statusCode);
            foreach (Header h in AllHeaders)
                if (Regex.IsMatch(h.Type, "^(Via|From|To|Call-ID|CSeq)$", RegexOptions.IgnoreCase))
                    r.AllHeaders.Add(new Header(h.Type, h.Value));
            return r;
        }
    }

    public class Response : Message
    {
        public Response(int statusCode) { StatusCode = statusCode; }

        public int StatusCode { get; set; }
        public int StatusClass { get { return StatusCode / 100; } }
        public string ReasonPhrase
        {
            get { return StatusClass == 2 ? "OK" : StatusCode == 400 ? "Bad Request" : ""; }
        }
    }

    public class Transaction
    {
        public Request Request { get; protected set; }
        public ResponseCollection Responses { get; } = new ResponseCollection();
    }

    public class ServerTransaction : Transaction
    {
        internal ServerTransaction(Request request) { Request = request; }

        public bool EnableForking { get; set; } = true;

        /// <summary>Stand-in only: the client transactions created on this one.</summary>
        public List<ClientTransaction> Branches { get; } = new List<ClientTransaction>();

        public ClientTransaction CreateBranch()
        {
            ClientTransaction ct = new ClientTransaction(this);
            lock (Branches)
                Branches.Add(ct);
            return ct;
        }

        public void SendResponse(Response response)
        {
            lock (Responses)
                Responses.Add(response);
        }
    }

    public class ClientTransaction : Transaction
    {
        internal ClientTransaction(ServerTransaction serverTransaction) { ServerTransaction = serverTransaction; }

        public event ResponseReceivedEventHandler ResponseReceived;

        public ServerTransaction ServerTransaction { get; }

        public void SendRequest(Request request)
        {
            Request = request;
        }

        /// <summary>Stand-in only: the next hop answers the forwarded request.</summary>
        public void ReceiveResponse(Response response)
        {
            Responses.Add(response);
            if (ResponseReceived != null)
                ResponseReceived(this, new ResponseReceivedEventArgs(response, this));
            else
                ServerTransaction.SendResponse(response);
        }
    }

    public class RequestReceivedEventArgs : EventArgs
    {
        internal RequestReceivedEventArgs(Request request, ServerTransaction serverTransaction)
        {
            Request = request;
            ServerTransaction = serverTransaction;
        }

        public Request Request { get; }
        public ServerTransaction ServerTransaction { get; }
    }

    public class ResponseReceivedEventArgs : EventArgs
    {
        internal ResponseReceivedEventArgs(Response response, ClientTransaction clientTransaction)
        {
            Response = response;
            ClientTransaction = clientTransaction;
        }

        public Response Response { get; }
        public ClientTransaction ClientTransaction { get; }
    }
}
