/*
 * Wraps one UCMA instant-messaging conversation from the application endpoint held by a
 * UCMAPPEndPoint to a single remote party, and turns the library's Begin/End asynchronous calls
 * into blocking methods. Each public operation starts an asynchronous call and then blocks on its
 * own AutoResetEvent, which the matching completion callback sets whether the operation succeeded
 * or failed. The expected order is: construct, ContectTORemoteUser, SendMessage, then
 * DisContectTORemoteUser. Sending depends on state set during connecting: the flow is stored by
 * the flow-configuration handler, and _connection is set by the establish callback and cleared by
 * the call state handler.
 */
namespace IMS_Notification
{
    using System;
    using System.Threading;
    using Microsoft.Rtc.Collaboration;
    using Microsoft.Rtc.Signaling;
    using AlmeZo.Diagnostics; 

    public class UCMAInstantMessagingCall
    {
        /// <summary>
        /// Each of the three events releases one WaitOne per Set and then resets, so every
        /// completed operation unblocks exactly one waiter.
        /// </summary>
        private AutoResetEvent _callEstablishCompletedEvent = new AutoResetEvent(false);
        private AutoResetEvent _disconnectCompletedEvent = new AutoResetEvent(false);
        private AutoResetEvent _sendMsgCompletedEvent = new AutoResetEvent(false);

        private static string _conversationSubject = @"AlmeZo IM Security Notification!";
        /// <summary>
        /// Applied to the conversation settings in ContectTORemoteUser.
        /// </summary>
        private static string _conversationPriority = @"Urgent";
        
        private Conversation _conversationForIM;
        private InstantMessagingCall _instantMessagingCall;
        private InstantMessagingFlow _instantMessagingFlow;
        private ApplicationEndpoint _applicationEndpoint;
        private string _calledParty;
        /// <summary>
        /// Becomes true only after EndEstablish succeeds. It becomes false on an establish failure
        /// or when the call reaches Terminating or Terminated, and SendMessage checks it before
        /// using the flow.
        /// </summary>
        public bool _connection;
        /// <summary>
        /// This field is static, so a non-null text passed to SendMessage replaces it for every
        /// instance. Later calls that pass null resend that last text.
        /// </summary>
        private static string _messageToSend = @"This is notification from AlmeZo. ";

        /// <summary>
        /// A null strToUser leaves _calledParty null. The Trim call in ContectTORemoteUser then
        /// throws, and its general catch logs the error and returns without waiting.
        /// </summary>
        public UCMAInstantMessagingCall(UCMAPPEndPoint appEndPoint, string strToUser)
        {
            _applicationEndpoint = appEndPoint._ApplicationEndpoint;
            if (null != _applicationEndpoint)
            {
                utilDebug.LogMsg("The User Endpoint owned by URI: " + _applicationEndpoint.OwnerUri + " is now established and registered.", "UCMAInstantMessagingCall.cs");
            }

            if (null != strToUser)
            {
                _calledParty = strToUser;
            }
        }

        /// <summary>
        /// If no conversation was ever created, this returns at once. If BeginTerminate throws, no
        /// callback will run, so the catch only logs and the method does not wait.
        /// </summary>
        public void DisContectTORemoteUser()
        {
            utilDebug.LogMsg("start to terminate the conversation", "UCMAInstantMessagingCall.cs");
            try
            {
                if (null != _conversationForIM)
                {
                    _conversationForIM.BeginTerminate(new AsyncCallback(DisconnectCompleted), _conversationForIM);
                    _disconnectCompletedEvent.WaitOne();
                }
            }
            catch (RealTimeInvalidOperationException)
            {
                utilDebug.LogOpFail("_conversationForIM.BeginTerminate failed", "UCMAInstantMessagingCall.cs");
            }
            catch 
            { 
                utilDebug.LogOpFail("_conversationForIM.BeginTerminate failed", "UCMAInstantMessagingCall.cs");

            }
            return;

        }


        /// <summary>
        /// The event is set in finally so DisContectTORemoteUser is released even when EndTerminate
        /// throws.
        /// </summary>
        private void DisconnectCompleted(IAsyncResult result)
        {
            Conversation con = result.AsyncState as Conversation;


            try
            {
                con.EndTerminate(result);
                utilDebug.LogMsg("Conversation Terminated success", "UCMAInstantMessagingCall.cs");
            }
            catch
            {
                utilDebug.LogOpFail("_conversationForIM.EndTerminate failed", "UCMAInstantMessagingCall.cs");
            }
            finally
            {
                _disconnectCompletedEvent.Set();
            }
            return;
        }


        public void ContectTORemoteUser()
        {
            utilDebug.LogMsg("start to ContectTORemoteUser", "UCMAInstantMessagingCall.cs");
            Exception onExp = null;
            // Create conversation settings
            try
            {
                // The endpoint must be Established. Otherwise the method returns before creating
                // anything, and no callback is pending to wait for.
                if (null == _applicationEndpoint || _applicationEndpoint.State != LocalEndpointState.Established)
                {
                    utilDebug.LogOpFail("_applicationEndpoint state is null or not established, so connect to remote user failed\nContectTORemoteUser failed", "UCMAInstantMessagingCall.cs");
                    return;
                }
                ConversationSettings conSettings = new ConversationSettings();
                conSettings.Priority = _conversationPriority;  // Urgent 
                _conversationForIM = new Conversation(_applicationEndpoint, conSettings);

                _instantMessagingCall = new InstantMessagingCall(_conversationForIM);
                // Both handlers are attached before BeginEstablish, so the flow handed out during
                // establishment is captured in _instantMessagingFlow.
                _instantMessagingCall.StateChanged += new EventHandler<CallStateChangedEventArgs>(InstantMessagingCall_StateChanged);
                _instantMessagingCall.InstantMessagingFlowConfigurationRequested += new EventHandler<InstantMessagingFlowConfigurationRequestedEventArgs>(InstantMessagingCall_FlowConfigurationRequested);

                // An address without the prefix is trimmed and prefixed, so " user@domain "
                // becomes "sip:user@domain". An address that already starts with "sip:" in any
                // letter case is left exactly as given, surrounding spaces included.
                if (!_calledParty.Trim().StartsWith("sip:", StringComparison.OrdinalIgnoreCase))
                {
                    _calledParty = "sip:" + _calledParty.Trim();
                }
                utilDebug.LogMsg("The remoate user is " + _calledParty, "UCMAInstantMessagingCall.cs");
                // The call is passed as AsyncState so CallEstablishCompleted can finish the same
                // call object.
                _instantMessagingCall.BeginEstablish(_calledParty, null, null, new AsyncCallback(CallEstablishCompleted), _instantMessagingCall);
            }
            catch(InvalidOperationException exception)
            {
                onExp = exception;
            }
            catch (System.ArgumentException exception)
            {
                onExp = exception;
            }
            catch (Exception exception)
            {
                onExp = exception;
            }
            finally
            {
                if(null != onExp)
                {
                    utilDebug.LogOpFail(onExp.ToString(), "UCMAInstantMessagingCall.cs");
                    utilDebug.LogOpFail("_instantMessagingCall.BeginEstablish failed\nContectTORemoteUser failed", "UCMAInstantMessagingCall.cs");
                }
            }

            // Skips the wait when setup threw, since no callback would ever set
            // _callEstablishCompletedEvent. The early return for a missing endpoint leaves the
            // finally without error and also skips this wait.
            if (null != onExp)
            {
                return;
            }

            // Blocks until CallEstablishCompleted sets the event, either on success or after
            // logging a failure.
            _callEstablishCompletedEvent.WaitOne();
            return;
        }
       
       /// <summary>
       /// Clearing _connection here makes later SendMessage calls refuse to send once the remote
       /// side or the library ends the call.
       /// </summary>
       private void InstantMessagingCall_StateChanged(object sender, CallStateChangedEventArgs e)
        {
            utilDebug.LogMsg("Call has changed state. The previous call state was: " + e.PreviousState + " and the current state is: " + e.State, "UCMAInstantMessagingCall.cs");
            if (e.State == CallState.Terminating || e.State == CallState.Terminated)
            {
                _connection = false;
            }
        }

        /// <summary>
        /// This is the only place _instantMessagingFlow is assigned. SendMessage and
        /// SendMessageCompleted both rely on it having run during establishment.
        /// </summary>
        private void InstantMessagingCall_FlowConfigurationRequested(object sender, InstantMessagingFlowConfigurationRequestedEventArgs e)
        {
            utilDebug.LogMsg("Flow Created.", "UCMAInstantMessagingCall.cs");
            _instantMessagingFlow = e.Flow;
            _instantMessagingFlow.StateChanged += new EventHandler<MediaFlowStateChangedEventArgs>(InstantMessagingFlow_StateChanged);
        }

        private void InstantMessagingFlow_StateChanged(object sender, MediaFlowStateChangedEventArgs e)
        {
            utilDebug.LogMsg("Flow state changed from " + e.PreviousState + " to " + e.State, "UCMAInstantMessagingCall.cs");
        }

        /// <summary>
        /// The event is set on both paths. On success it is set right after _connection becomes
        /// true, and on failure it is set in finally after _connection is cleared.
        /// </summary>
        private void CallEstablishCompleted(IAsyncResult result)
        {
            InstantMessagingCall instantMessagingCall = result.AsyncState as InstantMessagingCall;
            Exception onExp = null;

            try
            {
                instantMessagingCall.EndEstablish(result);
                _connection = true;
                _callEstablishCompletedEvent.Set();
                utilDebug.LogMsg("The call is now in the established state.\nContectTORemoteUser success", "UCMAInstantMessagingCall.cs");
            }
            catch(OperationFailureException exception)
            {
                onExp = exception;
            }
            catch(RealTimeException exception)
            {
                onExp = exception;
            }
            catch(Exception exception)
            {
                onExp = exception;
            }
            finally
            {
                if (null != onExp)
                {
                    utilDebug.LogOpFail(onExp.ToString(), "UCMAInstantMessagingCall.cs");
                    utilDebug.LogOpFail("instantMessagingCall.EndEstablish failed\nContectTORemoteUser failed", "UCMAInstantMessagingCall.cs");
                    _connection = false;
                    _callEstablishCompletedEvent.Set();
                }
            }
            return;  
        }

        /// <summary>
        /// Blocks until SendMessageCompleted signals. Nothing is sent unless the call is connected
        /// and the flow is Active. When _connection is false, the short-circuit avoids reading the
        /// flow's state at all.
        /// </summary>
        public void SendMessage(string strMsgBeSend)
        {
            utilDebug.LogMsg("start to SendMessge", "UCMAInstantMessagingCall.cs");
            if (null != strMsgBeSend)
            {
                _messageToSend = strMsgBeSend;
            }
            if (_connection == true && _instantMessagingFlow.State == MediaFlowState.Active)
            {
                try
                {
                    // If BeginSendInstantMessage throws, no callback will set the event, so the
                    // catch skips the wait and only logs.
                    _instantMessagingFlow.BeginSendInstantMessage(_messageToSend, new AsyncCallback(SendMessageCompleted), _instantMessagingFlow);
                    _sendMsgCompletedEvent.WaitOne();
                }
                catch (Exception)
                {
                    utilDebug.LogOpFail("_instantMessagingFlow.BeginSendInstantMessage failed\nSendMessge failed", "UCMAInstantMessagingCall.cs");
                }

            }
            else
            {
                utilDebug.LogOpFail("will not send the message, because connection is failed\nSendMessge failed", "UCMAInstantMessagingCall.cs");
            }
            return;
        }

        /// <summary>
        /// SendMessage already consumes the completion signal with its own WaitOne. Calling this
        /// afterwards therefore blocks until a later send completes.
        /// </summary>
        public void WaitForSendMsgCompleted()
        {
            _sendMsgCompletedEvent.WaitOne();
        }
        /// <summary>
        /// DisContectTORemoteUser already waits on this event, so a call made after it returns
        /// blocks until another termination completes.
        /// </summary>
        public void WaitForDisconectCompleted()
        {
            _disconnectCompletedEvent.WaitOne();
        }

        private void SendMessageCompleted(IAsyncResult result)
        {
            InstantMessagingFlow imFlow = result.AsyncState as InstantMessagingFlow;
            Exception onExp = null;
            try
            {
                imFlow.EndSendInstantMessage(result);
                utilDebug.LogMsg("SendMessage success.", "UCMAInstantMessagingCall.cs");
            }
            catch (OperationTimeoutException exception)
            {
                onExp = exception;
            }
            catch (RealTimeException exception)
            {
                onExp = exception;
            }
            catch (Exception exception)
            {
                onExp = exception;
            }
            finally
            {
                // Runs in finally so the composing indicator is reset whether or not the send
                // succeeded. A flow that the remote side has terminated refuses it, which must not
                // keep the send event below from being set.
                try
                {
                    _instantMessagingFlow.LocalComposingState = ComposingState.Idle;
                }
                catch (Exception exception)
                {
                    utilDebug.LogOpFail(exception.ToString(), "UCMAInstantMessagingCall.cs");
                }
                if (null != onExp)
                {

                    utilDebug.LogOpFail(onExp.ToString(), "UCMAInstantMessagingCall.cs");
                    utilDebug.LogOpFail("EndSendInstantMessage failed\nSendMessage failed", "UCMAInstantMessagingCall.cs");
                }
                // The event is set last, so the thread waiting in SendMessage resumes only after
                // the composing state is reset and any failure is logged.
                _sendMsgCompletedEvent.Set();
            }
            return;
        }

    }
}
