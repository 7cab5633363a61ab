/*
 * Backs the similar and related links of a search control. Its two commands raise Navigate with a
 * Link whose SearchPath is Similar or Related. The enabled and read-only flags are read and
 * written through the model, and model property changes are relayed as this view model's change
 * notifications. Read-only status arrives through the given messenger until UnRegisterForMessages
 * is called.
 */
using System;
using System.Windows.Input;
using Core.Sys;
using Core.Sys.MVVM;
using GalaSoft.MvvmLight.Messaging;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Model.Search;
using Ixrerio.MP.EWD.Model.Messages;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.EWD.ViewModel.Search
{
    public class SearchSRControlViewModel : ViewModelBase<ViewModelBaseEventArgs>
    {
        #region Private Members

        private SearchSRControlModel _model;
        private Messenger _messenger;

        #endregion

        #region Events

        /// <summary>
        /// A settable delegate rather than an event, so assigning it replaces any previous target.
        /// </summary>
        public Action<Link> Navigate { get; set; }

        #endregion

        #region Commands

        public ICommand SimilarCommand { get; private set; }
        public ICommand RelatedCommand { get; private set; }

        #endregion

        #region Construction/Destruction

        public SearchSRControlViewModel([NotNull]SearchSRControlModel model, [NotNull]Messenger messenger)
        {
            _model = model;
            _messenger = messenger;
            RegisterForMessages();

            SimilarCommand = new RelayCommand(OnSimilarClick);
            RelatedCommand = new RelayCommand(OnRelatedClick);

            // Property names raised by the model are forwarded unchanged, so bindings to
            // SimilarEnabled and RelatedEnabled update whenever the model reports them.
            _model.PropertyChanged += OnPropertyChange;
        }

        #endregion

        #region Properties

        public bool SimilarEnabled
        {
            get
            {
                return _model.SimilarEnabled;
            }
        }

        public bool RelatedEnabled
        {
            get
            {
                return _model.RelatedEnabled;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return _model.IsReadOnly;
            }
            set
            {
                // No notification is raised here; the view learns of the change only if the model
                // reports it through PropertyChanged.
                _model.IsReadOnly = value;
            }
        }

        #endregion

        #region Functions - Public

        /// <summary>
        /// Both links are switched together to the same value.
        /// </summary>
        public void EnableDisableSimilarRelatedLinks(bool enabled)
        {
            _model.SimilarEnabled = enabled;
            _model.RelatedEnabled = enabled;
        }

        #endregion

        #region Functions - Private Event Handlers - Buttons

        private void OnSimilarClick()
        {
            // A new Link is created on each click, with only SearchPath set.
            SysAction.RunAction(Navigate, new Link()
            {
                SearchPath = SearchPath.Similar
            });
        }

        private void OnRelatedClick()
        {
            SysAction.RunAction(Navigate, new Link()
            {
                SearchPath = SearchPath.Related
            });
        }

        private void OnPropertyChange(string property)
        {
            OnChange(property);
        }

        #endregion

        #region ReadOnly Handling

        private void RegisterForMessages()
        {
            // The same null check guards UnRegisterForMessages, so registering and unregistering
            // both tolerate a missing messenger.
            if (_messenger != null)
            {
                _messenger.Register<ReadOnlyStatusChangeMessage>(this, OnReadOnlyStatusChange);
            }
        }

        private void OnReadOnlyStatusChange(ReadOnlyStatusChangeMessage message)
        {
            IsReadOnly = message.IsReadOnly;
        }

        public void UnRegisterForMessages()
        {
            if (_messenger != null)
            {
                _messenger.Unregister<ReadOnlyStatusChangeMessage>(this);
            }
        }

        #endregion
    }
}
