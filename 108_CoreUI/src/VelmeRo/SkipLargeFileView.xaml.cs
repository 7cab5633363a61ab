namespace Core.UI.VelmeRo
{
    using System.Windows;
    using Core.MP.VelmeRo.Model;
    using Core.MP.VelmeRo.Presenter;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Closed type binding the skip large file presenter and model to the window base, so the XAML
    /// can name a non-generic base class.
    /// </summary>
    public class SkipLargeFileViewWrapper : WindowBase<SkipLargeFilePresenter, SkipLargeFileModel>
    {
    }

    /// <summary>
    /// SkipLargeFileView is the code-behind for its corresponding xaml
    /// </summary>
    public partial class SkipLargeFileView : SkipLargeFileViewWrapper
    {
        #region Init / GUI

        /// <summary>
        /// Initializes a new instance of the <see cref="SkipLargeFileView"/> class.
        /// </summary>
        public SkipLargeFileView()
        {
            // ***REQUIRED: must be first to intialize the wpf controls.
            this.InitializeComponent();
        }
        #endregion
    }
}
