// Stand-in for Microsoft.Rtc.Collaboration and Microsoft.Rtc.Signaling (UCMA), which are not to
// be had here. It holds the members that the IM notifier (016) calls. There is no server: the
// platform starts and offers one application endpoint, endpoints establish, and a call to a sip:
// URI establishes and hands out its flow, unless the URI was named in
// InstantMessagingCall.Unreachable, which fails the establish. Each Begin call completes on the
// thread pool; its End call throws what the operation failed with. The text that a flow sends is
// recorded per remote URI in InstantMessagingFlow.Received, so that it can be read back.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Microsoft.Rtc.Signaling
{
    public class RealTimeException : Exception
    {
        public RealTimeException(string message) : base(message) { }
    }

    public class OperationFailureException : RealTimeException
    {
        public OperationFailureException(string message) : base(message) { }
    }

    public class ConnectionFailureException : RealTimeException
    {
        public ConnectionFailureException(string message) : base(message) { }
    }

    public class AuthenticationException : RealTimeException
    {
        public AuthenticationException(string message) : base(message) { }
    }

    public class OperationTimeoutException : RealTimeException
    {
        public OperationTimeoutException(string message) : base(message) { }
    }

    public class RealTimeInvalidOperationException : InvalidOperationException
    {
        public RealTimeInvalidOperationException(string message) : base(message) { }
    }

    /// <summary>An operation begun with Begin..., run on the thread pool.</summary>
    internal class AsyncOperation : IAsyncResult
    {
        private readonly ManualResetEvent m_done = new ManualResetEvent(false);
        private Exception m_error;

        private AsyncOperation(object state) { AsyncState = state; }

        public object AsyncState { get; }
        public WaitHandle AsyncWaitHandle { get { return m_done; } }
        public bool CompletedSynchronously { get { return false; } }
        public bool IsCompleted { get { return m_done.WaitOne(0); } }

        internal static IAsyncResult Begin(Action work, AsyncCallback callback, object state)
        {
            AsyncOperation op = new AsyncOperation(state);
            ThreadPool.QueueUserWorkItem(_ =>
            {
                try { work(); }
                catch (Exception e) { op.m_error = e; }
                op.m_done.Set();
                if (callback != null)
                    callback(op);
            });
            return op;
        }

        internal static void End(IAsyncResult result)
        {
            AsyncOperation op = (AsyncOperation)result;
            op.m_done.WaitOne();
            if (op.m_error != null)
                throw op.m_error;
        }
    }
}

namespace Microsoft.Rtc.Collaboration
{
    using Microsoft.Rtc.Signaling;

    public enum LocalEndpointState { Idle, Establishing, Established, Terminating, Terminated }
    public enum CallState { Idle, Incoming, Establishing, Established, Terminating, Terminated }
    public enum MediaFlowState { Idle, Active, Terminated }
    public enum ComposingState { Idle, Composing }

    public class ProvisionedApplicationPlatformSettings
    {
        public ProvisionedApplicationPlatformSettings(string userAgent, string applicationId)
        {
            UserAgent = userAgent;
            ApplicationId = applicationId;
        }

        public string UserAgent { get; }
        public string ApplicationId { get; }
    }

    public class ApplicationEndpointSettings
    {
        public ApplicationEndpointSettings(string ownerUri) { OwnerUri = ownerUri; }
        public string OwnerUri { get; }
    }

    public class ApplicationEndpointSettingsDiscoveredEventArgs : EventArgs
    {
        public ApplicationEndpointSettingsDiscoveredEventArgs(ApplicationEndpointSettings settings) { ApplicationEndpointSettings = settings; }
        public ApplicationEndpointSettings ApplicationEndpointSettings { get; }
    }

    public class CollaborationPlatform
    {
        private readonly ProvisionedApplicationPlatformSettings m_settings;
        private EventHandler<ApplicationEndpointSettingsDiscoveredEventArgs> m_discovered;

        public CollaborationPlatform(ProvisionedApplicationPlatformSettings settings) { m_settings = settings; }

        public void RegisterForApplicationEndpointSettings(EventHandler<ApplicationEndpointSettingsDiscoveredEventArgs> handler)
        {
            m_discovered += handler;
        }

        /// <summary>Starts, then offers the application's endpoint to the registered handler.</summary>
        public IAsyncResult BeginStartup(AsyncCallback callback, object state)
        {
            return AsyncOperation.Begin(() => { }, ar =>
            {
                callback(ar);
                if (m_discovered != null)
                    m_discovered(this, new ApplicationEndpointSettingsDiscoveredEventArgs(
                        new ApplicationEndpointSettings("sip:" + m_settings.UserAgent + "@" + Environment.MachineName.ToLowerInvariant())));
            }, state);
        }

        public void EndStartup(IAsyncResult result) { AsyncOperation.End(result); }
        public IAsyncResult BeginShutdown(AsyncCallback callback, object state) { return AsyncOperation.Begin(() => { }, callback, state); }
        public void EndShutdown(IAsyncResult result) { AsyncOperation.End(result); }
    }

    public class ApplicationEndpoint
    {
        public ApplicationEndpoint(CollaborationPlatform platform, ApplicationEndpointSettings settings)
        {
            OwnerUri = settings.OwnerUri;
        }

        public string OwnerUri { get; }
        public LocalEndpointState State { get; private set; } = LocalEndpointState.Idle;

        public IAsyncResult BeginEstablish(AsyncCallback callback, object state)
        {
            State = LocalEndpointState.Establishing;
            return AsyncOperation.Begin(() => State = LocalEndpointState.Established, callback, state);
        }

        public void EndEstablish(IAsyncResult result) { AsyncOperation.End(result); }

        public IAsyncResult BeginTerminate(AsyncCallback callback, object state)
        {
            State = LocalEndpointState.Terminating;
            return AsyncOperation.Begin(() => State = LocalEndpointState.Terminated, callback, state);
        }

        public void EndTerminate(IAsyncResult result) { AsyncOperation.End(result); }
    }

    public class ConversationSettings
    {
        public string Priority { get; set; }
    }

    public class Conversation
    {
        internal readonly List<InstantMessagingCall> Calls = new List<InstantMessagingCall>();

        /// <summary>
        /// The settings are not used here, so a Priority set on them has no effect, unlike in UCMA.
        /// </summary>
        public Conversation(ApplicationEndpoint endpoint, ConversationSettings settings) { Endpoint = endpoint; }

        internal ApplicationEndpoint Endpoint { get; }

        /// <summary>Ends every call of the conversation.</summary>
        public IAsyncResult BeginTerminate(AsyncCallback callback, object state)
        {
            return AsyncOperation.Begin(() => Calls.ForEach(c => c.Terminate()), callback, state);
        }

        public void EndTerminate(IAsyncResult result) { AsyncOperation.End(result); }
    }

    public class CallStateChangedEventArgs : EventArgs
    {
        internal CallStateChangedEventArgs(CallState previous, CallState state) { PreviousState = previous; State = state; }
        public CallState PreviousState { get; }
        public CallState State { get; }
    }

    public class MediaFlowStateChangedEventArgs : EventArgs
    {
        internal MediaFlowStateChangedEventArgs(MediaFlowState previous, MediaFlowState state) { PreviousState = previous; State = state; }
        public MediaFlowState PreviousState { get; }
        public MediaFlowState State { get; }
    }

    public class InstantMessagingFlowConfigurationRequestedEventArgs : EventArgs
    {
        internal InstantMessagingFlowConfigurationRequestedEventArgs(InstantMessagingFlow flow) { Flow = flow; }
        public InstantMessagingFlow Flow { get; }
    }

    public class InstantMessagingCall
    {
        /// <summary>Stand-in only: remote URIs whose calls fail to establish.</summary>
        public static readonly HashSet<string> Unreachable = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        private readonly Conversation m_conversation;
        private CallState m_state = CallState.Idle;
        private InstantMessagingFlow m_flow;

        public event EventHandler<CallStateChangedEventArgs> StateChanged;
        public event EventHandler<InstantMessagingFlowConfigurationRequestedEventArgs> InstantMessagingFlowConfigurationRequested;

        public InstantMessagingCall(Conversation conversation)
        {
            m_conversation = conversation;
            conversation.Calls.Add(this);
        }

        private void SetState(CallState state)
        {
            CallState previous = m_state;
            m_state = state;
            if (StateChanged != null)
                StateChanged(this, new CallStateChangedEventArgs(previous, state));
        }

        public IAsyncResult BeginEstablish(string destinationUri, object toastMessage, object options, AsyncCallback callback, object state)
        {
            if (!destinationUri.StartsWith("sip:", StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("Not a sip: URI: " + destinationUri);
            if (m_conversation.Endpoint.State != LocalEndpointState.Established)
                throw new RealTimeInvalidOperationException("The endpoint is not established.");
            SetState(CallState.Establishing);
            return AsyncOperation.Begin(() =>
            {
                if (Unreachable.Contains(destinationUri))
                {
                    // The state turns Terminated before the throw, so StateChanged handlers see
                    // the failed call end before EndEstablish rethrows the
                    // OperationFailureException.
                    SetState(CallState.Terminated);
                    throw new OperationFailureException("The remote party could not be reached: " + destinationUri);
                }
                m_flow = new InstantMessagingFlow(destinationUri);
                if (InstantMessagingFlowConfigurationRequested != null)
                    InstantMessagingFlowConfigurationRequested(this, new InstantMessagingFlowConfigurationRequestedEventArgs(m_flow));
                m_flow.SetState(MediaFlowState.Active);
                SetState(CallState.Established);
            }, callback, state);
        }

        public void EndEstablish(IAsyncResult result) { AsyncOperation.End(result); }

        internal void Terminate()
        {
            if (m_state == CallState.Terminated)
                return;
            SetState(CallState.Terminating);
            if (m_flow != null)
                m_flow.SetState(MediaFlowState.Terminated);
            SetState(CallState.Terminated);
        }
    }

    public class InstantMessagingFlow
    {
        /// <summary>Stand-in only: the texts sent, by remote URI.</summary>
        public static readonly Dictionary<string, List<string>> Received = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

        private readonly string m_remoteUri;

        public event EventHandler<MediaFlowStateChangedEventArgs> StateChanged;

        internal InstantMessagingFlow(string remoteUri) { m_remoteUri = remoteUri; }

        public MediaFlowState State { get; private set; } = MediaFlowState.Idle;
        public ComposingState LocalComposingState { get; set; }

        internal void SetState(MediaFlowState state)
        {
            MediaFlowState previous = State;
            State = state;
            if (StateChanged != null)
                StateChanged(this, new MediaFlowStateChangedEventArgs(previous, state));
        }

        public IAsyncResult BeginSendInstantMessage(string text, AsyncCallback callback, object state)
        {
            if (State != MediaFlowState.Active)
                throw new RealTimeInvalidOperationException("The flow is not active.");
            // The text is only appended to Received under the remote URI, not delivered. Because
            // the Active check runs before Begin, a flow that is not active throws from this call
            // rather than from EndSendInstantMessage.
            return AsyncOperation.Begin(() =>
            {
                lock (Received)
                {
                    if (!Received.ContainsKey(m_remoteUri))
                        Received[m_remoteUri] = new List<string>();
                    Received[m_remoteUri].Add(text);
                }
            }, callback, state);
        }

        public void EndSendInstantMessage(IAsyncResult result) { AsyncOperation.End(result); }
    }
}
