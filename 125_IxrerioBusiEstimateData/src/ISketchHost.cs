using Core.Data;
using Core.Sys;
using Sketch.Interface;
using Sketch.CoreInterface;
using Sketch.CoreEnumerations;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi.EstimateData
{
    /// <summary>
    /// Lets the sketch component read groupings and marks from the open estimate.
    /// </summary>
    public interface ISketchHost : IHost
    {
        /// <summary>
        /// Extracts a grouping element out of the current open estimate
        /// </summary>
        /// <param name="grpID">the target grouping ID</param>
        Status ExtractElement(int grpID, ref GroupingElement grpElt);

        /// <summary>
        /// Extracts a grouping element out of the current open estimate
        /// </summary>
        /// <param name="grp">the target grouping </param>
        Status ExtractElement(GroupingDoc grp, ref GroupingElement grpElt);

        /// <summary>
        /// Fills the supplied list rather than returning a new one.
        /// </summary>
        void ExtractMarks(GroupingElementCollection list);

        /// <summary>
        /// The group markings of the host
        /// </summary>
        GroupMarks GroupMarks { get; }

    }
}
