using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Core.Data;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Core.MP.ViewModel;
using Core.Data.Res;
using Ixrerio.MP.DataTransfer.Model;

namespace Ixrerio.MP.Proj.Presenter.DataTransfer
{
    /// <summary>
    /// The select sending package presenter class
    /// </summary>
    public class SPSelectPresenter : Presenter<SPSelectModel>
    {
        #region Variables and Properties

        #region Model Properties

        /// <summary>
        /// This gets and sets the list of available sending packages
        /// </summary>
        [NotNull]
        public List<SPVersion> Versions
        {
            get { return _model.Versions; }
            [param: NotNull]
            set
            {
                _model.Versions = value;
                OnChange("Versions");
            }
        }

        /// <summary>
        /// The currently selected sending package
        /// </summary>
        [CanBeNull]
        public SPVersion SelectedVersion
        {
            get { return _model.SelectedVersion; }
            [param: CanBeNull]
            set
            {
                _model.SelectedVersion = value;
                OnChange("SelectedVersion");
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// The delegate for the back click event
        /// </summary>
        [CanBeNull]
        VoidDelegate BackClickEvent { get; set; }

        /// <summary>
        /// The delegate for the next click event
        /// </summary>
        [CanBeNull]
        VoidDelegate NextClickEvent { get; set; }

        /// <summary>
        /// The delegate for the cancel click event
        /// </summary>
        [CanBeNull]
        VoidDelegate CancelClickEvent { get; set; }

        #endregion

        #region Buttons

        /// <summary>
        /// The models button list
        /// </summary>
        [NotNull]
        public ButtonListModel Buttons
        {
            get { return _model.Buttons; }
            [param: NotNull]
            set
            {
                _model.Buttons = value;
                OnChange("Buttons");
            }
        }

        /// <summary>
        /// The models back button
        /// </summary>
        [CanBeNull]
        public ButtonController BackButton
        {
            get { return _model.BackButton; }
            [param: CanBeNull]
            set { _model.BackButton = value; }
        }

        /// <summary>
        /// The models next button
        /// </summary>
        [CanBeNull]
        public ButtonController NextButton
        {
            get { return _model.NextButton; }
            [param: CanBeNull]
            set { _model.NextButton = value; }
        }

        /// <summary>
        /// The models cancel button
        /// </summary>
        [CanBeNull]
        public ButtonController CancelButton
        {
            get { return _model.CancelButton; }
            [param: CanBeNull]
            set { _model.CancelButton = value; }
        }

        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// The select sending package presenter constructor
        /// </summary>
        /// <param name="model">The models datacontext</param>
        public SPSelectPresenter([NotNull] SPSelectModel model)
            : base(model)
        {
            #region Create Buttons

            // The three controllers are kept in properties so the click handlers and the model
            // share the same instances that go into the button list.
            BackButton = new ButtonController(true, RS.BACK, BackButtonClick);
            NextButton = new ButtonController(true, RS.NEXT, NextButtonClick);
            CancelButton = new ButtonController(true, RS.CANCEL, CancelButtonClick);

            // Order of insertion is the order shown, so the row reads Back, Next, Cancel from left
            // to right.
            Buttons.ButtonList.Add(BackButton);
            Buttons.ButtonList.Add(NextButton);
            Buttons.ButtonList.Add(CancelButton);

            #endregion

            #region Set Button List Orientation

            Buttons.ListOrientation = Orientation.Horizontal;

            #endregion

            #region Select Version

            // Pre-selects the highest version; the first entry seeds the comparison, so a list of
            // one selects that entry and an empty list selects nothing.
            SPVersion tempVersion = null;

            foreach (SPVersion version in Versions)
            {
                // Only a strictly greater version replaces the candidate, so when versions tie the
                // earliest one in the list wins.
                if (tempVersion == null || VersionData.CompareVersions(version.Version, tempVersion.Version) > 0)
                    tempVersion = version;
            }

            if (tempVersion != null)
                tempVersion.Selected = true;

            #endregion
        }

        #endregion

        #region Methods

        #region Initialized
        /// <summary>
        /// Initialize
        /// </summary>
        public override void Initialized()
        {
            // Raised again once the view is attached, because changes made in the constructor
            // happen before any binding is listening.
            OnChange("Versions");
            OnChange("Buttons");
        }
        #endregion

        #region Set Button Events

        /// <summary>
        /// A method that sets the events sent to this presenter
        /// </summary>
        /// <param name="backClick">The back event</param>
        /// <param name="nextClick">The next event</param>
        /// <param name="cancelClick">The cancel event</param>
        internal void SetButtonEvents([CanBeNull] VoidDelegate backClick, [CanBeNull] VoidDelegate nextClick, [CanBeNull] VoidDelegate cancelClick)
        {
            BackClickEvent = backClick;
            NextClickEvent = nextClick;
            CancelClickEvent = cancelClick;
        }

        #endregion

        #region Button Clicks

        #region Back Click
        /// <summary>
        /// The handler for the back button
        /// </summary>
        internal void BackButtonClick()
        {
            if (BackClickEvent != null)
                BackClickEvent();
        }
        #endregion

        #region Next Click
        /// <summary>
        /// The handler for the next button
        /// </summary>
        internal void NextButtonClick()
        {
            // Takes the first entry flagged Selected; if none is flagged, SelectedVersion keeps
            // its previous value rather than being cleared.
            foreach (SPVersion version in Versions)
            {
                if (version.Selected)
                {
                    SelectedVersion = version;
                    break;
                }
            }

            // The selection is stored before the next event fires, so the handler reads the
            // version the user chose.
            if (NextClickEvent != null)
                NextClickEvent();
        }
        #endregion

        #region Cancel Click
        /// <summary>
        /// The handler for the cancel button
        /// </summary>
        internal void CancelButtonClick()
        {
            if (CancelClickEvent != null)
                CancelClickEvent();
        }
        #endregion

        #endregion

        #endregion
    }
}
