/*
 * Hosts a smart list of supporting events and handles its buttons. View and Edit both build a
 * detail presenter for the selected row and hand it to DisplaySupportingEvent. OK closes as
 * accepted only after the model validates the selection. Cancel closes as not accepted. The title
 * is chosen from the model's division.
 */
using System;
using Core.Data;
using Core.Sys;
using Core.MP.Model;
using Core.MP.Presenter;
using Ixrerio.MP.Proj.Model;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.Proj.Presenter
{
    public class SupportingEventSelectPresenter : PresenterDialog<SupportingEventSelectModel>
    {
        #region Event Declarations

        public Action<SupportingEventPresenter> DisplaySupportingEvent;

        #endregion

        public SupportingEventSelectPresenter(SupportingEventSelectModel model)
            : base(model)
        {
            InitializeSLPresenter();
        }

        private void InitializeSLPresenter()
        {
            SLPresenter = new SmartListPresenter(_model, false);
            SLPresenter.OkButtonClick += new EventHandler(SLPresenter_OkButtonClick);
            SLPresenter.ViewButtonClick += new SmartListModel.SelectedRowEventHandler(SLPresenter_ViewButtonClick);
            // Edit reuses the View handler, so both buttons behave the same way.
            SLPresenter.EditButtonClick += SLPresenter_ViewButtonClick;
            SLPresenter.CancelButtonClick += new EventHandler(SLPresenter_CancelButtonClick);
        }

        #region Init Methods
        public override void Initialized()
        {
            TestEventList(DisplaySupportingEvent);
        }

        #endregion

        #region Properties
        public SmartListPresenter SLPresenter { get; set; }

        public string Title
        {
            get
            {
                // Equipment and Material get their own titles. Every other division, Labor
                // included, falls to the labor title.
                switch (_model.Div)
                {
                    case DivTypeEnum.Equipment:
                        return RS.PLD_EQU_SPTS;
                    case DivTypeEnum.Material:
                        return RS.PLD_MAT_SPTS;
                    default:
                        return RS.PLD_LAB_SPTS;
                }
            }
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// The error text can come from either IsSelectionValid or GetSelectedSupportingEventModel,
        /// and it is shown whenever it is non-empty. A null model with no error text does nothing.
        /// </summary>
        private void SLPresenter_ViewButtonClick(object sender, EventArgs e)
        {
            string errorString;

            if (_model.IsSelectionValid(out errorString))
            {
                SupportingEventModel supportingModel = _model.GetSelectedSupportingEventModel(out errorString);
                if (supportingModel != null)
                {
                    SupportingEventPresenter supportingPresenter = new SupportingEventPresenter(supportingModel);
                    SysAction.RunAction<SupportingEventPresenter>(DisplaySupportingEvent, supportingPresenter);
                }
            }

            if (!string.IsNullOrEmpty(errorString))
            {
                ShowError(errorString);
            }
        }

        void SLPresenter_OkButtonClick(object sender, EventArgs e)
        {
            string errorString; //for if selection is not valid
            
            // On an invalid selection the dialog stays open and DialogAccepted is not touched.
            if (_model.IsSelectionValid(out errorString))
                CloseForm(true);
            else
            {
                ShowError(errorString);
            }
        }

        void SLPresenter_CancelButtonClick(object sender, EventArgs e)
        {
            CloseForm(false);
        }

        /// <summary>
        /// DialogAccepted is set before CloseWindow, so code that runs when the window closes
        /// already sees the result.
        /// </summary>
        private void CloseForm(bool accept)
        {
            _model.DialogAccepted = accept;
            CloseWindow();
        }
        #endregion
    }
}
