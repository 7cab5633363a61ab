/*
 * Fills a supporting-event dialog once the view is initialized. Code and description pass through
 * the model's translator, and the rate is formatted. The model's read-only flag is pushed to all
 * three fields. Each value goes to a callback the view assigns, run through SysAction.RunAction.
 */
using System;
using Ixrerio.MP.Proj.Model;
using Core.Sys;
using Ixrerio.Data.Res;
using Core.MP.Presenter;
using Core.Data;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.Presenter
{
    public class SupportingEventPresenter : PresenterDialog<SupportingEventModel>
    {
        #region Event Declarations
        public Action<string> SetCode;
        public Action<string> SetDescription;
        public Action<string> SetRate;
        public Action<bool> SetCodeReadOnly;
        public Action<bool> SetDescriptionReadOnly;
        public Action<bool> SetRateReadOnly;
        #endregion

        public SupportingEventPresenter(SupportingEventModel model)
            : base(model)
        {
        }

        #region Init Methods
        public override void Initialized()
        {
            // Only the three value setters are passed to TestEventList. The read-only callbacks
            // are not part of that list.
            TestEventList(SetCode, SetDescription, SetRate);

            SysAction.RunAction<string>(SetCode,
                    _model.Xm8State.Translator.SptCodeToDisplay(_model.DivTypeCode, _model.SupportEvent));
            SysAction.RunAction<string>(SetDescription,
                    _model.Xm8State.Translator.SptDescToDisplay(_model.DivTypeCode, _model.SupportEvent, _model.Description));
            SysAction.RunAction<string>(SetRate,
                    _model.Rate.ToString("n3")); //3 decimal places,
            SysAction.RunAction<bool>(SetCodeReadOnly, _model.ReadOnly);
            SysAction.RunAction<bool>(SetDescriptionReadOnly, _model.ReadOnly);
            SysAction.RunAction<bool>(SetRateReadOnly, _model.ReadOnly);
        }

        #endregion

        public void ClosePressed()
        {
            CloseWindow();
        }
    }
}
