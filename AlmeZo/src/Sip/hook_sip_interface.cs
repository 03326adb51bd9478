/*
 * Applies what application code decided for a received SIP request or response. RequestActionImpl
 * wraps the request event args and an optional response handler. Callers set Action,
 * InterceptResponse and EnableStamp, may edit a lazily made clone through ClonedRequest, and then
 * call DoAction. DoAction forwards, replaces or rejects the request using a new branch of the
 * server transaction. ResponseActionImpl does the same for a response, sending it back through the
 * matching server transaction. Both keep an AppStampsImpl seeded from the message's Stamp and a
 * HighResolutionTimer exposed through Timer, and they log any exception from DoAction instead of
 * rethrowing it.
 */
using System;
using Microsoft.Rtc.Sip;
using AlmeZo.Diagnostics;
using AlmeZo.Timers;
namespace AlmeZo.Sip
{
    //
    // Description:
    //  Implementation of IRequestAction interface
    //
    // Remarks:
    //  This class is thread-safe
    //
    public class RequestActionImpl	:	IRequestAction
    {
        #region Private members
        private Microsoft.Rtc.Sip.RequestReceivedEventArgs m_EventArgs;
        /// <summary>
        /// Attached to the outgoing branch only when InterceptResponse is set for Pass or Replace;
        /// it may be null.
        /// </summary>
        private Microsoft.Rtc.Sip.ResponseReceivedEventHandler m_ResponseHandler;
        /// <summary>
        /// Exposed to callers through Timer; DoAction neither starts nor stops it.
        /// </summary>
        private AlmeZo.Timers.HighResolutionTimer m_Timer;
        private AppStampsImpl m_Stamps;

        /// <summary>
        /// Created only on the first read of ClonedRequest and null until then; Replace sends it
        /// only if it exists.
        /// </summary>
        private Microsoft.Rtc.Sip.Request m_ClonedRequest;

        private RequestActionType m_Action;
        private bool m_bInterceptResponse;
        private bool m_bEnableStamp;

        /// <summary>
        /// Guards only the lazy creation of m_ClonedRequest; the other properties are read and
        /// written without it.
        /// </summary>
        private object m_csInstance;
        #endregion Private members

        #region Constructors
        /// <summary>
        /// Kept private so that no instance exists without event args, which every other member
        /// dereferences.
        /// </summary>
        private RequestActionImpl()
        {}

        public RequestActionImpl(Microsoft.Rtc.Sip.RequestReceivedEventArgs args, Microsoft.Rtc.Sip.ResponseReceivedEventHandler responseHandler)
        {
            m_EventArgs = args;
            m_ResponseHandler = responseHandler;
            m_Timer = new AlmeZo.Timers.HighResolutionTimer();
            // The stamps start from the request's current Stamp; whatever they hold when DoAction
            // runs is written back if stamping is enabled.
            m_Stamps = new AppStampsImpl(m_EventArgs.Request.Stamp);

            // By default the request is passed through unchanged, responses are not intercepted,
            // and stamping is on.
            m_Action = RequestActionType.Pass;
            m_bInterceptResponse = false;
            m_bEnableStamp = true;
            m_csInstance = new Object();
        }
        #endregion Constructors

        #region IRequestAction members
        public RequestActionType Action
        {
            get
            {
                return m_Action;
            }
            set
            {
                m_Action = value;
            }
        }

        public bool InterceptResponse
        {
            get
            {
                return m_bInterceptResponse;
            }
            set
            {
                m_bInterceptResponse = value;
            }
        }

        public bool EnableStamp
        {
            get
            {
                return m_bEnableStamp;
            }
            set
            {
                m_bEnableStamp = value;
            }
        }

        public IRequest ClonedRequest
        {
            get
            {
                lock (m_csInstance)
                {
                    // The clone is made at most once under the lock, so concurrent readers share
                    // one copy. Each read returns a fresh wrapper around that same copy, so edits
                    // made through any of them reach the request that Replace sends.
                    if (null == m_ClonedRequest)
                    {
                        m_ClonedRequest = m_EventArgs.Request.Clone();
                    }
                }
                return new RequestWrapperImpl(m_ClonedRequest);
            }
        }

        public IAppStamps Stamps
        {
            get
            {
                return m_Stamps;
            }
        }

        public ITimer Timer
        {
            get
            {
                return m_Timer;
            }
        }
        #endregion IRequestAction members

        #region IStateAction members
        public void DoAction()
        {
            try
            {
                // Forking is turned off before the single branch is created, so each action that
                // forwards uses exactly one client transaction.
                m_EventArgs.ServerTransaction.EnableForking = false;

                ClientTransaction ct = m_EventArgs.ServerTransaction.CreateBranch();
                switch(Action)
                {
                case RequestActionType.Pass:
                case RequestActionType.Replace:
                    // The handler is attached before SendRequest so that responses arriving on the
                    // branch reach it.
                    if (InterceptResponse && (null != m_ResponseHandler))
                    {
                        ct.ResponseReceived += m_ResponseHandler;
                    }

                    Request sipRequest;
                    // Replace with no clone ever read falls back to the original request, so it
                    // then behaves like Pass.
                    if (RequestActionType.Replace == Action
                            && null != m_ClonedRequest)
                    {
                        sipRequest = m_ClonedRequest;
                    }
                    else
                    {
                        sipRequest = m_EventArgs.Request;
                    }

                    if (EnableStamp)
                    {
                        // An empty stamp string leaves the request's existing Stamp untouched
                        // rather than clearing it.
                        if (0 < Stamps.StampsString.Length)
                        {
                            sipRequest.Stamp = Stamps.StampsString;
                        }
                    }
                    ct.SendRequest(sipRequest);
                    break;

                case RequestActionType.Block:
                    // Block answers the sender directly with status 400 through the server
                    // transaction, and the request is not forwarded.
                    Response failResponse = m_EventArgs.Request.CreateResponse(400);
                    m_EventArgs.ServerTransaction.SendResponse(failResponse);
                    break;

                // Ignore and any other value forward the original request without stamping or
                // response interception.
                case RequestActionType.Ignore:
                default:
                    ct.SendRequest(m_EventArgs.Request);
                    break;
                }
            }
            catch (System.Exception err)
            {
                utilDebug.LogException(err, "hook_ActionImpl.cs");
            }
        }
        #endregion IStateAction members
    }

    //
    // Description:
    //  Implementation of IResponseAction interface
    //
    // Remarks:
    //  This class is thread-safe
    //
    public class ResponseActionImpl : IResponseAction
    {
        #region Private members
        private Microsoft.Rtc.Sip.ResponseReceivedEventArgs m_EventArgs;
        private AppStampsImpl m_Stamps;
        private HighResolutionTimer m_Timer; 

        private ResponseActionType m_Action;
        private bool m_bEnableStamp;
        #endregion Private members

        #region Constructors
        private ResponseActionImpl()
        {}

        public ResponseActionImpl(Microsoft.Rtc.Sip.ResponseReceivedEventArgs args)
        {
            m_EventArgs = args;
            m_Timer = new HighResolutionTimer();
            // Seeded from the response's Stamp, just as the request action is seeded from the
            // request's Stamp.
            m_Stamps = new AppStampsImpl(m_EventArgs.Response.Stamp);

            m_Action = ResponseActionType.Pass;
            // Unlike requests, responses are not stamped unless a caller turns stamping on.
            m_bEnableStamp = false;
        }
        #endregion Constructors

        #region IResponseAction members

        public bool EnableStamp
        {
            get
            {
                return m_bEnableStamp;
            }
            set
            {
                m_bEnableStamp = value;
            }
        }

        public IAppStamps Stamps
        {
            get
            {
                return m_Stamps;
            }
        }

        public ResponseActionType Action
        {
            get
            {
                return m_Action;
            }
            set
            {
                m_Action = value;
            }
        }

        public ITimer Timer
        {
            get
            {
                return m_Timer;
            }
        }

        #endregion IResponseAction members

        #region IStateAction members
        public void DoAction()
        {
            try
            {					// Currently only support Pass
                // Only Pass applies stamps; every other value still forwards the response, but
                // unstamped.
                if (ResponseActionType.Pass == Action)
                {
                    if (EnableStamp)
                    {
                        if (0 < Stamps.StampsString.Length)
                        {
                            m_EventArgs.Response.Stamp = Stamps.StampsString;
                        }
                    }
                    // The response goes back through the server transaction paired with the client
                    // transaction it arrived on.
                    m_EventArgs.ClientTransaction.ServerTransaction.SendResponse(m_EventArgs.Response);
                }
                else /* default to pass behavior */
                {
                    m_EventArgs.ClientTransaction.ServerTransaction.SendResponse(m_EventArgs.Response);
                }
            }
            catch (System.Exception err)
            {
                utilDebug.LogException(err, "hook_ActionImpl.cs");
            }
        }
        #endregion IStateAction members
    }
}
