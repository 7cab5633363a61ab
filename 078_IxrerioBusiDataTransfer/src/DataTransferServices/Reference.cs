using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using System.ServiceModel;
using Ixrerio.Data;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Interface.ITables;
using Core.Data;

namespace Ixrerio.Busi.DataTransfer.DataTransferServices
{
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "ExistedType", Namespace = "http://schemas.datacontract.org/2004/07/Ixrerio.Busi.DataTransfer")]
    internal enum ExistedType
    {
        [EnumMember]
        CurrentUserCheckedOut = 0,
        [EnumMember]
        NonCurrentUserCheckedOut = 1,
        [EnumMember]
        ExistedNotCheckedOut = 2,
        [EnumMember]
        DidntExist = 3,
        [EnumMember]
        None = 4,
    }

    [DataContract(Name = "XfrStatus", Namespace = "http://schemas.datacontract.org/2004/07/Ixrerio.Busi.DataTransfer")]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    internal enum XfrStatus
    {
        [EnumMember]
        Unknown = 0,
        [EnumMember]
        Fail = 1,
        [EnumMember]
        Success = 2,
        [EnumMember]
        Abort = 3,
        [EnumMember]
        Skip = 4,
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(ConfigurationName = "DataTransferServices.IDataTransferService")]
    internal interface IDataTransferService
    {
        [OperationContract(Action = "ValidateCredentials", ReplyAction = "http://tempuri.org/IDataTransferService/ValidateCredentialsResponse")]
        Dictionary<int, string> ValidateCredentials(out bool haveMatchingVersions, long xidNumber, string desktopVersion, string currentProjDocVersion, int currentSketchVersion);

        [OperationContract(AsyncPattern = true, Action = "ValidateCredentials", ReplyAction = "http://tempuri.org/IDataTransferService/ValidateCredentialsResponse")]
        IAsyncResult BeginValidateCredentials(long xidNumber, string desktopVersion, string currentProjDocVersion, int currentSketchVersion, AsyncCallback callback, object asyncState);

        Dictionary<int, string> EndValidateCredentials(out bool haveMatchingVersions, IAsyncResult result);

        [OperationContract(Action = "SendToOnline", ReplyAction = "http://tempuri.org/IDataTransferService/SendToOnlineResponse")]
        bool SendToOnline(out string log, out Dictionary<int, XfrResults> xfrDataResults, int instance, long xidNumber, byte[] zippedItems, int conflictAction);

        [OperationContract(AsyncPattern = true, Action = "SendToOnline", ReplyAction = "http://tempuri.org/IDataTransferService/SendToOnlineResponse")]
        IAsyncResult BeginSendToOnline(int instance, long xidNumber, byte[] zippedItems, int conflictAction, AsyncCallback callback, object asyncState);

        bool EndSendToOnline(out string log, out Dictionary<int, XfrResults> xfrDataResults, IAsyncResult result);

        [OperationContract(Action = "GetProjectData", ReplyAction = "http://tempuri.org/IDataTransferService/GetProjectDataResponse")]
        ObservableCollection<ProjectPagedSLRow> GetProjectData(out EstimatePagedQueryParams returnParams, int instance, long xidNumber, EstimatePagedQueryParams queryParams, AgEstimateFilterParams agFilterParams);

        [OperationContract(AsyncPattern = true, Action = "GetProjectData", ReplyAction = "http://tempuri.org/IDataTransferService/GetProjectDataResponse")]
        IAsyncResult BeginGetProjectData(int instance, long xidNumber, EstimatePagedQueryParams queryParams, AgEstimateFilterParams agFilterParams, AsyncCallback callback, object asyncState);

        ObservableCollection<ProjectPagedSLRow> EndGetProjectData(out EstimatePagedQueryParams returnParams, IAsyncResult result);

        [OperationContract(Action = "GetPricelistData", ReplyAction = "http://tempuri.org/IDataTransferService/GetPricelistDataResponse")]
        ObservableCollection<PriceListPagedSlRow> GetPricelistData(out PriceListPagedQueryParams returnParams, int instance, long xidNumber, PriceListPagedQueryParams queryParams);

        [OperationContract(AsyncPattern = true, Action = "GetPricelistData", ReplyAction = "http://tempuri.org/IDataTransferService/GetPricelistDataResponse")]
        IAsyncResult BeginGetPricelistData(int instance, long xidNumber, PriceListPagedQueryParams queryParams, AsyncCallback callback, object asyncState);

        ObservableCollection<PriceListPagedSlRow> EndGetPricelistData(out PriceListPagedQueryParams returnParams, IAsyncResult result);

        [OperationContract(Action = "GetCompanyHeaderData", ReplyAction = "http://tempuri.org/IDataTransferService/GetCompanyHeaderDataResponse")]
        ObservableCollection<CompanyHeaderRow> GetCompanyHeaderData(int instance, long xidNumber);

        [OperationContract(AsyncPattern = true, Action = "GetCompanyHeaderData", ReplyAction = "http://tempuri.org/IDataTransferService/GetCompanyHeaderDataResponse")]
        IAsyncResult BeginGetCompanyHeaderData(int instance, long xidNumber, AsyncCallback callback, object asyncState);

        ObservableCollection<CompanyHeaderRow> EndGetCompanyHeaderData(IAsyncResult result);

        [OperationContract(Action = "GetModelOpenStatementData", ReplyAction = "http://tempuri.org/IDataTransferService/GetModelOpenStatementDataResponse")]
        ObservableCollection<ModelStatementRow> GetModelOpenStatementData(int instance, long xidNumber);

        [OperationContract(AsyncPattern = true, Action = "GetModelOpenStatementData", ReplyAction = "http://tempuri.org/IDataTransferService/GetModelOpenStatementDataResponse")]
        IAsyncResult BeginGetModelOpenStatementData(int instance, long xidNumber, AsyncCallback callback, object asyncState);

        ObservableCollection<ModelStatementRow> EndGetModelOpenStatementData(IAsyncResult result);

        [OperationContract(Action = "GetItemsFromOnline", ReplyAction = "http://tempuri.org/IDataTransferService/GetItemsFromOnlineResponse")]
        byte[] GetItemsFromOnline(out string log, int instance, long xidNumber, ObservableCollection<XfrDownloadData> dataToDownload);

        [OperationContract(AsyncPattern = true, Action = "GetItemsFromOnline", ReplyAction = "http://tempuri.org/IDataTransferService/GetItemsFromOnlineResponse")]
        IAsyncResult BeginGetItemsFromOnline(int instance, long xidNumber, ObservableCollection<XfrDownloadData> dataToDownload, AsyncCallback callback, object asyncState);

        byte[] EndGetItemsFromOnline(out string log, IAsyncResult result);

        [OperationContract(Action = "GetCompanyListData", ReplyAction = "http://tempuri.org/IDataTransferService/GetCompanyListDataResponse")]
        ObservableCollection<CompanyPagedSlRow> GetCompanyListData(out CompanyPagedQueryParams returnParams, int instance, long xidNumber, string companyFilter, CompanyPagedQueryParams queryParams);

        [OperationContract(AsyncPattern = true, Action = "GetCompanyListData", ReplyAction = "http://tempuri.org/IDataTransferService/GetCompanyListDataResponse")]
        IAsyncResult BeginGetCompanyListData(int instance, long xidNumber, string companyFilter, CompanyPagedQueryParams queryParams, AsyncCallback callback, object asyncState);

        ObservableCollection<CompanyPagedSlRow> EndGetCompanyListData(out CompanyPagedQueryParams returnParams, IAsyncResult result);

        [OperationContract(Action = "GetContactListData", ReplyAction = "http://tempuri.org/IDataTransferService/GetContactListDataResponse")]
        ObservableCollection<ContactPagedSlRow> GetContactListData(out ContactPagedQueryParams returnParams, int instance, long xidNumber, ObservableCollection<int> contactFilter, ContactPagedQueryParams queryParams);

        [OperationContract(AsyncPattern = true, Action = "GetContactListData", ReplyAction = "http://tempuri.org/IDataTransferService/GetContactListDataResponse")]
        IAsyncResult BeginGetContactListData(int instance, long xidNumber, ObservableCollection<int> contactFilter, ContactPagedQueryParams queryParams, AsyncCallback callback, object asyncState);

        ObservableCollection<ContactPagedSlRow> EndGetContactListData(out ContactPagedQueryParams returnParams, IAsyncResult result);

        [OperationContract(Action = "GetMacroData", ReplyAction = "http://tempuri.org/IDataTransferService/GetMacroDataResponse")]
        ObservableCollection<MacroSLRow> GetMacroData(int instance, long xidNumber, LabelFilters labelFilters);

        [OperationContract(AsyncPattern = true, Action = "GetMacroData", ReplyAction = "http://tempuri.org/IDataTransferService/GetMacroDataResponse")]
        IAsyncResult BeginGetMacroData(int instance, long xidNumber, LabelFilters labelFilters, AsyncCallback callback, object asyncState);

        ObservableCollection<MacroSLRow> EndGetMacroData(IAsyncResult result);

        [OperationContract(Action = "GetSketchTemplateData", ReplyAction = "http://tempuri.org/IDataTransferService/GetSketchTemplateDataResponse")]
        ObservableCollection<SketchTemplateSLRow> GetSketchTemplateData(int instance, long xidNumber);

        [OperationContract(AsyncPattern = true, Action = "GetSketchTemplateData", ReplyAction = "http://tempuri.org/IDataTransferService/GetSketchTemplateDataResponse")]
        IAsyncResult BeginGetSketchTemplateData(int instance, long xidNumber, AsyncCallback callback, object asyncState);

        ObservableCollection<SketchTemplateSLRow> EndGetSketchTemplateData(IAsyncResult result);

        [OperationContract(Action = "GetReportTemplateData", ReplyAction = "http://tempuri.org/IDataTransferService/GetReportTemplateDataResponse")]
        ObservableCollection<ReportTemplateSLRow> GetReportTemplateData(int instance, long xidNumber);

        [OperationContract(AsyncPattern = true, Action = "GetReportTemplateData", ReplyAction = "http://tempuri.org/IDataTransferService/GetReportTemplateDataResponse")]
        IAsyncResult BeginGetReportTemplateData(int instance, long xidNumber, AsyncCallback callback, object asyncState);

        ObservableCollection<ReportTemplateSLRow> EndGetReportTemplateData(IAsyncResult result);

        [OperationContract(Action = "GetPlFilterData", ReplyAction = "http://tempuri.org/IDataTransferService/GetPlFilterDataResponse")]
        ObservableCollection<PLFilterSLRow> GetPlFilterData(int instance, long xidNumber);

        [OperationContract(AsyncPattern = true, Action = "GetPlFilterData", ReplyAction = "http://tempuri.org/IDataTransferService/GetPlFilterDataResponse")]
        IAsyncResult BeginGetPlFilterData(int instance, long xidNumber, AsyncCallback callback, object asyncState);

        ObservableCollection<PLFilterSLRow> EndGetPlFilterData(IAsyncResult result);

        [OperationContract(Action = "GetProcessActivityData", ReplyAction = "http://tempuri.org/IDataTransferService/GetProcessActivityDataResponse")]
        ObservableCollection<ActivityImportSLRow> GetProcessActivityData(int instance, long xidNumber);

        [OperationContract(AsyncPattern = true, Action = "GetProcessActivityData", ReplyAction = "http://tempuri.org/IDataTransferService/GetProcessActivityDataResponse")]
        IAsyncResult BeginGetProcessActivityData(int instance, long xidNumber, AsyncCallback callback, object asyncState);

        ObservableCollection<ActivityImportSLRow> EndGetProcessActivityData(IAsyncResult result);

        [OperationContract(Action = "GetNoteTemplateData", ReplyAction = "http://tempuri.org/IDataTransferService/GetNoteTemplateDataResponse")]
        ObservableCollection<XfrNoteTemplateSLRow> GetNoteTemplateData(int instance, long xidNumber);

        [OperationContract(AsyncPattern = true, Action = "GetNoteTemplateData", ReplyAction = "http://tempuri.org/IDataTransferService/GetNoteTemplateDataResponse")]
        IAsyncResult BeginGetNoteTemplateData(int instance, long xidNumber, AsyncCallback callback, object asyncState);

        ObservableCollection<XfrNoteTemplateSLRow> EndGetNoteTemplateData(IAsyncResult result);

        [OperationContract(Action = "GetProjManTemplateData", ReplyAction = "http://tempuri.org/IDataTransferService/GetProjManTemplateDataResponse")]
        ObservableCollection<TemplateSLRow> GetProjManTemplateData(int instance, long xidNumber);

        [OperationContract(AsyncPattern = true, Action = "GetProjManTemplateData", ReplyAction = "http://tempuri.org/IDataTransferService/GetProjManTemplateDataResponse")]
        IAsyncResult BeginGetProjManTemplateData(int instance, long xidNumber, AsyncCallback callback, object asyncState);

        ObservableCollection<TemplateSLRow> EndGetProjManTemplateData(IAsyncResult result);

        [OperationContract(Action = "GetProjManResourceData", ReplyAction = "http://tempuri.org/IDataTransferService/GetProjManResourceDataResponse")]
        ObservableCollection<ResourcesSLRow> GetProjManResourceData(int instance, long xidNumber);

        [OperationContract(AsyncPattern = true, Action = "GetProjManResourceData", ReplyAction = "http://tempuri.org/IDataTransferService/GetProjManResourceDataResponse")]
        IAsyncResult BeginGetProjManResourceData(int instance, long xidNumber, AsyncCallback callback, object asyncState);

        ObservableCollection<ResourcesSLRow> EndGetProjManResourceData(IAsyncResult result);

        [OperationContract(Action = "GetProjManScheduleData", ReplyAction = "http://tempuri.org/IDataTransferService/GetProjManScheduleDataResponse")]
        ObservableCollection<SchedulesSLRow> GetProjManScheduleData(int instance, long xidNumber);

        [OperationContract(AsyncPattern = true, Action = "GetProjManScheduleData", ReplyAction = "http://tempuri.org/IDataTransferService/GetProjManScheduleDataResponse")]
        IAsyncResult BeginGetProjManScheduleData(int instance, long xidNumber, AsyncCallback callback, object asyncState);

        ObservableCollection<SchedulesSLRow> EndGetProjManScheduleData(IAsyncResult result);

        [OperationContract(Action = "GetSystemData", ReplyAction = "http://tempuri.org/IDataTransferService/GetSystemDataResponse")]
        XfrDownloadData GetSystemData(int instance, long xidNumber, bool isBackup, int dataTypesToInclude);

        [OperationContract(AsyncPattern = true, Action = "GetSystemData", ReplyAction = "http://tempuri.org/IDataTransferService/GetSystemDataResponse")]
        IAsyncResult BeginGetSystemData(int instance, long xidNumber, bool isBackup, int dataTypesToInclude, AsyncCallback callback, object asyncState);

        XfrDownloadData EndGetSystemData(IAsyncResult result);

        [OperationContract(Action = "ReleaseCheckoutForEstimate", ReplyAction = "http://tempuri.org/IDataTransferService/ReleaseCheckoutForEstimateResponse")]
        void ReleaseCheckoutForEstimate(int instance, long xidNumber, string profileCode, string projectCode);

        [OperationContract(AsyncPattern = true, Action = "ReleaseCheckoutForEstimate", ReplyAction = "http://tempuri.org/IDataTransferService/ReleaseCheckoutForEstimateResponse")]
        IAsyncResult BeginReleaseCheckoutForEstimate(int instance, long xidNumber, string profileCode, string projectCode, AsyncCallback callback, object asyncState);

        void EndReleaseCheckoutForEstimate(IAsyncResult result);

        [OperationContract(Action = "CheckIfProjectExistsAndInvalidProfilesVersionTwo", ReplyAction = "http://tempuri.org/IDataTransferService/CheckIfProjectExistsAndInvalidProfilesVersionTwoResponse")]
        ExistedType CheckIfProjectExistsAndInvalidProfilesVersionTwo(out ObservableCollection<string> invalidProfiles, int instance, long xidNumber, ObservableCollection<Tuple<string, string>> allProfilesWithProjCode);

        [OperationContract(AsyncPattern = true, Action = "CheckIfProjectExistsAndInvalidProfilesVersionTwo", ReplyAction = "http://tempuri.org/IDataTransferService/CheckIfProjectExistsAndInvalidProfilesVersionTwoResponse")]
        IAsyncResult BeginCheckIfProjectExistsAndInvalidProfilesVersionTwo(int instance, long xidNumber, ObservableCollection<Tuple<string, string>> allProfilesWithProjCode, AsyncCallback callback, object asyncState);

        ExistedType EndCheckIfProjectExistsAndInvalidProfilesVersionTwo(out ObservableCollection<string> invalidProfiles, IAsyncResult result);

        [OperationContract(Action = "CheckIfProjectExists", ReplyAction = "http://tempuri.org/IDataTransferService/CheckIfProjectExistsAndForInvalidProfilesResponse")]
        ExistedType CheckIfProjectExistsAndForInvalidProfiles(out ObservableCollection<string> invalidProfiles, int instance, long xidNumber, ObservableCollection<Tuple<string, string>> allProfilesWithProjCode);

        [OperationContract(AsyncPattern = true, Action = "CheckIfProjectExists", ReplyAction = "http://tempuri.org/IDataTransferService/CheckIfProjectExistsAndForInvalidProfilesResponse")]
        IAsyncResult BeginCheckIfProjectExistsAndForInvalidProfiles(int instance, long xidNumber, ObservableCollection<Tuple<string, string>> allProfilesWithProjCode, AsyncCallback callback, object asyncState);

        ExistedType EndCheckIfProjectExistsAndForInvalidProfiles(out ObservableCollection<string> invalidProfiles, IAsyncResult result);
    }
}
