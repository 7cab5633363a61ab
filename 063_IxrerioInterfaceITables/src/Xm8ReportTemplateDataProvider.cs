/*
 * Adapts the state's report template table to IReportTemplateDataProvider. The table is captured
 * once in the constructor, so SetProfile and SetTypes change filters on that table object, and
 * every later lookup through this provider sees them. Name lookups go through the table's Get and
 * yield null, or Unknown for the type, when no data comes back. ConstructCopy builds a new
 * provider over a copy of the state.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Report;
using Core.Interface.ITables;

namespace Ixrerio.Interface.ITables
{
    public class Xm8ReportTemplateDataProvider : IReportTemplateDataProvider
    {
        private readonly IXm8State _xm8State;
        private readonly IReportTemplate _reportTemplate;

        public Xm8ReportTemplateDataProvider(IXm8State xm8State)
        {
            _xm8State = xm8State;
            // The table reference is read once here and used for the provider's whole life.
            _reportTemplate = _xm8State.Xm8Tables.Core.ReportTemplate;
        }

        /// <summary>
        /// Gets the report doc of the report template with the given name.
        /// </summary>
        public IReportDoc GetReportDoc(string name)
        {
            var docRec = GetReportTemplateDocRec(name);
            return docRec?.Doc;
        }

        public ReportTemplateDocRec GetReportTemplateDocRec(string name)
        {
            // When Get leaves data null, null is returned and GetReportDoc also yields null.
            _reportTemplate.Get(name, out var data);
            return data?.DocRec;
        }

        public TemplateTypeEnum GetDocRecType(string name)
        {
            _reportTemplate.Get(name, out var data);
            return data?.DocRec?.Type ?? TemplateTypeEnum.Unknown;
        }

        public string GetReportDesc(string name)
        {
            return _reportTemplate.GetReportDesc(name);
        }

        public IReportTemplateDataProvider ConstructCopy()
        {
            // The copied state must be an IXm8State, or the cast throws.
            var copy = (IXm8State)_xm8State.ConstructICopy();
            return new Xm8ReportTemplateDataProvider(copy);
        }

        public void SetProfile(string code)
        {
            _reportTemplate.Profile = code;
        }

        public void SetTypes(TemplateTypeEnum[] types)
        {
            _reportTemplate.Types = types;
        }

        public void GetReportDescriptionsAsync(List<string> names, Action<Dictionary<string, string>> onComplete)
        {
            _reportTemplate.GetReportDescriptionsAsync(names, onComplete);
        }

        /// <summary>
        /// Gets a list of XpertAliases
        /// </summary>
        /// <returns>A list of XpertAliases</returns>
        public List<IXpertAliasSelectionItem> GetXpertAliasItems()
        {
            return _xm8State.CoreTables.XpertAlias.GetSelectionItems().ToList();
        }

        public void GetSelecitonItemsAsync(CompanyTypeEnum? companyType, string profile,
            Jalterel.Core.Project.TemplateTypeEnum[] types, Action<List<IReportTemplateSelectionItem>> onComplete)
        {
            // Items are cast to the interface type into a new list, and a null onComplete is
            // skipped.
            _reportTemplate.GetSelecitonItemsAsync(companyType, profile, types,
                items => onComplete?.Invoke(items.Cast<IReportTemplateSelectionItem>().ToList()));
        }

        /// <summary>
        /// Explicit interface member forwarding to the public method, whose return type is the
        /// concrete ReportTemplateDocRec.
        /// </summary>
        IReportTemplateDocRec IReportTemplateDataProvider.GetReportTemplateDocRec(string name)
        {
            return GetReportTemplateDocRec(name);
        }
    }
}
