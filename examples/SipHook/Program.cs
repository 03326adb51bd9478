// Example host of the SIP hook: it does what the hook's COM host does. It advises a sink on
// ServerAgentWrapperImpl, runs StartHook on a thread with a manifest and one named event, hands
// three requests to the (stand-in) server, prints what was sent for each, then signals the event.
using System;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;
using AlmeZo.Sip;
using Microsoft.Rtc.Sip;

namespace SipHookExample
{
    /// <summary>Passes, replaces or blocks a request by its URI, and stamps what it passes.</summary>
    internal class Sink : IServerAgentWrapperEventHandler
    {
        /// <summary>
        /// Set once per completed request. Main waits on it after each delivery, and the auto reset
        /// makes each wait take exactly one completion.
        /// </summary>
        public readonly AutoResetEvent Completed = new AutoResetEvent(false);

        /// <summary>
        /// Every custom event is accepted, whatever its id.
        /// </summary>
        public bool OnCustomEvent(int eventId, IntPtr param)
        {
            return true;
        }

        public void OnRequest(IRequestReceivedEventArgs args, IRequestAction action, IntPtr param)
        {
            string uri = args.Request.RequestUri;
            // The stamp is set before the action is chosen, so blocked and replaced requests carry
            // it too.
            action.Stamps.SourceType = StampSourceType.TrustyServer;
            if (uri.Contains("block"))
                action.Action = RequestActionType.Block;
            else if (uri.Contains("replace"))
            {
                // Only the cloned request gets the new content; args.Request keeps "hello".
                action.Action = RequestActionType.Replace;
                ((IMessage)action.ClonedRequest).Content = "[replaced]";
            }
            else
                action.Action = RequestActionType.Pass;
        }

        public void OnRequestCompleted(IRequestReceivedEventArgs args, IRequestAction action, IntPtr param)
        {
            Completed.Set();
        }

        public void OnResponse(IResponseReceivedEventArgs args, IResponseAction action, IntPtr param) { }

        public void OnResponseCompleted(IResponseReceivedEventArgs args, IResponseAction action, IntPtr param) { }
    }

    internal static class Program
    {
        private static int Main(string[] args)
        {
            // With no argument the manifest is "hook.am", resolved against the current directory.
            string manifest = args.Length > 0 ? args[0] : "hook.am";
            ServerAgentWrapperImpl hook = new ServerAgentWrapperImpl();
            Guid iid = typeof(IServerAgentWrapperEventHandler).GUID;
            IConnectionPoint cp;
            hook.FindConnectionPoint(ref iid, out cp);
            Sink sink = new Sink();
            int cookie;
            // The sink is advised before the hook thread starts, so it is in place before any
            // request is delivered.
            cp.Advise(sink, out cookie);

            // The name must equal the one handed to StartHook, since stop.Set is the only way Main
            // ends the hook.
            EventWaitHandle stop = new EventWaitHandle(false, EventResetMode.AutoReset, "SipHookExample.Stop");
            HookResult result = HookResult.Unknown;
            // result is written on the hook thread and read only after Join, which makes the write
            // visible here.
            Thread hookThread = new Thread(() =>
            {
                int reason = 0;
                result = hook.StartHook(manifest, "SipHookExample.Stop", IntPtr.Zero, ref reason);
            });
            hookThread.Start();

            // Waits up to 10000 ms for the agent.
            ServerAgent agent = ServerAgent.WaitForAgent(10000);
            foreach (string to in new[] { "sip:pass@example.com", "sip:replace@example.com", "sip:block@example.com" })
            {
                Request request = new Request("MESSAGE", to);
                request.Content = "hello";
                ServerTransaction st = agent.Deliver(request);
                sink.Completed.WaitOne();
                // A null request on the first branch is treated as not forwarded, and the first
                // response's status is printed instead.
                Request sent = st.Branches[0].Request;
                if (sent != null)
                    Console.WriteLine("{0}: forwarded \"{1}\", stamp {2}", to, sent.Content, sent.Stamp);
                else
                    Console.WriteLine("{0}: answered {1}", to, st.Responses[0].StatusCode);
            }

            stop.Set();
            hookThread.Join();
            Console.WriteLine("StartHook: " + result);
            // Exits 0 only when StartHook returned UserCancel. Any other result, including Unknown
            // if StartHook never returned a value, gives 1.
            return result == HookResult.UserCancel ? 0 : 1;
        }
    }
}
