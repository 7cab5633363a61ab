/*
 * Drives a find dialog that searches forward or backward for a word and keeps a most-recent-first
 * list of search terms. The commands and the Return key call the model's Search with the current
 * SearchWord. Initialized gives the model AddToSearchTerms and the warning callback, and the model
 * adds terms and reports problems through them.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.MP.EWD.Model;

namespace Ixrerio.MP.EWD.Presenter
{
    public class LinPadFindPresenter : PresenterDialog<LinPadFindModel>
    {
        #region Public delegate methods

        public Action<string> ShowWarningMessage;
        #endregion

        #region Public Interface

        #region View Properties

        public RelayCommand SearchForwardCommand { get; private set; }
        public RelayCommand SearchBackwardCommand { get; private set; }
        public RelayCommand CloseCommand { get; private set; }
        public RelayCommand<KeyEventArgs> KeyDownCommand { get; private set; }

        public string SearchWord { get; set; }
        public ObservableCollection<string> SearchItems { get; set; }
        #endregion
        #endregion

        #region Methods

        public LinPadFindPresenter([NotNull] LinPadFindModel model) : base(model) 
        {
            SearchForwardCommand = new RelayCommand(SearchForwardClicked);
            SearchBackwardCommand = new RelayCommand(SearchBackwardClicked);
            CloseCommand = new RelayCommand(CloseClicked);
            KeyDownCommand = new RelayCommand<KeyEventArgs>(FindKeyDown);
            SearchItems = new ObservableCollection<string>();
        }

        public override void Initialized()
        {
            _model.AddToSearchTerms = AddToSearchTerms;
            // Copies the field's current value, so ShowWarningMessage must be assigned before
            // Initialized.
            _model.ShowWarningMessage = ShowWarningMessage;
        }

        public void SearchForwardClicked()
        {
            _model.Search(SearchWord, true);
        }

        public void SearchBackwardClicked()
        {
            _model.Search(SearchWord, false);
        }

        public void CloseClicked()
        {
            // The dialog is marked accepted before the window closes.
            _model.DialogAccepted = true;
            CloseWindow();
        }

        public void AddToSearchTerms(string searchStr)
        {
            // Add to beginning of items
            // Remove if exists within SearchItems so it is on top
            int index = SearchItems.IndexOf(searchStr);
            // Moves an existing term to the front. With [b, a], adding "a" removes it at index 1
            // and inserts it at 0, giving [a, b]; a new "c" then gives [c, a, b]. Matching is
            // exact, and the list has no size limit.
            if ( index >= 0)
            {
                SearchItems.RemoveAt(index);
            }
            SearchItems.Insert(0, searchStr);
            OnChange("SearchItems");
        }


        #region Event Handlers

        private void FindKeyDown(KeyEventArgs args)
        {
            // Return searches forward, the same as the forward command. Other keys are ignored.
            if (args.Key == Key.Return)
                _model.Search(SearchWord, true);
            
        }

        #endregion
        #endregion
    }
}
