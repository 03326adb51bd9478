/*
 * Drives the instant-message notifier end to end: an endpoint is built and established, a call to
 * one user is connected, a message is sent, the call is dropped and the platform is shut down, and
 * then the messages recorded per recipient are checked. The constructor moves the working folder
 * to the test binaries before every test, because the endpoint reads its settings file from there.
 * The other two tests cover a recipient whose establish fails, so nothing may be sent, and a
 * disconnect issued before any connect, which must not block.
 */
using System.IO;
using System.Threading;
using IMS_Notification;
using Microsoft.Rtc.Collaboration;
using Xunit;

namespace GardeVan.Tests
{
    /// <summary>The IM notifier (016) over the UCMA stand-in.</summary>
    public class IMNotifyTests
    {
        public IMNotifyTests()
        {
            // ReadApplicationID reads UcmaApplicationEndPoint.xml from the working folder.
            Directory.SetCurrentDirectory(Run.Bin);
        }

        [Fact]
        public void MessageReachesTheNamedUserAndTheEndpointShutsDown()
        {
            UCMAPPEndPoint endpoint = new UCMAPPEndPoint("IM Security");
            Assert.Equal(LocalEndpointState.Established, endpoint._ApplicationEndpoint.State);
            // The address has a leading space and no scheme. The final assertion looks for it
            // under the trimmed, sip:-prefixed key, so that normalizing is part of what this test
            // checks.
            UCMAInstantMessagingCall call = new UCMAInstantMessagingCall(endpoint, " carol@example.com");
            call.ContectTORemoteUser();
            Assert.True(call._connection);
            call.SendMessage("Blocked: confidential file");
            call.DisContectTORemoteUser();
            Assert.False(call._connection);
            // The endpoint is taken before shutdown so that the assertion after it reads the state
            // of the same object that was shut down.
            ApplicationEndpoint app = endpoint._ApplicationEndpoint;
            endpoint.ShutdownPlatform();
            Assert.Equal(LocalEndpointState.Terminated, app.State);
            Assert.Equal(new[] { "Blocked: confidential file" }, InstantMessagingFlow.Received["sip:carol@example.com"]);
        }

        [Fact]
        public void FailedEstablishLeavesTheCallUnconnectedAndSendsNothing()
        {
            // Marking the address unreachable makes establishing the call fail. Unreachable is
            // static, so the entry stays for later tests in the same process.
            InstantMessagingCall.Unreachable.Add("sip:dave@example.com");
            UCMAInstantMessagingCall call = new UCMAInstantMessagingCall(new UCMAPPEndPoint(null), "sip:dave@example.com");
            call.ContectTORemoteUser();
            Assert.False(call._connection);
            call.SendMessage("never sent");
            Assert.False(InstantMessagingFlow.Received.ContainsKey("sip:dave@example.com"));
        }

        [Fact]
        public void DisconnectBeforeConnectReturnsAtOnce()
        {
            UCMAInstantMessagingCall call = new UCMAInstantMessagingCall(new UCMAPPEndPoint(null), "erin@example.com");
            // The disconnect runs on its own thread. If it waited for a connect that never comes,
            // this shows as the five-second Join returning false rather than as a hung run.
            Thread disconnect = new Thread(call.DisContectTORemoteUser);
            disconnect.Start();
            Assert.True(disconnect.Join(5000));
        }
    }
}
