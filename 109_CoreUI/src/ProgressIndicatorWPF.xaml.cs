/*
 * Hosts a progress indicator whose display is driven by a ProgressIndicatorPresenter. The
 * constructor loads the XAML. Initialize must then be called to make the presenter the data
 * context and to give it UpdateLabel, which the presenter calls back to fit the action label
 * beside the counter label.
 */
using Core.MP.Model.UI;
using Core.MP.Presenter.UI;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Core.UI
{
    /// <summary>
    /// Progress indicator.
    /// </summary>
    public partial class ProgressIndicatorWPF
        : ControlBase, Core.Sys.IViewControl<ProgressIndicatorPresenter, ProgressIndicatorModel>
    {
        #region Private Field
        /// <summary>
        /// Guards component loading.
        /// </summary>
        private static object _myLoadComponentLock = new object();
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes new instance of ProgressIndicator
        /// </summary>
        public ProgressIndicatorWPF()
        {
            // The lock is static, so component loading is serialized across all instances of this
            // control.
            lock (_myLoadComponentLock)
            {
                InitializeComponent();
            }
        }
        #endregion

        #region Public Method
        /// <summary>
        /// Initializes progress indicator.
        /// </summary>
        /// <param name="presenter">Presenter</param>
        public void Initialize(ProgressIndicatorPresenter presenter)
        {
            Presenter = presenter;
            // The presenter keeps this delegate and calls it later, so it can only resize the
            // label after Initialize has run.
            Presenter.UpdateLabel = UpdateLabel;
            _progressIndicator.DataContext = presenter;
        }//func
        #endregion

        #region Public Property
        /// <summary>
        /// Gets presenter.
        /// </summary>
        public ProgressIndicatorPresenter Presenter { get; private set; }
        #endregion

        #region Event Handler
        /// <summary>
        /// Updates label.
        /// </summary>
        private void UpdateLabel()
        {
            // Reserves the counter's width plus 10 units: with ActualWidth 200 and counter width
            // 40, ActionLabel gets MaxWidth 150. When the counter leaves no room, the label takes
            // the full width, and nothing changes while the width is still 0.
            if (CounterLabel.ActualWidth + 10 < ActualWidth)
            {
                ActionLabel.MaxWidth = ActualWidth - CounterLabel.ActualWidth - 10;
            }
            else if (ActualWidth > 0)
            {
                ActionLabel.MaxWidth = ActualWidth;
            }
        }//func
        #endregion
    }//end:class
}//end:namespace
