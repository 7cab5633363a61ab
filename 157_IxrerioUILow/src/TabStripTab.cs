using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using Core.Sys;

namespace Ixrerio.UI.Low
    {
    /// <summary>
    /// Base class of TabStripMainTab and TabStripContextTab, defines common properties they both share.
    /// </summary>
    public class TabStripTab
        {
        /// <summary>
        /// Called when the tab leaves the façade. Can be used to cleanup in <see cref="TabStripPageButton.LazyInit"/> pages.
        /// </summary>
        [CanBeNull]
        public EventHandler Leave;
        /// <summary>
        /// The text of the tab to be displayed.
        /// </summary>
        [CanBeNull]
        public string Text{ get; set; }

        /// <summary>
        /// Backing field; the setter compares against it so Leave fires only on a real change.
        /// </summary>
        private bool _selected;

        /// <summary>
        /// This property controls the visibility of the tab (also determined by the contextual property of the tab
        /// itself). A selected tab is bound to be displayed on screen.
        /// </summary>
        public bool Selected
            {
            get => this._selected;
            set
                {
                // Setting the same value again is ignored and raises nothing.
                if (value != this._selected)
                    {
                    // Leave fires only when going from selected to unselected, and before the
                    // field changes, so handlers still see Selected as true.
                    if (this._selected)
                        {
                        SysEventHandler.RunEvent(this.Leave, this, EventArgs.Empty);
                        }

                    this._selected = value;
                    }
                }
            }

        [CanBeNull]
        internal TextBlock UiComponent { get; set; }

        [CanBeNull]
        internal Rectangle Background { get; set; }      

        internal bool Highlighted { get; set; }

        [CanBeNull]
        internal Line BaseLine { get; set; }

        [CanBeNull]
        internal Line LeaderLine { get; set; }

        /// <summary>
        /// Created in the constructor and its setter is private, so it is never null.
        /// </summary>
        [NotNull]
        internal List<Line> TabBorderLines { get; private set; }

        [NotNull]
        internal List<Line> TabHighlightLines { get; private set; }

        /// <summary>
        /// The line lists are created empty so drawing code can add to them without null checks.
        /// </summary>
        public TabStripTab()
            {
            this.TabBorderLines = new List<Line>();
            this.TabHighlightLines = new List<Line>();
            }

        /// <summary>
        /// Overridable method that is called when the TabStripTab is cleaned up (and the Face freed) so that
        /// sub-classes can take responsibility for cleaning up.
        /// </summary>
        public virtual void CleanUpControl()
            {

            }
        }

    /// <summary>
    /// The TabStrip tab for secondary actions and tasks that override the main tab and are dependent on
    /// the context of the Page being currently displayed. 
    /// </summary>
    public class TabStripContextTab : TabStripTab
        {
        /// <summary>
        /// The command of the tab context tab. If the command can execute, the tab is then displayed and activated.
        /// </summary>
        [CanBeNull]
        public ICommand Command { get; set; }

        /// <summary>
        /// The CommandParameter to be sent, in case the command has a generic type. Must have a matching
        /// type then, or the execution will fail.
        /// </summary>
        [CanBeNull]
        public object CommandParameter { get; set; }
        }


    /// <summary>
    /// Allows customizations of page buttons (and also context tab is being included).
    /// </summary>
    public class TabStripMainTab : TabStripTab
        {
        /// <summary>
        /// The <see cref="TabStripPageButton"/>s associated with this main tab.
        /// Must have at least one page to be initialized (or will raise an error).
        /// </summary>
        [NotNull]
        public TabStripPageButton[] Pages { get; set; }

        /// <summary>
        /// Initializes the main tab page on demand.
        /// </summary>
        [CanBeNull]
        public TabStripPageButton.LazyInitFunc LazyInit;

        /// <summary>
        /// Is called when this main tab got selected and is then supposed to refresh the data.
        /// </summary>
        [CanBeNull]
        public EventHandler Refresh;

        /// <summary>
        /// The DataContext to this tab (and also to all the pages). If any <see cref="TabStripPageButton"/>s overrides
        /// it, the data context of their parent takes precedence (and not the one of the main tab).
        /// </summary>
        [CanBeNull]
        public object DataContext { get; set; }

        /// <summary>
        /// The type of the page to be instantiated for the main tab. In case the main tab
        /// goes eagerly (therefore <see cref="TabStripInitType.Eagerly"/>) then the type of
        /// this instance will not be instantiated.
        /// </summary> 
        [CanBeNull]
        public Type PageType { get; set; }

        /// <summary>
        /// Controls when the main tab is (and if authorized will consequently initializes) initialized.  In case the main tab
        /// goes eagerly (therefore <see cref="TabStripInitType.Eagerly"/>) then the property <see cref="PageType"/> will not be used and can be left empty.
        /// </summary>
        public TabStripInitType InitType { get; set; }

        /// <summary>
        /// Has no effect within this class; only code that reads it can give it meaning.
        /// </summary>
        public bool IsBackstage { get; set; }

        /// <summary>
        /// An optional context tab to display additional functions that only make sense in the page
        /// currently being selected. For example, a context tab could allow to perform an action that relates only
        /// to one specific page. By default, only one context tab at a time gets displayed in any case if multiple
        /// ones exist that should be shown simultaneously consider making one bigger one and adding subtabs. This limitation
        /// is a property of the VisualStudio family ribbon and it makes little sense to deviate from this principle.
        /// </summary>
        [NotNull]
        public TabStripContextTab[] ContextTabs { get; set; }

        /// <summary>
        /// These are controls to be displayed when the tab is selected, spanning over the whole line in the TabStrip
        /// just above the tabs (either main or context tab) are attached. Do not add context tabs here.
        /// </summary>
        [NotNull]
        public TabStripControl[] CommandControls { get; set; }

        [CanBeNull]
        public QuickAccessInit OverrideQuickAccess;

        /// <summary>
        /// Gets or sets method deciding what the default sub tab (Page) to be shown should be.
        /// </summary>
        [CanBeNull]
        public Func<int?> GetDefaultSubTabIndex;
        /// <summary>
        /// Gets or sets the method taksing care of upading the index of the default sub page (tab).
        /// </summary>
        [CanBeNull]
        public Action<int> SetDefaultSubTabIndex;

        /// <summary>
        /// Empty arrays by default, so loops over pages, context tabs and command controls need no
        /// null checks.
        /// </summary>
        public TabStripMainTab()
            {
            this.Pages = new TabStripPageButton[0];
            this.ContextTabs = new TabStripContextTab[0];
            this.CommandControls = new TabStripControl[0];
            }

        public override void CleanUpControl()
            {
            // Null entries are skipped, so a command control array may hold gaps.
            foreach (var tab in this.CommandControls)
                {
                if (tab != null)
                    tab.CleanUp();
                }

            // Own controls are cleaned up first, then the base hook runs.
            base.CleanUpControl();
            }
        }
    }
