/*
 * Subclass of ContextMenuController that passes each of four constructor shapes unchanged to the
 * base class. Its only added behaviour is ToString, which returns the menu header when one is set,
 * so a list or debugger shows the entry's visible text.
 */
using System;
using System.Windows;
using Core.Rpt.Data;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.EWD.Presenter
{
    public class QuickEntryContextMenuController : ContextMenuController
    {
        /// <summary>
        /// The null is cast to string so that the call binds to the base overload taking a string
        /// third argument, and not to the one taking an Action.
        /// </summary>
        public QuickEntryContextMenuController(
            string name, string header)
            : base(name, header, (string)null)
        {
        }

        public QuickEntryContextMenuController(
            string name, string header,
            Action onCommand)
            : base(name, header, onCommand)
        {
        }

        public QuickEntryContextMenuController(
            string name, string header,
            Action<object> onCommand, object menuCommandParameter)
            : base(name, header, onCommand, menuCommandParameter)
        {
        }

        public QuickEntryContextMenuController(
            string name, string header,
            bool isVisible, bool isEnable, bool isSeparator)
            : base(name, header, isVisible, isEnable, isSeparator)
        {
        }

        public override string ToString()
        {
            return Header ?? base.ToString();
        }
    }
}
