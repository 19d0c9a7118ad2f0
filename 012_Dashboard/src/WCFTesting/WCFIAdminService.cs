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
    
    /// <summary>
    /// What each operation's Completed event hands on: its one result, typed. Reading Result
    /// throws the call's error (wrapped) when there is one.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class CompletedEventArgs<T> : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public T Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((T)(this.results[0]));
            }
        }
    }
    
    public partial class GetUserRolesCompletedEventArgs : CompletedEventArgs<System.Collections.ObjectModel.ObservableCollection<string>> {
        
        public GetUserRolesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(results, exception, cancelled, userState) {
        }
    }
    
    public partial class GetLicenseCompletedEventArgs : CompletedEventArgs<ZalviRa.Elements.Hydrogen.Domain.License> {
        
        public GetLicenseCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(results, exception, cancelled, userState) {
        }
    }
    
    public partial class GetLicensesCompletedEventArgs : CompletedEventArgs<System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.License>> {
        
        public GetLicensesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(results, exception, cancelled, userState) {
        }
    }
    
    public partial class GetOrdersCompletedEventArgs : CompletedEventArgs<System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.OrdersList>> {
        
        public GetOrdersCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(results, exception, cancelled, userState) {
        }
    }
    
    public partial class GetLicenseForOrderCompletedEventArgs : CompletedEventArgs<System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.License>> {
        
        public GetLicenseForOrderCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(results, exception, cancelled, userState) {
        }
    }
    
    public partial class ChangeAdminCompletedEventArgs : CompletedEventArgs<ZalviRa.Elements.Hydrogen.Domain.License> {
        
        public ChangeAdminCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(results, exception, cancelled, userState) {
        }
    }
    
    public partial class GetLicenseActivityCompletedEventArgs : CompletedEventArgs<System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.LicenseActivity>> {
        
        public GetLicenseActivityCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(results, exception, cancelled, userState) {
        }
    }
    
    public partial class CheckValidUserCompletedEventArgs : CompletedEventArgs<int> {
        
        public CheckValidUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(results, exception, cancelled, userState) {
        }
    }
    
    public partial class RegisterLicenseCompletedEventArgs : CompletedEventArgs<ZalviRa.Elements.Hydrogen.Domain.License> {
        
        public RegisterLicenseCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(results, exception, cancelled, userState) {
        }
    }
    
    public partial class UnRegisterLicenseCompletedEventArgs : CompletedEventArgs<ZalviRa.Elements.Hydrogen.Domain.License> {
        
        public UnRegisterLicenseCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(results, exception, cancelled, userState) {
        }
    }
    
    public partial class RelinquishCheckoutCompletedEventArgs : CompletedEventArgs<System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.LicenseActivity>> {
        
        public RelinquishCheckoutCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(results, exception, cancelled, userState) {
        }
    }
    
    public partial class SearchByUserCompletedEventArgs : CompletedEventArgs<System.Collections.ObjectModel.ObservableCollection<System.Collections.ObjectModel.ObservableCollection<string>>> {
        
        public SearchByUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(results, exception, cancelled, userState) {
        }
    }
    
    public partial class SearchByUserIdCompletedEventArgs : CompletedEventArgs<System.Collections.ObjectModel.ObservableCollection<System.Collections.ObjectModel.ObservableCollection<string>>> {
        
        public SearchByUserIdCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(results, exception, cancelled, userState) {
        }
    }
    
    public partial class UserLookupCompletedEventArgs : CompletedEventArgs<System.Collections.ObjectModel.ObservableCollection<System.Collections.ObjectModel.ObservableCollection<string>>> {
        
        public UserLookupCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(results, exception, cancelled, userState) {
        }
    }
    
    public partial class AdminGetLicenseeAuditCompletedEventArgs : CompletedEventArgs<System.Collections.ObjectModel.ObservableCollection<System.Collections.ObjectModel.ObservableCollection<string>>> {
        
        public AdminGetLicenseeAuditCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(results, exception, cancelled, userState) {
        }
    }
    
    public partial class AdminGetLicensesForUserCompletedEventArgs : CompletedEventArgs<System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.License>> {
        
        public AdminGetLicensesForUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(results, exception, cancelled, userState) {
        }
    }
    
    public partial class AdminGetLicensesForOwnerCompletedEventArgs : CompletedEventArgs<System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.License>> {
        
        public AdminGetLicensesForOwnerCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(results, exception, cancelled, userState) {
        }
    }
}
