// Written for the build: the data contracts and the completed-event arguments of the DataTransferService
// service reference, which the tree's Reference.cs and DataTransferServiceClient.cs name but do not hold (the
// generated part of the reference that held them is not in the tree). Their members are the ones the client and
// DataTransferService read: a result's per-item map, the item's reason, new code and status number, the project
// filter's flag and filter document, and each asynchronous call's Result and out values in the order
// DataTransferServiceClient's OnEnd methods pack them.
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace Ixrerio.Busi.DataTransfer.DataTransferServices
{
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "XfrResults", Namespace = "http://schemas.datacontract.org/2004/07/Ixrerio.Busi.DataTransfer")]
    internal partial class XfrResults
    {
        [DataMember]
        public Dictionary<string, XfrResultItem> Items { get; set; }
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "XfrResultItem", Namespace = "http://schemas.datacontract.org/2004/07/Ixrerio.Busi.DataTransfer")]
    internal partial class XfrResultItem
    {
        [DataMember]
        public string Reason { get; set; }

        [DataMember]
        public string RenameCode { get; set; }

        [DataMember]
        public int Status { get; set; }
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "AgEstimateFilterParams", Namespace = "http://schemas.datacontract.org/2004/07/Ixrerio.Busi.DataTransfer")]
    internal partial class AgEstimateFilterParams
    {
        [DataMember]
        public bool Filter { get; set; }

        [DataMember]
        public byte[] FilterDocBytes { get; set; }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    internal partial class ValidateCredentialsCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        public ValidateCredentialsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public bool haveMatchingVersions
        {
            get
            {
                RaiseExceptionIfNecessary();
                return (bool)this.results[0];
            }
        }

        public System.Collections.Generic.Dictionary<int, string> Result
        {
            get
            {
                RaiseExceptionIfNecessary();
                return (System.Collections.Generic.Dictionary<int, string>)this.results[1];
            }
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    internal partial class SendToOnlineCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        public SendToOnlineCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string log
        {
            get
            {
                RaiseExceptionIfNecessary();
                return (string)this.results[0];
            }
        }

        public System.Collections.Generic.Dictionary<int, Ixrerio.Busi.DataTransfer.DataTransferServices.XfrResults> xfrDataResults
        {
            get
            {
                RaiseExceptionIfNecessary();
                return (System.Collections.Generic.Dictionary<int, Ixrerio.Busi.DataTransfer.DataTransferServices.XfrResults>)this.results[1];
            }
        }

        public bool Result
        {
            get
            {
                RaiseExceptionIfNecessary();
                return (bool)this.results[2];
            }
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    internal partial class GetProjectDataCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        public GetProjectDataCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public Ixrerio.Interface.ITables.EstimatePagedQueryParams returnParams
        {
            get
            {
                RaiseExceptionIfNecessary();
                return (Ixrerio.Interface.ITables.EstimatePagedQueryParams)this.results[0];
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.ProjectPagedSLRow> Result
        {
            get
            {
                RaiseExceptionIfNecessary();
                return (System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.ProjectPagedSLRow>)this.results[1];
            }
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    internal partial class GetPricelistDataCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        public GetPricelistDataCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public Ixrerio.Interface.ITables.PriceListPagedQueryParams returnParams
        {
            get
            {
                RaiseExceptionIfNecessary();
                return (Ixrerio.Interface.ITables.PriceListPagedQueryParams)this.results[0];
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.PriceListPagedSlRow> Result
        {
            get
            {
                RaiseExceptionIfNecessary();
                return (System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.PriceListPagedSlRow>)this.results[1];
            }
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    internal partial class GetCompanyHeaderDataCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        public GetCompanyHeaderDataCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.CompanyHeaderRow> Result
        {
            get
            {
                RaiseExceptionIfNecessary();
                return (System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.CompanyHeaderRow>)this.results[0];
            }
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    internal partial class GetModelOpenStatementDataCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        public GetModelOpenStatementDataCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.ModelStatementRow> Result
        {
            get
            {
                RaiseExceptionIfNecessary();
                return (System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.ModelStatementRow>)this.results[0];
            }
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    internal partial class GetItemsFromOnlineCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        public GetItemsFromOnlineCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string log
        {
            get
            {
                RaiseExceptionIfNecessary();
                return (string)this.results[0];
            }
        }

        public byte[] Result
        {
            get
            {
                RaiseExceptionIfNecessary();
                return (byte[])this.results[1];
            }
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    internal partial class GetCompanyListDataCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        public GetCompanyListDataCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public Ixrerio.Interface.ITables.CompanyPagedQueryParams returnParams
        {
            get
            {
                RaiseExceptionIfNecessary();
                return (Ixrerio.Interface.ITables.CompanyPagedQueryParams)this.results[0];
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.CompanyPagedSlRow> Result
        {
            get
            {
                RaiseExceptionIfNecessary();
                return (System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.CompanyPagedSlRow>)this.results[1];
            }
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    internal partial class GetContactListDataCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        public GetContactListDataCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public Ixrerio.Interface.ITables.ContactPagedQueryParams returnParams
        {
            get
            {
                RaiseExceptionIfNecessary();
                return (Ixrerio.Interface.ITables.ContactPagedQueryParams)this.results[0];
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.ContactPagedSlRow> Result
        {
            get
            {
                RaiseExceptionIfNecessary();
                return (System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.ContactPagedSlRow>)this.results[1];
            }
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    internal partial class GetMacroDataCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        public GetMacroDataCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.MacroSLRow> Result
        {
            get
            {
                RaiseExceptionIfNecessary();
                return (System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.MacroSLRow>)this.results[0];
            }
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    internal partial class GetSketchTemplateDataCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        public GetSketchTemplateDataCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.SketchTemplateSLRow> Result
        {
            get
            {
                RaiseExceptionIfNecessary();
                return (System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.SketchTemplateSLRow>)this.results[0];
            }
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    internal partial class GetReportTemplateDataCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        public GetReportTemplateDataCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.ReportTemplateSLRow> Result
        {
            get
            {
                RaiseExceptionIfNecessary();
                return (System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.ReportTemplateSLRow>)this.results[0];
            }
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    internal partial class GetPlFilterDataCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        public GetPlFilterDataCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.PLFilterSLRow> Result
        {
            get
            {
                RaiseExceptionIfNecessary();
                return (System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.PLFilterSLRow>)this.results[0];
            }
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    internal partial class GetProcessActivityDataCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        public GetProcessActivityDataCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.ActivityImportSLRow> Result
        {
            get
            {
                RaiseExceptionIfNecessary();
                return (System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.ActivityImportSLRow>)this.results[0];
            }
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    internal partial class GetNoteTemplateDataCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        public GetNoteTemplateDataCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.XfrNoteTemplateSLRow> Result
        {
            get
            {
                RaiseExceptionIfNecessary();
                return (System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.XfrNoteTemplateSLRow>)this.results[0];
            }
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    internal partial class GetProjManTemplateDataCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        public GetProjManTemplateDataCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.TemplateSLRow> Result
        {
            get
            {
                RaiseExceptionIfNecessary();
                return (System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.TemplateSLRow>)this.results[0];
            }
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    internal partial class GetProjManResourceDataCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        public GetProjManResourceDataCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.ResourcesSLRow> Result
        {
            get
            {
                RaiseExceptionIfNecessary();
                return (System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.ResourcesSLRow>)this.results[0];
            }
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    internal partial class GetProjManScheduleDataCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        public GetProjManScheduleDataCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.SchedulesSLRow> Result
        {
            get
            {
                RaiseExceptionIfNecessary();
                return (System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.SmartListRows.SchedulesSLRow>)this.results[0];
            }
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    internal partial class GetSystemDataCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        public GetSystemDataCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public Ixrerio.Data.XfrDownloadData Result
        {
            get
            {
                RaiseExceptionIfNecessary();
                return (Ixrerio.Data.XfrDownloadData)this.results[0];
            }
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    internal partial class CheckIfProjectExistsAndInvalidProfilesVersionTwoCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        public CheckIfProjectExistsAndInvalidProfilesVersionTwoCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<string> invalidProfiles
        {
            get
            {
                RaiseExceptionIfNecessary();
                return (System.Collections.ObjectModel.ObservableCollection<string>)this.results[0];
            }
        }

        public ExistedType Result
        {
            get
            {
                RaiseExceptionIfNecessary();
                return (ExistedType)this.results[1];
            }
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    internal partial class CheckIfProjectExistsAndForInvalidProfilesCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        public CheckIfProjectExistsAndForInvalidProfilesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<string> invalidProfiles
        {
            get
            {
                RaiseExceptionIfNecessary();
                return (System.Collections.ObjectModel.ObservableCollection<string>)this.results[0];
            }
        }

        public ExistedType Result
        {
            get
            {
                RaiseExceptionIfNecessary();
                return (ExistedType)this.results[1];
            }
        }
    }
}
