/*
 * Contract for exchanging smart objects and messages, and for publishing company headers, model
 * statements, PCA selection items and user roles. Every method returns void and reports its
 * outcome through a completion callback passed as its last parameter. Callers must therefore
 * continue their work inside that callback rather than after the call returns.
 */
using Core.Busi;
using Core.Busi.SmartObjects;
using Core.Data;
using Core.Data.ContentsScope;
using Core.Data.SollaTro;
using Core.Data.XactNet;
using Core.Interface.ITables;
using Core.Sys;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Ixrerio.Busi.Search;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi
{
    public interface ISmartObjectHelper
    {
        void SendDocAsSmartObjectAsync( XactDoc doc, SmartObjectTypeEnum commType, string transactionID, string transactionID2, string profile, string projCode, string claim, Action<bool> OnComplete );
        /// <summary>
        /// Same as the overload above, except that its callback also receives a string.
        /// </summary>
        void SendDocAsSmartObjectAsync( XactDoc doc, SmartObjectTypeEnum commType, string transactionID, string transactionID2, string profile, string projCode, string claim, Action<bool, string> OnComplete );
        /// <summary>
        /// inbox is nullable, so it allows a third choice besides true and false; the callback
        /// receives the results together with the query parameters.
        /// </summary>
        void GetMessagesAsync( bool currentUserOnly, bool? inbox, MessagePagedQueryParams queryParams, Action<IEnumerable<MessageSelectionItem>, MessagePagedQueryParams> onComplete );
        void ResendMessagesAsync( string user, IEnumerable<string> names, Action<bool> onComplete );
        void SendMessageAsync( MessageRecord rec, Action<bool, string> onComplete );
        void AcceptSmartObjectsAsync( IEnumerable<string> stamps, Action<bool,string,XactNetErrorTypeEnum,string> onComplete );
        /// <summary>
        /// verifyInfo receives a bool and a further callback taking a bool and bytes; onComplete
        /// receives a sequence of strings and a string.
        /// </summary>
        void DeleteSmartObjectsAsync( IEnumerable<string> stamps, Action<bool,Action<bool,byte[]>> verifyInfo, Action<IEnumerable<string>,string> onComplete );
        
        void GetSmartObjectsAsync( string box, IEnumerable<SmartObjectTypeEnum> filter, bool currentUserOnly, 
                            SmartObjectPagedQueryParams queryParams, Action<IEnumerable<SmartObjectData>, SmartObjectPagedQueryParams > onComplete );
        void RejectSmartObjectAsync( IEnumerable<string> stamps, byte[] info, Action<bool> onComplete );
        void GenerateSmartObjectForRequestedAssignmentAsync( RequestDataContract contract, IEnumerable<RequestObjectType> types, Action<bool, IEnumerable<string>, IEnumerable<string>> onComplete );
        void GetFileFromSmartObjectFileAsync( string stamp, string extension, Action<bool, byte[]> onComplete );

        /// <summary>
        /// profiles and keys are annotated CanBeNull while onComplete is NotNull, so the callback
        /// must always be supplied.
        /// </summary>
        void PublishCompanyHeaders( [CanBeNull] ObservableCollection<string> profiles, [CanBeNull] ObservableCollection<CompanyHeaderKey> keys, bool overwrite, bool companyTypeOnly, [NotNull] Action<bool, string> onComplete );
        void PublishModelStatements( [CanBeNull] ObservableCollection<string> profiles, [CanBeNull] ObservableCollection<ModelOpeningStatementKey> keys, bool overwrite, bool companyTypeOnly, [NotNull] Action<bool,string> onComplete );
        void PublishEBRCBs( [CanBeNull] ObservableCollection<string> profiles, [CanBeNull] ObservableCollection<PCASelectionItem> keys, bool overwrite, bool companyTypeOnly, [NotNull] Action<bool,string> onComplete );
        void PublishUserRoles( [CanBeNull] ObservableCollection<string> keys, bool overwrite, [NotNull] Action<bool,string> onComplete );
    }
}
