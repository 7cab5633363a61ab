/*
 * Event data with one Cancel flag, false by default; unlike the others, it does not derive from
 * EventArgs.
 */
#region Using Directives


#endregion

namespace Core.UI.WinForms
{
    public class PreDragMoveEventArgs
    {
        #region Properties

        public bool Cancel { get; set; }

        #endregion

        #region Constructors

        public PreDragMoveEventArgs()
        {
        }

        #endregion
    }
}
