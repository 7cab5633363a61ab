/*
 * Exposes a results-log model's title, subtitle, per-task results and log text to a dialog view,
 * and decides the state of a connect button. The button is enabled once any task's result text
 * reports a successful data transfer. It is visible only when the model allows a connection and no
 * estimate is open.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using Core.Sys.Windows;
using Core.Sys.NoRes;
using Ixrerio.Data;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.Global.Presenter
{
    public class MultResultsLogPresenter : Core.Sys.PresenterDialog<Model.MultResultsLogModel>
    {

        public MultResultsLogPresenter([NotNull]Model.MultResultsLogModel model) : base(model)
        {
            // Starts false, so visibility at first depends only on the model's
            // ShouldAllowConnection until a caller sets it.
            EstimateIsOpen = false;
        }

        public override void Initialized  ()
        {
        }   

        [NotNull]
        public string Title        { [NotNull]get { return _model.Title;      } }
        [NotNull]
        public string SubTitle     { [NotNull]get { return _model.SubTitle;   } }
        [NotNull]
        public List<Model.TaskResult> Results  { [NotNull]get { return _model.Results;  } }
        [NotNull]
        public string Log          { [NotNull]get { return _model.Log;        } }

        public bool EstimateIsOpen { get; set; }
        public bool ConnectButtonEnabled
        {
            get
            {
                var results = this.Results;
                // Substring match on each result: stops at the first text containing the success
                // resource string and returns true; an empty results list yields false.
                foreach (var result in results)
                {
                    if (result.Result.Contains(RS.DATA_XFR_SUCCEEDED))
                        return true;
                }
                return false;
            }
        }

        public Visibility ConnectButtonVisibility
        {
            get
            {
                return _model.ShouldAllowConnection && (!this.EstimateIsOpen)
                    ? Visibility.Visible
                    : Visibility.Collapsed;
            }
        }
    }
}
