using Core.MP.Model;
using Core.MP.XactNet;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.DataTransfer.Model
{
    /// <summary>
    /// Derived classes should contain all code, which should be disabled during loading
    /// </summary>
    // ReSharper disable once InconsistentNaming
    public abstract class IMacroSLModel : SmartListModel
    {
        #region Fields

        public bool IsInitialized;

        #endregion
        #region Methods

        protected IMacroSLModel(SmartListIDEnum smartListEnum) : base(smartListEnum) { }
        /// <summary>
        /// Called again to reload the list; IsInitialized is not changed here, so derived classes
        /// decide when it is set.
        /// </summary>
        public abstract void ReInit([NotNull] IXm8State xm8State, [NotNull]EDPL edpl, [CanBeNull] string selVal, SLFlags flags, bool readOnly, bool isWindow);

        #endregion
    }
}
