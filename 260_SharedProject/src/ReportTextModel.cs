using System;
using System.Linq;
using System.Collections.Generic;
using Core.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi;
using Ixrerio.Interface.ITables;
using Jalterel.Core.Calculations;
using Ixrerio.Data;
using Shared.Data;
using Jalterel.Core.Project;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Busi.EstimateData;
using Shared.Project;
using Shared.Project.Personnel;
using Xm8Operations;
using Shared.Util;
using static Ixrerio.Busi.ProjMasterInspectDataNew;
using Shared.Models;
using Ixrerio.Busi.EDPL;
using Shared.Res;
using Ixrerio.Busi.DataTransfer;
using Shared.Data;
using Ixrerio.Busi.Transfer;

namespace Shared.Project
{
    public class ReportTextModel
    {
        PrmDoc _prmDoc;
        IXm8EstimateOperations _xm8Operations;
        public event AddUpdateCompanyHeaderCompleteDelegate OnAddUpdateCompanyHeaderComplete;

        public IXm8State Xm8State
        {
            get
            {
                return _xm8Operations.Xm8State;
            }
        }

        public string ProfileCode { get; private set; }

        public ReportTextModel(string profileCode, PrmDoc prmDoc, IXm8EstimateOperations xm8Operations)
        {
            ProfileCode = profileCode;
            _prmDoc = prmDoc;
            _xm8Operations = xm8Operations;
        }

        public string OpeningStatement
        {
            get
            {
                // Statements are stored and returned as plain text; RTF formatting is stripped
                // both on read and on write.
                return RtfParser.PlainTextFromRtf(_prmDoc.OpeningStatement);
            }
            set
            {
                _prmDoc.OpeningStatement = RtfParser.PlainTextFromRtf(value);
            }
        }

        public string ClosingStatement
        {
            get
            {
                return RtfParser.PlainTextFromRtf(_prmDoc.ClosingStatement);
            }
            set
            {
                _prmDoc.ClosingStatement = RtfParser.PlainTextFromRtf(value);
            }
        }

        public string CompanyHeaderCode
        {
            get
            {
                return _prmDoc.CompanyHeader.Code;
            }
        }

        public IModelOpeningStatement ModelStatements
        {
            get
            {
                return _xm8Operations.GetModelStatements();
            }
        }

        public ICompanyHeader ModelCompanyHeader
        {
            get
            {
                return _xm8Operations.GetCompanyHeader();
            }
        }

        public CompanyHeaderDoc CompanyHeader
        {
            get
            {
                return _prmDoc.CompanyHeader;
            }

            set
            {
                _prmDoc.CompanyHeader = value;
            }
        }

        public List<string> ModelStatementNames
        {
            get
            {
                var statements = _xm8Operations.GetModelStatements();
                // Only available statements for this user and the current profile are listed,
                // including ones not limited to empty projects.
                ModelOpeningStatementFilter filter = new ModelOpeningStatementFilter(Xm8State.Instance,
                Xm8State.UserRecord.Xid, available: true, ProfileCodeList: new List<string> { ProfileCode }, forEmptyProjectOnly: false);
                return statements.GetSelectionItems(filter).Select(item => item.Name).ToList();
            }
        }

        public bool ShouldShowHeader
        {
            get
            {
                return Xm8State.IsAvailable(AvailableEnum.PRINT_CALC);
            }
        }

        public bool ShouldShowOpeningStatement
        {
            get
            {
                return Xm8State.IsAvailable(AvailableEnum.PRINT_OPENING);
            }
        }

        public bool ShouldShowClosingStatement
        {
            get
            {
                return Xm8State.IsAvailable(AvailableEnum.ESTMATIC_EST_STATEMENT);
            }
        }

        public string ModelOpeningStatement(string name)
        {
            return RtfParser.PlainTextFromRtf(_xm8Operations.GetModelOpeningStatementText(ProfileCode, name));
        }

        public void SetCurrentCompanyHeader(string code)
        {
            // An empty code leaves the current header unchanged rather than clearing it.
            if (String.IsNullOrEmpty(code))
            {
                return;
            }

            CompanyHeaderFilter companyHeaderFilter = new CompanyHeaderFilter(Xm8State.Instance,
                Xm8State.UserXid, available: true, profileCode: ProfileCode, forEmptyProjectOnly: false, code: code);
            Ixrerio.Interface.ITables.CompanyHeaderDocData docData;
            // The header is replaced only when a match is found and converts to a record;
            // otherwise the previous header stays.
            if (Xm8State.Xm8Tables.CompanyHeader.GetBestMatch(companyHeaderFilter, out docData) && docData != null)
            {
                string errMsg;
                Ixrerio.Interface.ITables.CompanyHeaderRecord record = new Ixrerio.Interface.ITables.CompanyHeaderRecord();
                if (record.FromData(docData, out errMsg))
                {
                    _prmDoc.CompanyHeader = record.Doc;
                }
            }
        }

        /// <summary>
        /// Despite the name this returns at once; the result arrives through
        /// OnAddUpdateCompanyHeaderComplete, and nothing is raised when conversion to data fails.
        /// </summary>
        public void AddUpdateCompanyHeaderAsync(CompanyHeaderData header)
        {
            CompanyHeaderDoc doc = new CompanyHeaderDoc();
            doc.Code = header.Code;
            doc.Name = header.Name;
            doc.Info = header.Info;
            doc.Image = header.Image;

            // Instance 0 is used for the key of the header being saved.
            var record = new Ixrerio.Interface.ITables.CompanyHeaderRecord(new
        Ixrerio.Interface.ITables.CompanyHeaderKey(0, Xm8State.UserXid, ProfileCode, doc.Code), doc);
            string errMsg;
            Ixrerio.Interface.ITables.CompanyHeaderDocData companyheaderData;
            if (!record.ToData(out companyheaderData, out errMsg))
            {
                return;
            }

            // A rename passes the old code in OrigCode, so the existing row is found by its old
            // code and updated; without OrigCode the new code is used for the lookup.
            string origCode = String.IsNullOrEmpty(header.OrigCode) ? doc.Code : header.OrigCode;
            var companyheader = Xm8State.Xm8Tables.CompanyHeader;
            Ixrerio.Interface.ITables.CompanyHeaderKey key;
            CompanyHeaderFilter companyheaderFilter = new CompanyHeaderFilter(Xm8State.Instance,
                Xm8State.UserXid, available: true, profileCode: ProfileCode, forEmptyProjectOnly: false, code: origCode);
            bool exists = companyheader.BestMatchExists(companyheaderFilter, out key);
            companyheader.AddOrUpdateAsync(exists, key, companyheaderData, OnXm8AddEditCompanyHeaderComplete);
        }

        protected void OnXm8AddEditCompanyHeaderComplete(bool success)
        {
            if (OnAddUpdateCompanyHeaderComplete != null)
            {
                OnAddUpdateCompanyHeaderComplete(success);
            }
        }

        public CompanyHeaderData GetCompanyHeaderFromCode(string code)
        {
            CompanyHeaderFilter companyheaderFilter = new CompanyHeaderFilter(Xm8State.Instance,
                Xm8State.UserXid, available: true, profileCode: ProfileCode, forEmptyProjectOnly: false, code: code);
            Ixrerio.Interface.ITables.CompanyHeaderDocData docData;
            if (Xm8State.Xm8Tables.CompanyHeader.GetBestMatch(companyheaderFilter, out docData))
            {
                string errMsg;
                Ixrerio.Interface.ITables.CompanyHeaderRecord record = new Ixrerio.Interface.ITables.CompanyHeaderRecord();
                if (record.FromData(docData, out errMsg))
                {
                    return new CompanyHeaderData(record.Code, record.Name, record.Doc.Info, record.Doc.Image);
                }
            }
            return null;
        }

        public List<CompanyHeaderData> GetCompanyHeadersForListView()
        {
            List<CompanyHeaderData> companyheaders = new List<CompanyHeaderData>();
            CompanyHeaderFilter companyheaderFilter = new CompanyHeaderFilter(Xm8State.Instance,
                Xm8State.UserXid, available: true, profileCode: ProfileCode, forEmptyProjectOnly: false);
            var keys = Xm8State.Xm8Tables.CompanyHeader.GetKeys(companyheaderFilter);
            foreach (Ixrerio.Interface.ITables.CompanyHeaderKey key in keys) {
                CompanyHeaderData header = new CompanyHeaderData();
                header.Code = key.Code;
                companyheaders.Add (header);
            }

            return companyheaders;
        }

        public void DeleteCompanyHeader(string code)
        {
            var companyheader = Xm8State.Xm8Tables.CompanyHeader;
            Ixrerio.Interface.ITables.CompanyHeaderKey key;
            CompanyHeaderFilter companyheaderFilter = new CompanyHeaderFilter(Xm8State.Instance,
                Xm8State.UserXid, available: true, profileCode: ProfileCode, forEmptyProjectOnly: false, code: code);

            if (!companyheader.BestMatchExists(companyheaderFilter, out key))
            {
                return;
            }

            // Deletion goes through a filter built from the matched key, so only that best match
            // is removed.
            companyheader.Delete(key.ToFilter() as Ixrerio.Interface.ITables.CompanyHeaderFilter);
        }

        public string GetModelStatementText(string name)
        {
            var modelOpeningStatement = Xm8State.Xm8Tables.ModelOpeningStatement;

            ModelOpeningStatementFilter filter = new ModelOpeningStatementFilter(Xm8State.Instance,
                Xm8State.UserRecord.Xid, available: true, ProfileCode: ProfileCode, forEmptyProjectOnly: false, name: name);

            Ixrerio.Interface.ITables.ModelOpeningStatementData data;
            if (modelOpeningStatement.GetBestMatch(filter, out data))
            {
                string errMsg;
                Ixrerio.Interface.ITables.ModelOpeningStatementRecord record = new Ixrerio.Interface.ITables.ModelOpeningStatementRecord();
                // The conversion result is ignored; a record whose text stays null yields null.
                record.FromData(data, out errMsg);

                if (record?.Text != null)
                {
                    return RtfParser.PlainTextFromRtf(record.Text);
                }
            }
            return null;
        }

        public void UpdateModelStatement(string originalName, string name, string text)
        {
            var modelOpeningStatement = Xm8State.Xm8Tables.ModelOpeningStatement;

            ModelOpeningStatementFilter filter = new ModelOpeningStatementFilter(Xm8State.Instance,
               Xm8State.UserXid, available: true, ProfileCode: ProfileCode, forEmptyProjectOnly: false, name: originalName);

            Ixrerio.Interface.ITables.ModelOpeningStatementKey key;
            // The lookup uses the original name, so a rename updates the existing row under its
            // old key.
            bool exists = modelOpeningStatement.BestMatchExists(filter, out key);

            Ixrerio.Interface.ITables.ModelOpeningStatementKey newKey;
            if (!exists)
            {
                // A new statement takes instance 0 and the current user's Xid; an existing one
                // keeps its stored instance and Xid and only the name changes.
                newKey = new Ixrerio.Interface.ITables.ModelOpeningStatementKey(0, this.Xm8State.UserRecord.Xid, ProfileCode, name);
            }
            else
            {
                newKey = new Ixrerio.Interface.ITables.ModelOpeningStatementKey(key.Instance, key.Xid, ProfileCode, name);
            }

            var record = new Ixrerio.Interface.ITables.ModelOpeningStatementRecord(newKey, RtfParser.PlainTextFromRtf(text), System.DateTime.Now);
            string errMsg;
            Ixrerio.Interface.ITables.ModelOpeningStatementData data;
            if (!record.ToData(out data, out errMsg))
            {
                return;
            }

            // The old key is passed so the existing row is matched for update; it carries no value
            // when exists is false.
            modelOpeningStatement.AddOrUpdate(exists, key, data);
        }

        public void DeleteModelStatement(string name)
        {
            Ixrerio.Interface.ITables.IModelOpeningStatement ModelOpeningStatement = Xm8State.Xm8Tables.ModelOpeningStatement;

            ModelOpeningStatementFilter filter = new ModelOpeningStatementFilter(Xm8State.Instance,
                 Xm8State.UserRecord.Xid, available: true, ProfileCode: ProfileCode, forEmptyProjectOnly: false, name: name);
            Ixrerio.Interface.ITables.ModelOpeningStatementKey key;
            if (ModelOpeningStatement.BestMatchExists(filter, out key))
            {
                ModelOpeningStatement.Delete(key.ToFilter() as Ixrerio.Interface.ITables.ModelOpeningStatementFilter);
            }
        }

        public bool CanModifyStatements
        {
            get
            {
                return _xm8Operations.IsAvailable(Jalterel.Core.Project.AvailableEnum.CANMODIFY_COMMENTS);
            }
        }

        public bool CanModifyModelStatements
        {
            get
            {
                // Editing model statements needs both the general comments permission and the
                // model statement permission.
                return CanModifyStatements && _xm8Operations.IsAvailable(Jalterel.Core.Project.AvailableEnum.CANMODIFY_MODEL_OPEN_STMT);
            }
        }

        public bool CanModifyCompanyHeader
        {
            get
            {
                return _xm8Operations.IsAvailable(Jalterel.Core.Project.AvailableEnum.CANMODIFY_COMPANY_HEADER);
            }
        }

        public bool CanEditStatements
        {
            get
            {
                return _xm8Operations.IsAvailable(Jalterel.Core.Project.AvailableEnum.CANMODIFY_COMMENTS);
            }
        }

        public bool CanEditModelStatement(string statementName)
        {
            // Items whose name ends with the custom suffix are editable even without the model
            // statement permission.
            return CanModifyModelStatements || CodeEndsWithCustom(statementName);
        }

        private static bool CodeEndsWithCustom(string code)
        {
            // An empty or whitespace name throws rather than returning false.
            if (string.IsNullOrWhiteSpace(code))
            {
                throw new ArgumentNullException("code");
            }

            return code.EndsWith("_XSCUSTOM", StringComparison.Ordinal);
        }

        public static string AddCustomItemIndicator(string  code)
        {
            return code + "_XSCUSTOM";
        }

        public static string RemoveCustomItemIndicator(string code)
        {
            if (code.EndsWith("_XSCUSTOM", StringComparison.Ordinal))
            {
                // Everything from the first occurrence of the suffix is cut, e.g.
                // "A_XSCUSTOMB_XSCUSTOM" becomes "A".
                return code.Substring(0, code.IndexOf("_XSCUSTOM", StringComparison.Ordinal));
            }

            return code;
        }
    }
}
