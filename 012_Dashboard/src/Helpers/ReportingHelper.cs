/*
 * Sends usage telemetry without blocking the caller. Each public Report method captures its
 * arguments in a delegate and runs it on a new thread. That thread builds a typed report, polls
 * once a second until Context.Current says the account is ready, and stamps the current user. It
 * then hands the report to ReportService.LogAction when Context.REPORTING is set, or writes the
 * report's XML to the debug log. ReportUsage waits for the user's email and calls
 * ReportService.PostPerformances instead. ReportErrors gathers ERROR lines from the configured log
 * file and sends them through Post, a raw HTTP POST that carries machine-information headers.
 */
using System;
using System.Text;
using System.Net;
using System.IO;
using System.Configuration;
using System.Collections.Specialized;
using ZalviRa.Elements.Hydrogen.Domain.Sync;
using ZalviRa.Elements.Hydrogen.Domain.Sync.Reports;
using System.Collections.Generic;
using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Dashboard.Utility;
using static ZalviRa.Dashboard.Utility.IntermediateServices;
using System.Threading;
using File = System.IO.File;

using Common.Logging;
using Dashboard.Components;



namespace Dashboard.Helpers
{
    public class ReportingHelper
    {
        /// <summary>
        /// One static logger shared by every worker thread the class starts.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(typeof(ReportingHelper));

        /// <summary>
        /// The load time in seconds is captured by the delegate and copied onto a LoadTimeReport on
        /// the worker, after this method has already returned.
        /// </summary>
        public static void ReportLoadTime(double loadTime_seconds)
        {
            // Each Report method builds and sends its report on a new thread. Threads are
            // foreground by default; those that wait for the account mark themselves background,
            // so a report still waiting for the account does not keep the process alive.
            ThreadStart doReport = delegate
            {
                System.Threading.Thread.CurrentThread.IsBackground = true;
                // create report
                LoadTimeReport report = new LoadTimeReport();
                
                // make sure that we have a valid user account
                report.LoadTime = loadTime_seconds;
                while (!Context.Current.AccountReady()) System.Threading.Thread.Sleep(1000);
                // Read only after the wait loop, so the report carries the user of a ready
                // account. If the account never becomes ready, the worker keeps sleeping and the
                // report is never sent.
                report.User = Context.Current.CurrentUser;


                // With reporting off, nothing is sent; only the report's XML is written at Debug
                // level.
                if (Context.REPORTING)
                {
                    try
                    {
                        // A failure is logged with its message only, and the report is dropped
                        // without a retry.
                        ReportService.LogAction(report);
                    }
                    catch (Exception e)
                    {
                        _log.Error("Unable to log action - " + e.Message);
                    }
                }
                else
                {
                    _log.Debug(string.Format("REPORT: {0}", report.ToXML()));
                }
            };
            Thread thread = new Thread(doReport);
            // Start returns at once and nothing joins or tracks the thread, so several reports can
            // be in flight at the same time and their order of arrival is not fixed.
            thread.Start();
        }
        
        /// <summary>
        /// count is stored as given and is not derived from contents; the two may differ.
        /// </summary>
        public static void ReportSearch(string query, int count, IList<Contents> contents)
        {
            ThreadStart doReport = delegate
            {
                System.Threading.Thread.CurrentThread.IsBackground = true;
                // create report
                SearchReport report = new SearchReport();
                report.ResultCount = count;
                report.Results = new List<string>();
                // contents is enumerated on the worker after ReportSearch has returned, so it must
                // be non-null and left unchanged by the caller until then.
                foreach(Contents content in contents)
                {
                    // Results holds only the guids, in the order contents enumerates them.
                    report.Results.Add(content.Guid);
                }
                report.SearchTerm = query;

                // make sure that we have a valid user account
                while (!Context.Current.AccountReady()) System.Threading.Thread.Sleep(1000);
                report.User = Context.Current.CurrentUser;


                if (Context.REPORTING)
                {
                    try
                    {
                        ReportService.LogAction(report);
                    }
                    catch (Spring.Data.UncategorizedAdoException ee)
                    {
                        // The Spring data-access exception is caught ahead of the general one but
                        // is logged with exactly the same text.
                        _log.Error("Unable to log action - " + ee.Message);
                    }
                    catch (Exception e)
                    {
                        _log.Error("Unable to log action - " + e.Message);
                    }
                }
                else
                {
                    _log.Debug(string.Format("REPORT: {0}", report.ToXML()));
                }

            };
            Thread thread = new Thread(doReport);
            thread.Start();
        }

        public static void ReportDownload(string guid)
        {
            ThreadStart doReport = delegate
            {
                System.Threading.Thread.CurrentThread.IsBackground = true;
                // create report
                DownloadedContentReport report = new DownloadedContentReport();
                // The download is identified only by the guid passed in.
                report.guid = guid;

                // make sure that we have a valid user account
                while (!Context.Current.AccountReady()) System.Threading.Thread.Sleep(1000);
                report.User = Context.Current.CurrentUser;


                if (Context.REPORTING)
                {
                    try
                    {
                        ReportService.LogAction(report);
                    }
                    catch (Spring.Data.UncategorizedAdoException ee)
                    {
                        _log.Error("Unable to log action - " + ee.Message);
                    }
                    catch (Exception e)
                    {
                        _log.Error("Unable to log action - " + e.Message);
                    }
                }
                else
                {
                    _log.Debug(string.Format("REPORT: {0}", report.ToXML()));
                }
            };
            Thread thread = new Thread(doReport);
            thread.Start();
        }

        public static void ReportDragAndDrop(string guid)
        {
            ThreadStart doReport = delegate
            {
                System.Threading.Thread.CurrentThread.IsBackground = true;
                // create report
                DragAndDropReport report = new DragAndDropReport();
                // No application is known at this point, so the literal N/A fills the application
                // field.
                report.ApplicationGuid = "N/A";
                report.ContentGuid = guid;

                // make sure that we have a valid user account
                while (!Context.Current.AccountReady()) System.Threading.Thread.Sleep(1000);
                report.User = Context.Current.CurrentUser;
                

                if (Context.REPORTING)
                {
                    try
                    {
                        ReportService.LogAction(report);
                    }
                    catch (Spring.Data.UncategorizedAdoException ee)
                    {
                        _log.Error("Unable to log action - " + ee.Message);
                    }
                    catch (Exception e)
                    {
                        _log.Error("Unable to log action - " + e.Message);
                    }
                }
                else
                {
                    _log.Debug(string.Format("REPORT: {0}", report.ToXML()));
                }
            };
            Thread thread = new Thread(doReport);
            thread.Start();
        }

        /// <summary>
        /// Follows the ReportSearch flow but sends only the guids of the given items, with no term
        /// or count.
        /// </summary>
        public static void ReportContent(IList<Contents> contents)
        {
            ThreadStart doReport = delegate
            {
                System.Threading.Thread.CurrentThread.IsBackground = true;
                // create report
                ContentReport report = new ContentReport();

                report.guids = new List<string>();
                // As in ReportSearch, the list is read on the worker thread after the method has
                // returned.
                foreach (Contents content in contents)
                {
                    report.guids.Add(content.Guid);
                }

                // make sure that we have a valid user account
                while (!Context.Current.AccountReady()) System.Threading.Thread.Sleep(1000);
                report.User = Context.Current.CurrentUser;


                if (Context.REPORTING)
                {
                    try
                    {
                        ReportService.LogAction(report);
                    }
                    catch (Exception e)
                    {
                        _log.Error("Unable to log action - " + e.Message);
                    }
                }
                else
                {
                    _log.Debug(string.Format("REPORT: {0}", report.ToXML()));
                }
            };
            Thread thread = new Thread(doReport);
            thread.Start();
        }

        public static void ReportRegistry(List<ClientApplications> RegistryApplications)
        {
                    ThreadStart doReport = delegate
                    {
                        System.Threading.Thread.CurrentThread.IsBackground = true;
                        // create report

                        RegistryReport report = new RegistryReport();
                        // The caller's list object itself is stored on the report, not a copy. It
                        // is read only when the report is sent, so changes the caller makes in the
                        // meantime can show up in what is sent.
                        report.Apps = RegistryApplications;                       

                        // make sure that we have a valid user account
                        while (!Context.Current.AccountReady()) System.Threading.Thread.Sleep(1000);
                        report.User = Context.Current.CurrentUser;                        

                        if (Context.REPORTING)
                        {
                            try
                            {
                                ReportService.LogAction(report);
                            }
                            catch (Exception e)
                            {
                                _log.Error("Unable to log action - " + e.Message);
                            }
                        }
                        else
                        {
                            _log.Debug(string.Format("REPORT: {0}", report.ToXML()));
                        }
                    };
                    Thread thread = new Thread(doReport);
                    thread.Start();
                }
                


        

        /// <summary>
        /// This thread does not mark itself background, and it does nothing when Context.REPORTING
        /// is off. Otherwise it polls each second until the current user has an email, instead of
        /// checking AccountReady.
        /// </summary>
        public static void ReportUsage()
        {
            ThreadStart doReport = delegate
            {
                if (Context.REPORTING)
                {
                    try
                    {
                        // CurrentUser is dereferenced on every poll, so an exception here, for
                        // example from a null user, ends the wait and is logged by the catch
                        // below.
                        while (Context.Current.CurrentUser.Email == null)
                        {
                            System.Threading.Thread.Sleep(1000);
                        }
                        // PostPerformances receives the user object itself rather than a report;
                        // ReportService decides what is sent.
                        ReportService.PostPerformances(Context.Current.CurrentUser);
                    }
                    catch (Exception e)
                    {
                        _log.Error(String.Format("Reporting usage error - {0}", e.Message));
                    }
                }
            };
            Thread thread = new Thread(doReport);
            thread.Start();
        }

        /// <summary>
        /// Runs whether or not Context.REPORTING is set, and does not wait for the account. Its
        /// thread also stays foreground.
        /// </summary>
        public static void ReportErrors()
        {
            ThreadStart doReport = delegate
            {
                string logLocation = ConfigurationManager.AppSettings.Get("LogFileLocation");
                // The endpoint is the service root setting and the error path setting, joined with
                // no separator added.
                string webservice = ConfigurationManager.AppSettings.Get("URL_ServiceRoot") + ConfigurationManager.AppSettings.Get("URL_EndPoint_Error");

                // File.Exists is false for a missing setting as well as a missing file, and either
                // case ends the thread here with an error entry.
                if (!File.Exists(logLocation))
                {
                    _log.Error("Log file does not exist in the location provided by App.config");
                    return;
                }

                StringBuilder sb = new StringBuilder();
                string errorLines = string.Empty;

                try
                {
                    // FileShare.ReadWrite lets the file be opened while the logger still holds it
                    // for writing. Disposing the StreamReader also closes this stream.
                    var fs = File.Open(logLocation, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    using (var sr = new StreamReader(fs))
                    {
                        string line;
                        while ((line = sr.ReadLine()) != null)
                        {
                            // Keeps only lines that begin with the exact, case-sensitive prefix
                            // ERROR; all other lines are skipped.
                            if (line.StartsWith("ERROR"))
                            {
                                sb.AppendLine(line);
                            }
                        }
                        // Assigned only after the whole file has been read, so errorLines stays
                        // empty if reading fails partway.
                        errorLines = sb.ToString();
                    }
                }
                catch (Exception)
                {
                    _log.Error("Could not open log file for reading");
                }

                // Nothing is posted when the log has no ERROR lines or could not be read.
                if (!string.IsNullOrEmpty(errorLines))
                {
                    ErrorReport report = new ErrorReport();
                    report.Errors = errorLines;
                    // The user is taken as it stands, without the AccountReady wait the other
                    // reporters use.
                    report.User = Context.Current.CurrentUser;
                    // The WebResponse returned by Post is not used here.
                    Post(report.ToXML(), webservice);
                }
            };
            Thread thread = new Thread(doReport);
            thread.Start();
        }

        /// <summary>
        /// Turns each installed product into a beacon entry on a single PluginsInstalledReport,
        /// then follows the usual wait, stamp and send flow.
        /// </summary>
        public static void ReportInstalledPlugins(List<InstalledProduct> installProducts)
        {
            ThreadStart doReport = delegate
           {
               System.Threading.Thread.CurrentThread.IsBackground = true;
               List<InstalledProduct> prods = installProducts;

               PluginsInstalledReport report = new PluginsInstalledReport();   
               foreach(InstalledProduct product in prods)
               {
                   BeaconEntryDetails details = new BeaconEntryDetails
                   {
                       Description = product.Description,
                       Path = product.Path,
                       Version =  product.Version                       
                   };
                   // An architecture string of exactly 32 maps to x86; any other value, including
                   // 64 or null, maps to x64.
                   BeaconEntry entry = new BeaconEntry
                   {
                       Architecture = (product.Architecture == "32" ? ArchitectureTypes.x86 : ArchitectureTypes.x64),
                       Guid = product.GUID,
                       Details = details
                   };  
                   // One entry per product, in list order; an empty list still produces a report
                   // with no entries, which is logged or sent.
                   report.BeaconEntries.Add(entry); 
               }

               // make sure that we have a valid user account
                while (!Context.Current.AccountReady()) System.Threading.Thread.Sleep(1000);
                report.User = Context.Current.CurrentUser;

                if (Context.REPORTING)
                {
                    try
                    {
                        ReportService.LogAction(report);
                    }
                    catch (Exception e)
                    {
                        _log.Error("Unable to log action - " + e.Message);
                    }
                }
                else
                {
                    _log.Debug(string.Format("REPORT: {0}", report.ToXML()));
                }
           };
            Thread thread = new Thread(doReport);
            thread.Start();
        }
        public static void ReportViewport(string guid, ViewportReport.ViewportActionEnum action)
        {
            // Logged on the calling thread before the worker starts, so this entry appears even
            // while the report is still waiting for the account.
            _log.Info(string.Format("VIEWPORT ACTION TO REPORT: {0} {1}", action.ToString(), guid));
            
            ThreadStart doReport = delegate
            {
                System.Threading.Thread.CurrentThread.IsBackground = true;
                // create report
                ViewportReport report = new ViewportReport();
                // The report pairs the content guid with the viewport action enum value passed in.
                report.ContentGuid = guid;
                report.ViewportAction = action;

                // make sure that we have a valid user account
                while (!Context.Current.AccountReady()) System.Threading.Thread.Sleep(1000);
                report.User = Context.Current.CurrentUser;


                if (Context.REPORTING)
                {
                    try
                    {
                        ReportService.LogAction(report);
                    }
                    catch (Spring.Data.UncategorizedAdoException ee)
                    {
                        _log.Error("Unable to log action - " + ee.Message);
                    }
                    catch (Exception e)
                    {
                        _log.Error("Unable to log action - " + e.Message);
                    }
                }
                else
                {
                    _log.Debug(string.Format("REPORT: {0}", report.ToXML()));
                }
            };

            Thread thread = new Thread(doReport);
            thread.Start();
        }
        /// <summary>
        /// Follows the ReportViewport flow for a creation-UI action, with no content guid.
        /// </summary>
        public static void ReportCreationUI(CreationUIReport.CreationActionEnum action)
        {
            _log.Info(string.Format("CREATION ACTION TO REPORT: {0} ", action.ToString()));
            ThreadStart doReport = delegate
            {
                System.Threading.Thread.CurrentThread.IsBackground = true;
                // create report
                CreationUIReport report = new CreationUIReport();
                report.CreationAction = action;

                // make sure that we have a valid user account
                while (!Context.Current.AccountReady()) System.Threading.Thread.Sleep(1000);
                report.User = Context.Current.CurrentUser;


                if (Context.REPORTING)
                {
                    try
                    {
                        ReportService.LogAction(report);
                    }
                    catch (Spring.Data.UncategorizedAdoException ee)
                    {
                        _log.Error("Unable to log action - " + ee.Message);
                    }
                    catch (Exception e)
                    {
                        _log.Error("Unable to log action - " + e.Message);
                    }
                }
                else
                {
                    _log.Debug(string.Format("REPORT: {0}", report.ToXML()));
                }
            };
            Thread thread = new Thread(doReport);
            thread.Start();
        }

        /// <summary>
        /// count defaults to 0 and is reported unchanged, including zero.
        /// </summary>
        public static void ReportEntourageWorkshopAction(EntourageWorkshopReport.EntorageWorkshopAction action, int count = 0)
        {
            _log.Info(string.Format("ENTOURAGE WORKSHOP ACTION TO REPORT: {0} {1}", action.ToString(), count));
            ThreadStart doReport = delegate
            {
                System.Threading.Thread.CurrentThread.IsBackground = true;
                // make sure that we have a valid user account
                while (!Context.Current.AccountReady()) System.Threading.Thread.Sleep(1000);
                // Here the wait comes before the report is built, and the user is set in the
                // object initializer once the account is ready.
                EntourageWorkshopReport report = new EntourageWorkshopReport()
                {  
                    // create report
                    Action = action,
                    Count = count,
                    User = Context.Current.CurrentUser
                } ;
                
                if (Context.REPORTING)
                {
                    try
                    {
                        ReportService.LogAction(report);
                    }
                    catch (Spring.Data.UncategorizedAdoException ee)
                    {
                        _log.Error("Unable to log action - " + ee.Message);
                    }
                    catch (Exception e)
                    {
                        _log.Error("Unable to log action - " + e.Message);
                    }
                }
                else
                {
                    _log.Debug(string.Format("REPORT: {0}", report.ToXML()));
                }
            };
            Thread thread = new Thread(doReport);
            thread.Start();
        }

        /// <summary>
        /// Follows the same flow for a tag-editor action; only the action value is recorded.
        /// </summary>
        public static void ReportTagUI(TagUIReport.TagActionEnum action)
        {
            _log.Info(string.Format("TAG EDITOR ACTION TO REPORT: {0} ", action.ToString()));
            ThreadStart doReport = delegate
            {
                System.Threading.Thread.CurrentThread.IsBackground = true;
                // create report
                TagUIReport report = new TagUIReport();
                report.TagAction = action;

                // make sure that we have a valid user account
                while (!Context.Current.AccountReady()) System.Threading.Thread.Sleep(1000);
                report.User = Context.Current.CurrentUser;


                if (Context.REPORTING)
                {
                    try
                    {
                        ReportService.LogAction(report);
                    }
                    catch (Spring.Data.UncategorizedAdoException ee)
                    {
                        _log.Error("Unable to log action - " + ee.Message);
                    }
                    catch (Exception e)
                    {
                        _log.Error("Unable to log action - " + e.Message);
                    }
                }
                else
                {
                    _log.Debug(string.Format("REPORT: {0}", report.ToXML()));
                }
            };
            Thread thread = new Thread(doReport);
            thread.Start();
        }
       

        /// <summary>
        /// Sends data as a text/xml POST body to uri and returns the response. It returns null when
        /// creating the request, writing or receiving fails, and logs the error instead of
        /// throwing. A non-null response is returned undisposed, so the caller owns it.
        /// </summary>
        public static WebResponse Post(string data, string uri)
        {
            WebRequest httpReq;
            WebResponse httpRes = null;

            try
            {
                httpReq = WebRequest.Create(uri);
                httpReq.Method = "POST";
                httpReq.ContentType = "text/xml";
                // Every request carries the machine-information headers; they are merged into the
                // request's own header collection.
                NameValueCollection headers = GetMachineInfoHeaders();
                if (headers != null && headers.Count > 0)
                {
                    if (httpReq.Headers == null)
                    {
                        httpReq.Headers = new WebHeaderCollection();
                    }
                    httpReq.Headers.Add(headers);
                }
                // WriteLine adds a newline after data. Closing the writer closes the request
                // stream, and that has to happen before GetResponse sends the request and waits
                // for the reply.
                StreamWriter writer = new StreamWriter(httpReq.GetRequestStream());
                writer.WriteLine(data);
                writer.Close();
                // An HTTP error status surfaces as a WebException, so it lands in the first catch
                // and null is returned.
                httpRes = httpReq.GetResponse();
            }
            catch (WebException wex)
            {
                _log.Error("Post error - " + wex.Message);
            }
            catch (Exception e)
            {
                _log.Error("Post error - " + e.Message);
            }

            return httpRes;
        }

        /// <summary>
        /// Builds the header set for Post. The cu and ck values come from the WEBSERVICE_user and
        /// WEBSERVICE_key app settings. The rest come from MachineInformation: MAC address, machine
        /// name, internal and external IP, and OS description.
        /// </summary>
        private static NameValueCollection GetMachineInfoHeaders()
        {
            MachineInformation mInfo = MachineInformation.GetMachineInfo();
            NameValueCollection nvc = new NameValueCollection();
            nvc["cu"] = ConfigurationManager.AppSettings.Get("WEBSERVICE_user");
            nvc["ck"] = ConfigurationManager.AppSettings.Get("WEBSERVICE_key");
            nvc["mac"] = mInfo.MacAddress;
            nvc["machine_name"] = mInfo.MachineName;
            nvc["local_ipaddress"] = mInfo.InternalIp;
            nvc["ipaddress"] = mInfo.ExternalIp;
            nvc["os_description"] = mInfo.OperatingSystem;
            // AssemblyName.ToString gives the entry assembly's full display name, with name,
            // version, culture and public key token, not just the version.
            nvc["application_version"] = System.Reflection.Assembly.GetEntryAssembly().GetName().ToString();
            return nvc;
        }
    }
}
