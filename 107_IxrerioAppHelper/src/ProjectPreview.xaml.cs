/*
 * A WPF preview control that binds its layout root to a presenter and forwards two things to it:
 * project selection changes arriving through a dependency property, and the size of the drawing
 * area. Initialize must run before anything reaches the presenter; until then, selection changes
 * are dropped and resize callbacks return early. Canvas resizes are debounced with a 150 ms
 * dispatcher timer that is replaced on every SizeChanged event, so only the size after the last
 * event is reported.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Core.Sys;
using Core.UI;
using Ixrerio.Data.Res;
using Ixrerio.MP.Proj.Model.App;
using Ixrerio.MP.Proj.Presenter.App;

namespace Ixrerio.App.Helper
{
    public partial class ProjectPreview : ControlBase, IViewControl<ProjectPreviewPresenter, IProjectPreviewModel>
    {
        private ProjectPreviewPresenter _presenter;

        /// <summary>
        /// Headers come from resource strings here, before the base call raises the Initialized
        /// event.
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            _sketchContextMenuItem.Header = RS.SKETCH;
            _notesContextMenuItem.Header = RS.NOTES;
            _notesCopyContextMenuItem.Header = Core.Data.Res.RS.COPY_MENU;
            base.OnInitialized(e);
        }

        public ProjectPreview()
        {
            InitializeComponent();

            // the context menu shares this control's name scope so that named elements can be resolved from it
            System.Windows.NameScope.SetNameScope(_previewContextMenu, System.Windows.NameScope.GetNameScope(this));
            _imgLabel.Background = Brushes.White;
            _previewContextMenu.EventName = "PreviewMouseRightButtonDown";
        }

        public void Initialize(ProjectPreviewPresenter presenter)
        {
            _presenter = presenter;
            _layoutRoot.DataContext = presenter;
            // Reports the image's current size at once so the presenter has a starting size before
            // any resize; if layout has not run yet, ActualWidth and ActualHeight are 0.
            _presenter.ImageAreaSizeChanged(_img.ActualWidth, _img.ActualHeight);
        }

        private static DependencyProperty ProjectPreviewInfoProperty =
            DependencyProperty.Register("ProjectPreviewInfo", typeof(ProjectPreviewChangeInfo), typeof(ProjectPreview),
            new PropertyMetadata(null, OnProjectPreviewInfoChanged));

        private static void OnProjectPreviewInfoChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ProjectPreview pp = sender as ProjectPreview;
            // A value set before Initialize is not replayed later, so the presenter only sees
            // changes made after it is attached.
            if (pp != null && pp._presenter != null)
                pp._presenter.ProjectSelectionChanged(e.NewValue as ProjectPreviewChangeInfo);
        }
        public ProjectPreviewChangeInfo ProjectPreviewInfo
        {
            get { return (ProjectPreviewChangeInfo)GetValue(ProjectPreviewInfoProperty); }
            set { SetValue(ProjectPreviewInfoProperty, value); }
        }

        private DispatcherTimer _sizeChangeTimer;

        private void _canvas_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // A timer to wait until this "settles down" to a finish size

            // Stop existing one (eg prevent multiple sizenow in succession because sizechanged events are fired multiple times)
            if (_sizeChangeTimer != null)
            {
                // Unhooking and stopping the pending timer restarts the wait; for example, three
                // SizeChanged events 50 ms apart leave one timer, firing 150 ms after the third.
                _sizeChangeTimer.Tick -= new EventHandler(SizeFinishedChanging);
                _sizeChangeTimer.Stop(); _sizeChangeTimer = null;
            }

            // Set a new one
            _sizeChangeTimer = new DispatcherTimer(
                new TimeSpan(0, 0, 0, 0, 150),  // 150 ms wait
                DispatcherPriority.Normal,
                new EventHandler(SizeFinishedChanging),
                Dispatcher);

            _sizeChangeTimer.Start();
        }

        private void SizeFinishedChanging(object sender, object argsThatDontMatter)
        { 
            if (_presenter == null)
                return;

            // Cancel old one
            DispatcherTimer timer = sender as DispatcherTimer;
            if (timer != null)
            {
                timer.Tick -= new EventHandler(SizeFinishedChanging);
                timer.Stop(); timer = null;
            }

            // Cancel current if it was different.
            _sizeChangeTimer.Tick -= new EventHandler(SizeFinishedChanging);
            // Clearing the field lets the next SizeChanged build a fresh timer instead of reusing
            // this stopped one.
            _sizeChangeTimer.Stop(); _sizeChangeTimer = null;

            // Proceed
            _presenter.ImageAreaSizeChanged(_canvas.ActualWidth, _canvas.ActualHeight);
        }
    }
}
