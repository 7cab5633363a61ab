/*
 * Backs the editing of an estimate's report text. That text is the opening and closing statements
 * and the company header held on the PrmDoc. It also covers the profile's tables of model opening
 * statements and company headers. Statement text passes through RtfParser.PlainTextFromRtf on both
 * read and write, so what gets stored is plain text. Every table lookup is keyed by the
 * ProfileCode fixed at construction. Feature switches come from either the operations object or
 * Xm8State.IsAvailable. Names ending in "_XSCUSTOM" mark custom statements; the static helpers add
 * and strip that suffix, and such names stay editable without model-statement rights.
 */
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
        /// <summary>
        /// Statements and the header are read from and written to this document directly, with no
        /// copy kept here.
        /// </summary>
        PrmDoc _prmDoc;
        IXm8EstimateOperations _xm8Operations;
        /// <summary>
        /// Raised synchronously from AddUpdateCompanyHeaderAsync with the table's success result.
        /// </summary>
        public event AddUpdateCompanyHeaderCompleteDelegate OnAddUpdateCompanyHeaderComplete;

        /// <summary>
        /// Every table access below goes through this state, which belongs to the operations
        /// object.
        /// </summary>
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
                return RtfParser.PlainTextFromRtf(_prmDoc.OpeningStatement);
            }
            set
            {
                // RTF input is reduced to plain text before it is stored, so any formatting is
                // dropped.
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

        /// <summary>
        /// Fetched from the operations object on each access; nothing is cached.
        /// </summary>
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

        /// <summary>
        /// When the table returns no selection list, an empty name list comes back instead of null.
        /// </summary>
        public List<string> ModelStatementNames
        {
            get
            {
                var statements = _xm8Operations.GetModelStatements();
                // The current profile's statements (the built table is keyed by profile and name).
                return (statements.GetSelectionItems(new List<string> { ProfileCode }) ?? new List<ModelOpeningStatementSelectionItem>())
                    .Select(item => item.Name).ToList();
            }
        }

        public bool ShouldShowHeader
        {
            get
            {
                // The header and closing-statement switches come from Xm8State, while the
                // opening-statement switch comes from the operations object.
                return Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.AllowCompanyHeaders);
            }
        }

        public bool ShouldShowOpeningStatement
        {
            get
            {
                return _xm8Operations.IsAvailable(Jalterel.Core.Project.AvailableEnum.ShowOpeningStatement);
            }
        }

        public bool ShouldShowClosingStatement
        {
            get
            {
                return Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.ClosingStatement);
            }
        }

        public string ModelOpeningStatement(string name)
        {
            // The stored text for this profile and name is converted to plain text before it is
            // returned.
            return RtfParser.PlainTextFromRtf(_xm8Operations.GetModelOpeningStatementText(ProfileCode, name));
        }

        public void SetCurrentCompanyHeader(string code)
        {
            // A null or empty code leaves the current header unchanged.
            if (String.IsNullOrEmpty(code))
            {
                return;
            }

            // The header is replaced only when the profile has one of that code; otherwise the previous header stays.
            CompanyHeaderDoc doc;
            if (Xm8State.Xm8Tables.CompanyHeader.Get(ProfileCode, code, out doc) && doc != null)
            {
                _prmDoc.CompanyHeader = doc;
            }
        }

        /// <summary>
        /// The result arrives through OnAddUpdateCompanyHeaderComplete.
        /// </summary>
        public void AddUpdateCompanyHeaderAsync(CompanyHeaderData header)
        {
            // A new document is built from the header data on every call; the stored row is
            // replaced, not patched.
            CompanyHeaderDoc doc = new CompanyHeaderDoc();
            doc.Code = header.Code;
            doc.Name = header.Name;
            doc.Info = header.Info;
            doc.Image = header.Image;

            // A rename passes the old code in OrigCode, so the existing row is found by its old
            // code and updated (the table's Update replaces it under the doc's new code); without
            // OrigCode the new code is used for the lookup.
            string origCode = String.IsNullOrEmpty(header.OrigCode) ? doc.Code : header.OrigCode;
            var companyheader = Xm8State.Xm8Tables.CompanyHeader;
            bool exists = companyheader.Exists(ProfileCode, origCode);
            // Add and Update run synchronously, and their result reaches the event before this
            // method returns. For example, renaming "A" to "B" with OrigCode "A" finds row A and
            // updates it to code B.
            OnXm8AddEditCompanyHeaderComplete(exists ? companyheader.Update(ProfileCode, origCode, doc) : companyheader.Add(ProfileCode, doc));
        }

        protected void OnXm8AddEditCompanyHeaderComplete(bool success)
        {
            // When no handler is attached, the result is simply dropped.
            if (OnAddUpdateCompanyHeaderComplete != null)
            {
                OnAddUpdateCompanyHeaderComplete(success);
            }
        }

        public CompanyHeaderData GetCompanyHeaderFromCode(string code)
        {
            CompanyHeaderDoc doc;
            if (Xm8State.Xm8Tables.CompanyHeader.Get(ProfileCode, code, out doc) && doc != null)
            {
                // The stored code is the original code of a later rename.
                return new CompanyHeaderData(doc.Code, doc.Name, doc.Info, doc.Image, doc.Code);
            }
            // Returned when the profile has no header with that code.
            return null;
        }

        public List<CompanyHeaderData> GetCompanyHeadersForListView()
        {
            List<CompanyHeaderData> companyheaders = new List<CompanyHeaderData>();
            // Only each item's Code is copied into the list entries; name, info and image stay at
            // their defaults.
            var items = Xm8State.Xm8Tables.CompanyHeader.GetSelectionItems(new List<string> { ProfileCode }, false);
            foreach (Ixrerio.Interface.ITables.CompanyHeaderSelectionItem item in items ?? new List<Ixrerio.Interface.ITables.CompanyHeaderSelectionItem>()) {
                CompanyHeaderData header = new CompanyHeaderData();
                header.Code = item.Code;
                companyheaders.Add (header);
            }

            return companyheaders;
        }

        public void DeleteCompanyHeader(string code)
        {
            var companyheader = Xm8State.Xm8Tables.CompanyHeader;
            // Deleting a code the profile lacks does nothing.
            if (!companyheader.Exists(ProfileCode, code))
            {
                return;
            }

            companyheader.Delete(ProfileCode, code);
        }

        public string GetModelStatementText(string name)
        {
            var modelOpeningStatement = Xm8State.Xm8Tables.ModelOpeningStatement;

            Ixrerio.Interface.ITables.ModelOpeningStatementRecord record;
            if (modelOpeningStatement.Get(ProfileCode, name, out record))
            {
                // A record whose text is null yields null.
                if (record?.Text != null)
                {
                    return RtfParser.PlainTextFromRtf(record.Text);
                }
            }
            // Also returned when no record exists for the name.
            return null;
        }

        public void UpdateModelStatement(string originalName, string name, string text)
        {
            var modelOpeningStatement = Xm8State.Xm8Tables.ModelOpeningStatement;

            // The lookup uses the original name, so a rename replaces the existing row under its
            // old name (the built table is keyed by profile and name).
            bool exists = modelOpeningStatement.Exists(ProfileCode, originalName);

            // Each save stamps the record with the current local time.
            var record = new Ixrerio.Interface.ITables.ModelOpeningStatementRecord(RtfParser.PlainTextFromRtf(text), System.DateTime.Now);
            // There are three cases. When the name is unchanged and the row exists, it is updated
            // in place. When a rename meets an existing row, e.g. "A" to "B", A is deleted and B
            // is added. When no row exists under the original name, the new name is added.
            if (exists && originalName == name)
            {
                modelOpeningStatement.Update(ProfileCode, name, record);
                return;
            }
            if (exists)
            {
                modelOpeningStatement.Delete(ProfileCode, originalName);
            }
            modelOpeningStatement.Add(ProfileCode, name, record);
        }

        public void DeleteModelStatement(string name)
        {
            Ixrerio.Interface.ITables.IModelOpeningStatement ModelOpeningStatement = Xm8State.Xm8Tables.ModelOpeningStatement;

            // A missing name is a no-op.
            if (ModelOpeningStatement.Exists(ProfileCode, name))
            {
                ModelOpeningStatement.Delete(ProfileCode, name);
            }
        }

        public bool CanModifyStatements
        {
            get
            {
                // This is the same switch that CanEditStatements checks.
                return _xm8Operations.IsAvailable(Jalterel.Core.Project.AvailableEnum.ModifyModelOpeningStatementInEstimate);
            }
        }

        public bool CanModifyModelStatements
        {
            get
            {
                // Both the in-estimate switch and the model-statement switch must be on.
                return CanModifyStatements && _xm8Operations.IsAvailable(Jalterel.Core.Project.AvailableEnum.ModifyModelOpeningStatement);
            }
        }

        public bool CanModifyCompanyHeader
        {
            get
            {
                return _xm8Operations.IsAvailable(Jalterel.Core.Project.AvailableEnum.ModifyCompanyHeader);
            }
        }

        public bool CanEditStatements
        {
            get
            {
                return _xm8Operations.IsAvailable(Jalterel.Core.Project.AvailableEnum.ModifyModelOpeningStatementInEstimate);
            }
        }

        public bool CanEditModelStatement(string statementName)
        {
            // With full rights the name is not checked at all. Otherwise only custom names pass,
            // e.g. "Roof_XSCUSTOM". In that branch a null or blank name throws.
            return CanModifyModelStatements || CodeEndsWithCustom(statementName);
        }

        private static bool CodeEndsWithCustom(string code)
        {
            if (string.IsNullOrWhiteSpace(code))
            {
                // Whitespace-only codes throw as well, not just null ones.
                throw new ArgumentNullException("code");
            }

            return code.EndsWith("_XSCUSTOM", StringComparison.Ordinal);
        }

        public static string AddCustomItemIndicator(string  code)
        {
            // The suffix is appended unconditionally, so calling this twice gives a double suffix.
            return code + "_XSCUSTOM";
        }

        public static string RemoveCustomItemIndicator(string code)
        {
            if (code.EndsWith("_XSCUSTOM", StringComparison.Ordinal))
            {
                // The cut is made at the first occurrence, so "A_XSCUSTOM_XSCUSTOM" becomes "A".
                return code.Substring(0, code.IndexOf("_XSCUSTOM", StringComparison.Ordinal));
            }

            return code;
        }
    }
}
