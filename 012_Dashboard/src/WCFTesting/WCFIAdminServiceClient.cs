namespace Dashboard.WCFTesting {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class WCFIAdminServiceClient : System.ServiceModel.ClientBase<WCFIAdminService>, WCFIAdminService {
        
        private BeginOperationDelegate onBeginGetUserRolesDelegate;
        
        private EndOperationDelegate onEndGetUserRolesDelegate;
        
        private System.Threading.SendOrPostCallback onGetUserRolesCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetLicenseDelegate;
        
        private EndOperationDelegate onEndGetLicenseDelegate;
        
        private System.Threading.SendOrPostCallback onGetLicenseCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetLicensesDelegate;
        
        private EndOperationDelegate onEndGetLicensesDelegate;
        
        private System.Threading.SendOrPostCallback onGetLicensesCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetOrdersDelegate;
        
        private EndOperationDelegate onEndGetOrdersDelegate;
        
        private System.Threading.SendOrPostCallback onGetOrdersCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetLicenseForOrderDelegate;
        
        private EndOperationDelegate onEndGetLicenseForOrderDelegate;
        
        private System.Threading.SendOrPostCallback onGetLicenseForOrderCompletedDelegate;
        
        private BeginOperationDelegate onBeginUpdateDelegate;
        
        private EndOperationDelegate onEndUpdateDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateCompletedDelegate;
        
        private BeginOperationDelegate onBeginChangeAdminDelegate;
        
        private EndOperationDelegate onEndChangeAdminDelegate;
        
        private System.Threading.SendOrPostCallback onChangeAdminCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetLicenseActivityDelegate;
        
        private EndOperationDelegate onEndGetLicenseActivityDelegate;
        
        private System.Threading.SendOrPostCallback onGetLicenseActivityCompletedDelegate;
        
        private BeginOperationDelegate onBeginCheckValidUserDelegate;
        
        private EndOperationDelegate onEndCheckValidUserDelegate;
        
        private System.Threading.SendOrPostCallback onCheckValidUserCompletedDelegate;
        
        private BeginOperationDelegate onBeginRegisterLicenseDelegate;
        
        private EndOperationDelegate onEndRegisterLicenseDelegate;
        
        private System.Threading.SendOrPostCallback onRegisterLicenseCompletedDelegate;
        
        private BeginOperationDelegate onBeginUnRegisterLicenseDelegate;
        
        private EndOperationDelegate onEndUnRegisterLicenseDelegate;
        
        private System.Threading.SendOrPostCallback onUnRegisterLicenseCompletedDelegate;
        
        private BeginOperationDelegate onBeginRelinquishCheckoutDelegate;
        
        private EndOperationDelegate onEndRelinquishCheckoutDelegate;
        
        private System.Threading.SendOrPostCallback onRelinquishCheckoutCompletedDelegate;
        
        private BeginOperationDelegate onBeginSearchByUserDelegate;
        
        private EndOperationDelegate onEndSearchByUserDelegate;
        
        private System.Threading.SendOrPostCallback onSearchByUserCompletedDelegate;
        
        private BeginOperationDelegate onBeginSearchByUserIdDelegate;
        
        private EndOperationDelegate onEndSearchByUserIdDelegate;
        
        private System.Threading.SendOrPostCallback onSearchByUserIdCompletedDelegate;
        
        private BeginOperationDelegate onBeginUserLookupDelegate;
        
        private EndOperationDelegate onEndUserLookupDelegate;
        
        private System.Threading.SendOrPostCallback onUserLookupCompletedDelegate;
        
        private BeginOperationDelegate onBeginAdminGetLicenseeAuditDelegate;
        
        private EndOperationDelegate onEndAdminGetLicenseeAuditDelegate;
        
        private System.Threading.SendOrPostCallback onAdminGetLicenseeAuditCompletedDelegate;
        
        private BeginOperationDelegate onBeginAdminGetLicensesForUserDelegate;
        
        private EndOperationDelegate onEndAdminGetLicensesForUserDelegate;
        
        private System.Threading.SendOrPostCallback onAdminGetLicensesForUserCompletedDelegate;
        
        private BeginOperationDelegate onBeginAdminGetLicensesForOwnerDelegate;
        
        private EndOperationDelegate onEndAdminGetLicensesForOwnerDelegate;
        
        private System.Threading.SendOrPostCallback onAdminGetLicensesForOwnerCompletedDelegate;

        public event System.EventHandler<GetUserRolesCompletedEventArgs> GetUserRolesCompleted;
        
        public event System.EventHandler<GetLicenseCompletedEventArgs> GetLicenseCompleted;
        
        public event System.EventHandler<GetLicensesCompletedEventArgs> GetLicensesCompleted;
        
        public event System.EventHandler<GetOrdersCompletedEventArgs> GetOrdersCompleted;
        
        public event System.EventHandler<GetLicenseForOrderCompletedEventArgs> GetLicenseForOrderCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> UpdateCompleted;
        
        public event System.EventHandler<ChangeAdminCompletedEventArgs> ChangeAdminCompleted;
        
        public event System.EventHandler<GetLicenseActivityCompletedEventArgs> GetLicenseActivityCompleted;
        
        public event System.EventHandler<CheckValidUserCompletedEventArgs> CheckValidUserCompleted;
        
        public event System.EventHandler<RegisterLicenseCompletedEventArgs> RegisterLicenseCompleted;
        
        public event System.EventHandler<UnRegisterLicenseCompletedEventArgs> UnRegisterLicenseCompleted;
        
        public event System.EventHandler<RelinquishCheckoutCompletedEventArgs> RelinquishCheckoutCompleted;
        
        public event System.EventHandler<SearchByUserCompletedEventArgs> SearchByUserCompleted;
        
        public event System.EventHandler<SearchByUserIdCompletedEventArgs> SearchByUserIdCompleted;
        
        public event System.EventHandler<UserLookupCompletedEventArgs> UserLookupCompleted;
        
        public event System.EventHandler<AdminGetLicenseeAuditCompletedEventArgs> AdminGetLicenseeAuditCompleted;
        
        public event System.EventHandler<AdminGetLicensesForUserCompletedEventArgs> AdminGetLicensesForUserCompleted;
        
        public event System.EventHandler<AdminGetLicensesForOwnerCompletedEventArgs> AdminGetLicensesForOwnerCompleted;

        public WCFIAdminServiceClient() {
        }
        
        public WCFIAdminServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public WCFIAdminServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public WCFIAdminServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public WCFIAdminServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        public System.Collections.ObjectModel.ObservableCollection<string> GetUserRoles() {
            return base.Channel.GetUserRoles();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetUserRoles(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUserRoles(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<string> EndGetUserRoles(System.IAsyncResult result) {
            return base.Channel.EndGetUserRoles(result);
        }
        
        private System.IAsyncResult OnBeginGetUserRoles(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetUserRoles(callback, asyncState);
        }
        
        private object[] OnEndGetUserRoles(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<string> retVal = this.EndGetUserRoles(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetUserRolesCompleted(object state) {
            if ((this.GetUserRolesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetUserRolesCompleted(this, new GetUserRolesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetUserRolesAsync() {
            this.GetUserRolesAsync(null);
        }
        
        public void GetUserRolesAsync(object userState) {
            if ((this.onBeginGetUserRolesDelegate == null)) {
                this.onBeginGetUserRolesDelegate = new BeginOperationDelegate(this.OnBeginGetUserRoles);
            }
            if ((this.onEndGetUserRolesDelegate == null)) {
                this.onEndGetUserRolesDelegate = new EndOperationDelegate(this.OnEndGetUserRoles);
            }
            if ((this.onGetUserRolesCompletedDelegate == null)) {
                this.onGetUserRolesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUserRolesCompleted);
            }
            base.InvokeAsync(this.onBeginGetUserRolesDelegate, null, this.onEndGetUserRolesDelegate, this.onGetUserRolesCompletedDelegate, userState);
        }
        
        public ZalviRa.Elements.Hydrogen.Domain.License GetLicense(int id) {
            return base.Channel.GetLicense(id);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetLicense(int id, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetLicense(id, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ZalviRa.Elements.Hydrogen.Domain.License EndGetLicense(System.IAsyncResult result) {
            return base.Channel.EndGetLicense(result);
        }
        
        private System.IAsyncResult OnBeginGetLicense(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int id = ((int)(inValues[0]));
            return this.BeginGetLicense(id, callback, asyncState);
        }
        
        private object[] OnEndGetLicense(System.IAsyncResult result) {
            ZalviRa.Elements.Hydrogen.Domain.License retVal = this.EndGetLicense(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetLicenseCompleted(object state) {
            if ((this.GetLicenseCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetLicenseCompleted(this, new GetLicenseCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetLicenseAsync(int id) {
            this.GetLicenseAsync(id, null);
        }
        
        public void GetLicenseAsync(int id, object userState) {
            if ((this.onBeginGetLicenseDelegate == null)) {
                this.onBeginGetLicenseDelegate = new BeginOperationDelegate(this.OnBeginGetLicense);
            }
            if ((this.onEndGetLicenseDelegate == null)) {
                this.onEndGetLicenseDelegate = new EndOperationDelegate(this.OnEndGetLicense);
            }
            if ((this.onGetLicenseCompletedDelegate == null)) {
                this.onGetLicenseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetLicenseCompleted);
            }
            base.InvokeAsync(this.onBeginGetLicenseDelegate, new object[] {
                        id}, this.onEndGetLicenseDelegate, this.onGetLicenseCompletedDelegate, userState);
        }
        
        public System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.License> GetLicenses(bool includeVoids) {
            return base.Channel.GetLicenses(includeVoids);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetLicenses(bool includeVoids, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetLicenses(includeVoids, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.License> EndGetLicenses(System.IAsyncResult result) {
            return base.Channel.EndGetLicenses(result);
        }
        
        private System.IAsyncResult OnBeginGetLicenses(object[] inValues, System.AsyncCallback callback, object asyncState) {
            bool includeVoids = ((bool)(inValues[0]));
            return this.BeginGetLicenses(includeVoids, callback, asyncState);
        }
        
        private object[] OnEndGetLicenses(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.License> retVal = this.EndGetLicenses(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetLicensesCompleted(object state) {
            if ((this.GetLicensesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetLicensesCompleted(this, new GetLicensesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetLicensesAsync(bool includeVoids) {
            this.GetLicensesAsync(includeVoids, null);
        }
        
        public void GetLicensesAsync(bool includeVoids, object userState) {
            if ((this.onBeginGetLicensesDelegate == null)) {
                this.onBeginGetLicensesDelegate = new BeginOperationDelegate(this.OnBeginGetLicenses);
            }
            if ((this.onEndGetLicensesDelegate == null)) {
                this.onEndGetLicensesDelegate = new EndOperationDelegate(this.OnEndGetLicenses);
            }
            if ((this.onGetLicensesCompletedDelegate == null)) {
                this.onGetLicensesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetLicensesCompleted);
            }
            base.InvokeAsync(this.onBeginGetLicensesDelegate, new object[] {
                        includeVoids}, this.onEndGetLicensesDelegate, this.onGetLicensesCompletedDelegate, userState);
        }
        
        public System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.OrdersList> GetOrders(bool includeVoids) {
            return base.Channel.GetOrders(includeVoids);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetOrders(bool includeVoids, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetOrders(includeVoids, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.OrdersList> EndGetOrders(System.IAsyncResult result) {
            return base.Channel.EndGetOrders(result);
        }
        
        private System.IAsyncResult OnBeginGetOrders(object[] inValues, System.AsyncCallback callback, object asyncState) {
            bool includeVoids = ((bool)(inValues[0]));
            return this.BeginGetOrders(includeVoids, callback, asyncState);
        }
        
        private object[] OnEndGetOrders(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.OrdersList> retVal = this.EndGetOrders(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetOrdersCompleted(object state) {
            if ((this.GetOrdersCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetOrdersCompleted(this, new GetOrdersCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetOrdersAsync(bool includeVoids) {
            this.GetOrdersAsync(includeVoids, null);
        }
        
        public void GetOrdersAsync(bool includeVoids, object userState) {
            if ((this.onBeginGetOrdersDelegate == null)) {
                this.onBeginGetOrdersDelegate = new BeginOperationDelegate(this.OnBeginGetOrders);
            }
            if ((this.onEndGetOrdersDelegate == null)) {
                this.onEndGetOrdersDelegate = new EndOperationDelegate(this.OnEndGetOrders);
            }
            if ((this.onGetOrdersCompletedDelegate == null)) {
                this.onGetOrdersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetOrdersCompleted);
            }
            base.InvokeAsync(this.onBeginGetOrdersDelegate, new object[] {
                        includeVoids}, this.onEndGetOrdersDelegate, this.onGetOrdersCompletedDelegate, userState);
        }
        
        public System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.License> GetLicenseForOrder(int orderId) {
            return base.Channel.GetLicenseForOrder(orderId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetLicenseForOrder(int orderId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetLicenseForOrder(orderId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.License> EndGetLicenseForOrder(System.IAsyncResult result) {
            return base.Channel.EndGetLicenseForOrder(result);
        }
        
        private System.IAsyncResult OnBeginGetLicenseForOrder(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int orderId = ((int)(inValues[0]));
            return this.BeginGetLicenseForOrder(orderId, callback, asyncState);
        }
        
        private object[] OnEndGetLicenseForOrder(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.License> retVal = this.EndGetLicenseForOrder(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetLicenseForOrderCompleted(object state) {
            if ((this.GetLicenseForOrderCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetLicenseForOrderCompleted(this, new GetLicenseForOrderCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetLicenseForOrderAsync(int orderId) {
            this.GetLicenseForOrderAsync(orderId, null);
        }
        
        public void GetLicenseForOrderAsync(int orderId, object userState) {
            if ((this.onBeginGetLicenseForOrderDelegate == null)) {
                this.onBeginGetLicenseForOrderDelegate = new BeginOperationDelegate(this.OnBeginGetLicenseForOrder);
            }
            if ((this.onEndGetLicenseForOrderDelegate == null)) {
                this.onEndGetLicenseForOrderDelegate = new EndOperationDelegate(this.OnEndGetLicenseForOrder);
            }
            if ((this.onGetLicenseForOrderCompletedDelegate == null)) {
                this.onGetLicenseForOrderCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetLicenseForOrderCompleted);
            }
            base.InvokeAsync(this.onBeginGetLicenseForOrderDelegate, new object[] {
                        orderId}, this.onEndGetLicenseForOrderDelegate, this.onGetLicenseForOrderCompletedDelegate, userState);
        }
        
        public void Update(ZalviRa.Elements.Hydrogen.Domain.License license) {
            base.Channel.Update(license);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdate(ZalviRa.Elements.Hydrogen.Domain.License license, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdate(license, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndUpdate(System.IAsyncResult result) {
            base.Channel.EndUpdate(result);
        }
        
        private System.IAsyncResult OnBeginUpdate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ZalviRa.Elements.Hydrogen.Domain.License license = ((ZalviRa.Elements.Hydrogen.Domain.License)(inValues[0]));
            return this.BeginUpdate(license, callback, asyncState);
        }
        
        private object[] OnEndUpdate(System.IAsyncResult result) {
            this.EndUpdate(result);
            return null;
        }
        
        private void OnUpdateCompleted(object state) {
            if ((this.UpdateCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.UpdateCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpdateAsync(ZalviRa.Elements.Hydrogen.Domain.License license) {
            this.UpdateAsync(license, null);
        }
        
        public void UpdateAsync(ZalviRa.Elements.Hydrogen.Domain.License license, object userState) {
            if ((this.onBeginUpdateDelegate == null)) {
                this.onBeginUpdateDelegate = new BeginOperationDelegate(this.OnBeginUpdate);
            }
            if ((this.onEndUpdateDelegate == null)) {
                this.onEndUpdateDelegate = new EndOperationDelegate(this.OnEndUpdate);
            }
            if ((this.onUpdateCompletedDelegate == null)) {
                this.onUpdateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateDelegate, new object[] {
                        license}, this.onEndUpdateDelegate, this.onUpdateCompletedDelegate, userState);
        }
        
        public ZalviRa.Elements.Hydrogen.Domain.License ChangeAdmin(int licenseId, int adminId) {
            return base.Channel.ChangeAdmin(licenseId, adminId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginChangeAdmin(int licenseId, int adminId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginChangeAdmin(licenseId, adminId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ZalviRa.Elements.Hydrogen.Domain.License EndChangeAdmin(System.IAsyncResult result) {
            return base.Channel.EndChangeAdmin(result);
        }
        
        private System.IAsyncResult OnBeginChangeAdmin(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int licenseId = ((int)(inValues[0]));
            int adminId = ((int)(inValues[1]));
            return this.BeginChangeAdmin(licenseId, adminId, callback, asyncState);
        }
        
        private object[] OnEndChangeAdmin(System.IAsyncResult result) {
            ZalviRa.Elements.Hydrogen.Domain.License retVal = this.EndChangeAdmin(result);
            return new object[] {
                    retVal};
        }
        
        private void OnChangeAdminCompleted(object state) {
            if ((this.ChangeAdminCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ChangeAdminCompleted(this, new ChangeAdminCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ChangeAdminAsync(int licenseId, int adminId) {
            this.ChangeAdminAsync(licenseId, adminId, null);
        }
        
        public void ChangeAdminAsync(int licenseId, int adminId, object userState) {
            if ((this.onBeginChangeAdminDelegate == null)) {
                this.onBeginChangeAdminDelegate = new BeginOperationDelegate(this.OnBeginChangeAdmin);
            }
            if ((this.onEndChangeAdminDelegate == null)) {
                this.onEndChangeAdminDelegate = new EndOperationDelegate(this.OnEndChangeAdmin);
            }
            if ((this.onChangeAdminCompletedDelegate == null)) {
                this.onChangeAdminCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnChangeAdminCompleted);
            }
            base.InvokeAsync(this.onBeginChangeAdminDelegate, new object[] {
                        licenseId,
                        adminId}, this.onEndChangeAdminDelegate, this.onChangeAdminCompletedDelegate, userState);
        }
        
        public System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.LicenseActivity> GetLicenseActivity(System.Collections.ObjectModel.ObservableCollection<int> Ids) {
            return base.Channel.GetLicenseActivity(Ids);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetLicenseActivity(System.Collections.ObjectModel.ObservableCollection<int> Ids, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetLicenseActivity(Ids, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.LicenseActivity> EndGetLicenseActivity(System.IAsyncResult result) {
            return base.Channel.EndGetLicenseActivity(result);
        }
        
        private System.IAsyncResult OnBeginGetLicenseActivity(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Collections.ObjectModel.ObservableCollection<int> Ids = ((System.Collections.ObjectModel.ObservableCollection<int>)(inValues[0]));
            return this.BeginGetLicenseActivity(Ids, callback, asyncState);
        }
        
        private object[] OnEndGetLicenseActivity(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.LicenseActivity> retVal = this.EndGetLicenseActivity(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetLicenseActivityCompleted(object state) {
            if ((this.GetLicenseActivityCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetLicenseActivityCompleted(this, new GetLicenseActivityCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetLicenseActivityAsync(System.Collections.ObjectModel.ObservableCollection<int> Ids) {
            this.GetLicenseActivityAsync(Ids, null);
        }
        
        public void GetLicenseActivityAsync(System.Collections.ObjectModel.ObservableCollection<int> Ids, object userState) {
            if ((this.onBeginGetLicenseActivityDelegate == null)) {
                this.onBeginGetLicenseActivityDelegate = new BeginOperationDelegate(this.OnBeginGetLicenseActivity);
            }
            if ((this.onEndGetLicenseActivityDelegate == null)) {
                this.onEndGetLicenseActivityDelegate = new EndOperationDelegate(this.OnEndGetLicenseActivity);
            }
            if ((this.onGetLicenseActivityCompletedDelegate == null)) {
                this.onGetLicenseActivityCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetLicenseActivityCompleted);
            }
            base.InvokeAsync(this.onBeginGetLicenseActivityDelegate, new object[] {
                        Ids}, this.onEndGetLicenseActivityDelegate, this.onGetLicenseActivityCompletedDelegate, userState);
        }
        
        public int CheckValidUser(string email) {
            return base.Channel.CheckValidUser(email);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCheckValidUser(string email, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCheckValidUser(email, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndCheckValidUser(System.IAsyncResult result) {
            return base.Channel.EndCheckValidUser(result);
        }
        
        private System.IAsyncResult OnBeginCheckValidUser(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string email = ((string)(inValues[0]));
            return this.BeginCheckValidUser(email, callback, asyncState);
        }
        
        private object[] OnEndCheckValidUser(System.IAsyncResult result) {
            int retVal = this.EndCheckValidUser(result);
            return new object[] {
                    retVal};
        }
        
        private void OnCheckValidUserCompleted(object state) {
            if ((this.CheckValidUserCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.CheckValidUserCompleted(this, new CheckValidUserCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CheckValidUserAsync(string email) {
            this.CheckValidUserAsync(email, null);
        }
        
        public void CheckValidUserAsync(string email, object userState) {
            if ((this.onBeginCheckValidUserDelegate == null)) {
                this.onBeginCheckValidUserDelegate = new BeginOperationDelegate(this.OnBeginCheckValidUser);
            }
            if ((this.onEndCheckValidUserDelegate == null)) {
                this.onEndCheckValidUserDelegate = new EndOperationDelegate(this.OnEndCheckValidUser);
            }
            if ((this.onCheckValidUserCompletedDelegate == null)) {
                this.onCheckValidUserCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCheckValidUserCompleted);
            }
            base.InvokeAsync(this.onBeginCheckValidUserDelegate, new object[] {
                        email}, this.onEndCheckValidUserDelegate, this.onCheckValidUserCompletedDelegate, userState);
        }
        
        public ZalviRa.Elements.Hydrogen.Domain.License RegisterLicense(string email, int licenseId) {
            return base.Channel.RegisterLicense(email, licenseId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRegisterLicense(string email, int licenseId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRegisterLicense(email, licenseId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ZalviRa.Elements.Hydrogen.Domain.License EndRegisterLicense(System.IAsyncResult result) {
            return base.Channel.EndRegisterLicense(result);
        }
        
        private System.IAsyncResult OnBeginRegisterLicense(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string email = ((string)(inValues[0]));
            int licenseId = ((int)(inValues[1]));
            return this.BeginRegisterLicense(email, licenseId, callback, asyncState);
        }
        
        private object[] OnEndRegisterLicense(System.IAsyncResult result) {
            ZalviRa.Elements.Hydrogen.Domain.License retVal = this.EndRegisterLicense(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRegisterLicenseCompleted(object state) {
            if ((this.RegisterLicenseCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.RegisterLicenseCompleted(this, new RegisterLicenseCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RegisterLicenseAsync(string email, int licenseId) {
            this.RegisterLicenseAsync(email, licenseId, null);
        }
        
        public void RegisterLicenseAsync(string email, int licenseId, object userState) {
            if ((this.onBeginRegisterLicenseDelegate == null)) {
                this.onBeginRegisterLicenseDelegate = new BeginOperationDelegate(this.OnBeginRegisterLicense);
            }
            if ((this.onEndRegisterLicenseDelegate == null)) {
                this.onEndRegisterLicenseDelegate = new EndOperationDelegate(this.OnEndRegisterLicense);
            }
            if ((this.onRegisterLicenseCompletedDelegate == null)) {
                this.onRegisterLicenseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRegisterLicenseCompleted);
            }
            base.InvokeAsync(this.onBeginRegisterLicenseDelegate, new object[] {
                        email,
                        licenseId}, this.onEndRegisterLicenseDelegate, this.onRegisterLicenseCompletedDelegate, userState);
        }
        
        public ZalviRa.Elements.Hydrogen.Domain.License UnRegisterLicense(int userId, int licenseId) {
            return base.Channel.UnRegisterLicense(userId, licenseId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUnRegisterLicense(int userId, int licenseId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUnRegisterLicense(userId, licenseId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ZalviRa.Elements.Hydrogen.Domain.License EndUnRegisterLicense(System.IAsyncResult result) {
            return base.Channel.EndUnRegisterLicense(result);
        }
        
        private System.IAsyncResult OnBeginUnRegisterLicense(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int userId = ((int)(inValues[0]));
            int licenseId = ((int)(inValues[1]));
            return this.BeginUnRegisterLicense(userId, licenseId, callback, asyncState);
        }
        
        private object[] OnEndUnRegisterLicense(System.IAsyncResult result) {
            ZalviRa.Elements.Hydrogen.Domain.License retVal = this.EndUnRegisterLicense(result);
            return new object[] {
                    retVal};
        }
        
        private void OnUnRegisterLicenseCompleted(object state) {
            if ((this.UnRegisterLicenseCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.UnRegisterLicenseCompleted(this, new UnRegisterLicenseCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UnRegisterLicenseAsync(int userId, int licenseId) {
            this.UnRegisterLicenseAsync(userId, licenseId, null);
        }
        
        public void UnRegisterLicenseAsync(int userId, int licenseId, object userState) {
            if ((this.onBeginUnRegisterLicenseDelegate == null)) {
                this.onBeginUnRegisterLicenseDelegate = new BeginOperationDelegate(this.OnBeginUnRegisterLicense);
            }
            if ((this.onEndUnRegisterLicenseDelegate == null)) {
                this.onEndUnRegisterLicenseDelegate = new EndOperationDelegate(this.OnEndUnRegisterLicense);
            }
            if ((this.onUnRegisterLicenseCompletedDelegate == null)) {
                this.onUnRegisterLicenseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUnRegisterLicenseCompleted);
            }
            base.InvokeAsync(this.onBeginUnRegisterLicenseDelegate, new object[] {
                        userId,
                        licenseId}, this.onEndUnRegisterLicenseDelegate, this.onUnRegisterLicenseCompletedDelegate, userState);
        }
        
        public System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.LicenseActivity> RelinquishCheckout(int userId, int licenseId) {
            return base.Channel.RelinquishCheckout(userId, licenseId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRelinquishCheckout(int userId, int licenseId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRelinquishCheckout(userId, licenseId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.LicenseActivity> EndRelinquishCheckout(System.IAsyncResult result) {
            return base.Channel.EndRelinquishCheckout(result);
        }
        
        private System.IAsyncResult OnBeginRelinquishCheckout(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int userId = ((int)(inValues[0]));
            int licenseId = ((int)(inValues[1]));
            return this.BeginRelinquishCheckout(userId, licenseId, callback, asyncState);
        }
        
        private object[] OnEndRelinquishCheckout(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.LicenseActivity> retVal = this.EndRelinquishCheckout(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRelinquishCheckoutCompleted(object state) {
            if ((this.RelinquishCheckoutCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.RelinquishCheckoutCompleted(this, new RelinquishCheckoutCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RelinquishCheckoutAsync(int userId, int licenseId) {
            this.RelinquishCheckoutAsync(userId, licenseId, null);
        }
        
        public void RelinquishCheckoutAsync(int userId, int licenseId, object userState) {
            if ((this.onBeginRelinquishCheckoutDelegate == null)) {
                this.onBeginRelinquishCheckoutDelegate = new BeginOperationDelegate(this.OnBeginRelinquishCheckout);
            }
            if ((this.onEndRelinquishCheckoutDelegate == null)) {
                this.onEndRelinquishCheckoutDelegate = new EndOperationDelegate(this.OnEndRelinquishCheckout);
            }
            if ((this.onRelinquishCheckoutCompletedDelegate == null)) {
                this.onRelinquishCheckoutCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRelinquishCheckoutCompleted);
            }
            base.InvokeAsync(this.onBeginRelinquishCheckoutDelegate, new object[] {
                        userId,
                        licenseId}, this.onEndRelinquishCheckoutDelegate, this.onRelinquishCheckoutCompletedDelegate, userState);
        }
        
        public System.Collections.ObjectModel.ObservableCollection<System.Collections.ObjectModel.ObservableCollection<string>> SearchByUser(string searchTerm) {
            return base.Channel.SearchByUser(searchTerm);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSearchByUser(string searchTerm, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSearchByUser(searchTerm, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<System.Collections.ObjectModel.ObservableCollection<string>> EndSearchByUser(System.IAsyncResult result) {
            return base.Channel.EndSearchByUser(result);
        }
        
        private System.IAsyncResult OnBeginSearchByUser(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string searchTerm = ((string)(inValues[0]));
            return this.BeginSearchByUser(searchTerm, callback, asyncState);
        }
        
        private object[] OnEndSearchByUser(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<System.Collections.ObjectModel.ObservableCollection<string>> retVal = this.EndSearchByUser(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSearchByUserCompleted(object state) {
            if ((this.SearchByUserCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SearchByUserCompleted(this, new SearchByUserCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SearchByUserAsync(string searchTerm) {
            this.SearchByUserAsync(searchTerm, null);
        }
        
        public void SearchByUserAsync(string searchTerm, object userState) {
            if ((this.onBeginSearchByUserDelegate == null)) {
                this.onBeginSearchByUserDelegate = new BeginOperationDelegate(this.OnBeginSearchByUser);
            }
            if ((this.onEndSearchByUserDelegate == null)) {
                this.onEndSearchByUserDelegate = new EndOperationDelegate(this.OnEndSearchByUser);
            }
            if ((this.onSearchByUserCompletedDelegate == null)) {
                this.onSearchByUserCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSearchByUserCompleted);
            }
            base.InvokeAsync(this.onBeginSearchByUserDelegate, new object[] {
                        searchTerm}, this.onEndSearchByUserDelegate, this.onSearchByUserCompletedDelegate, userState);
        }
        
        public System.Collections.ObjectModel.ObservableCollection<System.Collections.ObjectModel.ObservableCollection<string>> SearchByUserId(int userId) {
            return base.Channel.SearchByUserId(userId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSearchByUserId(int userId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSearchByUserId(userId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<System.Collections.ObjectModel.ObservableCollection<string>> EndSearchByUserId(System.IAsyncResult result) {
            return base.Channel.EndSearchByUserId(result);
        }
        
        private System.IAsyncResult OnBeginSearchByUserId(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int userId = ((int)(inValues[0]));
            return this.BeginSearchByUserId(userId, callback, asyncState);
        }
        
        private object[] OnEndSearchByUserId(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<System.Collections.ObjectModel.ObservableCollection<string>> retVal = this.EndSearchByUserId(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSearchByUserIdCompleted(object state) {
            if ((this.SearchByUserIdCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SearchByUserIdCompleted(this, new SearchByUserIdCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SearchByUserIdAsync(int userId) {
            this.SearchByUserIdAsync(userId, null);
        }
        
        public void SearchByUserIdAsync(int userId, object userState) {
            if ((this.onBeginSearchByUserIdDelegate == null)) {
                this.onBeginSearchByUserIdDelegate = new BeginOperationDelegate(this.OnBeginSearchByUserId);
            }
            if ((this.onEndSearchByUserIdDelegate == null)) {
                this.onEndSearchByUserIdDelegate = new EndOperationDelegate(this.OnEndSearchByUserId);
            }
            if ((this.onSearchByUserIdCompletedDelegate == null)) {
                this.onSearchByUserIdCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSearchByUserIdCompleted);
            }
            base.InvokeAsync(this.onBeginSearchByUserIdDelegate, new object[] {
                        userId}, this.onEndSearchByUserIdDelegate, this.onSearchByUserIdCompletedDelegate, userState);
        }
        
        public System.Collections.ObjectModel.ObservableCollection<System.Collections.ObjectModel.ObservableCollection<string>> UserLookup(string searchTerm) {
            return base.Channel.UserLookup(searchTerm);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUserLookup(string searchTerm, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUserLookup(searchTerm, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<System.Collections.ObjectModel.ObservableCollection<string>> EndUserLookup(System.IAsyncResult result) {
            return base.Channel.EndUserLookup(result);
        }
        
        private System.IAsyncResult OnBeginUserLookup(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string searchTerm = ((string)(inValues[0]));
            return this.BeginUserLookup(searchTerm, callback, asyncState);
        }
        
        private object[] OnEndUserLookup(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<System.Collections.ObjectModel.ObservableCollection<string>> retVal = this.EndUserLookup(result);
            return new object[] {
                    retVal};
        }
        
        private void OnUserLookupCompleted(object state) {
            if ((this.UserLookupCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.UserLookupCompleted(this, new UserLookupCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UserLookupAsync(string searchTerm) {
            this.UserLookupAsync(searchTerm, null);
        }
        
        public void UserLookupAsync(string searchTerm, object userState) {
            if ((this.onBeginUserLookupDelegate == null)) {
                this.onBeginUserLookupDelegate = new BeginOperationDelegate(this.OnBeginUserLookup);
            }
            if ((this.onEndUserLookupDelegate == null)) {
                this.onEndUserLookupDelegate = new EndOperationDelegate(this.OnEndUserLookup);
            }
            if ((this.onUserLookupCompletedDelegate == null)) {
                this.onUserLookupCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUserLookupCompleted);
            }
            base.InvokeAsync(this.onBeginUserLookupDelegate, new object[] {
                        searchTerm}, this.onEndUserLookupDelegate, this.onUserLookupCompletedDelegate, userState);
        }
        
        public System.Collections.ObjectModel.ObservableCollection<System.Collections.ObjectModel.ObservableCollection<string>> AdminGetLicenseeAudit() {
            return base.Channel.AdminGetLicenseeAudit();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAdminGetLicenseeAudit(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAdminGetLicenseeAudit(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<System.Collections.ObjectModel.ObservableCollection<string>> EndAdminGetLicenseeAudit(System.IAsyncResult result) {
            return base.Channel.EndAdminGetLicenseeAudit(result);
        }
        
        private System.IAsyncResult OnBeginAdminGetLicenseeAudit(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginAdminGetLicenseeAudit(callback, asyncState);
        }
        
        private object[] OnEndAdminGetLicenseeAudit(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<System.Collections.ObjectModel.ObservableCollection<string>> retVal = this.EndAdminGetLicenseeAudit(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAdminGetLicenseeAuditCompleted(object state) {
            if ((this.AdminGetLicenseeAuditCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.AdminGetLicenseeAuditCompleted(this, new AdminGetLicenseeAuditCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AdminGetLicenseeAuditAsync() {
            this.AdminGetLicenseeAuditAsync(null);
        }
        
        public void AdminGetLicenseeAuditAsync(object userState) {
            if ((this.onBeginAdminGetLicenseeAuditDelegate == null)) {
                this.onBeginAdminGetLicenseeAuditDelegate = new BeginOperationDelegate(this.OnBeginAdminGetLicenseeAudit);
            }
            if ((this.onEndAdminGetLicenseeAuditDelegate == null)) {
                this.onEndAdminGetLicenseeAuditDelegate = new EndOperationDelegate(this.OnEndAdminGetLicenseeAudit);
            }
            if ((this.onAdminGetLicenseeAuditCompletedDelegate == null)) {
                this.onAdminGetLicenseeAuditCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAdminGetLicenseeAuditCompleted);
            }
            base.InvokeAsync(this.onBeginAdminGetLicenseeAuditDelegate, null, this.onEndAdminGetLicenseeAuditDelegate, this.onAdminGetLicenseeAuditCompletedDelegate, userState);
        }
        
        public System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.License> AdminGetLicensesForUser(string email, bool includeInactives) {
            return base.Channel.AdminGetLicensesForUser(email, includeInactives);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAdminGetLicensesForUser(string email, bool includeInactives, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAdminGetLicensesForUser(email, includeInactives, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.License> EndAdminGetLicensesForUser(System.IAsyncResult result) {
            return base.Channel.EndAdminGetLicensesForUser(result);
        }
        
        private System.IAsyncResult OnBeginAdminGetLicensesForUser(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string email = ((string)(inValues[0]));
            bool includeInactives = ((bool)(inValues[1]));
            return this.BeginAdminGetLicensesForUser(email, includeInactives, callback, asyncState);
        }
        
        private object[] OnEndAdminGetLicensesForUser(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.License> retVal = this.EndAdminGetLicensesForUser(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAdminGetLicensesForUserCompleted(object state) {
            if ((this.AdminGetLicensesForUserCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.AdminGetLicensesForUserCompleted(this, new AdminGetLicensesForUserCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AdminGetLicensesForUserAsync(string email, bool includeInactives) {
            this.AdminGetLicensesForUserAsync(email, includeInactives, null);
        }
        
        public void AdminGetLicensesForUserAsync(string email, bool includeInactives, object userState) {
            if ((this.onBeginAdminGetLicensesForUserDelegate == null)) {
                this.onBeginAdminGetLicensesForUserDelegate = new BeginOperationDelegate(this.OnBeginAdminGetLicensesForUser);
            }
            if ((this.onEndAdminGetLicensesForUserDelegate == null)) {
                this.onEndAdminGetLicensesForUserDelegate = new EndOperationDelegate(this.OnEndAdminGetLicensesForUser);
            }
            if ((this.onAdminGetLicensesForUserCompletedDelegate == null)) {
                this.onAdminGetLicensesForUserCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAdminGetLicensesForUserCompleted);
            }
            base.InvokeAsync(this.onBeginAdminGetLicensesForUserDelegate, new object[] {
                        email,
                        includeInactives}, this.onEndAdminGetLicensesForUserDelegate, this.onAdminGetLicensesForUserCompletedDelegate, userState);
        }
        
        public System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.License> AdminGetLicensesForOwner(string email) {
            return base.Channel.AdminGetLicensesForOwner(email);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAdminGetLicensesForOwner(string email, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAdminGetLicensesForOwner(email, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.License> EndAdminGetLicensesForOwner(System.IAsyncResult result) {
            return base.Channel.EndAdminGetLicensesForOwner(result);
        }
        
        private System.IAsyncResult OnBeginAdminGetLicensesForOwner(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string email = ((string)(inValues[0]));
            return this.BeginAdminGetLicensesForOwner(email, callback, asyncState);
        }
        
        private object[] OnEndAdminGetLicensesForOwner(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<ZalviRa.Elements.Hydrogen.Domain.License> retVal = this.EndAdminGetLicensesForOwner(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAdminGetLicensesForOwnerCompleted(object state) {
            if ((this.AdminGetLicensesForOwnerCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.AdminGetLicensesForOwnerCompleted(this, new AdminGetLicensesForOwnerCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AdminGetLicensesForOwnerAsync(string email) {
            this.AdminGetLicensesForOwnerAsync(email, null);
        }
        
        public void AdminGetLicensesForOwnerAsync(string email, object userState) {
            if ((this.onBeginAdminGetLicensesForOwnerDelegate == null)) {
                this.onBeginAdminGetLicensesForOwnerDelegate = new BeginOperationDelegate(this.OnBeginAdminGetLicensesForOwner);
            }
            if ((this.onEndAdminGetLicensesForOwnerDelegate == null)) {
                this.onEndAdminGetLicensesForOwnerDelegate = new EndOperationDelegate(this.OnEndAdminGetLicensesForOwner);
            }
            if ((this.onAdminGetLicensesForOwnerCompletedDelegate == null)) {
                this.onAdminGetLicensesForOwnerCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAdminGetLicensesForOwnerCompleted);
            }
            base.InvokeAsync(this.onBeginAdminGetLicensesForOwnerDelegate, new object[] {
                        email}, this.onEndAdminGetLicensesForOwnerDelegate, this.onAdminGetLicensesForOwnerCompletedDelegate, userState);
        }
    }
}
