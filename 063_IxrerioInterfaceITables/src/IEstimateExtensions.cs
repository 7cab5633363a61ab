/*
 * Declares hooks an estimate table can call around adds, updates and deletes, plus two reads that
 * return estimate selection items. The before-update and before-delete hooks take no arguments and
 * return an EstimateFieldEnum, while the matching after-hooks receive the old record's
 * EstimateFields.
 */
using System;
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Jalterel.Core.Collections;

namespace Ixrerio.Interface.ITables
{
    /// <summary>
    /// Interface for implementations that need to perform operations during profile/instance EstimateTable events.
    /// </summary>
    public interface IEstimateExtensions
    {
        void OnAfterAdd(EstimateRecord newRec);
        EstimateFieldEnum OnBeforeUpdate();
        void OnAfterUpdate(EstimateFields oldFields, EstimateRecord newRec);
        EstimateFieldEnum OnBeforeDelete();
        void OnAfterDelete(EstimateFields oldFields);
        void OnAfterDeleteInstanceRecords(int instance);
        /// <summary>
        /// Beyond the paging parameters, filtering receives a ProjFilterDoc, a TimeZoneInfo and an
        /// IXm8Tables.
        /// </summary>
        System.Collections.Generic.List<EstimateSelectionItem> GetFilteredSelectionItems(
            EstimatePagedQueryParams queryParams, 
            ProjFilterDoc filterDoc, 
            TimeZoneInfo tzi,
            IXm8Tables xm8Tables
        );
        System.Collections.Generic.List<EstimateSelectionItem> GetSelectionItems(int[] instances, InstanceType? instanceType, EstimatePagedQueryParams queryParams);
    }
}
