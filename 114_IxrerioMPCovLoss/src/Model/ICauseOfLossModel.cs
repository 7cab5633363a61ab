/*
 * Describes a model that looks up the causes for a given type of loss and holds the chosen cause
 * and any free-text other cause.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Sys;

namespace Ixrerio.MP.CovLoss.Model
{
    public interface ICauseOfLossModel : IModel
    {
        /// <summary>
        /// The causes come back through onComplete rather than as a return value.
        /// </summary>
        void GetLossCausesAsync( [NotNull] string typeOfLossCode, [CanBeNull] string typeOfLossDesc, [NotNull] Action<IList<CauseOfLoss>> onComplete );
        
        [CanBeNull]
        string OtherCauseText { get; set; }

        [CanBeNull]
        CauseOfLoss CauseOfLoss { get; set; }
    }
}
