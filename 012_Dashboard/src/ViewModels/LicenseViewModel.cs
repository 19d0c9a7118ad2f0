/*
 * Loads licenses from the admin WCF service and shows them as rows: one row per Unlimited license,
 * and one row per seat for a Subscription license. It also runs the add, remove, transfer and
 * admin-change commands against that service. Every call makes a new proxy wired by
 * AddProxyHandlers, and its completion handler closes the proxy, rebuilds the affected rows
 * through UpdateLicenseAfterCall and sets WindowStatus. m_persistedSelectedItem, captured when an
 * add starts, links the user-validity check to the register or transfer call that follows it.
 * License IDs collected on load feed an activity poll, driven by a one-shot timer that the owner
 * starts with InitializeTimer and stops with DisposeTimer.
 */
namespace Dashboard.ViewModels
{
    using System;
    using System.Windows.Threading;
    using ZalviRa.Elements.Hydrogen.Domain;
    using Common.Logging;
    using Dashboard.Components;
    using Dashboard.Helpers;
    using Dashboard.Models;
    using Dashboard.WCFTesting;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;
    using System.ServiceModel;
    using System.Windows.Input;
    using System.Timers;
    using License = ZalviRa.Elements.Hydrogen.Domain.License;

    /// <summary>
    /// This is the ViewModel for the Admin Window
    /// </summary>
    public class LicenseViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Logger for this class
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// PerformErrorCloseAction restores this text after a service fault has replaced
        /// StatusMessage with its own message.
        /// </summary>
        private static string m_defaultMessage = "We're sorry, but an update error occurred.";
        /// <summary>
        /// Filled once per license in GetLicensesCompleted, whatever the license type, and sent as
        /// a whole to GetLicenseActivityAsync on each timer tick.
        /// </summary>
        private ObservableCollection<int> m_idList = new ObservableCollection<int>();
        private LicenseAdminModel m_selectedItem;
        /// <summary>
        /// Snapshot of SelectedItem taken when an add starts, so the check, transfer and register
        /// handlers all act on that row even if the selection moves while calls are in flight.
        /// </summary>
        private LicenseAdminModel m_persistedSelectedItem;
        private StatusType m_WindowStatus;
        private string m_StatusMessage = m_defaultMessage;
        /// <summary>
        /// One-shot timer; null before InitializeTimer and after DisposeTimer, and that null is
        /// what stops the activity handler from rearming it.
        /// </summary>
        private Timer m_activityCheckTimer;
        /// <summary>
        /// Guards creation, rearming and disposal of the timer, because Elapsed runs on a pool
        /// thread and rearming happens in a service completion handler.
        /// </summary>
        private object m_lock = new object();

        /// <summary>
        /// Default constructor
        /// </summary>
        public LicenseViewModel()
        {
            // Stays Waiting until GetLicensesCompleted sets it to OK or Critical.
            WindowStatus = StatusType.Waiting;
            Licenses = new ObservableCollection<LicenseAdminModel>();
            // Compared with each license owner's ID to decide IsEditable, and passed to every
            // LicenseAdminModel.
            CurrentUser = Context.Current.CurrentUser.MothershipId;

            // Handle wiring up the click events
            AdminClickCommand = new RelayCommand(AdminClickAction, CanClickButtonAndPerformAction);
            // All five commands share CanClickButtonAndPerformAction, which returns true, so none
            // of them is ever disabled by the command itself.
            AddUserCommand = new RelayCommand(PerformAddUserAction, CanClickButtonAndPerformAction);
            RemoveUserCommand = new RelayCommand(PerformRemoveUserAction, CanClickButtonAndPerformAction);
            TransferCommand = new RelayCommand(PerformTransferAction, CanClickButtonAndPerformAction);
            ErrorCloseCommand = new RelayCommand(PerformErrorCloseAction, CanClickButtonAndPerformAction);

            // Make the calls
            var client = WCFProxyHelper.CreateWCFProxy(AddProxyHandlers);
            // The proxy already has every completion handler attached, so the reply arrives in
            // serviceClient_GetLicensesCompleted.
            client.GetLicensesAsync(false);
        }

        public ICommand AdminClickCommand { get; private set; }
        public ICommand AddUserCommand { get; private set; }
        public ICommand RemoveUserCommand { get; private set; }
        public ICommand TransferCommand { get; private set; }
        public ICommand ErrorCloseCommand { get; private set; }
        public ObservableCollection<LicenseAdminModel> Licenses { get; set; }
        public int CurrentUser { get; private set; }

        public LicenseAdminModel SelectedItem
        {
            get
            {
                return m_selectedItem;
            }

            set
            {
                // A null assignment is ignored, so clearing the selection in the view leaves the
                // last row selected and the action handlers keep using it.
                if (value != null)
                {
                    m_selectedItem = value;
                    OnPropertyChanged("SelectedItem");
                }
            }
        }

        public StatusType WindowStatus
        {
            get { return m_WindowStatus; }
            // Raises PropertyChanged only on a real change, so setting the same status twice does
            // not notify the view.
            set { if (m_WindowStatus != value) { m_WindowStatus = value; OnPropertyChanged("WindowStatus"); } }
        }

        public string StatusMessage
        {
            get { return m_StatusMessage; }
            // Same change check as WindowStatus; PerformErrorCloseAction sets this back to
            // m_defaultMessage.
            set { if (m_StatusMessage != value) { m_StatusMessage = value; OnPropertyChanged("StatusMessage"); } }
        }

        #region Add/Remove Proxy Handlers
        /// <summary>
        /// Add event handlers to the specified client
        /// </summary>
        /// <param name="client">WCFIAdminServiceClient client.</param>
        public void AddProxyHandlers(WCFIAdminServiceClient client)
        {
            // Each new proxy gets all six handlers, so whichever async call is then made, its
            // reply lands in the matching handler below; TransferUser swaps out one of them
            // afterwards.
            client.GetLicensesCompleted +=
                new System.EventHandler<GetLicensesCompletedEventArgs>(serviceClient_GetLicensesCompleted);

            client.ChangeAdminCompleted +=
                new System.EventHandler<ChangeAdminCompletedEventArgs>(serviceClient_ChangeAdminCompleted);

            client.CheckValidUserCompleted +=
                new System.EventHandler<CheckValidUserCompletedEventArgs>(client_CheckValidUserCompleted);

            client.RegisterLicenseCompleted +=
                new System.EventHandler<RegisterLicenseCompletedEventArgs>(serviceClient_RegisterLicenseCompleted);

            client.UnRegisterLicenseCompleted +=
                new System.EventHandler<UnRegisterLicenseCompletedEventArgs>(serviceClient_UnRegisterLicenseCompleted);

            client.GetLicenseActivityCompleted +=
                new System.EventHandler<GetLicenseActivityCompletedEventArgs>(serviceClient_GetLicenseActivityCompleted);
        }

        public void InitializeTimer()
        {
            log.Debug("License Activity Check Timer initialized");
            // The null check inside the lock makes repeat calls do nothing while a timer exists.
            lock (m_lock)
            {
                if (m_activityCheckTimer == null)
                {
                    m_activityCheckTimer = new Timer();
                    //  Milleseconds
                    m_activityCheckTimer.Interval = 1000;
                    m_activityCheckTimer.Elapsed += new ElapsedEventHandler(activityCheckTimer_Tick);
                    // With AutoReset off the timer fires once and is rearmed only in the finally
                    // block of serviceClient_GetLicenseActivityCompleted. A tick that sends no
                    // request, because the ID list is empty or the send throws, therefore leaves
                    // the timer stopped.
                    m_activityCheckTimer.AutoReset = false;
                    m_activityCheckTimer.Enabled = true;
                }
            }
        }

        protected void serviceClient_GetLicensesCompleted(object sender, GetLicensesCompletedEventArgs e)
        {
            try
            {
                if (e.Error == null)
                {
                    var result = e.Result;
                    ((WCFIAdminServiceClient)sender).Close();
                    foreach (License license in result)
                    {
                        // Every license ID is recorded for activity polling, including types that
                        // get no row below.
                        m_idList.Add(license.Id);
                        // An Unlimited license becomes a single row listing all of its active
                        // users.
                        if ((LicenseType)license.TypeId == LicenseType.Unlimited)
                        {
                            var licenseModel = new LicenseAdminModel(license, CurrentUser);
                            // Inactive users are left out, and a user is marked IsAdmin when their
                            // ID equals the license administrator's ID.
                            foreach (var user in license.Users.Where(x => x.IsActive))
                            {
                                licenseModel.AVAdminList.Add(new UserListItem
                                {
                                    Id = user.User.Id,
                                    Email = user.User.Email,
                                    IsNewUser = false,
                                    IsAdmin = user.User.Id == licenseModel.AVLicense.Administrator.Id
                                });
                            }
                            // Only the license owner may edit the row.
                            licenseModel.IsEditable = (CurrentUser == licenseModel.AVLicense.Owner.Id);
                            Licenses.Add(licenseModel);
                        }
                        else if ((LicenseType)license.TypeId == LicenseType.Subscription)
                        {
                            // Create a bunch of license models and add them to the Licenses
                            List<LicenseAdminModel> tempList = new List<LicenseAdminModel>();
                            int encodedId = 0;
                            // A Subscription license becomes MaxRegistrationCount rows, one per
                            // seat, each starting with a placeholder entry whose Index is the
                            // encoded ID, a dash and the seat number; with EncodedId 42 and three
                            // seats the indexes are 42-1, 42-2 and 42-3. A count of zero gives no
                            // rows.
                            for (int i = 0; i < license.MaxRegistrationCount; i++)
                            {
                                LicenseAdminModel model = new LicenseAdminModel(license, CurrentUser);
                                // Overwritten on each pass, so the user loop below uses the
                                // encoded ID of the last seat model built.
                                encodedId = model.EncodedId;
                                model.AVAdminList.Add(new UserListItem
                                {
                                    Index = encodedId + "-" + (i + 1),
                                    IsNewUser = true
                                });
                                model.IsEditable = (CurrentUser == model.AVLicense.Owner.Id);
                                tempList.Add(model);
                            }
                            
                            // Add existing users to the object they belong to
                            int tempListIndex = 0;
                            // Active users fill the seats in order, from seat 1 upward, each
                            // replacing that seat's placeholder at position 0 and taking the same
                            // Index. If there are more active users than seats, tempList is
                            // indexed past its end and the exception goes to the catch below.
                            foreach (var user in license.Users.Where(x => x.IsActive))
                            {
                                UserListItem userItem = new UserListItem
                                    {
                                        Id = user.User.Id,
                                        Email = user.User.Email,
                                        IsNewUser = false,
                                        Index = encodedId + "-" + (tempListIndex + 1),
                                        IsAdmin = user.User.Id == tempList[tempListIndex].AVLicense.Administrator.Id
                                    };
                                //    Add the user to the model at the front of the collection
                                tempList[tempListIndex].AVAdminList[0] = userItem;
                                // Seats left over after the users run out keep their placeholder
                                // as a new-user entry.
                                tempListIndex++;
                            }

                            // Add tempList to the Licenses collection
                            foreach (LicenseAdminModel licenseModel in tempList)
                            {
                                // Seat rows are added only after all users are placed, so the view
                                // never shows a partly filled set.
                                Licenses.Add(licenseModel);
                            }
                        }
                    }

                    // OK is set only after every license in the result has been turned into rows.
                    WindowStatus = StatusType.OK;
                }
                else
                {
                    // A service error marks the window Critical before the shared handler logs and
                    // reports it.
                    WindowStatus = StatusType.Critical;
                    WCFProxyHelper.WCFErrorHandler(sender, e, log);
                }
            }
            catch (Exception ex)
            {
                // An exception while building rows goes to the generic handler and leaves
                // WindowStatus as Waiting.
                WCFProxyHelper.WCFGenericErrorHandler(sender, ex, log);
            }
        }

        private void activityCheckTimer_Tick(object sender, ElapsedEventArgs e)
        {
            try
            {
                // Nothing is sent before the license load has recorded IDs, or when the user has
                // no licenses.
                if (m_idList.Count > 0)
                {
                    CheckActivity(m_idList);
                }
            }
            catch (Exception)
            {
                log.Debug("An error occurred checking administrative license activity");
            }
        }

        private void CheckActivity(ObservableCollection<int> idList)
        {
            // Each poll uses a new proxy, and the activity handler closes it.
            var client = WCFProxyHelper.CreateWCFProxy(AddProxyHandlers);
            client.GetLicenseActivityAsync(idList);
        }

        /// <summary>
        /// Handler for GetLicenseActivityCompleted event
        /// </summary>
        /// <param name="sender">object the event is raised from</param>
        /// <param name="e">WCFLicenseControllerClient activity handler event arguments</param>
        protected void serviceClient_GetLicenseActivityCompleted(object sender, GetLicenseActivityCompletedEventArgs e)
        {
            try
            {
                if (e.Error == null)
                {
                    // Reached only on success; errors skip to the else branch but still rearm the
                    // timer in finally.
                    log.Info("LICENSE ACTIVITY CHECK COMPLETED SUCCESSFULLY");
                    var tempActivityResults = e.Result;
                    ((WCFIAdminServiceClient)sender).Close();
                    // The update runs through the current thread's dispatcher; the delegate reads
                    // tempActivityResults from its closure rather than from its parameter.
                    Dispatcher.CurrentDispatcher.Invoke(
                        (Action<ObservableCollection<LicenseActivity>>)delegate(ObservableCollection<LicenseActivity> p)
                        {
                            foreach (var model in Licenses)
                            {
                                // Activity rows are filtered per license so that a user's activity
                                // on another license does not mark them in use here.
                                var activity = tempActivityResults.Where(x => x.LicenseId == model.AVLicense.Id).ToList();
                                foreach (var user in model.AVAdminList)
                                {
                                    var userActivity = user;
                                    // A user is in use when any activity row for this license
                                    // carries their ID.
                                    user.InUse = activity.Any(x => x.UserId == userActivity.Id);
                                    // Cleared on every poll, so a user who has stopped being
                                    // active loses the old machine list.
                                    user.InUseMachineName = string.Empty;
                                    if (user.InUse)
                                    {
                                        // Built as the email, " on:", then each distinct machine
                                        // on its own line; with email X and activity rows on M1,
                                        // M1 and M2 the text is "X on:\nM1\nM2\n".
                                        user.InUseMachineName = user.Email + " on:\n";
                                        var tempUserActivity = activity.Where(x => x.UserId == userActivity.Id).ToList();
                                        var machines = tempUserActivity.Select(x => x.MachineName).Distinct().ToList();
                                        foreach (var machine in machines)
                                        {
                                            user.InUseMachineName += machine + "\n";
                                        }
                                    }
                                }
                            }
                        },
                        tempActivityResults);
                }
                else
                {
                    WCFProxyHelper.WCFErrorHandler(sender, e, log);
                }
            }
            catch (Exception ex)
            {
                WCFProxyHelper.WCFGenericErrorHandler(sender, ex, log);
            }
            finally
            {
                // Runs on success, error or exception, so polling continues every ten seconds
                // until DisposeTimer sets the field to null; the lock keeps this from racing with
                // disposal.
                lock (m_lock)
                {
                    if (m_activityCheckTimer != null)
                    {
                        //  Normal interval is 10 seconds
                        m_activityCheckTimer.Interval = 10000;
                        m_activityCheckTimer.Enabled = true;
                    }
                }
            }
        }

        private void client_CheckValidUserCompleted(object sender, CheckValidUserCompletedEventArgs e)
        {
            try
            {
                if (e.Error == null)
                {
                    var result = e.Result;
                    ((WCFIAdminServiceClient)sender).Close();
                    // A nonzero result means the entered user is valid. For a Subscription row
                    // whose selected seat already holds a user email, the seat's current user is
                    // transferred: unregistered, then the new user registered. Otherwise the new
                    // user is simply registered.
                    if (result != 0)
                    {
                        // The targeted AVId is valid - make the call to register the user
                        // If it is a transfer, you need to have saved the old user Id previously
                        if ((LicenseType)m_persistedSelectedItem.AVLicense.TypeId == LicenseType.Subscription
                            && SelectedItem.AVAdminList[0].Email != null)
                        {
                            // Transfer user
                            TransferUser(m_persistedSelectedItem.AVAdminList[0].Id,
                                SelectedItem.AVLicense.Id);
                        }
                        else
                        {
                            // Register new user
                            RegisterUser(m_persistedSelectedItem.NewUser,
                                SelectedItem.AVLicense.Id);
                        }
                    }
                    else
                    {
                        if (e.Error is FaultException<CustomException>)
                        {
                            CustomException myException = (e.Error as FaultException<CustomException>).Detail;
                            StatusMessage = myException.ExceptionMessage;
                        }
                        // The targeted Id is not valid - return an error and show the field invalid
                        m_persistedSelectedItem.NewUserInvalid = true;
                        // The flag goes on the persisted row, the one the check was started for,
                        // not on the current selection.
                        WindowStatus = StatusType.Error;
                        WCFProxyHelper.WCFErrorHandler(sender, e, log);
                    }
                }
                else
                {
                    // A fault carrying a CustomException detail replaces the default status text
                    // with the server's message until the error is closed.
                    if (e.Error is FaultException<CustomException>)
                    {
                        CustomException myException = (e.Error as FaultException<CustomException>).Detail;
                        StatusMessage = myException.ExceptionMessage;
                    }
                    // The targeted Id is not valid - return an error and show the field invalid
                    m_persistedSelectedItem.NewUserInvalid = true;
                    WindowStatus = StatusType.Error;
                    WCFProxyHelper.WCFErrorHandler(sender, e, log);
                }
            }
            catch (Exception ex)
            {
                // The inner exception is logged before the shared handler, which receives only the
                // outer exception.
                log.Info(ex.InnerException);
                WCFProxyHelper.WCFGenericErrorHandler(sender, ex, log);
            }
        }

        private void RegisterUser(string email, int licenseId)
        {
            var client = WCFProxyHelper.CreateWCFProxy(AddProxyHandlers);
            // Waiting until serviceClient_RegisterLicenseCompleted sets OK or Error.
            WindowStatus = StatusType.Waiting;
            client.RegisterLicenseAsync(email, licenseId);
        }
        
        private void serviceClient_RegisterLicenseCompleted(object sender, RegisterLicenseCompletedEventArgs e)
        {
            try
            {
                if (e.Error == null)
                {
                    var result = e.Result;
                    ((WCFIAdminServiceClient)sender).Close();
                    // The service returns the updated license, and its rows are rebuilt in place
                    // from it.
                    UpdateLicenseAfterCall(result);
                    WindowStatus = StatusType.OK;
                }
                else
                {
                    // On failure the current SelectedItem is flagged, not m_persistedSelectedItem.
                    SelectedItem.NewUserInvalid = true;
                    WindowStatus = StatusType.Error;
                    WCFProxyHelper.WCFErrorHandler(sender, e, log);
                }
            }
            catch (Exception ex)
            {
                log.Info(ex.InnerException);
                WCFProxyHelper.WCFGenericErrorHandler(sender, ex, log);
            }
        }

        private void UnRegisterUser(int userId, int licenseId)
        {
            var client = WCFProxyHelper.CreateWCFProxy(AddProxyHandlers);

            // Marks the entry before the call so the failure branch of
            // serviceClient_UnRegisterLicenseCompleted can find which user to flag. On success the
            // rows are rebuilt from new items, so the mark disappears.
            foreach (UserListItem user in SelectedItem.AVAdminList)
            {
                if (user.Id == userId)
                {
                    user.RemovedUser = true;
                }
            }

            WindowStatus = StatusType.Waiting;
            client.UnRegisterLicenseAsync(userId, licenseId);
        }

        private void serviceClient_UnRegisterLicenseCompleted(object sender, UnRegisterLicenseCompletedEventArgs e)
        {
            try
            {
                if (e.Error == null)
                {
                    var result = e.Result;
                    ((WCFIAdminServiceClient)sender).Close();
                    UpdateLicenseAfterCall(result);
                    WindowStatus = StatusType.OK;
                }
                else
                {
                    // Only the first entry marked as removed is flagged invalid.
                    foreach (UserListItem user in SelectedItem.AVAdminList)
                    {
                        if (user.RemovedUser)
                        {
                            user.RemovedUserInvalid = true;
                            break;
                        }
                    }
                    WindowStatus = StatusType.Error;
                    WCFProxyHelper.WCFErrorHandler(sender, e, log);
                }
            }
            catch (Exception ex)
            {
                WCFProxyHelper.WCFGenericErrorHandler(sender, ex, log);
            }
        }

        private void TransferUser(int userId, int licenseId)
        {
            var client = WCFProxyHelper.CreateWCFProxy(AddProxyHandlers);

            // this has to be done because both the unregister and register calls use UnRegisterLicenseCompleted
            client.UnRegisterLicenseCompleted -= serviceClient_UnRegisterLicenseCompleted;

            // The swap affects only this proxy. The handler below then reuses the same proxy to
            // register, and that reply reaches serviceClient_RegisterLicenseCompleted, which was
            // attached by AddProxyHandlers and closes the proxy.
            client.UnRegisterLicenseCompleted +=
                new System.EventHandler<UnRegisterLicenseCompletedEventArgs>(serviceClient_TransferUnRegisterLicenseCompleted);

            WindowStatus = StatusType.Waiting;
            // userId is the persisted seat's current user, and the license is the selected row's
            // license.
            client.UnRegisterLicenseAsync(userId, licenseId);
        }

        private void serviceClient_TransferUnRegisterLicenseCompleted(object sender, UnRegisterLicenseCompletedEventArgs e)
        {
            try
            {
                if (e.Error == null)
                {
                    // The proxy is left open and reused to register the persisted new user on the
                    // persisted row's license, completing the transfer.
                    var result = e.Result;
                    ((WCFIAdminServiceClient)sender).RegisterLicenseAsync(
                                m_persistedSelectedItem.NewUser, m_persistedSelectedItem.AVLicense.Id);
                }
                else
                {
                    // If the unregister step fails, the register step is never sent and the
                    // persisted row is flagged.
                    m_persistedSelectedItem.NewUserInvalid = true;
                    WindowStatus = StatusType.Error;
                    WCFProxyHelper.WCFErrorHandler(sender, e, log);
                }
            }
            catch (Exception ex)
            {
                WCFProxyHelper.WCFGenericErrorHandler(sender, ex, log);
            }
        }
        #endregion Add/Remove Proxy Handlers

        #region Action Handlers
        public bool CanClickButtonAndPerformAction(object parameter)
        {
            // Always true, so the commands never disable their buttons.
            return true;
        }

        public void PerformAddUserAction(object parameter)
        {
            // An empty or null NewUser does nothing; otherwise the row is snapshotted and the
            // chain CheckValidUser, then register or transfer, begins.
            if (!string.IsNullOrEmpty(SelectedItem.NewUser))
            {
                m_persistedSelectedItem = SelectedItem;
                if (m_persistedSelectedItem.NewUser != null)
                {
                    var client = WCFProxyHelper.CreateWCFProxy(AddProxyHandlers);
                    WindowStatus = StatusType.Waiting;
                    // Waiting stays set until the register or transfer reply, or the validity
                    // failure, changes it.
                    client.CheckValidUserAsync(m_persistedSelectedItem.NewUser);
                }
            }
        }

        public void PerformRemoveUserAction(object parameter)
        {
            // The command parameter is the user ID of the entry to remove, converted with
            // Convert.ToInt32.
            int userId = Convert.ToInt32(parameter);
            UnRegisterUser(userId, SelectedItem.AVLicense.Id);
        }

        public void PerformTransferAction(object parameter)
        {
            int userId = Convert.ToInt32(parameter);
            // Makes no service call; it only turns the entry into a new-user entry. The transfer
            // itself is sent later through PerformAddUserAction, when CheckValidUser finds a
            // Subscription seat that still has an email.
            Dispatcher.CurrentDispatcher.Invoke(
                (Action<int>)delegate(int p)
                {
                    UserListItem user = SelectedItem.AVAdminList.FirstOrDefault(x => x.Id == userId);
                    user.IsNewUser = true;
                },
                userId);
        }

        public void PerformErrorCloseAction(object parameter)
        {
            // Clears the error state and puts back the default message that a fault may have
            // replaced.
            WindowStatus = StatusType.OK;
            StatusMessage = m_defaultMessage;
        }

        public void AdminClickAction(object parameter)
        {
            int adminId = Convert.ToInt32(parameter);
            // The row is looked up in Licenses by the selected row's license ID.
            var license = Licenses.FirstOrDefault(x => x.AVLicense.Id == SelectedItem.AVLicense.Id);
            UserListItem tempItem = license.AVAdminList.FirstOrDefault(x => x.Id == adminId);

            // Clicking a placeholder seat entry does nothing.
            if (!tempItem.IsNewUser)
            {
                tempItem.IsAdminInvalid = false;

                // Make the admin the user
                // IF YOU GO BACK TO THE OWNER, ALLOW THE USER TO MAKE THE ADMIN THE ADMIN
                if (adminId == license.AVLicense.Administrator.Id)
                {
                    // Clicking the current administrator hands the role back to the owner. With
                    // owner 7 and administrator 9, clicking 9 marks 7 and calls ChangeAdmin with
                    // 7; clicking 12 marks 12 and calls with 12.
                    adminId = license.AVLicense.Owner.Id;
                }

                foreach (UserListItem user in license.AVAdminList)
                {
                    // The flags are set locally before the call, so the view shows the new
                    // administrator at once; on failure the marked entry is flagged invalid.
                    user.IsAdmin = user.Id == adminId;
                }

                // Only make the call if the owner isn't the admin
                if (adminId != license.AVLicense.Administrator.Id)
                {
                    // No call is made when the chosen ID is already the administrator, for example
                    // when the owner is administrator and clicks their own entry.
                    var client = WCFProxyHelper.CreateWCFProxy(AddProxyHandlers);
                    WindowStatus = StatusType.Waiting;
                    client.ChangeAdminAsync(license.AVLicense.Id, adminId);
                }
            }
        }

        protected void serviceClient_ChangeAdminCompleted(object sender, ChangeAdminCompletedEventArgs e)
        {
            try
            {
                if (e.Error == null)
                {
                    var result = e.Result;
                    // Here the rows are rebuilt before the proxy is closed, unlike the other
                    // handlers.
                    UpdateLicenseAfterCall(result);
                    WindowStatus = StatusType.OK;
                    ((WCFIAdminServiceClient)sender).Close();
                }
                else
                {
                    // The first entry marked IsAdmin, the one set by AdminClickAction, is flagged
                    // as the failed choice.
                    foreach (UserListItem user in SelectedItem.AVAdminList)
                    {
                        if (user.IsAdmin)
                        {
                            user.IsAdminInvalid = true;
                            break;
                        }
                    }
                    WindowStatus = StatusType.Error;
                    WCFProxyHelper.WCFErrorHandler(sender, e, log);
                }
            }
            catch (Exception ex)
            {
                WCFProxyHelper.WCFGenericErrorHandler(sender, ex, log);
            }
        }
        #endregion Action Handlers

        private void UpdateLicenseAfterCall(ZalviRa.Elements.Hydrogen.Domain.License license)
        {
            // Rebuilds rows exactly as the initial load does, but replaces existing rows instead
            // of adding new ones.
            Dispatcher.CurrentDispatcher.Invoke(
                (Action<License>)delegate(License p)
                {
                    if ((LicenseType)license.TypeId == LicenseType.Unlimited)
                    {
                        var licenseModel = new LicenseAdminModel(license, CurrentUser);
                        foreach (var user in license.Users.Where(x => x.IsActive))
                        {
                            licenseModel.AVAdminList.Add(new UserListItem
                            {
                                Id = user.User.Id,
                                Email = user.User.Email,
                                IsNewUser = false,
                                IsAdmin = user.User.Id == licenseModel.AVLicense.Administrator.Id
                            });
                        }

                        licenseModel.IsEditable = (CurrentUser == licenseModel.AVLicense.Owner.Id);
                        // An Unlimited license is matched by license ID and its single row is
                        // swapped for the rebuilt one.
                        LicenseAdminModel tempModel = Licenses.FirstOrDefault(x => x.AVLicense.Id == license.Id);
                        int index = Licenses.IndexOf(tempModel);
                        Licenses[index] = licenseModel;
                    }
                    else if ((LicenseType)license.TypeId == LicenseType.Subscription)
                    {
                        // Create a bunch of license models and add them to the Licenses
                        List<LicenseAdminModel> tempList = new List<LicenseAdminModel>();
                        int encodedId = 0;
                        for (int i = 0; i < license.MaxRegistrationCount; i++)
                        {
                            LicenseAdminModel model = new LicenseAdminModel(license, CurrentUser);
                            encodedId = model.EncodedId;
                            model.AVAdminList.Add(new UserListItem
                            {
                                Index = encodedId + "-" + (i + 1),
                                IsNewUser = true
                            });
                            model.IsEditable = (CurrentUser == model.AVLicense.Owner.Id);
                            tempList.Add(model);
                        }

                        // Add existing users to the object they belong to
                        int tempListIndex = 0;
                        foreach (var user in license.Users.Where(x => x.IsActive))
                        {
                            UserListItem userItem = new UserListItem
                                {
                                    Id = user.User.Id,
                                    Email = user.User.Email,
                                    IsNewUser = false,
                                    Index = encodedId + "-" + (tempListIndex + 1),
                                    IsAdmin = user.User.Id == tempList[tempListIndex].AVLicense.Administrator.Id
                                };
                            //    Add the user to the model at the front of the collection
                            tempList[tempListIndex].AVAdminList[0] = userItem;
                            tempListIndex++;
                        }

                        // Add tempList to the Licenses collection
                        foreach (LicenseAdminModel model in tempList)
                        {
                            // Each rebuilt seat replaces the existing row whose first entry has
                            // the same Index string, such as 42-2. Because users are packed from
                            // seat 1 in order, removing a user moves later users down a seat. A
                            // seat with no matching row is not added.
                            LicenseAdminModel tempModel = Licenses.FirstOrDefault(x => x.AVAdminList[0].Index == model.AVAdminList[0].Index);
                            if (tempModel != null)
                            {
                                var index = Licenses.IndexOf(tempModel);
                                Licenses[index] = model;
                            }
                        }
                    }

                    // Callers also set OK after this returns.
                    WindowStatus = StatusType.OK;
                },
                license);
        }

        private void ResetData(LicenseAdminModel model)
        {
            // Rebuilds the rows from the model's own license object without calling the service.
            UpdateLicenseAfterCall(model.AVLicense);
        }

        #region INotifyPropertyChanged event
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string property)
        {
            // The null check skips raising the event when no view is subscribed.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }
        #endregion INotifyPropertyChanged event

        public void DisposeTimer()
        {
            // Stops, disposes and nulls the timer under the lock, so an activity reply still in
            // flight cannot rearm it; InitializeTimer can then create a new timer.
            lock (m_lock)
            {
                if (m_activityCheckTimer != null)
                {
                    log.Debug("License Activity Check Timer disposed.");
                    m_activityCheckTimer.Stop();
                    m_activityCheckTimer.Dispose();
                    m_activityCheckTimer = null;
                }
            }
        }
    }
}
