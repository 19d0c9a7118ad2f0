namespace ZalviRa.Elements.Hydrogen.Service
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Linq;
    
    using Common.Logging;
    
    using ZalviRa.Elements.Hydrogen.Domain;
    using ZalviRa.Elements.Hydrogen.Domain.Sync;
    using ZalviRa.Elements.Hydrogen.Dao;

    using Spring.Transaction.Interceptor;

    public class AdminService : IAdminService
    {
        public delegate void MachineKickedOffLicenseHandler(string kickedMachineName, int user_id, string kickerMachineName);
        public static event MachineKickedOffLicenseHandler MachineKickedOffLicense;

        #region Access Properties/Members

        private static readonly ILog log = LogManager.GetLogger(typeof(AdminService));
        private static DateTime JANUARY_FIRST_2001 = new DateTime(2001, 1, 1);

        private IAccountDao AccountDao { get; set; }
        private IGeneralReportDao GeneralReportDao { get; set; }
        private IOrdersListDao OrdersListDao { get; set; }
        private IGenericLicenseDao LicenseDao { get; set; }
        private ILicensedUserDao LicensedUserDao { get; set; }
        private ILicenseActivityDao LicenseActivityDao { get; set; }
        #endregion

        [Transaction(ReadOnly=true)]
        public IList<object> UserOrderLicenseSearch(string searchTerm, bool activeOnly = true)
        {
            return GeneralReportDao.UserOrderLicenseSearch(searchTerm, activeOnly);
        }

        [Transaction(ReadOnly=true)]
        public IList<object> UserOrderLicenseSearch(int accountId, bool activeOnly = true)
        {
            return GeneralReportDao.UserOrderLicenseSearch(accountId, activeOnly);
        }

        [Transaction(ReadOnly = true)]
        public IList<object> UserTextSearch(string searchTerm)
        {
            return GeneralReportDao.UserTextSearch(searchTerm);
        }

        [Transaction(ReadOnly = true)]
        public IList<object> UserLicenseeAudit()
        {
            return GeneralReportDao.UserLicenseeAudit();
        }

        [Transaction(ReadOnly = true)]
        public IList<object> LicenseAuditData()
        {
            return GeneralReportDao.LicenseAuditData();
        }

        #region Service Operations

        /// <summary>
        /// Register a user to a license.  Performs checks to keep number of users to less than or equal to max registration limit.
        /// </summary>
        /// <param name="user"></param>
        /// <param name="license"></param>
        [Transaction]
        public bool Register(Accounts user, License license, bool overrideState = false)
        {
            if (license.Order.FulfillDate == DateTime.MinValue)
            {
                license.Order.FulfillDate = JANUARY_FIRST_2001;
            }

            // first check to see if the user is already registered to the license.
            if (LicensedUserDao.GetPair(license, user) == null)
            {
                // not current a registrant - proceed if there is room.
                int cnt = LicensedUserDao.GetRegisteredUserCount(license);
                // A MaxRegistrationCount of -1 means unlimited. Otherwise a new pair is allowed
                // only while the registered count is below the limit; for example, with a limit of
                // 5 and 4 registered, one more user fits.
                if (license.MaxRegistrationCount == -1 || cnt < license.MaxRegistrationCount)
                {
                    LicensedUser licensedUser = new LicensedUser();
                    licensedUser.DateAdded = DateTime.UtcNow;
                    licensedUser.IsActive = true;
                    licensedUser.LicenseId = license.Id;
                    licensedUser.User = user;
                    LicensedUserDao.Update(licensedUser);

                    return true;
                }
                log.Info("Attempt to register user: " + user.Email  + " to license: " + license.ActivationCode + " failed!  Registrant limit met.");
            }
            else
            {
                // For an existing pair, overrideState reactivates it if the count allows. Its
                // failure paths log both messages, and false is returned even when the user was
                // already active.
                if (overrideState)
                {
                    int cnt = LicensedUserDao.GetRegisteredUserCount(license);
                    if (license.MaxRegistrationCount == -1 || cnt < license.MaxRegistrationCount)
                    {
                        LicensedUser licensedUser = LicensedUserDao.GetPair(license, user);
                        licensedUser.IsActive = true;
                        LicensedUserDao.Update(licensedUser);

                        return true;
                    }
                    log.Info("Attempt to register user: " + user.Email  + " to license: " + license.ActivationCode + " failed!  Registrant limit met.");
                }
                log.Info("Attempt to register user: " + user.Email + " to license: " + license.ActivationCode + " failed!  User already associated with license.");
            }

            return false;
        }


        /// <summary>
        /// Register a user to a license.  Performs checks to keep number of users to less than or equal to max registration limit.
        /// </summary>
        /// <param name="user"></param>
        /// <param name="license"></param>
        [Transaction]
        public bool Register(Accounts user, License license, string seededACM = "")
        {
            if (license.Order.FulfillDate == DateTime.MinValue)
            {
                license.Order.FulfillDate = JANUARY_FIRST_2001;
            }

            // first check to see if the user is already registered to the license.
            if (LicensedUserDao.GetPair(license, user) == null)
            {
                // not current a registrant - proceed if there is room.
                int cnt = LicensedUserDao.GetRegisteredUserCount(license);
                if (license.MaxRegistrationCount == -1 || cnt < license.MaxRegistrationCount)
                {
                    LicensedUser licensedUser = new LicensedUser();
                    licensedUser.DateAdded = DateTime.UtcNow;
                    licensedUser.IsActive = true;
                    licensedUser.LicenseId = license.Id;
                    licensedUser.User = user;
                    LicensedUserDao.Update(licensedUser);

                    // if there are no acms on this license, and an ACM GUID is provided, 
                    // use it to seed this license instance.
                    if (license.Acms == null || license.Acms.Count == 0)
                    {
                        if (!string.IsNullOrEmpty(seededACM))
                        {
                            LicensedAcm licensedAcm = LicenseDao.GetAcm(seededACM);
                            if (licensedAcm == null)
                            {
                                licensedAcm = new LicensedAcm();
                                licensedAcm.Guid = seededACM;
                            }

                            if (license.Acms == null)
                            {
                                license.Acms = new List<LicensedAcm>();
                            }

                            license.Acms.Add(licensedAcm);
                        }
                    }

                    return true;
                }
                log.Info("Attempt to register user: " + user.Email  + " to license: " + license.ActivationCode + " failed!  Registrant limit met.");
            }
            else
            {
                log.Info("Attempt to register user: " + user.Email + " to license: " + license.ActivationCode + " failed!  User already associated with license.");
            }

            return false;
        }

        [Transaction]
        public bool Register(Accounts user, string ActivationCode, string AcmGuid="")
        {
            License license = GetLicense(ActivationCode);
            if (license != null)
            {
                if (!string.IsNullOrEmpty(AcmGuid))
                {
                    // see if acm is active on license
                    if (license.Acms.Where(x => x.Guid == AcmGuid).FirstOrDefault() == null)
                    {
                        LicensedAcm licensedAcm = LicenseDao.GetAcm(AcmGuid);
                        if (licensedAcm == null)
                        {
                            licensedAcm = new LicensedAcm();
                            licensedAcm.Guid = AcmGuid;
                        }

                        license.Acms.Add(licensedAcm);
                    }
                }

                // Register refuses a user already associated with the license or one past the
                // registrant limit; only the latter refuses the code.
                if (!Register(user, license, string.Empty) && LicensedUserDao.GetPair(license, user) == null)
                {
                    return false;
                }

                // Administrator is handed over only while it still equals the owner, so the first
                // non-owner to register becomes administrator and later registrants leave it
                // unchanged.
                if (license.Administrator.Id == license.Owner.Id && user.Id != license.Owner.Id)
                {
                    // we should overrwite the administrator with the registering user.  But only one time - 
                    // once it is this user, no need to modify record.
                    license.Administrator = user;
                    LicenseDao.Update(license);
                }

                return true;
            }

            return false;
        }

        [Transaction]
        public bool Register(Accounts user, List<string> networkAcms)
        {
            bool hasRegistered = false;

            foreach (string networkAcm in networkAcms)
            {
                // networkAcms entries must not be null, since Trim is called before the emptiness
                // test. A failed lookup is logged and the next ACM is tried.
                if (!string.IsNullOrEmpty(networkAcm.Trim()))
                {
                    IList<License> networkLics = null;
                    try
                    {
                        networkLics = GetLicenses(networkAcm);
                    }
                    catch (Exception q)
                    {
                        log.Error("Error retrieving license by acm id.  Exception - " + q.ToString());
                        continue;
                    }

                    if (networkLics != null && networkLics.Count > 0)
                    {
                        foreach (License lic in networkLics)
                        {
                            // Expired or inactive licenses are skipped. hasRegistered becomes true
                            // once any license is attempted, even if Register refused the user for
                            // lack of room.
                            if (lic.StopDate.Ticks < DateTime.UtcNow.Ticks || !lic.IsActive)
                            {
                                // attempt to register to an expired license!
                                log.Info(string.Format("Attempt to add user to expired license! user: {0}.  license code: {1}", user.Email, lic.ActivationCode));
                                continue;
                            }

                            // use the Register method not the AddUser method.  This ensures we don't have to worry if we breached the seat count in seat based licenses.
                            Register(user, lic, string.Empty);

                            if (!hasRegistered)
                            {
                                hasRegistered = true;
                            }
                        }
                    }
                }
            }

            return hasRegistered;
        }


        /// <summary>
        /// Register a user based on an activation code.  However, do not allow an account to assume an account if the target account is already 
        /// registered to the license.
        /// </summary>
        /// <param name="user"></param>
        /// <param name="activationCode"></param>
        /// <returns></returns>
        [Transaction]
        public bool Register_DW(Accounts user, string activationCode)
        {
            bool status = false;
            // retrieve the instance of the license by activation code.
            License license = GetLicense(activationCode);

            if (license != null)
            {
                // determine if the target user is currently registered to the license.  If not,
                // proceed.
                LicensedUser licensedUser = LicensedUserDao.GetPair(license, user);

                if (licensedUser == null)
                {
                    // get list of currently registered users.
                    int existingUserCt = license.Users.Count;
                    int activeUserCt = license.Users.Where(x => x.IsActive).Count();
                    // With no users at all, the registrant also becomes administrator.
                    if (existingUserCt == 0)
                    {
                        // no users currently assigned - make this user the primary user

                        // no users - assign this user, set is_active true.
                        LicensedUser newLicensedUser = new LicensedUser();
                        newLicensedUser.DateAdded = DateTime.UtcNow;
                        newLicensedUser.IsActive = true;
                        newLicensedUser.LicenseId = license.Id;
                        newLicensedUser.User = user;

                        license.Administrator = user;
                        LicenseDao.Update(license);
                        LicensedUserDao.Update(newLicensedUser);

                        status = true;
                    }
                    else if (existingUserCt == 1)
                    {
                        // there is one user currently assigned.  Who is it?
                        int existingUserId = license.Users.First().User.Id;
                        if (license.Administrator.Id == existingUserId)
                        {
                            // existing user is the administrator - go ahead and remove the registration of that user
                            Accounts existingAccount = AccountDao.Get(existingUserId);
                            // Unregister only deactivates the pair, so the replaced user still
                            // counts in license.Users.
                            Unregister(existingAccount, license);

                            // allow this guy to be added.
                            LicensedUser newLicensedUser = new LicensedUser();
                            newLicensedUser.DateAdded = DateTime.UtcNow;
                            newLicensedUser.IsActive = true;
                            newLicensedUser.LicenseId = license.Id;
                            newLicensedUser.User = user;
                            LicensedUserDao.Update(newLicensedUser);
                            status = true;
                        }

                    }
                    else if (existingUserCt > 1)
                    {
                        // Only active users count against the limit here, and -1 is not treated as
                        // unlimited in this branch.
                        if (activeUserCt < license.MaxRegistrationCount)
                        {
                            // multiple users assigned, still have room for more.
                            LicensedUser newLicensedUser = new LicensedUser();
                            newLicensedUser.DateAdded = DateTime.UtcNow;
                            newLicensedUser.IsActive = true;
                            newLicensedUser.LicenseId = license.Id;
                            newLicensedUser.User = user;
                            LicensedUserDao.Update(newLicensedUser);
                            status = true;
                        }
                    }
                }
                else if (licensedUser.IsActive)
                {
                    // already registered and still active.
                    status = true;
                }
            }

            return status;
        }

        [Transaction]
        public void Unregister(Accounts user, License license)
        {
            // attempt to retrieve the user/license pair.
            LicensedUser lu = null;

            // Unregistering deactivates the pair rather than deleting it, and a user with no pair
            // is silently ignored.
            if ((lu = LicensedUserDao.GetPair(license, user)) != null)
            {
                // ok - set the is_active flag to false.
                lu.IsActive = false;
                LicensedUserDao.Update(lu);
            }
        }

        [Transaction]
        public void VoidLicense(string activationCode)
        {
            License lic = null;

            // An unknown code or id does nothing; a null license passed directly throws.
            if ((lic = LicenseDao.GetByCode(activationCode)) != null)
            {
                VoidLicense(lic);
            }
        }

        [Transaction]
        public void VoidLicense(int licenseId)
        {
            License lic = null;

            if ((lic = LicenseDao.Get(licenseId)) != null)
            {
                VoidLicense(lic);
            }
        }

        [Transaction]
        public void VoidLicense(License license)
        {
            if (license == null)
            {
                throw new ArgumentNullException("license");
            }

            license.IsActive = false;

            LicenseDao.Update(license);
        }

        [Transaction]
        public void UnvoidLicense(string activationCode)
        {
            License lic = null;

            if ((lic = LicenseDao.GetByCode(activationCode)) != null)
            {
                UnvoidLicense(lic);
            }
        }

        [Transaction]
        public void UnvoidLicense(int licenseId)
        {
            License lic = null;

            if ((lic = LicenseDao.Get(licenseId)) != null)
            {
                UnvoidLicense(lic);
            }
        }

        [Transaction]
        public void UnvoidLicense(License license)
        {
            if (license == null)
            {
                throw new ArgumentNullException("license");
            }

            license.IsActive = true;
            LicenseDao.Update(license);
        }

        /// <summary>
        /// Deletes a specified license.
        /// </summary>
        [Transaction]
        public void Delete(License license)
        {
            if (license == null)
            {
                throw new ArgumentNullException("license");
            }

            LicenseDao.Delete(license);
        }

        [Transaction(ReadOnly=true)]
        public License Get(int id)
        {
            return LicenseDao.Get(id);
        }

        [Transaction(ReadOnly=true)]
        public IList<License> GetLicenses()
        {
            return LicenseDao.GetAll();
        }

        /// <summary>
        /// This lookup has no transaction attribute, unlike the other reads.
        /// </summary>
        public IList<License> GetLicenses(string AcmGuid)
        {
            return LicenseDao.GetByAcm(AcmGuid);
        }

        [Transaction(ReadOnly=true)]
        public License GetLicense(string activationCode)
        {
            return LicenseDao.GetByCode(activationCode);
        }

        [Transaction(ReadOnly=true)]
        public IList<License> GetLicenses_Registered(Accounts account, bool includeVoids=false, bool excludeInactiveLicenses=false)
        {
            if (account == null)
            {
                throw new ArgumentNullException("account");
            }

            // optional parameter to filter out license/licensedUser pairs that have been set inactive.
            return LicenseDao.GetForUser(account, includeVoids, excludeInactiveLicenses);
        }

        [Transaction(ReadOnly = true)]
        public IList<License> GetLicenses_Owned(Accounts account)
        {
            if (account == null)
            {
                throw new ArgumentNullException("account");
            }

            return LicenseDao.GetForOwner(account);
        }

        [Transaction(ReadOnly = true)]
        public IList<License> GetLicenseByOrder(int orderId)
        {
            return LicenseDao.GetForOrder(orderId);
        }

        /// <summary>
        /// Checkout all licenses (all but stat_dw_premium type.
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        [Transaction]
        public IList<License> CheckoutLicense(Accounts user, MachineInformation machineInfo, ref List<string> licenseAdministratorEmails)
        {
            if (licenseAdministratorEmails == null)
            {
                licenseAdministratorEmails = new List<string>();
            }

            IList<License> userLicenses = GetLicenses_Registered(user, false, true);
            IList<License> checkedOut = new List<License>();
            if (userLicenses != null && userLicenses.Count > 0)
            {
                // SortLicenses keeps only types 1, 2 and 3, so licenses of any other type are
                // dropped from this checkout entirely.
                userLicenses = SortLicenses(userLicenses);

                foreach (License lic in userLicenses)
                {
                    // A default FulfillDate is replaced with 2001-01-01 before the license is
                    // touched, so the later Update calls do not persist DateTime.MinValue.
                    if (lic.Order.FulfillDate == DateTime.MinValue)
                    {
                        lic.Order.FulfillDate = JANUARY_FIRST_2001;
                    }

                    // A license whose order has reached processing stage 4 is deactivated and
                    // persisted before the expiry and active checks run, so it is never served
                    // again.
                    if (lic.Order.ProcessingStageId == 4)
                    {
                        log.Info(string.Format("License found belonging to voided order.  (change license to inactive).  license: {0}, user: {1}", lic.ActivationCode, user.Email));
                        lic.IsActive = false;
                        LicenseDao.Update(lic);
                        continue;
                    }

                    // An expired license is marked inactive and persisted here, so later queries
                    // that exclude inactive licenses stop returning it.
                    if (lic.StopDate.Ticks < DateTime.UtcNow.Ticks)
                    {
                        log.Info(string.Format("Expired license found (stop date={0}) for {1}", lic.StopDate.ToShortDateString(), user.Email));
                        // this license is expired...  Modify it!
                        lic.IsActive = false;
                        LicenseDao.Update(lic);
                        continue;
                    }

                    if (!lic.IsActive)
                    {
                        log.Info(string.Format("Inactive license found (license ID={0}) for {1}", lic.Id, user.Email));
                        continue;
                    }

                    // collect the administrator email of each active license.
                    if (!licenseAdministratorEmails.Contains(lic.Administrator.Email))
                    {
                        licenseAdministratorEmails.Add(lic.Administrator.Email);
                    }


                    // check to see if there are seats available to serve on this one
                    int seatsAvailable = GetAvailableSeats(lic, user.Id, machineInfo);
                    if (seatsAvailable < 1)
                    {
                        log.Info(string.Format("No seats available for license found (license ID={0}) for {1}", lic.Id, user.Email));
                        continue;
                    }

                    // ok - serve it!! log the checkout into the activity table
                    LicenseActivity licenseActivity = new LicenseActivity();
                    licenseActivity.CheckoutTime = DateTime.UtcNow;
                    licenseActivity.IpAddress = machineInfo.ExternalIp;
                    licenseActivity.IpAddress_local = machineInfo.InternalIp;
                    licenseActivity.IsVoid = false;
                    licenseActivity.LicenseId = lic.Id;
                    licenseActivity.MacAddress = machineInfo.MacAddress;
                    licenseActivity.MachineName = machineInfo.MachineName;
                    licenseActivity.UserId = user.Id;
                    // If the activity record fails to save, the license is not added to the result
                    // and the loop continues, so the next license is tried rather than stopping.
                    try
                    {
                        LicenseActivityDao.Update(licenseActivity);

                        checkedOut.Add(lic);
                    }
                    catch (Exception e)
                    {
                        log.Error(string.Format("Unable to serve license ({0}).  Exception: {1}", lic.ActivationCode, e.ToString()));
                        continue;
                    }

                    // only type 3 licenses allow further licenses to be checked out.
                    if (lic.TypeId != 3)
                    {
                        break;
                    }
                }
            }

            return checkedOut;
        }


        /// <summary>
        /// Checkout only premium HX licenses.
        /// </summary>
        /// <param name="user"></param>
        /// <param name="machineInfo"></param>
        /// <returns></returns>
        [Transaction]
        public IList<KeyValuePair<License, bool>> CheckoutLicense_DW(Accounts user, MachineInformation machineInfo)
        {
            IList<License> userLicenses = GetLicenses_Registered(user, false, true);
            // Only types above 3 are considered here. userLicenses is dereferenced before the null
            // check below, which therefore only guards the filtered list.
            IList<License> userPremiumLicenses = userLicenses.Where(x => x.TypeId > 3).ToList();
            IList<KeyValuePair<License, bool>> checkedOut = new List<KeyValuePair<License, bool>>();
            if (userPremiumLicenses != null && userPremiumLicenses.Count > 0)
            {
                foreach (License lic in userPremiumLicenses)
                {
                    if (lic.Order.FulfillDate == DateTime.MinValue)
                    {
                        lic.Order.FulfillDate = JANUARY_FIRST_2001;
                    }

                    if (lic.Order.ProcessingStageId == 4)
                    {
                        log.Info(string.Format("License found belonging to voided order.  (change license to inactive).  license: {0}, user: {1}", lic.ActivationCode, user.Email));
                        lic.IsActive = false;
                        LicenseDao.Update(lic);
                        continue;
                    }

                    if (lic.StopDate.Ticks < DateTime.UtcNow.Ticks)
                    {
                        log.Info(string.Format("Expired license found (stop date={0}) for {1}", lic.StopDate.ToShortDateString(), user.Email));
                        // this license is expired...  Modify it!
                        lic.IsActive = false;
                        LicenseDao.Update(lic);
                        continue;
                    }

                    if (!lic.IsActive)
                    {
                        log.Info(string.Format("Inactive license found (license ID={0}) for {1}", lic.Id, user.Email));
                        continue;
                    }

                    // check to see if there are seats available to serve on this one
                    int seatsAvailable = GetAvailableSeats_DW(lic, user.Id, machineInfo);
                    // A license with no free seat is still returned, paired with false, so the
                    // caller can tell an occupied seat apart from having no license at all.
                    if (seatsAvailable < 1)
                    {
                        log.Info(string.Format("No seats available for license found (license ID={0}) for {1}", lic.Id, user.Email));
                        checkedOut.Add(new KeyValuePair<License,bool>(lic, false));
                        continue;
                    }

                    // ok - serve it!! log the checkout into the activity table
                    LicenseActivity licenseActivity = new LicenseActivity();
                    licenseActivity.CheckoutTime = DateTime.UtcNow;
                    licenseActivity.IpAddress = machineInfo.ExternalIp;
                    licenseActivity.IpAddress_local = machineInfo.InternalIp;
                    licenseActivity.IsVoid = false;
                    licenseActivity.LicenseId = lic.Id;
                    licenseActivity.MacAddress = machineInfo.MacAddress;
                    licenseActivity.MachineName = machineInfo.MachineName;
                    licenseActivity.UserId = user.Id;
                    try
                    {
                        LicenseActivityDao.Update(licenseActivity);

                        checkedOut.Add(new KeyValuePair<License,bool>(lic, true));
                    }
                    catch (Exception e)
                    {
                        log.Error(string.Format("Unable to serve license ({0}).  Exception: {1}", lic.ActivationCode, e.ToString()));
                        continue;
                    }

                    // only one license allowed to be checked out at a time.
                    break;
                }
            }

            return checkedOut;
        }

        /// <summary>
        /// Relinquish a checked out license.
        /// </summary>
        /// <param name="user"></param>
        /// <param name="license"></param>
        /// <param name="machineName"></param>
        [Transaction]
        public void RelinquishCheckout(Accounts user, License license, string machineName="")
        {
            // retrieve the checkout expiration interval from the app config file.
            double minutesToStale = 0;

            // Type 4 licenses use the DW staleness setting, which defaults to 180 minutes; all
            // other types use the INT setting, which defaults to 15. A missing or unparsable
            // setting falls back to the default.
            if (license.TypeId == 4)
            {
                if (!double.TryParse(ConfigurationManager.AppSettings.Get("DW_licenseLife_minutes"), out minutesToStale))
                {
                    minutesToStale = 180;
                }
            }
            else
            {
                if (!double.TryParse(ConfigurationManager.AppSettings.Get("INT_licenseLife_minutes"), out minutesToStale))
                {
                    minutesToStale = 15;
                }
            }

            LicenseActivityDao.Uncheckout(license, user, minutesToStale, machineName);
        }


        /// <summary>
        /// Returns the number of free seats, or 1 when the caller may proceed anyway because it
        /// already holds a seat on this machine or has just moved its own seat here. Despite the
        /// read-only transaction attribute, the kick path calls RelinquishCheckout, which writes.
        /// </summary>
        [Transaction(ReadOnly=true)]
        public int GetAvailableSeats(License license, int userId, MachineInformation machineInfo)
        {
            // retrieve the checkout expiration interval from the app config file.
            double minutesToStale = 0;
            if (!double.TryParse(ConfigurationManager.AppSettings.Get("INT_licenseLife_minutes"), out minutesToStale))
            {
                minutesToStale = 15;
            }

            // determine the total seats
            int seatsAvailable = license.SeatCount;

            // determine the checked out seats
            int total = LicenseActivityDao.GetTotalCheckouts_count(license, minutesToStale);

            // subtract checkouts from total to determine seats in use
            seatsAvailable -= total;

            // Seats are counted only from checkouts newer than minutesToStale, so an abandoned
            // checkout stops holding a seat after the configured interval (15 minutes by default).
            // A negative result means more live checkouts than SeatCount, which is logged but
            // otherwise handled like zero.
            if (seatsAvailable <= 0)
            {
                if (seatsAvailable < 0)
                {
                    log.Error("license has more seats checked out than allowed!  License code: " + license.ActivationCode);
                }

                // no - seats open.  But what about the user kicking themselves off on a different machine.
                IList<LicenseActivity> users = LicenseActivityDao.GetTotalCheckouts(license.Id, minutesToStale, userId);

                if (users != null && users.Count > 0)
                {
                    // Matching on machine name and user id means a checkout this same machine
                    // already holds counts as a seat, so re-checking out from the holding machine
                    // never consumes a second seat or triggers a kick.
                    if (users.Where(x => x.MachineName == machineInfo.MachineName && x.UserId == userId).FirstOrDefault() != null)
                    {
                        // if there is a LicenseActivity record with a machine name equal to the initiating machine, return 1.
                        seatsAvailable = 1;
                    }
                    else
                    {
                        // ok - the machine is not the one that has kicked off.  Allow user to self-kick.
                        // FOR RETURN PURPOSES - the seatsAvailable > 0, allowing cookies to be served based on the new license.
                        LicenseActivity licenseActivity = users[0];
                        log.Info(string.Format("License Kick - User: {0}, Original Machine: {1}, New Machine: {2}", userId, licenseActivity.MachineName, machineInfo.MachineName));
                        RelinquishCheckout(AccountDao.Load(userId), license, licenseActivity.MachineName);

                        if (MachineKickedOffLicense != null)
                        {
                            MachineKickedOffLicense(licenseActivity.MachineName, userId, machineInfo.MachineName);
                        }

                        seatsAvailable = 1;
                    }
                }
            }

            return seatsAvailable;
        }


        /// <summary>
        /// Unlike the seat-count version, SeatCount is ignored here. The answer is 1 when the user
        /// has no live checkout or already holds one on this machine, and 0 when the user's live
        /// checkout is on another machine, so no self-kick happens. The default staleness is 180
        /// minutes.
        /// </summary>
        [Transaction(ReadOnly=true)]
        public int GetAvailableSeats_DW(License license, int userId, MachineInformation machineInfo)
        {
            // retrieve the checkout expiration interval from the app config file.
            double minutesToStale = 180;
            if (!double.TryParse(ConfigurationManager.AppSettings.Get("DW_licenseLife_minutes"), out minutesToStale))
            {
                minutesToStale = 180;
            }

            // determine the checked out seats
            IList<LicenseActivity> users = LicenseActivityDao.GetTotalCheckouts(license.Id, minutesToStale, userId);

            // GetTotalCheckouts is assumed to return a list rather than null here, since Count is
            // read directly.
            if (users.Count == 0)
            {
                return 1;
            }

            if (users.Where(x => x.MachineName == machineInfo.MachineName).FirstOrDefault() != null)
            {
                // if there is a LicenseActivity record with a machine name equal to the initiating machine, return 1.
                return 1;
            }

            return 0;
        }
        #endregion

        [Transaction(ReadOnly=true)]
        public IList<LicenseActivity> ShowActivity(License license, double hoursAgo)
        {
            return LicenseActivityDao.GetRecent(license, hoursAgo, false);
        }

        /// <summary>
        /// Orders licenses by type 1, then 2, then 3, keeping the incoming order within each type.
        /// Licenses of other types are omitted, and an empty input gives an empty list.
        /// </summary>
        private IList<License> SortLicenses(IList<License> licenses)
        {
            List<License> sorted = new List<License>();

            sorted.AddRange(licenses.Where(x => x.TypeId == 1));
            sorted.AddRange(licenses.Where(x => x.TypeId == 2));
            sorted.AddRange(licenses.Where(x => x.TypeId == 3));

            return sorted;
        }

        public void MigrateRenewalData(License oldLicense, License newLicense)
        {
            // extract users from old license and migrate to the new.
            foreach (LicensedUser oldUsr in oldLicense.Users)
            {
                // Renewal migration uses the ACM-seeding overload with no seed, so the new
                // license's limit applies and users beyond it are logged and dropped. The users'
                // active state is not carried over.
                Register(oldUsr.User, newLicense, string.Empty);
            }
        }

        [Transaction]
        public int Save(License license)
        {
            if (license == null)
            {
                throw new ArgumentNullException("license");
            }

            return LicenseDao.Save(license);
        }

        [Transaction]
        public void Update(License license)
        {
            if (license == null)
            {
                throw new ArgumentNullException("license");
            }

            LicenseDao.Update(license);
        }

        [Transaction(ReadOnly=true)]
        public IList<License> GetLicenses(int licenseType)
        {
            return LicenseDao.GetAll_ofType(licenseType);
        }

        [Transaction(ReadOnly=true)]
        public LicensedAcm GetAcm(string guid)
        {
            return LicenseDao.GetAcm(guid);
        }
    }
}
