using System;
using System.Collections.Generic;
using Core.Interface.IDatabase;
using Core.Sys;
using Jalterel.Core.Project;

namespace Ixrerio.Interface.ITables
{
    /// <summary>
    /// A table of custom forms keyed by name; the sync behavior comes from ISyncTable.
    /// </summary>
    public interface ICustomForms : ISyncTable
    {
        /// <summary>
        /// Select count as an int. Count at most parameter may be used to help
        /// performance. For example, if the count is being tabulated simply to
        /// determine if the list is empty or populated, then AtMost may be set
        /// to 1.
        /// </summary>
        int Count(string profile,
            CompanyTypeEnum? companyType, ApplicationRegionEnum? region,
            InstanceType? instanceType, Platform? platform, int atMost = -1);

        /// <summary>
        /// select a form by name and put into form record parameter.
        /// returns true is selected, false if not.
        /// </summary>
        bool Get(string name, out CustomFormRecord rec);

        /// <summary>
        /// add a form given the Options parameter.
        /// </summary>
        bool Add(CustomFormRecord rec);

        /// <summary>
        /// update an existing form to the Options parameter.
        /// </summary>
        bool Update(string name, CustomFormRecord rec);

        /// <summary>
        /// delete an existing form given the name
        /// </summary>
        bool Delete(string name);

        /// <summary>
        /// Select selection items (which are defined as known string fields from the
        /// forms table only for performance reasons) and return them in a
        /// ForontSelectionItems type.
        /// </summary>
        List<CustomFormSelectionItem> GetSelectionItems(
            string profile, CompanyTypeEnum? companyType, ApplicationRegionEnum? region,
            InstanceType? instanceType, Platform? platform);

        // ASYNCHRONOUS METHODS
        void CountAsync(string profile, CompanyTypeEnum? companyType, ApplicationRegionEnum? region,
            InstanceType? instanceType, Platform? platform, int atMost, Action<int> onComplete);

        // Asynchronously get a form by name and callback with a form record.
        void GetAsync(string name, Action<bool, CustomFormRecord> onComplete);

        // Asynchronously select selection items and callback with a list of the selection items.
        void GetSelectionItemsAsync(
            string profile, CompanyTypeEnum? companyType, ApplicationRegionEnum? region,
            InstanceType? instanceType, Platform? platform, Action<List<CustomFormSelectionItem>> onComplete);
    }
}
