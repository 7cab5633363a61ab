/*
 * Shows and clears a message on a Telerik busy indicator, and supplies the localized messages to
 * use with it.
 */
using Core.MP.Presenter;
using Telerik.Windows.Controls;
using Ixrerio.Data.Res;

namespace Ixrerio.UI.ProjMan
{
    public class ViewUtilities
    {
        #region Public

        /// <summary>
        /// The content is set before IsBusy, so the message is already in place when the indicator
        /// appears.
        /// </summary>
        public static void BeginBusy(string message, RadBusyIndicator busyIndicator)
        {
            busyIndicator.BusyContent = message;
            busyIndicator.IsBusy = true;
        }

        /// <summary>
        /// The indicator is hidden first. The message is swapped afterwards, so the new text does
        /// not flash while it is still visible.
        /// </summary>
        public static void EndBusy(string message, RadBusyIndicator busyIndicator)
        {
            busyIndicator.IsBusy = false;
            busyIndicator.BusyContent = message;
        }

        public static string PleaseWait
        {
            get
            {
                return RS.IXRERIO_PLEASE_WAIT;
            }
        }

        public static string WaitComplete
        {
            get
            {
                return RS.COMPLETE_NO_ELIPSIS;
            }
        }
        #endregion
    }
}
