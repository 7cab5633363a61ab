/*
 * Dialog presenter for choosing one smart list by name. The model holds the state: the list names,
 * the selected index and selection handling. The warning and selection events are forwarded
 * straight to the model, so view handlers attach to the model itself. Only IsVisible is stored
 * here, and it raises its own change notification.
 */
namespace Core.MP.Presenter
{
    using System;
    using System.Collections.Generic;
    using Core.MP.Model;
    using Core.Sys;

    /// <summary>Presenter to choose among several smart lists</summary>
    public class MultiSmartListPresenter : PresenterDialog<MultiSmartListModel>
    {
        #region Delegates and Events

        public event MultiSmartListModel.MessageDelegate DisplayWarning
        {
            add => this._model.DisplayWarning += value;
            remove => this._model.DisplayWarning -= value;
        }

        public event Action<string> SelectionChangedEvent
        {
            add => this._model.SelectionChangedEvent += value;
            remove => this._model.SelectionChangedEvent -= value;
        }

        #endregion

        #region Constructors

        /// <summary>Constructor to create and initialize pointer to MultiSmartList Model</summary>        
        public MultiSmartListPresenter(MultiSmartListModel model)
            : base(model)
        {
            if (model != null)
            {
                // Model change notifications flow into this presenter's OnChange. A null model
                // skips the subscription.
                model.OnChanged += this.OnChange;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Held only in the presenter, not in the model. The setter raises "IsVisible" so the view
        /// updates.
        /// </summary>
        private bool _isVisible;

        #region General Properties

        public bool IsVisible
        {
            get => this._isVisible;
            set
            {
                this._isVisible = value;
                this.OnChange("IsVisible");
            }
        }

        public int SelectedSmartListIndex
        {
            get => this._model.SelectedSmartListIndex;
            set => this._model.SelectedSmartListIndex = value;
        }

        public List<string> SLNames
        {
            get => this._model.SLNames;

            set
            {
                // Raises "SLNames" after the model is updated, so listeners read the new list.
                this._model.SLNames = value;
                this.OnChange("SLNames");
            }
        }

        /// <summary>
        /// An index past the end yields an empty string instead of indexing. With three names,
        /// index 3 gives "" and index 1 gives the second name.
        /// </summary>
        public string CurrentSLName => this.SLNames.Count <= this.SelectedSmartListIndex ? string.Empty : this.SLNames[this.SelectedSmartListIndex];

        #endregion

        #endregion

        #region Override

        public override void Initialized()
        {
        }

        #endregion

        #region Functions

        #region Command Handlers

        /// <summary>
        /// The model decides what the selection does. Any SelectionChangedEvent handlers are
        /// attached to the model.
        /// </summary>
        public void SelectionChanged(string slName)
        {
            this._model.SelectionChanged(slName);
        }

        #endregion

        #endregion
    }
}
