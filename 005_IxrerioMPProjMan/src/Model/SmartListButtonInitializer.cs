/*
 * Hides the Open and View buttons on any SmartListModel subtype, the same pair the schedule list
 * models remove.
 */
using System.Linq;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.ButtonControllers;

namespace Ixrerio.MP.ProjMan.Model
{
    /// <summary>
    /// Initializes Smart List buttons.
    /// </summary>
    public static class SmartListButtonInitializer
    {
        public static void InitializeButtonsForScheduleSmartList<T>([NotNull] T smartListModel) where T : SmartListModel
        {
            // ToList<ButtonController> gives RemoveButtons a list typed to the base controller
            // class.
            var buttonsToRemove = new[] 
            {            	
                smartListModel.OpenButton,
                smartListModel.ViewButton 
            }.ToList<ButtonController>();

            smartListModel.RemoveButtons(buttonsToRemove); 
        }
    }
}
