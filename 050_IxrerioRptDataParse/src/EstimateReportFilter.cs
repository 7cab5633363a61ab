using System;
using System.Collections.Generic;

using Core.Interface.ITables;
using Core.Sys;
using Core.Data;


namespace Ixrerio.Rpt.DataParse
{
    ///<summary>
    ///   This class is used to control which report templates and report type may or may not be returned. This information is passed
    ///   to a REPORT function.  All reports matching are placed in the given internal list of Report templates.
    ///</summary>
    public class EstimateReportFilter
    {
        /// <summary>
        /// Names are stored upper-cased so that a name is matched whatever its case; a null name
        /// throws.
        /// </summary>
        private readonly SysDictionary<string> _disallowedNames = new SysDictionary<string>(); // map of template names not included (Exclude this one).
        private readonly SysDictionary<TemplateTypeEnum> _allowedTypes = new SysDictionary<TemplateTypeEnum>(); // map of types to include (As allowed).
        private readonly List<ReportTemplateSelectionItem> _addedItems = new List<ReportTemplateSelectionItem>(); // map of items to add (Even if not allowed).

        /// <summary>
        /// Returns a fresh array each call, so changing it does not change the filter.
        /// </summary>
        public TemplateTypeEnum[] AllowedTypes
        {
            get
            {
                var allow = new List<TemplateTypeEnum>(_allowedTypes);
                return allow.ToArray();
            }
        }

        public ReportTemplateSelectionItem[] ItemsToAdd
        {
            get
            {
                return _addedItems.ToArray();
            }
        }

        public void DisallowName(string name)
        {
            // Adding the same name twice, in any case, leaves one entry.
            _disallowedNames.AddIfNotExists(name.ToUpper());
        }

        public bool IsNameAllowed(string name)
        {
            return !_disallowedNames.Contains(name.ToUpper());
        }

        public void AllowType(TemplateTypeEnum type)
        {
            _allowedTypes.AddIfNotExists(type);
        }

        public bool IsTypeAllowed(TemplateTypeEnum type)
        {
            return _allowedTypes.Contains(type);
        }

        /// <summary>
        /// Items added here are kept apart from the type and name checks, and duplicates are kept.
        /// </summary>
        public void AddItem(ReportTemplateSelectionItem item)
        {
            _addedItems.Add(item);
        }

        /// <summary>
        /// An item passes only when its type has been allowed and its name has not been disallowed;
        /// with no allowed types, every item fails.
        /// </summary>
        public bool ItemAllowed(ReportTemplateSelectionItem item)
        {
            if (!IsTypeAllowed(item.Type))
                return false;

            if (!IsNameAllowed(item.Name))
                return false;

            return true;
        }
    }
}
