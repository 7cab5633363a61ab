using System.Windows.Controls;
using Core.UI;
using Core.UI.Extended;
using Telerik.Windows.Controls.ScheduleView;
using Ixrerio.MP.Proj.Model.UI;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.Presenter.UI;
using Telerik.Windows.Controls;
using System.Windows.Input;

namespace Ixrerio.UI
{
    /// <summary>
    /// ViewWrapper base class for the CalendarSearchView.
    /// </summary>
	public class CalendarSearchViewWrapper : WindowBase<CalendarSearchPresenter, CalendarSearchModel>
	{
		// Empty Ctor
	}

    /// <summary>
    /// Code behind class for the XAML View, CalendarSearchView
    /// </summary>
    public partial class CalendarSearchView
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public CalendarSearchView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Handles the user double click event to open the highlighted activity in edit mode
        /// </summary>
        /// <param name="sender">control on which the user double clicks</param>
        /// <param name="e">mouse button event</param>
        private void ActivityItemClick(object sender, MouseButtonEventArgs e)
        {
            // Only a double click opens the activity for editing; single clicks just select the
            // item.
            if (e.ClickCount == 2)
            {
                _presenter.EditActivity();
            }
        }
    }
}
