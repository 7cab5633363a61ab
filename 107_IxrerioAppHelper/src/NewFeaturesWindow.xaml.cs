/*
 * Shows a rotating set of new-feature pages with cross-fade transitions. OnInitialize binds the
 * presenter and hooks its SelectedPageChanged event to run the image transition and to restart a
 * 20-second timer, then starts that timer. When the timer fires, or when the user clicks the
 * image, the presenter selects the next page. The left and right buttons fade in while the pointer
 * is over the image and fade out when it leaves. CleanUpControl stops the timer and unhooks the
 * presenter.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.Model;
using Ixrerio.UI.Proj;
using Telerik.Windows.Controls;
using System.Windows.Controls;
using System.Windows.Input;
using Core.Sys;
using Core.UI;
using System.Windows.Threading;
using Application = System.Windows.Application;

namespace Ixrerio.App.Helper
{
    /// <summary>
    /// Only fixes WindowBase's type arguments to the new-features presenter and model; it adds no
    /// members.
    /// </summary>
    public class NewFeaturesWindowWrapper : WindowBase<NewFeaturesPresenter, NewFeaturesModel>
    {
        public NewFeaturesWindowWrapper() { }
    }

    public partial class NewFeaturesWindow
    {

        #region private members

        private DispatcherTimer _rotateTimer = null;

        #endregion
        
        #region Constructor
        public NewFeaturesWindow()
        {
            InitializeComponent();
        }

        #endregion

        #region Overrides

        /// <summary>
        /// The handlers are attached and the timer started before Initialized is called, so any
        /// page change the presenter raises from there is already handled.
        /// </summary>
        protected override void OnInitialize(NewFeaturesPresenter presenter)
        {
            this._presenter = presenter;
            DataContext = _presenter;

            _presenter.SelectedPageChanged += HandleTransition;
            _presenter.SelectedPageChanged += RestartRotateTimer;

            StartRotateTimer();

            _presenter.Initialized();
        }

        #endregion

        #region Methods

        private void StartRotateTimer()
        {
            _rotateTimer = new DispatcherTimer();
            _rotateTimer.Interval = new TimeSpan(0, 0, 20);
            _rotateTimer.IsEnabled = true;
            _rotateTimer.Tick += rotateTimer_Tick;
        }

        /// <summary>
        /// The timer fires once, because the handler detaches and stops it. It runs again only
        /// after RestartRotateTimer is called, for instance by the SelectedPageChanged handler.
        /// </summary>
        void rotateTimer_Tick(object sender, EventArgs e)
        {
            _rotateTimer.Tick -= rotateTimer_Tick;
            _rotateTimer.Stop();

            _presenter.SelectNextPage.Execute(null);
        }

        /// <summary>
        /// Detaching before reattaching avoids adding a second Tick handler. Stop followed by Start
        /// resets the countdown, so a page change made by a click also gets a full 20 seconds.
        /// </summary>
        public void RestartRotateTimer()
        {
            if (_rotateTimer != null)
            {
                _rotateTimer.Tick -= rotateTimer_Tick;
                _rotateTimer.Stop();
                _rotateTimer.Tick += rotateTimer_Tick;
                _rotateTimer.Start();
            }
        }

        #endregion

        #region Event Handlers
        /// <summary>
        /// _ellipses stays disabled and _image1 stays hidden for the whole transition.
        /// Storyboard_Completed then runs FadeIn and shows _image1, and Storyboard_CompletedIn
        /// re-enables _ellipses.
        /// </summary>
        private void HandleTransition()
        {
            _ellipses.IsEnabled = false;
            _image1.Visibility = Visibility.Hidden;
            _presenter.UpdateImage();

            var sb = (Storyboard)Resources["FadeOut"];
            _image2.BeginStoryboard(sb);
        }

        private void Storyboard_Completed(object sender, EventArgs e)
        {
            var sb = (Storyboard)Resources["FadeIn"];
            _image2.BeginStoryboard(sb);
            _image1.Visibility = Visibility.Visible;
        }

        private void Storyboard_CompletedIn(object sender, EventArgs e)
        {
            _ellipses.IsEnabled = true;
        }

        private void _image_OnMouseEnter(object sender, MouseEventArgs e)
        {
            _leftButton.Visibility = Visibility.Visible;
            _rightButton.Visibility = Visibility.Visible;

            var sb = (Storyboard)Resources["ButtonFadeIn"];
            _leftButton.BeginStoryboard(sb);
            _rightButton.BeginStoryboard(sb);
        }

        private void _image_OnMouseLeave(object sender, MouseEventArgs e)
        {
            var sb = (Storyboard)Resources["ButtonFadeOut"];
            _leftButton.BeginStoryboard(sb);
            _rightButton.BeginStoryboard(sb);
        }

        private void ButtonStoryboard_CompletedOut(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// The buttons are hidden only if the pointer is no longer over _imageGrid, so they stay
        /// visible when it has moved back over the image.
        /// </summary>
        private void ButtonStoryboard_CompletedIn(object sender, EventArgs e)
        {
            if (!_imageGrid.IsMouseOver)
            {
                _leftButton.Visibility = Visibility.Hidden;
                _rightButton.Visibility = Visibility.Hidden;
            }
        }

        private void _image_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _presenter.SelectNextPage.Execute(null);
        }

        private void _close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        #endregion

        public void CleanUpControl()
        {
            // Requires OnInitialize to have run, since _rotateTimer is null before it.
            _rotateTimer.Stop();
            _rotateTimer.Tick -= rotateTimer_Tick;
            _rotateTimer = null;

            if (_presenter != null)
            {
                _presenter.SelectedPageChanged -= HandleTransition;
                _presenter.SelectedPageChanged -= RestartRotateTimer;
            }
        }
    }
}
