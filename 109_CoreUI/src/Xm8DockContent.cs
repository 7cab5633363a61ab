using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Core.Sys;

namespace Core.UI
{
    /// <summary>
    /// Customized dock content, mainly AutoHide and other visual customizations.
    /// </summary>
    public class Xm8DockContent : DockContent
    {
        private readonly string _persistString;
        /// <summary>
        /// Initiallized comments. Most Windows for the dock content (ones that subclass or focus on functionality)
        /// need to be created without visuals. Then add it to the list. Then show / hide as you wish. 
        /// </summary>
        /// <param name="persistString">This is the name of the xml / serialization / appdata / Ixrerio name
        /// that the content is saved as.</param>
        public Xm8DockContent(string persistString)
        {
            // Floating is not included in these areas, so this content can only be docked or shown
            // as a document.
            DockAreas = DockAreas.Document | DockAreas.DockBottom | DockAreas.DockLeft | DockAreas.DockTop | DockAreas.DockRight;
            DockPadding.Top =2;
            AutoHidePortion = 0.3;
            _persistString = persistString;
        }

        /// <summary>
        /// Leaves the persist string null and skips the docking setup done by the other
        /// constructor.
        /// </summary>
        public Xm8DockContent()
        {
        }

        /// <summary>
        /// Used to specify (in the list of dock contents) and the file that it persists to.
        /// </summary>
        public string PersistString
        {
            get { return _persistString; }
        }

        protected override string GetPersistString()
        {
            return _persistString;
        }

        /// <summary>
        /// Used to provide inactive UI for the customized attributes (eg. black status bar), so it can react to its new environment.
        /// </summary>
        public void DeactivateContent()
        {
            // Runs the deactivation handling without a real focus change, passing null event
            // arguments.
            OnDeactivate(null);
        }
    }
}
