/*
 * Message carrying one EstimateUIDoc, set once at construction and annotated as non-null.
 */
using Core.Sys;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.MP.EWD.Model.XactContents.Messages
{
    public class ResetXCLayoutMessage
    {
        [NotNull]
        public EstimateUIDoc UI { get; private set; }

        public ResetXCLayoutMessage([NotNull] EstimateUIDoc ui)
        {
            UI = ui;
        }
    }
}
