/*
 * Carries the estimate data and two grouping documents together for room mapping, the existing
 * grouping and the one being imported; the constructor stores them as given, and the private
 * setters keep them fixed afterwards.
 */
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.MP.EWD.Model
{
    /// <summary>
    ///Model that stores what is necessary for room mapping in an object
    /// </summary>
    public class RoomMappingModel
    {
        public RoomMappingModel([NotNull] EstData estimateData, [NotNull] GroupingDoc existingGroupingDoc, [NotNull] GroupingDoc importGroupingDoc)
        {
            ED = estimateData;
            ExistingGrouping = existingGroupingDoc;
            ImportGrouping = importGroupingDoc;
        }

        #region Properties
        [NotNull]
        internal EstData ED { get; private set; }

        [NotNull]
        internal GroupingDoc ExistingGrouping { get; private set; }

        [NotNull]
        internal GroupingDoc ImportGrouping { get; private set; }
        #endregion
    }
}
