using System.Collections.ObjectModel;
using System.ComponentModel;
using Core.Sys;

namespace Core.MP.Model
{
    /// <summary>Navigation menubar item</summary>
    /// <remarks>A Core.Sys.Windows presenter: its tabs (Ixrerio.MP.Print's) override Refresh and show message boxes.</remarks>
    public abstract class NavigationMenuBarItemPresenter<M> : Core.Sys.Windows.Presenter<M>, INavigationMenuBarItem, INotifyPropertyChanged
        where M : IModel
    {
        #region Properties

        /// <summary>item title in the menubar</summary>
        public abstract object Header { get; }

        /// <summary>selected</summary>
        public bool IsSelected { get { return _isSelected; } set { _isSelected = value; OnChange("IsSelected"); } }
        /// <summary>
        /// This presenter has no selection callback; only notification is raised.
        /// </summary>
        private bool _isSelected = false;

        /// <summary>bool to check whether it is a separator</summary>
        public bool IsSeparator { get { return false; } }

        /// <summary>
        /// Plain auto-property: changes are not notified to bindings.
        /// </summary>
        public bool IsExpanded { get; set; }

        public bool Visibility { get; set; }

        /// <summary>items</summary>
        public ObservableCollection<INavigationMenuBarItem> Items { get { return null; } }
        
        /// <summary>parent</summary>
        public INavigationMenuBarItem Parent { get; set; }

        #endregion

        #region Constructor


        /// <summary>CTOR</summary>
        protected NavigationMenuBarItemPresenter(M model) : base(model)
        {
            
        }

        #endregion
    }
}
