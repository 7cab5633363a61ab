/*
 * A navigation menu item tagged with a struct value. Its automation ID is the parent ID followed
 * by the value's ToString text; for example, "" and FloodFormsAdministration give
 * "FloodFormsAdministration".
 */
using Core.MP.Model;
using Core.Sys.Windows;
using System;

namespace Ixrerio.MP.ClaimManager.Presenter
{
    public class ClaimInfoMenuBarItem<T> : NavigationMenuBarItem, ITypeProvider<T> where T : struct
    {
        public T Type { get; private set; }
        public string AutomationID { get; private set; }

        public ClaimInfoMenuBarItem(T type, string header, string parentID = "") : base(header)
        {
            Type = type;
            AutomationID = parentID + type.ToString();
        }
    }
}
