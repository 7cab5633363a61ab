/*
 * Commits every change item on a worker thread while the UI thread checks progress once per
 * rendered frame. The two threads share the processed count and the finished flag, which the UI
 * side reads together under a lock. When the UI side sees the finished flag, it stops listening to
 * frames, enables OK and sets Finished. OK then closes the window. Run must be called for any work
 * to start.
 */
using System;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using Core.MP.Model.UI;
using Core.MP.Presenter.UI;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Ixrerio.MP.GlobalChanges.Model;
using Ixrerio.Data.Res;
using System.Threading;
using System.Windows.Media;
using RelayCommand = Core.Sys.RelayCommand;

namespace Ixrerio.MP.GlobalChanges.Presenter
{
    /// <summary>
    /// This presenter is responsible for running a group of selected items
    /// </summary>
    public class RunAutoPresenter : Core.Sys.PresenterDialog<RunAutoModel>, IPostWizardPresenter
    {
        public XactProgressBarPresenter XactProgressBarPresenter { get; private set; }

        public RunAutoPresenter(RunAutoModel model) : base(model)
        {
            // The lock is created before Run can start the worker that uses it.
            _processingLock = new object();

            XactProgressBarModel model2 = new XactProgressBarModel { ProgressBarVisible = true };
            int itemCount = _model.ChangeItems.Count;

            // The bar starts with text built from 1 and the total; for twelve items these are 1
            // and 12.
            model2.Initialize(RS.ITEM_PROGRESS(1, itemCount));
            model2.SetM(itemCount);
            XactProgressBarPresenter = new XactProgressBarPresenter(model2);

            // OK stays disabled until UpdateProgressBar sees that processing has finished.
            OkCommand = new RelayCommand(CloseWindow) {IsEnabled = false};
        }

        private bool _finished;
        public bool Finished
        {
            get { return _finished; }
            set
            {
                _finished = value;
                // Change is raised on every set, even when the value is unchanged.
                OnChange(() => Finished);
            }
        }

        [NotNull]
        public ICommand OkCommand { get; private set; }

        public override void DialogClosed()
        {
            if (XactProgressBarPresenter != null)
            {
                XactProgressBarPresenter.Cleanup();
            }

            base.DialogClosed();
        }

        public bool Run()
        {
            // With no items, no thread or frame handler is started and false is returned.
            if (_model.ChangeItems.Count <= 0)
            {
                return false;
            }

            CoreThread.Create("Global Changes", ProcessItems).Start();

            // Progress is checked on each frame rendering, so the bar is updated on the UI thread.
            CompositionTarget.Rendering += UpdateProgressBar;

            return true;
        }

        private void ProcessItems()
        {
            using (AutoResetEvent waitForCurrentItem = new AutoResetEvent(false))
            {
                // The counter restarts at zero each time the items are processed.
                _itemsProcessed = 0;

                while (_model.ChangeItems.GotoNextItem())
                {
                    // The commit is finished when this call returns; WaitOne below then returns
                    // at once, so commits never overlap.
                    _model.ChangeItems.CommitChangesForCurrentItem();
                    waitForCurrentItem.Set();

                    waitForCurrentItem.WaitOne();

                    // The count rises only after the commit returns, so the bar never shows an
                    // item as done before it is.
                    lock (_processingLock) ++_itemsProcessed;
                }
            }

            _finishedProcessing = true;
        }

        private bool _finishedProcessing;
        private int _itemsProcessed;
        private readonly object _processingLock;

        private void UpdateProgressBar(object sender, EventArgs e)
        {
            int itemsProcessed;
            bool finishedProcessing;
            lock (_processingLock)
            {
                itemsProcessed = _itemsProcessed;
                finishedProcessing = _finishedProcessing;
            }

            // The bar changes only when the count changes. After 4 of 10 items, the value becomes
            // 4 and the text is built from 4 and 10.
            if (XactProgressBarPresenter.ProgressBarValue != itemsProcessed)
            {
                XactProgressBarPresenter.ProgressBarValue = itemsProcessed;
                XactProgressBarPresenter.ProgressBarText = RS.ITEM_PROGRESS(itemsProcessed, _model.ChangeItems.Count);
            }

            if (finishedProcessing)
            {
                // The handler is unhooked after this frame has shown the final count, so checking
                // stops.
                CompositionTarget.Rendering -= UpdateProgressBar;
                (OkCommand as RelayCommand).IsEnabled = true;
                Finished = true;
            }
        }

        public override void Initialized()
        {
        }
    }
}
