#if !UNITTEST
using System;
using System.EnterpriseServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
#endif
using System.Threading;
using Microsoft.Win32;
using Microsoft.Rtc.Sip;
using AlmeZo.Diagnostics;

namespace AlmeZo.Sip
{
    /// <summary>
    /// 用于真正和内部ServerAgent交互，进行后续SIP消息处理的类。
    /// </summary>
    public class SAWrapper
    {
        /// <summary>
        /// 上层对象。
        /// </summary>
        private ServerAgentWrapperImpl m_Parent;

        /// <summary>
        /// 用户自定义数据。
        /// </summary>
        private IntPtr m_CustomParam;

        /// <summary>
        /// 用于等待ConnectionDropped事件发生。
        /// </summary>
        private EventWaitHandle m_ConnectionDroppedWaitHandle;

        /// <summary>
        /// 连接被断开的原因。
        /// </summary>
        private ConnectionDroppedReason m_ConnectionDroppedReason;

        /// <summary>
        /// 用于动态记录处于“忙碌”（正在处理用户任务）中的线程数。
        /// </summary>
        private ZeroEvent m_zeroEventForTasksCounter;

        /// <summary>
        /// 构造函数。
        /// </summary>
        /// <param name="parent">上层对象。</param>
        public SAWrapper (ServerAgentWrapperImpl parent)
        {
            this.m_Parent = parent;
            this.m_CustomParam = IntPtr.Zero;
            this.m_ConnectionDroppedWaitHandle = new EventWaitHandle (false, EventResetMode.AutoReset);
            this.m_ConnectionDroppedReason = ConnectionDroppedReason.NetworkDisconnected;
            this.m_zeroEventForTasksCounter = new ZeroEvent ();
        }

        /// <summary>
        /// 析构函数。
        /// </summary>
        ~SAWrapper ()
        {
        }

        /// <summary>
        /// 开始挂钩。
        /// </summary>
        /// <param name="sManifest">清单文件路径名。</param>
        /// <param name="eventNames">钩子事件名。</param>
        /// <param name="param">用户自定义数据（类型为void *）。</param>
        /// <param name="nConnectionDroppedReason">连接断开时的原因说明。</param>
        public HookResult StartHook (
            string			sManifest,
            string			eventNames,
            IntPtr			param,
            ref int			nConnectionDroppedReason
            )
        {
            HookResult retCode = HookResult.Unknown;
            m_CustomParam = param;

            // 连接到SIP服务 ，如果无响应，那么每次等待3秒
            int waitTimes = 3;
            ServerAgent serverAgent;
            //wait for max of 1 min
            while (true)
            {
                try
                {
                    ServerAgent.WaitForServerAvailable(3);
                }
                catch (Exception e)
                {
                    utilDebug.LogException(e, "hook_ServerAgentWrapperImpl.cs");
                    throw;
                }
                utilDebug.LogMsg("after wait!", "hook_ServerAgentWrapperImpl.cs");

                try
                {
                    utilDebug.LogMsg("begin compile!", "hook_ServerAgentWrapperImpl.cs");
                    ApplicationManifest appManifest = ApplicationManifest.CreateFromFile(sManifest);
                    appManifest.Compile();
                    utilDebug.LogMsg("end compile!", "hook_ServerAgentWrapperImpl.cs");

                    serverAgent = new ServerAgent (this, appManifest);
                    break;
                }
                catch (CompilerErrorException e)
                {
                    utilDebug.LogException(e, "hook_ServerAgentWrapperImpl.cs");
                    return HookResult.CompileError;
                }
                catch (UnauthorizedException e)
                {
                    utilDebug.LogException(e, "hook_ServerAgentWrapperImpl.cs");
                    //just try again
                    waitTimes--;
                    if (waitTimes < 0)
                    {
                        return HookResult.AuthorizedFailed;
                    }
                    else
                    {
                        Thread.Sleep(20000);
                        continue;
                    }
                }
                catch (Exception e)
                {
                    utilDebug.LogException(e, "hook_ServerAgentWrapperImpl.cs");
                    throw;
                }
            }

            using (serverAgent)  // make sure to release serverAgent when exit this routine
            {
                try
                {
                    serverAgent.ConnectionDropped += new ConnectionDroppedEventHandler (this.OnConnectionDropped);
                    utilDebug.LogMsg("begin parse event:" + eventNames, "hook_ServerAgentWrapperImpl.cs");
                    string [] eventNameTokens = eventNames.Split(new char[] {';'}, StringSplitOptions.RemoveEmptyEntries);
                    WaitHandle [] eventHandle = new WaitHandle[eventNameTokens.Length + 2];
                    utilDebug.LogMsg("Event Handle Number: " + eventNameTokens.Length, "hook_ServerAgentWrapperImpl.cs");
                    for (int i = 0; i < eventNameTokens.Length; i++)
                    {
                        utilDebug.LogMsg("Open Event " + i.ToString() + ":" + eventNameTokens[i], "hook_ServerAgentWrapperImpl.cs");
                        eventHandle[i] = EventWaitHandle.OpenExisting (eventNameTokens[i]);
                        utilDebug.LogMsg("........... Success", "hook_ServerAgentWrapperImpl.cs");
                    }
                    int wdIndex = eventHandle.Length - 2;
                    eventHandle[wdIndex] = m_ConnectionDroppedWaitHandle;
                    int serverAgentIndex = eventHandle.Length - 1;
                    eventHandle[serverAgentIndex] = serverAgent.WaitHandle;
                    WaitCallback waitCallback = new WaitCallback (this.ProcessEvent);
                    utilDebug.LogMsg("Wait For Any Events ... ", "hook_ServerAgentWrapperImpl.cs");
                    while (true)
                    {
                        int nIndex = WaitHandle.WaitAny (eventHandle);
                        if (wdIndex == nIndex)
                        {
                            utilDebug.LogMsg("Connection-dropped Event Signaled", "hook_ServerAgentWrapperImpl.cs");
                            nConnectionDroppedReason = (int)m_ConnectionDroppedReason;
                            retCode = HookResult.ConnectionDropped;
                            break;
                        }
                        else if (serverAgentIndex == nIndex)
                        {
                            utilDebug.LogMsg("ServerAgent Event Signaled", "hook_ServerAgentWrapperImpl.cs");

                            m_zeroEventForTasksCounter.Increment(); // Add one task.
                            try
                            {
                                // 之所以采用QueueUserWorkItem，而不是直接用serverAgent.WaitHandle，是因为转移到其它线
                                // 程执行可以提高应用层程序的效率。
                                //
                                // It’s important to note that the ServerAgent.WaitHandle event becomes signaled once per batch of messages,
                                // so it is a good practice to process ALL outstanding messages upon signaling by calling ProcessEvent in a loop.

                                if (!ThreadPool.QueueUserWorkItem (waitCallback, serverAgent))
                                {
                                    m_zeroEventForTasksCounter.Decrement();
                                    utilDebug.LogMsg ("ThreadPool.QueueUserWorkItem() failed!", "hook_ServerAgentWrapperImpl.cs");

                                    break;
                                }
                            }
                            catch(Exception e)
                            {
                                m_zeroEventForTasksCounter.Decrement();
                                utilDebug.LogException(e, "hook_ServerAgentWrapperImpl.cs");

                                break;
                            }
                        }
                        else
                        {
                            // 说明：其他的events索引，从0开始。
                            bool bExit = false;
                            m_Parent.OnCustomEvent (nIndex, m_CustomParam, ref bExit);
                            if (bExit)
                            {
                                retCode = HookResult.UserCancel;
                                break;
                            }
                        }
                    } // end of while(true)
                }
                catch (Exception e)
                {
                    utilDebug.LogException(e, "hook_ServerAgentWrapperImpl.cs");
                    throw;
                }
                finally
                {
                    m_zeroEventForTasksCounter.Wait(-1); //等待所有处理线程结束，这样serverAgent就不会被释放
                }
            }

            return retCode;
        }

        /// <summary>
        /// 内部调用serverAgent.ProcessEvent(null)函数进行消息处理的功能函数。
        /// </summary>
        /// <param name="param">serverAgent，类型为Object。</param>
        public void ProcessEvent (Object param)
        {
            ServerAgent serverAgent = param as ServerAgent;
            if (serverAgent != null)
            {
                try
                {
                    serverAgent.ProcessEvent(null);
                }
                catch (Exception e)
                {
                    utilDebug.LogException(e, "hook_ServerAgentWrapperImpl.cs");
                }
            }
            m_zeroEventForTasksCounter.Decrement();
        }

        /// <summary>
        /// 响应OnConnectionDropped事件的处理函数。
        /// </summary>
        public void OnConnectionDropped(Object sender, ConnectionDroppedEventArgs args)
        {
            utilDebug.LogFuncCallIn(string.Format("SAWrapper.OnConnectionDropped() Reason={0}", args.Reason), "hook_ServerAgentWrapperImpl.cs");
            m_ConnectionDroppedReason = args.Reason;
            m_ConnectionDroppedWaitHandle.Set();
            utilDebug.LogFuncCallOut("SAWrapper.OnConnectionDropped()", "hook_ServerAgentWrapperImpl.cs");
        }

        /// <summary>
        /// 响应OnRequest事件的处理函数。
        /// </summary>
        public void OnRequestArrival(Object sender, RequestReceivedEventArgs args)
        {
            utilDebug.LogFuncCallIn("SAWrapper.OnRequestArrival()", "hook_ServerAgentWrapperImpl.cs");
            RequestActionImpl actionImpl = new RequestActionImpl(args, OnResponseArrival);
            RequestReceivedEventArgsWrapperImpl argsImpl = new RequestReceivedEventArgsWrapperImpl(args);
            actionImpl.Timer.Start();
            try
            {
                m_Parent.OnRequest(argsImpl, actionImpl, m_CustomParam);
            }
            catch (Exception e)
            {
                utilDebug.LogException(e, "hook_ServerAgentWrapperImpl.cs");
                actionImpl.Action = RequestActionType.Pass;
            }
            actionImpl.DoAction();


            actionImpl.Timer.Stop();
            m_Parent.OnRequestCompleted(argsImpl, actionImpl, m_CustomParam);
            utilDebug.LogFuncCallOut(string.Format("SAWrapper.OnRequestArrival() ScanTime={0}, ExpectedAction={1}, InterceptResponse={2}", actionImpl.Timer.Interval, actionImpl.Action, actionImpl.InterceptResponse), "hook_ServerAgentWrapperImpl.cs");
        }

        /// <summary>
        /// 响应OnResponse事件的处理函数。
        /// </summary>
        public void OnResponseArrival(Object sender, ResponseReceivedEventArgs args)
        {
            utilDebug.LogFuncCallIn("SAWrapper.OnResponseArrival()", "hook_ServerAgentWrapperImpl.cs");
            ResponseActionImpl actionImpl = new ResponseActionImpl(args);
            ResponseReceivedEventArgsWrapperImpl argsImpl = new ResponseReceivedEventArgsWrapperImpl(args);
            actionImpl.Timer.Start();
            try
            {
                m_Parent.OnResponse(argsImpl, actionImpl, m_CustomParam);
            }
            catch (Exception e)
            {
                utilDebug.LogException(e, "hook_ServerAgentWrapperImpl.cs");
                actionImpl.Action = ResponseActionType.Pass;
            }
            actionImpl.DoAction();
            actionImpl.Timer.Stop();
            m_Parent.OnResponseCompleted(argsImpl, actionImpl, m_CustomParam);
            utilDebug.LogFuncCallOut(string.Format("SAWrapper.OnResponseArrival() ScanTime={0}, ExpectedAction={1}", actionImpl.Timer.Interval, actionImpl.Action), "hook_ServerAgentWrapperImpl.cs");
        }
    }
#if !UNITTEST
    /// <summary>
    /// 对外提供ServerAgentWrapper功能的COM类。
    /// </summary>
    [
        ComSourceInterfaces (typeof (IServerAgentWrapperEventHandler)),
        ComVisible (true),
        // Current Server SP1 does not support ClassInterfaceType.AutoDual.
        ClassInterface (ClassInterfaceType.None),
        Guid ("32612458-97E4-4a62-9AE3-6886DD58C1B0")
    ]
    public class ServerAgentWrapperImpl : ServicedComponent, IServerAgentWrapper, IConnectionPointContainer
    {
        /// <summary>
        /// GUID of IServerAgentWrapperEventHandler。
        /// </summary>
        static private System.Guid guidIServerAgentWrapperEventHandler;

        /// <summary>
        /// IConnectionPoint 数组。
        /// </summary>
        private IConnectionPoint [] m_connPoints;

        /// <summary>
        /// 静态构造函数。
        /// </summary>
        static ServerAgentWrapperImpl ()
        {
            System.Runtime.InteropServices.GuidAttribute GUIDAttribute = (System.Runtime.InteropServices.GuidAttribute)System.Attribute.GetCustomAttribute(typeof(IServerAgentWrapperEventHandler), typeof(System.Runtime.InteropServices.GuidAttribute));
            guidIServerAgentWrapperEventHandler = new System.Guid(GUIDAttribute.Value);
        }

        /// <summary>
        /// 构造函数。
        /// </summary>
        public ServerAgentWrapperImpl ()
        {
            // 每个接口一个IConnectionPoint。
            // 多次对IConnectionPointContainer的释放需要注意！否则会导致 COMException(0x80004005) 。
            m_connPoints = new IConnectionPoint[1];
            m_connPoints[0] = new CConnectionPointImplForIServerAgentWrapperEventHandler (this, guidIServerAgentWrapperEventHandler);
        }

        /// <summary>
        /// 析构函数。
        /// </summary>
        ~ServerAgentWrapperImpl ()
        {
        }

        /// <summary>
        /// 开始挂钩。
        /// </summary>
        /// <param name="sManifest">清单文件路径名。</param>
        /// <param name="eventNames">钩子事件名。</param>
        /// <param name="param">用户自定义数据（类型为void *）。</param>
        /// <param name="nConnectionDroppedReason">连接断开时的原因说明。</param>
        public HookResult StartHook (
            string			sManifest,
            string			eventNames,
            IntPtr			param,
            ref int			nConnectionDroppedReason
            )
        {
            // Set Current Directory
            // 由于IIS对该目录的引用，因此启动过程中，如果Hook.exe目录不是Current Directory，
            // 之后的各种钩子行为、包括输出ini初始化文件日志行为，都可能出现问题。
            try
            {
                RegistryKey appKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\AlmeZo\\IM Security\\CurrentVersion");
                String currDir = (String) appKey.GetValue("HomeDir");
                appKey.Close();
                System.IO.Directory.SetCurrentDirectory(currDir);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Could not set current directory: " + ex.Message);
            }

            HookResult retCode = HookResult.Unknown;
            SAWrapper	saImpl = new SAWrapper (this);

            utilDebug.LogFuncCallIn("StartHook", "hook_ServerAgentWrapperImpl.cs");
            try
            {
                utilDebug.LogMsg("events: " + eventNames, "hook_ServerAgentWrapperImpl.cs");
                retCode = saImpl.StartHook (
                    sManifest,
                    eventNames,
                    param,
                    ref nConnectionDroppedReason
                    );
            }
            finally
            {
                saImpl = null;
            }

            return retCode;
        }

        /// <summary>
        /// 触发自定义的OnCustomEvent事件。
        /// </summary>
        public void OnCustomEvent (
            int				nEventId,
            IntPtr			customParam,
            ref bool		bExit
            )
        {
            ((CConnectionPointImplForIServerAgentWrapperEventHandler)m_connPoints[0]).FireOnCustomEvent (
                nEventId, customParam, ref bExit);
        }
        
        /// <summary>
        /// 触发OnRequest事件。
        /// </summary>
        public void OnRequest(
            IRequestReceivedEventArgs	args,
            IRequestAction				action,
            IntPtr						customParam
            )
        {
            ((CConnectionPointImplForIServerAgentWrapperEventHandler)m_connPoints[0]).FireOnRequest (
                args, action, customParam);
        }

        /// <summary>
        /// 触发OnRequestCompleted事件。
        /// </summary>
        public void OnRequestCompleted(
            IRequestReceivedEventArgs	args,
            IRequestAction				action,
            IntPtr						customParam
            )
        {
            ((CConnectionPointImplForIServerAgentWrapperEventHandler)m_connPoints[0]).FireOnRequestCompleted (
                args, action, customParam);
        }

        /// <summary>
        /// 触发OnResponse事件。
        /// </summary>
        public void OnResponse(
            IResponseReceivedEventArgs	args,
            IResponseAction				action,
            IntPtr						customParam
            )
        {
            ((CConnectionPointImplForIServerAgentWrapperEventHandler)m_connPoints[0]).FireOnResponse (
                args, action, customParam);
        }

        /// <summary>
        /// 触发OnResponseCompleted事件。
        /// </summary>
        public void OnResponseCompleted(
            IResponseReceivedEventArgs	args,
            IResponseAction				action,
            IntPtr						customParam
            )
        {
            ((CConnectionPointImplForIServerAgentWrapperEventHandler)m_connPoints[0]).FireOnResponseCompleted (
                args, action, customParam);
        }

        #region System.Runtime.InteropServices.ComTypes.IConnectionPointContainer 成员
        /// <summary>
        /// 获得IEnumConnectionPoints接口的实现，它可用来枚举该对象上所有的连接点。
        /// </summary>
        /// <param name="ppEnum"> [out] 指向枚举器的IEnumConnectionPoints接口实现的指针。</param>
        public void EnumConnectionPoints (out IEnumConnectionPoints ppEnum)
        {
            ppEnum = new AlmeZo.InteropServices.CEnumConnectionPointsImpl (m_connPoints);
        }

        /// <summary>
        /// 获得一个IConnectionPoint接口的实现，它被用来管理一个连接点连接。
        /// </summary>
        /// <param name="riid"> [in] 连接点必须支持的连接接口ID。</param>
        /// <param name="ppCP"> [out] 指向需要的连接点的IConnectionPoint接口实现的指针。</param>
        public void FindConnectionPoint ([In]ref Guid riid, out IConnectionPoint ppCP)
        {
            ppCP = null;
            for (int i = 0; i < m_connPoints.Length; i++)
            {
                Guid	iidCP;
                m_connPoints[i].GetConnectionInterface (out iidCP);
                if (iidCP == riid)
                {
                    ppCP = m_connPoints[i];
                    return; // 找到。
                }
            }

            // 没找到
            Marshal.ThrowExceptionForHR (AlmeZo.InteropServices.ComException.COR_CONNECT_E_NOCONNECTION);
        }
        #endregion
    }
#endif
}
