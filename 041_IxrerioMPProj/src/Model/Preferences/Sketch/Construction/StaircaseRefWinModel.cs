/*
 * Holds the stair and item images as raw bytes, either of which may be null, and the state passed
 * to Initialize, which only stores it and may also be null.
 */
using Core.Sys;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.Model.Preferences.Sketch.Construction
{
    public class StaircaseRefWinModel : IPreferenceModel
    {
        #region Properties

        [CanBeNull]
        public byte[] StairImageBytes { get; set; }

        [CanBeNull]
        public byte[] ItemImageBytes { get; set; }

        [CanBeNull]
        public IXm8State State { get; set; }

        #endregion

        #region IModel
        public void Initialize([CanBeNull]IXm8State state)
        {
            State = state;
        }
        #endregion
    }
}
