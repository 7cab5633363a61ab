/*
 * Exposes the estimate's flood form choices as a FloodFlag bit set kept as an int in the
 * estimate's user data, and sets or clears one flag at a time through SaveFloodFormFlags.
 */
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Jalterel.Core.Project.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.MP.ClaimManager.Model
{
    public class FloodFormsModel : ClaimManagerModel, IInspectionModel
    {
        public FloodFormsModel([NotNull] EstData estData) : base(estData) { }
        public override string Template => string.Empty;
        public bool EnableFloodForms => !EstData.IsReadOnlyStatus();

        public FloodFlag FloodFormFlags
        {
            get => (FloodFlag) EstData.Xm8State.XCUserData.FloodFormFlags;
            set => EstData.Xm8State.XCUserData.FloodFormFlags = (int) value;
        }

        public void SaveFloodFormFlags(FloodFlag type, bool setFlag)
        {
            if (setFlag)
            {
                FloodFormFlags |= type;
            }
            else
            {
                // Clearing with the complement leaves the other bits alone; for example, flags
                // 0b0110 with type 0b0010 become 0b0100.
                FloodFormFlags &= ~type;
            }
        }
    }
}
