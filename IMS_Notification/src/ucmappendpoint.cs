namespace IMS_Notification
{
    using System;
    using Microsoft.Rtc.Collaboration;
    using Microsoft.Rtc.Signaling;
    using System.Threading;
    using AlmeZo.Diagnostics;
    using System.Security.Cryptography.X509Certificates;
    using System.Xml;
   

    /// <summary>
    /// Wraps a UCMA trusted application endpoint. The constructor blocks until the endpoint is
    /// established or startup fails; callers check _ApplicationEndpoint for null before use.
    /// </summary>
    public class UCMAPPEndPoint
    {
        private const string _sipPrefix = "sip:"; // Sip uri prefix.

        private bool _errorHappen;
        private static string _serverFqdn;
        private static CollaborationPlatform _serverCollabPlatform;
        private ApplicationEndpoint _applicationEndpoint;
        private string _applicationHostFQDN;
        private int _endpointsDiscovered;
        private string _applicationGruu;
        private string _applicationContactURI;
        private string _certificateFriendlyName;
        private string _applicationID;

        /// <summary>
        /// Null when the config read, platform startup or endpoint establishment failed; otherwise
        /// the endpoint as established.
        /// </summary>
        public ApplicationEndpoint _ApplicationEndpoint
        {
            get { return _applicationEndpoint; }
        }

        /// <summary>
        /// Reads the ApplicationId value from UcmaApplicationEndPoint.xml, resolved against the
        /// process working directory. Returns false on any load or parse error, or when the value
        /// is missing or empty.
        /// </summary>
        private bool ReadApplicationID()
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load("UcmaApplicationEndPoint.xml");

                XmlNodeList nodeList = doc.SelectNodes("/appSettings/add");

                foreach (XmlNode node in nodeList)
                {
                    // Any add element without a key attribute throws here and is caught below, so
                    // the whole read fails rather than skipping that node.
                    if (node.Attributes["key"].Value.Equals("ApplicationId"))
                    {
                        _applicationID = node.Attributes["value"].Value;
                        // The first matching key wins; later duplicates are ignored.
                        break;
                    }
                }

            }
            catch
            {
                return false;
            }

            if (string.IsNullOrEmpty(_applicationID))
            {
                return false;
            }
            
            return true;
        }

        // Public API
        public UCMAPPEndPoint(string contactFriendlyName)
        {
            CreateApplicationEndpoint(contactFriendlyName);
        }

        // implementation
        private AutoResetEvent _platformStartupCompleted = new AutoResetEvent(false);
        private AutoResetEvent _endpointInitCompletedEvent = new AutoResetEvent(false);
        private AutoResetEvent _platformShutdownCompletedEvent = new AutoResetEvent(false);
        private AutoResetEvent _applicationEndpointShutdownCompletedEvent = new AutoResetEvent(false);
        private int _applicationPort = -1;
        private static string _applicationName = "TM_UCMA";

        // Create application endppoint
        private void CreateApplicationEndpoint(string contactFriendlyName)
        {
            if (String.IsNullOrEmpty(contactFriendlyName))
            {
                contactFriendlyName = "Default Contact";
            }

            WriteLine("start to creat application endpoint");
            // Returning early here leaves _serverCollabPlatform as it was and never waits on the
            // init event, so the constructor returns without blocking.
            if (!ReadApplicationID())
            {
                WriteErrorLine("read the configuration failed\n start application endpoint failed");
                return;

            }

            string server_name = "ims-notifier";
            try
            {
                ProvisionedApplicationPlatformSettings platformSettings = new ProvisionedApplicationPlatformSettings(server_name, _applicationID);
                // The platform field is static, so a second instance overwrites the platform held
                // by the first.
                _serverCollabPlatform = new CollaborationPlatform(platformSettings);
            }
            catch(Exception ex)
            {
                WriteException(ex);
                WriteErrorLine("new _serverCollabPlatform failed");
                return;
            }
             
            // create a handle that is used when new endpoint settings are available.
            _serverCollabPlatform.RegisterForApplicationEndpointSettings(
              new EventHandler<ApplicationEndpointSettingsDiscoveredEventArgs>(OnApplicationEndpointSettingsDiscovered));
            WriteLine("Starting collaboration platform...");

            try
            {
                // The settings handler is registered before startup so that the settings
                // discovered during startup reach OnApplicationEndpointSettingsDiscovered.
                _serverCollabPlatform.BeginStartup(new AsyncCallback(EndPlatformStartup), null);
            }
            catch(Exception ex)
            {
                 WriteException(ex);
                 WriteErrorLine("_serverCollabPlatform.BeginStartup failed");
                 return;
            }
            // Blocks until EndPlatformStartup signals a failure or EndEndpointEstablish signals
            // completion. If startup succeeds but no endpoint settings are ever discovered, this
            // wait never returns.
            _endpointInitCompletedEvent.WaitOne();
            return;
        }
        // end CreateApplicationEndpoint


        /// <summary>
        /// When application endpoint settings are found, creates the application endpoint. It then begins to establish the application endpoint.
        /// Only one application endpoint will be created so once _endpointsDiscovered is greater that one the method will return.
        /// If an unexpected exception occurs when creating the application endpoint or establishing the application endpoint then application endpoint is set to null.  
        /// </summary>
        /// <param name="sender">The object invoking the event.</param>
        /// <param name="args">Provides the new application endpoint settings.</param>
        private void OnApplicationEndpointSettingsDiscovered(object sender, ApplicationEndpointSettingsDiscoveredEventArgs args)
        {
            // The atomic increment makes only the first discovery build an endpoint, even when
            // settings events arrive on several threads.
            if (Interlocked.Increment(ref _endpointsDiscovered) > 1)
            {
                // If the endpoint settings were discovered more then once then we do not need to create a new endpoint.
                // The application endpoint settings that were found previously will be used which is fine.
                return;
            }
            WriteLine("In new app endpoint......................");
            try
            {
                // Establishing continues in EndEndpointEstablish, which sets the init event. If
                // the constructor or BeginEstablish throws, the catch below sets it.
                _applicationEndpoint = new ApplicationEndpoint(_serverCollabPlatform, args.ApplicationEndpointSettings); 
                _applicationEndpoint.BeginEstablish(new AsyncCallback(EndEndpointEstablish), null);
            }
            catch(Exception ex)
            {
                 WriteException(ex);
                 WriteErrorLine("_serverCollabPlatform.BeginStartup failed");
                 _applicationEndpoint = null;
                 _endpointInitCompletedEvent.Set();
            }
        }
        // end new app endpoint settings discovered

        /// <summary>
        /// Callback method invoked when BeginStartup completes. This method will also handle any exceptions that are thrown when starting the collaboration platform.
        /// </summary>
        /// <param name="ar">Represents the status of an asynchronous operation.</param>
        private void EndPlatformStartup(IAsyncResult ar)
        {
            try
            {
                _serverCollabPlatform.EndStartup(ar);
                _errorHappen = false;
                WriteLine("EndPlatformStartup success");
            }
            catch (OperationFailureException exception)
            { 
                WriteLine(exception.Message);
                _errorHappen = true;
            }
            catch (ConnectionFailureException exception)
            {
                WriteLine(exception.Message);
                _errorHappen = true;
            }
            catch (RealTimeException exception)
            { 
                WriteLine(exception.Message);
                _errorHappen = true;
            }
            catch (Exception exception)
            {
                WriteLine("EndPlatformStartup failed");
                WriteException(exception);
                _errorHappen = true;
            }
            finally
            {
                // The event is set only on failure; on success the constructor keeps waiting until
                // the endpoint establish callback runs.
                if (_errorHappen == true)
                {
                    _endpointInitCompletedEvent.Set();
                }
            }


            return;
        }
        // end PlatformStartup

        /// <summary>
        /// Callback method invoked when BeginEstablish endpoint completes. This method will also handle any exceptions that are thrown when establishing an endpoint.
        /// </summary>
        /// <param name="ar">Represents the status of an asynchronous operation.</param>
        private void EndEndpointEstablish(IAsyncResult ar)
        {
            Exception endpointEstablishResult = null;

            try
            {
                _applicationEndpoint.EndEstablish(ar);
                WriteLine("start endpoint success");

            }
            catch (AuthenticationException authEx)
            {
                WriteLine(authEx.Message);
                endpointEstablishResult = authEx;
            }
            catch (ConnectionFailureException cfEx)
            {
                WriteLine(cfEx.Message);
                endpointEstablishResult = cfEx;
            }
            catch (InvalidOperationException ioEx)
            {
                WriteLine(ioEx.Message);
                endpointEstablishResult = ioEx;
            }
            catch (Exception ex)
            {
                WriteException(ex);
                endpointEstablishResult = ex;
            }
            finally
            {
                // if we encountered an error then we need to set the application endpoint to null and exit.
                if (endpointEstablishResult != null)
                {
                    WriteLine("start application endpoint failed");
                    // Clearing the field on failure makes later callers see no endpoint, and
                    // ShutdownPlatform then skips terminating it.
                    _applicationEndpoint = null;
                    
                }
                // Set on success and failure alike so the constructor's wait always ends once
                // establishment finishes.
                _endpointInitCompletedEvent.Set();
            }
        }

        /// <summary>
        /// Terminates the endpoint asynchronously; pair it with WaitForAppEndPointShutdown. With no
        /// endpoint it signals completion at once so the wait does not block.
        /// </summary>
        public void ShutDownApplicatioPoint()
        {
            WriteLine("will shutdown application point");

            if (_applicationEndpoint != null)
            {
                _applicationEndpoint.BeginTerminate(new AsyncCallback(OnApplicationEndpointTerminateCompleted), null);
            }
            else 
            {
                WriteLine("_applicationEndpoint is null");
                _applicationEndpointShutdownCompletedEvent.Set();
            }
        }

        public void WaitForAppEndPointShutdown()
        {
            _applicationEndpointShutdownCompletedEvent.WaitOne();
        }

        // function used to Terminate the application endpoint 
        private void OnApplicationEndpointTerminateCompleted(System.IAsyncResult result)
        {
            try
            {
                _applicationEndpoint.EndTerminate(result);
                WriteLine("the application point has been shutdown success");
            }
            catch (RealTimeException exception)
            {
                WriteException(exception);
            }
            catch 
            {
                WriteLine("shutdown application point failed");
            }
            finally
            {
                // Signalled in finally so WaitForAppEndPointShutdown returns even when termination
                // throws.
                _applicationEndpointShutdownCompletedEvent.Set();
            }
            return;
        }
        // end OnApplicationEndpointTerminateCompleted


        public void ShutdownPlatform()
        { 
            WriteLine("will shutdown the platform");

            if (null != _applicationEndpoint)
            {
                 ShutDownApplicatioPoint();
                 WaitForAppEndPointShutdown();
            }

            if (_serverCollabPlatform != null)
            {
                // The platform is passed as the async state so the callback ends the shutdown on
                // the instance that started it, even if the static field changes.
                _serverCollabPlatform.BeginShutdown(new AsyncCallback(EndPlatformShutdown),
                                                    _serverCollabPlatform);
            }
            else 
            {
                WriteLine("_serverCollabPlatform is null");
                _platformShutdownCompletedEvent.Set();
            }
            _platformShutdownCompletedEvent.WaitOne();           
        }
        
        private void EndPlatformShutdown(System.IAsyncResult ar)
        {
            CollaborationPlatform platform = ar.AsyncState as CollaborationPlatform;
            try
            {
                platform.EndShutdown(ar);
                WriteLine("The platform is shutdown success.");
            }
            catch 
            {
                WriteLine("The platform shutdown failed");
            }
            finally
            {
                _platformShutdownCompletedEvent.Set();
            }
            return;
        }

        /// <summary>
        /// Gets the local certificate with the given friendly name
        /// </summary>
        public static X509Certificate2 GetLocalCertificate(string friendlyName)
        {
            // The store is closed once the collection is copied out; the returned certificates
            // stay usable after Close. Returns the first friendly-name match, ignoring case, or
            // null when none matches.
            X509Store store = new X509Store(StoreLocation.LocalMachine);
            store.Open(OpenFlags.ReadOnly);
            X509Certificate2Collection lcertificates = store.Certificates;
            store.Close();


            foreach (X509Certificate2 tmpCert in lcertificates)
            {
                if (tmpCert.FriendlyName.Equals(friendlyName, StringComparison.OrdinalIgnoreCase))
                {
                    return tmpCert;
                }
            }
            return null;
        }

        public static void WriteLine(string line)
        {
            utilDebug.LogMsg(line, "UCMAHelper.cs");
        }

        public static void WriteErrorLine(string line)
        {
            utilDebug.LogOpFail(line, "UCMAHelper.cs");
        }

        public static void WriteException(Exception ex)
        {
            utilDebug.LogException(ex, "UCMAHelper.cs");
        }
    }
     // end UCMAPPEndPoint
    
}
