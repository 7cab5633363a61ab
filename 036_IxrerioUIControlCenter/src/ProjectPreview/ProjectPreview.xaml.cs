/*
 * Code-behind for the project preview panel. On load it keeps the ProjectPreviewData context and
 * gives it a command that opens ImagePreview with the street view bytes. The edit and save
 * handlers toggle the data's Editing flag. Scrolling decides whether the summary header shows.
 */
using System.Windows;
using System.Windows.Controls;
using Core.Sys.Windows;
using Core.UI;
using Ixrerio.MP.ControlCenter.Model;

namespace Ixrerio.UI.ControlCenter.ProjectPreview
{
    /// <summary>
    /// Interaction logic for ProjectPreview.xaml
    /// </summary>
    public partial class ProjectPreview : ControlBase
    {
        /// <summary>
        /// Stays null until Loaded runs with a ProjectPreviewData context, and the name edit
        /// handlers rely on that.
        /// </summary>
        ProjectPreviewData data;

        public ProjectPreview()
        {
            InitializeComponent();
        }

        private void ScrollViewer_OnScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            Rect titleRect = _titleSvSpace.TransformToAncestor(_scrollViewer).TransformBounds(new Rect(new Point(0, 0), _titleSvSpace.RenderSize));
            Rect rectangle = new Rect(new Point(0, 0), _scrollViewer.RenderSize);

            Rect intersect = Rect.Intersect(rectangle, titleRect);

            // The header is shown when the title is out of view or less than 60 pixels of it are
            // visible. For example, a title 100 pixels tall with 70 pixels scrolled off leaves 30
            // visible, so the header appears.
            _summaryHeader.Visibility = intersect == Rect.Empty || intersect.Height < 60 ? Visibility.Visible : Visibility.Collapsed;
        }

        private void ProjectPreview_OnLoaded(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is ProjectPreviewData pres)
            {
                data = pres;
                // Each Loaded event replaces the command with a new one bound to the current
                // context.
                pres.ShowPreviewCommand = new RelayCommand(() =>
                {
                    var imagePreview = new ImagePreview()
                    {
                        ImageBytes = pres.MappingData.StreetViewBytes,
                        Owner = ParentWindow
                    };
                    UIWindowBase.ApplyAndRemoveOpacity(ParentWindow, () => imagePreview.ShowDialog());
                });
            }
        }

        private void EditProjectName(object sender, RoutedEventArgs e)
        {
            data.Editing = true;
        }

        private void SaveProjectName(object sender, RoutedEventArgs e)
        {
            data.Editing = false;
        }
    }
}
