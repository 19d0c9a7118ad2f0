namespace Dashboard.WCFTesting {
    using System;
    
    
    /// <summary>
    /// The admin service's contract, as WCFIAdminServiceClient calls it: each operation in a
    /// synchronous form and as a Begin/End pair. A refused call comes back as a
    /// FaultException&lt;CustomException&gt;.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="Dashboard.WCFTesting.WCFIAdminService")]
    public interface WCFIAdminService {
        
        [System.ServiceModel.OperationContractAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(Dashboard.WCFTesting.CustomException))]
        System.Collections.ObjectModel.ObservableCollection<string> GetUserRoles();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true)]
        [System.ServiceModel.FaultContractAttribute(typeof(Dashboard.WCFTesting.CustomException))]
        System.IAsyncResult BeginGetUserRoles(System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<string> EndGetUserRoles(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(Dashboard.WCFTesting.CustomException))]
        ZalviRa.Elements.Hydrogen.Domain.License GetLicense(int id);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true)]
        [System.ServiceModel.FaultContractAttribute(typeof(Dashboard.WCFTesting.CustomException))]
        System.IAsyncResult BeginGetLicense(int id, System.AsyncCallback callback, object asyncState);
        
        ZalviRa.Elements.Hydrogen.Domain.License EndGetLicense(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(Dashboard.WCFTesting.CustomException))]
        System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.License> GetLicenses(bool includeVoids);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true)]
        [System.ServiceModel.FaultContractAttribute(typeof(Dashboard.WCFTesting.CustomException))]
        System.IAsyncResult BeginGetLicenses(bool includeVoids, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.License> EndGetLicenses(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(Dashboard.WCFTesting.CustomException))]
        System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.OrdersList> GetOrders(bool includeVoids);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true)]
        [System.ServiceModel.FaultContractAttribute(typeof(Dashboard.WCFTesting.CustomException))]
        System.IAsyncResult BeginGetOrders(bool includeVoids, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.OrdersList> EndGetOrders(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(Dashboard.WCFTesting.CustomException))]
        System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.License> GetLicenseForOrder(int orderId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true)]
        [System.ServiceModel.FaultContractAttribute(typeof(Dashboard.WCFTesting.CustomException))]
        System.IAsyncResult BeginGetLicenseForOrder(int orderId, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.License> EndGetLicenseForOrder(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(Dashboard.WCFTesting.CustomException))]
        void Update(ZalviRa.Elements.Hydrogen.Domain.License license);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true)]
        [System.ServiceModel.FaultContractAttribute(typeof(Dashboard.WCFTesting.CustomException))]
        System.IAsyncResult BeginUpdate(ZalviRa.Elements.Hydrogen.Domain.License license, System.AsyncCallback callback, object asyncState);
        
        void EndUpdate(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(Dashboard.WCFTesting.CustomException))]
        ZalviRa.Elements.Hydrogen.Domain.License ChangeAdmin(int licenseId, int adminId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true)]
        [System.ServiceModel.FaultContractAttribute(typeof(Dashboard.WCFTesting.CustomException))]
        System.IAsyncResult BeginChangeAdmin(int licenseId, int adminId, System.AsyncCallback callback, object asyncState);
        
        ZalviRa.Elements.Hydrogen.Domain.License EndChangeAdmin(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(Dashboard.WCFTesting.CustomException))]
        System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.LicenseActivity> GetLicenseActivity(System.Collections.ObjectModel.ObservableCollection<int> Ids);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true)]
        [System.ServiceModel.FaultContractAttribute(typeof(Dashboard.WCFTesting.CustomException))]
        System.IAsyncResult BeginGetLicenseActivity(System.Collections.ObjectModel.ObservableCollection<int> Ids, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.LicenseActivity> EndGetLicenseActivity(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(Dashboard.WCFTesting.CustomException))]
        int CheckValidUser(string email);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true)]
        [System.ServiceModel.FaultContractAttribute(typeof(Dashboard.WCFTesting.CustomException))]
        System.IAsyncResult BeginCheckValidUser(string email, System.AsyncCallback callback, object asyncState);
        
        int EndCheckValidUser(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(Dashboard.WCFTesting.CustomException))]
        ZalviRa.Elements.Hydrogen.Domain.License RegisterLicense(string email, int licenseId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true)]
        [System.ServiceModel.FaultContractAttribute(typeof(Dashboard.WCFTesting.CustomException))]
        System.IAsyncResult BeginRegisterLicense(string email, int licenseId, System.AsyncCallback callback, object asyncState);
        
        ZalviRa.Elements.Hydrogen.Domain.License EndRegisterLicense(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(Dashboard.WCFTesting.CustomException))]
        ZalviRa.Elements.Hydrogen.Domain.License UnRegisterLicense(int userId, int licenseId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true)]
        [System.ServiceModel.FaultContractAttribute(typeof(Dashboard.WCFTesting.CustomException))]
        System.IAsyncResult BeginUnRegisterLicense(int userId, int licenseId, System.AsyncCallback callback, object asyncState);
        
        ZalviRa.Elements.Hydrogen.Domain.License EndUnRegisterLicense(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(Dashboard.WCFTesting.CustomException))]
        System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.LicenseActivity> RelinquishCheckout(int userId, int licenseId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true)]
        [System.ServiceModel.FaultContractAttribute(typeof(Dashboard.WCFTesting.CustomException))]
        System.IAsyncResult BeginRelinquishCheckout(int userId, int licenseId, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.LicenseActivity> EndRelinquishCheckout(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(Dashboard.WCFTesting.CustomException))]
        System.Collections.ObjectModel.ObservableCollection<System.Collections.ObjectModel.ObservableCollection<string>> SearchByUser(string searchTerm);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true)]
        [System.ServiceModel.FaultContractAttribute(typeof(Dashboard.WCFTesting.CustomException))]
        System.IAsyncResult BeginSearchByUser(string searchTerm, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<System.Collections.ObjectModel.ObservableCollection<string>> EndSearchByUser(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(Dashboard.WCFTesting.CustomException))]
        System.Collections.ObjectModel.ObservableCollection<System.Collections.ObjectModel.ObservableCollection<string>> SearchByUserId(int userId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true)]
        [System.ServiceModel.FaultContractAttribute(typeof(Dashboard.WCFTesting.CustomException))]
        System.IAsyncResult BeginSearchByUserId(int userId, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<System.Collections.ObjectModel.ObservableCollection<string>> EndSearchByUserId(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(Dashboard.WCFTesting.CustomException))]
        System.Collections.ObjectModel.ObservableCollection<System.Collections.ObjectModel.ObservableCollection<string>> UserLookup(string searchTerm);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true)]
        [System.ServiceModel.FaultContractAttribute(typeof(Dashboard.WCFTesting.CustomException))]
        System.IAsyncResult BeginUserLookup(string searchTerm, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<System.Collections.ObjectModel.ObservableCollection<string>> EndUserLookup(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(Dashboard.WCFTesting.CustomException))]
        System.Collections.ObjectModel.ObservableCollection<System.Collections.ObjectModel.ObservableCollection<string>> AdminGetLicenseeAudit();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true)]
        [System.ServiceModel.FaultContractAttribute(typeof(Dashboard.WCFTesting.CustomException))]
        System.IAsyncResult BeginAdminGetLicenseeAudit(System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<System.Collections.ObjectModel.ObservableCollection<string>> EndAdminGetLicenseeAudit(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(Dashboard.WCFTesting.CustomException))]
        System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.License> AdminGetLicensesForUser(string email, bool includeInactives);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true)]
        [System.ServiceModel.FaultContractAttribute(typeof(Dashboard.WCFTesting.CustomException))]
        System.IAsyncResult BeginAdminGetLicensesForUser(string email, bool includeInactives, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.License> EndAdminGetLicensesForUser(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(Dashboard.WCFTesting.CustomException))]
        System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.License> AdminGetLicensesForOwner(string email);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true)]
        [System.ServiceModel.FaultContractAttribute(typeof(Dashboard.WCFTesting.CustomException))]
        System.IAsyncResult BeginAdminGetLicensesForOwner(string email, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.License> EndAdminGetLicensesForOwner(System.IAsyncResult result);
    }
    
    /// <summary>
    /// The detail of the fault the admin service answers a refused call with.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CustomException")]
    public partial class CustomException {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExceptionMessage { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class GetUserRolesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetUserRolesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// Throws the call's error (wrapped) when there is one.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<string> Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<string>)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class GetLicenseCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetLicenseCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// Throws the call's error (wrapped) when there is one.
        public ZalviRa.Elements.Hydrogen.Domain.License Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ZalviRa.Elements.Hydrogen.Domain.License)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class GetLicensesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetLicensesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// Throws the call's error (wrapped) when there is one.
        public System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.License> Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.License>)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class GetOrdersCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetOrdersCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// Throws the call's error (wrapped) when there is one.
        public System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.OrdersList> Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.OrdersList>)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class GetLicenseForOrderCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetLicenseForOrderCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// Throws the call's error (wrapped) when there is one.
        public System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.License> Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.License>)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class ChangeAdminCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public ChangeAdminCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// Throws the call's error (wrapped) when there is one.
        public ZalviRa.Elements.Hydrogen.Domain.License Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ZalviRa.Elements.Hydrogen.Domain.License)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class GetLicenseActivityCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetLicenseActivityCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// Throws the call's error (wrapped) when there is one.
        public System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.LicenseActivity> Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.LicenseActivity>)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class CheckValidUserCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public CheckValidUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// Throws the call's error (wrapped) when there is one.
        public int Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class RegisterLicenseCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public RegisterLicenseCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// Throws the call's error (wrapped) when there is one.
        public ZalviRa.Elements.Hydrogen.Domain.License Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ZalviRa.Elements.Hydrogen.Domain.License)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class UnRegisterLicenseCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public UnRegisterLicenseCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// Throws the call's error (wrapped) when there is one.
        public ZalviRa.Elements.Hydrogen.Domain.License Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ZalviRa.Elements.Hydrogen.Domain.License)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class RelinquishCheckoutCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public RelinquishCheckoutCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// Throws the call's error (wrapped) when there is one.
        public System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.LicenseActivity> Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.LicenseActivity>)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class SearchByUserCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public SearchByUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// Throws the call's error (wrapped) when there is one.
        public System.Collections.ObjectModel.ObservableCollection<System.Collections.ObjectModel.ObservableCollection<string>> Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<System.Collections.ObjectModel.ObservableCollection<string>>)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class SearchByUserIdCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public SearchByUserIdCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// Throws the call's error (wrapped) when there is one.
        public System.Collections.ObjectModel.ObservableCollection<System.Collections.ObjectModel.ObservableCollection<string>> Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<System.Collections.ObjectModel.ObservableCollection<string>>)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class UserLookupCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public UserLookupCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// Throws the call's error (wrapped) when there is one.
        public System.Collections.ObjectModel.ObservableCollection<System.Collections.ObjectModel.ObservableCollection<string>> Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<System.Collections.ObjectModel.ObservableCollection<string>>)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class AdminGetLicenseeAuditCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public AdminGetLicenseeAuditCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// Throws the call's error (wrapped) when there is one.
        public System.Collections.ObjectModel.ObservableCollection<System.Collections.ObjectModel.ObservableCollection<string>> Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<System.Collections.ObjectModel.ObservableCollection<string>>)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class AdminGetLicensesForUserCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public AdminGetLicensesForUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// Throws the call's error (wrapped) when there is one.
        public System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.License> Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.License>)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class AdminGetLicensesForOwnerCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public AdminGetLicensesForOwnerCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// Throws the call's error (wrapped) when there is one.
        public System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.License> Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.License>)(this.results[0]));
            }
        }
    }
}
