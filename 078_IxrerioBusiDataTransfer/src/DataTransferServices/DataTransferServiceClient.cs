namespace Ixrerio.Busi.DataTransfer.DataTransferServices {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    internal class DataTransferServiceClient : System.ServiceModel.ClientBase<IDataTransferService>, IDataTransferService {
        
        private System.ServiceModel.ClientBase<IDataTransferService>.BeginOperationDelegate onBeginValidateCredentialsDelegate;
        
        private System.ServiceModel.ClientBase<IDataTransferService>.EndOperationDelegate onEndValidateCredentialsDelegate;
        
        private System.Threading.SendOrPostCallback onValidateCredentialsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IDataTransferService>.BeginOperationDelegate onBeginSendToOnlineDelegate;
        
        private System.ServiceModel.ClientBase<IDataTransferService>.EndOperationDelegate onEndSendToOnlineDelegate;
        
        private System.Threading.SendOrPostCallback onSendToOnlineCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IDataTransferService>.BeginOperationDelegate onBeginGetProjectDataDelegate;
        
        private System.ServiceModel.ClientBase<IDataTransferService>.EndOperationDelegate onEndGetProjectDataDelegate;
        
        private System.Threading.SendOrPostCallback onGetProjectDataCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IDataTransferService>.BeginOperationDelegate onBeginGetPricelistDataDelegate;
        
        private System.ServiceModel.ClientBase<IDataTransferService>.EndOperationDelegate onEndGetPricelistDataDelegate;
        
        private System.Threading.SendOrPostCallback onGetPricelistDataCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IDataTransferService>.BeginOperationDelegate onBeginGetCompanyHeaderDataDelegate;
        
        private System.ServiceModel.ClientBase<IDataTransferService>.EndOperationDelegate onEndGetCompanyHeaderDataDelegate;
        
        private System.Threading.SendOrPostCallback onGetCompanyHeaderDataCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IDataTransferService>.BeginOperationDelegate onBeginGetModelOpenStatementDataDelegate;
        
        private System.ServiceModel.ClientBase<IDataTransferService>.EndOperationDelegate onEndGetModelOpenStatementDataDelegate;
        
        private System.Threading.SendOrPostCallback onGetModelOpenStatementDataCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IDataTransferService>.BeginOperationDelegate onBeginGetItemsFromOnlineDelegate;
        
        private System.ServiceModel.ClientBase<IDataTransferService>.EndOperationDelegate onEndGetItemsFromOnlineDelegate;
        
        private System.Threading.SendOrPostCallback onGetItemsFromOnlineCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IDataTransferService>.BeginOperationDelegate onBeginGetCompanyListDataDelegate;
        
        private System.ServiceModel.ClientBase<IDataTransferService>.EndOperationDelegate onEndGetCompanyListDataDelegate;
        
        private System.Threading.SendOrPostCallback onGetCompanyListDataCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IDataTransferService>.BeginOperationDelegate onBeginGetContactListDataDelegate;
        
        private System.ServiceModel.ClientBase<IDataTransferService>.EndOperationDelegate onEndGetContactListDataDelegate;
        
        private System.Threading.SendOrPostCallback onGetContactListDataCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IDataTransferService>.BeginOperationDelegate onBeginGetMacroDataDelegate;
        
        private System.ServiceModel.ClientBase<IDataTransferService>.EndOperationDelegate onEndGetMacroDataDelegate;
        
        private System.Threading.SendOrPostCallback onGetMacroDataCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IDataTransferService>.BeginOperationDelegate onBeginGetSketchTemplateDataDelegate;
        
        private System.ServiceModel.ClientBase<IDataTransferService>.EndOperationDelegate onEndGetSketchTemplateDataDelegate;
        
        private System.Threading.SendOrPostCallback onGetSketchTemplateDataCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IDataTransferService>.BeginOperationDelegate onBeginGetReportTemplateDataDelegate;
        
        private System.ServiceModel.ClientBase<IDataTransferService>.EndOperationDelegate onEndGetReportTemplateDataDelegate;
        
        private System.Threading.SendOrPostCallback onGetReportTemplateDataCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IDataTransferService>.BeginOperationDelegate onBeginGetPlFilterDataDelegate;
        
        private System.ServiceModel.ClientBase<IDataTransferService>.EndOperationDelegate onEndGetPlFilterDataDelegate;
        
        private System.Threading.SendOrPostCallback onGetPlFilterDataCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IDataTransferService>.BeginOperationDelegate onBeginGetProcessActivityDataDelegate;
        
        private System.ServiceModel.ClientBase<IDataTransferService>.EndOperationDelegate onEndGetProcessActivityDataDelegate;
        
        private System.Threading.SendOrPostCallback onGetProcessActivityDataCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IDataTransferService>.BeginOperationDelegate onBeginGetNoteTemplateDataDelegate;
        
        private System.ServiceModel.ClientBase<IDataTransferService>.EndOperationDelegate onEndGetNoteTemplateDataDelegate;
        
        private System.Threading.SendOrPostCallback onGetNoteTemplateDataCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IDataTransferService>.BeginOperationDelegate onBeginGetProjManTemplateDataDelegate;
        
        private System.ServiceModel.ClientBase<IDataTransferService>.EndOperationDelegate onEndGetProjManTemplateDataDelegate;
        
        private System.Threading.SendOrPostCallback onGetProjManTemplateDataCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IDataTransferService>.BeginOperationDelegate onBeginGetProjManResourceDataDelegate;
        
        private System.ServiceModel.ClientBase<IDataTransferService>.EndOperationDelegate onEndGetProjManResourceDataDelegate;
        
        private System.Threading.SendOrPostCallback onGetProjManResourceDataCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IDataTransferService>.BeginOperationDelegate onBeginGetProjManScheduleDataDelegate;
        
        private System.ServiceModel.ClientBase<IDataTransferService>.EndOperationDelegate onEndGetProjManScheduleDataDelegate;
        
        private System.Threading.SendOrPostCallback onGetProjManScheduleDataCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IDataTransferService>.BeginOperationDelegate onBeginGetSystemDataDelegate;
        
        private System.ServiceModel.ClientBase<IDataTransferService>.EndOperationDelegate onEndGetSystemDataDelegate;
        
        private System.Threading.SendOrPostCallback onGetSystemDataCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IDataTransferService>.BeginOperationDelegate onBeginReleaseCheckoutForEstimateDelegate;
        
        private System.ServiceModel.ClientBase<IDataTransferService>.EndOperationDelegate onEndReleaseCheckoutForEstimateDelegate;
        
        private System.Threading.SendOrPostCallback onReleaseCheckoutForEstimateCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IDataTransferService>.BeginOperationDelegate onBeginCheckIfProjectExistsAndInvalidProfilesVersionTwoDelegate;
        
        private System.ServiceModel.ClientBase<IDataTransferService>.EndOperationDelegate onEndCheckIfProjectExistsAndInvalidProfilesVersionTwoDelegate;
        
        private System.Threading.SendOrPostCallback onCheckIfProjectExistsAndInvalidProfilesVersionTwoCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IDataTransferService>.BeginOperationDelegate onBeginCheckIfProjectExistsAndForInvalidProfilesDelegate;
        
        private System.ServiceModel.ClientBase<IDataTransferService>.EndOperationDelegate onEndCheckIfProjectExistsAndForInvalidProfilesDelegate;
        
        private System.Threading.SendOrPostCallback onCheckIfProjectExistsAndForInvalidProfilesCompletedDelegate;
        
        public DataTransferServiceClient() {
        }
        
        public DataTransferServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public DataTransferServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DataTransferServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DataTransferServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public event System.EventHandler<ValidateCredentialsCompletedEventArgs> ValidateCredentialsCompleted;
        
        public event System.EventHandler<SendToOnlineCompletedEventArgs> SendToOnlineCompleted;
        
        public event System.EventHandler<GetProjectDataCompletedEventArgs> GetProjectDataCompleted;
        
        public event System.EventHandler<GetPricelistDataCompletedEventArgs> GetPricelistDataCompleted;
        
        public event System.EventHandler<GetCompanyHeaderDataCompletedEventArgs> GetCompanyHeaderDataCompleted;
        
        public event System.EventHandler<GetModelOpenStatementDataCompletedEventArgs> GetModelOpenStatementDataCompleted;
        
        public event System.EventHandler<GetItemsFromOnlineCompletedEventArgs> GetItemsFromOnlineCompleted;
        
        public event System.EventHandler<GetCompanyListDataCompletedEventArgs> GetCompanyListDataCompleted;
        
        public event System.EventHandler<GetContactListDataCompletedEventArgs> GetContactListDataCompleted;
        
        public event System.EventHandler<GetMacroDataCompletedEventArgs> GetMacroDataCompleted;
        
        public event System.EventHandler<GetSketchTemplateDataCompletedEventArgs> GetSketchTemplateDataCompleted;
        
        public event System.EventHandler<GetReportTemplateDataCompletedEventArgs> GetReportTemplateDataCompleted;
        
        public event System.EventHandler<GetPlFilterDataCompletedEventArgs> GetPlFilterDataCompleted;
        
        public event System.EventHandler<GetProcessActivityDataCompletedEventArgs> GetProcessActivityDataCompleted;
        
        public event System.EventHandler<GetNoteTemplateDataCompletedEventArgs> GetNoteTemplateDataCompleted;
        
        public event System.EventHandler<GetProjManTemplateDataCompletedEventArgs> GetProjManTemplateDataCompleted;
        
        public event System.EventHandler<GetProjManResourceDataCompletedEventArgs> GetProjManResourceDataCompleted;
        
        public event System.EventHandler<GetProjManScheduleDataCompletedEventArgs> GetProjManScheduleDataCompleted;
        
        public event System.EventHandler<GetSystemDataCompletedEventArgs> GetSystemDataCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ReleaseCheckoutForEstimateCompleted;
        
        public event System.EventHandler<CheckIfProjectExistsAndInvalidProfilesVersionTwoCompletedEventArgs> CheckIfProjectExistsAndInvalidProfilesVersionTwoCompleted;
        
        public event System.EventHandler<CheckIfProjectExistsAndForInvalidProfilesCompletedEventArgs> CheckIfProjectExistsAndForInvalidProfilesCompleted;
        
        public System.Collections.Generic.Dictionary<int, string> ValidateCredentials(out bool haveMatchingVersions, long xidNumber, string desktopVersion, string currentProjDocVersion, int currentSketchVersion) {
            return base.Channel.ValidateCredentials(out haveMatchingVersions, xidNumber, desktopVersion, currentProjDocVersion, currentSketchVersion);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginValidateCredentials(long xidNumber, string desktopVersion, string currentProjDocVersion, int currentSketchVersion, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginValidateCredentials(xidNumber, desktopVersion, currentProjDocVersion, currentSketchVersion, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.Generic.Dictionary<int, string> EndValidateCredentials(out bool haveMatchingVersions, System.IAsyncResult result) {
            return base.Channel.EndValidateCredentials(out haveMatchingVersions, result);
        }
        
        private System.IAsyncResult OnBeginValidateCredentials(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long xidNumber = ((long)(inValues[0]));
            string desktopVersion = ((string)(inValues[1]));
            string currentProjDocVersion = ((string)(inValues[2]));
            int currentSketchVersion = ((int)(inValues[3]));
            return this.BeginValidateCredentials(xidNumber, desktopVersion, currentProjDocVersion, currentSketchVersion, callback, asyncState);
        }
        
        private object[] OnEndValidateCredentials(System.IAsyncResult result) {
            bool haveMatchingVersions = this.GetDefaultValueForInitialization<bool>();
            System.Collections.Generic.Dictionary<int, string> retVal = this.EndValidateCredentials(out haveMatchingVersions, result);
            return new object[] {
                    haveMatchingVersions,
                    retVal};
        }
        
        private void OnValidateCredentialsCompleted(object state) {
            if ((this.ValidateCredentialsCompleted != null)) {
                System.ServiceModel.ClientBase<IDataTransferService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IDataTransferService>.InvokeAsyncCompletedEventArgs)(state));
                this.ValidateCredentialsCompleted(this, new ValidateCredentialsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ValidateCredentialsAsync(long xidNumber, string desktopVersion, string currentProjDocVersion, int currentSketchVersion) {
            this.ValidateCredentialsAsync(xidNumber, desktopVersion, currentProjDocVersion, currentSketchVersion, null);
        }
        
        public void ValidateCredentialsAsync(long xidNumber, string desktopVersion, string currentProjDocVersion, int currentSketchVersion, object userState) {
            if ((this.onBeginValidateCredentialsDelegate == null)) {
                this.onBeginValidateCredentialsDelegate = new System.ServiceModel.ClientBase<IDataTransferService>.BeginOperationDelegate(this.OnBeginValidateCredentials);
            }
            if ((this.onEndValidateCredentialsDelegate == null)) {
                this.onEndValidateCredentialsDelegate = new System.ServiceModel.ClientBase<IDataTransferService>.EndOperationDelegate(this.OnEndValidateCredentials);
            }
            if ((this.onValidateCredentialsCompletedDelegate == null)) {
                this.onValidateCredentialsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnValidateCredentialsCompleted);
            }
            base.InvokeAsync(this.onBeginValidateCredentialsDelegate, new object[] {
                        xidNumber,
                        desktopVersion,
                        currentProjDocVersion,
                        currentSketchVersion}, this.onEndValidateCredentialsDelegate, this.onValidateCredentialsCompletedDelegate, userState);
        }
        
        public bool SendToOnline(out string log, out System.Collections.Generic.Dictionary<int, Ixrerio.Busi.DataTransfer.DataTransferServices.XfrResults> xfrDataResults, int instance, long xidNumber, byte[] zippedItems, int conflictAction) {
            return base.Channel.SendToOnline(out log, out xfrDataResults, instance, xidNumber, zippedItems, conflictAction);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSendToOnline(int instance, long xidNumber, byte[] zippedItems, int conflictAction, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSendToOnline(instance, xidNumber, zippedItems, conflictAction, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndSendToOnline(out string log, out System.Collections.Generic.Dictionary<int, Ixrerio.Busi.DataTransfer.DataTransferServices.XfrResults> xfrDataResults, System.IAsyncResult result) {
            return base.Channel.EndSendToOnline(out log, out xfrDataResults, result);
        }
        
        private System.IAsyncResult OnBeginSendToOnline(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int instance = ((int)(inValues[0]));
            long xidNumber = ((long)(inValues[1]));
            byte[] zippedItems = ((byte[])(inValues[2]));
            int conflictAction = ((int)(inValues[3]));
            return this.BeginSendToOnline(instance, xidNumber, zippedItems, conflictAction, callback, asyncState);
        }
        
        private object[] OnEndSendToOnline(System.IAsyncResult result) {
            string log = this.GetDefaultValueForInitialization<string>();
            System.Collections.Generic.Dictionary<int, Ixrerio.Busi.DataTransfer.DataTransferServices.XfrResults> xfrDataResults = this.GetDefaultValueForInitialization<System.Collections.Generic.Dictionary<int, Ixrerio.Busi.DataTransfer.DataTransferServices.XfrResults>>();
            bool retVal = this.EndSendToOnline(out log, out xfrDataResults, result);
            return new object[] {
                    log,
                    xfrDataResults,
                    retVal};
        }
        
        private void OnSendToOnlineCompleted(object state) {
            if ((this.SendToOnlineCompleted != null)) {
                System.ServiceModel.ClientBase<IDataTransferService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IDataTransferService>.InvokeAsyncCompletedEventArgs)(state));
                this.SendToOnlineCompleted(this, new SendToOnlineCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SendToOnlineAsync(int instance, long xidNumber, byte[] zippedItems, int conflictAction) {
            this.SendToOnlineAsync(instance, xidNumber, zippedItems, conflictAction, null);
        }
        
        public void SendToOnlineAsync(int instance, long xidNumber, byte[] zippedItems, int conflictAction, object userState) {
            if ((this.onBeginSendToOnlineDelegate == null)) {
                this.onBeginSendToOnlineDelegate = new System.ServiceModel.ClientBase<IDataTransferService>.BeginOperationDelegate(this.OnBeginSendToOnline);
            }
            if ((this.onEndSendToOnlineDelegate == null)) {
                this.onEndSendToOnlineDelegate = new System.ServiceModel.ClientBase<IDataTransferService>.EndOperationDelegate(this.OnEndSendToOnline);
            }
            if ((this.onSendToOnlineCompletedDelegate == null)) {
                this.onSendToOnlineCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSendToOnlineCompleted);
            }
            base.InvokeAsync(this.onBeginSendToOnlineDelegate, new object[] {
                        instance,
                        xidNumber,
                        zippedItems,
                        conflictAction}, this.onEndSendToOnlineDelegate, this.onSendToOnlineCompletedDelegate, userState);
        }
        
        public System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.ProjectPagedSLRow> GetProjectData(out Ixrerio.Interface.ITables.EstimatePagedQueryParams returnParams, int instance, long xidNumber, Ixrerio.Interface.ITables.EstimatePagedQueryParams queryParams, AgEstimateFilterParams agFilterParams) {
            return base.Channel.GetProjectData(out returnParams, instance, xidNumber, queryParams, agFilterParams);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetProjectData(int instance, long xidNumber, Ixrerio.Interface.ITables.EstimatePagedQueryParams queryParams, AgEstimateFilterParams agFilterParams, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetProjectData(instance, xidNumber, queryParams, agFilterParams, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.ProjectPagedSLRow> EndGetProjectData(out Ixrerio.Interface.ITables.EstimatePagedQueryParams returnParams, System.IAsyncResult result) {
            return base.Channel.EndGetProjectData(out returnParams, result);
        }
        
        private System.IAsyncResult OnBeginGetProjectData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int instance = ((int)(inValues[0]));
            long xidNumber = ((long)(inValues[1]));
            Ixrerio.Interface.ITables.EstimatePagedQueryParams queryParams = ((Ixrerio.Interface.ITables.EstimatePagedQueryParams)(inValues[2]));
            AgEstimateFilterParams agFilterParams = ((AgEstimateFilterParams)(inValues[3]));
            return this.BeginGetProjectData(instance, xidNumber, queryParams, agFilterParams, callback, asyncState);
        }
        
        private object[] OnEndGetProjectData(System.IAsyncResult result) {
            Ixrerio.Interface.ITables.EstimatePagedQueryParams returnParams = this.GetDefaultValueForInitialization<Ixrerio.Interface.ITables.EstimatePagedQueryParams>();
            System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.ProjectPagedSLRow> retVal = this.EndGetProjectData(out returnParams, result);
            return new object[] {
                    returnParams,
                    retVal};
        }
        
        private void OnGetProjectDataCompleted(object state) {
            if ((this.GetProjectDataCompleted != null)) {
                System.ServiceModel.ClientBase<IDataTransferService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IDataTransferService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetProjectDataCompleted(this, new GetProjectDataCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetProjectDataAsync(int instance, long xidNumber, Ixrerio.Interface.ITables.EstimatePagedQueryParams queryParams, AgEstimateFilterParams agFilterParams) {
            this.GetProjectDataAsync(instance, xidNumber, queryParams, agFilterParams, null);
        }
        
        public void GetProjectDataAsync(int instance, long xidNumber, Ixrerio.Interface.ITables.EstimatePagedQueryParams queryParams, AgEstimateFilterParams agFilterParams, object userState) {
            if ((this.onBeginGetProjectDataDelegate == null)) {
                this.onBeginGetProjectDataDelegate = new System.ServiceModel.ClientBase<IDataTransferService>.BeginOperationDelegate(this.OnBeginGetProjectData);
            }
            if ((this.onEndGetProjectDataDelegate == null)) {
                this.onEndGetProjectDataDelegate = new System.ServiceModel.ClientBase<IDataTransferService>.EndOperationDelegate(this.OnEndGetProjectData);
            }
            if ((this.onGetProjectDataCompletedDelegate == null)) {
                this.onGetProjectDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetProjectDataCompleted);
            }
            base.InvokeAsync(this.onBeginGetProjectDataDelegate, new object[] {
                        instance,
                        xidNumber,
                        queryParams,
                        agFilterParams}, this.onEndGetProjectDataDelegate, this.onGetProjectDataCompletedDelegate, userState);
        }
        
        public System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.PriceListPagedSlRow> GetPricelistData(out Ixrerio.Interface.ITables.PriceListPagedQueryParams returnParams, int instance, long xidNumber, Ixrerio.Interface.ITables.PriceListPagedQueryParams queryParams) {
            return base.Channel.GetPricelistData(out returnParams, instance, xidNumber, queryParams);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetPricelistData(int instance, long xidNumber, Ixrerio.Interface.ITables.PriceListPagedQueryParams queryParams, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetPricelistData(instance, xidNumber, queryParams, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.PriceListPagedSlRow> EndGetPricelistData(out Ixrerio.Interface.ITables.PriceListPagedQueryParams returnParams, System.IAsyncResult result) {
            return base.Channel.EndGetPricelistData(out returnParams, result);
        }
        
        private System.IAsyncResult OnBeginGetPricelistData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int instance = ((int)(inValues[0]));
            long xidNumber = ((long)(inValues[1]));
            Ixrerio.Interface.ITables.PriceListPagedQueryParams queryParams = ((Ixrerio.Interface.ITables.PriceListPagedQueryParams)(inValues[2]));
            return this.BeginGetPricelistData(instance, xidNumber, queryParams, callback, asyncState);
        }
        
        private object[] OnEndGetPricelistData(System.IAsyncResult result) {
            Ixrerio.Interface.ITables.PriceListPagedQueryParams returnParams = this.GetDefaultValueForInitialization<Ixrerio.Interface.ITables.PriceListPagedQueryParams>();
            System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.PriceListPagedSlRow> retVal = this.EndGetPricelistData(out returnParams, result);
            return new object[] {
                    returnParams,
                    retVal};
        }
        
        private void OnGetPricelistDataCompleted(object state) {
            if ((this.GetPricelistDataCompleted != null)) {
                System.ServiceModel.ClientBase<IDataTransferService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IDataTransferService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetPricelistDataCompleted(this, new GetPricelistDataCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetPricelistDataAsync(int instance, long xidNumber, Ixrerio.Interface.ITables.PriceListPagedQueryParams queryParams) {
            this.GetPricelistDataAsync(instance, xidNumber, queryParams, null);
        }
        
        public void GetPricelistDataAsync(int instance, long xidNumber, Ixrerio.Interface.ITables.PriceListPagedQueryParams queryParams, object userState) {
            if ((this.onBeginGetPricelistDataDelegate == null)) {
                this.onBeginGetPricelistDataDelegate = new System.ServiceModel.ClientBase<IDataTransferService>.BeginOperationDelegate(this.OnBeginGetPricelistData);
            }
            if ((this.onEndGetPricelistDataDelegate == null)) {
                this.onEndGetPricelistDataDelegate = new System.ServiceModel.ClientBase<IDataTransferService>.EndOperationDelegate(this.OnEndGetPricelistData);
            }
            if ((this.onGetPricelistDataCompletedDelegate == null)) {
                this.onGetPricelistDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetPricelistDataCompleted);
            }
            base.InvokeAsync(this.onBeginGetPricelistDataDelegate, new object[] {
                        instance,
                        xidNumber,
                        queryParams}, this.onEndGetPricelistDataDelegate, this.onGetPricelistDataCompletedDelegate, userState);
        }
        
        public System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.CompanyHeaderRow> GetCompanyHeaderData(int instance, long xidNumber) {
            return base.Channel.GetCompanyHeaderData(instance, xidNumber);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCompanyHeaderData(int instance, long xidNumber, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCompanyHeaderData(instance, xidNumber, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.CompanyHeaderRow> EndGetCompanyHeaderData(System.IAsyncResult result) {
            return base.Channel.EndGetCompanyHeaderData(result);
        }
        
        private System.IAsyncResult OnBeginGetCompanyHeaderData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int instance = ((int)(inValues[0]));
            long xidNumber = ((long)(inValues[1]));
            return this.BeginGetCompanyHeaderData(instance, xidNumber, callback, asyncState);
        }
        
        private object[] OnEndGetCompanyHeaderData(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.CompanyHeaderRow> retVal = this.EndGetCompanyHeaderData(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetCompanyHeaderDataCompleted(object state) {
            if ((this.GetCompanyHeaderDataCompleted != null)) {
                System.ServiceModel.ClientBase<IDataTransferService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IDataTransferService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCompanyHeaderDataCompleted(this, new GetCompanyHeaderDataCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetCompanyHeaderDataAsync(int instance, long xidNumber) {
            this.GetCompanyHeaderDataAsync(instance, xidNumber, null);
        }
        
        public void GetCompanyHeaderDataAsync(int instance, long xidNumber, object userState) {
            if ((this.onBeginGetCompanyHeaderDataDelegate == null)) {
                this.onBeginGetCompanyHeaderDataDelegate = new System.ServiceModel.ClientBase<IDataTransferService>.BeginOperationDelegate(this.OnBeginGetCompanyHeaderData);
            }
            if ((this.onEndGetCompanyHeaderDataDelegate == null)) {
                this.onEndGetCompanyHeaderDataDelegate = new System.ServiceModel.ClientBase<IDataTransferService>.EndOperationDelegate(this.OnEndGetCompanyHeaderData);
            }
            if ((this.onGetCompanyHeaderDataCompletedDelegate == null)) {
                this.onGetCompanyHeaderDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCompanyHeaderDataCompleted);
            }
            base.InvokeAsync(this.onBeginGetCompanyHeaderDataDelegate, new object[] {
                        instance,
                        xidNumber}, this.onEndGetCompanyHeaderDataDelegate, this.onGetCompanyHeaderDataCompletedDelegate, userState);
        }
        
        public System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.ModelStatementRow> GetModelOpenStatementData(int instance, long xidNumber) {
            return base.Channel.GetModelOpenStatementData(instance, xidNumber);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetModelOpenStatementData(int instance, long xidNumber, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetModelOpenStatementData(instance, xidNumber, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.ModelStatementRow> EndGetModelOpenStatementData(System.IAsyncResult result) {
            return base.Channel.EndGetModelOpenStatementData(result);
        }
        
        private System.IAsyncResult OnBeginGetModelOpenStatementData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int instance = ((int)(inValues[0]));
            long xidNumber = ((long)(inValues[1]));
            return this.BeginGetModelOpenStatementData(instance, xidNumber, callback, asyncState);
        }
        
        private object[] OnEndGetModelOpenStatementData(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.ModelStatementRow> retVal = this.EndGetModelOpenStatementData(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetModelOpenStatementDataCompleted(object state) {
            if ((this.GetModelOpenStatementDataCompleted != null)) {
                System.ServiceModel.ClientBase<IDataTransferService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IDataTransferService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetModelOpenStatementDataCompleted(this, new GetModelOpenStatementDataCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetModelOpenStatementDataAsync(int instance, long xidNumber) {
            this.GetModelOpenStatementDataAsync(instance, xidNumber, null);
        }
        
        public void GetModelOpenStatementDataAsync(int instance, long xidNumber, object userState) {
            if ((this.onBeginGetModelOpenStatementDataDelegate == null)) {
                this.onBeginGetModelOpenStatementDataDelegate = new System.ServiceModel.ClientBase<IDataTransferService>.BeginOperationDelegate(this.OnBeginGetModelOpenStatementData);
            }
            if ((this.onEndGetModelOpenStatementDataDelegate == null)) {
                this.onEndGetModelOpenStatementDataDelegate = new System.ServiceModel.ClientBase<IDataTransferService>.EndOperationDelegate(this.OnEndGetModelOpenStatementData);
            }
            if ((this.onGetModelOpenStatementDataCompletedDelegate == null)) {
                this.onGetModelOpenStatementDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetModelOpenStatementDataCompleted);
            }
            base.InvokeAsync(this.onBeginGetModelOpenStatementDataDelegate, new object[] {
                        instance,
                        xidNumber}, this.onEndGetModelOpenStatementDataDelegate, this.onGetModelOpenStatementDataCompletedDelegate, userState);
        }
        
        public byte[] GetItemsFromOnline(out string log, int instance, long xidNumber, System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.XfrDownloadData> dataToDownload) {
            return base.Channel.GetItemsFromOnline(out log, instance, xidNumber, dataToDownload);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetItemsFromOnline(int instance, long xidNumber, System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.XfrDownloadData> dataToDownload, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetItemsFromOnline(instance, xidNumber, dataToDownload, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public byte[] EndGetItemsFromOnline(out string log, System.IAsyncResult result) {
            return base.Channel.EndGetItemsFromOnline(out log, result);
        }
        
        private System.IAsyncResult OnBeginGetItemsFromOnline(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int instance = ((int)(inValues[0]));
            long xidNumber = ((long)(inValues[1]));
            System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.XfrDownloadData> dataToDownload = ((System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.XfrDownloadData>)(inValues[2]));
            return this.BeginGetItemsFromOnline(instance, xidNumber, dataToDownload, callback, asyncState);
        }
        
        private object[] OnEndGetItemsFromOnline(System.IAsyncResult result) {
            string log = this.GetDefaultValueForInitialization<string>();
            byte[] retVal = this.EndGetItemsFromOnline(out log, result);
            return new object[] {
                    log,
                    retVal};
        }
        
        private void OnGetItemsFromOnlineCompleted(object state) {
            if ((this.GetItemsFromOnlineCompleted != null)) {
                System.ServiceModel.ClientBase<IDataTransferService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IDataTransferService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetItemsFromOnlineCompleted(this, new GetItemsFromOnlineCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetItemsFromOnlineAsync(int instance, long xidNumber, System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.XfrDownloadData> dataToDownload) {
            this.GetItemsFromOnlineAsync(instance, xidNumber, dataToDownload, null);
        }
        
        public void GetItemsFromOnlineAsync(int instance, long xidNumber, System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.XfrDownloadData> dataToDownload, object userState) {
            if ((this.onBeginGetItemsFromOnlineDelegate == null)) {
                this.onBeginGetItemsFromOnlineDelegate = new System.ServiceModel.ClientBase<IDataTransferService>.BeginOperationDelegate(this.OnBeginGetItemsFromOnline);
            }
            if ((this.onEndGetItemsFromOnlineDelegate == null)) {
                this.onEndGetItemsFromOnlineDelegate = new System.ServiceModel.ClientBase<IDataTransferService>.EndOperationDelegate(this.OnEndGetItemsFromOnline);
            }
            if ((this.onGetItemsFromOnlineCompletedDelegate == null)) {
                this.onGetItemsFromOnlineCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetItemsFromOnlineCompleted);
            }
            base.InvokeAsync(this.onBeginGetItemsFromOnlineDelegate, new object[] {
                        instance,
                        xidNumber,
                        dataToDownload}, this.onEndGetItemsFromOnlineDelegate, this.onGetItemsFromOnlineCompletedDelegate, userState);
        }
        
        public System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.CompanyPagedSlRow> GetCompanyListData(out Ixrerio.Interface.ITables.CompanyPagedQueryParams returnParams, int instance, long xidNumber, string companyFilter, Ixrerio.Interface.ITables.CompanyPagedQueryParams queryParams) {
            return base.Channel.GetCompanyListData(out returnParams, instance, xidNumber, companyFilter, queryParams);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCompanyListData(int instance, long xidNumber, string companyFilter, Ixrerio.Interface.ITables.CompanyPagedQueryParams queryParams, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCompanyListData(instance, xidNumber, companyFilter, queryParams, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.CompanyPagedSlRow> EndGetCompanyListData(out Ixrerio.Interface.ITables.CompanyPagedQueryParams returnParams, System.IAsyncResult result) {
            return base.Channel.EndGetCompanyListData(out returnParams, result);
        }
        
        private System.IAsyncResult OnBeginGetCompanyListData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int instance = ((int)(inValues[0]));
            long xidNumber = ((long)(inValues[1]));
            string companyFilter = ((string)(inValues[2]));
            Ixrerio.Interface.ITables.CompanyPagedQueryParams queryParams = ((Ixrerio.Interface.ITables.CompanyPagedQueryParams)(inValues[3]));
            return this.BeginGetCompanyListData(instance, xidNumber, companyFilter, queryParams, callback, asyncState);
        }
        
        private object[] OnEndGetCompanyListData(System.IAsyncResult result) {
            Ixrerio.Interface.ITables.CompanyPagedQueryParams returnParams = this.GetDefaultValueForInitialization<Ixrerio.Interface.ITables.CompanyPagedQueryParams>();
            System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.CompanyPagedSlRow> retVal = this.EndGetCompanyListData(out returnParams, result);
            return new object[] {
                    returnParams,
                    retVal};
        }
        
        private void OnGetCompanyListDataCompleted(object state) {
            if ((this.GetCompanyListDataCompleted != null)) {
                System.ServiceModel.ClientBase<IDataTransferService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IDataTransferService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCompanyListDataCompleted(this, new GetCompanyListDataCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetCompanyListDataAsync(int instance, long xidNumber, string companyFilter, Ixrerio.Interface.ITables.CompanyPagedQueryParams queryParams) {
            this.GetCompanyListDataAsync(instance, xidNumber, companyFilter, queryParams, null);
        }
        
        public void GetCompanyListDataAsync(int instance, long xidNumber, string companyFilter, Ixrerio.Interface.ITables.CompanyPagedQueryParams queryParams, object userState) {
            if ((this.onBeginGetCompanyListDataDelegate == null)) {
                this.onBeginGetCompanyListDataDelegate = new System.ServiceModel.ClientBase<IDataTransferService>.BeginOperationDelegate(this.OnBeginGetCompanyListData);
            }
            if ((this.onEndGetCompanyListDataDelegate == null)) {
                this.onEndGetCompanyListDataDelegate = new System.ServiceModel.ClientBase<IDataTransferService>.EndOperationDelegate(this.OnEndGetCompanyListData);
            }
            if ((this.onGetCompanyListDataCompletedDelegate == null)) {
                this.onGetCompanyListDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCompanyListDataCompleted);
            }
            base.InvokeAsync(this.onBeginGetCompanyListDataDelegate, new object[] {
                        instance,
                        xidNumber,
                        companyFilter,
                        queryParams}, this.onEndGetCompanyListDataDelegate, this.onGetCompanyListDataCompletedDelegate, userState);
        }
        
        public System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.ContactPagedSlRow> GetContactListData(out Ixrerio.Interface.ITables.ContactPagedQueryParams returnParams, int instance, long xidNumber, System.Collections.ObjectModel.ObservableCollection<int> contactFilter, Ixrerio.Interface.ITables.ContactPagedQueryParams queryParams) {
            return base.Channel.GetContactListData(out returnParams, instance, xidNumber, contactFilter, queryParams);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetContactListData(int instance, long xidNumber, System.Collections.ObjectModel.ObservableCollection<int> contactFilter, Ixrerio.Interface.ITables.ContactPagedQueryParams queryParams, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetContactListData(instance, xidNumber, contactFilter, queryParams, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.ContactPagedSlRow> EndGetContactListData(out Ixrerio.Interface.ITables.ContactPagedQueryParams returnParams, System.IAsyncResult result) {
            return base.Channel.EndGetContactListData(out returnParams, result);
        }
        
        private System.IAsyncResult OnBeginGetContactListData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int instance = ((int)(inValues[0]));
            long xidNumber = ((long)(inValues[1]));
            System.Collections.ObjectModel.ObservableCollection<int> contactFilter = ((System.Collections.ObjectModel.ObservableCollection<int>)(inValues[2]));
            Ixrerio.Interface.ITables.ContactPagedQueryParams queryParams = ((Ixrerio.Interface.ITables.ContactPagedQueryParams)(inValues[3]));
            return this.BeginGetContactListData(instance, xidNumber, contactFilter, queryParams, callback, asyncState);
        }
        
        private object[] OnEndGetContactListData(System.IAsyncResult result) {
            Ixrerio.Interface.ITables.ContactPagedQueryParams returnParams = this.GetDefaultValueForInitialization<Ixrerio.Interface.ITables.ContactPagedQueryParams>();
            System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.ContactPagedSlRow> retVal = this.EndGetContactListData(out returnParams, result);
            return new object[] {
                    returnParams,
                    retVal};
        }
        
        private void OnGetContactListDataCompleted(object state) {
            if ((this.GetContactListDataCompleted != null)) {
                System.ServiceModel.ClientBase<IDataTransferService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IDataTransferService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetContactListDataCompleted(this, new GetContactListDataCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetContactListDataAsync(int instance, long xidNumber, System.Collections.ObjectModel.ObservableCollection<int> contactFilter, Ixrerio.Interface.ITables.ContactPagedQueryParams queryParams) {
            this.GetContactListDataAsync(instance, xidNumber, contactFilter, queryParams, null);
        }
        
        public void GetContactListDataAsync(int instance, long xidNumber, System.Collections.ObjectModel.ObservableCollection<int> contactFilter, Ixrerio.Interface.ITables.ContactPagedQueryParams queryParams, object userState) {
            if ((this.onBeginGetContactListDataDelegate == null)) {
                this.onBeginGetContactListDataDelegate = new System.ServiceModel.ClientBase<IDataTransferService>.BeginOperationDelegate(this.OnBeginGetContactListData);
            }
            if ((this.onEndGetContactListDataDelegate == null)) {
                this.onEndGetContactListDataDelegate = new System.ServiceModel.ClientBase<IDataTransferService>.EndOperationDelegate(this.OnEndGetContactListData);
            }
            if ((this.onGetContactListDataCompletedDelegate == null)) {
                this.onGetContactListDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetContactListDataCompleted);
            }
            base.InvokeAsync(this.onBeginGetContactListDataDelegate, new object[] {
                        instance,
                        xidNumber,
                        contactFilter,
                        queryParams}, this.onEndGetContactListDataDelegate, this.onGetContactListDataCompletedDelegate, userState);
        }
        
        public System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.MacroSLRow> GetMacroData(int instance, long xidNumber, Core.Data.LabelFilters labelFilters) {
            return base.Channel.GetMacroData(instance, xidNumber, labelFilters);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetMacroData(int instance, long xidNumber, Core.Data.LabelFilters labelFilters, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMacroData(instance, xidNumber, labelFilters, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.MacroSLRow> EndGetMacroData(System.IAsyncResult result) {
            return base.Channel.EndGetMacroData(result);
        }
        
        private System.IAsyncResult OnBeginGetMacroData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int instance = ((int)(inValues[0]));
            long xidNumber = ((long)(inValues[1]));
            Core.Data.LabelFilters labelFilters = ((Core.Data.LabelFilters)(inValues[2]));
            return this.BeginGetMacroData(instance, xidNumber, labelFilters, callback, asyncState);
        }
        
        private object[] OnEndGetMacroData(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.MacroSLRow> retVal = this.EndGetMacroData(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetMacroDataCompleted(object state) {
            if ((this.GetMacroDataCompleted != null)) {
                System.ServiceModel.ClientBase<IDataTransferService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IDataTransferService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetMacroDataCompleted(this, new GetMacroDataCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetMacroDataAsync(int instance, long xidNumber, Core.Data.LabelFilters labelFilters) {
            this.GetMacroDataAsync(instance, xidNumber, labelFilters, null);
        }
        
        public void GetMacroDataAsync(int instance, long xidNumber, Core.Data.LabelFilters labelFilters, object userState) {
            if ((this.onBeginGetMacroDataDelegate == null)) {
                this.onBeginGetMacroDataDelegate = new System.ServiceModel.ClientBase<IDataTransferService>.BeginOperationDelegate(this.OnBeginGetMacroData);
            }
            if ((this.onEndGetMacroDataDelegate == null)) {
                this.onEndGetMacroDataDelegate = new System.ServiceModel.ClientBase<IDataTransferService>.EndOperationDelegate(this.OnEndGetMacroData);
            }
            if ((this.onGetMacroDataCompletedDelegate == null)) {
                this.onGetMacroDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMacroDataCompleted);
            }
            base.InvokeAsync(this.onBeginGetMacroDataDelegate, new object[] {
                        instance,
                        xidNumber,
                        labelFilters}, this.onEndGetMacroDataDelegate, this.onGetMacroDataCompletedDelegate, userState);
        }
        
        public System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.SketchTemplateSLRow> GetSketchTemplateData(int instance, long xidNumber) {
            return base.Channel.GetSketchTemplateData(instance, xidNumber);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSketchTemplateData(int instance, long xidNumber, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSketchTemplateData(instance, xidNumber, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.SketchTemplateSLRow> EndGetSketchTemplateData(System.IAsyncResult result) {
            return base.Channel.EndGetSketchTemplateData(result);
        }
        
        private System.IAsyncResult OnBeginGetSketchTemplateData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int instance = ((int)(inValues[0]));
            long xidNumber = ((long)(inValues[1]));
            return this.BeginGetSketchTemplateData(instance, xidNumber, callback, asyncState);
        }
        
        private object[] OnEndGetSketchTemplateData(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.SketchTemplateSLRow> retVal = this.EndGetSketchTemplateData(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetSketchTemplateDataCompleted(object state) {
            if ((this.GetSketchTemplateDataCompleted != null)) {
                System.ServiceModel.ClientBase<IDataTransferService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IDataTransferService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSketchTemplateDataCompleted(this, new GetSketchTemplateDataCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetSketchTemplateDataAsync(int instance, long xidNumber) {
            this.GetSketchTemplateDataAsync(instance, xidNumber, null);
        }
        
        public void GetSketchTemplateDataAsync(int instance, long xidNumber, object userState) {
            if ((this.onBeginGetSketchTemplateDataDelegate == null)) {
                this.onBeginGetSketchTemplateDataDelegate = new System.ServiceModel.ClientBase<IDataTransferService>.BeginOperationDelegate(this.OnBeginGetSketchTemplateData);
            }
            if ((this.onEndGetSketchTemplateDataDelegate == null)) {
                this.onEndGetSketchTemplateDataDelegate = new System.ServiceModel.ClientBase<IDataTransferService>.EndOperationDelegate(this.OnEndGetSketchTemplateData);
            }
            if ((this.onGetSketchTemplateDataCompletedDelegate == null)) {
                this.onGetSketchTemplateDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSketchTemplateDataCompleted);
            }
            base.InvokeAsync(this.onBeginGetSketchTemplateDataDelegate, new object[] {
                        instance,
                        xidNumber}, this.onEndGetSketchTemplateDataDelegate, this.onGetSketchTemplateDataCompletedDelegate, userState);
        }
        
        public System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.ReportTemplateSLRow> GetReportTemplateData(int instance, long xidNumber) {
            return base.Channel.GetReportTemplateData(instance, xidNumber);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetReportTemplateData(int instance, long xidNumber, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetReportTemplateData(instance, xidNumber, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.ReportTemplateSLRow> EndGetReportTemplateData(System.IAsyncResult result) {
            return base.Channel.EndGetReportTemplateData(result);
        }
        
        private System.IAsyncResult OnBeginGetReportTemplateData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int instance = ((int)(inValues[0]));
            long xidNumber = ((long)(inValues[1]));
            return this.BeginGetReportTemplateData(instance, xidNumber, callback, asyncState);
        }
        
        private object[] OnEndGetReportTemplateData(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.ReportTemplateSLRow> retVal = this.EndGetReportTemplateData(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetReportTemplateDataCompleted(object state) {
            if ((this.GetReportTemplateDataCompleted != null)) {
                System.ServiceModel.ClientBase<IDataTransferService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IDataTransferService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetReportTemplateDataCompleted(this, new GetReportTemplateDataCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetReportTemplateDataAsync(int instance, long xidNumber) {
            this.GetReportTemplateDataAsync(instance, xidNumber, null);
        }
        
        public void GetReportTemplateDataAsync(int instance, long xidNumber, object userState) {
            if ((this.onBeginGetReportTemplateDataDelegate == null)) {
                this.onBeginGetReportTemplateDataDelegate = new System.ServiceModel.ClientBase<IDataTransferService>.BeginOperationDelegate(this.OnBeginGetReportTemplateData);
            }
            if ((this.onEndGetReportTemplateDataDelegate == null)) {
                this.onEndGetReportTemplateDataDelegate = new System.ServiceModel.ClientBase<IDataTransferService>.EndOperationDelegate(this.OnEndGetReportTemplateData);
            }
            if ((this.onGetReportTemplateDataCompletedDelegate == null)) {
                this.onGetReportTemplateDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetReportTemplateDataCompleted);
            }
            base.InvokeAsync(this.onBeginGetReportTemplateDataDelegate, new object[] {
                        instance,
                        xidNumber}, this.onEndGetReportTemplateDataDelegate, this.onGetReportTemplateDataCompletedDelegate, userState);
        }
        
        public System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.PLFilterSLRow> GetPlFilterData(int instance, long xidNumber) {
            return base.Channel.GetPlFilterData(instance, xidNumber);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetPlFilterData(int instance, long xidNumber, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetPlFilterData(instance, xidNumber, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.PLFilterSLRow> EndGetPlFilterData(System.IAsyncResult result) {
            return base.Channel.EndGetPlFilterData(result);
        }
        
        private System.IAsyncResult OnBeginGetPlFilterData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int instance = ((int)(inValues[0]));
            long xidNumber = ((long)(inValues[1]));
            return this.BeginGetPlFilterData(instance, xidNumber, callback, asyncState);
        }
        
        private object[] OnEndGetPlFilterData(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.PLFilterSLRow> retVal = this.EndGetPlFilterData(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetPlFilterDataCompleted(object state) {
            if ((this.GetPlFilterDataCompleted != null)) {
                System.ServiceModel.ClientBase<IDataTransferService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IDataTransferService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetPlFilterDataCompleted(this, new GetPlFilterDataCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetPlFilterDataAsync(int instance, long xidNumber) {
            this.GetPlFilterDataAsync(instance, xidNumber, null);
        }
        
        public void GetPlFilterDataAsync(int instance, long xidNumber, object userState) {
            if ((this.onBeginGetPlFilterDataDelegate == null)) {
                this.onBeginGetPlFilterDataDelegate = new System.ServiceModel.ClientBase<IDataTransferService>.BeginOperationDelegate(this.OnBeginGetPlFilterData);
            }
            if ((this.onEndGetPlFilterDataDelegate == null)) {
                this.onEndGetPlFilterDataDelegate = new System.ServiceModel.ClientBase<IDataTransferService>.EndOperationDelegate(this.OnEndGetPlFilterData);
            }
            if ((this.onGetPlFilterDataCompletedDelegate == null)) {
                this.onGetPlFilterDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetPlFilterDataCompleted);
            }
            base.InvokeAsync(this.onBeginGetPlFilterDataDelegate, new object[] {
                        instance,
                        xidNumber}, this.onEndGetPlFilterDataDelegate, this.onGetPlFilterDataCompletedDelegate, userState);
        }
        
        public System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.ActivityImportSLRow> GetProcessActivityData(int instance, long xidNumber) {
            return base.Channel.GetProcessActivityData(instance, xidNumber);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetProcessActivityData(int instance, long xidNumber, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetProcessActivityData(instance, xidNumber, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.ActivityImportSLRow> EndGetProcessActivityData(System.IAsyncResult result) {
            return base.Channel.EndGetProcessActivityData(result);
        }
        
        private System.IAsyncResult OnBeginGetProcessActivityData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int instance = ((int)(inValues[0]));
            long xidNumber = ((long)(inValues[1]));
            return this.BeginGetProcessActivityData(instance, xidNumber, callback, asyncState);
        }
        
        private object[] OnEndGetProcessActivityData(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.ActivityImportSLRow> retVal = this.EndGetProcessActivityData(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetProcessActivityDataCompleted(object state) {
            if ((this.GetProcessActivityDataCompleted != null)) {
                System.ServiceModel.ClientBase<IDataTransferService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IDataTransferService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetProcessActivityDataCompleted(this, new GetProcessActivityDataCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetProcessActivityDataAsync(int instance, long xidNumber) {
            this.GetProcessActivityDataAsync(instance, xidNumber, null);
        }
        
        public void GetProcessActivityDataAsync(int instance, long xidNumber, object userState) {
            if ((this.onBeginGetProcessActivityDataDelegate == null)) {
                this.onBeginGetProcessActivityDataDelegate = new System.ServiceModel.ClientBase<IDataTransferService>.BeginOperationDelegate(this.OnBeginGetProcessActivityData);
            }
            if ((this.onEndGetProcessActivityDataDelegate == null)) {
                this.onEndGetProcessActivityDataDelegate = new System.ServiceModel.ClientBase<IDataTransferService>.EndOperationDelegate(this.OnEndGetProcessActivityData);
            }
            if ((this.onGetProcessActivityDataCompletedDelegate == null)) {
                this.onGetProcessActivityDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetProcessActivityDataCompleted);
            }
            base.InvokeAsync(this.onBeginGetProcessActivityDataDelegate, new object[] {
                        instance,
                        xidNumber}, this.onEndGetProcessActivityDataDelegate, this.onGetProcessActivityDataCompletedDelegate, userState);
        }
        
        public System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.XfrNoteTemplateSLRow> GetNoteTemplateData(int instance, long xidNumber) {
            return base.Channel.GetNoteTemplateData(instance, xidNumber);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetNoteTemplateData(int instance, long xidNumber, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetNoteTemplateData(instance, xidNumber, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.XfrNoteTemplateSLRow> EndGetNoteTemplateData(System.IAsyncResult result) {
            return base.Channel.EndGetNoteTemplateData(result);
        }
        
        private System.IAsyncResult OnBeginGetNoteTemplateData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int instance = ((int)(inValues[0]));
            long xidNumber = ((long)(inValues[1]));
            return this.BeginGetNoteTemplateData(instance, xidNumber, callback, asyncState);
        }
        
        private object[] OnEndGetNoteTemplateData(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.XfrNoteTemplateSLRow> retVal = this.EndGetNoteTemplateData(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetNoteTemplateDataCompleted(object state) {
            if ((this.GetNoteTemplateDataCompleted != null)) {
                System.ServiceModel.ClientBase<IDataTransferService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IDataTransferService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetNoteTemplateDataCompleted(this, new GetNoteTemplateDataCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetNoteTemplateDataAsync(int instance, long xidNumber) {
            this.GetNoteTemplateDataAsync(instance, xidNumber, null);
        }
        
        public void GetNoteTemplateDataAsync(int instance, long xidNumber, object userState) {
            if ((this.onBeginGetNoteTemplateDataDelegate == null)) {
                this.onBeginGetNoteTemplateDataDelegate = new System.ServiceModel.ClientBase<IDataTransferService>.BeginOperationDelegate(this.OnBeginGetNoteTemplateData);
            }
            if ((this.onEndGetNoteTemplateDataDelegate == null)) {
                this.onEndGetNoteTemplateDataDelegate = new System.ServiceModel.ClientBase<IDataTransferService>.EndOperationDelegate(this.OnEndGetNoteTemplateData);
            }
            if ((this.onGetNoteTemplateDataCompletedDelegate == null)) {
                this.onGetNoteTemplateDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetNoteTemplateDataCompleted);
            }
            base.InvokeAsync(this.onBeginGetNoteTemplateDataDelegate, new object[] {
                        instance,
                        xidNumber}, this.onEndGetNoteTemplateDataDelegate, this.onGetNoteTemplateDataCompletedDelegate, userState);
        }
        
        public System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.TemplateSLRow> GetProjManTemplateData(int instance, long xidNumber) {
            return base.Channel.GetProjManTemplateData(instance, xidNumber);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetProjManTemplateData(int instance, long xidNumber, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetProjManTemplateData(instance, xidNumber, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.TemplateSLRow> EndGetProjManTemplateData(System.IAsyncResult result) {
            return base.Channel.EndGetProjManTemplateData(result);
        }
        
        private System.IAsyncResult OnBeginGetProjManTemplateData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int instance = ((int)(inValues[0]));
            long xidNumber = ((long)(inValues[1]));
            return this.BeginGetProjManTemplateData(instance, xidNumber, callback, asyncState);
        }
        
        private object[] OnEndGetProjManTemplateData(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.TemplateSLRow> retVal = this.EndGetProjManTemplateData(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetProjManTemplateDataCompleted(object state) {
            if ((this.GetProjManTemplateDataCompleted != null)) {
                System.ServiceModel.ClientBase<IDataTransferService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IDataTransferService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetProjManTemplateDataCompleted(this, new GetProjManTemplateDataCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetProjManTemplateDataAsync(int instance, long xidNumber) {
            this.GetProjManTemplateDataAsync(instance, xidNumber, null);
        }
        
        public void GetProjManTemplateDataAsync(int instance, long xidNumber, object userState) {
            if ((this.onBeginGetProjManTemplateDataDelegate == null)) {
                this.onBeginGetProjManTemplateDataDelegate = new System.ServiceModel.ClientBase<IDataTransferService>.BeginOperationDelegate(this.OnBeginGetProjManTemplateData);
            }
            if ((this.onEndGetProjManTemplateDataDelegate == null)) {
                this.onEndGetProjManTemplateDataDelegate = new System.ServiceModel.ClientBase<IDataTransferService>.EndOperationDelegate(this.OnEndGetProjManTemplateData);
            }
            if ((this.onGetProjManTemplateDataCompletedDelegate == null)) {
                this.onGetProjManTemplateDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetProjManTemplateDataCompleted);
            }
            base.InvokeAsync(this.onBeginGetProjManTemplateDataDelegate, new object[] {
                        instance,
                        xidNumber}, this.onEndGetProjManTemplateDataDelegate, this.onGetProjManTemplateDataCompletedDelegate, userState);
        }
        
        public System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.ResourcesSLRow> GetProjManResourceData(int instance, long xidNumber) {
            return base.Channel.GetProjManResourceData(instance, xidNumber);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetProjManResourceData(int instance, long xidNumber, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetProjManResourceData(instance, xidNumber, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.ResourcesSLRow> EndGetProjManResourceData(System.IAsyncResult result) {
            return base.Channel.EndGetProjManResourceData(result);
        }
        
        private System.IAsyncResult OnBeginGetProjManResourceData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int instance = ((int)(inValues[0]));
            long xidNumber = ((long)(inValues[1]));
            return this.BeginGetProjManResourceData(instance, xidNumber, callback, asyncState);
        }
        
        private object[] OnEndGetProjManResourceData(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.ResourcesSLRow> retVal = this.EndGetProjManResourceData(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetProjManResourceDataCompleted(object state) {
            if ((this.GetProjManResourceDataCompleted != null)) {
                System.ServiceModel.ClientBase<IDataTransferService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IDataTransferService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetProjManResourceDataCompleted(this, new GetProjManResourceDataCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetProjManResourceDataAsync(int instance, long xidNumber) {
            this.GetProjManResourceDataAsync(instance, xidNumber, null);
        }
        
        public void GetProjManResourceDataAsync(int instance, long xidNumber, object userState) {
            if ((this.onBeginGetProjManResourceDataDelegate == null)) {
                this.onBeginGetProjManResourceDataDelegate = new System.ServiceModel.ClientBase<IDataTransferService>.BeginOperationDelegate(this.OnBeginGetProjManResourceData);
            }
            if ((this.onEndGetProjManResourceDataDelegate == null)) {
                this.onEndGetProjManResourceDataDelegate = new System.ServiceModel.ClientBase<IDataTransferService>.EndOperationDelegate(this.OnEndGetProjManResourceData);
            }
            if ((this.onGetProjManResourceDataCompletedDelegate == null)) {
                this.onGetProjManResourceDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetProjManResourceDataCompleted);
            }
            base.InvokeAsync(this.onBeginGetProjManResourceDataDelegate, new object[] {
                        instance,
                        xidNumber}, this.onEndGetProjManResourceDataDelegate, this.onGetProjManResourceDataCompletedDelegate, userState);
        }
        
        public System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.SchedulesSLRow> GetProjManScheduleData(int instance, long xidNumber) {
            return base.Channel.GetProjManScheduleData(instance, xidNumber);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetProjManScheduleData(int instance, long xidNumber, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetProjManScheduleData(instance, xidNumber, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.SchedulesSLRow> EndGetProjManScheduleData(System.IAsyncResult result) {
            return base.Channel.EndGetProjManScheduleData(result);
        }
        
        private System.IAsyncResult OnBeginGetProjManScheduleData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int instance = ((int)(inValues[0]));
            long xidNumber = ((long)(inValues[1]));
            return this.BeginGetProjManScheduleData(instance, xidNumber, callback, asyncState);
        }
        
        private object[] OnEndGetProjManScheduleData(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.SchedulesSLRow> retVal = this.EndGetProjManScheduleData(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetProjManScheduleDataCompleted(object state) {
            if ((this.GetProjManScheduleDataCompleted != null)) {
                System.ServiceModel.ClientBase<IDataTransferService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IDataTransferService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetProjManScheduleDataCompleted(this, new GetProjManScheduleDataCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetProjManScheduleDataAsync(int instance, long xidNumber) {
            this.GetProjManScheduleDataAsync(instance, xidNumber, null);
        }
        
        public void GetProjManScheduleDataAsync(int instance, long xidNumber, object userState) {
            if ((this.onBeginGetProjManScheduleDataDelegate == null)) {
                this.onBeginGetProjManScheduleDataDelegate = new System.ServiceModel.ClientBase<IDataTransferService>.BeginOperationDelegate(this.OnBeginGetProjManScheduleData);
            }
            if ((this.onEndGetProjManScheduleDataDelegate == null)) {
                this.onEndGetProjManScheduleDataDelegate = new System.ServiceModel.ClientBase<IDataTransferService>.EndOperationDelegate(this.OnEndGetProjManScheduleData);
            }
            if ((this.onGetProjManScheduleDataCompletedDelegate == null)) {
                this.onGetProjManScheduleDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetProjManScheduleDataCompleted);
            }
            base.InvokeAsync(this.onBeginGetProjManScheduleDataDelegate, new object[] {
                        instance,
                        xidNumber}, this.onEndGetProjManScheduleDataDelegate, this.onGetProjManScheduleDataCompletedDelegate, userState);
        }
        
        public Ixrerio.Data.XfrDownloadData GetSystemData(int instance, long xidNumber, bool isBackup, int dataTypesToInclude) {
            return base.Channel.GetSystemData(instance, xidNumber, isBackup, dataTypesToInclude);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSystemData(int instance, long xidNumber, bool isBackup, int dataTypesToInclude, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSystemData(instance, xidNumber, isBackup, dataTypesToInclude, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Ixrerio.Data.XfrDownloadData EndGetSystemData(System.IAsyncResult result) {
            return base.Channel.EndGetSystemData(result);
        }
        
        private System.IAsyncResult OnBeginGetSystemData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int instance = ((int)(inValues[0]));
            long xidNumber = ((long)(inValues[1]));
            bool isBackup = ((bool)(inValues[2]));
            int dataTypesToInclude = ((int)(inValues[3]));
            return this.BeginGetSystemData(instance, xidNumber, isBackup, dataTypesToInclude, callback, asyncState);
        }
        
        private object[] OnEndGetSystemData(System.IAsyncResult result) {
            Ixrerio.Data.XfrDownloadData retVal = this.EndGetSystemData(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetSystemDataCompleted(object state) {
            if ((this.GetSystemDataCompleted != null)) {
                System.ServiceModel.ClientBase<IDataTransferService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IDataTransferService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSystemDataCompleted(this, new GetSystemDataCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetSystemDataAsync(int instance, long xidNumber, bool isBackup, int dataTypesToInclude) {
            this.GetSystemDataAsync(instance, xidNumber, isBackup, dataTypesToInclude, null);
        }
        
        public void GetSystemDataAsync(int instance, long xidNumber, bool isBackup, int dataTypesToInclude, object userState) {
            if ((this.onBeginGetSystemDataDelegate == null)) {
                this.onBeginGetSystemDataDelegate = new System.ServiceModel.ClientBase<IDataTransferService>.BeginOperationDelegate(this.OnBeginGetSystemData);
            }
            if ((this.onEndGetSystemDataDelegate == null)) {
                this.onEndGetSystemDataDelegate = new System.ServiceModel.ClientBase<IDataTransferService>.EndOperationDelegate(this.OnEndGetSystemData);
            }
            if ((this.onGetSystemDataCompletedDelegate == null)) {
                this.onGetSystemDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSystemDataCompleted);
            }
            base.InvokeAsync(this.onBeginGetSystemDataDelegate, new object[] {
                        instance,
                        xidNumber,
                        isBackup,
                        dataTypesToInclude}, this.onEndGetSystemDataDelegate, this.onGetSystemDataCompletedDelegate, userState);
        }
        
        public void ReleaseCheckoutForEstimate(int instance, long xidNumber, string profileCode, string projectCode) {
            base.Channel.ReleaseCheckoutForEstimate(instance, xidNumber, profileCode, projectCode);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginReleaseCheckoutForEstimate(int instance, long xidNumber, string profileCode, string projectCode, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginReleaseCheckoutForEstimate(instance, xidNumber, profileCode, projectCode, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndReleaseCheckoutForEstimate(System.IAsyncResult result) {
            base.Channel.EndReleaseCheckoutForEstimate(result);
        }
        
        private System.IAsyncResult OnBeginReleaseCheckoutForEstimate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int instance = ((int)(inValues[0]));
            long xidNumber = ((long)(inValues[1]));
            string profileCode = ((string)(inValues[2]));
            string projectCode = ((string)(inValues[3]));
            return this.BeginReleaseCheckoutForEstimate(instance, xidNumber, profileCode, projectCode, callback, asyncState);
        }
        
        private object[] OnEndReleaseCheckoutForEstimate(System.IAsyncResult result) {
            this.EndReleaseCheckoutForEstimate(result);
            return null;
        }
        
        private void OnReleaseCheckoutForEstimateCompleted(object state) {
            if ((this.ReleaseCheckoutForEstimateCompleted != null)) {
                System.ServiceModel.ClientBase<IDataTransferService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IDataTransferService>.InvokeAsyncCompletedEventArgs)(state));
                this.ReleaseCheckoutForEstimateCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ReleaseCheckoutForEstimateAsync(int instance, long xidNumber, string profileCode, string projectCode) {
            this.ReleaseCheckoutForEstimateAsync(instance, xidNumber, profileCode, projectCode, null);
        }
        
        public void ReleaseCheckoutForEstimateAsync(int instance, long xidNumber, string profileCode, string projectCode, object userState) {
            if ((this.onBeginReleaseCheckoutForEstimateDelegate == null)) {
                this.onBeginReleaseCheckoutForEstimateDelegate = new System.ServiceModel.ClientBase<IDataTransferService>.BeginOperationDelegate(this.OnBeginReleaseCheckoutForEstimate);
            }
            if ((this.onEndReleaseCheckoutForEstimateDelegate == null)) {
                this.onEndReleaseCheckoutForEstimateDelegate = new System.ServiceModel.ClientBase<IDataTransferService>.EndOperationDelegate(this.OnEndReleaseCheckoutForEstimate);
            }
            if ((this.onReleaseCheckoutForEstimateCompletedDelegate == null)) {
                this.onReleaseCheckoutForEstimateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnReleaseCheckoutForEstimateCompleted);
            }
            base.InvokeAsync(this.onBeginReleaseCheckoutForEstimateDelegate, new object[] {
                        instance,
                        xidNumber,
                        profileCode,
                        projectCode}, this.onEndReleaseCheckoutForEstimateDelegate, this.onReleaseCheckoutForEstimateCompletedDelegate, userState);
        }
        
        public ExistedType CheckIfProjectExistsAndInvalidProfilesVersionTwo(out System.Collections.ObjectModel.ObservableCollection<string> invalidProfiles, int instance, long xidNumber, System.Collections.ObjectModel.ObservableCollection<System.Tuple<string, string>> allProfilesWithProjCode) {
            return base.Channel.CheckIfProjectExistsAndInvalidProfilesVersionTwo(out invalidProfiles, instance, xidNumber, allProfilesWithProjCode);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCheckIfProjectExistsAndInvalidProfilesVersionTwo(int instance, long xidNumber, System.Collections.ObjectModel.ObservableCollection<System.Tuple<string, string>> allProfilesWithProjCode, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCheckIfProjectExistsAndInvalidProfilesVersionTwo(instance, xidNumber, allProfilesWithProjCode, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ExistedType EndCheckIfProjectExistsAndInvalidProfilesVersionTwo(out System.Collections.ObjectModel.ObservableCollection<string> invalidProfiles, System.IAsyncResult result) {
            return base.Channel.EndCheckIfProjectExistsAndInvalidProfilesVersionTwo(out invalidProfiles, result);
        }
        
        private System.IAsyncResult OnBeginCheckIfProjectExistsAndInvalidProfilesVersionTwo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int instance = ((int)(inValues[0]));
            long xidNumber = ((long)(inValues[1]));
            System.Collections.ObjectModel.ObservableCollection<System.Tuple<string, string>> allProfilesWithProjCode = ((System.Collections.ObjectModel.ObservableCollection<System.Tuple<string, string>>)(inValues[2]));
            return this.BeginCheckIfProjectExistsAndInvalidProfilesVersionTwo(instance, xidNumber, allProfilesWithProjCode, callback, asyncState);
        }
        
        private object[] OnEndCheckIfProjectExistsAndInvalidProfilesVersionTwo(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<string> invalidProfiles = this.GetDefaultValueForInitialization<System.Collections.ObjectModel.ObservableCollection<string>>();
            ExistedType retVal = this.EndCheckIfProjectExistsAndInvalidProfilesVersionTwo(out invalidProfiles, result);
            return new object[] {
                    invalidProfiles,
                    retVal};
        }
        
        private void OnCheckIfProjectExistsAndInvalidProfilesVersionTwoCompleted(object state) {
            if ((this.CheckIfProjectExistsAndInvalidProfilesVersionTwoCompleted != null)) {
                System.ServiceModel.ClientBase<IDataTransferService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IDataTransferService>.InvokeAsyncCompletedEventArgs)(state));
                this.CheckIfProjectExistsAndInvalidProfilesVersionTwoCompleted(this, new CheckIfProjectExistsAndInvalidProfilesVersionTwoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CheckIfProjectExistsAndInvalidProfilesVersionTwoAsync(int instance, long xidNumber, System.Collections.ObjectModel.ObservableCollection<System.Tuple<string, string>> allProfilesWithProjCode) {
            this.CheckIfProjectExistsAndInvalidProfilesVersionTwoAsync(instance, xidNumber, allProfilesWithProjCode, null);
        }
        
        public void CheckIfProjectExistsAndInvalidProfilesVersionTwoAsync(int instance, long xidNumber, System.Collections.ObjectModel.ObservableCollection<System.Tuple<string, string>> allProfilesWithProjCode, object userState) {
            if ((this.onBeginCheckIfProjectExistsAndInvalidProfilesVersionTwoDelegate == null)) {
                this.onBeginCheckIfProjectExistsAndInvalidProfilesVersionTwoDelegate = new System.ServiceModel.ClientBase<IDataTransferService>.BeginOperationDelegate(this.OnBeginCheckIfProjectExistsAndInvalidProfilesVersionTwo);
            }
            if ((this.onEndCheckIfProjectExistsAndInvalidProfilesVersionTwoDelegate == null)) {
                this.onEndCheckIfProjectExistsAndInvalidProfilesVersionTwoDelegate = new System.ServiceModel.ClientBase<IDataTransferService>.EndOperationDelegate(this.OnEndCheckIfProjectExistsAndInvalidProfilesVersionTwo);
            }
            if ((this.onCheckIfProjectExistsAndInvalidProfilesVersionTwoCompletedDelegate == null)) {
                this.onCheckIfProjectExistsAndInvalidProfilesVersionTwoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCheckIfProjectExistsAndInvalidProfilesVersionTwoCompleted);
            }
            base.InvokeAsync(this.onBeginCheckIfProjectExistsAndInvalidProfilesVersionTwoDelegate, new object[] {
                        instance,
                        xidNumber,
                        allProfilesWithProjCode}, this.onEndCheckIfProjectExistsAndInvalidProfilesVersionTwoDelegate, this.onCheckIfProjectExistsAndInvalidProfilesVersionTwoCompletedDelegate, userState);
        }
        
        public ExistedType CheckIfProjectExistsAndForInvalidProfiles(out System.Collections.ObjectModel.ObservableCollection<string> invalidProfiles, int instance, long xidNumber, System.Collections.ObjectModel.ObservableCollection<System.Tuple<string, string>> allProfilesWithProjCode) {
            return base.Channel.CheckIfProjectExistsAndForInvalidProfiles(out invalidProfiles, instance, xidNumber, allProfilesWithProjCode);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCheckIfProjectExistsAndForInvalidProfiles(int instance, long xidNumber, System.Collections.ObjectModel.ObservableCollection<System.Tuple<string, string>> allProfilesWithProjCode, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCheckIfProjectExistsAndForInvalidProfiles(instance, xidNumber, allProfilesWithProjCode, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ExistedType EndCheckIfProjectExistsAndForInvalidProfiles(out System.Collections.ObjectModel.ObservableCollection<string> invalidProfiles, System.IAsyncResult result) {
            return base.Channel.EndCheckIfProjectExistsAndForInvalidProfiles(out invalidProfiles, result);
        }
        
        private System.IAsyncResult OnBeginCheckIfProjectExistsAndForInvalidProfiles(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int instance = ((int)(inValues[0]));
            long xidNumber = ((long)(inValues[1]));
            System.Collections.ObjectModel.ObservableCollection<System.Tuple<string, string>> allProfilesWithProjCode = ((System.Collections.ObjectModel.ObservableCollection<System.Tuple<string, string>>)(inValues[2]));
            return this.BeginCheckIfProjectExistsAndForInvalidProfiles(instance, xidNumber, allProfilesWithProjCode, callback, asyncState);
        }
        
        private object[] OnEndCheckIfProjectExistsAndForInvalidProfiles(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<string> invalidProfiles = this.GetDefaultValueForInitialization<System.Collections.ObjectModel.ObservableCollection<string>>();
            ExistedType retVal = this.EndCheckIfProjectExistsAndForInvalidProfiles(out invalidProfiles, result);
            return new object[] {
                    invalidProfiles,
                    retVal};
        }
        
        private void OnCheckIfProjectExistsAndForInvalidProfilesCompleted(object state) {
            if ((this.CheckIfProjectExistsAndForInvalidProfilesCompleted != null)) {
                System.ServiceModel.ClientBase<IDataTransferService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IDataTransferService>.InvokeAsyncCompletedEventArgs)(state));
                this.CheckIfProjectExistsAndForInvalidProfilesCompleted(this, new CheckIfProjectExistsAndForInvalidProfilesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CheckIfProjectExistsAndForInvalidProfilesAsync(int instance, long xidNumber, System.Collections.ObjectModel.ObservableCollection<System.Tuple<string, string>> allProfilesWithProjCode) {
            this.CheckIfProjectExistsAndForInvalidProfilesAsync(instance, xidNumber, allProfilesWithProjCode, null);
        }
        
        public void CheckIfProjectExistsAndForInvalidProfilesAsync(int instance, long xidNumber, System.Collections.ObjectModel.ObservableCollection<System.Tuple<string, string>> allProfilesWithProjCode, object userState) {
            if ((this.onBeginCheckIfProjectExistsAndForInvalidProfilesDelegate == null)) {
                this.onBeginCheckIfProjectExistsAndForInvalidProfilesDelegate = new System.ServiceModel.ClientBase<IDataTransferService>.BeginOperationDelegate(this.OnBeginCheckIfProjectExistsAndForInvalidProfiles);
            }
            if ((this.onEndCheckIfProjectExistsAndForInvalidProfilesDelegate == null)) {
                this.onEndCheckIfProjectExistsAndForInvalidProfilesDelegate = new System.ServiceModel.ClientBase<IDataTransferService>.EndOperationDelegate(this.OnEndCheckIfProjectExistsAndForInvalidProfiles);
            }
            if ((this.onCheckIfProjectExistsAndForInvalidProfilesCompletedDelegate == null)) {
                this.onCheckIfProjectExistsAndForInvalidProfilesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCheckIfProjectExistsAndForInvalidProfilesCompleted);
            }
            base.InvokeAsync(this.onBeginCheckIfProjectExistsAndForInvalidProfilesDelegate, new object[] {
                        instance,
                        xidNumber,
                        allProfilesWithProjCode}, this.onEndCheckIfProjectExistsAndForInvalidProfilesDelegate, this.onCheckIfProjectExistsAndForInvalidProfilesCompletedDelegate, userState);
        }
    }
}
