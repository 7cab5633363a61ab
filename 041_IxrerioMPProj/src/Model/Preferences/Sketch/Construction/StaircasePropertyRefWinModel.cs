/*
 * Holds an EDPL together with the EstData it exposes and that data's Xm8State. Initialize leaves
 * Xm8state unchanged, which is null on a new instance, when the EDPL carries no EstData.
 */
namespace Ixrerio.MP.Proj.Model.Preferences.Sketch.Construction
{
    using Ixrerio.Interface.ITables;
    using Ixrerio.Busi.EDPL;
    using Core.Sys;
    using Ixrerio.Busi.EstimateData;

    public class StaircasePropertyRefWinModel : IPreferenceModel
    {
        [CanBeNull]
        public IXm8State Xm8state { get; set; }

        [NotNull]
        public EDPL Edpl { get; set; }

        [CanBeNull]
        public EstData EstData { get; set; }

        public void Initialize([NotNull] EDPL edpl)
        {
            Edpl = edpl;

            EstData = edpl.ED;

            if (EstData != null)
            {
                Xm8state = EstData.Xm8State;
            }
        }
    }
}
