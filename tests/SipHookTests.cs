/*
 * Runs the SIP hook the way its host runs it. A HookRun subscribes a Sink to the hook's COM
 * connection point, starts StartHook on its own thread with a manifest and a named stop event, and
 * delivers requests through the ServerAgent the hook registers. The Sink records every callback in
 * order and lets each test choose what happens to a request or response: pass, replace, block or
 * intercept the reply. Tests end the hook by signalling the stop event or by dropping the
 * connection, and then check the HookResult and the reason. The last test round-trips the stamp
 * string.
 */
using System;
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;
using AlmeZo.Sip;
using Microsoft.Rtc.Sip;
using Xunit;

namespace GardeVan.Tests
{
    /// <summary>The SIP hook (AlmeZo.dll) run as its host runs it, over the Microsoft.Rtc.Sip stand-in.</summary>
    public class SipHookTests
    {
        private class Sink : IServerAgentWrapperEventHandler
        {
            /// <summary>
            /// The default handlers leave the action untouched, which the first test relies on to
            /// pass the request.
            /// </summary>
            public Action<IRequestReceivedEventArgs, IRequestAction> Request = (a, x) => { };
            public Action<IResponseReceivedEventArgs, IResponseAction> Response = (a, x) => { };
            /// <summary>
            /// This is returned from OnCustomEvent. With true the hook ends when the stop event
            /// fires; with false it keeps running, which the dropped-connection test relies on.
            /// </summary>
            public bool Exit = true;
            /// <summary>
            /// Set whenever a request or response completes, so Deliver can wait until processing
            /// is over. Being auto-reset, each wait consumes one signal.
            /// </summary>
            public readonly AutoResetEvent Completed = new AutoResetEvent(false);
            public string Calls = "";

            public bool OnCustomEvent(int eventId, IntPtr param) { Calls += "Custom" + eventId + " "; return Exit; }
            public void OnRequest(IRequestReceivedEventArgs args, IRequestAction action, IntPtr param) { Calls += "Request "; Request(args, action); }
            public void OnResponse(IResponseReceivedEventArgs args, IResponseAction action, IntPtr param) { Calls += "Response "; Response(args, action); }
            public void OnRequestCompleted(IRequestReceivedEventArgs args, IRequestAction action, IntPtr param) { Calls += "RequestCompleted "; Completed.Set(); }
            public void OnResponseCompleted(IResponseReceivedEventArgs args, IResponseAction action, IntPtr param) { Calls += "ResponseCompleted "; Completed.Set(); }
        }

        /// <summary>StartHook on its own thread with one named custom event.</summary>
        private class HookRun
        {
            public readonly Sink Sink = new Sink();
            public readonly EventWaitHandle Stop;
            public readonly Thread Thread;
            public HookResult Result = HookResult.Unknown;
            public int Reason = -1;
            public ServerAgent Agent;

            public HookRun(string manifest = null)
            {
                if (manifest == null)
                    manifest = Path.Combine(Run.Repo, "examples", "SipHook", "hook.am");
                ServerAgentWrapperImpl hook = new ServerAgentWrapperImpl();
                // The handler interface's GUID selects which connection point to advise. The
                // cookie is not kept, since nothing unadvises.
                Guid iid = typeof(IServerAgentWrapperEventHandler).GUID;
                IConnectionPoint cp;
                hook.FindConnectionPoint(ref iid, out cp);
                int cookie;
                cp.Advise(Sink, out cookie);
                // A fresh GUID in the name stops concurrent or earlier tests from signalling each
                // other's hooks through the system-wide named event.
                string name = "SipHookTests." + Guid.NewGuid();
                Stop = new EventWaitHandle(false, EventResetMode.AutoReset, name);
                // Result and Reason are written on the hook thread, and the tests read them only
                // after Join.
                Thread = new Thread(() => Result = hook.StartHook(manifest, name, IntPtr.Zero, ref Reason));
                Thread.Start();
            }

            public ServerTransaction Deliver(string method, string uri, string content)
            {
                // The agent is looked up once, waiting up to ten seconds for the hook to register
                // it, and is reused for later deliveries.
                Agent = Agent ?? ServerAgent.WaitForAgent(10000);
                Request request = new Request(method, uri);
                request.Content = content;
                request.Stamp = "clsid-context";
                ServerTransaction st = Agent.Deliver(request);
                // Waits for RequestCompleted or ResponseCompleted, so the returned transaction
                // already reflects the hook's decision.
                Assert.True(Sink.Completed.WaitOne(10000));
                return st;
            }

            public HookResult End()
            {
                // Signals the stop event and gives StartHook ten seconds to return.
                Stop.Set();
                Assert.True(Thread.Join(10000));
                return Result;
            }
        }

        [Fact]
        public void PassForwardsTheRequestWithTheSinksStamps()
        {
            HookRun run = new HookRun();
            run.Sink.Request = (args, action) =>
            {
                action.Stamps.SourceType = StampSourceType.TrustyAccount;
                action.Stamps.DisclaimerType = StampDisclaimerType.Internal;
            };
            ServerTransaction st = run.Deliver("MESSAGE", "sip:bob@example.com", "hello");
            // Passing forwards the original request object itself, not a copy.
            Assert.Same(st.Request, st.Branches[0].Request);
            // Worked example: the starting stamp "clsid-context" gains "+type-1" for TrustyAccount
            // and "+DisclaimerType-1" for Internal.
            Assert.Equal("clsid-context+type-1+DisclaimerType-1", st.Branches[0].Request.Stamp);
            Assert.Empty(st.Responses);
            // Ending through the stop event yields UserCancel, and Custom0 is recorded after the
            // completed request.
            Assert.Equal(HookResult.UserCancel, run.End());
            Assert.Equal("Request RequestCompleted Custom0 ", run.Sink.Calls);
        }

        [Fact]
        public void ReplaceForwardsTheClonedRequest()
        {
            HookRun run = new HookRun();
            run.Sink.Request = (args, action) =>
            {
                action.Action = RequestActionType.Replace;
                ((IMessage)action.ClonedRequest).Content = "[replaced]";
            };
            ServerTransaction st = run.Deliver("MESSAGE", "sip:bob@example.com", "secret");
            Assert.Equal("[replaced]", st.Branches[0].Request.Content);
            // The original request keeps its content; only the clone is forwarded.
            Assert.Equal("secret", st.Request.Content);
            run.End();
        }

        [Fact]
        public void BlockAnswers400AndForwardsNothing()
        {
            HookRun run = new HookRun();
            run.Sink.Request = (args, action) => action.Action = RequestActionType.Block;
            ServerTransaction st = run.Deliver("INVITE", "sip:bob@example.com", "");
            // A blocked request forwards nothing, and the sender is answered with 400.
            Assert.Null(st.Branches[0].Request);
            Assert.Equal(400, st.Responses[0].StatusCode);
            run.End();
        }

        [Fact]
        public void InterceptedResponseReachesTheSinkAndIsPassedOn()
        {
            HookRun run = new HookRun();
            run.Sink.Request = (args, action) => action.InterceptResponse = true;
            run.Sink.Response = (args, action) =>
            {
                action.EnableStamp = true;
                action.Stamps.SourceType = StampSourceType.TrustyServer;
                args.Response.StatusCode = 202;
            };
            ServerTransaction st = run.Deliver("MESSAGE", "sip:bob@example.com", "hello");
            // Feeding a 200 into the branch runs the sink's response handler. It rewrites the
            // status to 202 and stamps the response type-0 for TrustyServer.
            st.Branches[0].ReceiveResponse(new Response(200));
            Assert.Equal(202, st.Responses[0].StatusCode);
            Assert.Equal("type-0", st.Responses[0].Stamp);
            run.End();
            Assert.Contains("Response ResponseCompleted", run.Sink.Calls);
        }

        [Fact]
        public void DroppedConnectionEndsTheHookWithItsReason()
        {
            HookRun run = new HookRun();
            run.Sink.Exit = false;
            run.Deliver("OPTIONS", "sip:bob@example.com", "");
            run.Stop.Set();
            // With Exit false the hook ignores the stop event, so the 500 ms Join must time out.
            Assert.False(run.Thread.Join(500));
            // Dropping the connection ends StartHook with ConnectionDropped and hands the drop
            // reason back through the ref argument.
            run.Agent.DropConnection(ConnectionDroppedReason.ServerShutdown);
            Assert.True(run.Thread.Join(10000));
            Assert.Equal(HookResult.ConnectionDropped, run.Result);
            Assert.Equal((int)ConnectionDroppedReason.ServerShutdown, run.Reason);
        }

        [Fact]
        public void ManifestThatIsNotXmlIsACompileError()
        {
            string manifest = Path.Combine(Run.NewDir(), "bad.am");
            // An unclosed root element is not well-formed XML, so StartHook returns CompileError
            // without the stop event being set.
            File.WriteAllText(manifest, "<applicationManifest>");
            HookRun run = new HookRun(manifest);
            Assert.True(run.Thread.Join(10000));
            Assert.Equal(HookResult.CompileError, run.Result);
        }

        [Fact]
        public void AppStampsReadBackWhatTheyWrote()
        {
            AppStampsImpl stamps = new AppStampsImpl("clsid-context");
            stamps.SourceType = StampSourceType.TrustyAccount;
            stamps.DisclaimerType = StampDisclaimerType.External;
            // Parsing the first instance's string must give back the same string and values.
            // Setting None afterwards shows that parsed values can still be changed.
            AppStampsImpl read = new AppStampsImpl(stamps.StampsString);
            Assert.Equal("clsid-context+type-1+DisclaimerType-2", read.StampsString);
            Assert.Equal(StampSourceType.TrustyAccount, read.SourceType);
            Assert.Equal(StampDisclaimerType.External, read.DisclaimerType);
            read.SourceType = StampSourceType.None;
            Assert.Equal(StampSourceType.None, read.SourceType);
        }
    }
}
