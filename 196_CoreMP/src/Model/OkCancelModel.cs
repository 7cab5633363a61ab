/*
 * Carries one settable flag, DialogAccepted, for an OK/Cancel dialog.
 */
using Core.Sys;

namespace Core.MP.Model
{
    /// <summary>
    /// OkCancel Model
    /// </summary>
    public class OkCancelModel : IModel
    {
        #region Properties

        public bool DialogAccepted { get; set; }

        #endregion
    }
}
