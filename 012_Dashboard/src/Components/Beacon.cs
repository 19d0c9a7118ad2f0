using System;
using System.Collections.Generic;
using System.Threading;
using Common.Logging;
using Dashboard.Helpers;
using ZalviRa.Beacon;
using ZalviRa.Elements.Hydrogen.Domain;

namespace Dashboard.Components
{
    /// <summary>
    /// Asks the update service (ZalviRa.Beacon.Service, appSettings URL_Beacon) which installed
    /// client applications have newer releases.
    /// </summary>
    public class Beacon
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(Beacon));

        public delegate void CheckUpdatesCompleteHandler(List<Update> updates);

        /// <summary>
        /// Raised on a worker thread with one Update per newer release, or with null when the
        /// check failed.
        /// </summary>
        public event CheckUpdatesCompleteHandler CheckUpdatesComplete;

        private List<InstalledProduct> m_installedProducts;

        private Processor m_processor = new Processor();

        public List<InstalledProduct> InstalledProducts
        {
            get { return m_installedProducts; }
        }

        public Processor Processor
        {
            get { return m_processor; }
        }

        /// <summary>
        /// The applications given become the installed products. An empty list (the periodic
        /// check) asks again about the products already known.
        /// </summary>
        public void checkUpdatesAvailableAsync(List<ClientApplications> applications)
        {
            if (applications.Count > 0 || m_installedProducts == null)
            {
                List<InstalledProduct> products = new List<InstalledProduct>();
                foreach (ClientApplications application in applications)
                {
                    string architecture = application.Architecture == null ? string.Empty : application.Architecture.Value;
                    products.Add(new InstalledProduct(application.Guid, application.Version, string.Empty, architecture, true, application.Application));
                }
                m_installedProducts = products;
            }

            List<InstalledProduct> installed = m_installedProducts;
            ThreadPool.QueueUserWorkItem(state => checkUpdatesAvailable(installed));
        }

        /// <summary>
        /// The service answers query n with query-id n, so each release is matched to the product
        /// asked about in that place.
        /// </summary>
        private void checkUpdatesAvailable(List<InstalledProduct> installed)
        {
            List<Update> updates = null;
            try
            {
                UpdateQuery[] queries = installed.ConvertAll(product => new UpdateQuery { GUID = product.GUID, Version = product.Version, Architecture = product.Architecture }).ToArray();
                Service.Query(queries, results =>
                {
                    updates = new List<Update>();
                    foreach (UpdateInfo info in results)
                    {
                        updates.Add(new Update(installed[info.QueryId], info));
                    }
                });
            }
            catch (Exception ex)
            {
                log.Error("Checking for updates failed - " + ex.Message);
            }

            if (CheckUpdatesComplete != null)
            {
                CheckUpdatesComplete(updates);
            }
        }
    }

    /// <summary>
    /// Downloads and installs single updates through PluginDownloaderAndInstaller and reports on
    /// the ones it started.
    /// </summary>
    public class Processor
    {
        public delegate void DownloadProgressChangedHandler(Update update, int progressPercentage);

        public delegate void DownloadCompletedHandler(Update update);

        public event DownloadProgressChangedHandler OnDownloadProgressChanged;

        public event DownloadCompletedHandler OnDownloadCompleted;

        private List<Update> m_started = new List<Update>();

        public Processor()
        {
            PluginDownloaderAndInstaller.DownloadProgressChanged += (sender, e) =>
            {
                Update update = sender.AdditionalData as Update;
                if (OnDownloadProgressChanged != null && m_started.Contains(update))
                {
                    OnDownloadProgressChanged(update, e.ProgressPercentage);
                }
            };
            // Failed and cancelled downloads complete without a sender.
            PluginDownloaderAndInstaller.DownloadDataCompleted += (sender, file, download_guid) =>
            {
                Update update = sender == null ? null : sender.AdditionalData as Update;
                if (m_started.Remove(update) && OnDownloadCompleted != null)
                {
                    OnDownloadCompleted(update);
                }
            };
        }

        public void startProcessing(Update update)
        {
            m_started.Add(update);
            PluginDownloaderAndInstaller.Process(update);
        }
    }
}
