/*
 * Declares ways to create roof measurement requests from claim, address and contact data, either
 * asynchronously with a completion callback or synchronously with a result string.
 */
using System;
using System.Collections.ObjectModel;
using Ixrerio.Data;
using Core.Sys.ScaledXML;
using Core.Sys;
using Core.Data;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.EstimateData;
using System.Web;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Data.ClaimDoc;

namespace Ixrerio.Busi
{
    public interface IRoofMeasurementRequest
    {
        /// <summary>
        /// This async variant takes no estimate data but a collection of selected estimate items;
        /// onComplete receives an int and a collection of strings.
        /// </summary>
        void CreateRoofMeasurementRequestsAsync(
            bool isProperty,
            IXm8State state,
            string provider,
            bool allowNonAsgn,
            string note,
            string addressDocXml,            
            string contactDocXml,
            string claimNumber,
            bool isFromEstimate,
            ObservableCollection<EstimateSelectionItem> selectedEstimateItems,
            Action<int, ObservableCollection<string>> onComplete);

        /// <summary>
        /// This async variant works from estimate data and uses the same callback shape.
        /// </summary>
        void CreateRoofMeasurementRequestsAsync(
            EstData estData,
            IXm8State state,
            bool isProperty,
            string provider,
            bool allowNonAsgn,
            string note,
            string addressDocXml,
            string contactDocXml,
            string claimNumber, 
            Action<int,ObservableCollection<string>> onComplete);

        /// <summary>
        /// This synchronous variant returns a bool and hands back text through resultStr, and it is
        /// the only one that takes msrReqCN.
        /// </summary>
        bool CreateRoofMeasurementRequest(
            EstData estData,
            IXm8State state, 
            bool isProperty, 
            string provider, 
            bool allowNonAsgn, 
            string note, 
            string addressDocXml, 
            string contactDocXml,
            string claimNumber, 
            bool msrReqCN, 
            out string resultStr);
    }
}
