using System;
using System.Windows;
using System.Windows.Controls;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.Model;
using Ixrerio.UI.Global;

namespace Ixrerio.UI.ProjPLShared
{
    /// <summary>
    /// Interaction logic for RestoredMaterialPicklistView.xaml
    /// </summary>
    public partial class RestoredMaterialPicklistView : ControlBase, IViewControl<RestoredMaterialPicklistPresenter, RestoredMaterialPicklistModel>
    {
        // ------------------------
        // Define private variables
        // ------------------------
        private RestoredMaterialPicklistPresenter _presenter;

        public RestoredMaterialPicklistView()
        {
            InitializeComponent();
        }

        // --------------------------------
        // Initialize User Interface Values
        // --------------------------------
        public void Initialize([NotNull] RestoredMaterialPicklistPresenter presenter)
        {
            _presenter = presenter;
            
            // The presenter becomes the data context before language text is replaced and
            // sub-views are attached, so bindings resolve against it from the start.
            DataContext = _presenter;

            // Hookup delegates
            HookupDelegates();

            // Replace all language ids with text
            LanguageReplacer.Replace(this);

            // Attach views
            _presenter.AttachViews();

            AttachSubViews();
        }

        private void HookupDelegates()
        {
            // Both handlers are attached before Initialized is called, so rows the presenter adds
            // or removes at that point reach the panel.
            _presenter.AddChildControl += AddToControls;
            _presenter.RemoveChildControl += RemoveFromControls;

            _presenter.Initialized();
        }

        /// <summary>
        /// method that will attach any other views that this view will use
        /// </summary>
        private void AttachSubViews()
        {
            // _parentItem is the item view declared in XAML, so it is initialized directly instead
            // of being added through AddToControls.
            _parentItem.Initialize(_presenter.ParentItemPresenter);
        }
        /// <summary>
        /// fires when user clicks the insert material button.  
        /// It adds a new material picklist item to the screen
        /// </summary>
        /// <param name="presenterToAdd"></param>
        private void AddToControls(RestoredMaterialPicklistItemPresenter presenterToAdd)
        {
            RestoredMaterialPicklistItemView newItem = new RestoredMaterialPicklistItemView();

            // A null presenter adds nothing; the view created above is then dropped without being
            // shown.
            if (presenterToAdd != null)
            {
                newItem.Initialize(presenterToAdd);
                // Inserts before the last child so _parentItem, declared in XAML as the panel's
                // final child, stays at the bottom below every added row. With only _parentItem
                // present, Count - 1 is 0 and the new row goes first.
                _itemStackPanel.Children.Insert(_itemStackPanel.Children.Count - 1, newItem);
            }
        }
        /// <summary>
        /// fires when user deletes a material item from the screen
        /// </summary>
        /// <param name="index"></param>
        private void RemoveFromControls(Int32 index)
        {
            // The index is the panel position the presenter gives, and an index out of range
            // throws here. Only item views are removed, so a child of another type at that index
            // is left alone.
            RestoredMaterialPicklistItemView firstView = _itemStackPanel.Children[index] as RestoredMaterialPicklistItemView;

            if (firstView != null)
                _itemStackPanel.Children.RemoveAt(index);
        }
    }
}
