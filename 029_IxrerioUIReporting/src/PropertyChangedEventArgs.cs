using Core.Rpt.Data;
using Core.Sys.ScaledXML;
using Core.UI;

namespace Ixrerio.UI.Reporting
{
    /// <summary>
    /// Handler for events raised when an item property changes.
    /// </summary>
    delegate void PropertyChangedEventHandler(object sender, PropertyChangedEventArgs e);

    /// <summary>
    /// Carries the report objects (sections and tokens) whose properties were changed in the property window.
    /// </summary>
    class PropertyChangedEventArgs : System.EventArgs
    {
        private readonly System.Collections.Generic.List<TokenBase> _changedObjects;

        public PropertyChangedEventArgs(System.Collections.Generic.List<TokenBase> changedObjects)
        {
            _changedObjects = changedObjects;
        }

        public System.Collections.Generic.List<TokenBase> ChangedObjects
        {
            get { return _changedObjects; }
        }
    }
}
