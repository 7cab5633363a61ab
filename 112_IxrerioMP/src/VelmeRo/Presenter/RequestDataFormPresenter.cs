/*
 * Presents a dialog that asks the user for a single requested value, with OK and Cancel buttons
 * and a mask, label and title chosen by the model's request type. The constructor first builds the
 * buttons, which sets OK's starting enabled state from the current RequestData. It then fills
 * mask, label and title through their property setters, so each raises a change notification. Each
 * later RequestData assignment through the property re-runs the same check before notifying. OK
 * and Cancel both store the result on the model and close the window.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using Core.MP.ViewModel;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Busi;
using Ixrerio.Data.Res;
using Ixrerio.MP.VelmeRo.Model;

namespace Ixrerio.MP.VelmeRo.Presenter
{
    public class RequestDataFormPresenter : PresenterDialog<RequestDataFormModel>
    {
        public RequestDataFormPresenter(RequestDataFormModel model)
            : base(model)
        {
            // SetUpButtons trims RequestData, so the model must hold a non-null RequestData before
            // construction.
            SetUpButtons();
            SetMask();            
        }

        public override void Initialized()
        {
            this.OnChange(string.Empty);
        }

        #region "Bindable Properties"

        public ButtonListModel ButtonList
        {
            get { return this._model.ButtonList; }
        }

        public string Label
        {
            get { return this._model.Label; }
            set
            {
                this._model.Label = value;
                this.OnChange(() => Label);
            }
        }

        public string Mask
        {
            get { return this._model.Mask; }
            set
            {
                this._model.Mask = value;
                this.OnChange(() => Mask);
            }
        }

        public string RequestData
        {
            get { return this._model.RequestData; }
            set
            {
                this._model.RequestData = value;
                // OK's enabled state is updated before the change notification for RequestData is
                // raised.
                RequestDataChanged();
                this.OnChange(() => RequestData);
            }
        }

        public string Title
        {
            get { return this._model.Title; }
            set
            {
                this._model.Title = value;
                this.OnChange(() => Title);
            }
        }

        #endregion

        private void OnCancel()
        {
            SetDialogResultAndClose(false);
        }

        public void OnOk()
        {
            SetDialogResultAndClose(true);
        }

        private void RequestDataChanged()
        {
            var profileType = _model.ProfileType;
            // Formatted profiles need two digits, a hyphen, four letters or digits, a hyphen and
            // three letters or digits, e.g. "12-AB3C-X9Z". The pattern is not anchored, so the
            // trimmed text only has to contain such a run. Other profiles accept any text with a
            // non-whitespace character.
            if (profileType == ProfileType.Formatted)
            {
                this._model.OkButton.IsEnabled = Regex.IsMatch(this._model.RequestData.Trim(),
                                                               @"\d{2}-[0-9a-zA-Z]{4}-[0-9a-zA-Z]{3}");
            }
            else
            {
                this._model.OkButton.IsEnabled = this._model.RequestData.Trim().Length > 0;
            }
        }

        private void SetDialogResultAndClose(bool result)
        {
            // OK and Cancel both end here, differing only in the stored result.
            this._model.DialogResult = result;
            CloseWindow();
        }

        private void SetUpButtons()
        {
            // Clearing first keeps the list at exactly the two buttons created here.
            ButtonList.ButtonList.Clear();
            this._model.OkButton = new ButtonController(true, Core.Data.Res.RS.OK, OnOk);
            // This is the same rule as RequestDataChanged, applied to the starting value, so a
            // change to one check needs the matching change in the other.
            this._model.OkButton.IsEnabled = this._model.ProfileType == ProfileType.Formatted
                                                 ? Regex.IsMatch(this._model.RequestData.Trim(),
                                                                 @"\d{2}-[0-9a-zA-Z]{4}-[0-9a-zA-Z]{3}")
                                                 :
                                                     this._model.RequestData.Trim().Length > 0;
            this._model.CancelButton = new ButtonController(true, Core.Data.Res.RS.CANCEL, OnCancel);

            ButtonList.CreateButton(this._model.OkButton);
            ButtonList.CreateButton(this._model.CancelButton);
            ButtonList.ListOrientation = Orientation.Horizontal;
        }

        private void SetMask()
        {
            var formatted = _model.ProfileType == ProfileType.Formatted;

            // Request types not listed leave Mask, Label and Title as the model already had them.
            switch (_model.Type)
            {
                case Core.Data.RequestObjectType.CompletedEstimateRequest:
                    {
                        Mask = ProjectUtils.GetProjCodeMask(false, formatted, 30, "C");
                        Label = RS.ENTER_REQUESTED_ESTIMATE_CLAIM;
                        Title = RS.COMPLETED_ESTIMATE_REQUEST;                        
                        break;
                    }
                case Core.Data.RequestObjectType.CompletedQREstimateRequest:
                    {
                        Mask = ProjectUtils.GetProjCodeMask(false, formatted, 30, "C");
                        Label = RS.ENTER_REQUESTED_QR_ESTIMATE_CLAIM;
                        Title = RS.COMPLETED_QR_ESTIMATE_REQUEST;                        
                        break;
                    }
                case Core.Data.RequestObjectType.CompletedValuationRequest:
                    {
                        // Valuation requests differ from the other types in the first and third
                        // mask arguments, and their label depends on the profile type.
                        Mask = ProjectUtils.GetProjCodeMask(true, formatted, 20, "C");

                        if (this._model.ProfileType == ProfileType.Formatted)
                        {
                            Label = RS.ENTER_REQUESTED_VALUATION_CLAIM;
                        }
                        else
                        {
                        Label = RS.ENTER_REQUESTED_VALUATION_POLICY;                                                     
                        }

                        Title = RS.COMPLETED_VALUATION_REQUEST;                                              
                        break;
                    }
                // This uses the same mask and label as the completed estimate request, and only
                // the title differs.
                case Core.Data.RequestObjectType.CollaborateAsgnRequest:
                    {
                        Mask = ProjectUtils.GetProjCodeMask(false, formatted, 30, "C");
                        Label = RS.ENTER_REQUESTED_ESTIMATE_CLAIM;
                        Title = RS.COLLABORATE_ASSIGNMENT_REQUEST;                        
                        break;
                    }
            }
        }
    }
}
