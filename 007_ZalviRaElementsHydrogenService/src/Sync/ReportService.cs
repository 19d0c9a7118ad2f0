using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Web;
using ZalviRa.Elements.Hydrogen.Dao.Sync;
using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Elements.Hydrogen.Domain.Sync;
using ZalviRa.Elements.Hydrogen.Service.Web;
using Common.Logging;
using Spring.Transaction.Interceptor;

namespace ZalviRa.Elements.Hydrogen.Service.Sync
{
    /// <summary>
    /// Stores activity reports locally and uploads unsent ones to the server in batches kept under
    /// the size limit.
    /// </summary>
    public class ReportService : IReportService
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(ReportService));

        private IReportDao reportDao;

        public IReportDao ReportDao
        {
            get { return reportDao; }
            set { reportDao = value; }
        }

        #region usefull
        /// <summary>
        /// Message Handling
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        [TransactionAttribute(ReadOnly = true)]
        public AReportable2 GetAReportable(int i)
        {
            return reportDao.GetAReportable(i);
        }

        [TransactionAttribute(ReadOnly = true)]
        public Report GetReport(int i)
        {
            return reportDao.GetReport(i);
        }

        /// <summary>
        /// Wraps the given reports in one Report for serialization only; nothing is saved here.
        /// </summary>
        [TransactionAttribute(ReadOnly = true)]
        private Report CreateReportFromList(List<Report> reportsToInclude, Accounts currentUser)
        {
            Report newReport = new Report();
            newReport.User = currentUser;

            CollectionOfReports reports = new CollectionOfReports();
            reports.CollectionOfReportableObjects = reportsToInclude;
            newReport.SetReportableObject(reports);

            return newReport;
        }
        #endregion

        /// <summary>
        /// Allow the caller to detect how many reports of potential content has been made.
        /// </summary>
        /// <returns>If zero the user has yet to talk to the Hydrogen server</returns>
        [TransactionAttribute(ReadOnly = true)]
        public bool HasReportedPotentialContent(Accounts account)
        {

            IList<Report> set = reportDao.GetPotentialContent(account);

            if (set == null || set.Count == 0)
            {
                return false;
            }

            return true;
        }

        [TransactionAttribute]
        public int LogAction(AReportable2 reportable)
        {
            
            int result = 0;
            try
            {
                // A collection is never saved as itself; each inner report is saved separately,
                // and only the id from the last save is returned.
                if (reportable is CollectionOfReports)
                {
                    // We need to unwrap the collection and log each report separately!
                    CollectionOfReports reports = (CollectionOfReports)reportable;
                    //Mantis 1347
                    if (reports != null)
                    {
                        VerifyReport(ref reports);
                        for (int i = 0; i < reports.CollectionOfReportableObjects.Count; i++)
                        {
                            result = reportDao.Save(reports.CollectionOfReportableObjects[i]);
                        }
                    }
                }
                else
                {
                    // We need to wrap the reportable up into a report
                    Report wrapper = new Report();
                    wrapper.User = reportable.User;
                    // Timestamps are FILETIME ticks; zero or negative means unset and is replaced
                    // with the current UTC time.
                    wrapper.Timestamp = (reportable.Timestamp <= 0 ? DateTime.UtcNow.ToFileTime() : reportable.Timestamp);
                    wrapper.SetReportableObject(reportable);
                    VerifyReport(ref wrapper);

                    result = reportDao.Save(wrapper);

                }
            }
            catch (Exception e)
            {
                log.Error("Transaction error - " + e.Message);
                // The exception is rethrown so the transaction interceptor can roll back.
                throw;
            }
            // We're done.
            return result;
        }

        [TransactionAttribute]
        public int LogAction(Report report)
        {
            int result = 0;
            // We need to unwrap the reportable

            AReportable2 reportable = report.GetReportableObject();
            // A report with no reportable payload is silently skipped and 0 is returned.
            if (reportable != null)
            {
                if (reportable is CollectionOfReports)
                {
                    // We need to unwrap the collection and log each report separately!
                    CollectionOfReports reports = reportable as CollectionOfReports;
                    if (reports != null)
                    {
                        VerifyReport(ref reports);
                        for (int i = 0; i < reports.CollectionOfReportableObjects.Count; i++)
                        {
                            // Inner reports take the outer report's user, overriding whatever they
                            // carried.
                            reports.CollectionOfReportableObjects[i].User = report.User;
                            result = reportDao.Save(reports.CollectionOfReportableObjects[i]);
                        }
                    }
                }
                else
                {
                    result = reportDao.Save(report);
                }
            }
            // We're done.
            return result;
        }

        [TransactionAttribute(ReadOnly = true)]
        public IList<Report> GetAll(string typestring)
        {
            IList<Report> setOfReports = reportDao.GetAll(typestring);
            return setOfReports;
        }

        [TransactionAttribute(ReadOnly = true)]
        public IList<Report> GetRecent(int count, string typestring)
        {
            IList<Report> setOfReports = reportDao.GetRecentErrors(count, typestring);
            return setOfReports;
        }

        #region Posting Reports Up

        /// <summary>
        /// Posts all performances who have not yet been reported in Reports table
        /// </summary>
        /// <param name="currentUser"></param>
        [TransactionAttribute]
        public void PostPerformances(Accounts currentUser)
        {
            // Lowers the calling thread's priority and never restores it afterwards.
            Thread thisThread = Thread.CurrentThread;
            thisThread.Priority = ThreadPriority.Lowest;
            //get the top 200 (if there are more than 200, we will do this again after it is done)

            List<Report> unreported = null;
            try
            {
                unreported = reportDao.GetNextUnreportedPerformances();
                // Loops until the DAO returns an empty batch; each batch is marked reported before
                // the next fetch, which is how the loop advances. A failed send or update ends the run.
                while (unreported.Count != 0)
                {
                    List<string> xmlList = GenerateXMLReports(unreported, currentUser);
                    bool allSent = true;
                    foreach (string xml in xmlList)
                    {
                        // A failed send leaves the batch unreported so it is retried on a later run.
                        if (!SendData(currentUser.MothershipId, xml))
                        {
                            log.Error("Failed to send report to server.");
                            allSent = false;
                            break;
                        }
                    }
                    if (!allSent)
                    {
                        break;
                    }
                    bool updateFailed = false;
                    // Now mark them as reported.
                    log.Info("Reported successfully!");
                    foreach (Report r in unreported)
                    {
                        try
                        {

                            r.IsReported = true;
                            // Each update is caught separately so one failure does not stop the
                            // others from being marked.
                            reportDao.Update(r);
                        }
                        catch (Exception e)
                        {
                            log.Error("Error updating reports as REPORTED - " + e.Message);
                            updateFailed = true;
                        }
                    }
                    if (updateFailed)
                    {
                        break;
                    }
                    //get the next set
                    unreported = reportDao.GetNextUnreportedPerformances();
                }
            }
            catch (Exception e)
            {
                // Any fetch error ends the whole upload run, and it is only logged.
                log.Error("Error getting unreported reports - " + e.ToString());
            }
        }

        /// <summary>
        /// Serializes the reports, splitting them up when the result is too large.
        /// </summary>
        /// <param name="setOfUnreported"></param>
        /// <returns>A collection of XML reports</returns>
        private List<string> GenerateXMLReports(List<Report> setOfUnreported, Accounts currentUser)
        {
            // Serializes the whole set at once and halves it recursively while the XML stays over
            // the size limit.
            Report singleReportWithAllPerformancesAttached = CreateReportFromList(setOfUnreported, currentUser);

            string xml_report = singleReportWithAllPerformancesAttached.ToXML();
            //Sending up too large of a report causes a "referenced memory violation crash".  2MB limit.
            if (xml_report.Length < 2000000) // Under 2 MB
            {

                return new List<string> { xml_report };
            }

            // If too large we need to split the reports up and send them seperately.
            if (setOfUnreported.Count > 1)
            {
                // We go recursive en mass!
                int middle = setOfUnreported.Count / 2;
                List<string> firstHalf = GenerateXMLReports(setOfUnreported.GetRange(0, middle), currentUser);
                List<string> secondBatch = GenerateXMLReports(setOfUnreported.GetRange(middle, setOfUnreported.Count - middle), currentUser);
                firstHalf.AddRange(secondBatch);
                return firstHalf;
            }
            // Whoa! There's a single extremely large report! Don't send this up! Log the error and dissipate it!
            if (setOfUnreported.Count == 1)
            {
                try
                {
                    var errorReport = new ErrorReport();
                    // Substring(0, 20000) is safe here because this path needs more than 2,000,000
                    // characters.
                    errorReport.Errors = "A Report object is larger than 2 MB and will not be sent to Helium\nA portion of the offending object: \n" + xml_report.Substring(0, 20000);
                    errorReport.User = currentUser;
                    this.LogAction(errorReport);
                }
                catch (Exception e)
                {
                    log.Error("Error marking report as too large, Reports.ID = " + setOfUnreported[0].Id + " Exception: " + e.Message);
                }
            }
            // Also reached for an empty input list that is still over the limit.
            return new List<string>();
        }

        /// <summary>
        /// Sends a serialized report up to the server
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="report_xml"></param>
        /// <returns></returns>
        private static bool SendData(int userId, string report_xml)
        {
            Web.ReportService rs = new Web.ReportService();

            bool result = false;
            Response response = null;
            try
            {
                // Only Status 1 counts as success; a null response or any other status returns
                // false.
                response = rs.SendReports(userId, report_xml);
                if (response != null && response.Status == 1)
                {
                    result = true;
                }
                else if (response != null)
                {
                    log.Debug("Response from attempting to send up reports: " + response.Message);
                }
            }
            catch (Exception e)
            {
                log.Error("Error sending reports up", e);
            }
            return result;
        }

        #endregion

        #region Utilities
        /// <summary>
        /// receive data from file
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        private static string GetTextFromXMLFile(string file)
        {
            // Reads the whole file into memory.
            StreamReader read = new StreamReader(file);
            string data = read.ReadToEnd();
            read.Close();
            return data;
        }
        /// <summary>
        /// recieve data from stream
        /// </summary>
        /// <param name="xmlStream"></param>
        /// <returns></returns>
        private static string GetTextFromXMLStream(Stream xmlStream)
        {
            StreamReader read = new StreamReader(xmlStream);
            string data = read.ReadToEnd();
            read.Close();
            return data;
        }
        /// <summary>
        /// Gathers standard info for headers
        /// </summary>
        /// <returns></returns>
        private static Hashtable GetMachineInfoHeaders()
        {
            MachineInformation mInfo = MachineInformation.GetMachineInfo();

            Hashtable headers = new Hashtable();

            headers["cu"] = ConfigurationManager.AppSettings.Get("WEBSERVICE_user"); // username for logging into helium as third party
            headers["ck"] = ConfigurationManager.AppSettings.Get("WEBSERVICE_key"); // key for authentication of data
            headers["mac"] = mInfo.MacAddress; // MAC address identifier of machine
            headers["machine_name"] = mInfo.MachineName; // machine name
            headers["local_ipaddress"] = mInfo.InternalIp; // Local IP of machine
            headers["ipaddress"] = mInfo.ExternalIp; // Global IP of machine
            headers["os_description"] = mInfo.OperatingSystem; // OS on the machine
            // Sends the full assembly display name, not only the version number.
            headers["application_version"] = Assembly.GetEntryAssembly().GetName().ToString(); // version of copy.  Needs to be standardized.

            return headers;

        }
        #endregion

        #region Check Timestamps

        public void VerifyReport(ref Report report)
        {
            report.Timestamp = (report.Timestamp <= 0 ? DateTime.UtcNow.ToFileTime() : report.Timestamp);
        }

        /// <summary>
        /// The same rule as for a single report: fill unset timestamps of every inner report with
        /// the current UTC time.
        /// </summary>
        public void VerifyReport(ref CollectionOfReports reports)
        {
            for (int i=0; i < reports.CollectionOfReportableObjects.Count; i++)
            {
                reports.CollectionOfReportableObjects[i].Timestamp = (reports.CollectionOfReportableObjects[i].Timestamp <= 0 ? DateTime.UtcNow.ToFileTime() : reports.CollectionOfReportableObjects[i].Timestamp);
            }
        }
        #endregion

        [TransactionAttribute]
        public void UpdateReport(Report report)
        {
            // Make sure it has an underlying reportable object to save

            if (report.GetReportableObject() != null)
            {
                // Check the report for a user and timestamp
                if (report.User == null)
                    report.User = report.GetReportableObject().User;

                VerifyReport(ref report);

                // A user is taken from the payload only when the report has none.
                reportDao.SaveOrUpdateReport(report);
            }
        }

    }
}
