using Ixrerio.MP.GlobalChanges.Model;
using System;
using System.Linq;
using Ixrerio.MP.Global.Presenter;
using Core.Sys;
using Core.MP.Model;
using Ixrerio.Interface.ITables;
using Core.MP.Presenter;
using Ixrerio.Data.Res;
using System.Windows;
using System.Linq.Expressions;
using System.Windows.Media;
using Ixrerio.MP.Global.Model;


namespace Ixrerio.MP.GlobalChanges.Presenter
{
    public interface IPostWizardPresenter
    {
        bool Run();
    }
#if false // An older RunAutoPresenter (no constructor, progress bar or OK command); RunAutoPresenter.cs builds.
    /// <summary>
    /// Commits pending item changes one per rendered frame so the progress bar can repaint between
    /// items.
    /// </summary>
    public class RunAutoPresenter : PresenterDialog<RunAutoModel>, IPostWizardPresenter
    {
        public bool Finished
        {
            get { return _finished; }
            set
            {
                _finished = value;
                OnChange(()=> Finished);
            }
        }
        

        /// <summary>
        /// Returns false and starts nothing when there are no items. Otherwise processing runs
        /// later on the rendering event, so this returns before any item is committed.
        /// </summary>
        public bool Run()
        {
            int itemsCount = _model.ChangeItems.Count;
            if (itemsCount <= 0) return false;
            CompositionTarget.Rendering += UpdateProgressBar;
            return true;
        }

        /// <summary>
        /// Runs once per frame: moves to the next item, advances the progress bar and its "x of n"
        /// text, then commits that item.
        /// </summary>
        void UpdateProgressBar(object sender, EventArgs e)
        {
            // A false result means no items remain; the handler then unhooks itself so it stops
            // running every frame.
            if (_model.ChangeItems.GotoNextItem())
            {
                 XactProgressBarPresenter.ProgressBarValue++;
                 XactProgressBarPresenter.ProgressBarText = RS.ITEM_PROGRESS(XactProgressBarPresenter.ProgressBarValue, _model.ChangeItems.Count);
                _model.ChangeItems.CommitChangesForCurrentItem();
            }
            else
            {
                // Unhooking before enabling OK keeps a later frame from re-entering after
                // completion.
                CompositionTarget.Rendering -= UpdateProgressBar;
                (OkCommand as RelayCommand).IsEnabled = true;
                Finished = true;
            }
           
        }


        public override void Initialized()
        {
        }
    }
#endif
   
}
