// Example use of the IM notifier: the application endpoint comes up, calls a user, sends one
// message, hangs up and shuts down; then it prints what the (stand-in) server received. Run it
// in the folder that holds UcmaApplicationEndPoint.xml.
using System;
using IMS_Notification;
using Microsoft.Rtc.Collaboration;

namespace IMNotifyExample
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string user = args.Length > 0 ? args[0] : "alice@example.com";
            string text = args.Length > 1 ? args[1] : "A message to you was blocked by IM Security.";

            UCMAPPEndPoint endpoint = new UCMAPPEndPoint("IM Security");
            UCMAInstantMessagingCall call = new UCMAInstantMessagingCall(endpoint, user);
            call.ContectTORemoteUser();
            call.SendMessage(text);
            call.DisContectTORemoteUser();
            endpoint.ShutdownPlatform();

            foreach (var received in InstantMessagingFlow.Received)
                foreach (string message in received.Value)
                    Console.WriteLine("{0} received: {1}", received.Key, message);
            return InstantMessagingFlow.Received.Count > 0 ? 0 : 1;
        }
    }
}
