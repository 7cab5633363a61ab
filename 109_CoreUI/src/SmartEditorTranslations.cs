using System.Diagnostics.CodeAnalysis;
using System.Windows;
using Core.Data.Res;
using Core.Sys;

namespace Core.UI 
{
    /// <summary>
    /// Class to hold the string used in the SmartFieldEditor
    /// ToolTip
    /// </summary>
    public class SmartEditorTranslations
    {
        #region Public Properties

        public string SmartListText
        {
            // Read on each access, so the text follows whatever RS returns at that moment.
            get { return RS.GLOBAL_SMART_LIST; }
        }

        #endregion // Public Properties


    }
}
