/*
 * Decides which stored client application records match software present on the local machine by
 * probing HKEY_LOCAL_MACHINE through the WinUtil registry wrapper. GetAllClientStatuses loads
 * every record through the inherited GetAll and keeps those IsInstalled accepts. IsInstalled picks
 * the 64-bit or 32-bit registry view from the record's Architecture and walks
 * Software\Provider\Application\Version through IsInstalledHelper. Only when that walk fails does
 * it scan the Uninstall key names for the record's GUID prefix and suffix. GetAllSubentries stands
 * apart: it lists subkey names under HKEY_CURRENT_USER\Software through Microsoft.Win32.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalviRa.Elements.Hydrogen.Dao;
using ZalviRa.Elements.Hydrogen.Domain;
using Common.Logging;
using Microsoft.Win32;
using System.Diagnostics;
using ZalviRa.Elements.Hydrogen.Helpers.WinUtil;
using ZalviRa.Elements.Hydrogen.Service;
using Spring.Transaction.Interceptor;


namespace ZalviRa.Elements.Hydrogen.Service
{
    public class RegistryService : Service<ClientApplications, int>, IRegistryService
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(RegistryService));

        #region Registry Functions: Dao Setter and Getter

        /// <summary>
        /// Typed view of the Dao held by the Service base class. Setting it replaces that shared
        /// Dao, and the getter yields null if the Dao is not an IClientApplicationDao.
        /// </summary>
        public IClientApplicationDao ClientApplicationDao
        {
            get { return Dao as IClientApplicationDao; }
            set { Dao = value; }
        }
        #endregion


        /// <summary>
        /// Returns null when GetAll's result is null or is not a List&lt;ClientApplications&gt;,
        /// because the as cast then fails. Otherwise it returns a new list of the records
        /// IsInstalled accepts, in their original order, which is empty if none match.
        /// </summary>
        [TransactionAttribute(ReadOnly = true)]
        public  List<ClientApplications> GetAllClientStatuses()
        {
            List<ClientApplications> allApps = null;
            
                allApps = GetAll() as List<ClientApplications>;
                if (allApps == null)
                {
                    return null;
                }

                List<ClientApplications> finalAppList = new List<ClientApplications>();
                bool isInstall;
                foreach (ClientApplications c in allApps)
                {
                    isInstall = IsInstalled(c);
                    if(isInstall)
                    {
                        finalAppList.Add(c);
                    }
                }

                return finalAppList;
        }

        public bool IsInstalled(ClientApplications app)
        {
            bool finalBool = false;
            ZalviRa.Elements.Hydrogen.Helpers.WinUtil.RegistryKey specificRootKey = null;


            #region Only check Specific Application
            // An Architecture containing "64" anywhere, such as "x64", picks the 64-bit view, and
            // any other non-null value picks only the 32-bit view. A null Architecture probes both
            // views below.
            if (app.Architecture != null)
            {
                if (app.Architecture.Value.Contains("64"))
                {
                    specificRootKey = ZalviRa.Elements.Hydrogen.Helpers.WinUtil.RegistryKey.OpenBaseKey(ZalviRa.Elements.Hydrogen.Helpers.WinUtil.RegistryHive.LocalMachine, ZalviRa.Elements.Hydrogen.Helpers.WinUtil.RegistryView.Registry64);
                }
                else
                {
                    specificRootKey = ZalviRa.Elements.Hydrogen.Helpers.WinUtil.RegistryKey.OpenBaseKey(ZalviRa.Elements.Hydrogen.Helpers.WinUtil.RegistryHive.LocalMachine, ZalviRa.Elements.Hydrogen.Helpers.WinUtil.RegistryView.Registry32);
                }
                finalBool = this.IsInstalledHelper(app, specificRootKey);
            }
            #endregion

            #region Check Both x86 and x64
            else
            {
                specificRootKey = ZalviRa.Elements.Hydrogen.Helpers.WinUtil.RegistryKey.OpenBaseKey(ZalviRa.Elements.Hydrogen.Helpers.WinUtil.RegistryHive.LocalMachine, ZalviRa.Elements.Hydrogen.Helpers.WinUtil.RegistryView.Registry64);
                bool x64 = this.IsInstalledHelper(app, specificRootKey);

                specificRootKey = ZalviRa.Elements.Hydrogen.Helpers.WinUtil.RegistryKey.OpenBaseKey(ZalviRa.Elements.Hydrogen.Helpers.WinUtil.RegistryHive.LocalMachine, ZalviRa.Elements.Hydrogen.Helpers.WinUtil.RegistryView.Registry32);
                bool x32 = this.IsInstalledHelper(app, specificRootKey);

                // Both views are probed even when the 64-bit one already matched, and the result
                // is their logical OR.
                finalBool = x64 ? true : x32;
            }
            #endregion

            // IF the Application was not installed by Registry, then it might have been installed with an uninstall message.
            if (!finalBool)
            {
                // The fallback runs for every record the key walk rejects, including
                // null-Architecture records, which that method checks in the 32-bit view only.
                finalBool = this.IsInstalled_ByUninstallEntry(app);
            }
            else
            {
                log.Debug(String.Format("APPLICATION DETECTED: {0}. FOUND BY Registry Key (HKEY_Local_Machine)", app.Application + " " + app.Version));
            }
            return finalBool;
        }

        public bool IsInstalled_ByUninstallEntry(ClientApplications app)
        {
            // Both GUID fragments must be present, so a record lacking either can only be detected
            // by the provider key walk.
            if (String.IsNullOrEmpty(app.UninstallGuid_prefix) || String.IsNullOrEmpty(app.UninstallGuid_suffix))
            {
                return false;
            }
            ZalviRa.Elements.Hydrogen.Helpers.WinUtil.RegistryKey rootKey = null;
            string[] subKeys = null;


            if (app.Architecture != null && app.Architecture.Value.Contains("64"))
            {
                rootKey = ZalviRa.Elements.Hydrogen.Helpers.WinUtil.RegistryKey.OpenBaseKey(ZalviRa.Elements.Hydrogen.Helpers.WinUtil.RegistryHive.LocalMachine, ZalviRa.Elements.Hydrogen.Helpers.WinUtil.RegistryView.Registry64);
            }
            else
            {
                rootKey = ZalviRa.Elements.Hydrogen.Helpers.WinUtil.RegistryKey.OpenBaseKey(ZalviRa.Elements.Hydrogen.Helpers.WinUtil.RegistryHive.LocalMachine, ZalviRa.Elements.Hydrogen.Helpers.WinUtil.RegistryView.Registry32);
            }


            if (rootKey == null || app == null) { return false; }

            rootKey = rootKey.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\");
            if (rootKey == null) { return false; }

            // The names are copied out before the key is disposed, so the loop below needs no open
            // handle.
            subKeys = rootKey.GetSubKeyNames();
            rootKey.Dispose();
            if (subKeys == null) { return false; }

            foreach (string subKey in subKeys)
            {
                // A match needs both fragments somewhere in the same key name, in any position:
                // prefix "{AB" and suffix "9}" both occur in "{AB12-9}". The first matching name
                // ends the search with true.
                if (subKey.Contains(app.UninstallGuid_suffix) && subKey.Contains(app.UninstallGuid_prefix))
                {
                    log.Debug(string.Format("APPLICATION DETECTED: {0}. FOUND BY uninstall key", app.Application + " " + app.Version + " " + (app.Architecture != null ? app.Architecture.Value : null)));
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Walks Software\{Provider}\{Application} under rootKey, and one more level when Version
        /// is set. A null rootKey or app, or an empty Provider or Application, gives false. Any
        /// exception during the walk is logged and also yields false.
        /// </summary>
        public bool IsInstalledHelper(ClientApplications app, ZalviRa.Elements.Hydrogen.Helpers.WinUtil.RegistryKey rootKey)
        {
            // Checks to see if there are any keys that exist. Check for full,partial and none for values. If none, don't check.
            if (rootKey == null || app == null || string.IsNullOrEmpty(app.Provider)) { return false; }

            bool finalBool = false;
            string[] registrySubkeys = null;
            try
            {
                rootKey = rootKey.OpenSubKey("Software\\" + app.Provider);  //Provider
                if (rootKey == null || String.IsNullOrEmpty(app.Application)) { return false; } //Application

                registrySubkeys = rootKey.GetSubKeyNames();
                if (registrySubkeys != null && registrySubkeys.Length > 0)
                {
                    // Exact, case-sensitive comparison against the enumerated names through Linq's
                    // Contains, done before the key is opened.
                    if (registrySubkeys.Contains(app.Application))  // this is the subkey for application
                    {
                        registrySubkeys = null;
                        rootKey = rootKey.OpenSubKey(app.Application);

                        // An empty Version accepts the record as soon as the Application key
                        // opens.
                        if (rootKey == null) { return false; }
                        else if (String.IsNullOrEmpty(app.Version))  // only check for subkey until this spot if there isn't a version to check
                        { return true; }

                        registrySubkeys = rootKey.GetSubKeyNames();
                        // If the Application key has any subkeys, Version must name one of them,
                        // and a null from OpenSubKey gives false. Only a key with no subkeys is
                        // checked for a value named after Version instead: Version "2.0" passes
                        // when the key holds a value named "2.0".
                        if (registrySubkeys != null && registrySubkeys.Length > 0)
                        {
                            registrySubkeys = null;
                            rootKey = rootKey.OpenSubKey(app.Version);
                            if (rootKey == null) { return false; }
                            else { finalBool = true; }
                        }
                        else if (rootKey.GetValue(app.Version) != null)
                        {
                            finalBool = true;
                        }
                    }
                }
            }
            catch (NullReferenceException ex)
            {
                log.Error("NULL REFERENCE trying to detect application in registry: " + app.Application +" - "+ ex.ToString());
            }
            catch (Exception ex)
            {
                log.Error("Error trying to detect application in registry: " + app.Application + " - " + ex.ToString());
            }

            return finalBool;
        }

        /// <summary>
        /// Reads HKEY_CURRENT_USER in the process's default registry view, not through the wrapper
        /// used above. Returns null when Software\_key does not exist, and otherwise the names of
        /// its immediate subkeys, which may be an empty array.
        /// </summary>
        public string[] GetAllSubentries(string _key)
        {
            string[] registrySubkeys = null;

            Microsoft.Win32.RegistryKey rootKey;

            string registryPath = "Software\\" + _key;

            rootKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(registryPath);

            if (rootKey == null)
            {
                return null;
            }

            registrySubkeys = rootKey.GetSubKeyNames();


            return registrySubkeys;
        }
    }


}
